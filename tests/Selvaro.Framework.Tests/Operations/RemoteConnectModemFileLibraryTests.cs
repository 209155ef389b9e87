using System.IO;
using System.Linq;
using System.Windows.Forms;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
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
            // Command files live in a CommandFile folder beside the executable, and the test makes
            // sure that folder exists before writing.
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "CommandFile"));
            // A unique name keeps this run from colliding with other runs or with real files in
            // the shared folder.
            string name = "r2test_" + System.Guid.NewGuid().ToString("N") + ".txt";

            lib.CreateSettingFile(name, "ATZ\r\nATDT");
            Assert.True(lib.ExistsSettingFile(name));
            // Each listing row holds the file name at index 0 and the file content at index 1.
            var row = lib.GetSettingFileDataModel().SettingFileDataList.Single(r => r[0] == name);
            Assert.Equal("ATZ\r\nATDT", row[1]);

            lib.DeleteSettingFile(name);
            Assert.False(lib.ExistsSettingFile(name));
        }

        // A customer file (name, phone number, tone) reads back as it was written, tone included.
        [Fact]
        public void CustomerFileReadsBackWithItsTone()
        {
            var lib = new RemoteConnectCustomerFileLibrary();
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "CustomerFile"));
            string name = "r2test_" + System.Guid.NewGuid().ToString("N") + ".txt";

            lib.CreateSettingFile(name, "Customer " + name, "0312345678", MNConverterModemTone.Pulse);
            try
            {
                var row = lib.GetSettingFileDataModel().SettingFileDataList.Single(r => r[0] == name);
                Assert.Equal(new[] { name, "Customer " + name, "0312345678", MNConverterModemTone.Pulse.ToString() }, row);
            }
            finally
            {
                // The customer file is deleted by its customer name, not by the file name it was
                // created under.
                lib.DeleteSettingFile("Customer " + name);
            }
        }
    }
}
