/*
 * Holds the monitored state of one unit: raw capacity, pre-error count, operation status, last
 * error code and error-history count. The monitoring and status code write these values through
 * the Set methods. ErrorHistoryNum alone has a public setter, and IndividualMonitorHU writes it
 * directly.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class UnitAttributeHU : UnitAttribute, IOperationStatus
    {
        /// <summary>
        /// Starting values until the first monitoring pass are capacity 999, status Stop and no
        /// pre-errors. 999 is also what IndividualMonitorHU stores when the model reply is missing.
        /// </summary>
        public UnitAttributeHU(int adr, MainteToolNetLibrary mtNetPackage) : base(adr, mtNetPackage)
        {
            this.SetCapacity(999);
            this.SetOperationStatus(UpdateOperationStatus.OperationStatus.Stop);
            this.SetPreErrorDataNum(0);

            //エラー履歴データ数の初期値
            this.ErrorHistoryNum = 1;
        }

        #region プロパティ
        
        public override string AttributeName
        {
            get
            {
                return Res.StringResDef.hexProcess;
            }
        }

        /// <summary>
        /// 能力表示値 ※単位はRAWのまま
        /// </summary>
        public int Capacity {get; private set;}

        /// <summary>
        /// 事前エラー総数
        /// </summary>
        public int PreErrorDataNum { get; private set;}

        /// <summary>
        /// 運転状態
        /// </summary>
        public UpdateOperationStatus.OperationStatus OperationStatus { get; private set; }

        /// <summary>
        /// エラーコード
        /// </summary>
        public string ErrorCode { get; private set; }

        /// <summary>
        /// エラー履歴データ数
        /// </summary>
        public int ErrorHistoryNum { get; set; }

        #endregion // プロパティ


        #region パブリック

        /// <summary>
        ///  OperationStatus設定
        /// </summary>
        /// <param name="operationStatus">OperationStatus</param>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            this.OperationStatus = operationStatus;
        }

        /// <summary>
        /// 能力設定
        /// </summary>
        /// <param name="capacity">能力</param>
        public void SetCapacity(int capacity)
        {
            // Stored as given with no range check. Conversion for display, such as to UL model
            // numbers, happens in ValueDisplayType.ConvertCapaToULModelIfNeeded and not here.
            this.Capacity = capacity;
        }

        /// <summary>
        /// 事前エラー総数設定
        /// </summary>
        /// <param name="preErrorDataNum">事前エラー総数</param>
        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            this.PreErrorDataNum = preErrorDataNum;
        }

        /// <summary>
        /// エラーコード設定
        /// </summary>
        /// <param name="errorCode">エラーコード</param>
        public void SetErrorCode(string errorCode)
        {
            // Null or empty values are stored unchanged. IndividualMonitorHU passes an empty
            // string when no error history reply arrives.
            this.ErrorCode = errorCode;
        }

        #endregion // パブリック
    }
}
