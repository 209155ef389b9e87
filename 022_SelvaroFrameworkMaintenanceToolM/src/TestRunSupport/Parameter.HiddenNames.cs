using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestRunSupport
{
    public partial class Parameter
    {
        // The settings file name, its section and keys are hidden strings whose table the checkout
        // lacks: each name fails the way a hidden-string accessor fails when its slice is absent.
        private static string NotInTable()
        {
            // Every name below throws this on each read, so code that asks for a settings name
            // stops here instead of going on with an empty or default name.
            throw new ArgumentOutOfRangeException(nameof(Parameter));
        }

        /// <summary>
        /// These are expression-bodied properties, so they are evaluated on every access and the
        /// throw repeats on each read.
        /// </summary>
        private static string abcidxsjxdsqrxq => NotInTable();
        private static string apcbwpejilwus => NotInTable();
        private static string auwsjyhqigff => NotInTable();
        private static string awcacvlxrgeaioua => NotInTable();
        private static string cddafzoudslyzjo => NotInTable();
        private static string cddidhrxvb => NotInTable();
        private static string cddijkbrudz => NotInTable();
        private static string cddirvqthec => NotInTable();
        private static string cddojbdstnrzstx => NotInTable();
        private static string cooperativeckvjuhof => NotInTable();
        private static string coprudgfaoefeft => NotInTable();
        private static string debugorqalhkdzx => NotInTable();
        private static string defaultntyndqug => NotInTable();
        private static string dspwrmodeihdihksg => NotInTable();
        private static string euhpdhbqwcowgqah => NotInTable();
        private static string fiscaljptzqudor => NotInTable();
        private static string gfuxygxwoyqivop => NotInTable();
        private static string hostobyvlqkxmeaz => NotInTable();
        private static string intelwqpysbuy => NotInTable();
        private static string lifewuynekzewaow => NotInTable();
        private static string mnetpkparamysdvax => NotInTable();
        private static string myhwhaozlcqa => NotInTable();
        private static string opparaisecdojgwi => NotInTable();
        private static string powerqznlhspfe => NotInTable();
        private static string rntxgetyyioxcyw => NotInTable();
        private static string rootjcofdabnzwyl => NotInTable();
        private static string ryeasxtaluzwnifg => NotInTable();
        private static string ryvfjuyoaaxbiw => NotInTable();
        private static string saqmgukyusaxadw => NotInTable();
        private static string testffwopz => NotInTable();
        private static string thetxsfkagl => NotInTable();
        private static string userscmvnqecag => NotInTable();
        private static string yomxhpqe => NotInTable();
        private static string ypreyjnfonxhs => NotInTable();
        private static string zmtvvqgq => NotInTable();
        private static string zxmqyszweyjshf => NotInTable();
    }
}
