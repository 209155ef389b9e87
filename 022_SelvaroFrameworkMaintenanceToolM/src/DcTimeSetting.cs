/*
 * Reads and sets the clock of a device over the polled link: SendTimeMonitor polls a clock monitor
 * request and parses the reply into dateTime, and SendTimeSetting sends settingTime and reports
 * whether the reply is accepted.
 */
using System;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
   /// <summary>
   /// DC時計クラス
   /// </summary>
    public class DcTimeSetting
    {
        private MainteToolNetLibrary _mtNetPack;

        public DcTimeSetting(MainteToolNetLibrary mtNetPack){
            this._mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 通信：DC時計モニタ
        /// </summary>
        /// <param name="address"></param>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public bool SendTimeMonitor(int address, out DateTime dateTime)
        {
            string signal = MnetCommandsGenerator.McDcTimeSettingMonReq(address).RequestCommand;
            // dateTime is an out parameter, so it is always assigned even when parsing fails;
            // check the return value before using it.
            return MnetCommandsAnalyzer.McDcTimeSettingMonRes(_mtNetPack.MonManager.Polling(signal, address), out dateTime);
        }

        /// <summary>
        /// 通信：DC時計設定
        /// </summary>
        /// <param name="address"></param>
        /// <param name="settingTime"></param>
        /// <returns></returns>
        public bool SendTimeSetting(int address, DateTime settingTime)
        {
            // The set request comes from SetDateTime_DiscardingDayOfWeek, and its reply is checked
            // with DateTimeSetRes rather than with the monitor parser.
            string signal = MnetCommandsGenerator.SetDateTime_DiscardingDayOfWeek(address, settingTime).RequestCommand;
            return MnetCommandsAnalyzer.DateTimeSetRes(_mtNetPack.MonManager.Polling(signal, address));
        }
    }
}
