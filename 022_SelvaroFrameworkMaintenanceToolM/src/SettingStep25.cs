/*
 * Reads a unit's standard function settings as on/off bits, writes them back, and saves or loads
 * them as text. The constructor loads an index from model codes to a function-table (FST) file.
 * GetFuncSetFileName picks the file, and ReadFuncSetTable turns it into a model whose values start
 * false. MonFuncSetValue polls four option blocks into a table keyed 768 to 1023, copies values
 * onto the given entries and keeps the full table. SetFuncSetValue needs that table: it merges
 * changes into it and writes all four blocks back. CheckCanUseNewCommand chooses which of the two
 * command formats both methods use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using Microsoft.VisualBasic;
using FW = Selvaro.Framework;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	#region クラス SettingStep25
	/// <summary>
	/// 標準機能設定
	/// </summary>
	public class SettingStep25
	{
		#region 定数
		//対象ユニットが標準機能設定FSTファイルを持っていない場合のデフォルトファイル名
		private const string FUNCSET_FILENAME_DEFAULT = "Default.FST";

		//標準機能設定-"項目通し番号"の最小値 ("項目通し番号"とは、連続した64ビットの1列リストのビット位置のこと)
		private const int FUNCSET_ITEMNO_MIN = 768;
		//標準機能設定-"オプション№"の最小値（2WAY・エアコンシステム室外）
		private const int FUNCSET_OPNO_MIN = 4;
		//標準機能設定-"オプション№"の最大値（2WAY・エアコンシステム室外）
		private const int FUNCSET_OPNO_MAX = 11;
		//標準機能設定-"オプション№"に対応した制御画面操作の列挙（2WAY・エアコンシステム室外）
		private readonly string[] FUNCSET_MONITOR_OP2 = { "01", "02", "03", "04", };
		/// <summary>
		/// Indexed together with FUNCSET_MONITOR_OP2: option block opIdx is read with the monitor
		/// code and written with the setting code at the same index.
		/// </summary>
		private readonly string[] FUNCSET_SETTING_OP2 = { "11", "12", "21", "22", };

		//標準機能設定-"オプション№"の最小値（4WAY・ビルマルチシステム室外）
		private const int FUNCSET_NEW_OPNO_MIN = 2;
		//標準機能設定-"オプション№"の最大値（4WAY・ビルマルチシステム室外）
		private const int FUNCSET_NEW_OPNO_MAX = 9;
		//標準機能設定-"オプション№"に対応した制御画面操作の列挙（4WAY・ビルマルチシステム室外）
		private readonly string[] FUNCSET_MONITOR_NEW_OP1 = { "01", "02", "03", "04", };
		/// <summary>
		/// Setting codes for the new command. Like the monitor codes, they get 0x10 ORed in for
		/// units whose attribute code is not 131, so monitor "01" is sent as "11" while setting
		/// "13" stays "13".
		/// </summary>
		private readonly string[] FUNCSET_SETTING_NEW_OP1 = { "11", "12", "13", "14", };

		#endregion

		#region フィールド

		/// <summary>標準機能設定-"機種/ユニット判別後の表示項目"</summary>
		private Dictionary<int, bool> _lastItemOnOffTbl = null;

		/// <summary>「機種」と「FSTファイル名」との対応リスト</summary>
		private Hashtable _funcSetFileNameList = null;

		/// <summary>保守Net機能パック</summary>
		private MainteToolNetLibrary _mtNetPack = null;

		/// <summary>リリースレベル</summary>
		private FuncReleaseLevel _funcReleaseLevel;

		#endregion

		#region 構築・消滅
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="mtNetPack">保守Net機能パック</param>
		/// <param name="funcReleaseLevel">リリースレベル</param>
		public SettingStep25(MainteToolNetLibrary mtNetPack, FuncReleaseLevel funcReleaseLevel)
		{
			this._mtNetPack = mtNetPack;
			this._funcReleaseLevel = funcReleaseLevel;

			// The index is read once here. If reading fails the field is null, and
			// GetFuncSetFileName retries the read on each call until it succeeds.
			this._funcSetFileNameList = this.GetFuncSetFileNameList();
		}
		#endregion

		#region メソッド

		/// <summary>
		/// 対象ユニットが標準機能設定に対応したFSTファイル名を取得します。
		/// </summary>
		/// <param name="unit">ユニット情報（室外ユニット・室内ユニットの別を判断に使用）</param>
		/// <returns>標準機能設定FSTファイル名</returns>
		public string GetFuncSetFileName(UnitAttribute unit)
		{
			string fileName = "";

			if (this._funcSetFileNameList == null)
			{
				this._funcSetFileNameList = this.GetFuncSetFileNameList();
			}

			string key;

			//索引のキーとなる機種・型番コード文字列を組み立て
			if (unit.TypeCode > 0xFF)
			{
				// Type codes above 0xFF use a three-digit last field after a dash; the others use
				// an underscore. For example, attribute 4, model 10, factory place 0x1B (masked to
				// 11), MSpec 2 and type 33 give "04_10_11_02_33", while type 300 gives
				// "04_10_11_02-300".
				key = string.Format("{0,2:D2}_{1,2:D2}_{2,2:D2}_{3,2:D2}-{4,3:D3}", unit.AttributeCode, unit.KisyuCode,
					unit.FactoryPlaceCode & 0x0F,
					unit.MSpec & 0x0F,
					unit.TypeCode);
			}
			else
			{
				key = string.Format("{0,2:D2}_{1,2:D2}_{2,2:D2}_{3,2:D2}_{4,2:D2}", unit.AttributeCode, unit.KisyuCode,
					unit.FactoryPlaceCode & 0x0F,
					unit.MSpec & 0x0F,
					unit.TypeCode);
			}

			//FSTファイル名を索引から取得
			if (this._funcSetFileNameList != null && this._funcSetFileNameList.ContainsKey(key))
			{
				// The stored value is the file name with its .FST extension, exactly as captured
				// from the index line.
				fileName = (string)this._funcSetFileNameList[key];
			}
			else
			{
				//対象機種・型番コードに対応するファイルがなければ、デフォルトを使用
				fileName = FUNCSET_FILENAME_DEFAULT;
			}
			// A missing index or an unknown key both give "Default.FST", so the result is never an
			// empty name.
			return fileName;
		}

		/// <summary>
		/// 機種との対応表「機種 FST ファイル名(ファイル名.csv)形式（ex:04 0A B001 02 033.FST）」を取り込みIndexテーブルを作成する。
		/// </summary>
		/// <returns>インデックステーブル。取り込みに失敗した場合はnullを返します。</returns>
		private Hashtable GetFuncSetFileNameList()
		{
			Hashtable indexTable = new Hashtable();
			try
			{
				using (FCReader fcr = new FCReader(ConstantsManager.FileName.FUNCSET_INDEX))
				{
					while (!fcr.EndOfStream)
					{
						string strBuf = fcr.ReadLine();
						// A line must hold two decimal fields, one hex field and two more decimal
						// fields, then a name ending in .FST. For example, "04 10 11 02 33
						// Foo.FST" gives key "04_10_11_02_33" and value "Foo.FST". Other lines are
						// skipped.
						Match mc = Regex.Match(strBuf, @"^\s*((\d+\s+){2}[0-9a-fA-F]+\s+(\d+\s+)(\d+))\s+((.+)\.FST)\s*$", RegexOptions.IgnoreCase);

						if (mc.Success)
						{
							string key = Regex.Replace(mc.Groups[1].Value, @"\s+", "_");
							// The Add below throws ArgumentException if two lines give the same
							// key. Only the three I/O-related exceptions further down are caught,
							// so that one leaves this method and also the constructor.
							string value = mc.Groups[5].Value;

							//インデクステーブルを作成
							indexTable.Add(key, value);
						}
					}
				}
			}
			catch (IOException)
			{
				// A read failure gives null rather than a partial table, which makes
				// GetFuncSetFileName fall back to the default file.
				return null;
			}
			catch (System.Security.SecurityException)
			{
				return null;
			}
			catch (UnauthorizedAccessException)
			{
				return null;
			}

			return indexTable;
		}

		/// <summary>
		/// ユニット別の機能設定表示テーブル（FSTファイル）を読み込み、
		/// 実際のユニットに照合する前の作成途中のデータモデルを生成します。
		/// </summary>
		/// <param name="fileName">標準機能設定FSTファイル名</param>
		/// <returns>設定値のデータモデル。取得に失敗した場合はnullを返します。</returns>
		public SettingStep25Model ReadFuncSetTable(string fileName)
		{
			SettingStep25Model retModel = new SettingStep25Model();
			// fileName is joined to the base path by plain concatenation, with no separator added.
			string filePath = ConstantsManager.FileName.MonitorAddressDataFilePathBase + fileName;
			// When the named file is missing, the fixed default table is read instead.
			if (!File.Exists(filePath))
			{
				//デフォルトFSTを使用
				filePath = ConstantsManager.FileName.FUNCSET_DEFAULT;
			}
			try
			{
				using (FCReader fcr = new FCReader(filePath))
				{
					//読み込みに使う正規表現では、FSTファイルの以下の制御文字を切り捨て検査してくれます。
					//半角全角のスペース, TABなどのスペース系制御文字, 半角全角の大かっこ系記号, "+"と"#"の重複する箇所
					while (!fcr.EndOfStream)
					{
						string strBuf = fcr.ReadLine();
						// Group 3 is the two-digit function number, group 4 the single
						// correspondence digit, group 5 the three-character release-level bits,
						// and group 2 the function-name text.
						Match mc = Regex.Match(strBuf, @"(#?[0-1]\s*\+?#?\s+)(#?(\d{2})\s*\+?#?\s+[^+#\[（\(]+[+#\[（\(]+)(\d{1})[+#\]）\)]\s+(#?[0-1]#*\+?[0-1]\+?#*[0-1]\s*\+?)", RegexOptions.IgnoreCase);
						// Lines that don't match the pattern are skipped, so a file with no
						// matching line gives an empty list rather than null.
						if (mc.Success)
						{
							// The function number has exactly two digits, 00 to 99. The
							// correspondence digit counts as true only when it is 1.
							int number = int.Parse(mc.Groups[3].Value);
							bool isCorrespond = (int.Parse(mc.Groups[4].Value) == 1);
							// The release-level text is passed as captured, separators included.
							// The model parses only a three-character string into flags.
							string level = mc.Groups[5].Value;
							// Group 2 keeps the number, the spacing and the opening bracket
							// characters along with the name text.
							string funcName = mc.Groups[2].Value;

							//機能設定テーブルを作る。"機能値"はいったん初期化する。
							FuncSetValueSet funcSetValue = new FuncSetValueSet(number, isCorrespond, level, funcName, false, this._funcReleaseLevel);

							//具備リストへ追加
							retModel.FuncSetValueList.Add(funcSetValue);
						}
					}
				}
			}
			catch (IOException)
			{
				// Any read failure discards the rows collected so far and returns null.
				return null;
			}
			catch (System.Security.SecurityException)
			{
				return null;
			}
			catch (UnauthorizedAccessException)
			{
				return null;
			}

			return retModel;
		}

		/// <summary>
		/// ユニットの標準機能設定に対応しているかどうかを判定します。
		/// </summary>
		/// <param name="unitAddr">ユニットアドレス</param>
		/// <param name="isSupportFuncSetting">標準機能設定に対応しているかどうか</param>
		/// <returns>処理成否</returns>
		public bool MonUnitFunc(int unitAddr, out bool isSupportFuncSetting)
		{
			//ユニット機能取得コマンドを発行
			string buf = this._mtNetPack.MonManager.Polling(ConstantsManager.Command.MONITOR_UNITFUNCTION, unitAddr, "");
			// A null or empty reply, or one not starting with the acknowledge prefix, fails the
			// call with support reported false.
			if (string.IsNullOrEmpty(buf) || !buf.StartsWith(ConstantsManager.Command.MONITOR_UNITFUNCTION_ACK))
			{
				isSupportFuncSetting = false;
				return false;
			}
			// The support byte is read from the two hex characters at 1-based positions 11 and 12
			// of the reply. For example, "4A" is 0x4A; bit 0x40 is set, so the unit is reported as
			// supporting the function.
			int data = (int)Conversion.Val("&H" + Strings.Mid(buf, FUNCSET_OPNO_MAX, 2));
			isSupportFuncSetting = ((data & 0x40) != 0);	//0x40のビットの立ち上がりを機能具備有無とする。
			return true;
		}

		/// <summary>
		/// ユニットの標準機能設定の機能値を読み込みます。
		/// </summary>
		/// <param name="unitAddr">ユニットアドレス</param>
		/// <param name="funcSetValueList">読込先機能値リストを指定してください。</param>
		/// <param name="useNewCommand">新設定認識コマンドを使用するかどうか</param>
		/// <returns>処理成否</returns>
		public bool MonFuncSetValue(int unitAddr, ref List<FuncSetValueSet> funcSetValueList, bool useNewCommand)
		{
			//機能値のみを持つテーブルを用意。
			Dictionary<int, bool> itemOnOffTbl = new Dictionary<int, bool>();

			// Both branches fill the same table: four option blocks of eight data bytes with eight
			// bits each. That gives 256 item numbers, 768 to 1023, keyed by bit position.
			if (useNewCommand)
			{
				int attrib;
				// The attribute decides whether 0x10 is ORed into the option code. SetFuncSetValue
				// makes the same choice, so reads and writes address the same blocks.
				if (131 == this._mtNetPack.UnitAttributeInfo[unitAddr].AttributeCode)
				{
					attrib = 0;	//4WAYは0x10を付加しない
				}
				else
				{
					attrib = 16;
				}
				for (int opIdx = 0; opIdx < 4; opIdx++)
				{
					//ユニット機能値モニタコマンド（新コマンド）
					string cmd = ConstantsManager.Command.MONITOR_UNITFUNCVALUE_NEW +
						(((int)Conversion.Val("&H" + this.FUNCSET_MONITOR_NEW_OP1[opIdx])) | attrib).ToString("X2");

					string buf = this._mtNetPack.MonManager.Polling(cmd, unitAddr, "");
					if (string.IsNullOrEmpty(buf) || !buf.StartsWith(ConstantsManager.Command.MONITOR_UNITFUNCVALUE_NEW_ACK))
					{
						return false;
					}

					//オプション値の最上位ビットを落として比較する
					string buf2 = buf;
					// The option byte sits at characters 4 and 5 of the reply. Its top bit is
					// cleared before comparing, so an echoed 0x91 reads as 0x11 and matches a
					// request of 0x11.
					string bufsub = ((int)Conversion.Val("&H" + buf2.Substring(4, 2)) & 0x7F).ToString("X2");
					buf2 = buf2.Remove(4, 2);
					buf2 = buf2.Insert(4, bufsub);

					// A reply echoing another option code stops the whole read with false.
					// _lastItemOnOffTbl is left unchanged on any failure.
					if (buf2.Length < 6 || buf2.Substring(4, 2) != (((int)Conversion.Val("&H" + this.FUNCSET_MONITOR_NEW_OP1[opIdx])) | attrib).ToString("X2"))
					{
						return false;
					}

					//データ部の2文字ごとのビット位置該当データ
					for (int j = FUNCSET_NEW_OPNO_MIN; j <= FUNCSET_NEW_OPNO_MAX; j++)
					{
						// Data bytes start right after the option byte: j = 2 reads 1-based
						// positions 7 and 8, and j = 9 reads 21 and 22.
						int data = (int)Conversion.Val("&H" + Strings.Mid(buf, 5 + (j - 1) * 2, 2));
						for (int k = 0; k < 8; k++)
						{
							// For example, opIdx 1, j = 3 and bit k = 2 give 768 + 64 + 8 + 2 =
							// 842. Bit 0 of the first data byte of block 0 is item 768.
							int itemIndex = FUNCSET_ITEMNO_MIN + opIdx * 8 * 8 + (j - 2) * 8 + k;
							itemOnOffTbl[itemIndex] = ((data & (1 << k)) != 0);
						}
					}
				}
			}
			else
			{
				for (int opIdx = 0; opIdx < 4; opIdx++)
				{
					//ユニット機能値モニタコマンド
					string cmd = ConstantsManager.Command.MONITOR_UNITFUNCVALUE + this.FUNCSET_MONITOR_OP2[opIdx];
					string buf = this._mtNetPack.MonManager.Polling(cmd, unitAddr, "");
					// The legacy reply must echo the monitor option code after the acknowledge
					// prefix and carry the normal-result code at characters 8 and 9.
					if (string.IsNullOrEmpty(buf) || !buf.StartsWith(ConstantsManager.Command.MONITOR_UNITFUNCVALUE_ACK + this.FUNCSET_MONITOR_OP2[opIdx]))
					{
						return false;
					}
					if (buf.Length < 10 || buf.Substring(8, 2) != ConstantsManager.Command.RES_NORMAL)
					{
						return false;
					}

					//データ部の2文字ごとのビット位置該当データ
					for (int j = FUNCSET_OPNO_MIN; j <= FUNCSET_OPNO_MAX; j++)
					{
						// Legacy data bytes start later: j = 4 reads 1-based positions 11 and 12,
						// and j = 11 reads 25 and 26. The (j - 4) offset maps them into the same
						// 768 to 1023 range as the new format.
						int data = (int)Conversion.Val("&H" + Strings.Mid(buf, 5 + (j - 1) * 2, 2));
						for (int k = 0; k < 8; k++)
						{
							int itemIndex = FUNCSET_ITEMNO_MIN + opIdx * 8 * 8 + (j - 4) * 8 + k;
							itemOnOffTbl[itemIndex] = ((data & (1 << k)) != 0);
						}
					}
				}
			}

			//モニタ結果から、「保守Net表示対象機能ＯＮ／ＯＦＦ状態テーブル」への写しを作成
			foreach (FuncSetValueSet set in funcSetValueList)
			{
				// Each entry's FunctionNumber is used directly as a key, so it must be one of the
				// item numbers filled above. The dictionary indexer throws for any other key.
				set.FunctionValue = itemOnOffTbl[set.FunctionNumber];
			}
			//保存
			this._lastItemOnOffTbl = itemOnOffTbl;

			// The saved table holds all 256 items, not only the listed ones, so SetFuncSetValue
			// can rebuild every byte of the four blocks.
			return true;
		}

		/// <summary>
		/// ユニットに変更後の機能値を書き込みます。
		/// <para>事前に取得した保守Net表示対象機能リストの値の変更にのみ作用します。</para>
		/// </summary>
		/// <param name="unitAddr">ユニットアドレス</param>
		/// <param name="valueList">変更後の機能値リストを指定してください。保守Net表示対象機能リストにマージされます。</param>
		/// <param name="useNewCommand">新設定認識コマンドを使用するかどうか</param>
		/// <returns>処理成否</returns>
		public bool SetFuncSetValue(int unitAddr, List<FuncSetValueSet> valueList, bool useNewCommand)
		{
			// Without a prior successful MonFuncSetValue there is no full bit image to write, so
			// the call fails without sending anything.
			if (this._lastItemOnOffTbl == null)
			{
				//機能値取得が事前に行われていない場合は失敗します。
				return false;
			}
			foreach (FuncSetValueSet set in valueList)
			{
				// Changes are merged before anything is sent, so the saved table keeps them even
				// if a later write fails. A number that is not already a key is added as a new
				// one.
				this._lastItemOnOffTbl[set.FunctionNumber] = set.FunctionValue;
			}

			if (useNewCommand)
			{
				int attrib;
				if (131 == this._mtNetPack.UnitAttributeInfo[unitAddr].AttributeCode)
				{
					attrib = 0;	//4WAYは0x10を付加しない
				}
				else
				{
					attrib = 16;
				}
				for (int opIdx = 0; opIdx < 4; opIdx++)
				{
					//ユニット機能値設定コマンド（新コマンド）

					StringBuilder setcmd = new StringBuilder();
					setcmd.Append(ConstantsManager.Command.SETTING_UNITFUNCVALUE_NEW);
					// The option code follows the same 0x10 rule as in MonFuncSetValue. For
					// example, "11" with attrib 16 stays 0x11.
					setcmd.Append(
						(((int)Conversion.Val("&H" + FUNCSET_SETTING_NEW_OP1[opIdx]))
						| attrib)
						.ToString("X2"));

					for (int j = FUNCSET_NEW_OPNO_MIN; j <= FUNCSET_NEW_OPNO_MAX; j++)
					{
						int data = 0x00;
						for (int k = 0; k < 8; k++)
						{
							// Bits are packed as the reverse of the read mapping. For example,
							// item 842 (opIdx 1, j = 3, k = 2) sets bit 2 of the second data byte
							// of block 1. Every key from 768 to 1023 must be present, which a
							// successful read provides.
							int itemIndex = FUNCSET_ITEMNO_MIN + opIdx * 8 * 8 + (j - FUNCSET_NEW_OPNO_MIN) * 8 + k;
							if (this._lastItemOnOffTbl[itemIndex])
							{
								data |= (1 << k);
							}
						}
						// data never exceeds 0xFF, so X2 always gives exactly two characters. For
						// example, bits 0 and 2 set give "05".
						setcmd.Append(data.ToString("X2").Substring(0, 2));
					}

					string buf = this._mtNetPack.MonManager.Polling(setcmd.ToString(), unitAddr, "");
					// Blocks are sent and acknowledged one at a time. The first failing block
					// returns false, and earlier blocks stay written on the unit.
					if (string.IsNullOrEmpty(buf) || !buf.StartsWith(ConstantsManager.Command.SETTING_UNITFUNCVALUE_NEW_ACK +
						(((int)Conversion.Val("&H" + FUNCSET_SETTING_NEW_OP1[opIdx])) | attrib).ToString("X2")))
					{
						return false;
					}

					//シーケンス部分の判定
					if (buf.Length < 8 || buf.Substring(6, 2) != ConstantsManager.Command.RES_NORMAL)
					{
						// The new-format reply carries its result code at characters 6 and 7, two
						// positions earlier than in the legacy format below.
						return false;
					}
				}
			}
			else
			{
				for (int opIdx = 0; opIdx < 4; opIdx++)
				{
					//ユニット機能値設定コマンド

					StringBuilder setcmd = new StringBuilder();
					setcmd.Append(ConstantsManager.Command.SETTING_UNITFUNCVALUE);
					setcmd.Append(FUNCSET_SETTING_OP2[opIdx]);
					// The legacy command puts the normal-result code between the option code and
					// the data bytes, followed by eight data bytes for j = 4 to 11.
					setcmd.Append(ConstantsManager.Command.RES_NORMAL);

					for (int j = FUNCSET_OPNO_MIN; j <= FUNCSET_OPNO_MAX; j++)
					{
						int data = 0x00;
						for (int k = 0; k < 8; k++)
						{
							int itemIndex = FUNCSET_ITEMNO_MIN + opIdx * 8 * 8 + (j - FUNCSET_OPNO_MIN) * 8 + k;
							if (this._lastItemOnOffTbl[itemIndex])
							{
								data |= (1 << k);
							}
						}
						setcmd.Append(data.ToString("X2").Substring(0, 2));
					}

					string buf = this._mtNetPack.MonManager.Polling(setcmd.ToString(), unitAddr, "");
					// The legacy acknowledgement is checked as in MonFuncSetValue: the echoed
					// setting code, then the result code at characters 8 and 9.
					if (string.IsNullOrEmpty(buf) || !buf.StartsWith(ConstantsManager.Command.SETTING_UNITFUNCVALUE_ACK + FUNCSET_SETTING_OP2[opIdx]))
					{
						return false;
					}
					if (buf.Length < 10 || buf.Substring(8, 2) != ConstantsManager.Command.RES_NORMAL)
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// モニタデータを書式変換して返します。
		/// </summary>
		/// <param name="unitAddr">モニタ対象のユニットアドレス</param>
		/// <param name="unitInfo">モニタ対象のユニット情報</param>
		/// <param name="monitorModel">モニタ結果の機能設定値モデル</param>
		/// <param name="isShowAll">非表示機能番号を含めて出力するかのフラグ</param>
		/// <returns>出力先ファイルパス。失敗した場合はNullを返します。</returns>
		public string OutputText(int unitAddr, UnitAttribute unitInfo, SettingStep25Model monitorModel, bool isShowAll)
		{
			//ファイル名は作成日時とする。
			DateTime createDateTime = DateTime.Now;
			// The name has one-second resolution. Two outputs within the same second target the
			// same file, and the later one overwrites it.
			string fileName = string.Format("MonitorFuncSet_{0}.txt", createDateTime.ToString("yyyyMMddHHmmss"));

			//出力先ファイルパスを設定
			string filePath = ConstantsManager.FileName.MonitorDataFilePathBase + fileName;

			//出力先ファイルに保存
			try
			{
				// This overload turns the listed I/O exceptions from the whole chain, including
				// directory creation, into a null path. Other exceptions propagate.
				this.OutputText(filePath, unitAddr, unitInfo, monitorModel, isShowAll);
			}
			catch (UnauthorizedAccessException)
			{
				filePath = null;
			}
			catch (PathTooLongException)
			{
				filePath = null;
			}
			catch (DirectoryNotFoundException)
			{
				filePath = null;
			}
			catch (IOException)
			{
				filePath = null;
			}
			return filePath;
		}

		/// <summary>
		/// モニタデータを書式変換してファイルに出力します。
		/// </summary>
		/// <param name="filePath">出力したいファイルのパス</param>
		/// <param name="unitAddr">モニタ対象のユニットアドレス</param>
		/// <param name="unitInfo">モニタ対象のユニット情報</param>
		/// <param name="monitorModel">モニタ結果の機能設定値モデル</param>
		/// <param name="isShowAll">非表示機能番号を含めて出力するかのフラグ</param>
		public void OutputText(string filePath, int unitAddr, UnitAttribute unitInfo, SettingStep25Model monitorModel, bool isShowAll)
		{
			// The directory is created first so a new output folder does not fail the write.
			// CreateDirectory does nothing if the folder already exists.
			System.IO.Directory.CreateDirectory(Path.GetDirectoryName(filePath));

			//出力先ファイルを開く
			using (StreamWriter sw = new StreamWriter(filePath, false, Encoding.GetEncoding(ConstantsManager.EncodingName.SHIFT_JIS)))
			{
				this.OutputText(sw, unitAddr, unitInfo, monitorModel, isShowAll);
			}
		}

		/// <summary>
		/// モニタデータを書式変換して出力します。
		/// </summary>
		/// <param name="writer">出力したい先のStreamWriter</param>
		/// <param name="unitAddr">モニタ対象のユニットアドレス</param>
		/// <param name="unitInfo">モニタ対象のユニット情報</param>
		/// <param name="monitorModel">モニタ結果の機能設定値モデル</param>
		/// <param name="isShowAll">非表示機能番号を含めて出力するかのフラグ</param>
		public void OutputText(StreamWriter writer, int unitAddr, UnitAttribute unitInfo, SettingStep25Model monitorModel, bool isShowAll)
		{
			StringBuilder info = new StringBuilder();
			info.Append("Unit address" + unitAddr.ToString("000") + "\t");
			// Labels are joined to values without a separator; for example, address 5 gives "Unit
			// address005".
			info.Append("Unit type" + unitInfo.AttributeName + "\t");
			info.Append("Unit name" + unitInfo.ProductBrandUnitTypeName + "\t");
			info.Append("Ptn" + " " + unitInfo.AttributeCode + "\t");
			info.Append("Mdl" + " " + unitInfo.KisyuCode + "\t");
			info.Append("Ind" + " " + unitInfo.FactoryPlaceCode + "\t");
			info.Append("Ms" + " " + unitInfo.MSpec + "\t");
			info.Append("Cap" + " " + unitInfo.TypeCode);
			writer.WriteLine(info.ToString());

			StringBuilder monitorDateStr = new StringBuilder();
			string monitorDateTime = "";
			// A null model or a missing monitoring time still writes the header, with an empty
			// date.
			if (monitorModel != null && monitorModel.MonitorDateTime.HasValue)
			{
				monitorDateTime = Common.BralefenCommon.ToDateTimeString(English.IsEnglish, monitorModel.MonitorDateTime.Value, null);
			}
			monitorDateStr.Append("Date of monitoring" + monitorDateTime);
			writer.WriteLine(monitorDateStr.ToString());
			writer.WriteLine("");

			StringBuilder col = new StringBuilder();
			col.Append("Function No." + " " + "Function name" + " " + "Value");
			writer.WriteLine(col.ToString());

			if (monitorModel != null)
			{
				foreach (FuncSetValueSet info_s in monitorModel.FuncSetValueList)
				{
					// Hidden entries, meaning those whose name is empty after release-level
					// filtering, are written only when isShowAll is set.
					if (isShowAll || info_s.IsValidFunction)
					{
						StringBuilder funcSetStr = new StringBuilder();
						// Three tab-separated columns: the number (at least two digits), the name,
						// and 1 or 0. Import accepts only two-column lines, so this layout is not
						// read back by Import.
						funcSetStr.Append(info_s.FunctionNumber.ToString("00") + "\t");
						funcSetStr.Append(info_s.FunctionName + "\t");
						funcSetStr.Append(info_s.FunctionValue ? "1" : "0");
						writer.WriteLine(funcSetStr.ToString());
					}
				}
			}
		}

		/// <summary>
		/// 新式の「ユニット機能値モニタコマンド」「ユニット機能値設定コマンド」を使用可能かを判定します。
		/// </summary>
		/// <param name="addr">ユニットアドレス</param>
		/// <returns>使用可能な場合はtrue。使用不可の場合はfalseを返します。</returns>
		public bool CheckCanUseNewCommand(int addr)
		{
			bool retVal = false;
			//ユニット属性取得コマンド要求(MONITOR_UNITATTRIBUTE)
			FW.CommunicationEngine.Mnet.SessionInfo sessInfo = Command.MnetCommandsGenerator.UnitAtrMonReq(addr);
			string buf = this._mtNetPack.MonManager.Polling(sessInfo.RequestCommand, addr);
			// A reply shorter than 18 characters counts as no support. The flag byte is read at
			// 1-based positions 17 and 18; for example, "1F" has bit 0x10 set.
			if (!string.IsNullOrEmpty(buf) && buf.Length >= 18)
			{
				string buf2 = Strings.Mid(buf, 17, 2);
				if (((int)Conversion.Val("&H" + buf2) & 0x10) != 0)	//0x10のビットの立ち上がりを新コマンド対応とする。
				{
					retVal = true;
				}
			}
			return retVal;
		}

		/// <summary>
		/// 保守Net機能値ファイルの取り込みを行います。
		/// </summary>
		/// <param name="filepath">ファイルパス</param>
		/// <param name="retModel">現在の機能値。成功したら変更結果が返却されます。</param>
		/// <returns>true:ファイル取り込み成功 false:失敗</returns>
		public bool Import(string filepath, ref SettingStep25Model retModel)
		{
			//valueのみを持つテーブルを用意。
			Dictionary<int, bool> valuetable = new Dictionary<int, bool>();
			//ファイルのロード
			try
			{
				string buf;
				using (StreamReader sr = new StreamReader(filepath, Encoding.GetEncoding(ConstantsManager.EncodingName.SHIFT_JIS)))
				{
					try
					{
						buf = sr.ReadToEnd();
					}
					finally
					{
						sr.Close();
					}
				}
				// Lines are split on Environment.NewLine and blank ones are dropped. A file with
				// other line endings therefore arrives as one line and fails the two-field check.
				string[] strList = buf.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
				foreach (var s in strList)
				{
					string[] strData = s.Split(new string[] { "\t" }, StringSplitOptions.RemoveEmptyEntries);
					// Every remaining line must have exactly two tab-separated fields, number and
					// value. The first line that doesn't fails the import and leaves the model
					// untouched.
					if (strData.Length == 2)
					{
						// Conversion.Val reads the leading number, so "842" and " 0842 " both give
						// 842. A repeated number keeps the last value read.
						int key = (int)Conversion.Val(strData[0].Trim());
						// Only "1" means on; any other text, such as "2" or "on", becomes off.
						bool value = ((strData[1].Trim() == "1") ? 1 : 0) > 0;
						valuetable[key] = value;
					}
					else
					{
						return false;
					}
				}
			}
			catch (Exception)
			{
				// Any exception while reading or parsing, including a missing file, returns false.
				return false;
			}

			// A first pass checks that every function in the model has a value in the file. The
			// model is therefore changed either completely or not at all.
			foreach (FuncSetValueSet ftInfo in retModel.FuncSetValueList)
			{
				if (!valuetable.ContainsKey(ftInfo.FunctionNumber))
				{
					return false;
				}
			}
			foreach (FuncSetValueSet ftInfo in retModel.FuncSetValueList)
			{
				// Numbers in the file that match no function are ignored.
				ftInfo.FunctionValue = valuetable[ftInfo.FunctionNumber];
			}

			return true;
		}

		/// <summary>
		/// 保守Net機能値ファイルの書き出しを行います。
		/// </summary>
		/// <param name="filepath">ファイルパス</param>
		/// <param name="monitorModel">現在の機能値</param>
		/// <returns>true:ファイル書き出し成功 false:失敗</returns>
		public bool Export(string filepath, SettingStep25Model monitorModel)
		{
			//ファイルの書き出し
			try
			{
				// Writes one "number<TAB>value" line per function, hidden ones included, which is
				// the format Import reads back. A null model gives an empty file.
				System.IO.Directory.CreateDirectory(Path.GetDirectoryName(filepath));
				//出力先ファイルを開く
				using (StreamWriter sw = new StreamWriter(filepath, false, Encoding.GetEncoding(ConstantsManager.EncodingName.SHIFT_JIS)))
				{
					if (monitorModel != null)
					{
						foreach (FuncSetValueSet info_s in monitorModel.FuncSetValueList)
						{
							StringBuilder funcSetStr = new StringBuilder();
							funcSetStr.Append(info_s.FunctionNumber.ToString("00") + "\t");
							funcSetStr.Append(info_s.FunctionValue ? "1" : "0");
							sw.WriteLine(funcSetStr.ToString());
						}
					}
				}
			}
			catch (Exception)
			{
				// Any failure, including directory creation or opening the file, returns false.
				return false;
			}

			return true;
		}

		#endregion
	}
	#endregion
}
