/*
 * Holds the attribute data for one MFCU unit. Besides the shared UnitAttribute fields, it keeps
 * operation-status data through IOperationStatus and indoor-unit data such as group, branch,
 * temperatures and run settings through IIndoorSeries. Monitor code fills these fields by casting
 * the shared attribute to those interfaces and calling the Set methods, and read-only properties
 * return the raw values. Two readers convert for display: GetTempAirIntake follows the library's
 * current temperature unit, and GetTempAirSet hands the set temperature and the half-step flag to
 * ValueDisplayType. CanDispTempAirSet uses the 999 starting value to decide whether the set
 * temperature can be shown.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 属性：MFCUを管理します。
    /// </summary>
    /// <remarks></remarks>
    public class UnitAttributeMFCU : UnitAttribute, IOperationStatus, IIndoorSeries
    {

        // 能力
        private int _capacity;
        // 運転状態
        private UpdateOperationStatus.OperationStatus _operationStatus;
        // エラー番号出力順序
        private int _preErrorDataNum;
        // エラーコード
        private string _errorCode;
        // 分岐No
        private int _branchNo;
        // グループNo
        private int _groupNo;
        // 吸込温度
        private double _tempAirIntake;
        // 設定温度
        private double _tempAirSet;
        // ハーフステップ
        private bool _isHalfStepEnabled;
        // スリム冷媒タイプ
        private int _slimReibaiType;
        // 入り切り
        private int _onOff;
        // 運転モード
        private int _mode;

        #region プロパティ

        #region コンストラクタ

        /// <summary>
        /// 情報の初期化を行います。
        /// </summary>
        /// <param name="adr">アドレス番号</param>
        /// <param name="mtNetPackage">本監視で使用しているメインテナンスツールネットライブラリ</param>
        /// <remarks></remarks>
        public UnitAttributeMFCU(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // The address and library come from the caller, and the other fields get fixed
            // starting values.
            _address = adr;
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _monitorCommGeneration = 0;
            _mSpec = 999;
            _softwareVersion = OT.SetSotwereVersion;
            _subSoftwareVersion = OT.SetSotwereVersion;
            _unitType = OT.SetSotwereVersion;
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
            // _isHalfStepEnabled, _slimReibaiType and _errorCode are not assigned here, so they
            // start as false, 0 and null.
            _operationStatus = UpdateOperationStatus.OperationStatus.Stop;
            _capacity = 999;
            _preErrorDataNum = 0;
            _branchNo = 999;
            _groupNo = 999;
            _tempAirIntake = 999d;
            // This starting value of 999d makes CanDispTempAirSet return false until a real set
            // temperature is stored.
            _tempAirSet = 999d;
            _onOff = 999;
            _mode = 999;
        }
        #endregion

        #region var

        #region 属性

        /// <summary>
        /// 属性名を返します。
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public override string AttributeName
        {
            get
            {
                // The name is taken from resources, so it follows the resource culture.
                return Resources.AttributeMFCU;
            }
        }
        #endregion

        #region 能力

        /// <summary>
        /// 能力を返します。
        /// </summary>
        /// <returns>能力</returns>
        /// <remarks></remarks>
        public int Capacity
        {
            get
            {
                // This returns 999 until SetCapacity stores a value.
                return _capacity;
            }
        }
        #endregion

        #region エラー番号出力順序

        /// <summary>
        /// エラー番号出力順序を返します。
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public int PreErrorDataNum
        {
            get
            {
                // This returns 0 until SetPreErrorDataNum runs.
                return _preErrorDataNum;
            }
        }
        #endregion

        #region 運転状態

        /// <summary>
        /// 運転状態を返します。
        /// </summary>
        /// <returns>運転状態</returns>
        /// <remarks></remarks>
        public UpdateOperationStatus.OperationStatus OperationStatus
        {
            get
            {
                // This returns Stop until SetOperationStatus runs.
                return _operationStatus;
            }
        }

        #endregion

        #region エラーコード

        /// <summary>
        /// エラーコードを返します
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public string ErrorCode
        {
            get
            {
                // This returns null until SetErrorCode runs.
                return _errorCode;
            }
        }
        #endregion

        #region 分岐No
        /// <summary>
        /// 分岐Noを返します。
        /// </summary>
        /// <remarks></remarks>
        public int BranchNo
        {
            get
            {
                // This returns 999 until SetBranchNo runs, while HasBunkiNo reports true
                // regardless.
                return _branchNo;
            }
        }
        #endregion

        #region グループNo
        /// <summary>
        /// グループNoを返します。
        /// </summary>
        /// <remarks></remarks>
        public int GroupNo
        {
            get
            {
                // This stays 999 until SetGroupNo is called, for example by monitor code when the
                // group request answers.
                return _groupNo;
            }
        }
        #endregion

        #region 吸込温度
        /// <summary>
        /// 吸込温度を返します。
        /// </summary>
        /// <remarks></remarks>
        public double TempAirIntake
        {
            get
            {
                // This is the raw value in Celsius. GetTempAirIntake converts it when the display
                // is set to Fahrenheit.
                return _tempAirIntake;
            }
        }
        #endregion

        #region 設定温度
        /// <summary>
        /// 設定温度を返します。
        /// </summary>
        /// <remarks></remarks>
        public double TempAirSet
        {
            get
            {
                // This is the raw stored value. GetTempAirSet is the reader that applies the
                // display settings and the half-step flag.
                return _tempAirSet;
            }
        }
        #endregion

        #region ハーフステップ
        /// <summary>
        /// ハーフステップの有効/無効
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool IsHalfStepEnabled
        {
            // This is false until SetIsHalfStepEnabled is called.
            get { return _isHalfStepEnabled; }
        }
        #endregion

        #region ** ベビースリム対応追加 **
        /// <summary>
        /// スリム冷媒タイプを返します
        /// </summary>
        /// <remarks></remarks>
        public int SlimReibaiType
        {
            get
            {
                // This is 0 until SetSlimReibaiType is called, because the constructor does not
                // assign it.
                return _slimReibaiType;
            }
        }
        #endregion

        #region ** 入り切り対応追加 2015/5/28 **

        /// <summary>
        /// 入り切りを返します
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public int OnOff
        {
            get
            {
                // This returns 999 until SetOnOff stores a value.
                return _onOff;
            }
        }

        /// <summary>
        /// 運転モードを返します
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public int Mode
        {
            get
            {
                // This returns 999 until SetMode stores a value.
                return _mode;
            }
        }

        #endregion
        #endregion

        #region 運転状態

        /// <summary>
        /// 運転状態を設定します。
        /// </summary>
        /// <param name="operationStatus">運転状態</param>
        /// <remarks></remarks>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            // Any status value is accepted and kept until the next call.
            _operationStatus = operationStatus;
        }
        #endregion

        #region 能力

        /// <summary>
        /// 能力を設定します。
        /// </summary>
        /// <param name="capacity">能力</param>
        /// <remarks></remarks>
        public void SetCapacity(int capacity)
        {
            // The value is stored as given, with no range check.
            _capacity = capacity;

        }
        #endregion

        #region エラー番号出力順序

        /// <summary>
        /// エラー番号出力順序を設定します。
        /// </summary>
        /// <param name="preErrorDataNum"></param>
        /// <remarks></remarks>
        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            // The value is stored as given and read back only through PreErrorDataNum.
            _preErrorDataNum = preErrorDataNum;
        }
        #endregion

        #region エラー履歴取得数

        /// <summary>
        /// エラー履歴取得数を取得
        /// </summary>
        /// <returns>エラー履歴取得数</returns>
        /// <remarks></remarks>
        public int ErrorHistoryNum
        {
            // MFCU型の場合は取得数固定です
            get
            {
                // The same 10 is returned for every MFCU unit.
                return 10;
            }
        }
        #endregion

        #region エラーコード

        /// <summary>
        /// エラーコードを設定します。
        /// </summary>
        /// <param name="errorCode">エラーコード</param>
        /// <remarks></remarks>
        public void SetErrorCode(string errorCode)
        {
            // A null or empty code replaces the previous one as it is.
            _errorCode = errorCode;

        }
        #endregion

        #region 分岐No

        /// <summary>
        /// 分岐Noを設定します。
        /// </summary>
        /// <remarks></remarks>
        public void SetBranchNo(int branchNo)
        {
            // The value is stored as given; HasBunkiNo does not read it.
            _branchNo = branchNo;
        }
        #endregion

        #region グループNo

        /// <summary>
        /// グループNoを設定します。
        /// </summary>
        /// <remarks></remarks>
        public void SetGroupNo(int groupNo)
        {
            // Monitor code calls this through IIndoorSeries after a group answer arrives.
            _groupNo = groupNo;
        }
        #endregion

        #region 吸込温度

        /// <summary>
        /// 吸込温度取得
        /// </summary>
        /// <remarks></remarks>
        public void SetTempAirIntake(double tempAirIntake)
        {
            // The value is expected in Celsius, because GetTempAirIntake returns it untouched in
            // Celsius mode and converts from it in Fahrenheit mode.
            _tempAirIntake = tempAirIntake;
        }
        #endregion

        #region 設定温度

        /// <summary>
        /// 設定温度取得
        /// </summary>
        /// <remarks></remarks>
        public void SetTempAirSet(double tempAirSet)
        {
            // Storing any value below 999 makes CanDispTempAirSet return true.
            _tempAirSet = tempAirSet;
        }
        #endregion

        #region ハーフステップ

        /// <summary>
        /// ハーフステップの有効/無効
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public void SetIsHalfStepEnabled(bool isHalfStepEnabled)
        {
            // This flag is passed along by GetTempAirSet when it converts the set temperature.
            _isHalfStepEnabled = isHalfStepEnabled;
        }
        #endregion

        #region ** ベビースリム対応追加 **
        /// <summary>
        /// スリム冷媒タイプ
        /// </summary>
        /// <remarks></remarks>
        public void SetSlimReibaiType(int slimReibaiType)
        {
            // The value is stored as given, with no range check.
            _slimReibaiType = slimReibaiType;
        }
        #endregion

        #region 機器に分岐Noがある場合、機能の分岐No有無を返す
        /// <summary>
        /// 機器に分岐Noがある場合、機能の分岐No有無を返す
        /// </summary>
        /// <remarks></remarks>
        public bool HasBunkiNo()
        {
            // This is constant true for every MFCU unit, whatever _branchNo holds.
            return true;
        }
        #endregion

        #region 設定温度の表示が可能かどうか

        /// <summary>
        /// 設定温度の表示が可能かどうか
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool CanDispTempAirSet()
        {
            bool flg = false;
            // Worked case: a stored 24.5 gives true, while the 999 starting value, or any value of
            // 999 or more, gives false.
            if (_tempAirSet < 999d)
            {
                flg = true;
            }
            return flg;
        }
        #endregion

        #region ** 入り切り対応追加 2015/5/28 **
        /// <summary>
        /// 入り切りを設定します
        /// </summary>
        /// <remarks></remarks>
        public void SetOnOff(int onOff)
        {
            // The value is stored as given; OnOff returns it.
            _onOff = onOff;
        }

        /// <summary>
        /// 運転モードを設定します
        /// </summary>
        /// <remarks></remarks>
        public void SetMode(int mode)
        {
            // The value is stored as given; Mode returns it.
            _mode = mode;
        }
        #endregion
        #endregion

        #region エリアコントローラのユーザ認証により取得したデータ

        /// <summary>
        /// 吸込み温度取得
        /// </summary>
        /// <returns>有効でない値の場合は0を返す</returns>
        public double GetTempAirIntake()
        {

            // d starts at 0, and 0 is what the method returns when the display type is neither
            // Celsius nor Fahrenheit.
            double d = 0;

            // The display type is read from the library on every call, so a change of setting
            // takes effect on the next read without touching the stored value.
            ValueDisplayTypeModel vdt = _mtNetPackage.ValueDispType;
            if (vdt.TempDispType == ValueDisplayTypeModel.TempDisplayType.Celius) // 摂氏表示
            {
                // In Celsius the stored value is returned untouched, including the 999 starting
                // value.
                d = _tempAirIntake;
            }
            else if (vdt.TempDispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit) // 華氏表示
            {
                // The value is converted from Celsius to Fahrenheit and rounded to one decimal by
                // adding 0.5 to ten times the value and truncating. For example, 22.3 gives 72.14,
                // then 721.9, then 721, and so 72.1.
                d = (int)(((_tempAirIntake * 9d / 5d) + 32.0d) * 10.0d + 0.5d) / 10.0d; // 少数第2位四捨五入
            }

            return d;

        }

        #region 設定温度
        /// <summary>
        /// 設定温度取得
        /// </summary>
        /// <returns>設定温度</returns>
        /// <remarks></remarks>
        public double GetTempAirSet()
        {
            var valueDisplayType = new ValueDisplayType(_mtNetPackage);
            // A new ValueDisplayType is built from the library on each call, so the current
            // display settings apply. The raw set temperature and the half-step flag are both
            // passed to it.
            return valueDisplayType.ConvertTempValueCurrentSetting(_tempAirSet, _isHalfStepEnabled);
        }
        #endregion

        #endregion
    }
}
