/*
 * Exposes tuning values for the simple incorrect-address check, read from an INI file under the
 * application path. The static constructor creates the file manager once. Each property then asks
 * the manager for its own key and passes a default, such as 50 or 180, as the third argument. One
 * string setting holds a comparison operator, alongside two fixed operator constants.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using System.IO;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IncorrectAddressSettingCheck_Simple
{
    /// <annotation cref="taikei_pj/edit/files/CheckIncorrectAddress_setspec_B.md,taikei_pj/edit/files/CheckIncorrectAddress_setspec_IASC.md" name="制御構築時のサービスパーツ暫定対応" />
    public static class TestToolParameter
    {
        static IniFileAccessManager IniFileMng { get; set; }
        static TestToolParameter()
        {
            // The file name comes from tv.etj() and is combined with
            // BralefenCommon.ApplicationPath.
            IniFileMng = new IniFileAccessManager(Path.Combine(BralefenCommon.ApplicationPath, tv.etj()));
        }
        /// <summary>
        /// Every property reads the same section, tv.erf(), with its own key, and calls the manager
        /// on each access instead of caching the value.
        /// </summary>
        public static int IASCs_OcFanOperationValue { get { return IniFileMng.GetNumber(tv.erf(), tv.emf(), 50); } }
        public static int IASCs_WaitSec_AfterOcFanOperation { get { return IniFileMng.GetNumber(tv.erf(), tv.eme(), 180); } }
        public static int IASCs_OutTempThreshold { get { return IniFileMng.GetNumber(tv.erf(), tv.emd(), 15); } }
        public static int IASCs_TimeoutSec_WaitAfterIcDrive { get { return IniFileMng.GetNumber(tv.erf(), tv.emc(), 300); } }
        public static int IASCs_ThermoOnWaitMin_Heat { get { return IniFileMng.GetNumber(tv.erf(), tv.emb(), 10); } }
        public static int IASCs_ThermoOffMin_DiagCancel { get { return IniFileMng.GetNumber(tv.erf(), tv.ema(), 10); } }
        public static int IASCs_TimeoutMin_DiagCancel { get { return IniFileMng.GetNumber(tv.erf(), tv.elz(), 20); } }
        public static int IASCs_WaitSec_BeforeDiag { get { return IniFileMng.GetNumber(tv.erf(), tv.ely(), 180); } }
        public static int IASCs_Times_CheckPipeTemp { get { return IniFileMng.GetNumber(tv.erf(), tv.elx(), 3); } }
        public static int IASCs_TimeoutSec_ForCheckPipeTemp { get { return IniFileMng.GetNumber(tv.erf(), tv.elw(), 420); } }
        public static int IASCs_CheckValue_PipeTempCool { get { return IniFileMng.GetNumber(tv.erf(), tv.elv(), 10); } }
        public static int IASCs_CheckValue_PipeTempCool2 { get { return IniFileMng.GetNumber(tv.erf(), tv.elu(), 5); } }
        /// <summary>
        /// This is the only string setting, and its fallback is itself a tv string rather than a
        /// literal.
        /// </summary>
        public static string IASCs_Operator_PipeTempCool2 { get { return IniFileMng.GetString(tv.erf(), tv.erw(), tv.erx()); } }
        // The comparison operators the operator settings are matched against (not in the checkout; the signs their names say).
        public const string IASCs_Operator_LessThan = "<";
        /// <summary>
        /// Unlike the INI-backed properties, the two operator constants are fixed at compile time
        /// and cannot be changed through the file.
        /// </summary>
        public const string IASCs_Operator_GreaterThan = ">";
        public static int IASCs_CheckValue_PipeTempHeat { get { return IniFileMng.GetNumber(tv.erf(), tv.erq(), 15); } }
        public static int IASCs_CheckValue_PipeTempCool_F { get { return IniFileMng.GetNumber(tv.erf(), tv.erp(), 18); } }
        public static int IASCs_CheckValue_PipeTempCool2_F { get { return IniFileMng.GetNumber(tv.erf(), tv.ero(), 9); } }
        public static int IASCs_CheckValue_PipeTempHeat_F { get { return IniFileMng.GetNumber(tv.erf(), tv.ern(), 27); } }
    }
}
