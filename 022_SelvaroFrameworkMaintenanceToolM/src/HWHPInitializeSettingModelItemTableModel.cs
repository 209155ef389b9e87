/*
 * Describes the fixed definition of each setting item as read from an item table: its group, name,
 * code, allowed range and step, and how its raw value is signed, scaled and labelled.
 * HWHPInitializeSettingItemTableModel stores these definitions by item code in a protected
 * dictionary that subclasses such as IstItemTable use directly.
 * HWHPInitializeSettingItemTableItemModel has private setters that only its constructor sets, so a
 * definition does not change once built.
 */
using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 機能ごとの設定テーブルモデルです
    /// </summary>
    [Serializable]
    public class HWHPInitializeSettingItemTableModel
    {
        #region Fields ...
        /// <summary>設定テーブルを格納するDictionaryオブジェクトです</summary>
        protected Dictionary<String, HWHPInitializeSettingItemTableItemModel> _tableDic;
        #endregion


        #region indexer|Public...
        /// <summary>
        /// iST、中継器 運転動作設定、中継器 保護制御、室外機 保護設定、室外機 運転制御・動作設定などのテーブルモデルを取得または設定する際に使用します
        /// </summary>
        /// <param name="itemCode"></param>
        /// <remarks>取得しようとするアイテムコード（モデル）が見つからないときはnullが返ります。</remarks>
        /// <returns></returns>
        public HWHPInitializeSettingItemTableItemModel this[String itemCode]
        {
            get
            {
                // An unknown code yields null; subclasses bypass this indexer and read _tableDic
                // directly.
                HWHPInitializeSettingItemTableItemModel tableItem = null;

                if (_tableDic.ContainsKey(itemCode))
                {
                    tableItem = _tableDic[itemCode];
                }

                return tableItem;
            }
            set
            {
                // Assignment adds or replaces the entry; the key is not compared with the item's
                // own ItemCode.
                if (_tableDic.ContainsKey(itemCode))
                {
                    _tableDic[itemCode] = value;
                }
                else
                {
                    _tableDic.Add(itemCode, value);
                }
            }
        }
        #endregion

        #region constructor|Public...
        /// <summary>コンストラクタです</summary>
        public HWHPInitializeSettingItemTableModel()
        {
            // Created here so that subclass members such as Records and the hiding indexer can use
            // _tableDic from the start.
            _tableDic = new Dictionary<string, HWHPInitializeSettingItemTableItemModel>();

        }
        #endregion

    }

    /// <summary>
    /// 機能ごとの設定テーブルのアイテムモデルです
    /// </summary>
    [Serializable]
    public class HWHPInitializeSettingItemTableItemModel
    {
        #region プロパティ

        /// <summary>
        /// グループを取得する
        /// </summary>
        public HWHPInitialSettingGroups Group { get; private set; }

        /// <summary>
        /// 項目名を取得します
        /// </summary>
        public String ItemName { get; private set; }

        /// <summary>
        /// 項目コードを取得します
        /// </summary>
        public String ItemCode { get; private set; }

        /// <summary>
        /// 最小設定値を取得します
        /// </summary>
        public Double MinValue { get; private set; }

        /// <summary>
        /// 最大設定値を取得します
        /// </summary>
        public Double MaxValue { get; private set; }

        /// <summary>
        /// 刻み値を取得します
        /// </summary>
        public Double StepValue { get; private set; }

        /// <summary>
        /// 符号を取得します
        /// </summary>
        public HWHPInitializeSettingSign Sign { get; private set; }

        /// <summary>
        /// 小数点位置を取得します
        /// </summary>
        public HWHPInitializeSettingPlace Place { get; private set; }

        /// <summary>
        /// 単位を取得します
        /// </summary>
        public HWHPInitializeSettingUnit Unit { get; private set; }

        /// <summary>
        /// 温度の種類を取得します
        /// </summary>
        public HWHPInitializeSettingUnitConvertType UnitConvertType { get; private set; }

        #endregion
        #region constructor|Public...
        /// <summary>
        /// 機能ごとの設定テーブルのアイテムモデルを作る
        /// </summary>
        /// <param name="group">グループ</param>
        /// <param name="itemName">アイテム名</param>
        /// <param name="itemCode">アイテムコード</param>
        /// <param name="minValue">最小動作可能値</param>
        /// <param name="maxValue">最大動作可能値</param>
        /// <param name="stepValue">変化ステップ</param>
        /// <param name="sign">符号</param>
        /// <param name="place">小数点位置</param>
        /// <param name="unit">単位</param>
        /// <param name="unitConvertType">温度の種類</param>
        public HWHPInitializeSettingItemTableItemModel(HWHPInitialSettingGroups group, String itemName, String itemCode, Double minValue, Double maxValue, Double stepValue,
            HWHPInitializeSettingSign sign, HWHPInitializeSettingPlace place, HWHPInitializeSettingUnit unit, HWHPInitializeSettingUnitConvertType unitConvertType)
        {
            // All ten values are stored as given. Range and step are not validated here, so a
            // reversed min and max or a zero step from the table passes through unchanged.
            Group = group;
            ItemName = itemName;
            ItemCode = itemCode;
            MinValue = minValue;
            MaxValue = maxValue;
            StepValue = stepValue;
            Sign = sign;
            Place = place;
            Unit = unit;
            UnitConvertType = unitConvertType;

        }
        #endregion

    }
}
