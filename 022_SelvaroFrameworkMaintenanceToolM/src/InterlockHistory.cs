/*
 * Reads and clears the interlock input/output history of the unit at one address through the
 * maintenance library's monitor manager. For each request, the command generator builds it,
 * polling the address sends it, and the analyzer parses the reply. Reading walks history entries
 * one request at a time and appends each parsed record to the caller's list.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// インターロック入出力履歴クラス
    /// </summary>
    public class InterlockHistory
    {
        /// <summary>
        /// メンテナンスツールライブラリ
        /// </summary>
        MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">メンテナンスツールライブラリ</param>
        public InterlockHistory(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// インターロック入出力履歴モニタを送信する
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="data">履歴一覧</param>
        /// <returns>true = 成功 false = 失敗</returns>
        public bool SendInterlockOutputHistoryMonitor(int addr, ref List<InterlockHistoryModel> data)
        {
            // MAX100件取得する。
            for (int i = 0; i < 100; i++)
            {
                // The loop index is sent as the history entry number, so entries 0 to 99 are
                // requested in order, one round trip each.
                string resp = _mtNetPack.MonManager.Polling(MnetCommandsGenerator.InterlockHistoryMonReq(addr, i).RequestCommand,addr);
                // A fresh model is created for each entry because the analyzer fills it through
                // ref and may set it to null.
                InterlockHistoryModel model = new InterlockHistoryModel();

                // モニタ要求の結果を取得する。
                if (MnetCommandsAnalyzer.InterlockHistoryMonReqRes(resp, ref model))
                {
                    // 正常にReadできていれば、追加する。
                    if (model == null)
                    {
                        // A parsed reply that leaves the model null ends the read early, and the
                        // method still returns true.
                        break;
                    }
                    // The list is appended to and never cleared, so entries already in it stay,
                    // and on a later failure the partial results remain.
                    data.Add(model);
                }
                else
                {
                    // 失敗したら、処理を中断
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// インターロック入出力履歴クリアを送信する
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="attr">機種属性情報</param>
        /// <returns>true = 成功 false = 失敗</returns>
        public bool SendInterlockOutputHistoryClear(int addr, MCDDCAttribute attr)
        {

            return MnetCommandsAnalyzer.InterlockHistoryResetReqRes(_mtNetPack.MonManager.Polling(MnetCommandsGenerator.InterlockHistoryResetReq(addr, attr).RequestCommand, addr));
        }
    }
}
