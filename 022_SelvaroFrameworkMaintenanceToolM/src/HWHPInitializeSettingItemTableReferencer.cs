/*
 * Keeps a two-way index between setting groups and item codes. One dictionary lists the codes in
 * each group, and the other gives the group of a code. The two sides are filled by separate calls
 * and do not update each other, so registering a code needs both calls, as LoadSettingTableFile
 * makes them.
 */
using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 機能ごとのテーブルモデルを参照するモデルです
    /// </summary>
    public class HWHPInitializeSettingItemTableReferencer
    {
        #region Fields ...

        /// <summary>グルーフをキーにアイテムコード一覧を取得するためのリファレンスのDictionaryオブジェクトです</summary>
        private Dictionary<HWHPInitialSettingGroups, List<String>> _refItemCodesFromGroup;
        /// <summary>アイテムコードをキーにグループを取得するためのリファレンスのDictionaryオブジェクトです</summary>
        private Dictionary<String, HWHPInitialSettingGroups> _refGroupFromItemCode;

        #endregion

        #region method …public
        /// <summary>
        /// 指定したグルーフからアイテムコード一覧を返します
        /// </summary>
        /// <param name="group">グループ</param>
        public List<String> GetItemCodesFromGroup(HWHPInitialSettingGroups group)
        {
            // Null for an unregistered group. The stored list itself is returned, so edits a
            // caller makes change the index.
            List<String> itemCodes = null;

            if (_refItemCodesFromGroup.ContainsKey(group))
            {
                itemCodes = _refItemCodesFromGroup[group];
            }

            return itemCodes;
        }
        /// <summary>
        /// アイテムコードを登録します( GetItemCodesFromGroup() で取得できるグループ一覧として )
        /// </summary>
        /// <param name="group">グループ</param>
        /// <param name="itemCode">登録するアイテムコード</param>
        public void SetItemCodeFromGroup(HWHPInitialSettingGroups group, String itemCode)
        {
            if (_refItemCodesFromGroup.ContainsKey(group))
            {
                // Appends without a duplicate check, so registering the same code twice lists it
                // twice.
                _refItemCodesFromGroup[group].Add(itemCode);
            }
            else
            {
                List<String> ItemCodes = new List<String>();
                ItemCodes.Add(itemCode);

                _refItemCodesFromGroup.Add(group, ItemCodes);
            }
        }

        /// <summary>
        /// 指定したアイテムコードに該当するグループを返します
        /// </summary>
        /// <param name="itemCode">アイテムコード</param>
        public HWHPInitialSettingGroups GetGroupFromItemCode(String itemCode)
        {
            // An unknown code reports DriveOperationSetting; there is no separate not-found
            // result.
            HWHPInitialSettingGroups group = HWHPInitialSettingGroups.DriveOperationSetting;

            if (_refGroupFromItemCode.ContainsKey(itemCode))
            {
                group = _refGroupFromItemCode[itemCode];
            }

            return group;
        }
        /// <summary>
        /// アイテムコードとグループのセットを登録します
        /// </summary>
        /// <param name="itemCode">登録するアイテムコード</param>
        /// <param name="group">登録するグループ</param>
        public void SetGroupFromItemCode(String itemCode, HWHPInitialSettingGroups group)
        {
            // Re-registering a code moves it to the new group on this side only; the code stays in
            // the old group's list kept by SetItemCodeFromGroup.
            if (_refGroupFromItemCode.ContainsKey(itemCode))
            {
                _refGroupFromItemCode[itemCode] = group;
            }
            else
            {
                _refGroupFromItemCode.Add(itemCode, group);
            }
        }
        #endregion

        #region constructor|Public...
        /// <summary>コンストラクタです</summary>
        public HWHPInitializeSettingItemTableReferencer()
        {
            _refItemCodesFromGroup = new Dictionary<HWHPInitialSettingGroups, List<String>>();
            _refGroupFromItemCode = new Dictionary<String, HWHPInitialSettingGroups>();
        }
        #endregion
    }
}
