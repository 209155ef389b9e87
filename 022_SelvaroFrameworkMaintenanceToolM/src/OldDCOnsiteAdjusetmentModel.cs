namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 旧DDC現地調整
    /// </summary>
    /// <remarks>
    /// DDC調整の確認モデル
    /// </remarks>
    public class OldDCOnsiteAdjusetmentModel
    {
        #region 結果区分

        #region 入力異常状態モニタの有無
        /// <summary>
        /// None means a reply was parsed but its state was not recognised, while NoResponse means
        /// the poll itself failed. SendAbnormalityCodeMonitor sets NoResponse, and
        /// GetInputAbnormalityStateText sets the other three.
        /// </summary>
        public enum ResResultKind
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
            Abnormality = 2,

            /// <summary>
            /// 無応答
            /// </summary>
            NoResponse = 3
        }
        #endregion

        #region 異常リセットの戻り値
        /// <summary>
        /// This type is shared by the fault reset and both run controls. None is 0, so a field that
        /// was never set reads as None.
        /// </summary>
        public enum ReturnKind
        {
            /// <summary>
            /// 該当値なし
            /// </summary>
            None = 0,

            /// <summary>
            /// 完了
            /// </summary>
            Complete = 1,

            /// <summary>
            /// 実施不可
            /// </summary>
            CanNot = 2
        }
        #endregion 

        #region 運転状態モニタ
        /// <summary>
        /// None, Stop and Run have the same numbers as in RunOperationKind, but the two types are
        /// separate, and only RunOperationKind has SetBackRun and TrialRun.
        /// </summary>
        public enum RunStateKind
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
            /// 運転
            /// </summary>
            Run = 2
        }
        #endregion

        #region 運転状態
        /// <summary>
        /// Only Stop makes the button show the run label; every other value, including None, shows
        /// stop.
        /// </summary>
        public enum RunOperationKind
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
            /// 運転中
            /// </summary>
            Run = 2,

            /// <summary>
            /// 設定復帰運転
            /// </summary>
            SetBackRun = 3,

            /// <summary>
            /// 試運転中
            /// </summary>
            TrialRun = 4
        }
        #endregion

        #region 異常コード
        /// <summary>
        /// Value 1 selects INPUT_ABNORMALITY_CODE1. Every other value, including None, is matched
        /// against INPUT_ABNORMALITY_CODE2.
        /// </summary>
        public enum AbnormalityCodeKind
        {
            /// <summary>
            /// 該当値なし
            /// </summary>
            None = 0,

            /// <summary>
            /// 異常コード1
            /// </summary>
            AbnormalityCode1 = 1,

            /// <summary>
            /// 異常コード2
            /// </summary>
            AbnormalityCode2 = 2
        }
        #endregion

        #region オプションの状態
        public enum OptionKind
        {
            /// <summary>
            /// 該当値なし
            /// </summary>
            None = 0,

            /// <summary>
            /// OFF
            /// </summary>
            OFF = 1,

            /// <summary>
            /// ON
            /// </summary>
            ON = 2
        }
        #endregion

        #endregion

        #region 旧DDC16ビットデバッグデータモニタ
        /// <summary> 旧DDC16ビットデバッグデータ </summary>
        public DebugDataModel DebugData = new DebugDataModel();

        /// <summary> 旧DDC16ビットデバッグデータテキスト </summary>
        public DebugDataTextModel DebugDataText = new DebugDataTextModel();

        /// <summary>
        /// 運転状態
        /// </summary>
        public RunOperationKind RunOperation;

        /// <summary>
        /// 運転状態
        /// </summary>
        public RunStateKind RunState;

        /// <summary>
        /// 異常リセット
        /// </summary>
        public ReturnKind ResetReturn;

        /// <summary>
        /// 汎用入力
        /// </summary>
        public OptionKind OptionValue;

        /// <summary>
        /// ＯＣ関連運転制御
        /// </summary>
        public ReturnKind controlReturn;
        #endregion

        #region 入力異常状態モニタ

        /// <summary>
        /// 異常１情報
        /// </summary>
        public AbnormalityCodeModel Abnormality1Code = new AbnormalityCodeModel();

        /// <summary>
        /// 異常２情報
        /// </summary>
        public AbnormalityCodeModel Abnormality2Code = new AbnormalityCodeModel();

        #endregion

        /// <summary> 入力異常状態（異常１状態監視）テキスト </summary>
        public string AbnormalityStateText1;

        /// <summary> 入力異常状態（異常２状態監視）テキスト </summary>
        public string AbnormalityStateText2;

    }
}
