using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using Microsoft.VisualBasic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{

	/// <summary>
	/// HWHP 初期設定（機能ごと設定）のクラスです。FreezerInitializeSetting の基底でもあります。
	/// </summary>
	/// <remarks>
	/// The checkout lacks this class; it is written from its callers (FreezerInitializeSetting and the two
	/// unit-function downloaders) with only the members they call. Values are read and written through the
	/// digital-setting commands (MnetCommandsGenerator.DigitalSettingMon / SetDigitalSetting), one command
	/// number carrying up to three items, each item a 4-digit hex item code and a 4-digit hex value.
	/// The two tables beside the program are scrambled files (FCWriter), read with CSVLoader.LoadEncrypted:
	///  - item table "{unit key}.csv" (EXTENSION_HWHPINIT_ITEMTABLE), rows between the start/end markers:
	///    group(dec), item name, item code, min, max, step, sign(dec), place(hex), unit(hex), temperature kind(hex);
	///    the same columns as the iST table's from "item name" on, with the group in front of them.
	///  - command-number table "{unit key}_CmdNo.csv" (EXTENSION_HWHPINIT_CMDNOTABLE), one command a row:
	///    SET or MON, command number(dec), item code 1[, item code 2[, item code 3]]. A command's group is the
	///    group its first item code has in the item table. A unit has this table exactly when it can be set
	///    (CanHWHPInitializeSetting). These layouts are not in the checkout and were chosen for these callers.
	/// </remarks>
	public class HWHPInitializeSetting
	{

		#region 定数

		/// <summary>項目テーブルファイルの拡張子（ユニットキーの後ろ）</summary>
		protected const string EXTENSION_HWHPINIT_ITEMTABLE = ".csv";

		/// <summary>コマンド番号テーブルファイルの拡張子（ユニットキーの後ろ）</summary>
		protected const string EXTENSION_HWHPINIT_CMDNOTABLE = "_CmdNo.csv";

		/// <summary>コマンド番号テーブルの種別（設定）</summary>
		private const string CMDNO_KIND_SET = "SET";

		/// <summary>コマンド番号テーブルの種別（モニタ）</summary>
		private const string CMDNO_KIND_MON = "MON";

		/// <summary>
		/// 単位の表示文字列（HWHPInitializeSettingUnit の値の順）。iST テーブルの単位列の説明どおり。
		/// A constant (定数) has no unit, so it shows none.
		/// </summary>
		private static readonly string[] UNIT_STRINGS = { "FL", "M-CHO", "BAR", "A", "V", "Hz", "rpm", "kg", "", "sec", "step", "kPa", "MPa" };

		/// <summary>項目テーブルの列</summary>
		private enum ItemTableColumns
		{
			Group,				// グループ
			ItemName,			// 項目名
			ItemCode,			// 項目コード
			MinValue,			// 最小値
			MaxValue,			// 最大値
			StepValue,			// 刻み値
			Sign,				// 符号
			Place,				// 小数点
			Unit,				// 単位
			UnitConvertType,	// 温度の種類

			Count,
		}

		/// <summary>コマンド番号テーブルの列（項目コードは2つ目、3つ目が続いてもよい）</summary>
		private enum CmdNoTableColumns
		{
			Kind,				// SET / MON
			CommandNo,			// コマンド番号
			ItemCode,			// 項目コード1

			Count,
		}

		#endregion

		#region Fields

		/// <summary>保守Net機能パック</summary>
		protected MainteToolNetLibrary _mtNetPack;

		/// <summary>項目テーブル</summary>
		protected HWHPInitializeSettingItemTableModel _hwhpInitializeSettingItemTableModel;

		/// <summary>グループと項目コードの対応（読込中は Tmp に作り、成功してから入れ替える）</summary>
		protected HWHPInitializeSettingItemTableReferencer _hwhpInitializeSettingItemTableReferencer;
		protected HWHPInitializeSettingItemTableReferencer _hwhpInitializeSettingItemTableReferencerTmp;

		/// <summary>設定コマンド：グループごとのコマンド番号、コマンド番号ごとの項目コード、項目コードごとのコマンド番号</summary>
		protected HWHPInitializeSettingCommandNoTableGroupModel _setCmdNoList;
		protected HWHPInitializeSettingCommandNoTableGroupModel _setCmdNoListTmp;
		protected HWHPInitializeSettingCommandNo2ItemCodeModel _setCmdNo2ItemCode;
		protected HWHPInitializeSettingCommandNo2ItemCodeModel _setCmdNo2ItemCodeTmp;
		protected HWHPInitializeSettingItemCode2CommandNoModel _setItemCode2CmdNo;
		protected HWHPInitializeSettingItemCode2CommandNoModel _setItemCode2CmdNoTmp;

		/// <summary>モニタコマンド：同上</summary>
		protected HWHPInitializeSettingCommandNoTableGroupModel _monCmdNoList;
		protected HWHPInitializeSettingCommandNoTableGroupModel _monCmdNoListTmp;
		protected HWHPInitializeSettingCommandNo2ItemCodeModel _monCmdNo2ItemCode;
		protected HWHPInitializeSettingCommandNo2ItemCodeModel _monCmdNo2ItemCodeTmp;
		protected HWHPInitializeSettingItemCode2CommandNoModel _monItemCode2CmdNo;
		protected HWHPInitializeSettingItemCode2CommandNoModel _monItemCode2CmdNoTmp;

		#endregion

		#region constructor ... Public

		/// <summary>コンストラクタです</summary>
		public HWHPInitializeSetting(MainteToolNetLibrary mtNetPack)
		{
			_mtNetPack = mtNetPack;
		}

		#endregion

		#region method …public

		/// <summary>
		/// 指定したアドレスの機器で、初期設定が行えるかどうかを返す。
		/// </summary>
		/// <param name="address">Mnetアドレス</param>
		/// <returns>その機種のコマンド番号テーブルがある場合にのみtrue</returns>
		public bool CanHWHPInitializeSetting(int address)
		{
			return File.Exists(GetTableFilePath(address, EXTENSION_HWHPINIT_CMDNOTABLE));
		}

		/// <summary>
		/// 機種の項目テーブルとコマンド番号テーブルを読み込む。失敗したときは前の内容のまま。
		/// </summary>
		/// <param name="address">Mnetアドレス</param>
		/// <returns>成功した場合にのみtrue</returns>
		public bool LoadHWHPInitializeSettingTableFile(int address)
		{
			HWHPInitializeSettingItemTableModel loadedTable = new HWHPInitializeSettingItemTableModel();
			_hwhpInitializeSettingItemTableReferencerTmp = new HWHPInitializeSettingItemTableReferencer();
			try
			{
				CSVLoader loader = new CSVLoader();
				loader.LoadEncrypted(GetTableFilePath(address, EXTENSION_HWHPINIT_ITEMTABLE));
				foreach (string line in loader.GetCommentTrimedRows_StartToEnd())
				{
					String[] columnArray = loader.SplitByComma(line);
					if (columnArray.Length < (int)ItemTableColumns.Count) continue;

					HWHPInitializeSettingItemTableItemModel record = new HWHPInitializeSettingItemTableItemModel(
						CSVLoader.DecStrToEnum<HWHPInitialSettingGroups>(columnArray[(int)ItemTableColumns.Group], HWHPInitialSettingGroups.DriveOperationSetting),
						loader.TrimDoubleQuote(columnArray[(int)ItemTableColumns.ItemName]),
						loader.TrimDoubleQuote(columnArray[(int)ItemTableColumns.ItemCode]),
						Conversion.Val(columnArray[(int)ItemTableColumns.MinValue]),
						Conversion.Val(columnArray[(int)ItemTableColumns.MaxValue]),
						Conversion.Val(columnArray[(int)ItemTableColumns.StepValue]),
						CSVLoader.DecStrToEnum<HWHPInitializeSettingSign>(columnArray[(int)ItemTableColumns.Sign], HWHPInitializeSettingSign.Unsigned),
						CSVLoader.HexStrToEnum<HWHPInitializeSettingPlace>(columnArray[(int)ItemTableColumns.Place], HWHPInitializeSettingPlace.Integer),
						CSVLoader.HexStrToEnum<HWHPInitializeSettingUnit>(columnArray[(int)ItemTableColumns.Unit], HWHPInitializeSettingUnit.ConstValue),
						CSVLoader.HexStrToEnum<HWHPInitializeSettingUnitConvertType>(columnArray[(int)ItemTableColumns.UnitConvertType], HWHPInitializeSettingUnitConvertType.Temp_Calc));

					loadedTable[record.ItemCode] = record;
					_hwhpInitializeSettingItemTableReferencerTmp.SetGroupFromItemCode(record.ItemCode, record.Group);
					_hwhpInitializeSettingItemTableReferencerTmp.SetItemCodeFromGroup(record.Group, record.ItemCode);
				}
			}
			catch (Exception)
			{
				return false;
			}

			if (!loadHWHPItemCodeTableFile(address))
			{
				return false;
			}

			_hwhpInitializeSettingItemTableModel = loadedTable;
			_hwhpInitializeSettingItemTableReferencer = _hwhpInitializeSettingItemTableReferencerTmp;
			_setCmdNoList = _setCmdNoListTmp;
			_setCmdNo2ItemCode = _setCmdNo2ItemCodeTmp;
			_setItemCode2CmdNo = _setItemCode2CmdNoTmp;
			_monCmdNoList = _monCmdNoListTmp;
			_monCmdNo2ItemCode = _monCmdNo2ItemCodeTmp;
			_monItemCode2CmdNo = _monItemCode2CmdNoTmp;

			return true;
		}

		/// <summary>
		/// 項目テーブルから、設定値・モニタ値が空の設定データモデルを作る
		/// </summary>
		/// <param name="setting">設定データモデルを出力する</param>
		public void CreateModel(out HWHPInitializeSettingDataModel setting)
		{
			setting = new HWHPInitializeSettingDataModel();

			foreach (HWHPInitialSettingGroups group in Enum.GetValues(typeof(HWHPInitialSettingGroups)))
			{
				List<String> itemCodes = _hwhpInitializeSettingItemTableReferencer.GetItemCodesFromGroup(group);
				if (itemCodes == null) continue;

				foreach (String itemCode in itemCodes)
				{
					HWHPInitializeSettingItemTableItemModel tableItem = _hwhpInitializeSettingItemTableModel[itemCode];
					setting[itemCode] = new HWHPInitializeSettingDataItemModel(tableItem.ItemName, itemCode, null, null,
						tableItem.MinValue, tableItem.MaxValue, tableItem.StepValue);
				}
			}
		}

		/// <summary>
		/// 指定グループのモニタ対象項目を、モニタコマンドで読み込みモニタ値に入れる
		/// </summary>
		/// <param name="address">アドレス</param>
		/// <param name="group">グループ</param>
		/// <param name="setting">設定データモデル</param>
		/// <returns>通信に成功した場合にのみtrue（コマンドのないグループはtrue）</returns>
		public bool MonitorHWHPSetting(int address, HWHPInitialSettingGroups group, ref HWHPInitializeSettingDataModel setting)
		{
			List<int> commandNos = _monCmdNoList[group];
			if (commandNos == null) return true;

			int attribute = GetTargetAttribute(address);
			foreach (int commandNo in commandNos)
			{
				HWHPInitializeSettingDataModel model = setting;
				if (!_monCmdNo2ItemCode[commandNo].Any(code => model[code] != null && model[code].IsMonitorTarget)) continue;

				string resp = _mtNetPack.MonManager.Polling(MnetCommandsGenerator.DigitalSettingMon(address, attribute, commandNo).RequestCommand, address);
				List<HWHPInitializeSettingDataItemModel> itemList;
				try
				{
					// No answer or another reply throws ApplicationException.
					if (!MnetCommandsAnalyzer.DigitalSettingMonRes(resp, commandNo, attribute, out itemList)) return false;
				}
				catch (ApplicationException)
				{
					return false;
				}

				foreach (HWHPInitializeSettingDataItemModel item in itemList)
				{
					if (setting[item.ItemCode] != null) setting[item.ItemCode].MonValue = item.MonValue;
				}
			}
			return true;
		}

		/// <summary>
		/// 指定グループの設定対象項目の設定値を、設定コマンドで書き込む
		/// </summary>
		/// <param name="address">アドレス</param>
		/// <param name="group">グループ</param>
		/// <param name="setting">設定データモデル</param>
		/// <returns>通信に成功した場合にのみtrue（コマンドのないグループはtrue）</returns>
		public bool SetHWHPSetting(int address, HWHPInitialSettingGroups group, HWHPInitializeSettingDataModel setting)
		{
			List<int> commandNos = _setCmdNoList[group];
			if (commandNos == null) return true;

			int attribute = GetTargetAttribute(address);
			foreach (int commandNo in commandNos)
			{
				// Items of the command that are not setting targets go as "##" (left as they are).
				List<HWHPInitializeSettingDataItemModel> itemList = _setCmdNo2ItemCode[commandNo]
					.Select(code => setting[code]).Where(item => item != null && item.IsSettingTarget).ToList();
				if (itemList.Count == 0) continue;

				string resp = _mtNetPack.MonManager.Polling(MnetCommandsGenerator.SetDigitalSetting(address, attribute, commandNo, itemList).RequestCommand, address);
				try
				{
					if (!MnetCommandsAnalyzer.DigitalSettingSetRes(resp, commandNo)) return false;
				}
				catch (ApplicationException)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 設定データモデルをCSV形式で出力する
		/// </summary>
		/// <param name="fileName">出力ファイルパス</param>
		/// <param name="setting">設定データモデル</param>
		/// <returns>成功した場合にのみtrue</returns>
		public bool SaveHWHPInitializeSettingCSVFile(string fileName, HWHPInitializeSettingDataModel setting)
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(fileName));
				using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.GetEncoding("Shift_JIS")))
				{
					// ヘッダ（FreezerInitializeSetting.SaveSettingCSVFile の列から iST 専用の列を除いたもの）
					sw.WriteLine("項目名(単位),項目コード,設定値,モニタ値,最小値,最大値,刻み値");

					foreach (HWHPInitializeSettingDataItemModel record in setting.ItemCodeModels)
					{
						sw.WriteLine(string.Join(",", new[] {
							"\"" + String.Format("{0}({1})", record.ItemName, GetUnitString(record.ItemCode)) + "\"",
							record.ItemCode,
							TransMonitorValue(record.SetValue, record.ItemCode),
							TransMonitorValue(record.MonValue, record.ItemCode),
							TransParameterValue(record.MinValue.ToString(CultureInfo.InvariantCulture), record.ItemCode, false),
							TransParameterValue(record.MaxValue.ToString(CultureInfo.InvariantCulture), record.ItemCode, false),
							TransParameterValue(record.StepValue.ToString(CultureInfo.InvariantCulture), record.ItemCode, false) }));
					}
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// 項目の単位文字列を返す（項目テーブルにない項目は空）
		/// </summary>
		public string GetUnitString(string itemCode)
		{
			HWHPInitializeSettingItemTableItemModel item = _hwhpInitializeSettingItemTableModel[itemCode];
			return item == null ? "" : UNIT_STRINGS[(int)item.Unit];
		}

		/// <summary>
		/// ユニットの値（4桁16進）を表示値にする：符号付きなら2の補数、小数点位置で割る。
		/// </summary>
		/// <remarks>null（未モニタ）は空、AUTO など16進でない値と項目テーブルにない項目はそのまま返す。</remarks>
		public string TransMonitorValue(string value, string itemCode)
		{
			HWHPInitializeSettingItemTableItemModel item = _hwhpInitializeSettingItemTableModel[itemCode];
			int rawValue;
			if (value == null) return "";
			if (item == null || !int.TryParse(value, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out rawValue)) return value;

			if (item.Sign == HWHPInitializeSettingSign.Signed && rawValue >= 0x8000) rawValue -= 0x10000;
			return (rawValue / Math.Pow(10, (int)item.Place)).ToString("F" + (int)item.Place, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 項目テーブルの値（最小・最大・刻み）を、その項目の小数点位置の桁数で表示する。
		/// </summary>
		/// <param name="value">値（10進）</param>
		/// <param name="itemCode">項目コード</param>
		/// <param name="withUnit">単位文字列を付けるかどうか</param>
		public string TransParameterValue(string value, string itemCode, bool withUnit)
		{
			HWHPInitializeSettingItemTableItemModel item = _hwhpInitializeSettingItemTableModel[itemCode];
			string text = item == null ? value : Conversion.Val(value).ToString("F" + (int)item.Place, CultureInfo.InvariantCulture);
			return withUnit ? text + GetUnitString(itemCode) : text;
		}

		#endregion

		#region method …protected

		/// <summary>
		/// 指定アドレスの機種のテーブルファイル名（拡張子なし）：機種キー（属性・機種・工場・Mspec・形式コード）
		/// </summary>
		protected string makeFileName(int address)
		{
			return CSVLoader.GetUnitKey(_mtNetPack.UnitAttributeInfo[address]);
		}

		/// <summary>
		/// 機種のコマンド番号テーブルを読み込み、*Tmp のコマンド番号リストを作る。
		/// 各コマンドのグループは _hwhpInitializeSettingItemTableReferencerTmp で引くので、先にそれを作っておくこと。
		/// </summary>
		/// <param name="address">Mnetアドレス</param>
		/// <returns>成功した場合にのみtrue</returns>
		protected bool loadHWHPItemCodeTableFile(int address)
		{
			_setCmdNoListTmp = new HWHPInitializeSettingCommandNoTableGroupModel();
			_setCmdNo2ItemCodeTmp = new HWHPInitializeSettingCommandNo2ItemCodeModel();
			_setItemCode2CmdNoTmp = new HWHPInitializeSettingItemCode2CommandNoModel();
			_monCmdNoListTmp = new HWHPInitializeSettingCommandNoTableGroupModel();
			_monCmdNo2ItemCodeTmp = new HWHPInitializeSettingCommandNo2ItemCodeModel();
			_monItemCode2CmdNoTmp = new HWHPInitializeSettingItemCode2CommandNoModel();
			try
			{
				CSVLoader loader = new CSVLoader();
				loader.LoadEncrypted(GetTableFilePath(address, EXTENSION_HWHPINIT_CMDNOTABLE));
				foreach (string line in loader.GetCommentTrimedRows(loader.FileRows))
				{
					String[] columnArray = loader.SplitByComma(line);
					if (columnArray.Length < (int)CmdNoTableColumns.Count) continue;

					string kind = loader.TrimDoubleQuote(columnArray[(int)CmdNoTableColumns.Kind]);
					int commandNo = (int)Conversion.Val(columnArray[(int)CmdNoTableColumns.CommandNo]);
					List<String> itemCodes = columnArray.Skip((int)CmdNoTableColumns.ItemCode).Select(loader.TrimDoubleQuote).Where(code => code != "").ToList();
					if (itemCodes.Count == 0) continue;

					HWHPInitializeSettingCommandNoTableGroupModel cmdNoList;
					HWHPInitializeSettingCommandNo2ItemCodeModel cmdNo2ItemCode;
					HWHPInitializeSettingItemCode2CommandNoModel itemCode2CmdNo;
					if (kind == CMDNO_KIND_SET)
					{
						cmdNoList = _setCmdNoListTmp; cmdNo2ItemCode = _setCmdNo2ItemCodeTmp; itemCode2CmdNo = _setItemCode2CmdNoTmp;
					}
					else if (kind == CMDNO_KIND_MON)
					{
						cmdNoList = _monCmdNoListTmp; cmdNo2ItemCode = _monCmdNo2ItemCodeTmp; itemCode2CmdNo = _monItemCode2CmdNoTmp;
					}
					else
					{
						continue;
					}

					HWHPInitialSettingGroups group = _hwhpInitializeSettingItemTableReferencerTmp.GetGroupFromItemCode(itemCodes[0]);
					if (cmdNoList[group] == null) cmdNoList[group] = new List<int>();
					cmdNoList[group].Add(commandNo);
					cmdNo2ItemCode[commandNo] = itemCodes;
					foreach (String itemCode in itemCodes)
					{
						itemCode2CmdNo[itemCode] = commandNo;
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		#endregion

		#region method …private

		/// <summary>
		/// テーブルファイルのフルパス（プログラムのフォルダ）
		/// </summary>
		private string GetTableFilePath(int address, string extension)
		{
			return Path.Combine(BralefenCommon.ApplicationPath, makeFileName(address) + extension);
		}

		/// <summary>
		/// ディジタル設定コマンドの端末No(属性)：ユニットの属性コード（chosen: the checkout does not say
		/// which number the unit expects; the monitor request sends it as its function and the reply echoes it）
		/// </summary>
		private int GetTargetAttribute(int address)
		{
			return _mtNetPack.UnitAttributeInfo[address].AttributeCode;
		}

		#endregion
	}
}
