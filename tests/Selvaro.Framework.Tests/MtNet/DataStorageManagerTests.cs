using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Selvaro.Framework.CommunicationEngine.Mnet;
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
    }
}
