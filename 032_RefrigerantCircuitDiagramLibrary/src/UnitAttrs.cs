namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// ユニット属性値
    /// </summary>
    public static class UnitAttrs
    {
        #region -- 種類 --
        /// <summary>室外ユニット（OC)</summary>
        public const string OC = "OC";
        /// <summary>室外ユニット（OS)</summary>
        public const string OS = "OS";
        /// <summary>分岐ユニット（BC)</summary>
        public const string BC = "BC";
        /// <summary>冷媒切換ユニット（BS)</summary>
        public const string BS = "BS";
        /// <summary>熱源水搬送ユニット（HB)</summary>
        public const string HB = "HB";
        /// <summary>冷媒温度制御ユニット（HS)</summary>
        public const string HS = "HS";
        /// <summary>インドアユニット（HU)</summary>
        public const string HU = "HU";
        /// <summary>高負荷熱源水アシストユニット（HP)</summary>
        public const string HP = "HP";
        /// <summary>インドアユニット（IC)</summary>
        public const string IC = "IC";
        #endregion
    }
}
