/*
 * A C1Chart subclass that plots time-series lines against a date X axis and two Y axes, and turns
 * left-button mouse input into chart-hit events. The constructor sizes the control and runs the
 * appearance setters, then fixes the X range from two DateTimes and the Y ranges either from given
 * bounds or from automatic scaling. Callers add series per axis with AddChartDataSeries, which
 * puts axis 1 data in chart group 0 and axis 2 data in group 1, and may add alarm bands stretched
 * to the current Y range. Left-button drags and left clicks both go through
 * ConvertToChartClickEventArgs, which picks the nearer group's hit when both hold data.
 */
using System;
using System.Collections.Generic;
using C1.Win.C1Chart;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DataAnalysisSupport.Forms;
using DataAnalysisSupport.Managers;
using DataAnalysisSupport.Properties;

namespace DataAnalysisSupport.Controls
{
    /// <summary>
    /// 散布図コントロールクラス
    /// </summary>
    public class ChartControl : C1.Win.C1Chart.C1Chart
    {
        #region Constant

        /// <summary>
        /// グラフの高さ
        /// </summary>
        public const int CHART_HEIGHT = 185;

        /// <summary>
        /// グラフの右マージン
        /// </summary>
        public const int CHART_MARGIN_RIGHT = 18;

        /// <summary>
        /// 1軸のグラフ表示領域の幅
        /// </summary>
        public const int AXIS1_PLOT_AREA_WIDTH = 224;

        /// <summary>
        /// 2軸のグラフ表示領域の幅
        /// </summary>
        public const int AXIS2_PLOT_AREA_WIDTH = 204;

        /// <summary>
        /// 補助軸のグラフ表示領域の幅
        /// </summary>
        public const int BOTH_AXIS_PLOT_AREA_WIDTH = 150;

        #endregion

        #region Public Event

        /// <summary>
        /// グラフクリック時イベントハンドラ
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">グラフクリック時イベント引数</param>
        public delegate void ChartClickEventHandler(object sender, ChartClickEventArgs e);

        /// <summary>
        /// グラフクリック時のイベント
        /// </summary>
        public event ChartClickEventHandler ChartClick;

        #endregion

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="chartName">グラフ名</param>
        /// <param name="BeginDateTime">表示範囲の開始日時(横軸)</param>
        /// <param name="endDateTime">表示範囲の終了日時(横軸)</param>
        /// <param name="isAuto">グラフ縦軸自動変更</param>
        /// <param name="lower1">表示範囲の最小値(縦軸1)</param>
        /// <param name="upper1">表示範囲の最大値(縦軸1)</param>
        /// <param name="lower2">表示範囲の最小値(縦軸2)</param>
        /// <param name="upper2">表示範囲の最大値(縦軸2)</param>
        /// <param name="chartWidth">グラフの幅</param>
        public ChartControl(
            string chartName,
            DateTime BeginDateTime,
            DateTime endDateTime,
            bool isAuto,
            double lower1,
            double upper1,
            double lower2,
            double upper2,
            int chartWidth)
        {
            // Artworks(C1Chart)の設定
            Name = chartName;
            Height = CHART_HEIGHT;
            // The right margin is taken off the requested width, so a chartWidth of 600 gives a
            // control 582 wide.
            Width = chartWidth - CHART_MARGIN_RIGHT;   // マージン調整

            // SetLegend sizes the legend from ChartArea.Size.Height as it reads at this point in
            // construction, after Height has been set above.
            SetChartArea();
            SetLegend();
            // SetChartGroup configures groups 0 and 1 alike, because AddChartDataSeries,
            // SetAlarmZone and the hit search all use both groups.
            SetChartGroup();

            // マージン設定
            ChartArea.Margins.SetMargins(0, 0, 0, 0);
            // プロット領域表示位置設定
            ChartArea.PlotArea.LocationDefault = new Point(100, -1);

            // グラフ名設定
            Header.Text = chartName;
            // The header carries the chart name, placed on the west side and rotated 270 degrees
            // so it reads vertically to the left of the plot area, which starts at x = 100.
            Header.LocationDefault = new Point(10, 50);
            Header.Compass = CompassEnum.West;
            Header.Style.Rotation = RotationEnum.Rotate270;
            Header.Visible = true;

            // チャートの表示範囲を指定
            SetChartXArea(BeginDateTime, endDateTime);
            // チャートの表示範囲を指定
            SetChartYArea(chartName, isAuto, lower1, upper1, lower2, upper2);
        }
        #endregion

        #region Event

        /// <summary>
        /// マウス移動時イベント
        /// </summary>
        /// <param name="e">マウスイベント引数</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The base handler runs first so the chart keeps its own mouse handling. The event
            // then fires on every move while the left button is held, so subscribers get a stream
            // of hits during a drag, not only on clicks.
            base.OnMouseMove(e);
            if ((this.ChartClick != null) &&
                (e.Button == MouseButtons.Left))
            {
                this.ChartClick(this, ConvertToChartClickEventArgs(e));
            }
        }

        /// <summary>
        /// マウスクリック時イベント
        /// </summary>
        /// <param name="e">マウスイベント引数</param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // A left click raises the same ChartClick event as a left-button drag, with the hit
            // found the same way. Other buttons get only the base behaviour.
            base.OnMouseClick(e);
            if ((this.ChartClick != null) &&
                (e.Button == MouseButtons.Left))
            {
                this.ChartClick(this, ConvertToChartClickEventArgs(e));
            }
        }
        #endregion

        #region Public method

        /// <summary>
        /// プロットエリアにデータを表示
        /// </summary>
        /// <param name="label">ラベル</param>
        /// <param name="dataX">X軸の値</param>
        /// <param name="dataY">Y軸の値</param>
        /// <param name="axis">軸番号</param>
        public void AddChartDataSeries(string label, DateTime[] dataX, double[] dataY, int axis, Color lineColor)
        {
            // Each series is drawn as a plain line in the given colour with no point symbols. Its
            // label is the text shown for it in the legend.
            ChartDataSeries series = new ChartDataSeries()
            {
                Label = label,
                LineStyle = new ChartLineStyle() { Color = lineColor },
                SymbolStyle = new ChartSymbolStyle() { Shape = SymbolShapeEnum.None },
                FitType = FitTypeEnum.Line,
            };

            // X軸はすべてDateTime型とする 
            series.X.CopyDataIn(dataX);
            // グラフのY軸data 
            series.Y.CopyDataIn(dataY);
            // axis is 1-based: 1 adds the series to group 0, plotted against AxisY, and 2 adds it
            // to group 1, plotted against AxisY2. This is the same numbering that
            // ChartClickEventArgs.Axis reports back.
            ChartGroups[axis - 1].ChartData.SeriesList.Add(series);
        }

        /// <summary>
        /// アラーム色設定
        /// </summary>
        /// <param name="alarmZoneList">アラームゾーンリスト</param>
        /// <param name="sender">オブジェクト</param>
        public void SetAlarmZone(List<AlarmZone> alarmZoneList, object sender)
        {
            double lower;
            double upper;
            // 空データなら何もしない
            if (alarmZoneList.Count < 1)
            {
                // An empty list returns before any axis range is read. sender is only cast to
                // BackgroundWorker inside the loop, so an empty list never needs one.
                return;
            }
            // アラームを上下限無限大に設定し、上下幅をY軸に合わせる
            if (alarmZoneList[0].GroupIndex == 0)
            {
                // Only the first zone's GroupIndex picks the axis. If it is 0, every zone in the
                // list gets the min and max of AxisY; otherwise every zone gets those of AxisY2.
                // Zones for both axes therefore need separate calls.
                lower = ChartArea.AxisY.Min;
                upper = ChartArea.AxisY.Max;
            }
            else
            {
                lower = ChartArea.AxisY2.Min;
                upper = ChartArea.AxisY2.Max;
            }

            foreach (AlarmZone zone in alarmZoneList)
            {
                // sender must be a BackgroundWorker. When cancellation is requested the loop
                // stops, and the zones already added stay on the plot area.
                if (((BackgroundWorker)sender).CancellationPending)
                {
                    break;
                }
                // Each zone's extents are overwritten with the axis range read above, so the band
                // fills the full plot height at the time of this call whatever extents it arrived
                // with.
                zone.LowerExtent = lower;
                zone.UpperExtent = upper;
                ChartArea.PlotArea.AlarmZones.Add(zone);
            }
        }
        #endregion

        #region private method

        /// <summary>
        /// グラフ外観を設定
        /// </summary>
        private void SetChartArea()
        {
            // Gives the chart area a white background and a thin dark grey border.
            ChartArea.Style.BackColor = Color.White;
            ChartArea.Style.Border.Thickness = 1;
            ChartArea.Style.Border.Color = Color.DarkGray;
        }

        /// <summary>
        /// 凡例外観を設定
        /// </summary>
        private void SetLegend()
        {
            Legend.Visible = true;
            // 凡例を表示する場所
            Legend.Compass = CompassEnum.South;
            // The legend sits below the chart, 160 wide and as tall as the chart area currently
            // reports.
            Legend.SizeDefault = new Size(160, ChartArea.Size.Height);
            Legend.Style.BackColor = Color.White;
        }

        /// <summary>
        /// グラフの種類を設定
        /// </summary>
        private void SetChartGroup()
        {
            // Both groups are XY plots, so points are placed by their X values, and highlighting
            // picks out a whole series at a time.
            ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
            ChartGroups[0].ChartData.HighLight.Activation = HighlightActivationEnum.Series;
            ChartGroups[1].ChartType = Chart2DTypeEnum.XYPlot;
            ChartGroups[1].ChartData.HighLight.Activation = HighlightActivationEnum.Series;
        }

        /// <summary>
        /// グラフX座標軸をセットする
        /// </summary>
        /// <param name="BeginDateTime">表示範囲の開始日時</param>
        /// <param name="endDateTime">表示範囲の終了日時</param>
        private void SetChartXArea(DateTime BeginDateTime, DateTime endDateTime)
        {
            // 目盛のラインを追加
            ChartArea.AxisX.GridMajor.Visible = true;
            // データ表示フォーマット
            ChartArea.AxisX.AnnoFormat = FormatEnum.DateManual;
            // 日付表示フォーマット
            ChartArea.AxisX.AnnoFormatString = Properties.Resources.DateTimeShortFormat;
            // スクロールバー表示
            ChartArea.AxisX.ScrollBar.Visible = true;
            // この軸に対するスクロールバーのボタン
            ChartArea.AxisX.ScrollBar.Buttons = AxisScrollBarButtonFlags.NoButtons;

            // 軸の表示レンジを規定値に広げる
            ChartArea.AxisX.Max = endDateTime.ToOADate();
            // ToOADate turns each DateTime into a day count held in a double, so a one-day window
            // spans 1.0 on the axis. The labels use the manual date format string set above.
            ChartArea.AxisX.Min = BeginDateTime.ToOADate();
        }

        /// <summary>
        /// グラフY座標軸をセットする
        /// </summary>
        /// <param name="chartName">グラフ名</param>
        /// <param name="isAuto">グラフY軸(左右)自動変更</param>
        /// <param name="lower1">表示範囲の最小値(左Y軸)</param>
        /// <param name="upper1">表示範囲の最大値(左Y軸)</param>
        /// <param name="lower2">表示範囲の最小値(右Y軸)</param>
        /// <param name="upper2">表示範囲の最大値(右Y軸)</param>
        private void SetChartYArea(string chartName, bool isAuto, double lower1, double upper1, double lower2, double upper2)
        {
            ChartArea.AxisY.AnnoFormat = FormatEnum.NumericGeneral;
            ChartArea.AxisY2.AnnoFormat = FormatEnum.NumericGeneral;
            ChartArea.AxisY.GridMajor.Visible = true;
            ChartArea.AxisY.AutoMajor = true;
            ChartArea.AxisY2.GridMajor.Visible = true;
            ChartArea.AxisY2.AutoMajor = true;
            // 最大最小値設定
            ChartArea.AxisY.AutoMax = isAuto;
            // Both Y axes always share the same mode: with isAuto true they rescale to the data,
            // and with false the fixed bounds at the end of this method apply.
            ChartArea.AxisY.AutoMin = isAuto;
            ChartArea.AxisY2.AutoMax = isAuto;
            ChartArea.AxisY2.AutoMin = isAuto;
            // スクロールバー表示
            ChartArea.AxisY.ScrollBar.Visible = true;
            ChartArea.AxisY2.ScrollBar.Visible = true;
            // Both Y axes get the full set of scrollbar buttons, unlike the X axis, whose bar has
            // no buttons.
            ChartArea.AxisY.ScrollBar.Buttons = AxisScrollBarButtonFlags.AllButtons;
            ChartArea.AxisY2.ScrollBar.Buttons = AxisScrollBarButtonFlags.AllButtons;

            // Y軸スクロールバーのメニューアイテム設定
            ChartArea.AxisY.ScrollBar.ScaleMenuItems.Clear();
            // The scale menu is rebuilt from empty with ten factors from 0.1 to 1, each paired
            // with a resource string. The same list is repeated for AxisY2 below.
            ChartArea.AxisY.ScrollBar.ScaleMenuItems.Add(0.1, Resources.XMinutesOfThirdMagnification);
            ChartArea.AxisY.ScrollBar.ScaleMenuItems.Add(0.2, Resources.XMinutesOf5Magnification);
            ChartArea.AxisY.ScrollBar.ScaleMenuItems.Add(0.3, Resources.XMinutesOf7Magnification);
            ChartArea.AxisY.ScrollBar.ScaleMenuItems.Add(0.4, Resources.XMinutesOf9Magnification);
            ChartArea.AxisY.ScrollBar.ScaleMenuItems.Add(0.5, Resources.XMinutesOf1Magnification);
            ChartArea.AxisY.ScrollBar.ScaleMenuItems.Add(0.6, Resources.XMinutesOf2Magnification);
            ChartArea.AxisY.ScrollBar.ScaleMenuItems.Add(0.7, Resources.XMinutesOf3Magnification);
            ChartArea.AxisY.ScrollBar.ScaleMenuItems.Add(0.8, Resources.XMinutesOf4Magnification);
            ChartArea.AxisY.ScrollBar.ScaleMenuItems.Add(0.9, Resources.XMinutesOf5Magnification);
            ChartArea.AxisY.ScrollBar.ScaleMenuItems.Add(1, Resources.XMinutesOf10Magnification);
            // Y軸スクロールバーのメニューアイテム設定
            ChartArea.AxisY2.ScrollBar.ScaleMenuItems.Clear();
            ChartArea.AxisY2.ScrollBar.ScaleMenuItems.Add(0.1, Resources.XMinutesOfThirdMagnification);
            ChartArea.AxisY2.ScrollBar.ScaleMenuItems.Add(0.2, Resources.XMinutesOf5Magnification);
            ChartArea.AxisY2.ScrollBar.ScaleMenuItems.Add(0.3, Resources.XMinutesOf7Magnification);
            ChartArea.AxisY2.ScrollBar.ScaleMenuItems.Add(0.4, Resources.XMinutesOf9Magnification);
            ChartArea.AxisY2.ScrollBar.ScaleMenuItems.Add(0.5, Resources.XMinutesOf1Magnification);
            ChartArea.AxisY2.ScrollBar.ScaleMenuItems.Add(0.6, Resources.XMinutesOf2Magnification);
            ChartArea.AxisY2.ScrollBar.ScaleMenuItems.Add(0.7, Resources.XMinutesOf3Magnification);
            ChartArea.AxisY2.ScrollBar.ScaleMenuItems.Add(0.8, Resources.XMinutesOf4Magnification);
            ChartArea.AxisY2.ScrollBar.ScaleMenuItems.Add(0.9, Resources.XMinutesOf5Magnification);
            ChartArea.AxisY2.ScrollBar.ScaleMenuItems.Add(1, Resources.XMinutesOf10Magnification);

            // Fixed bounds are written only when isAuto is false. lower1 and upper1 go to the left
            // axis, and lower2 and upper2 go to the right axis.
            if (!isAuto)
            {
                ChartArea.AxisY.Max = upper1;
                ChartArea.AxisY.Min = lower1;
                ChartArea.AxisY2.Max = upper2;
                ChartArea.AxisY2.Min = lower2;
            }
        }

        /// <summary>
        /// マウス座標をグラフクリック時イベント引数に変換
        /// </summary>
        /// <param name="e">マウスイベント引数</param>
        /// <returns>グラフクリック時イベント引数</returns>
        private ChartClickEventArgs ConvertToChartClickEventArgs(MouseEventArgs e)
        {
            int seriesIndex = 0;
            int pointIndex = 0;
            int distance = 0;
            int axis = 1;
            // When both groups hold series, SearchAxis chooses between them. Otherwise only the
            // populated group is queried. When neither group has series, the method still queries
            // group 1 and reports axis 2.
            if ((ChartGroups[0].ChartData.SeriesList.Count > 0) &&
                (ChartGroups[1].ChartData.SeriesList.Count > 0))
            {
                return SearchAxis(e);
            }
            else if ((ChartGroups[0].ChartData.SeriesList.Count > 0))
            {
                // The search is focused on the Y coordinate, and the chosen group fills in
                // pointIndex, seriesIndex and distance by reference.
                ChartGroups[0].CoordToDataIndex(e.X, e.Y, CoordinateFocusEnum.YCoord, ref pointIndex, ref seriesIndex, ref distance);
                axis = 1;
                return new ChartClickEventArgs(pointIndex, seriesIndex, distance, axis);
            }
            else
            {
                ChartGroups[1].CoordToDataIndex(e.X, e.Y, CoordinateFocusEnum.YCoord, ref pointIndex, ref seriesIndex, ref distance);
                axis = 2;
                return new ChartClickEventArgs(pointIndex, seriesIndex, distance, axis);
            }
        }

        /// <summary>
        /// グラフ軸の検索
        /// </summary>
        /// <param name="e">マウスイベント引数</param>
        /// <returns>グラフクリック時イベント引数</returns>
        private ChartClickEventArgs SearchAxis(MouseEventArgs e)
        {
            int seriesIndex = 0;
            int pointIndex = 0;
            int distance = 0;
            int axis = 1;

            int seriesIndex1 = 0;
            int pointIndex1 = 0;
            int distance1 = 0;
            int seriesIndex2 = 0;
            int pointIndex2 = 0;
            int distance2 = 0;

            // Both groups are queried at the same mouse position so their distances can be
            // compared.
            ChartGroups[0].CoordToDataIndex(e.X, e.Y, CoordinateFocusEnum.YCoord, ref pointIndex1, ref seriesIndex1, ref distance1);
            ChartGroups[1].CoordToDataIndex(e.X, e.Y, CoordinateFocusEnum.YCoord, ref pointIndex2, ref seriesIndex2, ref distance2);
            // The smaller distance wins, and a tie goes to axis 1.
            if (distance1 <= distance2)
            {
                pointIndex = pointIndex1;
                seriesIndex = seriesIndex1;
                distance = distance1;
                axis = 1;
            }
            else
            {
                pointIndex = pointIndex2;
                seriesIndex = seriesIndex2;
                distance = distance2;
                axis = 2;
            }

            // A distance of -1 means no hit, and it overrides the comparison above, which would
            // otherwise pick it as the smallest. For example, distance1 = 5 and distance2 = -1
            // first selects axis 2, then this branch switches back to axis 1. When both are -1 the
            // result is axis 2 with distance -1.
            if (distance1 == -1)
            {
                pointIndex = pointIndex2;
                seriesIndex = seriesIndex2;
                distance = distance2;
                axis = 2;
            }
            else if (distance2 == -1)
            {
                pointIndex = pointIndex1;
                seriesIndex = seriesIndex1;
                distance = distance1;
                axis = 1;
            }

            return new ChartClickEventArgs(pointIndex, seriesIndex, distance, axis);
        }

        #endregion

        #region Public Class

        /// <summary>
        /// グラフクリック時イベント引数クラス
        /// </summary>
        public class ChartClickEventArgs
        {
            /// <summary>
            /// シリーズ番号
            /// </summary>
            public int SeriesIndex { get; private set; }

            /// <summary>
            /// データ番号
            /// </summary>
            public int PointIndex { get; private set; }

            /// <summary>
            /// 距離
            /// </summary>
            public int Distance { get; private set; }

            /// <summary>
            /// 軸番号
            /// </summary>
            public int Axis { get; private set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="seriesIndex">シリーズ番号</param>
            /// <param name="pointIndex">データ番号</param>
            /// <param name="distance">距離</param>
            /// <param name="axis">軸番号</param>
            public ChartClickEventArgs(int seriesIndex, int pointIndex, int distance, int axis)
            {
                // The values are set once here; the private setters keep them fixed afterwards.
                this.SeriesIndex = seriesIndex;
                this.PointIndex = pointIndex;
                this.Distance = distance;
                this.Axis = axis;
            }
        }
        #endregion
    }
}
