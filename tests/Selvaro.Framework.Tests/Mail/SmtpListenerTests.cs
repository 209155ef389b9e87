using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family;
using Xunit;

namespace Selvaro.Framework.Tests.Mail
{
    /// <summary>
    /// The SMTP listener (013 SMTPServer inside MnetSMTPMail): a controller's mail becomes a
    /// MnetResponceArrived event. The mail comes from MnetSMTPMailFactory as G50Factory gets it (by
    /// reflection, under names from its hidden tables). SMTPServer listens on port 25 unless its end
    /// point is set, so the test sets the end point to a free local port and registers the sender, as
    /// the controller's own addresses are not in the checkout.
    /// </summary>
    public class SmtpListenerTests : IDisposable
    {
        private readonly MnetSMTPMail mail;
        private readonly int port;

        public SmtpListenerTests()
        {
            Type factoryType = typeof(MnetMailFactory).Assembly.GetType("Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family.MnetSMTPMailFactory");
            // The factory's constructor is non-public; true lets Activator call it.
            mail = (MnetSMTPMail)((MnetMailFactory)Activator.CreateInstance(factoryType, true)).CreateMnetMail();

            // Binding port 0 asks the OS for a free port; the probe is stopped again so SMTPServer
            // can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            object server = typeof(MnetSMTPMail).GetField("_serverG50", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mail);
            // This must happen before Start, or the listener binds port 25.
            server.GetType().GetField("_iPEndPoint", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(server, new IPEndPoint(IPAddress.Loopback, port));
            // Only registered senders are accepted; any other MAIL FROM gets 550.
            server.GetType().GetMethod("AddEnabledMailAddress").Invoke(server, new object[] { "g50@example.test" });
            mail.Start();
        }

        public void Dispose()
        {
            mail.Dispose();
        }

        /// <summary>
        /// One connection: the greeting, then one reply line per command sent.
        /// </summary>
        private string Session(params string[] commands)
        {
            var log = new StringBuilder();
            // Up to 51 tries 100 ms apart; the filter lets the last SocketException reach the
            // test.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    using (var client = new TcpClient("127.0.0.1", port))
                    {
                        NetworkStream stream = client.GetStream();
                        log.Append(ReadReply(stream));
                        foreach (string command in commands)
                        {
                            byte[] bytes = Encoding.ASCII.GetBytes(command);
                            stream.Write(bytes, 0, bytes.Length);
                            // Only one line is read per command, so the expected codes assume
                            // single-line replies, EHLO's included.
                            log.Append(ReadReply(stream));
                        }
                    }
                    return log.ToString();
                }
                catch (SocketException) when (attempt < 50)
                {
                    Thread.Sleep(100); // the listener restarts after each session
                }
            }
        }

        /// <summary>One reply line with its line end.</summary>
        private static string ReadReply(NetworkStream stream)
        {
            var line = new StringBuilder();
            int b;
            do
            {
                b = stream.ReadByte();
                // Each byte becomes one char, which holds only for ASCII replies.
                if (b != -1) line.Append((char)b);
            } while (b != -1 && b != '\n');
            return line.ToString();
        }

        [Fact]
        public void MailFromControllerArrivesAsEvent()
        {
            MnetResponseArrivedEventArgs arrived = null;
            var done = new ManualResetEventSlim();
            // The handler is attached before the session so the event cannot be missed.
            mail.MnetResponceArrived += (s, e) => { arrived = e; done.Set(); };

            string replies = Session("EHLO pc\r\n", "MAIL FROM:<g50@example.test>\r\n", "RCPT TO:<pc@example.test>\r\n", "DATA\r\n",
                "Subject: 1234\r\n\r\n<Mnet/>\r\n.\r\n", "QUIT\r\n");

            // The event comes from the listener's thread; wait up to 5 s for it.
            Assert.True(done.Wait(5000));
            // MailHeader holds the header lines without the blank line; MailBody keeps the closing
            // ".\r\n".
            Assert.Equal("Subject: 1234", arrived.MailHeader);
            Assert.Equal("<Mnet/>\r\n.\r\n", arrived.MailBody);
            // Eight entries: greeting, EHLO, MAIL, RCPT, DATA 354, the message's 250, QUIT 221,
            // and the "" left after the last CRLF.
            Assert.Equal(new[] { "220", "250", "250", "250", "354", "250", "221", "" },
                Array.ConvertAll(replies.Split(new[] { "\r\n" }, StringSplitOptions.None), l => l.Length < 3 ? l : l.Substring(0, 3)));
        }

        [Fact]
        public void UnknownSenderIsRefusedAndListenerRestarts()
        {
            int count = 0;
            mail.MnetResponceArrived += (s, e) => Interlocked.Increment(ref count);

            string refused = Session("EHLO pc\r\n", "MAIL FROM:<other@example.test>\r\n");
            Assert.StartsWith("550", refused.Trim().Split('\n')[2]);

            string accepted = Session("EHLO pc\r\n", "MAIL FROM:<g50@example.test>\r\n", "RCPT TO:<pc@example.test>\r\n", "DATA\r\n",
                "Subject: 1\r\n\r\n<Mnet/>\r\n.\r\n", "QUIT\r\n");
            Assert.StartsWith("250", accepted.Trim().Split('\n')[5]);
            Assert.Equal(1, count);
        }

        [Fact]
        public void StopReturnsWhileAControllerIsConnected()
        {
            bool stopped;
            TcpClient client = null;
            // Retried like Session, since the listener may not be accepting yet.
            for (int attempt = 0; client == null; attempt++)
            {
                try { client = new TcpClient("127.0.0.1", port); }
                catch (SocketException) when (attempt < 50) { Thread.Sleep(100); }
            }
            using (client)
            {
                Assert.StartsWith("220", ReadReply(client.GetStream()));
                // Stop runs on a task so a hang fails the test after 5 s instead of blocking it.
                stopped = Task.Run(() => mail.Stop()).Wait(5000);
            }
            Assert.True(stopped, "Stop did not return while the client stayed connected");
        }
    }
}
