namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// Header item format of the operation-data file (EcoCuteOperationDataDownloadLib): {0} the
    /// label, {1} the value. Declared nowhere in the checkout; chosen as "label:value", the form of
    /// English.FileFormat_UnitIndex beside it.
    /// </summary>
    public static class CommonOP
    {
        public const string SW_TMP_DOWNLOAD_FILE_03 = "{0}:{1}";
    }
}
