/*
 * Sends channel setting commands to an environment monitoring unit and reports whether the unit's
 * reply was accepted. Every send method follows the same path: the command generator builds a
 * request for the address, the shared monitor manager polls that address with it, and the matching
 * analyzer checks the reply, with the channel number where one applies. Range and alarm settings
 * include the library's current temperature display type; clear requests omit it. The obsolete
 * overloads pass only the alarm model, while their replacements hand the whole channel setting to
 * the generator.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 環境監視ユニット設定の通信処理クラス
    /// </summary>
    public class EnvMcSetting
    {
        /// <summary>
        /// Shared library object that supplies both the polling monitor manager and the display
        /// temperature unit, which is read at send time.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">MainteToolNetPackクラス</param>
        public EnvMcSetting(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 測定範囲設定を送信
        /// </summary>
        /// <param name="address">設定対象アドレス</param>
        /// <param name="chNumber">CH番号</param>
        /// <param name="category">測定量</param>
        /// <param name="measRange">測定範囲</param>
        /// <returns></returns>
        public bool SendMeasurementRangeSetting(int address, int chNumber, EnvMcMeasurementCategory category, ChSettingModel.MeasurementRangeModel measRange)
        {
            // The temperature display type is read when this call runs and is not stored with
            // measRange, so the generator gets whichever unit is current at send time.
            string request = MnetCommandsGenerator.SetEnvMcMeasurementRange(
                                     address, 
                                     chNumber, 
                                     _mtNetPack.ValueDispType.TempDispType,
                                     category,
                                     measRange).RequestCommand;

            // Polling and parsing are nested: the reply from the address goes straight to the
            // analyzer, which checks it against chNumber.
            return MnetCommandsAnalyzer.EnvMcMeasurementRangeSetRes(
                _mtNetPack.MonManager.Polling(request, address),
                chNumber);
        }

        /// <summary>
        /// 測定範囲初期化を送信
        /// </summary>
        /// <param name="address">設定対象アドレス</param>
        /// <param name="chNumber">CH番号</param>
        /// <returns></returns>
        public bool SendMeasurementRangeClear(int address, int chNumber)
        {
            string request = MnetCommandsGenerator.SetEnvMcMeasurementRangeClear(
                                     address,
                                     chNumber).RequestCommand;

            // Clearing reuses the range-setting analyzer, so a clear reply is judged by the same
            // rule as a set reply.
            return MnetCommandsAnalyzer.EnvMcMeasurementRangeSetRes(
                _mtNetPack.MonManager.Polling(request, address),
                chNumber);
        }

        /// <summary>
        /// 上限警報レベル設定を送信
        /// </summary>
        /// <param name="address">設定対象アドレス</param>
        /// <param name="chNumber">ch番号</param>
        /// <param name="alarmLevel">設定値</param>
        /// <returns></returns>
        [Obsolete("このメソッドは互換性維持のために残しています。同名の別メソッドを使用してください。")]
        public bool SendUpperAlarmLevelSetting(int address, int chNumber, ChSettingModel.AlarmLevelModel alarmLevel)
        {
            // On this older path only the alarm model reaches the generator, together with the
            // current display unit.
            string request = MnetCommandsGenerator.SetEnvMcUpperAlarmLevelSetting(
                                     address,
                                     chNumber,
                                     _mtNetPack.ValueDispType.TempDispType,
                                     alarmLevel).RequestCommand;

            return MnetCommandsAnalyzer.EnvMcUpperAlarmLevelSetRes(
                _mtNetPack.MonManager.Polling(request, address),
                chNumber);
        }

        /// <summary>
        /// 上限警報レベル設定を送信
        /// </summary>
        /// <param name="address">設定対象アドレス</param>
        /// <param name="chNumber">ch番号</param>
        /// <param name="chSetting">設定値</param>
        /// <returns></returns>
        public bool SendUpperAlarmLevelSetting(int address, int chNumber, ChSettingModel chSetting)
        {
            // This replacement overload passes the whole channel setting, so the generator
            // receives the category and range along with the alarm levels.
            string request = MnetCommandsGenerator.SetEnvMcUpperAlarmLevelSetting(
                                     address,
                                     chNumber,
                                     _mtNetPack.ValueDispType.TempDispType,
                                     chSetting).RequestCommand;

            return MnetCommandsAnalyzer.EnvMcUpperAlarmLevelSetRes(
                _mtNetPack.MonManager.Polling(request, address),
                chNumber);
        }

        /// <summary>
        /// 上限警報レベル設定を初期化
        /// </summary>
        /// <param name="address">設定対象アドレス</param>
        /// <param name="chNumber">ch番号</param>
        /// <returns></returns>
        public bool SendUpperAlarmLevelClear(int address, int chNumber)
        {
            // The clear request carries only the address and channel, with no values and no
            // temperature unit.
            string request = MnetCommandsGenerator.SetEnvMcUpperAlarmLevelSettingClear(
                                     address,
                                     chNumber).RequestCommand;

            // The reply is judged by the same upper-alarm analyzer as the set requests.
            return MnetCommandsAnalyzer.EnvMcUpperAlarmLevelSetRes(
                _mtNetPack.MonManager.Polling(request, address),
                chNumber);
        }

        /// <summary>
        /// 下限警報レベル設定を送信
        /// </summary>
        /// <param name="address">設定対象アドレス</param>
        /// <param name="chNumber">ch番号</param>
        /// <param name="alarmLevel">設定値</param>
        /// <returns></returns>
        [Obsolete("このメソッドは互換性維持のために残しています。同名の別メソッドを使用してください。")]
        public bool SendAlarmLowerLevelSetting(int address, int chNumber, ChSettingModel.AlarmLevelModel alarmLevel)
        {
            // The lower alarm mirrors the upper-alarm path but uses the lower-alarm generator and
            // analyzer.
            string request = MnetCommandsGenerator.SetEnvMcLowerAlarmLevelSetting(
                                     address,
                                     chNumber,
                                     _mtNetPack.ValueDispType.TempDispType,
                                     alarmLevel).RequestCommand;

            return MnetCommandsAnalyzer.EnvMcLowerAlarmLevelSetRes(
                _mtNetPack.MonManager.Polling(request, address),
                chNumber);
        }

        /// <summary>
        /// 下限警報レベル設定を送信
        /// </summary>
        /// <param name="address">設定対象アドレス</param>
        /// <param name="chNumber">ch番号</param>
        /// <param name="chSetting">設定値</param>
        /// <returns></returns>
        public bool SendAlarmLowerLevelSetting(int address, int chNumber, ChSettingModel chSetting)
        {
            // Same as the obsolete overload, except that the whole channel setting goes to the
            // generator.
            string request = MnetCommandsGenerator.SetEnvMcLowerAlarmLevelSetting(
                                     address,
                                     chNumber,
                                     _mtNetPack.ValueDispType.TempDispType,
                                     chSetting).RequestCommand;

            return MnetCommandsAnalyzer.EnvMcLowerAlarmLevelSetRes(
                _mtNetPack.MonManager.Polling(request, address),
                chNumber);
        }

        /// <summary>
        /// 下限警報レベル設定を初期化
        /// </summary>
        /// <param name="address">設定対象アドレス</param>
        /// <param name="chNumber">ch番号</param>
        /// <returns></returns>
        public bool SendLowerAlarmLevelClear(int address, int chNumber)
        {
            string request = MnetCommandsGenerator.SetEnvMcLowerAlarmLevelSettingClear(
                                     address,
                                     chNumber).RequestCommand;

            // Lower-alarm clear replies are checked by the lower-alarm analyzer, so set and clear
            // follow one response rule.
            return MnetCommandsAnalyzer.EnvMcLowerAlarmLevelSetRes(
                _mtNetPack.MonManager.Polling(request, address),
                chNumber);
        }

        /// <summary>
        /// 設定時間を送信
        /// </summary>
        /// <param name="address">設定対象アドレス</param>
        /// <param name="settingTime">設定する時間</param>
        /// <returns></returns>
        public bool SendTimeSetting(int address, DateTime settingTime)
        {
            // Only the address and the supplied DateTime go into the request; no channel or
            // temperature unit applies to the time command.
            string request = MnetCommandsGenerator.SetDateTime_DiscardingDayOfWeek(
                                     address,
                                     settingTime).RequestCommand;

            // DateTimeSetRes takes no channel number, unlike the channel commands above.
            return MnetCommandsAnalyzer.DateTimeSetRes(
                _mtNetPack.MonManager.Polling(request, address));
        }

        /// <summary>
        /// 画面の温度単位を取得する
        /// </summary>
        /// <returns>温度単位</returns>
        public ValueDisplayTypeModel.TempDisplayType GetTempDisplayType()
        {
            // Returns the library-wide setting rather than a per-unit value, so screens can show
            // the same unit that the send methods pass on.
            return _mtNetPack.ValueDispType.TempDispType;
        }
    }
}
