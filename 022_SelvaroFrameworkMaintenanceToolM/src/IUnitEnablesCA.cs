using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 個別自主設定（簡易版リモコン）の設定可否クラス
	/// </summary>
	internal sealed class IUnitEnablesCA : UnitEnablesBase
	{
		#region メソッド

		/// <summary>
		/// 個別自主設定（簡易版リモコン）の設定可否クラスのコンストラクタ
		/// </summary>
		/// <param name="a">ユニット情報クラスのインスタンス</param>
		internal IUnitEnablesCA(UnitAttribute a)
		  : base(a)
		{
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
			// Error history and connection change are the only permissions this class overrides.
			// Every other permission follows UnitEnablesBase.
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
