using System;
using System.IO;
using MailServer;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Pop;
using Xunit;

namespace Selvaro.Framework.Tests.Mail
{
    /// <summary>POP3 dialogue of PopDriver (029) against the POP3 stand-in.</summary>
    public class PopDriverTests : IDisposable
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fwx-pop-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly Pop3StandIn server;

        public PopDriverTests()
        {
            File.WriteAllText(Path.Combine(folder, "1.eml"), "From: g50@example.test\r\nSubject: first\r\n\r\n<a>1</a>\r\n");
            File.WriteAllText(Path.Combine(folder, "2.eml"), "From: g50@example.test\r\nSubject: second\r\n\r\n<a>2</a>\r\n");
            server = new Pop3StandIn(folder, "user", "secret", 0);
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ReadsNewMailsAndDeletesOne()
        {
            var driver = new PopDriver();
            // Login returns the number of mails on the server.
            Assert.Equal(2, driver.Login("127.0.0.1", server.Port, "user", "secret"));

            PopMailHeader[] headers;
            bool[] isNew;
            // A fresh driver has seen no UIDL yet, so every listed mail counts as new.
            Assert.Equal(2, driver.GetMessageList(out headers, out isNew));
            Assert.Equal(new[] { true, true }, isNew);
            // Header values keep their name: ["Subject"][0] is the whole line "Subject: second".
            Assert.Equal("Subject: second", headers[1]["Subject"][0]);

            string mail;
            // Message numbers start at 1 as in POP3; number 1 is 1.eml here.
            Assert.True(driver.GetMessage(1, out mail));
            // Text is the body after the blank line and keeps its line end.
            Assert.Equal("<a>1</a>\r\n", new PopMailBody(mail).Text);
            Assert.True(driver.DeleteMessage(1));
            Assert.True(driver.Logout());
            // Checked after Logout, because POP3 removes mails marked for deletion only at QUIT.
            Assert.Equal(new[] { "2.eml" }, Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName));

            // The same driver remembers the UIDLs it has seen: the mail left is no longer new.
            Assert.Equal(1, driver.Login("127.0.0.1", server.Port, "user", "secret"));
            Assert.Equal(1, driver.GetMessageList(out headers, out isNew));
            Assert.Equal(new[] { false }, isNew);
            Assert.Equal("Subject: second", headers[0]["Subject"][0]);
            Assert.True(driver.Logout());
        }

        [Fact]
        public void MultipartMailIsSplitIntoItsParts()
        {
            // The boundary is quoted and holds '=', '+' and '.', so it must be taken whole from
            // between the quotes.
            File.WriteAllText(Path.Combine(folder, "3.eml"), "From: g50@example.test\r\nSubject: parts\r\nMIME-Version: 1.0\r\n" +
                "Content-Type: multipart/mixed; boundary=\"=_a+b.c\"\r\n\r\n" +
                "--=_a+b.c\r\nContent-Type: text/plain\r\n\r\none\r\n" +
                "--=_a+b.c\r\nContent-Type: text/xml\r\n\r\n<a>2</a>\r\n--=_a+b.c--\r\n");
            var driver = new PopDriver();
            Assert.Equal(3, driver.Login("127.0.0.1", server.Port, "user", "secret"));

            string mail;
            Assert.True(driver.GetMessage(3, out mail));
            PopMailMultipart[] parts = new PopMailBody(mail).Multiparts;
            // Part texts lose their trailing line end ("one", not "one\r\n"), unlike the Text of a
            // whole body.
            Assert.Equal(new[] { "one", "<a>2</a>" }, Array.ConvertAll(parts, p => p.Body.Text));
            Assert.True(driver.Logout());
        }

        [Fact]
        public void WrongPasswordAndNoServerThrow()
        {
            var driver = new PopDriver();
            // A refused login and an unreachable server both raise PopDriverException.
            Assert.Throws<PopDriverException>(() => driver.Login("127.0.0.1", server.Port, "user", "wrong"));

            // The port is read before Dispose; afterwards nothing listens there.
            int closedPort = server.Port;
            server.Dispose();
            Assert.Throws<PopDriverException>(() => new PopDriver().Login("127.0.0.1", closedPort, "user", "secret"));
        }

        [Fact]
        public void CallsBeforeLoginFail()
        {
            var driver = new PopDriver();
            PopMailHeader[] headers;
            bool[] isNew;
            string mail;
            // Before Login, the list returns -1 and the other calls return false, without
            // throwing.
            Assert.Equal(-1, driver.GetMessageList(out headers, out isNew));
            Assert.False(driver.GetMessage(1, out mail));
            Assert.False(driver.DeleteMessage(1));
            Assert.False(driver.Logout());
        }
    }
}
