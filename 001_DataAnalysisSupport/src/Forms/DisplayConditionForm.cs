/*
 * Window that shows condition rows in ConditionFlexGrid beside a 6 by 10 block of numbered toggle
 * buttons, which switch charts on and off in the ChartForm passed to the constructor. The
 * constructor collects the distinct chart numbers from the unit records, and Load builds the
 * buttons from that list. Show displays the window and then fills the grid with alarm records.
 * Button clicks send a visibility list to ChartForm.SetChartVisible, and grid check changes send
 * alarm and colour visibility to the same form. The print preview button gathers grid bitmaps plus
 * a capture of the button group for SelectPrintPreviewForm.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using System.Drawing;
using DataAnalysisSupport.Controls;
using DataAnalysisSupport.Controls.FlexGrids;
using DataAnalysisSupport.Managers;

namespace DataAnalysisSupport.Forms
{
  /// <summary>
  /// 測定条件設定画面
  /// </summary>
  public class DisplayConditionForm : AbstractForm
  {
    System.ComponentModel.IContainer components;
 
    #region WinForm Designer generated
    #region ControlName
    private DataAnalysisSupport.Controls.FlexGrids.ConditionFlexGrid ConditionFlexGrid;
    private System.Windows.Forms.Button PrintPreviewButton;
    private System.Windows.Forms.Button CloseButton;
    private System.Windows.Forms.GroupBox GraphPanel;
    private System.Windows.Forms.Panel panel1;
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayConditionForm));
      this.PrintPreviewButton = new System.Windows.Forms.Button();
      this.CloseButton = new System.Windows.Forms.Button();
      this.GraphPanel = new System.Windows.Forms.GroupBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.ConditionFlexGrid = new DataAnalysisSupport.Controls.FlexGrids.ConditionFlexGrid();
      this.GraphPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ConditionFlexGrid)).BeginInit();
      this.SuspendLayout();
      // 
      // PrintPreviewButton
      // 
      resources.ApplyResources(this.PrintPreviewButton, "PrintPreviewButton");
      this.PrintPreviewButton.Name = "PrintPreviewButton";
      this.PrintPreviewButton.UseVisualStyleBackColor = true;
      this.PrintPreviewButton.Click += new System.EventHandler(this.PrintPreviewButton_Click);
      // 
      // CloseButton
      // 
      resources.ApplyResources(this.CloseButton, "CloseButton");
      this.CloseButton.Name = "CloseButton";
      this.CloseButton.UseVisualStyleBackColor = true;
      this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
      // 
      // GraphPanel
      // 
      resources.ApplyResources(this.GraphPanel, "GraphPanel");
      this.GraphPanel.Controls.Add(this.panel1);
      this.GraphPanel.Name = "GraphPanel";
      this.GraphPanel.TabStop = false;
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // ConditionFlexGrid
      // 
      resources.ApplyResources(this.ConditionFlexGrid, "ConditionFlexGrid");
      this.ConditionFlexGrid.Name = "ConditionFlexGrid";
      this.ConditionFlexGrid.Rows.Count = 21;
      this.ConditionFlexGrid.Rows.DefaultSize = 18;
      this.ConditionFlexGrid.StyleInfo = resources.GetString("ConditionFlexGrid.StyleInfo");
      this.ConditionFlexGrid.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.ConditionFlexGrid_CellChecked);
      // 
      // DisplayConditionForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.GraphPanel);
      this.Controls.Add(this.CloseButton);
      this.Controls.Add(this.PrintPreviewButton);
      this.Controls.Add(this.ConditionFlexGrid);
      this.Name = "DisplayConditionForm";
      this.Load += new System.EventHandler(this.DisplayConditionForm_Load);
      this.Resize += new System.EventHandler(this.DisplayConditionForm_Resize);
      this.GraphPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ConditionFlexGrid)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
    #region Constructors & Finalizers

    /// <summary>コンストラクタ</summary>
    /// <param name="chartForm">編集チャート画面</param>
    /// <param name="unitRecordList">ユニットレコードリスト</param>
    public DisplayConditionForm(ChartForm chartForm, List<UnitFlexGrid.Record> unitRecordList)
    {
      this.InitializeComponent();
      this.EditChartForm = chartForm;
      // chartNoList
      this.ChartNoList = this.GetChartNoList(unitRecordList);
      // ChartNoList is set here, before Load, because building the buttons at Load depends on it.
      // The grid setup calls need the grid created by InitializeComponent.
      this.ConditionFlexGrid.Initialize();
      this.ConditionFlexGrid.InitializeStyle();
    }

    #endregion

    #region Properties
    /// <summary>
    /// チャートNoボタンリスト
    /// </summary>
    private List<CheckBox> ChartNoButtons { get; set; }

    /// <summary>
    /// 編集チャート画面
    /// </summary>
    private ChartForm EditChartForm { get; set; }

    /// <summary>
    /// チャートNoリスト
    /// </summary>
    private List<int> ChartNoList { get; set; }

    #endregion

    #region Events
    /// <summary>
    /// 画面ロード時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DisplayConditionForm_Load(object sender, System.EventArgs e)
    {
      LogManager.Trace("");
      // チャートNoボタン作成
      this.CreateChartNoButton();
    }

    /// <summary>
    /// 画面リサイズ時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DisplayConditionForm_Resize(object sender, System.EventArgs e)
    {
      // スクロールバー幅
      int scrollBarWidth = System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
      // グリッド項目名称幅取得
      foreach (C1.Win.C1FlexGrid.Column col in this.ConditionFlexGrid.Cols)
      {
        // Every column except Condition is added to the vertical scroll bar width, and Condition
        // then takes the grid width that is left. For example, a 500-pixel grid with a 17-pixel
        // scroll bar and other columns of 60 and 40 leaves 383 pixels.
        if (col.Index != (int)ConditionFlexGrid.ColumnIndex.Condition)
        {
          scrollBarWidth += col.Width;
        }
      }
      // グリッド項目名称の最大幅 = 画面幅 - スクロールバー幅
      this.ConditionFlexGrid.Cols[(int)ConditionFlexGrid.ColumnIndex.Condition].Width =
        this.ConditionFlexGrid.Width - scrollBarWidth;
    }

    /// <summary>
    /// 印刷プレビューボタンクリック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PrintPreviewButton_Click(object sender, System.EventArgs e)
    {
      LogManager.Trace("");
      // プリンタ選択画面
      SelectPrintPreviewForm selectPrintForm =
        new SelectPrintPreviewForm(this.GetPdfBitmapList(), false);
      // The preview opens modally over this window. The bitmaps are built at click time, so they
      // reflect the current grid and button states.
      selectPrintForm.ShowDialog(this);
    }

    /// <summary>
    /// 閉じるボタンクリック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CloseButton_Click(object sender, System.EventArgs e)
    {
      LogManager.Trace("");
      this.Close();
    }

    /// <summary>
    /// チャートNoボタンクリック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ChartNoButton_Click(object sender, System.EventArgs e)
    {
      LogManager.Trace("");

      // チャートNo表示リスト
      List<ChartForm.ChartVisibleRecord> recordList = new List<ChartForm.ChartVisibleRecord>();

      // チャート番号ボタンをチャート番号順でリストに載せ替える
      int chartCount = 0;
      // Only enabled buttons, those whose chart number exists, are listed, in creation order. Each
      // record gets the button's position among them, not its label: with charts 3 and 7 present,
      // the records are (0, state of button 3) and (1, state of button 7).
      this.ChartNoButtons.FindAll(
        delegate(CheckBox button)
        {
          return button.Enabled;
        }).ForEach(
        delegate(CheckBox button)
        {
          // チャートNo表示レコードリストに作成
          recordList.Add(new ChartForm.ChartVisibleRecord(chartCount, button.Checked));
          chartCount++;
    });

      // チャート表示
      this.EditChartForm.SetChartVisible(recordList);

      // Print preview is enabled only while at least one button is checked. Disabled buttons start
      // unchecked and cannot be clicked, so only existing charts count.
      List<CheckBox> checkBoxs = ChartNoButtons.FindAll(delegate(CheckBox button) { return button.Checked; });
      if (checkBoxs.Count == 0)
      {
        PrintPreviewButton.Enabled = false;
      }
      else
      {
        PrintPreviewButton.Enabled = true;
      }
    }

    /// <summary>
    /// グリッドのチェック変更時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ConditionFlexGrid_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
    {
      LogManager.Trace("");
      // The row's No cell is passed as text along with its Visible checkbox state, and that cell
      // must hold a bool for the cast to succeed. Then every checked number goes to
      // SetSpreadSheetColorVisible, so the colour update covers all rows, not just the changed
      // one.
      this.EditChartForm.SetAlarmVisible(
        this.ConditionFlexGrid.GetData(e.Row, (int)ConditionFlexGrid.ColumnIndex.No).ToString(),
        (bool)this.ConditionFlexGrid.Rows[e.Row][(int)(ConditionFlexGrid.ColumnIndex.Visible)]);
      this.EditChartForm.SetSpreadSheetColorVisible(this.ConditionFlexGrid.GetCheckedNoList());
    }
    #endregion

    #region PublicMethods
    /// <summary>
    /// 表示
    /// </summary>
    /// <param name="alarmList"></param>
    public void Show(List<AlarmFlexGrid.Record> alarmList)
    {
      //画面表示
      this.Show();

      // グリッドにアラーム履歴レコードリスト設定
      this.ConditionFlexGrid.SetList(alarmList);
    }
    #endregion

    #region PrivateMethods

    #region Winodws定数
    /// <summary>
    /// Windowsメッセージの送受信用クラス
    /// </summary>
    public static class WndMsg
    {
      #region Windows API
      /// <summary>
      /// Win32 SendMessage from user32.dll, used here only to send WM_SETREDRAW, which switches a
      /// window's redrawing off (wParam 0) or on (wParam 1).
      /// </summary>
      [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      private static extern IntPtr SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);
      #endregion

      private const Int32 WM_SETREDRAW = 11;
      private const int False = 0;
      private const int True = 1;

      /// <summary>
      /// コントロールの再描画を、一時停止させる
      /// </summary>
      /// <param name="control">再描画を停止したいコントロール(FormやPanelなど)</param>
      /// <returns></returns>
      public static IntPtr BeginUpdate(Control control)
      {
        // Reading Handle creates the window handle if it does not exist yet. Each BeginUpdate must
        // be followed by EndUpdate, or the control stays frozen and never repaints.
        return SendMessage(control.Handle, WM_SETREDRAW, False, 0);
      }

      /// <summary>
      /// コントロールの再描画を再開させる
      /// </summary>
      /// <param name="control">再描画を再開するコントロール</param>
      /// <returns></returns>
      public static IntPtr EndUpdate(Control control)
      {
        // Turning redraw back on does not repaint by itself, so callers invalidate the control
        // afterwards, as CreateChartNoButton does.
        return SendMessage(control.Handle, WM_SETREDRAW, True, 0);
      }
    }
    #endregion

    /// <summary>
    /// チャートNoボタン作成
    /// </summary>
    private void CreateChartNoButton()
    {
      // チャートNoチェックボタンリスト
      this.ChartNoButtons = new List<CheckBox>();

      // 編集チャートグループ
      DisplayConditionForm.WndMsg.BeginUpdate(this.GraphPanel);
      // ボタン作成
      float fontSize = 9;
      // 行数
      for (int i = 0; i < 6; i++)
      {
        // ボタン列数
        for (int j = 0; j < 10; j++)
        {
          // チャートNoボタンクラス
          CheckBox ChartNoButton = new CheckBox();

          // Buttons sit on panel1 inside GraphPanel, whose redraw is suspended during the loop.
          // Position follows row i and column j, so i = 1, j = 2 gives location (91, 22) and the
          // label 13 (i * 10 + j + 1).
          ChartNoButton.Parent = this.panel1;
          // 表示位置
          ChartNoButton.Location = new Point(j * 44 + 3, i * 22);
          // 表示サイズ
          ChartNoButton.Size = new Size(44, 22);
          // フォント
          ChartNoButton.Font = new Font(StringTable.GetTextAt8586Len24(), fontSize);
          // 表示文字列
          ChartNoButton.Text = ((i * 10 + j) + 1).ToString();
          // 表示文字列位置
          ChartNoButton.TextAlign = ContentAlignment.MiddleCenter;
          // デザイン
          ChartNoButton.Appearance = System.Windows.Forms.Appearance.Button;
          // クリック時のイベント
          ChartNoButton.Click += new EventHandler(ChartNoButton_Click);
          // ボタンをコントロールに追加
          ChartNoButton.Parent.Controls.Add(ChartNoButton);
          // A button is checked and clickable only when its number is in ChartNoList. Buttons are
          // appended to ChartNoButtons row by row, and ChartNoButton_Click relies on that order to
          // number the visible charts.
          ChartNoButton.BringToFront();
          // チャートNoにチャートが作られているボタンはチェックを入れて使用可能にする
          if (this.ChartNoList.Contains((i * 10 + j) + 1))
          {
            // チェック付加
            ChartNoButton.Checked = true;
            // ボタン使用可能
            ChartNoButton.Enabled = true;
          }
          else
          {
            // チェック無し
            ChartNoButton.Checked = false;
            // ボタン使用不可能
            ChartNoButton.Enabled = false;
          }
          // チャートNoボタンリストに追加
          this.ChartNoButtons.Add(ChartNoButton);
        }
      }
      // Redraw resumes only after all 60 buttons exist, and Invalidate then forces a single
      // repaint of the group.
      DisplayConditionForm.WndMsg.EndUpdate(this.GraphPanel);
      this.GraphPanel.Invalidate();
    }

    /// <summary>
    /// チャートNoリスト取得
    /// </summary>
    /// <returns>チャートNoリスト</returns>
    private List<int> GetChartNoList(List<UnitFlexGrid.Record> unitRecordList)
    {
      List<int> chartNoList = new List<int>();
      // Keeps the first occurrence of each ChartNo in input order. An empty list gives an empty
      // result, which leaves every button disabled; a null list throws at ForEach.
      unitRecordList.ForEach(delegate(UnitFlexGrid.Record record)
        {
          if (!chartNoList.Contains(record.ChartNo))
          {
            chartNoList.Add(record.ChartNo);
          }
        });
      return chartNoList;
    }

    /// <summary>
    /// 各帳票取得
    /// </summary>
    /// <returns>指定チャートNoビットマップ</returns>
    private List<Bitmap> GetPdfBitmapList()
    {
      List<Bitmap> pdfList = new List<Bitmap>();

      // 検索条件設定の一覧
      pdfList.AddRange(this.ConditionFlexGrid.GetBitmapList());

      // グラフ設定の一覧
      Bitmap img2 = new Bitmap(this.GraphPanel.Width, this.GraphPanel.Height + 10);
      // The group is drawn 10 pixels down into a bitmap 10 pixels taller than the group, limited
      // to a 456 by 165 area. The result is appended after the grid bitmaps, so it is the last
      // entry in the list.
      this.GraphPanel.DrawToBitmap(img2,
        new Rectangle(new Point(0, 10), new System.Drawing.Size(456, 165)));
      pdfList.Add(img2);

      return pdfList;
    }
    #endregion
  }
}
