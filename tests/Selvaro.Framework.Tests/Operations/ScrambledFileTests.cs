using System;
using System.IO;
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Xunit;

namespace Selvaro.Framework.Tests.Operations
{
    public class ScrambledFileTests
    {
        // FCWriter stores each line as a length and inverted Shift-JIS bytes; FCReader gives the text back.
        [Fact]
        public void LinesWrittenScrambledReadBackWhole()
        {
            string path = Path.GetTempFileName();
            try
            {
                using (var w = new FCWriter(path, FileMode.Create, FileAccess.Write))
                {
                    w.WriteLines("[機器]\r\nkey=1");
                }
                byte[] raw = File.ReadAllBytes(path);
                // The first two bytes hold the byte length of the first line. "[機器]" is 6 bytes in
                // Shift-JIS: 1 + 2 + 2 + 1.
                Assert.Equal(6, BitConverter.ToInt16(raw, 0));
                // Every byte is stored inverted, so the one-byte '[' appears as 0xFF minus its
                // value.
                Assert.Equal(0xFF - '[', raw[2]);

                using (var r = new FCReader(path))
                {
                    // The two lines come back joined with \r\n, exactly as they were written.
                    Assert.Equal("[機器]\r\nkey=1", r.ReadLineAll());
                    Assert.True(r.EndOfStream);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        // Two files open at once keep their own streams.
        [Fact]
        public void TwoReadersReadTheirOwnFiles()
        {
            string a = Path.GetTempFileName(), b = Path.GetTempFileName();
            try
            {
                using (var w = new FCWriter(a, FileMode.Create, FileAccess.Write)) { w.WriteLine("a"); }
                using (var w = new FCWriter(b, FileMode.Create, FileAccess.Write)) { w.WriteLine("b"); }
                // Both readers are open at the same time, and each must read from its own file
                // rather than a shared stream.
                using (var ra = new FCReader(a))
                using (var rb = new FCReader(b))
                {
                    Assert.Equal("a", ra.ReadLine());
                    Assert.Equal("b", rb.ReadLine());
                }
            }
            finally
            {
                File.Delete(a);
                File.Delete(b);
            }
        }
    }
}
