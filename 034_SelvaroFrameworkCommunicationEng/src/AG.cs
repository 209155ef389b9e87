namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	#region using 区域
	using System;
	using Selvaro.Framework.TG_2000.Xml;
	#endregion using 区域
	/// <summary>
	/// 類別描述：AG 主機的 XML 規格
	/// 編寫日期：2018-06-08
	/// </summary>
	internal sealed class AG : G50Base
	{
		#region 建構子
		
		/// <summary>
		/// 構造 AG 的執行個體
		/// </summary>
		/// <param name="xmlCommManger">XmlCommManager</param>
		/// <param name="version">G50Version</param>
		public AG(IXmlCommManager xmlCommManger, float version)
			: base(xmlCommManger)
		{
			// Version is what the base class reads back. The factory passes the same value it uses
			// to pick which item lists get added.
			Version = version;
		}

		#endregion 建構子
		
		#region 方法
		
		/// <summary>
		/// 確認傳入的項次是否支援
		/// </summary>
		/// <param name="t">enum type</param>
		/// <param name="ag">XmlValue</param>
		/// <returns>true:有支援，false:不支援</returns>
		internal override bool IsSupported(Enum t, ref XmlValue ag)
		{
			// Checks the exact runtime enum type, so only MnetListAttr values reach this special
			// case.
			if (t.GetType() == typeof(MnetListAttr))
			{
				// mnet列表
				if ((MnetListAttr)t == MnetListAttr.GetLevelList)
				{
					// GetLevelList is refused on this model before the base checks run, whatever
					// the version.
					return false;
				}
			}
			// Every other item falls through to the base value checks.
			return base.IsSupported(t, ref ag);
		}
		
		#endregion
	}
}
