/*
 * Reads and writes the interlock run settings of a DC unit at a given address over one
 * request-and-parse path: MnetCommandsGenerator builds a command, the library's MonManager sends
 * it, and MnetCommandsAnalyzer checks or decodes the reply. Monitor loops over the 24 interlock
 * slots return false at the first bad reply and leave the out dictionary null, discarding whatever
 * was gathered. Setting loops write every slot in turn and stop at the first failure, with earlier
 * slots already sent. Temperature values are handled in the library's current Celsius or
 * Fahrenheit display type, which ConvertTempValue and GetTempDispType also read.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class DcInterlockControlSetting
    {
        public const int MAX_CH_NUMBER = 6;
        /// <summary>
        /// Interlock slots are numbered 1 to 24, and every slot loop below covers that full range.
        /// </summary>
        public const int MAX_INTERLOCK_CONTROL = 24;
        private MainteToolNetLibrary _mtNetPack;

        public DcInterlockControlSetting(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

   
        public bool SendInterlockRunModeMonitor(int address, out InterlockRunModeModel interlockOpe)
        {
            // 送信コマンド
            string requestCmd = MnetCommandsGenerator.InterlockRunModeMonReq(address).RequestCommand;

            // 該当CHの設定値を格納
            return MnetCommandsAnalyzer.InterlockRunModeMonRes(_mtNetPack.MonManager.Polling(requestCmd, address), out interlockOpe);
        }

        public bool SendErrorReportSettingMonitor(int address, out ErrorReportSettingModel interlockOpe)
        {
            // 送信コマンド
            string requestCmd = MnetCommandsGenerator.ErrorReportSettingMonReq(address).RequestCommand;

            // 該当CHの設定値を格納
            return MnetCommandsAnalyzer.ErrorReportSettingMonRes(_mtNetPack.MonManager.Polling(requestCmd, address), out interlockOpe);
        }

        /// <summary>
        /// Sends 24 polls, one per contact interlock slot. A slot gets a dictionary entry only when
        /// the analyzer hands back a non-null model, so keys can be sparse, for example only 3 and
        /// 7. Callers must test with ContainsKey, as the setting methods do.
        /// </summary>
        public bool SendContactInterlockOperationMonitor(int address, out Dictionary<int, MNetInterlockControlModel> interlockContactListBuffer)
        {
            interlockContactListBuffer = null;

            Dictionary<int, MNetInterlockControlModel> interlockContactListTemp = new Dictionary<int, MNetInterlockControlModel>();

            for (int no = 1; no <= MAX_INTERLOCK_CONTROL; no++)
            {
                // 送信コマンド
                string requestCmd = MnetCommandsGenerator.InterlockContactOperationMonReq(address, no).RequestCommand;
                // This fresh instance is always replaced, because the analyzer takes it as an out
                // argument.
                MNetInterlockOperationModel interlockOpe = new MNetInterlockOperationModel();

                if (!MnetCommandsAnalyzer.InterlockContactRunMonRes(_mtNetPack.MonManager.Polling(requestCmd, address), address,
                    _mtNetPack.ValueDispType.TempDispType, out interlockOpe))
                {
                    return false;
                }

                if (interlockOpe != null)
                {
                    interlockContactListTemp[no] = new MNetInterlockControlModel();
                    interlockContactListTemp[no].InterlockOperation = interlockOpe;
                }
            }

            interlockContactListBuffer = interlockContactListTemp;

            return true;
        }

        /// <summary>
        /// For each of the 24 slots, this first polls for the operation settings. Only for slots
        /// that return a model does it run a second, multi-frame exchange for the slot's command
        /// part, which it stores in the same dictionary entry's InterlockOperationCmd.
        /// </summary>
        public bool SendMNetInterlockOperationMonitor(int address, out Dictionary<int, MNetInterlockControlModel> interlockControlList)
        {
            interlockControlList = null;

            Dictionary<int, MNetInterlockControlModel> interlockControlListTemp = new Dictionary<int, MNetInterlockControlModel>();

            for (int no = 1; no <= MAX_INTERLOCK_CONTROL; no++)
            {
                // 送信コマンド
                string requestCmd = MnetCommandsGenerator.MNetInterlockRunOperationMonReq(address, no).RequestCommand;
                MNetInterlockOperationModel interlockOpe = new MNetInterlockOperationModel();

                if (!MnetCommandsAnalyzer.MNetInterlockRunOperationMonRes(_mtNetPack.MonManager.Polling(requestCmd, address),
                    _mtNetPack.ValueDispType.TempDispType, out interlockOpe))
                {
                    return false;
                }

                if (interlockOpe != null)
                {
                    interlockControlListTemp[no] = new MNetInterlockControlModel();
                    interlockControlListTemp[no].InterlockOperation = interlockOpe;

                    var session = new CommunicationEngine.Mnet.CommandSet();
                    session.Add(MnetCommandsGenerator.InterlockOperationCmdMonReq(address, no));
                    // MultiPolling is used because the command reply can span several frames,
                    // which are collected in ResponseCommands of the single command in the set.
                    var resBuff = _mtNetPack.MonManager.MultiPolling(session);

                    // The number that Conversion.Val reads from the string returned by tv.cue(),
                    // joined with the two characters at offset 4 of the first frame, must equal
                    // the count of frames received. A mismatch fails the whole monitor with a null
                    // out value.
                    if ((int)Conversion.Val((string)CommunicationEngine.Mnet.tv.cue() +
                        resBuff.Commands[0].ResponseCommands[0].Substring(4, 2)) != resBuff.Commands[0].ResponseCommands.Count) return false;

                    var respComandall = new StringBuilder();
                    for (int count = 0; count < resBuff.Commands[0].ResponseCommands.Count; count++)
                    {
                        // The first frame is kept whole so the analyzer sees its header once.
                        // Later frames contribute only from offset 18 on, so the joined string
                        // reads as one long reply.
                        if (count == 0) respComandall.Append(resBuff.Commands[0].ResponseCommands[count]);
                        else respComandall.Append(resBuff.Commands[0].ResponseCommands[count].Substring(18)); // 追加の応答電文のデータ始まり位置から格納
                    }

                    // The analyzer writes through out straight into the field of the entry created
                    // above. A failure here still returns false even though the operation part
                    // parsed.
                    if (!MnetCommandsAnalyzer.InterlockRunOperationCmdMonRes(respComandall.ToString(),out interlockControlListTemp[no].InterlockOperationCmd))
                    {
                        return false;
                    }
                }
            }

            interlockControlList = interlockControlListTemp;

            return true;
        }

        /// <summary>
        /// As with SendErrorReportSetting below, the result is only the analyzer's check of the
        /// single reply; nothing is read back to confirm the value.
        /// </summary>
        public bool SendInterlockRunModeSetting(int address, InterlockRunModeModel interlockOpe)
        {
            string requestCmd ;

            requestCmd = MnetCommandsGenerator.SetInterlockRunMode(address, interlockOpe).RequestCommand;
            return MnetCommandsAnalyzer.InterlockRunModeRes(_mtNetPack.MonManager.Polling(requestCmd, address));
            
        }

        public bool SendErrorReportSetting(int address, ErrorReportSettingModel interlockOpe)
        {
            string requestCmd;

            requestCmd = MnetCommandsGenerator.SetErrorReportSetting(address, interlockOpe).RequestCommand;
            return MnetCommandsAnalyzer.ErrorReportSettingRes(_mtNetPack.MonManager.Polling(requestCmd, address));

        }

        /// <summary>
        /// Writes all 24 slots, choosing per slot. A DC entry whose InterlockAddress equals this
        /// address is written as a contact interlock. An entry of any other category except None is
        /// written as an MNet interlock followed by its command sessions. A missing slot, a None
        /// category, or a DC entry for another address is reset. For example, a dictionary holding
        /// only key 5 yields 23 resets and one write. A null dictionary throws at the first
        /// ContainsKey.
        /// </summary>
        public bool SendMNetInterlockOperationSetting(int address, Dictionary<int, MNetInterlockControlModel> interlockControlList)
        {

            for (int no = 1; no <= MAX_INTERLOCK_CONTROL; no++)
            {
                string requestCmd;

                if (interlockControlList.ContainsKey(no) && (interlockControlList[no].InterlockOperationCmd.Category == MNetInterlockOperationCmdModel.MnetCmdCategory.DC)
                    && (address == interlockControlList[no].InterlockOperation.InterlockAddress))
                {
                    requestCmd = MnetCommandsGenerator.SetContactInterlockOperationSetting(address,
                        no, interlockControlList[no].InterlockOperation, _mtNetPack.ValueDispType.TempDispType).RequestCommand;
                    if (!MnetCommandsAnalyzer.InterlockContactOperationRes(_mtNetPack.MonManager.Polling(requestCmd, address)))
                    {
                        return false;
                    }
                }
                else if (interlockControlList.ContainsKey(no) && (interlockControlList[no].InterlockOperationCmd.Category != MNetInterlockOperationCmdModel.MnetCmdCategory.DC)
                    && (interlockControlList[no].InterlockOperationCmd.Category != MNetInterlockOperationCmdModel.MnetCmdCategory.None))
                {
                    requestCmd = MnetCommandsGenerator.SetInterlockMNetOperationSetting(address,
                        no, interlockControlList[no].InterlockOperation, _mtNetPack.ValueDispType.TempDispType).RequestCommand;
                    if (!MnetCommandsAnalyzer.InterlockMNetOperationRes(_mtNetPack.MonManager.Polling(requestCmd, address)))
                    {
                        return false;
                    }

                    // Each session from the generator is sent as its own poll in list order, and
                    // the first rejected reply ends the whole method, by which point this slot's
                    // MNet operation part is already written.
                    List<CommunicationEngine.Mnet.SessionInfo> requestSenssionList = 
                        MnetCommandsGenerator.SendInterlockOperationCommandSetting(address, no,
                                                        interlockControlList[no].InterlockOperationCmd);
                    foreach (var requestSenssion in requestSenssionList)
                    {
                        requestCmd = requestSenssion.RequestCommand;
                        if (!MnetCommandsAnalyzer.InterlockOperationCmdRes(_mtNetPack.MonManager.Polling(requestCmd, address)))
                        {
                            return false;
                        }
                    }

                }
                else
                {
                    requestCmd = MnetCommandsGenerator.ResetInterlockMNetOperation(address, no).RequestCommand;
                    if (!MnetCommandsAnalyzer.InterlockMNetOperationRes(_mtNetPack.MonManager.Polling(requestCmd, address)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Contact-only counterpart. A slot is written only when it is DC and its InterlockAddress
        /// equals address; every other slot, including missing keys and non-DC entries, gets a
        /// contact reset. A fully successful call therefore sends exactly 24 requests.
        /// </summary>
        public bool SendContactInterlockOperationSetting(int address, Dictionary<int, MNetInterlockControlModel> interlockControlList)
        {
            for (int no = 1; no <= MAX_INTERLOCK_CONTROL; no++)
            {
                string requestCmd;

                if (interlockControlList.ContainsKey(no) && (interlockControlList[no].InterlockOperationCmd.Category == MNetInterlockOperationCmdModel.MnetCmdCategory.DC)
                    && (address == interlockControlList[no].InterlockOperation.InterlockAddress))
                {
                    requestCmd = MnetCommandsGenerator.SetContactInterlockOperationSetting(address,
                        no, interlockControlList[no].InterlockOperation, _mtNetPack.ValueDispType.TempDispType).RequestCommand;
                    if (!MnetCommandsAnalyzer.InterlockContactOperationRes(_mtNetPack.MonManager.Polling(requestCmd, address)))
                    {
                        return false;
                    }
                }
                else
                {
                    requestCmd = MnetCommandsGenerator.ResetInterlockContactOperation(address, no).RequestCommand;
                    if (!MnetCommandsAnalyzer.InterlockContactOperationRes(_mtNetPack.MonManager.Polling(requestCmd, address)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// PC側単位(℃/℉)で設定してある温度値を指定した単位に変換する
        /// </summary>
        /// <param name="tempSetting">変換前温度設定値</param>
        /// <returns></returns>
        public InterlockTemperatureSettingModel ConvertTempValue(InterlockTemperatureSettingModel tempSetting)
        {
            InterlockTemperatureSettingModel settingAfter = new InterlockTemperatureSettingModel();

            // ℃の場合は小数点第一位を四捨五入する
            if (_mtNetPack.ValueDispType.TempDispType == ValueDisplayTypeModel.TempDisplayType.Celius)
            {
                settingAfter.HeatValueMax = Math.Round(tempSetting.HeatValueMax);
                settingAfter.InputTempValueMin = tempSetting.InputTempValueMin;
                settingAfter.InputTempValueMax = tempSetting.InputTempValueMax;
                settingAfter.HeatValueMin = tempSetting.HeatValueMin;
            }
            else
            {
                var dispType = _mtNetPack.ValueDispType.TempDispType;
                settingAfter.InputTempValueMin = EnvMcUtility.ConvertCelToFahUseTable(dispType, tempSetting.InputTempValueMin);
                settingAfter.InputTempValueMax = EnvMcUtility.ConvertCelToFahUseTable(dispType, tempSetting.InputTempValueMax);
                settingAfter.HeatValueMin = EnvMcUtility.ConvertCelToFahUseTable(dispType, tempSetting.HeatValueMin);
                settingAfter.HeatValueMax = EnvMcUtility.ConvertCelToFahUseTable(dispType, tempSetting.HeatValueMax);
            }

            return settingAfter;
        }

        /// <summary>
        /// Reads ValueDispType from the shared library object on each call, so it reflects any
        /// change made there after construction.
        /// </summary>
        public ValueDisplayTypeModel.TempDisplayType GetTempDispType()
        {
            return _mtNetPack.ValueDispType.TempDispType;
        }

        /// <summary>
        /// Polls the measurement range for channels 1 to 6 in order and stops at the first
        /// configured one. A unit configured on channel 1 costs one poll, and an unconfigured unit
        /// costs six.
        /// </summary>
        public bool IsEnvMcConfigured(int address)
        {
            string requestCmd;
            // The channel number goes into both the request and the analyzer; the first channel
            // whose category is not None returns true.
            for (int no = 1; no <= MAX_CH_NUMBER; no++)
            {
                ChSettingModel channelInfo = new ChSettingModel();
                requestCmd = MnetCommandsGenerator.EnvMcMeasurementRangeMonReq(address, no).RequestCommand;
                // A channel whose reply fails to parse is skipped rather than reported, so false
                // covers both "no configured channel" and "no readable reply".
                if (MnetCommandsAnalyzer.EnvMcMeasurementRangeMonRes(_mtNetPack.MonManager.Polling(requestCmd, address), no, _mtNetPack.ValueDispType.TempDispType, ref channelInfo))
                {
                    if (channelInfo.Category != EnvMcMeasurementCategory.None) return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Uses the cached attribute for the address unless it is a UnitAttributeNONE placeholder.
        /// In that case it calls _mtNetPack.xj, casts the first out value to AttributeCodes and
        /// discards the other two, and returns NONE_UNIT if that call returns false.
        /// </summary>
        public AttributeCodes GetUnitAttributeCodes(int address)
        {


            AttributeCodes retVal = AttributeCodes.NONE_UNIT;
            //属性データが取得できていない場合は取得する
            if (_mtNetPack.UnitAttributeInfo[address] is UnitAttributeNONE)
            {

                if (_mtNetPack.xj(address, out int bufPara, out int bufCategory, out int bufErr))
                {
                    retVal = (AttributeCodes)bufPara;
                }
            }
            else
            {
                //取得できているなら、それを返す。
                retVal = (AttributeCodes)_mtNetPack.UnitAttributeInfo[address].AttributeCode;
            }
            return retVal;
        }
    }
}
