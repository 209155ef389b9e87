/*
 * Lists each distinct allocation item (a unit's display name or its item name, depending on the
 * allocate mode), with a drop-down editor for chart number and another for axis on each row.
 * Initialize must run first: it sets the header text and column widths, attaches the combo editors
 * and stores the mode that SetList later reads to choose which unit field becomes a row. SetList
 * removes duplicate units, caps the row count and fills in chart numbers, either in sequence or
 * from a supplied list. GetList reads every data row back into Record objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using static DataAnalysisSupport.Forms.SelectUnitForm;
using DataAnalysisSupport.Properties;

namespace DataAnalysisSupport.Controls.FlexGrids
{
  public class ChartNoFlexGrid : AbstractFlexGrid
  {
    #region フィールド
    /// <summary>
    /// Maximum number of data rows SetList fills; Rows.Count becomes this plus one for the header
    /// row.
    /// </summary>
    const int kMaxChartCount = 300;

    /// <summary>
    /// Highest chart number offered in the combo, and the bound for sequential numbering in
    /// overwrite mode.
    /// </summary>
    const int kMaxUnitCount = 60;

    /// <summary>
    /// Axis written into every new row; the axis combo offers only 1 and 2.
    /// </summary>
    private static int kDefault_Axis = 1;

    const int kDefaultHeigth = 20;
    
    IContainer components = null;

    #region 列インデックス
    private enum ColumnIndex
    {
      AllocateItem,
      ChartNo,
      Axis
    }
    #endregion

    #region プロパティ
    /// <summary>
    /// Set by Initialize and read by FilterUnitAtAllocateStatus, so SetList depends on Initialize
    /// having run.
    /// </summary>
    private Allocate AllocateStatus { get; set; }
    #endregion
    #endregion

    #region Constructor
    public ChartNoFlexGrid()
    {
      InitializeComponent();
    }
    #endregion

    #region Public method
    /// <summary>
    /// FlexGridを初期化
    /// </summary>
    public void Initialize(Allocate allocateStatus)
    {
      // 行数設定
      Rows.Count = 1;
      this.Select(0, 0);

      // 列幅の設定
      Cols[(int) ColumnIndex.AllocateItem].Width = 98;
      Cols[(int) ColumnIndex.ChartNo].Width = 90;
      Cols[(int) ColumnIndex.Axis].Width = 90;

      // 行高さ設定
      Rows.DefaultSize = kDefaultHeigth;

      // コンボボックス設定
      SetChartNoCombo();
      SetAxisCombo();

      AllocateStatus = allocateStatus;

      // ヘッダー
      switch (allocateStatus) {
        case Allocate.Address:
          SetData(0, (int) ColumnIndex.AllocateItem, Resources.Unit);
          break;
        case Allocate.Item:
          SetData(0, (int) ColumnIndex.AllocateItem, Resources.Item);
          break;
      }
    }

    #region ユニットフレックスグリッドのデータ設定
    /// <summary>
    /// ユニットフレックスグリッドのデータ設定
    /// </summary>
    /// <param name="list">ユニット情報</param>
    /// <param name="settableChartNoList">設定されているチャート番号リスト</param>
    /// <param name="isOverwrite">上書きするか</param>
    public void SetList(
      List<UnitFlexGrid.Record> list,
      List<int> settableChartNoList,
      bool isOverwrite)
    {
      List<String> settableChartNoItemList = new List<string>();

      foreach (var unit in list) {
        // Duplicates are dropped with Contains, so each name keeps the position where it first
        // appeared.
        FilterUnitAtAllocateStatus(unit, ref settableChartNoItemList);
      }

      // 行数設定
      Rows.Count = settableChartNoItemList.Count > kMaxChartCount
        ? kMaxChartCount + 1
        : settableChartNoItemList.Count + 1;

      // Starts at 0 and is incremented before use, so the first data row is 1, just below the
      // header.
      int rowIndex = 0;

      foreach (var item in settableChartNoItemList) {
        // With 305 distinct items, rows 1 to 300 are filled and the loop returns at the 301st,
        // matching Rows.Count = 301.
        if ((rowIndex += 1) > kMaxChartCount) {
// ReSharper disable RedundantJumpStatement
          return;
// ReSharper restore RedundantJumpStatement
        }

        // 割付項目をセット
        SetData(rowIndex, (int) ColumnIndex.AllocateItem, item);

        // チャート番号をセット
        SetChartNo(settableChartNoList, rowIndex, isOverwrite);

        // 軸設定
        SetData(rowIndex, (int) ColumnIndex.Axis, kDefault_Axis.ToString());
      }
    }
    #endregion

    #region ユーザ設定を取得
    /// <summary>
    /// ユーザ設定を取得
    /// </summary>
    public List<Record> GetList()
    {
      List<Record> list = new List<Record>();

      for (int row = 1; row < this.Rows.Count; row++) {
        string itemName = GetData(row, (int) ColumnIndex.AllocateItem, "");
        int chartNo;

        // A cell holding the no-chart text does not parse, so that row is returned with chart
        // number 0.
        if (!int.TryParse(GetData(row, (int) ColumnIndex.ChartNo, ""), out chartNo)) {
          chartNo = 0;
        }

        // There is no fallback here, so axis text that is not numeric makes int.Parse throw.
        int axis = int.Parse(GetData(row, (int) ColumnIndex.Axis, kDefault_Axis.ToString()));

        list.Add(new Record {
                                AllocateItem = itemName,
                                ChartNo = chartNo,
                                Axis = axis
                            });
      }
      return list;
    }

    public class Record
    {
      public string AllocateItem { get; set; }
      public int ChartNo { get; set; }
      public int Axis { get; set; }
    }
    #endregion

    /// <summary>
    /// Disposeメソッド
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      // components is created in InitializeComponent, which the constructor calls.
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Private method
    /// <summary>
    /// コンポーネント デザイナーのサポートに必要なメソッドです。
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
    }

    #region コンボボックス設定
    /// <summary>
    /// チャート番号、軸のコンボボックスをセットアップする
    /// </summary>
    private void SetChartNoCombo()
    {
      // チャート番号
      var control = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
      // The no-chart entry comes first, followed by the numbers 1 to 60.
      control.Items.Add(Resources.UnitFlexGrid_NoChart);
      Enumerable.Range(1, kMaxUnitCount).ToList().ForEach(no => control.Items.Add(no));
      Cols[(int) ColumnIndex.ChartNo].Editor = control;
    }

    private void SetAxisCombo()
    {
      // 軸
      var control = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
      Enumerable.Range(1, 2).ToList().ForEach(no => control.Items.Add(no));
      Cols[(int) ColumnIndex.Axis].Editor = control;
    }
    #endregion

    #region SetList用ヘルパー
    private void FilterUnitAtAllocateStatus(UnitFlexGrid.Record unit, ref List<String> settableChartNoItemList)
    {
      switch (AllocateStatus) {
        case Allocate.Address:
          if (!settableChartNoItemList.Contains(unit.UnitInfo.DispUnit)) {
            settableChartNoItemList.Add(unit.UnitInfo.DispUnit);
          }
          break;
        case Allocate.Item:
          if (!settableChartNoItemList.Contains(unit.UnitInfo.Item)) {
            settableChartNoItemList.Add(unit.UnitInfo.Item);
          }
          break;
      }
    }

    private void SetChartNo(List<int> settableChartNoList, int rowIndex, bool isOverwrite)
    {
      if (isOverwrite) {
        // In overwrite mode the row number becomes the chart number, so row 59 gets 59 but row 60
        // and later rows get no chart.
        if (rowIndex < kMaxUnitCount) {
          SetData(rowIndex, (int) ColumnIndex.ChartNo, rowIndex.ToString());
        } else {
          SetData(rowIndex, (int) ColumnIndex.ChartNo, Resources.UnitFlexGrid_NoChart);
        }
      } else {
        // Otherwise row i takes settableChartNoList[i-1]; for the list {3, 7}, row 1 gets 3, row 2
        // gets 7 and row 3 gets no chart.
        if (rowIndex <= settableChartNoList.Count) {
          SetData(rowIndex, (int) ColumnIndex.ChartNo, settableChartNoList[rowIndex - 1].ToString());
        } else {
          SetData(rowIndex, (int) ColumnIndex.ChartNo, Resources.UnitFlexGrid_NoChart);
        }
      }
    }
    #endregion

    #endregion
  }
}
