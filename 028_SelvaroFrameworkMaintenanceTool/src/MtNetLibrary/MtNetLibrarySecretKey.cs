using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Hidden table of the open-database part: the secret keys its key manager checks and the
    /// file, table and SQL texts of the error-mail database (ErrorMailInfo). Neither is in the
    /// checkout, so every entry fails as a missing table slice does; a job that reads one stops
    /// there.
    /// </summary>
    internal static class MtNetLibrarySecretKey
    {
        /// <summary>
        /// This is the shared body of every getter below. It never returns, so its object return
        /// type only satisfies the property type.
        /// </summary>
        private static object NotInTable()
        {
            // ParamName is the class name, not the entry that was read, so the exception alone
            // does not tell which entry was asked for.
            throw new ArgumentOutOfRangeException(nameof(MtNetLibrarySecretKey));
        }

        /// <summary>
        /// Each =&gt; getter runs on every read and throws ArgumentOutOfRangeException, so no entry
        /// ever yields a value and any code path that reads one ends in that exception unless it is
        /// caught. Nothing is cached between reads. Entries are listed in ordinal name order
        /// (Insert10 sorts before Insert2), so the numeric suffix, not the position, tells pieces
        /// apart, and the suffixes are not contiguous.
        /// </summary>
        internal static object SecretKeyOpenDbManagerErrorMailInfoCheckTableExistence1 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCheckTableExistence2 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCheckTableExistence3 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCheckTableExistence4 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCheckTableExistence5 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable1 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable2 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable3 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable4 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable5 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable6 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable7 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable8 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorNameInfoTable1 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorNameInfoTable2 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorNameInfoTable3 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorNameInfoTable4 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorNameInfoTable5 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorStatusNameInfoTable1 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorStatusNameInfoTable2 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorStatusNameInfoTable3 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorStatusNameInfoTable4 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoCreateErrorStatusNameInfoTable5 => NotInTable();
        /// <summary>
        /// The database name is read the same way as the SQL pieces and throws alike.
        /// </summary>
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailConverterDatabaseName => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert1 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert10 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert11 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert12 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert13 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert14 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert15 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert16 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert2 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert24 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert3 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert4 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert5 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert6 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert7 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert9 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoDelete3 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoDelete4 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert1 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert12 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert13 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert2 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert3 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert4 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert5 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert6 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert7 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert8 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert9 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoDelete1 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoDelete2 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert1 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert11 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert2 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert3 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert4 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert5 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert6 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert7 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert8 => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert9 => NotInTable();
        /// <summary>
        /// The table names throw alike, so building any SQL text that needs one of them also ends
        /// in ArgumentOutOfRangeException.
        /// </summary>
        internal static object SecretKeyOpenDbManagerErrorMailInfoTableNameErrorInfo => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoTableNameErrorName => NotInTable();
        internal static object SecretKeyOpenDbManagerErrorMailInfoTableNameErrorStatus => NotInTable();
    }
}
