using System.IO;
using System.Windows.Forms;
using Xunit;

namespace StorageServer.Tests
{
    /// <summary>The error paths the jobs check: a failure reply, a busy logger, an empty address, an over-long or unanswered frame.</summary>
    public class ErrorPathTests
    {
        [Fact]
        public void A_failure_reply_stops_the_monitor_start_before_anything_is_set()
        {
            using (var host = new Host())
            {
                // The logger knows no request NO_SUCH, so it answers the MTDX option request with reply="failure".
                int result = host.Run(() => new StartDataCollection().ExecMonitorInput("NO_SUCH"),
                    ("FrmMonitorInput", f => { Host.Find<TextBox>(f, "txtBukken").Text = "B"; return Host.Click("btnStart")(f); }));

                Assert.Equal(-1, result);
                Assert.False(host.Logger.Requests.ContainsKey("NO_SUCH"));
                Assert.Null(host.Logger.Running);
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void A_busy_logger_is_asked_again_until_it_answers()
        {
            using (var host = new Host())
            {
                host.Logger.Units[5] = "11";
                host.Logger.BusyReplies = 2;
                int frames = 0;
                string[] lines = new string[0];
                string code = "";
                bool ok = host.Run(() => new MNetCommunication().ExecCommunication("BDFB053F0201026A", false, ref frames, ref lines, ref code));

                Assert.True(ok, string.Join(" | ", host.Messages));
                Assert.Equal(0, host.Logger.BusyReplies);
                Assert.Equal(1, frames);
            }
        }

        [Fact]
        public void An_empty_address_is_refused_and_the_dialog_stays_until_cancelled()
        {
            using (var host = new Host())
            {
                string ini = File.ReadAllText(Host.Ini);
                int result = host.Run(() => new StorageInitialize().ExecInitialize(false),
                    ("FrmInputIpAddr", f => { Host.Find<TextBox>(f, "txtIpAddr").Text = ""; return Host.Click("btnOK")(f); }),
                    ("MessageBox", Host.Ok),
                    ("FrmInputIpAddr", Host.Click("btnCancel")));

                Assert.Equal(3, result);
                Assert.Contains("IPアドレスを入力してください。", Assert.Single(host.Boxes));
                Assert.Equal(ini, File.ReadAllText(Host.Ini));
            }
        }

        [Fact]
        public void A_missing_ini_is_reported_by_the_ini_reader_and_the_job_gives_its_error_code()
        {
            using (var host = new Host())
            {
                File.Delete(Host.Ini);
                int result = host.Run(() => new StorageInitialize().ExecInitialize(false), ("MessageBox", Host.Ok));

                Assert.Equal(-1, result);
                Assert.Contains("StorageServer.iniの読み込みに失敗しました。", Assert.Single(host.Boxes));
            }
        }

        [Fact]
        public void A_frame_over_the_maximum_length_is_not_sent()
        {
            using (var host = new Host())
            {
                host.Logger.Units[5] = "11";
                int frames = 0;
                string[] lines = new string[0];
                string code = "";
                bool ok = host.Run(() => new MNetCommunication().ExecCommunication("BDFB053F" + new string('0', 36), false, ref frames, ref lines, ref code),
                    ("MessageBox", Host.Ok));

                Assert.False(ok);
                Assert.Equal("-1", code);
                Assert.Contains("M-NETコマンドが長すぎます。", Assert.Single(host.Boxes));
            }
        }

        [Fact]
        public void A_frame_no_unit_answers_gives_the_error_code_without_a_message()
        {
            using (var host = new Host())
            {
                int frames = 0;
                string[] lines = new string[0];
                string code = "";
                bool ok = host.Run(() => new MNetCommunication().ExecCommunication("BDFB073F0201026A", false, ref frames, ref lines, ref code));

                Assert.False(ok);
                Assert.Equal("-1", code);
                Assert.Empty(host.Boxes);
            }
        }
    }
}
