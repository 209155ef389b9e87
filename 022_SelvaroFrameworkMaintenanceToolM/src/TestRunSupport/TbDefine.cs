namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestRunSupport
{
    /// <summary>
    /// Texts of the test-run support log and CSV output (TestRunSupportLib). The checkout lacks them: the
    /// file extension, encoding, column separator and the result and infinity marks are written from how
    /// the output uses them; every log line holds its own name, followed by a place for each value the
    /// log formats into it. TEM_MONITOR_OP2_DEFAULT, the default sub-command of the temperature monitor
    /// (Parameter.Tem_OP2), is not in the checkout either and holds its own name.
    /// </summary>
    public static class TbDefine
    {
        /// <summary>
        /// The number of places must match the values passed when the line is formatted:
        /// string.Format throws FormatException when a place has no value, and ignores extra
        /// values.
        /// </summary>
        public const string ALREP = nameof(ALREP) + " {0} {1} {2}";
        public const string AL_AL = nameof(AL_AL); // Init also formats it with no values (a heading), so it takes none
        public const string AL_AL_CF = nameof(AL_AL_CF) + " {0}";
        public const string AL_DALFS = nameof(AL_DALFS) + " {0} {1} {2}";
        public const string AL_DTCH = nameof(AL_DTCH);
        public const string AL_DTCH_EFF = nameof(AL_DTCH_EFF) + " {0}";
        public const string AL_DTCH_ETA = nameof(AL_DTCH_ETA) + " {0}";
        public const string AL_DTCH_IHPE = nameof(AL_DTCH_IHPE) + " {0}";
        public const string AL_DTCH_ZETA = nameof(AL_DTCH_ZETA) + " {0}";
        public const string AL_ERROR = nameof(AL_ERROR) + " {0}";
        public const string AL_GRAC_ALPHA = nameof(AL_GRAC_ALPHA);
        public const string AL_GRAC_TH5 = nameof(AL_GRAC_TH5) + " {0} {1} {2}";
        /// <summary>
        /// The last letter here and in the next two names is Greek, not Latin, so AL_GRAC_Α and
        /// AL_GRAC_ALPHA are separate constants.
        /// </summary>
        public const string AL_GRAC_Α = nameof(AL_GRAC_Α) + " {0}";
        public const string AL_GRAC_Β = nameof(AL_GRAC_Β) + " {0}";
        public const string AL_GRAC_Γ = nameof(AL_GRAC_Γ) + " {0}";
        public const string AL_HL = nameof(AL_HL); // Init also formats it with no values (a heading), so it takes none
        /// <summary>
        /// Θ and Λ are Greek letters, so these names must be typed with those exact characters.
        /// </summary>
        public const string AL_HL_ΘAND = nameof(AL_HL_ΘAND) + " {0}";
        public const string AL_HL_ΛAND = nameof(AL_HL_ΛAND) + " {0}";
        public const string AL_ICPH1 = nameof(AL_ICPH1) + " {0} {1} {2} {3} {4} {5} {6}";
        public const string AL_ICPH2 = nameof(AL_ICPH2) + " {0} {1} {2} {3}";
        public const string AL_LAND = nameof(AL_LAND) + " {0} {1} {2}";
        public const string AL_LCD = nameof(AL_LCD) + " {0} {1} {2} {3}";
        public const string AL_LCDT = nameof(AL_LCDT) + " {0} {1}";
        public const string AL_LCHJP2 = nameof(AL_LCHJP2) + " {0} {1} {2} {3}";
        public const string AL_LFS = nameof(AL_LFS) + " {0} {1} {2} {3} {4}";
        public const string AL_LHLCF2 = nameof(AL_LHLCF2) + " {0} {1} {2}";
        /// <summary>
        /// This line and AL_OK2 have thirteen places, {0} to {12}, so a caller must pass at least
        /// thirteen values.
        /// </summary>
        public const string AL_OK = nameof(AL_OK) + " {0} {1} {2} {3} {4} {5} {6} {7} {8} {9} {10} {11} {12}";
        public const string AL_OK2 = nameof(AL_OK2) + " {0} {1} {2} {3} {4} {5} {6} {7} {8} {9} {10} {11} {12}";
        public const string AL_RESULT = nameof(AL_RESULT) + " {0} {1} {2} {3} {4} {5} {6}";
        public const string AL_RESULT2 = nameof(AL_RESULT2) + " {0} {1} {2}";
        public const string AL_TH5H = nameof(AL_TH5H) + " {0} {1} {2}";
        public const string AL_TH5H_ERR = nameof(AL_TH5H_ERR) + " {0} {1} {2} {3} {4}";
        public const string AL_THCD = nameof(AL_THCD) + " {0} {1} {2}";
        public const string AL_THCH = nameof(AL_THCH) + " {0} {1} {2}";
        /// <summary>
        /// This is an encoding name as Encoding.GetEncoding takes it. ASCII output turns any
        /// character above 127 into '?'.
        /// </summary>
        public const string ASCII = "us-ascii";
        public const string CALC_RES = nameof(CALC_RES) + " {0} {1} {2} {3}";
        public const string CAP = nameof(CAP) + " {0} {1} {2}";
        public const string CAP_CODE = nameof(CAP_CODE);
        public const string CAP_MODEL_I = nameof(CAP_MODEL_I) + " {0} {1}";
        public const string COL = ",";
        public const string COL_TITLE = nameof(COL_TITLE) + " {0}";
        public const string COL_UNIT = nameof(COL_UNIT) + " {0} {1}";
        public const string CSV_EXT = ".csv";
        public const string CYCLEDATA_HEADER = nameof(CYCLEDATA_HEADER) + " {0}";
        public const string CYCLEUPDATE_RES = nameof(CYCLEUPDATE_RES) + " {0} {1} {2}";
        public const string FAILED = "NG";
        public const string FAN_FIX_VALUE = nameof(FAN_FIX_VALUE) + " {0}";
        public const string FINAL_CYCLENO = nameof(FINAL_CYCLENO) + " {0}";
        public const string FIXACTUATOR_LEV1_CALC = nameof(FIXACTUATOR_LEV1_CALC) + " {0} {1} {2} {3} {4} {5} {6}";
        public const string FIXACTUATOR_LEV1_IN = nameof(FIXACTUATOR_LEV1_IN) + " {0} {1} {2} {3} {4}";
        public const string FIXACTUATOR_LEV1_LESS = nameof(FIXACTUATOR_LEV1_LESS) + " {0}";
        public const string FIXACTUATOR_LEV1_MORE = nameof(FIXACTUATOR_LEV1_MORE) + " {0} {1} {2}";
        public const string FIXACTUATOR_LEV1_OUT = nameof(FIXACTUATOR_LEV1_OUT) + " {0} {1}";
        public const string FIXACTUATOR_LEV1_RES = nameof(FIXACTUATOR_LEV1_RES) + " {0} {1} {2} {3} {4} {5}";
        public const string FIXFANOC = nameof(FIXFANOC) + " {0} {1}";
        public const string FIXFANOC2 = nameof(FIXFANOC2) + " {0} {1}";
        public const string FIXOC4W = nameof(FIXOC4W) + " {0} {1}";
        public const string FIXOC4W2 = nameof(FIXOC4W2) + " {0} {1}";
        public const string FIXSHM_RES = nameof(FIXSHM_RES) + " {0} {1} {2} {3} {4}";
        public const string FIXSHM_SH_RES = nameof(FIXSHM_SH_RES) + " {0} {1} {2}";
        public const string FIXSHM_SH_RES2 = nameof(FIXSHM_SH_RES2) + " {0} {1}";
        public const string FIXSHm_CALC_RES = nameof(FIXSHm_CALC_RES) + " {0} {1} {2} {3} {4}";
        public const string FIXSHm_CALC_RES2 = nameof(FIXSHm_CALC_RES2) + " {0} {1} {2}";
        public const string FIXSHm_CALC_RES3 = nameof(FIXSHm_CALC_RES3) + " {0} {1} {2}";
        public const string FIXSHm_RES = nameof(FIXSHm_RES) + " {0} {1} {2}";
        public const string FIXSHm_RES2 = nameof(FIXSHm_RES2) + " {0} {1} {2}";
        public const string FIXSHm_RES_OUT = nameof(FIXSHm_RES_OUT) + " {0} {1}";
        public const string FIXSHm_TA_RES = nameof(FIXSHm_TA_RES) + " {0} {1}";
        public const string IC_DRIVEMODE = nameof(IC_DRIVEMODE) + " {0} {1} {2} {3}";
        public const string IC_DRIVESTATE2 = nameof(IC_DRIVESTATE2) + " {0} {1} {2} {3}";
        public const string IC_FANSPEEDVALUE = nameof(IC_FANSPEEDVALUE) + " {0} {1} {2} {3}";
        public const string IC_SHM = nameof(IC_SHM) + " {0} {1} {2}";
        public const string IC_TEM = nameof(IC_TEM) + " {0} {1} {2}";
        /// <summary>
        /// INF and P_INF hold the same text, so positive infinity is written the same through
        /// either name. N_INF only adds the minus sign.
        /// </summary>
        public const string INF = "INF";
        public const string JUDGECTRLSTART_RES = nameof(JUDGECTRLSTART_RES) + " {0} {1} {2}";
        public const string JUDGECTRLSTART_TH_RES = nameof(JUDGECTRLSTART_TH_RES) + " {0} {1}";
        public const string JUDGE_FCOUNT_FCOUNT = nameof(JUDGE_FCOUNT_FCOUNT) + " {0} {1} {2}";
        public const string JUDGE_FCOUNT_MODE = nameof(JUDGE_FCOUNT_MODE) + " {0} {1}";
        public const string JUDGE_FCOUNT_SUCCESS = nameof(JUDGE_FCOUNT_SUCCESS) + " {0} {1} {2} {3} {4} {5}";
        public const string JUDGE_FCOUNT_TE = nameof(JUDGE_FCOUNT_TE) + " {0} {1} {2} {3}";
        public const string JUDGE_FCOUNT_TH = nameof(JUDGE_FCOUNT_TH);
        public const string JUDGE_FCOUNT_TH7 = nameof(JUDGE_FCOUNT_TH7) + " {0} {1}";
        public const string LEV1_FIX_DELTALEV1 = nameof(LEV1_FIX_DELTALEV1);
        public const string LEV1_FIX_DELTALEV1_1 = nameof(LEV1_FIX_DELTALEV1_1) + " {0}";
        public const string LEV1_FIX_DELTALEV1_2 = nameof(LEV1_FIX_DELTALEV1_2) + " {0}";
        public const string LEV1_FIX_DELTALEV1_3 = nameof(LEV1_FIX_DELTALEV1_3) + " {0}";
        public const string LEV1_FIX_TH7 = nameof(LEV1_FIX_TH7) + " {0}";
        public const string LOG_LABEL = nameof(LOG_LABEL) + " {0} {1}";
        public const string NOMODEL_JUDGE = nameof(NOMODEL_JUDGE) + " {0}";
        public const string N_INF = "-INF";
        public const string P_INF = "INF";
        public const string SHM_FIX_DELTASHM = nameof(SHM_FIX_DELTASHM);
        public const string SHM_FIX_DELTASHM_1 = nameof(SHM_FIX_DELTASHM_1) + " {0}";
        public const string SHM_FIX_DELTASHM_2 = nameof(SHM_FIX_DELTASHM_2) + " {0}";
        public const string SHM_FIX_DELTASHM_3 = nameof(SHM_FIX_DELTASHM_3) + " {0}";
        public const string SHM_FIX_DELTASHM_FORMULA = nameof(SHM_FIX_DELTASHM_FORMULA);
        public const string SHM_FIX_TH4 = nameof(SHM_FIX_TH4) + " {0}";
        /// <summary>
        /// The name is spelt with three S, so a search for SUCCESS finds it only as a prefix.
        /// </summary>
        public const string SUCCESSS = "OK";
        public const string SV5b_FIX_VALUE = nameof(SV5b_FIX_VALUE) + " {0}";
        public const string SV8_FIX_VALUE = nameof(SV8_FIX_VALUE) + " {0}";
        public const string TEM_MONITOR_OP2 = nameof(TEM_MONITOR_OP2) + " {0}";
        /// <summary>
        /// This line has no place, so formatting it with values leaves the text unchanged.
        /// </summary>
        public const string TEM_MONITOR_OP2_DEFAULT = nameof(TEM_MONITOR_OP2_DEFAULT);
        public const string THRESHOLD_FCOUNT = nameof(THRESHOLD_FCOUNT) + " {0}";
        public const string THRESHOLD_JUDGMENT = nameof(THRESHOLD_JUDGMENT) + " {0}";
        public const string TIME_CTYPESTR = nameof(TIME_CTYPESTR) + " {0} {1}";
    }
}
