using System;
using System.IO;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition.FunctionBehavior;
using Xunit;

namespace Selvaro.Framework.Tests.Operations
{
    // ValidityCheck (the trial check) keeps the remaining days in a bit-inverted limit-date file under %TEMP%.
    // FunctionManager.Initialize reads the edition from an INI file whose path is a hidden string, so the
    // test sets the edition FunctionManager would have chosen (domestic normal) and runs the check itself.
    public class TrialPeriodTests
    {
        [Theory]
        [InlineData(5, true)]
        [InlineData(0, false)]
        public void RemainingDaysWrittenAreEnforcedOnNextStart(int daysLeft, bool passes)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string oldTemp = Environment.GetEnvironmentVariable("TEMP");
            try
            {
                Environment.SetEnvironmentVariable("TEMP", dir);
                // (ActivateOptions reads the command-line option names from hidden strings, so no options are made.)
                var behavior = new FunctionBehavior(false) { IFunctionModeSelect = new FunctionModeSelectDomesticNormal(null) };
                typeof(FunctionManager).GetProperty("Behavior").SetValue(null, behavior);

                DateTime start = DateTime.Now.AddDays(-1), end = DateTime.Now.AddDays(daysLeft).AddHours(1);
                var first = new ValidityCheck(1.5, start, end);
                Assert.True(first.CheckLimitDate()); // no file yet
                first.SetLimitDateFile();

                var next = new ValidityCheck(1.5, start, end);
                Assert.Equal(0d, next.GetVersionDifference());
                Assert.Equal(passes, next.CheckLimitDate());
            }
            finally
            {
                Environment.SetEnvironmentVariable("TEMP", oldTemp);
                Directory.Delete(dir, true);
            }
        }
    }
}
