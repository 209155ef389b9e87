using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Kernel;
using Selvaro.Framework.CommunicationEngine.Mnet;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary> 共通使用可能機能判定インスタンス メソッドの記述は必要に応じて追加していくこと。 </summary>
	internal sealed class IUnitEnablesGR : UnitEnablesBase
	{
		#region "生成"(Construction Method)

		/// <summary> コンストラクタ </summary>
		internal IUnitEnablesGR(UnitAttribute a) : base(a) { }

		#endregion

		#region public method : TH4対応済み
		/// <summary> GRはInterface型しか存在しないので接続されていない場合しか判定できない </summary>
		/// <returns>固定でtrue True is fixed</returns>
		public override bool CanChangeConnectInfo() { return true; }
		#endregion


	}
}
