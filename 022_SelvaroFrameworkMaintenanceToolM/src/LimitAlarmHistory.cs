/*
 * Reads and clears an environment monitoring unit's out-of-limit alarm history and turns each
 * record into display text. The monitor method sends one request per index and lets the analyzer
 * fill a LimitAlarmHistoryModel and its slot number, then appends each record to the caller's
 * dictionary. The model's string methods format a record using resource texts and the display
 * temperature unit.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System;
using System.Collections.Generic;
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// リミット外れ警報履歴の通信処理クラス
    /// </summary>
    public class EnvMcOutOfLimitAlarmHistory
    {
        /// <summary>
        /// Shared library object that supplies the monitor manager and the display temperature
        /// unit.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">MainteToolNetPackクラス</param>
        public EnvMcOutOfLimitAlarmHistory(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// スロット1～100のリミット外れ警報履歴モニタ（繰り返し送信送信）
        /// </summary>
        /// <param name="addr">接続先アドレス</param>
        /// <param name="data">履歴情報（キー：スロット番号、値：履歴情報）</param>
        /// <returns></returns>
        public bool SendOutOfLimitAlarmHistoryMonitor(int addr, ref Dictionary<int, List<LimitAlarmHistoryModel>> data)
        {
            // slot is passed by ref to every analyzer call, so it keeps the value from the
            // previous record until the analyzer changes it.
            int slot = 0;
            // Indexes 0 to 99 are requested in order, so a call makes at most 100 requests.
            for (int i = 0; i < 100; i++)
            {
                var response = _mtNetPack.MonManager.Polling(MnetCommandsGenerator.LimitAlarmHistoryMonReq(addr, i).RequestCommand, addr);
                LimitAlarmHistoryModel subData = new LimitAlarmHistoryModel();
                // The analyzer receives the current display temperature unit along with the reply.
                if (MnetCommandsAnalyzer.LimitAlarmHistoryMonReqRes(response, _mtNetPack.ValueDispType.TempDispType, ref subData, ref slot))
                {
                    // A successful parse that leaves subData null ends the read early with true,
                    // so fewer than 100 records can be a complete result.
                    if (subData == null)
                    {
                        return true;
                    }

                    // data must already hold a list for every slot the analyzer can report,
                    // because the indexer does not create one. Records are added to the existing
                    // lists, so a reused dictionary keeps its earlier records.
                    data[slot].Add(subData);
                }
                else
                {
                    // A failed parse returns false at once, and records added from earlier indexes
                    // stay in data.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// スロット1～100のリミット外れ警報履歴リセット
        /// </summary>
        /// <param name="addr">接続先アドレス</param>
        /// <returns></returns>
        public bool SendOutOfLimitAlarmHistoryClear(int addr)
        {
            string msg = MnetCommandsGenerator.LimitAlarmHistoryClearReq(addr).RequestCommand;
            string rtnMsg = _mtNetPack.MonManager.Polling(msg, addr);
            // One request clears the history; the result is whatever the analyzer reports for the
            // reply.
            bool rtn = MnetCommandsAnalyzer.LimitAlarmHistoryClearReqRes(rtnMsg);
            return rtn;
        }

        /// <summary>
        /// 画面の温度単位を取得
        /// </summary>
        /// <returns>温度単位</returns>
        public ValueDisplayTypeModel.TempDisplayType GetTempDispType()
        {
            return _mtNetPack.ValueDispType.TempDispType;
        }
    }

    /// <summary>
    /// リミット外れ警報履歴モデル
    /// </summary>
    public class LimitAlarmHistoryModel
    {
        /// <summary>検知／解除</summary>
        public enum DetectionRelease
        {
            /// <summary>なし</summary>
            None,
            /// <summary>解除</summary>
            Release,
            /// <summary>検知</summary>
            Detection,
        }

        /// <summary>上限／下限</summary>
        public enum LimitCategory
        {
            /// <summary>なし</summary>
            None,
            /// <summary>下限</summary>
            Minimum,
            /// <summary>上限</summary>
            Maximum,
        }

        /// <summary>警報レベル</summary>
        public enum LimitLevel
        {
            /// <summary>なし</summary>
            None,
            /// <summary>レベル1</summary>
            Level1,
            /// <summary>レベル2</summary>
            Level2,
            /// <summary>レベル3</summary>
            Level3,
        }

        /// <summary>スイッチ出力</summary>
        public enum SwitchOutput
        {
            /// <summary>なし</summary>
            None,
            /// <summary>無出力</summary>
            NoOutput,
            /// <summary>出力</summary>
            Output,
        }

        /// <summary>時刻</summary>
        public DateTime Time;

        /// <summary>検知／解除</summary>
        public DetectionRelease DRCategory;

        /// <summary>上限／下限</summary>
        public LimitCategory MinMaxCategory;

        /// <summary>警報レベル</summary>
        public LimitLevel LevelCategory;

        /// <summary>スイッチ出力</summary>
        public SwitchOutput OutputCategory;

        /// <summary>実測値</summary>
        public double? MeasuredValue;

        /// <summary>実測値の単位</summary>
        public EnvMcMeasurementCategory MeasureCategory;

        /// <summary>
        /// Models.SwitchOutputを文言に変換する
        /// </summary>
        /// <returns>文言</returns>
        public string SwitchOutputToString()
        {
            // Output and NoOutput map to their resource texts; None gives an empty string.
            if (OutputCategory == SwitchOutput.Output)
            {
                return Resources.EnvMcOutOfLimitAlarmHistory_OnOutput;
            }

            if (OutputCategory == SwitchOutput.NoOutput)
            {
                return Resources.EnvMcOutOfLimitAlarmHistory_NoOutput;
            }

            return "";
        }

        /// <summary>
        /// 実測値を文言に変換する
        /// </summary>
        /// <param name="tempType">温度単位</param>
        /// <returns></returns>
        public string MeasuredValueToString(ValueDisplayTypeModel.TempDisplayType tempType)
        {
            if (MeasuredValue == null)
            {
                // A missing value shows the protocol's timeout error text instead of a number.
                return MnetProtocol.CommandTimeOutErr;
            }

            // Temperature and humidity each use their own number format, followed by the unit text
            // for tempType; any other category gives an empty string.
            if (MeasureCategory == EnvMcMeasurementCategory.Temperature)
            {
                return MeasuredValue.Value.ToString(MnetProtocol.TemperatureFormat) +
                    EnvMcUtility.getMeasurementCategoryUnitStr(tempType, MeasureCategory);
            }

            if (MeasureCategory == EnvMcMeasurementCategory.Humidity)
            {
                return MeasuredValue.Value.ToString(MnetProtocol.HumidityFormat) +
    EnvMcUtility.getMeasurementCategoryUnitStr(tempType, MeasureCategory);
            }

            return "";
        }

        /// <summary>
        /// アラームが有効な状態かチェック
        /// </summary>
        /// <returns>有効ならtrue、無効ならfalse</returns>
        public bool IsValidAlarmStatus()
        {
            // The status is invalid only when MinMaxCategory, DRCategory and LevelCategory are all
            // None; OutputCategory plays no part.
            if (MinMaxCategory == LimitCategory.None
                && DRCategory == DetectionRelease.None
                && LevelCategory == LimitLevel.None)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// アラーム状態を取得
        /// </summary>
        /// <returns>アラーム状態</returns>
        public string GetAlarmStatus()
        {
            if (!IsValidAlarmStatus())
            {
                return MnetProtocol.CommandTimeOutErr;
            }

            // Only level 1 records are described; level 2, level 3 or None also show the timeout
            // error text.
            if (LevelCategory != LimitLevel.Level1)
            {
                return MnetProtocol.CommandTimeOutErr;
            }

            // The text is the limit part followed by the detection part. For example, Maximum with
            // Detection gives the upper-alarm text and then the detection text, and a None part
            // adds nothing.
            var sb = new StringBuilder();

            switch (MinMaxCategory)
            {
                case LimitCategory.Minimum:
                    sb.Append(Resources.EnvMcOutOfLimitAlarmHistory_LowerAlarm);
                    break;

                case LimitCategory.Maximum:
                    sb.Append(Resources.EnvMcOutOfLimitAlarmHistory_UpperAlarm);
                    break;

                case LimitCategory.None:
                default:
                    break;
            }

            switch (DRCategory)
            {
                case DetectionRelease.Release:
                    sb.Append(Resources.EnvMcOutOfLimitAlarmHistory_Cancellation);
                    break;

                case DetectionRelease.Detection:
                    sb.Append(Resources.EnvMcOutOfLimitAlarmHistory_Detection);
                    break;

                case DetectionRelease.None:
                default:
                    break;
            }

            return sb.ToString();
        }
    }
}
