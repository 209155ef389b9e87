namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Hidden-string table of the conversion-table names (missing from the checkout).
    /// The byte table behind these fields is not in the checkout: the text is left out, so each
    /// field stays null and a job that needs one of these strings stops there.
    /// </summary>
    internal sealed class MTTX
    {
        internal static readonly string aje;
        internal static readonly string aoy;
        internal static readonly string apw;
        internal static readonly string apx;
        internal static readonly string apy;
        internal static readonly string apz;
        internal static readonly string aqa;
        internal static readonly string aqb;
        internal static readonly string cmd_1;
        internal static readonly string eark;
        internal static readonly string earl;
        internal static readonly string earm;
        internal static readonly string earn;
        internal static readonly string earo;
        internal static readonly string earp;
        internal static readonly string earq;
        internal static readonly string earr;
        internal static readonly string earv;
        internal static readonly string earw;
        internal static readonly string earx;
        internal static readonly string eary;
        internal static readonly string earz;
        internal static readonly string easa;
        internal static readonly string easb;
        internal static readonly string easc;
        internal static readonly string easd;
        internal static readonly string ease;
        internal static readonly string easf;
        internal static readonly string easg;
        internal static readonly string eash;
        internal static readonly string easi;
        internal static readonly string easj;
        internal static readonly string eask;
        internal static readonly string easl;
        internal static readonly string gh;
        internal static readonly string gk;
        internal static readonly string wx_mask_conv_csv;
        internal static readonly string yt;
    }
}
