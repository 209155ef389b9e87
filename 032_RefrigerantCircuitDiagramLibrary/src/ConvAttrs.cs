namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// 種類属性の値
    /// </summary>
    public static class ConvAttrs
    {
        /// <summary>室外ユニット</summary>
        public const string OC = "OC";
        /// <summary>PUMY室外ユニット</summary>
        public const string PUMY = "PUMY";
        /// <summary>室外ユニット(ビル)</summary>
        public const string OC_REF = "OCref";
        /// <summary>分岐ユニット</summary>
        public const string BC = "BC";
        /// <summary>2次冷媒ユニット(熱源水)</summary>
        public const string HB = "HB";
        /// <summary>2次冷媒ユニット(熱源水搬送)</summary>
        public const string HU = "HU";
        /// <summary>インドアユニット</summary>
        public const string IC = "IC";
        /// <summary>インドアユニット(HVRF)</summary>
        public const string IC_HVRF = "IC_HVRF";
        /// <summary>M系インドアユニット</summary>
        public const string M_series = "IC_Mseries";
        /// <summary>高圧バイパス付エネルギー回収ユニット</summary>
        public const string CE = "CE";
    }
}
