/*
 * Reads and writes a settings text file with sections for a message, chart axis limits, alarm zone
 * conditions, selected unit items, unit system and version. Each section starts with a marker
 * line, which is a SectionType name wrapped in SECTION_FORMAT. Open scans the lines and lets
 * ChangeSectionType switch the current section. For the three table sections it skips the
 * column-header line that follows the marker, then passes every other line to that section's
 * reader, which fills the four public properties. Save writes all six sections from the same
 * properties in a fixed order, ending with the version. Open clears the properties first, and both
 * Open and Save log any exception and return false.
 */
using DataAnalysisSupport.Controls.FlexGrids;
using static DataAnalysisSupport.Controls.FlexGrids.AlarmFlexGrid;
using static DataAnalysisSupport.Controls.FlexGrids.ChartFlexGrid;
using static DataAnalysisSupport.Controls.FlexGrids.UnitFlexGrid;
using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Databases.ReadTables;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DataAnalysisSupport.Properties;

namespace DataAnalysisSupport.Managers
{
    /// <summary>
    /// Favoriteファイル管理
    /// </summary>
    public class FavoriteManager
    {

        #region "保存/読込共通定数"

        /// <summary>
        /// 区切りマーク
        /// </summary>
        public const string SECTION_MARKS = "#%$";

        /// <summary>
        /// 区切り
        /// </summary>
        protected const string SECTION_FORMAT = "#%${0}#%$";

        #endregion

        #region "読込共通定数"

        /// <summary>
        /// 区切りマークのあとに続く条件
        /// </summary>
        private const string AFTER_SECTION_MARKS_CONDITION = "1";

        #endregion

        #region "編集ファイル定数"

        /// <summary>
        /// セクション識別子
        /// </summary>
        protected enum SectionType
        {
            /// <summary>なし</summary>
            None,
            /// <summary>編集ファイルのメッセージ</summary>
            Message,
            /// <summary>編集ファイルのグラフ設定</summary>
            GraphSetting,
            /// <summary>編集ファイルのアラームゾーン</summary>
            AlarmZone,
            /// <summary>編集ファイルの眺視点名</summary>
            SelectedData,
            /// <summary>編集ファイルの単位換算</summary>
            Measurement,
            /// <summary>編集ファイルバージョン</summary>
            Version,
        }

        /// <summary>
        /// アラームゾーンデータの項目
        /// </summary>
        /// <remarks>
        /// 定数宣言名は基本定数+_データと読み込む
        /// </remarks>
        private enum AlarmZoneTitle
        {
            /// <summary>アラームNo</summary>
            No,
            /// <summary>アラームZone CalculationFormulaType</summary>
            CalculationFormula,
            /// <summary>アラームZone CalculationFormula No</summary>
            CalculationFormulaNo,
            /// <summary>アラームZone value 1</summary>
            Value1,
            /// <summary>アラームZone condition 1</summary>
            Condition1,
            /// <summary>アラームZone value 2</summary>
            Value2,
            /// <summary>アラームZone condition 2</summary>
            Condition2,
            /// <summary>アラームZone value 3</summary>
            Value3,
            /// <summary>アラームZone condition 3</summary>
            Condition3,
            /// <summary>アラームZone ZoneColor</summary>
            ZoneColor,
        }

        /// <summary>
        /// 編集ファイルユニット項目の項目
        /// </summary>
        /// <remarks>
        /// 定数宣言名は基本定数+_データと読み込む
        /// </remarks>
        protected enum SelectedDataTitle
        {
            /// <summary>属性</summary>
            Attribute,
            /// <summary>項目名</summary>
            Item,
            /// <summary>表示色</summary>
            LineColor,
        }

        /// <summary>
        /// グラフ設定最大値/最小値の項目
        /// </summary>
        /// <remarks>
        /// 定数宣言名は基本定数+_データと読み込む
        /// </remarks>
        private enum ChartSettingTitle
        {
            // No
            GraphNo,
            /// <summary>オート設定</summary>
            Auto,
            /// <summary>最大値</summary>
            Upper,
            /// <summary>最小値</summary>
            Lower,
        }

        /// <summary>
        /// 眺視点データ単位系の値
        /// </summary>
        /// <remarks>
        /// 定数宣言名は基本定数+_データと読み込む
        /// </remarks>
        private enum MeasurementValue
        {
            /// <summary>℃</summary>
            Celsius,
            /// <summary>℉</summary>
            Fahrenheit,
            /// <summary>kg/cm2</summary>
            KilogramPerCm2,
            /// <summary>lbf/in2</summary>
            PoundPerInch2,
        }

        #endregion

        #region Property

        /// <summary>
        /// Favraiteのメッセージ
        /// </summary>
        public String Message{ get; set; }

        /// <summary>
        /// グラフ設定List
        /// </summary>
        public List<ChartFlexGrid.Record> ChartSettingList{ get; set; }

        /// <summary>
        /// アラームゾーン設定値
        /// </summary>
        public List<AlarmFlexGrid.Record> AlarmZoneInfoList { get; set; }

        /// <summary>
        /// ユニットアイテムInfo
        /// </summary>
        public List<UnitFlexGrid.Record> UnitItemList { get; set; }

        #endregion Property

        #region "コンストラクタ"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FavoriteManager()
        {
            // Starting from empty lists means Save can be called on a new instance without null
            // properties.
            Initialize();
        }

        #endregion "コンストラクタ"

        #region "パブリックメソッド"

        /// <summary>
        /// Favorite編集画面初期化処理
        /// </summary>
        public void Initialize()
        {
            // Each of the four properties is replaced with a new empty instance rather than
            // cleared, so lists already handed to callers keep their old contents.
            Message = "";
            ChartSettingList = new List<ChartFlexGrid.Record>();
            AlarmZoneInfoList = new List<AlarmFlexGrid.Record>();
            UnitItemList = new List<UnitFlexGrid.Record>();
        }

        /// <summary>
        /// 設定ファイル読込
        /// </summary>
        public bool Open(String fileName)
        {
            try
            {
                LogManager.Info(fileName);

                // Favorite編集画面初期化処理
                Initialize();

                // Lines before the first marker match no case in the switch below and are ignored.
                SectionType nowSection = SectionType.None;
                // Set true by ChangeSectionType only for GraphSetting, AlarmZone and SelectedData,
                // whose writers put a WriteEnumNames header row right after the marker.
                bool afterSectionMarksFlag = false;

                // ファイルを開く
                using (FileManager reader = new FileManager(
                    fileName, FileMode.Open, FileAccess.Read))
                {
                    // 設定ファイルの読み込み
                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();

                        // 開始、終了行の場合は次へ
                        if (ChangeSectionType(line, ref nowSection, ref afterSectionMarksFlag))
                        {
                            // Marker lines only change state and are never passed to a reader.
                            continue;
                        }

                        // 初行特殊処理（区切りタグの後、必ず１）
                        if (afterSectionMarksFlag)
                        {
                            // Exactly one line, the header row, is skipped; the flag is cleared so
                            // that data rows after it are read.
                            afterSectionMarksFlag = false;
                            continue;
                        }

                        // Sections with no case, such as None, drop their lines silently.
                        switch (nowSection)
                        {
                            case SectionType.Message:
                                ReadMessage(line);
                                break;
                            case SectionType.GraphSetting:
                                ReadChartSetting(line);
                                break;
                            case SectionType.AlarmZone:
                                ReadAlarmZone(line);
                                break;
                            case SectionType.SelectedData:
                                ReadSelectedData(line);
                                break;
                            case SectionType.Measurement:
                                ReadMeasurement(line);
                                break;
                            case SectionType.Version:
                                ReadVersion(line);
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // This also catches a parse failure in a reader and the exception that ReadVersion
                // throws on a wrong version marker. Rows read before the failure stay in the
                // lists.
                LogManager.Error(exception);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Favorite編集画面保存処理
        /// </summary>
        public bool Save(String fileName)
        {
            // FileMode.Create replaces an existing file, and the section order here is the order
            // the file ends up with.
            try
            {
                LogManager.Info(fileName);

                // ファイルを開く
                using (FileManager writer = new FileManager(
                    fileName, FileMode.Create, FileAccess.Write))
                {
                    // メッセージの書き込み
                    WriteMessage(writer);

                    // グラフ設定
                    WriteChartSetting(writer);

                    // アラームゾーン
                    WriteAlarmZone(writer);

                    // 眺視点名
                    WriteSelectedData(writer);

                    // 単位換算
                    WriteMeasurement(writer);

                    // バージョン
                    WriteVersion(writer);

                    // ファイル出力
                    writer.Flush();
                }
            }
            catch (Exception exception)
            {
                LogManager.Error(exception);
                return false;
            }
            return true;
        }

        #endregion "パブリックメソッド"

        #region "保存/読込メソッド"

        /// <summary>
        /// チャート設定読込
        /// </summary>
        protected virtual void ReadChartSetting(string line)
        {

            // A null result from Split skips the line.
            string[] data = FileManager.Split(line);
            if (data == null)
            {
                return;
            }

            // Column positions are the ChartSettingTitle ordinals: GraphNo 0, Auto 1, Upper 2,
            // Lower 3. The header written by WriteEnumNames uses the same enum, so reordering it
            // moves both.
            int no = int.Parse(data[(int)ChartSettingTitle.GraphNo]);
            ChartFlexGrid.Auto auto = (ChartFlexGrid.Auto)Enum.Parse(
                typeof(ChartFlexGrid.Auto), data[(int)ChartSettingTitle.Auto]);

            // With Auto ON the limits are stored as zero and the file's Upper and Lower are
            // ignored. With OFF, fields "2","OFF","100","-5" give Record(2, OFF, 100, -5, 0, 0).
            // Any other Auto value adds no record.
            if (auto == ChartFlexGrid.Auto.ON)
            {
                ChartSettingList.Add(new ChartFlexGrid.Record(
                    no, auto, 0, 0, 0, 0));
            }
            else if (auto == ChartFlexGrid.Auto.OFF)
            {
                ChartSettingList.Add(new ChartFlexGrid.Record(
                    no,
                    auto,
                    double.Parse(data[(int)ChartSettingTitle.Upper]),
                    double.Parse(data[(int)ChartSettingTitle.Lower]),
                    0,
                    0));
            }
        }

        /// <summary>
        /// 眺視点名読込
        /// </summary>
        protected virtual void ReadSelectedData(string line)
        {
            
            // Columns are the SelectedDataTitle ordinals: Attribute 0, Item 1, LineColor 2.
            string[] data = FileManager.Split(line);
            if (data == null)
            {
                return;
            }

            // 辞書登録されているか検索
            MonitorUnitInfo.UnitInfoRecord unitInfo = DatabaseManager.GetInstance().UnitInfoList.Find(info =>
            {
                // The first UnitInfoList entry whose Attribute and Item both match is used.
                return info.Attribute == data[(int)SelectedDataTitle.Attribute] &&
                       info.Item == data[(int)SelectedDataTitle.Item];
            });

            // Items that no longer exist in the database are dropped without any error.
            if (unitInfo == null)
            {
                return;
            }

            // データ追加
            UnitItemList.Add(new UnitFlexGrid.Record()
            {
                UnitInfo = unitInfo,
                LineColor = Regex.IsMatch(data[(int)SelectedDataTitle.LineColor], "^[0-9a-fA-F]{8}$")
                    ? Color.FromArgb(Convert.ToInt32(data[(int)SelectedDataTitle.LineColor], 16))
                    : ColorTranslator.FromHtml(data[(int)SelectedDataTitle.LineColor]),
                Axis = 1
            });
        }

        /// <summary>
        /// バージョン読込
        /// </summary>
        protected virtual void ReadVersion(string line)
        {

            string[] data = FileManager.Split(line);
            if (data == null)
            {
                return;
            }
            // Logs the version marker in column 0 and the saved assembly version in column 1.
            LogManager.Info(String.Format(
                Resources.Strings.VersionCheckMessage, SectionType.Version, data[0], data[1]));

            // Only the marker is checked and the assembly version is not compared. Because Version
            // is written last, a wrong marker is found only after the other sections have already
            // filled the properties, and Open then returns false.
            if (data[0] != Resources.StringResources.VersionSharp)
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// チャート設定書込
        /// </summary>
        protected virtual void WriteChartSetting(FileManager writer)
        {
            // Writes the marker, then the header, then one row per setting in ChartSettingTitle
            // column order. Upper1 and Lower1 are the values ReadChartSetting later passes back as
            // the third and fourth constructor arguments.
            writer.WriteLine(String.Format(SECTION_FORMAT, SectionType.GraphSetting));

            writer.WriteEnumNames(typeof(ChartSettingTitle));

            // 表示
            ChartSettingList.ForEach(chartSetting =>
            {
                writer.WriteArray(new[] {
                    chartSetting.No.ToString(),
                    chartSetting.Auto.ToString(),
                    chartSetting.Upper1.ToString(),
                    chartSetting.Lower1.ToString(),
                });
            });
        }

        /// <summary>
        /// バージョン書込
        /// </summary>
        protected virtual void WriteVersion(FileManager writer)
        {
            writer.WriteLine(String.Format(SECTION_FORMAT, SectionType.Version));

            // The two columns ReadVersion expects: the marker it checks and the current assembly
            // version.
            writer.WriteArray(new[]
            {
                Resources.StringResources.VersionSharp,
                Assembly.GetExecutingAssembly().GetName().Version.ToString(),
            });
        }

        #endregion "保存/読込メソッド"

        #region "編集ファイル取得"

        /// <summary>
        /// セクション切り替え
        /// </summary>
        private bool ChangeSectionType(
            String record, ref SectionType nowSection, ref bool afterSectionMarksFlag)
        {
            try
            {
                // The resource pattern must define a named group, SectionGroupName, that captures
                // the section name out of a marker line.
                Regex regex = new Regex(Resources.StringResources.SectionMatch);
                Match match = regex.Match(record);

                if (!match.Success)
                {
                    return false;
                }

                // A captured name that is not a SectionType member makes Enum.Parse throw. The
                // exception is logged and the method returns false, so that line falls through to
                // the current section's reader like an ordinary line, and a captured "None" also
                // ends in false.
                switch ((SectionType)Enum.Parse(
                    typeof(SectionType), match.Groups[Resources.StringResources.SectionGroupName].Value))
                {
                    // Message, Measurement and Version have no header row, so their first line
                    // after the marker is data.
                    case SectionType.Message:
                        nowSection = SectionType.Message;
                        afterSectionMarksFlag = false;
                        return true;

                    // GraphSetting, AlarmZone and SelectedData are written with a header row,
                    // which Open skips because of this flag.
                    case SectionType.GraphSetting:
                        nowSection = SectionType.GraphSetting;
                        afterSectionMarksFlag = true;
                        return true;

                    case SectionType.AlarmZone:
                        nowSection = SectionType.AlarmZone;
                        afterSectionMarksFlag = true;
                        return true;

                    case SectionType.SelectedData:
                        nowSection = SectionType.SelectedData;
                        afterSectionMarksFlag = true; 
                        return true;

                    case SectionType.Measurement:
                        nowSection = SectionType.Measurement;
                        afterSectionMarksFlag = false;
                        return true;
                    case SectionType.Version:
                        nowSection = SectionType.Version;
                        afterSectionMarksFlag = false;
                        return true;
                }
            }
            catch (Exception exception)
            {
                LogManager.Error(exception);
            }
            return false;
        }

        /// <summary>
        /// Favorite編集画面メッセージ読込
        /// </summary>
        private void ReadMessage(String record)
        {

            // Lines are joined with CRLF and the first line gets no separator. Lines "a", "", "b"
            // give "a\r\n\r\nb", but leading empty lines are lost because Message is still empty
            // when they arrive.
            if (!String.IsNullOrEmpty(Message))
            {
                Message += "\r\n";
            }
            Message += record;
        }

        /// <summary>
        /// アラームゾーン読込
        /// </summary>
        private void ReadAlarmZone(string line) 
        {
            
            // Columns are the AlarmZoneTitle ordinals: No 0, CalculationFormula 1,
            // CalculationFormulaNo 2, Value1 to Condition3 at 3 to 8, ZoneColor 9.
            string[] data = FileManager.Split(line);
            if (data == null)
            {
                return;
            }

            // 条件が未設定の場合は読み込まない
            if (data[(int)AlarmZoneTitle.CalculationFormula] == AlarmFlexGrid.Record.Condition.ConditionType.None.ToString())
            {
                // A row whose formula type is "None" is skipped before any record is created for
                // its alarm number.
                return;
            }

            // アラームNo
            int alarmNo = int.Parse(data[(int)AlarmZoneTitle.No]);

            // Rows are grouped by alarm number. The first row for a number creates the record and
            // sets its zone color, and the color columns of later rows with that number are
            // ignored.
            AlarmFlexGrid.Record record = AlarmZoneInfoList.Find(alarm => alarm.No == alarmNo);
            // An existing record that already holds four conditions ignores any further rows; a
            // new record always takes the condition from its first row.
            if (record == null)
            {
                // アラームNoが未設定の場合、新規作成
                record = new AlarmFlexGrid.Record(alarmNo);
                record.ZoneColor.Name = data[(int)AlarmZoneTitle.ZoneColor];
                AlarmZoneInfoList.Add(record);
            }
            else if (record.ConditionList.Count >= 4)
            {
                // アラーム条件が4つ以上の場合は何もしない
                return;
            }

            // アラーム条件を追加
            record.ConditionList.Add(CreateCondition(data, int.Parse(data[(int)AlarmZoneTitle.CalculationFormulaNo])));
        }

        /// <summary>
        /// 眺視点単位系読込
        /// </summary>
        private void ReadMeasurement(string line) 
        {
            
            // The two unit-system values are only logged and do not change TypeSettingManager.
            string[] data = FileManager.Split(line);
            if (data == null)
            {
                return;
            }

            LogManager.Info(String.Format(
                Resources.Strings.ReadMeasurementMessage,
                SectionType.Measurement,
                data[0],
                data[1]));
        }

        /// <summary>
        /// Favorite読込   アラームゾーン条件作成
        /// </summary>
        private AlarmFlexGrid.Record.Condition CreateCondition(string[] data, int no) 
        {
            // Type goes through GetFavoriteConditionType, and the values and operators are copied
            // as they stand. The condition number comes from the CalculationFormulaNo column, not
            // the alarm number.
            AlarmFlexGrid.Record.Condition condition = new AlarmFlexGrid.Record.Condition()
            {
                No = no,
                Type = AlarmFlexGrid.Record.Condition.GetFavoriteConditionType(data[(int)AlarmZoneTitle.CalculationFormula]),
                Value1 = data[(int)AlarmZoneTitle.Value1],
                Condition1 = data[(int)AlarmZoneTitle.Condition1],
                Value2 = data[(int)AlarmZoneTitle.Value2],
                Condition2 = data[(int)AlarmZoneTitle.Condition2],
                Value3 = data[(int)AlarmZoneTitle.Value3],
                Condition3 = data[(int)AlarmZoneTitle.Condition3],
                DispPatternName = "",
            };

            // Comparison型で固定値指定の場合の表示パターン
            double parseResult;
            // For a Comparison whose Value2 is not numeric, Value2 is a display pattern name. The
            // name moves to DispPatternName and Value2 becomes the pattern value looked up for
            // Value1. A numeric Value2 such as "12.5" is kept, and DispPatternName stays "".
            if ((condition.Type == AlarmFlexGrid.Record.Condition.ConditionType.Comparison) &&
                (!double.TryParse(condition.Value2, out parseResult)))
            {
                int dispPatternValue = DatabaseManager.GetInstance().GetDispPatternValue(condition.Value1, condition.Value2);
                // 条件の値2に表示パターンの値を設定
                condition.DispPatternName = condition.Value2;
                condition.Value2 = dispPatternValue.ToString();
            }
            return condition;
        }

        #endregion "編集ファイル取得"

        #region "編集ファイル出力"

        /// <summary>Favorite編集画面メッセージ書込</summary>
        private void WriteMessage(FileManager writer) 
        {
            // The message is written with WriteLine, so any CRLF inside it makes several lines,
            // which ReadMessage joins back together.
            writer.WriteLine(String.Format(SECTION_FORMAT, SectionType.Message));

            // 項目出力
            writer.WriteLine(Message);
        }

        /// <summary>アラームゾーン書込</summary>
        private void WriteAlarmZone(FileManager writer) 
        {
            // Writes the marker, the AlarmZone header, then one row per condition.
            writer.WriteLine(String.Format(SECTION_FORMAT, SectionType.AlarmZone));

            // 項目出力
            writer.WriteEnumNames(typeof(AlarmZoneTitle));

            // 表示
            foreach (AlarmFlexGrid.Record record in AlarmZoneInfoList)
            {
                foreach (AlarmFlexGrid.Record.Condition alarmSetting in record.ConditionList)
                {

                    // Each row repeats the alarm number and zone color so that ReadAlarmZone can
                    // regroup the rows by number. The columns are added in AlarmZoneTitle order,
                    // and that order must match CreateCondition's indexes.
                    List<string> text = new List<string>();
                    text.Add(record.No.ToString());
                    text.Add(alarmSetting.Type.ToString());
                    text.Add(alarmSetting.No.ToString());
                    // Null or empty values become "" so the column count stays the same.
                    text.Add(String.IsNullOrEmpty(alarmSetting.Value1) ? "" : alarmSetting.Value1.ToString());
                    text.Add(String.IsNullOrEmpty(alarmSetting.Condition1) ? "" : alarmSetting.Condition1.ToString());

                    bool cmpFlg = false;
                    // This reverses CreateCondition: a Comparison with a pattern name saves the
                    // name rather than the numeric value, so the next read looks the value up
                    // again.
                    if ((alarmSetting.Type == AlarmFlexGrid.Record.Condition.ConditionType.Comparison)
                            && (!String.IsNullOrEmpty(alarmSetting.DispPatternName)))
                    {
                        text.Add(alarmSetting.DispPatternName);
                        cmpFlg = true;
                    }
                    if (!cmpFlg)
                    {
                        text.Add(String.IsNullOrEmpty(alarmSetting.Value2) ? "" : alarmSetting.Value2.ToString());
                    }
                    text.Add(String.IsNullOrEmpty(alarmSetting.Condition2) ? "" : alarmSetting.Condition2.ToString());
                    text.Add(String.IsNullOrEmpty(alarmSetting.Value3) ? "" : alarmSetting.Value3.ToString());
                    text.Add(String.IsNullOrEmpty(alarmSetting.Condition3) ? "" : alarmSetting.Condition3.ToString());
                    // Written for every condition, though only the first row per alarm number is
                    // used on read.
                    text.Add(record.ZoneColor.Name);

                    writer.WriteArray(text.ToArray());
                }
            }
        }

        /// <summary>Favorite編集画面選択データ</summary>
        private void WriteSelectedData(FileManager writer) 
        {
            writer.WriteLine(String.Format(SECTION_FORMAT, SectionType.SelectedData));

            // 項目出力
            writer.WriteEnumNames(typeof(SelectedDataTitle));

            // 表示
            UnitItemList.Distinct().ToList().ForEach(item =>
            {
                // Only Attribute, Item and the color name are written; these are the fields
                // ReadSelectedData uses to find the unit again in the database.
                writer.WriteArray(new[] {
                    item.UnitInfo.Attribute,
                    item.UnitInfo.Item,
                    item.LineColor.Name
                });
            });
        }

        /// <summary>眺視点単位系書込</summary>
        private void WriteMeasurement(FileManager writer) 
        {
            writer.WriteLine(String.Format(SECTION_FORMAT, SectionType.Measurement));

            // Writes the current unit settings as MeasurementValue names, temperature first and
            // pressure second; ReadMeasurement only logs them.
            writer.WriteArray(new[] {
                TypeSettingManager.GetInstance().IsFahrenheit ? MeasurementValue.Fahrenheit.ToString() : MeasurementValue.Celsius.ToString(),
                TypeSettingManager.GetInstance().IsPoundPerInch2 ? MeasurementValue.PoundPerInch2.ToString() : MeasurementValue.KilogramPerCm2.ToString()
            });
        }
        #endregion "編集ファイル出力"
    }
}
