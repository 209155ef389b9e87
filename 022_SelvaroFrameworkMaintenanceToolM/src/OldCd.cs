/*
 * Keeps a model of ten slots with twenty-four contacts each, and fills it by polling a device over
 * the maintenance link. OldCdManage builds each request with MnetCommandsGenerator, sends it
 * through the MonManager of the MainteToolNetLibrary it was given, and parses the reply with
 * MnetCommandsAnalyzer into Slots. The slot I/O monitor has to run first, because the contact
 * monitor only polls slots whose current setting is not None. Contacts travel in blocks of six, so
 * one slot takes four request and reply exchanges. The list indexers are 1-based, and for an
 * out-of-range number they hand back a new detached object instead of throwing.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    using System;
    using System.Collections.Generic;
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
    using Selvaro.Framework.CommunicationEngine.Mnet;

    
    /// <summary>
    /// MelodyLoader1-2Controlで使用する状態モデル
    /// </summary>
    public class OldCdManage
    {
        /// <summary>
        /// 外部機器通信設定用アセンブリの核となるクラスライブラリ
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// Set to true only when SendSlotContactAssignmentMonitor gets through every slot without a
        /// failed reply; nothing in this class ever sets it back to false.
        /// </summary>
        public bool IsCompletedAssignmentMonitor;

        /// <summary>
        /// スロット情報リスト
        /// </summary>
        public OldCdSlotList Slots = new OldCdSlotList();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">外部機器通信設定用アセンブリの核となるクラスライブラリ</param>
        public OldCdManage(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// メインテナンスコード「ハードウェアモニタ要求」を使用してスロット結線情報を送信し、
        /// 応答結果を OldCdSlotList に設定する処理。
        /// </summary>
        public bool SendSlotIOSettingMonitor(int address)
        {
            // A single hardware-monitor exchange reports both the current and the next I/O setting
            // for all ten slots.
            string requestCommand = MnetCommandsGenerator.HardWareMonReq(address).RequestCommand;
            string responseCommand = _mtNetPack.MonManager.Polling(requestCommand, address);
            OldCdSlot.IOSetting[] currentSlots;
            OldCdSlot.IOSetting[] nextSlots;
            bool result = MnetCommandsAnalyzer.HardWareMonRes(responseCommand, out currentSlots, out nextSlots);
            // The parsed arrays are copied only when parsing succeeds; when it returns false,
            // every slot keeps its earlier settings.
            if (result)
            {
                // Slot n takes element n-1, so the analyzer's arrays must hold at least ten
                // entries.
                for (int slotNumber = 1; slotNumber <= 10; slotNumber++)
                {
                    Slots[slotNumber].CurrentIOSetting = currentSlots[slotNumber - 1];
                    Slots[slotNumber].NextIOSetting = nextSlots[slotNumber - 1];
                }
            }
            return result;
        }

        /// <summary>
        /// メインテナンスコード「接点割付モニタ要求」を使用して接点割付情報を送信し、
        /// 応答結果を OldCdSlotList に設定する処理。
        /// </summary>
        public bool SendSlotContactAssignmentMonitor(int address)
        {
            for (int slotNumber = 1; slotNumber <= 10; slotNumber++)
            {
                // Slots whose current setting is None are skipped and keep whatever contacts they
                // held before; a failing slot returns false at once, leaving earlier slots updated
                // and the completion flag unchanged.
                if (Slots[slotNumber].CurrentIOSetting != OldCdSlot.IOSetting.None)
                {
                    // コンセント接点6区分送信部分切り出し
                    if (!GetEachContactAssignment(address, slotNumber)) return false;
                }
            }
            // This line is reached only when every slot that was polled succeeded.
            IsCompletedAssignmentMonitor = true;
            return true;
        }

        // コンセント接点6区分送信部分切り出し
        private bool GetEachContactAssignment(int address, int slotNumber)
        {
            // contactNumber takes the values 1, 7, 13 and 19; each request asks for six contacts
            // starting there, so the four replies together cover contacts 1 to 24.
            for (int contactNumber = 1; contactNumber <= 24; contactNumber += 6)
            {
                string requestCommand = MnetCommandsGenerator.ContactAssignmentMonReq(address, slotNumber, contactNumber).RequestCommand;
                string responseCommand = _mtNetPack.MonManager.Polling(requestCommand, address);
                OldCdContact[] contacts;
                bool result = MnetCommandsAnalyzer.ContactAssignmentMonRes(responseCommand, out contacts);
                // A failed block returns at once, and the blocks already stored stay in the slot,
                // so the slot can be left partly updated.
                if (!result) {
                return false;
            }
                // The reply must hold at least six contacts; for the block starting at 13, element
                // 0 goes to contact 13 and element 5 to contact 18.
                for (int i = 0; i < 6; i++)
                {
                    // This replaces the contact objects in the slot with the parsed ones instead
                    // of copying their fields; a null element is dropped by the indexer setter, so
                    // the old contact stays.
                    Slots[slotNumber].Contacts[contactNumber + i] = contacts[i];
                }
            }
            return true;
        }

        /// <summary>
        /// メインテナンスコード「接点割付設定」を使用して接点割付情報を送信し、
        /// 応答結果を OldCdSlotList に設定する処理。
        /// </summary>
        public bool SendContactAssignmentSetting(int address, int slotNumber, OldCdContactList contactList)
        {
            // Uses the same blocks of six as the monitor: starts 1, 7, 13 and 19, with the whole
            // contactList passed each time. Only the success of each reply is read, and nothing is
            // stored in Slots.
            for (int contactNumber = 1; contactNumber <= OldCdContactList.CONTACT_COUNT; contactNumber += 6)
            {
                string requestCommand = MnetCommandsGenerator.SetContactAssignment(address, slotNumber, contactNumber, contactList).RequestCommand;
                string responseCommand = _mtNetPack.MonManager.Polling(requestCommand, address);
                // A failing block stops the loop; the blocks before it have already been sent.
                bool result = MnetCommandsAnalyzer.ContactAssignmentSetRes(responseCommand);
                if (!result)
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// JC,JK対応接点割付コードで使用するスロット情報を格納するリスト
    /// </summary>
    public class OldCdSlotList
    {
        /// <summary>
        /// JC,JK対応接点割付コードで扱うスロット数を格納
        /// </summary>
        public const int SLOT_COUNT = 10;

        /// <summary>
        /// Stored 0-based; the indexer maps slot numbers 1 to SLOT_COUNT onto elements 0 to
        /// SLOT_COUNT-1.
        /// </summary>
        private OldCdSlot[] _slots = new OldCdSlot[SLOT_COUNT];

        /// <summary>
        /// スロット情報を格納するリスト
        /// </summary>
        public OldCdSlotList()
        {
            // Every slot exists from the start, and the indexer setter refuses null, so Find,
            // SelectVd and GetEnumerator never meet a null slot.
            for (int i = 0; i < SLOT_COUNT; i++)
            {
                _slots[i] = new OldCdSlot();
            }
        }

        /// <summary>
        /// 指定した値に等しい要素を検索し、見つかった場合は OldCdSlot を返し、
        /// そうでない場合は null を返す処理。
        /// </summary>
        /// <param name="virtualAddress">機器アドレス</param>
        /// <param name="functionNumber">接点番号</param>
        public OldCdSlot Find(int virtualAddress, int functionNumber)
        {
            // Returns the first matching slot in slot order; a later slot holding the same pair is
            // never reported. Contains treats address 254 or function 0 as no match, so those
            // pairs never find a slot.
            foreach (var slot in _slots)
            {
                if (slot.Contacts.Contains(virtualAddress, functionNumber))
                {
                    return slot;
                }
            }
            return null;
        }

        /// <summary>
        /// 指定した値を含むオブジェクトが存在するか判定する処理。
        /// </summary>
        /// <param name="virtualAddress">機器アドレス</param>
        /// <param name="functionNumber">接点番号</param>
        public bool ContainsContact(int virtualAddress, int functionNumber)
        {
            return (this.Find(virtualAddress, functionNumber) != null);
        }

        /// <summary>
        /// 該当する機器アドレスの入出力情報リストを取得する処理。
        /// </summary>
        /// <param name="virtualAddress">機器アドレス</param>
        public List<OldVdInputOutputModel> SelectVd(int virtualAddress)
        {
            var resultlist = new List<OldVdInputOutputModel>();
            // Scans all 240 positions, 10 slots times 24 contacts, and returns one new model for
            // each contact whose address matches, in slot order and then contact order. Unlike
            // Find, there is no guard for NULL_VIRTUAL_ADDRESS here.
            for (var slotNumber = 1; slotNumber <= SLOT_COUNT; slotNumber++)
            {
                for (var contactNumber = 1; contactNumber <= OldCdContactList.CONTACT_COUNT; contactNumber++)
                {
                    var contact = this[slotNumber].Contacts[contactNumber];
                    if (contact.VirtualAddress == virtualAddress)
                    {
                        OldVdInputOutputModel vdModel = new OldVdInputOutputModel();
                        vdModel.SlotNumber = slotNumber;
                        vdModel.ContactNumber = contactNumber;
                        // The model refers to the contact object itself, so later changes to that
                        // contact's fields show through the model.
                        vdModel.Contact = contact;
                        vdModel.State = OldVdInputOutputModel.ContactState.None;
                        resultlist.Add(vdModel);
                    }
                }
            }

            return resultlist;
        }

        /// <summary>
        /// 指定したインデックスに格納される要素を取得。
        /// </summary>
        public OldCdSlot this[int slotNumber]
        {
            get
            {
                // Any out-of-range number, 0 included, gets a new empty slot that is not stored,
                // so anything written to it is lost.
                if ((slotNumber >= 1) && (slotNumber <= SLOT_COUNT))
                    return _slots[slotNumber - 1];
                return new OldCdSlot();
            }
            set
            {
                // Null values and out-of-range numbers are dropped without any error.
                if (value == null)
                    return;
                if ((slotNumber >= 1) && (slotNumber <= SLOT_COUNT))
                {
                    _slots[slotNumber - 1] = value;
                    return;
                }
            }
        }

        /// <summary>
        /// OldCdSlotListの内容を列挙するIEnumerator<OldCdSlot>を返す。
        /// </summary>
        public IEnumerator<OldCdSlot> GetEnumerator()
        {
            // This public GetEnumerator lets foreach walk the list even though the class
            // implements no interface; the order runs from slot 1 to slot 10.
            foreach (var slot in _slots)
            {
                yield return slot;
            }
        }
    }

    /// <summary>
    /// JC,JK対応接点割付コードで使用するスロット情報
    /// </summary>
    public class OldCdSlot
    {
        /// <summary>
        /// スロット入出力設定状態
        /// </summary>
        public enum IOSetting
        {
            /// <summary>
            /// 空欄
            /// </summary>
            None = 0,

            /// <summary>
            /// 入力
            /// </summary>
            Input = 1,

            /// <summary>
            /// 出力
            /// </summary>
            Output = 2
        }

        /// <summary>
        /// 現在のスロットの入出力設定
        /// </summary>
        public IOSetting CurrentIOSetting;
        /// <summary>
        /// 次回投入するスロットの入出力設定
        /// </summary>
        public IOSetting NextIOSetting;

        /// <summary>
        /// 現在のスロットの入出力設定から文字表記を返す。
        /// </summary>
        public string CurrentIOSettingToString()
        {
            return IOSettingToString(this.CurrentIOSetting);
        }

        /// <summary>
        /// 次回投入するスロットの入出力設定から文字表記を返す。
        /// </summary>
        public string NextIOSettingToString()
        {
            return IOSettingToString(this.NextIOSetting);
        }

        /// <summary>
        /// 入出力設定から文字表記を返す。
        /// </summary>
        private string IOSettingToString(IOSetting setting)
        {
            // Gives the resource text for Input, Output or None; any other value cast into the
            // enum, for example 3, gives an empty string.
            switch (setting)
            {
                case IOSetting.Input:
                    return Properties.Resources.Input;
                case IOSetting.Output:
                    return Properties.Resources.Output;
                case IOSetting.None:
                    return Properties.Resources.OldCdSlotIOSettingNone;
                default:
                    return "";
            }
        }

        /// <summary>
        /// 接点情報アレイ
        /// </summary>
        public OldCdContactList Contacts = new OldCdContactList();
    }

    /// <summary>
    /// JC,JK対応接点割付コードで使用する接点情報のリスト
    /// </summary>
    public class OldCdContactList
    {
        /// <summary>
        /// JC,JK対応接点割付コードで扱う接点数
        /// </summary>
        public const int CONTACT_COUNT = 24;

        /// <summary>
        /// Stored 0-based: contact n lives at element n-1.
        /// </summary>
        private OldCdContact[] _contact = new OldCdContact[CONTACT_COUNT];

        /// <summary>
        /// JC,JK対応接点割付コードで使用する接点情報をリスト化するクラス
        /// </summary>
        public OldCdContactList()
        {
            for (int i = 0; i < CONTACT_COUNT; i++)
            {
                // A new contact has VirtualAddress 0 and FunctionNumber 0, not
                // NULL_VIRTUAL_ADDRESS, so SelectVd(0) matches every contact that has never been
                // assigned.
                _contact[i] = new OldCdContact();
            }
        }

        /// <summary>
        /// 指定した数値から該当する要素オブジェクトを返す
        /// </summary>
        /// <param name="contactNumber">数値</param>
        public OldCdContact this[int contactNumber]
        {
            get
            {
                // Follows the same 1-based rule as the slot list: outside 1 to 24, a detached new
                // contact comes back.
                if ((contactNumber >= 1) && (contactNumber <= CONTACT_COUNT))
                    return _contact[contactNumber - 1];
                return new OldCdContact();
            }
            set
            {
                if (value == null)
                    return;
                if ((contactNumber >= 1) && (contactNumber <= CONTACT_COUNT))
                {
                    _contact[contactNumber - 1] = value;
                    return;
                }
            }
        }

        /// <summary>
        /// 指定した値に等しい要素を検索し、見つかった場合は true を
        /// そうでない場合は false を返す処理。
        /// </summary>
        /// <param name="virtualAddress">機器アドレス</param>
        /// <param name="functionNumber">接点番号</param>
        public bool Contains(int virtualAddress, int functionNumber)
        {
            // Either empty marker rules out a match from the start; for example, Contains(254, 6)
            // is false even when some contact holds exactly that pair.
            if (virtualAddress == OldCdContact.NULL_VIRTUAL_ADDRESS ||
                functionNumber == OldCdContact.NULL_FUNCTION_NUMBER)
            {
                return false;
            }
            foreach (var contact in this._contact)
            {
                // The address and the function number must both match on the same contact.
                if (contact.VirtualAddress == virtualAddress &&
                    contact.FunctionNumber == functionNumber)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// OldCdContactListの内容を列挙するIEnumerator<OldCdContact>を返す。
        /// </summary>
		public IEnumerator<OldCdContact> GetEnumerator()
        {
            foreach (OldCdContact contact in _contact)
            {
                yield return contact;
            }
        }
    }

    /// <summary>
    /// JC,JK対応接点割付コードで使用する接点情報
    /// </summary>
    public class OldCdContact
    {
        /// <summary>
        /// 機能区分
        /// </summary>
        public enum FunctionCategory
        {
            /// <summary>
            /// 空
            /// </summary>
            None = 0,

            /// <summary>
            /// オン・オフ(入力)
            /// </summary>
            OnOff = 1,

            /// <summary>
            /// 異常1(入力)
            /// </summary>
            Abnormal1 = 2,

            /// <summary>
            /// 異常2(入力)
            /// </summary>
            Abnormal2 = 3,

            /// <summary>
            /// 汎用(入力)
            /// </summary>
            GeneralPurpose = 4,

            /// <summary>
            /// レベル(出力)
            /// </summary>
            Level = 6,

            /// <summary>
            /// 運転パルス(出力)
            /// </summary>
            RunPulse = 7,

            /// <summary>
            /// 停止パルス(出力)
            /// </summary>
            StopPulse = 8,
        };

        /// <summary>
        /// I/O区分
        /// </summary>
        public enum FunctionIOCategory
        {
            /// <summary>
            /// 空
            /// </summary>
            None = 0,

            /// <summary>
            /// 入力
            /// </summary>
            Input = 1,

            /// <summary>
            /// 出力
            /// </summary>
            Output = 2,
        };

        /// <summary>
        /// NULL機器アドレス
        /// </summary>
        public const int NULL_VIRTUAL_ADDRESS = 254;

        /// <summary>
        /// NULL機能番号
        /// </summary>
        public const int NULL_FUNCTION_NUMBER = 0;

        /// <summary>
        /// 機能区分
        /// </summary>
        public int FunctionNumber;

        /// <summary>
        /// 機能アドレス
        /// </summary>
        public int VirtualAddress;

        #region メソッド

        /// <summary>
        /// 機能アドレスの最大値
        /// </summary>
        public const int MAX_VIRTUAL_ADDRESS = 100;

        /// <summary>
        /// 機能アドレスの最小値
        /// </summary>
        public const int MIN_VIRTUAL_ADDRESS = 1;

        /// <summary>
        /// 機能アドレスが有効な値であるか検証する。
        /// </summary>
        /// <param name="value">機能アドレス</param>
        /// <returns>有効の場合TRUE</returns>
        public static bool IsValidVirtualAddress(int value)
        {
            // Accepts 1 to 100, so 0 and the empty marker 254 are both invalid.
            return ((value >= MIN_VIRTUAL_ADDRESS) && (value <= MAX_VIRTUAL_ADDRESS));
        }

        /// <summary>
        /// 入力機能番号の最大値
        /// </summary>
        public const int MAX_INPUT_FUNCTION_NUMBER = 4;

        /// <summary>
        /// 入力機能番号の最小値
        /// </summary>
        public const int MIN_INPUT_FUNCTION_NUMBER = 1;

        /// <summary>
        /// 出力機能番号の最大値
        /// </summary>
        public const int MAX_OUTPUT_FUNCTION_NUMBER = 8;

        /// <summary>
        /// 出力機能番号の最小値
        /// </summary>
        public const int MIN_OUTPUT_FUNCTION_NUMBER = 6;

        /// <summary>
        /// 入力機能番号が有効な値であるか検証する。
        /// </summary>
        /// <param name="value">入力機能番号</param>
        /// <returns>有効の場合TRUE</returns>
        public static bool IsValidInputFunctionNumber(int value)
        {
            return ((value >= MIN_INPUT_FUNCTION_NUMBER) && (value <= MAX_INPUT_FUNCTION_NUMBER));
        }

        /// <summary>
        /// 出力機能番号が有効な値であるか検証する。
        /// </summary>
        /// <param name="value">出力機能番号</param>
        /// <returns>有効の場合TRUE</returns>
        public static bool IsValidOutputFunctionNumber(int value)
        {
            return ((value >= MIN_OUTPUT_FUNCTION_NUMBER) && (value <= MAX_OUTPUT_FUNCTION_NUMBER));
        }

        /// <summary>
        /// 機能番号が有効な値であるか検証する。
        /// </summary>
        /// <param name="value">機能番号</param>
        /// <returns>有効の場合TRUE</returns>
        public static bool IsValidFunctionNumber(int value)
        {
            // Inputs run 1 to 4 and outputs 6 to 8, which leaves 5 out; IsValidFunctionNumber(5)
            // is false, and FunctionNumberToFuncCategory also maps 5 to None.
            return (IsValidInputFunctionNumber(value) || IsValidOutputFunctionNumber(value));
        }

        /// <summary>
        /// 機能区分を文字表記に変換して返す。
        /// </summary>
        /// <returns>
        /// 入出力区分・入出力名称・出力極性のいずれかの文字列
        /// </returns>
        public string FunctionToString()
        {
            // Goes through FunctionNumberToFuncCategory, so any number without a category, such as
            // 0, 5 or anything above 8, gives an empty string.
            switch (FunctionNumberToFuncCategory())
            {
                case FunctionCategory.OnOff:
                    return Properties.Resources.OnOff;
                case FunctionCategory.Abnormal1:
                    return Properties.Resources.Abnormal1;
                case FunctionCategory.Abnormal2:
                    return Properties.Resources.Abnormal2;
                case FunctionCategory.GeneralPurpose:
                    return Properties.Resources.GeneralPurpose;
                case FunctionCategory.Level:
                    return Properties.Resources.Level;
                case FunctionCategory.RunPulse:
                    return Properties.Resources.RunPulse;
                case FunctionCategory.StopPulse:
                    return Properties.Resources.StopPulse;
                case FunctionCategory.None:
                default:
                    return "";
            }
        }

        /// <summary>
        /// 機能番号を機能区分に変換して返す。
        /// </summary>
        /// <returns>機能区分</returns>
        public FunctionCategory FunctionNumberToFuncCategory()
        {
            // Each number maps to the enum member with the same value; for example, 7 gives
            // RunPulse.
            switch (FunctionNumber)
            {
                case 1:
                    return FunctionCategory.OnOff;
                case 2:
                    return FunctionCategory.Abnormal1;
                case 3:
                    return FunctionCategory.Abnormal2;
                case 4:
                    return FunctionCategory.GeneralPurpose;
                case 6:
                    return FunctionCategory.Level;
                case 7:
                    return FunctionCategory.RunPulse;
                case 8:
                    return FunctionCategory.StopPulse;
                default:
                    return FunctionCategory.None;
            }
        }

        /// <summary>
        /// 機能区分から文字表記を返す。
        /// </summary>
        /// <returns>
        /// 入出力区分・入出力名称・出力極性のいずれかの文字列
        /// </returns>
        public string FunctionIOCategoryToString()
        {
            // Gives an empty string for any number that has no input or output side.
            switch (FunctionNumberToIOCategory())
            {
                case FunctionIOCategory.Input:
                    return Properties.Resources.Input;
                case FunctionIOCategory.Output:
                    return Properties.Resources.Output;
                case FunctionIOCategory.None:
                default:
                    return "";
            }
        }

        /// <summary>
        /// 機能番号を機能区分に変換して返す。
        /// </summary>
        /// <returns>機能区分</returns>
        public FunctionIOCategory FunctionNumberToIOCategory()
        {
            // 1 to 4 are inputs and 6 to 8 are outputs, the same ranges that
            // IsValidInputFunctionNumber and IsValidOutputFunctionNumber check.
            switch (this.FunctionNumber)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    return FunctionIOCategory.Input;
                case 6:
                case 7:
                case 8:
                    return FunctionIOCategory.Output;
                default:
                    return FunctionIOCategory.None;
            }
        }

        #endregion メソッド
    }
}
