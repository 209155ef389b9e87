/*
 * A WinForms user control that edits a single "amount of change" alarm condition. It is made of a
 * unit item selector, a comparison combo box and a numeric threshold box. The constructor hands
 * the unit item list and the stored condition to the base class, then builds the child controls.
 * On Load, the controls are filled from the stored condition's Value1, Condition1 and Value2.
 * GetCondition reads the controls back into a new AmountOfChange condition, or returns null if any
 * field is blank.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DataAnalysisSupport.Managers;
using DataAnalysisSupport.Controls.FlexGrids;
using Condition = DataAnalysisSupport.Controls.FlexGrids.AlarmFlexGrid.Record.Condition;

namespace DataAnalysisSupport.Controls.Conditions
{
    /// <summary>
    /// å¤åèª¿æ¸¬å®ã³ã©ã¼ã«ã¼ã«
    /// </summary>
    public class AmountOfChangeControl : AbstractConditionControl
    {
        /// <summary>
        /// Disposed only through Dispose(true), and only when it has been set.
        /// </summary>
        private IContainer components = null;
        private ComboBox conditionComboBox;
        private NumericTextBox valueTextBox;
        private UnitItemControl unitItemControl;

        /// <summary>
        /// ãªã½ã¼ã¹ãè§£æ¾ãã¾ãã
        /// </summary>
        /// <param name="disposing">ãã¼ããã¤ã¡ã¼ã¸ ãªã½ã¼ã¹ãç ´æ£ãããªãå ´åã¯ trueãç ´æ£ããå ´åã¯ false ã§ãã</param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, the call comes from finalization, so the managed container
            // is left alone and only the base cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ãã¶ã¤ã³ã®ããã®ã¡ã½ãã ã¨ã¬ã¡ã³ãã§ãã
        /// ãã®ã¡ã½ããã®å¤å®¹ã èª­ã¿è¾¼ããã£ãã¨ã®ä»»æãç·¨éãããªãã§ãã ããã
        /// </summary>
        private void Initialize()
        {
            this.conditionComboBox = new System.Windows.Forms.ComboBox();
            this.valueTextBox = new DataAnalysisSupport.Controls.NumericTextBox();
            this.unitItemControl = new DataAnalysisSupport.Controls.Conditions.UnitItemControl();
            // Suspending layout here and resuming it at the end means the three children are
            // placed in one pass rather than after each property change.
            this.SuspendLayout();
            // 
            // comparisonComboBox
            // 
            this.conditionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.conditionComboBox.FormattingEnabled = true;
            // X of 219 puts the combo box just past the 213-pixel-wide unit item control with a
            // 6-pixel gap.
            this.conditionComboBox.Location = new System.Drawing.Point(219, 0);
            this.conditionComboBox.Name = "comparisonComboBox";
            this.conditionComboBox.Size = new System.Drawing.Size(60, 20);
            this.conditionComboBox.TabIndex = 0;
            // 
            // valueTextBox
            // 
            this.valueTextBox.Location = new System.Drawing.Point(285, 0);
            // Ten characters is exactly the length of the widest allowed value, "-99999.999".
            this.valueTextBox.MaxLength = 10;
            this.valueTextBox.MaxValue = 99999.999;
            this.valueTextBox.MinValue = -99999.999;
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new System.Drawing.Size(100, 19);
            this.valueTextBox.TabIndex = 1;
            this.valueTextBox.Text = "";
            this.valueTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.valueTextBox.Value = 0D;
            // 
            // UnitItemControl
            // 
            this.unitItemControl.Address = "";
            this.unitItemControl.Attribute = "";
            this.unitItemControl.Item = "";
            this.unitItemControl.Location = new System.Drawing.Point(0, 0);
            this.unitItemControl.Name = "UnitItemControl";
            this.unitItemControl.Size = new System.Drawing.Size(213, 22);
            this.unitItemControl.TabIndex = 2;
            this.unitItemControl.Value = null;
            // 
            // AmountOfChangeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.unitItemControl);
            this.Controls.Add(this.valueTextBox);
            this.Controls.Add(this.conditionComboBox);
            this.Name = "AmountOfChangeControl";
            this.Size = new System.Drawing.Size(392, 24);
            // Filling the controls in the Load handler rather than in Initialize means the base
            // data is read only once the control is being shown.
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// ã³ã³ã¹ãã©ã¯ã¿
        /// </summary>
        public AmountOfChangeControl(List<FlexGrids.UnitFlexGrid.Record> unitItemList, Condition alarmSetting)
            : base(unitItemList, alarmSetting)
        {
            // Runs after the base constructor, so UnitItemList and AlarmSetting are already set
            // when OnLoad reads them.
            this.Initialize();
        }

        #region [ ã¤ãã³ãå¦ç ]
        /// <summary>
        /// ã­ã¼ããæã«çºçãã¾ã
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            LogManager.Trace("");

            // The combo box items must exist before SearchItem picks the stored comparison on the
            // next lines; reversing these would search an empty list.
            base.InitializeCompareComboBox(this.conditionComboBox);
            this.unitItemControl.InitializeControl(base.UnitItemList, base.AlarmSetting.Value1);
            this.conditionComboBox.SelectedIndex = base.SearchItem(this.conditionComboBox, base.AlarmSetting.Condition1);
            // The threshold is stored as text and restored as text, so it round-trips without
            // numeric conversion.
            this.valueTextBox.Text = base.AlarmSetting.Value2;
        }
        #endregion [ ã¤ãã³ãå¦ç ]

        #region [ ãã¼ãªãã¯ã]
        public override Condition GetCondition(int conditionNo)
        {
            // Any empty field yields null, so a caller never receives a partially filled
            // condition.
            if (String.IsNullOrEmpty(this.unitItemControl.Attribute)) { return null; }
            if (String.IsNullOrEmpty(this.unitItemControl.Address)) { return null; }
            if (String.IsNullOrEmpty(this.unitItemControl.Item)) { return null; }
            if (String.IsNullOrEmpty(this.conditionComboBox.Text)) { return null; }
            if (String.IsNullOrEmpty(this.valueTextBox.Text)) { return null; }

            return new Condition()
            {
                No = conditionNo,
                Type = Condition.ConditionType.AmountOfChange,
                Value1 = this.unitItemControl.DispUnitItem,
                Condition1 = this.conditionComboBox.Text,
                Value2 = this.valueTextBox.Text
            };
        }
        #endregion [ ãã¼ãªãã¯ã]
    }
}
