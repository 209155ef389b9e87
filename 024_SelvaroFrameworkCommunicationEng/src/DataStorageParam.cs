/*
 * Declares a sealed MnetTypeParam subclass that adds no members.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	public sealed class DataStorageParam : MnetTypeParam
	{
	}
}
