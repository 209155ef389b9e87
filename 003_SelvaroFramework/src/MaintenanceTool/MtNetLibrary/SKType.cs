/*
 * Lists five internal operation kinds, each given an explicit number from zero to four.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal enum SKType
    {
        /// <summary>
        /// Zero also makes this the value of an unassigned or default SKType.
        /// </summary>
        MainteToolNetLibraryCreate = 0,
        MnConverterConnect         = 1,
        G50Connect                 = 2,
        DataStorageConnect         = 3,
        DatabaseAccess             = 4,
    }
}
