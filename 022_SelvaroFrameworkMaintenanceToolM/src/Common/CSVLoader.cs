/*
 * Reads a whole text file into FileRows, from a path, a stream or through FCReader, one string per
 * Environment.NewLine-separated row. Those rows can then be read back with quote comments removed,
 * optionally limited to the block between start and end marker lines. The static helpers turn hex
 * or decimal text into enum values and build regular expressions and unit keys from MtLibTerms
 * constants. Load or LoadEncrypted must run before the parameterless
 * GetCommentTrimedRows_StartToEnd, which reads FileRows.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common
{
    class CSVLoader
    {
        /// <summary>
        /// Replaced by each Load call; a trailing newline leaves an empty last row, and when
        /// Environment.NewLine is CR LF a file with bare line feeds stays one row.
        /// </summary>
        public IEnumerable<string> FileRows;

        public void Load(string filePath)
        {
            Load(filePath, Encoding.GetEncoding(MtLibTerms.HeatexchangerCSVEncoding));
        }

        public void Load(string filePath, System.Text.Encoding encode)
        {
            using (var sr = new StreamReader(filePath, encode))
            {
                FileRows = sr.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            }
        }

        public void Load(Stream csvFileStream)
        {
            Load(csvFileStream, Encoding.GetEncoding(MtLibTerms.HeatexchangerCSVEncoding));
        }

        public void Load(Stream csvFileStream, System.Text.Encoding encode)
        {
            // Disposing the reader also closes csvFileStream, so the caller cannot read it
            // afterwards.
            using (var sr = new StreamReader(csvFileStream, encode))
            {
                FileRows = sr.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            }
        }

        public void LoadEncrypted(string filePath)
        {
            using (var fcr = new FCReader(filePath))
            {
                FileRows = fcr.ReadLineAll().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            }
        }

        public IEnumerable<string> GetCommentTrimedRows_StartToEnd(IEnumerable<string> lineStrs)
        {
            // Rows before the first start marker are skipped and the marker rows themselves are
            // never returned. The first end marker stops the scan, so later blocks are not read;
            // with no end marker every row to the end is returned.
            var start = false;

            foreach (var l in GetCommentTrimedRows(lineStrs))
            {
                if (l.StartsWith(MtLibTerms.csvTermDataTypeStart) || l.StartsWith(MtLibTerms.csvTermDataTypeStart2))
                {
                    start = true;
                    continue;
                }
                if (l.StartsWith(MtLibTerms.csvTermDataTypeEnd) || l.StartsWith(MtLibTerms.csvTermDataTypeEnd2)) break;

                if (start) yield return l;
            }
        }

        public IEnumerable<string> GetCommentTrimedRows_StartToEnd()
        {
            return GetCommentTrimedRows_StartToEnd(FileRows);
        }

        public IEnumerable<string> GetCommentTrimedRows(IEnumerable<string> lineStrs)
        {
            return from l in lineStrs
                   select RemoveComment(l);
        }

        public static string RemoveComment(string lineStr)
        {
            // Everything from the first single quote on is dropped, including a quote inside
            // quoted text; for example "abc 'note" becomes "abc".
            int _index = lineStr.IndexOf('\'');
            if (_index != -1) lineStr = lineStr.Remove(_index);
            return lineStr.Trim();
        }

        public String TrimDoubleQuote(string str)
        {
            // Whitespace is trimmed first, then every leading and trailing double quote.
            return str.Trim().Trim('"');
        }

        public String[] SplitByComma(string str)
        {
            return str.Split(',').Select(s => s.Trim()).ToArray();
        }

        public String[] SplitByComma(string str, int count)
        {
            // count caps the number of pieces and the last keeps the rest: "a,b,c" with 2 gives
            // "a" and "b,c".
            return str.Split(new[] { ',' }, count).Select(s => s.Trim()).ToArray();
        }

        /// <summary>
        /// 16進数の文字列を Enumerator型 へキャサト
        /// </summary>
        public static T HexStrToEnum<T>(string str, T defaultValue)
        {
            // Conversion.Val reads the leading number of the formatted text and gives 0 when there
            // is none, so unreadable input maps to 0 and then to defaultValue unless 0 is a
            // defined member.
            return NumToEnum<T>((int)Conversion.Val(String.Format(MtLibTerms.formatStringHexaNum, str)), defaultValue);
        }

        public static T DecStrToEnum<T>(string str, T defaultValue)
        {
            // 進数の文字列を Enumerator型 へキャサト
            return NumToEnum<T>((int)Conversion.Val(String.Format(MtLibTerms.formatStringDecNum, str)), defaultValue);
        }

        /// <summary>
        /// 数値を Enumerator型 へキャサト
        /// </summary>
        public static T NumToEnum<T>(int num, T defaultValue)
        {
            // Enum.IsDefined with an int throws ArgumentException when T's underlying type is not
            // int, and flag combinations that are not declared members fall back to defaultValue.
            if (Enum.IsDefined(typeof(T), num)) return (T)Enum.ToObject(typeof(T), num);
            return defaultValue;
        }

        public static string CreateRegexModelName(string modelName)
        {
            string regexString = modelName;
            regexString = System.Text.RegularExpressions.Regex.Replace(regexString, MtLibTerms.commaRex, MtLibTerms.commaRegex);
            regexString = Regex.Replace(regexString, MtLibTerms.factoryCodeRex, MtLibTerms.factoryCodeRex);

            // modelName must not be empty, or lastIndex is -1 and the index read throws.
            int lastIndex = regexString.Length - 1;
            // 最後が「@」であれば「-」がない型式であるため、型式コードのみの取得の場合に指定するワイルドカード「*」を付与する。
            if (regexString[lastIndex] == '@')
            {
                regexString = regexString.Remove(lastIndex, 1).Insert(lastIndex, MtLibTerms.regexWildCodeString);
            }

            regexString = MtLibTerms.regexLineHead + regexString + MtLibTerms.regexLineTail;
            return regexString;
        }

        public static string CreateRegexUnitKey(string unitKey)
        {
            return Regex.Replace(unitKey, MtLibTerms.commaRex, MtLibTerms.commaRegex);
        }

        /// <summary>
        /// UnitAttributeから機種コードを生成
        /// </summary>
        public static string GetUnitKey(UnitAttribute targetUnit)
        {
            // & 0x0F keeps only the low four bits of the factory code and MSpec, so 0x23 becomes
            // 3.
            return String.Format(MtLibTerms.formatUnitKey, targetUnit.AttributeCode, targetUnit.KisyuCode,
                targetUnit.FactoryPlaceCode & 0x0F, targetUnit.MSpec & 0x0F, targetUnit.TypeCode);
        }
    }
}
