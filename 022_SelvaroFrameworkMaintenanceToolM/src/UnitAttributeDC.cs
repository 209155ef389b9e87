/*
 * Holds the monitored state of one unit of this kind. It has preset identity fields, plus
 * capacity, operation status, pre-error count and error code behind IOperationStatus, and an
 * IsNewType flag derived from the kisyu code. Monitors such as IndividualMonitorDC fill the
 * operation status and error code through IOperationStatus; the other values change only through
 * their setters. ErrorHistoryNum is fixed at 10.
 */
using System.Xml.Serialization;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// DC(インバータターボ)用のアドレス属性クラス
    /// </summary>
    public class UnitAttributeDC : UnitAttribute, IOperationStatus, IMCDC
    {
        #region フィールド
        private int _capacity;
        private UpdateOperationStatus.OperationStatus _operationStatus;
        private int _preErrorDataNum;
        /// <summary>
        /// Left null by the constructor, so ErrorCode returns null until SetErrorCode is called.
        /// </summary>
        private string _errorCode;

        /// <summary>
        /// システム構成情報取得メソッド
        /// </summary>
        public override string AttributeName => "インバータターボチラー";

        #endregion //フィールド

        #region プロパティ

        /// <summary>
        /// 能力取得メソッド
        /// </summary>
        /// <returns>能力</returns>
        public int Capacity => _capacity;

        /// <summary>
        /// 事前異常取得メソッド
        /// </summary>
        /// <returns>事前異常</returns>
        public int PreErrorDataNum => _preErrorDataNum;

        /// <summary>
        /// 運転、停止状態を取得する
        /// </summary>
        public UpdateOperationStatus.OperationStatus OperationStatus => _operationStatus;

        /// <summary>
        /// 異常コードを取得する
        /// </summary>
        public string ErrorCode => _errorCode;

        /// <summary>
        /// 新型か？
        /// </summary>
        public bool IsNewType
        {
            get
            {
                // True only for KisyuCode 244; the 999 preset from the constructor gives false, so
                // the flag stays false until a stored kisyu code of 244 replaces the preset.
                if (_kisyuCode == 244) { return true; }
                return false;
            }
        }

        #endregion //プロパティ

        #region コンストラクタ

        /// <summary>
        /// インバータターボチラー対応のアドレス属性クラスのコンストラクタ
        /// </summary>
        /// <param name="adr">アドレス番号</param>
        public UnitAttributeDC(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // Presets the base fields: the address from adr, codes and capacity at 999, the
            // version fields from MnetCommandsAnalyzer.SoftVersionNum, an empty type name and the
            // library package.
            _address = adr;
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _capacity = 999;
            _monitorCommGeneration = 0.0f;
            _mSpec = 999;
            _softwareVersion = MnetCommandsAnalyzer.SoftVersionNum;
            _subSoftwareVersion = MnetCommandsAnalyzer.SoftVersionNum;
            _unitType = MnetCommandsAnalyzer.SoftVersionNum;
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
            // Status starts at Stop and the pre-error count at 0 before any monitor runs.
            _operationStatus = UpdateOperationStatus.OperationStatus.Stop;
            _preErrorDataNum = 0;
        }

        /// <summary>
        /// 運転、停止状態をセットする
        /// </summary>
        /// <param name="operationStatus">運転、停止状態</param>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            // IndividualMonitorDC passes Unsupported here when the operation reply is missing or
            // its code is not 0, 1 or 3.
            _operationStatus = operationStatus;
        }

        /// <summary>
        /// 能力をセットする
        /// </summary>
        /// <param name="capacity">能力</param>
        public void SetCapacity(int capacity)
        {
            _capacity = capacity;
        }

        /// <summary>
        /// 事前異常をセットする
        /// </summary>
        /// <param name="preErrorDataNum">事前異常</param>
        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            _preErrorDataNum = preErrorDataNum;
        }

        /// <summary>
        /// 異常履歴データの数
        /// </summary>
        public int ErrorHistoryNum => 10;

        /// <summary>
        /// 異常コードをセットする
        /// </summary>
        /// <param name="errorCode">異常コード</param>
        public void SetErrorCode(string errorCode)
        {
            // IndividualMonitorDC calls this only when its error history slot answered; the string
            // is stored unchanged.
            _errorCode = errorCode;
        }

        #endregion //コンストラクタ
    }
}
