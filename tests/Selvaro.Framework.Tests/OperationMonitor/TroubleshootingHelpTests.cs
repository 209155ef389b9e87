using System.IO;
using System.Runtime.Serialization;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Xunit;

namespace Selvaro.Framework.Tests.OperationMonitor
{
    // The troubleshooting help: the PDF and page of an error code, looked up in the unit's rows
    // of the troubleshooting list.
    public class TroubleshootingHelpTests
    {
        [Fact]
        public void HelpFileAndPageOfAnErrorCodeComeFromTheUnitsRow()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ts_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string saved = TroubleshootingListLoader.DirPath;
            TroubleshootingListLoader.DirPath = dir;
            try
            {
                // the unit as the library holds it (its constructor reads a hidden string): codes 0
                var unit = (UnitAttribute)FormatterServices.GetUninitializedObject(typeof(UnitAttributeNONE));
                File.WriteAllLines(Path.Combine(dir, Resource1.Path_FileName_OC33ErrorPdfMapping), new[]
                {
                    MtLibTerms.csvTermDataTypeStart,
                    "Name,ModelName,UnitKey,IdentificationModelName,E1101,E1102",
                    "manual.pdf,M1," + CSVLoader.GetUnitKey(unit) + ",,12,none",
                    "other.pdf,M2,FF000000,,3,4",
                    MtLibTerms.csvTermDataTypeEnd,
                });
                File.WriteAllText(Path.Combine(dir, "manual.pdf"), "");
                File.WriteAllText(Path.Combine(dir, "other.pdf"), "");
                var util = new TroubleShootingUtil();

                Assert.True(util.HelpFileExists(unit, "E1101", out string path, out int page));
                Assert.Equal(Path.Combine(dir, "manual.pdf"), path);
                Assert.Equal(12, page);
                // the unit's row gives no page for this code; another unit's row is not read
                Assert.False(util.HelpFileExists(unit, "E1102", out path, out page));
                Assert.Equal("", path);
                Assert.False(util.HelpFileExists(unit, "E9999", out path, out page));
            }
            finally
            {
                TroubleshootingListLoader.DirPath = saved;
                Directory.Delete(dir, true);
            }
        }
    }
}
