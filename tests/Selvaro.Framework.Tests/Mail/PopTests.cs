using System;
using System.IO;
using System.Reflection;
using MailServer;
using Selvaro.Framework.CommunicationEngine.Kernel.G50Mail;
using Xunit;

namespace Selvaro.Framework.Tests.Mail
{
    /// <summary>
    /// Pop (011), the receiving side of the G-50 mail mode, built as XmlMailFactory (009) builds it
    /// (its non-public constructor: server, user, password, interval), against the POP3 stand-in.
    /// </summary>
    public class PopTests : IDisposable
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fwx-mail-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly Pop3StandIn pop3;

        public PopTests()
        {
            File.WriteAllText(Path.Combine(folder, "1.eml"), "Subject: a\r\n\r\n<a/>\r\n");
            File.WriteAllText(Path.Combine(folder, "2.eml"), "Subject: b\r\n\r\n<b/>\r\n");
            pop3 = new Pop3StandIn(folder, "pc", "secret", 0);
        }

        public void Dispose()
        {
            pop3.Dispose();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PopCountsMailsOnTheServer()
        {
            var pop = (Pop)Activator.CreateInstance(typeof(Pop), BindingFlags.NonPublic | BindingFlags.Instance, null,
                new object[] { "127.0.0.1", "pc", "secret", 3600 }, null);
            using (pop)
            {
                pop.Port = pop3.Port;
                Assert.Equal(2, pop.GetMailCount());
            }
        }
    }
}
