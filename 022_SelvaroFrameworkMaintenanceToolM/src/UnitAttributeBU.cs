/*
 * Indoor-unit record holding the values IndividualMonitorBU decodes: capacity, group and branch
 * numbers, set temperature, on/off, mode and error code. It also holds operation status, previous
 * error count, intake temperature and slim refrigerant type, whose setters IndividualMonitorBU
 * does not call. Setters store values without checks. The two temperature getters convert the
 * stored value to the display unit chosen in the library settings.
 */
using System;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 室内機のモニター情報クラス
    /// </summary>
    public class UnitAttributeBU : UnitAttribute, IOperationStatus, IIndoorSeries
    {
        #region フィールド

        /// <summary>能力</summary>
        private int _capacity = (int)MainteToolNetLibrary.DATA_NONE;
        /// <summary>上位コントローラよりの運転ステータス</summary>
        private UpdateOperationStatus.OperationStatus _operationStatus;
        /// <summary>直前エラーデータ数</summary>
        private int _preErrorDataNum;
        /// <summary>エラーコード</summary>
        private string _errorCode;
        /// <summary>分岐番号クラス</summary>
        private int _branchNo;
        /// <summary>グループ番号クラス</summary>
        private int _groupNo;
        /// <summary>室内吸い込み温度クラス</summary>
        private double _tempAirIntake;
        /// <summary>室内設定温度クラス</summary>
        private double _tempAirSet;
        /// <summary> 0.5刻みが有効か </summary>
        private bool _isHalfStepEnabled;
        /// <summary>スリム冷媒種別</summary>
        private int _slimReibaiType;
        /// <summary>発停状態</summary>
        private int _onOff;
        /// <summary>モード情報クラス</summary>
        private int _mode;
        #endregion フィールド

        #region プロパティ

        /// <summary> ユニットタイプ名を取得する。 </summary>
        public override string AttributeName
        {
            // Fixed constant, independent of any monitored data.
            get { return Constants.UnitTypeNameBu; }
        }
        /// <summary>
        /// 能力のプロパティ
        /// </summary>
        public int Capacity
        {
            // 999 from the constructor until SetCapacity runs.
            get { return _capacity; }
        }
        /// <summary>
        /// 直前エラーデータ数のプロパティ
        /// </summary>
        public int PreErrorDataNum
        {
            get { return _preErrorDataNum; }
        }
        /// <summary>
        /// 上位コントローラよりの運転ステータスのプロパティ
        /// </summary>
        public UpdateOperationStatus.OperationStatus OperationStatus
        {
            get { return _operationStatus; }
        }
        /// <summary>
        /// エラーコードのプロパティ
        /// </summary>
        public string ErrorCode
        {
            // null until SetErrorCode runs, because the constructor does not set it.
            get { return _errorCode; }
        }
        /// <summary>
        /// 分岐番号クラスのプロパティ
        /// </summary>
        public int BranchNo
        {
            // 999 from the constructor until SetBranchNo runs.
            get { return _branchNo; }
        }
        /// <summary>
        /// グループ番号クラスのプロパティ
        /// </summary>
        public int GroupNo
        {
            // 999 from the constructor until SetGroupNo runs.
            get { return _groupNo; }
        }
        /// <summary>
        /// 室内吸い込み温度クラスのプロパティ
        /// </summary>
        public double TempAirIntake
        {
            // Raw stored value; GetTempAirIntake returns it converted to the display unit.
            get { return _tempAirIntake; }
        }
        /// <summary>
        /// 室内設定温度クラスのプロパティ
        /// </summary>
        public double TempAirSet
        {
            // Raw stored value. CanDispTempAirSet treats any value of 999 or more as not
            // displayable, and GetTempAirSet returns it converted.
            get { return _tempAirSet; }
        }
        /// <summary>
        /// 0.5刻みが有効かのプロパティ
        /// </summary>
        public bool IsHalfStepEnabled
        {
            // false until IndividualMonitorBU sets it to true during a Normal or Detail pass.
            get { return _isHalfStepEnabled; }
        }


        /// <summary>
        /// スリム冷媒種別のプロパティ
        /// </summary>
        public int SlimReibaiType
        {
            // The constructor does not set this, so it reads 0 until SetSlimReibaiType runs.
            get { return _slimReibaiType; }
        }
        /// <summary>
        ///発停状態のプロパティ
        /// </summary>
        public int OnOff
        {
            // 999 from the constructor until SetOnOff runs.
            get { return _onOff; }
        }

        /// <summary>
        ///モード情報クラスのプロパティ
        /// </summary>
        public int Mode
        {
            // 999 from the constructor until SetMode runs.
            get { return _mode; }
        }
        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// 室内機のモニター情報クラスのコンストラクタ
        /// </summary>
        /// <param name="adr">アドレス</param>
        public UnitAttributeBU(int adr, MainteToolNetLibrary mtNetPackage)
        {
            _address = adr;
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _monitorCommGeneration = 0f;
            _mSpec = MainteToolNetLibrary.MSPEC_NON;
            _softwareVersion = Constants.NOT_SOFTWAREVERSION;
            _subSoftwareVersion = Constants.NOT_SOFTWAREVERSION;
            _unitType = Constants.NOT_BNRUNITTYPE;
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
            // Operation status starts as Stop.
            _operationStatus = UpdateOperationStatus.OperationStatus.Stop;
            _capacity = 999;
            _preErrorDataNum = 0;
            _branchNo = 999;
            _groupNo = 999;
            // Both temperatures start at SPEC_ERR_UP, which passes through an int cast before it
            // is stored as a double.
            _tempAirIntake = (int)MainteToolNetLibrary.SPEC_ERR_UP;
            _tempAirSet = (int)MainteToolNetLibrary.SPEC_ERR_UP;
            // 999 marks on/off and mode as not yet read.
            _onOff = 999;
            _mode = 999;

        }
        #endregion コンストラクタ

        #region メソッド

        /// <summary>
        /// 上位コントローラよりの運転ステータスを設定する。
        /// </summary>
        /// <param name="operationStatus">上位コントローラよりの運転ステータス</param>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            _operationStatus = operationStatus;
        }
        /// <summary>
        /// 能力を設定する。
        /// </summary>
        /// <param name="capacity">能力</param>
        public void SetCapacity(int capacity)
        {
            // Any int is stored as given, with no range check.
            _capacity = capacity;
        }
        /// <summary>
        /// 直前エラーデータ数を設定する。
        /// </summary>
        /// <param name="preErrorDataNum">直前エラーデータ数</param>
        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            _preErrorDataNum = preErrorDataNum;
        }
        /// <summary>
        /// エラー履歴最大件数
        /// </summary>
        public int ErrorHistoryNum
        {
            // Fixed at 10 entries.
            get { return 10; }
        }
        /// <summary>
        /// エラコードを設定する。
        /// </summary>
        /// <param name="errorCode">エラコード</param>
        public void SetErrorCode(string errorCode)
        {
            _errorCode = errorCode;
        }
        /// <summary>
        /// 分岐番号を設定する。
        /// </summary>
        /// <param name="branchNo">分岐番号</param>
        public void SetBranchNo(int branchNo)
        {
            _branchNo = branchNo;
        }
        /// <summary>
        /// グループ番号を設定する。
        /// </summary>
        /// <param name="groupNo">グループ番号</param>
        public void SetGroupNo(int groupNo)
        {
            _groupNo = groupNo;
        }

        /// <summary>
        /// 室内吸い込み温度を設定する。
        /// </summary>
        /// <param name="TempAirIntake">室内吸い込み温度</param>
        public void SetTempAirIntake(double tempAirIntake)
        {
            _tempAirIntake = tempAirIntake;
        }
        /// <summary>
        /// 室内設定温度を設定する。
        /// </summary>
        /// <param name="TempAirSet">室内設定温度</param>
        public void SetTempAirSet(double tempAirSet)
        {
            _tempAirSet = tempAirSet;
        }

        /// <summary>
        /// 0.5刻みが有効かのフラグを設定する
        /// </summary>
        /// <param name="isHalfStepEnabled"></param>
        public void SetIsHalfStepEnabled(bool isHalfStepEnabled)
        {
            // Stored as given; IndividualMonitorBU passes true.
            this._isHalfStepEnabled = isHalfStepEnabled;
        }

        /// <summary>
        /// スリム冷媒種別を設定する。
        /// </summary>
        /// <param name="slimReibaiType">スリム冷媒種別</param>
        public void SetSlimReibaiType(int slimReibaiType)
        {
            _slimReibaiType = slimReibaiType;
        }

        /// <summary>
        /// 分岐番号が存在するか
        /// </summary>
        /// <returns>分岐番号が存在するか</returns>
        public bool HasBunkiNo() { return true; }

        /// <summary>
        /// 室内設定温度が表示可能か
        /// </summary>
        /// <returns>室内設定温度が表示可能か</returns>
        public bool CanDispTempAirSet() { return TempAirSet < 999d; }

        /// <summary>
        /// オンオフを設定
        /// </summary>
        /// <param name="OnOff">オンオフ</param>
        public void SetOnOff(int onOff)
        {
            _onOff = onOff;
        }
        /// <summary>
        /// モードを設定
        /// </summary>
        /// <param name="Mode">モード</param>
        public void SetMode(int mode)
        {
            _mode = mode;
        }

        /// <summary>
        /// 室内吸い込み温度を取得
        /// </summary>
        /// <returns> 室内吸い込み温度</returns>
        public double GetTempAirIntake()
        {
            // Stays 0, and is returned as 0, if the display type is neither Celsius nor
            // Fahrenheit.
            double tempChanged = 0;
            
            // 温度表示単位取得
            ValueDisplayTypeModel tdType = _mtNetPackage.ValueDispType;

            // 温度変換    
            if (tdType.TempDispType == ValueDisplayTypeModel.TempDisplayType.Celius)
            {
                //摂氏はそのまま
                tempChanged = _tempAirIntake;
            }
            else if (tdType.TempDispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
            {
                //華氏に変換
                tempChanged = (Int32)((((_tempAirIntake * 9 / 5) + 32) * 10) + 0.5) / 10d;
            }

            // Celsius returns the stored value unchanged. Fahrenheit computes C*9/5+32, multiplies
            // by 10, adds 0.5 and truncates with the Int32 cast before dividing by 10. For
            // example, 22.3 gives 72.14, then 721.4, then 721.9, then 721, so 72.1.
            return tempChanged;
        }

        /// <summary>
        /// 室内設定温度を取得
        /// </summary>
        /// <returns> 室内設定温度</returns>
        public double GetTempAirSet()
        {
            //温度表示単位取得
            ValueDisplayType tdType = new ValueDisplayType(_mtNetPackage);

            //温度変換
            double autoAirflow = tdType.ConvertTempValueCurrentSettingForBUWH(_tempAirSet);

            // The conversion is delegated to a ValueDisplayType built from the same library
            // instance, unlike GetTempAirIntake, which converts inline.
            return autoAirflow;
        }
        #endregion メソッド
    }
}
