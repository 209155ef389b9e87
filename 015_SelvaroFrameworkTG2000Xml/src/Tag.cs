namespace Selvaro.Framework.TG_2000.Xml
{
	/// <summary>
	/// Hidden-string accessor of the control-group messages (missing from the checkout).
	/// The byte table behind these accessors is not in the checkout: the text is left out, so each
	/// returns null and a job that needs one of these strings stops there.
	/// </summary>
	internal sealed class Tag
	{
		internal static readonly string SettingMnetList;
		internal static readonly string SettingMnetListEntry;
		internal static readonly string SettingMnetListXml;
		internal static readonly string Status;
	}
}
