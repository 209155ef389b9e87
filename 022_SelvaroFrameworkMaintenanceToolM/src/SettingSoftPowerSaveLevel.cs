/*
 * Checks, reads and changes a unit's soft power-save level. Each method builds a request, polls it
 * through the monitor manager of the library pack given to the constructor, and parses the reply.
 * Each call is one round trip to the unit address, and no state is kept between calls.
 */
using FW = Selvaro.Framework;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	#region クラス SettingSoftPowerSaveLevel
	/// <summary>
	/// 個別機能設定：ソフト節電レベル設定
	/// </summary>
	public class SettingSoftPowerSaveLevel
	{
		#region 定数

		#endregion

		#region フィールド
		/// <summary>保守Net機能パック</summary>
		private MainteToolNetLibrary _mtNetPack = null;
		#endregion

		#region 構築・消滅
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="mtNetPack">保守Net機能パック</param>
		public SettingSoftPowerSaveLevel(MainteToolNetLibrary mtNetPack)
		{
			_mtNetPack = mtNetPack;
		}
		#endregion

		#region メソッド

		/// <summary>
		/// 対象の機種/ユニットが本機能を設定可能かどうか確認
		/// </summary>
		/// <param name="address">機器アドレス(ビル用マルチ屋外機アドレス)</param>
		/// <returns>true:設定可能 false:設定不可</returns>
		public bool CheckCanSettingSoftPowerSaveLevel(int address)
		{
			//とりあえず4WAY機のみとする。（MA・エアコン系に実装する場合、機能取得の処理を挟む事）
			bool isSupportSoftPowerSaveLevel = false;

			// Only units whose attribute code is 131 are queried. Any other unit returns false
			// without sending anything, and the address must be known to UnitAttributeInfo.
			if (131 == _mtNetPack.UnitAttributeInfo[address].AttributeCode)
			{
				// コントローラ機能モニタを取得
				FW.CommunicationEngine.Mnet.SessionInfo sessInfo = Command.MnetCommandsGenerator.ControllerFunctionMonReq(address);

				// The analyzer sets the support flag from the reply. Its return value is ignored,
				// so the flag alone is what the caller gets.
				Command.MnetCommandsAnalyzer.ControllerFunctionMonRes(this._mtNetPack.MonManager.Polling(sessInfo.RequestCommand, address), out isSupportSoftPowerSaveLevel);
			}

			return isSupportSoftPowerSaveLevel;
		}

		/// <summary>
		/// 保守Netコントローラより対象ユニットへ、ソフト節電レベル確認要求を行う。
		/// </summary>
		/// <param name="address">機器アドレス(ビル用マルチ屋外機アドレス)</param>
		/// <param name="level">節電レベルレベル</param>
		/// <returns>true:成功 false:失敗</returns>
		public bool MonitorSoftPowerSaveLevel(int address, out SoftPowerSaveLevel level)
		{
			bool result = false;
			level = SoftPowerSaveLevel.Level0;
			FW.CommunicationEngine.Mnet.SessionInfo sessInfo = Command.MnetCommandsGenerator.SoftPowerSaveLevelMonReq(address);
			int l;

			if (Command.MnetCommandsAnalyzer.SoftPowerSaveLevelMonRes(this._mtNetPack.MonManager.Polling(sessInfo.RequestCommand, address), out l))
			{
				// A parsed value outside 0 to 3 is rejected and the method returns false with
				// level left at Level0. For example, a reply giving 5 is never cast into the enum.
				if (0 <= l && l <= 3)
				{
					level = (SoftPowerSaveLevel)l;
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// 保守Netコントローラより対象ユニットへ、ソフト節電レベル設定変更要求を行う。
		/// </summary>
		/// <param name="address">機器アドレス(ビル用マルチ屋外機アドレス)</param>
		/// <param name="level">節電レベルレベル</param>
		/// <returns>true:成功 false:失敗</returns>
		public bool SetSoftPowerSaveLevel(int address, SoftPowerSaveLevel level)
		{
			bool result = false;

			// The enum is sent as its integer value, so Level2 goes out as 2. The result is true
			// only when the analyzer accepts the reply.
			int l = (int)level;

			FW.CommunicationEngine.Mnet.SessionInfo sessInfo = Command.MnetCommandsGenerator.SoftPowerSaveLevelSettingReq(address, l);
			if (Command.MnetCommandsAnalyzer.SoftPowerSaveLevelSettingRes(this._mtNetPack.MonManager.Polling(sessInfo.RequestCommand, address)))
			{
				result = true;
			}
			return result;
		}

		#endregion
	}
	#endregion
}
