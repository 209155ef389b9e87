using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using HttpFileServer;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http;
using Xunit;

namespace Selvaro.Framework.Tests.FileTransfer
{
    /// <summary>
    /// MainteHttpClient (027) against the HTTP stand-in: every URL (scheme, format and paths) is in its
    /// hidden EmbeddedTextTable, so a request stops before it is sent.
    /// </summary>
    public class HttpTests
    {
        [Fact]
        public void RequestStopsAtTheHiddenUrl()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fwx-http-" + Guid.NewGuid().ToString("N"))).FullName;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            try
            {
                File.WriteAllText(Path.Combine(folder, "a.csv"), "a");
                using (new HttpStandIn(folder, port))
                {
                    var client = new MainteHttpClient { IPAddress = "127.0.0.1", Port = port, LocalDirectory = folder };
                    Assert.ThrowsAny<FormatException>(() => client.GetFile("", "a.csv"));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
