// Factory of the TG-2000 XML messages (declared nowhere in the checkout; worked out from its
// callers in 014-020 and 034, after the G50Family copy in 025 XmlFactory.cs).
namespace Selvaro.Framework.TG_2000.Xml
{
	using System;
	using System.Reflection;

	/// <summary>
	/// Xmlを作成するクラス群をまとめたクラスです。
	/// </summary>
	public sealed class XmlFactory
	{
		public static string xmlAtr_Ec = "ec";

		// Element names of messages whose text is not in the checkout: left out (null).
		internal static readonly string xmlCmdListGet;
		internal static readonly string xmlTagAlarmStatus;
		internal static readonly string xmlTagAlarmStatusList2;
		internal static readonly string modelUnknown;
		internal static readonly string Xml_Mnet;

		/// <summary>
		/// 接続先の種類です。ec属性にはこの番号が入ります。
		/// </summary>
		public enum SCType
		{
			None,
			Undefined,
			Normal,
			SC,
			SC1,
			SC2,
			SC3,
			SC1st,
			SC2nd,
			SC3rd,
			S1,
			S2,
			S3,
			PU_AS,
			PU_MB,
			PU_OS,
			RC_MANUAL,
			IO,
			ODU,
			Smtp,
			ANENC,
			Single,
			Double,
			HobbitSC,
			GaonSC,
			Scp,
			Scn,
			Scz,
			SETTING
		}

		/// <summary>
		/// Xmlを生成するクラスを生成します。
		/// </summary>
		/// <param name="targetType">Xml型</param>
		/// <param name="isEnabled">属性が有効かどうかのデリゲートのポインタ</param>
		/// <param name="isValueEnabled">属性の値が有効かどうかのデリゲートのポインタ</param>
		public static XmlBase CreateXml(Type targetType, IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
		{
			// The messages take the delegates in their constructor, as some read them while they
			// set themselves up; null leaves the message's own default, which allows everything.
			Type[] argTypes = new Type[] { typeof(IsAttributeEnabled), typeof(IsAttributeValueEnabled) };
			XmlBase xmlBase = (XmlBase)targetType.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, argTypes, null)
				.Invoke(new object[] { isEnabled, isValueEnabled });
			xmlBase.CreateKernelCommand();
			return xmlBase;
		}

		/// <summary>
		/// Xmlを生成し、文字列のXmlを読み込みます。
		/// </summary>
		public static XmlBase CreateXml(Type targetType, string xmlString, IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
		{
			XmlBase xmlBase = CreateXml(targetType, isEnabled, isValueEnabled);
			xmlBase.CreateXmlFromString(xmlString);
			return xmlBase;
		}
	}
}
