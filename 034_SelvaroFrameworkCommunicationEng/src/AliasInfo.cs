namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	/// <summary>
	/// Names of the text aliases G50Base asks AliasInfo for.
	/// </summary>
	internal enum TextAliasName
	{
		Big5
	}

	/// <summary>
	/// Hidden-string accessor of G50Base (the encoding name it measures texts in; missing from the
	/// checkout). The text is left out, so GetText returns null and a job that needs it stops there.
	/// </summary>
	internal static class AliasInfo
	{
		internal static string GetText(TextAliasName name) { return null; }
	}
}
