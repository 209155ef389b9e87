using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Linq;
using System.Reflection;
using System.Threading;
using G50Controller;
using Selvaro.Framework.CommunicationEngine;
using Selvaro.Framework.CommunicationEngine.G50Xml;
using Selvaro.Framework.CommunicationEngine.Kernel.G50Xml;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using G50Factory = Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family.G50Factory;
using G50FamilyDriver = Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family.G50FamilyDriver;
using G50XmlCommandSet = Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family.G50XmlCommandSet;
using Selvaro.Framework.TG_2000.Xml;
using Xunit;

namespace Selvaro.Framework.Tests.G50
{
    /// <summary>
    /// The G-50 controller over XML/HTTP: ComHttp (008) and XmlCommManager (010) built as
    /// G50Factory.CreateCommunicationManager builds them by reflection (behind its key check, and
    /// past the assembly and type names it takes from a hidden table), against the controller stand-in.
    /// </summary>
    public class G50ControllerTests : IDisposable
    {
        private readonly G50ControllerStandIn controller = new G50ControllerStandIn(0);

        public void Dispose()
        {
            controller.Dispose();
        }

        private static IXmlCommManager CreateCommManager(int port)
        {
            var param = new HttpDataParam { HostIPAddress = "127.0.0.1", PortNo = port };
            IXmlCommFactory factory = new XmlHttpFactory(param);
            Type manager = typeof(IXmlCommManager).Assembly.GetType("Selvaro.Framework.CommunicationEngine.XmlCommManager");
            return (IXmlCommManager)manager.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(IXmlSend), typeof(IXmlRecv) }, null).Invoke(new object[] { factory.CreateXmlSend(), factory.CreateXmlRecv() });
        }

        private static XmlCommManagerEventArgs SendAndWait(IXmlCommManager manager, G50XmlCommandSet set)
        {
            XmlCommManagerEventArgs result = null;
            var done = new ManualResetEvent(false);
            var waiting = new G50XmlCommandSet((s, e) => { result = e; done.Set(); });
            foreach (string command in set)
            {
                waiting.AddXmlString(command);
            }
            waiting.RecvTimeout = set.RecvTimeout;
            // ComHttp's BackgroundWorker registers with the caller's context; xunit's would hold the
            // test until the HTTP request itself gives up, long after the manager's time-out.
            WithoutContext(() => { manager.AsyncSendXmlString(waiting); return 0; });
            Assert.True(done.WaitOne(30000), "no completion");
            return result;
        }

        private static T WithoutContext<T>(Func<T> send)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                return send();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        [Fact]
        public void SystemDataSetThenGetComesBackFromTheController()
        {
            IXmlCommManager manager = CreateCommManager(controller.Port);

            var set = (XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), null, null);
            set.SetMode(XmlSystemData.SystemDataMode.TempUnit);
            var value = new XmlSystemData.SystemDataValue { TempUnit = XmlSystemData.TempUnit.Fahrenheit };
            set.SetAllValues(ref value);
            var get = (XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), null, null);
            get.SetMode(XmlSystemData.SystemDataMode.TempUnit);

            var commands = new G50XmlCommandSet(null);
            commands.AddXmlString(set.SetRequestXml());
            commands.AddXmlString(get.GetRequestXml());
            XmlCommManagerEventArgs result = SendAndWait(manager, commands);

            Assert.Equal(G50CommunicationException.G50CommunicationStatus.G50COMMUNICATIONSTATUS_NORMAL, result.EventStatus);
            string[] replies = ((G50XmlCommandSet)result.CommandSet).GetRespString().ToArray();
            Assert.Equal(2, replies.Length);
            var reply = (XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), replies[1], null, null);
            Assert.Equal(XmlSystemData.TempUnit.Fahrenheit, reply.GetAllValues().TempUnit);
        }

        [Fact]
        public void SetsSentTogetherAreAnsweredInTurnEachWithItsOwnReply()
        {
            IXmlCommManager manager = CreateCommManager(controller.Port);
            controller.Hold("SystemData", "Name", "first");
            controller.Hold("AreaList", "Name", "second");
            var replies = new string[2];
            var done = new CountdownEvent(2);
            G50XmlCommandSet[] sets =
            {
                new G50XmlCommandSet((s, e) => { replies[0] = ((G50XmlCommandSet)e.CommandSet).GetRespString().Single(); done.Signal(); }),
                new G50XmlCommandSet((s, e) => { replies[1] = ((G50XmlCommandSet)e.CommandSet).GetRespString().Single(); done.Signal(); })
            };
            sets[0].AddXmlString("<?xml version=\"1.0\" encoding=\"UTF-8\"?><MELSEC><use>GET</use><data><SystemData Name=\"*\" /></data></MELSEC>");
            sets[1].AddXmlString("<?xml version=\"1.0\" encoding=\"UTF-8\"?><MELSEC><use>GET</use><data><AreaList Name=\"*\" /></data></MELSEC>");

            WithoutContext(() => { manager.AsyncSendXmlString(sets[0]); manager.AsyncSendXmlString(sets[1]); return 0; });

            Assert.True(done.Wait(30000), "no completion");
            Assert.Contains("Name=\"first\"", replies[0]);
            Assert.Contains("Name=\"second\"", replies[1]);
        }

        [Fact]
        public void AControllerThatDoesNotAnswerEndsTheSetWithATimeOut()
        {
            controller.Silent = true;
            IXmlCommManager manager = CreateCommManager(controller.Port);
            var commands = new G50XmlCommandSet(null) { RecvTimeout = 500 };
            commands.AddXmlString("<?xml version=\"1.0\" encoding=\"UTF-8\"?><MELSEC><use>GET</use><data><SystemData Name=\"\" /></data></MELSEC>");
            XmlCommManagerEventArgs result = SendAndWait(manager, commands);

            Assert.Equal(G50CommunicationException.G50CommunicationStatus.G50COMMUNICATIONSTATUS_TIMEOUT, result.EventStatus);
            Assert.Equal(string.Empty, ((G50XmlCommandSet)result.CommandSet).GetRespString().Single());
        }

        [Fact]
        public void NoControllerListeningEndsTheSetWithAConnectionError()
        {
            int port = controller.Port;
            controller.Dispose();
            IXmlCommManager manager = CreateCommManager(port);
            var commands = new G50XmlCommandSet(null);
            commands.AddXmlString("<?xml version=\"1.0\" encoding=\"UTF-8\"?><MELSEC><use>GET</use><data><SystemData Name=\"\" /></data></MELSEC>");

            XmlCommManagerEventArgs result = SendAndWait(manager, commands);

            Assert.Equal(G50CommunicationException.G50CommunicationStatus.G50COMMUNICATIONSTATUS_CONNECTERR, result.EventStatus);
        }

        [Fact]
        public void G50DriverSendsTheSmtpAuthSettingToTheController()
        {
            // G50Factory.CreateMnet checks the key, then builds this parameter and the driver.
            var param = new G50FamilyParam
            {
                G50Connect = G50ConnectMode.LAN,
                G50IPAddress = "127.0.0.1",
                PortNo = controller.Port,
                XmlCommManager = CreateCommManager(controller.Port)
            };
            var driver = new G50FamilyDriver(param.G50Connect, ref param);

            bool started = driver.SetG50RemoteOperationSystemInfo(new G50MonitorMailSettingModel { UseSmtpAuth = true, SmtpPortNo = 587 });

            Assert.True(started);
            for (int i = 0; i < 300 && controller.RequestCount == 0; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal("587", controller.Held("SYSTEMDATA", "PortNo"));
        }

        [Fact]
        public void XmlManagerReadsTheControllersSystemData()
        {
            controller.Hold("SystemData", "Version", "7.60");
            controller.Hold("SystemData", "Number", "12");
            controller.Hold("SystemData", "MnetAdrs", "0");
            // XmlManager's constructor gets its manager through CommunicationEngineKernel, which stops
            // at the hidden type names; the rest of what it sets up is done here. No G50Base is
            // created (the AG-150 factory's support lists are empty in the checkout), so the system
            // data command is built by XmlFactory, as G50SystemData does then.
            var xmlManager = (XmlManager)FormatterServices.GetUninitializedObject(typeof(XmlManager));
            XmlManager.g50Base = null;
            XmlManager.logOutput = LogManager.GetLogOutputInstance(LogType.Comm);
            XmlManager.mainThreadCulture = CultureInfo.InvariantCulture;
            xmlManager.SetXmlCommManager(CreateCommManager(controller.Port));

            G50SystemDataModel data = WithoutContext(() => xmlManager.GetG50SystemData());

            Assert.Equal("7.60", data.Version);
            Assert.Equal("12", data.Number);
            Assert.Equal(0, data.MnetAdrs);
        }

        [Fact]
        public void G50DriverMultiPollWithoutOptionOnANewRouterStopsOnlyAtTheRouterElementNames()
        {
            var param = new G50FamilyParam
            {
                G50Connect = G50ConnectMode.LAN,
                G50IPAddress = "127.0.0.1",
                PortNo = controller.Port,
                UseHTTPS = true,
                XmlCommManager = CreateCommManager(controller.Port)
            };
            var driver = new G50FamilyDriver(param.G50Connect, ref param);
            string[] rx;

            // A multi-frame command through the overload without an option; the router request's
            // element names are a hidden table not in the checkout, so the job stops there.
            Exception ex = Record.Exception(() => driver.MultiPoll(new[] { 1 }, new[] { "0102" }, new[] { true }, "1", out rx));

            Assert.Equal("XmlMnetRouter", ex.TargetSite.DeclaringType.Name);
        }

        /// <summary>
        /// The key check stays in force; its stored keys are in a hidden table, so it refuses
        /// every key by failing there.
        /// </summary>
        [Fact]
        public void G50FactoryLetsNoKeyThrough()
        {
            var factory = (IMnetFactory)Activator.CreateInstance(typeof(G50Factory), true);
            MnetTypeParam param = new G50FamilyParam { G50Connect = G50ConnectMode.LAN, G50IPAddress = "127.0.0.1", PortNo = controller.Port };

            Assert.ThrowsAny<Exception>(() => factory.CreateMnet(ref param, "not the key"));
        }
    }
}
