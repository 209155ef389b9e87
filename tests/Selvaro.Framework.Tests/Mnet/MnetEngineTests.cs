using System;
using System.Threading;
using MnetConnection;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.DataStorageDriver;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver;
using Xunit;

namespace Selvaro.Framework.Tests.Mnet
{
    /// <summary>
    /// M-NET over a converter as CommunicationEngineKernel joins it. The key tables and the
    /// converter's frame strings are hidden tables not in the checkout, so each job stops where
    /// one of them is first read; these tests pin where.
    /// </summary>
    public class MnetEngineTests
    {
        private static void AssertStoppedAtTable(Exception ex, string table)
        {
            while (ex is TypeInitializationException && ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            Assert.IsType<NullReferenceException>(ex);
            Assert.Equal(table, ex.TargetSite.DeclaringType.Name);
        }

        [Fact]
        public void CreateMnet_ConverterAndDataStorage_GateLetsNothingThrough()
        {
            MnetTypeParam converter = new MNConverterParam { Model = MNConverterModel.ExMNConvert, ConnectType = MNConverterConnect.COM, CommPortNo = 1 };
            MnetTypeParam storage = new DataStorageParam();

            Exception ex1 = Record.Exception(() => CommunicationEngineKernel.CreateMnet(ref converter, "any key"));
            Exception ex2 = Record.Exception(() => CommunicationEngineKernel.CreateMnet(ref storage, "any key"));

            // The key check reads its keys from the data-storage table (003 TextResources).
            AssertStoppedAtTable(ex1, "TextResources");
            AssertStoppedAtTable(ex2, "TextResources");
        }

        [Fact]
        public void CreateMnet_OfflineParam_HasNoFactory()
        {
            MnetTypeParam offline = new OfflineParam();

            Assert.Null(CommunicationEngineKernel.CreateMnet(ref offline, "any key"));
        }

        [Fact]
        public void Converter_BehindTheGate_StopsAtTheFrameStrings()
        {
            // What MNFactory builds once the key passes: the driver, then the connector over it.
            Exception driver = Record.Exception(() => new MnetConverter(MNConverterConnect.COM, 1));
            Exception frame = Record.Exception(() => MNConverterCommon.BuildFrame(CommDirection.Request, 252, 1, "0102"));

            AssertStoppedAtTable(driver, "ResourceStrings");
            AssertStoppedAtTable(frame, "ResourceStrings");
        }

        [Fact]
        public void DataStorage_BehindTheGate_ConnectsThenStopsAtItsStrings()
        {
            // What DataStorageMNFactory returns once the key passes; Connect makes 004's MNetCommunication.
            DataStorageMNDriver driver = new DataStorageMNDriver();
            driver.Connect();

            Assert.True(driver.IsConnect());
            AssertStoppedAtTable(Record.Exception(() => driver.Poll(1, "0102", "1")), "TextResources");
        }

        [Fact]
        public void RcvBuffer_TwoRequestsStoredAtOnce_EachKeepsItsOwnSlot()
        {
            for (int trial = 0; trial < 200; trial++)
            {
                var buffer = new MnetRcvBuffer();
                var start = new Barrier(2);
                var other = new Thread(() => { start.SignalAndWait(); buffer.SetRcvBuffer(new MnetRcvBufferElement { Address = 1, RequestID = "B", RcvFrame = "B" }); });
                other.Start();
                start.SignalAndWait();
                buffer.SetRcvBuffer(new MnetRcvBufferElement { Address = 1, RequestID = "A", RcvFrame = "A" });
                other.Join();

                foreach (string id in new[] { "A", "B" })
                {
                    var rx = new MnetRcvBufferElement { RequestID = id };
                    buffer.GetRcvBuffer(1, ref rx);
                    Assert.Equal(id, rx.RcvFrame);
                }
            }
        }
    }
}
