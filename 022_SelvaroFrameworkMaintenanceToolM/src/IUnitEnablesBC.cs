using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 分岐コントローラの設定可否クラス
	/// </summary>
	internal sealed class IUnitEnablesBC : UnitEnablesBase
	{
		#region メソッド

		/// <summary>
		/// 分岐コントローラの設定可否クラスのコンストラクタ
		/// </summary>
		/// <param name="a">ユニット情報クラスのインスタンス</param>
		internal IUnitEnablesBC(UnitAttribute a)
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
			// Monitoring, actuator data, error history, system diagram and connection change are
			// always allowed for branch controllers.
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
			// Permission here depends on mSpec, which stays MSPEC_NON until monitoring has read
			// the type response.
			int mSpec = UnitAtr.MSpec;
			// 簡易版分岐 or エコイイネ搭載分岐コンは禁止しない
			if (mSpec == 4 ||
				mSpec == 84)
			{
				// Only mSpec 4 or 84 allows start and stop. Every other value, including the
				// placeholder, is refused.
				return true;
			}

			return false;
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

		#endregion メソッド

	}
}
