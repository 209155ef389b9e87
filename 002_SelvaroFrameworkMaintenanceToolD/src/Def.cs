namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// SQL and parameter names of the unit-information table (UnitInfo). Not in the checkout;
    /// written from the caller: the columns are named as UnitInfoModel names its fields and come
    /// back in the order UnitInfo reads them; an update finds a unit by request ID and address.
    /// MONITOR_KEYS gives the five codes UnitInfo joins into a unit key (attribute, model, place,
    /// M-NET version, type), the two ROM versions and the address.
    /// </summary>
    internal static class Def
    {
        internal static class UnitInfo
        {
            internal static class Columns
            {
                internal const string REQUEST_ID = "@RequestID";
                internal const string UNIT_NO = "@UnitNo";
                internal const string UNIT_ADRS = "@UnitAdrs";
                internal const string UNIT_ATTR_CODE = "@UnitAttrCode";
                internal const string UNIT_KISYU_CODE = "@UnitKisyuCode";
                internal const string UNIT_TYPE_CODE = "@UnitTypeCode";
                internal const string UNIT_CAPA = "@UnitCapa";
                internal const string LOCATION_CODE = "@LocationCode";
                internal const string MNET_VER = "@MNETver";
                internal const string ROM_VER_MAIN = "@RomVerMain";
                internal const string ROM_VER_SUB = "@RomVerSub";
                internal const string UNIT_ROM_SUB_NO = "@UnitRomSubNo";
                internal const string UNIT_TYPE = "@UnitType";
                internal const string GROUP_NO = "@GroupNo";
                internal const string BUNKI_NO = "@BunkiNo";
                internal const string CONNECT_INFO = "@ConnectInfo";
                internal const string COMMENT = "@Comment";
                internal const string UPDATED = "@Updated";
                internal const string UNIT_TYPE_NAME = "@UnitTypeName";
                internal const string LUMP_MONITOR_ENABLED = "@LumpMonitorEnabled";
                internal const string PRE_ERROR_DATA_NUM = "@PreErrorDataNum";
                internal const string MON_COMM_GENE = "@MonCommGene";
                internal const string INCIDENT_STATUS = "@IncidentStatus";
            }

            internal static class Sql
            {
                internal const string INSERT = "INSERT INTO UnitInfo (RequestID, UnitNo, UnitAdrs, UnitAttrCode, UnitKisyuCode, UnitTypeCode, UnitCapa, LocationCode, MNETver, RomVerMain, RomVerSub, UnitRomSubNo, UnitType, GroupNo, BunkiNo, ConnectInfo, Comment, Updated, UnitTypeName, LumpMonitorEnabled, PreErrorDataNum, MonCommGene, IncidentStatus) VALUES (@RequestID, @UnitNo, @UnitAdrs, @UnitAttrCode, @UnitKisyuCode, @UnitTypeCode, @UnitCapa, @LocationCode, @MNETver, @RomVerMain, @RomVerSub, @UnitRomSubNo, @UnitType, @GroupNo, @BunkiNo, @ConnectInfo, @Comment, @Updated, @UnitTypeName, @LumpMonitorEnabled, @PreErrorDataNum, @MonCommGene, @IncidentStatus)";
                internal const string UPDE = "UPDATE UnitInfo SET UnitNo = @UnitNo, UnitAttrCode = @UnitAttrCode, UnitKisyuCode = @UnitKisyuCode, UnitTypeCode = @UnitTypeCode, UnitCapa = @UnitCapa, LocationCode = @LocationCode, MNETver = @MNETver, RomVerMain = @RomVerMain, RomVerSub = @RomVerSub, UnitRomSubNo = @UnitRomSubNo, UnitType = @UnitType, GroupNo = @GroupNo, BunkiNo = @BunkiNo, ConnectInfo = @ConnectInfo, Comment = @Comment, Updated = @Updated, UnitTypeName = @UnitTypeName, LumpMonitorEnabled = @LumpMonitorEnabled, PreErrorDataNum = @PreErrorDataNum, MonCommGene = @MonCommGene, IncidentStatus = @IncidentStatus WHERE RequestID = @RequestID AND UnitAdrs = @UnitAdrs";
                internal const string UPLM = "UPDATE UnitInfo SET LumpMonitorEnabled = @LumpMonitorEnabled WHERE RequestID = @RequestID AND UnitAdrs = @UnitAdrs";
                internal const string UPIS = "UPDATE UnitInfo SET Comment = @Comment, Updated = @Updated, IncidentStatus = @IncidentStatus WHERE RequestID = @RequestID AND UnitAdrs = @UnitAdrs";
                internal const string SELE = "SELECT RequestID, UnitNo, UnitAdrs, UnitAttrCode, UnitKisyuCode, UnitTypeCode, UnitCapa, LocationCode, MNETver, RomVerMain, RomVerSub, UnitRomSubNo, UnitType, GroupNo, BunkiNo, ConnectInfo, Comment, Updated, UnitTypeName, LumpMonitorEnabled, PreErrorDataNum, MonCommGene, IncidentStatus FROM UnitInfo WHERE RequestID = @RequestID ORDER BY UnitAdrs";
                internal const string DELE = "DELETE FROM UnitInfo WHERE RequestID = @RequestID";
                internal const string MONITOR_KEYS = "SELECT UnitAttrCode, UnitKisyuCode, LocationCode, MNETver, UnitTypeCode, RomVerMain, RomVerSub, UnitAdrs FROM UnitInfo WHERE RequestID = @RequestID ORDER BY UnitAdrs";
                internal const string CONN = "` WHERE @RequestID IS NOT NULL";
            }
        }

        /// <summary>
        /// Pieces of UnitInfo.GetConnectInfo, which nothing calls: the statement reads the smallest
        /// and largest row number of the table named after the request (and unit address). One
        /// consistent choice; the checkout does not tell them.
        /// </summary>
        internal static class LabelSettingMonitorDataOut
        {
            internal const string ATUserOrderLabel_GroupNo_0 = "SELECT MIN(rowid), MAX(rowid) FROM `";
            internal const string ATUserOrderLabel_GroupNo_1 = "000";
        }
    }
}
