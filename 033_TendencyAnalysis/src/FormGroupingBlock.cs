/*
 * Shows a window of toggle buttons, one for each block-list entry that also has an address, so the
 * user can assign blocks to one group index. The constructor sets each button from the block's
 * current owner: checked if it is owned by this index, free if the value is -1, and disabled and
 * darkened if another group owns it. OK or Cancel sets a flag that getResult returns.
 * getBlockAssign writes the button states back into a caller's assignment list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TendencyAnalysis
{
  /// <summary>
  /// 個別アドレスの割り当て画面のクラスを提供します。
  /// </summary>
  public class FormGroupingBlock : Form
  {
    private IContainer components;
    private Button buttonOK;
    private Button buttonCancel;
    private Panel block;
    /// <summary>
    /// One slot per block-list entry. Slots at or beyond the address count never get a button and
    /// stay null, which is why getBlockAssign checks for null.
    /// </summary>
    private CheckBox[] methodCheckBox;
    /// <summary>
    /// OK sets this true and Cancel sets it false. It keeps its default of false if the window
    /// closes any other way.
    /// </summary>
    private bool result_flag;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(FormGroupingBlock));
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.block = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // buttonOK
      // 
      resources.ApplyResources(this.buttonOK, global::TendencyAnalysis.Properties.Resource_FormGroupingWeekday.FormOKButton);
      this.buttonOK.Name = global::TendencyAnalysis.Properties.Resource_FormGroupingWeekday.FormOKButton;
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      resources.ApplyResources(this.buttonCancel, global::TendencyAnalysis.Properties.Resource_FormGroupingWeekday.FormCancelButton);
      this.buttonCancel.Name = global::TendencyAnalysis.Properties.Resource_FormGroupingWeekday.FormCancelButton;
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // block
      // 
      resources.ApplyResources(this.block, global::TendencyAnalysis.Properties.Resource_FormGroupingBlock.FormBlock);
      this.block.Name = global::TendencyAnalysis.Properties.Resource_FormGroupingBlock.FormBlock;
      // 
      // FormGroupingBlock
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.block);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.Name = global::TendencyAnalysis.Properties.Resource_FormGroupingBlock.FormBlockName;
      this.ResumeLayout(false);
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public FormGroupingBlock(FormGroupingParam formGroupingParam, int index, List<int> blockList)
    {
      this.InitializeComponent();
      this.StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = false;
      MaximizeBox = false;
      FormBorderStyle = FormBorderStyle.FixedSingle;
      // Sized from blockList, not from the address list, so it can have more slots than there are
      // buttons.
      methodCheckBox = new CheckBox[blockList.Count];

      for (int i = 0; i < blockList.Count; i++)
      {
        if (i < formGroupingParam.addressList.Count())
        {
          //green
          byte r = 128, g = 255, b = 128;

          this.methodCheckBox[i] = new CheckBox();
          this.methodCheckBox[i].Appearance = Appearance.Button;
          this.methodCheckBox[i].BackColor = SystemColors.ControlLight;
          this.methodCheckBox[i].FlatAppearance.BorderSize = 0;
          this.methodCheckBox[i].FlatAppearance.CheckedBackColor = Color.FromArgb(r, g, b);
          this.methodCheckBox[i].FlatStyle = FlatStyle.Flat;
          // Lays the buttons out ten to a row, 75 px apart, with rows 28 px apart. For example, i
          // = 13 lands at (12 + 3*75, 2 + 1*28) = (237, 30).
          this.methodCheckBox[i].Location = new Point(12 + ((i % 10) * 75), 2 + ((i / 10) * 28));
          this.methodCheckBox[i].Size = new Size(64, 22);
          this.methodCheckBox[i].TextAlign = ContentAlignment.MiddleCenter;
          this.methodCheckBox[i].Text = formGroupingParam.addressList[i].ToString();

          this.methodCheckBox[i].UseVisualStyleBackColor = false;
          this.block.Controls.Add(this.methodCheckBox[i]);

          // blockList holds the owning group index for each block, and -1 marks a free block. Any
          // other value belongs to another group, so that button cannot be toggled here.
          if (blockList[i] == index)
          {
            this.methodCheckBox[i].Enabled = true;
            this.methodCheckBox[i].Checked = true;
          }
          else if (blockList[i] == -1)
          {
            this.methodCheckBox[i].Enabled = true;
            this.methodCheckBox[i].BackColor = SystemColors.ControlLight;
          }
          else
          {
            this.methodCheckBox[i].Enabled = false;
            this.methodCheckBox[i].BackColor = SystemColors.ControlDark;
          }
        }
      }
    }

    /// <summary>
    /// OK押下時のイベントハンドラです。
    /// </summary>
    private void buttonOK_Click(object sender, EventArgs e)
    {
      this.result_flag = true;
      this.Close();
    }

    /// <summary>
    /// キャンセル押下時のイベントハンドラです。
    /// </summary>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
      this.result_flag = false;
      this.Close();
    }

    /// <summary>
    /// 結果を返します。
    /// </summary>
    public bool getResult()
    {
      return this.result_flag;
    }

    /// <summary>
    /// 割り当てたデータを返します。
    /// </summary>
    public void getBlockAssign(int index, List<int> blockAssignList)
    {
      // Walks the caller's list, whose length can differ from the button array. A checked button
      // gives this index, an enabled unchecked button gives -1, and a disabled button or null slot
      // leaves the entry unchanged. Example: with index 2 and entries {2, -1, 5}, if the user
      // unchecks the first and checks the second, the list becomes {-1, 2, 5}.
      for (int i = 0; i < blockAssignList.Count; i++)
      {
        if (i < methodCheckBox.Count() && methodCheckBox[i] != null)
        {
          if (methodCheckBox[i].Checked)
          {
            blockAssignList[i] = index;
          }
          else if (methodCheckBox[i].Enabled == true &&
              methodCheckBox[i].Checked == false)
          {
            blockAssignList[i] = -1;
          }
        }
      }
    }
  }
}
