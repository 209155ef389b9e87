// Stand-in for the mail servers of the G-50 mail mode: an SMTP server (what XmlSmtp sends
// through) and a POP3 server (what Pop / PopDriver read), both on 127.0.0.1, sharing one mail
// folder (one .eml file per mail; its file name is the UIDL).
// Start: mono MailServer.exe <smtpPort> <pop3Port> <mailFolder> <user> <password>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MailServer
{
    /// <summary>Accepts clients on 127.0.0.1 and serves each on its own thread.</summary>
    public abstract class LineServer : IDisposable
    {
        private readonly TcpListener listener;

        protected LineServer(int port)
        {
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
                    NetworkStream stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    Session(reader, writer);
                }
                catch (IOException) { }
            }
        }

        protected abstract void Session(StreamReader reader, StreamWriter writer);

        public void Dispose() { listener.Stop(); }
    }

    /// <summary>SMTP (RFC 5321, no AUTH): stores each accepted mail as a file in the folder.</summary>
    public sealed class SmtpStandIn : LineServer
    {
        private readonly string folder;

        public SmtpStandIn(string folder, int port) : base(port) { this.folder = folder; }

        protected override void Session(StreamReader reader, StreamWriter writer)
        {
            writer.WriteLine("220 127.0.0.1 SMTP stand-in ready");
            string from = null;
            var to = new List<string>();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string verb = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                switch (verb)
                {
                    case "HELO":
                    case "EHLO":
                        writer.WriteLine("250 127.0.0.1");
                        break;
                    case "MAIL":
                        from = Address(line);
                        to.Clear();
                        writer.WriteLine(from == null ? "501 Syntax: MAIL FROM:<address>" : "250 OK");
                        break;
                    case "RCPT":
                        string rcpt = Address(line);
                        if (from == null) { writer.WriteLine("503 MAIL first"); break; }
                        if (rcpt == null) { writer.WriteLine("501 Syntax: RCPT TO:<address>"); break; }
                        to.Add(rcpt);
                        writer.WriteLine("250 OK");
                        break;
                    case "DATA":
                        if (to.Count == 0) { writer.WriteLine("503 RCPT first"); break; }
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        var mail = new StringBuilder();
                        while ((line = reader.ReadLine()) != null && line != ".")
                        {
                            mail.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                        }
                        string name = DateTime.UtcNow.Ticks.ToString("D20") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".eml";
                        File.WriteAllText(Path.Combine(folder, name), mail.ToString(), Encoding.ASCII);
                        from = null;
                        to.Clear();
                        writer.WriteLine("250 OK queued as " + name);
                        break;
                    case "RSET":
                        from = null;
                        to.Clear();
                        writer.WriteLine("250 OK");
                        break;
                    case "NOOP":
                        writer.WriteLine("250 OK");
                        break;
                    case "QUIT":
                        writer.WriteLine("221 Bye");
                        return;
                    default:
                        writer.WriteLine("502 Command not implemented");
                        break;
                }
            }
        }

        private static string Address(string line)
        {
            int lt = line.IndexOf('<'), gt = line.IndexOf('>');
            return (lt >= 0 && gt > lt) ? line.Substring(lt + 1, gt - lt - 1) : null;
        }
    }

    /// <summary>POP3 (RFC 1939, USER/PASS): serves the files of the folder, oldest first.</summary>
    public sealed class Pop3StandIn : LineServer
    {
        private readonly string folder;
        private readonly string user;
        private readonly string password;

        public Pop3StandIn(string folder, string user, string password, int port) : base(port)
        {
            this.folder = folder;
            this.user = user;
            this.password = password;
        }

        protected override void Session(StreamReader reader, StreamWriter writer)
        {
            writer.WriteLine("+OK POP3 stand-in ready");
            string givenUser = null;
            List<string> files = null;       // maildrop, fixed at login
            var deleted = new HashSet<int>();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] part = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string verb = part.Length > 0 ? part[0].ToUpperInvariant() : "";
                if (verb == "QUIT")
                {
                    if (files != null)
                    {
                        foreach (int i in deleted) File.Delete(files[i]);
                    }
                    writer.WriteLine("+OK Bye");
                    return;
                }
                if (files == null)
                {
                    if (verb == "USER" && part.Length > 1) { givenUser = part[1]; writer.WriteLine("+OK"); }
                    else if (verb == "PASS" && givenUser == user && line.Length > 5 && line.Substring(5) == password)
                    {
                        files = Directory.GetFiles(folder, "*.eml").OrderBy(f => f, StringComparer.Ordinal).ToList();
                        writer.WriteLine("+OK Logged in");
                    }
                    else { givenUser = null; writer.WriteLine("-ERR Authentication failed"); }
                    continue;
                }
                int n = 0;
                bool hasNumber = part.Length > 1 && int.TryParse(part[1], out n);
                bool valid = hasNumber && n >= 1 && n <= files.Count && !deleted.Contains(n - 1);
                switch (verb)
                {
                    case "STAT":
                        var live = Enumerable.Range(0, files.Count).Where(i => !deleted.Contains(i)).ToList();
                        writer.WriteLine("+OK {0} {1}", live.Count, live.Sum(i => new FileInfo(files[i]).Length));
                        break;
                    case "LIST":
                    case "UIDL":
                        if (hasNumber)
                        {
                            if (valid) writer.WriteLine("+OK {0} {1}", n, Item(verb, files[n - 1]));
                            else writer.WriteLine("-ERR No such message");
                            break;
                        }
                        writer.WriteLine("+OK");
                        for (int i = 0; i < files.Count; i++)
                        {
                            if (!deleted.Contains(i)) writer.WriteLine("{0} {1}", i + 1, Item(verb, files[i]));
                        }
                        writer.WriteLine(".");
                        break;
                    case "RETR":
                    case "TOP":
                        if (!valid) { writer.WriteLine("-ERR No such message"); break; }
                        int bodyLines = int.MaxValue;
                        if (verb == "TOP" && (part.Length < 3 || !int.TryParse(part[2], out bodyLines)))
                        {
                            writer.WriteLine("-ERR Syntax: TOP msg n");
                            break;
                        }
                        writer.WriteLine("+OK");
                        bool inBody = false;
                        foreach (string mailLine in File.ReadAllText(files[n - 1], Encoding.ASCII).Replace("\r\n", "\n").TrimEnd('\n').Split('\n'))
                        {
                            if (inBody && bodyLines-- <= 0) break;
                            writer.WriteLine(mailLine.StartsWith(".") ? "." + mailLine : mailLine);
                            if (mailLine.Length == 0) inBody = true;
                        }
                        writer.WriteLine(".");
                        break;
                    case "DELE":
                        if (!valid) { writer.WriteLine("-ERR No such message"); break; }
                        deleted.Add(n - 1);
                        writer.WriteLine("+OK Deleted");
                        break;
                    case "RSET":
                        deleted.Clear();
                        writer.WriteLine("+OK");
                        break;
                    case "NOOP":
                        writer.WriteLine("+OK");
                        break;
                    default:
                        writer.WriteLine("-ERR Unknown command");
                        break;
                }
            }
        }

        private static string Item(string verb, string file)
        {
            return verb == "LIST" ? new FileInfo(file).Length.ToString() : Path.GetFileNameWithoutExtension(file);
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.Error.WriteLine("usage: MailServer.exe <smtpPort> <pop3Port> <mailFolder> <user> <password>");
                return 2;
            }
            Directory.CreateDirectory(args[2]);
            using (var smtp = new SmtpStandIn(args[2], int.Parse(args[0])))
            using (var pop3 = new Pop3StandIn(args[2], args[3], args[4], int.Parse(args[1])))
            {
                Console.WriteLine("SMTP on 127.0.0.1:{0}, POP3 on 127.0.0.1:{1}, mail folder {2}", smtp.Port, pop3.Port, args[2]);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
