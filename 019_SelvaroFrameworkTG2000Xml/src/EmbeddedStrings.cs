namespace Selvaro.Framework.TG_2000.Xml
{
	/// <summary>
	/// Hidden-string accessor of the M-NET router messages (missing from the checkout).
	/// The byte table behind these accessors is not in the checkout: the text is left out, so each
	/// returns null and a job that needs one of these strings stops there.
	/// </summary>
	internal sealed class EmbeddedStrings
	{
		internal static string GetLabelAt0() { return null; }
		internal static string GetLabelAt20() { return null; }
		internal static string GetLabelAt44() { return null; }
		internal static string GetLabelAt72() { return null; }
		internal static string GetLabelAt80() { return null; }
		internal static string GetLabelAt96() { return null; }
		internal static string GetLabelAt126() { return null; }
		internal static string GetLabelAt160() { return null; }
		internal static string GetRouterTagLabel() { return null; }
	}
}
