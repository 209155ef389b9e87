/*
 * Keeps the polled state of one FU unit at a given address: identification fields in the base,
 * plus group, temperature, on/off, mode, capacity and error values written through the
 * IIndoorSeries and IOperationStatus setters. The address constructor gives most fields the
 * unknown marker, while the parameterless one assigns nothing. The temperature getters convert
 * stored values using the display settings of the library passed in. It differs from the FCU and
 * FL attributes in ErrorHistoryNum and in not assigning _operationStatus.
 */
using System;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// MNET: FU(FreshUnit)の機種に関する情報
    /// </summary>
    public class UnitAttributeFU : UnitAttribute, IIndoorSeries, IOperationStatus
    {
        /// <summary>
        /// MNETの機種名称 (FUの場合FreshUnitなので"FreshUnit"が返る)
        /// </summary>
        public override string AttributeName
        {
            // Fixed text from MtNetText, independent of any polled value.
            get { return MainteToolNetLibrary.MtNetText.FreshUnit; }
        }
        /// <summary>親冷凍サイクル番号</summary>
        private int _branchNo;

        /// <summary>グループ番号</summary>
        private int _groupNo;

        /// <summary>吸込空気温度</summary>
        private double _tempAirIntake;

        /// <summary>設定温度</summary>
        private double _tempAirSet;

        /// <summary>精密可能か</summary>
        private bool _isHalfStepEnabled;

        /// <summary>スリムTypeか</summary>
        private int _slimReibaiType;

        /// <summary>ON/OFF</summary>
        private int _onOff;

        /// <summary>運転モード</summary>
        private int _mode;

        /// <summary>能力</summary>
        private int _capacity;

        /// <summary>直近までの蓄積エラー件数</summary>
        private int _preErrorDataNum;

        /// <summary>運転状態</summary>
        private UpdateOperationStatus.OperationStatus _operationStatus;

        /// <summary>エラーコード(c2.c1の形式)</summary>
        private string _errorCode;

        /// <summary>
        /// 親冷凍サイクル番号
        /// </summary>
        public int BranchNo
        {
            get { return _branchNo; }
        }

        /// <summary>
        /// グループ番号
        /// </summary>
        public int GroupNo
        {
            get { return _groupNo; }
        }

        /// <summary>
        /// 吸込空気温度
        /// </summary>
        public double TempAirIntake
        {
            get { return _tempAirIntake; }
        }

        /// <summary>
        /// 設定温度
        /// </summary>
        public double TempAirSet
        {
            // Starts at the unknown marker as a double when built with an address;
            // CanDispTempAirSet compares against that marker.
            get { return _tempAirSet; }
        }

        /// <summary>
        /// 精密可能か
        /// </summary>
        public bool IsHalfStepEnabled
        {
            // False until SetIsHalfStepEnabled is called; GetTempAirSet passes it to the
            // conversion.
            get { return _isHalfStepEnabled; }
        }

        /// <summary>
        /// スリムTypeか
        /// </summary>
        public int SlimReibaiType
        {
            // Neither constructor assigns this, so it reads 0 until SetSlimReibaiType is called.
            get { return _slimReibaiType; }
        }

        /// <summary>
        /// ON/OFF
        /// </summary>
        public int OnOff
        {
            get { return _onOff; }
        }

        /// <summary>
        /// 運転モード
        /// </summary>
        public int Mode
        {
            get { return _mode; }
        }

        /// <summary>
        /// 能力
        /// </summary>
        public int Capacity
        {
            get { return _capacity; }
        }

        /// <summary>
        /// 直近までの蓄積エラー件数
        /// </summary>
        public int PreErrorDataNum
        {
            get { return _preErrorDataNum; }
        }

        /// <summary>
        /// 運転状態
        /// </summary>
        public UpdateOperationStatus.OperationStatus OperationStatus
        {
            // Neither constructor assigns this, so it holds the enum's default value until
            // SetOperationStatus is called.
            get { return _operationStatus; }
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        public string ErrorCode
        {
            // Null until SetErrorCode is called.
            get { return _errorCode; }
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UnitAttributeFU()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="mtNetPackage">MainteToolNetLibraryパッケージ</param>
        public UnitAttributeFU(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // Identification fields start as unknown, _mtNetPackage is kept for the temperature
            // getters, and the indoor and capacity fields take the unknown marker.
            _address = adr;
            _attributeCode = UnitAttribute.UnknownCode;
            _kisyuCode = UnitAttribute.UnknownCode;
            _typeCode = UnitAttribute.UnknownCode;
            _factoryPlaceCode = UnitAttribute.UnknownCode;
            _connectInfo = new ConnectInfo();
            _monitorCommGeneration = 0;
            _mSpec = UnitAttribute.UnknownCode;
            _softwareVersion = MainteToolNetLibrary.Unknown;
            _subSoftwareVersion = MainteToolNetLibrary.Unknown;
            _unitType = MainteToolNetLibrary.Unknown;
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
            // _operationStatus is not assigned in this list, unlike the FCU and FL constructors.
            _capacity = UnitAttribute.UnknownCode;
            _preErrorDataNum = 0;
            _branchNo = UnitAttribute.UnknownCode;
            _groupNo = UnitAttribute.UnknownCode;
            _tempAirIntake = Convert.ToDouble(UnitAttribute.UnknownCode);
            _tempAirSet = Convert.ToDouble(UnitAttribute.UnknownCode);
            _onOff = UnitAttribute.UnknownCode;
            _mode = UnitAttribute.UnknownCode;
        }

        /// <summary>
        /// 運転状態を設定する
        /// </summary>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            _operationStatus = operationStatus;
        }

        /// <summary>
        /// 能力を設定する
        /// </summary>
        public void SetCapacity(int capacity)
        {
            // Stored as given, with no range check.
            _capacity = capacity;
        }

        /// <summary>
        /// 直近までの蓄積異常件数を設定する
        /// </summary>
        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            _preErrorDataNum = preErrorDataNum;
        }

        /// <summary>
        /// 保持する異常履歴数 最新1件
        /// </summary>
        public int ErrorHistoryNum
        {
            // Returns 1, where the FCU and FL attributes return 10.
            get { return 1; }
        }

        /// <summary>
        /// 直近異常コードを設定する
        /// </summary>
        public void SetErrorCode(string errorCode)
        {
            _errorCode = errorCode;
        }

        /// <summary>
        /// 親冷凍サイクルを設定する
        /// </summary>
        public void SetBranchNo(int branchNo)
        {
            _branchNo = branchNo;
        }

        /// <summary>
        /// グループ番号を設定する
        /// </summary>
        public void SetGroupNo(int groupNo)
        {
            // Stored as given; a monitor that got no reply may pass the unknown marker.
            _groupNo = groupNo;
        }

        /// <summary>
        /// 吸込空気温度を設定する
        /// </summary>
        public void SetTempAirIntake(double tempAirIntake)
        {
            _tempAirIntake = tempAirIntake;
        }

        /// <summary>
        /// 設定温度を設定する
        /// </summary>
        public void SetTempAirSet(double tempAirSet)
        {
            _tempAirSet = tempAirSet;
        }

        /// <summary>
        /// 精密可能かを設定する
        /// </summary>
        public void SetIsHalfStepEnabled(bool isHalfStepEnabled)
        {
            _isHalfStepEnabled = isHalfStepEnabled;
        }

        /// <summary>
        /// スリムTypeかを設定する
        /// </summary>
        public void SetSlimReibaiType(int slimReibaiType)
        {
            _slimReibaiType = slimReibaiType;
        }

        /// <summary>
        /// 冷凍サイクル番号表示をするか
        /// </summary>
        public bool HasBunkiNo()
        {
            // Returns true unconditionally.
            return true;
        }

        /// <summary>
        /// 設定温度小数点を表示できるか
        /// </summary>
        public bool CanDispTempAirSet()
        {
            bool ret = false;
            // True only when the set temperature is below the unknown marker. With the address
            // constructor the start value equals the marker, so an unpolled unit returns false.
            if (_tempAirSet < Convert.ToDouble(UnitAttribute.UnknownCode))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// ON/OFFを設定する
        /// </summary>
        public void SetOnOff(int onOff)
        {
            _onOff = onOff;
        }

        /// <summary>
        /// 運転モードを設定する
        /// </summary>
        public void SetMode(int mode)
        {
            _mode = mode;
        }

        /// <summary>
        /// 吸込空気温度を表示単位を考慮して取得する
        /// </summary>
        public double GetTempAirIntake()
        {
            // 0.0 is returned when the display type is neither Celius nor Fahrenheit.
            var ret = 0.0d;
            // Reads _mtNetPackage, which only the address constructor assigns.
            var valueDispTypeModel = _mtNetPackage.ValueDispType;
            if (valueDispTypeModel.TempDispType == ValueDisplayTypeModel.TempDisplayType.Celius)
            {
                ret = _tempAirIntake;
            }
            else if (valueDispTypeModel.TempDispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
            {
                // Fahrenheit rounded to one decimal: ten times the value plus 0.5, truncated by
                // the int cast, then divided by 10. For example 23.4 gives 74.12, then 741.7, then
                // 741, then 74.1.
                ret = (int)(((_tempAirIntake * 9.0 / 5.0) + 32) * 10 + 0.5) / 10.0;
            }
            return ret;
        }

        /// <summary>
        /// 設定温度を表示単位を考慮して取得する
        /// </summary>
        public double GetTempAirSet()
        {
            // Delegates to ValueDisplayType with the half-step flag, building a new helper from
            // _mtNetPackage on each call.
            var valueDisplayType = new ValueDisplayType(_mtNetPackage);
            return valueDisplayType.ConvertTempValueCurrentSetting(_tempAirSet, _isHalfStepEnabled);
        }
    }
}
