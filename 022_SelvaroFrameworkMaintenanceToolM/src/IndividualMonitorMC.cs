/*
 * Runs individual monitoring for MC units over Mnet commands. A simple pass sends nothing and only
 * reports completion. A normal or detailed pass batches an error-history request (detail only)
 * with a power-state request, stores the results on the unit attribute and refreshes its type
 * name. In both cases completion is reported last through SetSearchCompletedStatus.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// MCの個別監視を行います。
    /// </summary>
    /// <remarks></remarks>
    internal class IndividualMonitorMC : IndividualMonitorBase, IIndividualMonitor
    {

        #region プロパティ

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="unitAttribute">コントローラー属性</param>
        /// <remarks></remarks>
        internal IndividualMonitorMC(UnitAttribute unitAttribute) : base(unitAttribute)
        {
        }
        #endregion
        #endregion

        #region 簡易監視

        /// <summary>
        /// 簡易監視処理を行います。
        /// </summary>
        /// <remarks>OP状態とエラー履歴は取得しない</remarks>
        public void IndividualMonitorSimple()
        {
            // Simple monitoring polls nothing for MC units; it only records completion, so the
            // caller's count, event and save still happen.
            _unitAttributeBase.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }

        #endregion

        #region 詳細監視

        /// <summary>
        /// 機器情報を取得後、詳細監視を行います。
        /// </summary>
        /// <remarks>
        /// ＜監視実施項目＞
        /// エラー履歴
        /// 電源状態
        /// </remarks>
        public void IndividualMonitor(
            IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                // 簡易監視
                IndividualMonitorSimple();
                // Returning straight after the simple pass keeps completion from being reported
                // twice.
                return;
            }

            var add = _unitAttributeBase.Address;

            // 監視コマンド設定
            var commandSet = new CommandSet();

            // Index 0 holds the error history in detail mode and a dummy request otherwise, so the
            // power request always sits at index 1.
            commandSet.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ErrorHistoryMonReq(add) : DummyMonReq()); // エラー履歴
            var powerSessionInfo = MnetCommandsGenerator.PowerStatusMonReq(add);
            commandSet.Add(powerSessionInfo); // 電源状態

            // MultiPolling returns the command set that is indexed below; the power answer is also
            // read through its own held reference.
            var commandSets = MultiPolling(commandSet);


            // 電源状態
            SetUnitPowerStatus(powerSessionInfo);


            // The error code is replaced only when the attribute implements IOperationStatus and
            // index 0 got at least one response; otherwise the earlier code stays.
            if (_unitAttributeBase is IOperationStatus   // エラー履歴情報あり
                && commandSets[0].ResponseCommands.Count > 0)
            {
                string errorCode; // エラー履歴
                MnetCommandsAnalyzer.ErrorHistoryMonRes(commandSets[0].ResponseCommands[0], out errorCode);
                ((IOperationStatus)_unitAttributeBase).SetErrorCode(errorCode);
            }

            // The type name is rebuilt from the kisyu label on every normal or detailed pass,
            // before completion is reported.
            _unitAttributeBase.SetUnitTypeName(_unitAttributeBase.GetKisyuLabel(false));

            // 呼出し元のカウントアップ・イベント発生・データ保存
            _unitAttributeBase.SetSearchCompletedStatus(monitorMode);
        }
        #endregion
    }
}
