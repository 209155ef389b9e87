/*
 * Wraps the MNET request and response exchanges that read and write an environment MC's interlock
 * settings and channel settings for one unit address. Each method builds a request with
 * MnetCommandsGenerator, sends it through the parent library's MonManager with Polling or
 * MultiPolling, and parses the reply with MnetCommandsAnalyzer, mostly returning false at the
 * first failed parse. The read methods fill out parameters or fresh models, and the write methods
 * send the same shapes back. The only state is the parent reference, through which every call
 * reaches MonManager, the temperature display type and the unit attribute cache.
 * InterlockControlModel pairs one control number's operation with its command list.
 */
using System;
using System.Windows.Forms;
using Selvaro;
using Selvaro.Framework.CommunicationEngine;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 環境MC インターロック制御設定・定期通信クラス
    /// </summary>
    public class EnvMcInterlockControlSetting
    {
        #region 定数定義

        /// <summary>インターロック制御(1-24)</summary>
        public const int MAX_INTERLOCK_CONTROL = 24;
        #endregion

        #region 内部変数
        /// <summary>親クラスの参照</summary>
        private MainteToolNetLibrary _mtNetPack;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// インターロック制御設定・定期 通信クラスのコンストラクタ
        /// </summary>
        /// <param name="mtNetPack">MNETプロトコル用のパッケージクラス参照</param>           
        public EnvMcInterlockControlSetting(MainteToolNetLibrary mtNetPack)
        {
            // Kept for the object's lifetime and read on every call, so a null parent makes each
            // method throw on first use.
            _mtNetPack = mtNetPack;
        }
        #endregion

        #region インターロック制御設定・定期通信

        /// <summary>
        /// インターロック動作条件のモニタ定期送信を行う
        /// </summary>
        public bool SendInterlockOperationModeMonitor(int address, out InterlockOperationModeModel interlockOpe)
        {
            string sendCommand = MnetCommandsGenerator.InterlockOperationModeMonReq(address).RequestCommand;
            // The analyzer's verdict is the return value and also sets interlockOpe; the poll's
            // raw reply goes straight in with no check here.
            return MnetCommandsAnalyzer.InterlockOperationModeMonRes(_mtNetPack.MonManager.Polling(sendCommand, address), out interlockOpe);
        }

        /// <summary>
        /// インターロック個別監視間隔のモニタ定期送信を行う
        /// </summary>
        public bool SendInterlockIntervalMonitor(int address, out int? interval)
        {
            string sendCommand = MnetCommandsGenerator.InterlockIntervalMonReq(address).RequestCommand;
            // Same single poll-and-parse shape as the operation mode read; interval is nullable,
            // so it can come back empty.
            return MnetCommandsAnalyzer.InterlockIntervalMonRes(_mtNetPack.MonManager.Polling(sendCommand, address), out interval);
        }

        /// <summary>
        /// インターロック動作(00～23)定期送信を行う。
        /// </summary>
        public bool SendInterlockControlMonitor(int address, out Dictionary<int, InterlockControlModel> interlockControlList)
        {
            // Cleared first so that every early false return leaves the caller with null rather
            // than a partly filled dictionary.
            interlockControlList = null;

            // Keys run 1 to 24 and exist only for controls whose operation parsed as non-null;
            // SendInterlockControlSetting resets any number missing here.
            Dictionary<int, InterlockControlModel> interlockControlRes = new Dictionary<int, InterlockControlModel>();

            //24回ループ
            for (int i = 1; i <= Selvaro.Framework.MaintenanceTool.MtNetLibrary.EnvMcInterlockControlSetting.MAX_INTERLOCK_CONTROL; i++)
            {
                string sendCommand;
                InterlockOperationModel interlockControlMNetOperation = new InterlockOperationModel();

                // One poll per control number, with replies parsed using the current temperature
                // display type.
                sendCommand = MnetCommandsGenerator.MNetInterlockOperationMonReq(address, i).RequestCommand;
                if (!MnetCommandsAnalyzer.MNetInterlockOperationMonRes(_mtNetPack.MonManager.Polling(sendCommand, address), _mtNetPack.ValueDispType.TempDispType, out interlockControlMNetOperation))
                {
                    return false;
                }

                // A successful parse that yields null skips this control entirely, so no key i is
                // added and no command poll is made for it.
                if (interlockControlMNetOperation != null)
                {
                    interlockControlRes[i] = new InterlockControlModel();
                    interlockControlRes[i].InterlockOperation = interlockControlMNetOperation;

                    CommandSet cmdSetRes = new CommandSet();
                    // A single-request set is used so MultiPolling can collect a reply that
                    // arrives as several frames.
                    cmdSetRes.Add(MnetCommandsGenerator.InterlockOperationCmdMonReq(address, i));

                    //インターロック動作モード命令0～255を取得する
                    CommandSet cmdSetRet = _mtNetPack.MonManager.MultiPolling(cmdSetRes);

                    //依頼メッセージと応答メッセージが異なる場合はリターンする
                    if (Convert.ToInt32(MNetDefinition.ACCESSOR_MULTI + cmdSetRet.Commands[0].ResponseCommands[0].Substring(4, 2)) != cmdSetRet.Commands[0].ResponseCommands.Count)
                    {
                        // The two characters at offset 4 of the first frame are appended to
                        // ACCESSOR_MULTI and parsed as the expected frame count; if that differs
                        // from the frames received, the whole read fails.
                        return false;
                    }

                    // The frames are joined into one string so the analyzer can parse them as a
                    // single reply.
                    StringBuilder tmpStr = new StringBuilder();

                    for (int j = 0; j < cmdSetRet.Commands[0].ResponseCommands.Count; j++)
                    {
                        if (j == 0)
                        {
                            // The first frame is kept whole.
                            tmpStr.Append(cmdSetRet.Commands[0].ResponseCommands[j]);
                        }
                        else
                        {
                            // Each later frame contributes only from index 18, dropping its first
                            // 18 characters; frames of 40 and 30 characters join to 40 + 12 = 52.
                            tmpStr.Append(cmdSetRet.Commands[0].ResponseCommands[j].Substring(18));
                        }
                    }
                    // Parses straight into the field of the model created above, so on success the
                    // entry holds both operation and command.
                    if (!MnetCommandsAnalyzer.InterlockOperationCmdMonRes(tmpStr.ToString(), out interlockControlRes[i].InterlockOperationCmd))
                    {
                        return false;
                    }
                }
            }
            // Published only after all 24 numbers were processed without failure.
            interlockControlList = interlockControlRes;//取得した全設定値

            return true;
        }

        /// <summary>
        /// 環境MC設定モニタ送信
        /// </summary>
        /// <returns>環境MC設定情報</returns>
        public bool SendEnvMCSettingMonitor(int address, ref EnvMcSettingModel mcSetting)
        {
            // Built fresh and assigned to mcSetting only at the end, so any false return leaves
            // the caller's model as it was.
            EnvMcSettingModel retInputSetting = new EnvMcSettingModel();

            string sendCommand;

            // Channels 1 and 2, each first read for its measurement range.
            for (int i = 1; i <= 2; i++)
            {
                // 測定レンジの設定を送信する。
                ChSettingModel retChSetting = new ChSettingModel();
                sendCommand = MnetCommandsGenerator.EnvMcMeasurementRangeMonReq(address, i).RequestCommand;

                if (MnetCommandsAnalyzer.EnvMcMeasurementRangeMonRes(_mtNetPack.MonManager.Polling(sendCommand, address), i, _mtNetPack.ValueDispType.TempDispType, ref retChSetting))
                {
                    // Alarm levels are queried only for a channel whose range is configured;
                    // otherwise the channel is stored with range data alone.
                    if (retChSetting.IsMeasurementRangeConfigured())
                    {
                        sendCommand = MnetCommandsGenerator.EnvMcUpperAlarmLevelSettingMonReq(address, i).RequestCommand;
                        if (!MnetCommandsAnalyzer.EnvMcUpperAlarmLevelSettingMonRes(_mtNetPack.MonManager.Polling(sendCommand, address), i, _mtNetPack.ValueDispType.TempDispType, ref retChSetting))
                        {
                            // A failed upper alarm parse aborts the whole read, discarding any
                            // channel already read.
                            return false;
                        }

                        sendCommand = MnetCommandsGenerator.EnvMcLowerAlarmLevelSettingMonReq(address, i).RequestCommand;
                        if (!MnetCommandsAnalyzer.EnvMcLowerAlarmLevelSettingMonRes(_mtNetPack.MonManager.Polling(sendCommand, address), i, _mtNetPack.ValueDispType.TempDispType, ref retChSetting))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // A failed range parse is fatal here, unlike in IsEnvMcConfigured.
                    return false;
                }
                // ChSetting is indexed by channel number 1 or 2, not from 0.
                retInputSetting.ChSetting[i] = retChSetting;
            }


            //時刻
            sendCommand = MnetCommandsGenerator.ClockMonReq(address).RequestCommand;

            // The clock reply is parsed directly into the model's Date field; failure here also
            // discards both channels.
            if (!MnetCommandsAnalyzer.McDcTimeSettingMonRes(_mtNetPack.MonManager.Polling(sendCommand, address), out retInputSetting.Date))
            {
                return false;
            }
            mcSetting = retInputSetting;
            return true;
        }

        /// <summary>
        /// MC環境情報が設定されているかをチェックする
        /// </summary>
        public bool IsEnvMcConfigured(int address)
        {
            // Returns true as soon as either channel reports a category other than None; a failed
            // parse for a channel is silently skipped, so false covers both unconfigured and
            // unreadable.
            for (int i = 1; i <= 2; i++)
            {
                //MC環境設定モニタ命令
                ChSettingModel mc = new ChSettingModel();
                string sendCommand = MnetCommandsGenerator.EnvMcMeasurementRangeMonReq(address, i).RequestCommand;

                if (MnetCommandsAnalyzer.EnvMcMeasurementRangeMonRes(_mtNetPack.MonManager.Polling(sendCommand, address), i, _mtNetPack.ValueDispType.TempDispType, ref mc))
                {
                    if (mc.Category != EnvMcMeasurementCategory.None)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary> CNU単体部品情報収集 </summary>
        public AttributeCodes GetUnitAttributeCodes(int address)
        {
            AttributeCodes ret;

            //属性が取得できていない場合再度取得する。
            if (!(_mtNetPack.UnitAttributeInfo[address] is UnitAttributeNONE))
            {
                // A cached attribute is used whenever the entry is anything but UnitAttributeNONE,
                // and no unit query is sent.
                ret = (AttributeCodes)_mtNetPack.UnitAttributeInfo[address].AttributeCode;
            }
            else
            {
                // Otherwise the unit is asked, and the value returned in maxAddr is cast to
                // AttributeCodes; minAddr and zone are not used.
                if (_mtNetPack.GetUnitAttribute(address, out int maxAddr, out int minAddr, out int zone))
                {
                    ret = (AttributeCodes)maxAddr;
                }
                else
                {
                    // A failed query yields NONE_UNIT rather than an error.
                    ret = AttributeCodes.NONE_UNIT;
                }
            }
            return ret;
        }

        /// <summary>
        /// インターロック 動作条件モード 設定送信を行う
        /// </summary>
        public bool SendInterlockOperationModeSetting(int address, InterlockOperationModeModel interlockOpe)
        {
            string sendCommand = MnetCommandsGenerator.SetInterlockOperationMode(address, interlockOpe).RequestCommand;//命令
            // One poll; the analyzer only judges the reply, and no data comes back.
            return MnetCommandsAnalyzer.InterlockOperationModeRes(_mtNetPack.MonManager.Polling(sendCommand, address));
        }

        /// <summary>
        /// インターロック監視 インターバル 設定送信を行う
        /// </summary>
        public bool SendInterlockIntervalSetting(int address, int interval)
        {
            string sendCommand = MnetCommandsGenerator.SetInterlockInterval(address, interval).RequestCommand;//命令
            // Same shape as the mode setting, sending the interval as given with no range check
            // here.
            return MnetCommandsAnalyzer.InterlockIntervalRes(_mtNetPack.MonManager.Polling(sendCommand, address));
        }

        /// <summary>
        /// 制御内容を設定する（インターロック設定）
        /// </summary>
        public bool SendInterlockControlSetting(int address, Dictionary<int, InterlockControlModel> interlockControlList, EnvMcSettingModel mcSetting)
        {
            // Walks all 24 control numbers whatever the dictionary holds; keys outside 1 to 24 are
            // never sent.
            for (int cntIndex = 1; cntIndex <= Selvaro.Framework.MaintenanceTool.MtNetLibrary.EnvMcInterlockControlSetting.MAX_INTERLOCK_CONTROL; cntIndex++)
            {
                string sendCommand;
                if (interlockControlList.ContainsKey(cntIndex))
                {
                    // The operation request is built with mcSetting and the current display type
                    // alongside the model.
                    sendCommand = MnetCommandsGenerator.SetInterlockMNetOperation(address, cntIndex, interlockControlList[cntIndex].InterlockOperation, mcSetting, _mtNetPack.ValueDispType.TempDispType).RequestCommand;
                    if (!MnetCommandsAnalyzer.InterlockMNetOperationRes(_mtNetPack.MonManager.Polling(sendCommand, address)))
                    {
                        return false;
                    }

                    // The command model can expand into several sessions; they go out in order,
                    // and the first rejected reply stops the loop, which can leave this control
                    // and later ones partly written.
                    foreach (SessionInfo si in MnetCommandsGenerator.SetInterlockOperationCmd(address, cntIndex, interlockControlList[cntIndex].InterlockOperationCmd))
                    {
                        sendCommand = si.RequestCommand;
                        if (!MnetCommandsAnalyzer.InterlockOperationCmdRes(_mtNetPack.MonManager.Polling(sendCommand, address)))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // A number absent from the dictionary is reset on the unit, so passing a
                    // dictionary from SendInterlockControlMonitor also clears the controls that
                    // read as null.
                    sendCommand = MnetCommandsGenerator.ResetInterlockMNetOperation(address, cntIndex).RequestCommand;
                    if (!MnetCommandsAnalyzer.InterlockMNetOperationRes(_mtNetPack.MonManager.Polling(sendCommand, address)))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 温度値の変換
        /// </summary>
        public InterlockTemperatureSettingModel ConvertTempValue(InterlockTemperatureSettingModel tempSetting)
        {
            // Returns a new model and leaves tempSetting unchanged.
            InterlockTemperatureSettingModel model = new InterlockTemperatureSettingModel();

            if (_mtNetPack.ValueDispType.TempDispType == ValueDisplayTypeModel.TempDisplayType.Celius)
            {
                // In Celsius only HeatValueMax is rounded, using Math.Round's default
                // round-half-to-even, so 24.5 becomes 24 and 25.5 becomes 26; the other three are
                // copied as they are.
                model.HeatValueMax = Math.Round(tempSetting.HeatValueMax);
                model.InputTempValueMin = tempSetting.InputTempValueMin;
                model.InputTempValueMax = tempSetting.InputTempValueMax;
                model.HeatValueMin = tempSetting.HeatValueMin;
            }
            else
            {
                // For any other display type, all four values pass through the table conversion
                // with that type, and none is rounded here.
                ValueDisplayTypeModel.TempDisplayType tempDispType = _mtNetPack.ValueDispType.TempDispType;
                model.InputTempValueMin = EnvMcUtility.ConvertCelToFahUseTable(tempDispType, tempSetting.InputTempValueMin);
                model.InputTempValueMax = EnvMcUtility.ConvertCelToFahUseTable(tempDispType, tempSetting.InputTempValueMax);
                model.HeatValueMin = EnvMcUtility.ConvertCelToFahUseTable(tempDispType, tempSetting.HeatValueMin);
                model.HeatValueMax = EnvMcUtility.ConvertCelToFahUseTable(tempDispType, tempSetting.HeatValueMax);
            }

            return model;
        }

        /// <summary>
        /// 温度表示タイプの取得
        /// </summary>
        public ValueDisplayTypeModel.TempDisplayType GetTempDispType()
        {
            return _mtNetPack.ValueDispType.TempDispType;
        }

        #endregion
    }

    #region インターロック制御　モデルクラス

    /// <summary>
    /// インターロック制御　モデルクラス
    /// </summary>
    [Serializable]
    public class InterlockControlModel
    {
        #region メンバー変数
        /// <summary>インターロック動作</summary>
        public InterlockOperationModel InterlockOperation = new InterlockOperationModel();
        /// <summary>インターロック実行命令</summary>
        public InterlockOperationCmdModel InterlockOperationCmd = new InterlockOperationCmdModel();
        #endregion
    }
    #endregion
}
