/*
 * Dialog for editing a list of chart display items. The caller fills ChartItemList before showing
 * it; Load hands that list to ChartItemFlexGrid and loads item 1 into ItemControl. Choosing a
 * number in ItemControl or clicking a grid row goes through UpdateData, which finds the grid
 * record with that number and either loads it into ItemControl or resets the control when there is
 * none. Apply checks ItemControl's record and passes it to the grid, and Delete removes the record
 * for the current number. OK copies the grid's list back into ChartItemList and closes with
 * DialogResult.OK, so callers should read the list only after an OK result.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using System.IO;
using DataAnalysisSupport.Controls;
using DataAnalysisSupport.Controls.FlexGrids;
using DataAnalysisSupport.Managers;

namespace DataAnalysisSupport.Forms
{
  /// <summary>
  /// 表示項目設定画面
  /// </summary>
  public class AddChartItemForm : AbstractForm
  {
    System.ComponentModel.IContainer components;
 
    #region WinForm Designer generated
    #region ControlName
    private System.Windows.Forms.Button ApplyButton;
    private System.Windows.Forms.Button DeleteButton;
    private DataAnalysisSupport.Controls.ChartItemControl ItemControl;
    private DataAnalysisSupport.Controls.FlexGrids.ChartItemFlexGrid ChartItemFlexGrid;
    private System.Windows.Forms.GroupBox GridGroup;
    private System.Windows.Forms.Button OKButton;
    private System.Windows.Forms.Button CancelButton;
    #endregion

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddChartItemForm));
      this.ApplyButton = new System.Windows.Forms.Button();
      this.DeleteButton = new System.Windows.Forms.Button();
      this.ItemControl = new DataAnalysisSupport.Controls.ChartItemControl();
      this.ChartItemFlexGrid = new DataAnalysisSupport.Controls.FlexGrids.ChartItemFlexGrid();
      this.GridGroup = new System.Windows.Forms.GroupBox();
      this.OKButton = new System.Windows.Forms.Button();
      this.CancelButton = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.ChartItemFlexGrid)).BeginInit();
      this.GridGroup.SuspendLayout();
      this.SuspendLayout();
      // 
      // ApplyButton
      // 
      resources.ApplyResources(this.ApplyButton, "ApplyButton");
      this.ApplyButton.Name = "ApplyButton";
      this.ApplyButton.UseVisualStyleBackColor = true;
      this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
      // 
      // DeleteButton
      // 
      resources.ApplyResources(this.DeleteButton, "DeleteButton");
      this.DeleteButton.Name = "DeleteButton";
      this.DeleteButton.UseVisualStyleBackColor = true;
      this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
      // 
      // ItemControl
      // 
      resources.ApplyResources(this.ItemControl, "ItemControl");
      this.ItemControl.Name = "ItemControl";
      this.ItemControl.ItemNoChanged += new System.EventHandler(this.ChartItemControl_ItemNoChanged);
      // 
      // ChartItemFlexGrid
      // 
      resources.ApplyResources(this.ChartItemFlexGrid, "ChartItemFlexGrid");
      this.ChartItemFlexGrid.Name = "ChartItemFlexGrid";
      this.ChartItemFlexGrid.Rows.Count = 11;
      this.ChartItemFlexGrid.Rows.DefaultSize = 18;
      this.ChartItemFlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
      this.ChartItemFlexGrid.CellClick += new System.EventHandler(this.ChartItemFlexGrid_CellClick);
      // 
      // GridGroup
      // 
      this.GridGroup.Controls.Add(this.ChartItemFlexGrid);
      resources.ApplyResources(this.GridGroup, "GridGroup");
      this.GridGroup.Name = "GridGroup";
      this.GridGroup.TabStop = false;
      // 
      // OKButton
      // 
      resources.ApplyResources(this.OKButton, "OKButton");
      this.OKButton.Name = "OKButton";
      this.OKButton.UseVisualStyleBackColor = true;
      this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
      // 
      // CancelButton
      // 
      resources.ApplyResources(this.CancelButton, "CancelButton");
      this.CancelButton.Name = "CancelButton";
      this.CancelButton.UseVisualStyleBackColor = true;
      this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
      // 
      // AddChartItemForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.GridGroup);
      this.Controls.Add(this.ItemControl);
      this.Controls.Add(this.CancelButton);
      this.Controls.Add(this.DeleteButton);
      this.Controls.Add(this.OKButton);
      this.Controls.Add(this.ApplyButton);
      this.MaximizeBox = false;
      this.Name = "AddChartItemForm";
      this.Load += new System.EventHandler(this.AddChartItemForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.ChartItemFlexGrid)).EndInit();
      this.GridGroup.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
    #region Properties

    /// <summary>
    /// 表示項目リスト
    /// </summary>
    public List<ChartItemFlexGrid.Record> ChartItemList { get; set; }

    #endregion

    #region Constructors & Finalizers

    /// <summary>コンストラクタ</summary>
    public AddChartItemForm()
    {
      // InitializeComponent must run first so the grid and item control exist. The empty list
      // means Load never passes null to the grid when the caller sets nothing.
      this.InitializeComponent();
      // 表示項目リスト
      this.ChartItemList = new List<ChartItemFlexGrid.Record>();
    }

    #endregion

    #region Events
    /// <summary>
    /// 読込時イベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void AddChartItemForm_Load(object sender, EventArgs e)
    {
      // グリッドに表示項目リストを設定
      this.ChartItemFlexGrid.SetList(this.ChartItemList);
      // 位置1のデータを登録
      this.UpdateData(1);
    }

    /// <summary>
    /// 適用ボタン
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ApplyButton_Click(object sender, EventArgs e)
    {
      LogManager.Trace("");
      ChartItemFlexGrid.Record record = this.ItemControl.GetData();
      // A null record stops the method with message E502 and leaves the grid unchanged.
      if (record == null)
      {
        MessageForm.Show(MessageForm.MessageCode.E502,"");
        return;
      }

      // The name is rejected with E403 if it contains any character that
      // Path.GetInvalidFileNameChars reports for the running system.
      if (record.Name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
      {
        MessageForm.Show(MessageForm.MessageCode.E403);
        return;
      }

      // グリッドに表示項目リストを設定
      List<ChartItemFlexGrid.Record> recordList = new List<ChartItemFlexGrid.Record>(); ;
      // Only this one record is handed to SetList, not the whole item list.
      recordList.Add(record);
      this.ChartItemFlexGrid.SetList(recordList);
    }

    /// <summary>
    ///  削除ボタン
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteButton_Click(object sender, EventArgs e)
    {
      // Deletes the record for ItemControl's current number, then calls Reset with that same
      // number, as UpdateData does when no record exists.
      this.ChartItemFlexGrid.DeleteData(this.ItemControl.GetRecordNo());
      this.ItemControl.Reset(this.ItemControl.GetRecordNo());
    }

    /// <summary>
    /// OKボタン
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OKButton_Click(object sender, EventArgs e)
    {
      LogManager.Trace("");
      // 表示項目リスト更新
      this.ChartItemList = this.ChartItemFlexGrid.GetList();
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    /// <summary>
    /// キャンセルボタン
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CancelButton_Click(object sender, EventArgs e)
    {
      LogManager.Trace("");
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    /// <summary>
    /// 番号変更
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ChartItemControl_ItemNoChanged(object sender, EventArgs e)
    {
      LogManager.Trace("");
      // 位置更新
      this.UpdateData(((ComboBox)sender).SelectedIndex + 1);
    }

    /// <summary>
    /// グリッドのセルクリック時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ChartItemFlexGrid_CellClick(object sender, EventArgs e)
    {
      LogManager.Trace("");
      // 位置更新
      this.UpdateData(this.ChartItemFlexGrid.Row);
    }
    #endregion

    #region PrivateMethods
    /// <summary>
    /// 位置からデータ更新
    /// </summary>
    /// <param name="place"></param>
    private void UpdateData(int place)
    {
      int no = place;
      // GetList is read fresh on each call, so records applied or deleted earlier are found. Find
      // returns the first record with a matching No, or null.
      ChartItemFlexGrid.Record record = this.ChartItemFlexGrid.GetList().Find(
        delegate(ChartItemFlexGrid.Record item)
        {
          return item.No == no;
        });
      if (record == null)
      {
        this.ItemControl.Reset(no);
        return;
      }
      this.ItemControl.SetData(record);
    }
    #endregion
  }
}
