/*
 * Connects a shared MainteToolNetLibrary instance to free-contact work on indoor units: reading a
 * unit's attribute code and model code, listing the IC-type target addresses, switching one
 * contact output on a background thread, and reading back the contact states. GetUnitAttr uses the
 * library's cached attribute entry when one exists and otherwise asks the library directly.
 * SetFreeContactOperationAsync returns at once and reports the outcome through its callback.
 * MonFreeContact splits the flat state array into three outputs, then four inputs.
 */
using System;
using System.Collections.Generic;
using Selvaro.Framework.CommunicationEngine.G50Xml;
using System.Threading;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    #region FreeContactOperationクラス

    /// <summary>
    /// フリー接点操作結果格納用クラス
    /// </summary>
    public class FreeContactOperation
    {
        #region メンバー変数
        /// <summary>
        /// Set once by the constructor; every method reaches UnitAttributeInfo, GetUnitAttrEx or
        /// XmlMng through it.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;   //!< MTコアライブラリ
        /// <summary>
        /// Each thread started by SetFreeContactOperationAsync is added here.
        /// </summary>
        private List<Thread> _threadList = new List<Thread>();
        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">MTコアライブラリインスタンス</param>
        public FreeContactOperation(MainteToolNetLibrary mtNetPack)
        {
            this._mtNetPack = mtNetPack;
        }
        #endregion

        #region メソッド

        /// <summary>
        /// ユニット属性取得メソッド
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="attr">属性値</param>
        /// <param name="kisyuCode">機種コード</param>
        public bool GetUnitAttr(int addr, out AttributeCodes attr, out int kisyuCode)
        {
            bool ret = true;
            // A cached entry that is not UnitAttributeNONE is used as is, and that path always
            // returns true; otherwise the result of GetUnitAttrEx decides the return value.
            if (!(_mtNetPack.UnitAttributeInfo[addr] is UnitAttributeNONE))
            {
                UnitAttribute unitAttr = _mtNetPack.UnitAttributeInfo[addr];
                attr = (AttributeCodes)unitAttr.AttributeCode;
                kisyuCode = unitAttr.KisyuCode;
            }
            else
            {
                int unitKind;
                int unitCount;
                ret = this._mtNetPack.GetUnitAttrEx(addr, out unitKind, out kisyuCode, out unitCount);
                // unitCount is dropped; unitKind is cast to AttributeCodes in the same way as a
                // cached AttributeCode.
                attr = (AttributeCodes)unitKind;
            }

            return ret;
        }

        /// <summary>
        /// フリー接点操作対象機器取得メソッド
        /// </summary>
        /// <returns>フリー接点操作対象アドレスリスト</returns>
        public List<int> GetTargetAddress()
        {
            // G50ユニット情報リスト宣言
            G50UnitInfoList units = new G50UnitInfoList(this._mtNetPack);

            // ユニット情報リスト取得
            return units.GetAddressList(UnitAddressType.UnitIC);
        }

        /// <summary>
        /// フリー接点操作リモート通信 非同期
        /// </summary>
        /// <param name="addr">制御対象空調室内機アドレス(GRP&lt;&lt;18 | AC&lt;&lt;9 | IC</param>
        /// <param name="outContactNo">フリー接点出力番号（０～２）</param>
        /// <param name="isOn">接点ON(TRUE),OFF(FALSE)</param>
        public void SetFreeContactOperationAsync(int addr, int outContactNo, bool isOn, Action<bool> callback)
        {
            // The callback runs on this new thread, not the caller's, so a UI caller has to
            // marshal back itself; exceptions from SetFreeContactState or the callback are not
            // caught here.
            Thread thread = new Thread(() =>
            {
                bool ret = this._mtNetPack.XmlMng.SetFreeContactState(addr, outContactNo, isOn);
                callback.Invoke(ret);
            });
            this._threadList.Add(thread);
            thread.Start();
        }

        /// <summary>
        /// フリー接点操作モニタリング
        /// </summary>
        /// <returns>モニタリング結果</returns>
        public FreeContactOperationStateModel MonFreeContact(int addr)
        {
            FreeContactOperationStateModel ret = new FreeContactOperationStateModel();
            // A null result is treated as a unit without free-contact operation, and the passed
            // address is kept.
            G50FreeContactModel entity = this._mtNetPack.XmlMng.GetFreeContactState(addr);

            if (entity != null)
            {
                ret.Address = entity.Address;
                ret.IsFreeOperation = entity.IsFreeOperation;
                if (entity.IsFreeOperation)
                {
                    // index walks ContactState once: outputs take its first three entries and
                    // inputs the next four. For a 5-entry array, outputs get entries 0 to 2,
                    // inputs 0 and 1 get entries 3 and 4, and inputs 2 and 3 stay false.
                    int index = 0;

                    // フリー接点出力
                    for (int i = 0; i < FreeContactOperationStateModel.OUTCONTACT_NUM; i++)
                    {
                        if (index < entity.ContactState.Length)
                        {
                            ret.OutContactState[i] = entity.ContactState[index++];
                        }
                    }

                    // フリー接点入力
                    for (int i = 0; i < FreeContactOperationStateModel.INCONTACT_NUM; i++)
                    {
                        if (index < entity.ContactState.Length)
                        {
                            ret.InContactState[i] = entity.ContactState[index++];
                        }
                    }
                }
            }
            else
            {
                // Both state arrays keep their default false values here.
                ret.Address = addr;
                ret.IsFreeOperation = false;
            }

            return ret;
        }
        #endregion
    }

    #endregion

    #region フリー接点状態保持モデルクラス

    /// <summary>フリー接点状態保持モデルクラス</summary>
    public class FreeContactOperationStateModel
    {
        /// <summary>フリー接点入力数</summary>
        public static readonly int INCONTACT_NUM = 4;

        /// <summary>フリー接点出力数</summary>
        public static readonly int OUTCONTACT_NUM = 3;

        /// <summary>アドレス</summary>
        public int Address;

        /// <summary>点操作対応室内機</summary>
        public bool IsFreeOperation;

        /// <summary>フリー接点入力状態</summary>
        public bool[] InContactState = new bool[INCONTACT_NUM];

        /// <summary>フリー接点出力状態</summary>
        public bool[] OutContactState = new bool[OUTCONTACT_NUM];
    }

    #endregion
}
