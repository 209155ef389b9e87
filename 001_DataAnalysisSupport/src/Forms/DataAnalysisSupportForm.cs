/*
 * Runs the main window of the data analysis tool. It gathers checked connections, a unit grid, an
 * alarm-zone grid, a chart-settings grid, a start and end period and a free note, then passes them
 * to a ChartForm for display or to a favorite file for saving and loading. Most unit changes
 * (connection checks, the unit selection dialog, pastes, favorite loads) run the same steps:
 * assign the unit grid's list to alarmGrid.UnitList, build the condition list, have alarmGrid
 * re-check against it, then call SetEnabled. SetEnabled turns on the Show button only when some
 * unit has a ChartNo from 1 to 60. The form keeps one ChartForm reference, which it closes before
 * opening a new one and when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using DataAnalysisSupport.Managers;
using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Controls;
using DataAnalysisSupport.Controls.FlexGrids;
using DataAnalysisSupport.Forms.Favorite;
using Condition = DataAnalysisSupport.Databases.ReadTables.MonitorData.Condition;

namespace DataAnalysisSupport.Forms {
    // ###############################################################
    // #
	// # 　名称　　：データ分析支援アプリケーションのフォームクラス
	// #
	// # 　説明　　：画面の制御を行う
    // #
	// ###############################################################
    public class DataAnalysisSupportForm : AbstractForm {
        // ------------------------------------------------
        // 定数
        // ------------------------------------------------
        // 注意警告判定基準日数
        public const int WARNING_DAYS = 100;

        // ------------------------------------------------
        // 変数
        // ------------------------------------------------
        // 表示画面クラス
        private ChartForm dataChart = null;

        // ------------------------------------------------
        // プロパティ
        // ------------------------------------------------
        // お気に入りファイルパス
        // ------------------------------------------------
        private string FavoriteFilePath { get; set; }

        // ################################################
        // #
        // #  画面起動時に実行される処理
        // #
        // ################################################
        /// <summary>
        /// 各コントロールの初期化を行う
        /// </summary>
        public DataAnalysisSupportForm() {
            // 画面部品初期化
            this.InitializeComponent();

            // --------------------------------
            // メインフォームのコンテキストメニュー設定
            // --------------------------------
            this.ContextMenu = new ContextMenu();

            // 変換係数設定メニューの表示有無を設定する
            this.menuTypeSetting.Visible = CultureManager.IsTypeConversionEnabled;
        }

        // ################################################
        // #
        // #  Loadイベント
        // #
        // ################################################
        /// <summary>
        /// 画面起動時ロード処理
        /// </summary>
        private void DataAnalysisSupport_Load(object sender,EventArgs e) {
            // ログ出力
            LogManager.Trace("");

            // コントロールを無効化する
            this.Enabled = false;

            // 接続情報一覧を初期化
            this.connectionListView.Initialize();

            // 単位一覧の初期化
            this.unitGrid.Initialize(this.connectionListView.CheckedAddressList);

            // 警報ゾーン設定一覧の初期化
            this.alarmGrid.Initialize();

            // グラフ設定の初期化
            this.chartGrid.Initialize();

            // 開始日時選択の設定
            this.startTimePicker.CustomFormat = DataAnalysisSupport.Properties.Resources.DateTimeFormat;
            // Both pickers are bounded by the span that DataInfo reports. Value is assigned only
            // after MinDate and MaxDate, because a DateTimePicker rejects a Value outside its
            // current bounds.
            this.startTimePicker.MinDate = DatabaseManager.GetInstance().DataInfo.BeginDateTime;
            this.startTimePicker.MaxDate = DatabaseManager.GetInstance().DataInfo.EndDateTime;
            // The start picker defaults to the earliest time in the data.
            this.startTimePicker.Value = DatabaseManager.GetInstance().DataInfo.BeginDateTime;

            // 終了日時選択の設定
            this.endTimePicker.CustomFormat = DataAnalysisSupport.Properties.Resources.DateTimeFormat;
            // The end picker uses the same bounds but defaults to the latest time, so the first
            // period covers all the data.
            this.endTimePicker.MinDate = DatabaseManager.GetInstance().DataInfo.BeginDateTime;
            this.endTimePicker.MaxDate = DatabaseManager.GetInstance().DataInfo.EndDateTime;
            this.endTimePicker.Value = DatabaseManager.GetInstance().DataInfo.EndDateTime;

            // コントロールを有効化する
            this.Enabled = true;
        }

        // ################################################
        // #
        // #  FormClosingイベント
        // #
        // ################################################
        /// <summary>
        /// 画面を閉じる際の処理
        /// </summary>
        private void DataAnalysisSupport_FormClosing(object sender, FormClosingEventArgs e) {
            // ログ出力
            LogManager.Trace("");

            // 「終了しますか？」を表示
            if (MessageForm.Show(MessageForm.MessageCode.Q102) != DialogResult.Yes) {
                // キャンセルされた場合、Cancelをtrueにして、終了処理はしない
                e.Cancel = true;
                // Setting Cancel keeps this form open. Returning here also leaves any open chart
                // window in place.
                return;
            }

            // 表示画面クラスが表示されていれば閉じる
            if (this.dataChart != null && this.dataChart.Visible) {
                // The chart window is closed only if one was created and is still visible. A
                // reference to a form that is already closed is left alone.
                this.dataChart.Close();
            }
        }

        // ################################################
        // #
        // #  KeyDownイベント
        // #
        // ################################################
        private void DataAnalysisSupport_KeyDown(object sender, KeyEventArgs e) {
            // ログ出力
            LogManager.Trace("");

            // 「Ctrl + C」の場合
            if (e.KeyData == (Keys.C | Keys.Control)) {
                // コピー処理を行う
                this.CopyGridData();
            // 「Ctrl + V」の場合
            } else if (e.KeyData == (Keys.V | Keys.Control)) {
                // 貼り付けが行われなかった場合は処理をスキップ
                if (!PasteGridData()) {
                    // No grid had focus, or that grid's PasteData returned false, so there is
                    // nothing to re-check.
                    return;
                }

                // グラフ設定にフォーカスがある場合、条件一覧の判定を行わないため、処理をスキップする
                if (this.ActiveControl.Name == this.chartGrid.Name) {
                    // A paste into chartGrid does not change the unit list, so the alarm re-check
                    // below is skipped for it.
                    return;
                }

                // 判定条件を更新する
                this.alarmGrid.UnitList = this.unitGrid.GetList();
                // Order matters here. alarmGrid must receive the current unit list before it is
                // checked against the conditions built from that same list. The return value is
                // not used.
                List<Condition> conditionList = this.unitGrid.GetConditionList();
                this.alarmGrid.IsAvailableData(conditionList);

                // 単位の一覧にフォーカスがある場合、画面の更新
                if (this.ActiveControl.Name == this.unitGrid.Name) {
                    // 画面の活性状態設定
                    this.SetEnabled();
                }
            }
        }

        // ################################################
        // #
        // #  ItemCheckedイベント
        // #
        // ################################################
        /// <summary>
        /// 接続情報選択時処理
        /// </summary>
        private void connectionListView_ItemChecked(object sender, ItemCheckedEventArgs e) {
            // ログ出力
            LogManager.Trace("");

            // 単位一覧の初期化
            this.unitGrid.InitializeUnitComboBox(this.connectionListView.CheckedAddressList);

            // 単位一覧の有無行状態の設定
            this.unitGrid.SetRowsVisible();

            // 警報ゾーン設定にも処理を行うため、インスタンスを取得して処理を書く
            this.alarmGrid.UnitList = this.unitGrid.GetList();
            // The unit combo boxes and row visibility are rebuilt from the newly checked addresses
            // first, so the list and conditions read here already reflect the new connections.
            List<Condition> conditionList = this.unitGrid.GetConditionList();
            this.alarmGrid.IsAvailableData(conditionList);

            // 画面の活性状態設定
            this.SetEnabled();
        }

        // ################################################
        // #
        // #  単位一覧の単位番号コンボボックス選択イベント
        // #
        // ################################################
        /// <summary>
        /// 単位一覧の単位番号コンボボックス選択時処理
        /// </summary>
        private void UnitGrid_UnitItemChanged(object sender, EventArgs e) {
            // ログ出力
            LogManager.Trace("");

            // 警報ゾーン設定にも処理を行うため、インスタンスを取得して処理を書く
            this.alarmGrid.UnitList = this.unitGrid.GetList();

            // 画面の活性状態設定
            this.SetEnabled();
        }

        // ################################################
        // #
        // #  単位一覧のグラフ出力欄コンボボックス選択イベント
        // #
        // ################################################
        /// <summary>
        /// 単位一覧のグラフ出力欄コンボボックス選択時処理
        /// </summary>
        private void UnitGrid_ChartNoChanged(object sender, EventArgs e) {
            // ログ出力
            LogManager.Trace("");

            // 画面の活性状態設定
            this.SetEnabled();
        }

        // ################################################
        // #
        // #  表示ボタン選択イベント
        // #
        // ################################################
        /// <summary>
        /// 表示ボタン選択時処理
        /// </summary>
        private void ButtonShow_Click(object sender,EventArgs e) {
            // ログ出力
            LogManager.Trace("");

            // データ確認
            if (!this.unitGrid.IsAvailableData()) {
                // The checks run in order and stop at the first failing grid. The unit grid is
                // checked first because the condition list is built from it.
                return;
            }

            // 条件一覧
            List<Condition> conditionList = this.unitGrid.GetConditionList();

            // 警報ゾーン設定のデータ確認
            if (this.alarmGrid.IsAvailableData(conditionList) ==
                AlarmFlexGrid.DataInfo.Invalid) {

                // 画面の活性状態設定
                this.SetEnabled();

                // 開始値が終了値以上の値の場合はエラーメッセージを表示して終了
                MessageForm.Show(MessageForm.MessageCode.E104);
                // Only an Invalid result blocks display; any other DataInfo value lets processing
                // continue. SetEnabled runs before the message so the button state matches the
                // grids that were just re-checked.
                return;
            }

            // グラフ設定のデータ確認
            if (!this.chartGrid.IsAvailableData()) {
                return;
            }

            // 開始時間と終了時間の大小チェック
            TimeSpan diff = this.endTimePicker.Value - this.startTimePicker.Value;
            // TotalDays <= 0 rejects both an end time before the start and two equal times. For
            // example, 10:00 to 10:00 on the same day gives 0 and is rejected, while 10:00 to
            // 10:01 gives about 0.0007 and passes. A span above WARNING_DAYS, such as 100.5 days,
            // shows only a warning and display continues; exactly 100 days shows none.
            if (diff.TotalDays <= 0) {
                // 終了日の方が開始日より古い場合はエラーメッセージを表示して終了
                MessageForm.Show(MessageForm.MessageCode.E106);
                return;
            // 指定した基準日数より期間が広い場合
            } else if (diff.TotalDays > WARNING_DAYS) {
                // 注意メッセージを表示
                MessageForm.Show(MessageForm.MessageCode.W101);
            }

            // 表示画面クラスが表示されていれば閉じる
            if (this.dataChart != null && this.dataChart.Visible) {
                // Only one chart window is kept. A visible earlier one is closed before the
                // reference is replaced.
                this.dataChart.Close();
            }

            // グラフ表示クラス
            this.dataChart = new ChartForm();
            // The new window is placed 5 pixels left of and 5 pixels above this form's location.
            this.dataChart.Location = Point.Subtract(Location, new Size(5, 5));

            // Show receives the condition list built before the checks, the chosen period, and
            // lists taken fresh from all three grids.
            this.dataChart.Show(conditionList,
                this.startTimePicker.Value, this.endTimePicker.Value,
                this.unitGrid.GetList(),
                this.alarmGrid.GetList(), this.chartGrid.GetList()
            );
        }

        // ################################################
        // #
        // #  開くボタン選択イベント
        // #
        // ################################################
        /// <summary>
        /// 開くボタン選択時処理
        /// </summary>
        private void openButton_Click(object sender, EventArgs e) {
            // ログ出力
            LogManager.Trace("");

            // --------------------------------
            // 読込むお気に入りファイル名をダイアログで選択
            // --------------------------------
            // * 直近のお気に入りファイルパスを渡す
            LoadFavoriteForm loadForm = new LoadFavoriteForm();
            // The last favorite path used is handed to the dialog. It stays null until a file has
            // been opened or saved.
            loadForm.LastFavoriteFilePath = this.FavoriteFilePath;

            // 選択ファイルが無い場合は終了
            if (loadForm.ShowDialog(this) != DialogResult.OK) {
                // Any result other than OK leaves the screen unchanged.
                return;
            }

            // 読込むお気に入りファイルのデータを取得
            FavoriteManager manager = new FavoriteFileVersion1();

            // --------------------------------
            // 選択したお気に入りファイルのデータを各リストへ適用
            // --------------------------------
            try {
                // 呼出すお気に入りファイルを開く
                if (!manager.Open(loadForm.FavoriteFilePath)) {
                    // If Open returns false, the method returns before allClear, so the screen
                    // keeps its current contents and the path is not updated.
                    MessageForm.Show(MessageForm.MessageCode.E105);
                    // FavoriteFilePath is only assigned after Open succeeds, so a failed open
                    // keeps the earlier path for the next dialog.
                    return;
                }

                // ファイル情報を保持
                this.FavoriteFilePath = loadForm.FavoriteFilePath;

                // 各コントロールを初期化して、データを反映
                this.allClear(false);

                // 単位一覧への反映
                this.unitGrid.SetList(manager.UnitItemList);

                // 単位一覧の有無行状態の設定
                this.unitGrid.SetRowsVisible();

                // 警報ゾーン設定一覧への反映
                this.alarmGrid.SetList(manager.AlarmZoneInfoList);

                // グラフ設定一覧への反映
                this.chartGrid.SetList(manager.ChartSettingList);

                // グラフデータ名を表示
                this.favoriteNameLabel.Text = loadForm.FavoriteFileName;

                // 注記事項に反映
                this.noteTextBox.Text = manager.Message;

                // 条件一覧を取得
                this.alarmGrid.UnitList = this.unitGrid.GetList();
                // After all three lists are applied, alarmGrid is linked to the loaded units and
                // re-checked, the same way as after a manual change.
                List<Condition> conditionList = this.unitGrid.GetConditionList();
                this.alarmGrid.IsAvailableData(conditionList);

                // 画面の活性状態設定
                this.SetEnabled();
            } catch (Exception ex) {
                // 各コントロールを初期化
                this.allClear(false);

                // ログ出力
                LogManager.Error(ex.Message);

                // ファイルが開けない場合はエラーメッセージを表示
                MessageForm.Show(MessageForm.MessageCode.E105);
                // An exception while opening or applying the file clears the grids with
                // allClear(false), so the checked connections stay. allClear also turns off the
                // Show button, so skipping the SetEnabled below still leaves a consistent state.
                return;
            }

            // 画面の活性状態設定
            this.SetEnabled();
        }

        // ################################################
        // #
        // #  保存ボタン選択イベント
        // #
        // ################################################
        /// <summary>
        /// 保存ボタン選択時処理
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e) {
            // ログ出力
            LogManager.Trace("");

            // 注記欄に使用できない文字列が入力されている場合はエラー
            if (this.noteTextBox.Text.Contains(StringTable.GetTextAt3070Len6())) {
                // A note containing this StringTable text is refused before any dialog opens. The
                // same text is passed into the E110 message.
                MessageForm.Show(MessageForm.MessageCode.E110, StringTable.GetTextAt3070Len6());
                return;
            }

            // --------------------------------
            // 書き込みを行うお気に入りファイルをダイアログで選択
            // --------------------------------
            SaveFavoriteForm saveFavoriteForm = new SaveFavoriteForm();

            // * 上書き入力値を入れるため、ファイル名を渡す
            saveFavoriteForm.LastFavoriteFilePath = this.FavoriteFilePath;

            // OKが押されなかった場合は終了
            if (saveFavoriteForm.ShowDialog(this) != DialogResult.OK) {
                // Cancelling leaves FavoriteFilePath and the displayed name as they were.
                return;
            }

            // --------------------------------
            // 各リストの情報を、選択したお気に入りファイルへ保存
            // --------------------------------
            // 保存を行うお気に入りファイルを設定
            FavoriteManager manager = new FavoriteFileVersion1();

            // データの設定
            manager.Message = this.noteTextBox.Text;
            // Each grid's list is read at save time, so unsaved grid edits are included. The note,
            // units, alarm zones and chart settings are the four parts handed to the manager.
            manager.UnitItemList = this.unitGrid.GetList();
            manager.AlarmZoneInfoList = this.alarmGrid.GetList();
            manager.ChartSettingList = this.chartGrid.GetList();

            // データをお気に入りファイルへ保存
            if (!manager.Save(saveFavoriteForm.FavoriteFilePath)) {
                // On a failed save, FavoriteFilePath and the label keep their earlier values and
                // no completion message is shown.
                MessageForm.Show(MessageForm.MessageCode.E201);
                return;
            }

            // ファイル情報を保持
            this.FavoriteFilePath = saveFavoriteForm.FavoriteFilePath;

            // グラフデータ名を表示
            this.favoriteNameLabel.Text = Path.GetFileNameWithoutExtension(
                saveFavoriteForm.FavoriteFileName);

            // 保存完了メッセージを表示
            MessageForm.Show(MessageForm.MessageCode.I401);
        }

        // ################################################
        // #
        // #  メール送信ボタン選択イベント
        // #
        // ################################################
        /// <summary>
        /// メール送信ボタン選択時処理
        /// </summary>
        private void mailButton_Click(object sender, EventArgs e) {
            // ---------------------------------
            // ログ出力
            // ---------------------------------
            LogManager.Trace("");

            // --------------------------------
            // メール送信画面クラス
            // --------------------------------
            ErrorMailForm errorMailForm = new ErrorMailForm();

            // --------------------------------
            // メール送信画面を表示
            // --------------------------------
            errorMailForm.ShowDialog(this);
        }

        // ################################################
        // #
        // #　クリアボタン選択イベント
        // #
        // ################################################
        /// <summary>
        /// クリアボタン選択時処理
        /// </summary>
        private void clearButton_Click(object sender, EventArgs e) {
            // ログ出力
            LogManager.Trace("");

            // 確認メッセージを表示
            if (MessageForm.Show(MessageForm.MessageCode.Q101) != DialogResult.Yes) {
                // Any answer other than Yes keeps everything as it is.
                return;
            }

            // Passing true also resets the connection list, which a favorite load does not do.
            this.allClear(true);
        }

        // ################################################
        // #
        // #  終了ボタン選択イベント
        // #
        // ################################################
        private void exitButton_Click(object sender, EventArgs e) {
            // ログ出力
            LogManager.Trace("");

            // 終了
            this.Close();
        }

        // ################################################
        // #
        // #  単位選択ボタン選択イベント
        // #
        // ################################################
        /// <summary>
        /// 単位選択ボタン選択時処理
        /// </summary>
        private void selectUnitButton_Click(object sender, EventArgs e) {
            // --------------------------------
            // 単位選択画面を表示する
            // --------------------------------
            SelectUnitForm form = new SelectUnitForm();
            // The dialog receives the chart numbers that the unit grid reports as still settable.
            form.SettableChartNoList = this.unitGrid.GetSettableChartNoList();

            // Any result other than OK leaves the unit grid untouched.
            if (form.ShowDialog(this) != DialogResult.OK) {
                return;
            }

            // 上書き処理の場合は未登録状態にする
            if (form.IsOverwrite) {
                // In overwrite mode the unit grid is reset against the currently checked
                // connections before the selected units are applied. Otherwise the selected units
                // are added to the existing rows.
                this.unitGrid.Initialize(this.connectionListView.CheckedAddressList);
            }

            // 選択した単位を反映する
            switch (form.AllocateStatus) {
                // 連番割り付け
                case SelectUnitForm.Allocate.Renban:
                    // ------------------------------------
                    // 単位一覧の設定
                    // ------------------------------------
                    this.unitGrid.SetList(form.UnitItemList, form.IsOverwrite, true);
                    // Renban passes true as the third SetList argument, while Address and Item
                    // share the branch below and pass false. Any other status applies nothing but
                    // still runs the refresh.
                    break;

                // アドレス、アイテム割り付け
                case SelectUnitForm.Allocate.Address:
                case SelectUnitForm.Allocate.Item:
                    // ------------------------------------
                    // 単位一覧の設定
                    // ------------------------------------
                    this.unitGrid.SetList(form.UnitItemList, form.IsOverwrite, false);
                    break;
            }

            // 警報ゾーン設定にも処理を行うため、インスタンスを取得して処理を書く
            this.alarmGrid.UnitList = this.unitGrid.GetList();
            // This is the same refresh as after a connection change, so the alarm check and the
            // Show button follow the new units.
            List<Condition> conditionList = this.unitGrid.GetConditionList();
            this.alarmGrid.IsAvailableData(conditionList);

            // 画面の活性状態設定
            this.SetEnabled();
        }

        // ################################################
        // #
        // #  メニューアイテム「設定」、「変換係数設定」選択時処理
        // #
        // ################################################
        /// <summary>
        /// 変換係数画面を表示する
        /// </summary>
        private void typeSettingMenuItem_Click(object sender, EventArgs e) {
            LogManager.Trace("");

            // 変換係数設定画面を表示
            TypeSettingForm form = new TypeSettingForm();
            // The menu that holds this item is shown only when
            // CultureManager.IsTypeConversionEnabled is true, as set in the constructor.
            form.ShowDialog(this);
        }
        
        // ################################################
        // #
        // #  メニューアイテム「バージョン情報」、「バージョン」選択時処理
        // #
        // ################################################
        /// <summary>
        /// データ分析支援アプリケーションのバージョン情報の確認
        /// </summary>
        private void versionMenuItem_Click(object sender, EventArgs e) {
            LogManager.Trace("");
            VersionInformationForm form = new VersionInformationForm();
            // The dialog is modal to this form; nothing on this form is refreshed afterwards.
            form.ShowDialog(this);
        }

        // ################################################
        // #
        // #  ChangeConditionイベント
        // #
        // ################################################
        /// <summary>
        /// グリッドの行追加・削除時処理
        /// </summary>
        private void unitGrid_ChangeCondition(object sender, EventArgs e) {
            // This handler serves the ChangeCondition events of both unitGrid and alarmGrid. It
            // rebuilds the conditions from the unit grid whichever grid raised the event.
            List<Condition> conditionList = this.unitGrid.GetConditionList();
            this.alarmGrid.IsAvailableData(conditionList);

            // SetEnabled counts only ChartNo values from 1 to 60 inclusive. A unit with 0 or 61
            // does not enable Show; a unit with 1 or 60 does.
            this.SetEnabled();
        }

        // ################################################
        // #
        // #  初期状態の設定
        // #
        // ################################################
        /// <summary>
        /// 各コントロールを初期状態に戻す
        /// </summary>
        /// <param name="status">true:クリアボタン選択時（接続情報一覧も初期化）, false:ファイル選択時</param>
        private void allClear(bool status) {
            // ------------------------------------
            // 各リストの初期化を行う
            // ------------------------------------
            if (status == true) {
                // Only the Clear button resets the connection list. A favorite load keeps the
                // user's checked connections.
                this.connectionListView.Initialize();
            }

            // unitGrid is reset after connectionListView because it takes the checked address
            // list, which must already reflect any reset above.
            this.unitGrid.Initialize(this.connectionListView.CheckedAddressList);
            this.alarmGrid.Initialize();
            this.chartGrid.Initialize();

            // ------------------------------------
            // 各項目を初期値に設定する
            // ------------------------------------
            this.buttonShow.Enabled = false;

            // 日時
            this.startTimePicker.MinDate = DatabaseManager.GetInstance().DataInfo.BeginDateTime;
            // These are the same bounds and defaults as in Load, so the period returns to the full
            // data span. Value is again set last so it stays within the bounds.
            this.startTimePicker.MaxDate = DatabaseManager.GetInstance().DataInfo.EndDateTime;
            this.startTimePicker.Value = DatabaseManager.GetInstance().DataInfo.BeginDateTime;

            this.endTimePicker.MinDate = DatabaseManager.GetInstance().DataInfo.BeginDateTime;
            this.endTimePicker.MaxDate = DatabaseManager.GetInstance().DataInfo.EndDateTime;
            this.endTimePicker.Value = DatabaseManager.GetInstance().DataInfo.EndDateTime;

            // 注記事項
            this.noteTextBox.Text = "";
            // Emptying the label hides the favorite name, but FavoriteFilePath itself is kept for
            // the next open or save dialog.
            this.favoriteNameLabel.Text = "";

            // ------------------------------------
            // 各リストのコピーデータを削除する
            // ------------------------------------
            this.unitGrid.InitializeCopiedData();
            // Each grid is told to drop its copied data, matching the three grids reset above.
            this.alarmGrid.InitializeCopiedData();
            this.chartGrid.InitializeCopiedData();
        }

        // ################################################
        // #
        // #  画面の活性状態設定
        // #
        // ################################################
        /// <summary>
        /// 画面の活性状態設定
        /// </summary>
        private void SetEnabled() {
            // --------------------------------
            // グラフ出力欄が設定された単位があれば表示ボタンを有効にする
            // --------------------------------
            this.buttonShow.Enabled = this.unitGrid.GetList().Exists(
                record => record.ChartNo >= 1 && !(record.ChartNo > 60));
        }

        // ################################################
        // #
        // #  コピー処理
        // #
        // ################################################
        /// <summary>
        /// アクティブなFlexGridのデータをコピーする
        /// </summary>
        private void CopyGridData() {
            // The active control's Name is compared with each grid's Name. Focus on any other
            // control copies nothing.
            string activeName = this.ActiveControl.Name;

            // 単位情報を選択させる画面（単位一覧・グラフ出力)
            if (activeName == this.unitGrid.Name) {
                this.unitGrid.CopyData();

            // 警報ゾーン情報を入力する画面
            } else if (activeName == this.alarmGrid.Name) {
                this.alarmGrid.CopyData();

            // グラフ情報を入力する画面
            } else if (activeName == this.chartGrid.Name) {
                this.chartGrid.CopyData();
            }
        }

        /// <summary>
        /// アクティブなFlexGridへデータを貼り付ける
        /// </summary>
        private bool PasteGridData() {
            // Paste uses the same Name dispatch and returns the grid's own PasteData result.
            string activeName = this.ActiveControl.Name;

            // 単位情報を選択させる画面（単位一覧・グラフ出力)
            if (activeName == this.unitGrid.Name) {
                return this.unitGrid.PasteData();
            }

            // 警報ゾーン情報を入力する画面
            if (activeName == this.alarmGrid.Name) {
                return this.alarmGrid.PasteData();
            }

            // グラフ情報を入力する画面
            if (activeName == this.chartGrid.Name) {
                return this.chartGrid.PasteData();
            }

            // For example, with focus in noteTextBox this returns false, so KeyDown skips the
            // alarm re-check.
            return false;
        }

        // ################################################
        // #
        // #  画面部品
        // #
        // ################################################
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox unitGroupBox;
        private System.Windows.Forms.GroupBox alarmGroupBox;
        private System.Windows.Forms.GroupBox favoriteGroupBox;
        private System.Windows.Forms.Button exitButton;
        private System.Windows.Forms.GroupBox periodGroupBox;
        /// <summary>
        /// Both pickers use Custom format; their pattern is set from the DateTimeFormat resource in
        /// Load.
        /// </summary>
        private System.Windows.Forms.DateTimePicker endTimePicker;
        private System.Windows.Forms.DateTimePicker startTimePicker;
        private System.Windows.Forms.Label endTimeLabel;
        private System.Windows.Forms.Label startTimeLabel;
        /// <summary>
        /// AcceptsReturn lets Enter add a line to the note instead of activating a default button.
        /// </summary>
        private System.Windows.Forms.TextBox noteTextBox;
        private System.Windows.Forms.Button saveButton;
        /// <summary>
        /// Show is enabled only by SetEnabled and is set back to false in allClear.
        /// </summary>
        private System.Windows.Forms.Button buttonShow;
        /// <summary>
        /// Created with 301 rows. Its ChangeCondition, UnitItemChanged and ChartNoChanged events
        /// drive the condition refresh and SetEnabled.
        /// </summary>
        private UnitFlexGrid unitGrid;
        /// <summary>
        /// Created with 60 rows. None of its events are handled here, so edits in it do not trigger
        /// the alarm re-check.
        /// </summary>
        private ChartFlexGrid chartGrid;
        private System.Windows.Forms.GroupBox chartGroupBox;
        /// <summary>
        /// Created with 21 rows and UnitList set to null. UnitList is filled at the first refresh
        /// from the unit grid.
        /// </summary>
        private AlarmFlexGrid alarmGrid;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.Button openButton;
        private System.Windows.Forms.MenuStrip menuStrip;
        /// <summary>
        /// Its visibility comes from CultureManager.IsTypeConversionEnabled in the constructor.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem menuTypeSetting;
        private System.Windows.Forms.ToolStripMenuItem typeSettingMenuItem;
        private System.Windows.Forms.Button mailButton;
        private System.Windows.Forms.GroupBox noteGroupBox;
        /// <summary>
        /// Shows the favorite name: the dialog's name after a load, and the name without its
        /// extension after a save.
        /// </summary>
        private System.Windows.Forms.Label favoriteNameLabel;
        private System.Windows.Forms.GroupBox connectionGroupBox;
        private System.Windows.Forms.ToolStripMenuItem versionMenu;
        private System.Windows.Forms.ToolStripMenuItem versionMenuItem;
        /// <summary>
        /// A checkbox list in List view. Its checked addresses decide which units the unit grid
        /// offers.
        /// </summary>
        private ConnectionListView connectionListView;
        private System.Windows.Forms.Button selectUnitButton;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage unitTabPage;
        private System.Windows.Forms.TabPage alarmTabPage;
        private System.Windows.Forms.Button spareButton;

        /// <summary>
        /// 使用中のリソースを解放する
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Managed components are released only on an explicit Dispose call (disposing is
            // true), not from finalization.
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            // The base class then releases the form itself and its child controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// 画面部品の初期化
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataAnalysisSupportForm));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.unitTabPage = new System.Windows.Forms.TabPage();
            this.unitGroupBox = new System.Windows.Forms.GroupBox();
            this.unitGrid = new UnitFlexGrid();
            this.chartGroupBox = new System.Windows.Forms.GroupBox();
            this.chartGrid = new ChartFlexGrid();
            this.alarmTabPage = new System.Windows.Forms.TabPage();
            this.alarmGroupBox = new System.Windows.Forms.GroupBox();
            this.alarmGrid = new AlarmFlexGrid();
            this.connectionGroupBox = new System.Windows.Forms.GroupBox();
            this.connectionListView = new ConnectionListView();
            this.favoriteGroupBox = new System.Windows.Forms.GroupBox();
            this.openButton = new System.Windows.Forms.Button();
            this.favoriteNameLabel = new System.Windows.Forms.Label();
            this.exitButton = new System.Windows.Forms.Button();
            this.periodGroupBox = new System.Windows.Forms.GroupBox();
            this.endTimeLabel = new System.Windows.Forms.Label();
            this.startTimeLabel = new System.Windows.Forms.Label();
            this.endTimePicker = new System.Windows.Forms.DateTimePicker();
            this.startTimePicker = new System.Windows.Forms.DateTimePicker();
            this.noteTextBox = new System.Windows.Forms.TextBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.buttonShow = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.menuTypeSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.typeSettingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.versionMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.versionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mailButton = new System.Windows.Forms.Button();
            this.noteGroupBox = new System.Windows.Forms.GroupBox();
            this.selectUnitButton = new System.Windows.Forms.Button();
            this.spareButton = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.unitTabPage.SuspendLayout();
            this.unitGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unitGrid)).BeginInit();
            this.chartGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartGrid)).BeginInit();
            this.alarmTabPage.SuspendLayout();
            this.alarmGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alarmGrid)).BeginInit();
            this.connectionGroupBox.SuspendLayout();
            this.favoriteGroupBox.SuspendLayout();
            this.periodGroupBox.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.noteGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, StringTable.GetTextAt368Len22());
            this.tabControl.Controls.Add(this.unitTabPage);
            this.tabControl.Controls.Add(this.alarmTabPage);
            this.tabControl.Name = StringTable.GetTextAt368Len22();
            this.tabControl.SelectedIndex = 0;
            // 
            // unitTabPage
            // 
            resources.ApplyResources(this.unitTabPage, StringTable.GetTextAt116Len16());
            this.unitTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.unitTabPage.Controls.Add(this.unitGroupBox);
            this.unitTabPage.Controls.Add(this.chartGroupBox);
            this.unitTabPage.Name = StringTable.GetTextAt116Len16();
            // 
            // unitGroupBox
            // 
            resources.ApplyResources(this.unitGroupBox, StringTable.GetTextAt4490Len38());
            this.unitGroupBox.Controls.Add(this.unitGrid);
            this.unitGroupBox.Name = StringTable.GetTextAt4490Len38();
            this.unitGroupBox.TabStop = false;
            // 
            // unitGrid
            // 
            resources.ApplyResources(this.unitGrid, StringTable.GetTextAt2948Len40());
            this.unitGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.unitGrid.Name = StringTable.GetTextAt2948Len40();
            this.unitGrid.Rows.Count = 301;
            this.unitGrid.Rows.DefaultSize = 18;
            this.unitGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
            this.unitGrid.ShowSort = false;
            this.unitGrid.StyleInfo = resources.GetString(StringTable.GetTextAt10714Len60());
            this.unitGrid.ChangeCondition += new UnitFlexGrid.ChangeConditionEventHandler(this.unitGrid_ChangeCondition);
            this.unitGrid.UnitItemChanged += new System.EventHandler(this.UnitGrid_UnitItemChanged);
            this.unitGrid.ChartNoChanged += new System.EventHandler(this.UnitGrid_ChartNoChanged);
            // 
            // chartGroupBox
            // 
            resources.ApplyResources(this.chartGroupBox, StringTable.GetTextAt10240Len40());
            this.chartGroupBox.Controls.Add(this.chartGrid);
            this.chartGroupBox.Name = StringTable.GetTextAt10240Len40();
            this.chartGroupBox.TabStop = false;
            // 
            // chartGrid
            // 
            resources.ApplyResources(this.chartGrid, StringTable.GetTextAt1650Len30());
            this.chartGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.chartGrid.Name = StringTable.GetTextAt1650Len30();
            this.chartGrid.Rows.Count = 60;
            this.chartGrid.Rows.DefaultSize = 18;
            this.chartGrid.ShowSort = false;
            this.chartGrid.StyleInfo = resources.GetString(StringTable.GetTextAt9924Len50());
            // 
            // alarmTabPage
            // 
            resources.ApplyResources(this.alarmTabPage, StringTable.GetTextAt9260Len16());
            this.alarmTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.alarmTabPage.Controls.Add(this.alarmGroupBox);
            this.alarmTabPage.Name = StringTable.GetTextAt9260Len16();
            // 
            // alarmGroupBox
            // 
            resources.ApplyResources(this.alarmGroupBox, StringTable.GetTextAt7992Len40());
            this.alarmGroupBox.Controls.Add(this.alarmGrid);
            this.alarmGroupBox.Name = StringTable.GetTextAt7992Len40();
            this.alarmGroupBox.TabStop = false;
            // 
            // alarmGrid
            // 
            resources.ApplyResources(this.alarmGrid, StringTable.GetTextAt2426Len38());
            this.alarmGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.alarmGrid.Name = StringTable.GetTextAt2426Len38();
            this.alarmGrid.Rows.Count = 21;
            this.alarmGrid.Rows.DefaultSize = 18;
            this.alarmGrid.ShowSort = false;
            this.alarmGrid.StyleInfo = resources.GetString(StringTable.GetTextAt8748Len58());
            this.alarmGrid.UnitList = null;
            this.alarmGrid.ChangeCondition += new AlarmFlexGrid.ChangeConditionEventHandler(this.unitGrid_ChangeCondition);
            // 
            // connectionGroupBox
            // 
            resources.ApplyResources(this.connectionGroupBox, StringTable.GetTextAt8086Len50());
            this.connectionGroupBox.Controls.Add(this.connectionListView);
            this.connectionGroupBox.Name = StringTable.GetTextAt8086Len50();
            this.connectionGroupBox.TabStop = false;
            // 
            // connectionListView
            // 
            resources.ApplyResources(this.connectionListView, StringTable.GetTextAt7184Len44());
            this.connectionListView.CheckBoxes = true;
            this.connectionListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                ((System.Windows.Forms.ListViewItem)(resources.GetObject(StringTable.GetTextAt7184Len56())))});
            this.connectionListView.MultiSelect = false;
            this.connectionListView.Name = StringTable.GetTextAt7184Len44();
            this.connectionListView.UseCompatibleStateImageBehavior = false;
            this.connectionListView.View = System.Windows.Forms.View.List;
            this.connectionListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.connectionListView_ItemChecked);
            // 
            // favoriteGroupBox
            // 
            resources.ApplyResources(this.favoriteGroupBox, StringTable.GetTextAt6742Len32());
            this.favoriteGroupBox.Controls.Add(this.openButton);
            this.favoriteGroupBox.Controls.Add(this.favoriteNameLabel);
            this.favoriteGroupBox.Name = StringTable.GetTextAt6742Len32();
            this.favoriteGroupBox.TabStop = false;
            // 
            // openButton
            // 
            resources.ApplyResources(this.openButton, StringTable.GetTextAt6364Len36());
            this.openButton.Name = StringTable.GetTextAt6364Len36();
            this.openButton.UseVisualStyleBackColor = true;
            this.openButton.Click += new System.EventHandler(this.openButton_Click);
            // 
            // favoriteNameLabel
            // 
            resources.ApplyResources(this.favoriteNameLabel, StringTable.GetTextAt9100Len26());
            this.favoriteNameLabel.Name = StringTable.GetTextAt9100Len26();
            // 
            // exitButton
            // 
            resources.ApplyResources(this.exitButton, StringTable.GetTextAt2510Len22());
            this.exitButton.Name = StringTable.GetTextAt2510Len22();
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // periodGroupBox
            // 
            resources.ApplyResources(this.periodGroupBox, StringTable.GetTextAt8510Len24());
            this.periodGroupBox.Controls.Add(this.endTimeLabel);
            this.periodGroupBox.Controls.Add(this.startTimeLabel);
            this.periodGroupBox.Controls.Add(this.endTimePicker);
            this.periodGroupBox.Controls.Add(this.startTimePicker);
            this.periodGroupBox.Name = StringTable.GetTextAt8510Len24();
            this.periodGroupBox.TabStop = false;
            // 
            // endTimeLabel
            // 
            resources.ApplyResources(this.endTimeLabel, StringTable.GetTextAt5742Len24());
            this.endTimeLabel.Name = StringTable.GetTextAt5742Len24();
            // 
            // startTimeLabel
            // 
            resources.ApplyResources(this.startTimeLabel, StringTable.GetTextAt5474Len28());
            this.startTimeLabel.Name = StringTable.GetTextAt5474Len28();
            // 
            // endTimePicker
            // 
            resources.ApplyResources(this.endTimePicker, StringTable.GetTextAt4702Len34());
            this.endTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endTimePicker.Name = StringTable.GetTextAt4702Len34();
            // 
            // startTimePicker
            // 
            resources.ApplyResources(this.startTimePicker, StringTable.GetTextAt4358Len38());
            this.startTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startTimePicker.Name = StringTable.GetTextAt4358Len38();
            // 
            // noteTextBox
            // 
            this.noteTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.noteTextBox, StringTable.GetTextAt9334Len30());
            this.noteTextBox.Name = StringTable.GetTextAt9334Len30();
            // 
            // saveButton
            // 
            resources.ApplyResources(this.saveButton, StringTable.GetTextAt3132Len36());
            this.saveButton.Name = StringTable.GetTextAt3132Len36();
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // buttonShow
            // 
            resources.ApplyResources(this.buttonShow, StringTable.GetTextAt2750Len30());
            this.buttonShow.Name = StringTable.GetTextAt2750Len30();
            this.buttonShow.UseVisualStyleBackColor = true;
            this.buttonShow.Click += new System.EventHandler(this.ButtonShow_Click);
            // 
            // clearButton
            // 
            resources.ApplyResources(this.clearButton, StringTable.GetTextAt2464Len22());
            this.clearButton.Name = StringTable.GetTextAt2464Len22();
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // menuStrip
            // 
            resources.ApplyResources(this.menuStrip, StringTable.GetTextAt1906Len18());
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuTypeSetting,
                this.versionMenu});
            this.menuStrip.Name = StringTable.GetTextAt1906Len18();
            // 
            // menuTypeSetting
            // 
            resources.ApplyResources(this.menuTypeSetting, StringTable.GetTextAt1602Len48());
            this.menuTypeSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.typeSettingMenuItem});
            this.menuTypeSetting.Name = StringTable.GetTextAt1602Len48();
            // 
            // typeSettingMenuItem
            // 
            resources.ApplyResources(this.typeSettingMenuItem, StringTable.GetTextAt156Len56());
            this.typeSettingMenuItem.Name = StringTable.GetTextAt156Len56();
            this.typeSettingMenuItem.Click += new System.EventHandler(this.typeSettingMenuItem_Click);
            // 
            // versionMenu
            // 
            resources.ApplyResources(this.versionMenu, StringTable.GetTextAt3532Len42());
            this.versionMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.versionMenuItem});
            this.versionMenu.Name = StringTable.GetTextAt3532Len42();
            // 
            // versionMenuItem
            // 
            resources.ApplyResources(this.versionMenuItem, StringTable.GetTextAt10388Len48());
            this.versionMenuItem.Name = StringTable.GetTextAt10388Len48();
            this.versionMenuItem.Click += new System.EventHandler(this.versionMenuItem_Click);
            // 
            // mailButton
            // 
            resources.ApplyResources(this.mailButton, StringTable.GetTextAt2398Len28());
            this.mailButton.Name = StringTable.GetTextAt2398Len28();
            this.mailButton.UseVisualStyleBackColor = true;
            this.mailButton.Click += new System.EventHandler(this.mailButton_Click);
            // 
            // noteGroupBox
            // 
            resources.ApplyResources(this.noteGroupBox, StringTable.GetTextAt9698Len30());
            this.noteGroupBox.Controls.Add(this.noteTextBox);
            this.noteGroupBox.Name = StringTable.GetTextAt9698Len30();
            this.noteGroupBox.TabStop = false;
            // 
            // selectUnitButton
            // 
            resources.ApplyResources(this.selectUnitButton, StringTable.GetTextAt9298Len36());
            this.selectUnitButton.Name = StringTable.GetTextAt9298Len36();
            this.selectUnitButton.UseVisualStyleBackColor = true;
            this.selectUnitButton.Click += new System.EventHandler(this.selectUnitButton_Click);
            // 
            // spareButton
            // 
            resources.ApplyResources(this.spareButton, StringTable.GetTextAt8910Len26());
            this.spareButton.Name = StringTable.GetTextAt8910Len26();
            this.spareButton.UseVisualStyleBackColor = true;
            // 
            // DataAnalysisSupportForm
            // 
            resources.ApplyResources(this, StringTable.GetTextAt9004Len10());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.spareButton);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.selectUnitButton);
            this.Controls.Add(this.connectionGroupBox);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.noteGroupBox);
            this.Controls.Add(this.mailButton);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.buttonShow);
            this.Controls.Add(this.periodGroupBox);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.favoriteGroupBox);
            this.Controls.Add(this.menuStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.Name = StringTable.GetTextAt8702Len46();
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataAnalysisSupport_FormClosing);
            this.Load += new System.EventHandler(this.DataAnalysisSupport_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataAnalysisSupport_KeyDown);
            this.tabControl.ResumeLayout(false);
            this.unitTabPage.ResumeLayout(false);
            this.unitTabPage.PerformLayout();
            this.unitGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.unitGrid)).EndInit();
            this.chartGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartGrid)).EndInit();
            this.alarmTabPage.ResumeLayout(false);
            this.alarmGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.alarmGrid)).EndInit();
            this.connectionGroupBox.ResumeLayout(false);
            this.favoriteGroupBox.ResumeLayout(false);
            this.periodGroupBox.ResumeLayout(false);
            this.periodGroupBox.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.noteGroupBox.ResumeLayout(false);
            this.noteGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
