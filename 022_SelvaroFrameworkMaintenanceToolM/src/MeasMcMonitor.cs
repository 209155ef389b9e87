/*
 * Polls a MeasMC unit over the Mnet monitor channel and turns each reply into model data. Every
 * method follows the same path: MnetCommandsGenerator builds a request for the unit address,
 * MonManager.Polling on the shared MainteToolNetLibrary sends it and returns the reply text, and
 * MnetCommandsAnalyzer parses that text. The first failed parse ends the method with false. The
 * current, cumulative and adjustment monitors take the channel pulse settings that
 * SendSettingMonitor reads, and they poll only the configured channels. SendSettingMonitor,
 * SendValueAndPulseMonitor and the two history methods write into the caller's objects as they go,
 * so a false return can leave those objects partly filled.
 */
using System.Collections.Generic;
using System;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// MeasMCモニタークラス
    /// </summary>
    public class MeasMcMonitor
    {
        /// <summary>
        /// Channels are numbered 1 through MAX_CH_NUMBER, so the channel loops run chNo = 1..4. Any
        /// pulse-setting dictionary passed in must therefore hold keys 1 to 4.
        /// </summary>
        public const int MAX_CH_NUMBER = 4;
        public const int MAX_CORE_COUNT = 5;
        /// <summary>
        /// Used with &lt;= in SendCumulativeValueMonitor, so memory addresses 0 through 7 are read,
        /// which is eight records in all.
        /// </summary>
        private const int MAX_CUMULATIVE_COUNT = 7;
        /// <summary>
        /// Used with &lt; in SendAdjustmentValueMonitor, so memory addresses 0 through 2 are read,
        /// which is three records in all.
        /// </summary>
        private const int MAX_ADJUSTMENT_COUNT = 3;
        /// <summary>
        /// History records dated the day before this year starts (31 December 1999) are treated as
        /// empty slots and dropped.
        /// </summary>
        public const int HISTORY_START_YEAR = 2000;

        /// <summary>
        /// Its MonManager carries every poll this class makes. It is set only in the constructor
        /// and must be non-null before any Send method runs.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack = null;

        /// <summary>
        /// MeasMCモニタークラス
        /// </summary>
        /// <param name="mtNetPack">MeinteToolNetライブラリ</param>
        public MeasMcMonitor(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 時刻設定モニタ
        /// </summary>
        /// <param name="address">ユニットアドレス</param>
        /// <param name="dateTime">日時オブジェクト</param>
        /// <returns>モニタ結果</returns>
        public bool SendTimeMonitor(int address, out DateTime dateTime)
        {
            // The request is polled at the same unit address it was built for. The raw reply goes
            // straight to the analyzer, whose success flag becomes this method's result.
            string requestCommand = MnetCommandsGenerator.McDcTimeSettingMonReq(address).RequestCommand;
            string receivedCommand = _mtNetPack.MonManager.Polling(requestCommand, address);

            return MnetCommandsAnalyzer.McDcTimeSettingMonRes(receivedCommand, out dateTime);
        }

        /// <summary>
        ///  属性チャンネル設定モニタ
        /// </summary>
        /// <param name="address">ユニットアドレス</param>
        /// <param name="mcSetting">MeasMC属性設定モデル</param>
        /// <returns>モニタ結果</returns>
        public bool SendSettingMonitor(int address, ref MeasMcSettingModel mcSetting)
        {
            // The polls run in a fixed order: attributes, history interval, adjustment day, then
            // clock. Each step sends one poll and returns false at the first reply that fails to
            // parse, leaving the fields already read in mcSetting.
            string requestCommand = MnetCommandsGenerator.MeasMcAttrSettingMonReq(address).RequestCommand;
            string receivedCommand = _mtNetPack.MonManager.Polling(requestCommand, address);

            if (!MnetCommandsAnalyzer.MeasMcAttrSettingMonRes(receivedCommand, out mcSetting.ChPulseSetting))
            {
                return false;
            }

            // If no channel has Units other than None, the unit counts as unset: false is returned
            // and the interval, adjustment and clock polls are never sent.
            if (!mcSetting.IsConfigured())
            {
                return false;
            }

            requestCommand = MnetCommandsGenerator.MeasMcHistoryIntervalSettingMonReq(address).RequestCommand;
            receivedCommand = _mtNetPack.MonManager.Polling(requestCommand, address);
            if (!MnetCommandsAnalyzer.MeasMcHistoryIntervalSettingMonRes(receivedCommand, out mcSetting.HistoryIntervalCode))
            {
                return false;
            }
           
            requestCommand = MnetCommandsGenerator.MeasMcAdjustmentDaySettingMonReq(address).RequestCommand;
            receivedCommand = _mtNetPack.MonManager.Polling(requestCommand, address);

            // One reply carries the hour, minute and day. They are written straight into
            // mcSetting's fields, which AdjustmentTimeToString and AdjustmentDayToString later
            // format.
            if (!MnetCommandsAnalyzer.MeasMcAdjustmentDaySettingMonRes(
                receivedCommand,
                out mcSetting.AdjustmentTimeHour,
                out mcSetting.AdjustmentTimeMinute,
                out mcSetting.AdjustmentDay))
            {
                return false;
            }

            requestCommand = MnetCommandsGenerator.ClockMonReq(address).RequestCommand;
            receivedCommand = _mtNetPack.MonManager.Polling(requestCommand, address);
            // The clock reply is parsed with the same analyzer that SendTimeMonitor uses, and the
            // result fills mcSetting.Date.
            if (!MnetCommandsAnalyzer.McDcTimeSettingMonRes(receivedCommand, out mcSetting.Date))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 計測値、パルス値モニタ
        /// </summary>
        /// <param name="address">ユニットアドレス</param>
        /// <param name="chMeasuredValue">MeasMC計測値モデル</param>
        /// <returns>モニタ結果</returns>
        public bool SendValueAndPulseMonitor(int address, ref MeasMcChMeasuredValueModel chMeasuredValue)
        {
            // Measured values are read before pulse values. A failure on the first poll returns
            // false before the pulse poll is sent, and each dictionary is replaced by the
            // analyzer's output.
            string requestCommand = MnetCommandsGenerator.MeasMcMeasuredValueMonReq(address).RequestCommand;
            string receivedCommand = _mtNetPack.MonManager.Polling(requestCommand, address);
            if (!MnetCommandsAnalyzer.MeasMcMeasuredValueMonRes(receivedCommand, out chMeasuredValue.MeasuredValue))
            {
                return false;
            }

            requestCommand = MnetCommandsGenerator.MeasMcPulseValueMonReq(address).RequestCommand;
            receivedCommand = _mtNetPack.MonManager.Polling(requestCommand, address);
            if (!MnetCommandsAnalyzer.MeasMcPulseValueMonRes(receivedCommand, out chMeasuredValue.PulseValue))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 瞬時値モニタ
        /// </summary>
        /// <param name="address">ユニットアドレス</param>
        /// <param name="chPulseSetting">計測部のパルス属性設定</param>
        /// <param name="coreMeasuredValue">コア計測値モデル</param>
        /// <returns>モニタ結果</returns>
        public bool SendCurrentValueMonitor(int address, Dictionary<int, PulseSettingModel> chPulseSetting, ref MeasMcCoreMeasuredValueModel coreMeasuredValue)
        {
            // Results go into a fresh model that is handed to the caller only after every
            // configured channel succeeds. On false, the caller's coreMeasuredValue is left as it
            // was.
            MeasMcCoreMeasuredValueModel returnModel = new MeasMcCoreMeasuredValueModel();

            for (int chNo = 1; chNo <= MAX_CH_NUMBER; ++chNo)
            {
                // Channels with Units == None are skipped without any poll. If a key from 1 to 4
                // is missing, the dictionary indexer throws KeyNotFoundException.
                if (chPulseSetting[chNo].IsConfigured)
                {
                    // A channel's readout can take several requests. The replies are collected in
                    // request order and the whole list is parsed in one call.
                    List<SessionInfo> infoList = MnetCommandsGenerator.MeasMcChCoreCurrentValueMon(address, chNo);
                    List<string> receivedCommandList = new List<string>();

                    foreach (var i in infoList)
                    {
                        receivedCommandList.Add(_mtNetPack.MonManager.Polling(i.RequestCommand, address)); 
                    }

                    DateTime dateTime;
                    Dictionary<int, double> coreMeasuredValueData;
                    if (!MnetCommandsAnalyzer.MeasMcChCoreValueMonRes(receivedCommandList, chNo, out dateTime, out coreMeasuredValueData))
                    {
                        return false;
                    }

                    // A successful parse can still yield null data. Such a channel is left out of
                    // MeasuredValue and does not change Date.
                    if (coreMeasuredValueData != null)
                    {
                        // Date is overwritten by each channel that returns data, so it ends up
                        // holding the time from the highest-numbered such channel. For example, if
                        // channels 1 and 3 return data, Date is channel 3's time.
                        returnModel.Date = dateTime;
                        returnModel.MeasuredValue[chNo] = coreMeasuredValueData;
                    }
                }
            }

            coreMeasuredValue = returnModel;

            return true;
        }

        /// <summary>
        /// 累積値モニタ
        /// </summary>
        /// <param name="address">ユニットアドレス</param>
        /// <param name="chPulseSetting">計測部のパルス属性設定</param>
        /// <param name="coreMeasuredValueList">コア計測値モデルリスト</param>
        /// <returns>モニタ結果</returns>
        public bool SendCumulativeValueMonitor(int address, Dictionary<int, PulseSettingModel> chPulseSetting, ref List<MeasMcCoreMeasuredValueModel> coreMeasuredValueList)
        {
            // Built from HISTORY_START_YEAR - 1, which is 2000 - 1 = 1999, giving 31 December
            // 1999. A record carrying exactly this date is not added.
            DateTime minimumDate = new DateTime(HISTORY_START_YEAR - 1, 12, 31);

            // Each memory address is one history record, and one model is built per address across
            // all configured channels.
            for (int remoteMonitorMemAddr = 0; remoteMonitorMemAddr <= MAX_CUMULATIVE_COUNT; ++remoteMonitorMemAddr)
            {
                MeasMcCoreMeasuredValueModel returnModel = new MeasMcCoreMeasuredValueModel();

                for (int chNo = 1; chNo <= MAX_CH_NUMBER; ++chNo)
                {
                    if (chPulseSetting[chNo].IsConfigured)
                    {
                        List<SessionInfo> infoList = MnetCommandsGenerator.MeasMcChCoreDailyHistoryValueMon(address, chNo, remoteMonitorMemAddr);
                        List<string> receivedCommandList = new List<string>();

                        foreach (var i in infoList)
                        {
                            receivedCommandList.Add(_mtNetPack.MonManager.Polling(i.RequestCommand, address));
                        }

                        DateTime dateTime;
                        Dictionary<int, double> coreMeasuredValueData;
                        if (!MnetCommandsAnalyzer.MeasMcChCoreValueMonRes(receivedCommandList, chNo, out dateTime, out coreMeasuredValueData))
                        {
                            // Returning here leaves the records from earlier addresses already
                            // appended to the caller's list. This method never removes them.
                            return false;
                        }

                        if (coreMeasuredValueData != null)
                        {
                            returnModel.Date = dateTime;
                            returnModel.MeasuredValue[chNo] = coreMeasuredValueData;
                        }
                    }
                }

                // A record is kept only if at least one channel returned data and its Date differs
                // from the empty-slot date. When no channel returns data, Date stays
                // default(DateTime), which also differs from that date, so the Count check is what
                // drops such a record.
                if (returnModel.MeasuredValue.Count > 0 && returnModel.Date.CompareTo(minimumDate) != 0)
                {
                    coreMeasuredValueList.Add(returnModel);
                }
            }

            return true;
        }

        /// <summary>
        /// 集計値モニタ
        /// </summary>
        /// <param name="address">ユニットアドレス</param>
        /// <param name="chPulseSetting">計測部のパルス属性設定</param>
        /// <param name="coreMeasuredValueList">コア計測値モデルリスト</param>
        /// <returns>モニタ結果</returns>
        public bool SendAdjustmentValueMonitor(int address, Dictionary<int, PulseSettingModel> chPulseSetting, ref List<MeasMcCoreMeasuredValueModel> coreMeasuredValueList)
        {
            DateTime minimumDate = new DateTime(HISTORY_START_YEAR - 1, 12, 31);

            // Follows the same per-record flow as SendCumulativeValueMonitor, but uses the monthly
            // history request and reads addresses 0, 1 and 2.
            for (int remoteMonitorMemAddr = 0; remoteMonitorMemAddr < MAX_ADJUSTMENT_COUNT; ++remoteMonitorMemAddr)
            {
                MeasMcCoreMeasuredValueModel returnModel = new MeasMcCoreMeasuredValueModel();

                for (int chNo = 1; chNo <= MAX_CH_NUMBER; ++chNo)
                {
                    if (chPulseSetting[chNo].IsConfigured)
                    {
                        List<SessionInfo> infoList = MnetCommandsGenerator.MeasMcChCoreMonthlyHistoryValueMon(address, chNo, remoteMonitorMemAddr);
                        List<string> receivedCommandList = new List<string>();

                        foreach (var i in infoList)
                        {
                            receivedCommandList.Add(_mtNetPack.MonManager.Polling(i.RequestCommand, address));
                        }

                        DateTime dateTime;
                        Dictionary<int, double> coreMeasuredValueData;
                        if (!MnetCommandsAnalyzer.MeasMcChCoreValueMonRes(receivedCommandList, chNo, out dateTime, out coreMeasuredValueData))
                        {
                            return false;
                        }

                        if (coreMeasuredValueData != null)
                        {
                            returnModel.Date = dateTime;
                            returnModel.MeasuredValue[chNo] = coreMeasuredValueData;
                        }
                    }
                }

                // Applies the same filter as the cumulative monitor: records with no channel data,
                // or dated 31 December 1999, are not added.
                if (returnModel.MeasuredValue.Count > 0 && returnModel.Date.CompareTo(minimumDate) != 0)
                {
                    coreMeasuredValueList.Add(returnModel);
                }
            }

            return true;
        }
    }

    /// <summary>
    /// MeasMCCH属性計測値モデルクラス
    /// </summary>
    public class MeasMcChMeasuredValueModel
    {
        /// <summary>
        /// Both dictionaries are replaced wholesale by the analyzer's output in
        /// SendValueAndPulseMonitor.
        /// </summary>
        public Dictionary<int, double> MeasuredValue = new Dictionary<int, double>();
        public Dictionary<int, double> PulseValue = new Dictionary<int, double>();
    }

    /// <summary>
    /// MeasMCCH属性計測値モデルクラス
    /// </summary>
    public class MeasMcCoreMeasuredValueModel
    {
        public DateTime Date;
        /// <summary>
        /// The outer key is a channel number from 1 to 4, present only for channels that returned
        /// data. The inner dictionary is the analyzer's output for that channel.
        /// </summary>
        public Dictionary<int, Dictionary<int, double>> MeasuredValue = new Dictionary<int, Dictionary<int, double>>();
    }
}
