/*
 * Estimates a value for a compressor model from a speed fn, a suction pressure ls and a discharge
 * pressure hs by interpolating over grids kept in one static list shared by all instances. The
 * constructor fills that list once, so any instance that can call Calc already sees it filled.
 * Calc selects the model's grids and finds the listed speed at or above fn with Lerp.GetNearIndex.
 * It then runs a two-axis Lerp.Calc on that grid alone, or on it and the next lower one. In the
 * second case it blends the two results linearly along speed. Each grid is a GracLerpConvertTable,
 * so the pressure labels come from that class and only the model, speed and 6 by 7 values are set
 * here.
 */
using System.Collections.Generic;
using System.Linq;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.LinearInterpolation
{
    /// <summary>
    /// GRAC用の線形補間クラス
    /// </summary>
    /// <remarks>
    /// 2021/8/18 受領データ
    /// </remarks>
    public class GracLeap
    {
        /// <summary>
        /// Shared by every instance and built by init. Calc takes a position from the model's
        /// speeds after sorting them and uses it to index the model's grids in list order, so each
        /// model's entries must appear here in ascending fN order.
        /// </summary>
        private static List<GracLerpConvertTable> _tables;
        /// <summary>
        /// 初期化
        /// </summary>
        public GracLeap()
        {
            // Calling init here fills the static list before any Calc on this instance can read
            // it.
            init();
        }

        /// <summary>
        /// 最初のテーブル生成の初期化
        /// リトライしない
        /// </summary>
        private void init()
        {
            // Later instances reuse the list built by the first one; nothing here clears or
            // rebuilds it.
            if (_tables != null)
            {
                return;
            }
            // Each model has three grids at a low, middle and high speed. The speeds differ by
            // model: 15, 60 and 120 for most; 15, 50 and 100 for ENB62 and HNB83; and 15, 60 and
            // 140 for HNS68.
            _tables = new List<GracLerpConvertTable>()
            {
                new GracLerpConvertTable()
                {
                    // Each Value has 6 rows, one per discharge label in LabelY (8 to 38), and 7
                    // columns, one per suction label in LabelX (2.0 to 11.0). GetValueRow hands
                    // Lerp 7-entry rows, and Lerp's length check throws ArgumentException if a
                    // row's length differs from LabelX.
                    Model = eCompressorModel.ENB52,
                    fN = 15,
                    Value = new double[,]
                    {
                        {69,58,50,53,61,73,88},
                        {64,53.3,49.5,53.9,63.10,75.2,89},
                        {63.8,48.5,47.7,53.8,63.7,75.9,89.6},
                        {59.6,45.7,45.7,52.10,62.10,74.2,87.7},
                        {60.3,44.5,43.4,49.2,58.9,70.7,84},
                        {65.1,44.5,40.9,45.4,54.3,65.8,78.9}
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.ENB52,
                    fN = 60,
                    Value = new double[,]
                    {
                        { 102.7, 152.9, 221.4, 289.4, 355.9, 420.8, 483.7},
                        { 108, 156.7, 219.1, 283.2, 347, 410, 471.7},
                        {111.8, 159.4, 217.4, 278.6, 340.5, 402.2, 462.9},
                        {114.9, 158.3, 213.9, 273.5, 334.3, 395.1, 455.3},
                        {112.8, 154.6, 209.2, 268.2, 328.6, 389, 448.9},
                        {106.4, 148.7, 203.8, 263.2, 323.7, 384.3, 444.1}
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.ENB52,
                    fN = 120,
                    Value = new double[,]
                    {
                        {61.6,249,432.4,577.1,697.2,800.4,890.7},
                        {135.2,281.2,430.6,564,685.9,799.1,905.1},
                        {189,304.7,429.3,554.4,677.7,798.2,915.6},
                        {232.1,315.0,425.1,544.6,667.2,790.4,912.5},
                        {248.2,316.5,419.3,535,655.8,778.4,900.8},
                        {242.6,311.2,412.8,526.4,644.5,764.1,883.3}
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.ENB62,
                    fN = 15,
                    Value = new double[,]
                    {
                        {41,41,70,90,104,115,122},
                        {11,43,67,86,101,115,128},
                        {19,43,64,82,99,115,129},
                        {23,43,62,80,97,113,129},
                        {23,42,61,79,96,112,128},
                        {21,41,60,78,95,111,126}
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.ENB62,
                    fN = 50,
                    Value = new double[,]
                    {
                        {150,150,255,326,377,415,443},
                        {42,157,242,311,368,418,462},
                        {71,159,233,299,360,415,468},
                        {84,157,226,291,352,411,467},
                        {85,154,221,285,347,406,463},
                        {76,149,218,282,343,401,456}
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.ENB62,
                    fN = 100,
                    Value = new double[,]
                    {
                        {298,298,505,647,749,823,879},
                        {82,311,481,616,730,829,917},
                        {141,314,462,594,714,825,929},
                        {166,312,448,577,699,816,927},
                        {168,305,438,566,688,805,918},
                        {150,296,433,561,681,796,906}
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNS68,
                    fN = 15,
                    Value = new double[,]
                    {
                        {24.7,46.1,73.7,93,110.4,127.8,145.3},
                        {24.7,46.1,72.2,92,111,130.8,151},
                        {24.3,45.4,71.2,91,110.6,131.4,153},
                        {24.3,45.3,70.9,90.2,109.9,131.4,154.1},
                        {24.1,45,70.5,90,109.2,129.7,151},
                        {23.8,44.4,69.6,90.7,109.2,126.1,141.8},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNS68,
                    fN = 60,
                    Value = new double[,]
                    {
                        {98.7,198.4,312.6,394.5,468.2,542.3,616.2},
                        {98.7,196.7,306.1,390.2,470.7,554.7,640.6},
                        {97.4,196.1,302.1,386.2,469.2,557.6,649.2},
                        {97.1,198.3,300.9,382.7,466,557.3,653.6},
                        {96.5,195.9,299.2,381.7,463.3,550.3,640.4},
                        {95.2,177.7,295.2,384.8,463.2,534.8,601.3}
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNS68,
                    fN = 140,
                    Value = new double[,]
                    {
                        {207.9,388.2,721.2,910.1,1080.10,1251,1421.6},
                        {207.9,388.2,706.1,900.10,1085.8,1279.6,1477.9},
                        {207.2,386.7,696.9,890.9,1082.3,1286.3,1497.7},
                        {207.2,386.7,694.2,882.9,1075,1285.7,1507.9},
                        {207.2,386.7,690.2,880.4,1068.8,1269.5,1477.4},
                        {207.2,386.7,681.1,887.7,1068.5,1233.7,1387.2},
                    },
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB71,
                    fN = 15,
                    Value = new double[,]
                    {
                    {93,80,80,87,98,111,126},
                    {53,59,71,85,100,115,131},
                    {32,49,66,83,100,117,133},
                    {23,44,63,82,100,117,133},
                    {23,43,62,81,99,116,132},
                    {29,46,63,81,98,115,132},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB71,
                    fN = 60,
                    Value = new double[,]
                    {
                    {423,363,365,398,448,507,573},
                    {241,270,324,387,455,525,596},
                    {148,222,300,379,456,532,605},
                    {106,199,288,373,454,532,607},
                    {103,195,285,370,451,530,604},
                    {134,209,289,370,449,526,601},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB71,
                    fN = 120,
                    Value = new double[,]
                    {
                    {859,737,743,810,910,1031,1165},
                    {489,549,658,787,925,1068,1212},
                    {300,450,610,770,928,1081,1230},
                    {216,404,586,759,924,1082,1233},
                    {210,397,578,752,918,1076,1228},
                    {272,424,588,752,913,1070,1222},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB78,
                    fN = 15,
                    Value = new double[,]
                    {
                    {72,65,72,86,105,128,153},
                    {49,58,72,89,108,129,150},
                    {38,53,71,90,109,129,148},
                    {34,52,70,90,109,128,147},
                    {36,51,70,89,108,127,146},
                    {42,53,70,88,107,127,146},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB78,
                    fN = 60,
                    Value = new double[,]
                    {
                    {334,303,336,399,488,594,709},
                    {229,267,334,412,502,599,698},
                    {178,248,330,416,506,598,689},
                    {160,239,327,415,505,594,681},
                    {166,238,324,412,501,590,687},
                    {194,246,323,408,497,587,677},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB78,
                    fN = 120,
                    Value = new double[,]
                    {
                    {680,617,683,811,992,1207,1442},
                    {466,543,678,838,1021,1217,1420},
                    {363,504,671,846,1029,1215,1401},
                    {325,486,664,845,1027,1208,1386},
                    {337,485,658,838,1020,1200,1377},
                    {395,500,656,830,1012,1195,1377},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB83,
                    fN = 15,
                    Value = new double[,]
                    {
                    {38,60,86,115,137,155,173},
                    {46,65,87,111,134,156,177},
                    {49,66,87,109,132,155,179},
                    {49,65,86,109,132,155,178},
                    {45,63,85,108,132,155,178},
                    {39,61,84,107,132,156,179},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB83,
                    fN = 50,
                    Value = new double[,]
                    {
                    {133,208,296,396,472,535,596},
                    {160,222,300,384,462,537,611},
                    {169,226,299,377,457,536,616},
                    {168,224,297,375,455,534,614},
                    {156,219,294,374,455,534,613},
                    {135,211,289,370,455,538,617},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB83,
                    fN = 100,
                    Value = new double[,]
                    {
                    {269,423,601,803,958,1087,1209},
                    {325,452,608,780,938,1090,1241},
                    {343,460,608,766,927,1089,1250},
                    {340,456,604,762,924,1085,1247},
                    {317,444,597,759,923,1085,1244},
                    {275,428,586,752,925,1092,1252},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB84,
                    fN = 15,
                    Value = new double[,]
                    {
                    {134,66,59,81,119,168,224},
                    {89,68,77,100,131,167,207},
                    {67,69,86,109,137,166,196},
                    {57,69,89,113,138,164,190},
                    {57,70,90,113,137,161,186},
                    {66,70,87,109,134,159,186},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB84,
                    fN = 60,
                    Value = new double[,]
                    {
                    {578,285,253,347,514,725,966},
                    {386,293,332,433,568,723,893},
                    {289,297,371,473,590,716,847},
                    {247,300,387,488,596,707,819},
                    {247,302,388,486,590,697,804},
                    {284,305,377,472,577,688,803},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB84,
                    fN = 120,
                    Value = new double[,]
                    {
                    {1199,592,525,720,1066,1504,2004},
                    {801,609,689,898,1178,1501,1852},
                    {599,617,769,981,1225,1486,1758},
                    {513,622,803,1013,1236,1466,1699},
                    {513,626,805,1009,1225,1445,1668},
                    {589,633,783,979,1197,1428,1666},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB97,
                    fN = 15,
                    Value = new double[,]
                    {
                    { 124,82,99,130,156,179,200 },
                    { 75,77,99,126,152,176,200 },
                    { 55,75,99,124,150,175,200 },
                    { 51,73,98,123,149,175,200 },
                    { 61,72,96,124,150,176,201 },
                    {84,73,95,126,152,178,203},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB97,
                    fN = 60,
                    Value = new double[,]
                    {
                    {521,342,413,547,652,749,838},
                    {315,324,415,528,636,740,839},
                    {229,313,413,518,627,735,840},
                    {215,306,409,515,624,733,840},
                    {257,303,404,518,627,736,844},
                    {351,304,400,528,638,746,853},
                    }
                },
                new GracLerpConvertTable()
                {
                    Model = eCompressorModel.HNB97,
                    fN = 120,
                    Value = new double[,]
                    {
                    {1077,707,854,1131,1349,1549,1732},
                    {652,670,859,1092,1314,1530,1736},
                    {474,646,854,1072,1296,1519,1736},
                    {445,632,845,1065,1291,1516,1738},
                    {532,626,835,1071,1298,1523,1745},
                    {726,629,827,1091,1320,1544,1763},
                    }
                },
            };
        }

        /// <summary>
        /// 機種と回転数から線形補間値を求める
        /// </summary>
        /// <param name="model">圧縮機機種</param>
        /// <param name="fn">Fn周波数</param>
        /// <param name="ls">シンクション圧力</param>
        /// <param name="hs">デスチャージ圧力</param>
        /// <returns>補間結果(算出できないときはNaN)</returns>
        public double Calc(eCompressorModel model, double fn, double ls, double hs)
        {
            // A zero or negative speed returns 0, not NaN, before any table is read.
            if (fn <= 0)
            {
                return 0;
            }
            // Speeds of this model's grids in ascending order, e.g. {15, 60, 120} for ENB52. A
            // model with no grids gives an empty array, and the [0] index in the next statement
            // then throws IndexOutOfRangeException.
            var lerpConvertTables = _tables.Where(a => a.Model == model).OrderBy(a => a.fN).Select(a => (double)a.fN).ToArray();
            // BralefenCommon.Between is given the model's lowest and highest speed as its bounds.
            fn = BralefenCommon.Between(fn, lerpConvertTables[0], lerpConvertTables[lerpConvertTables.Length - 1]);
            // Only fA is used; with isCalcOutOfRange true the returned range check is always Ok.
            // fA is the index of the first speed at or above fn. It is 0 only when fn equals the
            // lowest speed, 1 when fn is below the lowest speed, and the last index when fn is
            // above the highest. For ENB52, fn 15 gives 0, while fn 30 and fn 60 both give 1.
            Lerp.GetNearIndex(lerpConvertTables, fn, true, out var fA);
            // The model's grids in declaration order, not sorted. x[fA] is the grid for speed
            // lerpConvertTables[fA] only because each model's grids are declared in ascending
            // speed order.
            var x = _tables.Where(a => a.Model == model).ToArray();
            // Pressures below a grid's first label are raised to it: discharge to 8 and suction to
            // 2.0. The grid lookup therefore never extrapolates downward, while values above the
            // last label are still extrapolated by the two-axis Lerp.Calc.
            hs = System.Math.Max(x[fA].LabelY[0],hs);
            ls = System.Math.Max(x[fA].LabelX[0],ls);
            // An fn within 1e-6 of a listed speed uses that one grid. This branch also takes every
            // fA of 0, since fA is 0 only when fn equals the lowest speed exactly. The fA - 1
            // index below therefore never goes negative.
            if (System.Math.Abs(lerpConvertTables[fA] - fn) < 1e-6)
            {
                // The single-grid result is returned as it is, without the infinity and NaN check
                // applied to the blended case.
                return Lerp.Calc(x[fA], ls, hs);
            }
            else
            {
                // One-row table holding the result at the lower speed in column 0 and at the upper
                // speed in column 1, matching the two speed labels set below.
                var lerpConvertTable = new double[1, 2];
                lerpConvertTable[0, 0] = Lerp.Calc(x[(fA - 1)], ls, hs);
                lerpConvertTable[0, 1] = Lerp.Calc(x[(fA)], ls, hs);
                for (int i = 0; i < 2; i++)
                {
                    // If either speed's result is infinite or NaN, the calculation stops with NaN
                    // instead of blending it.
                    if (double.IsInfinity(lerpConvertTable[0, i]) || double.IsNaN(lerpConvertTable[0, i]))
                    {
                        return double.NaN;
                    }
                }
                // LabelY is left unset, which is enough because the one-axis Lerp.Calc overload
                // called next reads only LabelX and row 0.
                var a = new LerpConvertTable()
                {
                    LabelX = new double[] { lerpConvertTables[fA - 1], lerpConvertTables[fA] },
                    Value = lerpConvertTable
                };
                // Linear blend along speed. For ENB52 with fn 30, ls 2.0 and hs 8, the corner
                // values are 69 at speed 15 and 102.7 at speed 60. That gives 69 + 33.7 × 15 / 45
                // ≈ 80.23.
                return Lerp.Calc(a, fn);
            }
        }
    }
}
