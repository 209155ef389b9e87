/*
 * Empty abstract base shared by DataStorageParam, G50FamilyParam, MNConverterParam and
 * OfflineParam.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	public abstract class MnetTypeParam
	{
	}
}
