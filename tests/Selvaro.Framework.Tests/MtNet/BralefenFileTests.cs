using System;
using System.IO;
using Ionic.Zip;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Xunit;

namespace Selvaro.Framework.Tests.MtNet
{
    public class BralefenFileTests
    {
        // Table archives are unpacked flat into one folder: entries of any sub-folder land side by side.
        [Fact]
        public void DefreezeingUnpacksEveryEntryIntoTheFolderItself()
        {
            string dir = BralefenFile.CreateTempPath();
            try
            {
                string zipPath = Path.Combine(dir, "t.zip");
                using (var zip = new ZipFile())
                {
                    // Entries in two different sub-folders, both expected at the top of outDir.
                    zip.AddEntry("a/one.csv", "1,2");
                    zip.AddEntry("b/two.csv", "3,4");
                    zip.Save(zipPath);
                }
                string outDir = Path.Combine(dir, "out");
                Directory.CreateDirectory(outDir);

                BralefenFile.Defreezeing(zipPath, outDir);

                Assert.Equal("1,2", File.ReadAllText(Path.Combine(outDir, "one.csv")));
                Assert.Equal("3,4", File.ReadAllText(Path.Combine(outDir, "two.csv")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void GetReadLineSkipsCommentsAndLinesOfTheWrongWidth()
        {
            // Fields are trimmed: " a , b " gives "a" and "b".
            Assert.Equal(new[] { "a", "b" }, BralefenFile.GetReadLine(" a , b ", 2, ',', false));
            // With true, empty fields are dropped, so "a,,b" has width 2; with false it has width
            // 3 and gives null.
            Assert.Equal(new[] { "a", "b" }, BralefenFile.GetReadLine("a,,b", 2, ',', true));
            Assert.Null(BralefenFile.GetReadLine("a,,b", 2, ',', false));
            // A line starting with the comment mark gives null.
            Assert.Null(BralefenFile.GetReadLine("'a,b", 2, ',', false, "'"));
            // An empty line gives null, even for width 0.
            Assert.Null(BralefenFile.GetReadLine("", 0, ',', false));
        }
    }
}
