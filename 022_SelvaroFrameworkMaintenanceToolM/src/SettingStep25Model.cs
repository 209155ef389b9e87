/*
 * Holds the data behind standard function settings: a model with an optional monitoring time and a
 * list of per-function entries. Each entry pairs a function number with its name, its release
 * level and a mutable on/off value. An entry decides once, in its constructor, whether it should
 * be shown. It does this by checking its release level against the current one and blanking its
 * name when they don't fit.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	#region クラス SettingStep25Model
	/// <summary>
	/// 標準機能設定データモデル
	/// </summary>
	public class SettingStep25Model
	{
		/// <summary>モニタ日時</summary>
		public DateTime? MonitorDateTime;

		/// <summary>保守ＮＥＴ_機能番号対応テーブル</summary>
		public List<FuncSetValueSet> FuncSetValueList;	//ファイルから抜き出したデータを保持。

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SettingStep25Model()
		{
			// The monitoring time stays null until the caller sets it, and text output then prints
			// an empty date.
			this.MonitorDateTime = null;
			this.FuncSetValueList = new List<FuncSetValueSet>();
		}
	}

	/// <summary>
	/// 標準機能設定値データセット
	/// </summary>
	public class FuncSetValueSet
	{
		//機能の番号
		private int _functionNumber;

		//ユニットが機能を具備しているかどうか
		private bool _isCorrespondence;

		//機能ごとのリリースレベル
		private FuncReleaseLevel _functionReleaseLevel;

		//機能の説明・目的（外部FSTファイルによる指定）
		private string _functionName;

		//機能のON/OFF
		private bool _functionValue;

		//表示されるべき機能番号かどうか
		private bool _isValidFunction;

		/// <summary>
		/// 機能の番号
		/// </summary>
		public int FunctionNumber
		{
			get
			{
				return this._functionNumber;
			}
		}
		/// <summary>
		/// ユニットが機能を具備しているかどうか
		/// </summary>
		public bool IsCorrespondence
		{
			get
			{
				return this._isCorrespondence;
			}
		}
		/// <summary>
		/// 機能ごとのリリースレベル
		/// </summary>
		public FuncReleaseLevel FunctionReleaseLevel
		{
			get
			{
				return this._functionReleaseLevel;
			}
		}
		/// <summary>
		/// 機能の説明・目的
		/// </summary>
		public string FunctionName
		{
			get
			{
				return this._functionName;
			}
		}
		/// <summary>
		/// 機能値（ON/OFF）
		/// </summary>
		public bool FunctionValue
		{
			get
			{
				return this._functionValue;
			}
			set
			{
				this._functionValue = value;
			}
		}
		/// <summary>
		/// 画面表示すべき項目かどうか
		/// </summary>
		public bool IsValidFunction
		{
			get
			{
				return this._isValidFunction;
			}
		}

		/// <summary>
		/// コンストラクタ（機能リリースレベル文字列指定）
		/// </summary>
		public FuncSetValueSet(int funcNumber, bool isCorrespondence,
			string functionReleaseLevel, string funcName, bool funcValue, FuncReleaseLevel nowReleaseLevel)
			: this(funcNumber, isCorrespondence, ParesReleaseLevel(functionReleaseLevel), funcName, funcValue, nowReleaseLevel)
		{
		}

		/// <summary>
		/// コンストラクタ（機能リリースレベル指定）
		/// </summary>
		public FuncSetValueSet(int funcNumber, bool isCorrespondence,
			FuncReleaseLevel functionReleaseLevel, string funcName, bool funcValue, FuncReleaseLevel nowReleaseLevel)
		{
			this._functionNumber = funcNumber;
			this._isCorrespondence = isCorrespondence;
			this._functionReleaseLevel = functionReleaseLevel;
			this._functionName = funcName;
			this._functionValue = funcValue;

			//現在のリリースレベルで使用しないビット区分を表示させない
			if ((functionReleaseLevel & nowReleaseLevel) != nowReleaseLevel)
			{
				// Reached when the function lacks any flag present in nowReleaseLevel. For
				// example, "110" gives Brinobex|Advanced, which passes for a current level of
				// Advanced. It is blanked for Distributer, since (Brinobex|Advanced) & Distributer
				// is None.
				this._functionName = "";
			}

			// Visibility depends only on the name: an empty or null name, whether from the file or
			// blanked above, hides the entry. FunctionValue is still kept.
			this._isValidFunction = true;
			if (this._functionName == null || this._functionName.Length == 0)
			{
				this._isValidFunction = false;
			}
		}

		/// <summary>
		/// 文字列表現に変換
		/// </summary>
		/// <returns>文字列表現</returns>
		public override string ToString()
		{
			StringBuilder output = new StringBuilder();

			// The third column is the visibility flag, not FunctionValue; number 5 prints as "05".
			output.Append(this._functionNumber.ToString("00")).Append("\t").Append(this._functionName).Append("\t").Append(GetInfoStr(this._isValidFunction));

			return output.ToString();
		}

		/// <summary>
		/// bool値を表示値に変換
		/// </summary>
		/// <returns>表示用文字列</returns>
		private static string GetInfoStr(bool a)
		{
			return a ? "1" : "0";
		}

		/// <summary>
		/// 機能リリースレベルのパース
		/// </summary>
		/// <returns>フラグ列挙体</returns>
		private static FuncReleaseLevel ParesReleaseLevel(string a)
		{
			FuncReleaseLevel retVal = FuncReleaseLevel.None;
			// Any text other than exactly three characters yields None; for example, a
			// four-character capture such as "1#01" is not parsed.
			if (a.Length == 3)
			{
				// Characters map by position: the first to Brinobex, the second to Advanced, the
				// third to Distributer. So "101" gives Brinobex|Distributer, and any character
				// other than "1" leaves its flag clear.
				if (a.Substring(0, 1) == "1")
				{
					retVal |= FuncReleaseLevel.Brinobex;
				}
				if (a.Substring(1, 1) == "1")
				{
					retVal |= FuncReleaseLevel.Advanced;
				}
				if (a.Substring(2, 1) == "1")
				{
					retVal |= FuncReleaseLevel.Distributer;
				}
			}
			return retVal;
		}
	}
	#endregion
}
