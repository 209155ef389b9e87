namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// コンバートテーブル
    /// </summary>
    internal class ConvTbl
    {
        /// <summary>
        /// Every field stays null or zero until it is assigned, because the constructor sets
        /// nothing.
        /// </summary>
        public string Name;                       // ワード名
        public int Dsp1PosY;                         // Y座標
        public int Dsp1PosX;                          // X座標
        public int Dsp5PosX;                          // X座標
        public string DspFlg;                     // 表示フラグ : ※使ってない？
        public string PreErrFlg;                  // PreError内の表示フラグ : ※使ってない？
        public string GraphFlg;                   // GraphError内の表示フラグ ※使ってない？
        public string TextFlg;                    // 参照テーブル名 ※使ってない？
        public bool ThreshFlg;                    // False:すべてのワードで実施/True:Offのワードでは実施しない。 ※使ってない？
        /// <summary>
        /// The existing comments for SpredDisp and GraphDisp look swapped: the colour ranges are
        /// written on GraphDisp. Go by how callers use each field, not by its label.
        /// </summary>
        public string SpredDisp;                  // Spreadの着色判定フラグ
        public string GraphDisp;                  // Spread表示文字列 1～1:色無し、2～3:Gray表示、4～5:Lime表示、6～8:Olive、9:Red

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConvTbl()
        {
        }
    }
}
