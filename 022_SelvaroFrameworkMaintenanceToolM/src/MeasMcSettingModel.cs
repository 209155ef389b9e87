/*
 * Holds the settings read back from a MeasMC unit and turns some of them into display text.
 * SendSettingMonitor fills these fields as out targets in a set order, starting with the pulse
 * settings. IsConfigured then decides whether the remaining fields are read at all, so they can
 * stay at their defaults. PulseSettingModel is one channel's pulse weight and unit, and Units ==
 * None marks that channel as unset.
 */
using System.Collections.Generic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// MeasMCの設定モデルクラス
    /// </summary>
    public class MeasMcSettingModel
    {
        /// <summary>
        /// Keys are channel numbers. The channel-polling methods in MeasMcMonitor index keys 1 to 4
        /// directly, so all four must be present when this dictionary is passed to them.
        /// </summary>
        public Dictionary<int, PulseSettingModel> ChPulseSetting = new Dictionary<int, PulseSettingModel>(); //CH番号　PulseSettingModel
        public HistoryIntervalCode HistoryIntervalCode;
        public int AdjustmentTimeHour = 0;					//　調整日時
        public int AdjustmentTimeMinute = 0;					//　調整日時
        public int AdjustmentDay = 0;					        //　日
        public DateTime Date;                                   //　日付時刻

        /// <summary>
        /// コンストラクタ、初期化
        /// </summary>
        public MeasMcSettingModel()
        {
        }

        /// <summary>
        /// CH属性設定かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsConfigured()
        {
            // Returns true as soon as any channel is set. An empty dictionary, or one where every
            // channel is None, gives false.
            foreach (KeyValuePair<int, PulseSettingModel> ch in ChPulseSetting)
            {
                if (ch.Value.IsConfigured)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 調整時刻の文字列取得
        /// </summary>
        /// <returns></returns>
        public string AdjustmentTimeToString()
        {
            // Only 0:00 and 8:00 are recognised. Any other time, for example 7:30, falls through
            // to the 0:00 text as well.
            if (AdjustmentTimeHour == 0 && AdjustmentTimeMinute == 0)
            {
                return Resources.MeasMcMonitor_AdjustmentTime_0000;
            }

            if (AdjustmentTimeHour == 8 && AdjustmentTimeMinute == 0)
            {
                return Resources.MeasMcMonitor_AdjustmentTime_0800;
            }

            return Resources.MeasMcMonitor_AdjustmentTime_0000;
        }

        /// <summary>
        /// 調整日の文字列取得
        /// </summary>
        /// <returns></returns>
        public string AdjustmentDayToString()
        {
            // Days 1 to 28 print as the number itself. 0, 29 to 31, or any other value shows the
            // end-of-month text; for example, 30 gives EndOfMonth.
            if (1 <= AdjustmentDay && AdjustmentDay <= 28)
            {
                return AdjustmentDay.ToString();
            }

            return Resources.EndOfMonth;
        }
    }

    /// <summary>
    /// パルス設定
    /// </summary>
    public class PulseSettingModel
    {
        public double Weight;
        public PulseUnitCode Units;

        /// <summary>
        /// CH属性が設定されているかどうか
        /// </summary>
        public bool IsConfigured
        {
            get
            {
                // Only None counts as unset. Nothing counts as set even though GetUnitCodeString
                // gives it no unit text.
                return Units != PulseUnitCode.None;
            }
        }

        /// <summary>
        /// パルスの単位を取得する
        /// </summary>
        public string GetUnitCodeString()
        {
            string unitsStr;
            // None, Nothing and any unlisted code all give an empty string. Only kWh, m3 and MJ
            // map to resource texts.
            switch (Units)
            {
                case PulseUnitCode.None: //予め決められた単位
                    unitsStr = "";
                    break;
                case PulseUnitCode.Nothing: //無し
                    unitsStr = "";
                    break;
                case PulseUnitCode.kWh: //kWh
                    unitsStr = Resources.PulseUnitCode_kWh;
                    break;
                case PulseUnitCode.m3: //m3 
                    unitsStr = Resources.PulseUnitCode_m3;
                    break;
                case PulseUnitCode.MJ: //MJ
                    unitsStr = Resources.PulseUnitCode_MJ;
                    break;
                default:
                    unitsStr = "";
                    break;
            }

            return unitsStr;
        }
    }
}
