/*
 * Floating, draggable tip window used as one shared instance. Instance creates the window on first
 * use and the Closed handler clears it, whereas CloseTips only hides it so the same window is
 * reused. Callers supply the tip table with SetTips and the language with SetLanguage.
 * ShowConvInfo looks up an entry by attribute, table number, item number and unit key, picks its
 * Japanese or English fields, and passes them to ShowTips, which writes them into named TextBlocks
 * in DragThumb's template before showing the window. TipsConvInfo just bundles the four lookup
 * keys.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using RefrigerantCircuitDiagramLibrary.Resources;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace RefrigerantCircuitDiagramLibrary.Tips
{
    /// <summary>
    /// TipsDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class TipsDialog : Window
    {
        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        private static TipsDialog instance = null;
        /// <summary>
        /// シングルトンインスタンスの取得
        /// </summary>
        public static TipsDialog Instance
        {
            get
            {
                // Created lazily on first read. As a WPF window, it belongs to the thread that
                // created it.
                if (instance == null)
                {
                    instance = new TipsDialog();
                }
                return instance;
            }
        }

        /// <summary>
        /// TIPSテーブル情報
        /// </summary>
        private Tips theTips = null;
        /// <summary>
        /// ユーザー言語設定フラグ
        /// </summary>
        private bool IsJapanese = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private TipsDialog()
        {
            this.InitializeComponent();

            // Builds the thumb's template now. setLabel and setContent locate parts with
            // Template.FindName, which finds nothing before the template is applied, and a null
            // TextBlock would make the Text assignment throw.
            this.DragThumb.ApplyTemplate();
            this.ShowInTaskbar = false;

            this.Closed += new EventHandler(TipsDialog_Closed);
        }

        /// <summary>
        /// Closedイベント
        /// シングルトンインスタンスをnullに戻しておく
        /// </summary>
        private void TipsDialog_Closed(object sender, EventArgs e)
        {
            // A closed WPF window cannot be shown again, so clearing the reference lets Instance
            // build a fresh one. The new window has no tip table and IsJapanese is false until
            // SetTips and SetLanguage are called again.
            instance = null;
        }

        /// <summary>
        /// tipsテーブル設定
        /// </summary>
        public void SetTips(Tips tips)
        {
            // Null is accepted, and it makes ShowConvInfo return without showing anything.
            this.theTips = tips;
        }
        /// <summary>
        /// 言語設定
        /// ウィンドウ全体の言語設定のタイミングで呼ばれることを想定
        /// </summary>
        ///<param name="isJp">言語設定フラグ</param>
        public void SetLanguage(bool isJp)
        {
            this.IsJapanese = isJp;
            // Only the three fixed header texts change here. Tip content already on screen keeps
            // its language until the next ShowConvInfo.
            if(this.IsJapanese)
            {
                this.setLabel(TipsDialogResource.Label_ja, TipsDialogResource.Name_ja,TipsDialogResource.Unit_ja);
            }
            else
            {
                this.setLabel(TipsDialogResource.Label_en, TipsDialogResource.Name_en, TipsDialogResource.Unit_en);
            }
        }
        /// <summary>
        /// ラベルに文字列を設定する
        /// </summary>
        private void setLabel(string langLabel, string langName, string langUnit)
        {
            // Each part is found by name in the thumb's template. A name missing from the template
            // yields null, and the Text write then throws.
            var label = (TextBlock)this.DragThumb.Template.FindName(TipsDialogResource.TglLabel, this.DragThumb);
            label.Text = langLabel;
            
            var name = (TextBlock)this.DragThumb.Template.FindName(TipsDialogResource.TglName, this.DragThumb);
            name.Text = langName;
            
            var unit = (TextBlock)this.DragThumb.Template.FindName(TipsDialogResource.TglUnit, this.DragThumb);
            unit.Text = langUnit;

        }
        /// <summary>
        /// ラベルに文字列を設定する
        /// </summary>
        private void setContent(string pLabel, string pName, string pUnit, string pNote)
        {
            // Same lookup pattern as setLabel, applied to the four per-entry fields. pNote goes to
            // the explanation block.
            var label = (TextBlock)this.DragThumb.Template.FindName(TipsDialogResource.TglPointLabel, this.DragThumb);
            label.Text = pLabel;

            var name = (TextBlock)this.DragThumb.Template.FindName(TipsDialogResource.TglPointName, this.DragThumb);
            name.Text = pName;

            var unit = (TextBlock)this.DragThumb.Template.FindName(TipsDialogResource.TglPointUnit, this.DragThumb);
            unit.Text = pUnit;

            var note = (TextBlock)this.DragThumb.Template.FindName(TipsDialogResource.TglPointExplain, this.DragThumb);
            note.Text = pNote;

        }

        /// <summary>
        /// Tipsウィンドウ表示
        /// </summary>
        /// <remarks>
        /// 変換定数の属性情報を検索キーとして、Tipsウィンドウを表示
        /// </remarks>
        public void ShowConvInfo(Point screenPt, TipsConvInfo convInfo)
        {
            // Unpacks the four keys. A null convInfo throws here, before any lookup.
            this.ShowConvInfo(screenPt, convInfo.Attribute, convInfo.TableNo, convInfo.ItemNo, convInfo.UnitKey);
        }

        /// <summary>
        /// Tipsウィンドウ表示
        /// </summary>
        /// <remarks>
        /// 引数のattribute,tableNo,itemNoを検索キーとして、Tipsウィンドウを表示
        /// attribute,tableNo,itemNoは一致するようにして呼ばれることが前提
        /// </remarks>
        public void ShowConvInfo(Point screenPt, string attribute, int tableNo, int itemNo, string unitKey)
        {
            if (this.theTips == null)
            {
                return;
            }
            //Get
            TipsTable.item cTips = this.theTips.Get(attribute, tableNo, itemNo, unitKey);
            // When no entry matches, the window keeps whatever it showed before, visible or not.
            if (cTips == null)
            {
                return;
            }
            // The flag chooses which four fields of the entry are displayed. If SetLanguage was
            // never called, the English fields are used.
            if (this.IsJapanese)
            {
                this.ShowTips(screenPt, cTips.Label_ja, cTips.Name_ja, cTips.Unit_ja, cTips.Meaning_ja);
            }
            else
            {
                this.ShowTips(screenPt, cTips.Label_en, cTips.Name_en, cTips.Unit_en, cTips.Meaning_en);
            }
            return;
        }

        /// <summary>
        /// Tipsウィンドウ表示
        /// </summary>
        /// <param name="screenPt">画面位置</param>
        public void ShowTips(Point screenPt, string label, string name, string unit, string note)
        {
            this.setContent(label, name, unit, note);

            // The position is set only before this instance first loads. Later calls, including
            // after CloseTips has hidden it, leave the window where it was or where the user
            // dragged it. Only a Close followed by a new instance places it at screenPt again.
            if (!this.IsLoaded)
            {
                this.Left = screenPt.X;
                this.Top = screenPt.Y;
            }
            this.Show();
        }
        /// <summary>
        /// Tipsウィンドウ非表示
        /// </summary>
        public void CloseTips()
        {
            // Hide keeps this instance. Close would raise Closed, and TipsDialog_Closed would then
            // drop the singleton.
            this.Hide();
        }
        /// <summary>
        /// ドラッグデルタ
        /// </summary>
        private void DragThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            //移動処理
            this.Left += e.HorizontalChange;
            // With the Left line above, each drag delta is added to the current position. For
            // example, a change of 20 right and 10 up moves Left by +20 and Top by −10.
            this.Top += e.VerticalChange;
        }
        /// <summary>
        /// TBLアタイマクリック時にウィンドウを非表示
        /// </summary>
        /// <remarks>
        /// 簡易対応
        /// </remarks>
        private void TextBlock_MouseDown(object sender, RoutedEventArgs e)
        {
            // A press on the wired TextBlock hides the window instead of closing it, so the next
            // tip reuses the same instance and position.
            this.CloseTips();
        }
    }

    /// <summary>
    /// TipsDialog引数用クラス
    /// </summary>
    /// <remarks>
    /// 変換定数に関する属性情報
    /// 変換定数の種類によって使われる属性は異なる
    /// </remarks>
    public class TipsConvInfo
    {
        /// <summary> 変数定数の属性 </summary>
        private string attribute = null;
        /// <summary> 変換定数の表No </summary>
        private int tableNo = 0;
        /// <summary> 変数定数の項番号 </summary>
        private int itemNo = 0;
        /// <summary> 単位系 </summary>
        private string unitKey = null;

        /// <summary>
        /// 変換定数の属性
        /// </summary>
        public string Attribute
        {
            get { return this.attribute; }
            set { this.attribute = value; }
        }
        /// <summary>
        /// 変換定数の表No
        /// </summary>
        public int TableNo
        {
            get { return this.tableNo; }
            set { this.tableNo = value; }
        }
        /// <summary>
        /// 変換定数の項番号
        /// </summary>
        public int ItemNo
        {
            get { return this.itemNo; }
            set { this.itemNo = value; }
        }
        /// <summary>
        /// 単位系
        /// </summary>
        public string UnitKey
        {
            get { return this.unitKey; }
            set { this.unitKey = value; }
        }

        /// <summary>
        /// The values are assigned through the properties without any checks. Null attribute or
        /// unit key values and any table or item number go unchanged to the Tips lookup.
        /// </summary>
        public TipsConvInfo(string attribute, int tableNo, int itemNo, string unitKey )
        {
            this.Attribute = attribute;
            this.TableNo = tableNo;
            this.ItemNo = itemNo;
            this.UnitKey = unitKey;
        }
    }
}
