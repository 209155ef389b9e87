/*
 * Provides three lookup maps used around set and monitor commands: group to command-number list,
 * command number to item-code list, and item code to command number. Each wraps a private
 * Dictionary whose setter adds or replaces a key. Each getter returns a default instead of
 * throwing when the key is absent: null for the two list maps and 0 for the item-code map.
 */
using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// －－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－
    /// EEPROM記憶領域ごとの
    /// 設定・モニタ コマンド番号リストモデル
    /// （モニタは複数ステップの場合）
    /// －－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－
    /// </summary>
    [Serializable]
    public class HWHPInitializeSettingCommandNoTableGroupModel
    {
        #region Fields
        /// <summary>
        /// Lists are stored by reference, so a caller changing a list it got from the getter
        /// changes the stored entry.
        /// </summary>
        private Dictionary<HWHPInitialSettingGroups, List<int>> _commandNoFromGroupDic;
        #endregion

        #region indexer ... Public

        public List<int> this[HWHPInitialSettingGroups group]
        {
            get
            {
                // An unknown group returns null, so callers must check before iterating.
                List<int> commandNos = null;
                if (_commandNoFromGroupDic.ContainsKey(group))
                {
                    commandNos = _commandNoFromGroupDic[group];
                }
                
                return commandNos;
            }

            // Assigning to an existing group replaces its whole list rather than merging, and a
            // null value is stored as given.
            set
            {
                if (_commandNoFromGroupDic.ContainsKey(group))
                {
                    _commandNoFromGroupDic[group] = value;
                }
                else
                {
                    _commandNoFromGroupDic.Add(group, value);
                }
            }
        }

        #endregion

        /// <summary>コンストラクタです</summary>
        public HWHPInitializeSettingCommandNoTableGroupModel()
        {
            _commandNoFromGroupDic = new Dictionary<HWHPInitialSettingGroups, List<int>>();
        }
    }

    /// <summary>
    /// －－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－
    /// コマンド番号ごとの
    /// 設定・モニタ 項目コードリストモデル
    /// －－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－
    /// </summary>
    [Serializable]
    public class HWHPInitializeSettingCommandNo2ItemCodeModel
    {
        #region Fields
        private Dictionary<int, List<String>> _itemCodeFromCommandNoDic;
        #endregion

        #region indexer ... Public

        public List<String> this[int commandNo]
        {
            get
            {
                // An unknown command number returns null rather than an empty list.
                List<String> itemCodes = null;

                if (_itemCodeFromCommandNoDic.ContainsKey(commandNo))
                {
                    itemCodes = _itemCodeFromCommandNoDic[commandNo];
                }

                return itemCodes;
            }

            set
            {
                // Assigning to an existing command number replaces its list outright; lists are
                // never merged.
                if (_itemCodeFromCommandNoDic.ContainsKey(commandNo))
                {
                    _itemCodeFromCommandNoDic[commandNo] = value;
                }
                else
                {
                    _itemCodeFromCommandNoDic.Add(commandNo, value);
                }
            }
        }

        #endregion

        /// <summary>コンストラクタです</summary>
        public HWHPInitializeSettingCommandNo2ItemCodeModel()
        {
            _itemCodeFromCommandNoDic = new Dictionary<int, List<String>>();
        }
    }


    /// <summary>
    /// －－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－
    /// 項目コードごとの
    /// 設定・モニタ コマンド番号モデル
    /// －－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－
    /// </summary>
    [Serializable]
    public class HWHPInitializeSettingItemCode2CommandNoModel
    {
        #region Fields
        private Dictionary<String, int> _commandNoFromItemCodeDic;
        #endregion

        #region indexer ... Public

        public int this[String itemCode]
        {
            get
            {
                // An unknown item code reads as 0.
                int commandNo = 0;

                if (_commandNoFromItemCodeDic.ContainsKey(itemCode))
                {
                    commandNo = _commandNoFromItemCodeDic[itemCode];
                }

                return commandNo;
            }

            set
            {
                // Assignment adds a new code or overwrites the command number already held for it.
                if (_commandNoFromItemCodeDic.ContainsKey(itemCode))
                {
                    _commandNoFromItemCodeDic[itemCode] = value;
                }
                else
                {
                    _commandNoFromItemCodeDic.Add(itemCode, value);
                }
            }
        }

        #endregion

        /// <summary>コンストラクタです</summary>
        public HWHPInitializeSettingItemCode2CommandNoModel()
        {
            _commandNoFromItemCodeDic = new Dictionary<String, int>();
        }
    }

}
