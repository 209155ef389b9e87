using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ユニットモデル
    /// </summary>
    public class TextConverUnitModel
    {
        /// <summary>
        /// ユニットアドレス
        /// </summary>
        public int Address { get; set; }

        /// <summary>
        /// ユニット名称
        /// </summary>
        public string AttributeName { get; set; }
    }

    /// <summary>
    /// ヘッダーモデル
    /// </summary>
    public class TextConvertHeaderModel
    {
        /// <summary>
        /// 開始時刻
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 終了時刻
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// ユニット数
        /// </summary>
        public int UnitCount { get; set; }

        /// <summary>
        /// レコード数
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// サンプリング間隔
        /// </summary>
        public int Interval { get; set; }
    }

    /// <summary>
    /// DataTitleモデル
    /// </summary>
    public class TextConvertDataTitleModel
    {
        /// <summary>
        /// アドレス
        /// </summary>
        public int Adress { get; set; }

        /// <summary>
        /// ユニット名
        /// </summary>
        public string AttributeName { get; set; }

        /// <summary>
        /// データ項目名
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// 出力データのTbl座標
        /// </summary>
        internal int DispTblPos { get; set; }
    }

    /// <summary>
    /// Dataモデル
    /// </summary>
    public class TextConvertDataModel
    {
        /// <summary>
        /// サンプリング時刻
        /// </summary>
        public DateTime txTime { get; set; }

        /// <summary>
        /// レコード番号
        /// </summary>
        public int Record { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        public string[] Values { get; set; }
    }
}
