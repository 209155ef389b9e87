using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Linq;
using Selvaro.Framework.MaintenanceTool.Database;
using Xunit;

namespace Selvaro.Framework.Tests.MtNet
{
    // The open database the analysis tool reads: OperationMonitorData, reached behind
    // OpenDatabaseManager's key check with the data-directory accessor it builds.
    public class OpenDatabaseTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own data directory, so the open database files of different tests
        /// never mix.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mtodb_" + Guid.NewGuid().ToString("N"));

        public OpenDatabaseTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void MonitorDataGoesIntoAnOpenDatabaseWithItsBaseData()
        {
            var data = new OperationMonitorData(new dbAccessManager(_dir));
            var start = new DateTime(2024, 4, 5, 6, 0, 0);
            var info = new OperationMonitorDataInfoModel
            {
                StartDateTime = start, EndDateTime = start.AddHours(1), UnitCount = 1, BlockCount = 0, CycleInterval = 60,
                RequestID = "REQ1", MonitorName = "m", G50MailFrom = "", Comment = "c", AreaName = "a", CustomerName = "cu", SystemName = "s",
            };
            // The base data is stored before the first insert, and the insert is given the same
            // info model.
            data.SetOpenDBBaseData(info,
                new List<OperationMonitorUnitInfoModel> { new OperationMonitorUnitInfoModel { Address = 51, AttributeCode = 131, Version = "1", SubVersion = "2", SubNumber = "", TypeName = "t", ConnectInfo = "" } },
                new List<OperationMonitorDataNameInfoModel> { new OperationMonitorDataNameInfoModel { Address = 51, ItemName = "TH1", DispPosIndex = 0, DispIndex = 1, ColName = 1 } },
                new List<OperationMonitorDispPatternInfoModel> { new OperationMonitorDispPatternInfoModel { DispPattern = 1, PatternName = "p", PatternValue = 2 } },
                new List<UnitAttributeInfoModel> { new UnitAttributeInfoModel { AttributeCode = 131, AttributeName = "OC" } });

            // RecordNo pairs each time with the data rows of that record.
            var times = new[] { new MonitorDateTimeInfoModel { MonDateTime = start, RecordNo = 1 }, new MonitorDateTimeInfoModel { MonDateTime = start.AddMinutes(1), RecordNo = 2 } };
            var rows = new List<OperationMonitorDataModel>
            {
                new OperationMonitorDataModel { Address = 51, RecordNo = 1, Item = new List<OperationMonitorDataModel.DataElement> { new OperationMonitorDataModel.DataElement { No = 1, ItemValue = 21.5f } } },
                new OperationMonitorDataModel { Address = 51, RecordNo = 2, Item = new List<OperationMonitorDataModel.DataElement> { new OperationMonitorDataModel.DataElement { No = 1, ItemValue = null } } },
            };

            Assert.True(data.InsertMonitorData("REQ1", times, new[] { 51 }, rows, info, 0, 100));

            // One request gives exactly one open database file.
            string file = Assert.Single(data.GetOpenDBFilePathList("REQ1"));
            var back = data.GetOperationMonitorDataInfo(file);
            Assert.Equal("REQ1", back.RequestID);
            Assert.Equal("cu", back.CustomerName);
            Assert.Equal(60, back.CycleInterval);

            using (var conn = new SQLiteConnection("Data Source=" + file))
            {
                conn.Open();
                // Each unit address gets its own table, TB_DATA_51, and item No 1 becomes the
                // column ITEM_1.
                using (var cmd = new SQLiteCommand("SELECT RECORD_NO, ITEM_1 FROM TB_DATA_51 ORDER BY RECORD_NO", conn))
                using (var reader = cmd.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    // 21.5 is exact as a float, so reading it back as a double and comparing to 3
                    // places is strict.
                    Assert.Equal(21.5, reader.GetDouble(1), 3);
                    Assert.True(reader.Read());
                    // The missing value is stored as NULL, not as 0.
                    Assert.True(reader.IsDBNull(1));
                }
            }
        }

        [Fact]
        public void LaterInsertWithANewAddressStoresItsValues_UnderADecimalCommaCulture()
        {
            var data = new OperationMonitorData(new dbAccessManager(_dir));
            var start = new DateTime(2024, 4, 5, 6, 0, 0);
            var info = new OperationMonitorDataInfoModel
            {
                StartDateTime = start, EndDateTime = start.AddHours(1), UnitCount = 2, BlockCount = 0, CycleInterval = 60,
                RequestID = "REQ2", MonitorName = "m", G50MailFrom = "", Comment = "c", AreaName = "a", CustomerName = "cu", SystemName = "s",
            };
            // Both units are in the base data from the start, but the first insert only lists
            // address 51.
            data.SetOpenDBBaseData(info,
                new List<OperationMonitorUnitInfoModel>
                {
                    new OperationMonitorUnitInfoModel { Address = 51, AttributeCode = 131, Version = "1", SubVersion = "2", SubNumber = "", TypeName = "t", ConnectInfo = "" },
                    new OperationMonitorUnitInfoModel { Address = 52, AttributeCode = 131, Version = "1", SubVersion = "2", SubNumber = "", TypeName = "t", ConnectInfo = "" },
                },
                new List<OperationMonitorDataNameInfoModel>
                {
                    new OperationMonitorDataNameInfoModel { Address = 51, ItemName = "TH1", DispPosIndex = 0, DispIndex = 1, ColName = 1 },
                    new OperationMonitorDataNameInfoModel { Address = 52, ItemName = "TH1", DispPosIndex = 0, DispIndex = 1, ColName = 1 },
                },
                new List<OperationMonitorDispPatternInfoModel> { new OperationMonitorDispPatternInfoModel { DispPattern = 1, PatternName = "p", PatternValue = 2 } },
                new List<UnitAttributeInfoModel> { new UnitAttributeInfoModel { AttributeCode = 131, AttributeName = "OC" } });

            Func<int, int, float, OperationMonitorDataModel> row = (address, recordNo, value) => new OperationMonitorDataModel
            {
                Address = address, RecordNo = recordNo,
                Item = new List<OperationMonitorDataModel.DataElement> { new OperationMonitorDataModel.DataElement { No = 1, ItemValue = value } },
            };
            Assert.True(data.InsertMonitorData("REQ2", new[] { new MonitorDateTimeInfoModel { MonDateTime = start, RecordNo = 1 } },
                new[] { 51 }, new List<OperationMonitorDataModel> { row(51, 1, 20.5f) }, info, 0, 100));

            // The second unit answers from the second record on, while the host runs with a
            // culture that writes a decimal comma.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE, 21.5 is written 21,5. This checks that the stored values do not depend
            // on the thread's culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(data.InsertMonitorData("REQ2", new[] { new MonitorDateTimeInfoModel { MonDateTime = start.AddMinutes(1), RecordNo = 2 } },
                    new[] { 51, 52 }, new List<OperationMonitorDataModel> { row(51, 2, 21.5f), row(52, 2, 22.5f) }, info, 0, 100));
            }
            finally
            {
                // The culture is restored in finally, so later tests on this thread are not
                // affected.
                Thread.CurrentThread.CurrentCulture = culture;
            }

            string file = Assert.Single(data.GetOpenDBFilePathList("REQ2"));
            using (var conn = new SQLiteConnection("Data Source=" + file))
            {
                conn.Open();
                foreach (var expected in new[] { Tuple.Create("TB_DATA_51", 2, 21.5), Tuple.Create("TB_DATA_52", 2, 22.5) })
                {
                    // Rows are read in descending order, so the first row read is the newest
                    // record, number 2.
                    using (var cmd = new SQLiteCommand("SELECT RECORD_NO, ITEM_1 FROM " + expected.Item1 + " ORDER BY RECORD_NO DESC", conn))
                    using (var reader = cmd.ExecuteReader())
                    {
                        Assert.True(reader.Read());
                        // Record 2 is in both tables, including 52, which was first listed in this
                        // insert.
                        Assert.Equal(expected.Item2, reader.GetInt32(0));
                        Assert.Equal(expected.Item3, reader.GetDouble(1), 3);
                    }
                }
            }
        }
    }
}
