/*
 * Keeps the chosen culture name and applies it to the current thread's formatting and UI cultures;
 * DBLanguage and IsTypeConversionEnabled compare the stored name against one fixed value.
 */
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using DataAnalysisSupport.Forms;

namespace DataAnalysisSupport.Managers
{
    public static class CultureManager
    {
        public const string JA_JP = "ja-JP";
        public const string EN_US = "en-US";

        private static string Culture { get; set; }

        public static string DBLanguage
        {
            get { return (Culture == cs.aia() ? cs.aic() : cs.aib()); }
        }
        public static bool IsTypeConversionEnabled
        {
            get { return Culture == cs.aia(); }
        }

        public static void SetCulture(string culture)
        {
            // Stored before any CultureInfo is built, so an unknown name that makes the
            // constructor throw still changes Culture.
            Culture = culture;

            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
        }
    }
}
