namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	/// <summary>
	/// Hidden-string accessor of XmlManager's log texts and messages (missing from the checkout).
	/// The byte table behind these accessors is not in the checkout: the text is left out, so each
	/// returns null and a job that needs one of these strings stops there.
	/// </summary>
	internal sealed class STR0036Resources
	{
		internal static readonly string STR0024;
		internal static readonly string STR0029;
		internal static readonly string STR0036;
	}
}
