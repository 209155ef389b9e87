namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family.Properties
{
	/// <summary>
	/// Resource class of the G50Family messages: neither it nor a .resx with its text is in the
	/// checkout, so the text is left out; each entry is null and a job that needs one stops there.
	/// </summary>
	internal sealed class Resource
	{
		internal static readonly string error_InvalidValue;
		internal static readonly string error_UnregisteredAdrs;
		internal static readonly string error_XmlArgumentNull;
		internal static readonly string error_XmlParse;
		internal static readonly string error_XmlUnexpected;
		internal static readonly string xmlUnitInfo_DataRootName;
		internal static readonly string xmlUnitInfo_Record;
		internal static readonly string xmlUnitInfo_Target;
		internal static readonly string xml_Kernel;
	}
}
