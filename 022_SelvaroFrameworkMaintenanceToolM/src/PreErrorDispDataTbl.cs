namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// 直前エラー表示テーブルクラス
    /// </summary>
    /// <remarks>任意階層で使用する用途</remarks>
    public class PreErrorDispDataTbl
    {
        /// <summary>
        /// テーブルファイル番号
        /// </summary>
        /// <remarks>階層</remarks>
        public long TableNo;

        /// <summary>
        /// 番号
        /// </summary>
        public long ItemNo;

        /// <summary>
        /// 表示名
        /// </summary>
        public string DispDataName;

        /// <summary>
        /// 通信フレーム番号
        /// </summary>
        public int TxFrameTblNo;

        /// <summary>
        /// 読取り開始位置
        /// </summary>
        public int ReadPoint;

        /// <summary>
        /// 読み取りデータバイト数
        /// </summary>
        public int DataByte;

        /// <summary>
        /// 通信パターン番号
        /// </summary>
        public int TrnPtrn;

        /// <summary>
        /// 表示パターン番号
        /// </summary>
        public int DispPtrn;

        /// <summary>
        /// 表示行(Y座標)
        /// </summary>
        public int DispPosY;

        /// <summary>
        /// 変換テーブル有無
        /// </summary>
        /// <remarks>有の場合にプロパティ名DispDataを使用する</remarks>
        public bool ConversionTbl;

        /// <summary>
        /// 履歴データ
        /// </summary>
        public List<string> DispData;
    }

}
