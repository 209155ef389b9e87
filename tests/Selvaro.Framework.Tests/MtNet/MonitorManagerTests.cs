using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Xunit;

namespace Selvaro.Framework.Tests.MtNet
{
    /// <summary>
    /// 022 engine: requests the generator builds, sent through MonitorManager's transmit thread to
    /// the stand-in converter (stubs/MnetConverter) and the replies handed back to each request.
    /// The facade's own way there stops early: its constructor's key check (SKManager) refuses every
    /// key; behind the check the 023 converter driver MNFactory would create reads its frame
    /// strings (ResourceStrings, a hidden table) in its constructor (see Mnet/MnetEngineTests). So
    /// the driver's part, one frame a line over the link, is done by <see cref="ConverterLink"/>
    /// with 022's own frame class.
    /// </summary>
    public class MonitorManagerTests
    {
        private const int Unit = 0x05;

        [Fact]
        public void Polling_HandsEachRequestItsOwnReply_AndAnAbsentUnitNone()
        {
            string atrReply = MnetRecieveCommands.UnitAtrMon + "8001";
            string modeReply = MnetRecieveCommands.ModeMonRes + "02";
            string table = string.Format("{0:X2} {1} {2}\n{0:X2} {3} {4}\n",
                Unit, MnetSendCommands.UnitAtrMon, atrReply, MnetSendCommands.ModeMon, modeReply);
            ConverterLink.WithLink(table, link =>
            {
                // What the facade's Connect builds over the driver; the host starts and closes it.
                var manager = new MonitorManager(link, null,
                    OperateMode.ConnectDeviceType.MnConverter, CultureInfo.InvariantCulture);
                manager.Start();

                SessionInfo one = MnetCommandsGenerator.UnitAtrMonReq(Unit);
                Assert.True(manager.Polling(one));
                Assert.Equal(atrReply, one.ResponseCommands[0]);

                // Two requests in one set: the replies come back together and are paired by
                // their header (request code + 0x80), not by order alone.
                var set = new CommandSet { MnetCommandsGenerator.ModeMonReq(Unit), MnetCommandsGenerator.UnitAtrMonReq(Unit) };
                CommandSet got = manager.MultiPolling(set);
                Assert.Equal(new[] { modeReply }, got[0].ResponseCommands);
                Assert.Equal(new[] { atrReply }, got[1].ResponseCommands);

                Assert.False(manager.Polling(MnetCommandsGenerator.UnitAtrMonReq(Unit + 1)));
                manager.Close();
            });
        }

        [Fact]
        public void MultiPolling_AfterAMultiFrameReplyAndASilentUnit_LaterRequestsStillGetTheirReplies()
        {
            // What the driver's MultiPoll hands back for three requests: the two frames of the
            // multi-frame reply, an empty entry for the unit that did not answer, then the third
            // request's reply.
            var link = new RecordedMultiPoll("7FB501", "7FB502", "", "0192AA");
            var manager = new MonitorManager(link, null,
                OperateMode.ConnectDeviceType.MnConverter, CultureInfo.InvariantCulture);
            manager.Start();

            var set = new CommandSet { new SessionInfo(Unit, "7F35", true), new SessionInfo(Unit + 1, "0111", false), new SessionInfo(Unit, "0112", false) };
            CommandSet got = manager.MultiPolling(set);
            manager.Close();

            Assert.Equal(new[] { "7FB501", "7FB502" }, got[0].ResponseCommands);
            Assert.Empty(got[1].ResponseCommands);
            Assert.Equal(new[] { "0192AA" }, got[2].ResponseCommands);
        }

        [Fact]
        public async Task MonitorCycle_WithOnlyBulkUnits_CountsThePerUnitPassAsCompleted()
        {
            // The monitor loop stops at its log lines (DAVSystemBase, hidden strings), so the
            // per-unit pass runs alone, with no per-unit units as a bulk-only setup leaves it.
            // The thread is built off the test's synchronization context: its AsyncOperation is
            // never completed, and xunit waits for every operation started in its context.
            var thread = await Task.Run(() => new MonitorManagerMonitorThread(null, new RecordedMultiPoll(), null,
                OperateMode.ConnectDeviceType.MnConverter, CultureInfo.CurrentCulture, null));

            typeof(MonitorManagerMonitorThread).GetMethod("MonitorMan", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(thread, null);

            Assert.True((bool)typeof(MonitorManagerMonitorThread).GetField("_isMonitorAllCompleted", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(thread));
        }

        [Fact]
        public async Task LumpMonitor_AValidReplyWhoseHexHolds255_FillsItsSlotAndCompletesTheUnit()
        {
            // Data bytes 12 55: the hex text holds the digits "255", no 0xFF character.
            string reply = MnetRecieveCommands.ModeMonRes + "1255";
            var link = new RecordedMultiPoll(reply);
            var tx = new MonitorManagerTxThread(link, CultureInfo.CurrentCulture);
            var thread = await Task.Run(() => new MonitorManagerMonitorThread(tx, link, null,
                OperateMode.ConnectDeviceType.MnConverter, CultureInfo.CurrentCulture, null));
            var mcs = new MonitorCommandSet { Address = Unit, TxCommand = new[] { MnetSendCommands.ModeMon }, RxCommandPlace = new[] { MnetRecieveCommands.ModeMonRes } };
            const BindingFlags Field = BindingFlags.NonPublic | BindingFlags.Instance;
            ((List<MonitorCommandSet>)typeof(MonitorManagerMonitorThread).GetField("_lumpMonitorCommandSet", Field).GetValue(thread)).Add(mcs);
            typeof(MonitorManagerMonitorThread).GetField("_lastMonitorCycleStartTime", Field).SetValue(thread, MnetCommon.GetTickTime());

            tx.StartTxThread();
            typeof(MonitorManagerMonitorThread).GetMethod("LumpMonitorManager", Field).Invoke(thread, null);
            tx.FinishTxThread();

            Assert.Equal(new[] { reply }, mcs.RxCommand);
            Assert.True(mcs.IsMonitorCompleted);
        }

        [Fact]
        public void UnitInfoManager_APlaceholderAtAnAddress_DropsTheOldUnitFromTheInterfaceLists()
        {
            // The manager's and a unit's constructors read hidden strings: both built bare.
            var manager = (UnitInfoManager)FormatterServices.GetUninitializedObject(typeof(UnitInfoManager));
            var lists = new (string, object)[] { ("_unitInfoList", new UnitInfoList()), ("_iOpeStatusList", new IOperationStatusList()),
                ("_iIndoorSeriesList", new IIndoorSeriesList()), ("_iBranchControllerList", new IBranchControllerList()) };
            foreach (var (name, list) in lists)
                typeof(UnitInfoManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, list);
            MethodInfo add = typeof(UnitInfoManager).GetMethod("AddUnitAttribute", BindingFlags.NonPublic | BindingFlags.Instance);
            var ic = (UnitAttribute)FormatterServices.GetUninitializedObject(typeof(UnitAttributeIC));
            ic.SetUnitAttributeCode(Unit, 0, 0, 0);
            add.Invoke(manager, new object[] { ic });
            Assert.Same(ic, manager.GetIOperationStatus(Unit));

            // What InitializeUnit adds at the address: the NONE placeholder.
            var none = (UnitAttribute)FormatterServices.GetUninitializedObject(typeof(UnitAttributeNONE));
            none.SetUnitAttributeCode(Unit, 999, 999, 999);
            add.Invoke(manager, new object[] { none });
            Assert.Null(manager.GetIOperationStatus(Unit));
            Assert.Null(manager.GetIIndoorSeries(Unit));
        }

        /// <summary>The driver's part for one MultiPoll: the reply entries recorded for it.</summary>
        private sealed class RecordedMultiPoll : IMnet
        {
            private readonly string[] replies;

            public RecordedMultiPoll(params string[] replies)
            {
                this.replies = replies;
            }

            public void MultiPoll(int[] a, string[] c, bool[] m, bool[] v, string id, out string[] rx) => rx = replies;
            public void MultiPoll(int[] a, string[] c, bool[] m, string id, out string[] rx) => rx = replies;
            public void MultiPoll(int[] a, string[] c, bool[] m, bool[] v, string id, out string[] rx, Selvaro.Framework.CommunicationEngine.Kernel.Mnet.CommOption option) => rx = replies;
            public string Poll(int txAddress, string txCommand, string requestID, bool isVirtualCommand) => "";
            public string Poll(int txAddress, string txCommand, string requestID) => "";
            public int SelfMnetAddress => 0;
            public string DefaultRequestID { get; set; }
            public int CurrentCDAddress { get; set; }
            public string CreateRequestID() => "R1";
            public void Connect() { }
            public void InitializeDevice() { }
            public void Disconnect() { }
            public void Refresh() { }
            public bool IsConnect() => true;
            public void FixSelfMnetAddress(int selfAdr) { }
            public void SetNotifyRequest(MNConverterRequestHandler handler) { }
            public void RemoveNotifyRequest(MNConverterRequestHandler handler) { }
            public void SetTimeoutTime(int address, int timeOut) { }
            public int Transmit(int a, string c, string id, bool noWait) => throw new NotSupportedException();
            public int Transmit(int a, string c, string id, bool noWait, bool isVc) => throw new NotSupportedException();
            public int Receive(int address, out string rxCommand, string requestID) => throw new NotSupportedException();
            public void SetM3IcAddress(int address, bool isM3IC) { }
            public void AddResponseSet(int mnetAddress, string targetCommand, string[] responseCommands) { }
            public void ClearRxBuffer(int address, string requestID) { }
        }
    }
}
