using System;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 第２世代ユニット系の属性クラス。
	/// </summary>
	public class UnitAttributeTR : UnitAttribute
	{
		private int _capacity;

		private UpdateOperationStatus.OperationStatus _operationStatus;

		private int _preErrorDataNum;

		private string _errorCode;

		/// <summary>
		/// モデルコード取得用文字列(G50)
		/// </summary>
		private readonly string MODEL_G50 = "G-50";

		/// <summary>
		/// モデルコード取得用文字列(G50A)
		/// </summary>
		private readonly string MODEL_G50A = "G-50A";

		/// <summary>
		/// モデルコード取得用文字列(GB50)
		/// </summary>
		private readonly string MODEL_GB50 = "GB-50";

		/// <summary>
		/// モデルコード取得用文字列(GB50A)
		/// </summary>
		private readonly string MODEL_GB50A = "GB-50A";

		/// <summary>
		/// The ADA names are checked by IsModel_NewGB50, separately from the older GB-50 names in
		/// IsModel_G50.
		/// </summary>
		private readonly string MODEL_NEWGB50 = "GB-50ADA";

		private readonly string MODEL_NEWGB50J = "GB-50ADA-J";

		private readonly string MODEL_NEWGB50A = "GB-50ADA-A";

		/// <summary>
		/// モデルコード取得用文字列(EC54 or EC128)
		/// </summary>
		private readonly string MODEL_EC = "EC54";

		/// <summary>
		/// モデルコード取得用文字列(EC54A or EC128A)
		/// </summary>
		private readonly string MODEL_ECA = "EC54A";

		private readonly string MODEL_AG150 = "AG-150";

		private readonly string MODEL_AG150A = "AG-150A";

		private readonly string MODEL_AG150AA = "AG-150AA";

		private readonly string MODEL_EB50 = "EB-50GYB";

		private readonly string MODEL_EB50J = "EB-50GYB-J";

		private readonly string MODEL_EB50A = "EB-50GYB-A";

		private readonly string MODEL_AE200J = "AE-200E-J";

		private readonly string MODEL_AE200E = "AE-200E-E";

		private readonly string MODEL_AE200A = "AE-200E-A";

		private readonly string MODEL_AE200C = "AE-200E-C";

		private readonly string MODEL_AE50J = "AE-50E-J";

		private readonly string MODEL_AE50E = "AE-50E-E";

		private readonly string MODEL_AE50A = "AE-50E-A";

		private readonly string MODEL_AE50C = "AE-50E-C";

		private readonly string MODEL_EW50J = "EW-50E-J";

		private readonly string MODEL_EW50E = "EW-50E-E";

		private readonly string MODEL_EW50A = "EW-50E-A";

		private readonly string MODEL_EW50C = "EW-50E-C";

		/// <summary>
		/// Plain "MCC-50" with no suffix is the J variant and maps to code 200.
		/// </summary>
		private readonly string MODEL_MCC50J = "MCC-50"; //MCC-50

		private readonly string MODEL_MCC50E = "MCC-50D-E";

		private readonly string MODEL_MCC50A = "MCC-50F-A";

		private readonly string MODEL_AC600J = "AC-600F-J";

		private readonly string MODEL_AC600E = "AC-600F-E";

		private readonly string MODEL_AC600A = "AC-600F-A";

		private readonly string MODEL_CW75J = "CW-75F-J";

		private readonly string MODEL_CW75E = "CW-75F-E";

		private readonly string MODEL_CW75A = "CW-75F-A";

		/// <summary>
		/// ユニット属性名を獲得する。
		/// </summary>
		public override string AttributeName { get { return Resources.UnitAttrG50; } }

		/// <summary>
		/// モデル
		/// </summary>
		public string ModelName { get; set; }

		/// <summary>
		/// ソフトーウエアバージョン
		/// </summary>
		public string Version { get; set; }

		/// <summary>
		///  能力
		/// </summary>
		public int Capacity { get { return _capacity; } }

		/// <summary>
		/// ErrorData(Pre)の表示対象データの数
		/// </summary>
		public int PreErrorDataNum { get { return _preErrorDataNum; } }

		/// <summary>
		/// 運転状態の取得
		/// </summary>
		public UpdateOperationStatus.OperationStatus OperationStatus { get { return _operationStatus; } }

		/// <summary>
		/// エラーコード
		/// </summary>
		public string ErrorCode { get { return _errorCode; } }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="adr">ユニットアドレス</param>
		/// <param name="mtNetPackage">対象MainteToolNetLibraryオブジェクト</param>
		public UnitAttributeTR(int adr, MainteToolNetLibrary mtNetPackage)
		{
			// Same initial state as the other attribute classes: codes unknown, capacity unknown,
			// status stopped, no pre-error data.
			_address = adr;
			_attributeCode = UnitReportType.CODE_UNKNOWN;
			_kisyuCode = UnitReportType.CODE_UNKNOWN;
			_typeCode = UnitReportType.CODE_UNKNOWN;
			_factoryPlaceCode = UnitReportType.CODE_UNKNOWN;
			_connectInfo = new ConnectInfo();
			_capacity = UnitReportType.CODE_UNKNOWN;
			_monitorCommGeneration = 0F;
			_mSpec = UnitReportType.CODE_UNKNOWN;
			_softwareVersion = UnitReportType.TEXT_UNKNOWN;
			_subSoftwareVersion = UnitReportType.TEXT_UNKNOWN;
			_unitType = UnitReportType.TEXT_UNKNOWN;
			_unitTypeName = "";
			_mtNetPackage = mtNetPackage;
			_operationStatus = UpdateOperationStatus.OperationStatus.Stop;
			_preErrorDataNum = 0;
		}

		/// <summary>
		/// 運転状態の設定
		/// </summary>
		/// <param name="operationStatus">運転状態</param>
		public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
		{
			_operationStatus = operationStatus;
		}

		/// <summary>
		///  能力を設定する
		/// </summary>
		/// <param name="capacity">能力の実データ</param>
		public void SetCapacity(int capacity)
		{
			_capacity = capacity;
		}

		/// <summary>
		/// ErrorData(Pre)の表示対象データの数
		/// </summary>
		/// <param name="preErrorDataNum"> </param>
		public void SetPreErrorDataNum(int preErrorDataNum)
		{
			_preErrorDataNum = preErrorDataNum;
		}

		/// <summary>
		/// 異常履歴 個数取得
		/// </summary>
		public int ErrorHistoryNum
		{
			// Fixed count: the error history size is always 10 regardless of unit.
			get { return 10; }
		}

		/// <summary>
		/// エラーコードの設定
		/// </summary>
		/// <param name="errorCode">エラーコード</param>
		public void SetErrorCode(string errorCode)
		{
			_errorCode = errorCode;
		}

		/// <summary>
		/// この文字列は G-50 G-50A GB-50 GB-50Aですか？
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal bool IsModel_G50(string readedModel)
		{
			// All comparisons are exact and case-sensitive; a null or unlisted name returns false.
			if (readedModel == MODEL_G50
			|| readedModel == MODEL_G50A
			|| readedModel == MODEL_GB50
			|| readedModel == MODEL_GB50A
			)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// この文字列は "GB-50ADA"　"GB-50ADA-J" "GB-50ADA-A"ですか？
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal bool IsModel_NewGB50(string readedModel)
		{
			if (readedModel == MODEL_NEWGB50
			|| readedModel == MODEL_NEWGB50J
			|| readedModel == MODEL_NEWGB50A
			)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// この文字列は EC EC-A ですか？
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal bool IsModel_EC(string readedModel)
		{
			if (readedModel == MODEL_EC
			    || readedModel == MODEL_ECA
			)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// この文字列は AG-150 AG-150A AG-150AAですか？
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal bool IsModel_AG150(string readedModel)
		{
			if (readedModel == MODEL_AG150
			|| readedModel == MODEL_AG150A
			|| readedModel == MODEL_AG150AA
			)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// この文字列は EB-50GYB EB-50GYB-J EB-50GYB-A ですか？
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal bool IsModel_EB50(string readedModel)
		{
			if (readedModel == MODEL_EB50
			|| readedModel == MODEL_EB50J 
			|| readedModel == MODEL_EB50A
			)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// この文字列は AE-200J AE-200E AE-200A AE-200C ですか？
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal bool IsModel_AE200(string readedModel)
		{
			if (readedModel == MODEL_AE200J
			|| readedModel == MODEL_AE200E
			|| readedModel == MODEL_AE200A
			|| readedModel == MODEL_AE200C
			)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// この文字列は AE-50J AE-50E AE-50A AE-50C ですか？
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal bool IsModel_AE50(string readedModel)
		{
			if (readedModel == MODEL_AE50J 
			    || readedModel == MODEL_AE50E 
			    || readedModel == MODEL_AE50A 
			    || readedModel == MODEL_AE50C)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// この文字列は EW-50E-J EW-50E-E EW-50E-A EW-50E-Cですか？
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal bool IsModel_EW50(string readedModel)
		{
			if (readedModel == MODEL_EW50J
			|| readedModel == MODEL_EW50E
			|| readedModel == MODEL_EW50A
			|| readedModel == MODEL_EW50C)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// この文字列は MCC-50 MCC-50D-E MCC-50D-A ですか？
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal bool IsModel_MCC50(string readedModel)
		{
			if (readedModel == MODEL_MCC50J
			|| readedModel == MODEL_MCC50E
			|| readedModel == MODEL_MCC50A
			)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// この文字列は "AC-600F-J" "AC-600F-E" "AC-600F-A"ですか？
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal bool IsModel_AC600(string readedModel)
		{
			if (readedModel == MODEL_AC600J
			|| readedModel == MODEL_AC600E
			|| readedModel == MODEL_AC600A)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// この文字列は CW-75F-J CW-75F-E CW-75F-A ですか？
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal bool IsModel_CW75(string readedModel)
		{
			if (readedModel == MODEL_CW75J
			|| readedModel == MODEL_CW75E
			|| readedModel == MODEL_CW75A)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// モデル名より、適切な識別コードボ台風返却する
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal int GetKindtificationCode_EB50(string readedModel)
		{
			// Names that match none of the branches return CODE_UNKNOWN.
			int returnCode = UnitReportType.CODE_UNKNOWN; ;

			//　モデルが「EB」か
			if (readedModel == MODEL_EB50)
			{
				// EB codes 60 to 62 in J-less, J, A order; no Is check here reads them back.
				returnCode = 60;
			}
			else if (readedModel == MODEL_EB50J)
			{
				returnCode = 61;
			}
			else if (readedModel == MODEL_EB50A)
			{
				returnCode = 62;
			}
			return returnCode;
		}

		/// <summary>
		/// モデル名より、適切な識別コードボ台風返却する
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal int GetKindtificationCode_AE200(string readedModel)
		{
			// ※ 型違いに対応するために分岐とか書きたくはないけど書く

			int returnCode = UnitReportType.CODE_UNKNOWN; ;

			//　モデルが「AE」か
			if (readedModel == MODEL_AE200J)
			{
				// These codes 10 to 13 become the type code; IsAE200 checks only kisyu code 4, not
				// these values.
				returnCode = 10;
			}
			else if (readedModel == MODEL_AE200E)
			{
				returnCode = 11;
			}
			else if (readedModel == MODEL_AE200A)
			{
				returnCode = 12;
			}
			else if (readedModel == MODEL_AE200C)
			{
				returnCode = 13;
			}
			return returnCode;
		}

		/// <summary>
		/// モデル名より、適切な識別コードボ台風返却する
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal int GetKindtificationCode_AE50(string readedModel)
		{
			// ※ 型違いに対応するために分岐とか書きたくはないけど書く

			int returnCode = UnitReportType.CODE_UNKNOWN; ;

			//　モデルが「AE」か
			if (readedModel == MODEL_AE50J)
			{
				// Codes 20 to 23 must match the cases in IsAE50.
				returnCode = 20;
			}
			else if (readedModel == MODEL_AE50E)
			{
				returnCode = 21;
			}
			else if (readedModel == MODEL_AE50A)
			{
				returnCode = 22;
			}
			else if (readedModel == MODEL_AE50C)
			{
				returnCode = 23;
			}
			return returnCode;
		}

		/// <summary>
		/// モデル名より、適切な識別コードボ台風返却する
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal int GetKindtificationCode_EW50(string readedModel)
		{
			int returnCode = UnitReportType.CODE_UNKNOWN;

			//　モデルが「EW」か
			if (readedModel == MODEL_EW50J)
			{
				// Codes 70 to 73 must match the cases in IsEW50.
				returnCode = 70;
			}
			else if (readedModel == MODEL_EW50E)
			{
				returnCode = 71;
			}
			else if (readedModel == MODEL_EW50A)
			{
				returnCode = 72;
			}
			else if (readedModel == MODEL_EW50C)
			{
				returnCode = 73;
			}
			return returnCode;
		}


		/// <summary>
		/// モデル名より、適切な機種コードを返却する
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal int GetKindtificationCode_MCC50(string readedModel)
		{
			int returnCode = UnitReportType.CODE_UNKNOWN;

			//　モデルが「MCC」か
			if (readedModel == MODEL_MCC50J)
			{
				// Codes 200 to 202 must match the cases in IsMCC50.
				returnCode = 200;
			}
			else if (readedModel == MODEL_MCC50E)
			{
				returnCode = 201;
			}
			else if (readedModel == MODEL_MCC50A)
			{
				returnCode = 202;
			}
			return returnCode;
		}

		/// <summary>
		/// モデル名より、適切な機種コードを返却する
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal int GetKindtificationCode_AC600(string readedModel)
		{
			int returnCode = UnitReportType.CODE_UNKNOWN;

			//　モデルが「AC」か
			if (readedModel == MODEL_AC600J)
			{
				// Codes 30 to 32 must match the cases in IsAC600.
				returnCode = 30;
			}
			else if (readedModel == MODEL_AC600E)
			{
				returnCode = 31;
			}
			else if (readedModel == MODEL_AC600A)
			{
				returnCode = 32;
			}
			return returnCode;
		}


		/// <summary>
		/// モデル名より、適切な機種コードを返却する
		/// </summary>
		/// <param name="readedModel"></param>
		/// <returns></returns>
		internal int GetKindtificationCode_CW75(string readedModel)
		{
			int returnCode = UnitReportType.CODE_UNKNOWN;

			//　モデルが「CW」か
			if (readedModel == MODEL_CW75J)
			{
				// Codes 80 to 82 must match the cases in IsCW75.
				returnCode = 80;
			}
			else if (readedModel == MODEL_CW75E)
			{
				returnCode = 81;
			}
			else if (readedModel == MODEL_CW75A)
			{
				returnCode = 82;
			}
			return returnCode;
		}

		/// <summary>
		/// EC?
		/// </summary>
		/// <returns></returns>
		public bool IsEC()
		{
			bool returnFlag = false;

			// Decided by kisyu code alone; the type code is not consulted.
			if (_kisyuCode == 2)
			{
				returnFlag = true;
			}

			return returnFlag;
		}

		/// <summary>
		/// EB?
		/// </summary>
		/// <returns></returns>
		public bool IsEB50()
		{
			bool returnFlag = false;

			if (_kisyuCode == 3)
			{
				returnFlag = true;
			}

			return returnFlag;
		}

		/// <summary>
		/// AE200?
		/// </summary>
		/// <returns></returns>
		public bool IsAE200()
		{
			bool returnFlag = false;

			if (_kisyuCode == 4)
			{
				returnFlag = true;
			}

			return returnFlag;
		}

		/// <summary>
		/// AE50?
		/// </summary>
		/// <returns></returns>
		public bool IsAE50()
		{
			// AE50 and EW50 share kisyu code 5, so the type code from GetKindtificationCode_AE50
			// tells them apart.
			if (_kisyuCode == 5)
			{
				switch (_typeCode)
				{
					case 20:
					case 21:
					case 22:
					case 23:
						return true;
					default:
						break;
				}
				return false;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// EW50?
		/// </summary>
		/// <returns></returns>
		public bool IsEW50()
		{
			// Shares kisyu code 5 with AE50; only type codes 70 to 73 count as EW50.
			if (_kisyuCode == 5)
			{
				switch (_typeCode)
				{
					case 70:
					case 71:
					case 72:
					case 73:
						return true;
					default:
						break;
				}
				return false;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// MCC50?
		/// </summary>
		/// <returns></returns>
		public bool IsMCC50()
		{
			// A kisyu code of 6 with any other type code returns false.
			if (_kisyuCode == 6)
			{
				switch (_typeCode)
				{
					case 200:
					case 201:
					case 202:
						return true;
					default:
						break;
				}
				return false;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// AC600?
		/// </summary>
		/// <returns></returns>
		public bool IsAC600()
		{
			// A kisyu code of 7 with any other type code returns false.
			if (_kisyuCode == 7)
			{
				switch (_typeCode)
				{
					case 30:
					case 31:
					case 32:
						return true;
					default:
						break;
				}
				return false;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// CW75?
		/// </summary>
		/// <returns></returns>
		public bool IsCW75()
		{
			// A kisyu code of 8 with any other type code returns false.
			if (_kisyuCode == 8)
			{
				switch (_typeCode)
				{
					case 80:
					case 81:
					case 82:
						return true;
					default:
						break;
				}
				return false;
			}
			else
			{
				return false;
			}
		}

	

		#region G50 経由で読む他のコントローラの形名

		// The model names of these controllers (BM8, BM100, BMS1, BMS2 and their F-Uni kinds, PAR21,
		// PAC31, PAC5100) and the type codes they give are not in the checkout. The lists are declared
		// without names, so no model matches and IndividualMonitorTR keeps the codes the unit has.
		private static readonly string[] MODELS_BM8 = { };
		private static readonly string[] MODELS_BM8FUNI = { };
		private static readonly string[] MODELS_BM100 = { };
		private static readonly string[] MODELS_BM100FUNI = { };
		private static readonly string[] MODELS_BMS1 = { };
		private static readonly string[] MODELS_BMS1FUNI = { };
		private static readonly string[] MODELS_BMS2 = { };
		private static readonly string[] MODELS_BMS2FUNI = { };
		private static readonly string[] MODELS_PAR21 = { };
		private static readonly string[] MODELS_PAC31 = { };
		private static readonly string[] MODELS_PAC5100 = { };

		internal bool IsBM8(string readedModel) => Array.IndexOf(MODELS_BM8, readedModel) >= 0;
		internal bool IsBM8FUni(string readedModel) => Array.IndexOf(MODELS_BM8FUNI, readedModel) >= 0;
		internal bool IsBM100(string readedModel) => Array.IndexOf(MODELS_BM100, readedModel) >= 0;
		internal bool IsBM100FUni(string readedModel) => Array.IndexOf(MODELS_BM100FUNI, readedModel) >= 0;
		internal bool IsBMS1(string readedModel) => Array.IndexOf(MODELS_BMS1, readedModel) >= 0;
		internal bool IsBMS1FUni(string readedModel) => Array.IndexOf(MODELS_BMS1FUNI, readedModel) >= 0;
		internal bool IsBMS2(string readedModel) => Array.IndexOf(MODELS_BMS2, readedModel) >= 0;
		internal bool IsBMS2FUni(string readedModel) => Array.IndexOf(MODELS_BMS2FUNI, readedModel) >= 0;
		internal bool IsPAR21(string readedModel) => Array.IndexOf(MODELS_PAR21, readedModel) >= 0;
		internal bool IsPAC31(string readedModel) => Array.IndexOf(MODELS_PAC31, readedModel) >= 0;
		internal bool IsPAC5100(string readedModel) => Array.IndexOf(MODELS_PAC5100, readedModel) >= 0;

		// Reached only after a model matched; with the lists empty they are not reached.
		internal int GetSType(string readedModel) => UnknownCode;
		internal int GetSTypeFUni(string readedModel) => UnknownCode;
		internal int GetSType2(string readedModel) => UnknownCode;
		internal int GetSType2FUni(string readedModel) => UnknownCode;
		internal int GetSTypePAR21(string readedModel) => UnknownCode;
		internal int GetSTypePAC31(string readedModel) => UnknownCode;
		internal int GetSTypePAC5100(string readedModel) => UnknownCode;

		#endregion
	}
}
