using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TendencyAnalysis.Properties;
using static TendencyAnalysis.Controller;
using System.Globalization;

namespace TendencyAnalysis
{
    /// <summary>
    /// Dialog for editing the detail of a calculation formula
    /// </summary>
    public partial class FormFormulaDetail : Form
    {
        /// <summary>
        /// focus enum
        /// </summary>
        private enum TEXT_FOCUS
        {
            TEXT_FOCUS_NONE = 0,
            TEXT_FOCUS_FUNC,
            TEXT_FOCUS_VALUE1,
            TEXT_FOCUS_VALUE2
        };

        /// <summary>
        /// Tracks which input box the next double-clicked list entry is written to; ChangeFocus is
        /// the only place that sets it.
        /// </summary>
        private TEXT_FOCUS textFocus;
        private string strTextFormula;
        /// <summary>
        /// Stays false unless OK passes authorization, so closing by Cancel or the window frame
        /// reports no result through GetResult.
        /// </summary>
        private bool isExcute;
        private FormMain formMain;
        /// <summary>
        /// This is the same FormulaList object the caller passed in, so added and overwritten steps
        /// change the caller's list directly, and Cancel does not roll them back.
        /// </summary>
        private FormulaList forList;
        private FormulaControlUtil formulaControlUtil;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormFormulaDetail" /> class.
        /// </summary>
        /// <param name="param">Creation parameters</param>
        /// <param name="result">judgment of success</param>
        public FormFormulaDetail(FormFormulaDetailParam param, ref Constants.Result result)
        {
            // Handling of the case that no initialization parameters
            if (param == null)
            {
                // InitializeComponent has not run at this point, so the caller must not show a
                // form created with a null parameter.
                result = Constants.Result.NG;
                return;
            }

            InitializeComponent();
            
            // This must be created before ResistLstBoxFormulaList and the conversion tables are
            // used below.
            this.formulaControlUtil = new FormulaControlUtil();

            // Set the form position.
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            // Disable the maximum / minimum button of form.
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;

            /* Set the parent window */
            this.formMain = param.formMain;

            /* Set the corresponding character string of the axis of abscissa and ordinate text */
            if (param.axis == Constants.AXIS.AXIS_X)
            {
                // This prefix names every step in the step combo box and in the user data list,
                // for example a prefix followed by 1, 2 and so on.
                this.strTextFormula = Resource_FormFormulaDetail.TXT_OPERATION_SETTING1;
            }
            else
            {
                this.strTextFormula = Resource_FormFormulaDetail.TXT_OPERATION_SETTING2;
            }

            /* Displays the label name */
            TEXT_FORMULA_LABEL.Text = param.formulaList.label;

            /* The form calculation type textbox for displaying the content of the acquired corresponding to the function, The state of gray out */
            TEXT_FORMULA_TYPE.ReadOnly = true;

            /* Select the default user preset */
            COMB_USERPRESET.SelectedIndex = 0;
            // Starts with the function box highlighted and both data lists locked, so nothing can
            // be double-clicked into a value box before a function is chosen.
            ChangeFocus(TEXT_FOCUS.TEXT_FOCUS_FUNC);

            /* Set the item list information */
            this.forList = param.formulaList;

            /* Set the operation item name list formula detail form */
            List<string> ls = formulaControlUtil.ResistLstBoxFormulaList(forList, strTextFormula, formMain);
            LisBox_FORMULA.Items.Clear();
            for (int loop = 0; loop < ls.Count; loop++)
            {
                LisBox_FORMULA.Items.Add(ls[loop]);
            }

            /* Item number selection combo box defaults settings  */
            for (int loop = 0; loop < (LisBox_FORMULA.Items.Count + 1); loop++)
            {
                COMB_ITEM_NUM.Items.Insert(loop, strTextFormula + (loop + 1));
            }
            // Selecting the trailing new-step entry raises SelectedIndexChanged, which clears the
            // inputs and fills the user data list with all existing steps.
            COMB_ITEM_NUM.SelectedIndex = LisBox_FORMULA.Items.Count;

            /* Set the output of examination */
            for (int loop = 0; loop < param.maintenanceDataList.Count; loop++)
            {
                DataList_MaintenanceDetail.Items.Add(param.maintenanceDataList[loop]);
            }

            for (int loop = 0; loop < param.userPresetNameList.Count; loop++)
            {
                COMB_USERPRESET.Items.Add(param.userPresetNameList[loop]);
            }
            // The presets are capped at 30. The combo box also holds a leading none entry, which
            // is why the register handler compares Items.Count - 1 with the same limit.
            if (param.userPresetNameList.Count >= 30)
            {
                BTN_USERPRESET_REGISTER.Enabled = false;
            }

            result = Constants.Result.OK;
        }

        /// <summary>
        /// Output is cancel button pressed
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">This event data.</param>
        private void SetDialogResult_Cancel(object sender, EventArgs e)
        {
            // press the Cancel button of the log output
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_Cancel);
            // The form is only closed here. No DialogResult is set, so the caller reads the
            // outcome through GetResult.
            this.isExcute = false;
            this.Close();
        }

        /// <summary>
        /// Log output
        /// </summary>
        private void OnEntered_value1(object sender, EventArgs e)
        {
            LogManager.INFO(Resource_FormFormulaDetail.Log_onEnteredValueBox1);
            ChangeFocus(TEXT_FOCUS.TEXT_FOCUS_VALUE1);
        }

        /// <summary>
        /// Log output
        /// </summary>
        private void OnEntered_value2(object sender, EventArgs e)
        {
            LogManager.INFO(Resource_FormFormulaDetail.Log_onEnteredValueBox2);
            ChangeFocus(TEXT_FOCUS.TEXT_FOCUS_VALUE2);
        }

        /// <summary>
        /// This method sets the selected item of the list to the focused value text box.
        /// </summary>
        private void setJudgementBaseItemID(ListBox myControl)
        {
            // A double-click on an empty area of a list leaves SelectedItem null, and that click
            // is ignored.
            if ((myControl == null)||(myControl.SelectedItem == null))
            {
                return;
            }

            // The focus moves on in a fixed order: value1, then value2, then none. Double-clicking
            // twice in a row therefore fills both operands.
            switch (textFocus)
            {
                case TEXT_FOCUS.TEXT_FOCUS_VALUE1:
                    TEXT_VALUE1_FORMULA.Text = myControl.SelectedItem.ToString();
                    // When value2 is disabled, ChangeFocus turns this request into none, so a
                    // one-operand function stops after value1.
                    ChangeFocus(TEXT_FOCUS.TEXT_FOCUS_VALUE2);
                    break;
                case TEXT_FOCUS.TEXT_FOCUS_VALUE2:
                    TEXT_VALUE2_FORMULA.Text = myControl.SelectedItem.ToString();
                    ChangeFocus(TEXT_FOCUS.TEXT_FOCUS_NONE);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// This method sets the selected maintenance data to the focused value text box.
        /// Doubleクリック
        /// </summary>
        private void OnClick_maintenance_detail(object sender, EventArgs e)
        {
            // This handler is wired to DoubleClick in the designer, not to Click.
            setJudgementBaseItemID(DataList_MaintenanceDetail);
        }

        /// <summary>
        /// This method sets the selected user data to the focused value text box.
        /// </summary>
        private void OnDoubleClick_user(object sender, EventArgs e)
        {
            setJudgementBaseItemID(DataList_UserDetail);
        }

        /// <summary>
        /// This method checks the formula and closes the form.
        /// OK button
        /// </summary>
        private void SetDialogResult_Ok(object sender, EventArgs e)
        {
            /* 押下時のログ出力 */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_OK);

            /* ここではFormulaListにラベルのみをセットするのみ。*/
            this.forList.label = TEXT_FORMULA_LABEL.Text;

            /* 認可状態をチェック */
            Constants.Result ret = this.formMain.AuthorizeFormula(this.forList);
            // A failed check keeps the dialog open and leaves isExcute unchanged, so the user can
            // correct the steps.
            if (ret != Constants.Result.OK)
            {
                MessageBox.Show(Resource_FormFormulaDetail.ErrUserPresetResisterAuthErr
                                , Resource_FormFormulaDetail.ErrString
                                , MessageBoxButtons.OK
                                , System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            /* 問題なければ実行する */
            this.isExcute = true;

            this.Close();
        }

        /// <summary>
        /// Set the calculation type as the plus function.
        /// </summary>
        private void OnClick_FORMULA_PLUS(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_PLUS);

            /* Display the add function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_PULS, true);
            // Infix operators use the centered layout, with the function box between the two
            // operands.
            ChangeFocus(FUNC_POS.CENTER);
        }

        /// <summary>
        /// Set the calculation type as the minus function.
        /// </summary>
        private void OnClick_FORMULA_MINUS(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_MINUS);

            /* Display the subtraction function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_MINUS, true);
            ChangeFocus(FUNC_POS.CENTER);
        }

        /// <summary>
        /// Set the calculation type as the multiplication function.
        /// </summary>
        private void OnClick_FORMULA_MUL(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_MUL);

            /* Display the multiplication and division function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_MUL, true);
            ChangeFocus(FUNC_POS.CENTER);
        }

        /// <summary>
        /// Set the calculation type as the division function.
        /// </summary>
        private void OnClick_FORMULA_DIV(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_DIV);

            /* Display the division function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_DIV, true);
            ChangeFocus(FUNC_POS.CENTER);
        }

        /// <summary>
        /// Set the calculation type as the ePower function.
        /// </summary>
        private void OnClick_FORMULA_EPOW(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_EPOW);

            /* Display the e Power function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_EPOW, true);
            ChangeFocus(FUNC_POS.CENTER);
        }

        /// <summary>
        /// Set the calculation type as the max function.
        /// </summary>
        private void OnClick_FORMULA_MAX(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_MAX);

            /* Display the MAX function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_MAX, true);
            // Function-style operations use the preposition layout, with the function name in
            // front of the operands.
            ChangeFocus(FUNC_POS.PREPOSITION);
        }

        /// <summary>
        /// Set the calculation type as the min function.
        /// </summary>
        private void OnClick_FORMULA_MIN(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_MIN);

            /* Display the MIN function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_MIN, true);
            ChangeFocus(FUNC_POS.PREPOSITION);
        }

        /// <summary>
        /// Set the calculation type as the matching function.
        /// </summary>
        private void OnClick_FORMULA_FIT(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_FIT);

            /* Display the FIT function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_FIT, true);
            ChangeFocus(FUNC_POS.CENTER);
        }

        /// <summary>
        /// Set the calculation type as the N point before function.
        /// </summary>
        private void OnClick_FORMULA_BEF(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_BEF);

            /* Display the N point before function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_BEF, true);
            ChangeFocus(FUNC_POS.PREPOSITION);
        }

        /// <summary>
        /// Set the calculation type as the mean function.
        /// </summary>
        private void OnClick_FORMULA_AVE(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_AVE);

            /* Display the mean function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_AVE, true);
            ChangeFocus(FUNC_POS.PREPOSITION);
        }

        /// <summary>
        /// Set the calculation type as the moving average function.
        /// </summary>
        private void OnClick_FORMULA_MOV(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_MOV);

            /* Display the moving average function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_MOV, true);
            ChangeFocus(FUNC_POS.PREPOSITION);
        }

        /// <summary>
        /// Set the calculation type as the MAD function.
        /// </summary>
        private void OnClick_FORMULA_MAD(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_MAD);

            /* Display the MAD function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_MAD, false);
            // Passing false disables and clears value2, because this operation takes only one
            // operand.
            ChangeFocus(FUNC_POS.PREPOSITION);
        }

        /// <summary>
        /// Set the calculation type as the median moving function.
        /// </summary>
        private void OnClick_FORMULA_RMD(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_RMD);

            /* Display the median moving function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_RMD, false);
            ChangeFocus(FUNC_POS.PREPOSITION);

        }

        /// <summary>
        /// Set the calculation type as the deviation function.
        /// </summary>
        private void OnClick_FORMULA_DIF(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_DIF);

            /* Display the deviation function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_DIF, false);
            ChangeFocus(FUNC_POS.PREPOSITION);

        }

        /// <summary>
        /// Set the calculation type as the before function.
        /// </summary>
        private void OnClick_FORMULA_PRE(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_PRE);

            /* Display the before function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_PRE, true);
            ChangeFocus(FUNC_POS.CENTER);

        }

        /// <summary>
        /// Set the calculation type as the remains function.
        /// </summary>
        private void OnClick_FORMULA_REM(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_REM);

            /* Display the remains function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_REM, true);
            ChangeFocus(FUNC_POS.CENTER);

        }

        /// <summary>
        /// Set the calculation type as the output function.
        /// </summary>
        private void OnClick_FORMULA_VALU(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_VALU);

            /* Display the output function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_VALU, true);
            ChangeFocus(FUNC_POS.CENTER);

        }

        /// <summary>
        /// Set the calculation type as the skip function.
        /// </summary>
        private void OnClick_FORMULA_SKIP(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_SKIP);

            /* Display the skip function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_SKIP, false);
            ChangeFocus(FUNC_POS.PREPOSITION);
        }

        /// <summary>
        /// Set the calculation type as the interval function.
        /// </summary>
        private void OnClick_FORMULA_INT(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_INT);

            /* Display the interval function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_INT, false);
            ChangeFocus(FUNC_POS.PREPOSITION);
        }

        /// <summary>
        /// Set the calculation type as the FIFO function.
        /// </summary>
        private void OnClick_FORMULA_FIFO(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_FIFO);

            /* Display the FIFO function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_FIFO, false);
            ChangeFocus(FUNC_POS.PREPOSITION);
        }

        /// <summary>
        /// Set the calculation type as the selection function.
        /// </summary>
        private void OnClick_FORMULA_SELECT(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_SELECT);

            /* Display the selection function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_SELECT, false);
            ChangeFocus(FUNC_POS.PREPOSITION);
        }

        /// <summary>
        /// Set the calculation type as the event flag function.
        /// </summary>
        private void OnClick_FORMULA_EVENTFLAG(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_EVENTFLAG);

            /* Display the event flag function on the screen. */
            SetFormulaType(Resource_FormFormulaDetail.TXT_OPERATION_EVENTFLAG, true);
            ChangeFocus(FUNC_POS.CENTER);
        }

        /// <summary>
        /// Adds a new formula item or overwrites the selected one.
        /// </summary>
        private void AddItem_Click(object sender, EventArgs e)
        {
            /* Log afterpressing */
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_ADD);

            Formula fortemp;
            List<DispPatternName> ds;
            decimal tmpValue1;
            decimal tmpValue2;
            int index;
            List<string> ls;
            int loop;
            // Looks up value2's text among the display names returned for value1.
            Predicate<DispPatternName> match = SearchPattern_TEXT_VALUE2_FORMULA;

            // If interpretation type is not specified, it returns to the user an error
            if ((this.TEXT_FORMULA_TYPE.Text.Equals(""))
                || (this.TEXT_VALUE1_FORMULA.Text.Equals(""))
                || ((this.TEXT_VALUE2_FORMULA.Enabled.Equals(true)) && (this.TEXT_VALUE2_FORMULA.Text.Equals(""))))
            {
                // Value2 may stay empty only while it is disabled, which means the selected
                // function takes a single operand.
                LogManager.ERROR(Resource_FormFormulaDetail.ErrFormulaRegister);
                MessageBox.Show(Resource_FormFormulaDetail.ErrFormulaRegister
                                , Resource_FormFormulaDetail.ErrString
                                , MessageBoxButtons.OK
                                , System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // Other than the new addition can overwrite registration
            if ((this.LisBox_FORMULA.Items.Count >= 20) && (this.COMB_ITEM_NUM.SelectedIndex == (this.COMB_ITEM_NUM.Items.Count - 1)))
            {
                // At most 20 steps can exist. At the limit, existing steps can still be
                // overwritten, but the new-step entry is refused.
                LogManager.ERROR(Resource_FormFormulaDetail.ErrFormulaTooMuch);
                MessageBox.Show(Resource_FormFormulaDetail.ErrFormulaTooMuch
                                , Resource_FormFormulaDetail.ErrString
                                , MessageBoxButtons.OK
                                , System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            ds = new List<DispPatternName>();

            // If the item number was the newly created, to create a new Formula of items List
            if (this.COMB_ITEM_NUM.SelectedIndex.Equals(this.COMB_ITEM_NUM.Items.Count - 1))
            {
                // The new step is appended at the end of the list, so its list index matches the
                // combo index that was just selected.
                fortemp = new Formula();
                this.forList.list.Add(fortemp);
                /* Item number selection combo box are required to registered already forList.list number after and  */
                this.COMB_ITEM_NUM.Items.Add(strTextFormula + (this.COMB_ITEM_NUM.Items.Count + 1));
            }
            else
            {
                fortemp = this.forList.list[this.COMB_ITEM_NUM.SelectedIndex];
            }

            // To save the value of the setting to an object
            fortemp.function = this.formulaControlUtil.ConvertCodeToFunc[this.TEXT_FORMULA_TYPE.Text];
            // A numeric operand is stored as an immediate value and data1 is cleared. A text
            // operand is stored by name and its immediate value is set to 0. Exactly one of the
            // two is meaningful.
            if (decimal.TryParse(this.TEXT_VALUE1_FORMULA.Text, out tmpValue1))
            {
                fortemp.immediate_value1 = tmpValue1;
                fortemp.data1 = null;
            }
            else
            {
                fortemp.data1 = this.TEXT_VALUE1_FORMULA.Text;
                fortemp.immediate_value1 = 0;
                // The display patterns of a named value1 are fetched here so that value2 can be
                // resolved against them below.
                this.formMain.GetDispPatternInfoList(fortemp.data1, ref ds);
            }

            // Save to the object
            if (decimal.TryParse(this.TEXT_VALUE2_FORMULA.Text, out tmpValue2))
            {
                fortemp.immediate_value2 = tmpValue2;
                fortemp.data2 = null;
            }
            else
            {
                // If value2 is one of value1's display names, that name's numeric value is stored
                // instead of the text. When the step is reselected, the name is shown again
                // through SearchPattern_Attribute_Value.
                index = ds.FindIndex(match);
                if (index >= 0)
                {
                    fortemp.immediate_value2 = (decimal)ds[index].value;
                    fortemp.data2 = null;
                }
                else
                {
                    fortemp.data2 = this.TEXT_VALUE2_FORMULA.Text;
                    fortemp.immediate_value2 = 0;
                }
            }

            /* Display the selected function in the router list */
            ls = this.formulaControlUtil.ResistLstBoxFormulaList(this.forList, this.strTextFormula, this.formMain);
            LisBox_FORMULA.Items.Clear();
            for (loop = 0; loop < ls.Count; loop++)
            {
                LisBox_FORMULA.Items.Add(ls[loop]);
            }

            // Moves back to the new-step slot. The selection-change handler then clears the inputs
            // for the next step.
            this.COMB_ITEM_NUM.SelectedIndex = this.COMB_ITEM_NUM.Items.Count - 1;

            // The initialize button is enabled here because the handler that just ran leaves the
            // new-step slot selected.
            this.InitializeButton.Enabled = true;
        }

        /// <summary>
        /// Function list of changes.
        /// </summary>
        private void COMB_ITEM_NUM_SelectedIndexChanged(object sender, EventArgs e)
        {
            /* Log modify before */
            LogManager.INFO(Resource_FormFormulaDetail.Log_selectIndexChange_COMB_ITEM_NUM + COMB_ITEM_NUM.SelectedItem);
            FUNC_POS temp;
            List<DispPatternName> ds;
            Predicate<DispPatternName> match = SearchPattern_Attribute_Value;
            //デフォルトコンストラクタの呼び出し
            ds = new List<DispPatternName>();

            /* Set the preceding items to the user data list */
            this.DataList_UserDetail.Items.Clear();
            for (int loop = 0; loop < COMB_ITEM_NUM.SelectedIndex; loop++)
            {
                this.DataList_UserDetail.Items.Add(strTextFormula + (loop + 1));
            }

            // The last entry is the new-step slot, so all inputs are reset instead of being loaded
            // from the list.
            if (COMB_ITEM_NUM.SelectedIndex == COMB_ITEM_NUM.Items.Count - 1)
            {
                /* Initialize each of the textbox and operation setting item */
                TEXT_FORMULA_TYPE.Text = "";
                TEXT_VALUE1_FORMULA.Text = "";
                TEXT_VALUE2_FORMULA.Text = "";
                TEXT_VALUE2_FORMULA.BackColor = System.Drawing.SystemColors.Window;
                TEXT_VALUE2_FORMULA.Enabled = true;
                ChangeFocus(TEXT_FOCUS.TEXT_FOCUS_FUNC);
                ChangeFocus(FUNC_POS.PREPOSITION);
            }
            else
            {
                bool flag = false;
                /* Get the operation type and interpreting mode */
                temp = formulaControlUtil.ConvertFuncToPos[forList.list[COMB_ITEM_NUM.SelectedIndex].function];
                // The layout is applied before the code text is set. The second identical call
                // after it leaves the result unchanged.
                ChangeFocus(temp);
                TEXT_FORMULA_TYPE.Text = formulaControlUtil.ConvertFuncToCode[forList.list[COMB_ITEM_NUM.SelectedIndex].function];
                ChangeFocus(formulaControlUtil.ConvertFuncToPos[forList.list[COMB_ITEM_NUM.SelectedIndex].function]);

                /* Set the value1 operation settings */
                if (forList.list[COMB_ITEM_NUM.SelectedIndex].data1 == null)
                {
                    TEXT_VALUE1_FORMULA.Text = forList.list[COMB_ITEM_NUM.SelectedIndex].immediate_value1.ToString();
                }
                else
                {
                    TEXT_VALUE1_FORMULA.Text = forList.list[COMB_ITEM_NUM.SelectedIndex].data1;
                    this.formMain.GetDispPatternInfoList(forList.list[COMB_ITEM_NUM.SelectedIndex].data1, ref ds);
                    // The flag records that value1 names data with display patterns. In that case
                    // a null data2 means value2 was stored as a pattern value and must be shown by
                    // its name.
                    if (ds.Count > 0) { flag = true; }
                }

                /* Set the value2 the operation settings */
                if (forList.list[COMB_ITEM_NUM.SelectedIndex].data2 == null)
                {
                    if (flag)
                    {
                        int index = ds.FindIndex(match);
                        if (index >= 0)
                        {
                            TEXT_VALUE2_FORMULA.Text = ds[index].name;
                        }
                        else
                        {
                            // If no pattern has the stored value, value2 is left empty rather than
                            // shown as a raw number.
                            TEXT_VALUE2_FORMULA.Text = "";
                        }
                    }
                    else
                    {
                        TEXT_VALUE2_FORMULA.Text = forList.list[COMB_ITEM_NUM.SelectedIndex].immediate_value2.ToString();
                    }
                }
                else
                {
                    TEXT_VALUE2_FORMULA.Text = forList.list[COMB_ITEM_NUM.SelectedIndex].data2;
                }

                /* Change the filled based on whether value1 of the operation to use */
                bool ret = formulaControlUtil.ConvertFuncToValue2IsEnable[forList.list[COMB_ITEM_NUM.SelectedIndex].function];
                if (ret)
                {
                    TEXT_VALUE2_FORMULA.Enabled = true;
                    TEXT_VALUE2_FORMULA.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    TEXT_VALUE2_FORMULA.Enabled = false;
                    TEXT_VALUE2_FORMULA.BackColor = System.Drawing.Color.LightGray;
                    TEXT_VALUE2_FORMULA.Text = "";
                }
            }

            /* Change the status of buttons */
            if ((COMB_ITEM_NUM.Items.Count >= 3) && (COMB_ITEM_NUM.SelectedIndex < (COMB_ITEM_NUM.Items.Count - 2)))
            {
                /* Overwrite time of non effectiveness */
                InitializeButton.Enabled = false;
            }
            else
            {
                /* Additional time of valid */
                InitializeButton.Enabled = true;
            }
        }

        /// <summary>
        /// Edit formula list that is retained in the same search dialog
        /// </summary>
        /// <returns>FormulaList edited</returns>
        public FormulaList GetEditingFormula()
        {
            return this.forList;
        }

        /// <summary>
        /// Create or retrieve the label name
        /// </summary>
        /// <returns>リネム名</returns>
        public string GetLabelName()
        {
            return this.TEXT_FORMULA_LABEL.Text;
        }

        /// <summary>
        /// Get the results of the formula settings
        /// </summary>
        /// <returns>whether the operation formula is setted</returns>
        public bool GetResult()
        {
            return this.isExcute;
        }

        /// <summary>
        /// This method sets the calculation type and enables or disables value 2.
        /// </summary>
        private void SetFormulaType(string formulaType, bool isEnabled)
        {
            TEXT_FORMULA_TYPE.Text = formulaType;
            if (isEnabled)
            {
                TEXT_VALUE2_FORMULA.Enabled = true;
                TEXT_VALUE2_FORMULA.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                TEXT_VALUE2_FORMULA.Enabled = false;
                TEXT_VALUE2_FORMULA.BackColor = System.Drawing.Color.LightGray;
                TEXT_VALUE2_FORMULA.Text = "";
            }
            // After a function is picked, input continues at value1.
            ChangeFocus(TEXT_FOCUS.TEXT_FOCUS_VALUE1);
        }

        /// <summary>
        ///Output notification item name when focus in such as text
        /// </summary>
        private void ChangeFocus(TEXT_FOCUS focusTarget)
        {
            List<Controller.DispPatternName> tmpDispNames;
            string tmpString;
            int index;
            Predicate<Controller.DispPatternName> match = SearchPattern_Listbox;

            TEXT_FORMULA_TYPE.BackColor = System.Drawing.SystemColors.Window;
            TEXT_VALUE1_FORMULA.BackColor = System.Drawing.SystemColors.Window;
            // Value2 cannot take focus while it is disabled. The request falls back to none, which
            // locks all lists.
            if (TEXT_VALUE2_FORMULA.Enabled == true)
            {
                TEXT_VALUE2_FORMULA.BackColor = System.Drawing.SystemColors.Window;
            }
            else if (focusTarget == TEXT_FOCUS.TEXT_FOCUS_VALUE2)
            {
                focusTarget = TEXT_FOCUS.TEXT_FOCUS_NONE;
            }

            switch (focusTarget)
            {
                case TEXT_FOCUS.TEXT_FOCUS_FUNC:
                    TEXT_FORMULA_TYPE.BackColor = System.Drawing.Color.LightGreen;

                    DataList_UserDetail.BackColor = System.Drawing.Color.LightGray;
                    DataList_MaintenanceDetail.BackColor = System.Drawing.Color.LightGray;
                    ListBox_multiplevalue.BackColor = System.Drawing.Color.LightGray;

                    // SelectionMode.None makes a list ignore selection, so double-clicks cannot
                    // write into a value box while the function box has focus.
                    DataList_UserDetail.SelectionMode = SelectionMode.None;
                    DataList_MaintenanceDetail.SelectionMode = SelectionMode.None;
                    ListBox_multiplevalue.SelectionMode = SelectionMode.None;

                    TEXT_VALUE2_FORMULA.ReadOnly = false;
                    ListBox_multiplevalue.Items.Clear();
                    break;
                case TEXT_FOCUS.TEXT_FOCUS_VALUE1:
                    TEXT_VALUE1_FORMULA.BackColor = System.Drawing.Color.LightGreen;

                    DataList_UserDetail.BackColor = System.Drawing.SystemColors.Window;
                    DataList_MaintenanceDetail.BackColor = System.Drawing.SystemColors.Window;
                    ListBox_multiplevalue.BackColor = System.Drawing.Color.LightGray;

                    DataList_UserDetail.SelectionMode = SelectionMode.One;
                    DataList_MaintenanceDetail.SelectionMode = SelectionMode.One;
                    ListBox_multiplevalue.SelectionMode = SelectionMode.None;

                    TEXT_VALUE2_FORMULA.ReadOnly = false;
                    ListBox_multiplevalue.Items.Clear();
                    break;
                case TEXT_FOCUS.TEXT_FOCUS_VALUE2:
                    TEXT_VALUE2_FORMULA.BackColor = System.Drawing.Color.LightGreen;

                    /*  Get a DisPatternName list */
                    tmpDispNames = new List<DispPatternName>();
                    tmpString = TEXT_VALUE1_FORMULA.Text;

                    // Whether value1 names data with display patterns decides whether value2 is
                    // taken from the multiple-value list or from the data lists.
                    this.formMain.GetDispPatternInfoList(tmpString, ref tmpDispNames);

                    if (tmpDispNames.Count == 0)
                    {
                        DataList_UserDetail.BackColor = System.Drawing.SystemColors.Window;
                        DataList_MaintenanceDetail.BackColor = System.Drawing.SystemColors.Window;
                        ListBox_multiplevalue.BackColor = System.Drawing.Color.LightGray;

                        DataList_UserDetail.SelectionMode = SelectionMode.One;
                        DataList_MaintenanceDetail.SelectionMode = SelectionMode.One;
                        ListBox_multiplevalue.SelectionMode = SelectionMode.None;

                        TEXT_VALUE2_FORMULA.ReadOnly = false;
                        ListBox_multiplevalue.Items.Clear();
                    }
                    else
                    {
                        // Value2 text that is not among value1's pattern names is cleared, because
                        // in this mode only those names are valid.
                        if (tmpDispNames.FindIndex(match) < 0)
                        {
                            // if non exist switch the display, deletes the setting
                            TEXT_VALUE2_FORMULA.Text = "";
                        }

                        DataList_UserDetail.BackColor = System.Drawing.Color.LightGray;
                        DataList_MaintenanceDetail.BackColor = System.Drawing.Color.LightGray;
                        ListBox_multiplevalue.BackColor = System.Drawing.SystemColors.Window;

                        DataList_UserDetail.SelectionMode = SelectionMode.None;
                        DataList_MaintenanceDetail.SelectionMode = SelectionMode.None;
                        ListBox_multiplevalue.SelectionMode = SelectionMode.One;

                        // Value2 becomes read-only in pattern mode, so it can be set only by
                        // double-clicking the multiple-value list.
                        TEXT_VALUE2_FORMULA.ReadOnly = true;
                        ListBox_multiplevalue.Items.Clear();
                        for (index = 0; index < tmpDispNames.Count(); index++)
                        {
                            ListBox_multiplevalue.Items.Add(tmpDispNames[index].name);
                        }
                    }

                    break;
                default:

                    DataList_UserDetail.BackColor = System.Drawing.Color.LightGray;
                    DataList_MaintenanceDetail.BackColor = System.Drawing.Color.LightGray;
                    ListBox_multiplevalue.BackColor = System.Drawing.Color.LightGray;

                    DataList_UserDetail.SelectionMode = SelectionMode.None;
                    DataList_MaintenanceDetail.SelectionMode = SelectionMode.None;
                    ListBox_multiplevalue.SelectionMode = SelectionMode.None;

                    TEXT_VALUE2_FORMULA.ReadOnly = false;
                    break;
            }

            // The effective target is stored here, after any fallback to none.
            this.textFocus = focusTarget;
        }


        /// <summary>
        /// Labeled value of the former and latter
        /// </summary>
        private void ChangeFocus(FUNC_POS focusFUNC)
        {
            if (focusFUNC == FUNC_POS.PREPOSITION)
            {
                // Only Location is applied here, so the width and height of 0 have no effect. The
                // function box below uses All, so it is resized as well.
                TEXT_VALUE1_LABEL.SetBounds(208, 212, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_VALUE1_LABEL_NOTATION.Visible = true;
                TEXT_VALUE2_LABEL.SetBounds(408, 212, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_VALUE1_LABEL_EXPLANATION.SetBounds(141, 199, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_VALUE2_LABEL_EXPLANATION.SetBounds(250, 199, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_VALUE3_LABEL_EXPLANATION.SetBounds(350, 199, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_FORMULA_TYPE.SetBounds(115, 212, 95, 19, System.Windows.Forms.BoundsSpecified.All);
                TEXT_VALUE1_FORMULA.SetBounds(229, 213, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_VALUE2_FORMULA.SetBounds(328, 213, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_FORMULA_TYPE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            }
            else if (focusFUNC == FUNC_POS.CENTER)
            {
                TEXT_VALUE1_LABEL.SetBounds(112, 212, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_VALUE1_LABEL_NOTATION.Visible = false;
                TEXT_VALUE2_LABEL.SetBounds(353, 212, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_VALUE1_LABEL_EXPLANATION.SetBounds(218, 199, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_VALUE2_LABEL_EXPLANATION.SetBounds(149, 199, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_VALUE3_LABEL_EXPLANATION.SetBounds(295, 199, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_FORMULA_TYPE.SetBounds(220, 212, 40, 19, System.Windows.Forms.BoundsSpecified.All);
                TEXT_VALUE1_FORMULA.SetBounds(128, 213, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_VALUE2_FORMULA.SetBounds(273, 213, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
                TEXT_FORMULA_TYPE.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            }

        }
        /// <summary>
        /// KeyPress for value1
        ///　TEXTBOXで入力可能な文字を限定する
        /// その１
        /// 　○ 0-9の数字
        /// 　○ BackSpaceキーの入力を許可
        ///    リターン押されたら、OKBOXイベントが処理されるため
        /// 　○ マイナス入力許可
        /// 　○ 小数点入力許可
        /// 
        /// </summary>
        private void KeyPress_Value1(object sender, KeyPressEventArgs e)
        {
            //入力できる文字
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\x08'
                || e.KeyChar == '-' || e.KeyChar == CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0])
            {
                e.Handled = false;
                return;
            }

            //入力できない文字
            e.Handled = true;
        }


        /// <summary>
        /// KeyPress for value2
        /// テキストボックスに入力される値を制限する
        /// 　○　0-9の数字
        /// 　○ BackSpaceキーの入力を許可  リターン押されたら、OKBOXイベントが処理されるため
        /// 　○　マイナス入力許可
        /// 　○　小数点入力許可
        /// 
        /// </summary>
        private void KeyPress_Value2(object sender, KeyPressEventArgs e)
        {
            //入力できる文字
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\x08'
                 || e.KeyChar == '-' || e.KeyChar == CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0])
            {
                e.Handled = false;
                return;
            }

            //入力できない文字
            e.Handled = true;
        }

        /// <summary>
        /// Event_Validating設定
        /// TEXT_VALUE2_FORMULA、TEXT_VALUE1_FORMULAからフォーカスが離れる時
        /// TEXT_VALUE2_FORMULA、TEXT_VALUE1_FORMULAに入力された値が正しいか判定する
        /// </summary>
        private void Validated_Value(object sender, EventArgs e)
        {
            Validated_Data(TEXT_VALUE1_FORMULA);
            Validated_Data(TEXT_VALUE2_FORMULA);
        }

        /// <summary>
        /// 入力された値が正しいか判定する
        /// </summary>
        private void Validated_Data(TextBox myBox)
        {
            double a;
            int loop;
            List<DispPatternName> ds;
            string value = myBox.Text.ToString();

            // This check parses as double, while AddItem parses as decimal. Text accepted here can
            // still be stored by name if it does not parse as decimal.
            if (double.TryParse(value, out a))
            {
                //正しい場合
                return;
            }
            //メンテデータの判定
            for (loop = 0; loop < DataList_MaintenanceDetail.Items.Count; loop++)
            {
                if (value.Equals(DataList_MaintenanceDetail.Items[loop]))
                {
                    //正しい場合
                    return;
                }
            }

            //ユーザーデータの判定
            for (loop = 0; loop < DataList_UserDetail.Items.Count; loop++)
            {
                if (value.Equals(DataList_UserDetail.Items[loop]))
                {
                    //正しい場合
                    return;
                }
            }

            // Value1's display pattern names are accepted only in value2.
            if (myBox == TEXT_VALUE2_FORMULA)
            {
                //演算結果対象の判定
                ds = new List<DispPatternName>();
                ds.Clear();

                this.formMain.GetDispPatternInfoList(TEXT_VALUE1_FORMULA.Text, ref ds);
                for (loop = 0; loop < ds.Count; loop++)
                {
                    if (value.Equals(ds[loop].name))
                    {
                       return;
                    }
                }
            }
            //メンテデータ、ユーザーデータ、演算結果対象にも該当しない場合
            myBox.Text = "";
        }

        /// <summary>
        /// Clears the input and removes the last added item when it is selected.
        /// </summary>
        private void InitializeButton_Click(object sender, EventArgs e)
        {
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_InitializeButton);

            // A step is removed only when the last existing step is selected (SelectedIndex + 2 ==
            // Items.Count). On the new-step slot, this button only clears the inputs.
            if (COMB_ITEM_NUM.SelectedIndex + 2 == COMB_ITEM_NUM.Items.Count)
            {
                // The list box, the step list and the combo box are each shortened by one, which
                // keeps the combo box one entry longer than the list.
                LisBox_FORMULA.Items.RemoveAt(COMB_ITEM_NUM.SelectedIndex);
                this.forList.list.RemoveAt(this.forList.list.Count - 1);
                COMB_ITEM_NUM.Items.RemoveAt(COMB_ITEM_NUM.Items.Count - 1);
            }

            TEXT_FORMULA_TYPE.Text = "";
            TEXT_VALUE1_FORMULA.Text = "";
            TEXT_VALUE2_FORMULA.Text = "";
            TEXT_VALUE2_FORMULA.Enabled = true;
            ChangeFocus(TEXT_FOCUS.TEXT_FOCUS_FUNC);
            ChangeFocus(FUNC_POS.PREPOSITION);
        }

        /// <summary>
        /// MouseClick
        /// 演算種別ボックスをクリックすると、選択する状態に設定する
        /// </summary>
        private void TEXT_FORMULA_TYPE_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            LogManager.INFO(Resource_FormFormulaDetail.Log_entered_FORMULA_TYPE);
            ChangeFocus(TEXT_FOCUS.TEXT_FOCUS_FUNC);
        }
        /// <summary>
        /// SelectedIndexChanged_LisBox_FORMULA
        /// リストボックスをクリックすると、該当する項目番号を選択する
        /// </summary>
        private void SelectedIndexChanged_LisBox_FORMULA(object sender, EventArgs e)
        {
            // ClearSelected raises this event again with index -1, and this check ignores that
            // call.
            if (LisBox_FORMULA.SelectedIndex != -1)
            {
                LogManager.INFO(Resource_FormFormulaDetail.Log_selectIndexChange_FORMULA_LIST + LisBox_FORMULA.SelectedIndex);
                // List box rows match combo indexes one to one, because both are built from
                // forList.list in the same order.
                COMB_ITEM_NUM.SelectedIndex = LisBox_FORMULA.SelectedIndex;

                LisBox_FORMULA.ClearSelected();
            }
        }

        /// <summary>
        ///　Registers the current formula as a user preset
        /// </summary>
        private void OnClick_Register_UserPreset(object sender, EventArgs e)
        {
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_user_preset_register);
            // An empty chain cannot be saved as a preset.
            if (this.forList.list.Count == 0)
            {
                LogManager.ERROR(Resource_FormFormulaDetail.ErrUserPresetResisterNoFormula);
                MessageBox.Show(Resource_FormFormulaDetail.ErrUserPresetResisterNoFormula
                            , Resource_FormFormulaDetail.ErrString
                            , MessageBoxButtons.OK
                            , System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            //ラベルを獲得
            this.forList.label = TEXT_FORMULA_LABEL.Text;

            //認可する動作
            Constants.Result ret = this.formMain.AuthorizeFormula(this.forList);
            // The same authorization as OK is required before saving, so a chain that cannot be
            // confirmed is never stored as a preset.
            if (ret != Constants.Result.OK)
            {
                LogManager.ERROR(Resource_FormFormulaDetail.ErrUserPresetResisterAuthErr);
                MessageBox.Show(Resource_FormFormulaDetail.ErrUserPresetResisterAuthErr
                           , Resource_FormFormulaDetail.ErrString
                           , MessageBoxButtons.OK
                           , System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // Register the user preset
            ret = this.formMain.SetNewUserPreset(this.forList);
            if (ret == Constants.Result.OK)
            {
                COMB_USERPRESET.Items.Add(TEXT_FORMULA_LABEL.Text);

                // Index 0 is the none entry and is not counted, so the button is disabled once 30
                // presets exist.
                if (COMB_USERPRESET.Items.Count - 1 >= 30)
                {
                    BTN_USERPRESET_REGISTER.Enabled = false;
                }

                LogManager.INFO(Resource_FormFormulaDetail.OKUserPresetResister);
                MessageBox.Show(Resource_FormFormulaDetail.OKUserPresetResister
                               , Resource_FormFormulaDetail.OKString
                               , MessageBoxButtons.OK
                               , System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
            {
                LogManager.ERROR(Resource_FormFormulaDetail.ErrUserPresetResisterErr);
                MessageBox.Show(Resource_FormFormulaDetail.ErrUserPresetResisterErr
                               , Resource_FormFormulaDetail.ErrString
                               , MessageBoxButtons.OK
                               , System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///　Deletes the selected user preset
        /// </summary>
        private void OnClick_Delete_UserPreset(object sender, EventArgs e)
        {
            LogManager.INFO(Resource_FormFormulaDetail.Log_press_button_user_preset_delete);

            // Index 0 is the none entry. It is not a stored preset and cannot be deleted.
            if (COMB_USERPRESET.SelectedIndex == 0)
            {
                //Noneが削除できない
                LogManager.ERROR(Resource_FormFormulaDetail.ErrUserPresetDelete);
                MessageBox.Show(Resource_FormFormulaDetail.ErrUserPresetDelete
                            , Resource_FormFormulaDetail.ErrString
                            , MessageBoxButtons.OK
                            , System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // Delete the user preset
            Constants.Result ret = this.formMain.DeleteUserPreset(COMB_USERPRESET.SelectedIndex - 1);
            if (ret == Constants.Result.OK)
            {
                int deleteIndex = COMB_USERPRESET.SelectedIndex;
                // The selection moves to the none entry before the item is removed, so the combo
                // never points at the removed item.
                COMB_USERPRESET.SelectedIndex = 0;
                COMB_USERPRESET.Items.RemoveAt(deleteIndex);
                // One preset was just removed, so the count is below the 30 limit again.
                BTN_USERPRESET_REGISTER.Enabled = true;
                
                LogManager.INFO(Resource_FormFormulaDetail.OKUserPresetDelete);
                MessageBox.Show(Resource_FormFormulaDetail.OKUserPresetDelete
                               , Resource_FormFormulaDetail.OKString
                               , MessageBoxButtons.OK
                               , System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        ///DataList_UserDetail
        ///選ばれたら、ログを出力する
        /// </summary>
        private void SelectedIndexChanged_UserDetail(object sender, EventArgs e)
        {
            if (DataList_UserDetail.SelectedIndex >= 0)
            {
                LogManager.INFO(Resource_FormFormulaDetail.Log_selectIndexChange_USER_DETAIL1
                    + DataList_UserDetail.SelectedItem.ToString()+ Resource_FormFormulaDetail.Log_selectIndexChange_USER_DETAIL2);
            }

        }

        /// <summary>
        ///TEXT_FORMULA_LABEL
        ///チャージされたら、ログを出力する
        /// </summary>
        private void TextChanged_TEXT_FORMULA_LABEL(object sender, EventArgs e)
        {
            LogManager.INFO(Resource_FormFormulaDetail.Log_selectIndexChange_FORMULA_LABEL + TEXT_FORMULA_LABEL.Text);
        }

        /// <summary>
        ///COMB_USERPRESET
        ///リストボックスをクリックすると、ログを出力する
        /// </summary>
        private void SelectedIndexChanged_COMB_USERPRESET(object sender, EventArgs e)
        {
            LogManager.INFO(Resource_FormFormulaDetail.Log_selectIndexChange_COMB_USERPRESET + COMB_USERPRESET.SelectedItem);
        }

        /// <summary> 
        ///ListBox_multiplevalue
        ///リストボックスをダブルクリックすると、
        ///ListBox_multiplevalueで選択されたデータを値に設定する
        /// </summary>
        private void DoubleClick_ListBox_multiplevalue(object sender, EventArgs e)
        {
            setJudgementBaseItemID(ListBox_multiplevalue);
        }

        /// <summary>
        /// ﾀﾞｲｱﾛｸﾞｱｲﾃﾑ値の判定
        /// </summary>
        private bool SearchPattern_TEXT_VALUE2_FORMULA(DispPatternName tmpObj)
        {
           return tmpObj.name == TEXT_VALUE2_FORMULA.Text;
        }

        /// <summary>
        ///属性値の判定
        /// </summary>
        private bool SearchPattern_Attribute_Value(DispPatternName tmpObj)
        {
            // This reads the step selected at the time of the call, so it is only valid while
            // COMB_ITEM_NUM points at an existing step.
            return (decimal)tmpObj.value == this.forList.list[COMB_ITEM_NUM.SelectedIndex].immediate_value2;
        }

        /// <summary>
        ///ListBox_multiplevalueの判定
        /// </summary>
        private bool SearchPattern_Listbox(DispPatternName tmpObj)
        {
            return tmpObj.name == TEXT_VALUE2_FORMULA.Text;
        }
    }
}
