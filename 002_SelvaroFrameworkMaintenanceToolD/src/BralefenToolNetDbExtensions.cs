using System;
using System.Globalization;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// SQLite has no date type: the database layer keeps dates as text in one fixed form, written
    /// and read back through these methods. The form is not in the checkout; this one sorts as
    /// text in time order, reads back to the second, and is the ISO 8601 form the provider's own
    /// GetDateTime reads (the open-database readers use that).
    /// </summary>
    internal static class BralefenToolNetDbExtensions
    {
        private const string DbDateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        internal static string ToBralefenToolDateTimeString(this DateTime dateTime)
        {
            return dateTime.ToString(DbDateTimeFormat, CultureInfo.InvariantCulture);
        }

        internal static bool TryParseBralefenToolDateTime(this string text, out DateTime dateTime)
        {
            return DateTime.TryParseExact(text, DbDateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime);
        }

        internal static DateTime ParseDbDateTime(this string text)
        {
            return DateTime.ParseExact(text, DbDateTimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// INSERT statement for a table from the column names of an imported header row, each
        /// value bound as "@" + column name (the names MonitorInfo binds the row values under).
        /// </summary>
        internal static string ToInsertString(string[] columnNames, string tableName)
        {
            return "INSERT INTO " + tableName + " (" + string.Join(", ", columnNames) + ") VALUES (" + string.Join(", ", columnNames.Select(c => "@" + c)) + ")";
        }
    }

    /// <summary>
    /// Journal mode a connection is opened with (see dbAccessManager.createConnectionString).
    /// </summary>
    internal enum JournalMode
    {
        Memory,
        Off,
    }
}
