namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
	/// <summary>
	/// Hidden-string accessor of the G50Family ID-list message (missing from the checkout).
	/// The byte table behind these accessors is not in the checkout: the text is left out, so each
	/// returns null and a job that needs one of these strings stops there.
	/// </summary>
	internal sealed class Message
	{
		internal static readonly string H12_02;
		internal static readonly string H12_07;
		internal static readonly string H12_08;
	}
}
