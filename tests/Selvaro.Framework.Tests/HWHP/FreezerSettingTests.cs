using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Download;
using Xunit;

namespace Selvaro.Framework.Tests.HWHP
{
    // Freezer (iST) setting: the iST table "Setting_Unit.csv" and the unit's command-number table
    // ("{unit key}_CmdNo.csv") are scrambled files beside the program; the library reads them for the unit
    // at the address, exports/imports the setting file and writes the download CSV. The facade is the
    // object its key-checked constructor would hand back; the unit is the library's own placeholder given
    // the codes an identified unit would have.
    [Collection("ApplicationPath")]
    public class FreezerSettingTests
    {
        private const int Unit = 0x21;
        private static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");

        private static void WithTables(Action<MainteToolNetLibrary, string> job)
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "hw-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                BralefenCommon.SetApplicationPath(folder);
                var lib = (MainteToolNetLibrary)FormatterServices.GetUninitializedObject(typeof(MainteToolNetLibrary));
                // the unit list with addresses 0..Unit+1 (a unit's constructor reads a hidden table)
                var units = new UnitInfoList();
                for (int address = 0; address <= Unit + 1; address++)
                {
                    var unit = (UnitAttribute)FormatterServices.GetUninitializedObject(typeof(UnitAttributeNONE));
                    unit.SetUnitAttributeCode(address, 999, 999, 999);
                    units.Add(unit);
                }
                var manager = FormatterServices.GetUninitializedObject(typeof(UnitInfoManager));
                typeof(UnitInfoManager).GetField("_unitInfoList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, units);
                typeof(MainteToolNetLibrary).GetField("_unitInfoManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lib, manager);
                lib.UnitAttributeInfo[Unit].SetUnitAttributeCode(Unit, 0xB0, 0x20, 1);
                lib.UnitAttributeInfo[Unit].SetUnitInformation(3, 0, "", "", "", "");
                using (var w = new FCWriter(Path.Combine(folder, "Setting_Unit.csv"), FileMode.Create, FileAccess.Write))
                    w.WriteLines("' iST table\r\ncsvTermDataTypeStart\r\n"
                        + "全台,高圧目標,0012,1,1,-10,30,0.5,0,1,0B,0\r\n"
                        + "個別,運転モード,0013,0,0,0,3,1,1,0,08,2\r\ncsvTermDataTypeEnd");
                using (var w = new FCWriter(Path.Combine(folder, "B0201003_CmdNo.csv"), FileMode.Create, FileAccess.Write))
                    w.WriteLines("MON,1,0012,0013\r\nSET,2,0012,0013");
                job(lib, folder);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // Export writes code, manual flag and set value (blank for AUTO); import rebuilds each row from the
        // table and keeps the monitor values of the model that was open.
        [Fact]
        public void SettingFileExportedThenImportedGivesTheSameSettings()
        {
            WithTables((lib, folder) =>
            {
                var ist = new FreezerInitializeSetting(lib);
                Assert.True(ist.LoadSettingTableFile(Unit));
                ist.CreateModel(out SettingDataModel model);
                var manual = (SettingDataModelRecord)model["0012"];
                manual.IsManualChecked = true;
                manual.SetValue = "FFF6";
                manual.MonValue = "0005";
                model["0013"].SetValue = "0002";

                string file = Path.Combine(folder, "out", "setting.csv");
                Assert.True(ist.ExportSettingFile(file, model));
                var imported = new SettingDataModel();
                Assert.True(ist.ImportSettingFile(file, model, ref imported));

                var row = (SettingDataModelRecord)imported["0012"];
                Assert.True(row.IsManualChecked);
                Assert.Equal("FFF6", row.SetValue);
                Assert.Equal("0005", row.MonValue);
                Assert.Equal("0002", imported["0013"].SetValue);

                manual.IsManualChecked = false;  // AUTO: exported blank, imported as no record
                Assert.True(ist.ExportSettingFile(file, model));
                Assert.True(ist.ImportSettingFile(file, model, ref imported));
                Assert.Null(imported["0012"].SetValue);
            });
        }

        // The downloader needs the unit's command table, asks the unit over M-NET (stand-in converter, no
        // answer here: CommError) and writes the rows with signed/decimal values and the unit of each item.
        [Fact]
        public void DownloaderMonitorsOnlyTableUnitsAndWritesTheValuesAsShown()
        {
            WithTables((lib, folder) => ConverterLink.WithLink("", link =>
            {
                lib.MonManager = new MonitorManager(link, null, OperateMode.ConnectDeviceType.MnConverter, CultureInfo.InvariantCulture);
                lib.MonManager.Start();
                try
                {
                    var downloader = new UnitFunctionDownloader_Freezer(lib);
                    Assert.Equal(eResult.Unsupported, downloader.Monitor(lib.UnitAttributeInfo[Unit + 1], out SettingDataModel none));
                    Assert.Equal(eResult.CommError, downloader.Monitor(lib.UnitAttributeInfo[Unit], out SettingDataModel model));

                    var row = (SettingDataModelRecord)model["0012"];
                    row.IsManualChecked = true;
                    row.SetValue = "0064";
                    row.MonValue = "FFF6";
                    string csv = Path.Combine(folder, "download.csv");
                    Assert.Equal(eResult.OK, downloader.Save(csv, model));

                    string[] lines = File.ReadAllLines(csv, Sjis);
                    Assert.Equal("全台,\"高圧目標(kPa)\",0012,1,1,10.0,-1.0,-10.0,30.0,0.5", lines[1]);
                    Assert.Equal("個別,\"運転モード()\",0013,0,0,,,0,3,1", lines[2]);
                }
                finally
                {
                    lib.MonManager.Close();
                }
            }));
        }
    }
}
