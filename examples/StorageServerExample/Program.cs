// Example host of StorageServer: does what the maintenance tool's DataStorageManager (022) does with it and
// nothing more. Initialize -> ExecInitialize; register a monitor -> ExecSequence, 1.5 s, ExecMonitorInput;
// collect -> ExecInitialize(false), then ExecCollection (online unless the logger was left in "collect" state).
// StorageServer.ini and the Data\ and csv_tmp\ folders are beside this exe (the build puts them there).
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using StorageServer;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        // The unit polled by the example sequence, and its one monitor command (HD CD, hex).
        int unitAddress = args.Length > 0 ? int.Parse(args[0]) : 5;
        string command = args.Length > 1 ? args[1] : "0102";
        var log = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
        var form = new Form { Text = "StorageServer example", ClientSize = new Size(480, 260) };
        var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 36 };
        Action<string> show = line => log.AppendText(line + Environment.NewLine);

        AddButton(buttons, "Initialize", () => show("ExecInitialize(true) = " + new StorageInitialize().ExecInitialize(true)));
        AddButton(buttons, "Register monitor", () =>
        {
            string requestId = DateTime.Now.ToString("'ST_'yyyyMMdd_HHmmss");
            // DataStorageManager's shape: sequence number per unit address, then each sequence's commands.
            var addressIndex = new int[255];
            addressIndex[unitAddress] = 1;
            var comNum = new int[,] { { 1, 1 } };
            var com = new string[,] { { "1", command } };
            if (!new SetSequence().ExecSequence(requestId, ref addressIndex, ref comNum, ref com, 60, 300, "", "", ""))
            {
                show("ExecSequence failed");
                return;
            }
            Thread.Sleep(1500);
            show(requestId + ": ExecMonitorInput = " + new StartDataCollection().ExecMonitorInput(requestId));
        });
        AddButton(buttons, "Collect", () =>
        {
            int state = new StorageInitialize().ExecInitialize(false);
            show("ExecInitialize(false) = " + state);
            if (state != 0 && state != 2 && state != 4) return;
            ArrayList files = new DataCollection().ExecCollection(state != 4);
            foreach (string file in files) show("collected: " + file);
        });
        form.Controls.Add(log);
        form.Controls.Add(buttons);
        Application.Run(form);
    }

    static void AddButton(Control parent, string text, Action click)
    {
        var button = new Button { Text = text, AutoSize = true };
        button.Click += (s, e) => click();
        parent.Controls.Add(button);
    }
}
