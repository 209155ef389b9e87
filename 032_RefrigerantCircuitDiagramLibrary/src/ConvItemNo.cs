namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// コンバートテーブルアイテムNoを示す定数
    /// </summary>
    public static class ConvItemNo
    {
        /// <summary>IC 1馬力 分岐数</summary>
        public const int IC_1_Branch = 18;
        /// <summary>IC 1馬力 過熱度（SH)</summary>
        public const int IC_1_SH = 6;
        /// <summary>IC 1馬力 過冷却度（SC)</summary>
        public const int IC_1_SC = 7;
    }
}
