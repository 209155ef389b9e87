/*
 * Edits one alarm condition of the arithmetic type: two unit items joined by an operator, compared
 * against a typed number. On load, the operator and comparison combo boxes are filled by
 * base-class helpers, and the controls are set from the alarm setting passed to the constructor.
 * The second item's choices depend on the display pattern of the first item, so the first is set
 * up before the second, both on load and whenever the first item's combo box changes. GetCondition
 * turns the current inputs back into a condition record, or returns null if any input is blank.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataAnalysisSupport.Controls.FlexGrids;
using static DataAnalysisSupport.Controls.FlexGrids.AlarmFlexGrid;
using static DataAnalysisSupport.Controls.FlexGrids.UnitFlexGrid;
using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Managers;

namespace DataAnalysisSupport.Controls.Conditions
{
    public partial class FourArithmeticOperationsControl : AbstractConditionControl
    {
        #region コンストラクタ・イベントハンドラ

        /// <summary>
        /// The unit list and alarm setting go to the base class, which exposes them as UnitItemList
        /// and AlarmSetting; the controls read them only later, in the Load handler.
        /// </summary>
        public FourArithmeticOperationsControl(List<UnitFlexGrid.Record> unitItemList, AlarmFlexGrid.Record.Condition alarmSetting)
            : base(unitItemList, alarmSetting)
        {
            InitializeComponent();
        }

        private void FourArithmeticOperationsControl_Load(object sender, EventArgs e)
        {
            LogManager.Trace("");

            // 演算式選択コンボボックス初期化
            base.InitializeOperationComboBox(comboBoxOperation1);

            // 比較式選択コンボボックス初期化
            base.InitializeCompareComboBox(this.comboBoxOperation2);

            // 単位系項目コンボボックス初期化
            unitItemControl1.InitializeControl(this.UnitItemList, this.AlarmSetting.Value1);

            // The selected index comes from looking up the stored Condition1 text among the
            // operator items just filled in.
            this.comboBoxOperation1.SelectedIndex = SearchItem(comboBoxOperation1, this.AlarmSetting.Condition1);

            // unitItemControl1 must already hold Value1 here, because its DispUnitItem picks the
            // pattern that filters item 2's list.
            int dispPatternNo = DatabaseManager.GetInstance().GetDispPatternNo(unitItemControl1.DispUnitItem);
            if (dispPatternNo != 0)
            {
                unitItemControl2.InitializeControl(this.UnitItemList, this.AlarmSetting.Value2, dispPatternNo);
            }
            else
            {
                unitItemControl2.InitializeControl(this.UnitItemList, this.AlarmSetting.Value2);
            }
            this.comboBoxOperation2.SelectedIndex = SearchItem(comboBoxOperation2, this.AlarmSetting.Condition2);
            // The designer limits this box to 10 characters and to values from -99999.999 to
            // 99999.999.
            this.numericTextBox.Text = this.AlarmSetting.Value3;
        }

        #endregion

        /// <summary>
        /// The designer wires this handler only to unitItemControl1's ChangeComboBox event, so
        /// changes to item 2 do not trigger it.
        /// </summary>
        private void ChangeComboBox(object sender, EventArgs e)
        {
            LogManager.Trace("");

            //表示パターン切替コンボボックスの値によって結果が変わるので
            //単位系項目コンボボックスを再初期化する
            int dispPatternNo = DatabaseManager.GetInstance().GetDispPatternNo(unitItemControl1.DispUnitItem);
            if (dispPatternNo != 0)
            {
                // Item 2 is rebuilt for the new pattern while passing its current selection back
                // in. When the pattern is 0, item 2 is rebuilt without a pattern.
                unitItemControl2.InitializeControl(this.UnitItemList, this.unitItemControl2.DispUnitItem, dispPatternNo);
            }
            else
            {
                unitItemControl2.InitializeControl(this.UnitItemList, this.unitItemControl2.DispUnitItem);
            }

            //このタイミングでコントロール再描画
            this.Refresh();
        }

        #region 実装メソッド

        /// <summary>
        /// Each check returns null on the first blank input. For example, if both items and both
        /// operators are set but the number box is empty, the result is still null.
        /// </summary>
        public override AlarmFlexGrid.Record.Condition GetCondition(int conditionNo)
        {
            //IDが未設定だったらnull
            if (String.IsNullOrEmpty(this.unitItemControl1.Attribute))
            {
                return null;
            }

            //ADDRが未設定だったらnull
            if (String.IsNullOrEmpty(this.unitItemControl1.Address))
            {
                return null;
            }

            //単位系項目が未設定だったらnull
            if (String.IsNullOrEmpty(this.unitItemControl1.Item))
            {
                return null;
            }

            //IDが未設定だったらnull
            if (String.IsNullOrEmpty(this.unitItemControl2.Attribute))
            {
                return null;
            }

            //ADDRが未設定だったらnull
            if (String.IsNullOrEmpty(this.unitItemControl2.Address))
            {
                return null;
            }

            //単位系項目が未設定だったらnull
            if (String.IsNullOrEmpty(this.unitItemControl2.Item))
            {
                return null;
            }

            //演算式選択が未設定だったらnull
            if (String.IsNullOrEmpty(this.comboBoxOperation1.Text))
            {
                return null;
            }

            //比較式選択が未設定だったらnull
            if (String.IsNullOrEmpty(this.comboBoxOperation2.Text))
            {
                return null;
            }
            
            //値を入力していなかったらnull
            if (String.IsNullOrEmpty(this.numericTextBox.Text))
            {
                return null;
            }

            // Display strings are stored rather than indexes, which is the form the Load handler
            // reads back: Value1 and Value2 go into the item controls, and Condition1 and
            // Condition2 are found by SearchItem.
            return new AlarmFlexGrid.Record.Condition
            {
                No = conditionNo,
                Type = AlarmFlexGrid.Record.Condition.ConditionType.ArithmeticOperations,
                Value1 = this.unitItemControl1.DispUnitItem,
                Condition1 = this.comboBoxOperation1.Text,
                Value2 = this.unitItemControl2.DispUnitItem,
                Condition2 = this.comboBoxOperation2.Text,
                Value3 = this.numericTextBox.Text
            };
        }

        #endregion
    }
}
