using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Forms;
using Xunit;

namespace DataAnalysisSupport.Tests
{
    /// <summary>Job 1: start-up (options, database, type settings) and the main window.</summary>
    public class StartTests
    {
        [Fact]
        public void StartLoadsTheDatabaseAndStopsWhereHiddenStringsAreNeeded()
        {
            var database = Driver.MakeDatabase();
            var options = new Program.Options(new[] { "-c", Driver.Token(DateTime.Now), "-v", "Eng", "-p", Driver.PathFile(database) });
            Assert.False(options.IsInvalid);
            Assert.Equal(database, options.GetDatabasePath());

            // Run under the driver because each failing loader shows an error dialog, which the
            // timer closes.
            var seen = Driver.Run(() => DatabaseManager.CreateInstance(options.GetDatabasePath()));

            // The unit-info query is a hidden string: its loader reports 9001 and the others go on.
            Assert.Equal(new[] { nameof(ExceptionMessageForm) }, seen.Select(s => s.Kind));
            Assert.Equal("E9001", seen[0].Caption);
            var manager = DatabaseManager.GetInstance();
            // The failed loader leaves its list null, not empty.
            Assert.Null(manager.UnitInfoList);
            // These values are the rows that testdb.sql inserts.
            Assert.Equal(new DateTime(2026, 12, 1, 0, 0, 0), manager.DataInfo.BeginDateTime);
            Assert.Equal(60, manager.DataInfo.CycleInterval);
            Assert.Equal(new[] { "51", "52" }, manager.ConnectInfoList.Select(c => c.Address));
            Assert.Equal(new[] { "1", "2", "26" }, manager.ConnectInfoList[0].ConnectUnitList.Select(u => u.Address));
            Assert.Equal(new[] { "D0051" }, manager.DataNameInfoList.Select(d => d.Address).Distinct());
            Assert.Equal(new[] { 1, 1001, 1002 }, manager.DataNameInfoList.Select(d => d.DispPattern));
            // Display pattern 1 has the names OFF and ON.
            Assert.Equal(new[] { "OFF", "ON" }, manager.GetDispPatternNameList(1));

            // The main window's grids and layout need hidden strings (cs, StringTable): it stops there,
            // also with no database (NODATA), where every list is empty.
            DatabaseManager.CreateInstance(new Program.Options(new[] { "-p", "NODATA" }).GetDatabasePath());
            var stop = Assert.Throws<HiddenStringException>(() => new DataAnalysisSupportForm());
            Assert.Contains("cs.aie", stop.Message);
        }

        [Fact]
        public void OptionsRefuseAWrongTokenAMissingPathFileAndAnUnknownVersion()
        {
            var token = Driver.Token(DateTime.Now);
            var pathFile = Driver.PathFile("NODATA");
            Assert.False(new Program.Options(new[] { "-c", token, "-v", "Jpn", "-p", "NODATA" }).IsInvalid);
            // Lower case is accepted, and so is a token two minutes old.
            Assert.False(new Program.Options(new[] { "-c", Driver.Token(DateTime.Now.AddMinutes(-2)).ToLower(), "-v", "Eng", "-p", pathFile }).IsInvalid);

            // A token four minutes old is refused.
            Assert.True(new Program.Options(new[] { "-c", Driver.Token(DateTime.Now.AddMinutes(-4)), "-v", "Eng", "-p", "NODATA" }).IsInvalid);
            Assert.True(new Program.Options(new[] { "-c", token, "-v", "Eng", "-p", pathFile + ".missing" }).IsInvalid);
            Assert.True(new Program.Options(new[] { "-c", token, "-v", "Deu", "-p", "NODATA" }).IsInvalid);
            // -p is required.
            Assert.True(new Program.Options(new[] { "-c", token, "-v", "Eng" }).IsInvalid);
        }

        [Fact]
        public void QuestionAndConfirmationCodesAskYesOrNo()
        {
            // Start at None so that a call that never returns a result fails.
            DialogResult clear = DialogResult.None, exit = DialogResult.None, error = DialogResult.None;
            var seen = Driver.Run(() =>
            {
                clear = MessageForm.Show(MessageForm.MessageCode.Q101);
                exit = MessageForm.Show(MessageForm.MessageCode.Q102);
                error = MessageForm.Show(MessageForm.MessageCode.E104);
            }, (form, shown) => Driver.ClickButton(form, shown.Caption.EndsWith("Q101") ? "Yes" : "No") || Driver.ClickButton(form, "OK"));

            Assert.Equal(DialogResult.Yes, clear);
            Assert.Equal(DialogResult.No, exit);
            Assert.Equal(DialogResult.OK, error);
            Assert.Equal(new[] { "Question Q101", "Question Q102", "Error E104" }, seen.Select(s => s.Caption));
        }
    }
}
