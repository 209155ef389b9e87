/*
 * Answers which maintenance functions an HB-series unit offers by overriding the base capability
 * checks. Most checks return true without condition. Operation control and individual test run
 * look at the unit attribute: operation control allows a vertical HBC unit or kisyu codes 1 and 3,
 * and individual test run allows only those two codes.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Kernel;
using Selvaro.Framework.CommunicationEngine.Mnet;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary> 共通使用可能機能判定インスタンス メソッドの記述は必要に応じて追加していくこと。 </summary>
	internal sealed class IUnitEnablesHB : UnitEnablesBase
	{
		#region "生成"(Construction Method)
		/// <summary> コンストラクタ </summary>
		internal IUnitEnablesHB(UnitAttribute a) : base(a) { }
		#endregion

		#region public method : TH4対応済み
		/// <summary> 状態監視が可能かどうかを取得する。 </summary>
		/// <returns>可能ならtrue、そうでないならfalse</returns>
		public override bool CanStatusMonitor() { return true; }
		/// <summary> 運転状態操作が可能かどうかを取得する。 </summary>
		/// <returns>可能ならtrue、そうでないならfalse</returns>
		public override bool CanOperate()
		{
			// This check runs before the code switch, so a vertical HBC unit can be operated
			// whatever its KisyuCode holds.
			if (UnitAtr.IsHbcVertical()) { return true; }//HBC竪型ユニット判定
			// Only codes 1 and 3 allow operation. Any other value, including an uninitialised
			// code, falls to the default and gives false.
			switch (UnitAtr.KisyuCode)
			{
				case 1:
					return true;//MiniSMMS
				case 3:
					return true;//SMMS
				default:
					return false;
			}
		}
		/// <summary> プリエラー監視が可能かどうかを取得する。</summary>
		/// <returns>可能ならtrue、そうでないならfalse</returns>
		public override bool CanPreErrorMonitor() { return true; }
		/// <summary> エラー履歴監視が可能かどうかを取得する。</summary>
		/// <returns>可能ならtrue、そうでないならfalse</returns>
		public override bool CanErrorHistory() { return true; }
		/// <summary> 冷媒配管図表示が可能かどうかを取得する。</summary>
		/// <returns>可能ならtrue、そうでないならfalse</returns>
		public override bool CanDispSystemDiagram() { return true; }
		/// <summary> 接続情報変更が可能かどうかを取得する。</summary>
		/// <returns>可能ならtrue、そうでないならfalse</returns>
		public override bool CanChangeConnectInfo() { return true; }

		/// <summary> 個別試運転が可能かどうかを取得する。</summary>
		/// <returns>可能ならtrue、そうでないならfalse</returns>
		public override bool CanDriveOperateHVRF()
		{
			// This switch has no vertical HBC check, so a vertical unit with a code other than 1
			// or 3 cannot run an individual test.
			switch (UnitAtr.KisyuCode)
			{
				case 1:
					return true;//MiniSMMS
				case 3:
					return true;//SMMS
				default:
					return false;
			}
		}
		#endregion


	}
}
