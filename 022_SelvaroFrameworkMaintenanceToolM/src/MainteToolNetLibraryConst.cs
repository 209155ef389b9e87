using Ionic.Zip;
using Ionic.Zlib;

// What MonitorFinishDialog saves a monitor's logs as (an MTLZ archive) and how many it keeps. The
// class is not in the checkout. The encoding, compression and error handling are those the other
// archives of the library use (Export, the data-storage archive in PackageSource: Shift-JIS entry
// names, best compression, unreadable files skipped). The file name format, search pattern and
// temporary folder follow the member names ({monitor name}.mtlz). Not in the checkout: the archive
// password (left empty, so the archive is written unencrypted) and the number of archives kept
// (10, chosen).
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class MainteToolNetLibraryConst
    {
        internal const string TEMP_DIR_PATH_FORMAT = "MtlzTemp";
        internal const string MONITOR_MTLZ_FILE_FORMAT = "{0}.mtlz";
        internal const string SEARCH_MTLZ_FILE_AFTER_2_LAST_NUM = "*.mtlz";
        internal const int MAX_MTLZ_FILE_COUNT = 10;
        internal const string MTLZ_FILE_ENCODE = "shift_jis";
        internal const CompressionLevel COMPRESSION_LEVEL = CompressionLevel.BestCompression;
        internal const ZipErrorAction ERROR_ACTION = ZipErrorAction.Skip;
        internal const string MTLZ_FILE_PASSWORD = "";
    }
}
