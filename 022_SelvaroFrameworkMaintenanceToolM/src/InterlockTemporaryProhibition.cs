using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// インターロックの一時的禁止クラス
    /// </summary>
    public class InterlockTemporaryProhibition
    {

        /// <summary>
        /// メンテナンスツールライブラリ
        /// </summary>
        MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">メンテナンスツールライブラリ</param>
        public InterlockTemporaryProhibition(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 一時停止情報取得
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="chStatus">チャンネル毎の禁止状態</param>
        /// <returns>true = 成功 false = 失敗</returns>
        public bool SendProhibitionSettingStatusMonitor(int addr, ref ProhibitionStatusModel[] chStatus)
        {

            // The analyzer fills chStatus through ref, so the array the caller passes in may be
            // replaced or overwritten.
            return MnetCommandsAnalyzer.OperationProhibitionMonReqRes(_mtNetPack.MonManager.Polling(MnetCommandsGenerator.OperationProhibitionMonReq(addr).RequestCommand, addr), ref chStatus);
        }

        /// <summary>
        /// インターロック運転禁止設定を送信する
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="chStatus">チャンネル毎の禁止状態</param>
        /// <returns>true = 成功 false = 失敗</returns>
        public bool SendInterlockOperationProhibition(int addr,ProhibitionStatusModel[] chStatus)
        {

             // The whole per-channel array goes out in one request, so every channel is sent,
             // including any left as None.
             return MnetCommandsAnalyzer.OperationProhibitionReqRes(_mtNetPack.MonManager.Polling(MnetCommandsGenerator.OperationProhibitionReq(addr, chStatus).RequestCommand, addr));
        }
    }
}
