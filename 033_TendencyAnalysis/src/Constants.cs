/*
 * Holds the application's shared constants and enumerations: layout sizes, preset file paths,
 * limits, unit and grouping choices, formula function codes and log levels. It also has three
 * static helpers that turn a Constants.Function into an operator symbol, into an SQL function
 * name, or into the result of one of the four arithmetic operations. Each helper logs its input
 * and output through LogManager. DayOfWeek and Month give each member its own bit, so a selection
 * combines with |: Mon|Wed|Fri is 1+4+16 = 21, and all twelve months together are 4095.
 */
using System;

namespace TendencyAnalysis
{
    public static class Constants
    {
        /***************************************************************************/
        /*定数                                                                     */
        /***************************************************************************/
        public const string ATTRIBUTE_NAME_OC = "OC";       //室外機
        public const int DEFAULT_FORM_WIDTH = 1024;         //フォームのデフォルトの横幅
        public const int DEFAULT_FORM_HEIGHT = 768;         //フォームのデフォルトの高さ
        /// <summary>
        /// Declared float, so dividing an int item count by it gives a fractional quotient instead
        /// of truncating: 25 items / 10 gives 2.5 rather than 2.
        /// </summary>
        public const float ITEM_CNT_PER_PAGE = 10;          //１ページ当たりのアイテム表示数//個別改修31代
        public const int GROUPING_LOCATION_MAX = 50;        //地域集計時に取得する最大件数（都市数)
        /// <summary>
        /// LogManager counts only the lines it actually writes and switches to a new log file once
        /// the count reaches this value, so each file holds at most 5000 entries.
        /// </summary>
        public const int LOG_MAX = 5000;                    //デバッグログの最大記録件数
        //ヒストグラムの条件画面のパラメータ
        public const int CHARTAREA_BOTTOM_MARGIN = 5;              //チャート描画領域のマージン
        //地域分析の条件画面のパラメータ
        public const int PIEGRAPH_MAX_LEGEND = 50;                       //凡例の最大数
        /// <summary>
        /// Together with the X and Y sizes below, this places the legend box from x 316 to 526 and
        /// from y 10 to 610.
        /// </summary>
        public const int PIEGRAPH_LEGEND_XPOS = 316;                     //凡例のX座標
        public const int PIEGRAPH_LEGEND_YPOS = 10;                      //凡例のY座標
        public const int PIEGRAPH_LEGEND_XSIZE = 210;                    //凡例のX方向サイズ
        public const int PIEGRAPH_LEGEND_YSIZE = 600;                    //凡例のY方向サイズ
        public const int PIEGRAPH_SERIES_LABEL_X = 30;                   //系列ラベルのX座標
        /// <summary>
        /// With two series shown, both labels sit at x = PIEGRAPH_SERIES_LABEL_X and 270 pixels
        /// apart vertically (350 - 80).
        /// </summary>
        public const int PIEGRAPH_SERIES_LABEL_2_1_Y = 80;               //2系列表示時の1つ目の系列ラベルのY座標
        public const int PIEGRAPH_SERIES_LABEL_2_2_Y = 350;              //2系列表示時の2つ目の系列ラベルのY座標
        public const int PIEGRAPH_LEGEND_LENGTH_TOP = 11;
        public const int PIEGRAPH_LEGEND_LENGTH_BOTTOM = 6;
        public const int PIEGRAPH_SIZE_OFFSET = 20;
        public const int PIEGRAPH_JPEG_CAMPUSSIZE_OFFSET = 100;
        //データ表示画面のパラメータ
        public const decimal CYCLE_INTERVAL_SEC_PER_HOUR = (decimal)3600.0;       //秒と時間の換算
        //相関分析の条件画面のパラメータ
        public const int SCATTERGRAPH_SERIES1_MARKER_SIZE = 8;                                        //プロットサイズ(目標値系列)
        public const int SCATTERGRAPH_SERIES2_MARKER_SIZE = 5;                                        //プロットサイズ(比較値系列)
        /// <summary>
        /// OK is zero and every other code is negative, so success and failure differ by sign;
        /// FourArithmeticOperation in this file returns only OK or NG.
        /// </summary>
        public enum Result { OK = 0, NG = -1 ,EMPTY =-2, DB_REC_EMPTY = -3,DB_NO_DATA= -4};          //処理が正常終了したか判定するinti型の定数
        public enum AxisType { AxisX = 0, AxisY = 1 };                                                //相関グラフの軸のタイプ
        /// <summary>
        /// SeriesMax equals 2, the number of series before it, so it can size an array indexed by
        /// Series1 and Series2.
        /// </summary>
        public enum Series { Series1 = 0, Series2 = 1,SeriesMax=2};                                   //相関グラフのシリーズ
        public enum GraphType { Bar = 0, Scatter = 1, Pie = 2, NotDefined = 3};
        public enum Language { Japanease=0,English=1,NotDefine=2 }; //言語
    
        //プリセット初期値
        //共通
        //                                                 CHANGE/2011/11/17 個別改修33代48プリセットファイルのパス変更による修正
        //1.→個別改修35代追加：温度SIユニットリテラル/圧力KGユニットリテラルファイル
        public enum DispPtnMeasure {Non=1000, Temp=1100, TempDiff=1110,PressKG=1200,PressMpa=1201};                               //表示パターン計測項目の列挙型
        /// <summary>
        /// There is one factory preset path for each pairing of the two temperature units with the
        /// two pressure units, matching the choices of MeasureOfTemperature and MeasureOfPressure.
        /// The paths are relative, with backslash separators and no leading separator, so they
        /// resolve against the process's current directory.
        /// </summary>
        public const string factoryPresetPath_Celcius_Kg = "Favorite\\FactroyPreset(Celcius_Kg)\\FactoryPreset.xml";            //プリセットファイルのパス
        public const string factoryPresetPath_Fahrenheit_Kg = "Favorite\\FactroyPreset(Fahrenheit_Kg)\\FactoryPreset.xml";        //プリセットファイルのパス
        public const string factoryPresetPath_Celcius_Pound = "Favorite\\FactroyPreset(Celcius_Pound)\\FactoryPreset.xml";        //プリセットファイルのパス
        public const string factoryPresetPath_Fahrenheit_Pound = "Favorite\\FactroyPreset(Fahrenheit_Pound)\\FactoryPreset.xml";  //プリセットファイルのパス
        
        //← 1.
        //1118 ad-start 個別改修33代49ユーザプリセット作成時の直接指定ファイルパス
        //ユーザプリセット
        public const string userPresetPath = "Favorite\\UserPreset.xml";        //ファイルのパス
        //1118 ad-end
        //共通 v.2.0 API修正/配置変更
        public const string presetDirectoryPath = "Favorite\\";                 //プリセットファイルのパス
        public const string settingFileName = "TrendAnalysisSupportSetting.dll";//設定ファイル名
        
        //共通 v.2.2.4 JPEGファイルサイズ修正
        public const int JPEGFileMaxWidth = 65500;
        public const int MaxFunctionCount = 20;
        //共通 v.2.3.2 個別改修34代63データ管理ソフト自粛
        public const int MaxZoomLevel = 10;                                                         //最大ズームレベル
        public const int MaxUserPresetCount = 30;                                                   //ユーザープリセット保存数
        //非共通 個別改修34代69 国番尻付けコード対応
        public const int MaxUnitCount = 50;
        //個別改修34代72 グルーピング最適化対応
        public const int UnselectableNumber = -2;                                                   //選択ユニットリスト項目の選択不可用数値
        /// <summary>
        /// Both markers are negative, so neither can equal a zero-based list index.
        /// </summary>
        public const int SelectableNumber = -1;                                                     //選択ユニットリスト項目の選択可能用数値
        //個別改修35代77 期間分析条件選択画面にカレンダー機能追加(完走版35代 91日)
        public const int MaxYearCount = 30;
        public const int MaxMonthCount = 12;
        public const int MaxDayCount = 31;
        public const int MaxWeekdayCount = 7;
        public const int StartYear = 2011;
        //個別改修35代84 SiBus対応
        public const int ICStartAddr = 1;                                                           //室内機アドレス開始値
        /// <summary>
        /// Indoor addresses start at 1 and outdoor addresses at 51, which leaves the 50 addresses 1
        /// through 50 below the first outdoor address.
        /// </summary>
        public const int OCStartAddr = 51;                                                          //室外機アドレス開始値
        //個別改修35代86 FormPresetMaker制御レイアウト対応
        public const int FORM_OFFSET_X = 6;                 //フォーム上の各コンポーネント表示開始位置からのX座標オフセット
        public const int FORM_OFFSET_Y = 2;                 //フォーム上の各コンポーネント表示開始位置からのY座標オフセット
        public const int FORM_START_OFFSET_X = 6;
        /// <summary>
        /// These are the start position of the first component. FORM_OFFSET_X and FORM_OFFSET_Y
        /// above are the offsets from that start for each component.
        /// </summary>
        public const int FORM_START_OFFSET_Y = 10;
        public const int FORM_BUTTON_SIZE_W0 = 80;           //フォーム上のボタン表示横サイズ
        public const int FORM_BUTTON_SIZE_W1 = 75;           //フォーム上のボタン表示横サイズ
        public const int FORM_BUTTON_SIZE_W2 = 120;           //フォーム上のボタン表示横サイズ
        public const int FORM_BUTTON_SIZE_H = 23;            //フォーム上のボタン表示縦サイズ
        public const int FORM_LABEL_SIZE_W = 20;            //フォーム上のラベル表示横サイズ
        public const int FORM_LABEL_SIZE_H = 23;            //フォーム上のラベル表示縦サイズ
        public const int FORM_TEXTBOX_SIZE_W = 200;         //フォーム上の表示テキストボックス横サイズ
        public const int FORM_TEXTBOX_SIZE_H = 23;          //フォーム上の表示テキストボックス縦サイズ
        //個別改修39代109 シートAリファクタリング
        public const int FORM_TEXTBOX_OFFSET_Y = 2;
        /***************************************************************************/
        /*列挙型定義                                                               */
        /***************************************************************************/

        //対象曜日
        public enum DayOfWeek{Mon=1, Tue=2, Wed=4, Thu=8, Fri=16, Sat=32, Sun=64 }
        //対象月
        public enum Month{Jan=1, Feb=2, Mar=4, Apr=8, May=16, Jun=32, Jul=64, Aug=128, Sep=256, Oct=512, Nov=1024, Dec=2048}

        //温度/圧力単位指定
        public enum MeasureOfTemperature { C=0, F=1, NotDefined=2}
        /// <summary>
        /// kg is an alias with the same value 0 as KG, so Enum.Parse accepts either spelling and
        /// both compare equal to KG.
        /// </summary>
        public enum MeasureOfPressure { KG=0, kg=KG, Pound = 1, NotDefined=2}
        //グルーピング機能
        public enum GroupingType {	Unit,RefrigerantSystem,Group,Block,TypeName,SwVersion,SwSubVersion,Capacity,Location,//CHANGE 個別改修31代 追加2
	                        /// <summary>
	                        /// GroupingType values are implicit: Unit = 0 through Location = 8,
	                        /// then TermYear = 9 through Term = 13. Inserting a member renumbers
	                        /// every member after it.
	                        /// </summary>
	                        TermYear,TermMonth,TermDate,TermWeekday,Term	}
        //ロジック・演算式の関数リスト
        public enum Function {	None = 0, //未指定
	                        /// <summary>
	                        /// None is 0 and the rest number upward from LT = 1 in declaration
	                        /// order. ConvertFunctionToSymbol maps only LT through DIV,
	                        /// ConvertFunctionToSQLFunction only AND through COUNT, and
	                        /// FourArithmeticOperation only ADD through DIV. SUMTIME, OVER, UNDER
	                        /// and INTO are mapped by none of them.
	                        /// </summary>
	                        LT, GT, LE,	GE, EQ, NEQ,                      //比較演算子
                            ADD, SUB, MUL, DIV,                                      //四則演算子
                            AND, OR, NOT,	//論理演算子
	                        //SQL関数name
	                        SUM, AVE, MAX, MIN, COUNT, SUMTIME,	//SUMTIME新規
	                        //個別改修28代で追加	
	                        OVER, UNDER, INTO	}	//over,under,into	2010/07/14

        
        //ユニット付加項目
        public enum UnitAdditionalParam{	None,TypeName,SwVersion,Capacity	};
        //ロジック・演算式の種類
        public enum FormulaKind{Logical1,Logical2,Numerical1,Numerical2,Special1,Special2};

        //ロジック・Y演算式の結果値種別
        public enum FormulaResultKind{NotValue,Value}

        /// <summary>
        /// MakerPreset has the same value 0 as FactoryPreset, so a switch cannot give them separate
        /// cases; UserPreset is 1.
        /// </summary>
        public enum PresetType{ FactoryPreset,UserPreset,MakerPreset=FactoryPreset}
        //軸の指定
        public static class AXIS { public const AxisType AXIS_X = AxisType.AxisX; }

        //ログ出力種別
        public enum LogLevel{   Trace=0,Debug=1,Info=2,Error=3,NoLog=4,Prohibit=5}

        /// <summary>
        /// ロジック演算子(関数)の演算記号に変換
        /// </summary>
        /// <param name="function">：変換する関数</param>
        /// <param name="symbol">：記号</param>
        public static void ConvertFunctionToSymbol(Constants.Function function, out string symbol)
        {
            // The function is logged before mapping and the symbol after, so a trace shows an
            // empty symbol for any function outside LT through DIV.
            LogManager.TRACE(TendencyAnalysis.Properties.bj.bie() + function);
            // symbol starts empty so the out parameter is assigned even when only the default
            // branch runs.
            symbol = "";
            switch (function)
            {
                case Constants.Function.LT: symbol = TendencyAnalysis.Properties.bj.ata(); break;//関数が<のとき
                case Constants.Function.GT: symbol = TendencyAnalysis.Properties.bj.atb(); break;//関数が>のとき
                case Constants.Function.LE: symbol = TendencyAnalysis.Properties.bj.atc(); break; //<=
                case Constants.Function.GE: symbol = TendencyAnalysis.Properties.bj.atd(); break;//>=
                case Constants.Function.EQ: symbol = TendencyAnalysis.Properties.bj.bio(); break;//=
                case Constants.Function.NEQ: symbol = TendencyAnalysis.Properties.bj.bip(); break;//<>
                case Constants.Function.ADD: symbol = TendencyAnalysis.Properties.bj.atg(); break;//+
                case Constants.Function.SUB: symbol = TendencyAnalysis.Properties.bj.aqw(); break;//-
                case Constants.Function.MUL: symbol = TendencyAnalysis.Properties.bj.ath(); break;//*
                case Constants.Function.DIV: symbol = TendencyAnalysis.Properties.bj.ati(); break;// /
                // Any other member, such as AND, SUM or None, reaches this branch. It logs an
                // error and leaves symbol empty.
                default://想定外の引数が入力された場合
                    LogManager.ERROR(TendencyAnalysis.Properties.bj.bid() + function + TendencyAnalysis.Properties.bj.zk());
                    break;
            }
            LogManager.TRACE(TendencyAnalysis.Properties.bj.biq() + symbol);
        }
        /// <summary>
        /// 演算子(関数)の名称をSQL用に変換
        /// </summary>
        public static void ConvertFunctionToSQLFunction(Constants.Function function, out string sqlFunction)
        {
            LogManager.TRACE(TendencyAnalysis.Properties.bj.bie() + function);
            // sqlFunction starts empty. Comparison and arithmetic members, SUMTIME, OVER, UNDER,
            // INTO and None fall to the default and return it unchanged.
            sqlFunction = "";
            switch (function)
            {
                case Constants.Function.AND:sqlFunction = TendencyAnalysis.Properties.bj.bif(); break;
                case Constants.Function.OR: sqlFunction = TendencyAnalysis.Properties.bj.big(); break;
                case Constants.Function.NOT: sqlFunction = TendencyAnalysis.Properties.bj.bih(); break;
                case Constants.Function.SUM: sqlFunction = TendencyAnalysis.Properties.bj.bii(); break;
                case Constants.Function.AVE: sqlFunction = TendencyAnalysis.Properties.bj.bij(); break;
                case Constants.Function.MAX: sqlFunction = TendencyAnalysis.Properties.bj.bik(); break;
                case Constants.Function.MIN: sqlFunction = TendencyAnalysis.Properties.bj.bil(); break;
                case Constants.Function.COUNT:sqlFunction = TendencyAnalysis.Properties.bj.bim(); break;
                default: LogManager.ERROR(TendencyAnalysis.Properties.bj.bid() + function + TendencyAnalysis.Properties.bj.zk()); break;
            }
            // The result is traced even when it is empty, which pairs each error line above with
            // the empty value that was returned.
            LogManager.TRACE(TendencyAnalysis.Properties.bj.bin() + sqlFunction);

        }
        /// <summary>
        /// Applies ADD, SUB, MUL or DIV to data1 and data2 with decimal arithmetic and writes the
        /// result to ans; for DIV, 10 and 4 give 2.5. The result is NG only when the operation
        /// throws, for example DIV with data2 = 0, or a product beyond decimal's range. Any other
        /// function logs an error and ans stays 0.
        /// </summary>
        public static Constants.Result FourArithmeticOperation(Constants.Function function, decimal data1, decimal data2,out decimal ans)
        {
            Constants.Result ret = Constants.Result.OK;
            // ans is zeroed before the try, so it holds 0 after an exception or an unmapped
            // function.
            ans = (decimal)0.0;
            try
            {
                switch (function)
                {
                    case Constants.Function.ADD: ans = data1 + data2; break;
                    case Constants.Function.SUB: ans = data1 - data2; break;
                    case Constants.Function.MUL: ans = data1 * data2; break;
                    case Constants.Function.DIV: ans = data1 / data2; break;
                    default: LogManager.ERROR(TendencyAnalysis.Properties.bj.bid() + function + TendencyAnalysis.Properties.bj.zk()); break;//未定義関数の場合
                }
            }
            catch (Exception ex)
            {
                // A fixed error text is logged first, then the exception's own message on a
                // separate line, and then the result becomes NG.
                LogManager.ERROR(TendencyAnalysis.Properties.bj.yo());
                LogManager.ERROR(ex.Message);
                ret = Constants.Result.NG;
            }
            return ret;
        }
    }
}
