namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Hidden-string table of the tips dialog (part names and captions; missing from the checkout).
    /// The text is left out, so each field stays null and a job that needs one of these strings
    /// stops there.
    /// </summary>
    internal sealed class TipsDialogResource
    {
        internal static readonly string Label_en;
        internal static readonly string Label_ja;
        internal static readonly string Name_en;
        internal static readonly string Name_ja;
        internal static readonly string Unit_en;
        internal static readonly string Unit_ja;
        internal static readonly string TglLabel;
        internal static readonly string TglName;
        internal static readonly string TglUnit;
        internal static readonly string TglPointLabel;
        internal static readonly string TglPointName;
        internal static readonly string TglPointUnit;
        internal static readonly string TglPointExplain;
    }
}
