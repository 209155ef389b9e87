using System;
using System.IO;
using MailServer;
using Selvaro.Framework.CommunicationEngine.Kernel.G50Mail;
using Xunit;

namespace Selvaro.Framework.Tests.Mail
{
    /// <summary>
    /// XmlSmtp (012), the sending side of the G-50 mail mode, built as XmlMailFactory (009) builds it.
    /// It stops before SMTP: the mail encoding's name is in its hidden StringTable.
    /// </summary>
    public class XmlSmtpTests
    {
        [Fact]
        public void SendStopsAtTheHiddenEncodingName()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fwx-smtp-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var smtpServer = new SmtpStandIn(folder, 0))
                {
                    var smtp = (XmlSmtp)Activator.CreateInstance(typeof(XmlSmtp), true);
                    smtp.Server = "127.0.0.1";
                    smtp.Port = smtpServer.Port;
                    smtp.FromAddress = "pc@example.test";
                    smtp.ToAddress = "g50@example.test";

                    Assert.ThrowsAny<ArgumentException>(() => smtp.SendXmlString("<Mnet/>", "1", null, false, null));
                    Assert.Empty(Directory.GetFiles(folder));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
