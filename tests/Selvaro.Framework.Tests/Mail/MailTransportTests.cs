using System;
using System.IO;
using System.Reflection;
using MailServer;
using Selvaro.Framework.CommunicationEngine;
using Selvaro.Framework.CommunicationEngine.Kernel.G50Mail;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Pop;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Xunit;

namespace Selvaro.Framework.Tests.Mail
{
    /// <summary>
    /// The G-50 mail transport as XmlMailFactory (009) builds it (G50Factory reaches the factory by
    /// reflection under names from its hidden tables): XmlSmtp (012) sends, Pop (011) receives, here
    /// against the mail stand-in.
    /// </summary>
    public class MailTransportTests : IDisposable
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fwx-mail-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly SmtpStandIn smtpServer;
        private readonly Pop3StandIn pop3Server;
        private readonly IXmlCommFactory factory;

        public MailTransportTests()
        {
            smtpServer = new SmtpStandIn(folder, 0);
            pop3Server = new Pop3StandIn(folder, "pc", "secret", 0);
            var param = new MailDataParam { SmtpServer = "127.0.0.1", FromAddress = "pc@example.test", ToAddress = "g50@example.test",
                PopServer = "127.0.0.1", User = "pc", Password = "secret", IntervalSec = 3600 };
            Type type = typeof(Pop).Assembly.GetType("Selvaro.Framework.CommunicationEngine.Kernel.G50Mail.XmlMailFactory");
            factory = (IXmlCommFactory)Activator.CreateInstance(type, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { param }, null);
        }

        public void Dispose()
        {
            factory.CreateXmlRecv().Dispose();
            smtpServer.Dispose();
            pop3Server.Dispose();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PopCountsMailsOnTheServer()
        {
            File.WriteAllText(Path.Combine(folder, "1.eml"), "Subject: a\r\n\r\n<a/>\r\n");
            File.WriteAllText(Path.Combine(folder, "2.eml"), "Subject: b\r\n\r\n<b/>\r\n");
            var pop = (Pop)factory.CreateXmlRecv();
            pop.Port = pop3Server.Port;
            Assert.Equal(2, pop.GetMailCount());
        }

        [Fact]
        public void PopReceivesEveryMailOffline()
        {
            File.WriteAllText(Path.Combine(folder, "1.eml"), "Subject: a\r\n\r\n<a/>\r\n");
            File.WriteAllText(Path.Combine(folder, "2.eml"), "Subject: b\r\n\r\n<b/>\r\n");
            var pop = (Pop)factory.CreateXmlRecv();
            pop.Port = pop3Server.Port;
            string[] mails;
            Assert.Equal(2, pop.ReceiveOffline(0, out mails));
            Assert.Equal(new[] { "<b/>\r\n", "<a/>\r\n" }, Array.ConvertAll(mails, m => new PopMailBody(m).Text));
        }

        [Fact]
        public void G50MailCheckCollectsAndDeletesSendReplyMails()
        {
            File.WriteAllText(Path.Combine(folder, "1.eml"), "Subject: Re: ToOms\r\n\r\n<a/>\r\n");
            File.WriteAllText(Path.Combine(folder, "2.eml"), "Subject: other\r\n\r\n<b/>\r\n");
            var check = new G50MailCheck();
            // GetMail logs in on the fixed POP3 port 110, so the driver it holds logs in to the stand-in here
            var driver = (PopDriver)typeof(G50MailCheck).GetField("_g50mailPop", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(check);
            Assert.Equal(2, driver.Login("127.0.0.1", pop3Server.Port, "pc", "secret"));
            PopMail reply = Assert.Single(check.GetG50Mail(true, 2));
            Assert.Equal(PopMail.PopMailType.Error, reply.MailType);
            Assert.True(driver.Logout());
            Assert.Equal(new[] { "2.eml" }, Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName));
        }

        [Fact]
        public void SendStopsAtTheHiddenEncodingName()
        {
            var smtp = (XmlSmtp)factory.CreateXmlSend();
            smtp.Port = smtpServer.Port;
            Assert.ThrowsAny<ArgumentException>(() => smtp.SendXmlString("<Mnet/>", "1", null, false, null));
            Assert.Empty(Directory.GetFiles(folder));
        }
    }
}
