// Example host of MtNetLibrary (022): does what the maintenance tool does with the library and nothing more.
// The facade's constructor checks the tool's key and refuses every key; the example prints that and goes on
// behind the gate with the facade object the constructor would have handed back (fields left unset, as the
// tests do for the classes behind a gate). Then DataStorageManager through 004 against the data logger (004
// shows its own dialogs: confirm them; a monitor is registered, then collected twice: choose "collect", then
// "stop"), MonitorManager over the G-50 driver, and one polled operation chosen
// by op=: poll (MonitorManager.Polling), setting (DateTimeSetting.SendSetting) or monitor
// (DateTimeSetting.MonitorDateTime). The library's transmit thread ends the process at its first poll, so one
// run shows one of them. Everything stays on 127.0.0.1.
// Usage: mono MtNetLibraryExample.exe g50=PORT logger=HTTPPORT [loggerftp=FTPPORT] [op=poll|setting|monitor] [unit=51] [key=TEXT]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Selvaro.Framework.CommunicationEngine;
using Selvaro.Framework.CommunicationEngine.Kernel.G50Xml;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

static class Program
{
    static readonly Assembly Library = typeof(MainteToolNetLibrary).Assembly;

    [STAThread]
    static void Main(string[] args)
    {
        Dictionary<string, string> options = args.Select(a => a.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
        Func<string, string, string> option = (name, otherwise) => options.ContainsKey(name) ? options[name] : otherwise;
        string key = option("key", "maintenance-tool");
        int unit = int.Parse(option("unit", "51"));
        int g50Port = int.Parse(option("g50", "0"));
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "MtNetLibraryExample")).FullName;

        Console.WriteLine("== MainteToolNetLibrary");
        Step("new MainteToolNetLibrary", () => new MainteToolNetLibrary(key, folder, folder, false, false, false, false));
        // Behind the gate: the facade object, with the culture its constructor keeps for the managers.
        var mtNetPack = (MainteToolNetLibrary)FormatterServices.GetUninitializedObject(typeof(MainteToolNetLibrary));
        mtNetPack.MainThreadCulture = CultureInfo.CurrentUICulture;
        Step("InitializeUnitInfoManager", () => mtNetPack.InitializeUnitInfoManager());
        Step("CreateMonitorDataFileLoader", () => mtNetPack.CreateMonitorDataFileLoader());
        var g50Param = new G50FamilyParam { G50Connect = G50ConnectMode.LAN, G50IPAddress = "127.0.0.1", PortNo = g50Port };
        MnetTypeParam param = g50Param;
        // The facade's own connection call hands the kernel a lock name and a time stamp as its key.
        Step("MainteToolNetLibrary.CreateMnet (G-50)", () => mtNetPack.CreateMnet(ref param));

        Console.WriteLine("== DataStorageManager through 004 (stubs/DataLogger, HTTP on 127.0.0.1:{0})", option("logger", ""));
        // 004 reads the logger's address from StorageServer.ini beside the program.
        File.WriteAllText(Path.Combine(Application.StartupPath, "StorageServer.ini"),
            "<?xml version=\"1.0\" encoding=\"Shift_JIS\"?><init_setting><IpAddress>127.0.0.1</IpAddress><HttpPort>" + option("logger", "") +
            "</HttpPort><FtpPort>" + option("loggerftp", "0") + "</FtpPort><MultiReceiveTimeout>3</MultiReceiveTimeout><FixedNum>3</FixedNum><TestCollectTime>10000</TestCollectTime></init_setting>");
        var storage = new DataStorageManager(mtNetPack);
        Step("DataStorageManager.Initialize(online)", () => storage.Initialize(true));

        Console.WriteLine("== MonitorManager over the G-50 driver (stubs/G50Controller on 127.0.0.1:{0})", g50Port);
        // What G50Factory would have returned: the driver over ComHttp's factory and the XML manager.
        var factory = (IXmlCommFactory)Construct("Selvaro.Framework.CommunicationEngine.Kernel.G50Xml.XmlHttpFactory",
            (XmlCommTypeParam)new HttpDataParam { HostIPAddress = "127.0.0.1", PortNo = g50Port });
        g50Param.XmlCommManager = (IXmlCommManager)Construct("Selvaro.Framework.CommunicationEngine.XmlCommManager", factory.CreateXmlSend(), factory.CreateXmlRecv());
        var driver = (IMnet)Construct("Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family.G50FamilyDriver", g50Param.G50Connect, g50Param);
        Step("CreateMonitorManager", () => mtNetPack.CreateMonitorManager(driver, null, OperateMode.ConnectDeviceType.G50));
        var manager = (MonitorManager)mtNetPack.GetMonitorManager();
        Step("MonitorManager.Start", () => manager.Start());
        Step("DataStorageManager.SetMonitorSetting", () => storage.SetMonitorSetting(60, new[] { unit }, new MonitorDispTbl[0][]));
        // SetMonitorSetting stops at the unit model before it reaches 004, so what it hands 004 for one unit and one
        // monitor command (0102) is registered here with 004's own calls, its monitor input code cast as DataStorageManager casts it.
        Console.WriteLine("== DataStorageManager: a monitor registered through 004, then collected twice");
        string requestId = DateTime.Now.ToString("'MT_'yyyyMMdd_HHmmss");
        var addressIndex = new int[255];
        addressIndex[unit] = 1;
        var comNum = new[,] { { 1, 1 } };
        var com = new[,] { { "1", "0102" } };
        Step("register " + requestId + " (004 ExecSequence, ExecMonitorInput)", () => new StorageServer.SetSequence().ExecSequence(requestId, ref addressIndex, ref comNum, ref com, 60, 300, "", "", "")
            ? (object)(DataStorageState)new StorageServer.StartDataCollection().ExecMonitorInput(requestId) : "sequence not uploaded");
        // Collect twice, as the tool's collect button does: choose "collect" on 004's running-monitor dialog the first
        // time (the files as they are), "stop" the second (the monitor stops and its files are collected from the logger).
        Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Data"));
        Directory.CreateDirectory(Path.Combine(Application.StartupPath, "csv_tmp"));
        for (int i = 0; i < 2; i++)
        {
            Step("DataStorageManager.CollectMonitorData", () =>
            {
                var state = DataStorageState.Ok;
                string[] files = storage.CollectMonitorData(ref state);
                return state + ", files: " + string.Join(" ", files);
            });
        }

        // A poll goes to the manager's transmit thread, which calls the driver; what stops there ends the process.
        AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            Console.WriteLine("  stops on MonitorManager's transmit thread, {0}; the process ends here", Where((Exception)e.ExceptionObject));
        var clock = new DateTimeSetting(mtNetPack);
        switch (option("op", "poll"))
        {
            case "setting":
                Console.WriteLine("== DateTimeSetting.SendSetting: set the clock of unit {0}", unit);
                Step("SendSetting", () =>
                {
                    List<int> failed;
                    ManualCommandModel exchange;
                    clock.SendSetting(new List<int> { unit }, DateTime.Now, out failed, out exchange);
                    return "failed units: " + string.Join(",", failed);
                });
                break;
            case "monitor":
                Console.WriteLine("== DateTimeSetting.MonitorDateTime: read the clock of unit {0}", unit);
                Step("MonitorDateTime", () =>
                {
                    DateTime time;
                    return clock.MonitorDateTime(unit, out time) + " " + time;
                });
                break;
            default:
                Console.WriteLine("== MonitorManager.Polling unit {0}", unit);
                Step("Polling", () => manager.Polling("0102", unit));
                break;
        }
        manager?.Close();
    }

    /// <summary>Makes one of the library's own internal classes, as its factory does.</summary>
    static object Construct(string typeName, params object[] args)
    {
        return Activator.CreateInstance(Library.GetType(typeName, true), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
    }

    static void Step(string name, Action step)
    {
        Step(name, () => { step(); return "done"; });
    }

    /// <summary>Runs one step and prints its result, or where it stops.</summary>
    static void Step(string name, Func<object> step)
    {
        try
        {
            Console.WriteLine("  {0}: {1}", name, step() ?? "(null)");
        }
        catch (Exception ex)
        {
            Console.WriteLine("  {0}: stops, {1}", name, Where(ex));
        }
    }

    /// <summary>The innermost exception and the innermost method of the library on its way.</summary>
    static string Where(Exception ex)
    {
        while ((ex is TargetInvocationException || ex is TypeInitializationException || ex is ApplicationException) && ex.InnerException != null)
        {
            ex = ex.InnerException;
        }
        MethodBase site = new StackTrace(ex).GetFrames()?.Select(f => f.GetMethod()).FirstOrDefault(m => m?.DeclaringType?.Assembly == Library) ?? ex.TargetSite;
        return ex.GetType().Name + " at " + site?.DeclaringType?.Name + "." + site?.Name;
    }
}
