/*
 * Holds per-unit data for this group. It combines the base UnitAttribute fields, set to
 * placeholders at construction, with capacity, operation status, pre-error count and error code
 * exposed through IOperationStatus. Monitoring classes fill it through the setters. Until then the
 * numeric codes read 999, the version and unit type texts hold the hyphen label, and the type name
 * is empty.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// キャビネットファンレス系統個別情報の保持用クラス
    /// </summary>
    public class UnitAttributeCD : UnitAttribute, IOperationStatus
    {
        /// <summary>キャビネットファンレス系統の機種属性名</summary>
        public override string AttributeName
        {
            // The label is looked up from MessageLibrary on every read rather than kept in a
            // field.
            get { return MessageLibrary.GetLabel(MessageLibrary.MessageKey.CABINET_STRING); }
        }
        /// <summary>能力数値（型式）</summary>
        private int _capacity;
        /// <summary>接続機器毎の保持機種属性データの大項目から見た運転状態</summary>
        private UpdateOperationStatus.OperationStatus _operationStatus;
        /// <summary>表示データ監視可能数</summary>
        private int _preErrorDataNum;
        /// <summary>機種別運転エラーコード</summary>
        private string _errorCode;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="mtNetPackage"></param>
        public UnitAttributeCD(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // アドレスと機種属性コードをprivate属性へ格納する
            _address = adr;
            // 999 marks a value not yet read from the unit. IndividualMonitorCH, for example,
            // re-reads kisyu data while MSpec is still 999.
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            // Starts as an empty ConnectInfo, so it is not null before connection info is read.
            _connectInfo = new ConnectInfo();
            _capacity = 999;
            _monitorCommGeneration = 0;
            _mSpec = 999;
            // These texts start as the hyphen label rather than an empty string.
            _softwareVersion = MessageLibrary.GetLabel(MessageLibrary.MessageKey.HYPHEN);
            _subSoftwareVersion = MessageLibrary.GetLabel(MessageLibrary.MessageKey.HYPHEN);
            _unitType = MessageLibrary.GetLabel(MessageLibrary.MessageKey.HYPHEN);
            // The monitor classes set the type name only while it is null or empty, so this empty
            // start lets the first search fill it.
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;

            // Stays Stop and 0 until SetOperationStatus and SetPreErrorDataNum are called.
            _operationStatus = UpdateOperationStatus.OperationStatus.Stop;
            _preErrorDataNum = 0;
        }

        #region プロパティ

        /// <summary>
        /// 能力数値（型式）の取得
        /// </summary>
        public int Capacity
        {
            get { return _capacity; }
        }

        /// <summary>
        /// 表示データ監視可能数の取得
        /// </summary>
        public int PreErrorDataNum
        {
            get { return _preErrorDataNum; }
        }

        /// <summary>
        /// 接続機器毎の保持機種属性データの大項目から見た運転状態の取得
        /// </summary>
        public UpdateOperationStatus.OperationStatus OperationStatus
        {
            get { return _operationStatus; }
        }
        /// <summary>
        /// 機種別運転エラーコードの取得
        /// </summary>
        public string ErrorCode
        {
            // Returns null until SetErrorCode is called, because the constructor leaves _errorCode
            // unset.
            get { return _errorCode; }
        }

        #endregion

        /// <summary>
        /// 接続機器毎の保持機種属性データの大項目から見た運転状態を設定する
        /// </summary>
        /// <param name="operationStatus"></param>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            _operationStatus = operationStatus;
        }

        /// <summary>
        /// 能力数値（型式）を設定する
        /// </summary>
        /// <param name="capacity"></param>
        public void SetCapacity(int capacity)
        {
            _capacity = capacity;
        }

        /// <summary>
        /// 表示データ監視可能数を設定する
        /// </summary>
        /// <param name="preErrorDataNum"></param>
        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            _preErrorDataNum = preErrorDataNum;
        }

        /// <summary>
        /// エラー履歴記録可能数の取得
        /// </summary>
        public int ErrorHistoryNum
        {
            // Fixed at 10 for this type. Unlike the other chiller attribute classes here, it has
            // no setter.
            get { return 10; }
        }

        /// <summary>
        /// 機種別運転エラーコードを設定する
        /// </summary>
        /// <param name="errorCode"></param>
        public void SetErrorCode(string errorCode)
        {
            _errorCode = errorCode;
        }
    }
}
