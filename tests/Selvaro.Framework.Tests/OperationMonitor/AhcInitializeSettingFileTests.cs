using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC;
using Xunit;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC.AHCMonitor;

namespace Selvaro.Framework.Tests.OperationMonitor
{
    // The AHC initial-setting file: written by the version handler SelectVersion gives, read back
    // by the handler the file's version selects.
    public class AhcInitializeSettingFileTests
    {
        /// <summary>
        /// count ports of one type, all in use, with codes code, code+1, and so on; Ports(DIEI, 15,
        /// 10) gives codes 10 to 24, so each row can be told apart after reading back
        /// </summary>
        private static List<IOPortSettingModel.PortSettingModel> Ports(AHCIOSettingTable.IOType type, int count, int code) =>
            Enumerable.Range(0, count).Select(i => new IOPortSettingModel.PortSettingModel(type) { FunctionCode = code + i, IOUse = AHCIOSettingTable.IOUse.Use }).ToList();

        [Fact]
        public void Version1FileIsWrittenAndReadBack()
        {
            // behind the secret-key gate: the library as the constructor would have let it through
            var mtNetPack = (MainteToolNetLibrary)FormatterServices.GetUninitializedObject(typeof(MainteToolNetLibrary));
            // GetUninitializedObject runs no constructor, so every field starts null; only
            // OldFileManager is set here
            mtNetPack.OldFileManager = new OldFileManager();
            // the random folder does not exist before the save, so the write has to create it;
            // finally removes it along with the file
            string file = Path.Combine(Path.GetTempPath(), "ahc_" + Path.GetRandomFileName(), "init.txt");
            var ports = new IOPortSettingModel
            {
                DIAIFlagSetting = new IOPortSettingModel.DIAIFlagSettingModel { IsAI = new List<bool> { true, false }, ExpandModule = UseExpandModule.EO },
                DISettingList = Ports(AHCIOSettingTable.IOType.DIEI, 15, 10),
                EISettingList = Ports(AHCIOSettingTable.IOType.DIEI, 1, 40),
                AISettingList = Ports(AHCIOSettingTable.IOType.AI, 2, 50),
                DOSettingList = Ports(AHCIOSettingTable.IOType.DOEO, 9, 60),
                EOSettingList = Ports(AHCIOSettingTable.IOType.DOEO, 2, 80),
                AOSettingList = Ports(AHCIOSettingTable.IOType.AO, 1, 90),
            };
            // a single connection row at address 51 with attribute 3, both checked after the read
            var connections = new List<ConnectionSettingModel> { new ConnectionSettingModel { Address = "51", AttributeCode = 3 } };
            try
            {
                // only the writer is given MTNetPack; the reader below is made without it and
                // still loads the file
                var writer = new AHCFileManager { MTNetPack = mtNetPack }.SelectVersion(1);
                Assert.True(writer.SaveAHCInitializeSettingFile(file, connections, ports, new List<AHCRemoteIOSettingTable.RemoteIOTableModel>()));

                var manager = new AHCFileManager();
                // the version comes from the file itself and then picks the reader
                int version = manager.GetFileVersion(file);
                Assert.Equal(1, version);
                var reader = manager.SelectVersion(version);
                Assert.True(reader.IsValidFile(false));
                Assert.True(reader.LoadAHCInitializeSettingFile(file, out var readConnections, out var readPorts, out var readIo, out bool isFlexible));

                // a version 1 file reads back as not flexible
                Assert.False(isFlexible);
                Assert.Equal("51", readConnections.Single().Address);
                Assert.Equal(3, readConnections.Single().AttributeCode);
                Assert.Equal(new List<bool> { true, false }, readPorts.DIAIFlagSetting.IsAI);
                Assert.Equal(UseExpandModule.EO, readPorts.DIAIFlagSetting.ExpandModule);
                // DI and EI (DO and EO) share a section and are told apart by row position
                Assert.Equal(ports.DISettingList.Select(p => p.FunctionCode), readPorts.DISettingList.Select(p => p.FunctionCode));
                // with 15 DI rows written ahead of it, the single EI row keeps code 40
                Assert.Equal(new[] { 40 }, readPorts.EISettingList.Select(p => p.FunctionCode));
                // the same split for DO and EO: 9 DO rows, then the EO rows 80 and 81
                Assert.Equal(new[] { 80, 81 }, readPorts.EOSettingList.Select(p => p.FunctionCode));
                Assert.Equal(new[] { 50, 51 }, readPorts.AISettingList.Select(p => p.FunctionCode));
                // an empty remote I/O list written gives an empty list read
                Assert.Empty(readIo);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }
    }
}
