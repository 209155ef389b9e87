/*
 * Reads a text file into rows and offers helpers to strip comments, to limit rows to a START to
 * END block and to split fields. The loader fills FileRows with Load or LoadEncrypted, and the
 * instance row methods then filter those rows lazily through the static versions. The static
 * helpers also work on rows from any other source.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace RefrigerantCircuitDiagramLibrary.Utility {
	/// <summary>
	/// CSV検索ユーティリティ
	/// </summary>
	class CSVLoader {

		/// <summary>
		/// ファイルの行の配列
		/// </summary>
		public IEnumerable<string> FileRows;

		/// <summary>
		/// 決められた文字コードで、CSVを読み込む
		/// </summary>
		/// <param name="filePath"></param>
		public void Load(string filePath) {
			// The encoding name comes from ek.ali().
			this.Load(filePath, Encoding.GetEncoding(ek.ali()));
		}

		/// <summary>
		/// CSVを読み込む
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="encode"></param>
		public void Load(string filePath, Encoding encode) {
			using (var sr = new StreamReader(filePath, encode)) {
				// The text is split on Environment.NewLine with empty rows kept, so blank lines
				// stay in FileRows as empty strings.
				FileRows = sr.ReadToEnd().Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);
			}

		}

		public void LoadEncrypted(string filePath) {
			using (var fc = new FCReader(filePath)) {

				// The text read through FCReader is split into rows the same way as in Load.
				FileRows = fc.ReadToEnd().Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);
			}

		}

		/// <summary>
		/// コメント行の削除とトリムをしつつ、行を取得する
		/// </summary>
		/// <returns></returns>
		public IEnumerable<string> GetCommentTrimedRows_StartToEnd() {
			return CSVLoader.GetCommentTrimedRows_StartToEnd(FileRows);
		}


		/// <summary>
		/// コメント行の削除とトリムをしつつ、行を取得する
		/// END有りの処理
		/// </summary>
		/// <param name="lineStrs"></param>
		/// <returns></returns>
		public static IEnumerable<string> GetCommentTrimedRows_StartToEnd(IEnumerable<string> lineStrs) {

			// コメント行の削除
			var commentRemovedLines = lineStrs.Select(line => RemoveComment(line));
			// Rows before the first START marker are skipped, and the marker rows themselves are
			// never returned. The first END marker ends the whole sequence, and a file with no
			// START yields nothing.
			var isInside = false;
			foreach (var line in commentRemovedLines) {
				if (line.StartsWith("[START]") || line.StartsWith("[Start]")) {
					isInside = true;
				} else if (line.StartsWith("[END]") || line.StartsWith("[End]")) {
					// ここで抜けてるんだよ
					yield break;
				} else {
					// A START marker that appears again inside the block is not returned.
					if (!isInside) { continue; }
					yield return line;
				}
			}

		}


		/// <summary>
		/// コメント行の削除とトリムをしつつ、行を取得する
		/// ENDなしのバージョン
		/// </summary>
		/// <returns></returns>
		public IEnumerable<string> GetCommentTrimedRows() {
			return CSVLoader.GetCommentTrimedRows(FileRows);
		}

		/// <summary>
		/// コメント行の削除とトリムをしつつ、行を取得する
		/// ENDなしのバージョン
		/// </summary>
		/// <param name="lineStrs"></param>
		/// <returns></returns>
		public static IEnumerable<string> GetCommentTrimedRows(IEnumerable<string> lineStrs) {
			foreach (var line in lineStrs.Select(line => RemoveComment(line))) { 
				yield return line;
			}

		}
		/// <summary>
		/// コメントを削除する。コメント以下は削除され、トリムされる
		/// </summary>
		/// <param name="lineStr"></param>
		/// <returns></returns>
		public static string RemoveComment(string lineStr) {
			// ''は考えなくても良いが、表記によるスマートメソッドにできるように "は左右トリムしない

			int indexOfStartCommentChar = lineStr.IndexOf('\'');
			// A single quote starts a comment, and everything from it onward is dropped. For
			// example, "A, B ' note" becomes "A, B".
			if (indexOfStartCommentChar != -1) {
				lineStr = lineStr.Remove(indexOfStartCommentChar);
			}

			return lineStr.Trim();
		}

		public static string TrimDoubleQuote(string str) {
			// Surrounding whitespace is removed first, and then the quote characters at both ends
			// are removed.
			return str.Trim().Trim('"');
		}


		/// <summary>
		/// 文字列をカンマで分割
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string[] SplitByComma(string str) {
			return SplitBy(str, ',');
		}
		/// <summary>
		/// 文字列を指定した文字で分割。ダブルクォートで囲まれた場合は、
		/// 文字列中の指定した文字は分解機として働かない
		/// </summary>
		/// <param name="str"></param>
		/// <param name="splitter"></param>
		/// <returns></returns>
		public static string[] SplitBy(string str, char splitter) {
			return splitBy_Normal(str, splitter);
		}

		private static string[] splitBy_Normal(string str, char splitter) {
			var results = new List<string>();
			var result = "";
			// An odd count means the scan is inside quotes. Quote characters are never copied into
			// a field.
			int doubleQuoteCount = 0;
			foreach (var ch in str) {
				var isDoubleQuote = ch == '"';
				var isSplitter = ch == splitter;
				if (isDoubleQuote) {
					doubleQuoteCount++;
					continue;
				}
				// シンプルに
				if (isSplitter && doubleQuoteCount % 2 == 0) {
					// For example, a,"b,c",d gives a, b,c and d, with the quotes removed.
					results.Add(result);
					result = "";
					continue;
				}

				result += (ch.ToString());
			}
			// The last field is added only if it is non-empty, so "a,b," gives two fields and an
			// empty input gives none.
			if (result.Any()) {
				results.Add(result);
			}
			return results.ToArray();
		}



	}
}
