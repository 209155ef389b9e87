using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TendencyAnalysis.Tests
{
    /// <summary>
    /// Jobs 2-6 begin behind the start, which stops at the Controller; each test builds what FormMain
    /// would hand the job's form and shows how far the form itself runs.
    /// </summary>
    public class JobTests
    {
        private static string StopOf(Action job)
        {
            var error = Assert.ThrowsAny<Exception>(() => Driver.Run(job));
            return Driver.HiddenStop(error);
        }

        private static FormGroupingParam GroupingParam() =>
            new FormGroupingParam(new ControllerSettings.GroupingCondition(), new ControllerSettings.ExtractCondition { structureList = { 0 } },
                new List<DataManager.ScInfo> { new DataManager.ScInfo { scName = "SC1", cycle = 60 } }, new List<int> { 1, 2, 3 });

        [Fact]
        public void ExtractionStopsAtTheLogTextOfItsFirstOption()
        {
            var param = new FormExtractionParam(new ControllerSettings.ExtractCondition(), new List<DataManager.ScInfo> { new DataManager.ScInfo { scName = "SC1" } },
                new DataManager.UnitAdditionalParamInfo(), DateTime.Today.AddDays(-7), DateTime.Today);
            Assert.Equal("bj.avu", StopOf(() => new FormExtraction(param)));
        }

        [Fact]
        public void GroupingStopsAtItsResourceNameAndTheBlockDialogReportsOkAndCancel()
        {
            Assert.Equal("bj.bhq", StopOf(() => new FormGrouping(GroupingParam())));
            Assert.Equal("bj.awk", StopOf(() => new FormGroupingMonth(0, new int[12])));
            Assert.Equal("bj.aoe", StopOf(() => new FormGroupingStructre(GroupingParam(), 0, new List<int> { -1 })));
            // The period dialogs for years, days and weekdays run.
            Driver.Run(() => { new FormGroupingYear(0, new int[30]).Dispose(); new FormGroupingDay(0, new int[31]).Dispose(); new FormGroupingWeekday(0, new int[7]).Dispose(); });

            // The block dialog FormGrouping opens: OK reports true, Cancel false (they were swapped).
            foreach (var button in new[] { "buttonOK", "buttonCancel" })
            {
                FormGroupingBlock block = null;
                Driver.Run(() => { block = new FormGroupingBlock(GroupingParam(), 0, new List<int> { -1, -1, -1 }); block.ShowDialog(); },
                    f => { ((Button)f.Controls.Find(button, true)[0]).PerformClick(); return true; });
                Assert.Equal(button == "buttonOK", block.getResult());
            }
        }

        [Fact]
        public void FormulaStepsWithNumbersRegisterAndAStepNamingAnItemNeedsTheController()
        {
            Controller.Formula[] editing = null;
            string shown = null;
            Exception itemStep = null;
            Driver.Run(() =>
            {
                var param = new FormFormulaDetailParam(new FormMain(), new Controller.FormulaList()) { axis = Constants.AxisType.AxisY };
                param.maintenanceDataList.Add("Temp");
                var result = Constants.Result.OK;
                var form = new FormFormulaDetail(param, ref result);
                Assert.Equal(Constants.Result.OK, result);
                Driver.Field<TextBox>(form, "TEXT_FORMULA_TYPE").Text = "+";
                Driver.Field<TextBox>(form, "TEXT_VALUE1_FORMULA").Text = "2";
                Driver.Field<TextBox>(form, "TEXT_VALUE2_FORMULA").Text = "3";
                Driver.Call(form, "AddItem_Click", null, EventArgs.Empty);
                editing = form.GetEditingFormula().list.ToArray();
                shown = (string)Driver.Field<ListBox>(form, "LisBox_FORMULA").Items[0];

                Driver.Field<TextBox>(form, "TEXT_FORMULA_TYPE").Text = "+";
                Driver.Field<TextBox>(form, "TEXT_VALUE1_FORMULA").Text = "Temp";
                Driver.Field<TextBox>(form, "TEXT_VALUE2_FORMULA").Text = "3";
                itemStep = Record.Exception(() => Driver.Call(form, "AddItem_Click", null, EventArgs.Empty));
            });
            Assert.Equal(Constants.Function.ADD, editing.Single().function);
            Assert.Equal(new[] { 2m, 3m }, new[] { editing[0].immediate_value1, editing[0].immediate_value2 });
            Assert.Equal("Y1: (2 + 3)", shown);
            // The item's display patterns come from FormMain's Controller, which the start never creates.
            Assert.IsType<NullReferenceException>(itemStep.InnerException);
        }

        [Fact]
        public void PresetsStopAtTheirFileNamesAndLogTexts()
        {
            Assert.Equal("bj.bic", StopOf(() => new PresetXmlReader(Constants.MeasureOfPressure.KG, Constants.MeasureOfTemperature.C, null)));
            var param = new FormPresetParam(Constants.PresetType.MakerPreset) { PresetList = new List<string> { "P1" } };
            Assert.Equal("bj.aua", StopOf(() => new FormPreset(param)));
        }

        [Fact]
        public void DisplayDrawsBarScatterAndPieAndSavesTheJpeg()
        {
            var units = new List<List<Controller.UnitData>>
            {
                new List<Controller.UnitData> { new Controller.UnitData { name = "1", valueX = 1, valueY = 5 }, new Controller.UnitData { name = "2", valueX = 2, valueY = 7 } },
                new List<Controller.UnitData> { new Controller.UnitData { name = "1", valueX = 3, valueY = 4 } },
            };
            var file = Path.Combine(Path.GetTempPath(), "ta-" + Guid.NewGuid().ToString("N") + ".jpg");
            int bars = 0, points = 0, slices = 0;
            Driver.Run(() =>
            {
                var form = new FormMain();
                form.ClientSize = new System.Drawing.Size(1000, 700);
                var chart = Driver.Field<C1.Win.C1Chart.C1Chart>(form, "c1Chart1");
                Driver.Call(form, "draw2DBarGraph", "Y", units);
                bars = chart.ChartGroups[0].ChartData.SeriesList.Sum(s => s.Y.Length);
                Driver.Call(form, "drawScatterGraph", "X", "Y", units);
                points = chart.ChartGroups[0].ChartData.SeriesList.Count;
                Driver.Call(form, "draw2DPieGraph", "Y", units);
                slices = chart.ChartGroups[0].ChartData.SeriesList.Count;
                chart.SaveImage(file, System.Drawing.Imaging.ImageFormat.Jpeg);
                form.Dispose();
            });
            Assert.Equal(4, bars);          // two names, one bar per series each
            Assert.Equal(3, points);        // one series per point
            Assert.Equal(2, slices);        // one series per name
            Assert.True(new FileInfo(file).Length > 0);
        }

        [Fact]
        public void UnitsAndAboutStopAtTheirControlNames()
        {
            Assert.Equal("bj.bgs", StopOf(() => new FormSetTempAndPressure(Constants.MeasureOfTemperature.C, Constants.MeasureOfPressure.KG)));
            Assert.Equal("bj.aoe", StopOf(() => new FormAbout()));
        }
    }
}
