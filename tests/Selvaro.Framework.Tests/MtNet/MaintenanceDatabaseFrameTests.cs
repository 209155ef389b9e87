using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Selvaro.Framework.MaintenanceTool.Database;
using Xunit;
using MtResources = Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties.Resources;

namespace Selvaro.Framework.Tests.MtNet
{
    // Unit information, monitor/error masters and frames, operation log and running totals of the
    // maintenance database, through the accessor DatabaseManager hands on behind its key check.
    public class MaintenanceDatabaseFrameTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mtdbf_" + Guid.NewGuid().ToString("N"));
        private readonly dbAccessManager _da;

        public MaintenanceDatabaseFrameTests()
        {
            Directory.CreateDirectory(_dir);
            _da = new dbAccessManager(_dir);
            // The file name comes from the library's resources, so the accessor opens this file.
            string db = Path.Combine(_dir, MtResources.DatabaseFileName);
            SQLiteConnection.CreateFile(db);
            using (var conn = new SQLiteConnection("Data Source=" + db))
            {
                conn.Open();
                // UnitInfo is created by SQL here; the four master and frame tables come from
                // CreateTable below.
                using (var cmd = new SQLiteCommand("CREATE TABLE UnitInfo (RequestID TEXT, UnitNo INTEGER, UnitAdrs INTEGER, UnitAttrCode INTEGER, UnitKisyuCode INTEGER, UnitTypeCode INTEGER, UnitCapa INTEGER, LocationCode INTEGER, MNETver INTEGER, RomVerMain TEXT, RomVerSub TEXT, UnitRomSubNo TEXT, UnitType TEXT, GroupNo INTEGER, BunkiNo INTEGER, ConnectInfo TEXT, Comment TEXT, Updated TEXT, UnitTypeName TEXT, LumpMonitorEnabled INTEGER, PreErrorDataNum INTEGER, MonCommGene REAL, IncidentStatus TEXT)", conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            foreach (string table in new[] { MonDspMaster.TableName, MonTxRxFrame.TableName, ErrTxFrame.TableName, ErrDspMaster.TableName })
            {
                _da.CreateTable(db, table);
            }
        }

        public void Dispose()
        {
            // Pooled connections keep the file open; clearing them lets Delete remove it, and a
            // failed cleanup does not fail the test.
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// The address doubles as the unit number; the other fields are fixed, so keys differ only
        /// by address and attribute.
        /// </summary>
        private static UnitInfoModel Unit(byte adr, short attr) => new UnitInfoModel
        {
            RequestID = "R1", UnitNo = adr, UnitAdrs = adr, UnitAttrCode = attr, UnitKisyuCode = 2, UnitTypeCode = 0x1F,
            LocationCode = 3, MNETver = 4, RomVerMain = "1.00", RomVerSub = "2.00", UnitType = "t", Updated = new DateTime(2024, 1, 2),
        };

        [Fact]
        public void UnitInfoKeepsUnitsPerRequestAndBuildsTheirKeys()
        {
            var units = new UnitInfo(_da);
            // Create returns the number of units stored.
            Assert.Equal(2, units.Create(new List<UnitInfoModel> { Unit(52, 131), Unit(1, 128) }));

            var changed = Unit(1, 128);
            changed.GroupNo = 7;
            // Set of a unit already stored updates it and returns 1.
            Assert.Equal(1, units.Set(new List<UnitInfoModel> { changed }));
            // Set of a unit not yet stored falls back to Create.
            Assert.Equal(1, units.Set(new List<UnitInfoModel> { Unit(2, 128) }));

            var got = units.Get("R1");
            // Units come back ordered by address (1, 2, 52), not in the order they were stored
            // (52, 1, 2).
            Assert.Equal(new byte[] { 1, 2, 52 }, got.Select(u => u.UnitAdrs).ToArray());
            Assert.Equal(7, got[0].GroupNo);
            Assert.Equal("1.00", got[0].RomVerMain);

            var keys = units.GetKeysInternal("R1");
            // The key is built from the unit's stored fields; for address 52 it is pinned here.
            Assert.Equal("8302341F", keys.Single(k => k.UnitAdrs == 52).UnitKey);

            // Delete returns the number of units removed for the request.
            Assert.Equal(3, units.Delete("R1"));
            Assert.Empty(units.Get("R1"));
        }

        [Fact]
        public void IncidentStatusUpdateStoresTheStatusWithTheComment()
        {
            var units = new UnitInfo(_da);
            units.Create(new List<UnitInfoModel> { Unit(1, 128) });

            var changed = Unit(1, 128);
            changed.Comment = "checked";
            changed.IncidentStatus = "2";
            Assert.Equal(1, units.UpdateIncidentStatus(new List<UnitInfoModel> { changed }));

            var got = units.Get("R1").Single();
            Assert.Equal("2", got.IncidentStatus);
            // The comment is stored in the same update as the status.
            Assert.Equal(changed.Comment, got.Comment);
        }

        [Fact]
        public void MastersAndFramesKeepNoRowOfAListThatFailsPartWay()
        {
            var masters = new MonDspMaster(_da);
            var frames = new MonTxRxFrame(_da);
            var errFrames = new ErrTxFrame(_da);
            var errMasters = new ErrDspMaster(_da);
            var at = new DateTime(2024, 3, 4, 5, 6, 7);

            // The second model of each list has no second software version, so its save fails after
            // the first row went in.
            Assert.Equal(-1, masters.Set(new List<MonDspMasterModel> { new MonDspMasterModel { UnitKey = "K", SWVer1 = "1.10", SWVer2 = "2", ItemNo = 1, Name = "a", Updated = at },
                                                                       new MonDspMasterModel { UnitKey = "K", SWVer1 = "1.10", ItemNo = 2, Name = "b", Updated = at } }));
            Assert.Equal(-1, frames.Set(new List<MonTxRxFrameModel> { new MonTxRxFrameModel { UnitKey = "K", SWVer1 = "1.10", SWVer2 = "2", No = 1, TxFrame = "tx", RxFrame = "rx", Updated = at },
                                                                      new MonTxRxFrameModel { UnitKey = "K", SWVer1 = "1.10", No = 2, TxFrame = "tx", RxFrame = "rx", Updated = at } }));
            Assert.Equal(-1, errFrames.Set(new List<ErrTxFrameModel> { new ErrTxFrameModel { UnitKey = "K", SWVer1 = "1.10", SWVer2 = "2", TxFrameNo = 1, TxCommand = "c", StartAddr = "0", TxFrame = "f", Updated = at },
                                                                       new ErrTxFrameModel { UnitKey = "K", SWVer1 = "1.10", TxFrameNo = 2, TxCommand = "c", StartAddr = "0", TxFrame = "f", Updated = at } }));
            Assert.Equal(-1, errMasters.Set(new List<ErrDspMasterModel> { new ErrDspMasterModel { UnitKey = "K", SWVer1 = "1.10", SWVer2 = "2", ItemNo = 3, Name = "e", Updated = at },
                                                                          new ErrDspMasterModel { UnitKey = "K", SWVer1 = "1.10", ItemNo = 4, Name = "f", Updated = at } }));

            // The first model's key finds nothing, so its row was undone too.
            Assert.Empty(masters.Get("K", "1.10", "2"));
            Assert.Empty(frames.Get("K", "1.10", "2"));
            Assert.Empty(errFrames.Get("K", "1.10", "2"));
            Assert.Empty(errMasters.Get("K", "1.10", "2"));
        }

        [Fact]
        public void MastersAndFramesKeepRowsPerUnitKeyAndDeleteByVersionPrefix()
        {
            var masters = new MonDspMaster(_da);
            var frames = new MonTxRxFrame(_da);
            var errFrames = new ErrTxFrame(_da);
            var errMasters = new ErrDspMaster(_da);
            var at = new DateTime(2024, 3, 4, 5, 6, 7);

            // The first SWVer1 ends in a space, yet it is read back under "1.10"; the rows come
            // back ordered by ItemNo, not by insertion.
            masters.Set(new List<MonDspMasterModel> { new MonDspMasterModel { UnitKey = "K", SWVer1 = "1.10 ", SWVer2 = "2", ItemNo = 2, Name = "b", Updated = at },
                                                       new MonDspMasterModel { UnitKey = "K", SWVer1 = "1.10", SWVer2 = "2", ItemNo = 1, Name = "a", Updated = at } });
            frames.Set(new List<MonTxRxFrameModel> { new MonTxRxFrameModel { UnitKey = "K", SWVer1 = "1.10", SWVer2 = "2", No = 1, TxFrame = "tx", RxFrame = "rx", Updated = at } });
            // Saving the same frame again replaces it.
            frames.Set(new List<MonTxRxFrameModel> { new MonTxRxFrameModel { UnitKey = "K", SWVer1 = "1.10", SWVer2 = "2", No = 1, TxFrame = "tx2", RxFrame = "rx2", Updated = at } });
            errFrames.Set(new List<ErrTxFrameModel> { new ErrTxFrameModel { UnitKey = "K", SWVer1 = "1.10", SWVer2 = "2", TxFrameNo = 1, TxCommand = "c", StartAddr = "0", TxFrame = "f", Updated = at } });
            // -1 is a stored value here and must read back as -1.
            errMasters.Set(new List<ErrDspMasterModel> { new ErrDspMasterModel { UnitKey = "K", SWVer1 = "1.10", SWVer2 = "2", ItemNo = 3, Name = "e", ConversionTbl = -1, Updated = at } });

            Assert.Equal(new[] { "a", "b" }, masters.Get("K", "1.10", "2").Select(m => m.Name).ToArray());
            Assert.Equal("rx2", frames.Get("K", "1.10", "2").Single().RxFrame);
            Assert.Equal("f", errFrames.Get("K", "1.10", "2").Single().TxFrame);
            Assert.Equal(-1, errMasters.Get("K", "1.10", "2").Single().ConversionTbl);
            // Get matches versions whole: "1.11" finds nothing.
            Assert.Empty(masters.Get("K", "1.11", "2"));

            // Versions are matched as prefixes when deleting.
            Assert.Equal(2, masters.Delete("K", "1.1", "2"));
            // An empty second version matches any second version.
            Assert.Equal(1, frames.Delete("K", "1", ""));
            Assert.Equal(1, errFrames.Delete("K", "1.10", "2"));
            Assert.Equal(1, errMasters.Delete("K", "1.10", "2"));
            Assert.Empty(frames.Get("K", "1.10", "2"));
        }

        [Fact]
        public void OperationLogFiltersByRequestAndReCreateEmptiesIt()
        {
            var log = new OperationLog(_da);
            // Insert returns the number of rows written.
            Assert.Equal(2, log.Insert(new DataBaseModelList<OperationLogModel>
            {
                new OperationLogModel { Date = new DateTime(2024, 1, 1, 1, 0, 0), Code = 1, UnitAdrs = 3, AttributeCode = 128, Request = "0130AA", Responses = "x;y" },
                new OperationLogModel { Date = new DateTime(2024, 1, 1, 2, 0, 0), Code = 1, UnitAdrs = 4, AttributeCode = 131, Request = "0240BB", Responses = "" },
            }));

            // A null filter returns every entry.
            Assert.Equal(2, log.Get(null).Count);
            // "0130" selects the entry whose Request starts with it ("0130AA").
            Assert.Equal("x;y", log.Get(new List<string> { "0130" }).Single().Responses);

            // ReCreate leaves the log empty.
            log.ReCreate();
            Assert.Empty(log.Get(null));
        }

        [Fact]
        public void OperationLogOfACommandWithTwoResponsesReadsBackBoth()
        {
            // the database manager as its key check hands it on, holding this operation log
            var db = (DatabaseManager)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(DatabaseManager));
            db.OperationLog = new OperationLog(_da);
            // Only commands starting with "0130" are logged.
            var manager = new Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationLogManager(db, new[] { "0130" }, null);

            // the unit's constructor reads a hidden string, so the unit is taken without it
            var unit = (Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitAttributeIC)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitAttributeIC));
            // One request with two responses, stored as a single entry.
            manager.SetOperationLogCommand(unit, "0130AA", new List<string> { "0131AA", "0131BB" });

            var entry = manager.GetOperationLog().Single();
            Assert.Equal("0130AA", entry.Request);
            Assert.Equal(new List<string> { "0131AA", "0131BB" }, entry.Responses);
        }

        [Fact]
        public void DrivingTotalDataKeepsUnreadTotalsEmpty()
        {
            var totals = new DrivingTotalData(_da);
            var at = new DateTime(2024, 6, 7);
            // Create returns the number of rows; part 2 has no startup count.
            Assert.Equal(2, totals.Create(new List<DrivingTotalDataModel>
            {
                new DrivingTotalDataModel { RequestID = "D", UnitAdr = 1, Part = 2, OperatingTime = 100, StartupCount = null, MonitorDate = at },
                new DrivingTotalDataModel { RequestID = "D", UnitAdr = 1, Part = 1, OperatingTime = 50, StartupCount = 9, MonitorDate = at },
            }));

            var got = totals.Get("D");
            // Rows come back ordered by Part: 1 before 2.
            Assert.Equal(new[] { 1, 2 }, got.Select(t => t.Part).ToArray());
            // got[1] is part 2; its missing count reads back as null, not 0.
            Assert.Null(got[1].StartupCount);
            Assert.Equal(at, got[0].MonitorDate);
            Assert.Equal(2, totals.Delete("D"));
        }
    }
}
