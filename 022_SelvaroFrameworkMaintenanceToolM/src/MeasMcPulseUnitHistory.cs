using System;
using System.Collections.Generic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// MeasMC CHパルス単価変更履歴モニタークラス
    /// </summary>
    public class MeasMcPulseUnitHistory
    {
        /// <summary>
        /// CH数
        /// </summary>
        public const int CH_NUM = 4;

        /// <summary>
        /// The monitor polls through this instance, so it must be set before any history read.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack = null;

        /// <summary>
        /// MeasMC CHパルス単価変更履歴モニタークラス
        /// </summary>
        /// <param name="mtNetPack">MainteToolNet実装クラスのインスタンス</param>
        public MeasMcPulseUnitHistory(MainteToolNetLibrary mtNetPack)
        {
            // The polling manager is reached through this reference on every read, so a null here
            // fails on the first read.
            this._mtNetPack = mtNetPack;
        }

        /// <summary>
        /// CHパルス単価変更履歴モニタ
        /// </summary>
        /// <param name="addr">ユニットアドレス</param>
        /// <param name="data">MeasMC CHパルス単価変更履歴レコード</param>
        /// <returns>モニタ結果</returns>
        public bool SendPulseUnitHistoryMonitor(int addr, ref List<PulseUnitHistoryModel> data)
        {
            // 10世代の履歴を順次モニタする
            for (int i = 0; i < 10; i++)
            {
                // 10世代のモニタアドレスをセットしたモニタコマンドを作成する
                var request = MnetCommandsGenerator.PulseUnitHistoryMonReq(addr, i).RequestCommand;

                // 注目アドレス向けにモニタを投げ、返信があれば記録する
                var response = _mtNetPack.MonManager.Polling(request, addr);

                // MeasMC CHパルス単価変更履歴解析結果
                PulseUnitHistoryModel analytic = new PulseUnitHistoryModel();

                // MeasMC CHパルス単価変更履歴モニタ
                if (MnetCommandsAnalyzer.PulseUnitHistoryMonReqRes(response, ref analytic))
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
    /// MeasMC CHパルス単価変更履歴解析結果クラス
    /// </summary>
    public class PulseUnitHistoryModel
    {
        /// <summary>
        /// 日時
        /// </summary>
        public DateTime Time;
        /// <summary>
        /// CH番号
        /// </summary>
        public int ChNo;
        /// <summary>
        /// パルス単価
        /// </summary>
        public double PulseUnit;

        /// <summary>
        /// CH番号 文字列化する
        /// </summary>
        /// <returns></returns>
        public string ChNoToStr()
        {
            // 0はCHのない状態　記録なし状態か発電端の変更記録=CH無しはありえない
            if (ChNo == 0)
                return "";

            // "CH1"～"CH4"
            return Properties.Resources.CaptionCh + ChNo.ToString();
        }
    }
}
