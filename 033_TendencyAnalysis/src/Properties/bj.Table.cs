using System.Text;

namespace TendencyAnalysis.Properties
{
    // The table xh and its encoding xi are not in the checkout. They are declared here with the
    // types the accessors cast them to and without text, so every accessor fails (the byte
    // ranges are past the end of the empty table) and a job that needs one of these strings
    // stops there. The accessors below are called by the code but declared nowhere; their byte
    // ranges are unknown, so they fail the same way.
    internal sealed partial class bj
    {
        private static readonly object xh = new byte[0];
        private static readonly object xi = Encoding.UTF8;

        private static string Missing() { return ((Encoding)xi).GetString((byte[])xh, 0, 1); }

        internal static string aey() { return Missing(); }
        internal static string anp() { return Missing(); }
        internal static string anv() { return Missing(); }
        internal static string aod() { return Missing(); }
        internal static string aoe() { return Missing(); }
        internal static string aof() { return Missing(); }
        internal static string aov() { return Missing(); }
        internal static string apb() { return Missing(); }
        internal static string apc() { return Missing(); }
        internal static string aqw() { return Missing(); }
        internal static string yo() { return Missing(); }
        internal static string zk() { return Missing(); }
    }
}
