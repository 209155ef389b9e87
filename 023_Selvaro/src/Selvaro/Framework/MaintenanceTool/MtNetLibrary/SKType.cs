namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>C^tFCXED1UÑVDrĂO+W^īṜW^lgN^[</summary>
    internal enum SKType
    {
        /// <summary>
        /// Members take default values from zero in declaration order, so inserting or reordering
        /// shifts every later value.
        /// </summary>
        MainteToolNetLibraryCreate,                                     //! dubug pAoϐLogManager
        MnConverterConnect,                                     //! dubug pAڑϐNJ
        G50Connect,                                     //! dubug pAڑϐNJ[
        DataStorageConnect,                            //! dubug pAڑϊ`CXgpO
        DatabaseAccess,                                 //! dubug pALWANZXoO
    }
}
