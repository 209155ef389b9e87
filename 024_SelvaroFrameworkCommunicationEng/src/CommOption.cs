/*
 * Holds a single integer setting, NewMnetRouterRsvNum, as a settable property.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	public class CommOption
	{
		public int NewMnetRouterRsvNum { get; set; }
	}
}
