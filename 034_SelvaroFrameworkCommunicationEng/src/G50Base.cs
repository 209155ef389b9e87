/*
 * Records which enum items a host's XML specification supports, and creates XML command objects
 * tied to those checks. A factory builds a subclass, passes the version in through the protected
 * Version setter and fills the three support lists with AddSupportList. After that,
 * IsSupported(Enum) answers attribute checks by looking items up in the lists, and
 * IsSupported(Enum, ref XmlValue) checks single values. Each Create method passes both overloads
 * to XmlFactory.CreateXml as the IsAttributeEnabled and IsAttributeValueEnabled delegates, so the
 * lists must be filled before commands are created if the answers are to match the version.
 * Subclasses may override either virtual check, as AG does for the value check.
 */
namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	#region using 區域
	using System;
	using Selvaro.Framework.TG_2000.Xml;
	using System.Text;
	using System.Collections.Generic;
	#endregion using 區域

	/// <summary>
	/// 類別描述：主機 XML 規格的基底類別，記錄並檢查支援的項次
	/// 編寫日期：2015-06-08
	/// </summary>
	public abstract class G50Base  
	{
		#region 欄位

		/// <summary>
		/// Set once in the constructor and exposed read-only through CommManager.
		/// </summary>
		private IXmlCommManager _xmlCommManager;
		private float _g50Version;

		/// <summary>
		/// One list per enum type. IsSupported(Enum) searches only the list that matches the item's
		/// exact runtime type, and AddSupportList appends items without checking for duplicates.
		/// </summary>
		private List<MnetListAttr> supportMnetListList = new List<MnetListAttr>();
		private List<SystemDataAttr> supportSystemDataList = new List<SystemDataAttr>();
		private List<MnetAttr> supportMnetList = new List<MnetAttr>();
		
		static private readonly int padCount2Length = 1;
		static private readonly int padCount42Length = 50;
		static private readonly int padCount5Length = 10;
		static private readonly int padCount10Length = 20;
		static private readonly int padCount12Length = 6;
		static private readonly int padCount43Length = 40;
		static private readonly int padCount11Length = 1;
		static private readonly int padCount13Length = 60;
		static private readonly int padCount7Range1 = 1;
		static private readonly int padCount7Range2 = 3600;
		static private readonly int padCount20Range1 = 201;
		static private readonly int padCount20Range2 = 250;
		static private readonly int padCount21Length = 1;
		static private readonly int padCount22Length = 64;
		/// <summary>
		/// Maximum byte count for AddIncidentCode text, checked in IsSupported(Enum, ref XmlValue).
		/// </summary>
		static private readonly int padCount47Length = 4;
		static private readonly int padCount46Length = 30;

		#endregion 欄位

		#region 建構子

		/// <summary>
		/// Version stays 0 here; subclasses assign it after this constructor runs, through the
		/// protected setter.
		/// </summary>
		internal G50Base(IXmlCommManager xmlCommManager)
		{
			this._xmlCommManager = xmlCommManager;
		}

		#endregion 建構子

		#region 屬性

		/// <summary>
		/// gets xml comm manager
		/// </summary>
		public IXmlCommManager CommManager
		{
			get { return this._xmlCommManager; }
		}

		/// <summary>
		/// gets or sets g50 version
		/// </summary>
		protected float Version
		{
			get { return this._g50Version; }
			set { this._g50Version = value; }
		}
		
		#endregion 屬性

		#region 方法

		/// <summary>
		/// 判斷是否有支援 Mnet List 該項次
		/// </summary>
		/// <param name="t">enum type</param>
		/// <returns>bool</returns>
		internal virtual bool IsSupported(Enum t)
		{
			// The comparison uses the exact runtime type, so each branch matches only its own enum
			// type. A null t throws at t.GetType().
			if (t.GetType() == typeof(MnetListAttr))
			{
				// Mnet列表
				MnetListAttr mnetListAttr = (MnetListAttr)t;
				foreach (MnetListAttr item in this.supportMnetListList)
				{
					if (item == mnetListAttr)
					{
						return true;
					}
				}
			}
			else if (t.GetType() == typeof(SystemDataAttr))
			{
				// System Data
				SystemDataAttr systemDataAttr = (SystemDataAttr)t;
				foreach (SystemDataAttr item in this.supportSystemDataList)
				{
					if (item == systemDataAttr)
					{
						return true;
					}
				}
			}
			else if (t.GetType() == typeof(MnetAttr))
			{
				// Mnet
				MnetAttr mnetAttr = (MnetAttr)t;
				foreach (MnetAttr item in this.supportMnetList)
				{
					if (item == mnetAttr)
					{
						return true;
					}
				}
			}

			// Reached for an item that is not in its list, and for an enum type that has no
			// support list, such as AlarmListAttr. This overload therefore reports every such type
			// as unsupported.
			return false;
		}

		/// <summary>
		/// 確認傳入的項次是否支援
		/// </summary>
		/// <param name="t">enum type</param>
		/// <param name="ag">XmlValue</param>
		/// <returns>true:有支援，false:不支援</returns>
		internal virtual bool IsSupported(Enum t, ref XmlValue ag)
		{
			// Becomes true once the value matches the numeric value of some AlarmListAttr member.
			bool flag = false;
			Type reflectType = t.GetType();
			
			// Only the Alarm item and AddIncidentCode can be rejected here. Every other item and
			// every other enum type falls through to true.
			if (t.GetType() == typeof(AlarmListAttr))
			{
				// 傳入alarm list
				if ((AlarmListAttr)t == AlarmListAttr.Alarm)
				{
					// For the Alarm item, the value's int32Val must equal the numeric value of one
					// of the AlarmListAttr members; any value outside that set returns false.
					foreach (int item in Enum.GetValues(typeof(AlarmListAttr)))
					{
						if (ag.int32Val == (int)item)
						{
							flag = true;
							break;
						}
					}

					if (flag == false)
					{
						return false;
					}
				}
			}
			else if (t.GetType() == typeof(IncidentCodeListAttr))
			{
				// incident code
				// 檢查 Add incident code 長度
				if ((IncidentCodeListAttr)t == IncidentCodeListAttr.AddIncidentCode)
				{
					// Counts bytes, not characters, in the encoding named by
					// AliasInfo.GetText(TextAliasName.Big5). Text of 4 bytes passes and text of 5
					// bytes fails, since the limit is padCount47Length. A null stringVal makes
					// GetByteCount throw.
					if (Encoding.GetEncoding(AliasInfo.GetText(TextAliasName.Big5)).GetByteCount(ag.stringVal) > padCount47Length)
					{
						return false;
					}
				}
			}
			else if (t.GetType() == typeof(IncidentReportAttr))
			{
				// incident report
			}
			
			// IncidentReportAttr items, and all other cases not rejected above, are accepted
			// without looking at the value.
			return true;
		}

		/// <summary>
		/// gets new SystemData Command
		/// </summary>
		/// <returns>XmlBase</returns>
		public XmlBase CreateNewSystemDataCommand()
		{
			// Each parameterless Create method builds an empty command for a request, and each
			// string overload builds one from a received XML string. Both kinds use the same pair
			// of checks.
			return XmlFactory.CreateXml(typeof(XmlSystemData), new IsAttributeEnabled(this.IsSupported), new IsAttributeValueEnabled(this.IsSupported));
		}

		/// <summary>
		/// SetSystemDataCommand
		/// </summary>
		/// <param name="xmlString">Xml String</param>
		/// <returns>XmlBase</returns>
		public XmlBase CreateNewSystemDataCommand(string xmlString)
		{
			return XmlFactory.CreateXml(typeof(XmlSystemData), xmlString, new IsAttributeEnabled(this.IsSupported), new IsAttributeValueEnabled(this.IsSupported));
		}

		/// <summary>
		/// gets New AlarmList Command
		/// </summary>
		/// <returns>XmlBase</returns>
		public XmlBase CreateNewAlarmListCommand()
		{
			return XmlFactory.CreateXml(typeof(XmlAlarmList), new IsAttributeEnabled(this.IsSupported), new IsAttributeValueEnabled(this.IsSupported));
		}

		/// <summary>
		/// SetAlarmListCommand
		/// </summary>
		/// <param name="xmlString">Xml String</param>
		/// <returns>XmlBase</returns>
		public XmlBase CreateNewAlarmListCommand(string xmlString)
		{
			return XmlFactory.CreateXml(typeof(XmlAlarmList), xmlString, new IsAttributeEnabled(this.IsSupported), new IsAttributeValueEnabled(this.IsSupported));
		}

		/// <summary>
		/// SetAlarmListCommand
		/// </summary>
		/// <returns>XmlBase</returns>
		public XmlBase SetAlarmListCommand()
		{
			return XmlFactory.CreateXml(typeof(XmlAlarmList), new IsAttributeEnabled(this.IsSupported), new IsAttributeValueEnabled(this.IsSupported));
		}

		/// <summary>
		/// CreateNewClockCommand
		/// </summary>
		/// <returns>XmlBase</returns>
		public XmlBase CreateNewClockCommand()
		{
			return XmlFactory.CreateXml(typeof(XmlClock), new IsAttributeEnabled(this.IsSupported), new IsAttributeValueEnabled(this.IsSupported));
		}

		/// <summary>
		/// CreateNewClockCommand
		/// </summary>
		/// <param name="xmlString">Xml String</param>
		/// <returns>XmlBase</returns>
		public XmlBase CreateNewClockCommand(string xmlString)
		{
			return XmlFactory.CreateXml(typeof(XmlClock), xmlString, new IsAttributeEnabled(this.IsSupported), new IsAttributeValueEnabled(this.IsSupported));
		}

		/// <summary>
		/// CreateNewFunctionControlCommand
		/// </summary>
		/// <returns>XmlBase</returns>
		public XmlBase CreateNewFunctionControlCommand()
		{
			return XmlFactory.CreateXml(typeof(XmlFunctionControl), new IsAttributeEnabled(this.IsSupported), new IsAttributeValueEnabled(this.IsSupported));
		}

		/// <summary>
		/// CreateNewFunctionControlCommand
		/// </summary>
		/// <param name="xmlString">Xml String</param>
		/// <returns>XmlBase</returns>
		public XmlBase CreateNewFunctionControlCommand(string xmlString)
		{
			return XmlFactory.CreateXml(typeof(XmlFunctionControl), xmlString, new IsAttributeEnabled(this.IsSupported), new IsAttributeValueEnabled(this.IsSupported));
		}

		/// <summary>
		/// Contact 的項次一律視為支援
		/// </summary>
		/// <param name="t">enum type</param>
		/// <returns>bool</returns>
		private bool IsContactSupported(Enum t)
		{
			// Lets every IO attribute through whatever the support lists hold, while values still
			// go through IsSupported(Enum, ref XmlValue).
			return true;
		}

		/// <summary>
		/// CreateNewIOCommand
		/// </summary>
		/// <returns>XmlBase</returns>
		public XmlBase CreateNewContactCommand()
		{
			return XmlFactory.CreateXml(typeof(XmlIO), new IsAttributeEnabled(this.IsContactSupported), new IsAttributeValueEnabled(this.IsSupported));
		}

		/// <summary>
		/// CreateNewIOCommand
		/// </summary>
		/// <param name="xmlString">Xml String</param>
		/// <returns>XmlBase</returns>
		public XmlBase CreateNewContactCommand(string xmlString)
		{
			return XmlFactory.CreateXml(typeof(XmlIO), xmlString, new IsAttributeEnabled(this.IsContactSupported), new IsAttributeValueEnabled(this.IsSupported));
		}

		/// <summary>
		/// CreateNewMnetCommand
		/// </summary>
		/// <returns>XmlBase</returns>
		public XmlBase CreateNewMnetCommand()
		{
			return XmlFactory.CreateXml(typeof(XmlMnet), new IsAttributeEnabled(this.IsSupported), new IsAttributeValueEnabled(this.IsSupported));
		}

		/// <summary>
		/// CreateNewMnetCommand
		/// </summary>
		/// <param name="xmlString">Xml String</param>
		/// <returns>XmlBase</returns>
		public XmlBase CreateNewMnetCommand(string xmlString)
		{
			return XmlFactory.CreateXml(typeof(XmlMnet), xmlString, new IsAttributeEnabled(this.IsSupported), new IsAttributeValueEnabled(this.IsSupported));
		}

		/// <summary>
		/// 加入支援的項次 (Mnet List、System Data、Mnet)
		/// </summary>
		/// <param name="t">enum type</param>
		internal void AddSupportList(Enum t)
		{
			// Enums of other types are ignored without error. An enum has one runtime type, so at
			// most one of these independent checks adds the item.
			if (t.GetType() == typeof(MnetListAttr))
			{
				// Mnet列表
				MnetListAttr mnetListAttr = (MnetListAttr)t;
				this.supportMnetListList.Add(mnetListAttr);
			}

			if (t.GetType() == typeof(SystemDataAttr))
			{
				// System Data
				SystemDataAttr systemDataAttr = (SystemDataAttr)t;
				this.supportSystemDataList.Add(systemDataAttr);
			}

			if (t.GetType() == typeof(MnetAttr))
			{
				// Mnet
				MnetAttr mnetAttr = (MnetAttr)t;
				this.supportMnetList.Add(mnetAttr);
			}
		}

		#endregion 方法
	}
}
