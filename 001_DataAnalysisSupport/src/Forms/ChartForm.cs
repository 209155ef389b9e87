/*
 * Builds and shows the charts for one analysis run. Show stores the condition, unit and alarm
 * lists, disables the form and starts a BackgroundWorker behind a modal wait dialog. On the worker
 * thread the database table for the time range is loaded, boolean alarm columns are added to it as
 * DataColumn expressions, and display values are converted in place. The table is then turned into
 * per-row analysis records, per-unit chart series and alarm zones, and the chart controls are
 * built on the UI thread through Invoke. The completion handler sets up scrolling, opens the
 * spreadsheet and display-condition forms beside this one and closes the wait dialog. Every step
 * reads the DataTable shared through DatabaseManager, so the alarm columns must exist before the
 * analysis list and the zones are built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DataAnalysisSupport.Controls;
using DataAnalysisSupport.Controls.FlexGrids;
using static DataAnalysisSupport.Controls.FlexGrids.ChartFlexGrid;
using static DataAnalysisSupport.Controls.FlexGrids.AlarmFlexGrid;
using static DataAnalysisSupport.Databases.ReadTables.MonitorUnitInfo;
using static DataAnalysisSupport.Controls.FlexGrids.UnitFlexGrid;
using DataAnalysisSupport.Managers;
using DataAnalysisSupport.Databases;
using System.ComponentModel;
using C1.Win.C1Chart;
using System.Globalization;
using DataAnalysisSupport.Properties;
using System.Text.RegularExpressions;
using static DataAnalysisSupport.Databases.ReadTables.MonitorData;
using static DataAnalysisSupport.Databases.ReadTables.MonitorDataInfo;
using static DataAnalysisSupport.Databases.ReadTables.MonitorDataNameInfo;
using System.Data.SqlServerCe;

namespace DataAnalysisSupport.Forms
{
    /// <summary>
    /// チャート画面
    /// </summary>
    public class ChartForm : AbstractForm
    {
        #region フィールド
        // 待機フォーム
        private WaitMonitorForm _WaitMonitorForm;
        // スプレッドシート画面
        private SpreadSheetForm _SpreadSheetForm;
        // 表示条件画面
        private DisplayConditionForm _DisplayConditionForm;
        // 演算条件情報
        private List<Condition> _ConditionList;
        // 単位グリッドの登録情報
        private List<UnitFlexGrid.Record> _UnitList;
        // アラームグリッドの登録情報
        List<AlarmFlexGrid.Record> _AlarmList;
        #endregion
        #region プロパティ
        /// <summary>
        /// 待機フォームを取得または設定
        /// </summary>
        /// <value>待機フォーム</value>
        private WaitMonitorForm WaitMonitorForm
        {
            // Each property only wraps its backing field. Show assigns WaitMonitorForm before the
            // worker starts, because DoWork, CreateChartControlList and the completion handler all
            // use it.
            get
            {
                return this._WaitMonitorForm;
            }

            set
            {
                this._WaitMonitorForm = value;
            }
        }

        /// <summary>
        /// スプレッドシート画面を取得または設定
        /// </summary>
        /// <value>スプレットシートフォーム</value>
        private SpreadSheetForm SpreadSheetForm
        {
            get
            {
                return this._SpreadSheetForm;
            }

            set
            {
                this._SpreadSheetForm = value;
            }
        }

        /// <summary>
        /// 表示条件画面を取得または設定 
        /// </summary>
        /// <value>表示条件フォーム</value>
        private DisplayConditionForm DisplayConditionForm
        {
            get
            {
                return this._DisplayConditionForm;
            }

            set
            {
                this._DisplayConditionForm = value;
            }
        }
        /// <summary>
        /// 演算条件情報を取得または設定
        /// </summary>
        /// <value>演算条件情報</value>
        private List<Condition> ConditionList
        {
            // Show sets ConditionList before starting the worker. DoWork passes it to
            // LoadDataTable, and the completion handler passes it to the new SpreadSheetForm.
            get
            {
                return this._ConditionList;
            }

            set
            {
                this._ConditionList = value;
            }
        }
        /// <summary>
        /// 単位グリッドの登録情報を取得または設定
        /// </summary>
        /// <value>単位グリッドの登録情報</value>
        private List<UnitFlexGrid.Record> UnitList
        {
            get
            {
                return this._UnitList;
            }

            set
            {
                this._UnitList = value;
            }
        }
        /// <summary>
        /// アラームグリッドの登録情報を取得または設定
        /// </summary>
        /// <value>アラームグリッドの登録情報</value>
        private List<AlarmFlexGrid.Record> AlarmList
        {
            // AlarmList is the same list Show puts into the worker argument.
            // SetSpreadSheetColorVisible filters it and never changes it.
            get
            {
                return this._AlarmList;
            }

            set
            {
                this._AlarmList = value;
            }
        }
        #endregion
        #region コンストラクタ
        /// <summary>
        /// チャート画面のインスタンスを生成する
        /// </summary>
        public ChartForm()
        {
            // The constructor only builds the controls and wires their handlers, so the list
            // properties stay null until Show runs. SetSpreadSheetColorVisible reads both
            // AlarmList and SpreadSheetForm, so it works only after a run has completed.
            this.InitializeComponent();
        }
        #endregion
        #region　イベント
        /// <summary>
        /// 外部フォームのサイズが変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnResize(object sender, EventArgs e)
        {
            LogManager.Trace(String.Empty);
            // Whenever the form is resized, the chart panel is kept 18 pixels narrower than the
            // form.
            this.vChartPanel.Width = this.Width - 18;
        }

        /// <summary>
        /// 外部フォームの閉じるボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnChartForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            LogManager.Trace(String.Empty);
            //スプレッドシート画面または表示条件画面は開いていたら閉じる
            if (this.SpreadSheetForm != null && this.SpreadSheetForm.Visible)
            {
                // The companion forms are created only by a successful completion handler, so
                // either one may still be null if the form closes during or after a failed build.
                // Each is closed only when it exists and is visible.
                this.SpreadSheetForm.Close();
            }
            if (this.DisplayConditionForm != null && this.DisplayConditionForm.Visible)
            {
                this.DisplayConditionForm.Close();
            }
        }

        /// <summary>
        /// 画面閉じるボタンが押された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vCloseButton_Click(object sender, EventArgs e)
        {
            LogManager.Trace(String.Empty);
            // Closing raises FormClosing, and that handler also closes the spreadsheet and
            // display-condition forms.
            this.Close();
        }

        /// <summary>
        /// 印刷ボタンが押された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vPrintButton_Click(object sender, EventArgs e)
        {
            LogManager.Trace(String.Empty);
            // The panel's bitmap list goes to the print-preview selection dialog. ShowDialog keeps
            // this form blocked until that dialog closes.
            SelectPrintPreviewForm form = new SelectPrintPreviewForm(this.vChartPanel.GetBitmapList(), true);
            form.ShowDialog(this);
        }

        /// <summary>
        /// JPEG保存ボタンが押された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vFileButton_Click(object sender, EventArgs e)
        {
            LogManager.Trace(String.Empty);

            //ディレクトリパスを逆シリアライズ
            TypeSettingManager typeSetting = TypeSettingManager.GetInstance();
            // If the stored settings cannot be opened, Save writes the in-memory settings so that
            // a later Open can read them. The directory path restored below comes from those
            // in-memory settings either way.
            if (typeSetting.Open() == false)
            {
                //逆シリアライズ失敗時はディレクトリパスを設定して保存
                typeSetting.Save();
            }

            //ディレクトリパスの復元
            this.vFolderBrowserDialog.SelectedPath = typeSetting.DirectoryPath;

            //フォルダ選択ダイアログ表示
            DialogResult result = this.vFolderBrowserDialog.ShowDialog(this);
            //保存先のフォルダを取得する
            if (result != DialogResult.OK)
            {
                // Cancelling the folder dialog exports nothing and leaves the stored directory
                // unchanged.
                return;
            }

            //ディレクトリパスをシリアライズ
            typeSetting.DirectoryPath = this.vFolderBrowserDialog.SelectedPath;
            // The chosen folder is saved before any file is written, so it is remembered even when
            // the export below fails.
            typeSetting.Save();

            //保存先のフォルダパスを取得して新規フォルダパスを作成
            string directoryName = string.Format(Resources.SaveFolderName,
                 DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                 DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // A new subfolder is named by filling Resources.SaveFolderName with the current year,
            // month, day, hour, minute and second. Exports made in different seconds therefore
            // land in different folders. DateTime.Now is read separately for each of the six
            // fields.
            string directoryPath = Path.Combine(this.vFolderBrowserDialog.SelectedPath, directoryName);

            try
            {
                //新規フォルダの作成
                Directory.CreateDirectory(directoryPath);

                //フォルダ直下にファイルを作成する
                if (this.vChartPanel.SaveChartInJpeg(directoryPath) == false)
                {
                    // If the panel reports that saving failed, Explorer is not opened and no
                    // message is shown here.
                    return;
                }

                //フォルダを開く
                Process.Start("explorer.exe", directoryPath);
            }
            catch (Exception ex)
            {
                // An exception from creating the folder, writing the images or starting Explorer
                // is logged and shown with code E703 and the exception text. Files already written
                // stay in place.
                LogManager.Error(ex);
                MessageForm.Show(MessageForm.MessageCode.E703, ex.Message);
            }
        }

        /// <summary>
        /// スクロールバー移動時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vHScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Only the zoom control is updated here. The chart panel's position is set in
            // vZoomControl_ScrollValueChanged.
            LogManager.Trace(String.Empty);
            // ズームコントロールの値を変更
            this.vZoomControl.ScrollValue = this.vHScrollBar.Value;
        }

        /// <summary>
        /// ズームコントロールの水平スクロール変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vZoomControl_ScrollValueChanged(object sender, EventArgs e)
        {
            // The panel receives its position as a fraction of the range. With ScrollMaximum 10
            // and ScrollValue 5 it gets 0.5. Both operands are cast to double so the result is not
            // truncated to 0 by integer division.
            LogManager.Trace(String.Empty);
            // チャートパネルのスクロール値を同期
            this.vChartPanel.ScrollValue = (double)this.vZoomControl.ScrollValue / (double)this.vZoomControl.ScrollMaximum;
            // スクロールバー値を同期
            this.vHScrollBar.Value = this.vZoomControl.ScrollValue;
        }

        /// <summary>
        /// ズームコントロールのズームサイズ変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vZoomControl_ZoomValueChanged(object sender, EventArgs e)
        {
            // The zoom value is passed to the chart panel unchanged. The scroll bar is enabled
            // only while the zoom control reports that scrolling is possible.
            LogManager.Trace(String.Empty);
            // チャートパネルのズーム値を同期
            this.vChartPanel.ZoomValue = this.vZoomControl.ZoomValue;
            // スクロールバー表示切替
            this.vHScrollBar.Enabled = this.vZoomControl.ScrollEnabled;
        }

        /// <summary>
        /// チャート作成処理開始時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBackgroundWorkerMakeChartDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread while Show waits in the wait dialog's ShowDialog. That
            // modal loop keeps the UI thread processing messages, which is what lets the Invoke
            // calls below complete.
            LogManager.Trace(String.Empty);

            // The en-US value assigned here is overwritten inside the Invoke call before it is
            // read. The culture copied is the UI thread's CurrentCulture, not the worker thread's
            // own.
            CultureInfo culture = new CultureInfo("en-US");
            this.Invoke(new MethodInvoker(delegate
            {
                culture = CultureInfo.CurrentCulture;
            }));
            // Only an exact ja-JP UI culture selects Japanese. Every other culture is mapped to
            // en-US for the work below.
            if (culture.ToString() == "ja-JP")
            {
                CultureManager.SetCulture("ja-JP");
            }
            else
            {
                CultureManager.SetCulture("en-US");
            }


            // The argument must be the object Show builds. Any other object makes the cast yield
            // null, and the first member access below then throws.
            BackgroundWorkerMakeChartData_DoWorkEventArgs arument
                = e.Argument as BackgroundWorkerMakeChartData_DoWorkEventArgs;

            // 中断されていないなら                         
            if (sender is BackgroundWorker && !(sender as BackgroundWorker).CancellationPending)
            {
                // An exception here sets e.Cancel, is logged and is rethrown, so the completion
                // handler receives it in e.Error and takes its error path.
                try
                {
                    // DB情報を取得
                    DatabaseManager.GetInstance().LoadDataTable(
                        this.ConditionList,
                        arument.BeginDateTime, arument.EndDateTime);

                    // DatabaseManager holds this table and every later step shares it. The steps
                    // below add columns to it and rewrite its cells in place rather than working
                    // on a copy.
                    DataTable dataTable = DatabaseManager.GetInstance().DataTable;

                    // The alarm columns are added before anything reads the table.
                    // CreateAnalysList and CreateAlarmZoneList look up the 警報NN columns that these
                    // calls create, and CreateAlarmZoneWidth throws if one is missing.
                    arument.AlarmList.ForEach(alarm => this.MakeDispConditionFormula(alarm));

                    //単位系の表示データを計算する
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        Predicate<DataNameInfoRecord> match = null;
                        // A column qualifies when its name contains Value, two digits, Ary, four
                        // digits, an underscore and three digits; the pattern is not anchored. For
                        // a name such as Value01Ary0100_001 the address group is 0100 and the item
                        // group is 001.
                        Regex regex = new Regex(@"Value(?<高速周期>[0-9]{2})Ary(?<番地>[0-9]{4})_(?<項目>[0-9]{3})");
                        Match regexMatch = regex.Match(column.ColumnName);
                        if (regexMatch.Success)
                        {
                            // The lookup compares only the captured address and item. The
                            // two-digit group after Value is captured but never used.
                            match = dataname
                                => dataname.Address == regexMatch.Groups["番地"].Value
                                && dataname.Item == regexMatch.Groups["項目"].Value;
                            // DataNameInfoList is searched once per matching column, not once per
                            // row.
                            DataNameInfoRecord dataNameInfo
                                = DatabaseManager.GetInstance().DataNameInfoList.Find(match);

                            // A column with no name-info record, or with a DispPattern of 1000 or
                            // less, keeps its stored values. Only patterns above 1000 go through
                            // ConvertToDisplayValue.
                            if (dataNameInfo == null || dataNameInfo.DispPattern <= 1000)
                            {
                                continue;
                            }
                            foreach (DataRow dataRow in dataTable.Rows)
                            {
                                string value = dataRow[column.ColumnName].ToString();
                                // Null cells turn into empty strings through ToString and are left
                                // as they are. Every other cell is parsed as a double and replaced
                                // by its display value.
                                if (String.IsNullOrEmpty(value))
                                {
                                    continue;
                                }
                                // The alarm columns are DataColumn expressions, which are
                                // evaluated against the row's current values. So once this loop
                                // runs, they see the converted values instead of the stored ones.
                                dataRow[column.ColumnName]
                                    = TypeSettingManager.GetInstance().ConvertToDisplayValue(
                                        dataNameInfo.DispPattern, Double.Parse(value));
                            }
                        }
                    }

                    // 出力用リストを作成する
                    List<AnalysRecord> analysList = null;
                    // These empty lists are replaced by the results of the Create calls below.
                    // Both zone lists come from the same alarm list and differ only in the code 0
                    // or 1.
                    List<DispChartRecord> dispChartList = new List<DispChartRecord>();
                    List<AlarmZone> inAlarmZoneList = new List<AlarmZone>();
                    List<AlarmZone> outAlarmZoneList = new List<AlarmZone>();

                    // 分析情報リスト
                    analysList = this.CreateAnalysList(arument.UnitList, arument.AlarmList);
                    // グラフ情報リスト
                    dispChartList = this.CreateDispChartList(arument.UnitList, analysList);
                    // インアラーム情報リスト
                    inAlarmZoneList = this.CreateAlarmZoneList(arument.AlarmList, 0);
                    // アウトアラーム情報リスト
                    outAlarmZoneList = this.CreateAlarmZoneList(arument.AlarmList, 1);

                    // Once the lists are built, the wait form switches from the marquee set in
                    // Show to a real bar at 30. CreateChartControlList then moves it toward 100.
                    this.WaitMonitorForm.ProgressBarStyle = ProgressBarStyle.Continuous;
                    this.WaitMonitorForm.Value = 30;

                    //チャートコントロール作成
                    if (!(sender as BackgroundWorker).CancellationPending)
                    {
                        // CreateChartControlList moves itself onto the UI thread, so the chart
                        // controls belong to that thread even though this call is made from the
                        // worker. Controls are only built while no cancellation is pending.
                        List<ChartControl> chartConrolList
                            = this.CreateChartControlList(
                                arument.ChartList, dispChartList,
                                arument.BeginDateTime, arument.EndDateTime);

                        //作成したチャート群をセットする、バックグラウンドを渡してループさせる
                        this.vChartPanel.SetChart(
                            chartConrolList, inAlarmZoneList, outAlarmZoneList,
                            sender as BackgroundWorker);

                        //チャート作成が開始したらプログレス終了させる
                        this.WaitMonitorForm.Value = 100;
                    }

                    // A cancellation requested while the charts were being built is reported
                    // through e.Cancel. The completion handler reads Result only when Cancelled is
                    // false.
                    e.Cancel = (sender as BackgroundWorker).CancellationPending;
                    // The result carries the analysis records, which set the scroll range and feed
                    // the spreadsheet, and the alarm list from the argument, which the spreadsheet
                    // also uses.
                    e.Result = new BackgroundWorkerMakeChartData_RunWorkerCompletedEventArgs(analysList, arument.AlarmList);
                }
                catch (Exception ex)
                {
                    // e.Cancel is set before rethrowing, but the completion handler checks e.Error
                    // first, so the error path is the one taken.
                    e.Cancel = true;
                    LogManager.Error(ex);
                    throw;
                }
            }
            // This line is also reached when cancellation was already pending on entry. In that
            // case nothing was loaded and the run ends as cancelled.
            e.Cancel = (sender as BackgroundWorker).CancellationPending;
        }

        /// <summary>
        /// チャート作成処理が完了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBackgroundWorkerMakeChartRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread and ends in one of three ways. An error shows a message. A
            // cancelled run does nothing here. A completed run enables the controls and opens the
            // companion windows.
            LogManager.Trace(String.Empty);
            if (e.Error != null)
            {
                // The type is matched by its full name. The message is shown through
                // ExceptionMessageForm with code 9006 and the resource text looked up by the name
                // of MessageCode.E102.
                if (e.Error.GetType().FullName == "System.Xml.XmlException")
                {
                    //グラフ表示設定のデシリアライズに失敗した場合
                    //グラフ表示設定ファイルが無い場合にも発生する

                    new ExceptionMessageForm(
                        9006, e.Error,
                        MessageForm.Resource.GetString(
                        Enum.GetName(typeof(MessageForm.MessageCode),
                                        MessageForm.MessageCode.E102))
                    ).ShowDialog(this);
                    return;
                }
                else
                {
                    // Any other error shows E501 and sets the wait dialog's DialogResult to
                    // Cancel, which ends its ShowDialog in Show. Show then calls CancelAsync,
                    // shows I501 and closes this form.
                    MessageForm.Show(MessageForm.MessageCode.E501);

                    // 待機フォームを閉じる
                    this.WaitMonitorForm.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            // Cancelled can be true only when CancellationPending was set, and the only
            // CancelAsync call is in Show's cancel branch, which already closes this form.
            if (e.Cancelled == false)
            {
                //チャート作成完了しプログレスが終了したら操作を有効にする
                this.vOperationPanel.Enabled = true;

                // This cast matches the object DoWork placed in e.Result. Reading Result is only
                // reached when the run neither failed nor was cancelled.
                BackgroundWorkerMakeChartData_RunWorkerCompletedEventArgs result
                    = (e.Result as BackgroundWorkerMakeChartData_RunWorkerCompletedEventArgs);

                //水平スクロールの初期化
                this.vHScrollBar.Maximum = result.AnalysList.Count;
                // The range is one step per analysis record, so 500 rows give a maximum of 500 for
                // both the scroll bar and the zoom control. The bar is then enabled only if the
                // zoom control allows scrolling at the current zoom.
                this.vZoomControl.ScrollMaximum = this.vHScrollBar.Maximum;
                this.vHScrollBar.Enabled = this.vZoomControl.ScrollEnabled;

                // ズームコントロールの値を同期
                this.vChartPanel.SetPlotAreaSize();

                // スプレッドシートの初期化
                this.SpreadSheetForm = new SpreadSheetForm(
                    this.ConditionList, result.AnalysList, result.AlarmList);
                // The chart panel is given the same SpreadSheetForm instance that is shown below.
                this.vChartPanel.SpreadSheetForm = this.SpreadSheetForm;

                //表示条件画面の初期化
                this.DisplayConditionForm = new DisplayConditionForm(this, this.UnitList);

                //該当フォームを閉じ終わっていないなら
                if (this.IsDisposed == false)
                {
                    // If this form was disposed while the worker ran, both companion forms are
                    // still created but never shown.
                    this.SpreadSheetForm.Show();
                    // The spreadsheet opens against this form's right edge, level with its top.
                    // With Left 100 and Width 800 its x is 900.
                    this.SpreadSheetForm.Location
                        = new Point(this.Left + this.Width,
                                    this.Top);

                    // The condition form receives the alarm list as it is shown.
                    this.DisplayConditionForm.Show(this.AlarmList);
                    // The condition form uses the same x and starts halfway down this form. With
                    // Top 50 and Bottom 650, y is 50 + 300 = 350.
                    this.DisplayConditionForm.Location
                        = new Point(this.Left + this.Width,
                                    this.Top + ((this.Bottom - this.Top) / 2));
                }

                // Setting DialogResult to OK ends the wait dialog's ShowDialog in Show with OK, so
                // Show skips its cancel branch. The form is re-enabled only here, on success.
                this.WaitMonitorForm.DialogResult = DialogResult.OK;
                // 待機フォームを閉じる
                this.WaitMonitorForm.Close();
                // 本フォーム可能
                this.Enabled = true;
            }
        }

        #endregion
        #region メソッド
        /// <summary>
        /// 外部ウィンドウ表示
        /// </summary>
        /// <param name="conditionList">演算条件情報リスト</param>
        /// <param name="beginDateTime">収集開始日時</param>
        /// <param name="endDateTime">収集終了日時</param>
        /// <param name="unitList">単位グリッド情報リスト</param>
        /// <param name="alarmList">アラームグリッド情報リスト</param>
        /// <param name="chartList">グラフグリッド情報リスト</param>
        public void Show(
            List<Condition> conditionList,
            DateTime beginDateTime, DateTime endDateTime,
            List<UnitFlexGrid.Record> unitList,
            List<AlarmFlexGrid.Record> alarmList,
            List<ChartFlexGrid.Record> chartList)
        {
            // The lists are stored on the form before the worker starts. DoWork reads
            // ConditionList from here, and the completion handler reads all three from here rather
            // than from the worker argument.
            this.ConditionList = conditionList;
            this.UnitList = unitList;
            this.AlarmList = alarmList;

            //本フォームを表示
            this.Show();
            //本フォーム不能
            this.Enabled = false;

            // The wait form must exist before RunWorkerAsync, because DoWork and
            // CreateChartControlList write its progress as soon as the worker runs.
            this.WaitMonitorForm = new WaitMonitorForm();
            this.WaitMonitorForm.Message = DataAnalysisSupport.Properties.Resources.WaitMonitorForm_Preparing;
            // It starts as a marquee because no progress is known until DoWork switches it to a
            // continuous bar.
            this.WaitMonitorForm.ProgressBarStyle = ProgressBarStyle.Marquee;

            // データベースのデータとチャート作成線
            this.vBackgroundWorkerMakeChart.RunWorkerAsync(
                new BackgroundWorkerMakeChartData_DoWorkEventArgs(
                    beginDateTime, endDateTime, unitList, alarmList, chartList));


            // ShowDialog blocks here until the wait dialog closes, for example when the completion
            // handler sets its DialogResult. Only a Cancel result stops the worker, shows I501 and
            // closes this form.
            if (this.WaitMonitorForm.ShowDialog(this) == DialogResult.Cancel)
            {
                // CancelAsync only sets CancellationPending. DoWork checks that flag on entry,
                // before building chart controls and at the end, so work already under way runs on
                // to its next check.
                this.vBackgroundWorkerMakeChart.CancelAsync();
                MessageForm.Show(MessageForm.MessageCode.I501);
                this.Close();
            }
        }

        /// <summary>
        /// 警報の可視を切り替える
        /// </summary>
        /// <param name="no">アラーム番号</param>
        /// <param name="visible">可視フラグ</param>
        public void SetAlarmVisible(string no, bool visible)
        {
            // Every child of the chart panel must be a ChartControl, because each one is cast
            // directly. The zones of all charts are searched, so one alarm number can toggle zones
            // on several charts.
            for (int index = 0; index < this.vChartPanel.Controls.Count; index++)
            {
                foreach (AlarmZone alarm in((ChartControl)this.vChartPanel.Controls[index]).ChartArea.PlotArea.AlarmZones)
                {
                    // Only the group named アラーム番号 is compared with no, as a number, so "3" matches 03.
                    Regex regex = new Regex(@"警報エリア(?<アラーム番号>[0-9]{2})_(?<チャート番号>[0-9]{2})");
                    Match match = regex.Match(alarm.Name);

                    // no is parsed with int.Parse, so it must be numeric. Zone names that do not
                    // fit the pattern are left untouched.
                    if (match.Success && int.Parse(match.Groups["アラーム番号"].Value) == int.Parse(no))
                    {
                        alarm.Visible = visible;
                    }
                }
            }
            // Refresh repaints the form at once, so the changed zone visibility shows without
            // waiting for another redraw.
            this.Refresh();
        }

        /// <summary>
        /// チャートの可視を切り替える
        /// </summary>
        /// <param name="visibleList">可視情報リスト</param>
        public void SetChartVisible(List<ChartVisibleRecord> visibleList)
        {
            // flag is true when no record is visible, which includes an empty list. In that case
            // the JPEG and print buttons are disabled, and they are re-enabled as soon as any
            // record is visible.
            bool flag = visibleList.Find(visible => visible.Visible) == null;
            if (flag)
            {
                this.vFileButton.Enabled = false;
                this.vPrintButton.Enabled = false;
            }
            else
            {
                this.vFileButton.Enabled = true;
                this.vPrintButton.Enabled = true;
            }

            //可視情報変更
            foreach (ChartVisibleRecord visible in visibleList)
            {
                (this.vChartPanel.Controls[visible.ChartIndex] as ChartControl).Visible = visible.Visible;
            }

            // 間引き再計算
            this.vChartPanel.Relocation();

            // 再描画
            this.Refresh();
        }

        /// <summary>
        /// スプレッドシートの色の可視を切り替える
        /// </summary>
        /// <param name="checkedNoList"></param>
        public void SetSpreadSheetColorVisible(List<Int32> checkedNoList)
        {
            // Keeps the alarms whose No appears in checkedNoList, in AlarmList order. An empty
            // checked list leaves the spreadsheet with no alarms, and AlarmList itself is not
            // changed.
            List<AlarmFlexGrid.Record> info
                = this.AlarmList.FindAll(alarm => checkedNoList.Contains(alarm.No));

            // The spreadsheet form is created only by a successful completion handler, so this
            // needs a finished run.
            this.SpreadSheetForm.AlarmList = info;

            // SetColor runs after the list is replaced, so it uses the filtered alarms.
            this.SpreadSheetForm.SetColor();
        }

        /// <summary>
        /// 対象番号ごとのチャートリストを作成
        /// </summary>
        /// <param name="chartList">対象チャートリスト</param>
        /// <param name="dispChartList">グラフ情報リスト</param>
        /// <param name="beginDateTime"></param>
        /// <param name="endDateTime"></param>
        /// <returns>チャート群</returns>
        private List<ChartControl> CreateChartControlList(
            List<ChartFlexGrid.Record> chartList,
            List<DispChartRecord> dispChartList,
            DateTime beginDateTime, DateTime endDateTime)
        {
            // Called from the worker thread, the method re-enters itself on the UI thread through
            // Invoke and returns that call's list. Creating the controls therefore happens on the
            // thread that owns the panel.
            if (this.InvokeRequired)
            {
                List<ChartControl> chartListInvoke = new List<ChartControl>();
                this.Invoke(new MethodInvoker(delegate
                {
                    chartListInvoke = this.CreateChartControlList(
                        chartList,
                        dispChartList,
                        beginDateTime, endDateTime);
                }));

                return chartListInvoke;
            }
            // Old charts are removed and the panel's time range is set before GetChart is called
            // for the new ones.
            this.vChartPanel.Controls.Clear();
            this.vChartPanel.BeginDateTime = beginDateTime;
            this.vChartPanel.EndDateTime = endDateTime;

            // cntChart counts only charts that received at least one series, so the indices passed
            // to GetChart stay contiguous. For chart numbers 1, 2 and 3 where only 1 and 3 have
            // series, GetChart receives 0 and 1.
            int cntChart = 0;

            List<ChartControl> result = new List<ChartControl>();

            for (int cntAllChart = 0; cntAllChart < chartList.Count; cntAllChart++)
            {
                // A chart's series are the DispChartRecords whose ChartNo equals that chart
                // record's No. A chart record with no matching series is skipped.
                List<DispChartRecord> chart = dispChartList.FindAll(dispChart => dispChart.ChartNo == chartList[cntAllChart].No);

                //作ったchartが0ならそのグラフはいらない
                if (chart.Count > 0)
                {
                    result.Add(this.vChartPanel.GetChart(cntChart++, chartList[cntAllChart], chart));
                }
                // Progress runs from 30 toward 100 by charts processed. With four charts the
                // values are 30, 47, 65 and 82, and DoWork sets 100 after SetChart.
                this.WaitMonitorForm.Value = (int)(30 + ((double)cntAllChart / chartList.Count) * 70);
            }

            return result;
        }

        /// <summary>
        /// 表示条件に応じたAnalysRecordのリストを作成
        /// </summary>
        /// <param name="unitList">単位グリッドより表示は1以上</param>
        /// <param name="alarmList">アラームグリッドのアラーム内容</param>
        /// <returns>表示条件に応じたAnalysRecordのリスト</returns>
        private List<AnalysRecord> CreateAnalysList(List<UnitFlexGrid.Record> unitList, List<AlarmFlexGrid.Record> alarmList)
        {
            // Builds one AnalysRecord per table row, in row order, holding the row's time, record
            // number, active alarms and unit values. The table must have a DateTime column 時間 and
            // an Int64 column レコード番号, because both are unboxed directly.
            List<AnalysRecord> analysList = new List<AnalysRecord>();

            foreach (DataRow dr in DatabaseManager.GetInstance().DataTable.Rows)
            {
                // 各アラームが発生しているかどうか探索する
                List<Int32> alarmNoList = new List<Int32>();
                // An alarm counts as active in a row only when its column exists, the cell is not
                // null and the value is true. For alarm No 5 the column is 警報05.
                alarmList.ForEach(info =>
                {
                    string columnName = string.Format("警報{0:D02}", info.No);
                    if (DatabaseManager.GetInstance().DataTable.Columns.Contains(columnName) && !dr.IsNull(columnName) && (bool)dr[columnName])
                    {
                        alarmNoList.Add(info.No);
                    }
                });

                // Each unit record copies the grid's unit info and takes the row's own value. A
                // null cell gives Value 0, IsNull true and an empty DispPatternName. Otherwise the
                // cell is parsed as a double, and DispPatternName comes from GetDispPatternName
                // using the data-name DispPattern. All units in a row share the same alarmNoList
                // instance.
                List<UnitFlexGrid.Record> unitItemList = new List<UnitFlexGrid.Record>();

                // Only units assigned to charts 1 through 60 are included. A unit with ChartNo 0
                // or above 60 is absent from UnitItemList, so GetValue returns NaN for it.
                unitList.FindAll(record => 0 < record.ChartNo && record.ChartNo <= 60)
                    .ForEach(item =>
                {
                    //単位ファイルのデータを使う
                    UnitInfoRecord unitInfo = new UnitInfoRecord()
                    {
                        AttributeCode = item.UnitInfo.AttributeCode,
                        Attribute = item.UnitInfo.Attribute,
                        Address = item.UnitInfo.Address,
                        No = item.UnitInfo.No,
                        Item = item.UnitInfo.Item,
                        DispPattern = item.UnitInfo.DispPattern,
                        AlarmNoList = alarmNoList,
                        DispPatternName
                        = dr.IsNull(item.UnitInfo.DispUnitItem) ? ""
                        : DatabaseManager.GetInstance().GetDispPatternName(
                            item.DataNameInfo.DispPattern,
                            Double.Parse(dr[item.UnitInfo.DispUnitItem].ToString()))
                    };

                    //単位情報リストにレコード追加。アイテムのデータはdbの値
                    unitItemList.Add(
                        new UnitFlexGrid.Record
                        {
                            Value = dr.IsNull(unitInfo.DispUnitItem) == false ? Double.Parse(dr[unitInfo.DispUnitItem].ToString()) : 0,
                            IsNull = dr.IsNull(unitInfo.DispUnitItem),
                            ChartNo = item.ChartNo,
                            Axis = item.Axis,
                            LineColor = item.LineColor,
                            UnitInfo = unitInfo,
                            DataNameInfo = item.DataNameInfo
                        });
                });

                //分析情報に単位情報の表示アイテムと時間を追加する
                analysList.Add(
                    new AnalysRecord()
                    {
                        UnitItemList = unitItemList,
                        DateTime = (DateTime)dr["時間"],
                        RecordNo = (long)dr["レコード番号"]
                    }
                );
            }

            return analysList;
        }

        /// <summary>
        /// グラフ情報リストを作成
        /// </summary>
        /// <param name="unitList">単位グリッドより表示は1以上</param>
        /// <param name="analysList">表示条件に応じたAnalysisRecordのリスト</param>
        /// <returns>グラフ情報リスト</returns>
        private List<DispChartRecord> CreateDispChartList(List<UnitFlexGrid.Record> unitList, List<AnalysRecord> analysList)
        {
            //新しいリスト
            List<DispChartRecord> dispChartList = new List<DispChartRecord>();
            //単位グリッドの情報でループ
            unitList.ForEach(unit =>
            {
                //日時リスト
                List<DateTime> dateTimeList = new List<DateTime>();
                //値リスト
                List<double> valueList = new List<double>();

                //分析情報ループ
                analysList.ForEach(analys =>
                {
                    //引っ張ってきた分析情報のリストにそれぞれ日時・要素単位・要素名を追加
                    dateTimeList.Add(analys.DateTime);
                    // Each analysis record adds one value, so DateTimeList and ValueList always
                    // have as many entries as the analysis list. The value is NaN wherever the
                    // unit is missing from that record.
                    valueList.Add(analys.GetValue(unit.UnitInfo.DispUnit, unit.UnitInfo.Item));
                });

                //新しいリストに追加
                dispChartList.Add(
                    new DispChartRecord()
                    {
                        Unit = unit.UnitInfo.DispUnit,
                        Item = unit.UnitInfo.Item,
                        ChartNo = unit.ChartNo,
                        Axis = unit.Axis,
                        LineColor = unit.LineColor,
                        DateTimeList = dateTimeList,
                        ValueList = valueList
                    });
            });
            // unitList is not filtered by ChartNo here, so every unit gets a series.
            // CreateChartControlList uses only those whose ChartNo matches a chart record.
            return dispChartList;
        }

        /// <summary>
        /// アラームゾーン情報リストを作成
        /// </summary>
        /// <param name="alarmList">アラームグリッド情報リスト</param>
        /// <param name="code">アラーム検出コード</param>
        /// <returns>アラームゾーン情報リスト</returns>
        private List<AlarmZone> CreateAlarmZoneList(List<AlarmFlexGrid.Record> alarmList, int code)
        {
            // Builds zones from the boolean 警報NN columns. DoWork calls this twice, with code 0 and
            // code 1, which yields the same spans with GroupIndex 0 or 1.
            DataTable dt = DatabaseManager.GetInstance().DataTable;

            List<AlarmZone> result = new List<AlarmZone>();

            // データがなければ帰る
            if (dt.Rows.Count <= 0)
            {
                // With no rows there is no first time to start from, so an empty list is returned.
                return result;
            }

            // アラームゾーンを作る
            alarmList.ForEach(info =>
            {
                // Each alarm starts with no open run. The first row's time is only an initial
                // value; CreateAlarmZoneWidth overwrites it before any zone is added.
                DateTime beginDateTime = (DateTime)dt.Rows[0]["時間"];
                DateTime lastDateTime = beginDateTime;
                bool isWrite = false;

                //横幅描画設定
                this.CreateAlarmZoneWidth(code, dt, info, ref result, ref beginDateTime, ref lastDateTime, ref isWrite);

                //isWriteがtrueなら、最終行まで続いたエリアが未追加なので最後に追加
                if (isWrite)
                {
                    // A run still open after the scan must have reached the last row, so it ends
                    // at that row's time. Values false, true, true produce a zone from the second
                    // row's time to the third's.
                    lastDateTime = (DateTime)dt.Rows[(dt.Rows.Count - 1)]["時間"];
                    isWrite = false;
                    // The name holds the alarm number and result.Count, and that count includes
                    // zones of every alarm added to this list so far. So alarm 2 after three
                    // earlier zones is named 警報エリア02_03.
                    result.Add(this.CreateAlarmZone(
                                                beginDateTime.ToOADate(), lastDateTime.ToOADate(),
                                                info.ZoneColor.Color, code, string.Format("警報エリア{0:D02}_{1:D02}", info.No, result.Count)));
                }
            });
            return result;
        }
        /// <summary>
        /// アラームゾーンの長さ描画設定
        /// </summary>
        /// <param name="code"></param>
        /// <param name="dt"></param>
        /// <param name="info"></param>
        /// <param name="result"></param>
        /// <param name="beginDateTime"></param>
        /// <param name="lastDateTime"></param>
        /// <param name="isWrite"></param>
        private void CreateAlarmZoneWidth(
            int code, DataTable dt, AlarmFlexGrid.Record info,
            ref List<AlarmZone> result, ref DateTime beginDateTime,
            ref DateTime lastDateTime, ref bool isWrite)
        {
            //横に|→?警報に該当する値がtrueは始点を変えて終点を追加していく or falseは連続したアラーム
            for (int cntRow = 0; cntRow < dt.Rows.Count; cntRow++)
            {
                // The 警報NN column for info.No must exist, because IsNull with an unknown column
                // name throws. A null cell counts as no alarm.
                bool alarmValue = false;

                //該当する列データがnullでない場合
                if (dt.Rows[cntRow].IsNull(string.Format("警報{0:D02}", info.No)) == false)
                {
                    alarmValue = (bool)dt.Rows[cntRow][string.Format("警報{0:D02}", info.No)];
                }

                //該当行のデータがアラームならtrue
                if (alarmValue)
                {
                    //終点を変えるための始点を
                    if (isWrite == false)
                    {
                        // A run begins at the first alarmed row that follows a non-alarmed row or
                        // the start of the table.
                        beginDateTime = (DateTime)dt.Rows[cntRow]["時間"];
                        isWrite = true;
                    }
                    //ループの中で抜ける前に終点を追加していけば元の時間を残していける
                    lastDateTime = (DateTime)dt.Rows[cntRow]["時間"];
                }
                //アラームじゃないかつ、始点終点が決まっている場合
                else if (isWrite)
                {
                    // A zone closes at the first non-alarmed row but ends at the previous alarmed
                    // row's time. With times 10:00 to 10:04 and values F, T, T, F, T, a zone from
                    // 10:01 to 10:02 is added here and the run at 10:04 is left open for the
                    // caller.
                    isWrite = false;

                    result.Add(this.CreateAlarmZone(
                                             beginDateTime.ToOADate(), lastDateTime.ToOADate(),
                                             info.ZoneColor.Color, code, string.Format("警報エリア{0:D02}_{1:D02}", info.No, result.Count)));
                }
            }
        }
        /// <summary>
        /// アラームゾーン情報から警告エリアを作成
        /// </summary>
        /// <param name="beginDateTime">警報開始日時</param>
        /// <param name="endDateTime">警報終了日時</param>
        /// <param name="color">背景色</param>
        /// <param name="alarm">アラーム検出</param>
        /// <param name="name">アラームゾーン名</param>
        /// <returns>警報エリア</returns>
        private AlarmZone CreateAlarmZone(
            double beginDateTime,
            double endDateTime,
            Color color,
            int alarm,
            string name)
        {
            // Each side of the zone is widened by CycleInterval / 3 seconds. With CycleInterval 6
            // the zone grows 2 seconds on each side, so a single-row zone from t to t becomes 4
            // seconds wide.
            DataInfoRecord dataInfoRecord = DatabaseManager.GetInstance().DataInfo;
            //警報の直線が間引くときに表示されないときのために間隔調整
            double occupancyRate = dataInfoRecord.CycleInterval / 3;
            double alarmBeginAdjustment, alarmEndAdjustment;

            // The extents are OLE Automation dates. Converting back to DateTime lets the margin be
            // added in seconds before converting again.
            DateTime startAdjustmentConversion = DateTime.FromOADate(beginDateTime);
            DateTime startAdjustment = startAdjustmentConversion.AddSeconds(-occupancyRate);
            alarmBeginAdjustment = startAdjustment.ToOADate();

            DateTime endAdjustmentConversion = DateTime.FromOADate(endDateTime);
            alarmEndAdjustment = endAdjustmentConversion.AddSeconds(occupancyRate).ToOADate();

            // GroupIndex receives the code passed to CreateAlarmZoneList. The rectangle is filled
            // with the alarm's zone color and has a transparent foreground. Every zone starts
            // visible, and SetAlarmVisible later finds it by Name.
            AlarmZone zone = new AlarmZone
            {
                NearExtent = alarmBeginAdjustment,
                FarExtent = alarmEndAdjustment,
                Shape = AlarmZoneShapeEnum.Rectangle,
                BackColor = color,
                ForeColor = Color.Transparent,
                GroupIndex = alarm,
                Name = name,
                Visible = true
            };

            return zone;
        }

        /// <summary>
        /// 演算式断片得る
        /// </summary>
        /// <param name="alarm">アラームグリッドの行情報</param>
        private void MakeDispConditionFormula(AlarmFlexGrid.Record alarm)
        {
            // Turns one alarm's conditions into a boolean expression column named 警報NN on the
            // shared table. Each condition becomes a parenthesized term, and the terms are joined
            // with or, so the alarm is true when any condition holds.
            DataTable dt = DatabaseManager.GetInstance().DataTable;
            StringBuilder strForm = new StringBuilder();

            // アラームが持つ演算条件ごとに探索する
            for (int cnt = 0; cnt < alarm.ConditionList.Count; cnt++)
            {
                // " or " is placed before every term except the first.
                if (strForm.Length > 0)
                {
                    strForm.Append(" or ");
                }
                AlarmFlexGrid.Record.Condition.ConditionType type = alarm.ConditionList[cnt].Type;

                switch (type)
                {
                    // Comparison and matrix comparison terms use the condition's own formula text
                    // and need no helper column.
                    case AlarmFlexGrid.Record.Condition.ConditionType.Comparison:
                    case AlarmFlexGrid.Record.Condition.ConditionType.MatrixComparison:     // 行列比較：行列の値が一つでも設定値を越えた場合にALARM
                        // 設定値
                        strForm.AppendFormat(" ( {0} ) ", alarm.ConditionList[cnt].GetFormula());
                        break;
                    case AlarmFlexGrid.Record.Condition.ConditionType.ArithmeticOperations:  // 四則演算
                        //現在の値をDataTableに追加して比較演算
                        String newColumnName = String.Format("警報{0:D02}演算{1:D02}現在値", alarm.No, cnt + 1);

                        // For arithmetic, a Single expression column computes the current value,
                        // and the term compares that column. For alarm 3's second condition the
                        // column is 警報03演算02現在値.
                        String calculationFormula = alarm.ConditionList[cnt].GetCalculationFormula();
                        dt.Columns.Add(newColumnName, Type.GetType("System.Single"), calculationFormula.ToString());


                        strForm.AppendFormat(" ( {0} ) ", alarm.ConditionList[cnt].GetFormula(newColumnName));
                        break;

                    case AlarmFlexGrid.Record.Condition.ConditionType.AmountOfChange:       // 変化量
                        // 変化量の演算項目と演算周期
                        String value1 = alarm.ConditionList[cnt].Value1;
                        // 周期単位の時刻列を追加する
                        String cycle = String.Format("{0}周期", value1);
                        // The change amount needs the source column shifted back one row. That
                        // copy is added once as "{Value1}周期" and is reused by every condition with
                        // the same Value1.
                        this.CreateTimeString(dt, value1, cycle, 1);

                        // The change is computed in a Single expression column, 警報NN演算MM変化量, from
                        // the formula over the shifted column, and the term compares that column.
                        String cyclecalculationFormula = alarm.ConditionList[cnt].GetCalculationFormula(cycle);
                        newColumnName = String.Format("警報{0:D02}演算{1:D02}変化量", alarm.No, cnt + 1);
                        dt.Columns.Add(newColumnName, Type.GetType("System.Single"), cyclecalculationFormula.ToString());

                        strForm.AppendFormat(" ( {0} ) ", alarm.ConditionList[cnt].GetFormula(newColumnName));

                        break;

                    case AlarmFlexGrid.Record.Condition.ConditionType.RateOfChange:          // 変化率
                        // 変化率の演算項目と演算周期
                        value1 = alarm.ConditionList[cnt].Value1;
                        // 周期単位の時刻列を追加する
                        cycle = String.Format("{0}周期", value1);
                        // Rate of change needs two shifted copies, {Value1}周期 one row back and
                        // {Value1}周期前 two rows back, and both are passed to the calculation
                        // formula.
                        String cycleRate = String.Format("{0}周期前", value1);
                        this.CreateTimeString(dt, value1, cycle, 1);
                        this.CreateTimeString(dt, value1, cycleRate, 2);

                        cyclecalculationFormula = alarm.ConditionList[cnt].GetCalculationFormula(cycle, cycleRate);
                        newColumnName = String.Format("警報{0:D02}演算{1:D02}変化率", alarm.No, cnt + 1);
                        dt.Columns.Add(newColumnName, Type.GetType("System.Single"), cyclecalculationFormula.ToString());

                        strForm.AppendFormat(" ( {0} ) ", alarm.ConditionList[cnt].GetFormula(newColumnName));

                        break;
                    // Any other condition type adds no term.
                    default:

                        break;
                }
            }

            // This column is added last because a DataTable expression can only refer to columns
            // that already exist. That includes the helper columns created above.
            String columnName = String.Format("警報{0:D02}", alarm.No);

            dt.Columns.Add(columnName, Type.GetType("System.Boolean"), strForm.ToString());
        }

        /// <summary>
        /// 前周期の列をdatatableに追加
        /// </summary>
        /// <param name="dt">元情報の入ったtable</param>
        /// <param name="fromColumn">コピー元列名</param>
        /// <param name="toColumn">追加先の列名</param>
        /// <param name="cycle">変化前ならコピー先列1つ分、変化率なら2つ分の周期後にする</param>
        private void CreateTimeString(DataTable dt, String fromColumn, String toColumn, int cycle)
        {
            // Each shifted column is built once per name. A later call with the same toColumn
            // keeps the existing copy, even if its cycle differs.
            if (dt.Columns.Contains(toColumn))
            {
                return;
            }

            //変化前ならコピー先列1つ分、変化率なら2つ分の周期後にする
            dt.Columns.Add(toColumn, Type.GetType("System.Double"));
            // Rows before index cycle stay DBNull. With cycle 2 and five rows, rows 2, 3 and 4
            // take the values of rows 0, 1 and 2, while rows 0 and 1 have no earlier value.
            for (int cntRow = cycle; cntRow < dt.Rows.Count; cntRow++)
            {
                // Cells are copied as they are, without conversion. fromColumn must exist in the
                // table, or the indexer throws.
                dt.Rows[cntRow][toColumn] = dt.Rows[cntRow - cycle][fromColumn];
            }
        }
        #endregion
        #region デザイナー
        /// <summary>
        /// InitializeComponent never assigns components, so the check in Dispose skips it. The
        /// controls are disposed through base.Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ChartPanel vChartPanel;
        private System.Windows.Forms.Panel vOperationPanel;
        /// <summary>
        /// CancelAsync in Show requires WorkerSupportsCancellation, which InitializeComponent sets
        /// to true along with the DoWork and RunWorkerCompleted handlers.
        /// </summary>
        private System.ComponentModel.BackgroundWorker vBackgroundWorkerMakeChart;
        private System.Windows.Forms.Button vPrintButton;
        private System.Windows.Forms.Button vCloseButton;
        /// <summary>
        /// InitializeComponent starts this with ScrollMaximum 10 and ZoomValue 10. The completion
        /// handler then replaces ScrollMaximum with the record count.
        /// </summary>
        private ZoomControl vZoomControl;
        private System.Windows.Forms.HScrollBar vHScrollBar;
        private System.Windows.Forms.Button vFileButton;
        private System.Windows.Forms.FolderBrowserDialog vFolderBrowserDialog;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップする
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// コントロールを初期化する
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartForm));
            this.vBackgroundWorkerMakeChart = new System.ComponentModel.BackgroundWorker();
            this.vChartPanel = new ChartPanel();
            this.vOperationPanel = new System.Windows.Forms.Panel();
            this.vHScrollBar = new System.Windows.Forms.HScrollBar();
            this.vZoomControl = new ZoomControl();
            this.vCloseButton = new System.Windows.Forms.Button();
            this.vFileButton = new System.Windows.Forms.Button();
            this.vPrintButton = new System.Windows.Forms.Button();
            this.vFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.vOperationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // vBackgroundWorkerMakeChart
            // 
            this.vBackgroundWorkerMakeChart.WorkerSupportsCancellation = true;
            this.vBackgroundWorkerMakeChart.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnBackgroundWorkerMakeChartDoWork);
            this.vBackgroundWorkerMakeChart.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnBackgroundWorkerMakeChartRunWorkerCompleted);
            // 
            // vChartPanel
            // 
            resources.ApplyResources(this.vChartPanel, "vChartPanel");
            this.vChartPanel.BackColor = System.Drawing.SystemColors.Window;
            this.vChartPanel.BeginDateTime = new System.DateTime(0L);
            this.vChartPanel.EndDateTime = new System.DateTime(0L);
            this.vChartPanel.IsOutPutImage = false;
            this.vChartPanel.Name = "vChartPanel";
            this.vChartPanel.SpreadSheetForm = null;
            // 
            // vOperationPanel
            // 
            resources.ApplyResources(this.vOperationPanel, "vOperationPanel");
            this.vOperationPanel.Controls.Add(this.vHScrollBar);
            this.vOperationPanel.Controls.Add(this.vZoomControl);
            this.vOperationPanel.Controls.Add(this.vCloseButton);
            this.vOperationPanel.Controls.Add(this.vFileButton);
            this.vOperationPanel.Controls.Add(this.vPrintButton);
            this.vOperationPanel.Name = "vOperationPanel";
            // 
            // vHScrollBar
            // 
            resources.ApplyResources(this.vHScrollBar, "vHScrollBar");
            this.vHScrollBar.LargeChange = 1;
            this.vHScrollBar.Maximum = 0;
            this.vHScrollBar.Name = "vHScrollBar";
            this.vHScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vHScrollBar_Scroll);
            // 
            // vZoomControl
            // 
            resources.ApplyResources(this.vZoomControl, "vZoomControl");
            this.vZoomControl.MaximumSize = new System.Drawing.Size(276, 28);
            this.vZoomControl.MinimumSize = new System.Drawing.Size(276, 28);
            this.vZoomControl.Name = "vZoomControl";
            this.vZoomControl.ScrollMaximum = 10;
            this.vZoomControl.ScrollMinimum = 0;
            this.vZoomControl.ScrollValue = 0;
            this.vZoomControl.ZoomMaximum = 10;
            this.vZoomControl.ZoomMinimum = 0;
            this.vZoomControl.ZoomValue = 10;
            this.vZoomControl.ScrollValueChanged += new System.EventHandler(this.vZoomControl_ScrollValueChanged);
            this.vZoomControl.ZoomValueChanged += new System.EventHandler(this.vZoomControl_ZoomValueChanged);
            // 
            // vCloseButton
            // 
            resources.ApplyResources(this.vCloseButton, "vCloseButton");
            this.vCloseButton.Name = "vCloseButton";
            this.vCloseButton.UseVisualStyleBackColor = true;
            this.vCloseButton.Click += new System.EventHandler(this.vCloseButton_Click);
            // 
            // vFileButton
            // 
            resources.ApplyResources(this.vFileButton, "vFileButton");
            this.vFileButton.Name = "vFileButton";
            this.vFileButton.UseVisualStyleBackColor = true;
            this.vFileButton.Click += new System.EventHandler(this.vFileButton_Click);
            // 
            // vPrintButton
            // 
            resources.ApplyResources(this.vPrintButton, "vPrintButton");
            this.vPrintButton.Name = "vPrintButton";
            this.vPrintButton.UseVisualStyleBackColor = true;
            this.vPrintButton.Click += new System.EventHandler(this.vPrintButton_Click);
            // 
            // ChartForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vChartPanel);
            this.Controls.Add(this.vOperationPanel);
            this.Name = "ChartForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnChartForm_FormClosing);
            this.Resize += new System.EventHandler(this.OnResize);
            this.vOperationPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        /// <summary>
        /// 分析情報
        /// </summary>
        public class AnalysRecord
        {
            /// <summary>
            /// Holds one table row as built by CreateAnalysList: its time, its record number and
            /// the unit records for charts 1 through 60.
            /// </summary>
            private DateTime _DateTime;
            private long _RecordNo;
            private List<UnitFlexGrid.Record> _UnitItemList;
            /// <summary>
            /// 日時を取得または設定
            /// </summary>
            /// <value>日時</value>
            public DateTime DateTime
            {
                get
                {
                    return this._DateTime;
                }

                set
                {
                    this._DateTime = value;
                }
            }

            /// <summary>
            /// レコード番号を取得または設定
            /// </summary>
            /// <value>レコード番号</value>
            public long RecordNo
            {
                get
                {
                    return this._RecordNo;
                }

                set
                {
                    this._RecordNo = value;
                }
            }

            /// <summary>
            /// 単位グリッドの情報リストを取得または設定
            /// </summary>
            /// <value>単位グリッドの情報リスト</value>
            public List<UnitFlexGrid.Record> UnitItemList
            {
                get
                {
                    return this._UnitItemList;
                }

                set
                {
                    this._UnitItemList = value;
                }
            }

            /// <summary>
            /// 現在値を取得する
            /// </summary>
            /// <param name="unit">単位</param>
            /// <param name="item">項目</param>
            /// <returns>値</returns>
            public double GetValue(string unit, string item)
            {
                // Find returns the first unit with the same display unit and item, so a later
                // duplicate is never read. NaN marks a unit that is absent from this record.
                UnitFlexGrid.Record unitRecord = this.UnitItemList.Find(
                    record => record.UnitInfo.DispUnit == unit && record.UnitInfo.Item == item);

                if (unitRecord == null)
                {
                    return double.NaN;
                }
                else
                {
                    return unitRecord.Value;
                }
            }
        }
        /// <summary>
        /// モニタグラフィック出力画面で使用するグラフ情報
        /// </summary>
        public class DispChartRecord
        {
            /// <summary>
            /// Holds one series for one chart. DateTimeList and ValueList are parallel lists with
            /// one entry per analysis record, and ValueList may hold NaN entries.
            /// </summary>
            private List<DateTime> _DateTimeList;
            private string _Unit;
            private string _Item;
            private List<double> _ValueList;
            private int _ChartNo;
            private int _Axis;
            private Color _LineColor;

            /// <summary>
            /// 日時を取得または設定
            /// </summary>
            /// <value>日時</value>
            public List<DateTime> DateTimeList
            {
                get
                {
                    return this._DateTimeList;
                }

                set
                {
                    this._DateTimeList = value;
                }
            }

            /// <summary>
            /// 単位を取得または設定
            /// </summary>
            /// <value>単位</value>
            public string Unit
            {
                get
                {
                    return this._Unit;
                }

                set
                {
                    this._Unit = value;
                }
            }

            /// <summary>
            /// 項目を取得または設定
            /// </summary>
            /// <value>項目</value>
            public string Item
            {
                get
                {
                    return this._Item;
                }

                set
                {
                    this._Item = value;
                }
            }

            /// <summary>
            /// 値のリストを取得または設定
            /// </summary>
            /// <value>値のリスト</value>
            public List<double> ValueList
            {
                get
                {
                    return this._ValueList;
                }

                set
                {
                    this._ValueList = value;
                }
            }

            /// <summary>
            /// チャート番号を取得または設定
            /// </summary>
            /// <value>チャート番号</value>
            public int ChartNo
            {
                get
                {
                    return this._ChartNo;
                }

                set
                {
                    this._ChartNo = value;
                }
            }

            /// <summary>
            /// 軸を取得または設定
            /// </summary>
            /// <value>軸</value>
            public int Axis
            {
                get
                {
                    return this._Axis;
                }

                set
                {
                    this._Axis = value;
                }
            }

            /// <summary>
            /// 線色を取得または設定
            /// </summary>
            /// <value>線色</value>
            public Color LineColor
            {
                get
                {
                    return this._LineColor;
                }

                set
                {
                    this._LineColor = value;
                }
            }
        }
        /// <summary>
        /// バックグラウンドワーカのチャート作成用の引数情報
        /// </summary>
        private class BackgroundWorkerMakeChartData_DoWorkEventArgs
        {
            /// <summary>
            /// The setters are private, so the argument is fixed once the constructor stores the
            /// values Show passes in.
            /// </summary>
            private DateTime _BeginDateTime;
            private DateTime _EndDateTime;
            private List<UnitFlexGrid.Record> _UnitList;
            private List<AlarmFlexGrid.Record> _AlarmList;
            private List<ChartFlexGrid.Record> _ChartList;

            /// <summary>
            /// 開始日時を取得または設定
            /// </summary>
            /// <value>開始日時</value>
            public DateTime BeginDateTime
            {
                get
                {
                    return this._BeginDateTime;
                }

                private set
                {
                    this._BeginDateTime = value;
                }
            }

            /// <summary>
            /// 終了日時を取得または設定
            /// </summary>
            /// <value>終了日時</value>
            public DateTime EndDateTime
            {
                get
                {
                    return this._EndDateTime;
                }

                private set
                {
                    this._EndDateTime = value;
                }
            }
            /// <summary>
            /// 単位グリッドの登録情報を取得または設定
            /// </summary>
            /// <value>単位グリッドの登録情報</value>
            public List<UnitFlexGrid.Record> UnitList
            {
                get
                {
                    return this._UnitList;
                }

                private set
                {
                    this._UnitList = value;
                }
            }
            /// <summary>
            /// アラームグリッドの登録情報を取得または設定
            /// </summary>
            /// <value>アラームグリッドの登録情報</value>
            public List<AlarmFlexGrid.Record> AlarmList
            {
                get
                {
                    return this._AlarmList;
                }

                private set
                {
                    this._AlarmList = value;
                }
            }
            /// <summary>
            /// グラフグリッドの登録情報を取得または設定
            /// </summary>
            /// <value>グラフグリッドの登録情報</value>
            public List<ChartFlexGrid.Record> ChartList
            {
                get
                {
                    return this._ChartList;
                }

                private set
                {
                    this._ChartList = value;
                }
            }
            /// <summary>
            /// ワーカのチャート作成用の引数情報のインスタンスを初期化する
            /// </summary>
            /// <param name="beginDateTime">開始日時</param>
            /// <param name="endDateTime">終了日時</param>
            /// <param name="unitList">単位グリッドの登録情報</param>
            /// <param name="alarmList">アラームグリッドの登録情報</param>
            /// <param name="chartList">グラフグリッドの登録情報</param>
            public BackgroundWorkerMakeChartData_DoWorkEventArgs(
                DateTime beginDateTime, DateTime endDateTime,
                List<UnitFlexGrid.Record> unitList, List<AlarmFlexGrid.Record> alarmList,
                List<ChartFlexGrid.Record> chartList)
            {
                this.BeginDateTime = beginDateTime;
                this.EndDateTime = endDateTime;
                this.UnitList = unitList;
                this.AlarmList = alarmList;
                this.ChartList = chartList;
            }
        }
        /// <summary>
        /// チャート作成完了後のリザルトチャート用の引数情報
        /// </summary>
        private class BackgroundWorkerMakeChartData_RunWorkerCompletedEventArgs
        {
            /// <summary>
            /// Carries the worker's output to the completion handler through e.Result, and is fixed
            /// at construction like the argument class.
            /// </summary>
            private List<AnalysRecord> _AnalysList;
            private List<AlarmFlexGrid.Record> _AlarmList;

            /// <summary>
            /// 分析情報リストを取得または設定
            /// </summary>
            /// <value>分析情報リスト</value>
            public List<AnalysRecord> AnalysList
            {
                get
                {
                    return this._AnalysList;
                }

                private set
                {
                    this._AnalysList = value;
                }
            }
            /// <summary>
            /// アラームグリッドの登録情報を取得または設定
            /// </summary>
            /// <value>アラームグリッドの登録情報</value>
            public List<AlarmFlexGrid.Record> AlarmList
            {
                get
                {
                    return this._AlarmList;
                }

                private set
                {
                    this._AlarmList = value;
                }
            }
            /// <summary>
            /// チャート作成完了後のリザルトチャート用の引数情報のインスタンスを初期化する
            /// </summary>
            /// <param name="analysList">分析情報リスト</param>
            /// <param name="alarmList">アラームグリッドの登録情報</param>
            public BackgroundWorkerMakeChartData_RunWorkerCompletedEventArgs(
                List<AnalysRecord> analysList, List<AlarmFlexGrid.Record> alarmList)
            {
                this.AnalysList = analysList;
                this.AlarmList = alarmList;
            }
        }
        /// <summary>
        /// Pairs an index into the chart panel's Controls with the visibility that SetChartVisible
        /// applies there. ChartIndex must be a valid index, and the control at it must be a
        /// ChartControl.
        /// </summary>
        public class ChartVisibleRecord
        {
            private int _ChartIndex = default(int);
            private bool _Visible = default(bool);
            /// <summary>
            /// チャートインデックスを取得する
            /// </summary>
            /// <value>チャートインデックス</value>
            public int ChartIndex
            {
                get
                {
                    return this._ChartIndex;
                }

                private set
                {
                    this._ChartIndex = value;
                }
            }
            /// <summary>
            /// 可視フラグを取得する
            /// </summary>
            /// <value>可視フラグ</value>
            public bool Visible
            {
                get
                {
                    return this._Visible;
                }

                private set
                {
                    this._Visible = value;
                }
            }
            /// <summary>
            /// 可視を限定するクラスのインスタンスを初期化する
            /// </summary>
            /// <param name="chartIndex"></param>
            /// <param name="visible"></param>
            public ChartVisibleRecord(int chartIndex, bool visible)
            {
                // Both values are set once here and cannot be changed afterwards.
                this.ChartIndex = chartIndex;
                this.Visible = visible;
            }
        }
    }
}
