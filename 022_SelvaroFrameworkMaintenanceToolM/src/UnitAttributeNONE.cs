/*
 * Placeholder attribute for an address whose unit kind is not yet known. It reports an empty
 * attribute name, and its constructor clears every field.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 未判別用
	/// </summary>
	internal class UnitAttributeNONE : UnitAttribute
	{
		/// <summary>
		/// 亜型
		/// </summary>
		public override string AttributeName
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="adr">アドレス</param>
		public UnitAttributeNONE(int adr)
		{
			_address = adr;
			// Each code starts at 999, and the version and type strings take the ClearValue
			// marker.
			_attributeCode = 999;
			_kisyuCode = 999;
			_typeCode = 999;
			_factoryPlaceCode = 999;
			_connectInfo = new ConnectInfo();
			_monitorCommGeneration = 0.0f;
			_mSpec = 999;
			_softwareVersion = ParameterItem.ClearValue;
			_subSoftwareVersion = ParameterItem.ClearValue;
			_unitType = ParameterItem.ClearValue;
			_unitTypeName = "";
		}
	}
}
