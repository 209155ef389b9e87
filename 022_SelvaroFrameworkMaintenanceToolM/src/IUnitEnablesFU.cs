using System;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Kernel;
using Selvaro.Framework.CommunicationEngine.Mnet;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary> 共通使用可能機能判定インスタンス メソッドの記述は必要に応じて追加していくこと。 </summary>
	internal sealed class IUnitEnablesFU : UnitEnablesBase
	{
		#region "生成"(Construction Method)
		/// <summary> コンストラクタ </summary>
		internal IUnitEnablesFU(UnitAttribute a) : base(a) { }
		#endregion

		#region public method : TH4対応済み
		/// <summary> 状態監視が可能かどうかを取得する。 StepⅡ対応済み </summary>
		/// <returns>可能ならtrue、そうでないならfalse</returns>
		public override bool CanStatusMonitor() { return true; }
		/// <summary> 運転状態操作が可能かどうかを取得する。 StepⅡ対応済み </summary>
		/// <returns>可能ならtrue、そうでないならfalse</returns>
		public override bool CanOperate() { return true; }
		/// <summary> アクチュエータ操作が可能かどうかを取得する。 </summary>
		/// <returns>可能ならtrue、そうでないならfalse</returns>
		public override bool CanActuatorOperate() { return true; }
		/// <summary> エラー履歴監視が可能かどうかを取得する。 </summary>
		/// <returns>可能ならtrue、そうでないならfalse</returns>
		/// <remarks>FU系では可能 TH4でも変化させる場合がある</remarks>
		public override bool CanErrorHistory() { return true; }
		/// <summary> 冷媒配管図表示が可能かどうかを取得する。 StepⅡ対応済み </summary>
		/// <returns>可能ならtrue、そうでないならfalse</returns>
		public override bool CanDispSystemDiagram() { return true; }
		/// <summary> 接続情報変更が可能かどうかを取得する。</summary>
		/// <returns>可能ならtrue、そうでないならfalse</returns>
		/// <remarks>FUは可能だと思われる</remarks>
		public override bool CanChangeConnectInfo() { return true; }


		/// <summary>
		/// FU系ユニットファンクションを表示する条件
		/// 　機器接続がFUであること
		/// and 言語が日本語であること
		/// </summary>
		/// <returns>true:表示可能 false:表示不可</returns>
		public override bool CanFuFunctionMonitor()
		{
			// English mode always hides this function, whatever the type code.
			if (English.IsEnglish) { return false; }//英語の場合は「FU系ユニットファンクション」は表示させない
			// Only type code 0x07F enables the function. Every other type returns false.
			if (UnitAtr.TypeCode == 0x07F) return true;
			return false;
		}

		#endregion
	}
}
