/*
 * Provides the editor for a rate-of-change alarm condition, made of a unit item picker, a
 * comparison combo box and a numeric change amount. On load it fills the combo box, passes the
 * unit list and the saved first value to the picker, selects the saved comparison, and shows the
 * saved second value as the change amount. GetCondition reads the three inputs back into a new
 * RateOfChange condition with the caller's number, or returns null while any required field is
 * blank.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DataAnalysisSupport.Controls.FlexGrids;
using UnitFlexGrid = DataAnalysisSupport.Controls.FlexGrids.UnitFlexGrid;
using UnitAlarmFlexGrid = DataAnalysisSupport.Controls.FlexGrids.AlarmFlexGrid;
using DataAnalysisSupport.Managers;

namespace DataAnalysisSupport.Controls.Conditions
{
    /// <summary>
    /// 変化率設定コントロールクラス
    /// </summary>
    public class RateOfChangeControl : AbstractConditionControl
    {
        /// <summary>
        /// デザイナ
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 比較コンボボックスの描画
        /// </summary>
        private ComboBox comboBoxCompare;

        /// <summary>
        /// 数値変化率の描画
        /// </summary>
        private NumericTextBox numericTextBoxChangeValue;

        /// <summary>
        /// 設定値の描画
        /// </summary>
        private UnitItemControl unitItemControlConfigurationValue;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="unitItemList">ユニット名リスト</param>
        /// <param name="alarmSetting">アラーム条件</param>
        public RateOfChangeControl(List<UnitFlexGrid.Record> unitItemList, UnitAlarmFlexGrid.Record.Condition alarmSetting)
            : base(unitItemList, alarmSetting)
        {
            InitializeComponent();
        }

        /// <summary>
        /// ロード時処理
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベントデータを格納している</param>
        private void RateOfChangeControl_Load(object sender, EventArgs e)
        {
            LogManager.Trace("");

            InitializeCompareComboBox(comboBoxCompare);

            InitializeCompareComboBox(comboBoxCompare);
            // Value1 holds the saved unit item, and GetCondition writes DispUnitItem back into
            // this same field.
            unitItemControlConfigurationValue.InitializeControl(UnitItemList, AlarmSetting.Value1);

            // The saved comparison text is looked up among the combo box items, so the list has to
            // be filled before this line runs.
            comboBoxCompare.SelectedIndex = SearchItem(comboBoxCompare, AlarmSetting.Condition1);

            // The change amount is kept as text in Value2, the same field GetCondition reads it
            // back into.
            numericTextBoxChangeValue.Text = AlarmSetting.Value2;
        }

        /// <summary>
        /// アラーム条件を返します
        /// </summary>
        /// <param name="conditionNo">条件No</param>
        /// <returns>アラーム条件</returns>
        public override UnitAlarmFlexGrid.Record.Condition GetCondition(int conditionNo)
        {
            // Each check returns null instead of a partial condition, so callers must handle null.
            // The picker needs all three of attribute, address and item before the comparison and
            // amount are checked.
            if (string.IsNullOrEmpty(unitItemControlConfigurationValue.Attribute))
            {
                return null;
            }
            if (string.IsNullOrEmpty(unitItemControlConfigurationValue.Address))
            {
                return null;
            }
            if (string.IsNullOrEmpty(unitItemControlConfigurationValue.Item))
            {
                return null;
            }
            if (string.IsNullOrEmpty(comboBoxCompare.Text))
            {
                return null;
            }
            if (string.IsNullOrEmpty(numericTextBoxChangeValue.Text))
            {
                return null;
            }

            // For example, with conditionNo 2 and an amount of 1.500, the result has No 2, Type
            // RateOfChange, the picker's display text as Value1, the selected comparison as
            // Condition1 and "1.500" as Value2.
            return new UnitAlarmFlexGrid.Record.Condition()
                {
                    No = conditionNo,
                    Type = UnitAlarmFlexGrid.Record.Condition.ConditionType.RateOfChange,
                    Value1 = unitItemControlConfigurationValue.DispUnitItem,
                    Condition1 = comboBoxCompare.Text,
                    Value2 = numericTextBoxChangeValue.Text
                };
        }

        /// <summary>
        /// 破棄
        /// </summary>
        /// <param name="disposing">マネージリソースの破棄フラグ</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this branch finds it null; the
            // child controls are disposed through the base class's control collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 画面初期化
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxCompare = new System.Windows.Forms.ComboBox();
            this.numericTextBoxChangeValue = new DataAnalysisSupport.Controls.NumericTextBox();
            this.unitItemControlConfigurationValue = new DataAnalysisSupport.Controls.Conditions.UnitItemControl();
            this.SuspendLayout();
            // 
            // comboBoxCompare
            // 
            this.comboBoxCompare.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompare.FormattingEnabled = true;
            this.comboBoxCompare.Location = new System.Drawing.Point(219, 0);
            this.comboBoxCompare.Name = "comboBoxCompare";
            this.comboBoxCompare.Size = new System.Drawing.Size(60, 20);
            this.comboBoxCompare.TabIndex = 0;
            // 
            // numericTextBoxChangeValue
            // 
            this.numericTextBoxChangeValue.Location = new System.Drawing.Point(285, 0);
            this.numericTextBoxChangeValue.MaxLength = 10;
            this.numericTextBoxChangeValue.MaxValue = 99999.999D;
            this.numericTextBoxChangeValue.MinValue = -99999.999D;
            this.numericTextBoxChangeValue.Name = "numericTextBoxChangeValue";
            this.numericTextBoxChangeValue.Size = new System.Drawing.Size(100, 19);
            this.numericTextBoxChangeValue.TabIndex = 2;
            this.numericTextBoxChangeValue.Text = "0.000";
            this.numericTextBoxChangeValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericTextBoxChangeValue.Value = 0D;
            // 
            // unitItemControlConfigurationValue
            // 
            this.unitItemControlConfigurationValue.Address = "";
            this.unitItemControlConfigurationValue.Attribute = "";
            this.unitItemControlConfigurationValue.Item = "";
            this.unitItemControlConfigurationValue.Location = new System.Drawing.Point(0, 0);
            this.unitItemControlConfigurationValue.Name = "unitItemControlConfigurationValue";
            this.unitItemControlConfigurationValue.Size = new System.Drawing.Size(213, 22);
            this.unitItemControlConfigurationValue.TabIndex = 3;
            this.unitItemControlConfigurationValue.Value = null;
            // 
            // RateOfChangeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.unitItemControlConfigurationValue);
            this.Controls.Add(this.numericTextBoxChangeValue);
            this.Controls.Add(this.comboBoxCompare);
            this.Name = "RateOfChangeControl";
            this.Size = new System.Drawing.Size(391, 24);
            this.Load += new System.EventHandler(this.RateOfChangeControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
