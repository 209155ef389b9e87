/*
 * Five enum values, numbered 0 to 4 in declaration order, with no explicit values.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	internal enum SKType
	{
		MainteToolNetLibraryCreate,
		MnConverterConnect,
		G50Connect,
		DataStorageConnect,
		DatabaseAccess
	}
}
