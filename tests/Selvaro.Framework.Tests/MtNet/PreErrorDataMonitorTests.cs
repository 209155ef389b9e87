using System;
using System.IO;
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.Tests.Command;
using Xunit;
using R = Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties.Resources;

namespace Selvaro.Framework.Tests.MtNet
{
    // 022 PreErrorDataMonitor: clearing a unit's pre-error data through the facade's monitor manager
    // against the converter stand-in (table lines "address request reply"), and the CSV file of
    // the data shown.
    public class PreErrorDataMonitorTests
    {
        [Fact]
        public void ClearSucceedsOnlyWhenTheUnitReportsResultZero()
        {
            // Unit 05 accepts the clear (OP3 00), unit 06 refuses it (OP3 01), unit 07 is absent.
            ConverterLink.WithFacade("05 0241 02C1010100\n06 0241 02C1010101\n", lib =>
            {
                var monitor = new PreErrorDataMonitor(lib, 0, true);
                Assert.True(monitor.SendClearPreErrData(0x05));
                Assert.False(monitor.SendClearPreErrData(0x06));
                // Unit 07 has no line, so there is no reply and the clear fails.
                Assert.False(monitor.SendClearPreErrData(0x07));
            });
        }

        [Fact]
        public void CsvFileHoldsTheDateTheDataNumbersAndEachItemsValuesNewestFirst()
        {
            var model = new PreErrorDataMonitorModel { UnitInfo = "IC 05", Date = new DateTime(2024, 1, 2, 3, 4, 5), DataNum = 2 };
            // The two values are written in reverse order, 25 then 20, under the headings 2 and 1.
            model.PreErrorDataDispInfoList.Add(new PreErrorDataMonitorModel.PreErrorDataDispInfo { ItemName = "吸込温度", ItemValues = new[] { "20", "25" } });
            // The directory does not exist yet, so OutputCsv has to create it.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "pre.csv");
            try
            {
                // There is no facade here, because OutputCsv only writes the file.
                new PreErrorDataMonitor(null, 0, false).OutputCsv(path, model);
                // The file is read as Shift_JIS, so the Japanese item name compares as written.
                string[] lines = File.ReadAllLines(path, Encoding.GetEncoding("Shift_JIS"));
                Assert.Equal(new[]
                {
                    R.PreErrorDataMonitor_OutputCSV_TypeName + "IC 05," + R.PreErrorDataMonitor_OutputCSV_DateTime + "2024/01/02 03:04:05,"
                        + R.PreErrorDataMonitor_OutputCSV_ItemQnty + "1," + R.PreErrorDataMonitor_OutputCSV_DataQnty + "2," + R.PreErrorDataMonitor_OutputCSV_MonitorType + "0,",
                    R.PreErrorDataMonitor_OutputCSV_Item + ",2,1",
                    "吸込温度,25,20",
                }, lines);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(path), true);
            }
        }
    }
}
