// Stand-in for the G-50 central controller (XML over HTTP), for ComHttp in folder 008:
// it takes POST /Api/AgentCommService.svc with <MELSEC><use>GET|SET</use><data>...</data></MELSEC>
// and answers from its own state. SET stores every attribute of each element under <data>
// (keyed by element path); GET returns the requested elements with the attributes it holds filled
// in. Listens on 127.0.0.1 only, port from the command line (0: a free one, printed).
// Usage: mono G50Controller.exe <port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace G50Controller
{
    public sealed class G50ControllerStandIn : IDisposable
    {
        public const string ServicePath = "/Api/AgentCommService.svc";

        private readonly HttpListener listener = new HttpListener();
        private readonly Thread worker;
        private readonly Dictionary<string, Dictionary<string, string>> state = new Dictionary<string, Dictionary<string, string>>();
        private readonly List<HttpListenerContext> unanswered = new List<HttpListenerContext>();

        public int Port { get; }

        /// <summary>Number of requests answered; a request that is not answered is not counted.</summary>
        public int RequestCount { get; private set; }

        /// <summary>When set, requests are taken but not answered (a controller that hangs).</summary>
        public bool Silent { get; set; }

        public G50ControllerStandIn(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            worker = new Thread(Serve) { IsBackground = true };
            worker.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            int status = 200;
            string body;
            try
            {
                if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath != ServicePath)
                {
                    status = 404;
                    body = "";
                }
                else
                {
                    string request;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        request = reader.ReadToEnd();
                    }
                    if (Silent)
                    {
                        lock (state)
                        {
                            unanswered.Add(context);
                        }
                        return;
                    }
                    body = Reply(request);
                }
            }
            catch (XmlException)
            {
                status = 400;
                body = "";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml;charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            lock (state)
            {
                RequestCount++;
            }
        }

        /// <summary>Builds the reply to one request document from the stored state.</summary>
        public string Reply(string request)
        {
            // Element names such as "mscml:SYSTEMDATA" come without a namespace declaration, so the
            // request is read with namespaces off.
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(new XmlTextReader(new StringReader(request)) { Namespaces = false, XmlResolver = null });
            XmlNode use = doc.SelectSingleNode("/MELSEC/use");
            XmlNode data = doc.SelectSingleNode("/MELSEC/data");
            if (use == null || data == null)
            {
                throw new XmlException("not a MELSEC request");
            }
            bool isSet = use.InnerText.Trim() == "SET";
            lock (state)
            {
                foreach (XmlElement element in data.SelectNodes(".//*"))
                {
                    string key = PathOf(element);
                    Dictionary<string, string> held;
                    if (!state.TryGetValue(key, out held))
                    {
                        held = new Dictionary<string, string>();
                        state[key] = held;
                    }
                    foreach (XmlAttribute attribute in element.Attributes)
                    {
                        string value;
                        if (isSet)
                        {
                            held[attribute.Name] = attribute.Value;
                        }
                        else if (held.TryGetValue(attribute.Name, out value))
                        {
                            attribute.Value = value;
                        }
                    }
                }
            }
            return doc.OuterXml;
        }

        /// <summary>Sets one value of the controller's own data (as SET does), e.g. its version.</summary>
        public void Hold(string elementPath, string attribute, string value)
        {
            lock (state)
            {
                Dictionary<string, string> held;
                if (!state.TryGetValue(elementPath, out held))
                {
                    held = new Dictionary<string, string>();
                    state[elementPath] = held;
                }
                held[attribute] = value;
            }
        }

        /// <summary>The value held for one attribute of an element (path below data, "/"-separated), or null.</summary>
        public string Held(string elementPath, string attribute)
        {
            lock (state)
            {
                Dictionary<string, string> held;
                string value;
                return state.TryGetValue(elementPath, out held) && held.TryGetValue(attribute, out value) ? value : null;
            }
        }

        private static string PathOf(XmlElement element)
        {
            var path = new StringBuilder(element.Name);
            for (XmlNode parent = element.ParentNode; parent != null && parent.Name != "data"; parent = parent.ParentNode)
            {
                path.Insert(0, parent.Name + "/");
            }
            return path.ToString();
        }

        public void Dispose()
        {
            lock (state)
            {
                unanswered.ForEach(context => context.Response.Abort());
                unanswered.Clear();
            }
            listener.Close();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 0;
            using (var controller = new G50ControllerStandIn(port))
            {
                Console.WriteLine("G-50 controller stand-in on http://127.0.0.1:" + controller.Port + ServicePath);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
