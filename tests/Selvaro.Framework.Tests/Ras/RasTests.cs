using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Ras;
using Xunit;

namespace Selvaro.Framework.Tests.Ras
{
    /// <summary>
    /// Dial-up (031) through the RAS stand-in (stubs/Ras): an entry's number is a local TCP
    /// address, and the listener below answers as the remote access server.
    /// </summary>
    public class RasTests : IDisposable
    {
        /// <summary>
        /// A single listener on an OS-chosen port acts as the remote side for every test in the
        /// class.
        /// </summary>
        private static readonly TcpListener remote = new TcpListener(IPAddress.Loopback, 0);

        static RasTests()
        {
            // The listener is started before the phonebook is written, so its port is known and
            // already accepting connections.
            remote.Start();
            // This port is taken and released at once, so nothing listens on it and dialling
            // NoAnswer finds no server.
            var dead = new TcpListener(IPAddress.Loopback, 0);
            dead.Start();
            int deadPort = ((IPEndPoint)dead.LocalEndpoint).Port;
            dead.Stop();
            string phonebook = Path.Combine(Path.GetTempPath(), "fwx-rasphone-" + Guid.NewGuid().ToString("N") + ".pbk");
            File.WriteAllText(phonebook, "Office=127.0.0.1:" + ((IPEndPoint)remote.LocalEndpoint).Port + "\nNoAnswer=127.0.0.1:" + deadPort + "\n");
            Environment.SetEnvironmentVariable("RAS_PHONEBOOK", phonebook);
        }

        public void Dispose()
        {
            // Office is hung up after every test, so a line left connected cannot make the next
            // test's DialUp return false.
            new Connection("Office", "user", "pw").HangUp(0);
        }

        [Fact]
        public void DialsStatusAndHangsUp()
        {
            // Entries are listed in phonebook order. An index equal to Count is out of range and
            // gives null.
            Assert.Equal(new[] { "Office", "NoAnswer" }, Entries.GetEnumerator().ToArray());
            Assert.Null(Entries.Get(Entries.Count));

            var connection = new Connection("Office", "user", "pw");
            Connection.RasConnectionState state;
            Assert.True(connection.DialUp(out state));
            Assert.Equal(Connection.RasConnectionState.Connected, state);

            // Another instance finds the line by entry name, and does not dial it twice.
            var other = new Connection("Office", "user", "pw");
            Assert.Equal(Connection.RasConnectionState.Connected, other.GetStatus());
            // DialUp returns false when the entry is already connected.
            Assert.False(other.DialUp(out state));

            other.HangUp(0);
            Assert.Equal(Connection.RasConnectionState.Disconnected, other.GetStatus());
        }

        [Fact]
        public void LineHungUpElsewhereReadsDisconnectedAndDialsAgain()
        {
            var connection = new Connection("Office", "user", "pw");
            Connection.RasConnectionState state;
            Assert.True(connection.DialUp(out state));
            // A separate instance hangs up the line, and the first instance must see this through
            // GetStatus.
            new Connection("Office", "user", "pw").HangUp(0);

            Assert.Equal(Connection.RasConnectionState.Disconnected, connection.GetStatus());
            Assert.True(connection.DialUp(out state));
            Assert.Equal(Connection.RasConnectionState.Connected, state);
            new Connection("Office", "user", "pw").HangUp(0);
            connection.HangUp(0);
        }

        [Fact]
        public void AsyncDialReportsStatesToCallback()
        {
            var states = new List<Connection.RasConnectionState>();
            var connected = new ManualResetEventSlim();
            Connection.RasConnectionState state;
            Assert.True(new Connection("Office", "user", "pw").AsyncDialUp(out state, s =>
            {
                // The callback may run on another thread, so the list is locked.
                lock (states) states.Add(s);
                if (s == Connection.RasConnectionState.Connected) connected.Set();
            }));
            // The test waits up to five seconds for Connected. The first state reported must be
            // OpenPort.
            Assert.True(connected.Wait(5000));
            Assert.Equal(Connection.RasConnectionState.OpenPort, states[0]);
        }

        [Fact]
        public void FailuresThrowWithRasErrorText()
        {
            Connection.RasConnectionState state;
            var noAnswer = Assert.Throws<RasException>(() => new Connection("NoAnswer", "user", "pw").DialUp(out state));
            // The message holds the RAS function name, the error code and the error text.
            Assert.Equal("RasDial:678-There was no answer.", noAnswer.Message);

            // Each failed dial releases its port, so dialing again keeps failing the same way.
            for (int i = 0; i < 20; i++)
            {
                Assert.Equal(noAnswer.Message, Assert.Throws<RasException>(() => new Connection("NoAnswer", "user", "pw").DialUp(out state)).Message);
            }

            var unknown = Assert.Throws<RasException>(() => new Connection("Nowhere", "user", "pw").DialUp(out state));
            // An entry missing from the phonebook fails earlier, at RasGetEntryDialParams with
            // code 623.
            Assert.StartsWith("RasGetEntryDialParams:623-", unknown.Message);
        }
    }
}
