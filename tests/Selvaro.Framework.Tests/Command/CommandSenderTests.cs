using System;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Xunit;
using CommandSender = Selvaro.Framework.MaintenanceTool.MtNetLibrary.CommandSender.CommandSender;

namespace Selvaro.Framework.Tests.Command
{
    /// <summary>
    /// 022 CommandSender: a drive operation sent through the facade's monitor manager to the
    /// converter stand-in. The facade's constructor is behind its key check (SKManager) and the 023
    /// converter driver reads hidden frame strings (see Mnet/MnetEngineTests), so the test takes the
    /// facade as the gate would have handed it over (not constructed here) with a monitor manager
    /// over the shared ConverterLink to the stand-in, one frame a line as 022's own frame class writes it.
    /// </summary>
    public class CommandSenderTests
    {
        private const int Unit = 0x05;

        [Fact]
        public void DamperIsMonitored_ButTheSetReplyStopsAtItsHiddenNgCode()
        {
            string set = MnetCommandsGenerator.SetDamper(Unit, eDamper.Lossnay).RequestCommand;
            string table = string.Format("{0:X2} {1} {2}00\n{0:X2} {3} {4}00\n",
                Unit, MnetSendCommands.DumperOpeMon, MnetRecieveCommands.DamperMonRes, set, MnetRecieveCommands.DamperSetRes);

            ConverterLink.WithFacade(table, lib =>
            {
                var sender = new CommandSender(lib);
                eDamper damper;
                Assert.Equal(MnetCommandAnalyzerResult.OK, sender.MonitorDamper(Unit, out damper));
                Assert.Equal(eDamper.Lossnay, damper);

                // The set goes out and is answered; judging the answer needs the NG code tv.dae(),
                // a hidden string that is not in the checkout.
                Assert.Throws<ArgumentOutOfRangeException>(() => sender.SendDamper(Unit, eDamper.Lossnay));
            });
        }
    }
}
