using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{

	#region UNITATTRIBUTERMD
	/// <summary>
	/// REMODECON専用
	/// </summary>
	public class UnitAttributeRMD : UnitAttribute
	{

		#region プロパティ
		// The attribute name is not in the checkout: its letters followed by "系", as the IC and GR classes spell theirs.
		private const string REMO_DECOTS02 = "RMD系";

		/// <summary>
		/// 亜型
		/// </summary>
		public override string AttributeName
		{
			// All field setup is done by the base constructor; this class only changes the
			// attribute name.
			get
			{
				return REMO_DECOTS02;
			}
		}
		#endregion


		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="adr">アドレス</param>
		/// <param name="mtNetPackage">キャッシュ</param>
		public UnitAttributeRMD(int adr, MainteToolNetLibrary mtNetPackage)
			: base(adr, mtNetPackage)
		{

		}
		#endregion
	}
	#endregion
}
