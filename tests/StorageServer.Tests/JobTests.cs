using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DataLoggerStub;
using Xunit;

namespace StorageServer.Tests
{
    /// <summary>Each job as 022's DataStorageManager and 003's DataStorageMNDriver start it, against the logger stand-in.</summary>
    public class JobTests
    {
        /// <summary>
        /// The ini, the logger's csv files and the MTDX file are read and written in Shift_JIS,
        /// which also holds the Japanese alias used below.
        /// </summary>
        private static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");

        [Fact]
        public void ExecInitialize_goes_on_with_the_typed_address_and_stops_the_running_monitor()
        {
            // The ini still names an address where no logger answers; the operator types the right one.
            using (var host = new Host("127.0.0.2"))
            {
                host.Logger.Requests["ST_1"] = new LoggerRequest { Alias = "A", Begin = DateTime.Now.AddMinutes(-5) };
                Directory.CreateDirectory(Path.Combine(host.Logger.Root, "ST_1"));
                // The logger reports ST_1 as the monitor in progress. The stop confirmation must
                // clear it, which is checked below.
                host.Logger.Running = "ST_1";
                string shown = null;
                int result = host.Run(() => new StorageInitialize().ExecInitialize(true),
                    ("FrmInputIpAddr", f => { Host.Find<TextBox>(f, "txtIpAddr").Text = "127.0.0.1"; return Host.Click("btnOK")(f); }),
                    ("MessageBox", Host.Ok),
                    ("FrmDriveCondition", Host.Click("btnDetail")),
                    ("FrmDetail", f => { shown = Host.Find<Label>(f, "lblRequestId").Text + "/" + Host.Find<Label>(f, "lblBukkenName").Text; return Host.Click("btnClose")(f); }),
                    ("FrmDriveCondition", Host.Click("btnStop")),
                    ("FrmStopConfirm", Host.Click("btnYes")));

                Assert.Equal(2, result);
                Assert.Equal("ST_1/A", shown);
                Assert.Null(host.Logger.Running);
                // The address typed into the dialog is written back to the ini.
                Assert.Contains("<IpAddress>127.0.0.1</IpAddress>", File.ReadAllText(Host.Ini));
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void ExecMonitorInput_sets_the_detail_runs_the_test_collection_and_starts_the_monitor()
        {
            using (var host = new Host())
            {
                // These two commands leave the logger as an earlier ExecSequence would: the csv
                // option for ST_2, and a 600 s sequence with one command for unit 05.
                host.Logger.Handle("<command mode=\"comp_info\"><comp_info><inform_csv cmdtype=\"set\" csv_dir=\"ST_2\">OPT</inform_csv></comp_info></command>");
                host.Logger.Handle("<command mode=\"upload\"><upload mode=\"seq\"><sequence><main_script interval=\"600\"><mnet_cmd PR=\"BD\" DA=\"05\" CC=\"3F\" BC=\"02\" HD=\"01\" CD=\"02\"/></main_script></sequence></upload></command>");
                // Unit 5's data is 1122, and it comes back inside the R line's reply frame.
                host.Logger.Units[5] = "1122";
                int result = host.Run(() => new StartDataCollection().ExecMonitorInput("ST_2"),
                    ("FrmMonitorInput", f => { Host.Find<TextBox>(f, "txtBukken").Text = "物件A"; Host.Find<TextBox>(f, "txtComment").Text = "c1"; return Host.Click("btnStart")(f); }),
                    ("FrmDetail", Host.Click("btnClose")),
                    ("FrmTestDataStatus", Host.Click("btnOK")),
                    ("FrmDataCollectStatus", Host.Click("btnOK")));

                Assert.Equal(0, result);
                LoggerRequest r = host.Logger.Requests["ST_2"];
                Assert.Equal(("物件A", "c1", "OPT"), (r.Alias, r.Comment, r.Option));
                Assert.Equal("ST_2", host.Logger.Running);
                // All .txt files are read together, because the test does not fix how many files
                // the logger writes.
                string csv = string.Concat(Directory.GetFiles(Path.Combine(host.Logger.Root, "ST_2"), "*.txt").Select(File.ReadAllText));
                Assert.Contains(",X,", csv);
                // The T line holds the command's PR, then 00, then DA, CC, BC, HD and CD: BD 00 05
                // 3F 02 01 02.
                Assert.Contains(",T,BD00053F020102", csv);
                // The reply carries unit 5's 1122.
                Assert.Contains(",R,BD05003F040182112245", csv);
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void ExecCollection_fetches_the_csv_files_and_writes_the_MTDX_keeping_the_old_one()
        {
            using (var host = new Host())
            {
                string dir = Path.Combine(host.Logger.Root, "ST_3");
                Directory.CreateDirectory(dir);
                // The Option template's placeholders are filled at 210: $gt$RequestID$lt$ becomes
                // <RequestID>, BUKKEN_NAME becomes the alias and MONI_CNT becomes 1.
                host.Logger.Requests["ST_3"] = new LoggerRequest { Alias = "物件B", Comment = "c3", Option = "[MonInfor]\t$gt$RequestID$lt$\t$'BUKKEN_NAME'$\t$'MONI_CNT'$",
                    Begin = new DateTime(2026, 1, 2, 3, 4, 5), Fin = new DateTime(2026, 1, 2, 4, 0, 0) };
                // csv lines are yy,MM,dd,hh,mm,ss followed by the kind: X starts monitoring, T is
                // a sent frame and R is its reply.
                File.WriteAllText(Path.Combine(dir, "20260102030405.txt"),
                    "26,01,02,03,04,05,X,MONITOR\r\n26,01,02,03,04,06,T,BD00053F020102FA\r\n26,01,02,03,04,07,R,BD05003F040182112245\r\n", Sjis);
                string mtdx = Path.Combine(Host.Dir, "Data", "ST_3.MTDX");
                // An existing MTDX must be moved to .bak, not overwritten.
                File.WriteAllText(mtdx, "old");

                ArrayList files = host.Run(() => new DataCollection().ExecCollection(true),
                    ("FrmCollectionResult", f => { Host.Find<DataGridView>(f, "dgCollectionList").Rows[0].Selected = true; return Host.Click("btnStart")(f); }));

                Assert.Single(files);
                Assert.Equal(Path.GetFullPath(mtdx), Path.GetFullPath((string)files[0]));
                // The data part's lines end in Environment.NewLine (AppendLine), "\n" under Mono.
                string text = File.ReadAllText(mtdx, Sjis).Replace("\r\n", "\n");
                Assert.StartsWith("MTDX_Version=3\nRequestID=ST_3\n[MonInfor]\t<RequestID>\t物件B\t1\n[MnetTxRxData]\n<No>\t", text);
                Assert.Contains("1\t1\t2026-01-02 03:04:06.000\t2026-01-02 03:04:06.000\t0\t0\t#Monitor Start", text);
                // Record 2 pairs the T line's time (:06) with the R line's time (:07).
                Assert.Contains("2\t1\t2026-01-02 03:04:06.000\t2026-01-02 03:04:07.000\t0\t5\t01821122\t", text);
                // The file ends with the Ctrl-Z character.
                Assert.EndsWith("\u001a", text);
                Assert.Equal("old", File.ReadAllText(mtdx + ".bak"));
                // The fetched csv files are removed from csv_tmp\ once the MTDX is written.
                Assert.Empty(Directory.GetFiles(Path.Combine(Host.Dir, "csv_tmp")));
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void ExecCollection_by_hand_removes_the_confirmed_request_from_the_logger()
        {
            using (var host = new Host())
            {
                Directory.CreateDirectory(Path.Combine(host.Logger.Root, "ST_5"));
                File.WriteAllText(Path.Combine(host.Logger.Root, "ST_5", "1.txt"), "");
                host.Logger.Requests["ST_5"] = new LoggerRequest { Alias = "C" };
                int rowsLeft = -1;
                ArrayList files = host.Run(() => new DataCollection().ExecCollection(true),
                    ("FrmCollectionResult", f => { Host.Find<DataGridView>(f, "dgCollectionList").Rows[0].Selected = true; return Host.Click("btnRemove")(f); }),
                    ("FrmRemoveConfirm", Host.Click("btnYes")),
                    ("FrmCollectionResult", f => { rowsLeft = Host.Find<DataGridView>(f, "dgCollectionList").Rows.Count; return Host.Click("btnCancel")(f); }));

                // Cancel collects nothing, so no MTDX path is returned.
                Assert.Empty(files);
                Assert.Equal(0, rowsLeft);
                Assert.False(host.Logger.Requests.ContainsKey("ST_5"));
                Assert.False(Directory.Exists(Path.Combine(host.Logger.Root, "ST_5")));
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void ExecSequence_uploads_the_polling_sequence_and_the_MTDX_definition()
        {
            using (var host = new Host())
            {
                // As DataStorageManager builds them: unit address -> sequence number, then each sequence's commands.
                var addressIndex = new int[255];
                addressIndex[5] = 1;
                addressIndex[9] = 1;
                var comNum = new int[,] { { 1, 2 } };
                // Sequence 1's commands are 0102 and 0304. Each command is sent to every unit,
                // command by command: BD 05 3F 0102, BD 09 3F 0102, then the same two for 0304.
                var com = new string[,] { { "1", "0102", "0304" } };
                bool ok = host.Run(() => new SetSequence().ExecSequence("ST_4", ref addressIndex, ref comNum, ref com, 600, 300, "UNIT", "[MonTxRxframe]", "MASTER"));

                Assert.True(ok);
                Assert.Equal(600, host.Logger.SequenceInterval);
                Assert.Equal(new[] { "BD053F020102", "BD093F020102", "BD053F020304", "BD093F020304" }, host.Logger.Sequence.Select(c => string.Concat(c)));
                // Line ends are normalised so the comparison does not depend on the platform.
                string option = host.Logger.Requests["ST_4"].Option.Replace("\r\n", "\n");
                Assert.StartsWith("[MonInfor]\n$gt$RequestID$lt$\t", option);
                Assert.EndsWith("TxRx_ST_4\n\nUNIT\n[MonTxRxFrame]\nMASTER", option);
                Assert.Equal("168", Common.cmn_strByteNum);
                Assert.Empty(host.Messages);
            }
        }

        [Fact]
        public void ExecCommunication_sends_one_frame_and_splits_the_reply()
        {
            using (var host = new Host())
            {
                host.Logger.Units[5] = "1122";
                int frames = 0;
                string[] lines = new string[0];
                string code = "";
                // Frame BD FB 05 3F 0201 02 6A. The reply BD 05 FB ... has the two address fields
                // swapped and carries unit 5's 1122.
                bool ok = host.Run(() => new MNetCommunication().ExecCommunication("BDFB053F0201026A", false, ref frames, ref lines, ref code));

                Assert.True(ok);
                Assert.Equal("0", code);
                Assert.Equal(new[] { "BD05FB3F04018211224A" }, lines);
                Assert.Equal(1, frames);
            }
        }
    }
}
