/*
 * Hosts a vertical stack of ChartControl instances that share one time range and are kept in step
 * for scroll, zoom and width. GetChart builds each chart from a grid setting and its series
 * records and links clicks back to the spreadsheet form; SetChart then applies alarm zones and
 * adds the charts, moving to the UI thread when called from a BackgroundWorker. Relocation
 * restacks visible charts, SetPlotAreaSize picks plot geometry from which chart groups carry
 * series, and OnResize follows the panel width. SaveChartInJpeg enlarges each visible chart to its
 * unzoomed size, writes it and restores it, with IsOutPutImage holding off resize handling
 * meanwhile. Every loop casts children to ChartControl, so the panel must hold nothing else.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Forms;
using System.IO;
using DataAnalysisSupport.Properties;
using DataAnalysisSupport.Managers;

namespace DataAnalysisSupport.Controls
{
    /// <summary>
    /// チャートを配置するパネル
    /// </summary>
    public class ChartPanel : Panel
    {
        #region 定数

        /// <summary>
        /// Caps the export width; for example a 900-wide chart at X scale 0.05 would need 18000,
        /// which is clipped to 10000.
        /// </summary>
        private const int MaxChartWidth = 10000;  // C1.Win.C1Chart.C1Chart.PlotAreaSizeDefaultの最大値

        #endregion

        #region プロパティ

        /// <summary>
        /// While null, chart clicks select nothing in a spreadsheet.
        /// </summary>
        private SpreadSheetForm spreadSheetForm = null;

        /// <summary>
        /// スプレッドシート画面
        /// </summary>
        public SpreadSheetForm SpreadSheetForm
        {
            get { return spreadSheetForm; }
            set { this.spreadSheetForm = value; }
        }

        /// <summary>
        /// Stays DateTime.MinValue until set, and is handed to every chart GetChart creates, so it
        /// must be set before GetChart is called.
        /// </summary>
        private DateTime beginDateTime = DateTime.MinValue;
        /// <summary>
        /// 開始時間
        /// </summary>
        public DateTime BeginDateTime
        {
            get { return beginDateTime; }
            set { this.beginDateTime = value; }
        }

        private DateTime endDateTime = DateTime.MinValue;
        /// <summary>
        /// 終了時間
        /// </summary>
        public DateTime EndDateTime
        {
            get { return endDateTime; }
            set { this.endDateTime = value; }
        }

        /// <summary>
        /// スクロールバーの値を設定する。
        /// </summary>
        public double ScrollValue
        {
            // Writes the same X scrollbar value to every child chart so they all scroll together.
            set
            {
                // チャートエリア全体に設定する。
                foreach (ChartControl chart in this.Controls)
                {
                    chart.ChartArea.AxisX.ScrollBar.Value = value;
                }
            }
        }

        /// <summary>
        /// ズーム値を設定する。
        /// </summary>
        public int ZoomValue
        {
            set
            {
                // The value counts in tenths: 5 gives X scale 0.5 and 10 gives 1.0, applied to
                // every chart.
                double zoomRatio = (double)value * 0.1;
                // チャートエリア全体に設定する。
                foreach (ChartControl chart in this.Controls)
                {
                    chart.ChartArea.AxisX.ScrollBar.Scale = zoomRatio;
                }
            }
        }

        /// <summary>
        /// 図出力状態
        /// </summary>
        private bool isOutPutImage = false;
        /// <summary>
        /// 図出力状態
        /// </summary>
        public bool IsOutPutImage
        {
            // True only while SaveChartInJpeg is exporting a chart, so OnResize leaves the
            // temporarily resized chart alone.
            get { return isOutPutImage; }
            set { isOutPutImage = value; }
        }

        #endregion

        /// <summary>
        /// Chartコントロールを返す。
        /// </summary>
        /// <param name="index">ChartPanelに追加するインデックス</param>
        /// <param name="chartSetting">chart設定</param>
        /// <param name="dispChartList">表示リスト</param>
        /// <returns>Chartコントロール</returns>
        public ChartControl GetChart(int index, FlexGrids.ChartFlexGrid.Record chartSetting, List<ChartForm.DispChartRecord> dispChartList)
        {

            // チャートを作成する。
            ChartControl chart = new ChartControl(Properties.Resources.DataAnalysisSupportForm_ChartNo + chartSetting.No + DataAnalysisSupport.Forms.cs.ahd(), this.BeginDateTime, this.EndDateTime, chartSetting.Auto == FlexGrids.ChartFlexGrid.Auto.ON, chartSetting.Lower1, chartSetting.Upper1, chartSetting.Lower2, chartSetting.Upper2, this.Width);

            // Charts sit 185 pixels apart below an 8-pixel margin, so index 2 lands at y = 378;
            // Relocation uses the same spacing.
            chart.Location = new Point(0, index * 185 + 8);

            // ChartClickイベント登録
            chart.ChartClick += delegate(object sender, ChartControl.ChartClickEventArgs e)
            {
                // Clicks that hit no series give a negative SeriesIndex and are ignored.
                if (this.SpreadSheetForm != null && e.SeriesIndex >= 0)
                {
                    // e.Axis is one-based, so axis 1 reads ChartGroups[0]; the clicked series'
                    // label is taken from that group.
                    string seriesLabel = ((C1Chart)sender).ChartGroups[e.Axis - 1].ChartData.SeriesList[e.SeriesIndex].Label;

                    // ラベル設定を行う
                    int displayRow = -1;
                    // The series label is looked up as a column name in the shared DataTable; with
                    // no such column IndexOf yields -1, which is passed on unchanged.
                    displayRow = DatabaseManager.GetInstance().DataTable.Columns.IndexOf(seriesLabel);
                    // The column index goes as the first argument and the clicked point index,
                    // shifted by 2, as the second.
                    SpreadSheetForm.SetSelectRow(displayRow, e.PointIndex + 2);
                }
            };
            // Each display record becomes one series on its own axis and colour, named from its
            // unit and item; ToArray hands the chart copies of the lists.
            dispChartList.ForEach(delegate(DataAnalysisSupport.Forms.ChartForm.DispChartRecord dispChart)
            {
                chart.AddChartDataSeries(dispChart.Unit + DataAnalysisSupport.Forms.cs.ahe() + dispChart.Item
            , dispChart.DateTimeList.ToArray(), dispChart.ValueList.ToArray(), dispChart.Axis, dispChart.LineColor);
            });

            // The chart is not added to the panel here; SetChart does that.
            return chart;
        }

        /// <summary>
        /// ChartPanelにChartをセットする。
        /// </summary>
        /// <param name="chartList">チャートリスト</param>
        /// <param name="alarmZoneList1">警報領域１</param>
        /// <param name="alarmZoneList2">警報領域２</param>
        /// <param name="sender">BackgroundWorker</param>
        public void SetChart(List<ChartControl> chartList, List<AlarmZone> alarmZoneList1, List<AlarmZone> alarmZoneList2, object sender)
        {
            // A chart whose first group has no series gets the second alarm list, any other the
            // first.
            chartList.ForEach(delegate(ChartControl chart)
            {
                //  警報領域を設定する
                if (chart.ChartGroups[0].ChartData.SeriesList.Count == 0)
                {
                    chart.SetAlarmZone(alarmZoneList2, sender);
                }
                else
                {
                    chart.SetAlarmZone(alarmZoneList1, sender);
                }

                // sender must be a BackgroundWorker or the cast throws. The return leaves only
                // this delegate call, so after cancellation each remaining chart still gets its
                // alarm zone but is not added.
                if (((BackgroundWorker)sender).CancellationPending)
                {
                    return;
                }

                // チャートエリアに配置する
                MethodInvoker addChartInvoker = null;
                // Controls.Add must run on the panel's thread; Invoke blocks until the chart has
                // been added.
                if (this.InvokeRequired)
                {
                    if (addChartInvoker == null)
                    {
                        addChartInvoker = delegate
                        {
                            this.Controls.Add(chart);
                        };
                    }
                    this.Invoke(addChartInvoker);
                }
                else
                {
                    this.Controls.Add(chart);
                }
            });
        }


        /// <summary>
        /// Bitmapデータを返す。
        /// </summary>
        /// <returns>Bitmapデータ</returns>
        public List<Bitmap> GetBitmapList()
        {
            // Renders each visible chart at its current size in Controls order; the new bitmaps
            // are not disposed here and belong to the caller.
            List<System.Drawing.Bitmap> bitmapList = new List<System.Drawing.Bitmap>();
            foreach (ChartControl chart in this.Controls)
            {
                if (chart.Visible)
                {
                    Bitmap bitmap = new Bitmap(chart.Width, chart.Height);
                    chart.DrawToBitmap(bitmap, new Rectangle(new Point(0, 0), bitmap.Size));
                    bitmapList.Add(bitmap);
                }
            }
            return bitmapList;
        }

        /// <summary>
        /// チャートをJPEG形式で、指定のファイルパスに保存する
        /// </summary>
        /// <param name="outputPath">保存先ファイルパス</param>
        public bool SaveChartInJpeg(string outputPath)
        {
            // The first child's size and plot width serve as the reference for every chart; with
            // no children, Controls[0] throws ArgumentOutOfRangeException.
            Size saveImageSize = ((ChartControl)this.Controls[0]).Size;
            int originalWidth = ((ChartControl)this.Controls[0]).ChartArea.PlotArea.SizeDefault.Width;

            foreach (ChartControl chart in this.Controls)
            {
                if (chart.Visible)
                {
                    //フラグ
                    IsOutPutImage = true;
                    // 退避
                    double saveChartScrollBarScale = chart.ChartArea.AxisX.ScrollBar.Scale;
                    // All three axis scales are saved so the finally block can restore them.
                    double saveChartScrollBarScaleY = chart.ChartArea.AxisY.ScrollBar.Scale;
                    double saveChartScrollBarScaleY2 = chart.ChartArea.AxisY2.ScrollBar.Scale;

                    // Vertical enlargement uses the Y scale, falling back to the Y2 scale when Y
                    // is at 1.0.
                    double saveScrollBarScale = chart.ChartArea.AxisY.ScrollBar.Scale;

                    // Width grows by the inverse of the X zoom: 800 wide at scale 0.25 gives 3200.
                    int actualHeight = (int)(saveImageSize.Width / saveChartScrollBarScale);
                    if (saveScrollBarScale == 1.0d)
                    {
                        saveScrollBarScale = chart.ChartArea.AxisY2.ScrollBar.Scale;
                    }

                    if (actualHeight > MaxChartWidth)
                    {
                        actualHeight = MaxChartWidth;
                    }
                    // Height grows the same way, e.g. 180 at scale 0.5 gives 360.
                    chart.Size = new Size(actualHeight, (int)(saveImageSize.Height / saveScrollBarScale));

                    // The non-plot margin stays fixed: an 800-wide reference with a 650 plot
                    // leaves 150, so a 3200-wide chart gets a 3050 plot.
                    chart.ChartArea.PlotArea.SizeDefault = new Size(chart.Size.Width - (saveImageSize.Width - originalWidth), -1);

                    // Scales reset to 1 so the whole data range is drawn in the enlarged chart.
                    chart.ChartArea.AxisX.ScrollBar.Scale = 1;
                    chart.ChartArea.AxisY.ScrollBar.Scale = 1;
                    chart.ChartArea.AxisY2.ScrollBar.Scale = 1;


                    // The file name is built from a format string and the chart's Name with a
                    // substring removed, placed under outputPath.
                    string filePath = Path.Combine(outputPath, string.Format(DataAnalysisSupport.Forms.cs.amp(), chart.Name.Replace(DataAnalysisSupport.Forms.cs.ahd(), "")));
                    try
                    {
                        // 画像を保存する
                        chart.SaveImage(filePath, System.Drawing.Imaging.ImageFormat.Jpeg);

                    }
                    catch (Exception exception)
                    {
                        // On failure the error is logged and shown, and the method stops, so later
                        // charts are not saved; the finally block still restores this chart.
                        LogManager.Error(exception);
                        MessageForm.Show(MessageForm.MessageCode.E703, new object [] { exception.Message });   //メッセージ変更

                        return false;
                    }
                    finally
                    {
                        // Size is restored to the first chart's reference size, not to this
                        // chart's own earlier size.
                        IsOutPutImage = false;
                        // プロジェクトサイズを戻す
                        chart.Size = saveImageSize;
                        chart.ChartArea.PlotArea.SizeDefault = new Size(originalWidth, -1);
                        chart.ChartArea.AxisX.ScrollBar.Scale = saveChartScrollBarScale;
                        chart.ChartArea.AxisY.ScrollBar.Scale = saveChartScrollBarScaleY;
                        chart.ChartArea.AxisY2.ScrollBar.Scale = saveChartScrollBarScaleY2;
                    }
                }
            }
            // Reached only when every visible chart was saved.
            return true;
        }

        /// <summary>
        /// チャートを表示する際、再配置を行う。
        /// </summary>
        public void Relocation()
        {
            int height = 0;
            // Scrolling is reset first so the locations set below are measured from the top of the
            // content.
            this.AutoScrollPosition = new Point(0, 0);
            foreach (ChartControl chart in this.Controls)
            {
                if (chart.Visible)
                {
                    // Visible charts are packed 185 pixels apart from y = 8; hidden ones are
                    // parked at the origin.
                    chart.Location = new Point(0, height + 8);
                    height += 185;
                }
                else
                {
                    chart.Location = new Point(0, 0);
                }
            }
        }

        /// <summary>
        /// Seriesリストのカウントに基づいてプロットエリアサイズを調整する
        /// </summary>
        public void SetPlotAreaSize()
        {
            // The flags are set if any chart has series in group 0 (rightAxis) or group 1
            // (leftAxis); every chart must have at least two groups.
            bool rightAxis = false;
            bool leftAxis = false;
            foreach (Control control in this.Controls)
            {
                ChartControl chart = (ChartControl)control;
                if (chart.ChartGroups[0].ChartData.SeriesList.Count > 0)
                {
                    rightAxis = true;
                }
                if (chart.ChartGroups[1].ChartData.SeriesList.Count > 0)
                {
                    leftAxis = true;
                }
            }

            // If no chart has any series, both the plot width and the x location stay 0.
            int width = 0;
            int height = 0;
            // Both groups in use give width 150 at x 100, group 0 alone gives 224 at 100, and
            // group 1 alone gives 204 at 50.
            if (rightAxis && leftAxis)
            {
                //両軸表示設定の場合
                width = 150;
                height = 100;
            }
            else if (rightAxis)
            {
                //右側Y軸のみ表示設定の場合
                width = 224;
                height = 100;
            }
            else if (leftAxis)
            {
                //左側Y軸のみ表示設定の場合
                width = 204;
                height = 50;    
            }
            foreach (Control control in this.Controls)
            {
                ChartControl chart = (ChartControl)control;
                // Every chart gets the same plot width and x location, so the plots line up
                // vertically.
                chart.ChartArea.PlotArea.SizeDefault = new Size(width, -1);
                chart.ChartArea.PlotArea.LocationDefault = new Point(height, -1);
            }            
        }

        /// <summary>
        /// リサイズイベント
        /// </summary>
        /// <param name="eventargs">UIイベント</param>
        protected override void OnResize(EventArgs eventargs)
        {
            //図出力中は処理を行わない
            if (IsOutPutImage)
                return;

            // リサイズされた幅と、チャートの幅の差異を調整する。
            base.OnResize(eventargs);
            // Charts are kept 18 pixels narrower than the panel: a 1000-wide panel gives 982. The
            // plot width moves by the same difference, so margins stay fixed. During export the
            // method returns before base.OnResize, so no Resize event is raised then.
            int controlWidth = this.Width - 18;
            foreach (ChartControl chart in this.Controls)
            {
                int widthDiff = controlWidth - chart.Width;

                // チャートの幅を増減する
                chart.Width += widthDiff;
                // プロジェクトサイズを増減する
                chart.ChartArea.PlotArea.SizeDefault = new Size(
                                        chart.ChartArea.PlotArea.SizeDefault.Width + widthDiff, -1);
            }
        }
    }
}
