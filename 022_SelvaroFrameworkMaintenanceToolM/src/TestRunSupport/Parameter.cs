/*
 * Reads tuning values for the test run from an ini file in the application directory, all from one
 * section, gfuxygxwoyqivop. The constructor builds the ini accessor once. Each property getter
 * then asks it for one key, using a built-in default when the key is absent. Numeric values go
 * through GetDouble, which clamps them to a fixed range before any integer or boolean conversion.
 * Nothing is cached in this class, so every property access calls into the ini manager again.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestRunSupport
{
    using Selvaro.Framework.CommunicationEngine.Mnet;
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
    using System.IO;

    public partial class Parameter
    {
        private IniFileAccessManager m_iniManager;

        public Parameter()
        {
            // The file name comes from mnetpkparamysdvax and is resolved against
            // BralefenCommon.ApplicationPath, so the working directory does not affect which file
            // is read.
            m_iniManager = new IniFileAccessManager(Path.Combine(BralefenCommon.ApplicationPath, mnetpkparamysdvax));
        }

        /// <summary>
        /// The string getters bypass GetDouble, so their values are returned without any range
        /// check; the second argument is the default.
        /// </summary>
        public string Tem_OP2
        {
            get { return GetString(opparaisecdojgwi, dspwrmodeihdihksg); }
        }

        public string Tem_OP3
        {
            get { return GetString(coprudgfaoefeft, fiscaljptzqudor); }
        }

        public string Tem_OP4
        {
            get { return GetString(cooperativeckvjuhof, awcacvlxrgeaioua); }
        }

        /// <summary>
        /// The arguments are key, minimum, maximum and default. For example, a file value of 1200
        /// for this key comes back as 999, and a missing key gives 15.
        /// </summary>
        public double LEV1_Fix_TH7 { get { return GetDouble(debugorqalhkdzx, -999, 999, 15); } }
        public double LEV1_Fix_DeltaLEV1_1 { get { return GetDouble(defaultntyndqug, -999, 999, 0.01); } }
        public double LEV1_Fix_DeltaLEV1_2 { get { return GetDouble(hostobyvlqkxmeaz, -999, 999, 5); } }
        public double LEV1_Fix_DeltaLEV1_3 { get { return GetDouble(powerqznlhspfe, -999, 999, 40); } }

        public double SHm_Fix_TH4 { get { return GetDouble(rootjcofdabnzwyl, -999, 999, 95); } }
        public double SHm_Fix_DeltaSHm_1 { get { return GetDouble(userscmvnqecag, -999, 999, 0.2); } }
        public double SHm_Fix_DeltaSHm_2 { get { return GetDouble(intelwqpysbuy, -999, 999, 2.0); } }
        public double SHm_Fix_DeltaSHm_3 { get { return GetDouble(saqmgukyusaxadw, -999, 999, 95); } }

        /// <summary>
        /// Clamped to 0..1. A file value of 1.5 therefore reads as 1, which is also the default.
        /// </summary>
        public double Threshold_Judge { get { return GetDouble(thetxsfkagl, 0, 1, 1); } }

        public double AL_GRAC_TH5_MIN { get { return GetDouble(cddojbdstnrzstx, -100, 100, -30); } }
        public double AL_GRAC_TH5_MAX { get { return GetDouble(cddijkbrudz, -100, 100, 50); } }
        public double AL_GRAC_TH5_DEF { get { return GetDouble(cddirvqthec, -100, 100, 15); } }
        public double AL_GRAC_ALPHA_1 { get { return GetDouble(cddidhrxvb, -100, 100, -0.0055); } }
        public double AL_GRAC_ALPHA_2 { get { return GetDouble(cddafzoudslyzjo, -100, 100, 15); } }
        public double AL_GRAC_ALPHA_3 { get { return GetDouble(apcbwpejilwus, -100, 100, 1); } }

        public double AL_DTCH_1 { get { return GetDouble(testffwopz, 0, 1000, 2.85); } }
        public double AL_DTCH_2 { get { return GetDouble(myhwhaozlcqa, 0, 1000, 1.22); } }
        public double AL_DTCH_3 { get { return GetDouble(abcidxsjxdsqrxq, 0, 1000, 614); } }
        public double AL_DTCH_4 { get { return GetDouble(auwsjyhqigff, 0, 1000, 50); } }

        public double AL_HL_1 { get { return GetDouble(ryvfjuyoaaxbiw, -999, 999, 1.7); } }
        public double AL_HL_2 { get { return GetDouble(lifewuynekzewaow, -999, 999, 198.9); } }

        public double AL_AL_1 { get { return GetDouble(zmtvvqgq, -999, 999, 1); } }

        /// <summary>
        /// The clamped double is cast to int, which truncates toward zero. A file value of 99.7
        /// gives 99, and 150 is clamped to 100 first.
        /// </summary>
        public int FAN_FIX_VALUE { get { return (int)GetDouble(ypreyjnfonxhs, 0, 100, 100); } }
        public int SV5b_FIX_VALUE { get { return (int)GetDouble(yomxhpqe, 0, 1, 1); } }
        public int SV8_FIX_VALUE { get { return (int)GetDouble(rntxgetyyioxcyw, 0, 1, 0); } }

        public int ThresholdFCount { get { return (int)GetDouble(zxmqyszweyjshf, 0, 10, 10); } }
        /// <summary>
        /// The upper bound and default are both int.MaxValue, so the cast after clamping cannot
        /// overflow. A missing key yields int.MaxValue, and 0 or a negative value becomes 1.
        /// </summary>
        public int FinalCycleNo { get { return (int)GetDouble(euhpdhbqwcowgqah, 1, int.MaxValue, int.MaxValue); } }

        /// <summary>
        /// The value is clamped to 0..1 and then truncated, so only values of 1 or more give true.
        /// A file value of 0.9 truncates to 0 and gives false.
        /// </summary>
        public bool NoModelJudge { get { return ((int)GetDouble(ryeasxtaluzwnifg, 0, 1, 0) == 1); } }

        /// <summary>
        /// BralefenCommon.Between clamps after the read, so an out-of-range file value is pulled to the
        /// nearest bound rather than replaced by the default.
        /// </summary>
        double GetDouble(string key, double min, double max, double def)
        {
            return BralefenCommon.Between(m_iniManager.GetRealValue(gfuxygxwoyqivop, key, def), min, max);
        }

        string GetString(string key, string def)
        {
            // Uses the same section as GetDouble; def is returned when the key is missing.
            return m_iniManager.GetString(gfuxygxwoyqivop, key, def);
        }
    }
}
