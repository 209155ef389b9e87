/*
 * Holds the polled state of one FCU unit at a given address. The base holds the identification
 * fields; this class adds capacity, error, group, temperature, on/off and mode values, which the
 * monitors write through the IOperationStatus and IIndoorSeries setters. The constructor gives
 * most of these the unknown marker, Unknown text, Stop, zero or an empty ConnectInfo, so a unit
 * not yet polled reads as unknown. GetTempAirIntake and GetTempAirSet convert the stored
 * temperatures using the display settings of the MainteToolNetLibrary passed in.
 */
using System;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// MNET: FCU(RefrigerantControlUnit)の機種に関する情報
    /// </summary>
    public class UnitAttributeFCU : UnitAttribute, IOperationStatus, IIndoorSeries
    {
        /// <summary>
        /// MNETの機種名称 (FCUの場合 FCUなので"FCU"が返る)
        /// </summary>
        public override string AttributeName
        {
            // Returns fixed text from MtNetText, independent of any polled value.
            get { return MainteToolNetLibrary.MtNetText.Fcu; }
        }

        /// <summary>能力</summary>
        private int _capacity;

        /// <summary>運転状態</summary>
        private UpdateOperationStatus.OperationStatus _operationStatus;

        /// <summary>直近までの蓄積エラー件数</summary>
        private int _preErrorDataNum;

        /// <summary>エラーコード(c2.c1の形式)</summary>
        private string _errorCode;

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
            get { return _operationStatus; }
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        public string ErrorCode
        {
            // Null until SetErrorCode is called, since the constructor does not assign it.
            get { return _errorCode; }
        }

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
            get { return _tempAirSet; }
        }

        /// <summary>
        /// 精密可能か
        /// </summary>
        public bool IsHalfStepEnabled
        {
            // False until SetIsHalfStepEnabled is called; the FCU monitor sets it from the IC
            // function reply on each full poll.
            get { return _isHalfStepEnabled; }
        }

        /// <summary>
        /// スリムTypeか
        /// </summary>
        public int SlimReibaiType
        {
            // The constructor does not assign this, so it reads 0 until SetSlimReibaiType is
            // called.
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
        /// コンストラクタ
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="mtNetPackage">MainteToolNetLibraryパッケージ</param>
        public UnitAttributeFCU(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // Base fields start as unknown, _monitorCommGeneration starts at 0, and _mtNetPackage
            // is kept for the display-unit lookups in the temperature getters.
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
            // A new unit starts as Stop with an error count of 0. The temperatures take the
            // unknown marker as a double, so CanDispTempAirSet returns false until a lower set
            // temperature is stored.
            _operationStatus = UpdateOperationStatus.OperationStatus.Stop;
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
            // The value is stored as given, with no range check; a monitor that got no reply
            // passes the unknown marker.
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
        /// 保持する異常履歴数 10 件
        /// </summary>
        public int ErrorHistoryNum
        {
            // Fixed at 10 for this unit type, while the FU attribute returns 1.
            get { return 10; }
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
            // The FCU monitor passes its local branchNo here on each full poll, together with the
            // parsed group number.
            _branchNo = branchNo;
        }

        /// <summary>
        /// グループ番号を設定する
        /// </summary>
        public void SetGroupNo(int groupNo)
        {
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
            // Returns true unconditionally for this unit type.
            return true;
        }

        /// <summary>
        /// 設定温度小数点を表示できるか
        /// </summary>
        public bool CanDispTempAirSet()
        {
            bool ret = false;
            // True only when the set temperature is below the unknown marker. The initial value
            // equals the marker, so an unpolled unit returns false, as does any stored value at or
            // above it.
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
            // Starts at 0.0, which is returned when the display type is neither Celius nor
            // Fahrenheit.
            var ret = 0.0d;
            var valueDispTypeModel = _mtNetPackage.ValueDispType;
            if (valueDispTypeModel.TempDispType == ValueDisplayTypeModel.TempDisplayType.Celius)
            {
                ret = _tempAirIntake;
            }
            else if (valueDispTypeModel.TempDispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
            {
                // Converts to Fahrenheit and rounds to one decimal by adding 0.5 to ten times the
                // value and truncating with the int cast. For 22.3: 72.14, then 721.9, then 721,
                // then 72.1; 25.0 gives exactly 77.0.
                ret = (int)(((_tempAirIntake * 9.0 / 5.0) + 32) * 10 + 0.5) / 10.0;
            }
            return ret;
        }

        /// <summary>
        /// 設定温度を表示単位を考慮して取得する
        /// </summary>
        public double GetTempAirSet()
        {
            // Set temperature conversion is left to ValueDisplayType together with the half-step
            // flag, and a new helper is built from the package on each call.
            var valueDisplayType = new ValueDisplayType(_mtNetPackage);
            return valueDisplayType.ConvertTempValueCurrentSetting(_tempAirSet, _isHalfStepEnabled);
        }
    }
}
