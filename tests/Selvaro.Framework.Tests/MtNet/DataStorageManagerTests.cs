using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataLoggerStub;
using Selvaro.Framework.CommunicationEngine.Mnet;
using StorageServer.Tests;
using Xunit;

namespace Selvaro.Framework.Tests.MtNet
{
    // 022 DataStorageManager: the state it hands on is the code 004 returns (-1 failure, 0 done, 2 stopped, 4 collect).
    public class DataStorageManagerTests
    {
        // 004 cannot start without its setting file's content: it says so in a message box and returns -1, which is Error.
        [Fact]
        public void InitializeThat004CannotStartIsError()
        {
            string ini = Path.Combine(Application.StartupPath, "StorageServer.ini");
            File.WriteAllText(ini, "");
            try
            {
                var state = DataStorageState.Ok;
                var thread = new Thread(() =>
                {
                    // The host's part: close 004's message box.
                    var timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList().ForEach(f => f.Close());
                    timer.Start();
                    state = new DataStorageManager(null).Initialize(true);
                    timer.Stop();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                Assert.True(thread.Join(30000), "004's message box was not closed");
                Assert.Equal(DataStorageState.Error, state);
            }
            finally
            {
                File.Delete(ini);
            }
        }

        // Collect while a monitor runs, "stop" then yes on 004's running-monitor dialog: 004 returns 2, which is Stop,
        // and the monitor is collected online from the logger (the result dialog shows its remove button only then).
        [Fact]
        public void CollectMonitorDataAfterStopIsStopAndOnline()
        {
            using (var host = new Host())
            {
                string dir = Path.Combine(host.Logger.Root, "MT_1");
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, "20260102030405.txt"), "26,01,02,03,04,05,X,MONITOR\r\n26,01,02,03,04,06,T,BD00053F020102FA\r\n26,01,02,03,04,07,R,BD05003F040182112245\r\n");
                host.Logger.Requests["MT_1"] = new LoggerRequest { Alias = "A", Begin = new DateTime(2026, 1, 2, 3, 4, 5), Started = true };
                host.Logger.Running = "MT_1";
                var state = DataStorageState.Ok;
                bool online = false;
                string[] files = host.Run(() => new DataStorageManager(null).CollectMonitorData(ref state),
                    ("FrmInputIpAddr", Host.Click("btnOK")),
                    ("MessageBox", Host.Ok),
                    ("FrmDriveCondition", Host.Click("btnStop")),
                    ("FrmStopConfirm", Host.Click("btnYes")),
                    ("FrmCollectionResult", f => { online = Host.Find<Button>(f, "btnRemove").Visible; Host.Find<DataGridView>(f, "dgCollectionList").Rows[0].Selected = true; return Host.Click("btnStart")(f); }));

                Assert.Equal(DataStorageState.Stop, state);
                Assert.Null(host.Logger.Running);
                Assert.True(online, "collected offline");
                Assert.EndsWith("MT_1.MTDX", Assert.Single(files));
                Assert.Empty(host.Messages);
            }
        }
    }
}
