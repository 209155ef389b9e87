/*
 * Builds the refrigerant system diagram screen. CreateContents loads the main XAML page into a
 * UserControl and gives each unit its own canvas, built from its file or cloned from another unit
 * that shares the file. DrawContents then stacks the unit canvases into named row panels and calls
 * InitializeRcMapPipeDrawing. That call wraps the page in a MapInfo and draws pipes once the root
 * element has loaded. Scrolling either OC or BC/IC viewer schedules a pipe redraw through one
 * shared timer, which Dispose releases. CreateContents must run before DrawContents, because
 * DrawContents reads Content and every unit's Content.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using RefrigerantCircuitDiagramLibrary;
using RefrigerantCircuitDiagramLibrary.Components;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using WinForms = System.Windows.Forms;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// 冷媒システム図にコントロールを配置する場合に使用するクラス。
    /// 作画対象ユニットの冷媒システム図画像と、
    /// ドロップダウンメニュー部品を独立ソースファイルに分離して以下の流れで画像作成を行う。
    /// 
    /// 1.システム構成からUnitInfo生成。RepresentativeAdrsは自分自身に、ContentsFilePathは対応するファイル名と拡張子を指定する。
    /// 2.1のモデルを使用してRcDispModelモデルを生成。ContentsFilePathにはメインページの拡張子を含めたファイル名を指定する
    /// 3.2のモデル.Contentsを生成して目的の画面に配置する
    /// </summary>
    public class RcDispModel : IDisposable
    {
        // 冷媒システム図を描くときに使用します
        private MapInfo m_map;

        // 配管描画をするタイマー
        private System.Timers.Timer m_timer;

        // Properties
        /// <summary>
        /// 作画する際のレイヤ名を格納する
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 冷媒システム図画像のパス
        /// </summary>
        public string ContentFilePath { get; set; }

        /// <summary>
        /// ContentFilePathの画像に色々紐付けしたコントロール
        /// </summary>
        public UserControl Content { get; set; }

        /// <summary>
        /// createContentsを実行済かどうか
        /// </summary>
        public bool HasContent { get { return Content != null; } }

        /// <summary>
        /// ユニット毎のドロップダウンメニュー画像と、システム図画像情報
        /// </summary>
        public List<RcDispUnitInfoModel> UnitInfo { get; set; }

        /// <summary>
        /// RcContentsを流用している場合、アドレスが一致する冷媒システム図のシステムが紛れている場合がある。
        /// そのような場合は再描画時に同じ状態で描画したいのでアドレスを持たせておく
        /// -1は特別な機器で未指定
        /// </summary>
        public int RepresentativeAdrs
        {
            get
            {
                // With no units the representative address is -1; otherwise only the first unit's
                // value is used.
                if (!this.UnitInfo.Any()) { return -1; }

                return this.UnitInfo[0].RepresentativeAdrs;
            }
        }

        #region COMMON

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RcDispModel()
        {
            // Empty strings and an empty unit list, so HasContent is false and RepresentativeAdrs
            // returns -1 until units are added.
            this.Title = "";
            this.UnitInfo = new List<RcDispUnitInfoModel>();
            this.ContentFilePath = "";
        }

        /// <summary>
        /// タイマーを破棄する
        /// </summary>
        public void Dispose()
        {
            // Releases only the scroll-debounce timer; the timer exists only after a scroll event
            // has reached RedrawByEvent.
            if (this.m_timer != null)
            {
                this.m_timer.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// ContentFilePathからContentを読み込み、
        /// 各ユニットのコンテンツを生成する。
        /// 同じファイルのコンテンツが生成済ならそれを複製して使う
        /// </summary>
        public void CreateContents()
        {
            try
            {
                // Any open or parse failure is rethrown as FileLoadException carrying the path and
                // the original message; a root element that is not a UserControl leaves Content
                // null without an error.
                using (FileStream fs = File.OpenRead(this.ContentFilePath))
                {
                    this.Content = XamlReader.Load(fs) as UserControl;
                }
            }
            catch (Exception ex)
            {
                throw new FileLoadException(string.Format(BaseCommon.GetResString("Database.DispRefrigerant.DispRefrigerantBase_044"),
                    this.ContentFilePath, Environment.NewLine, ex.Message));
            }

            // A failure on any unit stops the loop, so later units keep whatever Content they had.
            foreach (RcDispUnitInfoModel unit in this.UnitInfo)
            {
                try
                {
                    // Looks for a different unit on the same file that already has a canvas. With
                    // units A and B sharing one file, A is built from the file and B then clones
                    // A's canvas.
                    RcDispUnitInfoModel obj = this.UnitInfo.FirstOrDefault(other => other.Address != unit.Address &&
                        other.ContentFilePath == unit.ContentFilePath &&
                        other.Content != null);
                    if (obj != null)
                    {
                        // The clone is stamped with this unit's address so address lookups on the
                        // diagram find the right unit.
                        unit.Content = obj.Content.Clone() as rcCanvas;
                        unit.Content.Address = unit.Address;
                    }
                    else
                    {
                        unit.CreateContents();
                    }
                }
                catch (Exception ex)
                {
                    throw new FileLoadException(string.Format(BaseCommon.GetResString("Database.DispRefrigerant.DispRefrigerantBase_044"),
                        unit.ContentFilePath, Environment.NewLine, ex.Message));
                }
            }
        }

        /// <summary>
        /// Contentからファイルパスと同じ名前のオブジェクトを検索する。
        /// ないなら新たにメニュー画像を作成し、
        /// それらを指定された行にStackPanelにセットする
        /// </summary>
        /// <param name="menu"></param>
        public void DrawContents(StackPanel menu)
        {
            // Rows cleared during this call; each row is emptied once, before its first unit, and
            // later units on the same row append to it.
            List<string> tableNames = new List<string>();
            // Counts IC and CL units; the total is passed to acPipeBase.AdjustFrameRate after the
            // loop.
            int iCOspecButtonIndex = 0;
            foreach (RcDispUnitInfoModel unit in this.UnitInfo)
            {
                try
                {
                    // Starts from the table attribute name; the switch remaps some attribute codes
                    // to a shared row name, and other codes keep this name.
                    string attrName = unit.TableAttributeName;

                    switch ((AttributeCodes)unit.AttributeCode)
                    {
                        case AttributeCodes.OC:
                            // An OC unit whose table name is RefCircuit_String006, 009 or 010 is
                            // drawn in the RefCircuit_String008 row; other OC names keep their own
                            // row.
                            if (unit.TableAttributeName == ResString.RefCircuit_String006)
                            {
                                attrName = ResString.RefCircuit_String008;
                            }

                            if (attrName == ResString.RefCircuit_String009)
                            {
                                attrName = ResString.RefCircuit_String008;
                            }
                            else if (attrName == ResString.RefCircuit_String010)
                            {
                                attrName = ResString.RefCircuit_String008;
                            }
                            break;

                        case AttributeCodes.CH:
                            // CH units always share the RefCircuit_String008 row with those OC
                            // units.
                            attrName = ResString.RefCircuit_String008;
                            break;

                        case AttributeCodes.BC:
                        case AttributeCodes.BS:
                        case AttributeCodes.HB:
                        case AttributeCodes.HS:
                        case AttributeCodes.HU:
                            // BC, BS, HB, HS and HU units all go into the Communication_String003
                            // row.
                            attrName = ResString.Communication_String003;
                            break;

                        case AttributeCodes.IC:
                        case AttributeCodes.CL:
                            iCOspecButtonIndex++;
                            attrName = ResString.RefCircuit_String003;
                            break;
                    }

                    // 行を指定して内容を描画する
                    StackPanel drawPanel = this.Content.FindName(attrName + ResString.RefCircuit_String002) as StackPanel;
                    // The row panel is looked up by the row name plus a fixed suffix; if no such
                    // panel exists the unit is skipped silently.
                    if (drawPanel != null)
                    {
                        // 要素を初期化してからスタックパネルにユニットの内容を追加する
                        if (!tableNames.Contains(attrName))
                        {
                            tableNames.Add(attrName);
                            // Clears panel contents left from an earlier draw before this call's
                            // first unit is added.
                            drawPanel.Children.Clear();
                        }

                        // 行を指定して描画する
                        drawPanel.Children.Add(unit.Content);

                        // 何個分追加されているか分かるように縦サイズを+していく
                        drawPanel.Height += unit.Content.Height;

                        //　必要に応じて大きくする
                        drawPanel.Width = Math.Max(drawPanel.Width, unit.Content.Width);
                    }
                }
                catch (Exception ex)
                {
                    throw new FileLoadException(string.Format(BaseCommon.GetResString("Database.DispRefrigerant.DispRefrigerantBase_044"),
                        unit.ContentFilePath, Environment.NewLine, ex.Message));
                }
            }

            // Called once with the IC/CL total, after every unit has been placed.
            acPipeBase.AdjustFrameRate(iCOspecButtonIndex);

            // RCplus用な冷媒系統図のパイプ位置の調整と再描画
            InitializeRcMapPipeDrawing();

            // 作画済メニュー部品をWindowメニュー部品に追加する
            if (menu != null && m_map.m_menuGrid != null)
            {
                // m_map was just rebuilt by InitializeRcMapPipeDrawing; the supplied menu replaces
                // anything already in the map's menu grid.
                m_map.m_menuGrid.Children.Clear();
                m_map.m_menuGrid.Children.Add(menu);
            }
        }

        /// <summary>
        /// 既に作画済であと動的にドロップダウンメニュー部品を切り替える場合に使用します。
        /// 指定したモデルと同じアドレスのモデルを置き換える形になる
        /// </summary>
        /// <param name="model"></param>
        public void ReplaceUnitInfoModel(RcDispUnitInfoModel model)
        {
            // FindIndex returns -1 when no unit has that address, and the indexer then throws
            // ArgumentOutOfRangeException.
            int ind = this.UnitInfo.FindIndex(u => u.Address == model.Address);
            this.UnitInfo[ind] = model;
        }

        /// <summary>
        /// 冷媒システム図の配管描画を初期化する
        /// </summary>
        public void InitializeRcMapPipeDrawing()
        {
            // Each call replaces the map with a new MapInfo over the current Content; the redraw
            // handlers read m_map when they run, so they use this newest map.
            this.m_map = new MapInfo(this.Content);

            // Window表示完了後に位置補正やパイプの描画を行う
            if (this.m_map.m_root != null)
            {
                // Before load, drawing waits for the root's Loaded event; after load it runs at
                // once with null event args.
                if (!this.m_map.m_root.IsLoaded)
                {
                    this.m_map.m_root.Loaded += RedrawByEvent;
                }
                else
                {
                    this.RedrawByEvent(this.m_map.m_root, (RoutedEventArgs)null);
                }
            }
        }

        /// <summary>
        /// リサイズ後に再描画のｲﾍﾞﾝﾄを設定する
        /// </summary>
        /// <param name="canvasName"></param>
        private void SetEventAfterResize(string canvasName)
        {
            ScrollViewer canvas = this.Content.FindName(canvasName) as ScrollViewer;
            if (canvas != null)
            {
                // Removing before adding keeps the handler attached only once, however often this
                // is called.
                canvas.ScrollChanged -= RedrawByEvent;
                canvas.ScrollChanged += RedrawByEvent;
            }
        }

        /// <summary>
        /// Debounces scroll redraws: the first event creates a one-shot 350 ms timer, and each
        /// later event restarts it, so the redraw runs 350 ms after the last scroll.
        /// </summary>
        private void RedrawByEvent(object sender, ScrollChangedEventArgs e)
        {
            // Does nothing until a map exists and reports that pipes can be drawn.
            if (!CanDrawMap()) return;

            if (m_timer == null)
            {
                m_timer = new System.Timers.Timer();
                m_timer.Interval = 350;
                m_timer.AutoReset = false;
                // Elapsed fires on a thread-pool thread, so the redraw is posted to the viewer's
                // dispatcher at idle priority.
                m_timer.Elapsed += (s, args) => ((ScrollViewer)sender).Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Skips the redraw if the viewer was unloaded while the timer was pending.
                    if (!((ScrollViewer)sender).IsLoaded)
                    {
                        return;
                    }

                    // Redraw failures are discarded so a scroll never raises an error.
                    try
                    {
                        // 配管再描画
                        ConnectorDrawer.RedrawOnScroll(this.m_map);
                    }
                    catch { }

                }), DispatcherPriority.ApplicationIdle, null);
            }
            else
            {
                // Stopping before the Start below restarts the 350 ms countdown.
                m_timer.Stop();
            }

            m_timer.Start();
        }

        /// <summary>
        /// ロード完了時に再描画を行うｲﾍﾞﾝﾄ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RedrawByEvent(object sender, RoutedEventArgs e)
        {
            // スクロールを初期化
            if (this.m_map.m_ocScroll != null)
            {
                // Resets both viewers to the top before unit locations are adjusted.
                this.m_map.m_ocScroll.ScrollToVerticalOffset(0);
            }

            if (this.m_map.m_bcicScroll != null)
            {
                this.m_map.m_bcicScroll.ScrollToVerticalOffset(0);
            }


            // Windowｻｲｽﾞ決定後に実施するためにこのタイミングで実施する
            this.m_map.m_root.Dispatcher.BeginInvoke(new Action(() =>
            {
                // 表位置を調整する
                ConnectorDrawer.AdjustUnitLocation(this.m_map);

                // Windows Forms DoEvents runs before and after the pipe draw to process pending
                // messages.
                WinForms.Application.DoEvents();
                this.UpdateRcMapPipeDrawing();
                WinForms.Application.DoEvents();

                if (this.m_map.m_ocScroll != null)
                {
                    // Removing first stops repeated load passes from attaching the scroll handler
                    // more than once.
                    this.m_map.m_ocScroll.ScrollChanged -= RedrawByEvent;
                    this.m_map.m_ocScroll.ScrollChanged += RedrawByEvent;
                }

                if (this.m_map.m_bcicScroll != null)
                {
                    this.m_map.m_bcicScroll.ScrollChanged -= RedrawByEvent;
                    this.m_map.m_bcicScroll.ScrollChanged += RedrawByEvent;
                }

                // パイプアニメーションを同期する
                SynchronizePipeAnimation();
            }), System.Windows.Threading.DispatcherPriority.Loaded, null);
        }

        /// <summary>
        /// Mapの配管と機器の表示が可能かどうか
        /// </summary>
        /// <returns></returns>
        private bool CanDrawMap()
        {
            // False while m_map is null, that is before InitializeRcMapPipeDrawing, so the redraw
            // and animation methods do nothing.
            return m_map != null && m_map.CanDrawPipe();
        }

        /// <summary>
        /// RCplus用な冷媒系統図のパイプ再描画
        /// </summary>
        public void UpdateRcMapPipeDrawing()
        {
            // Public, so it can also be called directly after the map is set up.
            if (!CanDrawMap()) return;

            try
            {
                ConnectorDrawer.DrawToCanvas(this.m_map);
            }
            catch
            {
                // 描画できない状況で呼ばれることがあるため、ここで吸収する
            }
        }

        /// <summary>
        /// パイプ要素のアニメーションを同期する
        /// </summary>
        public void SynchronizePipeAnimation()
        {
            if (!CanDrawMap()) return;

            // Only children that implement IPipeAnimation are synchronized, on the root element's
            // dispatcher.
            IEnumerable<IPipeAnimation> pipes = m_map.GetChildren().OfType<IPipeAnimation>();
            PipeAnimationSyncronizer syncronizer = new PipeAnimationSyncronizer();
            syncronizer.SynchronizeAnimation(pipes, m_map.m_root.Dispatcher);
        }
    }
}
