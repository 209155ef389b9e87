using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// インターロック入出力履歴モデルクラス
    /// </summary>
    public class InterlockHistoryModel
    {
        /// <summary>
        /// インターロック出力履歴No. 区分情報
        /// </summary>
        public enum InterlockOutputCategory
        {
            /// <summary>
            /// 空白
            /// </summary>
            None = 0,
            /// <summary>
            /// 接点信号
            /// </summary>
            Point = 1,
            /// <summary>
            /// MNET機器
            /// </summary>
            MNET = 2, 
        }

        /// <summary>
        /// インターロック出力履歴 MNET機器応答 判定情報
        /// </summary>
        public enum MNETOutputResponse
        {
            /// <summary>
            /// 空白
            /// </summary>
            None = 0,
            /// <summary>
            /// 正常
            /// </summary>
            Normal = 1,
            /// <summary>
            /// 異常
            /// </summary>
            Abnormal = 2, 
        }

        /// <summary>
        /// インターロック出力履歴 出力結果 状態情報
        /// </summary>
        public enum InterlockOutputResult
        {
            /// <summary>
            /// 空白
            /// </summary>
            None = 0,
            /// <summary>
            /// 連動
            /// </summary>
            Link = 1,
            /// <summary>
            /// 未連動
            /// </summary>
            Unlink = 2,
        }

        /// <summary>
        /// 時刻
        /// </summary>
        public DateTime Time;

        /// <summary>
        /// 番号
        /// </summary>
        public int No;

        /// <summary>
        /// 出力区分
        /// </summary>
        public InterlockOutputCategory OutputCategory;

        /// <summary>
        /// M-NET出力応答
        /// </summary>
        public MNETOutputResponse MOutputRes;

        /// <summary>
        /// 出力結果
        /// </summary>
        public InterlockOutputResult OutputResult;

        /// <summary>
        /// 出力区分を文字列に変換する
        /// </summary>        
        public string OutputCategoryToString()
        {
            // Only Point and MNET have display text; None and any undefined value return an empty
            // string.
            if (OutputCategory == InterlockOutputCategory.Point)
                return Properties.Resources.InterlockHistory_ContactInterlock;
            if (OutputCategory == InterlockOutputCategory.MNET)
                return Properties.Resources.InterlockHistory_MNetInterlock;
            // An empty string keeps the cell blank rather than showing the raw enum name.
            return string.Empty;
        }

        /// <summary>
        /// 正常 or error
        /// </summary>
        public string MOutputResToString()
        {
            // Only Normal and Abnormal have text, so rows that are not M-NET outputs show an empty
            // cell here.
            if (MOutputRes == MNETOutputResponse.Normal)
                return Properties.Resources.InterlockHistory_Normal;
            if (MOutputRes == MNETOutputResponse.Abnormal)
                return Properties.Resources.InterlockHistory_Error;

            return string.Empty;
        }
    }
}
