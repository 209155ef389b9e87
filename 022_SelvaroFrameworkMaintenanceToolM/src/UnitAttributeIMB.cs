/*
 * Holds the state of an IMB unit. The constructor sets the inherited fields; the monitoring code
 * then writes operation status, capacity, error history, branch and group numbers, temperatures,
 * and on/off and mode values. 999 marks a value not yet read, and every setter stores its argument
 * without checks. Because the class implements both IOperationStatus and IIndoorSeries,
 * IndividualMonitorIMB writes both the indoor and the operation fields into it. The temperature
 * getters convert values to the display unit chosen in the MainteToolNetLibrary passed to the
 * constructor.
 */
using System;
using System.CodeDom.Compiler;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// IMB属性クラス
    /// </summary>
    public class UnitAttributeIMB : UnitAttribute, IOperationStatus, IIndoorSeries
    {
        /// <summary>
        /// Holds 999 until SetCapacity stores a decoded value.
        /// </summary>
        private int _capacity;
        private UpdateOperationStatus.OperationStatus _operationStatus;

        /// <summary>
        /// Starts at 0, not at the 999 sentinel.
        /// </summary>
        private int _preErrorDataNum;

        /// <summary>
        /// Null until SetErrorCode runs, because the constructor does not initialise it.
        /// </summary>
        private string _errorCode;

        private int _branchNo;

        private int _groupNo;

        private double _tempAirIntake;

        private double _tempAirSet;

        /// <summary>
        /// Defaults to false. It is passed with the set temperature to
        /// ConvertTempValueCurrentSetting in GetTempAirSet.
        /// </summary>
        private bool _isHalfStepEnabled;

        /// <summary>
        /// Not set by the constructor, so it holds 0 until SetSlimReibaiType is called.
        /// </summary>
        private int _slimReibaiType;

        private int _onOff;

        private int _mode;

        #region プロパティ

        /// <summary>
        /// 機器の通信名を取得する。
        /// </summary>
        public override string AttributeName
        {
            get
            {
                return (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.gcl();
            }
        }

        /// <summary>
        /// 定格容量を取得する。
        /// </summary>
        public int Capacity { get { return _capacity; } }

        /// <summary>
        /// 空調機ユニットS/Wエラーメモリ記憶数を取得する。
        /// </summary>
        public int PreErrorDataNum { get { return _preErrorDataNum; } }

        /// <summary>
        /// 運転状態を取得する。
        /// </summary>
        public UpdateOperationStatus.OperationStatus OperationStatus
        {
            get { return _operationStatus; }
        }

        /// <summary>
        /// エラー履歴を取得する。
        /// </summary>
        public string ErrorCode { get { return _errorCode; } }

        /// <summary>
        /// 分岐番号を取得する。
        /// </summary>
        public int BranchNo { get { return _branchNo; } }

        /// <summary>
        /// グループ番号を取得する。
        /// </summary>
        public int GroupNo { get { return _groupNo; } }

        /// <summary>
        /// 吸込温度情報を取得する。
        /// </summary>
        public double TempAirIntake { get { return _tempAirIntake; } }

        /// <summary>
        /// 設定温度情報を取得する。
        /// </summary>
        public double TempAirSet { get { return _tempAirSet; } }

        /// <summary>
        /// 0.5度刻みの設定がされているか。
        /// </summary>
        public bool IsHalfStepEnabled { get { return _isHalfStepEnabled; } }

        /// <summary>
        /// スリムリバイタイプを取得する。
        /// </summary>
        public int SlimReibaiType { get { return _slimReibaiType; } }

        /// <summary>
        /// 運転ON･OFF情報を取得する。
        /// </summary>
        public int OnOff { get { return _onOff; } }

        /// <summary>
        /// 運転モード情報を取得する。
        /// </summary>
        public int Mode { get { return _mode; } }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// ユニット属性クラスのコンストラクタ。
        /// </summary>
        public UnitAttributeIMB(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // The inherited fields are assigned directly in this constructor. The 999 values mark
            // codes not yet received, and _monitorCommGeneration starts at 0.
            this._address = adr;

            this._attributeCode = 999;

            this._kisyuCode = 999;

            this._typeCode = 999;

            this._factoryPlaceCode = 999;

            this._connectInfo = new ConnectInfo();

            this._monitorCommGeneration = 0;

            this._mSpec = 999;

            this._softwareVersion = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dak();

            this._subSoftwareVersion = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dak();

            this._unitType = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dak();

            this._unitTypeName = "";

            this._mtNetPackage = mtNetPackage;

            // Starts as Stop until SetOperationStatus reports otherwise.
            this._operationStatus = UpdateOperationStatus.OperationStatus.Stop;

            this._capacity = 999;

            this._preErrorDataNum = 0;

            this._branchNo = 999;

            this._groupNo = 999;

            this._tempAirIntake = 999;

            this._tempAirSet = 999;

            this._onOff = 999;

            this._mode = 999;        
        }
        #endregion

        #region SetTカテゴリ

        /// <summary>
        /// 運転状態を設定する。
        /// </summary>
        /// <param name="operationStatus">運転状態情報</param>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            this._operationStatus = operationStatus;
        }

        /// <summary>
        /// 定格容量を設定する。
        /// </summary>
        /// <param name="capacity">定格容量</param>
        public void SetCapacity(int capacity)
        {
            this._capacity = capacity;
        }

        /// <summary>
        /// 空調機ユニットS/Wエラーメモリ記憶数を設定する。
        /// </summary>
        /// <param name="preErrorDataNum">空調機ユニットS/Wエラーメモリ記憶数</param>
        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            this._preErrorDataNum = preErrorDataNum;
        }

        /// <summary>
        /// エラー履歴取得数。
        /// </summary>
        public int ErrorHistoryNum
        {
            // IMB keeps 10 error history entries; UnitAttributeLC reports only 1.
            get { return 10; }
        }

        /// <summary>
        /// エラー履歴情報を設定する。
        /// </summary>
        /// <param name="errorCode">エラーコード情報</param>
        public void SetErrorCode(string errorCode)
        {
            this._errorCode = errorCode;
        }

        /// <summary>
        /// 分岐番号を設定する。
        /// </summary>
        /// <param name="branchNo">分岐番号情報</param>
        public void SetBranchNo(int branchNo)
        {
            this._branchNo = branchNo;
        }

        /// <summary>
        /// グループ番号を設定する。
        /// </summary>
        /// <param name="groupNo">グループ番号情報</param>
        public void SetGroupNo(int groupNo)
        {
            this._groupNo = groupNo;
        }

        /// <summary>
        /// 吸込温度情報を設定する。
        /// </summary>
        /// <param name="tempAirIntake">吸込温度情報</param>
        public void SetTempAirIntake(double tempAirIntake)
        {
            this._tempAirIntake = tempAirIntake;
        }

        /// <summary>
        /// 設定温度情報を設定する。
        /// </summary>
        /// <param name="tempAirSet">設定温度情報</param>
        public void SetTempAirSet(double tempAirSet)
        {
            this._tempAirSet = tempAirSet;
        }

        /// <summary>
        /// 0.5度刻みの設定がされているかを設定する。
        /// </summary>
        /// <param name="isHalfStepEnabled">0.5度刻みの設定がされているか</param>
        public void SetIsHalfStepEnabled(bool isHalfStepEnabled)
        {
            _isHalfStepEnabled = isHalfStepEnabled;
        }

        /// <summary>
        /// ユニットスリムリバイユニットタイプを設定する。
        /// </summary>
        /// <param name="slimReibaiType">ユニットスリムリバイユニットタイプ</param>
        public void SetSlimReibaiType(int slimReibaiType)
        {
            _slimReibaiType = slimReibaiType;
        }
        #endregion

        #region HasTカテゴリ

        /// <summary>
        /// 分岐番号を持っているか判定する。
        /// </summary>
        /// <returns>判定結果情報</returns>
        public bool HasBunkiNo()
        {
            // Always true for IMB, whereas UnitAttributeLC returns false.
            return true;
        }
        #endregion

        #region CanTカテゴリ

        /// <summary>
        /// 画面に設定温度を表示可能か判定する。
        /// </summary>
        /// <returns>判定結果情報</returns>
        public bool CanDispTempAirSet()
        {
            // A set temperature below 999 counts as received. The constructor default of 999,
            // which is also the value IndividualMonitorIMB keeps when no reply came, returns
            // false, as does any value above 999.
            Boolean r = false;
            //設定温度が取得できた場合は表示する（基本的にほとんどのインドアで設定温度は取れる。）
            if (_tempAirSet < 999)
            {
                r = true;
            }
            return r;
        }


        #endregion

        #region CanTCategories

        /// <summary>
        /// 運転ON･OFF情報を設定するメソッド。
        /// </summary>
        public void SetOnOff(int onOff)
        {
            this._onOff = onOff;
        }

        /// <summary>
        /// 運転モード情報を設定するメソッド。
        /// </summary>
        public void SetMode(int mode)
        {
            this._mode = mode;
        }

        #endregion

        #region ExtensionMethod

        /// <summary>
        /// 吸込温度を返す。
        /// </summary>
        public double GetTempAirIntake()
        {
            // r stays 0 when the display type is neither Celsius nor Fahrenheit.
            double r = 0;

            ValueDisplayTypeModel type = _mtNetPackage.ValueDispType;

            //摂氏の場合はそのまま
            if (type.TempDispType == ValueDisplayTypeModel.TempDisplayType.Celius)
            {
                r = _tempAirIntake;
            }
            //華氏の場合はF=(C×9/5+32)
            //補正から処理を一部移動。
            else if (type.TempDispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
            {
                 // Rounds to one decimal place. For example, 25.3 °C gives 25.3 × 9 / 5 + 32 =
                 // 77.54; times 10 is 775.4; plus 0.5 is 775.9; the cast truncates to 775; divided
                 // by 10.0 gives 77.5.
                 r = (Int32)(((_tempAirIntake * 9 / 5 + 32) * 10) + 0.5) / 10.0;
            }
            return r;
        }

        //-----------------------------------------------
        /// <summary>
        /// 設定温度
        /// </summary>
        /// <returns>Double　華氏、摂氏の別を返す</returns>
        public double GetTempAirSet()
        {
            // Set-temperature conversion is delegated to a ValueDisplayType built from the same
            // package, together with the half-step flag, whereas the intake temperature uses the
            // inline formula above.
            ValueDisplayType type = new ValueDisplayType(this._mtNetPackage);

            return type.ConvertTempValueCurrentSetting(_tempAirSet, _isHalfStepEnabled);
        }

        #endregion


    }
}
