/*
 * Drives one meter controller through MainteToolNetLibrary: reading and writing its clock,
 * per-channel IO classification, influence constants and weekly time zones. Each Send method
 * builds a request with MnetCommandsGenerator, sends it via MonManager.Polling or MultiPolling to
 * the given address, and reduces the analyzer's verdict on the reply to true or false. The public
 * arrays hold monitor results and pending settings for four channels, at indexes 0 to 3 for
 * channels 1 to 4. The Exist flags, CanLaunchFlag and State carry screen state, and setting State
 * to NotLaunch clears the launch flags.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    using Selvaro.Framework.CommunicationEngine.Mnet;
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 指メータコントロールの共通操作クラスです。
    /// </summary>
    public class OldMeasMcManage
    {
        /// <summary>
        /// チャネル数
        /// </summary>
        private const int CH_NUM = 4;
        /// <summary>
        /// Set once by the constructor and shared by every Send method for polling.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;
        /// <summary>
        /// 現在日が存在するかを設定
        /// </summary>
        public bool ExistDateTimeSetting = false;
        /// <summary>
        /// 現在日を設定
        /// </summary>
        public DateTime DateTimeSetting;
        /// <summary>
        /// 接続機器が存在するか否かを設定
        /// </summary>
        public bool ExistConnectDeviceSetting = false;
        /// <summary>
        /// 時間帯が存在するか否かを設定（初期状態）
        /// </summary>
        public bool ExistTimeZoneSetting = false;
        /// <summary>
        /// kWh演算定数が存在するか否かを設定（初期状態）
        /// </summary>
        public bool ExistPowerSetting = false;
        /// <summary>
        /// バジタルメータコントロール起動判定フラグ
        /// </summary>
        public CanLaunchModel CanLaunchFlag = new CanLaunchModel();

        /// <summary>
        /// 各CHの1週間の時間帯を格納します。
        /// </summary>
        public OneWeekTimeZoneModel[] TimeZone = new OneWeekTimeZoneModel[CH_NUM];

        /// <summary>
        /// 各CHのIO区分を格納します。
        /// </summary>
        public ConnectDeviceModel[] IoClassification = new ConnectDeviceModel[CH_NUM];

        /// <summary>
        /// 各CHの設定用接続機器を格納します。
        /// </summary>
        public ConnectDeviceModel[] ConnectDeviceSetting = new ConnectDeviceModel[CH_NUM];
        
        /// <summary>
        /// 各CHの設定用時間帯を格納します。
        /// </summary>
        public OneWeekTimeZoneModel[] TimeZoneSetting = new OneWeekTimeZoneModel[CH_NUM];
        
        /// <summary>
        /// 各CHの設定用影響度定数を格納します。
        /// </summary>
        public ChInOutPowerModel[] PowerSetting = new ChInOutPowerModel[CH_NUM];
        /// <summary>
        /// 状態を表す定数
        /// </summary>
        public enum StartupState
        {
            /// <summary>
            /// 未起動
            /// </summary>
            NotLaunch,
            /// <summary>
            /// 起動可能
            /// </summary>
            CanLaunch,
            /// <summary>
            /// 起動済み
            /// </summary>
            Launched
        }

        /// <summary>
        /// 起動状態の設定取得。
        /// </summary>
        public StartupState State
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
                // Only NotLaunch resets the three launch flags, so CanLaunchFlag.GetCanLaunchFlag
                // returns false until each flag is set again. CanLaunch and Launched leave the
                // flags as they were.
                if (this._state == StartupState.NotLaunch)
                {
                    CanLaunchFlag.FlagPulseSetting = false;
                    CanLaunchFlag.FlagTimeSetting = false;
                    CanLaunchFlag.FlagTimeZoneSetting = false;
                }
            }
        }

        /// <summary>
        /// 起動状態。
        /// </summary>
        private StartupState _state;

        /// <summary>
        /// 指メータコントロールの共通操作クラスのコンストラクタ
        /// </summary>
        public OldMeasMcManage(MainteToolNetLibrary mtNetPack)
        {
            this._mtNetPack = mtNetPack;
            // Channels are numbered 1 to CH_NUM but stored at index i - 1. Every array gets a
            // fresh model per channel, so callers can write into the elements directly.
            for (int i = 1; i <= CH_NUM; ++i)
            {
                this.TimeZone[i-1] = new OneWeekTimeZoneModel();
                this.IoClassification[i - 1] = new ConnectDeviceModel();
                this.ConnectDeviceSetting[i-1] = new ConnectDeviceModel();
                this.TimeZoneSetting[i - 1] = new OneWeekTimeZoneModel();
                this.PowerSetting[i - 1] = new ChInOutPowerModel();
            }
        }

        #region 時刻設定
        #region 監視
        /// <summary>
        /// 電力量計コントロールに設定している時刻の監視を行います。
        /// </summary>
        /// <param name="address">監視対象の装置のアドレス</param>
        /// <returns>日時を取得した場合にtrue、それ以外はfalseを返します。</returns>
        public bool SendTimeMonitor(int address, out DateTime? dateTime)
        {

            // 送信パケット生成
            string sndPckt = MnetCommandsGenerator
                .McDcTimeSettingMonReq(address).RequestCommand;
            // B1コマンド送信
            string resPckt = this._mtNetPack.MonManager.Polling(sndPckt, address);

            // 受信パケットからの値を抽出を行い、取得し
            // モニタ結果を格納する
            if (!(MnetCommandsAnalyzer.
                McTimeSettingMonRes(resPckt, out dateTime)))
            {
                // A failed parse returns false. dateTime then holds whatever the analyzer assigned
                // to its out parameter.
                return false;
            }

            return true;
        }
        #endregion

        #region 設定
        /// <summary>
        /// 電力量計コントロールに時刻を設定します。
        /// </summary>
        /// <param name="address">設定対象の装置のアドレス</param>
        /// <param name="settingTime">現在日時</param>
        /// <returns>設定成功：true、設定失敗：false</returns>
        public bool SendTimeSetting(int address, DateTime settingTime)
        {
            // 送信パケット生成
            string sndPckt = MnetCommandsGenerator
                .SetDateTime(address, settingTime).RequestCommand;
            // B3コマンド送信
            string resPckt = this._mtNetPack.MonManager.Polling(sndPckt, address);
            // 受信パケットが空ならば失敗
            if (!(MnetCommandsAnalyzer.DateTimeSetRes(resPckt)))
            {
                // The reply is judged only by DateTimeSetRes, and no retry is made here.
                return false;
            }
            return true;
        }
        #endregion
        #endregion

        #region IO区分
        #region 監視
        /// <summary>
        /// 電力量計コントロールに設定しているIO区分の監視を行います。
        /// </summary>
        /// <param name="address">監視対象の装置のアドレス</param>
        /// <param name="chNo">1～4：CH番号</param>
        /// <returns>接続機器の監視に成功した場合はtrue、そうでない場合はfalse</returns>
        public bool SendIOClassificationMonitor(int address, int chNo, ref ConnectDeviceModel connectDeviceData)
        {
            // 送信パケット生成
            string sndPckt = MnetCommandsGenerator
                .OldMcIOClassificationMonReq(address, chNo).RequestCommand;
            // B1コマンド送信
            string resPckt = 
                this._mtNetPack.MonManager.Polling(sndPckt, address);
            
            // 受信パケットからの値を抽出を行い、取得し
            // モニタ結果を格納する
            if (!(MnetCommandsAnalyzer.
                OldMcIOClassificationMonRes(resPckt, ref connectDeviceData)))
            {
                // connectDeviceData is filled in place by the analyzer. The boolean only reports
                // whether parsing succeeded.
                return false;
            }

            return true;
        }
        #endregion

        #region 設定
        /// <summary>
        /// 電力量計コントロールにIO区分を設定します。
        /// </summary>
        /// <param name="address">設定対象の装置のアドレス</param>
        /// <param name="ioClassification">IO区分情報</param>
        /// <returns>設定成功：true、設定失敗：false</returns>
        public bool SendIOClassificationSetting(int address, ConnectDeviceModel[] ioClassification)
        {
            // Writes channels 1 to 4 in order, one request each, taking ioClassification[index -
            // 1], so the array needs at least CH_NUM elements. The loop stops at the first
            // rejected reply: earlier channels are already written on the device and later ones
            // are not sent.
            for (int index = 1; index <= CH_NUM; index++)
            {
                // 送信パケット生成
                var sndPckt = MnetCommandsGenerator
                    .SetOldMcIOClassification(address, index, ioClassification[index - 1]).RequestCommand;
                // B3コマンド送信
                var resPckt = this._mtNetPack.MonManager.Polling(sndPckt, address);
                // 受信パケットが空ならば失敗
                if (!(MnetCommandsAnalyzer.OldMcIOClassificationRes(resPckt)))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
        #endregion

        #region 影響度定数
        /// <summary>
        /// 電力量計コントロールに設定している影響度定数の監視を行います。
        /// </summary>
        /// <param name="address">監視対象の装置のアドレス</param>
        /// <param name="chNo">1～4：CH番号</param>
        /// <returns>監視に成功した場合はtrue、そうでない場合はfalse</returns>
        public bool SendPhotocalorieMonitor(int address, int chNo, DateTime startDate, 
            DateTime endDate, PowerTimeClassification timeClassification, ref List<PowerModel> powerData)
        {
            // 送信パケット生成
            var monCommandSet = new CommandSet();
            // The set returned by MultiPolling replaces the local one. Its first command's
            // ResponseCommands is then read as the list of replies to the single request.
            monCommandSet.Add(MnetCommandsGenerator
                .OldMeasMcPhotocalorieMonReq(address, chNo, startDate, endDate, timeClassification));
            monCommandSet = this._mtNetPack.MonManager.MultiPolling(monCommandSet);

            // 受信パケットからの値を抽出を行い、取得し
            // モニタ結果を格納する
            if (monCommandSet.Commands[0].ResponseCommands.Count > 0)
            {
                // Replies that fail to parse are skipped without notice. Parsed entries are
                // appended, so powerData is not cleared first.
                for (int i = 0; i < monCommandSet.Commands[0].ResponseCommands.Count; i++)
                {
                    var pwData = new PowerModel();
                    if (MnetCommandsAnalyzer.OldMeasMcPhotocalorieMonRes(monCommandSet.Commands[0].ResponseCommands[i], ref pwData))
                    {
                        // The parsed date's year is replaced: January entries take endDate's year
                        // and every other month takes startDate's year. For a range starting in
                        // December of one year and ending in January of the next, a December entry
                        // gets the first year and a January entry gets the second.
                        if(pwData.Date.Month == 1)
                        {
                            pwData.Date = new DateTime(endDate.Year, pwData.Date.Month, pwData.Date.Day);
                        }
                        else
                        {
                            pwData.Date = new DateTime(startDate.Year, pwData.Date.Month, pwData.Date.Day);
                        }

                        powerData.Add(pwData);
                    }
                }
                // Success is reported once at least one reply arrived, even if none of the replies
                // could be parsed.
                return true;
            }
            // Receiving no reply at all is the only case reported as failure.
            return false;
        }
        /// <summary>
        /// Writes one influence constant for one channel and time classification. startDate,
        /// powerValue and unit go straight to the request generator, and the result is whatever
        /// OldMeasMcPhotocalorieRes makes of the reply.
        /// </summary>
        public bool SendPhotocalorieSetting(int address, int chNo, DateTime startDate,
            PowerTimeClassification timeClassification, double powerValue, ConnectDeviceModel.PulseUnit unit)
        {
            // 送信パケット生成
            var sndPckt = MnetCommandsGenerator.SetOldMeasMcPhotocalorie(address, chNo, startDate, timeClassification,
                powerValue, unit).RequestCommand;
            // B3コマンド送信
            var resPckt = this._mtNetPack.MonManager.Polling(sndPckt, address);
            // 受信パケットが空ならば失敗
            if (!(MnetCommandsAnalyzer.OldMeasMcPhotocalorieRes(resPckt)))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 時間帯
        #region 監視
        /// <summary>
        /// 電力量計コントロールに設定している時間帯の監視を行います。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="chNo">CH番号</param>
        /// <param name="timeZone">時間帯</param>
        /// <returns>監視成功：true、監視失敗：false</returns>
        public bool SendTimeZoneSettingMonitor(int address, int chNo, ref OneWeekTimeZoneModel timeZone)
        {
            // Monday comes first, so OneWeekTimeZone runs from Monday at index 0 to Sunday at
            // index 6. This differs from DayOfWeek's own numbering, where Sunday is 0.
            DayOfWeek[] day = {DayOfWeek.Monday,
                                      DayOfWeek.Tuesday,
                                      DayOfWeek.Wednesday,
                                      DayOfWeek.Thursday,
                                      DayOfWeek.Friday,
                                      DayOfWeek.Saturday,
                                      DayOfWeek.Sunday};
            // Sends seven requests, one per day. The first failed parse returns false, and the
            // earlier days stay written into timeZone. Each slot is passed by ref so the analyzer
            // can replace the array element itself, since the slots of a new OneWeekTimeZoneModel
            // start out null.
            for (int i = 0; i < 7; i++)
            {
                // 送信パケット生成
                string sndPckt =
                    MnetCommandsGenerator.OldMeasMcTimeZoneSettingMonReq(address, chNo, day[i]).RequestCommand;
                // B1コマンド送信
                string resPckt = this._mtNetPack.MonManager.Polling(sndPckt, address);
                // 受信パケットからの値を抽出を行い、取得し
                // モニタ結果を格納する
                if (!(MnetCommandsAnalyzer.OldMeasMcTimeZoneSettingMonRes(resPckt, ref timeZone.OneWeekTimeZone[i])))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 設定
        /// <summary>
        /// 電力量計コントロールに設定している時間帯を設定します。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="timeZone">時間帯</param>
        /// <returns>設定成功：true、設定失敗：false</returns>
        public bool SendTimeZoneSetting(int address, OneWeekTimeZoneModel[] timeZone)
        {
            // Uses the same Monday-first order as the monitor, so data read by
            // SendTimeZoneSettingMonitor can be written back slot for slot.
            DayOfWeek[] day = {DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, 
                                DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday};
            // Sends CH_NUM times 7, that is 28, requests channel by channel. The first rejected
            // reply ends the whole write, and the channels and days before it are already applied
            // on the device. timeZone needs CH_NUM entries.
            for (int chNo = 1; chNo <= CH_NUM; chNo++)
            {
                for (int j = 0; j < 7; j++)
                {
                    // 送信パケット生成
                    var sndPckt = MnetCommandsGenerator
                            .SetOldMeasMcTimeZoneSetting(address, chNo, day[j], timeZone[chNo - 1].OneWeekTimeZone[j])
                            .RequestCommand;
                    // B3コマンド送信
                    var resPckt = this._mtNetPack.MonManager.Polling(sndPckt, address);
                    // 受信パケットが空ならば失敗
                    if (!(MnetCommandsAnalyzer.OldMeasMcTimeZoneSettingRes(resPckt)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
        #endregion

        #region 汎用関数
        /// <summary>
        /// 指定したアドレスにメータコントロールが存在するかどうかを判定します。
        /// </summary>
        /// <param name="address">装置のアドレス</param>
        /// <returns>ユニットが存在する場合にtrue、存在しない場合はfalseを返します。</returns>
        public bool ExistUnit(int address)
        {
            // The three unit details are required out arguments but are discarded. Only the
            // boolean from GetUnitDetailInformation decides whether the unit exists.
            int mainAddress;
            int unitNumber;
            int indoorGroupNumber;

            return this._mtNetPack.
                GetUnitDetailInformation(address, out mainAddress, out unitNumber, out indoorGroupNumber);
        }
        #endregion
    }
}
