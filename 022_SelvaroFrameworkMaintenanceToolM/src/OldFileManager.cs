namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Manager of the environment (old-format) file whose data format version AHCFileVersion1
    /// records in the AHC initial-setting file.
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; only what AHCFileVersion1 reads is declared
    /// (MainteToolNetLibrary.OldFileManager.EnvDataFormat.EnvDataFormatVersion, written as an
    /// integer). Nothing tells the version numbers: one, 1, is declared and is the default.
    /// </remarks>
    public class OldFileManager
    {
        /// <summary> 環境データのフォーマット </summary>
        public EnvDataFormat EnvDataFormat { get; } = new EnvDataFormat();
    }

    /// <summary> 環境データのフォーマット情報 </summary>
    public class EnvDataFormat
    {
        /// <summary> データフォーマットのバージョン </summary>
        public EnvDataFormatVersion EnvDataFormatVersion { get; set; } = EnvDataFormatVersion.Version1;
    }

    /// <summary> 環境データのフォーマットバージョン </summary>
    public enum EnvDataFormatVersion
    {
        Version1 = 1,
    }
}
