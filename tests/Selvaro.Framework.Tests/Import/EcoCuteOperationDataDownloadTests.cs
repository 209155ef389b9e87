using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using Xunit;

namespace Selvaro.Framework.Tests.Import
{
    /// <summary>
    /// The EcoCute operation-data download (Import/EcoCuteOperationDataDownloadLib) over M-NET, through the
    /// facade's monitor manager to the converter stand-in (stubs/MnetConverter, lines "address request reply").
    /// The exchange runs up to the record scan; a unit with records goes on to the monitor tables, whose
    /// file names are hidden (tv), so the file itself is not written here.
    /// </summary>
    public class EcoCuteOperationDataDownloadTests
    {
        private const int Unit = 0x21;

        // OP9 of the function identify reply: bit 3 operation data download, bit 4 individual identification.
        private static string Table(string op9) =>
            "21 022C 02AC" + "0000000000000000" + op9 + "\n" +
            "21 023F11 02BF1101\n" +                           // download start notified, data group 01
            "21 022524 02A5241001\n" +                          // monitor target commands: OP3 bit 0 = command 29
            "21 022529D601 02A529D60101120501010202\n" +        // one frame, type 1, two items from OP5
            "21 0240 02C0000000FFFFFFFFFFFFFFFFFFFFFFFF\n";     // records 0 and 1: every field NG

        private static EcoCuteOperationDataDownloadResultModel Run(MainteToolNetLibrary lib, out int licenseRequests, out EcoCuteOperationDataDownloadProgressModel.ProgressKind lastStatus, bool anotherJobMade = false)
        {
            // The unit list as UnitInfoManager holds it (its constructor reads hidden strings): one placeholder an address.
            var units = (UnitInfoManager)FormatterServices.GetUninitializedObject(typeof(UnitInfoManager));
            Type listType = typeof(UnitInfoManager).Assembly.GetType("Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitInfoList");
            object list = Activator.CreateInstance(listType, true);
            for (int address = 0; address < 256; address++)
            {
                var unit = (UnitAttribute)FormatterServices.GetUninitializedObject(typeof(UnitAttributeNONE));
                typeof(UnitAttribute).GetField("_address", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(unit, address);
                listType.GetMethod("Add", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { unit });
            }
            typeof(UnitInfoManager).GetField("_unitInfoList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(units, list);
            typeof(MainteToolNetLibrary).GetField("_unitInfoManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lib, units);

            var job = new EcoCuteOperationDataDownloadLib(lib, OperationMonitorLibrary.Edition.DomesticNormal, CultureInfo.InvariantCulture);
            // a download object made meanwhile, as a second screen would, is left unused
            if (anotherJobMade) new EcoCuteOperationDataDownloadLib(lib, OperationMonitorLibrary.Edition.DomesticNormal, CultureInfo.InvariantCulture);
            int requests = 0;
            job.OnSetLicenseRequested += (s, e) => { requests++; job.SetLicense(); };
            var last = EcoCuteOperationDataDownloadProgressModel.ProgressKind.Starting;
            job.OnProgressChanged += (s, e) => last = ((EcoCuteOperationDataDownloadProgressModel)e.UserState).Status;
            job.Start(Unit);
            // The loop runs on a thread of its own, as the tool runs it, so the workers' completions reach it.
            var run = Task.Run(() => job.EcoCuteOperationDataDownloadMain());
            Assert.True(run.Wait(TimeSpan.FromSeconds(30)));
            licenseRequests = requests;
            lastStatus = last;
            return run.Result;
        }

        [Fact]
        public void UnitWithoutRecordsEndsAsNoOperationData_AndOneWithoutTheFunctionAsInvalidModel()
        {
            EcoCuteOperationDataDownloadResultModel result = null;
            int licenseRequests = 0;
            var lastStatus = EcoCuteOperationDataDownloadProgressModel.ProgressKind.Starting;
            ConverterLink.WithFacade(Table("18"), lib => result = Run(lib, out licenseRequests, out lastStatus));
            Assert.Equal(EcoCuteOperationDataDownloadResultModel.ResultKind.NoOperationData, result.Result);
            // it got there through the frames and the record scan, not from an empty command list
            Assert.Equal(EcoCuteOperationDataDownloadProgressModel.ProgressKind.OperationDataDateTimeMonitorResWaiting, lastStatus);
            Assert.Equal(1, licenseRequests);
            Assert.False(result.IsCancel);

            // identification individual response but no operation data download: refused before the licence
            ConverterLink.WithFacade(Table("10"), lib => result = Run(lib, out licenseRequests, out lastStatus));
            Assert.Equal(EcoCuteOperationDataDownloadResultModel.ResultKind.InvalidModel, result.Result);
            Assert.Equal(0, licenseRequests);
        }

        [Fact]
        public void DownloadRunsToItsEndWhenAnotherDownloadObjectWasMade()
        {
            EcoCuteOperationDataDownloadResultModel result = null;
            int licenseRequests = 0;
            var lastStatus = EcoCuteOperationDataDownloadProgressModel.ProgressKind.Starting;
            ConverterLink.WithFacade(Table("18"), lib => result = Run(lib, out licenseRequests, out lastStatus, true));
            Assert.Equal(EcoCuteOperationDataDownloadResultModel.ResultKind.NoOperationData, result.Result);
            Assert.Equal(1, licenseRequests);
        }
    }
}
