namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// Hidden-string table of attribute codes and format strings (missing from the checkout).
    /// The text is left out. DefAttributeCode members stand in case labels, so each must be a
    /// distinct constant: each holds a NUL character and its own member name, a value no data can
    /// hold, so no data matches them and a job that needs one of these strings stops there.
    /// DefString members are null.
    /// </summary>
    internal static class Define
    {
        internal static class DefAttributeCode
        {
            internal const string BC = "\0" + nameof(BC);
            internal const string BCBS = "\0" + nameof(BCBS);
            internal const string HBC_HBS = "\0" + nameof(HBC_HBS);
            internal const string ITEM_1PORTIC = "\0" + nameof(ITEM_1PORTIC);
            internal const string ITEM_FLOWCTRL = "\0" + nameof(ITEM_FLOWCTRL);
            internal const string LIPVALVE = "\0" + nameof(LIPVALVE);
            internal const string MainFan = "\0" + nameof(MainFan);
            internal const string RefSelector1 = "\0" + nameof(RefSelector1);
            internal const string RefSelector2 = "\0" + nameof(RefSelector2);
            internal const string SC = "\0" + nameof(SC);
            internal const string SCFLOW = "\0" + nameof(SCFLOW);
            internal const string SH = "\0" + nameof(SH);
            internal const string SV = "\0" + nameof(SV);
        }

        internal static class DefString
        {
            internal static readonly string IC_No_Format;
            internal static readonly string ItemID_ToString;
        }
    }
}
