using System;
using System.Runtime.Serialization;
using G50Controller;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import;
using Xunit;

namespace Selvaro.Framework.Tests.Import
{
    /// <summary>
    /// The RMI operation-data download (Import/RMIOperationDataDownloadLib) against the controller
    /// stand-in (stubs/G50Controller) on 127.0.0.1. Every request goes through MainteHttpClient (027),
    /// whose URLs are in its hidden EmbeddedTextTable, so the job stops at its first request; the
    /// controller check it makes on the system-data reply is run on the stand-in's own answer.
    /// </summary>
    public class RMIOperationDataDownloadTests : IDisposable
    {
        private readonly G50ControllerStandIn controller = new G50ControllerStandIn(0);

        public void Dispose()
        {
            controller.Dispose();
        }

        /// <summary>The facade behind its gate (its constructor's key check is not entered), set to the stand-in.</summary>
        private MainteToolNetLibrary Facade()
        {
            var lib = (MainteToolNetLibrary)FormatterServices.GetUninitializedObject(typeof(MainteToolNetLibrary));
            lib.OpeMode = new OperateMode();
            lib.OpeMode.G50Info.G50IPAddress = "127.0.0.1";
            lib.OpeMode.G50Info.PortNo = controller.Port;
            return lib;
        }

        /// <summary>The download asks the system data first; its MfC variant asks the file list first.</summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DownloadStopsAtTheHiddenUrlBeforeAnyRequest(bool mfc)
        {
            var job = mfc ? new RMIOperationDataDownloadMfCLib(Facade()) : new RMIOperationDataDownloadLib(Facade());
            job.Start();
            // The FormatException comes from the hidden URL table, before anything is sent.
            Assert.ThrowsAny<FormatException>(() => job.RMIOperationDataDownloadMain());
            Assert.Equal(0, controller.RequestCount);
        }

        private sealed class SystemDataStep : RMIOperationDataDownloadLib
        {
            public bool LicenseRequested;

            public SystemDataStep(MainteToolNetLibrary lib) : base(lib)
            {
                OnSetLicenseRequested += (s, e) => LicenseRequested = true;
                XMLCommTimeoutTimer = new System.Timers.Timer();
            }

            public RMIOperationDataDownloadResultModel.ResultKind? Answer(string reply)
            {
                // This runs the system-data waiting step directly on the given reply, without the
                // loop.
                ResponseXML = reply;
                s02e02_GetSystemDataResWaiting_GetResponseXML();
                // Null means the job is not finished and would go on to the next step.
                return IsFinish ? RMIOperationDataDownloadResult.Result : (RMIOperationDataDownloadResultModel.ResultKind?)null;
            }
        }

        private sealed class StartStep : RMIOperationDataDownloadLib
        {
            public StartStep(MainteToolNetLibrary lib) : base(lib) { }

            public RMIOperationDataDownloadLib StartedBy;

            /// <summary>
            /// This records which instance ran its first step and ends the loop there.
            /// </summary>
            protected override void s01e01_Starting_Start()
            {
                StartedBy = this;
                IsFinish = true;
            }

            public FileInformation Listed(string line) => getFileInformation(line);
        }

        [Fact]
        public void EachDownloadRunsItsOwnSteps()
        {
            var first = new StartStep(Facade());
            var second = new StartStep(Facade());
            first.Start();
            var run = System.Threading.Tasks.Task.Run(() => first.RMIOperationDataDownloadMain());
            Assert.True(run.Wait(TimeSpan.FromSeconds(10)));
            Assert.Same(first, first.StartedBy);
            Assert.Null(second.StartedBy);
        }

        [Fact]
        public void ListedUnitFileCarriesTheDateOfItsName()
        {
            var job = new StartStep(Facade());
            // The date comes from the digits in the file name (20261115), not from the listing
            // date, and the time of day is dropped.
            FileInformation file = job.Listed("2026-11-16 01:02:03 1234 bralefen20261115093000_1_unit.ezp");
            Assert.Equal("bralefen20261115093000_1_unit.ezp", file.Name);
            Assert.Equal(1234, file.Size);
            Assert.Equal(new DateTime(2026, 11, 15), file.Date);
            // A name without that pattern gets DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, job.Listed("2026-11-16 01:02:03 10 other.csv").Date);
        }

        [Fact]
        public void ControllerBelowTheRmiVersionIsRefused()
        {
            controller.Hold("SYSTEMDATA", "Model", "Conductor Advanced");
            controller.Hold("SYSTEMDATA", "Version", "7.1");
            var old = new SystemDataStep(Facade());
            // For this model, version 7.1 is refused before any licence request.
            Assert.Equal(RMIOperationDataDownloadResultModel.ResultKind.InvalidModel, old.Answer(controller.Reply(MainteXMLCreator.GetSystemInfoRequrestXML())));
            Assert.False(old.LicenseRequested);

            controller.Hold("SYSTEMDATA", "Version", "7.2");
            var current = new SystemDataStep(Facade());
            // Version 7.2 is accepted, so the job continues and asks for the licence.
            Assert.Null(current.Answer(controller.Reply(MainteXMLCreator.GetSystemInfoRequrestXML())));
            Assert.True(current.LicenseRequested);
        }
    }
}
