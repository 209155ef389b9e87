using System.Drawing;
using System.Windows.Forms;

namespace DataAnalysisSupport.Forms
{
    /// <summary>
    /// Modal progress dialog (missing from the checkout): a message, a progress bar whose style and
    /// value the caller sets, and a Cancel button that closes it with DialogResult.Cancel.
    /// </summary>
    public class WaitMonitorForm : AbstractForm
    {
        readonly Label messageLabel = new Label { Dock = DockStyle.Top, Height = 32, TextAlign = ContentAlignment.MiddleLeft };
        readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 22, Minimum = 0, Maximum = 100 };

        public WaitMonitorForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 100);
            Padding = new Padding(8);
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom, Height = 28 };
            Controls.Add(progressBar);
            Controls.Add(messageLabel);
            Controls.Add(cancel);
            CancelButton = cancel;
        }

        public string Message
        {
            get { return messageLabel.Text; }
            set { messageLabel.Text = value; }
        }

        public ProgressBarStyle ProgressBarStyle
        {
            get { return progressBar.Style; }
            set { progressBar.Style = value; }
        }

        public int Value
        {
            get { return progressBar.Value; }
            set { progressBar.Value = System.Math.Max(progressBar.Minimum, System.Math.Min(progressBar.Maximum, value)); }
        }
    }
}
