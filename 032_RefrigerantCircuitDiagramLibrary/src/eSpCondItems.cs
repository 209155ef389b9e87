/*
 * Gives every item an index from its place in the list, running with no gaps from 0 to 592. Six
 * lead items (0 to 5) and seven branch-number items (6 to 12) come first. Then come twelve blocks
 * of 48 selector members, one for BC and one for each of BS1 to BS11, and last four HBHS items.
 * Each block ends with a _Max alias that repeats its last member's value, so a block spans the
 * previous _Max plus 1 through its own _Max. No member outside the aliases has an explicit value,
 * so inserting or removing one shifts every value after it.
 */
namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// 特別条件および特別解除条件のインデックス
    /// </summary>
    public enum eSpCondItems
    {
        /// <summary>
        /// BCBS_SVa to BCBS_SVc_1 hold 0 to 5; the _1 members are separate values 3 to 5, not
        /// aliases of 0 to 2.
        /// </summary>
        BCBS_SVa,
        BCBS_SVb,
        BCBS_SVc,
        BCBS_SVa_1,
        BCBS_SVb_1,
        BCBS_SVc_1,
        /// <summary>
        /// Branch-number items. HBHS_Main_IcBranchNo comes last: every member after it up to
        /// BCBS_SVc_Max is a per-unit selector item (ConvTableItemID_SpecialCondition).
        /// </summary>
        BC_Main_IcBranchNo,
        /// <summary>
        /// FMBC_Main_IcBranchNo is 7; the branch-number items take 6 to 12 in the order written.
        /// </summary>
        FMBC_Main_IcBranchNo,
        HBNM_Heatsource_BranchNo,
        HBNM_Heatsource2_BranchNo,
        HM_ST1_BranchNo,
        HM_ST2_BranchNo,
        /// <summary>
        /// HBHS_Main_IcBranchNo is 12, so the first block starts right after it at 13.
        /// </summary>
        HBHS_Main_IcBranchNo,
        /// <summary>
        /// Each row has 16 members in the order 1 to 9, A to F, then 0 last. BC_SVa1 is 13 and
        /// BC_SVa0 is 28, not 13. Each block of 48 ends with its _Max alias (same value as its last member).
        /// </summary>
        BC_SVa1, BC_SVa2, BC_SVa3, BC_SVa4, BC_SVa5, BC_SVa6, BC_SVa7, BC_SVa8, BC_SVa9, BC_SVaA, BC_SVaB, BC_SVaC, BC_SVaD, BC_SVaE, BC_SVaF, BC_SVa0,
        /// <summary>
        /// Within a row, digits 1 to 9 sit at offsets 0 to 8, A to F at 9 to 14 and 0 at 15, so
        /// BC_SVb1 is 29 and BC_SVbA is 29 + 9 = 38.
        /// </summary>
        BC_SVb1, BC_SVb2, BC_SVb3, BC_SVb4, BC_SVb5, BC_SVb6, BC_SVb7, BC_SVb8, BC_SVb9, BC_SVbA, BC_SVbB, BC_SVbC, BC_SVbD, BC_SVbE, BC_SVbF, BC_SVb0,
        BC_SVc1, BC_SVc2, BC_SVc3, BC_SVc4, BC_SVc5, BC_SVc6, BC_SVc7, BC_SVc8, BC_SVc9, BC_SVcA, BC_SVcB, BC_SVcC, BC_SVcD, BC_SVcE, BC_SVcF, BC_SVc0,
        /// <summary>
        /// This alias equals BC_SVc0, 60. BS1_SVa1 gets 61 because an implicit value is one more
        /// than the member written before it, and that includes an alias.
        /// </summary>
        BCBS_SV1_Max = BC_SVc0,
        /// <summary>
        /// Each BS group of three rows holds 48 members. BS1_SVa1 is 61, and BSn_SVa1 is 61 + (n -
        /// 1) * 48, so BS11_SVa1 is 541.
        /// </summary>
        BS1_SVa1, BS1_SVa2, BS1_SVa3, BS1_SVa4, BS1_SVa5, BS1_SVa6, BS1_SVa7, BS1_SVa8, BS1_SVa9, BS1_SVaA, BS1_SVaB, BS1_SVaC, BS1_SVaD, BS1_SVaE, BS1_SVaF, BS1_SVa0,
        /// <summary>
        /// Rows b and c start 16 and 32 after row a, so BS1_SVb1 is 77 and BS1_SVc0 is 61 + 32 + 15
        /// = 108.
        /// </summary>
        BS1_SVb1, BS1_SVb2, BS1_SVb3, BS1_SVb4, BS1_SVb5, BS1_SVb6, BS1_SVb7, BS1_SVb8, BS1_SVb9, BS1_SVbA, BS1_SVbB, BS1_SVbC, BS1_SVbD, BS1_SVbE, BS1_SVbF, BS1_SVb0,
        BS1_SVc1, BS1_SVc2, BS1_SVc3, BS1_SVc4, BS1_SVc5, BS1_SVc6, BS1_SVc7, BS1_SVc8, BS1_SVc9, BS1_SVcA, BS1_SVcB, BS1_SVcC, BS1_SVcD, BS1_SVcE, BS1_SVcF, BS1_SVc0,
        /// <summary>
        /// Alias names count blocks rather than BS numbers, so BCBS_SV2_Max ends the second block,
        /// BS1, at 108.
        /// </summary>
        BCBS_SV2_Max = BS1_SVc0,
        BS2_SVa1, BS2_SVa2, BS2_SVa3, BS2_SVa4, BS2_SVa5, BS2_SVa6, BS2_SVa7, BS2_SVa8, BS2_SVa9, BS2_SVaA, BS2_SVaB, BS2_SVaC, BS2_SVaD, BS2_SVaE, BS2_SVaF, BS2_SVa0,
        BS2_SVb1, BS2_SVb2, BS2_SVb3, BS2_SVb4, BS2_SVb5, BS2_SVb6, BS2_SVb7, BS2_SVb8, BS2_SVb9, BS2_SVbA, BS2_SVbB, BS2_SVbC, BS2_SVbD, BS2_SVbE, BS2_SVbF, BS2_SVb0,
        BS2_SVc1, BS2_SVc2, BS2_SVc3, BS2_SVc4, BS2_SVc5, BS2_SVc6, BS2_SVc7, BS2_SVc8, BS2_SVc9, BS2_SVcA, BS2_SVcB, BS2_SVcC, BS2_SVcD, BS2_SVcE, BS2_SVcF, BS2_SVc0,
        BCBS_SV3_Max = BS2_SVc0,
        BS3_SVa1, BS3_SVa2, BS3_SVa3, BS3_SVa4, BS3_SVa5, BS3_SVa6, BS3_SVa7, BS3_SVa8, BS3_SVa9, BS3_SVaA, BS3_SVaB, BS3_SVaC, BS3_SVaD, BS3_SVaE, BS3_SVaF, BS3_SVa0,
        BS3_SVb1, BS3_SVb2, BS3_SVb3, BS3_SVb4, BS3_SVb5, BS3_SVb6, BS3_SVb7, BS3_SVb8, BS3_SVb9, BS3_SVbA, BS3_SVbB, BS3_SVbC, BS3_SVbD, BS3_SVbE, BS3_SVbF, BS3_SVb0,
        BS3_SVc1, BS3_SVc2, BS3_SVc3, BS3_SVc4, BS3_SVc5, BS3_SVc6, BS3_SVc7, BS3_SVc8, BS3_SVc9, BS3_SVcA, BS3_SVcB, BS3_SVcC, BS3_SVcD, BS3_SVcE, BS3_SVcF, BS3_SVc0,
        BCBS_SV4_Max = BS3_SVc0,
        BS4_SVa1, BS4_SVa2, BS4_SVa3, BS4_SVa4, BS4_SVa5, BS4_SVa6, BS4_SVa7, BS4_SVa8, BS4_SVa9, BS4_SVaA, BS4_SVaB, BS4_SVaC, BS4_SVaD, BS4_SVaE, BS4_SVaF, BS4_SVa0,
        BS4_SVb1, BS4_SVb2, BS4_SVb3, BS4_SVb4, BS4_SVb5, BS4_SVb6, BS4_SVb7, BS4_SVb8, BS4_SVb9, BS4_SVbA, BS4_SVbB, BS4_SVbC, BS4_SVbD, BS4_SVbE, BS4_SVbF, BS4_SVb0,
        BS4_SVc1, BS4_SVc2, BS4_SVc3, BS4_SVc4, BS4_SVc5, BS4_SVc6, BS4_SVc7, BS4_SVc8, BS4_SVc9, BS4_SVcA, BS4_SVcB, BS4_SVcC, BS4_SVcD, BS4_SVcE, BS4_SVcF, BS4_SVc0,
        BCBS_SV5_Max = BS4_SVc0,
        BS5_SVa1, BS5_SVa2, BS5_SVa3, BS5_SVa4, BS5_SVa5, BS5_SVa6, BS5_SVa7, BS5_SVa8, BS5_SVa9, BS5_SVaA, BS5_SVaB, BS5_SVaC, BS5_SVaD, BS5_SVaE, BS5_SVaF, BS5_SVa0,
        BS5_SVb1, BS5_SVb2, BS5_SVb3, BS5_SVb4, BS5_SVb5, BS5_SVb6, BS5_SVb7, BS5_SVb8, BS5_SVb9, BS5_SVbA, BS5_SVbB, BS5_SVbC, BS5_SVbD, BS5_SVbE, BS5_SVbF, BS5_SVb0,
        BS5_SVc1, BS5_SVc2, BS5_SVc3, BS5_SVc4, BS5_SVc5, BS5_SVc6, BS5_SVc7, BS5_SVc8, BS5_SVc9, BS5_SVcA, BS5_SVcB, BS5_SVcC, BS5_SVcD, BS5_SVcE, BS5_SVcF, BS5_SVc0,
        /// <summary>
        /// For n from 1 to 9, BCBS_SVn_Max equals 60 + (n - 1) * 48, so BCBS_SV6_Max is 300, the
        /// value of BS5_SVc0.
        /// </summary>
        BCBS_SV6_Max = BS5_SVc0,
        BS6_SVa1, BS6_SVa2, BS6_SVa3, BS6_SVa4, BS6_SVa5, BS6_SVa6, BS6_SVa7, BS6_SVa8, BS6_SVa9, BS6_SVaA, BS6_SVaB, BS6_SVaC, BS6_SVaD, BS6_SVaE, BS6_SVaF, BS6_SVa0,
        BS6_SVb1, BS6_SVb2, BS6_SVb3, BS6_SVb4, BS6_SVb5, BS6_SVb6, BS6_SVb7, BS6_SVb8, BS6_SVb9, BS6_SVbA, BS6_SVbB, BS6_SVbC, BS6_SVbD, BS6_SVbE, BS6_SVbF, BS6_SVb0,
        BS6_SVc1, BS6_SVc2, BS6_SVc3, BS6_SVc4, BS6_SVc5, BS6_SVc6, BS6_SVc7, BS6_SVc8, BS6_SVc9, BS6_SVcA, BS6_SVcB, BS6_SVcC, BS6_SVcD, BS6_SVcE, BS6_SVcF, BS6_SVc0,
        BCBS_SV7_Max = BS6_SVc0,
        BS7_SVa1, BS7_SVa2, BS7_SVa3, BS7_SVa4, BS7_SVa5, BS7_SVa6, BS7_SVa7, BS7_SVa8, BS7_SVa9, BS7_SVaA, BS7_SVaB, BS7_SVaC, BS7_SVaD, BS7_SVaE, BS7_SVaF, BS7_SVa0,
        BS7_SVb1, BS7_SVb2, BS7_SVb3, BS7_SVb4, BS7_SVb5, BS7_SVb6, BS7_SVb7, BS7_SVb8, BS7_SVb9, BS7_SVbA, BS7_SVbB, BS7_SVbC, BS7_SVbD, BS7_SVbE, BS7_SVbF, BS7_SVb0,
        BS7_SVc1, BS7_SVc2, BS7_SVc3, BS7_SVc4, BS7_SVc5, BS7_SVc6, BS7_SVc7, BS7_SVc8, BS7_SVc9, BS7_SVcA, BS7_SVcB, BS7_SVcC, BS7_SVcD, BS7_SVcE, BS7_SVcF, BS7_SVc0,
        BCBS_SV8_Max = BS7_SVc0,
        BS8_SVa1, BS8_SVa2, BS8_SVa3, BS8_SVa4, BS8_SVa5, BS8_SVa6, BS8_SVa7, BS8_SVa8, BS8_SVa9, BS8_SVaA, BS8_SVaB, BS8_SVaC, BS8_SVaD, BS8_SVaE, BS8_SVaF, BS8_SVa0,
        BS8_SVb1, BS8_SVb2, BS8_SVb3, BS8_SVb4, BS8_SVb5, BS8_SVb6, BS8_SVb7, BS8_SVb8, BS8_SVb9, BS8_SVbA, BS8_SVbB, BS8_SVbC, BS8_SVbD, BS8_SVbE, BS8_SVbF, BS8_SVb0,
        BS8_SVc1, BS8_SVc2, BS8_SVc3, BS8_SVc4, BS8_SVc5, BS8_SVc6, BS8_SVc7, BS8_SVc8, BS8_SVc9, BS8_SVcA, BS8_SVcB, BS8_SVcC, BS8_SVcD, BS8_SVcE, BS8_SVcF, BS8_SVc0,
        BCBS_SV9_Max = BS8_SVc0,
        BS9_SVa1, BS9_SVa2, BS9_SVa3, BS9_SVa4, BS9_SVa5, BS9_SVa6, BS9_SVa7, BS9_SVa8, BS9_SVa9, BS9_SVaA, BS9_SVaB, BS9_SVaC, BS9_SVaD, BS9_SVaE, BS9_SVaF, BS9_SVa0,
        BS9_SVb1, BS9_SVb2, BS9_SVb3, BS9_SVb4, BS9_SVb5, BS9_SVb6, BS9_SVb7, BS9_SVb8, BS9_SVb9, BS9_SVbA, BS9_SVbB, BS9_SVbC, BS9_SVbD, BS9_SVbE, BS9_SVbF, BS9_SVb0,
        BS9_SVc1, BS9_SVc2, BS9_SVc3, BS9_SVc4, BS9_SVc5, BS9_SVc6, BS9_SVc7, BS9_SVc8, BS9_SVc9, BS9_SVcA, BS9_SVcB, BS9_SVcC, BS9_SVcD, BS9_SVcE, BS9_SVcF, BS9_SVc0,
        /// <summary>
        /// After 9 the alias names go on with a, b and c. BCBS_SVa_Max ends the tenth block, BS9,
        /// at 492, and does not refer to row a of any block.
        /// </summary>
        BCBS_SVa_Max = BS9_SVc0,
        /// <summary>
        /// BS10_SVa1 is 493, and BCBS_SVb_Max closes this block at 540.
        /// </summary>
        BS10_SVa1, BS10_SVa2, BS10_SVa3, BS10_SVa4, BS10_SVa5, BS10_SVa6, BS10_SVa7, BS10_SVa8, BS10_SVa9, BS10_SVaA, BS10_SVaB, BS10_SVaC, BS10_SVaD, BS10_SVaE, BS10_SVaF, BS10_SVa0,
        BS10_SVb1, BS10_SVb2, BS10_SVb3, BS10_SVb4, BS10_SVb5, BS10_SVb6, BS10_SVb7, BS10_SVb8, BS10_SVb9, BS10_SVbA, BS10_SVbB, BS10_SVbC, BS10_SVbD, BS10_SVbE, BS10_SVbF, BS10_SVb0,
        BS10_SVc1, BS10_SVc2, BS10_SVc3, BS10_SVc4, BS10_SVc5, BS10_SVc6, BS10_SVc7, BS10_SVc8, BS10_SVc9, BS10_SVcA, BS10_SVcB, BS10_SVcC, BS10_SVcD, BS10_SVcE, BS10_SVcF, BS10_SVc0,
        BCBS_SVb_Max = BS10_SVc0,
        BS11_SVa1, BS11_SVa2, BS11_SVa3, BS11_SVa4, BS11_SVa5, BS11_SVa6, BS11_SVa7, BS11_SVa8, BS11_SVa9, BS11_SVaA, BS11_SVaB, BS11_SVaC, BS11_SVaD, BS11_SVaE, BS11_SVaF, BS11_SVa0,
        BS11_SVb1, BS11_SVb2, BS11_SVb3, BS11_SVb4, BS11_SVb5, BS11_SVb6, BS11_SVb7, BS11_SVb8, BS11_SVb9, BS11_SVbA, BS11_SVbB, BS11_SVbC, BS11_SVbD, BS11_SVbE, BS11_SVbF, BS11_SVb0,
        BS11_SVc1, BS11_SVc2, BS11_SVc3, BS11_SVc4, BS11_SVc5, BS11_SVc6, BS11_SVc7, BS11_SVc8, BS11_SVc9, BS11_SVcA, BS11_SVcB, BS11_SVcC, BS11_SVcD, BS11_SVcE, BS11_SVcF, BS11_SVc0,
        /// <summary>
        /// Each alias shares its value with a member. Enum.GetName or ToString on such a value, for
        /// example 588, may return either name, and Enum.GetValues lists the value twice.
        /// </summary>
        BCBS_SVc_Max = BS11_SVc0,
        /// <summary>
        /// The last BS11 member is 588, so the HBHS members run from 589 to 592.
        /// </summary>
        HBHS_VB3,
        /// <summary>
        /// HBHS_VB3_1 is 590 and HBHS_TH31_1, the last member, is 592; any value above 592 names no
        /// member.
        /// </summary>
        HBHS_VB3_1,
        HBHS_TH31,
        HBHS_TH31_1
    }
}
