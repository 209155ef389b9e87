/*
 * Holds interlock run-permission settings as plain data: an operation-mode part with two flag
 * dictionaries and an error-report part with one. Each dictionary maps an int key (by the
 * comments, a channel, device or input unit number) to a flag, and all of them start empty.
 */
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// インターロック条件設定 運転許可設定クラス
    /// </summary>
    public class InterlockRunConditionModel
    {
        public InterlockRunModeModel OperationMode = new InterlockRunModeModel();
        public ErrorReportSettingModel ReportSetting = new ErrorReportSettingModel();
    }

    /// <summary>
    /// インターロック条件設定 運転許可設定 運転モードクラス
    /// </summary>
    public class InterlockRunModeModel
    {
        // ch,機器毎の禁止指令
        public Dictionary<int, bool> ProhibitionCmdEnabled = new Dictionary<int, bool>();
        // ch,機器毎の異常時運転継続
        public Dictionary<int, bool> OperationInAbnormalPermitted = new Dictionary<int, bool>();
    }

    /// <summary>
    /// インターロック条件設定 運転許可設定 異常通知設定クラス
    /// </summary>
    public class ErrorReportSettingModel
    {
        // 入力装置、機器毎の異常出力
        public Dictionary<int, bool> OperationAbnormalityOutput = new Dictionary<int, bool>();
    }

}
