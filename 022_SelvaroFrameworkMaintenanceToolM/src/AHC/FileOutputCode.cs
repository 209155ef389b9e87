namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC
{
    /// <summary>
    /// Marks of the file-version section that AHCFileVersion1 writes at the end of an AHC
    /// initial-setting file.
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; only the members AHCFileVersion1 uses are declared. Values
    /// chosen to fit AHCFileManager: the version mark is the "[Section]" header it reads
    /// (NetFactory.SettingFileSectionKayID), and the M-NET data format version is a comment-marked
    /// line (') that GetReadLine skips, so GetFileVersion reads a version 1 file as 1 (its default),
    /// whatever the data format version is.
    /// </remarks>
    public static class FileOutputCode
    {
        public const string ENVFILE_MARK_VERSIONNUMBER = "[{0}]";
        public const string ENVFILE_MARK_MNDATAFORMATVERSION = "'MnDataFormatVersion,{0}";
    }
}
