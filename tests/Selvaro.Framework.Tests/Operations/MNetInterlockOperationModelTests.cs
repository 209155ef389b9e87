using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using Xunit;

namespace Selvaro.Framework.Tests.Operations
{
    // The output and run/error condition texts need no hidden code; the threshold and code
    // conversions read the codes the checkout does not hold (Mu103, Literal) and are not tested.
    public class MNetInterlockOperationModelTests
    {
        [Fact]
        public void DcOutputActionIsShownAsStopOrRun()
        {
            var stop = new MNetInterlockOperationModel { InterlockOutputText = 0 };
            var run = new MNetInterlockOperationModel { InterlockOutputText = 1 };

            Assert.Equal(Resources.InterlockOperation_Mode_DcOutput + Resources.DcOutput_Stop, stop.InterlockOutputTextToString());
            Assert.Equal(Resources.InterlockOperation_Mode_DcOutput + Resources.DcOutput_Run, run.InterlockOutputTextToString());
        }

        [Fact]
        public void RunAndErrorConditionsAreShownByTheirOwnTexts()
        {
            var model = new MNetInterlockOperationModel { Condition = MNetInterlockOperationModel.InterlockCondition.InputErrorStop };

            Assert.Equal(Resources.InputErrorStop, model.InterlockConditionToString());
        }
    }
}
