/*
 * Serves as the base for condition-editing user controls. It holds a unit item list and a
 * condition record passed in through a subclass constructor, and gives subclasses helpers that
 * fill operation and comparison combo boxes. Each fill helper keeps the box's current text,
 * rebuilds the items from an enum through a private Decode overload that looks up a message
 * resource per symbol, and then writes the text back. SearchItem finds a value's position among
 * those rebuilt items. GetCondition and SetAlarmSetting do nothing here and are left for
 * subclasses to override.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataAnalysisSupport.Controls.FlexGrids;
using DataAnalysisSupport.Forms;

namespace DataAnalysisSupport.Controls.Conditions
{
    /// <summary>
    /// 条件設定用コントロール抽象クラスです。
    /// </summary>
    public class AbstractConditionControl : UserControl
    {
        #region フィールド

        /// <summary>単位項目リスト</summary>
        private List<UnitFlexGrid.Record> _unitItemList = null;

        /// <summary>基本設定</summary>
        private AlarmFlexGrid.Record.Condition _alarmSetting = null;

        #endregion フィールド

        #region プロパティ

        /// <summary>
        /// 単位項目リスト取得・設定。
        /// </summary>
        protected List<UnitFlexGrid.Record> UnitItemList
        {
            // Holds the list given to the protected constructor. The parameterless constructor
            // passes null, so this stays null until a subclass assigns it.
            get { return _unitItemList; }
            set { _unitItemList = value; }
        }

        /// <summary>
        /// 基本設定取得・設定。
        /// </summary>
        protected AlarmFlexGrid.Record.Condition AlarmSetting
        {
            // Follows the same rule as UnitItemList: it is null when the control is built through
            // the parameterless constructor.
            get { return _alarmSetting; }
            set { _alarmSetting = value; }
        }

        #endregion プロパティ

        #region 列挙体

        /// <summary>
        /// 演算記号列挙体
        /// </summary>
        public enum OperationSymbols
        {
            /// <summary>
            /// Enum.GetValues yields members in declaration order, and None (0) is skipped when a
            /// combo box is filled. So Addition lands at item index 0 and Division at index 3.
            /// </summary>
            None,           // ブランク
            Addition,       // ＋
            Subtraction,    // ー
            Multiplication, // ×
            Division        // ／
        }

        /// <summary>
        /// 比較記号列挙体
        /// </summary>
        public enum CompareSymbols
        {
            /// <summary>
            /// None (0) is skipped when a combo box is filled. In the full comparison list
            /// GreaterThan is item 0 and NotEquals item 5, while the equality-only list holds just
            /// Equals (0) and NotEquals (1).
            /// </summary>
            None,					// ブランク
            GreaterThan,			// ＞
            GreaterThanOrEqualTo,	// ≧
            LessThanOrEqualTo,		// ≦
            LessThan,               // ＜
            /// <summary>
            /// The equality filter matches on the member name containing "Equals", so renaming this
            /// member or NotEquals changes which items InitializeEqualsCompareComboBox shows.
            /// </summary>
            Equals,					// ＝
            NotEquals				// ≠
        }

        #endregion 列挙体

        /// <summary>
        /// コンテナ
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region コンストラクタ/デストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AbstractConditionControl() : this(null, null)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="unitItemList">単位項目リスト</param>
        /// <param name="alarmSetting">基本設定</param>
        protected AbstractConditionControl(List<UnitFlexGrid.Record> unitItemList, AlarmFlexGrid.Record.Condition alarmSetting)
        {
            // 単位項目リスト設定
            UnitItemList = unitItemList;

            // 基本設定
            AlarmSetting = alarmSetting;
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">破棄フラグ</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call (disposing true), and only
            // when a container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion コンストラクタ/デストラクタ

        #region メソッド

        /// <summary>
        /// 条件取得。
        /// </summary>
        /// <param name="conditionNo">条件番号</param>
        /// <returns>条件</returns>
        public virtual AlarmFlexGrid.Record.Condition GetCondition(int conditionNo)
        {
            // サブクラスで実装
            return null;
        }

        /// <summary>
        /// 基本設定取得。
        /// </summary>
        protected virtual void SetAlarmSetting()
        {
            // サブクラスで実装
        }

        /// <summary>
        /// 演算コンボボックス初期化。
        /// </summary>
        /// <param name="comboBox">対象コンボボックス</param>
        protected void InitializeOperationComboBox(ComboBox comboBox)
        {
            // コンボボックス初期化
            string temp = comboBox.Text;
            // The text is saved before clearing because removing all items can reset what the box
            // shows. It is written back after the new items are added, so an existing choice
            // survives a rebuild.
            comboBox.Items.Clear();

            // 演算記号分ループ
            foreach (OperationSymbols symbol in Enum.GetValues(typeof(OperationSymbols)))
            {
                // ブランクは表示しない
                if (symbol == OperationSymbols.None)
                {
                    // Decode returns an empty string for None, so skipping it keeps a blank entry
                    // out of the list.
                    continue;
                }

                // アイテム追加
                comboBox.Items.Add(Decode(symbol));
            }

            // 退避した項目を再度設定
            comboBox.Text = temp;
        }

        /// <summary>
        /// 比較コンボボックス初期化。
        /// </summary>
        /// <param name="comboBox">対象コンボボックス</param>
        protected void InitializeCompareComboBox(ComboBox comboBox)
        {
            // コンボボックス初期化
            string temp = comboBox.Text;
            // Uses the same save, clear, refill and restore sequence as the operation box, but
            // over all six non-blank comparison symbols.
            comboBox.Items.Clear();

            // 比較記号分ループ
            foreach (CompareSymbols symbol in Enum.GetValues(typeof(CompareSymbols)))
            {
                // ブランクは表示しない
                if (symbol == CompareSymbols.None)
                {
                    continue;
                }

                // アイテム追加
                comboBox.Items.Add(Decode(symbol));
            }

            // 退避した項目を再度設定
            comboBox.Text = temp;
        }

        /// <summary>
        /// イコール比較コンボボックス初期化。
        /// </summary>
        /// <param name="comboBox">対象コンボボックス</param>
        protected void InitializeEqualsCompareComboBox(ComboBox comboBox)
        {
            // コンボボックス初期化
            string temp = comboBox.Text;
            // Rebuilds the box with a filtered subset. The saved text is written back unchanged,
            // whether or not it is among the new items.
            comboBox.Items.Clear();

            // 比較記号分ループ
            foreach (CompareSymbols symbol in Enum.GetValues(typeof(CompareSymbols)))
            {
                // ブランクは表示しない
                if (symbol == CompareSymbols.None)
                {
                    continue;
                }

                // イコールが含まれているアイテムのみ追加
                if (symbol.ToString().Contains(CompareSymbols.Equals.ToString()))
                {
                    // Reached only for names containing "Equals". Equals and NotEquals pass, while
                    // GreaterThanOrEqualTo and LessThanOrEqualTo fail because their names hold
                    // "EqualTo", not "Equals".
                    comboBox.Items.Add(Decode(symbol));
                }
            }

            // 退避した項目を再度設定
            comboBox.Text = temp;
        }

        /// <summary>
        /// アイテムの検索。
        /// </summary>
        /// <param name="comboBox">コンボボックス</param>
        /// <param name="value">値</param>
        /// <returns>インデックス</returns>
        protected int SearchItem(ComboBox comboBox, string value)
        {
            // テキスト設定
            comboBox.Text = value;

            // 一致したインデックスを取得
            return comboBox.Items.IndexOf(value == null ? "" : value);
        }

        #region プライベート

        /// <summary>
        /// 演算記号のデコード。
        /// </summary>
        /// <param name="operation">演算記号</param>
        /// <returns>演算記号表示文字列</returns>
        private string Decode(OperationSymbols operation)
        {
            // Maps each symbol to a display string by looking up a message resource key through
            // GetMessageResource. These strings become the combo box items, so SearchItem matches
            // a value only if it is equal to the looked-up text.
            switch (operation)
            {
                case OperationSymbols.Addition:
                    return "$CON_O_ADDITION".GetMessageResource();

                case OperationSymbols.Subtraction:
                    return "$CON_O_SUBTRACTION".GetMessageResource();

                case OperationSymbols.Multiplication:
                    return "$CON_O_MULTIPLICATION".GetMessageResource();

                case OperationSymbols.Division:
                    return "$CON_O_DIVISION".GetMessageResource();

                // Only None falls here, and every shown caller skips None before calling, so the
                // empty string never becomes an item through them.
                default:
                    return "";
            }
        }

        /// <summary>
        /// 比較記号のデコード。
        /// </summary>
        /// <param name="compare">比較記号</param>
        /// <returns>比較記号表示文字列</returns>
        private string Decode(CompareSymbols compare)
        {
            switch (compare)
            {
                case CompareSymbols.GreaterThan:
                    return "$CON_C_GREATERTHAN".GetMessageResource();

                case CompareSymbols.GreaterThanOrEqualTo:
                    return "$CON_C_GREATERTHANOREQUALTO".GetMessageResource();

                case CompareSymbols.LessThanOrEqualTo:
                    return "$CON_C_LESSTHANOREQUALTO".GetMessageResource();

                case CompareSymbols.LessThan:
                    return "$CON_C_LESSTHAN".GetMessageResource();

                case CompareSymbols.Equals:
                    return "$CON_C_EQUALS".GetMessageResource();

                case CompareSymbols.NotEquals:
                    return "$CON_C_NOTEQUALS".GetMessageResource();

                default:
                    return "";
            }
        }

        #endregion プライベート

        #region designer

        /// <summary>
        /// デザイナで使用するメソッドです。<br/>
        /// 表示関連を変更する場合はデザイナで行うと良いです。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AbstractConditionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AbstractConditionControl";
            this.Size = new System.Drawing.Size(150, 24);
            this.ResumeLayout(false);
        }

        #endregion designer

        #endregion メソッド
    }
}
