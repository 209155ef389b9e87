namespace DataAnalysisSupport
{
    /// <summary>Text of the connection list entry that stands for every unconnected unit.</summary>
    internal static class ConnectInfoConsts
    {
        internal const string AllConnectText = "Unconnected";
    }

    internal static class Constants
    {
        /// <summary>Number format of the upper and lower limit cells of the chart grid.</summary>
        internal const string FLEX_GRID_FORMAT_NUMBER = "0.###";
    }

    internal static class FilePath
    {
        /// <summary>The user's roaming application-data folder, where the mail-centre database lies.</summary>
        internal static string RoamingFolder { get { return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData); } }

        internal const string ErrorMaildbFileName = "ErrorMail.sdf";
    }

    internal static class MaintenanceTool
    {
        /// <summary>Lock timeout of the database connections in milliseconds.</summary>
        internal const int DatabaseMaxWait = 30000;
    }

    /// <summary>Codes of the exception dialogs shown while loading (9001-9005 are the start-up loaders).</summary>
    internal enum MessageCode
    {
        BGMessage_Start_04 = 9006,
    }
}
