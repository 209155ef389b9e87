/*
 * Reads the DIP switch settings of input units and turns a setting into eight on/off switch
 * states. SendDipSwitchSettingMonitor polls the request through the injected library's MonManager
 * and hands the reply, together with the caller's dictionary passed by ref, to the analyzer.
 * DipSwitchSettingModel.Parse turns a hexadecimal string into eight DipSwitchState entries, one
 * per bit, and DipSwitchState renders one state as a localized label.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 入力ユニットディップスイッチモニタクラス
    /// </summary>
    public class DipSwitchSetting
    {
        private MainteToolNetLibrary _mtNetPack;

        public DipSwitchSetting(MainteToolNetLibrary mtNetPack){
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 通信：入力ユニットディップスイッチモニタ
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool SendDipSwitchSettingMonitor(int addr, ref Dictionary<int, DipSwitchSettingModel> data)
        {
            string responseData = _mtNetPack.MonManager.Polling(MnetCommandsGenerator.DipSwitchMonReq(addr).RequestCommand, addr);
            return MnetCommandsAnalyzer.DipSwitchMonReqRes(responseData, ref data);
        }
    }

    /// <summary>
    /// 入力ユニットのディップ設定情報。
    /// </summary>
    public class DipSwitchSettingModel
    {
        /// <summary>
        /// Mnet-MC[SW2]
        /// </summary>
        public DipSwitchState[] dipSW = new DipSwitchState[8];

        /// <summary>
        /// ディップスイッチの簡易設置。
        /// </summary>
        public DipSwitchSettingModel(){
            // Puts an object in every slot so that Parse and callers can set State without a null
            // check. Each slot starts as None, because that enum member is 0, the default.
            for(int i = 0;i < this.dipSW.Length;i++){
                dipSW[i] = new DipSwitchState();
            }
        }

        /// <summary>
        /// 入力装置のスイッチstr情報をModel化
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static DipSwitchSettingModel Parse(string str){
            DipSwitchSettingModel ret = new DipSwitchSettingModel();
            // Val with the "&h" prefix reads str as hexadecimal, so "A5" gives 165.
            int data = (int)Microsoft.VisualBasic.Conversion.Val("&h" + str);
            // Bit n of the value (mask 1 << n) decides dipSW[n]. With 0xA5, bits 0, 2, 5 and 7 are
            // set, so dipSW[0], [2], [5] and [7] become ON and the others OFF. Bits above 0x80 are
            // ignored.
            if((data&0x01) == 0){
                ret.dipSW[0].State = DipSwitchState.DipSwitch.OFF;
            } else {
                ret.dipSW[0].State = DipSwitchState.DipSwitch.ON;
            }
            if((data&0x02) == 0){
                ret.dipSW[1].State = DipSwitchState.DipSwitch.OFF;
            } else {
                ret.dipSW[1].State = DipSwitchState.DipSwitch.ON;
            }
            if((data&0x04) == 0){
                ret.dipSW[2].State = DipSwitchState.DipSwitch.OFF;
            } else {
                ret.dipSW[2].State = DipSwitchState.DipSwitch.ON;
            }
            if((data&0x08) == 0){
                ret.dipSW[3].State = DipSwitchState.DipSwitch.OFF;
            } else {
                ret.dipSW[3].State = DipSwitchState.DipSwitch.ON;
            }
            if((data&0x10) == 0){
                ret.dipSW[4].State = DipSwitchState.DipSwitch.OFF;
            } else {
                ret.dipSW[4].State = DipSwitchState.DipSwitch.ON;
            }
            if((data&0x20) == 0){
                ret.dipSW[5].State = DipSwitchState.DipSwitch.OFF;
            } else {
                ret.dipSW[5].State = DipSwitchState.DipSwitch.ON;
            }
            if((data&0x40) == 0){
                ret.dipSW[6].State = DipSwitchState.DipSwitch.OFF;
            } else {
                ret.dipSW[6].State = DipSwitchState.DipSwitch.ON;
            }
            if((data&0x80) == 0){
                ret.dipSW[7].State = DipSwitchState.DipSwitch.OFF;
            } else {
                ret.dipSW[7].State = DipSwitchState.DipSwitch.ON;
            }
            return ret;
        }

    }

    /// <summary>
    /// ディップスイッチ(1つ)の状態
    /// </summary>
    public class DipSwitchState
    {
        /// <summary>
        /// ディップスイッチの状態 
        /// </summary>
        public enum DipSwitch
        {
            /// <summary>
            /// 未取得
            /// </summary>
            None = 0,

            /// <summary>
            /// OFF
            /// </summary>
            OFF = 1,     

            /// <summary>
            /// ON
            /// </summary>
            ON = 2,      
        }

        /// <summary>
        /// 現在のディップスイッチの状態
        /// </summary>
        public DipSwitch State;

        /// <summary>
        /// ディップスイッチの状態 をstring化した物
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // 入力機器の状態
            if (this.State == DipSwitch.OFF)
            {
                // The ON and OFF labels come from the library's resource strings, so the shown
                // text follows those resources.
                return Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties.Resources.DipSwitchState_OFF;
            }
            else if (this.State == DipSwitch.ON)
            {
                return Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties.Resources.DipSwitchState_ON;
            }
            else
            {
                // None, the state of a switch that was never parsed, and any other value show as
                // empty text.
                return "";
            }
        }
    }
}
