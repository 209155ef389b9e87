/*
 * Adapts the inherited initial-setting routines to one flat table of freezer items.
 * LoadSettingTableFile reads the item table, registers every item code under Group_Dummy, and
 * calls loadHWHPItemCodeTableFile. Only when that succeeds does it copy the new table, the
 * referencer and the staged command maps into the live inherited fields. CreateModel,
 * ImportSettingFile, Monitor and SetSetting all work from that committed state, so a successful
 * load has to come first. IstItemTable and its nested loader turn table CSV rows into
 * IstItemTableRecord entries keyed by item code, and the export and CSV methods write
 * SettingDataModel records back out as text.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Microsoft.VisualBasic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{

	/// <summary>
	/// フリーザー 運転動作設定他 の専用クラスモデルです。iSTが使用します。
	/// </summary>
	public class FreezerInitializeSetting : HWHPInitializeSetting
	{

		#region ダミーグループ定義

		/// <summary>
		/// 初期設定で使用している共通な設定処理を iST で使えるようにするためのダミーグループ。
		/// iST自体のモデルではグループ分けしていない。
		/// </summary>
		public readonly HWHPInitialSettingGroups Group_Dummy;

		#endregion

		#region Fields
		/// <summary>
		/// Item table committed by the last successful LoadSettingTableFile and null before it.
		/// CreateModel and ImportSettingFile both read it, so they depend on that load having run.
		/// </summary>
		private IstItemTable _istTableModel;
		#endregion

		#region constructor ... Public

		/// <summary>コンストラクタです</summary>
		public FreezerInitializeSetting(MainteToolNetLibrary mtNetPack)
			: base(mtNetPack)
		{
		}

		#endregion

		#region method …public

		/// <summary>
		/// 指定したアドレスの機器で、設定操作が行えるかどうかを返す。
		/// </summary>
		/// <param name="address">Mnetアドレス</param>
		/// <returns>設定操作が行える場合にのみtrueを返す。</returns>
		public bool CanSetting(int address)
		{
			// Delegates wholly to the base check for this address; no freezer-specific condition
			// is added.
			return CanHWHPInitializeSetting(address);
		}

		/// <summary>
		/// iST専用設定テーブルから、そのテーブルを反映した設定データモデルを作る
		/// </summary>
		/// <param name="setting">設定データモデルを出力する</param>
		public void CreateModel(out SettingDataModel setting)
		{
			// A new model is built on every call, so earlier set or monitor values are not carried
			// over. Each record starts as Convert makes it: no set or monitor value and manual
			// unchecked.
			setting = new SettingDataModel();

			foreach (IstItemTableRecord tableRecord in _istTableModel.Records)
			{
				// Records are keyed by item code, so later lookups by code, such as those made
				// while importing a setting file, find the row.
				setting[tableRecord.ItemCode] = SettingDataModelRecord.Convert(tableRecord);
			}
		}


		/// <summary>
		/// iST専用設定テーブルを読み込む
		/// さらに、読み込んだテーブルの項目コードをダミーグループに登録し、
		/// 要求コマンドを作成する際に必要となる(コマンド番号ごとの)項目コードリストを読み込む
		/// </summary>
		/// <param name="address">Mnetアドレス</param>
		/// <returns>成功した場合にのみtrue</returns>
		public bool LoadSettingTableFile(int address)
		{
			// Any exception while reading or parsing the table returns false before any field is
			// touched, so the previously committed table stays in effect.
			IstItemTable loadedTable;
			try
			{
				loadedTable = IstItemTable.Load(Path.Combine(BralefenCommon.ApplicationPath, String.Format("Setting_Unit.csv", makeFileName(address), EXTENSION_HWHPINIT_ITEMTABLE)));
			}
			catch (Exception)
			{
				return false;
			}
			
			// The referencer is built in the staging field; the live field is replaced only at the
			// end, after loadHWHPItemCodeTableFile has succeeded.
			_hwhpInitializeSettingItemTableReferencerTmp = new HWHPInitializeSettingItemTableReferencer();

			foreach ( IstItemTableRecord tableRecord in loadedTable.Records )
			{
				// Each code is mapped both ways to Group_Dummy. SetItemCodeFromGroup appends, so
				// the group's list gets one entry per table record.
				_hwhpInitializeSettingItemTableReferencerTmp.SetGroupFromItemCode(tableRecord.ItemCode,  Group_Dummy );
				_hwhpInitializeSettingItemTableReferencerTmp.SetItemCodeFromGroup(Group_Dummy, tableRecord.ItemCode);
			}

			// On failure the staged referencer is discarded, and the live table, referencer and
			// command maps keep their previous contents.
			if (!loadHWHPItemCodeTableFile(address))
			{
				return false;
			}

			// iST 設定テーブルをインスタンス化する
			_istTableModel = loadedTable;


			// The same records are also placed in a new instance of the inherited base-type table
			// field, keyed by item code.
			_hwhpInitializeSettingItemTableModel = new HWHPInitializeSettingItemTableModel();
			foreach (IstItemTableRecord tableRecord in _istTableModel.Records)
			{
				_hwhpInitializeSettingItemTableModel[ tableRecord.ItemCode ] = tableRecord;
			}

			// 内部でnewしたインスタンスをフィールドのリファレンスにコピーする
			_hwhpInitializeSettingItemTableReferencer = _hwhpInitializeSettingItemTableReferencerTmp;
			// The six command maps are swapped in together with the referencer, so the live fields
			// all come from the same load.
			_setCmdNoList = _setCmdNoListTmp;
			_setCmdNo2ItemCode = _setCmdNo2ItemCodeTmp;
			_setItemCode2CmdNo = _setItemCode2CmdNoTmp;
			_monCmdNoList = _monCmdNoListTmp;
			_monCmdNo2ItemCode = _monCmdNo2ItemCodeTmp;
			_monItemCode2CmdNo = _monItemCode2CmdNoTmp;

			return true;
		}

		/// <summary>
		/// 指定した空調制御ファイルをインポートする
		/// </summary>
		/// <param name="filePath">空調制御ファイルの絶対パス</param>
		/// <param name="lastSetting">開いた時点での設定データモデル</param>
		/// <param name="newSetting">ファイルデータを反映した設定データモデルを出力する</param>
		/// <returns>成功した場合にのみtrue</returns>
		public bool ImportSettingFile(String filePath, SettingDataModel lastSetting, ref SettingDataModel newSetting)
		{
			try
			{
				// Load writes into newSetting itself through its indexer. If an exception stops it
				// partway, the rows already written stay in newSetting while false is returned.
				newSetting.Load(filePath, lastSetting, _istTableModel);
			}
			catch ( Exception )
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 指定した設定データモデルを空調制御ファイルにエクスポートする
		/// </summary>
		/// <param name="filePath">空調制御ファイルの絶対パス</param>
		/// <param name="setting">設定データモデル</param>
		/// <returns>成功した場合にのみtrue</returns>
		public bool ExportSettingFile(String filePath, SettingDataModel setting)
		{
			try
			{
				// Save creates the folder and overwrites any existing file; any exception it
				// throws is turned into false here.
				setting.Save(filePath);
			}
			catch ( Exception )
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 指定した設定データモデルをCSV形式(空調制御設定のPC表示の中で)で出力する機能
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="setting"></param>
		/// <returns></returns>
		public bool SaveSettingCSVFile(string fileName, SettingDataModel setting)
		{
			string line;
			List<string> list;

			try
			{
				// The folder is created first so a report can go to a new path. Any I/O or
				// encoding exception ends in false.
				Directory.CreateDirectory(Path.GetDirectoryName(fileName));
				// Shift_JIS output with one header row, then one row per record in the order
				// Records yields them; an existing file is overwritten.
				using( StreamWriter sw = new StreamWriter(fileName, false, Encoding.GetEncoding("Shift_JIS")) )
				{

					// ヘッダ
					line = "個別設定,項目名(単位),項目コード,横シーケンスセット,手動設定切替,設定値,モニタ値,最小値,最大値,刻み値";
					sw.WriteLine(line);

					// 本体
					foreach ( SettingDataModelRecord record in setting.Records )
					{
						list = new List<string>();

						list.Add(record.AllOrIndividual);
						// Name and unit are quoted as one field so that a comma inside either does
						// not shift the later columns. For example, name X with unit text kPa
						// becomes "X(kPa)".
						list.Add("\"" + String.Format("{0}({1})", record.ItemName, GetUnitString(record.ItemCode)) + "\"");
						list.Add(record.ItemCode);
						list.Add(record.SlideSW);
						list.Add(record.IsManualChecked ? "1" : "0");
						// Automatic items (manual-capable but unchecked) get an empty set-value
						// column. All others go through TransMonitorValue, the same conversion
						// used for the monitor column.
						list.Add(record.IsAuto ? "" : TransMonitorValue(record.SetValue, record.ItemCode));
						list.Add(TransMonitorValue(record.MonValue, record.ItemCode));
						// Min, max and step start from the double's ToString text and go through
						// TransParameterValue with its third argument false.
						list.Add(TransParameterValue(record.MinValue.ToString(), record.ItemCode, false));
						list.Add(TransParameterValue(record.MaxValue.ToString(), record.ItemCode, false));
						list.Add(TransParameterValue(record.StepValue.ToString(), record.ItemCode, false));

						line = string.Join(",", list.ToArray());
						sw.WriteLine(line);
					}
				}
				return true;
			}
			catch ( Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// 機能ごと設定テーブルの個々の項目値について、引数で渡された対応テーブルを使用してモニタを要求する
		/// </summary>
		/// <param name="address">アドレス</param>
		/// <param name="settingModel">設定データモデル</param>
		/// <returns>通信に成功した場合にのみtrue</returns>
		public bool Monitor(int address, ref SettingDataModel settingModel)
		{
			// C# requires a ref argument to have exactly the parameter's type, hence the base-type
			// local. If the callee replaces the reference, settingModel does not see it; only
			// changes made to the shared object reach the caller.
			HWHPInitializeSettingDataModel dtTemporary = settingModel;	// refが効かないのでテンポラリを使用
			return MonitorHWHPSetting(address, Group_Dummy, ref dtTemporary);
		}

		/// <summary>
		/// 機能ごと設定テーブルの個々の項目値について、引数で渡された対応テーブルを使用して設定する
		/// </summary>
		/// <param name="address">アドレス</param>
		/// <param name="settingModel">設定データモデル</param>
		/// <returns>通信に成功した場合にのみtrue</returns>
		public bool SetSetting(int address, SettingDataModel settingModel)
		{
			// Group_Dummy holds every item code registered by LoadSettingTableFile, so the request
			// covers the whole freezer table.
			return SetHWHPSetting(address, Group_Dummy, settingModel);
		}

		#endregion
	}


	/// <summary>
	/// iST専用の設定テーブルモデルです
	/// </summary>
	[Serializable]
	public class IstItemTable : HWHPInitializeSettingItemTableModel
	{
		#region Properties ...

		/// <summary>
		/// 設定ファイルレコード一覧を返します
		/// </summary>
		public IEnumerable<IstItemTableRecord> Records
		{
			// Filters the shared base dictionary to IstItemTableRecord values; entries of the
			// plain base item type added through the base indexer are skipped.
			get { return _tableDic.Values.OfType<IstItemTableRecord>();}
		}

		#endregion

		#region indexer|Public...
		/// <summary>
		/// iST専用設定テーブルの項目を取得または設定します
		/// </summary>
		/// <param name="itemCode"></param>
		/// <returns></returns>
		public new IstItemTableRecord this[String itemCode]
		{
			get
			{
				// An unknown code returns null instead of throwing KeyNotFoundException.
				if ( !_tableDic.ContainsKey(itemCode) ) return null;

				return (IstItemTableRecord)_tableDic[itemCode];
			}
			set
			{
				// Hides the base indexer. Storing through this one always puts an
				// IstItemTableRecord into the shared dictionary, and the cast is only a reference
				// conversion.
				_tableDic[itemCode] = (HWHPInitializeSettingItemTableItemModel)value;
			}
		}
		#endregion

		#region method …static

		/// <summary>
		/// 指定したパスのiST専用設定テーブルファイルを読み込む
		/// </summary>
		/// <param name="path">ファイルフルパス</param>
		/// <returns>読み込んだiST専用設定テーブル</returns>
		internal static IstItemTable Load(String path)
		{
			// A new loader per call means no row data is shared between loads.
			ISTfileLoader loader = new ISTfileLoader();
			return loader.Load(path);
		}
		#endregion

		/// <summary>
		/// iST専用設定テーブルファイルの読み込みクラスです
		/// </summary>
		private class ISTfileLoader : CSVLoader
		{
			/// <summary>
			/// Column order of a table row. Count is 12, the minimum number of fields a row needs.
			/// </summary>
			internal enum Columns
			{
				AllOrIndividual,	// 全台
				ItemName,			// 項目名(単位)
				ItemCode,			// 項目コード
				SlideSW,			// 横シーケンスセット
				Manual,				// 手動化
				MinValue,			// 最小値
				MaxValue,			// 最大値
				StepValue,			// 刻み値
				Sign,				// 符号（0:符号付、1:符号無し）
				Place,				// 小数点（0:整数  、1:小数点1  、2:小数点2）
				Unit,				// 単位（00:FL   、01:M-CHO、02:BAR、03:A、04:V、05:Hz、06:rpm、07:kg、08:定数、09:sec、0A:step、0B:kPa、0C:MPa）
				UnitConvertType,	// 温度の種類（温度計算単位の使い分け：ストア係数[20]用 温度計算あり、全般用 温度計算あり、つまみ値用 温度計算なし）

				Count,
			}

			internal IstItemTable Load(String path)
			{
				IstItemTable table = new IstItemTable();

				// The table goes through LoadEncrypted, unlike setting files, which are read as
				// plain Shift_JIS.
				LoadEncrypted(path);
				foreach ( string line in GetCommentTrimedRows_StartToEnd(FileRows) )
				{
					String[] columnArray = SplitByComma(line);

					// Rows with fewer than 12 fields are skipped without error; fields past the
					// twelfth are ignored.
					if ( columnArray.Length >= (int)Columns.Count )
					{
						string strItemName = TrimDoubleQuote(columnArray[(int)Columns.ItemName]);
						string strItemCode = TrimDoubleQuote(columnArray[(int)Columns.ItemCode]);
						// Conversion.Val reads the leading number and gives 0 for blank or
						// non-numeric text, so an empty min column becomes 0 and "12abc" becomes
						// 12.
						double dblMinValue = Conversion.Val(columnArray[(int)Columns.MinValue]);
						double dblMaxValue = Conversion.Val(columnArray[(int)Columns.MaxValue]);
						double dblStepValue = Conversion.Val(columnArray[(int)Columns.StepValue]);
						// Sign goes through the decimal helper, while Place, Unit and
						// UnitConvertType go through the hex helper, matching two-digit unit codes
						// such as 0A and 0B.
						HWHPInitializeSettingSign sign = DecStrToEnum<HWHPInitializeSettingSign>(columnArray[(int)Columns.Sign], HWHPInitializeSettingSign.Unsigned);
						HWHPInitializeSettingPlace place = HexStrToEnum<HWHPInitializeSettingPlace>(columnArray[(int)Columns.Place], HWHPInitializeSettingPlace.Integer);
						HWHPInitializeSettingUnit unit = HexStrToEnum<HWHPInitializeSettingUnit>(columnArray[(int)Columns.Unit], HWHPInitializeSettingUnit.ConstValue);
						HWHPInitializeSettingUnitConvertType unitConvertType = HexStrToEnum<HWHPInitializeSettingUnitConvertType>(columnArray[(int)Columns.UnitConvertType], HWHPInitializeSettingUnitConvertType.Temp_Calc);


						IstItemTableRecord record = new IstItemTableRecord(strItemName,
																	strItemCode,
																	dblMinValue,
																	dblMaxValue,
																	dblStepValue,
																	sign,
																	place,
																	unit,
																	unitConvertType);

						// These three columns are not constructor arguments and are set
						// afterwards. Manual becomes true only for the exact text 1.
						record.AllOrIndividual = TrimDoubleQuote(columnArray[(int)Columns.AllOrIndividual]);
						record.SlideSW = TrimDoubleQuote(columnArray[(int)Columns.SlideSW]);
						record.CanChangeManual = TrimDoubleQuote(columnArray[(int)Columns.Manual]) == "1";

						// A later row with the same item code replaces the earlier one.
						table[record.ItemCode] = record;
					}
				}

				return table;
			}
		}
	}

	/// <summary>
	/// iST専用の設定テーブルのアイテムモデルです
	/// </summary>
	[Serializable]
	public class IstItemTableRecord : HWHPInitializeSettingItemTableItemModel
	{
		#region Properties ...

		/// <summary>
		/// 全台を取得または設定する
		/// </summary>
		public string AllOrIndividual { get; set; }

		/// <summary>
		/// 横シーケンスセットを取得または設定する
		/// </summary>
		public string SlideSW { get; set; }

		/// <summary>
		/// 手動化を取得または設定する
		/// </summary>
		public bool CanChangeManual { get; set; }

		#endregion


		#region constructor|Public...

		/// <summary>
		/// iST専用設定テーブルのアイテムモデルを作る
		/// </summary>
		/// <param name="itemName">アイテム名</param>
		/// <param name="itemCode">アイテムコード</param>
		/// <param name="minValue">最小動作可能値</param>
		/// <param name="maxValue">最大動作可能値</param>
		/// <param name="stepValue">変化ステップ</param>
		/// <param name="sign">符号</param>
		/// <param name="place">小数点位置</param>
		/// <param name="unit">単位</param>
		/// <param name="unitConvertType">温度の種類</param>
		internal IstItemTableRecord(String itemName, String itemCode, Double minValue, Double maxValue, Double stepValue,
											HWHPInitializeSettingSign sign, HWHPInitializeSettingPlace place, HWHPInitializeSettingUnit unit, HWHPInitializeSettingUnitConvertType unitConvertType)
			: base(HWHPInitialSettingGroups.SystemSetting, itemName, itemCode, minValue, maxValue, stepValue, sign, place, unit, unitConvertType)
		{

		}
		#endregion
	}
}
