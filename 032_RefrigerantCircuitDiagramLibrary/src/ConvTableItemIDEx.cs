/*
 * Maps each eSpCondItems value to an attribute code, table number, item number and name through
 * one static dictionary, and exposes these as extension methods. The dictionary starts with the
 * fixed entries from its initializer. The static constructor then appends generated blocks of 48
 * entries for twelve starting values. The initializer runs before the static constructor body, so
 * dict already exists when Add_BSx adds to it. Every lookup indexes the dictionary directly, so a
 * value with no entry throws KeyNotFoundException.
 */
using System.Collections.Generic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// ConvTableItemID.csの拡張メソッドです
    /// </summary>
    public static class ConvTableItemIDEx
    {
        /// <summary>
        /// 特殊点辞書
        /// </summary>
        static Dictionary<eSpCondItems, Data> dict = new Dictionary<eSpCondItems, Data>()
        {
            { eSpCondItems.BCBS_SVa,        new Data(MTTX.gk, 1, 0, MTTX.eark)},
            { eSpCondItems.BCBS_SVb,        new Data(MTTX.gk, 1, 0, MTTX.earl)},
            { eSpCondItems.BCBS_SVc,        new Data(MTTX.gk, 1, 0, MTTX.earm)},
            { eSpCondItems.BCBS_SVa_1,      new Data(MTTX.gk, 1, 0, MTTX.earn)},
            { eSpCondItems.BCBS_SVb_1,      new Data(MTTX.gk, 1, 0, MTTX.earo)},
            { eSpCondItems.BCBS_SVc_1,      new Data(MTTX.gk, 1, 0, MTTX.earp)},

            { eSpCondItems.HBHS_VB3,        new Data(MTTX.gh, 3, 0, MTTX.earq)},
            { eSpCondItems.HBHS_VB3_1,      new Data(MTTX.gh, 3, 0, MTTX.earr)},

            { eSpCondItems.HBHS_TH31,       new Data(MTTX.gh, 1, 0, MTTX.earv)},
            { eSpCondItems.HBHS_TH31_1,     new Data(MTTX.gh, 1, 0, MTTX.earw)},
        };

        /// <summary>
        /// Each call claims the 48 enum values starting at its argument, so these ranges must not
        /// overlap each other or the fixed entries; any overlap makes Dictionary.Add throw, and the
        /// type then fails to initialize.
        /// </summary>
        static ConvTableItemIDEx()
        {
            Add_BSx(MTTX.gk, eSpCondItems.BC_SVa1);
            Add_BSx(MTTX.earx, eSpCondItems.BS1_SVa1);
            Add_BSx(MTTX.eary, eSpCondItems.BS2_SVa1);
            Add_BSx(MTTX.earz, eSpCondItems.BS3_SVa1);
            Add_BSx(MTTX.easa, eSpCondItems.BS4_SVa1);
            Add_BSx(MTTX.easb, eSpCondItems.BS5_SVa1);
            Add_BSx(MTTX.easc, eSpCondItems.BS6_SVa1);
            Add_BSx(MTTX.easd, eSpCondItems.BS7_SVa1);
            Add_BSx(MTTX.ease, eSpCondItems.BS8_SVa1);
            Add_BSx(MTTX.easf, eSpCondItems.BS9_SVa1);
            Add_BSx(MTTX.easg, eSpCondItems.BS10_SVa1);
            Add_BSx(MTTX.eash, eSpCondItems.BS11_SVa1);
        }

        /// <summary>
        /// Adds three runs of 16 consecutive enum values after b, all with the attribute code
        /// MTTX.gk and table 1. Values b..b+15 get item numbers 33..48, b+16..b+31 get 49..64, and
        /// b+32..b+47 get 65..80. Each name is built from a prefix, a, a part that differs per run,
        /// and the index string.
        /// </summary>
        static void Add_BSx(string a, eSpCondItems b)
        {
            for (int i = 1; i <= 16; ++i)
            {
                // i % 16 turns the last index 16 into 0, so the suffixes run 1..15 and then 0,
                // formatted with MTTX.aje.
                string str = (i % 16).ToString(MTTX.aje);
                // This is enum arithmetic: for i = 1 the key is b itself with item number 33, and
                // for i = 16 it is b + 15 with item number 48.
                dict.Add(b + 0 + i - 1, new Data(MTTX.gk, 1, 32 + i, MTTX.easi + a + MTTX.easj + str));     //左図付番
                dict.Add(b + 16 + i - 1, new Data(MTTX.gk, 1, 48 + i, MTTX.easi + a + MTTX.eask + str));    //右図付番
                dict.Add(b + 32 + i - 1, new Data(MTTX.gk, 1, 64 + i, MTTX.easi + a + MTTX.easl + str));    //備考付番
            }
        }
        /// <summary>
        /// アトリビュートコードを返却する
        /// </summary>
        public static string ToAttributeCode(this eSpCondItems item)
        {
            // Throws KeyNotFoundException when item has no entry; the other four lookups behave
            // the same way.
            return dict[item].AttributeCode;
        }

        /// <summary>
        /// テーブル番号を返却
        /// </summary>
        public static int ToTableNo(this eSpCondItems item)
        {
            return dict[item].TableNo;
        }

        /// <summary>
        /// アイテム番号を返却
        /// </summary>
        public static int ToItemNo(this eSpCondItems item)
        {
            return dict[item].ItemNo;
        }

        /// <summary>
        /// JP名称を返却
        /// </summary>
        public static string ToStringJa(this eSpCondItems item)
        {
            return dict[item].Name_ja;
        }

        /// <summary>
        /// EN名称を返却
        /// </summary>
        public static string ToStringEn(this eSpCondItems item)
        {
            return dict[item].Name_en;
        }

        /// <summary>
        /// 内部データ
        /// </summary>
        class Data
        {
            /// <summary>
            /// アトリビュートコード
            /// </summary>
            public string AttributeCode { get; set; }

            /// <summary>
            /// テーブル番号
            /// </summary>
            public int TableNo { get; set; }

            /// <summary>
            /// アイテム番号
            /// </summary>
            public int ItemNo { get; set; }

            /// <summary>
            /// EN名称
            /// </summary>
            public string Name_en { get; set; }

            /// <summary>
            /// JA名称
            /// </summary>
            public string Name_ja { get; set; }

            /// <summary>
            /// Constructor
            /// </summary>
            public Data(string attr, int tblNo, int itemNo, string nameEn, string nameJa)
            {
                AttributeCode = attr;
                TableNo = tblNo;
                ItemNo = itemNo;
                Name_ja = nameEn;
                Name_en = nameJa;
            }

            /// <summary>
            /// Uses the one name for both the English and the Japanese slot.
            /// </summary>
            public Data(string attr, int tblNo, int itemNo, string nameEn)
                : this(attr, tblNo, itemNo, nameEn, nameEn)
            { }
        }
    }

}
