namespace Selvaro.Framework.TG_2000.Xml
{
	/// <summary>
	/// Hidden-string accessor of the system-data message (missing from the checkout).
	/// The byte table behind these accessors is not in the checkout: the text is left out, so each
	/// returns null and a job that needs one of these strings stops there.
	/// </summary>
	internal sealed class MessageResource
	{
		internal static readonly string ArgumentNullException;
		internal static readonly string EmptyString;
		internal static readonly string Exception;
		internal static readonly string ParseError;
		internal static readonly string XmlException;
	}
}
