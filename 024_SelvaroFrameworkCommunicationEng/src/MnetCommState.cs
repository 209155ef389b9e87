/*
 * Holds per-unit communication state: MnetCommState creates one MnetUnitCommState for each of the
 * BUF_ADDRESS_MAX (256) addresses up front and hands them out by unit address through its indexer.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	/// <summary>
	/// Mnet通信状態を保持するクラス
	/// </summary>
	public class MnetCommState
	{
		#region メンバ変数
		/// <summary>
		/// ユニット毎の通信状態
		/// </summary>
		private MnetUnitCommState[] unitCommState;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// MnetCommStateクラスのデフォルトコンストラクタ
		/// </summary>
		public MnetCommState()
		{
			unitCommState = new MnetUnitCommState[MnetCommon.BUF_ADDRESS_MAX];
			for (int unit = 0; unit < MnetCommon.BUF_ADDRESS_MAX; ++unit)
			{
				// Every slot is filled here, so an in-range index never yields null unless a
				// caller assigns one.
				unitCommState[unit] = new MnetUnitCommState();
			}
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// ユニット毎の通信状態プロパティ
		/// </summary>
		/// <param name="index">ユニットアドレス</param>
		/// <returns>ユニット毎の通信状態</returns>
		public MnetUnitCommState this[int index]
		{
			// The index is the unit address 0–255; any other value throws
			// IndexOutOfRangeException, and the setter can replace a slot with null.
			get { return unitCommState[index]; }
			set { unitCommState[index] = value; }
		}
		#endregion
	}

	/// <summary>
	/// ユニット毎の通信状態を保持するステータスクラス
	/// </summary>
	public class MnetUnitCommState
	{
		#region メンバ変数
		public int AckState;

		public int AckTime;

		public int AnsState;

		/// <summary>
		/// 受信フレーム
		/// </summary>
		public string RcvFrame;

		public bool DoInitializeRcvFrameAfterReceive;
        #endregion

		#region コンストラクタ
		/// <summary>
		/// MnetUnitCommStateクラスのデフォルトコンストラクタ
		/// </summary>
		public MnetUnitCommState()
		{
			AckState = -1;
			AckTime = 0;
			AnsState = -1;
			RcvFrame = "";
			DoInitializeRcvFrameAfterReceive = true;
		}
		#endregion
	}
}
