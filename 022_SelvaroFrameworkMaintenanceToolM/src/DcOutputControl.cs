/*
 * Reads and sets the run state of DC output channels on one device. Each method builds a request
 * from the address (for setting, also from the per-channel state array), polls it through the
 * injected library's MonManager, and lets the analyzer judge the reply. The monitor call gives the
 * caller's array to the analyzer by ref, while the set call only reports success.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
   /// <summary>
   /// DC出力運転操作クラス
   /// </summary>
    public class DcOutputControl
    {
        public DcOutputControl(MainteToolNetLibrary mtNetPack){
            _mtNetPack = mtNetPack;
        }

        private MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// 通信：DC出力運転操作モニタ要求
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="chState"></param>
        /// <returns></returns>
        public bool SendDcOutputOperationMonitor(int addr, ref DcOperationOutputStatusModel[] chState)
        {
            // chState is passed by ref so that the analyzer can fill or replace the caller's array
            // from the reply.
            string responseData = _mtNetPack.MonManager.Polling(MnetCommandsGenerator.DcOutputOperationMonReq(addr).RequestCommand, addr);
            return MnetCommandsAnalyzer.DcOutputOperationMonReqRes(responseData, ref chState);
        }

        /// <summary>
        /// 通信：DC出力運転操作要求
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="chStateSetting"></param>
        /// <returns></returns>
        public bool SendDcOutputOperation(int addr, DcOperationOutputStatusModel[] chStateSetting)
        {
            string responseData = _mtNetPack.MonManager.Polling(MnetCommandsGenerator.DcOutputOperationReq(addr, chStateSetting).RequestCommand, addr);
            return MnetCommandsAnalyzer.DcOutputOperationReqRes(responseData);
        }
    }

}
