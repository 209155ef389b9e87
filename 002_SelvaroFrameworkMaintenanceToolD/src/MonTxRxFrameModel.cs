using System;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// モニタ送受信フレーム情報のデータモデルを表すクラス
    /// </summary>
    public class MonTxRxFrameModel : LumpDbModel
    {
        /// <summary>一連No</summary>
        public short No;
        /// <summary>送信フレーム</summary>
        public string TxFrame;
        /// <summary>受信フレーム</summary>
        public string RxFrame;
        /// <summary>更新時刻</summary>
        public DateTime Updated;
    }
}
