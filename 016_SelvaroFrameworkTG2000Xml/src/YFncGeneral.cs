namespace Selvaro.Framework.TG_2000.Xml
{
	/// <summary>
	/// Hidden-string accessor of the function-control message (missing from the checkout).
	/// The byte table behind these accessors is not in the checkout: the text is left out, so each
	/// returns null and a job that needs one of these strings stops there.
	/// </summary>
	internal sealed class YFncGeneral
	{
		internal static readonly string NAME_DATA;
		internal static readonly string NAME_FUNCTION;
		internal static readonly string NAME_FUNCTIONELEMENT;
	}
}
