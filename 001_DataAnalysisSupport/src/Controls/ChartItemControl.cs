/*
 * Edits one chart item definition as a single row of input boxes and converts between those boxes
 * and a ChartItemFlexGrid.Record. The constructor fills four lists: the item numbers, the
 * attributes from DatabaseManager's unit information, the condition types and the operators.
 * Choosing an attribute rebuilds both item-name lists, and choosing the condition at index 1 shows
 * the operator and second item boxes. SetData copies a record into the boxes, GetData validates
 * them and returns a new record or null, and Reset clears them for a given item number. Changes to
 * the item number box are passed on through ItemNoChanged.
 */
using DataAnalysisSupport.Controls.FlexGrids;
using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Databases.ReadTables;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DataAnalysisSupport.Controls {
	/// <summary>
	/// 表示項目設定用のユーザーコントロール
	/// </summary>
	public class ChartItemControl : UserControl {
		/// <summary>
		/// 演算子列挙型
		/// </summary>
		public enum OperationSymbols {
			/// <summary>
			/// None means no operator; it maps to an empty string in both directions and is left
			/// out of the operator list.
			/// </summary>
			None,
			Addition,
			Subtraction,
			Multiplication,
			Division
		}

		/// <summary>
		/// 定義可能データ数
		/// </summary>
		private const int ITEM_COUNT = 10;

		/// <summary>
		/// 表コンボボックスの初期化
		/// </summary>
		private void InitItemsNoComboBox() {
			this.cmbItemNo.Items.Clear();
			
			// Adds ITEM_COUNT entries, numbered 1 to 10, using the same pattern that SetData,
			// Reset and the Load handler use, so text set from a record number matches an entry.
			Enumerable.Range(1, ITEM_COUNT).ToList().ForEach(x => this.cmbItemNo.Items.Add(string.Format(Forms.cs.arr(), x)));
		}

		/// <summary>
		/// 属性コンボボックスの初期化
		/// </summary>
		private void InitAtributeComboBox() {
			DatabaseManager databaseManager = DatabaseManager.GetInstance();
			
			this.cmbAttribute.Items.Clear();
			// The leading empty entry lets the attribute stay unset; GetData treats empty
			// attribute text as an incomplete row.
			this.cmbAttribute.Items.Add("");
			
			if (databaseManager != null) {
				// Each attribute is added once, in the order it first appears in UnitInfoList;
				// nothing is added when GetInstance returns null.
				databaseManager.UnitInfoList.ForEach(item => {
					if (!this.cmbAttribute.Items.Contains(item.Attribute)) {
						this.cmbAttribute.Items.Add(item.Attribute);
					}
				});
			}
		}

		/// <summary>
		/// 条件コンボボックスの初期化
		/// </summary>
		private void InitConditionComoBox() {
			this.cmbConditionType.Items.Clear();
			// Entries follow the declaration order of ConditionType, so a box index equals the
			// enum position, which the condition selection handler relies on.
			this.GetConditionType().ForEach(x => this.cmbConditionType.Items.Add(x));
		}
		
		/// <summary>
		/// 演算子コンボボックス文字列取得
		/// </summary>
		/// <param name="symbol"></param>
		/// <returns>文字列</returns>
		public static string GetOperationString(OperationSymbols symbol) {
			switch (symbol) {
				case OperationSymbols.Addition:
					return Forms.cs.arg();
				case OperationSymbols.Subtraction:
					return Forms.cs.ams();
				case OperationSymbols.Multiplication:
					return Forms.cs.arh();
				case OperationSymbols.Division:
					return Forms.cs.ari();
				default:
					return "";
			}
		}

		/// <summary>
		/// 演算子コンボボックス表示文字列取得
		/// </summary>
		/// <param name="symbol"></param>
		/// <returns>文字列</returns>
		private string GetOperationText(OperationSymbols symbol) {
			switch (symbol) {
				case OperationSymbols.Addition:
					return Forms.cs.arg();
				case OperationSymbols.Subtraction:
					return Forms.cs.ams();
				case OperationSymbols.Multiplication:
					return Forms.cs.arh();
				case OperationSymbols.Division:
					return Forms.cs.ari();
				default:
					return "";
			}
		}

		/// <summary>
		/// 演算子コンボボックス選択値初期化
		/// </summary>
		private void InitOperationComboBox() {
			this.cmbOperationSymbols.Items.Clear();
			this.cmbOperationSymbols.Items.Add("");
			
			// Enum.GetValues yields the symbols in declaration order, so the list is an empty
			// entry followed by the four operators.
			foreach (OperationSymbols symbol in Enum.GetValues(typeof(OperationSymbols))) {
				if (symbol != OperationSymbols.None) {
					this.cmbOperationSymbols.Items.Add(this.GetOperationText(symbol));
				}
			}
			
			this.cmbOperationSymbols.Visible = false;
		}
		#region ** 条件 **

		/// <summary>
		/// 演算子の取得
		/// </summary>
		/// <param name="operationString"></param>
		/// <returns></returns>
		public static OperationSymbols GetOperationSymbols(string operationString) {
			// Compares against the same strings the operator list shows; any other text, including
			// empty text, gives None.
			if (operationString == Forms.cs.arg()) {
				return OperationSymbols.Addition;
			}
			if (operationString == Forms.cs.ams()) {
				return OperationSymbols.Subtraction;
			}
			if (operationString == Forms.cs.arh()) {
				return OperationSymbols.Multiplication;
			}
			if (operationString == Forms.cs.ari()) {
				return OperationSymbols.Division;
			}
			return OperationSymbols.None;
		}

		/// <summary>
		/// 条件コンボボックス選択値初期化
		/// </summary>
		private List<string> GetConditionType() {
			List<string> condList = new List<string>();
			
			foreach (ChartItemFlexGrid.Record.ConditionType type in Enum.GetValues(typeof(ChartItemFlexGrid.Record.ConditionType))) {
				condList.Add(ChartItemFlexGrid.GetConditionTypeName(type));
			}
			
			return condList;
		}

		/// <summary>
		/// 項目名コンボボックス選択値初期化
		/// </summary>
		private void InititemNamesComboBox() {
			this.cmbItemNames.Items.Clear();
			this.cmbItemSecondItems.Items.Clear();
			
			// With no attribute selected, both item lists stay empty and the second item box is
			// hidden; this is the state after construction and after Reset.
			if (this.cmbAttribute.SelectedItem == null) {
				this.cmbItemSecondItems.Visible = false;
				return;
			}
			
			this.cmbItemNames.Items.Add("");
			
			// 毎回ユニット情報を取得する
			// （他の画面で設定をされている場合があるため）
			this.cmbItemSecondItems.Items.Add("");
			
			DatabaseManager databaseManager = DatabaseManager.GetInstance();
			
			if (databaseManager != null) {
				// Duplicates are checked only against cmbItemNames, and each new item goes into
				// both boxes, so the two lists hold the same entries after their leading blank.
				databaseManager.UnitInfoList.ForEach(x => {
					if (x.Attribute == this.cmbAttribute.SelectedItem.ToString()) {
						if (!this.cmbItemNames.Items.Contains(x.Item)) {
							this.cmbItemNames.Items.Add(x.Item);
							this.cmbItemSecondItems.Items.Add(x.Item);
						}
					}
				});
			}
		}
		#endregion
		#region ** コンストラクタ **

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ChartItemControl() {

			// The designer controls must exist before the Init calls fill them; because no
			// attribute is selected yet, InititemNamesComboBox leaves the item lists empty.
			InitializeComponent();
			InitItemsNoComboBox();
			InitAtributeComboBox();
			InitConditionComoBox();
			InititemNamesComboBox();
			InitOperationComboBox();
		}
		#endregion
		
		#region ** パブリックメソッド **

		/// <summary>
		/// 1コントロール分を設定する
		/// </summary>
		/// <param name="record"></param>
		public void SetData(ChartItemFlexGrid.Record record) {
			this.cmbItemNo.Text = string.Format(Forms.cs.arr(), record.No);
			// Keeps the part of Name after the first underscore; with no underscore, IndexOf gives
			// -1 and the whole name is used.
			this.txtItemUnitName.Text = record.Name.Substring(record.Name.IndexOf('_') + 1);
			this.cmbAttribute.Text = record.Attribute;
			this.cmbConditionType.Text = ChartItemFlexGrid.GetConditionTypeName(record.Type);
			this.cmbItemNames.Text = record.Item1;
			this.cmbOperationSymbols.Text = GetOperationString(record.Operator);
			this.cmbItemSecondItems.Text = record.Item2;
		}
		
		/// <summary>
		/// 1コントロール分のデータを取得する
		/// </summary>
		public ChartItemFlexGrid.Record GetData() {
			// A required box left empty makes the row count as undefined and returns null, so
			// callers must handle null.
			if (string.IsNullOrEmpty(this.txtItemUnitName.Text)) {
				return null;
			}
			
			if (string.IsNullOrEmpty(this.cmbAttribute.Text)) {
				return null;
			}
			
			if (string.IsNullOrEmpty(this.cmbConditionType.Text)) {
				return null;
			}
			
			if (string.IsNullOrEmpty(this.cmbItemNames.Text)) {
				return null;
			}

			// The operator and second item are required, and copied, only when the condition text
			// equals the ArithmeticOperations name; otherwise the record keeps its default
			// Operator and Item2.
			if (this.cmbConditionType.Text == ChartItemFlexGrid.GetConditionTypeName(ChartItemFlexGrid.Record.ConditionType.ArithmeticOperations)) {
				if (string.IsNullOrEmpty(this.cmbOperationSymbols.Text)) {
					return null;
				}
				
				if (string.IsNullOrEmpty(this.cmbItemSecondItems.Text)) {
					return null;
				}
			}
			
			ChartItemFlexGrid.Record record = new ChartItemFlexGrid.Record();
			
			record.No = this.GetRecordNo();
			// The stored name combines the record number with the unit name text, and SetData
			// later strips everything up to the first underscore.
			record.Name = string.Format(Forms.cs.ary(), this.GetRecordNo(), this.txtItemUnitName.Text);
			record.Attribute = this.cmbAttribute.Text;
			ChartItemFlexGrid.Record.ConditionType conditionType;
			// If the text is not a key in ConditionTypeList, TryGetValue leaves conditionType at
			// the enum's default value instead of failing.
			ChartItemFlexGrid.ConditionTypeList.TryGetValue(this.cmbConditionType.Text, out conditionType);
			
			record.Type = conditionType;
			record.Item1 = this.cmbItemNames.Text;
			
			if (this.cmbConditionType.Text == ChartItemFlexGrid.GetConditionTypeName(ChartItemFlexGrid.Record.ConditionType.ArithmeticOperations)) {
				record.Operator = GetOperationSymbols(this.cmbOperationSymbols.Text);
				record.Item2 = this.cmbItemSecondItems.Text;
			}
			
			return record;
		}
		
		/// <summary>
		/// スプレッドのレコード番号を取得する
		/// </summary>
		public int GetRecordNo() {
			// Parses the text after the first 'U' in the item number box; with no 'U' the whole
			// text is parsed, and text that is not an integer makes int.Parse throw.
			return int.Parse(this.cmbItemNo.Text.Substring(this.cmbItemNo.Text.IndexOf('U') + 1));
		}

		/// <summary>
		/// 全ての設定値を初期化する
		/// </summary>
		public void Reset(int no) {
			this.cmbItemNo.Text = string.Format(Forms.cs.arr(), no);
			this.txtItemUnitName.Text = string.Empty;
			this.cmbAttribute.Text = string.Empty;
			this.cmbConditionType.Text = string.Empty;
			// Rebuilding after the attribute is cleared empties both item lists and hides the
			// second item box.
			this.InititemNamesComboBox();
			this.cmbOperationSymbols.Text = string.Empty;
			this.cmbOperationSymbols.Visible = false;
		}
		#endregion
		#region ** イベント **

		/// <summary>
		/// チャート作成画面で使用するイベントハンドラ
		/// </summary>
		public event EventHandler ItemNoChanged = null;
		#endregion
		#region ** イベントハンドラ **

		/// <summary>
		/// フォームロード
		/// </summary>
		private void ChartItemControl_Load(object sender, EventArgs e) {
			// Selects item number 1 on load; the text matches the first entry built by
			// InitItemsNoComboBox.
			this.cmbItemNo.Text = string.Format(Forms.cs.arr(), 1);
		}

		/// <summary>
		/// 表コンボボックス値変更
		/// </summary>
		private void cmbItemNo_SelectedIndexChanged(object sender, EventArgs e) {
			// Forwards the combo box itself as sender, so subscribers receive the box rather than
			// this control.
			if (this.ItemNoChanged != null) {
				this.ItemNoChanged(sender, e);
			}
		}

		/// <summary>
		/// 属性コンボボックス値変更
		/// </summary>
		private void cmbAttribute_SelectedIndexChanged(object sender, EventArgs e) {
			this.InititemNamesComboBox();
			
			// Returns both item boxes and the operator box to their leading blank entries, so no
			// choice made under the previous attribute remains.
			this.cmbItemNames.SelectedIndex = 0;
			this.cmbItemSecondItems.SelectedIndex = 0;
			this.cmbOperationSymbols.SelectedIndex = 0;
		}

		/// <summary>
		/// 機能条件コンボボックス値変更
		/// </summary>
		private void cmbConditionType_SelectedIndexChanged(object sender, EventArgs e) {
			// Index 1 is the second ConditionType in declaration order; only that choice shows the
			// operator and second item boxes, and any other choice hides them.
			if (this.cmbConditionType.SelectedIndex == 1) {
				this.cmbOperationSymbols.Visible = true;
				this.cmbItemSecondItems.Visible = true;
			}
			else {
				this.cmbOperationSymbols.Visible = false;
				this.cmbItemSecondItems.Visible = false;
			}
		}

		/// <summary>
		/// 項目名コンボボックス値変更
		/// </summary>
		private void cmbItemNames_SelectedIndexChanged(object sender, EventArgs e) {
		}
		#endregion
		#region ** デザイナ **

		private IContainer components = null;
		private ComboBox cmbItemNo;
		private Label lblSeparator;
		private TextBox txtItemUnitName;
		private ComboBox cmbAttribute;
		private ComboBox cmbConditionType;
		private ComboBox cmbItemNames;
		private ComboBox cmbOperationSymbols;
		private ComboBox cmbItemSecondItems;

		/// <summary>
		/// 使用中のリソースを解放する
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Only the designer's component container is disposed here; the base class releases
			// the child controls.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// コントロールの初期化
		/// </summary>
		private void InitializeComponent() {
			this.cmbItemNo = new ComboBox();
			this.lblSeparator = new Label();
			this.txtItemUnitName = new TextBox();
			this.cmbAttribute = new ComboBox();
			this.cmbConditionType = new ComboBox();
			this.cmbItemNames = new ComboBox();
			this.cmbOperationSymbols = new ComboBox();
			this.cmbItemSecondItems = new ComboBox();
			this.SuspendLayout();
			// 
			// cmbItemNo
			// 
			this.cmbItemNo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbItemNo.FormattingEnabled = true;
			this.cmbItemNo.Location = new Point(4, 0);
			this.cmbItemNo.Name = Forms.cs.ars();
			this.cmbItemNo.Size = new Size(50, 20);
			this.cmbItemNo.TabIndex = 0;
			this.cmbItemNo.SelectedIndexChanged += new EventHandler(this.cmbItemNo_SelectedIndexChanged);
			// 
			// lblSeparator
			// 
			this.lblSeparator.AutoSize = true;
			this.lblSeparator.Location = new Point(60, 3);
			this.lblSeparator.Name = Forms.cs.ahw();
			this.lblSeparator.Size = new Size(11, 12);
			this.lblSeparator.TabIndex = 1;
			this.lblSeparator.Text = Forms.cs.are();
			// 
			// txtItemUnitName
			// 
			this.txtItemUnitName.Location = new Point(77, 0);
			this.txtItemUnitName.MaxLength = 100;
			this.txtItemUnitName.Name = Forms.cs.art();
			this.txtItemUnitName.Size = new Size(205, 19);
			this.txtItemUnitName.TabIndex = 2;
			// 
			// cmbAttribute
			// 
			this.cmbAttribute.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbAttribute.FormattingEnabled = true;
			this.cmbAttribute.Location = new Point(288, 0);
			this.cmbAttribute.Name = Forms.cs.ajc();
			this.cmbAttribute.Size = new Size(50, 20);
			this.cmbAttribute.TabIndex = 3;
			this.cmbAttribute.SelectedIndexChanged += new EventHandler(this.cmbAttribute_SelectedIndexChanged);
			// 
			// cmbConditionType
			// 
			this.cmbConditionType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbConditionType.FormattingEnabled = true;
			this.cmbConditionType.Location = new Point(344, 0);
			this.cmbConditionType.Name = Forms.cs.ajr();
			this.cmbConditionType.Size = new Size(200, 20);
			this.cmbConditionType.TabIndex = 3;
			this.cmbConditionType.SelectedIndexChanged += new EventHandler(this.cmbConditionType_SelectedIndexChanged);
			// 
			// cmbItemNames
			// 
			this.cmbItemNames.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbItemNames.FormattingEnabled = true;
			this.cmbItemNames.Location = new Point(550, 0);
			this.cmbItemNames.Name = Forms.cs.aru();
			this.cmbItemNames.Size = new Size(100, 20);
			this.cmbItemNames.TabIndex = 3;
			this.cmbItemNames.SelectedIndexChanged += new EventHandler(this.cmbItemNames_SelectedIndexChanged);
			// 
			// cmbOperationSymbols
			// 
			this.cmbOperationSymbols.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbOperationSymbols.FormattingEnabled = true;
			this.cmbOperationSymbols.Location = new Point(656, 0);
			this.cmbOperationSymbols.Name = Forms.cs.arv();
			this.cmbOperationSymbols.Size = new Size(50, 20);
			this.cmbOperationSymbols.TabIndex = 3;
			// 
			// cmbItemSecondItems
			// 
			this.cmbItemSecondItems.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbItemSecondItems.FormattingEnabled = true;
			this.cmbItemSecondItems.Location = new Point(712, 0);
			this.cmbItemSecondItems.Name = Forms.cs.arw();
			this.cmbItemSecondItems.Size = new Size(100, 20);
			this.cmbItemSecondItems.TabIndex = 3;
			// 
			// ChartItemControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.cmbConditionType);
			this.Controls.Add(this.cmbItemSecondItems);
			this.Controls.Add(this.cmbOperationSymbols);
			this.Controls.Add(this.cmbItemNames);
			this.Controls.Add(this.cmbAttribute);
			this.Controls.Add(this.txtItemUnitName);
			this.Controls.Add(this.lblSeparator);
			this.Controls.Add(this.cmbItemNo);
			this.Name = Forms.cs.arx();
			this.Size = new Size(813, 22);
			this.Load += new EventHandler(this.ChartItemControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
