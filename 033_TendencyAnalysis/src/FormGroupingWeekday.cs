/*
 * Shows seven toggle buttons, one per weekday, so the user can assign days to one group index.
 * Each day's value in the weekday array sets its button: this index gives a checked button, -1 a
 * free one, and any other value a disabled, darker one. The button size and position depend on the
 * current thread culture. getWeekdayAssign copies the button states back into a caller's array,
 * and getResult returns the flag that the two button handlers set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace TendencyAnalysis
{
  /// <summary>
  /// 曜日を選択する画面のクラスです。
  /// </summary>
  public class FormGroupingWeekday : Form {
    private IContainer components;
    private Button buttonOK;
    private Button buttonCancel;
    private Panel weekday;
    private CheckBox[] methodCheckBox;
    /// <summary>
    /// Stays false until one of the two button handlers assigns it.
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
      ComponentResourceManager resources = new ComponentResourceManager(typeof(FormGroupingWeekday));
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.weekday = new System.Windows.Forms.Panel();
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
      // weekday
      // 
      resources.ApplyResources(this.weekday, global::TendencyAnalysis.Properties.Resource_FormGroupingWeekday.FormWeekday);
      this.weekday.Name = global::TendencyAnalysis.Properties.Resource_FormGroupingWeekday.FormWeekday;
      // 
      // FormGroupingWeekday
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.weekday);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.Name = global::TendencyAnalysis.Properties.Resource_FormGroupingWeekday.FormWeekdayName;
      this.ResumeLayout(false);

    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public FormGroupingWeekday(int index, int[] weekdayList)
    {
      this.InitializeComponent();
      this.StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = false;
      MaximizeBox = false;
      FormBorderStyle = FormBorderStyle.FixedSingle;
      // Fixed at seven. weekdayList must have at least seven entries, or the indexing below throws
      // IndexOutOfRangeException.
      methodCheckBox = new CheckBox[7];

      for (int i = 0; i < 7; i++)
      {
        //green
        byte r = 128, g = 255, b = 128;

        this.methodCheckBox[i] = new CheckBox();
        this.methodCheckBox[i].Appearance = Appearance.Button;
        this.methodCheckBox[i].FlatAppearance.BorderSize = 0;
        this.methodCheckBox[i].FlatAppearance.CheckedBackColor = Color.FromArgb(r, g, b);
        this.methodCheckBox[i].FlatStyle = FlatStyle.Flat;
        this.methodCheckBox[i].TextAlign = ContentAlignment.MiddleCenter;
        // Cultures other than the two named in the resources get wider 70 px buttons that start at
        // x = 10; the two named cultures get 64 px buttons that start at x = 12. Both layouts step
        // 77 px, so the last button starts at 10 + 6*77 = 472 or at 12 + 6*77 = 474.
        if (Thread.CurrentThread.CurrentCulture.Name != Properties.Resource_FormGroupingWeekday.ja &&
            Thread.CurrentThread.CurrentCulture.Name != Properties.Resource_FormGroupingWeekday.zh_TW)
        {
          this.methodCheckBox[i].Location = new Point(10 + (i * 77), 12);
          this.methodCheckBox[i].Size = new Size(70, 22);
        }
        else
        {
          this.methodCheckBox[i].Location = new Point(12 + (i * 77), 12);
          this.methodCheckBox[i].Size = new Size(64, 22);
        }

        // Positions 0 to 6 take the day labels FormWeekDay1 to FormWeekDay7, in that order, from
        // the resources.
        switch (i)
        {
          case 0:
            this.methodCheckBox[i].Text = Properties.Resource_FormGroupingWeekday.FormWeekDay1;
            break;
          case 1:
            this.methodCheckBox[i].Text = Properties.Resource_FormGroupingWeekday.FormWeekDay2;
            break;
          case 2:
            this.methodCheckBox[i].Text = Properties.Resource_FormGroupingWeekday.FormWeekDay3;
            break;
          case 3:
            this.methodCheckBox[i].Text = Properties.Resource_FormGroupingWeekday.FormWeekDay4;
            break;
          case 4:
            this.methodCheckBox[i].Text = Properties.Resource_FormGroupingWeekday.FormWeekDay5;
            break;
          case 5:
            this.methodCheckBox[i].Text = Properties.Resource_FormGroupingWeekday.FormWeekDay6;
            break;
          case 6:
            this.methodCheckBox[i].Text = Properties.Resource_FormGroupingWeekday.FormWeekDay7;
            break;
        }

        this.methodCheckBox[i].UseVisualStyleBackColor = false;
        this.weekday.Controls.Add(this.methodCheckBox[i]);

        // Every button starts with the light background. Only the disabled case below replaces it
        // with the dark colour.
        this.methodCheckBox[i].BackColor = SystemColors.ControlLight;
        // A value of -2, like any index owned by another group, falls to the last branch and gives
        // a disabled, dark button.
        if (weekdayList[i] == index)
        {
          this.methodCheckBox[i].Enabled = true;
          this.methodCheckBox[i].Checked = true;
        }
        else if (weekdayList[i] == -1)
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

    /// <summary>
    /// 結果を返します。
    /// </summary>
    public bool getResult()
    {
      return this.result_flag;
    }

    /// <summary>
    /// OK押下時のイベントハンドラです。
    /// </summary>
    private void buttonOK_Click(object sender, EventArgs e)
    {
      this.result_flag = false;
      this.Close();
    }

    /// <summary>
    /// キャンセル押下時のイベントハンドラです。
    /// </summary>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
      this.result_flag = true;
      this.Close();
    }

    /// <summary>
    /// 割り当てたデータを返します。
    /// </summary>
    public void getWeekdayAssign(int index, int[] weekdayAssignList)
    {
      // Entries equal to -2 are skipped. Every other entry is rewritten from the button at the
      // same position: checked gives index, enabled and unchecked gives -1, and disabled keeps its
      // value. The array must have no more than seven entries, because each position reads the
      // matching button. Example: with index 1 and {1, -1, 3, -2, ...}, unchecking day 0 and
      // checking day 1 gives {-1, 1, 3, -2, ...}.
      for (int i = 0; i < weekdayAssignList.Count(); i++)
      {
        if (weekdayAssignList[i] != -2)
        {
          if (methodCheckBox[i].Checked)
          {
            weekdayAssignList[i] = index;
          }
          else if (methodCheckBox[i].Enabled == true &&
              methodCheckBox[i].Checked == false)
          {
            weekdayAssignList[i] = -1;
          }
        }
      }
    }
  }
}
