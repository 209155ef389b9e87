using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration;
using Xunit;

namespace Selvaro.Framework.Tests.OperationMonitor
{
    // DIP switches a board reports from OP-9 on (the board display the LC monitor hands to the
    // monitor model): which switches show and with how many knobs.
    public class DipSwitchDisplayTests
    {
        [Fact]
        public void BoardDisplayFromReplyOperandsDecidesTheRowsShown()
        {
            // ten operands; OP9 = 0x09: bit 0 on, bit 1 off
            var reply = new MnetCommand("7F35" + "01020304050607080900");
            Assert.True(DipSwitchBoardDisplayModel.IsSupportDipSwitchCustomDisplay(BoardKind.IndoorUnit, reply));
            Assert.False(DipSwitchBoardDisplayModel.IsSupportDipSwitchCustomDisplay(BoardKind.IndoorUnit, new MnetCommand("7F350102")));

            var board = new DipSwitchBoardDisplayModel { Enable = true };
            board.AddDisplayModel(reply, SwitchKind.SW1, 9, 0, 4);
            board.AddDisplayModel(reply, SwitchKind.SW2, 9, 1, 2);
            board.AddDisplayModel(reply, SwitchKind.SWA, 12, 0, 3);   // beyond the reply: not shown

            var model = new MonitorDipSwitchModel(BoardKind.IndoorUnit);
            model.SetCustomDisplay(board);

            Assert.True(model.SwitchDispInfo[(int)SwitchKind.SW1].Visible);
            Assert.Equal(4, model.SwitchDispInfo[(int)SwitchKind.SW1].KnobCount);
            Assert.False(model.SwitchDispInfo[(int)SwitchKind.SW2].Visible);
            Assert.False(model.SwitchDispInfo[(int)SwitchKind.SWA].Visible);
            Assert.False(model.SwitchDispInfo[(int)SwitchKind.SW3].Visible);
        }
    }
}
