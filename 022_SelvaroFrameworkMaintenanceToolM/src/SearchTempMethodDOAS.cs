/*
 * Converts temperatures between Celsius and Fahrenheit by looking them up in a fixed table rather
 * than by formula. The static constructor fills ConvertTable once from MakeConvertTable before
 * either public method runs, and both methods only read it afterwards. ConvertCToF scans the list
 * in its stored descending order and takes the first row at or below the input, so Celsius is cut
 * down to a 0.5 step (for example, -0.2 goes to the -0.5 row and returns 31). Any input above 99.0
 * gets the 99.0 row, 199. An input below -99.0, or NaN, matches no row, so Find returns the
 * default value of the element type. ConvertFtoC ignores row order: it picks the rows with the
 * nearest Fahrenheit value and prefers whole-degree Celsius among them.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    #region 温度変換

    /// <summary>
    /// 温度変換クラス
    /// </summary>
    public static class SearchTempMethodDOAS
    {
        /// <summary>
        /// 温度換算テーブル
        /// </summary>
        private static List<typConvertTable> ConvertTable { get; set; }

        /// <summary>
        ///  staticコンストラクタ
        /// </summary>
        static SearchTempMethodDOAS()
        {
            // 換算テーブルの作成
            ConvertTable = new List<typConvertTable>();
            // AddRange keeps the array's order, so the list stays sorted by descending CTemp.
            // ConvertCToF depends on that order because List.Find returns the first match. If the
            // rows were sorted ascending instead, every input of -99.0 or more would match the
            // -99.0 row first and return -146. Appending rows out of order would change results
            // the same way.
            ConvertTable.AddRange(MakeConvertTable());
        }

        /// <summary>
        /// 摂氏温度を華氏温度に変換する
        /// </summary>
        /// <param name="celsiusTempValue">摂氏温度</param>
        /// <returns>変換結果</returns>
        public static double ConvertCToF(double celsiusTempValue)
        {
            // 換算テーブルは摂氏の値をキーとしている
            // 同じキーで検索して換算することを基本とする
            // 指定の摂氏温度と同じか小さいもの、且つ最も大きい摂氏温度とその華氏温度を持つエレメントを取得する
            // 例： テーブルは降順なので、指定の摂氏温度が10.8℃の場合はFindで10.5℃のエレメントを取得する
            return ConvertTable.Find(x => x.CTemp <= celsiusTempValue).FTemp;
        }

        /// <summary>
        /// 華氏温度を摂氏温度に変換する
        /// </summary>
        /// <param name="f">華氏温度</param>
        /// <returns>変換結果</returns>
        public static double ConvertFtoC(double f)
        {
            // 入力値と換算テーブルの華氏温度との差分が最も少ない値を探し出す
            double min = ConvertTable.Min(x => Math.Abs(x.FTemp - f));
            // 差分が最少である値を全て抜き出す
            typConvertTable[] r = ConvertTable.Where(x => Math.Abs(x.FTemp - f) == min).ToArray();
            // 全て抜き出した要素の中からCTempが整数の値を抽出する
            typConvertTable[] rr = r.Where(x => (Math.Floor(x.CTemp))==x.CTemp).ToArray();
            // 抽出領域がない場合は、抜き出した要素の中から最小摂氏度の値を摂氏温度とする
            if (!rr.Any())
            {
                // This branch runs when every nearest row has a half-degree CTemp. For example, f
                // = 31 matches only the -0.5 row at distance 0, so -0.5 is returned. For any
                // ordinary number r is never empty, because min is taken over the same rows with
                // the same expression. A NaN input is the exception. Math.Abs then yields NaN
                // everywhere, Min returns NaN, and NaN == NaN is false. So r and rr are both
                // empty, and Min on an empty sequence throws InvalidOperationException.
                return r.Min(x => x.CTemp);
            }
            else
            {
                // Several rows can share the nearest FTemp, and the smallest whole CTemp among
                // them wins. For f = 68, the rows are 20.5 and 20.0, so the result is 20.0. For f
                // = 199, the rows run from 92.5 to 99.0 and their whole values are 93.0 to 99.0,
                // so the result is 93.0. For f = 68.5, FTemp 68 and 69 tie at distance 0.5, which
                // gives r = 21.0, 20.5 and 20.0, then rr = 21.0 and 20.0, and the result is 20.0.
                // Inputs past either end snap to the end rows: -200 picks the -146 row and returns
                // -99.0.
                return rr.Min(x => x.CTemp);
            }
        }

        /// <summary>
        /// 換算テーブルの作成
        /// </summary>
        /// <returns>換算テーブル</returns>
        private static typConvertTable[] MakeConvertTable()
        {
            // Builds a new array on each call, and the static constructor is its only caller.
            // CTemp runs from 99.0 down to -99.0 in strictly descending 0.5 steps, and ConvertCToF
            // needs that order kept. FTemp holds whole-number literals that never rise as CTemp
            // falls. Neighbouring rows often repeat an FTemp (20.5 and 20.0 both hold 68), and
            // these repeats are what create ties for ConvertFtoC to settle. Every row from 92.5
            // upward holds 199. Adding or reordering rows changes both conversions.
            return new typConvertTable[]{
                new typConvertTable{ CTemp=99.0, FTemp=199},
                new typConvertTable{ CTemp=98.5, FTemp=199},
                new typConvertTable{ CTemp=98.0, FTemp=199},
                new typConvertTable{ CTemp=97.5, FTemp=199},
                new typConvertTable{ CTemp=97.0, FTemp=199},
                new typConvertTable{ CTemp=96.5, FTemp=199},
                new typConvertTable{ CTemp=96.0, FTemp=199},
                new typConvertTable{ CTemp=95.5, FTemp=199},
                new typConvertTable{ CTemp=95.0, FTemp=199},
                new typConvertTable{ CTemp=94.5, FTemp=199},
                new typConvertTable{ CTemp=94.0, FTemp=199},
                new typConvertTable{ CTemp=93.5, FTemp=199},
                new typConvertTable{ CTemp=93.0, FTemp=199},
                new typConvertTable{ CTemp=92.5, FTemp=199},
                new typConvertTable{ CTemp=92.0, FTemp=198},
                new typConvertTable{ CTemp=91.5, FTemp=197},
                new typConvertTable{ CTemp=91.0, FTemp=196},
                new typConvertTable{ CTemp=90.5, FTemp=195},
                new typConvertTable{ CTemp=90.0, FTemp=194},
                new typConvertTable{ CTemp=89.5, FTemp=193},
                new typConvertTable{ CTemp=89.0, FTemp=192},
                new typConvertTable{ CTemp=88.5, FTemp=191},
                new typConvertTable{ CTemp=88.0, FTemp=190},
                new typConvertTable{ CTemp=87.5, FTemp=190},
                new typConvertTable{ CTemp=87.0, FTemp=189},
                new typConvertTable{ CTemp=86.5, FTemp=188},
                new typConvertTable{ CTemp=86.0, FTemp=187},
                new typConvertTable{ CTemp=85.5, FTemp=186},
                new typConvertTable{ CTemp=85.0, FTemp=185},
                new typConvertTable{ CTemp=84.5, FTemp=184},
                new typConvertTable{ CTemp=84.0, FTemp=183},
                new typConvertTable{ CTemp=83.5, FTemp=182},
                new typConvertTable{ CTemp=83.0, FTemp=181},
                new typConvertTable{ CTemp=82.5, FTemp=181},
                new typConvertTable{ CTemp=82.0, FTemp=180},
                new typConvertTable{ CTemp=81.5, FTemp=179},
                new typConvertTable{ CTemp=81.0, FTemp=178},
                new typConvertTable{ CTemp=80.5, FTemp=177},
                new typConvertTable{ CTemp=80.0, FTemp=176},
                new typConvertTable{ CTemp=79.5, FTemp=175},
                new typConvertTable{ CTemp=79.0, FTemp=174},
                new typConvertTable{ CTemp=78.5, FTemp=173},
                new typConvertTable{ CTemp=78.0, FTemp=172},
                new typConvertTable{ CTemp=77.5, FTemp=172},
                new typConvertTable{ CTemp=77.0, FTemp=171},
                new typConvertTable{ CTemp=76.5, FTemp=170},
                new typConvertTable{ CTemp=76.0, FTemp=169},
                new typConvertTable{ CTemp=75.5, FTemp=168},
                new typConvertTable{ CTemp=75.0, FTemp=167},
                new typConvertTable{ CTemp=74.5, FTemp=166},
                new typConvertTable{ CTemp=74.0, FTemp=165},
                new typConvertTable{ CTemp=73.5, FTemp=164},
                new typConvertTable{ CTemp=73.0, FTemp=163},
                new typConvertTable{ CTemp=72.5, FTemp=163},
                new typConvertTable{ CTemp=72.0, FTemp=162},
                new typConvertTable{ CTemp=71.5, FTemp=161},
                new typConvertTable{ CTemp=71.0, FTemp=160},
                new typConvertTable{ CTemp=70.5, FTemp=159},
                new typConvertTable{ CTemp=70.0, FTemp=158},
                new typConvertTable{ CTemp=69.5, FTemp=157},
                new typConvertTable{ CTemp=69.0, FTemp=156},
                new typConvertTable{ CTemp=68.5, FTemp=155},
                new typConvertTable{ CTemp=68.0, FTemp=154},
                new typConvertTable{ CTemp=67.5, FTemp=154},
                new typConvertTable{ CTemp=67.0, FTemp=153},
                new typConvertTable{ CTemp=66.5, FTemp=152},
                new typConvertTable{ CTemp=66.0, FTemp=151},
                new typConvertTable{ CTemp=65.5, FTemp=150},
                new typConvertTable{ CTemp=65.0, FTemp=149},
                new typConvertTable{ CTemp=64.5, FTemp=148},
                new typConvertTable{ CTemp=64.0, FTemp=147},
                new typConvertTable{ CTemp=63.5, FTemp=146},
                new typConvertTable{ CTemp=63.0, FTemp=145},
                new typConvertTable{ CTemp=62.5, FTemp=145},
                new typConvertTable{ CTemp=62.0, FTemp=144},
                new typConvertTable{ CTemp=61.5, FTemp=143},
                new typConvertTable{ CTemp=61.0, FTemp=142},
                new typConvertTable{ CTemp=60.5, FTemp=141},
                new typConvertTable{ CTemp=60.0, FTemp=140},
                new typConvertTable{ CTemp=59.5, FTemp=139},
                new typConvertTable{ CTemp=59.0, FTemp=138},
                new typConvertTable{ CTemp=58.5, FTemp=137},
                new typConvertTable{ CTemp=58.0, FTemp=136},
                new typConvertTable{ CTemp=57.5, FTemp=136},
                new typConvertTable{ CTemp=57.0, FTemp=135},
                new typConvertTable{ CTemp=56.5, FTemp=134},
                new typConvertTable{ CTemp=56.0, FTemp=133},
                new typConvertTable{ CTemp=55.5, FTemp=132},
                new typConvertTable{ CTemp=55.0, FTemp=131},
                new typConvertTable{ CTemp=54.5, FTemp=130},
                new typConvertTable{ CTemp=54.0, FTemp=129},
                new typConvertTable{ CTemp=53.5, FTemp=128},
                new typConvertTable{ CTemp=53.0, FTemp=127},
                new typConvertTable{ CTemp=52.5, FTemp=127},
                new typConvertTable{ CTemp=52.0, FTemp=126},
                new typConvertTable{ CTemp=51.5, FTemp=125},
                new typConvertTable{ CTemp=51.0, FTemp=124},
                new typConvertTable{ CTemp=50.5, FTemp=123},
                new typConvertTable{ CTemp=50.0, FTemp=122},
                new typConvertTable{ CTemp=49.5, FTemp=121},
                new typConvertTable{ CTemp=49.0, FTemp=120},
                new typConvertTable{ CTemp=48.5, FTemp=119},
                new typConvertTable{ CTemp=48.0, FTemp=118},
                new typConvertTable{ CTemp=47.5, FTemp=118},
                new typConvertTable{ CTemp=47.0, FTemp=117},
                new typConvertTable{ CTemp=46.5, FTemp=116},
                new typConvertTable{ CTemp=46.0, FTemp=115},
                new typConvertTable{ CTemp=45.5, FTemp=114},
                new typConvertTable{ CTemp=45.0, FTemp=113},
                new typConvertTable{ CTemp=44.5, FTemp=112},
                new typConvertTable{ CTemp=44.0, FTemp=111},
                new typConvertTable{ CTemp=43.5, FTemp=110},
                new typConvertTable{ CTemp=43.0, FTemp=109},
                new typConvertTable{ CTemp=42.5, FTemp=109},
                new typConvertTable{ CTemp=42.0, FTemp=108},
                new typConvertTable{ CTemp=41.5, FTemp=107},
                new typConvertTable{ CTemp=41.0, FTemp=106},
                new typConvertTable{ CTemp=40.5, FTemp=105},
                new typConvertTable{ CTemp=40.0, FTemp=104},
                new typConvertTable{ CTemp=39.5, FTemp=103},
                new typConvertTable{ CTemp=39.0, FTemp=102},
                new typConvertTable{ CTemp=38.5, FTemp=101},
                new typConvertTable{ CTemp=38.0, FTemp=100},
                new typConvertTable{ CTemp=37.5, FTemp=100},
                new typConvertTable{ CTemp=37.0, FTemp=99},
                new typConvertTable{ CTemp=36.5, FTemp=98},
                new typConvertTable{ CTemp=36.0, FTemp=97},
                new typConvertTable{ CTemp=35.5, FTemp=96},
                new typConvertTable{ CTemp=35.0, FTemp=95},
                new typConvertTable{ CTemp=34.5, FTemp=94},
                new typConvertTable{ CTemp=34.0, FTemp=93},
                new typConvertTable{ CTemp=33.5, FTemp=92},
                new typConvertTable{ CTemp=33.0, FTemp=91},
                new typConvertTable{ CTemp=32.5, FTemp=90},
                new typConvertTable{ CTemp=32.0, FTemp=89},
                new typConvertTable{ CTemp=31.5, FTemp=89},
                new typConvertTable{ CTemp=31.0, FTemp=88},
                new typConvertTable{ CTemp=30.5, FTemp=88},
                new typConvertTable{ CTemp=30.0, FTemp=87},
                new typConvertTable{ CTemp=29.5, FTemp=86},
                new typConvertTable{ CTemp=29.0, FTemp=85},
                new typConvertTable{ CTemp=28.5, FTemp=84},
                new typConvertTable{ CTemp=28.0, FTemp=83},
                new typConvertTable{ CTemp=27.5, FTemp=82},
                new typConvertTable{ CTemp=27.0, FTemp=81},
                new typConvertTable{ CTemp=26.5, FTemp=80},
                new typConvertTable{ CTemp=26.0, FTemp=79},
                new typConvertTable{ CTemp=25.5, FTemp=78},
                new typConvertTable{ CTemp=25.0, FTemp=77},
                new typConvertTable{ CTemp=24.5, FTemp=76},
                new typConvertTable{ CTemp=24.0, FTemp=75},
                new typConvertTable{ CTemp=23.5, FTemp=74},
                new typConvertTable{ CTemp=23.0, FTemp=73},
                new typConvertTable{ CTemp=22.5, FTemp=72},
                new typConvertTable{ CTemp=22.0, FTemp=71},
                new typConvertTable{ CTemp=21.5, FTemp=70},
                new typConvertTable{ CTemp=21.0, FTemp=69},
                new typConvertTable{ CTemp=20.5, FTemp=68},
                new typConvertTable{ CTemp=20.0, FTemp=68},
                new typConvertTable{ CTemp=19.5, FTemp=67},
                new typConvertTable{ CTemp=19.0, FTemp=67},
                new typConvertTable{ CTemp=18.5, FTemp=66},
                new typConvertTable{ CTemp=18.0, FTemp=65},
                new typConvertTable{ CTemp=17.5, FTemp=64},
                new typConvertTable{ CTemp=17.0, FTemp=63},
                new typConvertTable{ CTemp=16.5, FTemp=62},
                new typConvertTable{ CTemp=16.0, FTemp=61},
                new typConvertTable{ CTemp=15.5, FTemp=60},
                new typConvertTable{ CTemp=15.0, FTemp=59},
                new typConvertTable{ CTemp=14.5, FTemp=58},
                new typConvertTable{ CTemp=14.0, FTemp=57},
                new typConvertTable{ CTemp=13.5, FTemp=56},
                new typConvertTable{ CTemp=13.0, FTemp=55},
                new typConvertTable{ CTemp=12.5, FTemp=54},
                new typConvertTable{ CTemp=12.0, FTemp=53},
                new typConvertTable{ CTemp=11.5, FTemp=53},
                new typConvertTable{ CTemp=11.0, FTemp=52},
                new typConvertTable{ CTemp=10.5, FTemp=51},
                new typConvertTable{ CTemp=10.0, FTemp=50},
                new typConvertTable{ CTemp=9.5, FTemp=49},
                new typConvertTable{ CTemp=9.0, FTemp=48},
                new typConvertTable{ CTemp=8.5, FTemp=47},
                new typConvertTable{ CTemp=8.0, FTemp=46},
                new typConvertTable{ CTemp=7.5, FTemp=46},
                new typConvertTable{ CTemp=7.0, FTemp=45},
                new typConvertTable{ CTemp=6.5, FTemp=44},
                new typConvertTable{ CTemp=6.0, FTemp=43},
                new typConvertTable{ CTemp=5.5, FTemp=42},
                new typConvertTable{ CTemp=5.0, FTemp=41},
                new typConvertTable{ CTemp=4.5, FTemp=40},
                new typConvertTable{ CTemp=4.0, FTemp=39},
                new typConvertTable{ CTemp=3.5, FTemp=38},
                new typConvertTable{ CTemp=3.0, FTemp=37},
                new typConvertTable{ CTemp=2.5, FTemp=37},
                new typConvertTable{ CTemp=2.0, FTemp=36},
                new typConvertTable{ CTemp=1.5, FTemp=35},
                new typConvertTable{ CTemp=1.0, FTemp=34},
                new typConvertTable{ CTemp=0.5, FTemp=33},
                new typConvertTable{ CTemp=0.0, FTemp=32},
                new typConvertTable{ CTemp=-0.5, FTemp=31},
                new typConvertTable{ CTemp=-1.0, FTemp=30},
                new typConvertTable{ CTemp=-1.5, FTemp=29},
                new typConvertTable{ CTemp=-2.0, FTemp=28},
                new typConvertTable{ CTemp=-2.5, FTemp=28},
                new typConvertTable{ CTemp=-3.0, FTemp=27},
                new typConvertTable{ CTemp=-3.5, FTemp=26},
                new typConvertTable{ CTemp=-4.0, FTemp=25},
                new typConvertTable{ CTemp=-4.5, FTemp=24},
                new typConvertTable{ CTemp=-5.0, FTemp=23},
                new typConvertTable{ CTemp=-5.5, FTemp=22},
                new typConvertTable{ CTemp=-6.0, FTemp=21},
                new typConvertTable{ CTemp=-6.5, FTemp=20},
                new typConvertTable{ CTemp=-7.0, FTemp=19},
                new typConvertTable{ CTemp=-7.5, FTemp=19},
                new typConvertTable{ CTemp=-8.0, FTemp=18},
                new typConvertTable{ CTemp=-8.5, FTemp=17},
                new typConvertTable{ CTemp=-9.0, FTemp=16},
                new typConvertTable{ CTemp=-9.5, FTemp=15},
                new typConvertTable{ CTemp=-10.0, FTemp=14},
                new typConvertTable{ CTemp=-10.5, FTemp=13},
                new typConvertTable{ CTemp=-11.0, FTemp=12},
                new typConvertTable{ CTemp=-11.5, FTemp=11},
                new typConvertTable{ CTemp=-12.0, FTemp=10},
                new typConvertTable{ CTemp=-12.5, FTemp=10},
                new typConvertTable{ CTemp=-13.0, FTemp=9},
                new typConvertTable{ CTemp=-13.5, FTemp=8},
                new typConvertTable{ CTemp=-14.0, FTemp=7},
                new typConvertTable{ CTemp=-14.5, FTemp=6},
                new typConvertTable{ CTemp=-15.0, FTemp=5},
                new typConvertTable{ CTemp=-15.5, FTemp=4},
                new typConvertTable{ CTemp=-16.0, FTemp=3},
                new typConvertTable{ CTemp=-16.5, FTemp=2},
                new typConvertTable{ CTemp=-17.0, FTemp=1},
                new typConvertTable{ CTemp=-17.5, FTemp=1},
                new typConvertTable{ CTemp=-18.0, FTemp=0},
                new typConvertTable{ CTemp=-18.5, FTemp=-1},
                new typConvertTable{ CTemp=-19.0, FTemp=-2},
                new typConvertTable{ CTemp=-19.5, FTemp=-3},
                new typConvertTable{ CTemp=-20.0, FTemp=-4},
                new typConvertTable{ CTemp=-20.5, FTemp=-5},
                new typConvertTable{ CTemp=-21.0, FTemp=-6},
                new typConvertTable{ CTemp=-21.5, FTemp=-7},
                new typConvertTable{ CTemp=-22.0, FTemp=-8},
                new typConvertTable{ CTemp=-22.5, FTemp=-9},
                new typConvertTable{ CTemp=-23.0, FTemp=-9},
                new typConvertTable{ CTemp=-23.5, FTemp=-10},
                new typConvertTable{ CTemp=-24.0, FTemp=-11},
                new typConvertTable{ CTemp=-24.5, FTemp=-12},
                new typConvertTable{ CTemp=-25.0, FTemp=-13},
                new typConvertTable{ CTemp=-25.5, FTemp=-14},
                new typConvertTable{ CTemp=-26.0, FTemp=-15},
                new typConvertTable{ CTemp=-26.5, FTemp=-16},
                new typConvertTable{ CTemp=-27.0, FTemp=-17},
                new typConvertTable{ CTemp=-27.5, FTemp=-18},
                new typConvertTable{ CTemp=-28.0, FTemp=-18},
                new typConvertTable{ CTemp=-28.5, FTemp=-19},
                new typConvertTable{ CTemp=-29.0, FTemp=-20},
                new typConvertTable{ CTemp=-29.5, FTemp=-21},
                new typConvertTable{ CTemp=-30.0, FTemp=-22},
                new typConvertTable{ CTemp=-30.5, FTemp=-23},
                new typConvertTable{ CTemp=-31.0, FTemp=-24},
                new typConvertTable{ CTemp=-31.5, FTemp=-25},
                new typConvertTable{ CTemp=-32.0, FTemp=-26},
                new typConvertTable{ CTemp=-32.5, FTemp=-27},
                new typConvertTable{ CTemp=-33.0, FTemp=-27},
                new typConvertTable{ CTemp=-33.5, FTemp=-28},
                new typConvertTable{ CTemp=-34.0, FTemp=-29},
                new typConvertTable{ CTemp=-34.5, FTemp=-30},
                new typConvertTable{ CTemp=-35.0, FTemp=-31},
                new typConvertTable{ CTemp=-35.5, FTemp=-32},
                new typConvertTable{ CTemp=-36.0, FTemp=-33},
                new typConvertTable{ CTemp=-36.5, FTemp=-34},
                new typConvertTable{ CTemp=-37.0, FTemp=-35},
                new typConvertTable{ CTemp=-37.5, FTemp=-36},
                new typConvertTable{ CTemp=-38.0, FTemp=-36},
                new typConvertTable{ CTemp=-38.5, FTemp=-37},
                new typConvertTable{ CTemp=-39.0, FTemp=-38},
                new typConvertTable{ CTemp=-39.5, FTemp=-39},
                new typConvertTable{ CTemp=-40.0, FTemp=-40},
                new typConvertTable{ CTemp=-40.5, FTemp=-41},
                new typConvertTable{ CTemp=-41.0, FTemp=-42},
                new typConvertTable{ CTemp=-41.5, FTemp=-43},
                new typConvertTable{ CTemp=-42.0, FTemp=-44},
                new typConvertTable{ CTemp=-42.5, FTemp=-45},
                new typConvertTable{ CTemp=-43.0, FTemp=-45},
                new typConvertTable{ CTemp=-43.5, FTemp=-46},
                new typConvertTable{ CTemp=-44.0, FTemp=-47},
                new typConvertTable{ CTemp=-44.5, FTemp=-48},
                new typConvertTable{ CTemp=-45.0, FTemp=-49},
                new typConvertTable{ CTemp=-45.5, FTemp=-50},
                new typConvertTable{ CTemp=-46.0, FTemp=-51},
                new typConvertTable{ CTemp=-46.5, FTemp=-52},
                new typConvertTable{ CTemp=-47.0, FTemp=-53},
                new typConvertTable{ CTemp=-47.5, FTemp=-54},
                new typConvertTable{ CTemp=-48.0, FTemp=-54},
                new typConvertTable{ CTemp=-48.5, FTemp=-55},
                new typConvertTable{ CTemp=-49.0, FTemp=-56},
                new typConvertTable{ CTemp=-49.5, FTemp=-57},
                new typConvertTable{ CTemp=-50.0, FTemp=-58},
                new typConvertTable{ CTemp=-50.5, FTemp=-59},
                new typConvertTable{ CTemp=-51.0, FTemp=-60},
                new typConvertTable{ CTemp=-51.5, FTemp=-61},
                new typConvertTable{ CTemp=-52.0, FTemp=-62},
                new typConvertTable{ CTemp=-52.5, FTemp=-63},
                new typConvertTable{ CTemp=-53.0, FTemp=-63},
                new typConvertTable{ CTemp=-53.5, FTemp=-64},
                new typConvertTable{ CTemp=-54.0, FTemp=-65},
                new typConvertTable{ CTemp=-54.5, FTemp=-66},
                new typConvertTable{ CTemp=-55.0, FTemp=-67},
                new typConvertTable{ CTemp=-55.5, FTemp=-68},
                new typConvertTable{ CTemp=-56.0, FTemp=-69},
                new typConvertTable{ CTemp=-56.5, FTemp=-70},
                new typConvertTable{ CTemp=-57.0, FTemp=-71},
                new typConvertTable{ CTemp=-57.5, FTemp=-72},
                new typConvertTable{ CTemp=-58.0, FTemp=-72},
                new typConvertTable{ CTemp=-58.5, FTemp=-73},
                new typConvertTable{ CTemp=-59.0, FTemp=-74},
                new typConvertTable{ CTemp=-59.5, FTemp=-75},
                new typConvertTable{ CTemp=-60.0, FTemp=-76},
                new typConvertTable{ CTemp=-60.5, FTemp=-77},
                new typConvertTable{ CTemp=-61.0, FTemp=-78},
                new typConvertTable{ CTemp=-61.5, FTemp=-79},
                new typConvertTable{ CTemp=-62.0, FTemp=-80},
                new typConvertTable{ CTemp=-62.5, FTemp=-81},
                new typConvertTable{ CTemp=-63.0, FTemp=-81},
                new typConvertTable{ CTemp=-63.5, FTemp=-82},
                new typConvertTable{ CTemp=-64.0, FTemp=-83},
                new typConvertTable{ CTemp=-64.5, FTemp=-84},
                new typConvertTable{ CTemp=-65.0, FTemp=-85},
                new typConvertTable{ CTemp=-65.5, FTemp=-86},
                new typConvertTable{ CTemp=-66.0, FTemp=-87},
                new typConvertTable{ CTemp=-66.5, FTemp=-88},
                new typConvertTable{ CTemp=-67.0, FTemp=-89},
                new typConvertTable{ CTemp=-67.5, FTemp=-90},
                new typConvertTable{ CTemp=-68.0, FTemp=-90},
                new typConvertTable{ CTemp=-68.5, FTemp=-91},
                new typConvertTable{ CTemp=-69.0, FTemp=-92},
                new typConvertTable{ CTemp=-69.5, FTemp=-93},
                new typConvertTable{ CTemp=-70.0, FTemp=-94},
                new typConvertTable{ CTemp=-70.5, FTemp=-95},
                new typConvertTable{ CTemp=-71.0, FTemp=-96},
                new typConvertTable{ CTemp=-71.5, FTemp=-97},
                new typConvertTable{ CTemp=-72.0, FTemp=-98},
                new typConvertTable{ CTemp=-72.5, FTemp=-99},
                new typConvertTable{ CTemp=-73.0, FTemp=-99},
                new typConvertTable{ CTemp=-73.5, FTemp=-100},
                new typConvertTable{ CTemp=-74.0, FTemp=-101},
                new typConvertTable{ CTemp=-74.5, FTemp=-102},
                new typConvertTable{ CTemp=-75.0, FTemp=-103},
                new typConvertTable{ CTemp=-75.5, FTemp=-104},
                new typConvertTable{ CTemp=-76.0, FTemp=-105},
                new typConvertTable{ CTemp=-76.5, FTemp=-106},
                new typConvertTable{ CTemp=-77.0, FTemp=-107},
                new typConvertTable{ CTemp=-77.5, FTemp=-108},
                new typConvertTable{ CTemp=-78.0, FTemp=-108},
                new typConvertTable{ CTemp=-78.5, FTemp=-109},
                new typConvertTable{ CTemp=-79.0, FTemp=-110},
                new typConvertTable{ CTemp=-79.5, FTemp=-111},
                new typConvertTable{ CTemp=-80.0, FTemp=-112},
                new typConvertTable{ CTemp=-80.5, FTemp=-113},
                new typConvertTable{ CTemp=-81.0, FTemp=-114},
                new typConvertTable{ CTemp=-81.5, FTemp=-115},
                new typConvertTable{ CTemp=-82.0, FTemp=-116},
                new typConvertTable{ CTemp=-82.5, FTemp=-117},
                new typConvertTable{ CTemp=-83.0, FTemp=-117},
                new typConvertTable{ CTemp=-83.5, FTemp=-118},
                new typConvertTable{ CTemp=-84.0, FTemp=-119},
                new typConvertTable{ CTemp=-84.5, FTemp=-120},
                new typConvertTable{ CTemp=-85.0, FTemp=-121},
                new typConvertTable{ CTemp=-85.5, FTemp=-122},
                new typConvertTable{ CTemp=-86.0, FTemp=-123},
                new typConvertTable{ CTemp=-86.5, FTemp=-124},
                new typConvertTable{ CTemp=-87.0, FTemp=-125},
                new typConvertTable{ CTemp=-87.5, FTemp=-126},
                new typConvertTable{ CTemp=-88.0, FTemp=-126},
                new typConvertTable{ CTemp=-88.5, FTemp=-127},
                new typConvertTable{ CTemp=-89.0, FTemp=-128},
                new typConvertTable{ CTemp=-89.5, FTemp=-129},
                new typConvertTable{ CTemp=-90.0, FTemp=-130},
                new typConvertTable{ CTemp=-90.5, FTemp=-131},
                new typConvertTable{ CTemp=-91.0, FTemp=-132},
                new typConvertTable{ CTemp=-91.5, FTemp=-133},
                new typConvertTable{ CTemp=-92.0, FTemp=-134},
                new typConvertTable{ CTemp=-92.5, FTemp=-135},
                new typConvertTable{ CTemp=-93.0, FTemp=-135},
                new typConvertTable{ CTemp=-93.5, FTemp=-136},
                new typConvertTable{ CTemp=-94.0, FTemp=-137},
                new typConvertTable{ CTemp=-94.5, FTemp=-138},
                new typConvertTable{ CTemp=-95.0, FTemp=-139},
                new typConvertTable{ CTemp=-95.5, FTemp=-140},
                new typConvertTable{ CTemp=-96.0, FTemp=-141},
                new typConvertTable{ CTemp=-96.5, FTemp=-142},
                new typConvertTable{ CTemp=-97.0, FTemp=-143},
                new typConvertTable{ CTemp=-97.5, FTemp=-144},
                new typConvertTable{ CTemp=-98.0, FTemp=-144},
                new typConvertTable{ CTemp=-98.5, FTemp=-145},
                new typConvertTable{ CTemp=-99.0, FTemp=-146}
            };
        }
    }
    #endregion
}
