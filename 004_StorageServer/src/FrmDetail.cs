/*
 * Shows one request's details read-only. Load replaces the designer captions with resource
 * strings, Shown locks the window size, and the close button closes the form. The caller fills the
 * value labels before showing it.
 */
using StorageServer.My.Resources;
using System;

namespace StorageServer
{
    public partial class FrmDetail
    {
        public FrmDetail()
        {
            Load += FrmDetail_Load;
            Shown += FrmDetail_Shown;
            InitializeComponent();
        }

        private void FrmDetail_Load(object sender, EventArgs e)
        {
            this.Text = Resources.FrmDetail_Title;
            lblReqTitle.Text = Resources.FrmDetail_lblReqTitle;
            lblBukkenTitle.Text = Resources.FrmDetail_lblBukkenTitle;
            lblCommentTitle.Text = Resources.FrmDetail_lblCommentTitle;
            lblBeginTitle.Text = Resources.FrmDetail_lblBeginTitle;
            lblFinTitle.Text = Resources.FrmDetail_lblFinTitle;
            btnClose.Text = Resources.FrmDetail_btnClose;
        }

        private void FrmDetail_Shown(object sender, EventArgs e)
        {
            // Shown runs after the first layout, so Size is the final size; setting both limits to
            // it stops the user from resizing.
            this.MinimumSize = this.Size;
            this.MaximumSize = this.Size;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
