using System;
using System.Collections.Generic;
using System.IO;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX;
using Xunit;

namespace Selvaro.Framework.Tests.OperationMonitor
{
    // AHC-FX setting file (FX file): written by FXFileManager and read back.
    public class FXFileTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own Guid-named folder,
        /// which Dispose deletes
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fx_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }

        [Fact]
        public void SettingFileWrittenIsReadBack()
        {
            var dp = new List<FXDisplayFormatTable.Model>
            {
                new FXDisplayFormatTable.Model { IONo = 1, MonitorOperation = FXDisplayFormatTable.Model.MoniOpeEnum.Monitor, AnalogDigital = FXDisplayFormatTable.Model.AnaDigiEnum.Digital },
                new FXDisplayFormatTable.Model { IONo = 2, MonitorOperation = FXDisplayFormatTable.Model.MoniOpeEnum.Operation, AnalogDigital = FXDisplayFormatTable.Model.AnaDigiEnum.None },
            };
            var io = new List<FXIODataTable.Model>
            {
                new FXIODataTable.Model { IONo = 101, MonitorOperation = FXIODataTable.Model.MoniOpeEnum.Operation },
            };
            // the "sub" folder does not exist yet; the save must create it
            string file = Path.Combine(_dir, "sub", "setting.fx");
            var manager = new FXFileManager();

            // the first display row is written as Digital and the second as None; both are checked
            // after the read
            Assert.True(manager.SaveSettingFile(file, dp, io));
            Assert.True(manager.LoadSettingFile(file, out var dpRead, out var dpErr, out var ioRead, out var ioErr));

            Assert.Equal(FXFileManager.ReadDisplayFormatErrorResult.None, dpErr);
            Assert.Equal(FXFileManager.ReadIODataFileErrorResult.None, ioErr);
            Assert.Equal(2, dpRead.Count);
            Assert.Equal(2, dpRead[1].IONo);
            Assert.Equal(FXDisplayFormatTable.Model.MoniOpeEnum.Operation, dpRead[1].MonitorOperation);
            Assert.Equal(FXDisplayFormatTable.Model.AnaDigiEnum.Digital, dpRead[0].AnalogDigital);
            Assert.Equal(FXDisplayFormatTable.Model.AnaDigiEnum.None, dpRead[1].AnalogDigital);
            Assert.Single(ioRead);
            Assert.Equal(101, ioRead[0].IONo);
            Assert.Equal(FXIODataTable.Model.MoniOpeEnum.Operation, ioRead[0].MonitorOperation);
        }

        [Fact]
        public void BadRowsStopTheLoadWithTheirCause()
        {
            var manager = new FXFileManager();
            string file = Path.Combine(_dir, "bad.fx");

            // an I/O number outside the display section's 1..100
            Assert.True(manager.SaveSettingFile(file, new List<FXDisplayFormatTable.Model> { new FXDisplayFormatTable.Model { IONo = 101, MonitorOperation = FXDisplayFormatTable.Model.MoniOpeEnum.Monitor } }, new List<FXIODataTable.Model>()));
            Assert.False(manager.LoadSettingFile(file, out _, out var dpErr, out _, out _));
            // a display row out of range stops the load with IoError
            Assert.Equal(FXFileManager.ReadDisplayFormatErrorResult.IoError, dpErr);

            // an I/O row with neither monitor nor operation
            Assert.True(manager.SaveSettingFile(file, new List<FXDisplayFormatTable.Model>(), new List<FXIODataTable.Model> { new FXIODataTable.Model { IONo = 120 } }));
            Assert.False(manager.LoadSettingFile(file, out var dpRead, out _, out var ioRead, out var ioErr));
            Assert.Equal(FXFileManager.ReadIODataFileErrorResult.MonitorOperationError, ioErr);
            // a failed I/O section hands back no rows
            Assert.Empty(ioRead);

            // no file: false, nothing read, no cause
            Assert.False(manager.LoadSettingFile(Path.Combine(_dir, "none.fx"), out dpRead, out dpErr, out ioRead, out ioErr));
            // a missing file leaves the display cause at None; it is not reported as a bad row
            Assert.Equal(FXFileManager.ReadDisplayFormatErrorResult.None, dpErr);
        }
    }
}
