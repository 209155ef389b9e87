namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
	/// <summary>
	/// Hidden-string accessor of the G50Family M-NET monitor message (missing from the checkout).
	/// The byte table behind these accessors is not in the checkout: the text is left out, so each
	/// returns null and a job that needs one of these strings stops there.
	/// </summary>
	internal sealed class EncodedStrings
	{
		internal static string GetArgumentNullMessage() { return null; }
		internal static string GetInvalidXmlMessage() { return null; }
		internal static string GetMonitorTag() { return null; }
		internal static string GetMonitorValueTag() { return null; }
		internal static string GetParseErrorMessage() { return null; }
		internal static string GetSendCommandTag() { return null; }
	}
}
