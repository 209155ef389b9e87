namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ユニット属性テーブル
    /// </summary>
    internal class UnitAtrTbl
    {
        /*---------------------------------------------------------------------*/
        // フィールド
        /*---------------------------------------------------------------------*/
        public int No = 999;                // モニターファイルNo.
        /// <summary>
        /// Every int field starts at 999 and every string at an empty string, so a 999 left after
        /// loading means that column was never filled in.
        /// </summary>
        public string TypeName = "";      // 型名
        public int Atr = 999;               // 歴データ属性
        public int Kisyu = 999;           // 機格 MtNET_G20/23等
        public int TypeCode = 999;          // 型格
        public int Place = 999;             // 特別な場所(CDU室内ユニット搭載)
        public int MSpec = 999;             // m仕様有無
        public string SWVerMin = "";      // ソフトバージョンMIN
        public string SWVerMax = "";      // ソフトバージョンMAX

        /// <summary>
        /// ソフトバージョン(任意)
        /// </summary>
        public string SWVerSub = "";

        public string SubNo = "";
        public string KisyuLabel = "";      // 機格表示

        /// <summary>
        /// モニタファイル名
        /// </summary>
        public string MonFileName = "";
        /// <summary>
        /// By the existing note, 0 marks an error, and 1 to 2003 select a print line file.
        /// </summary>
        public int DispLineCount = 999;     // プリント行データ 0：エラー　1～2003：ファイル名
        public string DispUnitType = "";  // 機格(型名取得用)  //単系統機種顔指定方法　で使用する情報

        /// <summary>
        /// 直前エラーテーブルファイル名
        /// </summary>
        public string PreErrorFileName = "";

        /// <summary>
        /// By the existing note, 0 is a first-generation model and 1 a second-generation model. The
        /// 999 default is neither value.
        /// </summary>
        public int UnitGeneration = 999;    // ユニット世代(0：1世代機種 1：2世代機種)
    }
}
