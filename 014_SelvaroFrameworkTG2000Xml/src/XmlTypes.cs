// Base types of the TG-2000 XML messages (declared nowhere in the checkout; worked out from their
// callers in 014-020 and 034, after the G50Family copies in 025 bm.cs).
namespace Selvaro.Framework.TG_2000.Xml
{
	using System;

	internal interface IXmlType
	{
		Type GetXmlType(string xmlString);
	}

	/// <summary>
	/// Callback that decides whether an attribute takes part in a message.
	/// </summary>
	public delegate bool IsAttributeEnabled(Enum attr);

	/// <summary>
	/// Like IsAttributeEnabled, but the value is passed by ref, so the callback can also change it.
	/// </summary>
	public delegate bool IsAttributeValueEnabled(Enum attr, ref XmlValue value);

	/// <summary>
	/// One attribute value; read the field that matches valType.
	/// </summary>
	public struct XmlValue
	{
		public Type valType;
		public int int32Val;
		public double doubleVal;
		public bool boolVal;
		public string stringVal;
	}

	public enum SystemDataAttr
	{
		LocationID,
		Name,
		Number,
		Version,
		Model,
		VersionDb,
		TempUnit,
		DecimalPoint,
		CSVSeparator,
		UseEc,
		IPEc1,
		IPEc2,
		IPEc3,
		VersionEc1,
		VersionEc2,
		VersionEc3,
		VersionDbEc1,
		VersionDbEc2,
		VersionDbEc3,
		MnetAdrsEc1,
		MnetAdrsEc2,
		MnetAdrsEc3,
		KaAdrsEc1,
		KaAdrsEc2,
		KaAdrsEc3,
		SubnetMaskLan,
		GwLan,
		MacAddress,
		IPPowerCount,
		PortPowerCount,
		WhmNo,
		IPIoNotify,
		PortIoNotify,
		IPDemand,
		PortDemand,
		DemandUnit,
		MCpAdrs,
		IPDemandG50,
		TrendInterval,
		OutTempAdrs,
		MnetAdrs,
		KaAdrs,
		Prohibit,
		External,
		MnetStatus,
		MnetStatusEc1,
		MnetStatusEc2,
		MnetStatusEc3,
		LocalAddress,
		SmtpServer,
		PopInterval,
		PopIntervalMin
	}

	public enum FunctionControlAttr
	{
		Index,
		Status,
		TimeLimit,
		Option
	}

	/// <summary>
	/// Thrown for errors in building or reading a TG-2000 XML message.
	/// </summary>
	public class G50XmlException : ApplicationException
	{
		public G50XmlException() : base() { }

		public G50XmlException(string message) : base(message) { }

		public G50XmlException(string message, Exception innerException) : base(message, innerException) { }
	}
}
