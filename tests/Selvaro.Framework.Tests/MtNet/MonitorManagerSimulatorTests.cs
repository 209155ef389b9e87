using System.Collections.Generic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Xunit;

namespace Selvaro.Framework.Tests.MtNet
{
    // The engine's simulator: it answers requests from a table of recorded replies (a reply's code
    // is the request's HD/CM + 0x80), the way MonitorManager answers them from the bus.
    public class MonitorManagerSimulatorTests
    {
        [Fact]
        public void PollingAnswersWithTheRecordedReplyToTheRequest()
        {
            var sim = new MonitorManagerSimulator();
            // Request 0102 is answered by the entry that starts 0182 (02 + 0x80). The entry 0199
            // matches no request sent here.
            sim.ResponseCommands[5] = new List<string> { "0199", "0182AB01" };

            Assert.Equal("0182AB01", sim.Polling("0102", 5));
            // The reply to 0103 would start 0183, and there is no such entry, so the answer is
            // empty.
            Assert.Equal("", sim.Polling("0103", 5));
            // No table for the address: no answer.
            Assert.Equal("", sim.Polling("0102", 6));
        }

        [Fact]
        public void TransmitQueuesTheReplyForReceiveAndUnknownAddressesFail()
        {
            var sim = new MonitorManagerSimulator();
            // The ALL_ADDRESS table answers any address, here 9.
            sim.ResponseCommands[MonitorManagerSimulator.ALL_ADDRESS] = new List<string> { "1290FF" };

            Assert.Equal(1, sim.Transmit("1210", 9, false));
            Assert.Equal(0, sim.Receive(9, out string rx));
            Assert.Equal("1290FF", rx);
            // Receive takes the queued reply off the queue, so a second Receive finds nothing.
            Assert.Equal(-1, sim.Receive(9, out rx));
            // No entry starts 1291, so nothing is queued and Transmit returns 0.
            Assert.Equal(0, sim.Transmit("1211", 9, false));

            var onlyOne = new MonitorManagerSimulator();
            onlyOne.ResponseCommands[1] = new List<string>();
            // Only address 1 has a table, even an empty one. With no ALL_ADDRESS table, address 2
            // is refused.
            Assert.Equal(-1, onlyOne.Transmit("1210", 2, false));
        }

        [Fact]
        public void MultiPollingFillsEverySession()
        {
            var sim = new MonitorManagerSimulator();
            sim.ResponseCommands[3] = new List<string> { "0182", "0183AA" };
            // Both requests go to the same address, and each one gets only the entry that matches
            // its own code.
            var set = new CommandSet { new SessionInfo(3, "0102"), new SessionInfo(3, "0103") };

            sim.MultiPolling(set);

            Assert.Equal(new[] { "0182" }, set[0].ResponseCommands);
            Assert.Equal(new[] { "0183AA" }, set[1].ResponseCommands);
        }
    }
}
