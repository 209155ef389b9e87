/*
 * Models a water-heater unit at one address. The constructor fills the inherited and own fields
 * with 999 or N/A placeholders, and separate Set methods overwrite them as values are read, while
 * the getters expose them for status display. Temperature getters convert the stored values to the
 * display unit chosen in the library's settings, treating the stored intake value as Celsius.
 * IUnitEnablesWH switches on the status monitor, operation, pre-error, error history, system
 * diagram, self-diagnosis and connection-change features and leaves every other answer to the base
 * defaults.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class UnitAttributeWH : UnitAttribute, IOperationStatus, IIndoorSeries
    {
        private int _capacity;
        private UpdateOperationStatus.OperationStatus _operationStatus;
        private int _preErrorDataNum;
        private string _errorCode;
        private int _branchNo;
        private int _groupNo;
        private double _tempAirIntake;
        private double _tempAirSet;
        private bool _isHalfStepEnabled;
        private int _slimReibaiType;
        private int _onOff;
        private int _mode;

        public override string AttributeName
        {
            get
            {
                return GetStringTerm.WaterHeater;
            }
        }

        public int Capacity
        {
            get
            {
                return _capacity;
            }
        }

        public int PreErrorDataNum
        {
            get
            {
                return _preErrorDataNum;
            }
        }

        public UpdateOperationStatus.OperationStatus OperationStatus
        {
            get
            {
                return _operationStatus;
            }
        }

        public string ErrorCode
        {
            get
            {
                return _errorCode;
            }
        }

        public int BranchNo
        {
            get
            {
                return _branchNo;
            }
        }

        public int GroupNo
        {
            get
            {
                return _groupNo;
            }
        }

        public double TempAirIntake
        {
            get
            {
                return _tempAirIntake;
            }
        }

        public double TempAirSet
        {
            get
            {
                return _tempAirSet;
            }
        }

        public bool IsHalfStepEnabled
        {
            get
            {
                return _isHalfStepEnabled;
            }
        }

        public int SlimReibaiType
        {
            get
            {
                return _slimReibaiType;
            }
        }

        public int OnOff
        {
            get
            {
                return _onOff;
            }
        }

        public int Mode
        {
            get
            {
                return _mode;
            }
        }

        /// <summary>
        /// 999 marks a value not yet read, and CanDispTempAirSet relies on this for TempAirSet.
        /// _isHalfStepEnabled and _slimReibaiType are not set here and start as false and 0, and
        /// _errorCode starts as null.
        /// </summary>
        public UnitAttributeWH(int adr, MainteToolNetLibrary mtNetPackage)
        {
            _address = adr;
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _monitorCommGeneration = 0.0f;
            _mSpec = 999;
            _softwareVersion = GetStringTerm.NA;
            _subSoftwareVersion = GetStringTerm.NA;
            _unitType = GetStringTerm.NA;
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
            _operationStatus = UpdateOperationStatus.OperationStatus.Stop;
            _capacity = 999;
            _preErrorDataNum = 0;
            _branchNo = 999;
            _groupNo = 999;
            _tempAirIntake = 999.0;
            _tempAirSet = 999.0;
            _onOff = 999;
            _mode = 999;
        }

        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            _operationStatus = operationStatus;
        }

        public void SetCapacity(int capacity)
        {
            _capacity = capacity;
        }

        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            _preErrorDataNum = preErrorDataNum;
        }

        /// <summary>
        /// Fixed at 10 for this unit type.
        /// </summary>
        public int ErrorHistoryNum
        {
            get
            {
                return 10;
            }
        }

        public void SetErrorCode(string errorCode)
        {
            _errorCode = errorCode;
        }

        public void SetBranchNo(int branchNo)
        {
            _branchNo = branchNo;
        }

        public void SetGroupNo(int groupNo)
        {
            _groupNo = groupNo;
        }

        public void SetTempAirIntake(double tempAirIntake)
        {
            _tempAirIntake = tempAirIntake;
        }

        public void SetTempAirSet(double tempAirSet)
        {
            _tempAirSet = tempAirSet;
        }

        public void SetIsHalfStepEnabled(bool isHalfStepEnabled)
        {
            _isHalfStepEnabled = isHalfStepEnabled;
        }

        public void SetSlimReibaiType(int slimReibaiType)
        {
            _slimReibaiType = slimReibaiType;
        }

        /// <summary>
        /// Always true for this unit type.
        /// </summary>
        public bool HasBunkiNo()
        {
            return true;
        }

        /// <summary>
        /// False while TempAirSet still holds the 999 placeholder or any larger value; e.g. 45.0
        /// gives true.
        /// </summary>
        public bool CanDispTempAirSet()
        {
            return TempAirSet < (double)999;
        }

        public void SetOnOff(int onOff)
        {
            _onOff = onOff;
        }

        public void SetMode(int mode)
        {
            _mode = mode;
        }

        /// <summary>
        /// Celsius returns the stored value. Fahrenheit converts and rounds to one decimal by
        /// adding 0.5 to the tenths and truncating: 25.3 becomes 77.54, then 775.4 + 0.5 = 775.9,
        /// truncated to 775, giving 77.5. Any other display type returns 0.
        /// </summary>
        public double GetTempAirIntake()
        {
            double tempAirIntake = 0;
            // The display type is read on each call, so a change in settings applies to the next
            // read.
            ValueDisplayTypeModel model = _mtNetPackage.ValueDispType;

            if (model.TempDispType == ValueDisplayTypeModel.TempDisplayType.Celius)
            {
                tempAirIntake = _tempAirIntake;
            }
            else if (model.TempDispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
            {
                tempAirIntake = (int)(((_tempAirIntake * 9 / 5) + 32) * 10 + 0.5) / 10.0;
            }

            return tempAirIntake;
        }

        public double GetTempAirSet()
        {
            // A new converter is made on each call, and the conversion rule is left to
            // ConvertTempValueCurrentSettingForBUWH.
            ValueDisplayType cValueDisplayType = new ValueDisplayType(_mtNetPackage);
            return cValueDisplayType.ConvertTempValueCurrentSettingForBUWH(_tempAirSet);
        }
    }

    /// <summary>
    /// Features not overridden here keep the UnitEnablesBase results, most of which are false.
    /// </summary>
    internal sealed class IUnitEnablesWH : UnitEnablesBase
    {
        internal IUnitEnablesWH(UnitAttribute a) : base(a)
        {
        }

        public override bool CanStatusMonitor()
        {
            return true;
        }

        public override bool CanOperate()
        {
            return true;
        }

        public override bool CanPreErrorMonitor()
        {
            return true;
        }

        public override bool CanErrorHistory()
        {
            return true;
        }

        public override bool CanDispSystemDiagram()
        {
            return true;
        }

        public override bool CanSelfDiagnosisMonitor()
        {
            return true;
        }

        public override bool CanChangeConnectInfo()
        {
            return true;
        }
    }
}
