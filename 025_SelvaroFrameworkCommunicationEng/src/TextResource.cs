namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
	/// <summary>
	/// Hidden-string accessor of the G50Family M-NET router message (missing from the checkout).
	/// The byte table behind these accessors is not in the checkout: the text is left out, so each
	/// returns null and a job that needs one of these strings stops there.
	/// </summary>
	internal sealed class TextResource
	{
		internal static readonly string XML_ELM_COMMAND_LIST;
		internal static readonly string XML_ELM_COMMAND_RECORD;
		internal static readonly string XML_ELM_ROUTER;
		internal static readonly string XML_PARSE_ARGUMENT_NULL_EXCEPTION;
		internal static readonly string XML_PARSE_EXCEPTION;
		internal static readonly string XML_PARSE_XML_EXCEPTION;
		internal static readonly string XML_SPACE_COUNT_8;
		internal static readonly string XML_SPACE_COUNT_24;
		internal static readonly string XML_SYMBOL_BLANK;
	}
}
