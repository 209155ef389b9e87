using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 室内機の設定可否クラス
	/// </summary>
	internal sealed class IUnitEnablesBU : UnitEnablesBase
	{
		#region メソッド

		/// <summary>
		/// 室内機の設定可否クラスのコンストラクタ
		/// </summary>
		/// <param name="a">ユニット情報クラスのインスタンス</param>
		internal IUnitEnablesBU(UnitAttribute a)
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
			// Indoor units allow every permission this class overrides, including self-diagnosis,
			// regardless of model.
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
		/// 自己診断の監視が可能か取得する
		/// </summary>
		/// <returns>
		/// 自己診断の監視が可能か
		/// 可能な場合はtrue、不可能な場合はfalseを返す。
		/// </returns>
		public override bool CanSelfDiagnosisMonitor()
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
