/*
 * Holds the per-item set and monitor values of a setting screen, keyed by item code, along with
 * flags marking which items a monitor or set pass should cover. The predicate methods rewrite
 * those flags or values across the stored items in one sweep. SettingDataModel derives from this
 * and treats its items as SettingDataModelRecord. Values are kept as strings, with VALUE_AUTO
 * standing for an automatic selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 機能ごとの設定データモデルです
    /// </summary>
    [Serializable]
    public class HWHPInitializeSettingDataModel
    {
        #region Fields ...
        /// <summary>設定ファイルデータを格納するDictionaryオブジェクトです</summary>
        protected Dictionary<string, HWHPInitializeSettingDataItemModel> _dataDic;
        #endregion

        #region Properties ...

        /// <summary>
        /// 設定ファイルデータレコード一覧を返します
        /// </summary>
        public IEnumerable<HWHPInitializeSettingDataItemModel> ItemCodeModels
        {
            get
            {
                // Returns the live value collection, not a copy, so adding items while a caller
                // enumerates it throws InvalidOperationException.
                return _dataDic.Values;
            }
        }
        #endregion

        #region indexer|Public...
        /// <summary>
        /// iST、中継器 運転動作設定、中継器 保護制御、室外機 保護設定、室外機 運転制御・動作設定などのデータモデルを取得または設定する際に使用します
        /// </summary>
        /// <param name="itemCode"></param>
        /// <remarks>取得しようとするアイテムコード（モデル）が見つからないときはnullが返ります。</remarks>
        /// <returns></returns>
        public HWHPInitializeSettingDataItemModel this[String itemCode]
        {
            get
            {
                // An unknown code gives null rather than KeyNotFoundException.
                HWHPInitializeSettingDataItemModel dataItem = null;

                if (_dataDic.ContainsKey(itemCode))
                {
                    dataItem = _dataDic[itemCode];
                }

                return dataItem;
            }
            set
            {
                // The item is stored under the given key without checking that it matches the
                // item's own ItemCode.
                if (_dataDic.ContainsKey(itemCode))
                {
                    _dataDic[itemCode] = value;
                }
                else
                {
                    _dataDic.Add(itemCode, value);
                }
            }
        }
        #endregion

        #region constructor|Public...
        /// <summary>コンストラクタです</summary>
        public HWHPInitializeSettingDataModel()
        {
            _dataDic = new Dictionary<string, HWHPInitializeSettingDataItemModel>();
        }
        #endregion


        #region method …public

        /// <summary>
        /// 条件に合うアイテムのモニタ値を設定値にコピーする
        /// </summary>
        /// <param name="predicate">条件を表す式</param>
        public void CopyMonvalueToSetvalue(Func<HWHPInitializeSettingDataItemModel, bool> predicate)
        {
            // Only matching items change. SetValue receives the same string reference as MonValue,
            // which may be null.
            foreach (
                HWHPInitializeSettingDataItemModel itemCodeModel
                    in _dataDic.Values.Where(predicate)
            )
            {
                itemCodeModel.SetValue = itemCodeModel.MonValue;
            }
        }

        /// <summary>
        /// モニタ対象に設定する
        /// </summary>
        /// <param name="predicate">条件を表す式</param>
        public void SetMonitorTarget(Func<HWHPInitializeSettingDataItemModel, bool> predicate)
        {
            // Unlike CopyMonvalueToSetvalue, every item is rewritten: items failing the predicate
            // get false, which clears any earlier marking.
            foreach (HWHPInitializeSettingDataItemModel model in _dataDic.Values)
            {
                model.IsMonitorTarget = predicate(model);
            }
        }

        /// <summary>
        /// 設定対象に設定する
        /// </summary>
        /// <param name="predicate">条件を表す式</param>
        public void SetSettingTarget(Func<HWHPInitializeSettingDataItemModel, bool> predicate)
        {
            foreach (var model in _dataDic.Values)
            {
                // Every item is rewritten here too, so the predicate alone decides the new
                // setting-target set.
                model.IsSettingTarget = predicate(model);
            }
        }
        #endregion
    }

    /// <summary>
    /// 設定データモデルのアイテムモデルです
    /// </summary>
    [Serializable]
    public class HWHPInitializeSettingDataItemModel
    {


        #region static　フィールド

        /// <summary>記録のないシーケンスセット選択は内部的に「AUTO」とする。ファイルには空欄で出力。ファイルが空欄の記録は選択記録なしの旨を示す。</summary>
        public static readonly String VALUE_AUTO;

        #endregion

        #region プロパティ

        /// <summary>
        /// 選択されたかどうかを取得または設定する
        /// 設定内容のコピー時に使用している
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// モニタ対象かどうかを取得または設定する
        /// </summary>
        public bool IsMonitorTarget { get; set; }

        /// <summary>
        /// 設定対象かどうかを取得または設定する
        /// </summary>
        public bool IsSettingTarget { get; set; }

        /// <summary>
        /// 項目名を取得します
        /// </summary>
        public String ItemName { get; internal set; }

        /// <summary>
        /// 項目コードを取得します
        /// </summary>
        public String ItemCode { get; internal set; } // 項目コードは外から指定できてしまうと、データの信頼がなくなるため設定不可

        /// <summary>
        /// 設定値を取得または設定します
        /// </summary>
        public string SetValue { get; set; }

        /// <summary>
        /// モニタ値を取得または設定します
        /// </summary>
        public string MonValue { get; set; }

        /// <summary>
        /// 最小設定値を取得します
        /// </summary>
        public double MinValue { get; internal set; }

        /// <summary>
        /// 最大設定値を取得します
        /// </summary>
        public double MaxValue { get; internal set; }

        /// <summary>
        /// 刻み値を取得します
        /// </summary>
        public double StepValue { get; internal set; }

        #endregion

        #region constructor|Public...

        /// <summary>
        /// 機能ごとの設定データモデルのアイテムモデルを作る
        /// </summary>
        /// <param name="itemName">アイテム名</param>
        /// <param name="itemCode">アイテムコード</param>
        /// <param name="setValue">設定値</param>
        /// <param name="monValue">モニタ値</param>
        /// <param name="minValue">最小設定値</param>
        /// <param name="maxValue">最大設定値</param>
        /// <param name="stepValue">刻み値</param>
        public HWHPInitializeSettingDataItemModel(String itemName,
                                      String itemCode,
                                      String setValue,
                                      String monValue,
                                      Double minValue,
                                      Double maxValue,
                                      Double stepValue)
        {

            // Selected starts false explicitly; IsMonitorTarget and IsSettingTarget keep the bool
            // default of false.
            this.Selected = false;

            ItemName = itemName;
            // ItemCode has an internal setter, so only this assembly can change it after
            // construction.
            ItemCode = itemCode;
            SetValue = setValue;
            MonValue = monValue;
            MinValue = minValue;
            MaxValue = maxValue;
            StepValue = stepValue;
        }
        #endregion

        #region constructor|Static ...
        /// <summary>スタチックコンストラクタです。</summary>
        static HWHPInitializeSettingDataItemModel()
        {
            // Set once, before first use of the type. SettingDataModel.Save compares SetValue
            // against this and writes an empty field in its place.
            VALUE_AUTO = "AUTO";
        }
        #endregion
    }
}
