/*
 * Stores received Mnet frames by request ID and unit address so callers can pick up replies to
 * their own requests. Up to five request IDs occupy slots 1–5 of mRequestID, each owning one FIFO
 * queue per address 0–255 in mRcvBuf. SetRcvBuffer finds or claims a slot through GetCacheNo and
 * enqueues there; GetRcvBuffer dequeues the oldest non-empty frame for a request and address;
 * ClearRcvBuffer empties that queue. IDs are never removed, so slots are reused only through
 * GetCacheNo's rotation.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	/// <summary>
	/// Mnetの受信データ格納バッファ
	/// </summary>
	public class MnetRcvBuffer
	{
		#region 変数
		/// <summary>
		/// リクエストキーのキャッシュ最大数
		/// </summary>
		private const int LIST_ID_MAX = 6;

		/// <summary>
		/// 同一リクエストキーの受信データ格納バッファのキュー数
		/// </summary>
		private const int QUEUE_NUM = 30;

		/// <summary>
		/// リクエストキー格納用配列
		/// </summary>
		private string[] mRequestID;

		/// <summary>
		/// 受信データ格納用バッファ配列
		/// </summary>
		private Queue<MnetRcvBufferElement>[,] mRcvBuf;

		/// <summary>
		/// 再利用するキャッシュNo
		/// </summary>
		private int mCacheNo;
		#endregion

		#region プロパティ
		public int REQUESTID_MAX
		{
			get { return LIST_ID_MAX; }
		}
		#endregion

		/// <summary>
		/// Monitor locks are re-entrant, so GetCacheNo can take this lock again while SetRcvBuffer
		/// already holds it.
		/// </summary>
		object lockObj = new object();

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MnetRcvBuffer()
		{
			mRequestID = new string[LIST_ID_MAX];
			// 配列確保 6(キャッシュ数)×256(アドレス)
			mRcvBuf = new Queue<MnetRcvBufferElement>[LIST_ID_MAX, MnetCommon.BUF_ADDRESS_MAX];

			// 初期化
			for (int no = 0; no < LIST_ID_MAX; no++)
			{
				for (int address = 0; address < MnetCommon.BUF_ADDRESS_MAX; address++)
				{
					mRcvBuf[no, address] = new Queue<MnetRcvBufferElement>(QUEUE_NUM);
				}
			}
		}
		#endregion

		#region メソッド
		public int GetCacheNo(string requestID)
		{
			// リクエストIDが一致するCacheNo取得、なければ空室CacheNo取得、なければ再利用No取得
			int chacheNo = 0;	// 該当があるまで0でＯＫ、他は再利用チェック前
			// 1～5の配列に保存（Noは0が該当なしの為、利用しない）
			for (int no = 1; no < LIST_ID_MAX; no++)
			{
				// A matching ID or the first null or empty slot ends the scan; slot 0 is never
				// used, so 0 means neither was found.
				if (mRequestID[no] == requestID)
				{
					chacheNo = no;
					break;
				}
				if (mRequestID[no] == null || mRequestID[no].Length == 0)
				{
					chacheNo = no;
					break;
				}
			}
			if (chacheNo == 0)	//	保存No取得えられず、再利用許可
			{
				mCacheNo++;		//	再割り当て開始
				// The rotation covers slots 2–5 only, so slot 1 is never recycled: mCacheNo goes
				// 0→2, then 3, 4, 5, and 6 wraps back to 2.
				if ((mCacheNo >= LIST_ID_MAX) || (mCacheNo < 2))
				{
					mCacheNo = 2;
				}
				chacheNo = mCacheNo;
				lock (lockObj)
				{
					for (int address = 0; address < MnetCommon.BUF_ADDRESS_MAX; address++)
					{
						// Replacing the queues drops every frame still buffered for the slot's
						// previous request ID, at all 256 addresses.
						mRcvBuf[chacheNo, address] = new Queue<MnetRcvBufferElement>(QUEUE_NUM);
					} // Noを捨て
				}
			}
			return chacheNo;
		}

		/// <summary>
		/// Rcv済み電文の格納処理を行えばここが良いかなぁ
		/// </summary>
		/// <param name="value"></param>
		public void SetRcvBuffer(MnetRcvBufferElement value)
		{
			// 送信日時を持たないものはリクエストしていないので・・・。
			if (value.TxDateTime == DateTime.Parse("2001/1/1 00:00:00"))
			{
				// A TxDateTime still holding the 2001-01-01 value that MnetRcvBufferElement.Init
				// assigns is replaced with the current time.
				value.TxDateTime = DateTime.Now;
			}

			lock (lockObj)
			{
				int cacheNo = GetCacheNo(value.RequestID);

				// バッファに情報入力
				int unitAddress = value.Address;
				mRequestID[cacheNo] = value.RequestID;
				// Address indexes the second dimension directly; a value outside 0–255 throws
				// IndexOutOfRangeException.
				mRcvBuf[cacheNo, unitAddress].Enqueue(value);  // 着実に格納される
			}
		}

		/// <summary>
		/// 要求元に返答
		/// </summary>
		/// <param name="address"></param>
		/// <param name="rxData"></param>
		/// <returns></returns>
		public int GetRcvBuffer(int address, ref MnetRcvBufferElement rxData)
		{
			// 1以上の要求が同居することを考慮

			// リクエストIDが合致する
			//   個々の配列からも先入れ先出しで読み出し
			//   Hitしたら終了、Errorなら配列→次配列要求検出→配列ループさせて配列検出→Hitすれば終了
			// 配列中に検出するまで要求する
			int cacheNo = 0;
			for (int no = 1; no < LIST_ID_MAX; no++)
			{
				//   Hitしたら終了、Errorなら配列→次配列要求検出→配列ループさせて配列検出→Hitすれば終了
				if (mRequestID[no] == rxData.RequestID)
				{
					cacheNo = no;
					// 先入れ先出しの配列から取り出し(ある場合)
					int nBufNum = 0;
					lock (lockObj)
					{
						nBufNum = mRcvBuf[cacheNo, address].Count;
					}

					if (nBufNum > 0)
					{
						// If another reader empties the queue between the Count check and Dequeue,
						// the exception is swallowed and the call ends at -1 unless a later slot
						// matches.
						try
						{
							MnetRcvBufferElement rcvBuffer = null;
							lock (lockObj)
							{
								rcvBuffer = mRcvBuf[cacheNo, address].Dequeue();  // 取り出し
							}

							// An element with a null or empty frame is still removed from the
							// queue but not returned; the loop then moves on to later slots.
							if (rcvBuffer != null && rcvBuffer.RcvFrame != null && rcvBuffer.RcvFrame.Length > 0)
							{
								// 要求元へ返信
								rxData.RequestID = rcvBuffer.RequestID;
								rxData.RcvFrame = rcvBuffer.RcvFrame;
								rxData.Address = rcvBuffer.Address;
								rxData.AnsDateTime = rcvBuffer.AnsDateTime;
								rxData.TxDateTime = rcvBuffer.TxDateTime;

								lock (lockObj)
								{
									nBufNum = mRcvBuf[cacheNo, address].Count;
								}
								// Returns the count left after removal, so 0 still means a frame
								// was delivered; only -1 means none.
								return nBufNum;    //応答有
							}
						}
						catch (Exception)
						{
							// ロックされたかQueueの数が変わったら無視して終了
						}
					}
				}
			}
			// コマンドが未逹、またはエラーの場合
			// ↓cacheNoをいじらない限り原因がわからない
			rxData.RcvFrame = "";    // 応答無

			return -1;    //抜けたらエラー
		}

		/// <summary>
		/// 全ての応答を破棄する
		/// </summary>
		/// <param name="address"></param>
		/// <param name="requestID"></param>
		public void ClearRcvBuffer(int address, string requestID)
		{
			// リクエストIDが合致する
			//   個々の配列からも先入れ先出しで読み出し
			//   Hitしたら終了、Errorなら配列→次配列要求検出→配列ループさせて配列検出→Hitすれば終了
			// 配列中に検出するまで要求する
			int cacheNo = 0;
			for (int no = 1; no < LIST_ID_MAX; no++)
			{
				//   Hitしたら終了、Errorなら配列→次配列要求検出→配列ループさせて配列検出→Hitすれば終了
				if (mRequestID[no] == requestID)
				{
					cacheNo = no;
					// 先入れ先出しの配列から取り出し(ある場合)
					lock (lockObj)
					{
						// Only the queue is emptied; the request ID keeps its slot.
						mRcvBuf[cacheNo, address].Clear();
					}
				}
			}
		}
		#endregion
	}
}
