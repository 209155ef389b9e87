using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TendencyAnalysis.Tests
{
    /// <summary>Jobs 2-6, each from the main window loaded on a test database, as far as it runs.</summary>
    public class JobTests
    {
        /// <summary>
        /// Running the job must throw. The value returned is the hidden text name that
        /// Driver.HiddenStop reads from the error, i.e. where the job stopped.
        /// </summary>
        private static string StopOf(Action job)
        {
            var error = Assert.ThrowsAny<Exception>(() => Driver.Run(job));
            return Driver.HiddenStop(error);
        }

        // The main window loaded on one SC database (units °C / kg), unit type OC.
        private static FormMain Loaded()
        {
            // One SC database at offset 0. Each test writes Setting.txt through Driver.Settings
            // before this, so the window loads with those units.
            var form = Driver.Main(Driver.MakeDatabase("SC1"));
            form.Show();
            return form;
        }

        private static Controller Engine(FormMain form) => Driver.Field<Controller>(form, "key_cls");

        private static Controller.Formula Step(Constants.Function f, string d1, string d2 = "", decimal v2 = 0) =>
            new Controller.Formula { function = f, data1 = d1, data2 = d2, immediate_value2 = v2 };

        [Fact]
        public void ExtractionStopsAtTheLogTextOfItsFirstOption()
        {
            // Setting.txt is written before the window loads, because the values come out in these
            // units (compare the °F / PSI test below).
            Driver.Settings("@SetTemperature_C\n@SetPressure_KGcm\n");
            Assert.Equal("bj.avu", StopOf(() => Driver.Call(Loaded(), "updateExtractionSetting", Constants.Series.Series1)));
        }

        [Fact]
        public void GroupingByRefrigerantSystemGroupsTheDisplayedUnits()
        {
            Driver.Settings("@SetTemperature_C\n@SetPressure_KGcm\n");
            List<Controller.UnitData> systems = null;
            Constants.GroupingType type = Constants.GroupingType.Unit;
            Driver.Run(() =>
            {
                var main = Loaded();
                Driver.Call(main, "updateGroupingSetting", Constants.Series.Series1);
                Engine(main).GetGroupingCondition(Constants.Series.Series1, out var grouping);
                type = grouping.type;
                // The unit names only come out grouped if the grouping set above is still in force
                // when Display runs.
                systems = Display(main, new Controller.FormulaList { list = { Step(Constants.Function.AVE, "Outdoor temperature") } });
            }, f =>
            {
                if (f is FormGrouping)
                {
                    // Unit is checked first so that checking RefrigerantSystem is a real change
                    // and raises CheckedChanged, whatever the dialog started with.
                    Driver.Field<RadioButton>(f, "radioButtonUnit").Checked = true;
                    Driver.Field<RadioButton>(f, "radioButtonRefrigerantSystem").Checked = true;
                    Driver.Call(f, "ButtonBlockOnClicked", null, EventArgs.Empty);       // OK
                }
                return f is FormGrouping || f is FormProgress;
            });
            Assert.Equal(Constants.GroupingType.RefrigerantSystem, type);
            // ConstData gives 51 system 01, 52 system 02, 53 system 0A (10).
            Assert.Equal(new[] { "System01:4.5", "System02:14.5", "System10:-5" }, systems.Select(u => u.name + ":" + u.valueY.ToString("0.##")));
        }

        [Fact]
        public void GroupingSubDialogsRunOrStopAtTheirTexts()
        {
            // The addresses 51, 52 and 53 are the three units that every test database holds.
            var param = new FormGroupingParam(new ControllerSettings.GroupingCondition(), new ControllerSettings.ExtractCondition { structureList = { 0 } },
                new List<DataManager.ScInfo> { new DataManager.ScInfo { scName = "SC1" } }, new List<int> { 51, 52, 53 });
            // The rows for blocks, locations and periods carry button texts read through
            // Resource_FormGrouping's hidden base name.
            foreach (var type in new[] { Constants.GroupingType.Block, Constants.GroupingType.Location, Constants.GroupingType.TermYear })
            {
                // Only the saved grouping type changes between rounds. Each type brings up its own
                // row in the dialog, and all three stop at the same text.
                var saved = new FormGroupingParam(new ControllerSettings.GroupingCondition { type = type }, param.extractCondition, param.scInfoList, param.addressList);
                Assert.Equal("bj.bhq", StopOf(() => new FormGrouping(saved)));
            }
            Assert.Equal("bj.awk", StopOf(() => new FormGroupingMonth(0, new int[12])));
            Assert.Equal("bj.aoe", StopOf(() => new FormGroupingStructre(param, 0, new List<int> { -1 })));
            // These three dialogs build without stopping. The arrays hold one slot per year (30),
            // day of the month (31) and weekday (7).
            Driver.Run(() => { new FormGroupingYear(0, new int[30]).Dispose(); new FormGroupingDay(0, new int[31]).Dispose(); new FormGroupingWeekday(0, new int[7]).Dispose(); });

            // The block dialog: OK reports true, Cancel false (they were swapped).
            foreach (var button in new[] { "buttonOK", "buttonCancel" })
            {
                FormGroupingBlock block = null;
                // ShowDialog blocks, so the button is pressed from the form handler. Find(name,
                // true) also searches nested controls.
                Driver.Run(() => { block = new FormGroupingBlock(param, 0, new List<int> { -1, -1, -1 }); block.ShowDialog(); },
                    f => { ((Button)f.Controls.Find(button, true)[0]).PerformClick(); return true; });
                Assert.Equal(button == "buttonOK", block.getResult());
            }
        }

        [Fact]
        public void FormulaDetailTakesAStepOnAnItemAndTheEngineAuthorizesIt()
        {
            Driver.Settings("@SetTemperature_C\n@SetPressure_KGcm\n");
            bool accepted = false;
            Controller.Formula[] steps = null;
            Driver.Run(() =>
            {
                var main = Loaded();
                var param = new FormFormulaDetailParam(main, new Controller.FormulaList()) { axis = Constants.AxisType.AxisY };
                // The list is filled by ref for unit type OC before the dialog is built, so
                // "Outdoor temperature" is one of the items it offers.
                Engine(main).GetMaintenanceDataList("OC", ref param.maintenanceDataList);
                var result = Constants.Result.OK;
                var form = new FormFormulaDetail(param, ref result);
                Driver.Field<TextBox>(form, "TEXT_FORMULA_TYPE").Text = "AVE";
                Driver.Field<TextBox>(form, "TEXT_VALUE1_FORMULA").Text = "Outdoor temperature";
                // With the second operand disabled, the step is stored with an empty data2, as
                // asserted below.
                Driver.Field<TextBox>(form, "TEXT_VALUE2_FORMULA").Enabled = false;      // AVE takes one operand
                Driver.Call(form, "AddItem_Click", null, EventArgs.Empty);
                Driver.Call(form, "SetDialogResult_Ok", null, EventArgs.Empty);
                accepted = form.GetResult();
                // The list is copied while the form is still alive, and only checked after
                // Driver.Run returns.
                steps = form.GetEditingFormula().list.ToArray();
            });
            Assert.True(accepted);
            Assert.Equal(Constants.Function.AVE, steps.Single().function);
            Assert.Equal("Outdoor temperature", steps[0].data1);
            Assert.Equal("", steps[0].data2);
        }

        [Fact]
        public void PresetsComeFromTheFactoryFileAndUserPresetsAreSavedAndDeleted()
        {
            Driver.Settings("@SetTemperature_C\n@SetPressure_KGcm\n");
            List<string> factory = new List<string>(), users = new List<string>();
            Controller.FormulaList running = null;
            Constants.Result saved = Constants.Result.NG, deleted = Constants.Result.NG;
            string presetForm = null;
            Driver.Run(() =>
            {
                var main = Loaded();
                Driver.Call(main, "getPresetList", Constants.PresetType.FactoryPreset, factory);
                // Factory preset 1 is "Compressor running hours", read for the Y axis.
                running = (Controller.FormulaList)Driver.Call(main, "getFactoryPresetFormula", 1, "Y");
                saved = main.SetNewUserPreset(new Controller.FormulaList { label = "mine", list = { Step(Constants.Function.SUM, "Outdoor temperature") } });
                Driver.Call(main, "getPresetList", Constants.PresetType.UserPreset, users);
                // The user preset is deleted by its index in the list just read. If it was never
                // saved, IndexOf gives -1.
                deleted = main.DeleteUserPreset(users.IndexOf("mine"));
                presetForm = Driver.HiddenStop(Assert.ThrowsAny<Exception>(() => Driver.Call(main, "showPresetForm", Constants.AxisType.AxisY, Constants.PresetType.FactoryPreset)));
            });
            Assert.Equal(new[] { "Average outdoor temperature", "Compressor running hours", "Maximum high pressure" }, factory);
            // "= Compressor ON" becomes the state's value 1; "#1" becomes the axis' first step.
            Assert.Equal(new[] { Constants.Function.EQ, Constants.Function.SUMTIME }, running.list.Select(f => f.function).ToArray());
            Assert.Equal(1m, running.list[0].immediate_value2);
            Assert.Equal("Y1", running.list[1].data1);
            Assert.Equal(Constants.Result.OK, saved);
            Assert.Contains("mine", users);
            Assert.Equal(Constants.Result.OK, deleted);
            Assert.Equal("bj.aua", presetForm);               // the preset list form logs its selection with a hidden text
        }

        /// <summary>
        /// Series 2 is off here, so lstUnits holds one list, and Single() fails if it holds more.
        /// </summary>
        private static List<Controller.UnitData> Display(FormMain main, Controller.FormulaList y, bool sort = false)
        {
            Engine(main).SetFormula(Constants.AxisType.AxisY, y);
            Driver.Field<CheckBox>(main, "checkBoxGroupSortSeries1").Checked = sort;
            Driver.Call(main, "buttonDisplay_Click", null, EventArgs.Empty);
            return Driver.Field<List<List<Controller.UnitData>>>(main, "lstUnits").Single();
        }

        [Fact]
        public void DisplayComputesEachUnitDrawsTheBarsBesideTheControlsSortsAndSavesTheJpeg()
        {
            Driver.Settings("@SetTemperature_C\n@SetPressure_KGcm\n");
            List<Controller.UnitData> average = null, hours = null, sorted = null;
            int bars = 0;
            System.Drawing.Rectangle chartBounds = default, controls = default;
            // A fresh GUID name keeps runs from reusing or locking each other's file.
            var file = Path.Combine(Path.GetTempPath(), "ta-" + Guid.NewGuid().ToString("N") + ".jpg");
            var seen = Driver.Run(() =>
            {
                var main = Loaded();
                average = Display(main, new Controller.FormulaList { list = { Step(Constants.Function.AVE, "Outdoor temperature") } });
                // Step 1 turns "Compressor" into 1/0 against the value 1. Step 2 (SUMTIME) adds up
                // the time during which step 1's result "Y1" holds.
                hours = Display(main, new Controller.FormulaList { list = { Step(Constants.Function.EQ, "Compressor", null, 1), Step(Constants.Function.SUMTIME, "Y1") } });
                sorted = Display(main, new Controller.FormulaList { list = { Step(Constants.Function.AVE, "Outdoor temperature") } }, sort: true);
                var chart = Driver.Field<C1.Win.C1Chart.C1Chart>(main, "c1Chart1");
                bars = chart.ChartGroups[0].ChartData.SeriesList[0].Y.Length;
                chartBounds = chart.Bounds;
                controls = Driver.Field<GroupBox>(main, "groupBoxConditionSelect").Bounds;
                Driver.Call(main, "buttonConditionDisplaySave_Click", null, EventArgs.Empty);
            }, f => f is FormProgress || (f.GetType().Name == "DialogForm" && Driver.SaveAs(f, file)));
            // Records every 6 hours: 51 reads n % 10, 52 reads 10 + n % 10, 53 reads -5 (n = 1..240).
            Assert.Equal(new[] { "51:4.5", "52:14.5", "53:-5" }, average.Select(u => u.name + ":" + u.valueY.ToString("0.##")));
            // Compressor ON in every other record of 51 and always in 52: records × 21600 s / 3600.
            Assert.Equal(new[] { "51:720", "52:1440", "53:0" }, hours.Select(u => u.name + ":" + u.valueY.ToString("0.##")));
            // Sorting is by value, largest first: 14.5, 4.5, -5.
            Assert.Equal(new[] { "52", "51", "53" }, sorted.Select(u => u.name));
            Assert.Equal(3, bars);
            // The chart takes the right half beside the condition controls; the JPEG is its on-screen size.
            Assert.True(chartBounds.Left >= controls.Right && chartBounds.Width >= 400 && chartBounds.Height >= 400, chartBounds + " " + controls);
            // The using block disposes the image, which releases its hold on the file.
            using (var jpeg = System.Drawing.Image.FromFile(file)) Assert.Equal(chartBounds.Size, jpeg.Size);
        }

        [Fact]
        public void DisplayByMonthNamesTheTermsAndSavesTheCsv()
        {
            Driver.Settings("@SetTemperature_C\n@SetPressure_KGcm\n");
            var csv = Path.Combine(Path.GetTempPath(), "ta-" + Guid.NewGuid().ToString("N") + ".csv");
            List<Controller.UnitData> months = null;
            Driver.Run(() =>
            {
                var main = Loaded();
                Engine(main).SetGroupingCondition(Constants.Series.Series1, new ControllerSettings.GroupingCondition { type = Constants.GroupingType.TermMonth });
                // Every record is at least -5, so GE -100 is always true and COUNT counts records.
                // For example, December has 31 days × 4 records × 3 units = 372, and 15–30 Nov has
                // 16 × 12 = 192.
                months = Display(main, new Controller.FormulaList { list = { Step(Constants.Function.GE, "Outdoor temperature", null, -100), Step(Constants.Function.COUNT, "Y1") } });
                Driver.Call(main, "buttonConditionCsvSave_Click", null, EventArgs.Empty);
            }, f => f is FormProgress || (f.GetType().Name == "DialogForm" && Driver.SaveAs(f, csv)));
            // Records every 6 hours from 15 Nov to 13 Jan, three units: months numbered, then named.
            Assert.Equal(new[] { "Jan:156", "Nov:192", "Dec:372" }, months.Select(u => u.name + ":" + u.valueY));
            var lines = File.ReadAllLines(csv);
            Assert.StartsWith("Output Date,", lines[0]);
            // The rows keep the unit order: Jan (1), Nov (11), Dec (12).
            Assert.Equal(new[] { "Graph Type,Bar", "Series,1", "Name,Value", "Jan,156", "Nov,192", "Dec,372" }, lines.Skip(1).Take(6));
        }

        [Fact]
        public void ScatterAndPieShowBothSeriesOfTwoScFilesWithZoomAndLabels()
        {
            Driver.Settings("@SetTemperature_C\n@SetPressure_KGcm\n");
            List<List<Controller.UnitData>> scatter = null;
            int points = 0, labels = 0, slices = 0;
            int drawn = 0, zoomed = 0;
            bool labelsShown = true;
            Constants.GraphType pie = Constants.GraphType.NotDefined;
            Driver.Run(() =>
            {
                // The second database is made with offset 5. Its Y values come out 5 higher (9.5,
                // 19.5, 0), while X stays 20/25/30.
                var main = Driver.Main(Driver.MakeDatabase("SC1"), Driver.MakeDatabase("SC2", 5));
                main.Show();
                var chart = Driver.Field<C1.Win.C1Chart.C1Chart>(main, "c1Chart1");
                Driver.Field<CheckBox>(main, "checkBoxCheckNG").Checked = true;                 // series 2 on
                Driver.Field<RadioButton>(main, "radioButtonSeriesI").Checked = true;          // scatter
                Engine(main).SetFormula(Constants.AxisType.AxisX, new Controller.FormulaList { list = { Step(Constants.Function.MAX, "High pressure") } });
                Engine(main).SetFormula(Constants.AxisType.AxisY, new Controller.FormulaList { list = { Step(Constants.Function.AVE, "Outdoor temperature") } });
                Driver.Call(main, "buttonDisplay_Click", null, EventArgs.Empty);
                scatter = Driver.Field<List<List<Controller.UnitData>>>(main, "lstUnits");
                points = chart.ChartGroups[0].ChartData.SeriesList.Count;
                labels = chart.ChartLabels.LabelsCollection.Count;
                drawn = Marks(chart);
                Driver.Call(main, "buttonConditionZoomIn_Click", null, EventArgs.Empty);
                zoomed = Marks(chart);
                // The checkbox is flipped from whatever state it has, so the check below holds
                // either way.
                Driver.Field<CheckBox>(main, "checkBoxConditionLabel").Checked = !Driver.Field<CheckBox>(main, "checkBoxConditionLabel").Checked;
                labelsShown = chart.ChartLabels.LabelsCollection.Any(l => l.Visible) == Driver.Field<CheckBox>(main, "checkBoxConditionLabel").Checked;

                Driver.Field<RadioButton>(main, "radioButtonSeriesP2").Checked = true;         // pie
                Driver.Call(main, "buttonDisplay_Click", null, EventArgs.Empty);
                slices = chart.ChartGroups[0].ChartData.SeriesList.Count;
                pie = Driver.Field<Constants.GraphType>(main, "ePreGraphType");
            }, f => f is FormProgress);
            Assert.Equal(2, scatter.Count);
            Assert.Equal(new[] { "SC1-51:20:4.5", "SC1-52:25:14.5", "SC1-53:30:-5", "SC2-51:20:9.5", "SC2-52:25:19.5", "SC2-53:30:0" },
                scatter[1].Select(u => u.name + ":" + u.valueX.ToString("0.##") + ":" + u.valueY.ToString("0.##")));
            // Six points in each of two series: 2 × 6 = 12.
            Assert.Equal(12, points);                         // one series per point, both series
            Assert.Equal(12, labels);
            // Zoomed in, the chart draws half of each axis from its start: the points (X 20-30 of 0-30) leave it.
            Assert.True(drawn > 0);
            Assert.Equal(0, zoomed);
            Assert.True(labelsShown);
            Assert.Equal(Constants.GraphType.Pie, pie);
            Assert.Equal(6, slices);                          // one series per name, a pie per series
        }

        // Pixels of the series' marks (blue and red points and their names) in the chart as drawn.
        private static int Marks(Control chart)
        {
            using (var bitmap = new System.Drawing.Bitmap(chart.Width, chart.Height))
            {
                chart.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, chart.Width, chart.Height));
                int count = 0;
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                    {
                        var c = bitmap.GetPixel(x, y);
                        // Only strongly red or blue pixels with little green are counted. White
                        // background, black axes and grey grid lines are left out.
                        if ((c.R > 200 || c.B > 200) && c.G < 60) count++;
                    }
                return count;
            }
        }

        [Fact]
        public void UnitsFromSettingTxtConvertTheValuesAndTheUnitDialogAndAboutStopAtTheirTexts()
        {
            // °F and PSI here: the same records as in the °C / kg tests come out converted.
            Driver.Settings("@SetTemperature_F\n@SetPressure_PSI\n");
            List<Controller.UnitData> fahrenheit = null, psi = null;
            string unitsStop = null, aboutStop = null;
            Driver.Run(() =>
            {
                var main = Loaded();
                fahrenheit = Display(main, new Controller.FormulaList { list = { Step(Constants.Function.AVE, "Outdoor temperature") } });
                psi = Display(main, new Controller.FormulaList { list = { Step(Constants.Function.MAX, "High pressure") } });
                unitsStop = Driver.HiddenStop(Assert.ThrowsAny<Exception>(() => Driver.Call(main, "単位の設定ToolStripMenuItem_Click", null, EventArgs.Empty)));
                aboutStop = Driver.HiddenStop(Assert.ThrowsAny<Exception>(() => Driver.Call(main, "バージョン情報ToolStripMenuItem_Click", null, EventArgs.Empty)));
            }, f => f is FormProgress);
            // For example, 4.5 × 1.8 + 32 = 40.1 and -5 × 1.8 + 32 = 23.
            Assert.Equal(new[] { 40.1m, 58.1m, 23m }, fahrenheit.Select(u => Math.Round(u.valueY, 2)));                     // °C × 1.8 + 32
            // For example, 20 ÷ 0.4536 × 6.4516 = 284.46 for the 20 kg/cm² maximum of unit 51.
            Assert.Equal(new[] { 284.46m, 355.58m, 426.69m }, psi.Select(u => Math.Round(u.valueY, 2)));                    // kg/cm² ÷ 0.4536 × 6.4516
            Assert.Equal("bj.bgs", unitsStop);
            Assert.Equal("bj.aoe", aboutStop);
        }
    }
}
