using System;
using System.Data.SQLite;
using System.IO;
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
        public void UnconfiguredAccessorTouchesNoFile()
        {
            var list = new CustomerList(new dbAccessManager(""));

            Assert.Equal(-1, list.Create(new CustomerListModel { CustomerNo = 1 }));
            Assert.Equal(0, list.Get(1).CustomerNo);
        }
    }
}
