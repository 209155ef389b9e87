namespace Selvaro.Framework.TG_2000.Xml
{
	/// <summary>
	/// Hidden-string accessor of the TG-2000 XML messages (missing from the checkout).
	/// The byte table behind these accessors is not in the checkout: the text is left out, so each
	/// returns null and a job that needs one of these strings stops there.
	/// </summary>
	internal sealed class StringTable
	{
		/// <summary>
		/// Never assigned, so each field reads null. Comma is null, not a comma character, and the
		/// message fields are null, not text.
		/// </summary>
		internal static readonly string Comma;
		internal static readonly string XmlErr_Error;
		internal static readonly string XmlErr_ParseError;
		internal static readonly string XmlErr_Unexpected;
		/// <summary>
		/// Every accessor below returns null. The number in a name is only part of the name: no
		/// index is passed or checked, so nothing can be out of range.
		/// </summary>
		internal static string GetStringAt0() { return null; }
		internal static string GetStringAt20() { return null; }
		internal static string GetStringAt86() { return null; }
		internal static string GetStringAt140() { return null; }
		internal static string GetStringAt206() { return null; }
		internal static string GetStringAt242() { return null; }
		internal static string GetStringAt306() { return null; }
		internal static string GetStringAt366() { return null; }
		internal static string GetStringAt426() { return null; }
		internal static string GetStringAt488() { return null; }
		internal static string GetStringAt604() { return null; }
		internal static string GetStringAt668() { return null; }
		internal static string GetStringAt734() { return null; }
		internal static string GetStringAt804() { return null; }
		internal static string GetStringAt828() { return null; }
		internal static string GetStringAt830() { return null; }
		internal static string GetStringAt858() { return null; }
		internal static string GetStringAt914() { return null; }
		internal static string GetStringAt980() { return null; }
		internal static string GetStringAt1044() { return null; }
		internal static string GetStringAt1110() { return null; }
		internal static string GetStringAt1188() { return null; }
		internal static string GetStringAt1252() { return null; }
		internal static string GetStringAt1324() { return null; }
		internal static string GetStringAt1388() { return null; }
		internal static string GetStringAt1452() { return null; }
		internal static string GetStringAt1518() { return null; }
		internal static string GetStringAt1560() { return null; }
		internal static string GetStringAt1634() { return null; }
		internal static string GetStringAt1712() { return null; }
		internal static string GetStringAt1774() { return null; }
		internal static string GetStringAt1844() { return null; }
		internal static string GetStringAt1918() { return null; }
		internal static string GetStringAt1980() { return null; }
		internal static string GetStringAt2036() { return null; }
		internal static string GetStringAt2102() { return null; }
		internal static string GetStringAt2170() { return null; }
		internal static string GetStringAt2236() { return null; }
		internal static string GetStringAt2310() { return null; }
		internal static string GetStringAt2392() { return null; }
		internal static string GetStringAt2486() { return null; }
		internal static string GetStringAt2548() { return null; }
		internal static string GetStringAt2618() { return null; }
		internal static string GetStringAt2682() { return null; }
		internal static string GetStringAt2744() { return null; }
		internal static string GetStringAt2810() { return null; }
		internal static string GetStringAt2868() { return null; }
		/// <summary>
		/// Returns null, like the accessors above.
		/// </summary>
		internal static string з() { return null; }
	}
}
