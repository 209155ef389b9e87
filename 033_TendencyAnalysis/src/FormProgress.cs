using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace TendencyAnalysis
{
    /// <summary>
    /// グラフデータ取得中の進捗画面: runs the given work on a BackgroundWorker with a
    /// DrawingThreadParameter, shows its progress and closes when it ends. A work result that is
    /// a series number (1 or 2) instead of Result.OK is reported as a failure of that series.
    /// </summary>
    public class FormProgress : Form
    {
        private BackgroundWorker worker;
        private ProgressBar progressBar;
        private Button buttonCancel;
        private DrawingThreadParameter parameter;

        public FormProgress(DoWorkEventHandler work, bool series1Enable, bool series2Enable, bool sortEnable)
        {
            this.parameter = new DrawingThreadParameter
            {
                series1Enable = series1Enable,
                series2Enable = series2Enable,
                sortEnable = sortEnable,
                culture = Thread.CurrentThread.CurrentCulture
            };

            this.progressBar = new ProgressBar { Location = new Point(12, 12), Size = new Size(300, 23), Minimum = 0, Maximum = 100 };
            this.buttonCancel = new Button { Location = new Point(237, 45), Size = new Size(75, 23), Text = "Cancel" };
            // CancelAsync only sets CancellationPending. The work has to poll it, and the form
            // closes only when the work returns.
            this.buttonCancel.Click += (sender, e) => this.worker.CancelAsync();
            this.ClientSize = new Size(324, 80);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ControlBox = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;

            this.worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            this.worker.DoWork += work;
            // Clamped to 0–100 because ProgressBar.Value throws when set outside Minimum..Maximum.
            this.worker.ProgressChanged += (sender, e) => this.progressBar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            this.worker.RunWorkerCompleted += this.worker_RunWorkerCompleted;
            // Started from Shown so that completion, and its Close, happen after the dialog is up.
            // BackgroundWorker captures the UI context here, so the progress and completion
            // handlers run on the UI thread.
            this.Shown += (sender, e) => this.worker.RunWorkerAsync(this.parameter);
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is tested first because reading e.Result rethrows when the work has thrown.
            if (e.Error != null)
            {
                LogManager.ERROR(e.Error.ToString());
                MessageBox.Show(e.Error.Message, Properties.Resource_FormMain.FormMainErrMsgErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Result is int)
            {
                // The series number is appended to the message, so a result of 2 shows the message
                // followed by "2".
                MessageBox.Show(Properties.Resource_FormMain.FormMainErrMsgSeries + e.Result, Properties.Resource_FormMain.FormMainErrMsgErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Closes in every case, success included.
            Close();
        }
    }
}
