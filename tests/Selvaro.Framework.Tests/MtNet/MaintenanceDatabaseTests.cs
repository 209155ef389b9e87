using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Selvaro.Framework.MaintenanceTool.Database;
using Xunit;
using MtResources = Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties.Resources;

namespace Selvaro.Framework.Tests.MtNet
{
    // Table classes of the maintenance database (002) over an SQLite file made here, reached the
    // way DatabaseManager hands them on once its key check has passed: through one dbAccessManager.
    public class MaintenanceDatabaseTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mtdb_" + Guid.NewGuid().ToString("N"));
        private readonly dbAccessManager _da;

        public MaintenanceDatabaseTests()
        {
            Directory.CreateDirectory(_dir);
            _da = new dbAccessManager(_dir);
            Exec("CREATE TABLE CM_CstList (CustomerNo INTEGER PRIMARY KEY, CustomerName TEXT, AreaNo INTEGER, Comment TEXT, Updated TEXT)");
            Exec("CREATE TABLE AreaList (AreaNo INTEGER PRIMARY KEY, AreaName TEXT, Comment TEXT, Updated TEXT)");
            Exec("CREATE TABLE AcSystemList (CustomerNo INTEGER, AcSystemNo INTEGER, AcSystemName TEXT, ConnectType INTEGER, G50MailAdrs TEXT, DialupNetName TEXT, DialupNetUser TEXT, DialupNetPassword TEXT, DialupNetG50IpAdrs TEXT, LanG50IpAdrs TEXT, G50_ProductNo TEXT, ModemConnectName TEXT, Comment TEXT, Updated TEXT, MNConverterType TEXT, AnotherInfo1 TEXT, AnotherInfo2 TEXT, AnotherInfo3 TEXT, AnotherInfo4 TEXT, AnotherInfo5 TEXT, PRIMARY KEY (CustomerNo, AcSystemNo))");
            Exec("CREATE TABLE CompMonitor (RequestID TEXT, UnitAdr INTEGER, UnitAtr INTEGER, No1Comp TEXT, No2Comp TEXT, No3Comp TEXT, MonitorDate TEXT, Comment TEXT)");
            Exec("CREATE TABLE AutoRemoteMonInfo (CustomerNo INTEGER, AreaNo INTEGER, AcSystemNo INTEGER, No INTEGER, SettingName TEXT, MonitorInterval INTEGER, EndDateTime TEXT, OutPutCSV INTEGER, EncryptCSV INTEGER, DeleteAfterOutput INTEGER, BaseRequestID TEXT, PRIMARY KEY (CustomerNo, AreaNo, AcSystemNo, No))");
        }

        private void Exec(string sql)
        {
            using (var conn = new SQLiteConnection("Data Source=" + Path.Combine(_dir, MtResources.DatabaseFileName)))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(sql, conn)) cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void CustomerListWritesReadsUpdatesAndDeletesRows()
        {
            var list = new CustomerList(_da);
            var updated = new DateTime(2024, 5, 6, 7, 8, 9);

            Assert.Equal(1, list.Create(new CustomerListModel { CustomerNo = 3, CustomerName = "B", AreaNo = 2, Comment = "c", Updated = updated }));
            Assert.Equal(1, list.Create(new CustomerListModel { CustomerNo = 1, CustomerName = "A", AreaNo = 1, Comment = null, Updated = DateTime.MinValue }));

            var got = list.Get(3);
            Assert.Equal("B", got.CustomerName);
            Assert.Equal(2, got.AreaNo);
            Assert.Equal(updated, got.Updated);

            Assert.Equal(1, list.Set(new CustomerListModel { CustomerNo = 3, CustomerName = "B2", AreaNo = 5, Comment = "d", Updated = updated }));
            Assert.Equal("B2", list.Get(3).CustomerName);

            var all = list.GetAll();
            Assert.Equal(new[] { 1, 3 }, all.ConvertAll(m => m.CustomerNo));

            Assert.Equal(1, list.Delete(1));
            Assert.Single(list.GetAll());
        }

        [Fact]
        public void DuplicateCustomerIsRefusedWithMinusOneAndNothingChanges()
        {
            var list = new CustomerList(_da);
            list.Create(new CustomerListModel { CustomerNo = 7, CustomerName = "X", Updated = DateTime.Now });

            Assert.Equal(-1, list.Create(new CustomerListModel { CustomerNo = 7, CustomerName = "Y", Updated = DateTime.Now }));
            Assert.Equal("X", list.Get(7).CustomerName);
        }

        [Fact]
        public void AreaListWritesUpdatesReadsAndDeletesRows()
        {
            var areas = new AreaList(_da);

            Assert.Equal(1, areas.Create(new AreaListModel { AreaNo = 2, AreaName = "north", Updated = new DateTime(2023, 1, 2) }));
            Assert.Equal(1, areas.Set(new AreaListModel { AreaNo = 2, AreaName = "south", Comment = "c", Updated = new DateTime(2023, 1, 3) }));
            var all = areas.GetAll();
            Assert.Equal("south", Assert.Single(all).AreaName);
            Assert.Equal(new DateTime(2023, 1, 3), all[0].Updated);
            Assert.Equal(1, areas.Delete(2));
            Assert.Empty(areas.GetAll());
        }

        [Fact]
        public void AcSystemListKeepsSystemsPerCustomer()
        {
            var systems = new AcSystemList(_da);
            systems.Create(new AcSystemListModel { CustomerNo = 1, AcSystemNo = 1, AcSystemName = "a", ConnectType = 2, LanG50IpAdrs = "127.0.0.1", Updated = DateTime.Now });
            systems.Create(new AcSystemListModel { CustomerNo = 1, AcSystemNo = 2, AcSystemName = "b", Updated = DateTime.Now });
            systems.Create(new AcSystemListModel { CustomerNo = 2, AcSystemNo = 1, AcSystemName = "c", Updated = DateTime.Now });

            Assert.Equal(new[] { "a", "b" }, systems.GetByCustomer(1).ConvertAll(s => s.AcSystemName));
            var one = systems.Get(1, 1);
            Assert.Equal(2, one.ConnectType);
            Assert.Equal("127.0.0.1", one.LanG50IpAdrs);
            Assert.Equal(1, systems.Delete(1, 2));
            Assert.Equal(2, systems.GetAll().Count);
        }

        [Fact]
        public void AutoRemoteMonInfoRoundTripsItsSettings()
        {
            var infos = new AutoRemoteMonInfo(_da);
            var end = new DateTime(2025, 12, 31, 23, 0, 0);
            infos.Create(new AutoRemoteMonInfoModel { CustomerNo = 1, AreaNo = 2, AcSystemNo = 3, No = 4, SettingName = "s", MonitorInterval = 60, EndDateTime = end, OutPutCSV = 1, BaseRequestID = "R1" });
            infos.Set(new AutoRemoteMonInfoModel { CustomerNo = 1, AreaNo = 2, AcSystemNo = 3, No = 4, SettingName = "t", MonitorInterval = 30, EndDateTime = end, EncryptCSV = 1, BaseRequestID = "R1" });

            var got = infos.Get(1, 2, 3, 4);
            Assert.Equal("t", got.SettingName);
            Assert.Equal(30, got.MonitorInterval);
            Assert.Equal(end, got.EndDateTime);
            Assert.Equal(0, got.OutPutCSV);
            Assert.Equal(1, got.EncryptCSV);
            Assert.Equal(1, infos.Delete(1, 2, 3, 4));
            Assert.Empty(infos.GetAll());
        }

        [Fact]
        public void CompMonitorKeepsReadingsPerRequest()
        {
            var comp = new CompMonitor(_da);
            var at = new DateTime(2024, 2, 3, 4, 5, 6);
            Assert.Equal(2, comp.Create(new List<CompMonitorModel>
            {
                new CompMonitorModel { RequestID = "R1", UnitAdr = 52, UnitAtr = 1, No1Comp = "10", Monitordate = at, Comment = "x" },
                new CompMonitorModel { RequestID = "R1", UnitAdr = 51, UnitAtr = 1, No1Comp = "20", Monitordate = at, Comment = "x" },
            }));
            comp.Create(new List<CompMonitorModel> { new CompMonitorModel { RequestID = "R2", UnitAdr = 1, Monitordate = at.AddDays(1) } });

            Assert.Equal(new[] { 51, 52 }, comp.Get("R1").ConvertAll(m => m.UnitAdr));
            Assert.Equal(at, comp.Get("R1")[0].Monitordate);
            Assert.Equal(new[] { "R1", "R2" }, comp.GetList().ConvertAll(m => m.RequestID));
            Assert.Equal(2, comp.Delete("R1"));
            Assert.Empty(comp.Get("R1"));
        }

        [Fact]
        public void ChillerCompMonitorCreatesItsTableAndRoundTripsReadings()
        {
            var chiller = new ChillerCompMonitor(_da);
            var at = new DateTime(2024, 2, 3, 4, 5, 6);
            Assert.Equal(1, chiller.Create(new List<ChillerCompMonitorModel>
            {
                new ChillerCompMonitorModel { RequestID = "C1", UnitAdr = 1, UnitAtr = 9, No1CompOperatingTime = "100", No5CompStartupCount = "7", MonitorDate = at, Comment = "c" },
            }));

            var got = Assert.Single(new ChillerCompMonitor(_da).Get("C1"));
            Assert.Equal("100", got.No1CompOperatingTime);
            Assert.Equal("7", got.No5CompStartupCount);
            Assert.Equal(at, got.MonitorDate);
            Assert.Equal("C1", Assert.Single(chiller.GetList()).RequestID);
            Assert.Equal(1, chiller.Delete("C1"));
        }

        [Fact]
        public void StartupCountInfoCreatesItsTableAndKeepsEmptyCountsEmpty()
        {
            var counts = new StartupCountInfo(_da);
            var at = new DateTime(2024, 8, 9, 10, 11, 12);
            Assert.Equal(2, counts.Create(new[]
            {
                new StartupCountInfoModel { RequestID = "S1", UnitAdr = 2, UnitAtr = 3, Count1 = 5, Count2 = null, MonitorDate = at, Comment = "k" },
                new StartupCountInfoModel { RequestID = "S1", UnitAdr = 1, UnitAtr = 3, Count1 = 6, MonitorDate = at },
            }));

            var got = new StartupCountInfo(_da).Get("S1");
            Assert.Equal(new[] { 1, 2 }, got.ConvertAll(m => m.UnitAdr));
            Assert.Equal(5, got[1].Count1);
            Assert.Null(got[1].Count2);
            Assert.Equal(at, got[1].MonitorDate);
            Assert.Equal(2, counts.Delete("S1"));
            Assert.Empty(counts.Get("S1"));
        }

        [Fact]
        public void LumpImportReportsOneStoredRowAsSuccessAndAFailedSetAsFailure()
        {
            // DatabaseManager makes TxRxData over its accessors; here over the one made above.
            var txrx = (TxRxData)Activator.CreateInstance(typeof(TxRxData), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { _da, _da }, null);
            // the request's file 000 exists (a new one needs the day table's SQL, not in the checkout)
            SQLiteConnection.CreateFile(Path.Combine(_dir, "R1-000.dat"));

            Assert.True(txrx.SetOperationLog("R1", new DataBaseModelList<OperationLogModel> { new OperationLogModel { Date = new DateTime(2024, 1, 1), Code = 1, Request = "0130AA", Responses = "" } }));
            // a row without its software version fails inside the set and stores nothing
            Assert.False(txrx.SetErrDspMaster("R1", 1, new List<ErrDspMasterModel> { new ErrDspMasterModel { UnitKey = "k" } }));
        }

        [Fact]
        public void LumpSettingsReadBackUnderTheCallersOwnUnitKey()
        {
            var txrx = (TxRxData)Activator.CreateInstance(typeof(TxRxData), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { _da, _da }, null);
            SQLiteConnection.CreateFile(Path.Combine(_dir, "R1-000.dat"));

            Assert.True(txrx.SetErrDspMaster("R1", 3, new List<ErrDspMasterModel> { new ErrDspMasterModel { UnitKey = "0102301A", SWVer1 = "1", SWVer2 = "2", Name = "Tc" } }));
            var read = txrx.GetErrDspMaster("R1", 3, "0102301A", "1", "2");
            Assert.Equal("0102301A", Assert.Single(read).UnitKey);
        }

        // a request's day file with its day table (its SQL is not in the checkout), for TxRxData.Set to fill
        private void DayFile(string requestId, int id)
        {
            using (var conn = new SQLiteConnection("Data Source=" + Path.Combine(_dir, requestId + "-" + id.ToString("D3") + ".dat")))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand("CREATE TABLE [" + TxRxData.GetTableName(requestId, id) + "] ([No] INTEGER PRIMARY KEY, [MoniRecordNo] INTEGER, [TxDateTime] TEXT, [RxDateTime] TEXT, [SelfAdrs] INTEGER, [UnitAdrs] INTEGER, [HD+CMOP] TEXT, [XML] TEXT, [TxOrRx] INTEGER, [Updated] TEXT, [Comment] TEXT)", conn))
                    cmd.ExecuteNonQuery();
            }
        }

        private static TxRxDataModel Record(int no, DateTime at, byte unit) => new TxRxDataModel { MoniRecordNo = no, TxDateTime = at, RxDateTime = at, UnitAdrs = unit, HDCMOP = "0130", XML = "", Comment = "" };

        [Fact]
        public void SystemExtractionCopiesTheRequestUnderTheSystemIdKeepingOnlyItsUnits()
        {
            var txrx = (TxRxData)Activator.CreateInstance(typeof(TxRxData), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { _da, _da }, null);
            // file 000 of request R1: rows of units 51, 52 and 60
            DayFile("R1", 0);
            var at = new DateTime(2024, 1, 1, 0, 0, 0);
            txrx.Set("R1", new List<TxRxDataModel> { Record(1, at, 51), Record(1, at, 52), Record(1, at, 60) }, at);

            // outdoor unit 51 with indoor unit 52, as 022's MakeSystemData does for the system it names "R1_51"
            txrx.ExtractSystemMonitorData("R1", 51, new[] { 52 });

            Assert.Single(txrx.GetRecordsByAddress("R1_51", 52));
            Assert.Empty(txrx.GetRecordsByAddress("R1_51", 60));
            Assert.Single(txrx.GetRecordsByAddress("R1", 60));
        }

        [Fact]
        public void MissingRecordNumberGivesTheNearestRecordBeforeOrAfterIt()
        {
            var txrx = (TxRxData)Activator.CreateInstance(typeof(TxRxData), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { _da, _da }, null);
            DayFile("R1", 0);
            var at = new DateTime(2024, 1, 1, 10, 0, 0);
            txrx.Set("R1", new List<TxRxDataModel> { Record(2, at, 51), Record(4, at, 51), Record(4, at, 52), Record(6, at, 51), Record(8, at, 51) }, at);

            // record 5 is missing: 022's offline view (foward) steps back to 4, the open-DB converter on to 6
            Assert.Equal(new[] { 4, 4 }, txrx.Get("R1", 5, true).ConvertAll(m => m.MoniRecordNo));
            Assert.Equal(new[] { 6 }, txrx.Get("R1", 5, false).ConvertAll(m => m.MoniRecordNo));
        }

        [Fact]
        public void MaxRecordNumberOverARangeOfTwoDaysIsTheSecondDays()
        {
            var txrx = (TxRxData)Activator.CreateInstance(typeof(TxRxData), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { _da, _da }, null);
            var start = new DateTime(2024, 1, 1, 0, 0, 0);
            Exec("CREATE TABLE TxRxMaster (RequestId TEXT, StartTime TEXT); INSERT INTO TxRxMaster VALUES ('R1', '2024-01-01 00:00:00')");
            DayFile("R1", 0);
            DayFile("R1", 1);
            txrx.Set("R1", new List<TxRxDataModel> { Record(1, start.AddHours(10), 51), Record(2, start.AddHours(11), 51), Record(3, start.AddHours(34), 51), Record(4, start.AddHours(35), 51) }, start);

            Assert.Equal(4, txrx.GetMaxRecordNumber("R1", start, start.AddHours(47)));
        }

        [Fact]
        public void PagingToTheNextFileReturnsAllOfItsRecords()
        {
            var txrx = (TxRxData)Activator.CreateInstance(typeof(TxRxData), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { _da, _da }, null);
            var start = new DateTime(2024, 1, 1, 0, 0, 0);
            DayFile("R1", 0);
            DayFile("R1", 1);
            txrx.Set("R1", new List<TxRxDataModel> { Record(1, start.AddHours(10), 51), Record(2, start.AddHours(34), 51), Record(2, start.AddHours(34), 52), Record(3, start.AddHours(35), 51) }, start);

            int? cur = 0;
            bool hidden = false;
            Assert.Equal(new[] { 2, 2, 3 }, txrx.Get("R1", ref cur, ref hidden, true, false).ConvertAll(m => m.MoniRecordNo));
            Assert.Equal(1, cur);
        }

        [Fact]
        public void DatabaseManagerOpensNothingWithoutTheKeyTable()
        {
            // The key check stays in force: SKManager reads its stored keys from TextResources, whose hidden
            // table and encoding are not in the checkout, so the first key read fails and no key gets through.
            var stop = Assert.Throws<NullReferenceException>(() => new DatabaseManager(_dir, _dir, "any key"));
            Assert.Contains("TextResources.DecodeTextAt1698Length40", stop.StackTrace);
        }

        [Fact]
        public void UnconfiguredAccessorTouchesNoFile()
        {
            var list = new CustomerList(new dbAccessManager(""));

            Assert.Equal(-1, list.Create(new CustomerListModel { CustomerNo = 1 }));
            Assert.Equal(0, list.Get(1).CustomerNo);
        }
    }
}
