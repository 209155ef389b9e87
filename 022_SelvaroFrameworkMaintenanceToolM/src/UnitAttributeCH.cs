/*
 * Holds per-unit data for this group, like the chiller attribute class but with its own rules.
 * IsNewChiller also accepts the EcoV check and kisyu codes 113 to 115. Edge-time and detail-code
 * visibility use fixed code lists, and the paired cooling unit address is this address plus 50, so
 * address 3 pairs with 53. MonitorChillerFunction is not supported here, so the chiller function
 * model changes only through SetChillerFunction.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ビワ系統個別情報の保持用クラス
    /// </summary>
    public class UnitAttributeCH : UnitAttribute, IOperationStatus, IChillerUnit
    {
        /// <summary>ビワ系統の機種属性名</summary>
        public override string AttributeName
        {
            // The label is looked up from MessageLibrary on every read.
            get { return MessageLibrary.GetLabel(MessageLibrary.MessageKey.CHYUNIT_BIWA_INITIAL_STRING); }
        }
        /// <summary>能力数値（型式）</summary>
        private int _capacity;
        /// <summary>接続機器毎の保持機種属性データの大項目から見た運転状態</summary>
        private UpdateOperationStatus.OperationStatus _operationStatus;
        /// <summary>表示データ監視可能数</summary>
        private int _preErrorDataNum;
        /// <summary>機種別運転エラーコード</summary>
        private string _errorCode;
        /// <summary>機種別エラー履歴件数</summary>
        private int _errorHistoryNum;

        /// <summary>
        /// Created in the constructor, so ChillerFunction is not null before SetChillerFunction is
        /// called.
        /// </summary>
        private ChillerFunctionModel _chillerFunction;

        /// <summary>
        /// 対応するチラー冷却ユニットアドレス
        /// </summary>
        public int PairedCLAddress { get { return Address + 50; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="mtNetPackage"></param>
        public UnitAttributeCH(int adr, MainteToolNetLibrary mtNetPackage)
        {
            _chillerFunction = new ChillerFunctionModel();

            // アドレスと機種属性コードをprivate属性へ格納する
            _address = adr;
            // 999 marks codes not yet read. IndividualMonitorCH treats an MSpec of 999 as invalid
            // and re-reads the kisyu data.
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _capacity = 999;
            _monitorCommGeneration = 0;
            _mSpec = 999;
            _softwareVersion = MessageLibrary.GetLabel(MessageLibrary.MessageKey.HYPHEN);
            _subSoftwareVersion = MessageLibrary.GetLabel(MessageLibrary.MessageKey.HYPHEN);
            _unitType = MessageLibrary.GetLabel(MessageLibrary.MessageKey.HYPHEN);
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;

            _operationStatus = UpdateOperationStatus.OperationStatus.Stop;
            _preErrorDataNum = 0;
            // The default of 16 is kept until setErrorHistoryNum is called with a positive count
            // from IndividualMonitorCH.
            _errorHistoryNum = 16;

            // Error state display stays off until monitoring enables it.
            _canErrorStateDisp = false;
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
            get { return _errorCode; }
        }

        // インバーターチラー判定
        public bool IsInverterChiller
        {
            get
            {
                // Only kisyu code 12 with type code 3 returns true. For example, kisyu 12 with
                // type 4, or kisyu 13 with type 3, returns false.
                if (KisyuCode == 12 && TypeCode == 3)
                {
                    return true;
                }

                return false;
            }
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
            get { return _errorHistoryNum; }
        }

        /// <summary>
        /// ErrorHistoryNumを設定する
        /// </summary>
        /// <param name="errorHistoryNum">設定する個数</param>
        public void setErrorHistoryNum(int errorHistoryNum)
        {

            // The value is stored as given, with no range check.
            _errorHistoryNum = errorHistoryNum;
        }

        /// <summary>
        /// 機種別運転エラーコードを設定する
        /// </summary>
        /// <param name="errorCode"></param>
        public void SetErrorCode(string errorCode)
        {
            _errorCode = errorCode;
        }

        /// <summary>
        /// 最終エラーからの熱交出入口温度履歴を見るボタン表示可否を返却します。
        /// </summary>
        /// <returns>
        /// true:表示する
        /// false:表示しない
        /// </returns>
        public bool CanShowEdgeTime()
        {
            // Type codes 1, 3, 4, 5, 6, 8 and 12 return true. For example, 2, 7 and the
            // placeholder 999 return false.
            switch (this.TypeCode)
            {
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                case 8:
                case 12:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// エラー履歴詳細画面でエラー詳細コードを表示するか判定
        /// </summary>
        /// <returns>True:表示する/False:表示しない</returns>
        public bool CanShowErrorDetailCode()
        {
            bool IsDetailCodeVisible = false;

            // Only the five listed kisyu codes show the detail code. Any other value, including
            // the placeholder 999, returns false.
            if (KisyuCode == 32 || KisyuCode == 49 || KisyuCode == 51 ||
                KisyuCode == 97 || KisyuCode == 99)

            {
                IsDetailCodeVisible = true;
            }

            return IsDetailCodeVisible;
        }

        /// <summary>
        /// 新チラーかどうか判定する
        /// </summary>
        /// <returns>True:新チラー/False:旧チラー</returns>
        public bool IsNewChiller()
        {
            // EcoVの場合はtrue
            if (IsEcovBrineCooler()) return true;

            // 種別が8以上なら新チラー
            if (_typeCode >= 8 && _typeCode != 999) return true;

            // Reached when the EcoV check fails and the type code is below 8 or is 999. For
            // example, type code 3 with kisyu code 114 still returns true, while kisyu code 999
            // returns false.
            switch (_kisyuCode)
            {
                /* ビワ系 */ 
                case 113:
                case 114:
                case 115:
                    return true;
                default:
                    return false;
            }
        }

        public ChillerFunctionModel ChillerFunction { get { return _chillerFunction; } }

        public void SetChillerFunction(ChillerFunctionModel model)
        {
            _chillerFunction = model;
        }

        public MnetCommandAnalyzerResult MonitorChillerFunction()
        {
            // Always throws NotSupportedException, so callers must not request chiller function
            // monitoring for this type.
            throw new System.NotSupportedException();
        }
    }
}
