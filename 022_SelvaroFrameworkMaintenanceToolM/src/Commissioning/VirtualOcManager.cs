/*
 * Starts one virtual OC from a configuration file, watches its traffic during commissioning and
 * shuts it down afterwards. Start loads the configuration, checks the plugin DLL, replaces the
 * first entry's address, builds a UnitControlManager, attaches handlers, then starts the manager
 * and a one-shot timeout timer. A frame whose source address is OcAddress stops the timer. Error
 * code notices update LastErrorCode and raise OnErrorCodeReceived, and each frame is passed on to
 * OnMNetCommunication subscribers. Get7SegDisplay, StopVirtualOC and DisposeVirtualOC use
 * UnitManager, so Start must run first, and StopVirtualOC blocks until the manager reports
 * completion.
 */
using System;
using System.IO;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Commissioning
{
    /// <summary>
    /// 仮想OCを生成するマネージャー。
    /// コミッショニング実行前に生成し、指定の仮想OCアドレスを持つ仮想OCを1台生成する。
    /// コミッショニング実行中にエラーコードを受信した場合は、その時点で受信したエラーコードを通知する。
    /// コミッショニング実行終了時に仮想OCを終了する。
    /// </summary>
    public class VirtualOcManager
    {
        /// <summary>
        /// メンテツールライブラリのインスタンス
        /// </summary>
        private MainteToolNetLibrary m_mtLib;

        /// <summary>
        /// 自己アドレス
        /// </summary>
        public int OcAddress { get; private set; }

        /// <summary>
        /// 仮想OCの起動が完了したかどうかを表すフラグ
        /// </summary>
        public bool IsStartupCompleted { get; private set; }

        /// <summary>
        /// 最後に受信したエラーコード。
        /// </summary>
        public int? LastErrorCode { get; private set; }

        /// <summary>
        /// WBS運転中にエラー通信を受信したかどうか
        /// </summary>
        public bool IsErroCodeReportRecieved { get; private set; }

        /// <summary>
        /// エラーコード受信時の通知イベント。
        /// </summary>
        public event Action<int?> OnErrorCodeReceived;

        /// <summary>
        /// 系統側からの受信通信を横流しするイベント。
        /// </summary>
        public event UnitControlManager.NotifyMNetCommunicationHandler OnMNetCommunication;

        /// <summary>
        /// 仮想OCの起動確認タイマー
        /// </summary>
        private System.Timers.Timer m_startCheckTimer;

        /// <summary>
        /// 仮想OC起動確認完了後のコールバック
        /// </summary>
        private Action m_startupCompletedCallback;

        /// <summary>
        /// 起動確認タイマータイムアウト時のコールバック
        /// </summary>
        private Action m_startupTimedOutCallback;

        /// <summary>
        /// 起動確認のタイムアウト秒数
        /// </summary>
        private int startCheck_sec = 120;

        // CONSTRUCTOR //

        /// <summary>
        /// VirtualOcManager:constructor
        /// </summary>
        /// <param name="mtLib">メンテツールライブラリのインスタンス</param>
        public VirtualOcManager(MainteToolNetLibrary mtLib)
        {
            this.m_mtLib = mtLib;
            this.IsErroCodeReportRecieved = false;

            // 起動確認タイマーの設定
            m_startCheckTimer = new System.Timers.Timer(startCheck_sec * 1000);
            // No SynchronizingObject is set, so Elapsed is raised on a thread-pool thread. The
            // timed-out callback can therefore run on a different thread from the one that called
            // Start.
            m_startCheckTimer.Elapsed += (sender, e) =>            //指定秒の間に認識アドレスを取得できなかった場合のタイムオーバー処理
            {
                m_startCheckTimer.Stop();
                if (m_startupTimedOutCallback != null) {
                    m_startupTimedOutCallback();
                }
            };
            // With AutoReset false the timer fires at most once for each call to its Start.
            m_startCheckTimer.AutoReset = false;
        }

        /// <summary>
        /// 起動制御
        /// </summary>
        /// <param name="configFilePath">仮想OCの設定ファイル</param>
        /// <param name="ocAddress">仮想OCアドレス</param>
        /// <param name="startupCompletedCallback">起動完了時のコールバック</param>
        /// <param name="startupTimedOutCallback">起動確認タイムアウト時のコールバック</param>
        public void Start(string configFilePath, int ocAddress, Action startupCompletedCallback, Action startupTimedOutCallback)
        {
            // Address and callbacks are stored before the manager starts, so events raised during
            // startup already see them.
            OcAddress = ocAddress;
            m_startupCompletedCallback = startupCompletedCallback;
            m_startupTimedOutCallback = startupTimedOutCallback;

            //引数を元に仮想OCを生成
            UnitManager = create(configFilePath, OcAddress);

            // Handlers are attached before UnitManager.Start so that notifications raised during
            // startup are not lost.
            UnitManager.OnNotifyMNetCommunication += unitCtrMng_NotifyMNetCommunication;
            UnitManager.OnStartupCompleted += unitCtrlMng_StartupCompleted;
            UnitManager.Start();
            // Only a frame from OcAddress stops this timer. The startup-completed event does not
            // stop it, so without such a frame the timed-out callback still runs after 120 s.
            m_startCheckTimer.Start();
        }

        /// <summary>
        /// 指定のOCアドレスでUnitControlManagerクラスを生成する。
        /// </summary>
        /// <param name="configFilePath">仮想OCの設定ファイル。</param>
        /// <param name="ocAddress">仮想OCに指定するアドレス。</param>
        /// <returns>生成したUnitControlManager。</returns>
        private UnitControlManager create(string configFilePath, int ocAddress)
        {
            var config = LoadConfigInfo(configFilePath);
            // Only the first parameter entry is used. If Params is empty, this indexing throws.
            string dllFilePath = config.Params[0].DllPath;

            // The DLL is checked before any manager is built, so a missing plugin aborts Start
            // before handlers are attached or the timer runs.
            if (!File.Exists(dllFilePath)) {
                throw new FileNotFoundException(Msg.UnitPluginDLLNotFound, dllFilePath);
            }

            // The address read from the file is replaced with the caller's ocAddress.
            config.Params[0].ChangeAddress(ocAddress);

            var unitCtrlMng = new UnitControlManager(m_mtLib);
            unitCtrlMng.LoadConfig(config);
            return unitCtrlMng;
        }

        /// <summary>
        /// 設定情報を取得
        /// </summary>
        /// <param name="configFilePath">設定情報ファイルのフルパス</param>
        /// <returns>読み込んだ情報を解析した仮想OC情報</returns>
        private UnitControlConfigInfo LoadConfigInfo(string configFilePath)
        {
            // A missing file throws with its path and propagates out of Start.
            if (!File.Exists(configFilePath)) {
                throw new FileNotFoundException(Msg.ConfigFileNotFound, configFilePath);
            }

            var config = new UnitControlConfig();
            config.Load(configFilePath);
            return config.Analysis();
        }

        /// <summary>
        /// 仮想OCの起動確認終了イベント
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">発行したイベント情報</param>
        private void unitCtrlMng_StartupCompleted(
            object sender, UnitControlEventArg e
        )
        {
            // This flag is only ever set to true. A later Start or Stop does not clear it.
            IsStartupCompleted = true;

            if (m_startupCompletedCallback != null) {
                m_startupCompletedCallback();
            }
        }

        /// <summary>
        /// UnitControlManagerの制御イベント
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">発行したイベント情報</param>
        private void unitCtrMng_NotifyMNetCommunication(
            object sender, UnitControlNotifyCommandEventArg e
        )
        {
            // The Enabled check means only the first matching frame during the timeout window
            // stops the timer. Later frames skip the stop.
            if (m_startCheckTimer.Enabled && e.Frame.Sa == OcAddress)
            {
                m_startCheckTimer.Stop();
            }

            string command = e.Frame.Command.ToString();
            // The command is matched as a string against the error code notice pattern.
            if (MnetCommandsAnalyzer.IsExpectedCommand(command, MnetSendCommands.ErrorCodeNotify))
            {
                // Once set, this flag stays true for the rest of this instance's life.
                IsErroCodeReportRecieved = true;
                int? errorCode;
                // The parsed code may be null, and it is stored and reported unchanged.
                MnetCommandsAnalyzer.ErrorCodeNotifyReq(command, out errorCode);
                LastErrorCode = errorCode;
                if (OnErrorCodeReceived != null) {
                    OnErrorCodeReceived(LastErrorCode);
                }
            }

            if(OnMNetCommunication != null) {
                // Forwarding happens after the error handling, and error notices are forwarded as
                // well.
                OnMNetCommunication(this, e);       //系統から送信された通信をWBLサービスへ横流しする
            }
        }

        /// <summary>
        /// 7セグ表示を取得します
        /// </summary>
        /// <returns>7セグ表示値</returns>
        public string Get7SegDisplay()
        {
            // Reads the seven-segment output value of the unit at OcAddress. Before Start,
            // UnitManager is null.
            return UnitManager.GetUnitCtrDspVal(
                        OcAddress,
                        UnitControlManager.AP_WBL_CMD_SEVENSEGDISP,
                        UnitControlManager.UnitCtrDspType.Output
                    );
        }

        /// <summary>
        /// ユニット設定情報
        /// </summary>
        public UnitControlManager UnitManager { get; private set; }

        /// <summary>
        /// 仮想OCを終了します。
        /// </summary>
        public void StopVirtualOC()
        {
            var mre = new System.Threading.ManualResetEvent(false);
            UnitControlManager.CompletedHandler onCompleted = (o, e) => mre.Set();
            // The handler is attached before Stop, so a completion raised during Stop still sets
            // the event.
            UnitManager.OnCompleted += onCompleted;     //WBS終了時にイベント発行
            UnitManager.Stop();
            // The wait has no timeout and blocks forever if OnCompleted is never raised.
            mre.WaitOne();      //生DLLのEndCommunicationが終わるまで待機
            // Detaching keeps a later stop from signalling this finished wait handle.
            UnitManager.OnCompleted -= onCompleted;
        }

        /// <summary>
        /// 仮想OCを破棄します。
        /// </summary>
        public void DisposeVirtualOC()
        {
            // This is meant to follow StopVirtualOC, after the manager has reported completion.
            UnitManager.Close();
        }
    }
}
