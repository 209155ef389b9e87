/*
 * Record for an AIC indoor unit. It combines base identification data with the IIndoorSeries
 * values (branch, group, temperatures, half-step, refrigerant type, on/off and mode) and the
 * IOperationStatus values. Setters store values unchecked, and the getters turn stored Celsius
 * into display values using the package's display settings. The indoor fields all start at 999,
 * and CanDispTempAirSet treats only a target below 999 as showable.
 */
using System;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// AICクラス
    /// </summary>
    public class UnitAttributeAIC : UnitAttribute, IIndoorSeries, IOperationStatus
    {
        /// <summary>
        /// 属性名
        /// </summary>
        public override string AttributeName
        {
            get { return global::Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties.Resources.UnitAttributeAIC_AttributeName; }
        }

        #region IIndoorSerieslIndoorSeries//シリーズ室内機

        /// <summary>
        /// 分岐No.(0-63)
        /// </summary>
        public int BranchNo { get { return _branchNo; } }
        int _branchNo = 999;

        /// <summary>
        /// グループNo.(0-63)
        /// </summary>
        public int GroupNo { get { return _groupNo; } }
        int _groupNo = 999;

        /// <summary>
        /// 吸込み温度(摂氏)
        /// </summary>
        public double TempAirIntake { get { return _tempAirIntake; } }
        double _tempAirIntake = 999;
        /// <summary>
        /// 目標温度(摂氏)
        /// </summary>
        public double TempAirSet { get { return _tempAirSet; } }
        double _tempAirSet = 999;

        /// <summary>
        /// 0.5度設定可能機種のフラグ
        /// </summary>
        public bool IsHalfStepEnabled { get { return _isHalfStepEnabled; } }
        /// <summary>
        /// This defaults to false and only SetIsHalfStepEnabled changes it. GetTempAirSet passes it
        /// to the conversion.
        /// </summary>
        bool _isHalfStepEnabled;

        /// <summary>
        /// A形の冷媒選択タイプ
        /// </summary>
        public int SlimReibaiType { get { return _slimReibaiType; } }
        int _slimReibaiType = 999;

        #endregion  IIndoorSerieslIndoorSeries//シリーズ室内機

        //運転状態
        public int OnOff { get { return _onOff; } }
        private int _onOff = 999;

        //モード
        public int Mode { get { return _mode; } }
        private int _mode = 999;

        #region IOperationStatus
        public int Capacity
        {
            get { return _capacity; }
        }
        private int _capacity;

        public int PreErrorDataNum
        {
            get { return _preErrorDataNum; }
        }
        public UpdateOperationStatus.OperationStatus OperationStatus
        {
            get { return _operationStatus; }
        }
        public string ErrorCode
        {
            get { return _errorCode; }
        }

        /// <summary>
        /// Neither constructor sets _operationStatus, so it holds the enum's zero value until
        /// SetOperationStatus is called.
        /// </summary>
        UpdateOperationStatus.OperationStatus _operationStatus;
        int _preErrorDataNum;
        string _errorCode;

        #endregion IOperationStatus

        /// <summary>
        /// Only the field initializers apply here, giving 999 for branch, group, temperatures,
        /// refrigerant type, on/off and mode. Capacity stays 0, and the address, codes and package
        /// are not assigned.
        /// </summary>
        public UnitAttributeAIC() { }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="adr">通信アドレス</param>
        /// <param name="mtNetPackage">MainteToolNetLibrary</param>
        /// <remarks></remarks>
        public UnitAttributeAIC(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // The initializers' 999 values are set again here, followed by the base fields as in
            // the other attribute classes.
            _branchNo = 999;
            _groupNo = 999;
            _tempAirIntake = 999;
            _tempAirSet = 999;
            _slimReibaiType = 999;
            _onOff = 999;
            _mode = 999;

            _address = adr;
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _capacity = 999;
            _monitorCommGeneration = 0.0F;
            _mSpec = 999;
            _softwareVersion = tv.dak();
            _subSoftwareVersion = tv.dak();
            _unitType = tv.dak();

            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;

            _preErrorDataNum = 0;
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

        public int ErrorHistoryNum
        {
            // Fixed at 1 for this unit kind.
            get { return 1; }
        }

        /// <summary>
        /// エラーコード設定
        /// </summary>
        /// <param name="errorCode">エラーコード</param>
        public void SetErrorCode(string errorCode)
        {
            _errorCode = errorCode;
        }

        #region IIndoorSeries IIndoorSerieslIndoorSeries//シリーズ室内機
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
        /// 属性である分岐番号を持つか
        /// </summary>
        public bool HasBunkiNo()
        {
            // Always true, since this unit kind carries a branch number.
            return true;
        }

        /// <summary>
        /// 室内機の設定温度を表示するか
        /// </summary>
        /// <returns></returns>
        public bool CanDispTempAirSet()
        {
            Boolean flag = false;

            // The comparison is strict: 998.9 is shown, while 999 (the constructor value) and
            // anything larger are not.
            if (_tempAirSet < 999)
            {
                flag = true;
            }

            return flag;
        }

        //運転状態-----------------------------------------------------------------
        public void SetOnOff(int onOff)
        {
            _onOff = onOff;
        }

        //モード-----------------------------------------------------------------
        public void SetMode(int mode)
        {
            _mode = mode;
        }



        //摂氏書込みデータ(吸込み温度)
        public double GetTempAirIntake()
        {
            // If the display type is neither Celsius nor Fahrenheit, this stays 0 and 0 is
            // returned.
            double tempAir = 0;
            ValueDisplayTypeModel valueDisplayType = _mtNetPackage.ValueDispType;

            // The Fahrenheit result is rounded to one decimal by adding 0.5 to the tenths and
            // truncating. For example, 22.3 becomes 72.14, then 721.4 + 0.5 = 721.9, truncated to
            // 721, giving 72.1. The cast truncates toward zero, so negative results round
            // differently.
            if (valueDisplayType.TempDispType == ValueDisplayTypeModel.TempDisplayType.Celius)
            {
                //温度表示が摂氏の場合
                tempAir = _tempAirIntake;
            }
            else if (valueDisplayType.TempDispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
            {
                //温度表示が華氏の場合
                tempAir = (int)((_tempAirIntake * 9 / 5 + 32) * 10 + 0.5) / 10.0;
            }

            return tempAir;
        }

        //摂氏書込みデータ(目標温度)
        public double GetTempAirSet()
        {
            // The target conversion is delegated to ValueDisplayType together with the half-step
            // flag, unlike the intake value, which is converted inline above.
            ValueDisplayType vdt = new ValueDisplayType(_mtNetPackage);
            var res = vdt.ConvertTempValueCurrentSetting(_tempAirSet, _isHalfStepEnabled);
            return res;
        }

        #endregion  IIndoorSerieslIndoorSeries//シリーズ室内機
    }
}
