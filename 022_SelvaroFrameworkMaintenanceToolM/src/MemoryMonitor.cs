/*
 * Reads one unit memory address on request and returns both the parsed value and a record of the
 * exchange. The request is polled once through the shared MonManager, and the reply is upper-cased
 * and stored in a ManualCommandModel together with the request before being parsed.
 */
using System;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ユニットメモリモニタクラス
    /// </summary>
    public class MemoryMonitor
    {
        private MainteToolNetLibrary _mtNetPack = null;

        public MemoryMonitor(MainteToolNetLibrary mtNetPack)
        {
            this._mtNetPack = mtNetPack;
        }

        /// <summary>
        /// ユニットメモリモニタ
        /// </summary>
        /// <param name="unitAddr">ユニットアドレス</param>
        /// <param name="memAddr">ユニットメモリアドレス</param>
        /// <param name="monResult">ユニットメモリ値</param>
        /// <param name="trxModel">送受コマンドモデル</param>
        /// <returns></returns>
        public bool SendMonitor( int unitAddr, string memAddr, out string monResult, out ManualCommandModel trxModel )
        {
            // Assigned at the start so the out parameter is set before anything else runs.
            trxModel = null;

            var request = MnetCommandsGenerator.MemoryMonReq( unitAddr, memAddr ).RequestCommand;

            // 注目アドレス向けにモニタを投げ、変換が成功したかどうかに関わらず、返信の最終状態は送受コマンドモデルに残す
            var response = _mtNetPack.MonManager.Polling( request, unitAddr ).ToUpper();
            // Built from the unit address, MonManager.SelfMnetAddress and the request text.
            // RxCommands then receives the upper-cased reply as a one-element array.
            trxModel = new ManualCommandModel( unitAddr, _mtNetPack.MonManager.SelfMnetAddress, request );
            trxModel.RxCommands = new[] { response };

            // monResult comes only from the analyzer, and its success flag is returned as is. The
            // analyzer only ever sees the upper-cased reply text.
            return MnetCommandsAnalyzer.MemoryMonReqRes( response, out monResult );
        }
    }
}
