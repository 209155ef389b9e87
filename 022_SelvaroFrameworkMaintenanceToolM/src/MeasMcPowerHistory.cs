/*
 * Reads the unit's stop/start history one generation at a time and collects each parsed record
 * into the caller's list. For each index from 0 to 19 it builds a request, polls it through the
 * shared MonManager and passes the reply to the analyzer. The analyzer either fails, fills a
 * record, or sets the model to null. A null model ends the walk early with true. A failed parse
 * returns false but keeps the records already added, and the caller's list must be non-null.
 * PowerHistoryModel holds one record's time and event kind and turns the kind into display text.
 */
using System.Collections.Generic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// MeasMC停止・起動履歴モニタークラス
    /// </summary>
    public class MeasMcPowerHistory
    {
        /// <summary>
        /// Provides the MonManager used for every poll and is assigned only in the constructor.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack = null;

        /// <summary>
        /// MeasMC停止・起動履歴モニタークラス
        /// </summary>
        /// <param name="mtNetPack">MainteToolNet実装クラスのインスタンス</param>
        public MeasMcPowerHistory(MainteToolNetLibrary mtNetPack)
        {
            this._mtNetPack = mtNetPack;
        }

        /// <summary>
        /// MeasMC停止・起動履歴モニタ
        /// </summary>
        /// <param name="addr">ユニットアドレス</param>
        /// <param name="data">MeasMC停止・起動履歴レコード</param>
        /// <returns>モニタ結果</returns>
        public bool SendPowerHistoryMonitor(int addr, ref List<PowerHistoryModel> data)
        {
            // 20世代の履歴を順次モニタする
            for (int i = 0; i < 20; i++)
            {
                // 20世代のモニタアドレスをセットしたモニタコマンドを作成する
                var request = MnetCommandsGenerator.PowerHistoryMonReq(addr, i).RequestCommand;

                // 注目アドレス向けにモニタを投げ、返信があれば記録する
                var response = _mtNetPack.MonManager.Polling(request, addr);

                // 停止起動履歴解析結果
                PowerHistoryModel analytic = new PowerHistoryModel();

                // MeasMC停止・起動履歴モニタ
                if (MnetCommandsAnalyzer.PowerHistoryMonReqRes(response, ref analytic))
                {
                    // 履歴を1世代分読み終わった（データが存在しない）
                    if (analytic == null)
                    {
                        // はい、処理正常完了
                        return true;
                    }

                    // 1世代分読み終わってないならデータ確保
                    data.Add(analytic);
                }
                else
                {
                    // いいえ、処理異常完了
                    return false;
                }
            }

            // はい、処理正常完了
            return true;
        }
    }

    /// <summary>
    /// MeasMC停止・起動履歴解析結果クラス
    /// </summary>
    public class PowerHistoryModel
    {
        /// <summary>
        /// 事象
        /// </summary>
        public enum PowerFailureReturn
        {
            /// <summary>
            /// なし
            /// </summary>
            None,
            /// <summary>
            /// 停止
            /// </summary>
            PowerFailure,
            /// <summary>
            /// 起動
            /// </summary>
            PowerReturn
        }

        /// <summary>
        /// 日時
        /// </summary>
        public DateTime Time;
        /// <summary>
        /// 主電源状態
        /// </summary>
        public PowerFailureReturn PowerCategory;

        /// <summary>
        /// MeasMC停止・起動履歴解析結果クラス
        /// </summary>
        public PowerHistoryModel()
        {
        }

        /// <summary>
        /// 操作内容 文字列化する
        /// </summary>
        /// <returns></returns>
        public string PowerCategoryToString()
        {
            // None, and any value outside the two named cases, yields an empty string instead of a
            // resource text.
            if (PowerCategory == PowerFailureReturn.PowerFailure)
                return Resources.MeasMcPowerHistoryForm_PowerFailure;

            if (PowerCategory == PowerFailureReturn.PowerReturn)
                return Resources.MeasMcPowerHistoryForm_PowerRestoration;

            return "";
        }

    }

}
