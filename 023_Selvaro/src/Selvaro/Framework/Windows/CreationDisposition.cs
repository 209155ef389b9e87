/*
 * Names the Win32 CreateFile creation-disposition codes, which decide what happens whether or not
 * the file already exists.
 */
namespace Selvaro.Framework.Windows
{
    /// <summary>
    /// Codes 1 to 5 are exclusive choices, not bit flags.
    /// </summary>
    public enum CreationDisposition
    {
        /// <summary>ꍇ͏㏑CꍇV܂B</summary>
        CREATE_ALWAYS =		0x00000002,
        /// <summary>܂</summary>
        CREATE_NEW =		0x00000001,
        /// <summary>܂</summary>
        OPEN_ALWAYS =		0x00000004,
        /// <summary>J܂</summary>
        OPEN_EXISTING =		0x00000003,
        /// <summary>십sꍇJ܂B׿݃[h</summary>
        TRUNCATE_EXISTING =	0x00000005,
    }

}
