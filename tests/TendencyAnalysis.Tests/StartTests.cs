using System;
using System.Linq;
using System.Windows.Forms;
using TendencyAnalysis.Properties;
using Xunit;

namespace TendencyAnalysis.Tests
{
    /// <summary>Job 1: start-up (the -format token, -language, the database list, Setting.txt) and the main window.</summary>
    public class StartTests
    {
        [Fact]
        public void StartOpensTheMainWindowWithTheUnitTypesOfTheDatabases()
        {
            Driver.Settings("@SetTemperature_C\n@SetPressure_KGcm\n@LogLevel_Error\n");
            string[] unitTypes = null;
            int scCount = 0;
            var seen = Driver.Run(() =>
            {
                var form = Driver.Main(Driver.MakeDatabase("SC1"), Driver.MakeDatabase("SC2", 5));
                form.Show();
                unitTypes = Driver.Field<ComboBox>(form, "comboBoxConditionSearch").Items.Cast<string>().ToArray();
                var extract = new ControllerSettings.ExtractCondition();
                Driver.Field<Controller>(form, "key_cls").GetExtractCondition(Constants.Series.Series1, out extract);
                scCount = extract.structureList.Count;
                form.Close();
            });
            Assert.Equal(new[] { "OC", "IC", "System" }, unitTypes);
            Assert.Equal(2, scCount);                                     // the first unit type takes every SC file
            Assert.Equal(new[] { Resource_FormMain.FormMainWarningUnitTypeChange }, seen);
        }

        [Fact]
        public void StartChecksTheTokenAndLanguageAndGoesOnToTheDatabases()
        {
            // Passing the checks, the program reads the list and the database: an SC file whose
            // RemoteInfo is empty is reported with Properties.Resources' own text, whose resource name is
            // the hidden string bj.bia, so it stops there.
            var database = Driver.MakeDatabase("SC1", 0, emptyRemoteInfo: true);
            Driver.Settings("@SetTemperature_C\n@SetPressure_KGcm\n");
            var output = Driver.Start(60000, "-format", Driver.Token(DateTime.Now), "-language", "lang=en-US", "-language2", Driver.ListFile(database));
            Assert.NotNull(output);
            Assert.Contains("TendencyAnalysis.Properties.bj.bia", output);
            Assert.Contains("TendencyAnalysis.DataManager.InitializeScInfoList", output);

            // A language value that starts with the code is refused: the program waits in its error box
            // and never reads the database.
            output = Driver.Start(4000, "-format", Driver.Token(DateTime.Now), "-language", "en-US", "-language2", Driver.ListFile(database));
            Assert.True(output == null || !output.Contains("DataManager"), output);
        }

        [Fact]
        public void StartRefusesWrongArgumentsAndTokensOlderThanThreeMinutes()
        {
            FormMain form = null;
            // The test host's command line is not the six launch arguments: the window says so and closes.
            var seen = Driver.Run(() => { form = new FormMain(); form.ShowDialog(); });
            Assert.Single(seen);
            Assert.StartsWith(Resource_FormMain.FormMainErrCannotExecute, seen[0]);

            Assert.True((bool)Driver.Call(form, "chkC1ErrorOpenType", Driver.Token(DateTime.Now)));
            Assert.True((bool)Driver.Call(form, "chkC1ErrorOpenType", Driver.Token(DateTime.Now.AddMinutes(-1)).ToLower()));
            Assert.False((bool)Driver.Call(form, "chkC1ErrorOpenType", Driver.Token(DateTime.Now.AddMinutes(-4))));
            Assert.False((bool)Driver.Call(form, "chkC1ErrorOpenType", "0123456789abcdef"));
        }
    }
}
