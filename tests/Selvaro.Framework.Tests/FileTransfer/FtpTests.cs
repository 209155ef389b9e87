using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Ftp;
using Xunit;

namespace Selvaro.Framework.Tests.FileTransfer
{
    /// <summary>MainteFtpClient (026) against an FTP server on 127.0.0.1 (Debian's python3-pyftpdlib): file list, download, close.</summary>
    public class FtpTests : IDisposable
    {
        /// <summary>
        /// xunit creates a new instance for each test, so each test gets its own folders and
        /// server.
        /// </summary>
        private readonly string remote = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fwx-ftp-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly string local = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fwx-ftpl-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly Process server;
        private readonly int port;

        public FtpTests()
        {
            Directory.CreateDirectory(Path.Combine(remote, "log"));
            // A 0 and a 255 among the bytes: a text-mode transfer or a text decode would change
            // the content.
            File.WriteAllBytes(Path.Combine(remote, "log", "a.csv"), new byte[] { 1, 2, 0, 255 });
            File.WriteAllText(Path.Combine(remote, "log", "b.csv"), "b");
            // Binds to port 0 to learn a free port, then releases it for the server.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Serves the remote folder on that port with the user and password that Client uses.
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p {port} -d \"{remote}\" -u mainte -P pw") { UseShellExecute = false, RedirectStandardError = true });
            server.ErrorDataReceived += (s, e) => { };
            // stderr is redirected, so it must be drained, or the server could block on a full
            // pipe.
            server.BeginErrorReadLine();
            // Waits up to 100 × 100 ms = 10 s for the server to accept. If it never does, the
            // constructor returns anyway and the tests fail on their own.
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            // The server is stopped before the folders it serves are deleted.
            server.Kill();
            server.Dispose();
            Directory.Delete(remote, true);
            Directory.Delete(local, true);
        }

        private MainteFtpClient Client(string password = "pw")
        {
            return new MainteFtpClient { IPAddress = "127.0.0.1", Port = port, UserName = "mainte", Password = password, LocalDirectory = local };
        }

        /// <summary>
        /// The start action must subscribe before it starts the request, since the event can fire
        /// on another thread before the start call returns.
        /// </summary>
        private static T Wait<T>(Action<Action<T>> start) where T : class
        {
            T result = null;
            var done = new ManualResetEventSlim();
            start(e => { result = e; done.Set(); });
            Assert.True(done.Wait(10000), "no event");
            return result;
        }

        [Fact]
        public void ListsAndDownloadsFiles()
        {
            MainteFtpClient client = Client();
            ReceiveFtpFileListEventArgs list = Wait<ReceiveFtpFileListEventArgs>(h => { client.OnReceiveFileList += (s, e) => h(e); client.GetFileList("log"); });
            Assert.True(list.Result);
            // Bare names, each followed by CRLF, in the order the server lists them.
            Assert.Equal("a.csv\r\nb.csv\r\n", list.FileList);

            ReceiveFtpFileEventArgs file = Wait<ReceiveFtpFileEventArgs>(h => { client.OnReceiveFile += (s, e) => h(e); client.GetFile("log", "a.csv"); });
            Assert.True(file.Result);
            Assert.Equal(Path.Combine(local, "a.csv"), file.FilePath);
            Assert.Equal(new byte[] { 1, 2, 0, 255 }, File.ReadAllBytes(file.FilePath));
        }

        [Fact]
        public void FailuresComeAsEventsWithResultFalse()
        {
            MainteFtpClient client = Client();
            ReceiveFtpFileEventArgs missing = Wait<ReceiveFtpFileEventArgs>(h => { client.OnReceiveFile += (s, e) => h(e); client.GetFile("log", "none.csv"); });
            Assert.False(missing.Result);

            MainteFtpClient refused = Client("bad");
            ReceiveFtpFileListEventArgs list = Wait<ReceiveFtpFileListEventArgs>(h => { refused.OnReceiveFileList += (s, e) => h(e); refused.GetFileList("log"); });
            Assert.False(list.Result);
            // A failed list gives null, not an empty string.
            Assert.Null(list.FileList);

            MainteFtpClient noFolder = Client();
            // The local folder is not created for the download; a missing folder gives Result
            // false.
            noFolder.LocalDirectory = Path.Combine(local, "missing");
            ReceiveFtpFileEventArgs unwritable = Wait<ReceiveFtpFileEventArgs>(h => { noFolder.OnReceiveFile += (s, e) => h(e); noFolder.GetFile("log", "a.csv"); });
            Assert.False(unwritable.Result);
        }

        [Fact]
        public void RefusesToSaveOutsideLocalDirectory()
        {
            MainteFtpClient client = Client();
            // The name is joined to LocalDirectory, so "../b.csv" would land in its parent, which
            // the last assertion checks stays empty.
            ReceiveFtpFileEventArgs file = Wait<ReceiveFtpFileEventArgs>(h => { client.OnReceiveFile += (s, e) => h(e); client.GetFile("log", "../b.csv"); });
            Assert.False(file.Result);
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(local), "b.csv")));
        }
    }
}
