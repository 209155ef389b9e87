/*
 * Loads an IO setting table from a comma-separated file into a static list of IOSettingModel rows.
 * It also turns raw values into display strings and unit labels. The constructor builds the name
 * dictionaries, creates the shared display converter from the library's display type, and then
 * reads the table. SetSoftwareVersion later rereads the file and keeps only rows whose version
 * range matches. TransUnit and GetUnitString depend on that static converter and on the
 * dictionaries, and all of this state is static, so each new instance replaces what earlier ones
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.VisualBasic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC
{
	public class AHCIOSettingTable
	{
		#region 定義
		// 単位用文字列
		public static readonly string UNIT_STR_TEMP_CELSIUS = Convert.ToChar(176).ToString() + "C";		// 温度単位（℃）
		public static readonly string UNIT_STR_TEMP_FAHRENHEIT = Convert.ToChar(176).ToString() + "F";	// 温度単位（°F）
		public static readonly string UNIT_STR_PERCENT = "%";											// 割合％
		public static readonly string UNIT_STR_PRESSURE_METER = "kPa";									// 圧力単位（メートル法）
		public static readonly string UNIT_STR_PRESSURE_YARDPOUND = "psi";								// 圧力単位（ヤードポンド法）
		public static readonly string UNIT_STR_AIRFLOW = "m3/h";										// 風量（m3/h）
		public static readonly string UNIT_STR_GASCONTENT = "kg";										// ガス内容量（kg）
		public static readonly string UNIT_STR_FREQUENCY = "rps";										// 周波数（rps）
		#endregion
		#region プロパティ
		/// <summary>
		/// May be null, in which case the constructor leaves the display converter as it was.
		/// </summary>
		protected MainteToolNetLibrary MTNetPack { get; set; }
		/// <summary>
		/// 表示データ（IO設定表）
		/// </summary>
		public static List<IOSettingModel> IOSettingTable { get; private set; }
		/// <summary>
		/// 風量名称
		/// </summary>
		private static Dictionary<int, string> WindSpeedNamesDictionary { get; set; }
		/// <summary>
		/// オン/オフ名称
		/// </summary>
		private static Dictionary<int, string> ONOFFNamesDictionary { get; set; }
		/// <summary>
		/// モード名称
		/// </summary>
		private static Dictionary<int, string> ModeNamesDictionary { get; set; }
		#endregion

		#region メソッド
		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="mtNetPack"></param>
		public AHCIOSettingTable(MainteToolNetLibrary mtNetPack)
		{
			this.MTNetPack = mtNetPack;
			// The dictionaries are static, so every construction rebuilds them for all callers.
			this.createDictionary();

			// 表示データ変換オブジェクト作成
			if (this.MTNetPack != null)
			{
				// The converter is shared by every static method; with a null library it stays
				// null or keeps a previous instance.
				AHCIOSettingTable.TrsDispData = new TrsDispDataMethod(this.MTNetPack.ValueDispType);
			}

			// IO設定表読込
			AHCIOSettingTable.IOSettingTable = AHCIOSettingTable.readIOSettingTable();
		}
		#endregion

		#region パブリックメソッド
		/// <summary>
		/// ソフトウェアバージョンを設定します。
		/// </summary>
		/// <param name="softwareVersion">ソフトウェアバージョン</param>
		public static void SetSoftwareVersion(string softwareVersion)
		{
			// Rereads the file instead of filtering the current list, so a later call with another
			// version is not narrowed by an earlier one. A version that does not parse is matched
			// as 0.
			AHCIOSettingTable.IOSettingTable = AHCIOSettingTable.readIOSettingTable().FindAll(x => x.IsAvailableSoftwareVersion(softwareVersion));
		}
		/// <summary>
		/// データを変換
		/// </summary>
		/// <param name="value"></param>
		/// <param name="unitCode"></param>
		/// <param name="unitConvertType"></param>
		/// <returns></returns>
		public static string TransUnit(string value, UnitCode unitCode, TempUnitConvertType unitConvertType)
		{
			// Also the result when any step throws, because the catch below swallows the
			// exception.
			string retString = "";
			// Passed by ref to the converter, but its value is never read here.
			bool ndFlag = false;	// 未使用

			try
			{
				switch (unitCode)
				{
					case UnitCode.Temperature:		// 温度 ℃/°F
						// 温度変換タイプに応じて、計算式、または温度テーブルから温度を取得
						if (unitConvertType == TempUnitConvertType.Temp_Table)
						{
							// Any convert type other than Temp_Table or Temp_Calc leaves the
							// result empty.
							retString = TrsDispData.TrsDispData(value, DataType.Cn_gd_typ_temp, ref ndFlag);
						}
						else if (unitConvertType == TempUnitConvertType.Temp_Calc)
						{
							retString = TrsDispData.TrsDispData(value, DataType.Cn_gd_typ_temp_v, ref ndFlag);
						}
						break;
					case UnitCode.Percent:			// 割合 ％
						retString = TrsDispData.TrsDispData(value, DataType.Cn_gd_typ_per, ref ndFlag);
						break;
					case UnitCode.Pressure:			// 圧力 MPa/psi
						retString = TrsDispData.TrsDispData(value, DataType.Cn_gd_typ_pre, ref ndFlag);
						// The yard-pound branch re-reads the text the converter has just produced.
						if (TrsDispData.YardPoundPressureFlag == true)
						{
							// ヤードポンド圧力の場合
							Single[] temp_f = new Single[1];
							// Divides by 0.4536 and multiplies by 2.54² (6.4516). For example,
							// "100" gives 100 / 0.4536 * 6.4516 ≈ 1422.3.
							temp_f[0] = (float)Conversion.Val(retString) / 0.4536f * (float)System.Math.Pow((float)2.54, 2);
							// F1 rounds to one decimal place, so 1422.31 becomes "1422.3".
							retString = string.Format("{0:F1}", temp_f[0]);		// 小数第1位まで、四捨五入した値を文字列変換
						}
						break;
					case UnitCode.Airflow:			// 風量
						// Airflow bypasses the converter. The raw value is cut to an integer and
						// multiplied by 10, so "150" shows as "1,500" (the separator follows the
						// current culture).
						int airFlowData = (int)(Conversion.Val(value));
						retString = string.Format("{0:#,0}", airFlowData * 10);
						break;
					case UnitCode.GasContent:		// ガス内容量 kg
						// Gas content uses the same data type as Percent.
						retString = TrsDispData.TrsDispData(value, DataType.Cn_gd_typ_per, ref ndFlag);
						break;
					case UnitCode.WindSpeed:		// 風量
						retString = TrsDispData.TrsDispData(value, DataType.Cn_gd_typ_status, ref ndFlag);
						// Val reads the leading number of the converted text; text that is not
						// numeric gives 0.
						int windSpeed = (int)(Conversion.Val(retString));
						// Values above 7 are clamped to 7, so they show the top name. Negative
						// values have no key and fall to the marker.
						if (windSpeed > 7)
						{
							windSpeed = 7;
						}
						if (WindSpeedNamesDictionary.ContainsKey(windSpeed))
						{
							retString = WindSpeedNamesDictionary[windSpeed];
						}
						else
						{
							// Marker for a value that has no name.
							retString = "■";
						}
						break;
					case UnitCode.Frequency:		// 周波数 rps
						// Frequency also uses the percent data type.
						retString = TrsDispData.TrsDispData(value, DataType.Cn_gd_typ_per, ref ndFlag);
						break;
					case UnitCode.ConstValueWithSign:		// 数値-符号
						// Signed values reuse the pressure data type.
						retString = TrsDispData.TrsDispData(value, DataType.Cn_gd_typ_pre, ref ndFlag);
						break;
					case UnitCode.ConstValue:		// 数値
						retString = TrsDispData.TrsDispData(value, DataType.Cn_gd_typ_per, ref ndFlag);
						break;
					
					case UnitCode.OnOff:			// オン/オフ
						retString = TrsDispData.TrsDispData(value, DataType.Cn_gd_typ_status, ref ndFlag);
						// Only 0 and 1 have names; any other value shows the marker.
						int isOnOff = (int)(Conversion.Val(retString));
						if (ONOFFNamesDictionary.ContainsKey(isOnOff))
						{
							retString = ONOFFNamesDictionary[isOnOff];
						}
						else
						{
							retString = "■";
						}
						break;
					
					case UnitCode.Mode:				// モード
						retString = TrsDispData.TrsDispData(value, DataType.Cn_gd_typ_status, ref ndFlag);
						// Val reads the text as decimal, so the key 0x0D matches the text "13".
						int mode = (int)(Conversion.Val(retString));
						if (ModeNamesDictionary.ContainsKey(mode))
						{
							retString = ModeNamesDictionary[mode];
						}
						else
						{
							retString = "■";
						}
						break;
					
					default:						// 上記以外
						// Unknown unit codes are converted with no unit type.
						retString = TrsDispData.TrsDispData(value, DataType.Cn_gd_typ_none, ref ndFlag);
						break;
				}
			}
			catch (Exception)
			{
			}

			return retString;
		}
		/// <summary>
		/// 単位情報の文字列を取得
		/// </summary>
		/// <param name="unitCode"></param>
		/// <returns></returns>
		public static string GetUnitString(UnitCode unitCode)
		{
			// Returns the unit in square brackets, or an empty string when the code has no unit.
			string retValue = "";

			switch (unitCode)
			{
				case UnitCode.Temperature:		// 温度 ℃/°F
					// Temperature follows YardPoundFlag, while pressure follows the separate
					// YardPoundPressureFlag.
					retValue = string.Format("[{0}]", (TrsDispData.YardPoundFlag == false ? UNIT_STR_TEMP_CELSIUS : UNIT_STR_TEMP_FAHRENHEIT));
					break;
				case UnitCode.Percent:			// 割合 ％
					retValue = string.Format("[{0}]", UNIT_STR_PERCENT);
					break;
				case UnitCode.Pressure:			// 圧力 MPa/psi
					retValue = string.Format("[{0}]", (TrsDispData.YardPoundPressureFlag == false ? UNIT_STR_PRESSURE_METER : UNIT_STR_PRESSURE_YARDPOUND));
					break;
				case UnitCode.Airflow:			// 風量 m3/h
					retValue = string.Format("[{0}]", UNIT_STR_AIRFLOW);
					break;
				case UnitCode.GasContent:		// ガス内容量 kg
					retValue = string.Format("[{0}]", UNIT_STR_GASCONTENT);
					break;
				case UnitCode.Frequency:		// 周波数 rps
					retValue = string.Format("[{0}]", UNIT_STR_FREQUENCY);
					break;
				
				case UnitCode.WindSpeed:		// 風量
				case UnitCode.OnOff:			// オン/オフ
				case UnitCode.Mode:				// モード
					// Codes whose values are shown as names have no unit label.
					retValue = "";
					break;
				
				case UnitCode.ConstValueWithSign:		// [数値-符号]のデータ
				case UnitCode.ConstValue:				// [数値]のデータ
				default:							// 上記以外
					retValue = "";
					break;
			}

			return retValue;
		}
		#endregion

		#region プライベートメソッド
		/// <summary>
		/// IO設定表を読込む
		/// </summary>
		/// <returns>IOSettingModelのリスト</returns>
		private static List<IOSettingModel> readIOSettingTable()
		{
			// Stays empty if the file is missing or has no usable lines.
			List<IOSettingModel> retList = new List<IOSettingModel>();
			try
			{
				// The file name comes from the library constant and is placed under the table
				// directory.
				string IO_SETTING_TABLE = Path.Combine(BralefenFile.TableDirectory, MainteToolNetLibrary.CNA_IO_SETTING_TABLE);
				if (!File.Exists(IO_SETTING_TABLE))
				{
					// A missing file is not an error; the table simply becomes empty.
					return retList;
				}

				using (FCReader reader = new FCReader(IO_SETTING_TABLE))
				{
					while (!reader.EndOfStream)
					{
						// Asks for 6 comma-separated fields per line and passes the library's
						// comment sign; a null result means the line is skipped.
						string[] recode = BralefenFile.GetReadLine(reader.ReadLine(), (int)Column.Count, ',', true,MainteToolNetLibrary.COMMENT_SIGN_RECORD);
						if (recode != null)
						{
							// Type and UnitConvertType are parsed as decimal, while Code and
							// UnitCode are parsed as hexadecimal, so a unit column of "11" gives
							// 17 (Temperature). A bad number throws FormatException, which leaves
							// the table unchanged.
							IOSettingModel model = new IOSettingModel();
							// 種別
							model.Type = (IOType)Int32.Parse(recode[(int)Column.Type]);
							// コード
							model.Code = Int32.Parse(recode[(int)Column.Code], System.Globalization.NumberStyles.AllowHexSpecifier);
							// 数値名
							model.Name = recode[(int)Column.Name].Replace(MainteToolNetLibrary.NL_SIGNAL, "");
							// 単位
							model.UnitCode = (UnitCode)Int32.Parse(recode[(int)Column.UnitCode], System.Globalization.NumberStyles.AllowHexSpecifier);
							// 温度テーブルのデータ使用
							model.UnitConvertType = (TempUnitConvertType)Int32.Parse(recode[(int)Column.UnitConvertType]);
							// ソフトウェアバージョン範囲
							model.SoftwareVersionRange = recode[(int)Column.SoftwareVersionRange];

							retList.Add(model);
						}
					}
				}
			}
			catch (Exception)
			{
				// Rethrows without changing the stack trace, so parse errors reach the
				// constructor's or SetSoftwareVersion's caller.
				throw;
			}

			return retList;
		}

		/// <summary>
		/// キー変数、ディクショナリ作成
		/// </summary>
		private void createDictionary()
		{
			/* --風向風量制御カタログ 30-7.5.1-- */
			WindSpeedNamesDictionary = new Dictionary<int, string>();
			// Keys 0 to 7 match the clamp in TransUnit, and neighbouring levels share some names.
			WindSpeedNamesDictionary.Add(0, "停止");
			WindSpeedNamesDictionary.Add(1, "微弱");
			WindSpeedNamesDictionary.Add(2, "微弱");
			WindSpeedNamesDictionary.Add(3, "弱");
			WindSpeedNamesDictionary.Add(4, "弱");
			WindSpeedNamesDictionary.Add(5, "中強");
			WindSpeedNamesDictionary.Add(6, "強");
			WindSpeedNamesDictionary.Add(7, "強強");

			ONOFFNamesDictionary = new Dictionary<int, string>();
			// Only 0 and 1 are named.
			ONOFFNamesDictionary.Add(0, "オフ");
			ONOFFNamesDictionary.Add(1, "オン"); 
			
			ModeNamesDictionary = new Dictionary<int, string>();
			// Keys are hexadecimal mode codes; dehumidify and cooling each appear under two codes.
			ModeNamesDictionary.Add(0x02, "暖房");
			ModeNamesDictionary.Add(0x07, "除湿");
			ModeNamesDictionary.Add(0x08, "冷房");
			ModeNamesDictionary.Add(0x0D, "送風");
			ModeNamesDictionary.Add(0x0E, "待機");
			ModeNamesDictionary.Add(0x0F, "ソフトドライ");
			ModeNamesDictionary.Add(0x20, "ｵﾌﾟｼｮﾝ");
			ModeNamesDictionary.Add(0x90, "除湿");
			ModeNamesDictionary.Add(0x91, "除湿自動");
			ModeNamesDictionary.Add(0x92, "除湿高温");
			ModeNamesDictionary.Add(0x93, "除湿高顕熱");
			ModeNamesDictionary.Add(0x94, "冷房");
		}

		/// <summary>
		/// ファイルのカラム番号
		/// </summary>
		private enum Column
		{
			/// <summary>
			/// 種別
			/// </summary>
			Type = 0,
			/// <summary>
			/// コード
			/// </summary>
			Code = 1,
			/// <summary>
			/// 数値名
			/// </summary>
			Name = 2,
			/// <summary>
			/// 単位
			/// </summary>
			UnitCode = 3,
			/// <summary>
			/// 温度テーブルのデータ使用
			/// </summary>
			UnitConvertType = 4,
			/// <summary>
			/// ソフトウェアバージョン範囲
			/// </summary>
			SoftwareVersionRange = 5,

			/// <summary>
			/// Not a column: it is the field count passed to GetReadLine.
			/// </summary>
			Count = 6
		};
		#endregion
		#endregion

		#region IOSettingTable
		/// <summary>
		/// Marked serializable so that rows can be serialized.
		/// </summary>
		[Serializable]
		public class IOSettingModel
		{
		#region プロパティ
			/// <summary>
			/// I/O種別
			/// </summary>
			public IOType Type { get; set; }
			/// <summary>
			/// コード
			/// </summary>
			public int Code { get; set; }
			/// <summary>
			/// 数値名
			/// </summary>
			public string Name { get; set; }
			/// <summary>
			/// 単位
			/// </summary>
			public UnitCode UnitCode { get; set; }
			/// <summary>
			/// 温度テーブルのデータ使用
			/// </summary>
			public TempUnitConvertType UnitConvertType { get; set; }
			/// <summary>
			/// ソフトウェアバージョン範囲
			/// </summary>
			public string SoftwareVersionRange { get; set; }
		#endregion

		#region パブリックメソッド
			/// <summary>
			/// 指定したソフトウェアバージョンが、available属性に対応しているかを確認します。
			/// </summary>
			/// <param name="softwareVersion"></param>
			/// <returns></returns>
			public bool IsAvailableSoftwareVersion(string softwareVersion)
			{
				// Stays 0 when the version text does not parse.
				int swVerNum = 0;
				Int32.TryParse(softwareVersion, out swVerNum);
				int begin, end;
				// The range check is delegated to AHCCommon.IsMatchBeginEnd; the parsed begin and
				// end are discarded.
				return AHCCommon.IsMatchBeginEnd(swVerNum, this.SoftwareVersionRange, out begin, out end);
			}
		#endregion
		}
		#endregion

		#region 定数定義
		/// <summary>
		/// I/O種別
		/// </summary>
		public enum IOType
		{
			/// <summary>
			/// The values match the decimal Type column of the file.
			/// </summary>
			DIEI = 0,			//デジタル入力
			AI = 1,				//アナログ入力
			DOEO = 2,			//デジタル出力
			AO = 3				//アナログ出力
		}
		/// <summary>
		/// I/O use属性
		/// </summary>
		public enum IOUse
		{
			NotUse = 0,				//使用しない
			Use = 1					//使用する
		}
		/// <summary>
		/// 温度テーブルのデータ使用
		/// </summary>
		public enum TempUnitConvertType
		{
			/// <summary>
			/// Selects between the Cn_gd_typ_temp_v type (calc) and Cn_gd_typ_temp (table) in
			/// TransUnit.
			/// </summary>
			Temp_Calc = 0,			//温度変換計算
			Temp_Table = 1			//温度テーブルの値
		}
		/// <summary>
		/// 単位コード
		/// </summary>
		public enum UnitCode
		{
			/// <summary>
			/// These values are what the hexadecimal unit column parses to; for example, 0x11 gives
			/// 17.
			/// </summary>
			Temperature = 17,		// 温度
			Percent = 27,			// 割合
			Pressure = 37,			// 圧力
			Airflow = 43,			// 風量
			GasContent = 55,		// ガス内容量 kg
			WindSpeed = 93,			// 風量
			Frequency = 95,			// 周波数
			ConstValueWithSign = 119,	// 数値-符号で固定
			ConstValue = 122,			// 数値で固定
			OnOff = 128,				// オン/オフ
			Mode = 130				// モード
		}

		public enum IODA
		{
			Digital = 0, //デジタル
			Analog = 1	//アナログ
		}
		#endregion

		/// <summary>
		/// Null until a constructor runs with a non-null library. Until then, converter-based cases
		/// in TransUnit return an empty string, and GetUnitString throws for temperature and
		/// pressure.
		/// </summary>
		private static TrsDispDataMethod TrsDispData = null;
	}


}
