/*
 * Sends reset requests for the DC output or DC input operation time and start count of one channel
 * on one device, and returns whether the reply counts as a success. Each method builds a session
 * with the command generator, polls its request text through the shared MonManager of the injected
 * library object, and passes the reply text to the analyzer. OperationTimeResetModel only carries
 * one flag for output and one for input.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// DC出力運転時間リセットクラス
    /// </summary>
    public class DcOperationTimeReset
    {
        /// <summary>
        /// Library object whose MonManager does all the polling; it is not null-checked, so a null
        /// here fails on the first send.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;

        public DcOperationTimeReset(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 通信：DC出力 運転時間／起動回数リセット要求
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        public bool SendOutputOperationTimeReset(int addr, int chNo)
        {
            SessionInfo session = MnetCommandsGenerator.OperationTimeResetReq(addr, TimeCategory.Output, chNo);
            string responseData = _mtNetPack.MonManager.Polling(session.RequestCommand, addr);
            return MnetCommandsAnalyzer.OperationTimeResetReqRes(responseData);
        }

        /// <summary>
        /// 通信：DC入力 運転時間／起動回数リセット要求
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        public bool SendInputOperationTimeReset(int addr, int chNo)
        {
            // Same round trip as the output reset; only TimeCategory.Input differs.
            SessionInfo session = MnetCommandsGenerator.OperationTimeResetReq(addr, TimeCategory.Input, chNo);
            string responseData = _mtNetPack.MonManager.Polling(session.RequestCommand, addr);
            return MnetCommandsAnalyzer.OperationTimeResetReqRes(responseData);
        }
    }

    /// <summary>
    /// DC出力運転時間リセットモデルクラス
    /// </summary>
    public class OperationTimeResetModel
    {
        //DC出力
        public bool OutputTime;

        //DC入力
        public bool InputTime;
    }

}
