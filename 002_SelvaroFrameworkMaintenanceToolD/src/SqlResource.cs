namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// SQL text and parameter names of the area list, air-conditioning system list and automatic
    /// remote-monitoring tables. The original statements are not in the checkout; these are
    /// written from their callers: columns in the order the readers take them, every value bound
    /// by the parameter names below. Callers cast each result to string.
    /// </summary>
    internal static class SqlResource
    {
        /// <summary>
        /// Despite the name, this inserts one area row; it does not create the table.
        /// </summary>
        internal static object AreaListCreateSql() => "INSERT INTO AreaList (AreaNo, AreaName, Comment, Updated) VALUES (@AreaNo, @AreaName, @Comment, @Updated)";

        /// <summary>
        /// The row is found by AreaNo, which this statement never changes. An AreaNo with no row
        /// updates zero rows without an error.
        /// </summary>
        internal static object AreaListSetSql() => "UPDATE AreaList SET AreaName = @AreaName, Comment = @Comment, Updated = @Updated WHERE AreaNo = @AreaNo";

        /// <summary>
        /// Rows come back ordered by AreaNo, in the column order the reader takes them.
        /// </summary>
        internal static object AreaListGetAllSql() => "SELECT AreaNo, AreaName, Comment, Updated FROM AreaList ORDER BY AreaNo";

        /// <summary>
        /// Deleting an AreaNo that has no row affects zero rows and raises no error.
        /// </summary>
        internal static object AreaListDeleteSql() => "DELETE FROM AreaList WHERE AreaNo = @AreaNo";

        /// <summary>
        /// There are twenty columns and twenty placeholders in the same order. AnotherInfo1 to
        /// AnotherInfo5 are last.
        /// </summary>
        internal static object AcSystemListCreateSql() => "INSERT INTO AcSystemList (CustomerNo, AcSystemNo, AcSystemName, ConnectType, G50MailAdrs, DialupNetName, DialupNetUser, DialupNetPassword, DialupNetG50IpAdrs, LanG50IpAdrs, G50_ProductNo, ModemConnectName, Comment, Updated, MNConverterType, AnotherInfo1, AnotherInfo2, AnotherInfo3, AnotherInfo4, AnotherInfo5) VALUES (@CustomerNo, @AcSystemNo, @AcSystemName, @ConnectType, @G50MailAdrs, @DialupNetName, @DialupNetUser, @DialupNetPassword, @DialupNetG50IpAdrs, @LanG50IpAdrs, @G50_ProductNo, @ModemConnectName, @Comment, @Updated, @MNConverterType, @AnotherInfo1, @AnotherInfo2, @AnotherInfo3, @AnotherInfo4, @AnotherInfo5)";

        /// <summary>
        /// CustomerNo and AcSystemNo only select the row; the rest of the row is overwritten,
        /// including AnotherInfo columns left empty by the caller.
        /// </summary>
        internal static object AcSystemListSetSql() => "UPDATE AcSystemList SET AcSystemName = @AcSystemName, ConnectType = @ConnectType, G50MailAdrs = @G50MailAdrs, DialupNetName = @DialupNetName, DialupNetUser = @DialupNetUser, DialupNetPassword = @DialupNetPassword, DialupNetG50IpAdrs = @DialupNetG50IpAdrs, LanG50IpAdrs = @LanG50IpAdrs, G50_ProductNo = @G50_ProductNo, ModemConnectName = @ModemConnectName, Comment = @Comment, Updated = @Updated, MNConverterType = @MNConverterType, AnotherInfo1 = @AnotherInfo1, AnotherInfo2 = @AnotherInfo2, AnotherInfo3 = @AnotherInfo3, AnotherInfo4 = @AnotherInfo4, AnotherInfo5 = @AnotherInfo5 WHERE CustomerNo = @CustomerNo AND AcSystemNo = @AcSystemNo";

        /// <summary>
        /// Both key columns are fixed by the WHERE clause, so the ORDER BY matters only if several
        /// rows share them.
        /// </summary>
        internal static object AcSystemListGetSql() => "SELECT CustomerNo, AcSystemNo, AcSystemName, ConnectType, G50MailAdrs, DialupNetName, DialupNetUser, DialupNetPassword, DialupNetG50IpAdrs, LanG50IpAdrs, G50_ProductNo, ModemConnectName, Comment, Updated, MNConverterType, AnotherInfo1, AnotherInfo2, AnotherInfo3, AnotherInfo4, AnotherInfo5 FROM AcSystemList WHERE CustomerNo = @CustomerNo AND AcSystemNo = @AcSystemNo ORDER BY CustomerNo, AcSystemNo";

        /// <summary>
        /// This gives every system of one customer, ordered by system number.
        /// </summary>
        internal static object AcSystemListGetByCustomerSql() => "SELECT CustomerNo, AcSystemNo, AcSystemName, ConnectType, G50MailAdrs, DialupNetName, DialupNetUser, DialupNetPassword, DialupNetG50IpAdrs, LanG50IpAdrs, G50_ProductNo, ModemConnectName, Comment, Updated, MNConverterType, AnotherInfo1, AnotherInfo2, AnotherInfo3, AnotherInfo4, AnotherInfo5 FROM AcSystemList WHERE CustomerNo = @CustomerNo ORDER BY AcSystemNo";

        internal static object AcSystemListGetAllSql() => "SELECT CustomerNo, AcSystemNo, AcSystemName, ConnectType, G50MailAdrs, DialupNetName, DialupNetUser, DialupNetPassword, DialupNetG50IpAdrs, LanG50IpAdrs, G50_ProductNo, ModemConnectName, Comment, Updated, MNConverterType, AnotherInfo1, AnotherInfo2, AnotherInfo3, AnotherInfo4, AnotherInfo5 FROM AcSystemList ORDER BY CustomerNo, AcSystemNo";

        internal static object AcSystemListDeleteSql() => "DELETE FROM AcSystemList WHERE CustomerNo = @CustomerNo AND AcSystemNo = @AcSystemNo";

        /// <summary>
        /// AreaNo is part of this table's key, unlike AcSystemList, so the same system can have
        /// settings under several areas.
        /// </summary>
        internal static object AutoRemoteMonInfoCreateSql() => "INSERT INTO AutoRemoteMonInfo (CustomerNo, AreaNo, AcSystemNo, No, SettingName, MonitorInterval, EndDateTime, OutPutCSV, EncryptCSV, DeleteAfterOutput, BaseRequestID) VALUES (@CustomerNo, @AreaNo, @AcSystemNo, @No, @SettingName, @MonitorInterval, @EndDateTime, @OutPutCSV, @EncryptCSV, @DeleteAfterOutput, @BaseRequestID)";

        /// <summary>
        /// All four columns CustomerNo, AreaNo, AcSystemNo and No pick the row. None of them is
        /// changed by this update.
        /// </summary>
        internal static object AutoRemoteMonInfoSetSql() => "UPDATE AutoRemoteMonInfo SET SettingName = @SettingName, MonitorInterval = @MonitorInterval, EndDateTime = @EndDateTime, OutPutCSV = @OutPutCSV, EncryptCSV = @EncryptCSV, DeleteAfterOutput = @DeleteAfterOutput, BaseRequestID = @BaseRequestID WHERE CustomerNo = @CustomerNo AND AreaNo = @AreaNo AND AcSystemNo = @AcSystemNo AND No = @No";

        internal static object AutoRemoteMonInfoGetSql() => "SELECT CustomerNo, AreaNo, AcSystemNo, No, SettingName, MonitorInterval, EndDateTime, OutPutCSV, EncryptCSV, DeleteAfterOutput, BaseRequestID FROM AutoRemoteMonInfo WHERE CustomerNo = @CustomerNo AND AreaNo = @AreaNo AND AcSystemNo = @AcSystemNo AND No = @No ORDER BY No";

        internal static object AutoRemoteMonInfoGetAllSql() => "SELECT CustomerNo, AreaNo, AcSystemNo, No, SettingName, MonitorInterval, EndDateTime, OutPutCSV, EncryptCSV, DeleteAfterOutput, BaseRequestID FROM AutoRemoteMonInfo ORDER BY CustomerNo, AreaNo, AcSystemNo, No";

        /// <summary>
        /// The delete needs the same four-column key as the update. A partial key matches nothing.
        /// </summary>
        internal static object AutoRemoteMonInfoDeleteSql() => "DELETE FROM AutoRemoteMonInfo WHERE CustomerNo = @CustomerNo AND AreaNo = @AreaNo AND AcSystemNo = @AcSystemNo AND No = @No";

        /// <summary>
        /// The names are listed alphabetically, not in column order, so a statement's column order
        /// cannot be read from this list.
        /// </summary>
        internal static object AcSystemName() => "@AcSystemName";
        internal static object AcSystemNo() => "@AcSystemNo";
        internal static object AnotherInfo1() => "@AnotherInfo1";
        internal static object AnotherInfo2() => "@AnotherInfo2";
        internal static object AnotherInfo3() => "@AnotherInfo3";
        internal static object AnotherInfo4() => "@AnotherInfo4";
        internal static object AnotherInfo5() => "@AnotherInfo5";
        internal static object AreaName() => "@AreaName";
        internal static object AreaNo() => "@AreaNo";
        internal static object BaseRequestID() => "@BaseRequestID";
        internal static object Comment() => "@Comment";
        internal static object ConnectType() => "@ConnectType";
        internal static object CustomerNo() => "@CustomerNo";
        internal static object DeleteAfterOutput() => "@DeleteAfterOutput";
        internal static object DialupNetG50IpAdrs() => "@DialupNetG50IpAdrs";
        internal static object DialupNetName() => "@DialupNetName";
        internal static object DialupNetPassword() => "@DialupNetPassword";
        internal static object DialupNetUser() => "@DialupNetUser";
        internal static object EncryptCSV() => "@EncryptCSV";
        internal static object EndDateTime() => "@EndDateTime";
        internal static object G50MailAdrs() => "@G50MailAdrs";
        internal static object G50_ProductNo() => "@G50_ProductNo";
        internal static object LanG50IpAdrs() => "@LanG50IpAdrs";
        internal static object MNConverterType() => "@MNConverterType";
        internal static object ModemConnectName() => "@ModemConnectName";
        internal static object MonitorInterval() => "@MonitorInterval";
        internal static object No() => "@No";
        internal static object OutPutCSV() => "@OutPutCSV";
        internal static object SettingName() => "@SettingName";
        internal static object Updated() => "@Updated";
    }
}
