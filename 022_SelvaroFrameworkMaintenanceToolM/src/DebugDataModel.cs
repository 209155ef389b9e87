namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    ///  旧DDC16ビットデバッグデータモデル
    /// </summary>
    /// <remarks>
    /// DDC16ビットデバックの確認モデル
    /// </remarks>
    public class DebugDataModel
    {
        #region 定数

        #region モード状態情報監視
        /// <summary>
        /// Every enum here starts with None = 0, the default of an unassigned field.
        /// GetDebugDataMonitor shows the not-valid label for it.
        /// </summary>
        public enum DebugDataStateKind
        {
            /// <summary>
            /// 該当値なし
            /// </summary>
            None = 0,

            /// <summary>
            /// 正常
            /// </summary>
            Normal = 1,

            /// <summary>
            /// 異常
            /// </summary>
            Abnormality = 2
        }
        #endregion

        #region 停止→運転復帰方式
        public enum PoweRecoveryKind
        {
            /// <summary>
            /// 該当値なし
            /// </summary>
            None = 0,

            /// <summary>
            /// 停止復帰
            /// </summary>
            ResumeAfterStop = 1,

            /// <summary>
            /// 状態監視
            /// </summary>
            ResumeAfterState = 2
        }
        #endregion

        #region COS監視時間
        public enum COSMonitoringTimeKind
        {
            /// <summary>
            /// 該当値なし
            /// </summary>
            None = 0,

            /// <summary>
            /// 10秒
            /// </summary>
            TenSecond = 1,

            /// <summary>
            /// 1分
            /// </summary>
            OneMinute = 2,

            /// <summary>
            /// 3分
            /// </summary>
            ThreeMinute = 3,

            /// <summary>
            /// 10分
            /// </summary>
            TenMinute = 4
        }
        #endregion

        #region 入力異常状態監視/異常リセット
        public enum ResetAbnormalityKind
        {
            /// <summary>
            /// 該当値なし
            /// </summary>
            None = 0,

            /// <summary>
            /// 停止
            /// </summary>
            Stop = 1,

            /// <summary>
            /// レベル入力
            /// </summary>
            LevelInput = 2
        }
        #endregion

        #region スイッチ(SW)27モード状態情報、コード設定モード情報
        public enum DispModeKind
        {
            /// <summary>
            /// 該当値なし
            /// </summary>
            None = 0,

            /// <summary>
            /// 通常
            /// </summary>
            Usual = 1,

            /// <summary>
            /// 出荷チェック
            /// </summary>
            DeliverCheckMode = 2
        }
        #endregion

        #region スイッチ(SW)35: テストモード／COS時間設定
        /// <summary>
        /// Besides its own text, CoseTimeSet adds the SW35-off line to SWMessage.
        /// </summary>
        public enum SW35Kind
        {
            /// <summary>
            /// 該当値なし
            /// </summary>
            None = 0,

            /// <summary>
            /// テストモード
            /// </summary>
            TestMode = 1,

            /// <summary>
            /// COS時間設定
            /// </summary>
            CoseTimeSet = 2
        }
        #endregion

        #endregion

        #region 旧DDC 16ビットデバッグデータ(1本目)

        #region モード状態情報監視

        /// <summary>
        /// モード状態情報監視
        /// </summary>
        public DebugDataStateKind DebugDataState;

        #endregion

        #region 運転制御・状態監視

        /// <summary>
        /// 停止→運転復帰方式
        /// </summary>
        public PoweRecoveryKind PoweRecovery;
        /// <summary>
        /// COS監視時間
        /// </summary>
        public COSMonitoringTimeKind COSMonitoringTime;

        /// <summary>
        /// 入力異常状態監視/異常リセット
        /// </summary>
        public ResetAbnormalityKind ResetAbnormality;

        /// <summary>
        /// スイッチ(SW)27モード状態情報、コード設定モード情報
        /// </summary>
        public DispModeKind DispMode;

        /// <summary>
        /// スイッチ(SW)35テストモード／COS時間設定
        /// </summary>
        public SW35Kind SW35V;

        #endregion

        #endregion

        #region 旧DDC 16ビットデバッグデータ(2本目)

        #region スイッチ(SW)33運転制御SWモニ

        #region デバッグデータ解析

        /// <summary> デバッグデータ解析_スイッチ(SW)33運転制御SWモニ </summary>
        public int SW33OperationValue;

        /// <summary> デバッグデータ解析_スイッチ(SW)33運転制御SWモニ </summary>
        public int SW33PhysicalValue;
        #endregion

        #endregion

        #endregion
    }

    /// <summary>
    ///  旧DDC16ビットデバッグデータモデル
    /// </summary>
    /// <remarks>
    /// DDC16ビットデバックの確認モデル
    /// </remarks>
    public class DebugDataTextModel
    {
        #region 旧DDC 16ビットデバッグデータ(1本目)

        #region モード状態情報監視

        /// <summary>
        /// These stay null until GetDebugDataMonitor fills them. That method assigns every text
        /// field of the new instance it creates.
        /// </summary>
        public string PoweRecoveryText;
        public string COSMonitoringTimeText;
        public string ResetAbnormalityText;
        public string DispModeText;
        public string SW35VText;

        /// <summary>
        /// This is chosen from bit 0x80 of SW33OperationValue only.
        /// </summary>
        public string Abnormality2OrGeneralText;

        #endregion

        #region 運転制御・状態監視

        /// <summary>
        /// true means stopped (bit 0x40 of SW33OperationValue set), and false means running.
        /// </summary>
        public bool RunOrStop;

        #endregion

        #region 設定ロジック

        /// <summary>
        /// 設定ロジック
        /// </summary>
        public string SWMessage;

        #endregion

        #endregion
    }
}
