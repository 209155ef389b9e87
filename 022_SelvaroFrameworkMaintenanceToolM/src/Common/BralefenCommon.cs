/*
 * Holds static helpers shared across the tool. ApplicationPath is a process-wide path set once
 * through SetApplicationPath. The others give a serialization-based deep copy, numeric helpers for
 * truncation, temperature conversion, clamping and weighted averages, and date/time parsing and
 * formatting. The parse methods try a fixed list of MtLibTerms patterns chosen by the isEnglish
 * flag. The format methods build output text or pattern strings from the same MtLibTerms
 * constants, and only ApplicationPath holds state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Selvaro.Framework.CommunicationEngine.Mnet;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common
{

    public class BralefenCommon
    {

        public BralefenCommon()
        {

        }

        /// <summary>
        /// Static and shared by every caller; it stays null until SetApplicationPath runs, so reads
        /// made earlier see null.
        /// </summary>
        public static string ApplicationPath { get; private set; }
        public static void SetApplicationPath(string applicationPath)
        {
            ApplicationPath = applicationPath;
        }

        /// <summary>
        /// Copies by serializing the whole object graph into memory with BinaryFormatter and
        /// reading it back, so every type reachable from target must be serializable or Serialize
        /// throws SerializationException.
        /// </summary>
        public static T DeepCopy<T>(T target)
        {
            // A null reference comes back unchanged; value types never take this branch.
            if (target == null) return target;
            object result = null;
            using (var ms = new MemoryStream())
            {
                var bf = new BinaryFormatter();
                bf.Serialize(ms, target);
                // Rewinding is required because Serialize leaves the position at the end, where
                // Deserialize would find no data.
                ms.Position = 0;
                result = bf.Deserialize(ms);
            }
            return (T)result;
        }

        /// <summary>
        /// 小数点以下の指定位置で切り捨てを行います
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <param name="place">切り捨てする位置</param>
        /// <returns>切り捨てした値</returns>
        public static double FloorDouble(double value, int place)
        {
            // Truncates toward zero at the given decimal place: value 1.2345 with place 2 gives s
            // = 100, then 123.45 truncated to 123, then 1.23; -1.239 gives -1.23. The decimal
            // casts keep the product free of binary rounding, and a value outside the decimal
            // range throws OverflowException.
            double s = Math.Pow(10, place);
            return (double)Math.Truncate((decimal)value * (decimal)s) / s;
        }

        /// <summary>
        /// ℃表示の値→℉表示の値に変換
        /// </summary>
        /// <param name="c">℃表示の値</param>
        /// <returns>℉表示の値</returns>
        public static double CToF(double c)
        {
            // Example: 25 gives 25 * 1.8 + 32 = 77.
            return c * 1.8 + 32.0;
        }

        /// <summary>
        /// 値が範囲内に収まるようにする
        /// </summary>
        /// <param name="value"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static double Between(double value, double min, double max)
        {
            double result = value;
            // Max is applied before Min, so if min exceeds max the result is always max; for
            // example value 5 with range 0 to 3 gives 3.
            result = Math.Max(min, result);
            result = Math.Min(max, result);
            return result;
        }

        /// <summary>
        /// 重み付き平均を求める
        /// </summary>
        /// <param name="weight">重み</param>
        /// <param name="data">平均を求める数値</param>
        /// <returns></returns>
        public static double WeightedAverage(IList<double> weight, IList<double> data)
        {
            // 例外
            if (weight.Count == 0 || data.Count == 0 ||
                weight.Count != data.Count ||
                weight.Any(Double.IsNaN) || data.Any(Double.IsNaN))
            {
                return Double.NaN;
            }

            // 差分調整値計算
            double weightProductSum = 0;
            double weightSum = 0;
            for (int i = 0; i < data.Count(); i++)
            {
                // Example: weights {1, 3} and data {10, 20} give a product sum of 70 and a weight
                // sum of 4, so the result is 17.5.
                weightProductSum += weight[i] * data[i];
                weightSum += weight[i];
            }

            if (weightSum != 0)
            {
                return weightProductSum / weightSum;
            }
            // Weights that sum to zero, such as {1, -1}, end here with DivideByZeroException
            // rather than NaN.
            throw new DivideByZeroException();
        }

        /// <summary>
        /// 温度の表示書式 (one decimal; MnetCommandsAnalyzer parses the text back as a number)
        /// </summary>
        public const string TemperatureFormatS = "F1";

        /// <summary>
        /// ParseExact tries these patterns in order and accepts the first that matches; both lists
        /// share outputFrmtEng2 and differ in their first and third entries.
        /// </summary>
        private static string[] dateTimeFormat_En = { MtLibTerms.outputFrmtEng, MtLibTerms.outputFrmtEng2, MtLibTerms.outputFrmt2024 };
        private static string[] dateTimeFormat_Jp = { MtLibTerms.outputFrmtJpn, MtLibTerms.outputFrmtEng2, MtLibTerms.outputFrmt2025 };

        /// <summary>
        /// 文字列からとDateTimeにする(空文字・nullは取り扱えません)
        /// </summary>
        /// <param name="str"></param>
        /// <param name="isEnglish"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public static DateTime ParseDateTime(string str, bool isEnglish, System.Globalization.CultureInfo culture = null)
        {
            // A null culture makes ParseExact use the current culture's format info;
            // AllowWhiteSpaces tolerates extra blanks around and between parts, and text matching
            // none of the patterns throws FormatException.
            return DateTime.ParseExact(str, isEnglish ? dateTimeFormat_En : dateTimeFormat_Jp, culture, DateTimeStyles.AllowWhiteSpaces);
        }

        /// <summary>
        /// 文字列からとDateTimeにする(パースできない場合，falseを返す)
        /// </summary>
        /// <param name="str"></param>
        /// <param name="isEnglish"></param>
        /// <param name="dt"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public static bool TryParseDateTime(string str, bool isEnglish, out DateTime dt, CultureInfo culture = null)
        {
            // Same patterns and style as ParseDateTime, but a mismatch returns false with dt set
            // to DateTime.MinValue.
            return DateTime.TryParseExact(str, isEnglish ? dateTimeFormat_En : dateTimeFormat_Jp, culture, DateTimeStyles.AllowWhiteSpaces, out dt);
        }

        /// <summary>
        /// dateをフォーマッテングする
        /// </summary>
        /// <param name="isEnglish"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string ToDateTimeString(bool isEnglish, DateTime date, CultureInfo culture = null)
        {
            // The result is the date text and the time text joined by one space.
            return ToDateString(isEnglish, date, culture) + " " + ToTimeString(isEnglish, date, culture);
        }

        /// <summary>
        /// dateをフォーマッテングする
        /// </summary>
        /// <param name="isEnglish"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string ToDateString(bool isEnglish, DateTime date, CultureInfo culture = null)
        {

            if (!isEnglish)
            {
                return date.ToString(MtLibTerms.outputFrmtJpn);
            }
            else
            {
                return date.ToString(MtLibTerms.outputFrmtEng);
            }

        }

        /// <summary>
        /// 時刻をフォーマッテングする
        /// </summary>
        /// <param name="isEnglish"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string ToTimeString(bool isEnglish, DateTime date, CultureInfo culture = null)
        {
            return date.ToString(MtLibTerms.outputFrmtTime);
        }

        /// <summary>
        /// 日付の書式用文字列を取得する
        /// </summary>
        /// <param name="isEnglish"></param>
        /// <returns></returns>
        public static string ToDateTimeFormat(bool isEnglish)
        {
            // Returns a pattern string, not formatted text; ToDateFormat supplies the date part
            // and ToTimeFormat the time part.
            return ToDateFormat(isEnglish) + " " + ToTimeFormat();
        }


        /// <summary>
        /// 日付の書式用文字列を取得する
        /// </summary>
        /// <param name="isEnglish"></param>
        /// <returns></returns>
        public static string ToDateFormat(bool isEnglish)
        {
            // ローカルユーザーの日付の区切り文字を取得する
            string dtSep = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
            if (!isEnglish)
            {
                // Japanese order is year, month, day, with the separator taken from the current
                // culture at call time; English order is month, day, year.
                return MtLibTerms.formatForYear + dtSep + MtLibTerms.formatForMonthWP + dtSep + MtLibTerms.formatForDayWP;
            }
            else
            {
                return MtLibTerms.formatForMonthWP + dtSep + MtLibTerms.formatForDayWP + dtSep + MtLibTerms.formatForYear;
            }
        }

        /// <summary>
        /// 時刻部分である書式用文字列を取得する
        /// </summary>
        /// <returns></returns>
        public static string ToTimeFormat()
        {
            // ローカルユーザーの時間の区切り文字を取得する
            string tmSep = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
            // Hour, minute and second joined by the current culture's time separator.
            return MtLibTerms.formatForHourWP + tmSep + MtLibTerms.formatForMinuteWP + tmSep + MtLibTerms.formatForSecondWP;
        }


    }
}
