/*
 * Wait window shown while logs are collected. Load replaces the caption and label with resource
 * strings, and Shown locks the window size. The progress bar value is not set here.
 */
using StorageServer.My.Resources;
using System;

namespace StorageServer
{
    public partial class FrmExecCollectStatus
    {
        public FrmExecCollectStatus()
        {
            Load += FrmExecCollectStatus_Load;
            Shown += FrmExecCollectStatus_Shown;
            InitializeComponent();
        }

        private void FrmExecCollectStatus_Load(object sender, EventArgs e)
        {
            this.Text = Resources.FrmExecCollectStatus_Title;
            lblText.Text = Resources.FrmExecCollectStatus_lblText1;
        }

        private void FrmExecCollectStatus_Shown(object sender, EventArgs e)
        {
            // The size is read after the first display, when layout is final.
            this.MinimumSize = this.Size;
            this.MaximumSize = this.Size;
        }
    }
}
