/*
 * A user control edits one comparison alarm condition: a unit item, a comparison operator, and a
 * threshold given either as a number or as a display-pattern name. The constructor picks the
 * threshold input and operator list from the stored setting, and Load copies that setting into the
 * controls. Changes in the unit item's combo boxes switch between the two inputs. GetCondition
 * reads the controls back into a new condition, or returns null when a required part is blank.
 */
using DataAnalysisSupport.Controls.FlexGrids;
using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static DataAnalysisSupport.Controls.FlexGrids.UnitFlexGrid;
using DataAnalysisSupport.Managers;

namespace DataAnalysisSupport.Controls.Conditions
{
	public partial class ComparisonControl : AbstractConditionControl
	{
		/// <summary>比較条件コントロールクラスのコンストラクタ</summary>
		/// <param name="unitItemList">ユニット条件設定項目コレクション</param>
		/// <param name="alarmSetting">アラーム設定情報</param>
		public ComparisonControl(List<Record> unitItemList, AlarmFlexGrid.Record.Condition alarmSetting) : base(unitItemList, alarmSetting)
		{
			// InitializeComponent must run before SetAlarmSetting, which uses the controls created
			// by the designer.
			InitializeComponent();

			// Only visibility and the operator list are set here; the stored values are filled in
			// by Load_Condition.
			SetAlarmSetting();
		}

		/// <summary>初期化処理</summary>
		/// <param name="sender">センダーオブジェクト</param>
		/// <param name="e">Eventオブジェクト</param>
		private void Load_Condition( object sender, EventArgs e )
		{
			LogManager.Trace("");

			this.UnitItemControl.InitializeControl(this.UnitItemList, this.AlarmSetting.Value1);
			this.cbb_Comparison.SelectedIndex = base.SearchItem(this.cbb_Comparison, AlarmSetting.Condition1);
			this.cbb_AlarmValue.SelectedIndex = base.SearchItem(this.cbb_AlarmValue, AlarmSetting.DispPatternName);
			this.txt_AlarmValue.Text = AlarmSetting.Value2;
		}

		/// <summary>ComboBoxのSelectedIndexが変わった時のイベント処理</summary>
		/// <param name="sender">センダーオブジェクト</param>
		/// <param name="e">Eventオブジェクト</param>
		private void ChangeComboBox( object sender, EventArgs e )
		{
			LogManager.Trace("");

			// 項目が選択されていない場合
			if (string.IsNullOrEmpty(UnitItemControl.Attribute)) return;
			if (string.IsNullOrEmpty(UnitItemControl.Address)) return;
			if (string.IsNullOrEmpty(UnitItemControl.Item)) return;

			// 表示パターンの番号を取得
			int patternNo = DatabaseManager.GetInstance().GetDispPatternNo(UnitItemControl.DispUnitItem);

			// 表示パターンの項目の場合
			if (patternNo < 1000)
			{
				// ComboBoxに表示パターンで設定されている値(一覧)を設定
				this.cbb_AlarmValue.Items.Clear();
				// The list is cleared first so that pattern names from a previously chosen item do
				// not remain.
				DatabaseManager.GetInstance().GetDispPatternNameList(patternNo).ForEach(item => this.cbb_AlarmValue.Items.Add(item));

				// ContorolのVisibleを設定
				this.txt_AlarmValue.Visible = false;
				// Pattern numbers below 1000 take their threshold from the pattern's names, and
				// the operator list is rebuilt with InitializeEqualsCompareComboBox.
				this.cbb_AlarmValue.Visible = true;

				// 比較用のComboBoxに設定されている値を変更
				base.InitializeEqualsCompareComboBox(cbb_Comparison);
			}
			else
			{
				// ContorolのVisibleを設定
				this.txt_AlarmValue.Visible = true;
				// Pattern numbers of 1000 and above take a typed threshold, which the designer
				// limits to -99999.999 through 99999.999.
				this.cbb_AlarmValue.Visible = false;

				// 比較用のComboBoxに設定されている値を変更
				base.InitializeCompareComboBox(cbb_Comparison);
			}

			this.Refresh();
		}

		/// <summary>アラーム設定内容をコントロールに設定</summary>
		protected override void SetAlarmSetting()
		{
			// 表示パターンで設定している場合は、表示パターン用のコントロールに設定
			if (!string.IsNullOrEmpty(AlarmSetting.DispPatternName))
			{
				// ContorolのVisibleを設定
				this.txt_AlarmValue.Visible = false;
				// A non-empty DispPatternName marks a pattern-based threshold; the pattern names
				// themselves are not loaded here.
				this.cbb_AlarmValue.Visible = true;

				// 比較用のComboBoxに設定されている値を変更
				base.InitializeEqualsCompareComboBox(cbb_Comparison);

			}

			// 数値で設定している場合は、数値用のコントロールに設定
			else
			{
				// ContorolのVisibleを設定
				this.txt_AlarmValue.Visible = true;
				this.cbb_AlarmValue.Visible = false;

				// 比較用のComboBoxに設定されている値を変更
				base.InitializeCompareComboBox(cbb_Comparison);
			}
		}

		/// <summary>条件を取得</summary>
		/// <param name="conditionNo">条件番号</param>
		/// <returns>アラーム条件</returns>
		public override AlarmFlexGrid.Record.Condition GetCondition(int conditionNo)
		{
			// 比較条件が設定されていない場合は省略
			if (string.IsNullOrEmpty(UnitItemControl.Attribute)) return null;
			if (string.IsNullOrEmpty(UnitItemControl.Address)) return null;
			if (string.IsNullOrEmpty(UnitItemControl.Item)) return null;
			if (string.IsNullOrEmpty(cbb_Comparison.Text)) return null;
			// The visibility of cbb_AlarmValue is what tells which input holds the threshold, so
			// it must stay in step with ChangeComboBox and SetAlarmSetting.
			if (this.cbb_AlarmValue.Visible)
			{
				if (string.IsNullOrEmpty(cbb_AlarmValue.Text)) return null;
			}
			else
			{
				if (string.IsNullOrEmpty(txt_AlarmValue.Text)) return null;
			}

			AlarmFlexGrid.Record.Condition cond = new AlarmFlexGrid.Record.Condition()
			{
				No = conditionNo,
				Type = AlarmFlexGrid.Record.Condition.ConditionType.Comparison,
				Value1 = UnitItemControl.DispUnitItem,
				Condition1 = cbb_Comparison.Text,
				Value2 = txt_AlarmValue.Text,
				DispPatternName = ""
			};

			// 表示パターンで設定している場合は、表示値に変換し、表示パターン名も格納
			if (this.cbb_AlarmValue.Visible)
			{
				// For patterns, Value2 is the value looked up for the chosen name, and the name is
				// kept so Load_Condition can select it again.
				cond.Value2 = DatabaseManager.GetInstance().GetDispPatternValue(UnitItemControl.DispUnitItem, cbb_AlarmValue.Text).ToString();
				cond.DispPatternName = cbb_AlarmValue.Text;
			}

			// Otherwise Value2 is the text-box text and DispPatternName stays empty, which
			// SetAlarmSetting reads as numeric mode.
			return cond;
		}
	}
}
