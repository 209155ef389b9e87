namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// SQL of the open database the analysis tool reads (OperationMonitorData): one table of the
    /// export's base data, its units, item names, display patterns and unit attributes, the
    /// monitor times and one data table per unit address. The texts are not in the checkout; they
    /// are written from the caller, which joins the pieces line by line: a CREATE or INSERT head,
    /// one piece per column (named after the parameter it is bound from), the closing parenthesis
    /// (used again after the VALUES list), "VALUES (" and one parameter piece per column. Data rows
    /// go in as INSERT ... SELECT with one value per item. Table names are the ones the caller's
    /// comments name.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Pieces are joined in SQL_nn order. The numbering has gaps (S02 skips 18 to 20, S04 skips
        /// 05), so a piece cannot be found by counting.
        /// </summary>
        internal static class OpenDB
        {
            internal static class S01
            {
                internal static class CbOpendbInfo
                {
                    /// <summary>
                    /// Parameter names carry the @ prefix. They must match, character for
                    /// character, the @ names in the VALUES pieces below (SQL_32 to SQL_44 without
                    /// their trailing commas) and in the UPDATE of S08.
                    /// </summary>
                    internal const string OP_AREA_NAME = "@OP_AREA_NAME";
                    internal const string OP_COMMENT = "@OP_COMMENT";
                    internal const string OP_CUSTOMER_NAME = "@OP_CUSTOMER_NAME";
                    internal const string OP_CYCLE_INT = "@OP_CYCLE_INT";
                    internal const string OP_END_DATETIME = "@OP_END_DATETIME";
                    internal const string OP_FAC_CNT = "@OP_FAC_CNT";
                    internal const string OP_G50MAIL_FROM = "@OP_G50MAIL_FROM";
                    internal const string OP_ITEM_CNT = "@OP_ITEM_CNT";
                    internal const string OP_MON_NAME = "@OP_MON_NAME";
                    internal const string OP_PTN_CNT = "@OP_PTN_CNT";
                    internal const string OP_REQUEST_ID = "@OP_REQUEST_ID";
                    internal const string OP_START_DATETIME = "@OP_START_DATETIME";
                    internal const string OP_SYSTEM_NAME = "@OP_SYSTEM_NAME";
                    /// <summary>
                    /// The CREATE lists columns without types. SQLite accepts that and keeps each
                    /// value in the type it was bound with.
                    /// </summary>
                    internal const string SQL_01 = "CREATE TABLE TB_OPENDB_INFO (";
                    /// <summary>
                    /// Every column piece but the last ends in a comma. Adding a column means
                    /// moving that comma, and the same change is needed in the INSERT list and the
                    /// VALUES list.
                    /// </summary>
                    internal const string SQL_02 = "START_DATETIME,";
                    internal const string SQL_03 = "END_DATETIME,";
                    internal const string SQL_04 = "FAC_CNT,";
                    internal const string SQL_05 = "ITEM_CNT,";
                    internal const string SQL_06 = "PTN_CNT,";
                    internal const string SQL_07 = "CYCLE_INT,";
                    internal const string SQL_08 = "REQUEST_ID,";
                    internal const string SQL_09 = "MON_NAME,";
                    internal const string SQL_10 = "G50MAIL_FROM,";
                    internal const string SQL_11 = "COMMENT,";
                    internal const string SQL_12 = "AREA_NAME,";
                    internal const string SQL_13 = "CUSTOMER_NAME,";
                    internal const string SQL_14 = "SYSTEM_NAME";
                    /// <summary>
                    /// The INSERT column list and the VALUES list are matched by position, not by
                    /// name, so SQL_16 to SQL_28 must stay in the same order as SQL_32 to SQL_44.
                    /// </summary>
                    internal const string SQL_15 = "INSERT INTO TB_OPENDB_INFO (";
                    internal const string SQL_16 = "START_DATETIME,";
                    internal const string SQL_17 = "END_DATETIME,";
                    internal const string SQL_18 = "FAC_CNT,";
                    internal const string SQL_19 = "ITEM_CNT,";
                    internal const string SQL_20 = "PTN_CNT,";
                    internal const string SQL_21 = "CYCLE_INT,";
                    internal const string SQL_22 = "REQUEST_ID,";
                    internal const string SQL_23 = "MON_NAME,";
                    internal const string SQL_24 = "G50MAIL_FROM,";
                    internal const string SQL_25 = "COMMENT,";
                    internal const string SQL_26 = "AREA_NAME,";
                    internal const string SQL_27 = "CUSTOMER_NAME,";
                    internal const string SQL_28 = "SYSTEM_NAME";
                    /// <summary>
                    /// No column or VALUES piece closes its own list. The CREATE list, the INSERT
                    /// list and the VALUES list each need a closing ")", and these pieces carry it.
                    /// </summary>
                    internal const string SQL_29 = ")";
                    internal const string SQL_30 = ")";
                    internal const string SQL_31 = "VALUES (";
                    internal const string SQL_32 = "@OP_START_DATETIME,";
                    internal const string SQL_33 = "@OP_END_DATETIME,";
                    internal const string SQL_34 = "@OP_FAC_CNT,";
                    internal const string SQL_35 = "@OP_ITEM_CNT,";
                    internal const string SQL_36 = "@OP_PTN_CNT,";
                    internal const string SQL_37 = "@OP_CYCLE_INT,";
                    internal const string SQL_38 = "@OP_REQUEST_ID,";
                    internal const string SQL_39 = "@OP_MON_NAME,";
                    internal const string SQL_40 = "@OP_G50MAIL_FROM,";
                    internal const string SQL_41 = "@OP_COMMENT,";
                    internal const string SQL_42 = "@OP_AREA_NAME,";
                    internal const string SQL_43 = "@OP_CUSTOMER_NAME,";
                    internal const string SQL_44 = "@OP_SYSTEM_NAME";
                    /// <summary>
                    /// TABLE_NAME repeats the name written inside the SQL pieces, so renaming the
                    /// table means changing both.
                    /// </summary>
                    internal const string TABLE_NAME = "TB_OPENDB_INFO";
                }
            }
            internal static class S02
            {
                internal static class CbItemInfo
                {
                    /// <summary>
                    /// These constants are sorted by name, while the SQL lists follow a different
                    /// column order. Only the SQL order decides binding positions.
                    /// </summary>
                    internal const string FACILITY_ADDRESS = "@FACILITY_ADDRESS";
                    internal const string FACILITY_A_CODE = "@FACILITY_A_CODE";
                    internal const string FACILITY_BRANCH_NO = "@FACILITY_BRANCH_NO";
                    internal const string FACILITY_CAPACITY = "@FACILITY_CAPACITY";
                    internal const string FACILITY_CONNECT_INFO = "@FACILITY_CONNECT_INFO";
                    internal const string FACILITY_FRAME_CNT = "@FACILITY_FRAME_CNT";
                    internal const string FACILITY_GROUP_NO = "@FACILITY_GROUP_NO";
                    internal const string FACILITY_K_CODE = "@FACILITY_K_CODE";
                    internal const string FACILITY_M_SPEC = "@FACILITY_M_SPEC";
                    internal const string FACILITY_P_CODE = "@FACILITY_P_CODE";
                    internal const string FACILITY_SUB_NUMBER = "@FACILITY_SUB_NUMBER";
                    internal const string FACILITY_SUB_VERSION = "@FACILITY_SUB_VERSION";
                    internal const string FACILITY_TYPE_NAME = "@FACILITY_TYPE_NAME";
                    internal const string FACILITY_T_CODE = "@FACILITY_T_CODE";
                    internal const string FACILITY_VERSION = "@FACILITY_VERSION";
                    internal const string SQL_01 = "CREATE TABLE TB_UNIT_INFO (";
                    internal const string SQL_02 = "FACILITY_ADDRESS,";
                    internal const string SQL_03 = "FACILITY_A_CODE,";
                    internal const string SQL_04 = "FACILITY_K_CODE,";
                    internal const string SQL_05 = "FACILITY_P_CODE,";
                    internal const string SQL_06 = "FACILITY_M_SPEC,";
                    internal const string SQL_07 = "FACILITY_T_CODE,";
                    internal const string SQL_08 = "FACILITY_CAPACITY,";
                    internal const string SQL_09 = "FACILITY_GROUP_NO,";
                    internal const string SQL_10 = "FACILITY_BRANCH_NO,";
                    internal const string SQL_11 = "FACILITY_FRAME_CNT,";
                    internal const string SQL_12 = "FACILITY_VERSION,";
                    internal const string SQL_13 = "FACILITY_SUB_VERSION,";
                    internal const string SQL_14 = "FACILITY_SUB_NUMBER,";
                    internal const string SQL_15 = "FACILITY_TYPE_NAME,";
                    internal const string SQL_16 = "FACILITY_CONNECT_INFO";
                    internal const string SQL_17 = ")";
                    /// <summary>
                    /// SQL_21 to SQL_36 and SQL_39 to SQL_53 list the same 15 columns in the same
                    /// order. A column inserted in one list must go in the same place in the other.
                    /// </summary>
                    internal const string SQL_21 = "INSERT INTO TB_UNIT_INFO (";
                    internal const string SQL_22 = "FACILITY_ADDRESS,";
                    internal const string SQL_23 = "FACILITY_A_CODE,";
                    internal const string SQL_24 = "FACILITY_K_CODE,";
                    internal const string SQL_25 = "FACILITY_P_CODE,";
                    internal const string SQL_26 = "FACILITY_M_SPEC,";
                    internal const string SQL_27 = "FACILITY_T_CODE,";
                    internal const string SQL_28 = "FACILITY_CAPACITY,";
                    internal const string SQL_29 = "FACILITY_GROUP_NO,";
                    internal const string SQL_30 = "FACILITY_BRANCH_NO,";
                    internal const string SQL_31 = "FACILITY_FRAME_CNT,";
                    internal const string SQL_32 = "FACILITY_VERSION,";
                    internal const string SQL_33 = "FACILITY_SUB_VERSION,";
                    internal const string SQL_34 = "FACILITY_SUB_NUMBER,";
                    internal const string SQL_35 = "FACILITY_TYPE_NAME,";
                    internal const string SQL_36 = "FACILITY_CONNECT_INFO";
                    internal const string SQL_37 = ")";
                    internal const string SQL_38 = "VALUES (";
                    internal const string SQL_39 = "@FACILITY_ADDRESS,";
                    internal const string SQL_40 = "@FACILITY_A_CODE,";
                    internal const string SQL_41 = "@FACILITY_K_CODE,";
                    internal const string SQL_42 = "@FACILITY_P_CODE,";
                    internal const string SQL_43 = "@FACILITY_M_SPEC,";
                    internal const string SQL_44 = "@FACILITY_T_CODE,";
                    internal const string SQL_45 = "@FACILITY_CAPACITY,";
                    internal const string SQL_46 = "@FACILITY_GROUP_NO,";
                    internal const string SQL_47 = "@FACILITY_BRANCH_NO,";
                    internal const string SQL_48 = "@FACILITY_FRAME_CNT,";
                    internal const string SQL_49 = "@FACILITY_VERSION,";
                    internal const string SQL_50 = "@FACILITY_SUB_VERSION,";
                    internal const string SQL_51 = "@FACILITY_SUB_NUMBER,";
                    internal const string SQL_52 = "@FACILITY_TYPE_NAME,";
                    internal const string SQL_53 = "@FACILITY_CONNECT_INFO";
                    internal const string TABLE_NAME = "TB_UNIT_INFO";
                }
                internal static class MtOpenData
                {
                    /// <summary>
                    /// DEF formats argument index 1, so it needs at least two format arguments;
                    /// with only one, string.Format throws FormatException.
                    /// </summary>
                    internal const string DEF = "{1:000}";
                    /// <summary>
                    /// Example: string.Format(FILE_NAME_FORMAT, "base", 7) gives "base_007.db", and
                    /// 1234 gives "base_1234.db". The 000 format pads to at least three digits and
                    /// never truncates.
                    /// </summary>
                    internal const string FILE_NAME_FORMAT = "{0}_{1:000}.db";
                }
            }
            internal static class S03
            {
                internal static class CbItemName
                {
                    /// <summary>
                    /// Despite the COL_ prefix these are parameter names; each equals a VALUES
                    /// piece below without its comma.
                    /// </summary>
                    internal const string COL_ADDRESS = "@ADDRESS";
                    internal const string COL_COL_NAME = "@COL_NAME";
                    internal const string COL_INDEX_DISP = "@INDEX_DISP";
                    internal const string COL_INDEX_DISP_DATA = "@INDEX_DISP_DATA";
                    internal const string COL_KOMOKU_NAME = "@KOMOKU_NAME";
                    /// <summary>
                    /// CREATE, INSERT and VALUES keep one column order: ADDRESS, KOMOKU_NAME,
                    /// INDEX_DISP_DATA, INDEX_DISP, COL_NAME.
                    /// </summary>
                    internal const string SQL_01 = "CREATE TABLE TB_ITEM_NAME_INFO (";
                    internal const string SQL_02 = "ADDRESS,";
                    internal const string SQL_03 = "KOMOKU_NAME,";
                    internal const string SQL_04 = "INDEX_DISP_DATA,";
                    internal const string SQL_05 = "INDEX_DISP,";
                    internal const string SQL_06 = "COL_NAME";
                    internal const string SQL_07 = ")";
                    internal const string SQL_08 = "INSERT INTO TB_ITEM_NAME_INFO (";
                    internal const string SQL_09 = "ADDRESS,";
                    internal const string SQL_10 = "KOMOKU_NAME,";
                    internal const string SQL_11 = "INDEX_DISP_DATA,";
                    internal const string SQL_12 = "INDEX_DISP,";
                    internal const string SQL_13 = "COL_NAME";
                    internal const string SQL_14 = ")";
                    internal const string SQL_15 = "VALUES (";
                    internal const string SQL_16 = "@ADDRESS,";
                    internal const string SQL_17 = "@KOMOKU_NAME,";
                    internal const string SQL_18 = "@INDEX_DISP_DATA,";
                    internal const string SQL_19 = "@INDEX_DISP,";
                    internal const string SQL_20 = "@COL_NAME";
                    internal const string TABLE_NAME = "TB_ITEM_NAME_INFO";
                }
            }
            internal static class S04
            {
                internal static class CbDispPattern
                {
                    internal const string COL_DISP_INDEX = "@DISP_INDEX";
                    internal const string COL_DISP_PATTERN = "@DISP_PATTERN";
                    internal const string COL_DISP_PATTERN_LABEL = "@DISP_PATTERN_LABEL";
                    /// <summary>
                    /// The same rule applies here: DISP_INDEX, DISP_PATTERN_LABEL and DISP_PATTERN
                    /// come in that order in both the INSERT list and the VALUES list.
                    /// </summary>
                    internal const string SQL_01 = "CREATE TABLE TB_DISP_PATTERN_INFO (";
                    internal const string SQL_02 = "DISP_INDEX,";
                    internal const string SQL_03 = "DISP_PATTERN_LABEL,";
                    internal const string SQL_04 = "DISP_PATTERN";
                    internal const string SQL_06 = "INSERT INTO TB_DISP_PATTERN_INFO (";
                    internal const string SQL_07 = "DISP_INDEX,";
                    internal const string SQL_08 = "DISP_PATTERN_LABEL,";
                    internal const string SQL_09 = "DISP_PATTERN";
                    internal const string SQL_10 = ")";
                    internal const string SQL_11 = "VALUES (";
                    internal const string SQL_12 = "@DISP_INDEX,";
                    internal const string SQL_13 = "@DISP_PATTERN_LABEL,";
                    internal const string SQL_14 = "@DISP_PATTERN";
                    internal const string TABLE_NAME = "TB_DISP_PATTERN_INFO";
                }
            }
            internal static class S05
            {
                internal static class CbUnitAttr
                {
                    internal const string COL_A_CODE = "@A_CODE";
                    internal const string COL_A_NAME = "@A_NAME";
                    /// <summary>
                    /// Two columns, A_CODE then A_NAME, with the parameters bound in the same
                    /// order.
                    /// </summary>
                    internal const string SQL_01 = "CREATE TABLE TB_UNIT_ATTRIBUTE_INFO (";
                    internal const string SQL_02 = "A_CODE,";
                    internal const string SQL_03 = "A_NAME";
                    internal const string SQL_04 = ")";
                    internal const string SQL_05 = "INSERT INTO TB_UNIT_ATTRIBUTE_INFO (";
                    internal const string SQL_06 = "A_CODE,";
                    internal const string SQL_07 = "A_NAME";
                    internal const string SQL_08 = ")";
                    internal const string SQL_09 = "VALUES (";
                    internal const string SQL_10 = "@A_CODE,";
                    internal const string SQL_11 = "@A_NAME";
                    internal const string TABLE_NAME = "TB_UNIT_ATTRIBUTE_INFO";
                }
            }
            internal static class S06
            {
                internal static class CbDevMon
                {
                    /// <summary>
                    /// RECORD_NO is the only column this table shares with the per-address data
                    /// tables built from CbMoltiData.
                    /// </summary>
                    internal const string COL_DATE_TIME = "@DATE_TIME";
                    internal const string COL_RECORD_NO = "@RECORD_NO";
                    internal const string SQL_01 = "CREATE TABLE TB_DEV_MON (";
                    internal const string SQL_02 = "DATE_TIME,";
                    internal const string SQL_03 = "RECORD_NO";
                    internal const string SQL_04 = ")";
                    internal const string SQL_05 = "INSERT INTO TB_DEV_MON (";
                    internal const string SQL_06 = "DATE_TIME,";
                    internal const string SQL_07 = "RECORD_NO";
                    internal const string SQL_08 = ")";
                    internal const string SQL_09 = "VALUES (";
                    internal const string SQL_10 = "@DATE_TIME,";
                    internal const string SQL_11 = "@RECORD_NO";
                    internal const string TABLE_NAME = "TB_DEV_MON";
                    /// <summary>
                    /// Table names cannot be bound as parameters, so the address is formatted into
                    /// the text: string.Format(TABLE_NAME_ADDRRESS, 5) gives "TB_DATA_5". No
                    /// padding is applied, so 5 and "005" name different tables.
                    /// </summary>
                    internal const string TABLE_NAME_ADDRRESS = "TB_DATA_{0}";
                }
                internal static class CbMoltiData
                {
                    internal const string CREATE_HEAD = "CREATE TABLE {0}";
                    /// <summary>
                    /// The two {0} placeholders mean different things: the table name in SQL_01 and
                    /// the item index in SQL_03, so each piece is formatted on its own. For
                    /// TB_DATA_5 with items 1 to 3 the pieces give "CREATE TABLE TB_DATA_5
                    /// (RECORD_NO, ITEM_1, ITEM_2, ITEM_3)".
                    /// </summary>
                    internal const string SQL_01 = "CREATE TABLE {0} (";
                    internal const string SQL_02 = "RECORD_NO";
                    /// <summary>
                    /// SQL_03 starts with its own comma, so it is repeated once per item after
                    /// RECORD_NO and never before it. Zero items leave a table with RECORD_NO only.
                    /// </summary>
                    internal const string SQL_03 = ", ITEM_{0}";
                    internal const string SQL_04 = ")";
                    /// <summary>
                    /// This head is followed by a SELECT rather than a VALUES list.
                    /// </summary>
                    internal const string SQL_05 = "INSERT INTO {0}";
                }
            }
            internal static class S07
            {
                internal static class cbSystemInfo
                {
                    /// <summary>
                    /// This text is the same as S06 CbDevMon.SQL_01, but the two are separate
                    /// constants, so a change to one does not reach the other.
                    /// </summary>
                    internal const string SQL_01 = "CREATE TABLE TB_DEV_MON (";
                }
            }
            internal static class S08
            {
                internal static class CbProcessingStatus
                {
                    /// <summary>
                    /// On an empty TB_DEV_MON this query still returns one row, with MAX giving
                    /// NULL and COUNT giving 0, so a reader must handle a NULL time.
                    /// COUNT(RECORD_NO) skips rows whose RECORD_NO is NULL.
                    /// </summary>
                    internal const string SQL_06 = "SELECT MAX(DATE_TIME),";
                    internal const string SQL_07 = "COUNT(RECORD_NO)";
                    internal const string SQL_08 = "FROM TB_DEV_MON";
                    internal const string SQL_09 = "";
                    /// <summary>
                    /// This uses the same parameter names as S01, so one set of bound parameters
                    /// serves both. SQL_11 and SQL_12 end in commas; SQL_13 does not.
                    /// </summary>
                    internal const string SQL_10 = "UPDATE TB_OPENDB_INFO SET";
                    internal const string SQL_11 = "ITEM_CNT = @OP_ITEM_CNT,";
                    internal const string SQL_12 = "CYCLE_INT = @OP_CYCLE_INT,";
                    internal const string SQL_13 = "END_DATETIME = @OP_END_DATETIME";
                    /// <summary>
                    /// If no row has the REQUEST_ID, zero rows are updated and no error is raised.
                    /// If several rows share the id, all of them are updated.
                    /// </summary>
                    internal const string SQL_14 = "WHERE REQUEST_ID = @OP_REQUEST_ID";
                }
            }
            internal static class S32
            {
                internal static class Main
                {
                    /// <summary>
                    /// type = 'table' leaves out indexes and views, but SQLite's own internal
                    /// tables, such as sqlite_sequence, can still appear.
                    /// </summary>
                    internal const string SQL_01 = "SELECT name FROM sqlite_master WHERE type = 'table'";
                }
            }
            internal static class S34
            {
                internal static class Main
                {
                    /// <summary>
                    /// The table name is formatted in, not bound. With no WHERE clause every row is
                    /// removed and the table itself stays.
                    /// </summary>
                    internal const string SQL_01 = "DELETE FROM {0}";
                }
            }
            internal static class S36
            {
                internal static class CbOchOpendbInfo
                {
                    /// <summary>
                    /// Column ordinals follow this list: START_DATETIME is 0 and SYSTEM_NAME is 12,
                    /// the same order as the S01 columns. A reader that works by ordinal breaks if
                    /// the list is reordered.
                    /// </summary>
                    internal const string SQL_01 = "SELECT START_DATETIME, END_DATETIME, FAC_CNT, ITEM_CNT, PTN_CNT, CYCLE_INT, REQUEST_ID, MON_NAME, G50MAIL_FROM, COMMENT, AREA_NAME, CUSTOMER_NAME, SYSTEM_NAME FROM TB_OPENDB_INFO";
                }
            }
            internal static class S39
            {
                internal static class Main
                {
                    /// <summary>
                    /// These are pieces of a SELECT for INSERT INTO ... SELECT. Values are
                    /// formatted in as text, so each must already be a valid SQL literal. Example:
                    /// CSV_01, CSV_02 with 7, CSV_04 with 21.5 and 1, and CSV_04 with CSV_05 and 2
                    /// join to "SELECT 7 AS RECORD_NO, 21.5 AS ITEM_1, NULL AS ITEM_2".
                    /// </summary>
                    internal const string CSV_01 = "SELECT";
                    internal const string CSV_02 = "{0} AS RECORD_NO";
                    /// <summary>
                    /// INSERT INTO with no column list takes the SELECT columns by position, so
                    /// aliases do not steer values. The SELECT must have exactly as many columns as
                    /// the table, in table order.
                    /// </summary>
                    internal const string CSV_03 = ", {0}";
                    internal const string CSV_04 = ", {0} AS ITEM_{1}";
                    internal const string CSV_05 = "NULL";
                }
            }
        }

        /// <summary>Patterns of the open database: a file wildcard and the characters taken out of a monitored value before it is read as a number.</summary>
        internal static class CommRegexPattern
        {
            internal const string c__ALLWILD = "*";
            /// <summary>
            /// Removes every character other than digits, '.' and '-', so "-3.5 deg" becomes
            /// "-3.5". The result is not checked as a number: "1-2" and "1.2.3" pass through
            /// unchanged.
            /// </summary>
            internal const string c__ELEMENT_VALUE = "[^0-9.\\-]";
        }
    }
}
