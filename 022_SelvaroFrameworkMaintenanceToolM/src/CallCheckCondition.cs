/*
 * Reads and sets the soft power-saving control state of a unit over the Mnet link. Each method
 * builds a request string with MnetCommandsGenerator for the given address, sends it through the
 * shared library's MonManager.Polling, and hands the raw response to MnetCommandsAnalyzer, whose
 * verdict becomes the return value. The older overloads carry a single PowerSavingState. The newer
 * ones carry a SoftPowerSaveSettingModel that holds two states and an OP2Value. The support check
 * is the only method that looks at the unit's attribute code before polling.
 */
using System;
using Selvaro.Framework.CommunicationEngine.Mnet;
using System.Security.Cryptography;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 機能 : SoftPowerSave コントロール・ステートのアクセスサービスを提供する。
    /// </summary>
    public class SoftPowerSaveSetting
    {
        public enum HeightDiffType { None, High, Low }
        /// <summary>
        /// None is the value the settings model starts with for both of its states.
        /// </summary>
        public enum PowerSavingState { None, Normal, Invalid }
        
        /// <summary>
        /// MainteToolNetPackクラス
        /// </summary>
        MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack"></param>
        public SoftPowerSaveSetting(MainteToolNetLibrary mtNetPack)
        {
            // This reference is kept for the object's lifetime, and every method uses it for the
            // attribute table and the polling manager.
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// SoftPowerSaveサポート機種か
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool IsEnableSoftPowerSaving(int address)
        {
            // False is returned without any traffic for every attribute code other than 131 and
            // 155.
            bool ret = false;

            // ネットワーク接続外機の場合
            if ((_mtNetPack.UnitAttributeInfo[address].AttributeCode == 131) ||
                (_mtNetPack.UnitAttributeInfo[address].AttributeCode == 155))
            {
                string reqCmd = MnetCommandsGenerator.IsSupportedPowerSaveMonReq(address).RequestCommand;
                // For those two codes, the analyzer's reading of the polled response alone decides
                // the result.
                ret = MnetCommandsAnalyzer.IsSupportedPowerSaveMonRes(_mtNetPack.MonManager.Polling(reqCmd, address));
            }

            return ret;
        }

        /// <summary>
        /// This overload returns the parsed state directly, so the caller gets no separate success
        /// flag.
        /// </summary>
        [Obsolete("旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別メソッドを使用すること")]
        public PowerSavingState SendPowerSavingStateMonitor(int address)
        {
            string reqCmd = MnetCommandsGenerator.PowerSavingStateMonReq(address).RequestCommand;
            return MnetCommandsAnalyzer.PowerSavingStateMonRes(_mtNetPack.MonManager.Polling(reqCmd, address));
        }

        public bool SendPowerSavingStateMonitor(int address, out SoftPowerSaveSettingModel monitorValue)
        {
            string reqCmd = MnetCommandsGenerator.PowerSavingStateMonReq(address).RequestCommand;
            // The analyzer's return value is the success flag, and monitorValue is whatever the
            // analyzer fills in from the same response.
            return MnetCommandsAnalyzer.PowerSavingStateMonRes(_mtNetPack.MonManager.Polling(reqCmd, address), out monitorValue);
        }

        /// <summary>
        /// Soft Power Save State 送信
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        [Obsolete("旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別メソッドを使用すること")]
        public bool SendPowerSavingStateSetting(int address, PowerSavingState powerSavingState)
        {
            //「SOFT_POWER_SAVE_CONTROL_REQ」Frame送信コマンド送信
            string reqCmd = MnetCommandsGenerator.SetPowerSavingState(address, powerSavingState).RequestCommand;
            // The result is the analyzer's judgement of the set response, not a read-back of the
            // new state.
            return MnetCommandsAnalyzer.PowerSavingStateSetRes(_mtNetPack.MonManager.Polling(reqCmd, address));
        }

        /// <summary>
        /// Soft Power Save State 送信
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool SendPowerSavingStateSetting(int address, SoftPowerSaveSettingModel settingValue)
        {
            //「SOFT_POWER_SAVE_CONTROL_REQ」Frame送信コマンド送信
            string reqCmd = MnetCommandsGenerator.SetPowerSavingState(address, settingValue).RequestCommand;
            // This is the same request and response path as the obsolete overload, but the request
            // is built from the whole model instead of one state.
            return MnetCommandsAnalyzer.PowerSavingStateSetRes(_mtNetPack.MonManager.Polling(reqCmd, address));
        }
    }

    /// <summary>
    /// The model carries the values for the newer monitor and set overloads.
    /// </summary>
    public class SoftPowerSaveSettingModel
    {
        private SoftPowerSaveSetting.PowerSavingState _etControlState = SoftPowerSaveSetting.PowerSavingState.None;
        private SoftPowerSaveSetting.PowerSavingState _advancedPowerSaveControlState = SoftPowerSaveSetting.PowerSavingState.None;
        /// <summary>
        /// Neither constructor sets OP2Value, so it stays 0 unless it is assigned through the
        /// property.
        /// </summary>
        private byte _op2Value = 0;

        public SoftPowerSaveSetting.PowerSavingState ETControlState { get => _etControlState; set => _etControlState = value; }
        public SoftPowerSaveSetting.PowerSavingState AdvancedPowerSaveControlState { get => _advancedPowerSaveControlState; set => _advancedPowerSaveControlState = value; }
        public byte OP2Value { get => _op2Value; set => _op2Value = value; }

        /// <summary>
        /// The parameterless form gives None for both states and 0 for OP2Value.
        /// </summary>
        public SoftPowerSaveSettingModel() : this(SoftPowerSaveSetting.PowerSavingState.None, SoftPowerSaveSetting.PowerSavingState.None)
        {
        }

        public SoftPowerSaveSettingModel(
            SoftPowerSaveSetting.PowerSavingState etControlState,
            SoftPowerSaveSetting.PowerSavingState advancedPowerSaveControlState)
        {
            _etControlState = etControlState;
            _advancedPowerSaveControlState = advancedPowerSaveControlState;
        }
    }
}
