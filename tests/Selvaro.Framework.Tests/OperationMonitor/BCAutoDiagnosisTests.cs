using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using Xunit;

namespace Selvaro.Framework.Tests.OperationMonitor
{
    // BC auto-diagnosis: BCAutoDiagnosis walks its state table (stop the indoor units, wait for the
    // outdoor unit to stop, heating test run, BC LEV/SV at 10 min, indoor LEV at 15 min, judge at
    // 35 min), sending its commands through the facade's MonitorManager to the converter stand-in
    // (stubs/MnetConverter), whose units stay silent: every reply check of these commands compares
    // with hidden text (tv.cud, tv.cup), so no command can be answered OK, and OK/NG cannot be reached.
    // The monitor readings come from OperationMonitorLibrary's display table, filled here as the
    // monitor would (its own start stops at hidden table names); the monitor loop is stood in for
    // by a manager that is paused at once. The job's timers are shortened (minutes to milliseconds).
    public class BCAutoDiagnosisTests
    {
        private const int Oc = 51, Bc = 52, Ic1 = 1, Ic2 = 2;

        private sealed class PausedMonitorManager : MonitorManager
        {
            public PausedMonitorManager(ConverterLink link)
                : base(link, null, OperateMode.ConnectDeviceType.MnConverter, CultureInfo.InvariantCulture) { }
            public override void PauseMonitor(MonitorPausedHandler handler) => handler(this, EventArgs.Empty);
            public override void ResumeMonitor() { }
        }

        private static MonitorDispTbl Item(string name, string value) => new MonitorDispTbl { ItemName = name, ItemValue = value };

        private static void Set(object o, string field, object value) =>
            o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);

        // A unit as the library holds it (UnitAttribute's constructor reads hidden strings, tv).
        private static UnitAttribute Unit<T>(int adr, AttributeCodes atr, int kisyu, int type) where T : UnitAttribute
        {
            var u = (UnitAttribute)FormatterServices.GetUninitializedObject(typeof(T));
            u.SetUnitAttributeCode(adr, (int)atr, kisyu, 0);
            u.SetUnitInformation(type, 0, "");
            u.SetConnectInfo(new ConnectInfo());
            return u;
        }

        // The unit table of the facade: one unit an address, 0 to 255, NONE where no unit answered.
        private static void Units(MainteToolNetLibrary lib, params UnitAttribute[] units)
        {
            var list = new UnitInfoList();
            for (int a = 0; a < 256; a++) list.Add(Unit<UnitAttributeNONE>(a, AttributeCodes.NONE_UNIT, 999, 999));
            foreach (UnitAttribute u in units) list.Add(u);
            lib._unitInfoManager = (UnitInfoManager)FormatterServices.GetUninitializedObject(typeof(UnitInfoManager));
            Set(lib._unitInfoManager, "_unitInfoList", list);
        }

        private static void Connect(MainteToolNetLibrary lib, int adr, params int[] others)
        {
            foreach (int o in others) lib.UnitAttributeInfo[adr].ConnectInfo.Add(o, lib.UnitAttributeInfo[o].AttributeCode);
        }

        /// <summary>Runs the job over one outdoor unit, a G-type BC and two indoor units; the outdoor
        /// control mode read is <paramref name="ocMode"/>.</summary>
        private static BCAutoDiagResultListModel Run(string ocMode, int stopCheckMs, out BCAutoDiagnosis diagnosis)
        {
            BCAutoDiagResultListModel result = null;
            BCAutoDiagnosis made = null;
            ConverterLink.WithLink("# all units silent\n", link =>
            {
                var lib = (MainteToolNetLibrary)FormatterServices.GetUninitializedObject(typeof(MainteToolNetLibrary));
                lib.MainThreadCulture = CultureInfo.InvariantCulture;
                UnitAttribute oc = Unit<UnitAttributeOC>(Oc, AttributeCodes.OC, (int)Kisyus.KIS_5HP_H, 0);
                UnitAttribute bc = Unit<UnitAttributeBC>(Bc, AttributeCodes.BC, (int)Kisyus.KIS_EC, (int)TypeCodes.TYP_EC_G_140m);
                UnitAttribute ic1 = Unit<UnitAttributeIC>(Ic1, AttributeCodes.IC, 0, 0), ic2 = Unit<UnitAttributeIC>(Ic2, AttributeCodes.IC, 0, 0);
                oc.SetUnitEnables(new IUnitEnablesOC(oc));
                bc.SetUnitEnables(new IUnitEnablesBC(bc));
                ic1.SetUnitEnables(new IUnitEnablesIC(ic1));
                ic2.SetUnitEnables(new IUnitEnablesIC(ic2));
                ((IIndoorSeries)ic1).SetBranchNo(1);
                ((IIndoorSeries)ic2).SetBranchNo(2);
                Units(lib, oc, bc, ic1, ic2);
                Connect(lib, Oc, Ic1, Ic2, Bc);
                Connect(lib, Bc, Oc);
                Connect(lib, Ic1, Oc, Bc);
                Connect(lib, Ic2, Oc, Bc);
                link.ReadTimeout = 100; // silent units are awaited 0.1 s a command
                lib.MonManager = new PausedMonitorManager(link);
                lib.MonManager.Start();

                int[] units = { Oc, Bc, Ic1, Ic2 };
                var monitor = (OperationMonitorLibrary)FormatterServices.GetUninitializedObject(typeof(OperationMonitorLibrary));
                Set(monitor, "_mtNetPack", lib);
                monitor.UnitAddress = units;
                Set(monitor, "_dspTblAll", new[]
                {
                    new[] { Item("BCAutoDiagnosis_MonData_OC_CtrlMode", ocMode) },
                    new[] { Item("BCAutoDiagnosis_MonData_BC_PT1", "40.0") },
                    // PT1 - TH1 - 4 = 0: no subcool ratio for this unit
                    new[] { Item("BCAutoDiagnosis_MonData_IC_SC", "3.0"), Item("BCAutoDiagnosis_MonData_IC_TH1", "36.0") },
                    new[] { Item("BCAutoDiagnosis_MonData_IC_SC", "3.0"), Item("BCAutoDiagnosis_MonData_IC_TH1", "30.0") },
                });

                var diag = made = new BCAutoDiagnosis(lib, monitor, units, CultureInfo.InvariantCulture);
                Assert.True(diag.CanBCAutoDiagnotics());
                foreach (var t in new[] { ("_stopCheckTimer", stopCheckMs), ("_10minTimer", 500), ("_15minTimer", 1500), ("_35minTimer", 2500) })
                    ((System.Timers.Timer)typeof(BCAutoDiagnosis).GetField(t.Item1, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(diag)).Interval = t.Item2;

                diag.StartBCAutoDiagnosis();
                var job = Task.Run(() => diag.BCAutoDiagnosisThreadProc(new BackgroundWorker { WorkerReportsProgress = true }));
                bool done = job.Wait(30000);
                if (!done) diag.CancelBCAutoDiagnosis();
                Assert.True(done, "the diagnosis did not finish");
                result = job.Result;
                lib.MonManager.Close();
            });
            diagnosis = made;
            return result;
        }

        [Fact]
        public void FullRun_JudgesEachIndoorUnit_ZeroDivisorImpossible_SilentUnitCommError()
        {
            BCAutoDiagResultListModel list = Run("BCAutoDiagnosis_MonData_OC_CtrlMode_Stop", 50, out _);

            Assert.False(list.IsInterrupt);
            Assert.Equal(2, list.ResultList.Count);
            BCAutoDiagResultModel r1 = list.ResultList[0], r2 = list.ResultList[1];
            Assert.Equal(new[] { Oc, Bc, 1, Ic1 }, new[] { r1.OCAddress, r1.BCBSAddress, r1.BrunchNo, r1.ICAddress });
            Assert.Equal(BCAutoDiagResult.Impossible, r1.Result);
            Assert.Equal(double.MaxValue, r1.SubCoolJudgement);
            // 3 / (40 - 30 - 4) = 0.5 would be OK, but the unit never answered the test-run commands
            Assert.Equal(new[] { Oc, Bc, 2, Ic2 }, new[] { r2.OCAddress, r2.BCBSAddress, r2.BrunchNo, r2.ICAddress });
            Assert.Equal(BCAutoDiagResult.CommError, r2.Result);
            Assert.Equal(0.5, r2.SubCoolJudgement, 3);
        }

        [Fact]
        public void OutdoorUnitThatNeverStops_InterruptsTheRun_AndTheResultFileShowsNoRatio()
        {
            BCAutoDiagResultListModel list = Run("BCAutoDiagnosis_MonData_OC_CtrlMode_Defrost", 10, out BCAutoDiagnosis diag);

            Assert.True(list.IsInterrupt);
            Assert.Equal(2, list.ResultList.Count);
            Assert.All(list.ResultList, r => Assert.Equal(BCAutoDiagResult.InterruptedNG, r.Result));

            string file = Path.GetTempFileName();
            try
            {
                diag.SaveToBCAutoDiagResultFile(file, list.ResultList);
                string[] lines = File.ReadAllLines(file);
                Assert.Equal(new[] { "OC Address,BC/BS Address,Branch No,IC Address,IC Attribute,SC Judgement,Result", "51,52,1,1,IC,-,BCAutoDiagnosis_Result_InterruptedNG", "51,52,2,2,IC,-,BCAutoDiagnosis_Result_InterruptedNG" }, lines);
            }
            finally { File.Delete(file); }
        }
    }
}
