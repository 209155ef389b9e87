using System;
using System.Windows.Forms;
using TendencyAnalysis.Properties;
using Xunit;

namespace TendencyAnalysis.Tests
{
    /// <summary>Job 1: start-up (the -format token, -language, the database list, Setting.txt) and the main window.</summary>
    public class StartTests
    {
        [Fact]
        public void StartPassesItsChecksAndStopsWhereTheEngineReadsTheHiddenResourceName()
        {
            var output = Driver.Start(60000, "-format", Driver.Token(DateTime.Now), "-language", "lang=en-US", "-language2", Driver.ListFile("/tmp/ta-test.sdf"));

            // FormMain_Load creates the Controller, whose DataManager logs through Properties.Resources:
            // that class's ResourceManager base name is the hidden string bj.bia.
            Assert.NotNull(output);
            Assert.Contains("TendencyAnalysis.Properties.bj.bia", output);
            Assert.Contains("TendencyAnalysis.DataManager..ctor", output);
            Assert.Contains("TendencyAnalysis.Controller..ctor", output);
            Assert.Contains("TendencyAnalysis.FormMain.FormMain_Load", output);
        }

        [Fact]
        public void StartRefusesWrongArgumentsAnOldTokenAndALanguageItCannotFind()
        {
            FormMain form = null;
            // The test host's command line is not the six launch arguments: the window says so and closes.
            var seen = Driver.Run(() => { form = new FormMain(); Application.Run(form); });
            Assert.Single(seen);
            Assert.StartsWith(Resource_FormMain.FormMainErrCannotExecute, seen[0]);

            Assert.True((bool)Driver.Call(form, "chkC1ErrorOpenType", Driver.Token(DateTime.Now)));
            Assert.True((bool)Driver.Call(form, "chkC1ErrorOpenType", Driver.Token(DateTime.Now.AddMinutes(-1)).ToLower()));
            Assert.False((bool)Driver.Call(form, "chkC1ErrorOpenType", Driver.Token(DateTime.Now.AddMinutes(-4))));
            Assert.False((bool)Driver.Call(form, "chkC1ErrorOpenType", "0123456789abcdef"));

            // The language code must follow at least one character; "en-US" alone is refused, so the
            // program waits in its error box and never reaches the engine.
            var output = Driver.Start(4000, "-format", Driver.Token(DateTime.Now), "-language", "en-US", "-language2", Driver.ListFile("/tmp/ta-test.sdf"));
            Assert.True(output == null || !output.Contains("DataManager"), output);
        }
    }
}
