/*
 * Declares an internal enumeration whose five values name library creation, three connection
 * targets and database access.
 */
using Selvaro.Framework.Database;
using Selvaro.Framework.LogManager;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// SKTypeの列挙型
	/// </summary>
	internal enum SKType
	{
		MainteToolNetLibraryCreate,
		MnConverterConnect,
		G50Connect,
		DataStorageConnect,
		DatabaseAccess
	}
}
