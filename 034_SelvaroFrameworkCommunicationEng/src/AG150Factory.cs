namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	#region using 區域
	using System;
	using Selvaro.Framework.TG_2000.Xml;
	#endregion using 區域
	/// <summary>
	/// 類別描述：建立 AG 主機物件的工廠
	/// 編寫日期：2018-06-08
	/// </summary>
	public sealed class AG150Factory : G50BaseFactory
	{
		#region 欄位
		
		/// <summary>
		/// Each array holds the items first supported at the version in its name. Empty arrays add
		/// nothing.
		/// </summary>
		SystemDataAttr[] _systemData1_15 = new SystemDataAttr[] { };
		SystemDataAttr[] _systemData2_6 = new SystemDataAttr[] { };

		MnetListAttr[] _mnetList1_15 = new MnetListAttr[] { };

		MnetAttr[] _mnet1_0 = new MnetAttr[] { };
		MnetAttr[] _mnet1_2 = new MnetAttr[] { };
		MnetAttr[] _mnet2_0 = new MnetAttr[] { };
		MnetAttr[] _mnet2_3 = new MnetAttr[] { };
		MnetAttr[] _mnet2_5 = new MnetAttr[] { };

		#endregion 欄位

		#region 方法

		/// <summary>
		/// 創建建構型G50的物件
		/// </summary>
		/// <param name="xmlCommManager">XmlCommManager</param>
		/// <param name="g50Version">g50 version</param>
		/// <returns>BaseG50</returns>
		public override G50Base CreateG50BaseInstance(IXmlCommManager xmlCommManager, float g50Version)
		{
			// The support lists below are filled after construction, so IsSupported answers false
			// until they are built.
			AG g50 = new AG(xmlCommManager, g50Version);

			BuildSupportSystemDataList(g50, g50Version);

			BuildSupportMnetList(g50, g50Version);
			
			BuildSupportAlarmList(g50, g50Version);

			BuildSupportIncidentCodeList(g50, g50Version);

			return g50;
		}

		/// <summary>
		/// 加入支援的 System Data (GetSystemData、SetSystemData)項次
		/// </summary>
		/// <param name="g50">AG</param>
		/// <param name="version">g50Version</param>
		private void BuildSupportSystemDataList(AG g50, float version)
		{
			// Items from version 1.15 are always added. Later groups are added cumulatively as the
			// version allows.
			Array.ForEach(_systemData1_15, t => g50.AddSupportList(t));

			// Float against double comparison. A version of exactly 2.6 stored as float widens to
			// slightly below 2.6 and is excluded.
			if (version < 2.6)
			{
				return;
			}
			Array.ForEach(_systemData2_6, t => g50.AddSupportList(t));
		}
		
		/// <summary>
		/// 加入支援的 MnetList 項次
		/// </summary>
		/// <param name="g50">AG</param>
		/// <param name="version">g50Version</param>
		private void BuildSupportMnetListList(AG g50, float version)
		{
			// Nothing calls this in CreateG50BaseInstance, so MnetList support stays empty unless
			// it is invoked elsewhere.
			Array.ForEach(_mnetList1_15, t => g50.AddSupportList(t));
		}
		
		/// <summary>
		/// 加入支援的 Mnet 項次
		/// </summary>
		/// <param name="g50">AG</param>
		/// <param name="version">g50Version</param>
		private void BuildSupportMnetList(AG g50, float version)
		{
			Array.ForEach(_mnet1_0, t => g50.AddSupportList(t));
			
			// Each return stops at the first threshold above the controller version. For example,
			// 2.0 gets the 1.0, 1.2 and 2.0 sets but not the 2.3 set.
			if (version < 1.2)
			{
				return;
			}
			Array.ForEach(_mnet1_2, t => g50.AddSupportList(t));

			if (version < 2)
			{
				return;
			}
			Array.ForEach(_mnet2_0, t => g50.AddSupportList(t));

			// _mnet2_5 is never added, so no version gains those items here.
			if (version < 2.3)
			{
				return;
			}
			Array.ForEach(_mnet2_3, t => g50.AddSupportList(t));
		}

		/// <summary>
		/// 加入支援的 Alarm List (GetAlarmList、DelAlarmList)項次
		/// </summary>
		/// <param name="g50">AG</param>
		/// <param name="version">g50Version</param>
		private void BuildSupportAlarmList(AG g50, float version)
		{
			
		}

		/// <summary>
		/// 加入支援的 Incident Code List 項次
		/// </summary>
		/// <param name="g50">AG</param>
		/// <param name="version">g50Version</param>
		private void BuildSupportIncidentCodeList(AG g50, float version)
		{
			
		}

		#endregion 方法
	}
}
