/*
 * Handles the dial-up link kept on the shared library's RASConnection property: it lists the
 * registered entry names, dials and waits for the result, and hangs up. Connect puts a new
 * Connection object in RASConnection. It then blocks the calling thread, polling the status every
 * 500 ms until a final state is reached. HangUp ends that connection and clears the property, so a
 * later Connect starts from a fresh object.
 */
using System;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Ras;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// ダイアルアップ接続設定クラス
	/// </summary>
	public class G50DialupSetting
	{
		#region 通知イベント
		/// <summary>
		/// Last status read by Connect. It is reset to OpenPort before dialing and updated on each
		/// poll.
		/// </summary>
		private Connection.RasConnectionState _noticeRasStare;                              //!< 現在のダイヤルアップ接続のステータスを取得
		#endregion

		//----
		//メンバ変数
		//----
		private MainteToolNetLibrary _mtNetPack;                              //!< 種別ライブラリ

		//----
		//コンストラクタ
		//----
		/// <summary>コンストラクタ</summary>
		/// <param name="mtNetPack">種別ライブラリ</param>
		public G50DialupSetting(MainteToolNetLibrary mtNetPack)
		{
			// The library instance is shared with other classes that read RASConnection, so
			// assignments made here are visible to them.
			this._mtNetPack = mtNetPack;
		}

        /// <summary>
        /// ダイアルアップ共通設定の登録エントリ名の一覧を取得
        /// </summary>
        /// <returns>登録エントリ名の一覧の配列</returns>
        public string[] GetEntryNameList()
        {
            // Count is read once, so the array length is fixed before the names are copied by
            // index.
            int cnt = Entries.Count;

		string[] EntryNameList = new string[cnt];
            for (int i = 0; i < cnt; i++)
            {
                EntryNameList[i] = Entries.Get(i);
            }
            return EntryNameList;
        }

        /// <summary>
        /// ダイアルアップ接続
        /// </summary>
        /// <param name="entryName">ダイアルアップ接続エントリ名</param>
        /// <param name="userName">ユーザ名</param>
        /// <param name="password">パスワード</param>
        /// <returns>true:dialup成功 false:dialup失敗</returns>
        public bool Connect(string entryName, string userName, string password)
        {
            bool ret = false;

            // ダイアルアップ接続
            this._mtNetPack.RASConnection = new Connection(entryName, userName, password);

            this._noticeRasStare = Connection.RasConnectionState.OpenPort;
            Connection.RasConnectionState tempState;

            // 非同期でもやっていることはGSC-1接続と同じ
            this._mtNetPack.RASConnection.AsyncDialUp(out tempState);
            // The loop has no time limit. It ends only on Connected (true), Disconnected (false)
            // or a status above 601, which is thrown as a RasException carrying the status number;
            // any other status keeps it polling.
            while (true)
            {
                // 体感としての接続が終了するまでの時間に近い時間、待機する
                // モデムによってはもっと待機の時間を伸ばす必要かもしれません

                // 一時停止
                System.Threading.Thread.Sleep(500);

                // Exceptions from GetStatus and the RasException below leave Connect, so no value
                // is returned in those cases.
                try
                {
                    this._noticeRasStare = this._mtNetPack.RASConnection.GetStatus();
                    System.Diagnostics.Trace.WriteLine("接続状態=" + this._noticeRasStare);
                    if (this._noticeRasStare == Connection.RasConnectionState.Connected)
                    {
                        ret = true;
                        // 接続が完了した場合
                        break;
                    }
                    else if (this._noticeRasStare == Connection.RasConnectionState.Disconnected)
                    {
                        // 切断が完了した場合
                        ret = false;
                        break;
                    }
                    else if ((int)this._noticeRasStare > 601)
                    {
                        ret = false;
                        //エラーが発生した場合
                        throw new RasException(
                            "エラーが発生しました。",
                            (uint)this._noticeRasStare);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            return ret;
        }

        /// <summary>
        /// ダイアルアップ切断
        /// </summary>
        public void HangUp()
        {
            // ダイアルアップ接続
            if (this._mtNetPack.RASConnection != null)
            {
                this._mtNetPack.RASConnection.HangUp();
            }
            // Cleared even when nothing was connected, so HangUp can be called more than once.
            this._mtNetPack.RASConnection = null;
        }
	}
}
