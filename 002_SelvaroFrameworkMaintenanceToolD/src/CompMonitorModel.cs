using System;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// コンプレッサモニタモデルクラス
    /// </summary>
    public class CompMonitorModel
    {
        #region フィールド

        /// <summary>
        /// 識別ID
        /// </summary>
        public String RequestID;

        /// <summary>
        /// ユニットアドレス
        /// </summary>
        public int UnitAdr;

        /// <summary>
        /// ユニットアトリビュート
        /// </summary>
        public int UnitAtr;

        /// <summary>
        /// 1コンプ運転時間積算
        /// </summary>
        public string No1Comp;

        /// <summary>
        /// 2コンプ運転時間積算
        /// </summary>
        public string No2Comp;

        /// <summary>
        /// 3コンプ運転時間積算
        /// </summary>
        public string No3Comp;

        /// <summary>
        /// 監視日時
        /// </summary>
        public DateTime Monitordate;

        /// <summary>
        /// 備考
        /// </summary>
        public string Comment;

        #endregion
    }
}
