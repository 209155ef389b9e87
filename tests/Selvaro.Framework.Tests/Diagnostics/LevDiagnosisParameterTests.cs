using System;
using System.IO;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IC_LEVFaultDiagnostics;
using Xunit;

namespace Selvaro.Framework.Tests.Diagnostics
{
    /// <summary>
    /// The IC-LEV fault diagnosis reads its thresholds from ICLEVFaultDiagnosticsParameter.ini beside the
    /// program.
    /// </summary>
    [Collection("ApplicationPath")]
    public class LevDiagnosisParameterTests
    {
        [Fact]
        public void ThresholdsComeFromTheSettingsFileOnEachReadAndDefaultWhenAbsent()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "imp-lev-" + Guid.NewGuid().ToString("N"))).FullName;
            string ini = Path.Combine(folder, "ICLEVFaultDiagnosticsParameter.ini");
            try
            {
                // The application path is a static setting; the ApplicationPath collection keeps
                // tests that change it from running at the same time.
                BralefenCommon.SetApplicationPath(folder);
                // Comment lines and spaces around '=' are allowed. Threshold2_C is absent, so it
                // takes its default of 20.
                File.WriteAllText(ini, "; thresholds\r\n[JudgeDiagMode]\r\nThreshold1_C = 12.5\r\n[ModeDiag]\r\nWaitSecond=600\r\n");

                Assert.Equal(12.5, Parameter.ICLEVDiagnostics_JudgeDiagMode_Threshold1_C);
                Assert.Equal(20d, Parameter.ICLEVDiagnostics_JudgeDiagMode_Threshold2_C);
                Assert.Equal(600, Parameter.ICLEVDiagnostics_WaitSecond);

                // The file is rewritten without any reset and the next read sees it, so the values
                // are read from the file each time. An unparsable value falls back to 10, and the
                // missing WaitSecond falls back to 900 (15 minutes).
                File.WriteAllText(ini, "[JudgeDiagMode]\r\nThreshold1_C=not a number\r\n");
                Assert.Equal(10d, Parameter.ICLEVDiagnostics_JudgeDiagMode_Threshold1_C);
                Assert.Equal(15 * 60, Parameter.ICLEVDiagnostics_WaitSecond);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
