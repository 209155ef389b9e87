using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Xunit;

namespace Selvaro.Framework.Tests.Operations
{
    public class CsvToolsTests
    {
        // Rows written by CsvWriter (null items as empty fields) come back from CsvReader in Shift-JIS.
        [Fact]
        public void WrittenRowsReadBack()
        {
            string path = Path.GetTempFileName();
            try
            {
                using (var w = new CsvWriter(path, ','))
                {
                    w.Write(new[] { new object[] { "室内機", 1, null }, new object[] { "OC", 51, "x" } });
                }
                List<string[]> rows;
                using (var r = new CsvReader(path, ',')) { rows = r.Read(); }

                Assert.Equal(2, rows.Count);
                Assert.Equal(new[] { "室内機", "1", "" }, rows[0]);
                Assert.Equal(new[] { "OC", "51", "x" }, rows[1]);
                Assert.Equal(Encoding.GetEncoding(932).GetBytes("室内機"), File.ReadAllBytes(path).Take(6).ToArray());
            }
            finally
            {
                File.Delete(path);
            }
        }

        // The reader keeps only lines ended by a newline: a last line without one is dropped.
        [Fact]
        public void LastLineWithoutNewlineIsDropped()
        {
            string path = Path.GetTempFileName();
            try
            {
                using (var w = new CsvWriter(path, ';'))
                {
                    w.WriteLine(new object[] { "a", "b" });
                    w.Write("c;d");
                }
                List<string[]> rows;
                using (var r = new CsvReader(path, ';')) { rows = r.Read(); }

                Assert.Single(rows);
                Assert.Equal(new[] { "a", "b" }, rows[0]);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
