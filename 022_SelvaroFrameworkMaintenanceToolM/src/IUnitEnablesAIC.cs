namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// エンロジック設定可否クラス
	/// </summary>
	internal sealed class IUnitEnablesAIC : UnitEnablesBase
	{
		/// <summary>
		/// エンロジック設定可否クラスのコンストラクタ
		/// </summary>
		/// <param name="a">ユニット情報クラスのインスタンス</param>
		internal IUnitEnablesAIC(UnitAttribute a)
		  : base(a)
		{
		}

		/// <summary>
		/// ユニットの監視が可能か取得する
		/// </summary>
		/// <returns>
		/// ユニットの監視が可能かどうか
		/// 可能な場合はtrue、不可能な場合はfalseを返す。
		/// </returns>
		public override bool CanStatusMonitor()
		{
			// This unit kind always allows status monitoring, whatever its model code.
			return true;
		}

		/// <summary>
		/// ユニットの起動・停止が可能か取得を行う。
		/// </summary>
		/// <returns>
		/// 起動・停止が可能か
		/// true:可能 false:不可能
		/// </returns>
		public override bool CanOperate()
		{
			// Operation permission depends only on the model code (KisyuCode). The mSpec and the
			// software version play no part here.
			int kisyuCode = UnitAtr.KisyuCode;

			// Model codes 48 and 81 are the only ones refused start and stop. Every other code,
			// including the initial placeholder 999, is allowed.
			if (kisyuCode == 48 || kisyuCode == 81)
			{
				return false;
			}

			return true;

		}

		/// <summary>
		/// ユニットのアクチュエータ情報採集が可能か取得する
		/// </summary>
		/// <returns>
		/// ユニットの監視が可能かどうか
		/// 可能な場合はtrue、不可能な場合はfalseを返す。
		/// </returns>
		public override bool CanActuatorOperate()
		{
			// Actuator data collection, previous-error monitoring, error history, system diagram,
			// connection change, unit setting and function backup are allowed for every model of
			// this kind.
			return true;
		}

		/// <summary>
		/// ユニットの直前エラー監視が可能か取得する
		/// </summary>
		/// <returns>
		/// ユニットの監視が可能かどうか
		/// 可能な場合はtrue、不可能な場合はfalseを返す。
		/// </returns>
		public override bool CanPreErrorMonitor()
		{
			return true;
		}

		/// <summary>
		/// ユニットのエラー履歴監視が可能か取得する
		/// </summary>
		/// <returns>
		/// ユニットのエラー履歴監視が可能かどうか
		/// 可能な場合はtrue、不可能な場合はfalseを返す。
		/// </returns>
		public override bool CanErrorHistory()
		{
			return true;
		}

		/// <summary>
		/// システム配管図表示が可能かどうかを取得する
		/// </summary>
		/// <returns>
		/// システム配管図表示が可能かどうか
		/// 可能な場合はtrue、不可能な場合はfalseを返す。
		/// </returns>
		public override bool CanDispSystemDiagram()
		{
			return true;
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
			return true;
		}

		/// <summary>
		/// ユニット設定制御が可能かどうかを取得する
		/// </summary>
		/// <returns>ユニット設定制御が可能かどうか
		/// 可能な場合はtrue、不可能な場合はfalseを返す。
		/// </returns>
		public override bool CanSettingFunctionIC()
		{
			return true;
		}

		/// <summary>
		/// 機能バックアップが可能かどうかを取得する
		/// </summary>
		/// <returns>機能バックアップが可能かどうか
		/// 可能な場合はtrue、不可能な場合はfalseを返す。
		/// </returns>
		public override bool CanFunctionBackUp()
		{
			return true;
		}
	}
}
