namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// リモコン用
	/// IUnitEnablesの実装
	/// </summary>
	internal sealed class IUnitEnablesRC : UnitEnablesBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="a">UnitAttribute</param>
		internal IUnitEnablesRC(UnitAttribute a) : base(a) { }

		/// <summary>
		/// システム状態図を表示可能か
		/// </summary>
		/// <returns>表示可能時true、それ以外：false</returns>
		public override bool CanDispSystemDiagram()
		{
			// Remote controllers always allow the system diagram and connection info change;
			// everything else comes from the base class.
			return true;
		}

		/// <summary>
		/// 接続情報変更が可能かを返す
		/// </summary>
		/// <returns>接続情報変更が可能時true、それ以外：false</returns>
		public override bool CanChangeConnectInfo()
		{
			return true;
		}
	}
}
