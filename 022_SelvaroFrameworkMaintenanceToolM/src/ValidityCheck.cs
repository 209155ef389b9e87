/*
 * Enforces a usage period per version and keeps its state in a five-line file under the TEMP path.
 * The constructor reads the file. When the stored version differs, it recomputes the remaining
 * days from the given start and end dates. CheckLimitDate then judges the current date against
 * this state. SetLimitDateFile writes the updated state back. When there is no file, the check
 * passes.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition.FunctionManager;
using Microsoft.VisualBasic;
using System;
using System.Diagnostics;
using System.IO;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// バージョン毎の試用可能期間をチェックするクラス。
	/// </summary>
	public class ValidityCheck
	{
        // 現在のバージョン
        private double _currrentVersion;
        // 今回指定された開始期間
        private DateTime _currrentLimitStartDate;
        // 今回指定された終了期間
        private DateTime _currrentLimitEndDate;
        // 前回使用したバージョン番号
        private double _previousVersion;
        // 前回使用した日
        private DateTime _lastUseDate;
        // 残期限日数
        private int _remainUseDays;
        // 期間ファイルが存在するかの判定
        private bool _limitDateFileExists;


		#region メソッド

		/// <summary>
		/// 前回のバージョン番号
		/// </summary>
		public static double PreviousVersion
		{
			get {
				// Builds an instance with version 0 only to run LoadFile. Returns 0 when there is
				// no file or when its first line does not start with a number.
				return new ValidityCheck(0d)._previousVersion;
			}
		}

		/// <summary>
		/// バージョンを取得
		/// </summary>
		/// <param name="path">ファイルのパス</param>
		/// <returns>バージョン番号</returns>
		public static double GetVersion(string path)
		{
			FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(path);
			// メジャーバージョン
			decimal major = myFileVersionInfo.FileMajorPart;
			// マイナーバージョン
			decimal minor = (decimal)myFileVersionInfo.FileMinorPart / 100;
			// ビルド番号
			decimal build = (decimal)myFileVersionInfo.FileBuildPart / 1000;
			// プライベート部分
			decimal privatePart = (decimal)myFileVersionInfo.FilePrivatePart / 10000;
			// どれだけあるかわからないから、バグ防止のため自分で合計
			return (double)(major + minor + build + privatePart);
		}


		#endregion // メソッド


		#region パブリック

		/// <summary>
		/// 新規インスタンスの初期化
		/// </summary>
		/// <remarks>
		/// 15年以降の年月日をもつメソッドはエラー発生するためDateTime.MinValue、DateTime.MaxValueを設定
		/// </remarks>
		/// <param name="currentVersion"></param>
		public ValidityCheck(double currentVersion) : this(currentVersion, DateTime.MinValue, DateTime.MaxValue)
		{
		}

		/// <summary>
		/// 新規インスタンスの初期化
		/// </summary>
		/// <param name="currentVersion">現在のバージョン</param>
		/// <param name="limitStartDate">期限開始日</param>
		/// <param name="limitEndDate">期限終了日</param>
		public ValidityCheck(double currentVersion, DateTime limitStartDate, DateTime limitEndDate)
		{
			// 現在のバージョン
			this._currrentVersion = currentVersion;
			// 今回指定された開始期間
			this._currrentLimitStartDate = limitStartDate;
			// 今回指定された終了期間
			this._currrentLimitEndDate = limitEndDate;
			// 期間ファイルを読み込む
			this.LoadFile();
			// 前回バージョンと今回バージョンが違う場合
			if (this.GetVersionDifference() != 0) {
				// 期間を更新する
				this._currrentLimitStartDate = limitStartDate;
				// The remaining days become the smaller of the days until the end date and the
				// period's length, passed through Math.Abs, and the last-use date becomes now.
				// Example: a 60-day period whose end is 20.5 days away gives min(20, 60) = 20,
				// because TimeSpan.Days truncates.
				this._currrentLimitEndDate = limitEndDate;
				// 今回日付を更新する
				this._lastUseDate = DateTime.Now;
				// 今回日から有効期間を引いた差分
				TimeSpan termdays = limitEndDate - DateTime.Now;
				// 開始日と終了日の差分
				TimeSpan tempTerm = limitEndDate - limitStartDate;
				// 調べた２つの差分の絶対値が期限の残り日数となる
				this._remainUseDays = Math.Abs(termdays.Days < tempTerm.Days ? termdays.Days : tempTerm.Days);
			}
		}

		#endregion // パブリック


		#region プライベート

		/// <summary>
		/// 期間ファイルから読み込む
		/// </summary>
		private void LoadFile()
		{
			// 期間ファイル名
			string limitDateFileName = Behavior.IFunctionModeSelect.GetLimitDateFileName();
			// 期間ファイルが存在する場合のみ
			if (File.Exists(GetProcessPath() + limitDateFileName)) {
				// 期間ファイルを開く
                using (var sr = new FCReader(GetProcessPath() + limitDateFileName)) {
                    // ファイルに書かれているとおりに読み込む
                    for (int i = 0; !sr.EndOfStream; i++) {
                        // 読み込んだ文字列
                        string mozi = Strings.Left(sr.ReadLine(), 19);
                        switch (i) {
                            case 0:
                                // 前回バージョン
                                this._previousVersion = Conversion.Val(mozi);
                                break;
                            case 3:
                                // 前回日時を変換する
                                DateTime.TryParse(mozi, out this._lastUseDate);
                                break;
                            case 4:
                                // 残期限日数を変換する
                                this._remainUseDays = (int)Conversion.Val(mozi);
                                break;
                        }
                    }
				}
				// Both CheckLimitDate and SetLimitDateFile branch on this flag.
				this._limitDateFileExists = true;
			} else {
				this._limitDateFileExists = false;
			}
		}

		/// <summary>
		/// 現在日、期間開始日、期限終了日の比較チェック
		/// </summary>
		/// <returns></returns>
		/// <remarks>
		/// 共通部がYGのときに、ただしルートが異なるときはファイルが存在しない事を想定
		/// </remarks>
		public bool CheckLimitDate()
		{
		    if (!_limitDateFileExists) return true;
            if (DateTime.Now < this._currrentLimitStartDate || DateTime.Now > this._currrentLimitEndDate) {
                return false;
                }
			// Zero or negative remaining days fail even while the current date is inside the
			// range.
			if (this._remainUseDays < 1) {
					return false;
			}
		    return true;
		}

		/// <summary>
		/// バージョンの差分を取得する
		/// </summary>
		/// <returns>差分</returns>
		public double GetVersionDifference()
		{
			// Any nonzero difference, whether older or newer, counts as a version change in the
			// constructor and in SetLimitDateFile.
			return this._currrentVersion - this._previousVersion;
		}

        /// <summary>
        /// ドメインがYGの場合のみ、期限ファイルを作成する
        /// </summary>
        public void SetLimitDateFile()
        {
            // 残期限日数
            int remainDays;
            // First use or a version change restarts the count from the current dates, using the
            // same formula as the constructor.
            if (this._limitDateFileExists == false || this.GetVersionDifference() != 0) {
                // 期限ファイルが存在しないか、以前使用バージョンと今回バージョンが異なれば今回設定を入れる
                TimeSpan termdays = this._currrentLimitEndDate - DateTime.Now;
                // 開始日と終了日の差分
                TimeSpan tempTerm = this._currrentLimitEndDate - this._currrentLimitStartDate;
                // 調べた２つの差分の絶対値が期限の残り日数となる
                remainDays = Math.Abs(termdays.Days < tempTerm.Days ? termdays.Days : tempTerm.Days);
            } else {
                // 日付が前回使用日より未来であれば減算する
                if (DateTime.Now > this._lastUseDate &&
                    (DateTime.Now.Year != this._lastUseDate.Year ||
                     DateTime.Now.Month != this._lastUseDate.Month ||
                     DateTime.Now.Day != this._lastUseDate.Day)) {
                    // Only whole elapsed days are subtracted: a last use 1.5 days ago removes 1. A
                    // new calendar day less than 24 hours later removes none, since Days is 0.
                    TimeSpan temp = DateTime.Now - this._lastUseDate;
                    remainDays = this._remainUseDays - Math.Abs(temp.Days);
                } else {
                    // 年月日ともに等しい、あるいは未来設定の場合は前回日付をそのまま維持
                    remainDays = this._remainUseDays;
                }
            }
            // 期限ファイル名
            string limitDateFileName = Behavior.IFunctionModeSelect.GetLimitDateFileName();
            // 一時フォルダ配下にファイルを作る
            using (var fw = new FCWriter(GetProcessPath() + limitDateFileName, FileMode.Create, FileAccess.Write)) {
                // FileMode.Create overwrites any earlier file. The lines go in the order LoadFile
                // reads them, and the last-use line is always now.
                fw.WriteLine(string.Format(Res.StringResDef.tempFileInfo, Conversion.Str(this._currrentVersion)));
                fw.WriteLine(string.Format(Res.StringResDef.tempFileLimitInfo, this._currrentLimitStartDate.ToString(Res.StringResDef.libTimerFmt)));
                fw.WriteLine(string.Format(Res.StringResDef.tempFileLimitInfoEnd, this._currrentLimitEndDate.ToString(Res.StringResDef.libTimerFmt)));
                fw.WriteLine(string.Format(Res.StringResDef.tempFileUseInfoEnd, DateTime.Now.ToString(Res.StringResDef.libTimerFmt)));
                fw.WriteLine(string.Format(Res.StringResDef.tempFileRemain, remainDays));
            }
        }

        /// <summary>
        /// 期限をチェックするファイルが格納されているパス
        /// </summary>
        /// <returns></returns>
        private string GetProcessPath()
        {
            // TEMP and PATHDLL are joined with no separator, and callers append the file name
            // directly. An unset TEMP gives null, which concatenates as empty.
            return System.Environment.GetEnvironmentVariable(Res.StringResDef.environmentTEMP) + Res.StringResDef.PATHDLL;
        }

		#endregion // プライベート
	}
}
