using System.IO;
using System.Linq;
using System.Windows.Forms;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Xunit;

namespace Selvaro.Framework.Tests.Operations
{
    public class RemoteConnectModemFileLibraryTests
    {
        [Fact]
        public void CommandFileIsWrittenListedAndDeleted()
        {
            var lib = new RemoteConnectModemFileLibrary();
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "CommandFile"));
            string name = "r2test_" + System.Guid.NewGuid().ToString("N") + ".txt";

            lib.CreateSettingFile(name, "ATZ\r\nATDT");
            Assert.True(lib.ExistsSettingFile(name));
            var row = lib.GetSettingFileDataModel().SettingFileDataList.Single(r => r[0] == name);
            Assert.Equal("ATZ\r\nATDT", row[1]);

            lib.DeleteSettingFile(name);
            Assert.False(lib.ExistsSettingFile(name));
        }
    }
}
