namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Hidden-string accessor of this library (missing from the checkout).
    /// The byte table behind these accessors is not in the checkout: the text is left out, so each
    /// returns null and a job that needs one of these strings stops there.
    /// </summary>
    internal sealed class ek
    {
        /// <summary>
        /// Every accessor here returns null on each call, and they share no state, so call order
        /// does not matter. == comparison and string concatenation accept the null. Calling a
        /// member on the result throws NullReferenceException.
        /// </summary>
        internal static string agh() { return null; }
        internal static string agm() { return null; }
        internal static string agw() { return null; }
        internal static string agx() { return null; }
        internal static string agy() { return null; }
        internal static string agz() { return null; }
        internal static string aha() { return null; }
        internal static string ahb() { return null; }
        internal static string ahc() { return null; }
        internal static string ahd() { return null; }
        internal static string ahe() { return null; }
        internal static string ais() { return null; }
        internal static string ait() { return null; }
        internal static string aiu() { return null; }
        internal static string aiv() { return null; }
        internal static string aix() { return null; }
        internal static string aiy() { return null; }
        internal static string aiz() { return null; }
        internal static string aja() { return null; }
        internal static string ajb() { return null; }
        internal static string ajc() { return null; }
        internal static string ajd() { return null; }
        internal static string aje() { return null; }
        internal static string ajg() { return null; }
        internal static string ajh() { return null; }
        internal static string aji() { return null; }
        /// <summary>
        /// Same rule as above: each of these returns null.
        /// </summary>
        internal static string ale() { return null; }
        internal static string alf() { return null; }
        internal static string alg() { return null; }
        internal static string alh() { return null; }
        internal static string ali() { return null; }
        internal static string aol() { return null; }
        internal static string aom() { return null; }
        internal static string aon() { return null; }
        internal static string aoo() { return null; }
        internal static string aop() { return null; }
        internal static string aoq() { return null; }
        internal static string aor() { return null; }
        internal static string aos() { return null; }
        internal static string aot() { return null; }
        internal static string aou() { return null; }
        internal static string aov() { return null; }
    }
}
