/*
 * Unit record for the AM type. It only supplies its type name and fills the base-class fields with
 * placeholder values.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// エネルギー走行データ計だのユニット情報クラス
	/// </summary>
	public class UnitAttributeAM : UnitAttribute
	{
		/// <summary>
		/// ユニットタイプ名を取得する
		/// </summary>
		public override string AttributeName
		{
			// Comes from a fixed constant, not from anything the unit reports.
			get { return Constants.UnitTypeNameAm; }
		}

		/// <summary>
		/// 種別機種内部型番クラスのコンストラクタ
		/// </summary>
		/// <param name="adr">アドレス</param>
		/// <param name="mtNetPackage">MtNetライブラリのインスタンス</param>
		public UnitAttributeAM(int adr, MainteToolNetLibrary mtNetPackage)
		{
			_address = adr;
			// 999 is the placeholder for the attribute, kisyu, type and factory codes until real
			// values are set.
			_attributeCode = 999;
			_kisyuCode = 999;
			_typeCode = 999;
			_factoryPlaceCode = 999;
			_connectInfo = new ConnectInfo();
			_monitorCommGeneration = 0f;
			// MSPEC_NON and the NOT_ constants mark spec, versions and unit type as unknown.
			_mSpec = MainteToolNetLibrary.MSPEC_NON;
			_softwareVersion = Constants.NOT_SOFTWAREVERSION;
			_subSoftwareVersion = Constants.NOT_SOFTWAREVERSION;
			_unitType = Constants.NOT_BNRUNITTYPE;
			_unitTypeName = "";
			_mtNetPackage = mtNetPackage;
		}
	}
}
