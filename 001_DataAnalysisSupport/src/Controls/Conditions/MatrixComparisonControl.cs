/*
 * Edits one condition that compares two unit items with an operator picked from a drop-down list.
 * On Load it fills the operator list and fills the left item from Value1, the operator from
 * Condition1 and the right item from Value2. The right side is read under the left item's display
 * pattern number when that number is nonzero. Whenever the left item's combo box changes, the
 * right side is rebuilt again. GetCondition turns the two items and the operator back into a
 * MatrixComparison condition, or returns null while any part is still empty.
 */
using DataAnalysisSupport.Controls.FlexGrids;
using static DataAnalysisSupport.Controls.FlexGrids.AlarmFlexGrid;
using static DataAnalysisSupport.Controls.FlexGrids.UnitFlexGrid;
using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Managers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataAnalysisSupport.Controls.Conditions
{

    /// <summary>
    /// 項目同士の比較条件コントロール
    /// </summary>
    public class MatrixComparisonControl : AbstractConditionControl
    {
        #region "コンストラクタ"

        /// <summary>
        /// The list and the saved condition go to the base class, which is where Load later reads
        /// UnitItemList and AlarmSetting from.
        /// </summary>
        public MatrixComparisonControl(List<UnitFlexGrid.Record> unitItemList, AlarmFlexGrid.Record.Condition alarmSetting) : base(unitItemList, alarmSetting)
        {
            InitializeComponent();
        }

        #endregion

        #region "イベント処理"

        /// <summary>
        /// 画面初期化を行う
        /// </summary>
        private void comparisonControl_Load(Object sender, EventArgs e)
        {
            LogManager.Trace("");

            // 比較条件初期化
            InitializeCompareComboBox(comboBox);

            // 条件1初期化
            unitItemControlLeft.InitializeControl(UnitItemList, AlarmSetting.Value1);
            // The operator list must already be filled by InitializeCompareComboBox, because
            // SearchItem looks up Condition1 among those entries to get the index to select.
            comboBox.SelectedIndex = SearchItem(comboBox, AlarmSetting.Condition1);

            // 左側のユニット情報に表示パターンが指定されているかチェックします（指定されていない場合は0が返ります）
            int dispPatternNo = DatabaseManager.GetInstance().GetDispPatternNo(unitItemControlLeft.DispUnitItem);

            // 左側に表示パターンNoが取得できた場合は表示パターンを考慮して値初期化を行います
            if (dispPatternNo != 0)
            {
                // The right side has to be filled after the left, because the pattern number comes
                // from the left item's DispUnitItem and decides how Value2 is read.
                unitItemControlRight.InitializeControl(UnitItemList, AlarmSetting.Value2, dispPatternNo);
            }
            else
            {
                // 条件2初期化( 表示パターン未指定)
                unitItemControlRight.InitializeControl(UnitItemList, AlarmSetting.Value2);
            }
        }

        /// <summary>
        /// 左側ユニット情報のコンボボックスを変更した際のイベント処理
        /// </summary>
        private void comparisonControl_ChangeComboBox(Object sender, EventArgs e)
        {
            // The right side is rebuilt, keeping its current item: for the left item's display
            // pattern, or without a pattern when the pattern number is 0.
            LogManager.Trace("");
            
            // 左側のユニット情報に表示パターンが指定されているかチェックします（指定されていない場合は0が返ります）
            int dispPatternNo = DatabaseManager.GetInstance().GetDispPatternNo(unitItemControlLeft.DispUnitItem);

            // 左側に表示パターンNoが取得できた場合は表示パターンを考慮して値初期化を行います
            if (dispPatternNo != 0)
            {
                // 比較値のユニットコンボボックス変更前に選択された項目で初期化を行います
                // ※比較値の表示パターン変更でStatusが変化するため
                unitItemControlRight.InitializeControl(UnitItemList, unitItemControlRight.DispUnitItem, dispPatternNo);
            }
            else
            {
                unitItemControlRight.InitializeControl(UnitItemList, unitItemControlRight.DispUnitItem);
            }

            // 表示を横幅含めて更新
            this.Refresh();
        }

        #endregion "イベント"

        #region "パブリックメソッド"

        /// <summary>
        /// 画面からアラーム条件を取得する
        /// </summary>
        /// <param name="conditionNo">条件番号</param>
        /// <returns>アラーム条件</returns>
        public override AlarmFlexGrid.Record.Condition GetCondition(int conditionNo)
        {
            // 左側
            if (String.IsNullOrEmpty(unitItemControlLeft.Attribute))
            {
                // Any empty attribute, address or item on either side, or an empty operator, gives
                // null instead of a partial condition, so an unfinished row yields no condition.
                return null;
            }
            if (String.IsNullOrEmpty(unitItemControlLeft.Address))
            {
                return null;
            }
            if (String.IsNullOrEmpty(unitItemControlLeft.Item))
            {
                return null;
            }

            // 右側
            if (String.IsNullOrEmpty(unitItemControlRight.Attribute))
            {
                return null;
            }
            if (String.IsNullOrEmpty(unitItemControlRight.Address))
            {
                return null;
            }
            if (String.IsNullOrEmpty(unitItemControlRight.Item))
            {
                return null;
            }

            // 演算子
            if (String.IsNullOrEmpty(comboBox.Text))
            {
                return null;
            }

            // Both sides are stored as their DispUnitItem strings and the operator as its display
            // text, which are the same forms that Load reads back through Value1, Condition1 and
            // Value2.
            return new AlarmFlexGrid.Record.Condition()
            {
                No =            conditionNo,
                Type =          AlarmFlexGrid.Record.Condition.ConditionType.MatrixComparison,
                Value1 =        unitItemControlLeft.DispUnitItem,
                Condition1 =    comboBox.Text,
                Value2 =        unitItemControlRight.DispUnitItem,
            };
        }

        #endregion  "パブリックメソッド"

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose and only if it was created; the
            // base dispose runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region "Windows フォーム デザイナで生成されたコード"

        /// <summary>
        /// コンポーネントを初期化する
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.unitItemControlLeft = new UnitItemControl();
            this.unitItemControlRight = new UnitItemControl();
            this.SuspendLayout();
            // 
            // comboBox
            // 
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.FormattingEnabled = true;
            this.comboBox.Location = new System.Drawing.Point(219, 0);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(60, 20);
            this.comboBox.TabIndex = 0;
            // 
            // unitItemControlLeft
            // 
            this.unitItemControlLeft.Address = "";
            this.unitItemControlLeft.Attribute = "";
            this.unitItemControlLeft.Item = "";
            this.unitItemControlLeft.Location = new System.Drawing.Point(0, 0);
            this.unitItemControlLeft.Name = "unitItemControlLeft";
            this.unitItemControlLeft.Size = new System.Drawing.Size(213, 22);
            this.unitItemControlLeft.TabIndex = 1;
            this.unitItemControlLeft.Value = null;
            this.unitItemControlLeft.ChangeComboBox += new UnitItemControl.ChangeEventHandler(this.comparisonControl_ChangeComboBox);
            // 
            // unitItemControlRight
            // 
            this.unitItemControlRight.Address = "";
            this.unitItemControlRight.Attribute = "";
            this.unitItemControlRight.Item = "";
            this.unitItemControlRight.Location = new System.Drawing.Point(285, 0);
            this.unitItemControlRight.Name = "unitItemControlRight";
            this.unitItemControlRight.Size = new System.Drawing.Size(213, 22);
            this.unitItemControlRight.TabIndex = 2;
            this.unitItemControlRight.Value = null;
            // 
            // MatrixComparisonControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.unitItemControlRight);
            this.Controls.Add(this.unitItemControlLeft);
            this.Controls.Add(this.comboBox);
            this.Name = "MatrixComparisonControl";
            this.Size = new System.Drawing.Size(501, 25);
            this.Load += new System.EventHandler(this.comparisonControl_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox comboBox;

        /// <summary>
        /// Its ChangeComboBox event is wired in InitializeComponent so that picking a new left item
        /// rebuilds the right side under the new display pattern.
        /// </summary>
        private UnitItemControl unitItemControlLeft;
        /// <summary>
        /// Its list of choices depends on the left item's display pattern, so it is only ever
        /// filled after the left side.
        /// </summary>
        private UnitItemControl unitItemControlRight;
    }
}
