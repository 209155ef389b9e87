namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// エネルギー走行データ計だの設定可否クラス
	/// </summary>
	internal sealed class IUnitEnablesAM : UnitEnablesBase
	{
		/// <summary>
		/// エネルギー走行データ計だの設定可否クラスのコンストラクタ
		/// </summary>
		/// <param name="a">ユニット情報クラスのインスタンス</param>
		internal IUnitEnablesAM(UnitAttribute a)
		  : base(a)
		{
		}

		/// <summary>
		/// 接続情報変更が可能か取得する
		/// </summary>
		/// <returns>
		/// 接続情報変更が可能かどうか
		/// 可能な場合はtrue、不可能な場合はfalseを返す。
		/// </returns>
		public override bool CanChangeConnectInfo()
		{
			// Changing connection info is the only permission this class overrides. Every other
			// permission comes from UnitEnablesBase.
			return true;
		}
	}
}
