// Stand-in for the HTTP maintenance server that MainteHttpClient (027) talks to (XML by POST,
// file list and files by GET), on 127.0.0.1: GET of a folder answers its entry names one a line,
// GET of a file answers the file, POST stores the document under the path and answers it back.
// Start: mono HttpFileServer.exe <port> <rootFolder>
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace HttpFileServer
{
    public sealed class HttpStandIn : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string root;

        public HttpStandIn(string rootFolder, int port)
        {
            root = Path.GetFullPath(rootFolder);
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public int Port { get; private set; }

        private void Loop()
        {
            try
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Serve(context));
                }
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string local = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
                byte[] body;
                if (!local.StartsWith(root, StringComparison.Ordinal))
                {
                    response.StatusCode = 403;
                    body = new byte[0];
                }
                else if (context.Request.HttpMethod == "POST")
                {
                    using (var ms = new MemoryStream())
                    {
                        context.Request.InputStream.CopyTo(ms);
                        body = ms.ToArray();
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(local));
                    File.WriteAllBytes(local, body);
                    response.ContentType = context.Request.ContentType;
                }
                else if (Directory.Exists(local))
                {
                    body = Encoding.UTF8.GetBytes(string.Concat(Directory.GetFileSystemEntries(local)
                        .Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).Select(n => n + "\r\n")));
                    response.ContentType = "text/plain; charset=utf-8";
                }
                else if (File.Exists(local))
                {
                    body = File.ReadAllBytes(local);
                    response.ContentType = "application/octet-stream";
                }
                else
                {
                    response.StatusCode = 404;
                    body = new byte[0];
                }
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            catch (IOException)
            {
                response.StatusCode = 500;
            }
            finally
            {
                response.Close();
            }
        }

        public void Dispose() { listener.Close(); }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: HttpFileServer.exe <port> <rootFolder>");
                return 2;
            }
            using (var http = new HttpStandIn(args[1], int.Parse(args[0])))
            {
                Console.WriteLine("HTTP on 127.0.0.1:{0}, serving {1}", http.Port, args[1]);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
