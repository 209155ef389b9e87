/*
 * Reads a visual controller's slot and contact configuration and the live state of its contacts
 * through MainteToolNetLibrary. SendSlotContactAssignmentMonitor first fetches the current and
 * next IO setting of ten slots. For each assigned slot, it then calls SlotContactAssignmentMonitor
 * to read that slot's contacts in four batches of six. The other monitors send one request for a
 * virtual address and return the analyzer's verdict, with the state in an out parameter.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
    
    /// <summary>
    /// ビジュアルコントローラ入出力監視クラス
    /// </summary>
    public class OldVdInputOutputMonitor
    {
        private MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// ビジュアルコントローラ入出力監視クラス
        /// </summary>
        /// <param name="mtNetPack">ネットパック</param>
        public OldVdInputOutputMonitor(MainteToolNetLibrary mtNetPack)
        {
            this._mtNetPack = mtNetPack;
        }

        /// <summary>
        /// ビジュアルコントローラに設定している端子割当の監視を行います。
        /// </summary>
        /// <param name="address">監視対象の装置のアドレス</param>
        /// <param name="slots">ビジュアルコントローラに設定している端子割当</param>
        /// <returns>監視成功：true、監視失敗：false</returns>
        public bool SendSlotContactAssignmentMonitor(int address, out OldCdSlotList slots)
        {
            // slots is set to an empty list first, so every early return leaves the caller an
            // empty result rather than a partly filled one. Work is done in rslt and copied over
            // only at the end.
            slots = new OldCdSlotList();
            var rslt = new OldCdSlotList();

            // E1コマンド送信
            var sndPckt = MnetCommandsGenerator.HardWareMonReq(address).RequestCommand;
            OldCdSlot.IOSetting[] nowIO;
            OldCdSlot.IOSetting[] nextIO;
            // One reply carries both settings for all slots, and nowIO and nextIO must each hold
            // at least ten entries for the loop below.
            if (!(MnetCommandsAnalyzer.HardWareMonRes(
                this._mtNetPack.MonManager.Polling(sndPckt, address), 
                out nowIO, 
                out nextIO)))
            {
                return false;
            }

            // それぞれ監視値を当てはめ
            for (var i = 1; i <= 10; ++i)
            {
                // Slots are numbered 1 to 10 in OldCdSlotList, while the reply arrays start at 0,
                // hence i - 1.
                rslt[i].CurrentIOSetting = nowIO[i - 1];
                rslt[i].NextIOSetting = nextIO[i - 1];
            }

            // 接続コンタクトの監視
            for (var i = 1; i <= 10; ++i)
            {
                // 端子割当てが無しならば取得しない
                if (rslt[i].CurrentIOSetting == OldCdSlot.IOSetting.None)
                {
                    // Slots with no current assignment are not queried and keep whatever Contacts
                    // the new list gave them.
                    continue;
                }

                OldCdContactList contactList;

                if (this.SlotContactAssignmentMonitor(address, i, out contactList))
                {
                    rslt[i].Contacts = contactList;
                }
                else
                {
                    // A failure on any slot discards all results, including slots already read.
                    return false;
                }
            }
            slots = rslt;
            return true;
        }

        /// <summary>
        /// ビジュアルコントローラに設定している端子割当の監視を行います。
        /// </summary>
        /// <param name="address">監視対象の装置のアドレス</param>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="contactList">ビジュアルコントローラに設定している接点の割り当て情報</param>
        /// <returns>監視成功：true、監視失敗：false</returns>
        private bool SlotContactAssignmentMonitor(int address, int slotNo, out OldCdContactList contactList)
        {
            contactList = new OldCdContactList();
            var result = new OldCdContactList();

            // F1コマンド送信
            for (var contactNo = 1; contactNo <= 24; contactNo += 6)
            {
                // contactNo takes the values 1, 7, 13 and 19. Each reply's six contacts fill
                // positions contactNo to contactNo + 5, so four requests cover contacts 1 to 24,
                // and each reply must hold at least six contacts.
                var sndPckt = MnetCommandsGenerator.
                    ContactAssignmentMonReq(address, slotNo, contactNo).RequestCommand;
                OldCdContact[] contacts;
                if (!(MnetCommandsAnalyzer.
                    ContactAssignmentMonRes(this._mtNetPack.MonManager.Polling(sndPckt, address), out contacts)))
                {
                    // A failed batch aborts the slot, and contactList stays the empty list
                    // assigned at the start.
                    return false;
                }

                // それぞれ監視値を当てはめ
                for (int i = 0; i < 6; i++)
                {
                    result[contactNo + i] = contacts[i];
                }
            }

            contactList = result;
            return true;
        }

        #region ビジュアルコントローラの入出力監視
        /// <summary>
        /// 接続機器の稼動状態を監視します。
        /// </summary>
        /// <param name="cdAddress">制御機器のアドレス</param>
        /// <param name="virtualAddress">バーチャルアドレス</param>
        /// <param name="state">データ値</param>
        /// <returns>監視結果成功：true、監視結果失敗：false</returns>
        public bool SendVdOperationStatusMonitor(int cdAddress, int virtualAddress, 
            out OldVdInputOutputModel.ContactState state)
        {
            // 送信パケット生成
            // E8コマンド送信
            var sndPckt = MnetCommandsGenerator.VdOperationStatusMonReq(cdAddress, virtualAddress).RequestCommand;
            // The boolean and state come straight from the analyzer. Unlike the slot queries
            // above, this polling call passes an extra true argument.
            return MnetCommandsAnalyzer.VdOperationStatusMonRes(
                this._mtNetPack.MonManager.Polling(sndPckt, cdAddress, true), out state);
        }

        /// <summary>
        /// 異常コードの監視
        /// </summary>
        /// <param name="cdAddress">CD用アドレス</param>
        /// <param name="virtualAddress">仮想用アドレス</param>
        /// <param name="function">接点設定の機能カテゴリー番号</param>
        /// <param name="state">連結状態</param>
        /// <param name="abnormalCode">異常コード</param>
        /// <returns>成功：true 失敗：false</returns>
        public bool SendVdAbnormalCodeMonitor(int cdAddress, int virtualAddress,
            OldCdContact.FunctionCategory function, out OldVdInputOutputModel.ContactState state, out int abnormalCode)
        {
            var sndPckt = MnetCommandsGenerator.VdAbnormalCodeMonReq(cdAddress, virtualAddress).RequestCommand;
            // function is not sent to the device. It goes only to the analyzer, which uses it with
            // the reply to produce state and abnormalCode.
            return MnetCommandsAnalyzer.VdAbnormalCodeMonRes(
                this._mtNetPack.MonManager.Polling(sndPckt, cdAddress, true), function, out state, out abnormalCode);
        }

        /// <summary>
        /// 一般入力の動作監視を行います。
        /// </summary>
        /// <param name="cdAddress">監視対象のアドレス</param>
        /// <param name="virtualAddress">仮想アドレス</param>
        /// <param name="state">入出力データ</param>
        /// <returns>成功：true 失敗：false</returns>
        public bool SendVdGeneralInputMonitor(int cdAddress, int virtualAddress, out OldVdInputOutputModel.ContactState state)
        {
            // 送信パケット生成
            // EAコマンド
            var sndPckt = MnetCommandsGenerator.VdGeneralInputMonReq(cdAddress, virtualAddress).RequestCommand;
            // Follows the same pattern as the other monitors: one request, one reply, and the
            // result is passed through unchanged.
            return MnetCommandsAnalyzer.VdGeneralInputMonRes(
                this._mtNetPack.MonManager.Polling(sndPckt, cdAddress, true), out state);
        }

        /// <summary>
        /// 機能モード動作設定2の動作監視を行います。
        /// </summary>
        /// <param name="cdAddress">監視対象のアドレス</param>
        /// <param name="virtualAddress">仮想アドレス</param>
        /// <param name="function">接点設定の機能カテゴリー</param>
        /// <param name="state">入出力データ</param>
        /// <returns>成功：true 失敗：false</returns>
        public bool SendVdOperationMonitor(int cdAddress, int virtualAddress, OldCdContact.FunctionCategory function,
            out OldVdInputOutputModel.ContactState state)
        {
            // 送信パケット生成
            // E6コマンド送信
            var sndPckt = MnetCommandsGenerator.VdOperationMonReq(cdAddress, virtualAddress).RequestCommand;
            // As in the abnormal code monitor, function is used only to read the reply, not to
            // build the request.
            return MnetCommandsAnalyzer.VdOperationMonRes(
                this._mtNetPack.MonManager.Polling(sndPckt, cdAddress, true), function, out state);
        }
        #endregion
    }
}
