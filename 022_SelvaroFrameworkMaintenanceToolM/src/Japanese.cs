namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Japanese labels of the operation-data file (EcoCuteOperationDataDownloadLib), used when
    /// English.IsEnglish is false. Not in the checkout; the labels of English's FileFormat_ texts.
    /// </summary>
    static class Japanese
    {
        internal const string FileFormat_UnitTypeName = "機種名";
        internal const string FileFormat_UnitIndexName = "アドレス";
        internal const string FileFormat_AttributeCode = "属性コード";
        internal const string FileFormat_KisyuCode = "機種コード";
        internal const string FileFormat_SoftwareVersion = "ソフトウェアバージョン";
        internal const string FileFormat_SubSoftwareVersion = "サブソフトウェアバージョン";
        internal const string FileFormat_OperationCapacity = "容量";
        internal const string FileFormat_FactoryPlaceCode = "工場コード";
        internal const string FileFormat_UnitTypeCode = "タイプコード";
        internal const string FileFormat_AppVersion = "アプリケーションバージョン";
        internal const string FileFormat_DateTimeString = "日付";
        internal const string FileFormat_TimeString = "時刻";
        internal const string FileFormat_SerialNo = "通し番号";
    }
}
