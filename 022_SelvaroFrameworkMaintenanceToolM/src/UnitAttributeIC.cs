using System;
using Selvaro.Framework.CommunicationEngine.Kernel;
using Selvaro.Framework.CommunicationEngine.Mnet;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// IC系ユニットの属性インスタンス
	/// メソッドの記述は必要に応じて追加していくこと
	/// </summary>
	public class UnitAttributeIC : UnitAttribute, IIndoorSeries, IOperationStatus
	{
		/// <summary>
		/// 室内機系の機種コード（IndividualMonitorIC が機種ごとに監視を分ける）。
		/// The product's codes are not in the checkout: these are chosen apart from every IC model code
		/// the checkout names (0x7C, 0x87, 0x88, 138, 141, 0xB0, 239).
		/// </summary>
		public enum Kisyu : byte
		{
			HOTSTORAGE = 0xF0,
			SDH = 0xF1,
			MP = 0xF2,
			COLD = 0xF3,
			ATMOSPHERE = 0xF4,
			COLDCLOASS = 0xF5,
			AIRCONCOMPACTMODULEHOTWATER = 0xF6,
			AIRCONMANAGEMENTPOWERNODE = 0xF7,
			AIRMULTI = 0xF8,
		}

		#region プロパティ（Properties）

		/// <summary>機種のアルファベット表現を取得する。</summary>
		/// <value>機種ごとの固有属性コード</value>
		public override string AttributeName
		{
			get
			{
				return "IC系";
			}
		}

		/// <summary> エラー履歴件数 ※プリエラー件数分だけエラー発生件数としても使用する </summary>
		public int ErrorHistoryNum { get { return 1; } }

		/// <summary> 能力を取得する </summary>
		public int Capacity { get; private set; }
		/// <summary> プリエラー件数を取得する </summary>
		public int PreErrorDataNum { get; private set; }
		/// <summary> "運転状態蘭"表示文字列 </summary>
		public UpdateOperationStatus.OperationStatus OperationStatus { get; private set; }
		/// <summary> エラーコード </summary>
		public string ErrorCode { get; private set; }
		/// <summary> 分岐番号 </summary>
		public int BranchNo { get; private set; }
		/// <summary> グループ番号 </summary>
		public int GroupNo { get; private set; }
		/// <summary> 吸込み温度　取得時は摂氏、現在温度単位表示設定にて表示。 </summary>
		public double TempAirIntake { get; private set; }
		/// <summary> 設定温度　取得時は摂氏、現在温度単位表示設定にて表示。 </summary>
		public double TempAirSet { get; private set; }
		/// <summary> ハーフステップ対応しているか </summary>
		public bool IsHalfStepEnabled { get; private set; }
		/// <summary> スリム冷媒検出器タイプ </summary>
		public int SlimReibaiType { get; private set; }
		/// <summary> オンオフ </summary>
		public int OnOff { get; private set; }
		/// <summary> モード。冷暖切替時に一時的に暖房運転停止条件一覧へ問い合わせを行って変更できるか（製造一覧含む）を判断するために必要 </summary>
		public int Mode { get; private set; }
		#endregion
		#region 生成（Generation Method）

		/// <summary>コンストラクタ</summary>
		public UnitAttributeIC() { }

		/// <summary>コンストラクタ</summary>
		public UnitAttributeIC(int adr, MainteToolNetLibrary mtNetPackage)
		{
			_address = adr;
			_attributeCode = MnetConstant.NotInitValueMnet;
			_kisyuCode = MnetConstant.NotInitValueMnet;
			_typeCode = MnetConstant.NotInitValueMnet;
			_factoryPlaceCode = MnetConstant.NotInitValueMnet;
			_connectInfo = new ConnectInfo();
			_monitorCommGeneration = 0.0f;

			//点検対象ユニット情報
			_mSpec = MnetConstant.NotInitValueMnet;
			_softwareVersion = MnetConstant.NotInitValueMnetStr;
			_subSoftwareVersion = MnetConstant.NotInitValueMnetStr;
			_unitType = MnetConstant.NotInitValueMnetStr;
			_unitTypeName = "";

			_mtNetPackage = mtNetPackage;

			// Values start as the "not initialised" constant. An indoor monitor pass overwrites
			// them, and unread values stay at 999 there.
			Capacity = MnetConstant.NotInitValueMnet;
			PreErrorDataNum = 0;
			BranchNo = MnetConstant.NotInitValueMnet;
			GroupNo = MnetConstant.NotInitValueMnet;
			// The temperatures use the same "not initialised" constant, which CanDispTempAirSet
			// treats as not shown when it is at or above 999.
			TempAirIntake = MnetConstant.NotInitValueMnet;
			TempAirSet = MnetConstant.NotInitValueMnet;
			OnOff = MnetConstant.NotInitValueMnet;
			Mode = MnetConstant.NotInitValueMnet;
		}
		#endregion

		#region インデックス使用値 （Index Use Value）
		/// <summary> 能力を設定する </summary>
		public void SetCapacity(int capacity) { Capacity = capacity; }
		/// <summary> プリエラー件数を設定する </summary>
		public void SetPreErrorDataNum(int preErrorDataNum) { PreErrorDataNum = preErrorDataNum; }
		/// <summary> "運転状態蘭"表示文字列 </summary>
		public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus) { this.OperationStatus = operationStatus; }
		/// <summary> エラーコード </summary>
		public void SetErrorCode(string errorCode) { ErrorCode = errorCode; }
		/// <summary> 分岐番号 </summary>
		public void SetBranchNo(int branchNo) { BranchNo = branchNo; }
		/// <summary> グループ番号 </summary>
		public void SetGroupNo(int groupNo) { GroupNo = groupNo; }
		/// <summary> 吸込み温度　取得時は摂氏、現在温度単位表示設定にて表示。 </summary>
		public void SetTempAirIntake(double tempAirIntake) { TempAirIntake = tempAirIntake; }
		/// <summary> 設定温度　取得時は摂氏、現在温度単位表示設定にて表示。 </summary>
		public void SetTempAirSet(double tempAirSet) { TempAirSet = tempAirSet; }
		/// <summary> ハーフステップ対応しているか </summary>
		public void SetIsHalfStepEnabled(bool isHalfStepEnabled) { IsHalfStepEnabled = isHalfStepEnabled; }
		/// <summary> スリム冷媒検出器タイプ </summary>
		public void SetSlimReibaiType(int slimReibaiType) { SlimReibaiType = slimReibaiType; }
		/// <summary> オンオフ </summary>
		public void SetOnOff(int onOff) { OnOff = onOff; }
		/// <summary> モード。冷暖切替時に一時的に暖房運転停止条件一覧へ問い合わせを行って変更できるか（製造一覧含む）を判断するために必要 </summary>
		public void SetMode(int mode) { Mode = mode; }
		#endregion
		#region IIndoorSeries Members

		#region BranchNoProp : 室内系ユニット情報（分岐番号）
		/// <summary> 分岐装置に接続している場合は分岐Noがあるクラスなのでtrueを返す。 </summary>
		public bool HasBunkiNo()
		{
			// Always true: IC units always carry a branch number.
			return true;
		}

		#endregion

		#region TempAirSet : 室内系ユニット情報（設定温度）
		/// <summary> 設定温度が有効であるかどうか判定する(多分使われていない) </summary>
		/// <returns>有効ならばtrue、そうでなければfalse。</returns>
		public bool CanDispTempAirSet()
		{
			// 999 marks an unread set temperature, so any value at or above it is treated as not
			// showable.
			if (TempAirSet < 999) { return true; } else { return false; }
		}
		#endregion
		#region TempAirIntake : 室内系ユニット情報（吸込み温度）
		/// <summary> 吸込み温度を取得する(ユーザ温度単位)(多分使われていない)) </summary>
		public double GetTempAirIntake()
		{
			switch (_mtNetPackage.ValueDispType.TempDispType)
			{
				case ValueDisplayTypeModel.TempDisplayType.Celius:
					return TempAirIntake;
				case ValueDisplayTypeModel.TempDisplayType.Fahrenheit:
					// Fahrenheit, rounded to one decimal place. Example: 26.0 °C gives 26 × 9 / 5
					// + 32 = 78.8, then ×10 + 0.5 = 788.5, truncated to 788, so 78.8 °F.
					return ((int)((TempAirIntake * 9.0 / 5.0 + 32.0) * 10.0 + 0.5)) / 10.0;
				default:
					// Any other display type returns 0.0, not the stored temperature.
					return 0.0;

			}
		}
		#endregion

		#region TempAirSet : 室内系ユニット情報（設定温度）
		/// <summary> 設定温度を取得する(ユーザ温度単位) </summary>
		public double GetTempAirSet()
		{
			// The conversion follows the package's current unit setting each time it is called, so
			// the stored value stays in Celsius.
			ValueDisplayType temp = new ValueDisplayType(this._mtNetPackage);
			return temp.ConvertTempValueCurrentSetting(this.TempAirSet, true);
		}
		#endregion

		#endregion

		#region 換気ユニット機能有無の判定メソッド

		/// <summary> ビル用マルチエアコン・換気ユニット機能の有無を判定する。 </summary>
		/// <returns>true：換気ユニット機能あり</returns>
		public override bool HasVentilationUnitFunctionModel()
		{
			// Only model code 0xB0 reports the ventilation unit function.
			if (KisyuCode == 0xB0) { return true; }
			return false;
		}

		#endregion

		public override bool IsDOAS()
		{
			// Model codes 0x87 and 0x88 are both treated as DOAS.
			if (this._kisyuCode == 0x87 || this._kisyuCode == 0x88)
			{
				return true;
			}
			return false;
		}

		public override bool IsKimukoh()
		{
			// Returns the stored flag set elsewhere on the attribute. Nothing here recomputes it.
			return this._hasKimuKohSupport;
		}

		/// <summary> 水冷媒式IC判定 </summary>
		public override bool IsHVRFIC()
		{
			return _waterRefrigerantIc;
		}
		/// <summary>機種がMDSかどうかの判定</summary>
		/// <returns>true:MDS false:MDS以外</returns>
		public override bool IsMds()
		{
			// Delegates to the static check, using this unit's attribute and model codes.
			return UnitAttribute.IsMds(this.AttributeCode, this.KisyuCode);
		}
		/// <summary> FOR監視で「個別試運転開始前インス能力監視」機能を持つユニットか</summary>
		/// <param name="kisyuCode">機種コード</param>
		/// <param name="typeCode">型式コード</param>
		/// <returns>true:監視対象 false:監視対象ではない。</returns>
		public static bool IsIndividualIdentificationMonitorSupportable(int kisyuCode, int typeCode)
		{
			bool returnVal = false;
			// Either condition is enough: model code 0x7C, or type code 0x7F whatever the model
			// code.
			if (kisyuCode == 0x7C || typeCode == 0x7F)
			{
				returnVal = true;
			}
			return returnVal;
		}
	}
}
