using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataAnalysisSupport.Controls;
using DataAnalysisSupport.Controls.Conditions;
using DataAnalysisSupport.Controls.FlexGrids;
using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Databases.ReadTables;
using DataAnalysisSupport.Forms;
using DataAnalysisSupport.Forms.Favorite;
using DataAnalysisSupport.Managers;
using Xunit;

namespace DataAnalysisSupport.Tests
{
    /// <summary>Jobs 2 to 7, each from the screen the main window opens for it, as far as it runs before a hidden string.</summary>
    public class JobTests
    {
        static void SetPrivate(object target, string property, object value) =>
            target.GetType().GetProperty(property).SetValue(target, value);

        [Fact]
        public void SelectUnitsOpensAndTheChartNumberDialogStopsAtAHiddenString()
        {
            DatabaseManager.CreateInstance("");
            SelectUnitForm select = null;
            var seen = Driver.Run(() =>
            {
                select = new SelectUnitForm();
                select.ShowDialog();
            }, (form, shown) => form is SelectUnitForm && Driver.ClickButton(form, "Select"));

            Assert.Equal(DialogResult.OK, select.DialogResult);
            Assert.Empty(select.UnitItemList);

            // Chart numbers by address: the grid's "no chart" entry is a hidden resource key (cs.aie).
            var stop = Assert.Throws<HiddenStringException>(() =>
                new SettingChartNoForm(new List<SelectUnitForm.Record>(), SelectUnitForm.Allocate.Address, false));
            Assert.Contains("cs.aie", stop.Message);
        }

        [Fact]
        public void AlarmConditionsStopAtTheHiddenConditionTypeNames()
        {
            // The condition dialog is laid out through StringTable, and every alarm condition's type
            // names (used to look conditions up by name) are hidden resource keys: both stop there.
            Assert.Throws<HiddenStringException>(() =>
                new ConditionSettingForm(new List<UnitFlexGrid.Record>(), new List<AlarmFlexGrid.Record.Condition>()));
            var stop = Assert.Throws<TypeInitializationException>(() => new AlarmFlexGrid.Record.Condition());
            Assert.IsType<HiddenStringException>(stop.InnerException);
            Assert.Contains("cs.ail", stop.InnerException.Message);
        }

        [Fact]
        public void AlarmConditionCellButtonOpensTheConditionDialog()
        {
            Exception stop = null;
            Driver.Run(() =>
            {
                using (var host = new Form())
                {
                    var grid = new AlarmFlexGrid();
                    host.Controls.Add(grid);
                    host.Show();
                    // A click on the button at the right end of the first condition cell.
                    var cell = grid.GetCellRect(1, 1);
                    stop = Record.Exception(() => typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.Right - 5, cell.Top + 5, 0) }));
                }
            });
            // The condition dialog is laid out through StringTable: it stops at a hidden string.
            Assert.IsType<HiddenStringException>(stop?.InnerException);
        }

        static UnitFlexGrid.Record Item(string attribute, string address, string item) =>
            new UnitFlexGrid.Record { UnitInfo = new MonitorUnitInfo.UnitInfoRecord { Attribute = attribute, Address = address, Item = item } };

        [Fact]
        public void ConditionItemShowsTheStoredItemAndKeepsTheAddressWhenTheAttributeChanges()
        {
            var items = new List<UnitFlexGrid.Record>
            {
                Item("OC", "51", "Operation"), Item("OC", "52", "Pressure"), Item("IC", "52", "Pressure"), Item("IC", "53", "Operation"),
            };
            string[] stored = null, changed = null;
            Driver.Run(() =>
            {
                using (var host = new Form())
                {
                    var control = new UnitItemControl();
                    host.Controls.Add(control);
                    host.Show();
                    // A condition is stored as [attribute][address][item] and shown again in the three lists.
                    control.InitializeControl(items, "[IC][52][Pressure]");
                    stored = new[] { control.Attribute, control.Address, control.Item };
                    control.Attribute = "OC";
                    changed = new[] { control.Attribute, control.Address };
                }
            });
            Assert.Equal(new[] { "IC", "52", "Pressure" }, stored);
            Assert.Equal(new[] { "OC", "52" }, changed);
        }

        [Fact]
        public void ChartWindowOpensWithItsZoomBarAndStopsBeforeLoading()
        {
            DatabaseManager.CreateInstance("");
            int scroll = -1, end = -1;
            Exception stop = null;
            Driver.Run(() =>
            {
                using (var chart = new ChartForm())
                {
                    // The wait message is a hidden resource key (cs.aid): loading never starts.
                    stop = Record.Exception(() => chart.Show(new List<MonitorData.Condition>(), DateTime.Today, DateTime.Now,
                        new List<UnitFlexGrid.Record>(), new List<AlarmFlexGrid.Record>(), new List<ChartFlexGrid.Record>()));
                    Assert.Single(Driver.All(chart).OfType<ZoomControl>());
                }

                // The chart's zoom bar, zoomed in, over 40 records: ">" steps a tenth, ">|" jumps to the end.
                using (var host = new Form())
                {
                    var zoom = new ZoomControl();
                    host.Controls.Add(zoom);
                    host.Show();
                    zoom.ScrollMaximum = 40;
                    zoom.ZoomValue = 5;
                    Driver.ClickButton(zoom, ">");
                    scroll = zoom.ScrollValue;
                    Driver.ClickButton(zoom, ">|");
                    end = zoom.ScrollValue;
                }
            });
            Assert.Equal(4, scroll);
            Assert.Equal(40, end);
            Assert.IsType<HiddenStringException>(stop);
            Assert.Contains("cs.aid", stop.Message);
        }

        [Fact]
        public void FavouriteSaveTakesTheChosenFileAndStopsAtTheHiddenFileEncoding()
        {
            var file = Path.Combine(Path.GetTempPath(), "das-favorite-" + Guid.NewGuid().ToString("N") + ".dat");
            SaveFavoriteForm dialog = null;
            bool saved = true;
            Driver.Run(() =>
            {
                dialog = new SaveFavoriteForm { LastFavoriteFilePath = file };
                if (dialog.ShowDialog() != DialogResult.OK) return;
                FavoriteManager manager = new FavoriteFileVersion1();
                manager.Message = "note";
                saved = manager.Save(dialog.FavoriteFilePath);
            }, (form, shown) => form is SaveFavoriteForm && Driver.ClickButton(form, "OK"));

            Assert.Equal(file, dialog.FavoriteFilePath);
            Assert.Equal(Path.GetFileNameWithoutExtension(file), dialog.FavoriteFileName);
            // FileManager's text encoding is a hidden string (cs.aix): nothing is written.
            Assert.False(saved);
            Assert.Equal(0, new FileInfo(file).Length);
        }

        [Fact]
        public void ErrorMailListShowsTheRecordsInTheirColumns()
        {
            DatabaseManager.CreateInstance("");
            // Loading reports a failure and the list keeps what it held: without ErrorMail.sdf in the roaming folder
            // the connection does not open; once the file exists it stops before the query, at the language
            // parameter, a hidden string (cs.aia, CultureManager.DBLanguage).
            var mail = new ErrorMailInfo.ErrorMailInfoRecord { ErrorDateTime = new DateTime(2026, 12, 1, 8, 30, 0), FromAddress = "unit@example.org", ErrorUnitAddress = "51", ErrorCode = "1302", Status = "sent" };
            SetPrivate(DatabaseManager.GetInstance(), "ErrorMailInfoList", new List<ErrorMailInfo.ErrorMailInfoRecord> { mail });
            string[] cells = null;
            var seen = Driver.Run(() =>
            {
                using (var form = new ErrorMailForm())
                {
                    form.Show();
                    Application.DoEvents();
                    var grid = Driver.All(form).OfType<DataGridView>().Single();
                    cells = grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray();
                }
            });
            Assert.Equal(new[] { "ExceptionMessageForm [E9006]" }, seen.Select(s => s.Kind + " [" + s.Caption + "]"));
            Assert.Equal(new[] { mail.ErrorDateTime.ToString(), "unit@example.org", "51", "1302", "sent" }, cells);
        }

        [Fact]
        public void TypeSettingConvertsTemperatureAndPressureAndStopsSavingAtTheHiddenEncoding()
        {
            Driver.SetApplicationPath();
            var manager = TypeSettingManager.GetInstance();
            File.Delete(manager.FilePath);
            RadioButton[] radios = null;
            var seen = Driver.Run(() =>
            {
                using (var form = new TypeSettingForm())
                {
                    radios = Driver.All(form).OfType<RadioButton>().ToArray();
                    radios.Single(r => r.Name == "fahrenheitRadioButton").Checked = true;
                    radios.Single(r => r.Name == "poundPerInch2RadioButton").Checked = true;
                    form.Show();
                    Driver.ClickButton(form, "OK");
                }
            });
            // Open and Save read and write TypeSetting.dat through FileManager, whose encoding is hidden (cs.aix).
            Assert.Equal(new[] { "E9010", "E9010" }, seen.Select(s => s.Caption));
            Assert.Equal("華氏度[°F]", radios.Single(r => r.Name == "fahrenheitRadioButton").Text);
            Assert.Equal("kgf/cm²", radios.Single(r => r.Name == "kilogramPerCm2RadioButton").Text);
            Assert.True(manager.IsFahrenheit && manager.IsPoundPerInch2);
            Assert.Equal(212.0, manager.ConvertToDisplayValue(TypeSettingManager.DispPattern.Temperature, 100));
            Assert.Equal(18.0, manager.ConvertToDisplayValue(TypeSettingManager.DispPattern.DifferenceInTemperature, 10));
            Assert.Equal(14.22, manager.ConvertToDisplayValue(TypeSettingManager.DispPattern.Pressure, 1), 2);
            Assert.Equal(7.0, manager.ConvertToDisplayValue(TypeSettingManager.DispPattern.Other, 7));

            // The version dialog's version format is a StringTable text.
            Assert.Throws<HiddenStringException>(() => new VersionInformationForm());
            manager.Initialize();
        }
    }
}
