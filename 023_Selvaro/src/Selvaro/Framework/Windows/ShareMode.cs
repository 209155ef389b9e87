/*
 * Win32 CreateFile share-mode bits, letting other handles access the same file.
 */
namespace Selvaro.Framework.Windows
{
    /// <summary>
    /// Bits combine, e.g. READ|WRITE = 3; NONE (0) denies any sharing.
    /// </summary>
    public enum ShareMode
    {
        /// <summary>ǂݏ݋</summary>
        NONE = 0x00000000,
        /// <summary>v</summary>
        FILE_SHARE_DELETE = 0x00000004,
        /// <summary>ǂݏ݋</summary>
        FILE_SHARE_READ = 0x00000001,
        /// <summary>y׿݋</summary>
        FILE_SHARE_WRITE = 0x00000002,
    }
}
