// Example host of Selvaro.Framework: does what the maintenance tool does with the library and nothing more.
// Each M-NET part asks CommunicationEngineKernel for a connection (its factories' key check refuses every key),
// then begins behind that gate as the tests do, building what the factory would have built, sends one request
// and prints the reply, or the hidden table where it stops. Mail, FTP and HTTP use the library's clients.
// A part runs only when its port is given; everything stays on 127.0.0.1.
// Usage: mono FrameworkExample.exe [host=127.0.0.1] [key=TEXT] [unit=1] [mnet=PORT] [g50=PORT] [logger=HTTPPORT]
//          [pop3=PORT mailuser=USER mailpass=PASS] [ftp=PORT ftpuser=USER ftppass=PASS ftpdir=DIR] [http=PORT]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Selvaro.Framework.CommunicationEngine;
using Selvaro.Framework.CommunicationEngine.Kernel.G50Xml;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Ftp;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Pop;
using G50XmlCommandSet = Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family.G50XmlCommandSet;
using XmlFactory = Selvaro.Framework.TG_2000.Xml.XmlFactory;
using XmlSystemData = Selvaro.Framework.TG_2000.Xml.XmlSystemData;

static class Program
{
    static readonly Assembly Library = typeof(CommunicationEngineKernel).Assembly;
    static Dictionary<string, string> options;
    static string host;

    static int Main(string[] args)
    {
        options = args.Select(a => a.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
        host = Option("host", "127.0.0.1");
        if (!IPAddress.IsLoopback(IPAddress.Parse(host)))
        {
            Console.WriteLine("host must be 127.0.0.1: the stand-ins listen there only");
            return 1;
        }
        // The maintenance tool passes its own key; whatever it is, the factories' check refuses it.
        string key = Option("key", "maintenance-tool");
        int unit = int.Parse(Option("unit", "1"));

        if (options.ContainsKey("mnet")) Converter(key);
        if (options.ContainsKey("g50")) G50Controller(key, unit);
        if (options.ContainsKey("logger")) DataStorage(key, unit);
        if (options.ContainsKey("pop3")) Pop3();
        if (options.ContainsKey("ftp")) Ftp();
        if (options.ContainsKey("http")) Http();
        return 0;
    }

    static void Converter(string key)
    {
        Console.WriteLine("== M-NET converter (stand-in: stubs/MnetConverter on {0}:{1})", host, options["mnet"]);
        MnetTypeParam param = new MNConverterParam { Model = MNConverterModel.ExMNConvert, ConnectType = MNConverterConnect.COM, CommPortNo = 1 };
        Step("CommunicationEngineKernel.CreateMnet", () => CommunicationEngineKernel.CreateMnet(ref param, key));
        // Behind the gate: the driver MNFactory builds for an ExMNConvert on a COM port (the port is never opened).
        Step("MnetConverter (the factory's driver)", () => Construct("MnetConnection.MnetConverter", MNConverterConnect.COM, 1));
    }

    static void G50Controller(string key, int unit)
    {
        int port = int.Parse(options["g50"]);
        Console.WriteLine("== G-50 controller, XML over HTTP (stand-in: stubs/G50Controller on {0}:{1})", host, port);
        MnetTypeParam param = new G50FamilyParam { G50Connect = G50ConnectMode.LAN, G50IPAddress = host, PortNo = port };
        Step("CommunicationEngineKernel.CreateMnet", () => CommunicationEngineKernel.CreateMnet(ref param, key));
        var http = new HttpDataParam { HostIPAddress = host, PortNo = port };
        Step("CommunicationEngineKernel.CreateCommunicationManager", () => CommunicationEngineKernel.CreateCommunicationManager(XmlCommType.XmlHttpFactory, http));

        // Behind both: what G50Factory loads by the names of its hidden table, ComHttp's factory and the XML manager.
        var factory = (IXmlCommFactory)Construct("Selvaro.Framework.CommunicationEngine.Kernel.G50Xml.XmlHttpFactory", (XmlCommTypeParam)http);
        var manager = (IXmlCommManager)Construct("Selvaro.Framework.CommunicationEngine.XmlCommManager", factory.CreateXmlSend(), factory.CreateXmlRecv());
        // One command set: SET the temperature unit, then GET it back.
        var change = (XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), null, null);
        change.SetMode(XmlSystemData.SystemDataMode.TempUnit);
        var value = new XmlSystemData.SystemDataValue { TempUnit = XmlSystemData.TempUnit.Fahrenheit };
        change.SetAllValues(ref value);
        var request = (XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), null, null);
        request.SetMode(XmlSystemData.SystemDataMode.TempUnit);
        XmlCommManagerEventArgs result = null;
        var done = new ManualResetEvent(false);
        var set = new G50XmlCommandSet((s, e) => { result = e; done.Set(); });
        set.AddXmlString(change.SetRequestXml());
        set.AddXmlString(request.GetRequestXml());
        manager.AsyncSendXmlString(set);
        if (!done.WaitOne(70000))
        {
            Console.WriteLine("  no completion");
            return;
        }
        string reply = ((G50XmlCommandSet)result.CommandSet).GetRespString().Last();
        Console.WriteLine("  SET then GET TempUnit: {0}, reply: {1}", result.EventStatus, reply.Replace("\r", "").Replace("\n", ""));
        if (reply.Length > 0) Step("TempUnit in the reply", () => ((XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), reply, null, null)).GetAllValues().TempUnit);

        // The driver G50Factory returns over that manager; its M-NET calls build their XML from hidden tables.
        var g50 = (G50FamilyParam)param;
        g50.XmlCommManager = manager;
        var driver = (IMnet)Construct("Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family.G50FamilyDriver", g50.G50Connect, g50);
        Step("G50FamilyDriver.Poll", () => driver.Poll(unit, "0102", "1"));
    }

    static void DataStorage(string key, int unit)
    {
        Console.WriteLine("== data-storage unit through 004 (stand-in: stubs/DataLogger, HTTP on {0}:{1})", host, options["logger"]);
        // 004's MNetCommunication reads the logger's address from StorageServer.ini beside the program.
        File.WriteAllText(Path.Combine(Application.StartupPath, "StorageServer.ini"),
            "<?xml version=\"1.0\" encoding=\"Shift_JIS\"?><init_setting><IpAddress>" + host + "</IpAddress><HttpPort>" + options["logger"] +
            "</HttpPort><FtpPort>" + Option("loggerftp", "0") + "</FtpPort><MultiReceiveTimeout>3</MultiReceiveTimeout><FixedNum>3</FixedNum><TestCollectTime>10000</TestCollectTime></init_setting>");
        MnetTypeParam param = new DataStorageParam();
        Step("CommunicationEngineKernel.CreateMnet", () => CommunicationEngineKernel.CreateMnet(ref param, key));
        // Behind the gate: the driver DataStorageMNFactory returns; Connect makes 004's MNetCommunication.
        var driver = (IMnet)Construct("Selvaro.Framework.CommunicationEngine.Kernel.Mnet.DataStorageDriver.DataStorageMNDriver");
        driver.Connect();
        Console.WriteLine("  Connect: IsConnect = {0}", driver.IsConnect());
        Step("DataStorageMNDriver.Poll", () => driver.Poll(unit, "0102", "1"));
    }

    static void Pop3()
    {
        Console.WriteLine("== mail, POP3 (stand-in: stubs/MailServer on {0}:{1})", host, options["pop3"]);
        var pop = new PopDriver();
        Step("PopDriver.Login (mails waiting)", () => pop.Login(host, int.Parse(options["pop3"]), Option("mailuser", "pc"), Option("mailpass", "secret")));
        PopMailHeader[] headers;
        bool[] isNew;
        int count = pop.GetMessageList(out headers, out isNew);
        for (int i = 0; i < count; i++)
        {
            Console.WriteLine("  mail {0}: {1} (new: {2})", i + 1, (headers[i]["Subject"] ?? new string[0]).FirstOrDefault(), isNew[i]);
        }
        string mail;
        if (count > 0 && pop.GetMessage(1, out mail))
        {
            Console.WriteLine("  mail 1 body: {0}", new PopMailBody(mail).Text.Trim());
        }
        Console.WriteLine("  Logout: {0}", pop.Logout());
    }

    static void Ftp()
    {
        Console.WriteLine("== FTP (Debian's pyftpdlib on {0}:{1})", host, options["ftp"]);
        string local = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "FrameworkExample")).FullName;
        var ftp = new MainteFtpClient { IPAddress = host, Port = int.Parse(options["ftp"]), UserName = Option("ftpuser", "mainte"), Password = Option("ftppass", "pw"), LocalDirectory = local };
        string directory = Option("ftpdir", "");
        ReceiveFtpFileListEventArgs list = Wait<ReceiveFtpFileListEventArgs>(h => { ftp.OnReceiveFileList += (s, e) => h(e); ftp.GetFileList(directory); });
        Console.WriteLine("  GetFileList({0}): {1} {2}", directory, list?.Result, list?.FileList?.Replace("\r\n", " "));
        string first = list?.FileList?.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
        if (first == null) return;
        ReceiveFtpFileEventArgs file = Wait<ReceiveFtpFileEventArgs>(h => { ftp.OnReceiveFile += (s, e) => h(e); ftp.GetFile(directory, first); });
        Console.WriteLine("  GetFile({0}): {1} {2} ({3} bytes)", first, file?.Result, file?.FilePath, file != null && file.Result ? new FileInfo(file.FilePath).Length : 0);
    }

    static void Http()
    {
        Console.WriteLine("== HTTP (stand-in: stubs/HttpFileServer on {0}:{1})", host, options["http"]);
        var client = new MainteHttpClient { IPAddress = host, Port = int.Parse(options["http"]), LocalDirectory = Path.GetTempPath() };
        Step("MainteHttpClient.GetFileList", () => client.GetFileList(""));
    }

    static string Option(string name, string otherwise)
    {
        string value;
        return options.TryGetValue(name, out value) ? value : otherwise;
    }

    /// <summary>Makes one of the library's own internal classes, as its factory does.</summary>
    static object Construct(string typeName, params object[] args)
    {
        Type type = Library.GetType(typeName, true);
        return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
    }

    static void Step(string name, Action step)
    {
        Step(name, () => { step(); return "done"; });
    }

    /// <summary>Runs one step and prints its result, or where it stops (the innermost exception and its method).</summary>
    static void Step(string name, Func<object> step)
    {
        try
        {
            Console.WriteLine("  {0}: {1}", name, step() ?? "(null)");
        }
        catch (Exception ex)
        {
            while ((ex is TargetInvocationException || ex is TypeInitializationException || ex is ApplicationException) && ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            // The innermost method of the library on the way: a hidden table's accessor, or the code that used its text.
            MethodBase site = new StackTrace(ex).GetFrames()?.Select(f => f.GetMethod()).FirstOrDefault(m => m?.DeclaringType?.Assembly == Library) ?? ex.TargetSite;
            Console.WriteLine("  {0}: stops, {1} at {2}.{3}", name, ex.GetType().Name, site?.DeclaringType?.Name, site?.Name);
        }
    }

    static T Wait<T>(Action<Action<T>> start) where T : class
    {
        T result = null;
        var done = new ManualResetEvent(false);
        start(e => { result = e; done.Set(); });
        done.WaitOne(30000);
        return result;
    }
}
