// Stand-in for the FTP server of the maintenance target that MainteFtpClient (026) reads with
// FtpWebRequest (passive, binary): serves the files of one folder on 127.0.0.1, one user.
// Start: mono FtpServer.exe <port> <rootFolder> <user> <password>
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FtpServer
{
    public sealed class FtpStandIn : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string root;
        private readonly string user;
        private readonly string password;

        public FtpStandIn(string rootFolder, string user, string password, int port)
        {
            root = Path.GetFullPath(rootFolder).TrimEnd(Path.DirectorySeparatorChar);
            this.user = user;
            this.password = password;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Session(client.GetStream());
                }
                catch (IOException) { }
                catch (SocketException) { }
            }
        }

        private void Session(NetworkStream stream)
        {
            var reader = new StreamReader(stream, Encoding.UTF8);
            var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
            writer.WriteLine("220 FTP stand-in ready");
            string givenUser = null;
            bool loggedIn = false;
            string cwd = "/";
            TcpListener passive = null;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int sp = line.IndexOf(' ');
                string verb = (sp < 0 ? line : line.Substring(0, sp)).ToUpperInvariant();
                string arg = sp < 0 ? "" : line.Substring(sp + 1);
                if (verb == "QUIT") { writer.WriteLine("221 Bye"); break; }
                if (!loggedIn)
                {
                    if (verb == "USER") { givenUser = arg; writer.WriteLine("331 Password required"); }
                    else if (verb == "PASS" && givenUser == user && arg == password) { loggedIn = true; writer.WriteLine("230 Logged in"); }
                    else { givenUser = null; writer.WriteLine("530 Not logged in"); }
                    continue;
                }
                string target = Resolve(cwd, arg);
                switch (verb)
                {
                    case "SYST": writer.WriteLine("215 UNIX Type: L8"); break;
                    case "PWD": writer.WriteLine("257 \"" + cwd + "\""); break;
                    case "CWD":
                        if (target != null && Directory.Exists(Local(target))) { cwd = target; writer.WriteLine("250 OK"); }
                        else writer.WriteLine("550 No such directory");
                        break;
                    case "CDUP":
                        cwd = Resolve(cwd, "..");
                        writer.WriteLine("250 OK");
                        break;
                    case "TYPE":
                    case "OPTS":
                    case "NOOP":
                        writer.WriteLine("200 OK");
                        break;
                    case "PASV":
                        if (passive != null) passive.Stop();
                        passive = new TcpListener(IPAddress.Loopback, 0);
                        passive.Start();
                        int p = ((IPEndPoint)passive.LocalEndpoint).Port;
                        writer.WriteLine("227 Entering Passive Mode (127,0,0,1,{0},{1})", p / 256, p % 256);
                        break;
                    case "EPSV":
                        if (passive != null) passive.Stop();
                        passive = new TcpListener(IPAddress.Loopback, 0);
                        passive.Start();
                        writer.WriteLine("229 Entering Extended Passive Mode (|||{0}|)", ((IPEndPoint)passive.LocalEndpoint).Port);
                        break;
                    case "SIZE":
                        if (target != null && File.Exists(Local(target))) writer.WriteLine("213 " + new FileInfo(Local(target)).Length);
                        else writer.WriteLine("550 No such file");
                        break;
                    case "NLST":
                    case "LIST":
                    case "RETR":
                    case "STOR":
                    case "APPE":
                        if (passive == null) { writer.WriteLine("425 Use PASV first"); break; }
                        Transfer(verb, target, passive, writer);
                        passive = null;
                        break;
                    default:
                        writer.WriteLine("502 Command not implemented");
                        break;
                }
            }
            if (passive != null) passive.Stop();
        }

        private void Transfer(string verb, string target, TcpListener passive, StreamWriter writer)
        {
            string local = target == null ? null : Local(target);
            bool isList = verb == "NLST" || verb == "LIST";
            bool isUpload = verb == "STOR" || verb == "APPE";
            if (local == null
                || (isList && !Directory.Exists(local))
                || (verb == "RETR" && !File.Exists(local))
                || (isUpload && Directory.Exists(local)))
            {
                passive.Stop();
                writer.WriteLine("550 Not available");
                return;
            }
            writer.WriteLine("150 Opening data connection");
            using (TcpClient data = passive.AcceptTcpClient())
            using (NetworkStream ds = data.GetStream())
            {
                passive.Stop();
                if (isList)
                {
                    var names = Directory.GetFileSystemEntries(local).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal);
                    byte[] text = Encoding.UTF8.GetBytes(string.Concat(names.Select(n => n + "\r\n")));
                    ds.Write(text, 0, text.Length);
                }
                else if (verb == "RETR")
                {
                    using (FileStream fs = File.OpenRead(local)) fs.CopyTo(ds);
                }
                else
                {
                    using (FileStream fs = new FileStream(local, verb == "APPE" ? FileMode.Append : FileMode.Create)) ds.CopyTo(fs);
                }
            }
            writer.WriteLine("226 Transfer complete");
        }

        /// <summary>Absolute FTP path of arg seen from cwd, or null when it leaves the root.</summary>
        private static string Resolve(string cwd, string arg)
        {
            string path = arg.StartsWith("/") ? arg : cwd.TrimEnd('/') + "/" + arg;
            var parts = new System.Collections.Generic.List<string>();
            foreach (string s in path.Split('/'))
            {
                if (s.Length == 0 || s == ".") continue;
                if (s == "..") { if (parts.Count == 0) return null; parts.RemoveAt(parts.Count - 1); }
                else parts.Add(s);
            }
            return "/" + string.Join("/", parts);
        }

        private string Local(string ftpPath)
        {
            return root + ftpPath.Replace('/', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
        }

        public void Dispose() { listener.Stop(); }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: FtpServer.exe <port> <rootFolder> <user> <password>");
                return 2;
            }
            using (var ftp = new FtpStandIn(args[1], args[2], args[3], int.Parse(args[0])))
            {
                Console.WriteLine("FTP on 127.0.0.1:{0}, serving {1}", ftp.Port, args[1]);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
