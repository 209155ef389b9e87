/*
 * Holds the monitored state of one unit: the base identity fields, plus capacity, operation
 * status, pre-error count, error code, error history count and a ChillerFunctionModel. The
 * constructor presets every field, and callers change them afterwards through the Set methods. The
 * Can and Is checks derive display decisions from TypeCode and KisyuCode. PairedCHAddress
 * subtracts 50 from the address, so address 101 gives 51. MonitorChillerFunction throws
 * NotSupportedException on every call.
 */
using System;
using System.Xml.Serialization;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.CommunicationEngine;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// チラー液温調当専用のアドレス属性クラス
    /// </summary>
    public class UnitAttributeCL : UnitAttribute, IOperationStatus, IChillerUnit
    {
        /// <summary>
        /// Capacity, operation status, pre-error count and error code back the IOperationStatus
        /// members, and each one changes only through its setter.
        /// </summary>
        private int _capacity;
        private UpdateOperationStatus.OperationStatus _operationStatus;
        private int _preErrorDataNum;
        private string _errorCode;
        /// <summary>
        /// Starts at 16 in the constructor and can be replaced through setErrorHistoryNum.
        /// </summary>
        private int _errorHistoryNum;
        /// <summary>
        /// Assigned a new model in the constructor so ChillerFunction has a value before any call
        /// to SetChillerFunction.
        /// </summary>
        ChillerFunctionModel _chillerFunction;

        /// <summary>
        /// システム構成情報取得メソッド
        /// </summary>
        public override string AttributeName => "チラー液温調当";

        /// <summary>
        /// 対象ユニットのチラーユニットアドレスを取得する
        /// </summary>
        public int PairedCHAddress => Address - 50;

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

        #endregion //プロパティ

        #region コンストラクタ

        /// <summary>
        /// チラー液温調当アドレス属性クラスのコンストラクタ
        /// </summary>
        /// <param name="adr">アドレス番号</param>
        public UnitAttributeCL(int adr, MainteToolNetLibrary mtNetPackage)
        {
            _chillerFunction = new ChillerFunctionModel();

            // The address comes from adr; the code fields and capacity start at 999 and the status
            // at Stop until something stores new values.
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
            _operationStatus = UpdateOperationStatus.OperationStatus.Stop;
            _preErrorDataNum = 0;
            // Sixteen history entries by default, whereas the other attributes here use a fixed 10
            // or a starting value of 1.
            _errorHistoryNum = 16;
            _canErrorStateDisp = false;
        }

        /// <summary>
        /// 運転、停止状態をセットする
        /// </summary>
        /// <param name="operationStatus">運転、停止状態</param>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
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
        public int ErrorHistoryNum => _errorHistoryNum;

        /// <summary>
        /// 異常履歴データの数を設定する
        /// </summary>
        public void setErrorHistoryNum(int errorHistoryNum)
        {
            _errorHistoryNum = errorHistoryNum;
        }

        /// <summary>
        /// 異常コードをセットする
        /// </summary>
        /// <param name="errorCode">異常コード</param>
        public void SetErrorCode(string errorCode)
        {
            _errorCode = errorCode;
        }

        #endregion //コンストラクタ

        #region パブリック メソッド
        /// <summary>
        /// 工場出荷エッジ時間を取得できるかどうか
        /// </summary>
        public bool CanShowEdgeTime()
        {
            // True only for TypeCode 1, 5, 6, 7 or 12; for example, 8 or the preset 999 returns
            // false.
            if (TypeCode == 1 || TypeCode == 5 || TypeCode == 6 || TypeCode == 7 || TypeCode == 12)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 異常コードの詳細情報を表示できるかどうか
        /// </summary>
        public bool CanShowErrorDetailCode() => true;

        /// <summary>
        /// 新タイプのチラーか（詳細表示など）
        /// </summary>
        public bool IsNewChiller()
        {
            //ECOVかチラー系
            if (IsEcovBrineCooler())
            {
                // The checks run in order and the first match wins: the brine cooler test first,
                // then the TypeCode range, then the KisyuCode.
                return true;
            }
            //新ストラダ系
            if (this._typeCode >= 8 &&
                this._typeCode != 999)
            {
                // TypeCode 8 and above counts, except 999, the value the constructor presets; so
                // 12 returns true here, while 999 falls through to the KisyuCode check.
                return true;
            }
            //126液温調-旧チラーとは機能が異なる
            if (this._kisyuCode == 6)
            {
                // KisyuCode 6 alone qualifies at this point; any other code that reaches here
                // yields false.
                return true;
            }
            return false;
        }

        /// <summary>
        /// ユニット個別機能の情報を取得する
        /// </summary>
        /// <returns>取得できる機能の情報モデル</returns>
        public ChillerFunctionModel ChillerFunction => _chillerFunction;

        /// <summary>
        /// ユニット個別機能の情報をセットする
        /// </summary>
        public void SetChillerFunction(ChillerFunctionModel model)
        {
            // Replaces the whole model reference; the passed model is stored as it is.
            _chillerFunction = model;
        }

        /// <summary>
        /// チラーユニットアドレスから各機能モニタ結果を取得する
        /// </summary>
        /// <returns>
        /// 各機能モニタ結果
        /// </returns>
        public MnetCommandAnalyzerResult MonitorChillerFunction() => throw new NotSupportedException();

        #endregion //パブリック メソッド

    }

}
