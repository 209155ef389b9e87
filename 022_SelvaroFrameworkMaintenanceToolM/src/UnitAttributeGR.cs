/*
 * Holds the attribute state of a GR-series unit. The constructor stores the address and library
 * package. It sets the attribute, kisyu, type and factory-place codes and the spec to
 * NotInitValueMnet, and the version and unit-type strings to NotInitValueMnetStr. The type name
 * starts empty and the comm generation starts at 0.
 */
using Selvaro.Framework.CommunicationEngine.Kernel;
using Selvaro.Framework.CommunicationEngine.Mnet;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// GR系ユニットの属性インスタンス
	/// メソッドの記述は必要に応じて追加していくこと
	/// </summary>
	public class UnitAttributeGR : UnitAttribute
	{
		#region プロパティ（Properties）
		/// <summary>機種のアルファベット表現を取得する。</summary>
		/// <value>機種ごとの固有属性コード</value>
		public override string AttributeName
		{
			get
			{
				// A fixed label, whatever the unit's codes are.
				return "GR系";
			}
		}
		#endregion
		#region 生成（Generation Method）
		/// <summary>コンストラクタ</summary>
		public UnitAttributeGR(int adr, MainteToolNetLibrary mtNetPackage)
		{
			_address = adr;
			_attributeCode = MnetConstant.NotInitValueMnet;
			_kisyuCode = MnetConstant.NotInitValueMnet;
			_typeCode = MnetConstant.NotInitValueMnet;
			_factoryPlaceCode = MnetConstant.NotInitValueMnet;
			_connectInfo = new ConnectInfo();
			_monitorCommGeneration = 0.0f;

			//点検対象ユニット情報
			_mSpec = MnetConstant.NotInitValueMnet;
			_softwareVersion = MnetConstant.NotInitValueMnetStr;
			_subSoftwareVersion = MnetConstant.NotInitValueMnetStr;
			_unitType = MnetConstant.NotInitValueMnetStr;
			_unitTypeName = "";

			// The package is kept for later calls that need the shared maintenance library.
			_mtNetPackage = mtNetPackage;
		}
		#endregion
	}
}
