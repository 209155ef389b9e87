/*
 * Runs one of three jobs over a list of unit addresses: a check, a prohibition setting, or a
 * monitor pass. Each job sends one request per address on a BackgroundWorker and turns the reply
 * into a queued event. StartCheck, StartSetting and StartMonitor only queue a start event.
 * RCInHandOperationProhibitionMain must then be called, and it blocks. It dequeues events under a
 * shared lock and runs the handler found at [State, event] in a table until a handler sets
 * IsFinish. Each reply handler files the current address into a public result list, checks the
 * cancel flag, and then either requests the next address or ends the run. Progress is reported as
 * a 0–100 percentage through OnProgressChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// リモート操作禁止設定・監視点検・表示クラス。
    /// </summary>
    public class RCInHandOperationProhibition
    {
        /// <summary>
        /// Process-type log output, fetched from LogManager when the object is constructed.
        /// </summary>
        private ILogOutput _processLog = null;
        /// <summary>
        /// The lock is static, so every instance shares it. It guards EventQueue between the worker
        /// completion handlers that enqueue events and GetEvent, which dequeues them in the main
        /// loop.
        /// </summary>
        private static object _eventLock = new object();

        /// <summary>
        /// リモート操作禁止設定・監視点検・表示表示状態種別
        /// プログラム本体の状態種別を状態プロセステーブルアクセス用に正整数へマッピングしている。
        /// このプロセステーブルの定義順は、このEnum定義順と一致していなくてはならない。
        /// </summary>
        enum RCInHandOperationProhibitionState
        {
            /// <summary>s01: 起動中</summary>
            s01_Starting = 0,
            /// <summary>s02: 接続状態監視タスクレス受信待ち</summary>
            s02_ConnectInfoMonitorResWaiting,
            /// <summary>s03: IC機能監視タスクレス受信待ち</summary>
            s03_ICFunctionMonitorResWaiting,
            /// <summary>s04: 操作禁止状態設定タスクレス受信待ち</summary>
            s04_OperationProhibitionSettingResWaiting,
            /// <summary>s05: 操作禁止状態監視タスクレス受信待ち</summary>
            s05_OperationProhibitionMonitorResWaiting,
            /// <summary>状態数</summary>
            StateCount
        }

        /// <summary>
        /// リモート操作禁止設定・監視点検・表示表示イベント種別
        /// プログラム本体のイベント種別を状態プロセステーブルアクセス用に正整数へマッピングしている。
        /// 状態種別同様、このプロセステーブルの定義順は、このEnum定義順と一致していなくてはならない。
        /// </summary>
        enum RCInHandOperationProhibitionEvent
        {
            /// <summary>e00: 未定義</summary>
            e00_None = 0,
            /// <summary>e01: 接続状態監視タスク発行要求</summary>
            e01_StartConnectInfoMonitor,
            /// <summary>e02: 接続状態監視タスクレス受信</summary>
            e02_ConnectInfoMonitorResponse,
            /// <summary>e03: IC機能監視タスク発行要求</summary>
            e03_StartICFunctionMonitor,
            /// <summary>e04: IC機能監視タスクレス受信</summary>
            e04_ICFunctionMonitorResponse,
            /// <summary>e05: 操作禁止状態設定タスク発行要求</summary>
            e05_StartOperationProhibitionSetting,
            /// <summary>e06: 操作禁止状態設定タスクレス受信</summary>
            e06_OperationProhibitionSettingResponse,
            /// <summary>e07: 操作禁止状態監視タスク発行要求</summary>
            e07_StartOperationProhibitionMonitor,
            /// <summary>e08: 操作禁止状態監視タスクレス受信</summary>
            e08_OperationProhibitionMonitorResponse,
            /// <summary>e90: ユーザーキャンセル通知</summary>
            e90_NotifyUserCancel,
            /// <summary>e91: 通信無応答通知</summary>
            e91_CommNoResponse,
            /// <summary>イベント数</summary>
            EventCount
        }

        /// <summary>
        /// 状態遷移テーブル型
        /// </summary>
        private delegate void RCInHandOperationProhibitionProc();

        /// <summary>
        /// 状態遷移テーブル
        /// </summary>
        private RCInHandOperationProhibitionProc[,] _RCInHandOperationProhibitionTable;

        /// <summary>
        /// Raised with the percentage as ProgressPercentage and a null user state. It is raised
        /// from inside table handlers, so it fires on the thread that runs
        /// RCInHandOperationProhibitionMain.
        /// </summary>
        public event ProgressChangedEventHandler OnProgressChanged;

        /// <summary>
        /// 点検で操作禁止状態設定可能なアドレスリスト
        /// </summary>
        public List<int> CheckOKAddressList { get; set; }
        /// <summary>
        /// 点検で操作禁止状態設定不可なアドレスリスト
        /// </summary>
        public List<int> CheckNGAddressList { get; set; }
        /// <summary>
        /// 点検でIC機能監視通信無応答になったアドレスリスト
        /// </summary>
        public List<int> CheckCommErrorAddressList { get; set; }
        /// <summary>
        /// 禁止設定で設定成功アドレスリスト
        /// </summary>
        public List<int> SetOKAddressList { get; set; }
        /// <summary>
        /// 禁止設定で設定失敗アドレスリスト
        /// </summary>
        public List<int> SetNGAddressList { get; set; }
        /// <summary>
        /// 禁止設定で通信無応答、再送オーバーになったアドレスリスト
        /// </summary>
        public List<int> SetCommErrorAddressList { get; set; }
        /// <summary>
        /// 禁止設定でユーザーキャンセルした時未実行になったアドレスリスト
        /// </summary>
        public List<int> SetCancelAddressList { get; set; }

        /// <summary>
        /// 禁止設定状態監視リスト
        /// </summary>
        public List<OperationProhibitionStatusModel> MonitorOperationProhibitionStatusList { get; set; }

        /// <summary>
        /// Supplies MonManager, whose Polling and MultiPolling calls carry every request sent by
        /// the DoWork handlers.
        /// </summary>
        private MainteToolNetLibrary MainteToolNetPackage { get; set; }

        /// <summary>
        /// ユーザーキャンセルフラグ
        /// </summary>
        private bool IsCancel { get; set; }

        /// <summary>
        /// 終了フラグ
        /// </summary>
        private bool IsFinish { get; set; }

        /// <summary>
        /// 状態管理
        /// </summary>
        private RCInHandOperationProhibitionState State { get; set; }

        /// <summary>
        /// イベントキュー
        /// </summary>
        private Queue<RCInHandOperationProhibitionEvent> EventQueue { get; set; }

        /// <summary>
        /// 接続確認対象アドレスリスト
        /// </summary>
        private List<int> OcAddressList { get; set; }

        /// <summary>
        /// 制御対象アドレスリスト
        /// </summary>
        private List<int> IcAddressList { get; set; }

        /// <summary>
        /// 設定したい禁止設定状態
        /// </summary>
        private OperationProhibitionStatusModel SettingOperationProhibitionStatus { get; set; }

        /// <summary>
        /// 設定したい禁止設定時間
        /// </summary>
        private int SettingOperationProhibitionTime { get; set; }

        /// <summary>
        /// 現在処理中の対象アドレス
        /// </summary>
        private int TargetUnitAddress { get; set; }

        /// <summary>
        /// 処理中に「何番目の」対象に対しての処理かを示す変数
        /// </summary>
        private int ConnectInfoMonitorTargetIndex { get; set; }
        /// <summary>
        /// Each phase keeps its own cursor into its list. The GetNext methods read the entry at the
        /// cursor and then increment it, so while the k-th address (counting from 1) is in flight
        /// the cursor equals k. The progress formulas rely on this.
        /// </summary>
        private int ICFunctionMonitorTargetIndex { get; set; }
        /// <summary>
        /// Cursor into IcAddressList for the setting phase. It is reset to 0 by the setting start
        /// handler.
        /// </summary>
        private int OperationProhibitionSettingTargetIndex { get; set; }
        /// <summary>
        /// Cursor into IcAddressList for the monitor phase. It is reset to 0 by the monitor start
        /// handler.
        /// </summary>
        private int OperationProhibitionMonitorTargetIndex { get; set; }

        /// <summary>
        /// 点検、設定時、接続状態監視を事前実行する前提で、
        /// 接続状態監視が必要か否かのフラグ。
        /// 監視だけの時など、接続状態監視が不要な場合はfalseにする。
        /// TRUE：点検か設定、FALSE：監視の場合。
        /// </summary>
        private bool HasProgressOffset { get; set; }

        /// <summary>
        /// 点検、設定、監視の結果
        /// </summary>
        private RCInHandOperationProhibitionResultModel RCInHandOperationProhibitionResult { get; set; }

        /// <summary>
        /// 接続状態監視レス
        /// </summary>
        private ConnectInfo ConnectInfoMonitorResponse { get; set; }

        /// <summary>
        /// IC機能監視レス
        /// </summary>
        private ICFunctionMonitorModel ICFunctionMonitorResponse { get; set; }

        /// <summary>
        /// 操作禁止設定結果
        /// </summary>
        private bool OperationProhibitionSettingResult { get; set; }

        /// <summary>
        /// 操作禁止監視レス
        /// </summary>
        private OperationProhibitionStatusModel OperationProhibitionStatusMonitorResponse { get; set; }

        /// <summary>
        /// エンジンレス受取用クラス
        /// </summary>
        private class CommBackGroundWorkerResultModel
        {
            /// <summary>
            /// 解析結果
            /// </summary>
            public MnetCommandAnalyzerResult Result { get; set; }

            /// <summary>
            /// 各データ受取用パラメータオブジェクト
            /// </summary>
            public object Parameter { get; set; } = null;
        }

        /// <summary>
        /// 操作禁止設定バックグラウンド送信用クラス
        /// </summary>
        private class SendOperationProhibitionSettingParameter
        {
            /// <summary>
            /// RunWorkerAsync accepts a single object, so the address, status and time travel
            /// together in this bundle as the worker argument.
            /// </summary>
            public int UnitAddress { get; set; }
            public OperationProhibitionStatusModel OperationProhibitionStatus { get; set; } = null;
            public int OperationProhibitionTime { get; set; } = 0;
        }

        /// <summary>
        /// IC在位点検、設定、監視コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">現場管理用共通クラス</param>
        public RCInHandOperationProhibition(MainteToolNetLibrary mtNetPack)
        {
            // Stored so the DoWork handlers can reach MonManager from the worker thread.
            this.MainteToolNetPackage = mtNetPack;
            this._processLog = LogManager.GetLogOutputInstance(LogType.Process);
            //プロセステーブルの初期化。
            InitializeRCInHandOperationProhibition();

            //コンストラクタで、イベントキュー、終了フラグ、状態管理等を生成
            this.IsCancel = false;
            // The queue is created once and lives as long as the object. An event queued by a
            // Start method waits here until the main loop runs.
            this.EventQueue = new Queue<RCInHandOperationProhibitionEvent>();
            // A single result object is filled in place. The ending handler sets Result, and Main
            // copies IsCancel onto it before returning it.
            this.RCInHandOperationProhibitionResult = new RCInHandOperationProhibitionResultModel();

            return;
        }

        /// <summary>
        /// 点検の実行
        /// 接続状態監視は独立して実行済みの前提なので、
        /// 呼ばれるときは「点検」「制御」どちらかだけ。
        /// なので点検の場合は接続状態監視は必須、制御の場合は接続状態監視は不要。
        /// </summary>
        /// <param name="targetAddressList"></param>
        /// <param name="isSeries">針対象リストが直列か否か</param>
        public void StartCheck(List<int> targetAddressList, bool isSeries)
        {
            //制御命令は現場監視対象ユニット一覧作成の段階でローカルIC付きが選ばれているはずなので、
            //ここで[127]等のチェックする必要はない。
            if (isSeries)
            {
                //点検開始時に呼ばれた場合
                this.OcAddressList = targetAddressList;
                // In check mode the connection phase fills 0–50 % of the progress bar, and
                // HasProgressOffset makes the IC function phase fill 50–100 %.
                this.HasProgressOffset = true;
                // This only queues the event. The connection phase starts when
                // RCInHandOperationProhibitionMain dequeues it while State is s01_Starting.
                this.DispatchEvent(RCInHandOperationProhibitionEvent.e01_StartConnectInfoMonitor);
                return;
            }

            //制御開始時に呼ばれた場合
            this.IcAddressList = targetAddressList;
            // In control mode the connection phase is skipped, and the given list is used directly
            // as IcAddressList. IC function progress therefore spans the full 0–100 %.
            this.HasProgressOffset = false;
            this.DispatchEvent(RCInHandOperationProhibitionEvent.e03_StartICFunctionMonitor);
            return;
        }

        /// <summary>
        /// 操作禁止状態設定
        /// </summary>
        /// <param name="targetAddressList"></param>
        /// <param name="operationProhibitionStatus"></param>
        /// <param name="operationProhibitionTime"></param>
        public void StartSetting(
            List<int> targetAddressList,
            OperationProhibitionStatusModel operationProhibitionStatus,
            int operationProhibitionTime
            )
        {
            //制御命令は現場監視対象ユニット一覧作成の段階でローカルIC付きが選ばれているはずなので、
            //ここで[127]等のチェックする必要はない。
            //いずれにしろ[127]/[0]を上位/従属としてもつユニットなら制御対象にできることは確認済み。
            //監視対象リストを一旦保持
            this.SettingOperationProhibitionStatus = operationProhibitionStatus;
            // Kept in fields because every setting request of this run sends the same status and
            // time, one request per address.
            this.SettingOperationProhibitionTime = operationProhibitionTime;
            this.IcAddressList = targetAddressList;
            //操作禁止状態設定開始
            this.DispatchEvent(RCInHandOperationProhibitionEvent.e05_StartOperationProhibitionSetting);
            return;
        }

        /// <summary>
        /// 操作禁止状態監視
        /// </summary>
        public void StartMonitor()
        {
            //監視対象リストを「全ユニット」にして保持
            this.IcAddressList = Enumerable.Range(1, 50).ToList();
            //操作禁止状態監視開始
            this.DispatchEvent(RCInHandOperationProhibitionEvent.e07_StartOperationProhibitionMonitor);
            return;
        }

        /// <summary>
        /// ユーザーキャンセル通知
        /// </summary>
        public void Cancel()
        {
            // Cancel only queues e90. In the four waiting states the table maps e90 to setting
            // IsCancel, and in s01_Starting it maps to the do-nothing handler, so a cancel
            // arriving before a start event is dropped. The request already in flight is not
            // aborted. The flag is acted on when its reply or no-response event is handled.
            this.DispatchEvent(RCInHandOperationProhibitionEvent.e90_NotifyUserCancel);
            return;
        }

        /// <summary>
        /// 現場管理イベント対象アドレス一括取得メイン処理
        /// </summary>
        public RCInHandOperationProhibitionResultModel RCInHandOperationProhibitionMain()
        {
            //終了フラグが立たない限りループする
            while (IsFinish == false)
            {
                //イベントキューからイベントを一個キュー
                RCInHandOperationProhibitionEvent ev =
                    GetEvent();
                //状態イベントクロス表から、処理を実行
                _RCInHandOperationProhibitionTable[(int)State, (int)ev]();
            }

            //リモート操作禁止設定・監視点検・表示結果を返す
            this.RCInHandOperationProhibitionResult.IsCancel = this.IsCancel;
            // Result was already chosen by the handler that set IsFinish: OK, NG or UserCancel.
            // Here only the cancel flag is added. An empty queue yields e00_None, which the table
            // maps to a 100 ms sleep in every state, so the loop polls while a worker runs.
            return this.RCInHandOperationProhibitionResult;
        }

        /// <summary>
        /// 排他キューから、イベントをキューする
        /// </summary>
        /// <returns>キューしたイベント</returns>
        RCInHandOperationProhibitionEvent GetEvent()
        {
            //デフォルトはイベントなし
            RCInHandOperationProhibitionEvent refEvent = RCInHandOperationProhibitionEvent.e00_None;

            //排他キューにロック
            lock (_eventLock)
            {
                //イベントキューがあれば
                if (EventQueue.Count > 0)
                {
                    //指定イベントをデキュー
                    refEvent = EventQueue.Dequeue();
                }
                //排他キューロック終了
            }
            //キューされたイベントを返す
            return refEvent;
        }

        /// <summary>
        /// 指定されたイベントを排他キューに追加する
        /// </summary>
        /// <param name="ev">指定イベント</param>
        void DispatchEvent(RCInHandOperationProhibitionEvent ev)
        {
            //排他キューにロック
            lock (_eventLock)
            {
                //指定イベントを投入
                EventQueue.Enqueue(ev);
                //排他キューロック終了
            }
            // DispatchEvent can be called from worker completion handlers as well as from the
            // Start methods and table handlers. The shared lock keeps those enqueues from
            // overlapping with GetEvent's dequeue.
            return;
        }

        /// <summary>
        /// 現場管理プログレスバーの進捗率を更新する
        /// </summary>
        /// <param name="percentile">進捗率</param>
        private void UpdateRCInHandOperationProhibitionProgress(int percentile)
        {
            // With no subscriber the update is skipped, so progress reporting is optional.
            if(OnProgressChanged != null)
            {
                // The percentile is passed straight through, with no clamping.
                OnProgressChanged(this, new ProgressChangedEventArgs(percentile, null));
            }
        }

        /// <summary>
        /// 接続状態監視タスク発行
        /// BaclgroundWorkerからの非同期処理
        /// </summary>
        private void DoConnectInfoMonitorTask(int address)
        {
            // A new BackgroundWorker is created for every request. Its DoWork runs the blocking
            // poll, and its completion handler only stores the reply and queues an event.
            var comp = new BackgroundWorker();

            comp.DoWork += ConnectInfoMonitor_DoWork;
            comp.RunWorkerCompleted += ConnectInfoMonitor_RunWorkerCompleted;
            // The address is passed as the worker's object argument, and ConnectInfoMonitor_DoWork
            // casts it back to int.
            comp.RunWorkerAsync(address);
        }

        /// <summary>
        /// 接続状態監視タスク処理部
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">呼出し時引数</param>
        private void ConnectInfoMonitor_DoWork(object sender, DoWorkEventArgs e)
        {
            // Builds a connection info monitor request for the address with fixed arguments and
            // wraps it in a CommandSet, because MultiPolling takes a set.
            CommandSet target = new CommandSet(MnetCommandsGenerator.ConnectInfoMonReq((int)e.Argument, 8, MnetCommandsGenerator.RcvMax._18));
            ConnectInfo conInfo;
            // Only the first reply command is parsed into conInfo. The analyzer's return value is
            // not stored.
            MnetCommandsAnalyzer.ConnectInfoMonRes(MainteToolNetPackage.MonManager.MultiPolling(target).Commands[0], out conInfo);
            // The result is set to OK whatever the analyzer returned. In this phase, only an
            // exception thrown in DoWork (seen as e.Error) leads to e91.
            CommBackGroundWorkerResultModel cbgwrm = new CommBackGroundWorkerResultModel
            {
                Result = MnetCommandAnalyzerResult.OK,
                Parameter = conInfo
            };
            // Whatever is put in e.Result is what RunWorkerCompleted sees as e.Result.
            e.Result = cbgwrm;
        }

        /// <summary>
        /// 接続状態監視タスク処理完了部
        /// 現場管理内部状態遷移のためのイベントを外部から
        /// ディスパッチする部分以外は、基本的には編集しない事
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">呼出し時引数</param>
        private void ConnectInfoMonitor_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork arrives here as e.Error. It is treated as no response,
            // so the run moves on to the next address instead of waiting forever.
            if(e.Error != null)
            {
                DispatchEvent(RCInHandOperationProhibitionEvent.e91_CommNoResponse);
                return;
            }

            //e.Resultはbackground_workerでの処理内容を参照するため、
            //メソッドの return と違い、オブジェクト型で返しているため型変換が必要
            CommBackGroundWorkerResultModel backGroundResult = e.Result as CommBackGroundWorkerResultModel;

            if (backGroundResult.Result == MnetCommandAnalyzerResult.OK)
            {
                ConnectInfo receiveData = backGroundResult.Parameter as ConnectInfo;

                // The reply is stored in a field before the event is queued, so the handler reads
                // it when the event is dispatched. The field holds only the latest reply.
                this.ConnectInfoMonitorResponse = receiveData;
                DispatchEvent(RCInHandOperationProhibitionEvent.e02_ConnectInfoMonitorResponse);
                return;
            }

            // Reached only when the result is not OK, which this phase's DoWork never produces.
            DispatchEvent(RCInHandOperationProhibitionEvent.e91_CommNoResponse);

            return;
        }

        /// <summary>
        /// IC機能監視タスク発行
        /// BaclgroundWorkerからの非同期処理
        /// </summary>
        private void DoICFunctionMonitorTask(int address)
        {
            // Same worker pattern as the connection phase. One worker per address, and completion
            // queues e04 or e91.
            var comp = new BackgroundWorker();

            comp.DoWork += ICFunctionMonitor_DoWork;
            comp.RunWorkerCompleted += ICFunctionMonitor_RunWorkerCompleted;
            comp.RunWorkerAsync(address);
        }

        /// <summary>
        /// IC機能監視タスク処理部
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">呼出し時引数</param>
        private void ICFunctionMonitor_DoWork(object sender, DoWorkEventArgs e)
        {
            // The generated session carries both the request command and the address to send it
            // to, and Polling uses both.
            SessionInfo target = MnetCommandsGenerator.ICFunctionMonReq((int)e.Argument);
            ICFunctionMonitorModel monResult;
            // Unlike the connection phase, the analyzer result is passed on, so a failed parse
            // becomes e91 in the completion handler.
            MnetCommandAnalyzerResult result = MnetCommandsAnalyzer.ICFunctionMonRes(
                MainteToolNetPackage.MonManager.Polling(target.RequestCommand, target.SendAddress), out monResult);

            CommBackGroundWorkerResultModel cbgwrm = new CommBackGroundWorkerResultModel
            {
                Result = result,
                Parameter = monResult
            };
            e.Result = cbgwrm;
        }

        /// <summary>
        /// IC機能監視タスク処理完了部
        /// 現場管理内部状態遷移のためのイベントを外部から
        /// ディスパッチする部分以外は、基本的には編集しない事
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">呼出し時引数</param>
        private void ICFunctionMonitor_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if(e.Error != null)
            {
                DispatchEvent(RCInHandOperationProhibitionEvent.e91_CommNoResponse);
                return;
            }

            //e.Resultはbackground_workerでの処理内容を参照するため、
            //メソッドの return と違い、オブジェクト型で返しているため型変換が必要
            CommBackGroundWorkerResultModel backGroundResult = e.Result as CommBackGroundWorkerResultModel;

            // Any result other than OK ends up as e91. The address is then recorded in
            // CheckCommErrorAddressList, not in the NG list.
            if (backGroundResult.Result == MnetCommandAnalyzerResult.OK)
            {
                ICFunctionMonitorModel receiveData = backGroundResult.Parameter as ICFunctionMonitorModel;

                this.ICFunctionMonitorResponse = receiveData;
                DispatchEvent(RCInHandOperationProhibitionEvent.e04_ICFunctionMonitorResponse);
                return;
            }

            DispatchEvent(RCInHandOperationProhibitionEvent.e91_CommNoResponse);

            return;
        }

        /// <summary>
        /// 操作禁止状態設定タスク発行
        /// BaclgroundWorkerからの非同期処理
        /// </summary>
        private void DoOperationProhibitionSettingTask(
            int unitAddress,
            OperationProhibitionStatusModel operationProhibitionStatus,
            int operationProhibitionTime
            )
        {
            // One worker per setting request. The fixed status and time come in as arguments and
            // are bundled for the worker.
            var comp = new BackgroundWorker();

            comp.DoWork += SendOperationProhibitionSetting_DoWork;
            comp.RunWorkerCompleted += SendOperationProhibitionSetting_RunWorkerCompleted;
            SendOperationProhibitionSettingParameter param = new SendOperationProhibitionSettingParameter
            {
                UnitAddress = unitAddress,
                OperationProhibitionStatus = operationProhibitionStatus,
                OperationProhibitionTime = operationProhibitionTime
            };
            comp.RunWorkerAsync(param);
        }

        /// <summary>
        /// 操作禁止状態設定タスク処理部
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">呼出し時引数</param>
        private void SendOperationProhibitionSetting_DoWork(object sender, DoWorkEventArgs e)
        {
            // Unpacks the bundle built by DoOperationProhibitionSettingTask.
            SendOperationProhibitionSettingParameter param = e.Argument as SendOperationProhibitionSettingParameter;
            SessionInfo target = MnetCommandsGenerator.OperationProhibitionSettingReq(param.UnitAddress, param.OperationProhibitionStatus, param.OperationProhibitionTime);
            // Only the analyzer's verdict is kept. No reply data is needed, so Parameter stays
            // null.
            MnetCommandAnalyzerResult result = MnetCommandsAnalyzer.OperationProhibitionSettingRes(
                MainteToolNetPackage.MonManager.Polling(target.RequestCommand, target.SendAddress)
                );

            CommBackGroundWorkerResultModel cbgwrm = new CommBackGroundWorkerResultModel
            {
                Result = result,
                Parameter = null
            };
            e.Result = cbgwrm;
        }

        /// <summary>
        /// 操作禁止状態設定タスク処理完了部
        /// 現場管理内部状態遷移のためのイベントを外部から
        /// ディスパッチする部分以外は、基本的には編集しない事
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">呼出し時引数</param>
        private void SendOperationProhibitionSetting_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                DispatchEvent(RCInHandOperationProhibitionEvent.e91_CommNoResponse);
                return;
            }

            //e.Resultはbackground_workerでの処理内容を参照するため、
            //メソッドの return と違い、オブジェクト型で返しているため型変換が必要
            CommBackGroundWorkerResultModel backGroundResult = e.Result as CommBackGroundWorkerResultModel;

            // There are three outcomes. OK and NG_BadAnswer both queue e06, with the flag true or
            // false, so the unit lands in SetOKAddressList or SetNGAddressList. Any other result
            // queues e91 and lands in SetCommErrorAddressList.
            switch (backGroundResult.Result)
            {
                case MnetCommandAnalyzerResult.OK:
                    this.OperationProhibitionSettingResult = true;
                    DispatchEvent(RCInHandOperationProhibitionEvent.e06_OperationProhibitionSettingResponse);
                    break;
                case MnetCommandAnalyzerResult.NG_BadAnswer:
                    this.OperationProhibitionSettingResult = false;
                    DispatchEvent(RCInHandOperationProhibitionEvent.e06_OperationProhibitionSettingResponse);
                    break;
                default:  //当該map上にMnet通信無応答ユニットがあった時
                    DispatchEvent(RCInHandOperationProhibitionEvent.e91_CommNoResponse);
                    break;
            }

            return;
        }

        /// <summary>
        /// 操作禁止状態監視タスク発行
        /// BaclgroundWorkerからの非同期処理
        /// </summary>
        private void DoOperationProhibitionMonitorTask(int address)
        {
            var comp = new BackgroundWorker();

            comp.DoWork += OperationProhibitionMonitor_DoWork;
            comp.RunWorkerCompleted += OperationProhibitionMonitor_RunWorkerCompleted;
            comp.RunWorkerAsync(address);
        }

        /// <summary>
        /// 操作禁止状態監視タスク処理部
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">呼出し時引数</param>
        private void OperationProhibitionMonitor_DoWork(object sender, DoWorkEventArgs e)
        {
            // The address is kept so it can be written onto the parsed status. That lets each
            // entry of MonitorOperationProhibitionStatusList say which unit it came from.
            int targetAddress = (int)e.Argument;
            SessionInfo target = MnetCommandsGenerator.OperationProhibitionMonitorReq(targetAddress);
            OperationProhibitionStatusModel monStatus;
            MnetCommandAnalyzerResult result = MnetCommandsAnalyzer.OperationProhibitionMonRes(
                MainteToolNetPackage.MonManager.Polling(target.RequestCommand, target.SendAddress), out monStatus);

            //ユニットAD格納
            monStatus.UnitAddress = targetAddress;

            CommBackGroundWorkerResultModel cbgwrm = new CommBackGroundWorkerResultModel
            {
                Result = result,
                Parameter = monStatus
            };
            e.Result = cbgwrm;
        }

        /// <summary>
        /// 操作禁止状態監視タスク処理完了部
        /// 現場管理内部状態遷移のためのイベントを外部から
        /// ディスパッチする部分以外は、基本的には編集しない事
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">呼出し時引数</param>
        private void OperationProhibitionMonitor_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                DispatchEvent(RCInHandOperationProhibitionEvent.e91_CommNoResponse);
                return;
            }

            //e.Resultはbackground_workerでの処理内容を参照するため、
            //メソッドの return と違い、オブジェクト型で返しているため型変換が必要
            CommBackGroundWorkerResultModel backGroundResult = e.Result as CommBackGroundWorkerResultModel;

            // Only an OK reply is queued as e08 and added to the monitor list. Other results are
            // queued as e91.
            if (backGroundResult.Result == MnetCommandAnalyzerResult.OK)
            {
                OperationProhibitionStatusModel receiveData = backGroundResult.Parameter as OperationProhibitionStatusModel;

                this.OperationProhibitionStatusMonitorResponse = receiveData;
                DispatchEvent(RCInHandOperationProhibitionEvent.e08_OperationProhibitionMonitorResponse);
                return;
            }

            DispatchEvent(RCInHandOperationProhibitionEvent.e91_CommNoResponse);

            return;
        }

        /// <summary>
        /// リモート操作禁止設定・監視点検・表示状態遷移テーブル 初期設定
        /// </summary>
        private void InitializeRCInHandOperationProhibition()
        {
            // The table is indexed [state, event]. Its rows must follow the state enum order and
            // its columns the event enum order. The sizes come from StateCount and EventCount, so
            // the initializer must supply exactly 5 rows of 11 handlers or the code does not
            // compile. Start events are handled only in s01_Starting, so a start event arriving
            // during a run falls on RCInHandOp_None. A reply that arrives in a state not expecting
            // it is dropped the same way.
            _RCInHandOperationProhibitionTable = new RCInHandOperationProhibitionProc[(int)RCInHandOperationProhibitionState.StateCount, (int)RCInHandOperationProhibitionEvent.EventCount]
            {
                /* RCInHandOp_e00_None,
                        RCInHandOp_e01_StartConnectInfoMonitor,
                        RCInHandOp_e02_ConnectInfoMonitorResponse,
                        RCInHandOp_e03_StartICFunctionMonitor,
                        RCInHandOp_e04_ICFunctionMonitorResponse,
                        RCInHandOp_e05_StartOperationProhibitionSetting,
                        RCInHandOp_e06_OperationProhibitionSettingResponse,
                        RCInHandOp_e07_StartOperationProhibitionMonitor,
                        RCInHandOp_e08_OperationProhibitionMonitorResponse,
                        RCInHandOp_e90_NotifyUserCancel,
                        RCInHandOp_e91_CommNoResponse */

                /* RCInHandOp_s01_Starting */
                {
                    RCInHandOp_None,
                    RCInHandOp_InStarting_StartConnectInfoMonitor,
                    RCInHandOp_None,
                    RCInHandOp_InStarting_StartICFunctionMonitor,
                    RCInHandOp_None,
                    RCInHandOp_InStarting_StartOperationProhibitionSetting,
                    RCInHandOp_None,
                    RCInHandOp_InStarting_StartOperationProhibitionMonitor,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                },

                /* RCInHandOp_s02_ConnectInfoMonitorResWaiting */
                {
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_InConnectInfoMonitorResWaiting_ConnectInfoMonitorResponse,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_NotifyUserCancel,
                    RCInHandOp_InConnectInfoMonitorResWaiting_e91_CommNoResponse,
                },

                /* RCInHandOp_s03_ICFunctionMonitorResWaiting */
                {
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_InICFunctionMonitorResWaiting_ICFunctionMonitorResponse,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_NotifyUserCancel,
                    RCInHandOp_InICFunctionMonitorResWaiting_e91_CommNoResponse,
                },

                /* RCInHandOp_s04_OperationProhibitionSettingResWaiting */
                {
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_InOperationProhibitionResWaiting_OperationProhibitionSettingResponse,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_NotifyUserCancel,
                    RCInHandOp_InOperationProhibitionSettingResWaiting_e91_CommNoResponse,
                },

                /* RCInHandOp_s05_OperationProhibitionMonitorResWaiting */
                {
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_None,
                    RCInHandOp_InOperationProhibitionResWaiting_OperationProhibitionMonitorResponse,
                    RCInHandOp_NotifyUserCancel,
                    RCInHandOp_InOperationProhibitionResWaiting_e91_CommNoResponse,
                },
            };
        }

        //以下、イベント処理

        /// <summary>
        /// ユーザー処理なし
        /// </summary>
        private void RCInHandOp_None()
        {
            // Used for e00_None and for every ignored event. The 100 ms sleep keeps the main loop
            // from spinning while it waits for a worker to queue the next event.
            System.Threading.Thread.Sleep(100);
            return;
        }

        #region 禁止状態設定

        /// <summary>
        /// 接続状態監視タスク発行
        /// 点検の前段として接続状態監視を行い、IC機能監視の対象アドレスリストを作成する。
        /// </summary>
        private void RCInHandOp_InStarting_StartConnectInfoMonitor()
        {
            //操作禁止設定・監視点検・表示ユーザ処理開始
            this.IsCancel = false;
            //IC検索用アドレス
            this.IcAddressList = new List<int>();
            //初回接続状態監視タスク発行
            this.ConnectInfoMonitorTargetIndex = 0;
            // The first fetch moves the cursor to 1. Any result of 0 or less means there is
            // nothing to do, which covers a null list, an empty list, and a listed address of 0 or
            // less.
            this.TargetUnitAddress = GetNextConnectInfoMonitorTargetAddress();
            //対象ユニットがあった場合
            if (TargetUnitAddress > 0)
            {
                //kick of 接続状態監視
                this.DoConnectInfoMonitorTask(TargetUnitAddress);

                //プログレスバー進捗率更新
                UpdateRCInHandOperationProhibitionProgress((int)(((double)ConnectInfoMonitorTargetIndex / OcAddressList.Count) * 50));

                // The worker has already started. The reply is routed to the s02 handler only
                // because State is switched here, before the main loop dequeues again.
                this.State = RCInHandOperationProhibitionState.s02_ConnectInfoMonitorResWaiting;
            }
            //対象ユニットがない場合
            else
            {
                // No address to query means the check ends as NG at once and no request is sent.
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.NG;
                this.IsFinish = true;
            }

            return;
        }

        /// <summary>
        /// IC機能監視タスク発行
        /// </summary>
        private void RCInHandOp_InStarting_StartICFunctionMonitor()
        {
            // IC機能監視の前提条件をリセットする
            this.IsCancel = false;

            // Fresh lists are created for each run, so lists a caller read from an earlier run are
            // not changed by this one.
            this.CheckOKAddressList = new List<int>();
            this.CheckNGAddressList = new List<int>();
            this.CheckCommErrorAddressList = new List<int>();

            // A check run reaches this point after the connection phase has filled IcAddressList.
            // A control run reaches it with the list given to StartCheck. In check mode with 3
            // ICs, the first update is (int)(50 + 1/3*50) = 66.
            this.ICFunctionMonitorTargetIndex = 0;
            //初回IC機能監視タスク発行
            this.TargetUnitAddress = GetNextICFunctionMonitorTargetAddress();
            //IC機能監視対象ユニットを見つけた場合
            if (TargetUnitAddress > 0)
            {
                //kick of IC機能監視
                this.DoICFunctionMonitorTask(TargetUnitAddress);

                //プログレスバー進捗率更新（プログレス進み具合を引数に入れる）
                if (this.HasProgressOffset)
                {
                    //点検の場合
                    UpdateRCInHandOperationProhibitionProgress((int)(50 + (((double)ICFunctionMonitorTargetIndex / IcAddressList.Count) * 50)));
                }
                else
                {
                    //制御の場合
                    UpdateRCInHandOperationProhibitionProgress((int)(((double)ICFunctionMonitorTargetIndex / IcAddressList.Count) * 100));
                }

                this.State = RCInHandOperationProhibitionState.s03_ICFunctionMonitorResWaiting;
            }
            //見つからなかった場合
            else
            {
                //エラー判定
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.NG;
                // IcAddressList is empty, for example because no unit had attribute code 128.
                // Nothing is queried and the result is NG.
                this.IsFinish = true;
            }
            return;
        }

        /// <summary>
        /// 操作禁止状態設定送信タスク発行
        /// </summary>
        private void RCInHandOp_InStarting_StartOperationProhibitionSetting()
        {
            // 操作禁止設定送信処理の前提条件をリセットする
            this.IsCancel = false;

            // The result lists are recreated here. After a cancel, addresses never reached are
            // added to SetCancelAddressList by set difference against these lists.
            this.SetOKAddressList = new List<int>();
            this.SetNGAddressList = new List<int>();
            this.SetCancelAddressList = new List<int>(); ;
            this.SetCommErrorAddressList = new List<int>();

            // For example, with 4 addresses the first progress update is (int)(1.0/4*100) = 25.
            this.OperationProhibitionSettingTargetIndex = 0;
            //初回操作禁止設定送信タスク発行
            this.TargetUnitAddress = GetNextOperationProhibitionSettingTargetAddress();
            //設定対象ユニットを見つけた場合
            if (TargetUnitAddress > 0)
            {
                //kick of 操作禁止設定
                this.DoOperationProhibitionSettingTask(TargetUnitAddress, this.SettingOperationProhibitionStatus, this.SettingOperationProhibitionTime);

                //プログレスバー進捗率更新（プログレス進み具合を引数に入れる）
                UpdateRCInHandOperationProhibitionProgress((int)((double)OperationProhibitionSettingTargetIndex / IcAddressList.Count * 100));

                // Setting replies and setting no-responses are routed through s04 from now on.
                this.State = RCInHandOperationProhibitionState.s04_OperationProhibitionSettingResWaiting;
            }
            //見つからなかった場合
            else
            {
                //エラー判定
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.NG;
                // An empty or null target list ends the setting run as NG without sending
                // anything.
                this.IsFinish = true;
            }
            return;
        }

        /// <summary>
        /// 操作禁止状態監視タスク発行
        /// </summary>
        private void RCInHandOp_InStarting_StartOperationProhibitionMonitor()
        {
            // Monitor mode always covers addresses 1 to 50 (set by StartMonitor). The first
            // address fetched is 1, and the first progress update is (int)(1.0/50*100) = 2.
            this.IsCancel = false;

            // Each OK reply adds one status to this list. An address with no reply adds nothing,
            // so the list can hold fewer than 50 entries.
            this.MonitorOperationProhibitionStatusList = new List<OperationProhibitionStatusModel>();

            this.OperationProhibitionMonitorTargetIndex = 0;
            //初回操作禁止監視タスク発行
            this.TargetUnitAddress = GetNextOperationProhibitionMonitorTargetAddress();
            //kick of 操作禁止監視
            this.DoOperationProhibitionMonitorTask(TargetUnitAddress);

            //プログレスバー進捗率更新（プログレス進み具合を引数に入れる）
            UpdateRCInHandOperationProhibitionProgress((int)((double)OperationProhibitionMonitorTargetIndex / IcAddressList.Count * 100));

            // From here, s05 routes monitor replies and no-responses to their handlers.
            this.State = RCInHandOperationProhibitionState.s05_OperationProhibitionMonitorResWaiting;
            return;
        }

        /// <summary>
        /// 接続状態監視レス受信
        /// IC機能監視のための対象アドレスをリストに追加する。
        /// </summary>
        private void RCInHandOp_InConnectInfoMonitorResWaiting_ConnectInfoMonitorResponse()
        {
            //IC機能対象を抽出する（SeriesAttirbuteCode ＝ 128）
            int target = 128;
            // Keeps the units whose AttributeCode is 128 from the replying unit's UnitList. Their
            // addresses are appended to IcAddressList, the target of the following IC function
            // phase. AddRange does not remove duplicates, so an address reported in two replies is
            // queried twice.
            List<Units> targetICList =
                this.ConnectInfoMonitorResponse.UnitList.FindAll(x => x.AttributeCode == target);
            this.IcAddressList.
                AddRange(targetICList.ConvertAll<int>(x => x.Address));

            //ユーザー処理キャンセルチェック
            if (this.IsCancel == true)
            {
                // The reply is merged before the cancel check. A cancel ends the run as UserCancel
                // before the IC function phase starts.
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.UserCancel;
                this.IsFinish = true;
                return;
            }

            //処理対象のユニットを取得する
            this.TargetUnitAddress = GetNextConnectInfoMonitorTargetAddress();

            //チェック対象のユニットがあった場合
            if (TargetUnitAddress > 0)
            {
                //kick of 接通監視
                this.DoConnectInfoMonitorTask(TargetUnitAddress);

                //プログレスバー進捗率更新（プログレス進み具合を引数に入れる）
                UpdateRCInHandOperationProhibitionProgress((int)(((double)ConnectInfoMonitorTargetIndex / OcAddressList.Count) * 50));
            }
            //全アドレスを検査し尽くした場合
            else
            {
                // State must return to s01_Starting before e03 is dispatched. In s02 the table
                // maps e03 to RCInHandOp_None, so the phase change would be lost and the loop
                // would never finish.
                this.State = RCInHandOperationProhibitionState.s01_Starting;

                //プログレスバー進捗率更新（点検モードのオフセット）
                UpdateRCInHandOperationProhibitionProgress(50);

                //IC機能監視へ移るためのイベントをディスパッチする。
                this.DispatchEvent(RCInHandOperationProhibitionEvent.e03_StartICFunctionMonitor);
            }
            return;
        }

        /// <summary>
        /// ユーザーキャンセル通知
        /// キャンセルフラグを立て、レス受信時に処理を終了させる。
        /// </summary>
        private void RCInHandOp_NotifyUserCancel()
        {
            // Only sets the flag. Each reply and no-response handler checks it after recording the
            // current address and stops the run there.
            this.IsCancel = true;
            return;
        }

        /// <summary>
        /// 接続状態監視 通信無応答通知
        /// </summary>
        private void RCInHandOp_InConnectInfoMonitorResWaiting_e91_CommNoResponse()
        {
            //ユーザー処理キャンセルチェック
            if (this.IsCancel == true)
            {
                // A unit with no response in the connection phase is not recorded in any list. It
                // only adds no IC addresses.
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.UserCancel;
                this.IsFinish = true;
                return;
            }

            //処理対象のユニットを取得する
            this.TargetUnitAddress = GetNextConnectInfoMonitorTargetAddress();

            //チェック対象のユニットがあった場合
            if (TargetUnitAddress > 0)
            {
                //kick of 接通監視
                this.DoConnectInfoMonitorTask(TargetUnitAddress);

                //プログレスバー進捗率更新（プログレス進み具合を引数に入れる）
                UpdateRCInHandOperationProhibitionProgress((int)(((double)ConnectInfoMonitorTargetIndex / OcAddressList.Count) * 50));
            }
            //全アドレスを検査し尽くした場合
            else
            {
                // As with a normal reply, State is reset first so that the queued e03 reaches the
                // IC function start handler.
                this.State = RCInHandOperationProhibitionState.s01_Starting;

                //プログレスバー進捗率更新（点検モードのオフセット）
                UpdateRCInHandOperationProhibitionProgress(50);

                //IC機能監視へ移るためのイベントをディスパッチする。
                this.DispatchEvent(RCInHandOperationProhibitionEvent.e03_StartICFunctionMonitor);
            }
            return;
        }

        /// <summary>
        /// IC機能監視レス受信
        /// </summary>
        private void RCInHandOp_InICFunctionMonitorResWaiting_ICFunctionMonitorResponse()
        {
            // TargetUnitAddress still holds the address this reply belongs to, because it is
            // reassigned only after the result is filed.
            if(this.ICFunctionMonitorResponse.CanSetOperationProhibition)
            {
                this.CheckOKAddressList.Add(this.TargetUnitAddress);
            }
            else
            {
                this.CheckNGAddressList.Add(this.TargetUnitAddress);
            }

            //ユーザー処理キャンセルチェック
            if (this.IsCancel == true)
            {
                // The current address has been classified. Addresses after it are left out of
                // every check list.
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.UserCancel;
                this.IsFinish = true;
                return;
            }

            //処理対象のユニットを取得する
            this.TargetUnitAddress = GetNextICFunctionMonitorTargetAddress();

            //チェック対象のユニットがあった場合
            if (TargetUnitAddress > 0)
            {
                //kick of IC機能監視
                this.DoICFunctionMonitorTask(TargetUnitAddress);

                //プログレスバー進捗率更新（プログレス進み具合を引数に入れる）
                if (this.HasProgressOffset)
                {
                    //点検の場合
                    UpdateRCInHandOperationProhibitionProgress((int)(50 + (((double)ICFunctionMonitorTargetIndex / IcAddressList.Count) * 50)));
                }
                else
                {
                    //制御の場合
                    UpdateRCInHandOperationProhibitionProgress((int)(((double)ICFunctionMonitorTargetIndex / IcAddressList.Count) * 100));
                }

            }
            //全アドレスを検査し尽くした場合
            else
            {

                //プログレスバー進捗率更新
                UpdateRCInHandOperationProhibitionProgress(100);

                //処理終了！
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.OK;
                // All addresses have been visited. The run reports OK even when some of them
                // landed in the NG or comm error lists, so callers have to read the lists.
                this.IsFinish = true;
            }
            return;
        }

        /// <summary>
        /// 通信無応答通知
        /// </summary>
        private void RCInHandOp_InICFunctionMonitorResWaiting_e91_CommNoResponse()
        {
            //無応答のため、対象ユニットを通信エラーのアドレスリストに記録
            this.CheckCommErrorAddressList.Add(this.TargetUnitAddress);

            //ユーザー処理キャンセルチェック
            if (this.IsCancel == true)
            {
                // The address with no response is already in CheckCommErrorAddressList before the
                // cancel check, so it is counted just like an answered address.
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.UserCancel;
                this.IsFinish = true;
                return;
            }

            //処理対象のユニットを取得する
            this.TargetUnitAddress = GetNextICFunctionMonitorTargetAddress();

            //チェック対象のユニットがあった場合
            if (TargetUnitAddress > 0)
            {
                //kick of IC機能監視
                this.DoICFunctionMonitorTask(TargetUnitAddress);

                //プログレスバー進捗率更新（プログレス進み具合を引数に入れる）
                if (this.HasProgressOffset)
                {
                    //点検の場合
                    UpdateRCInHandOperationProhibitionProgress((int)(50 + (((double)ICFunctionMonitorTargetIndex / IcAddressList.Count) * 50)));
                }
                else
                {
                    //制御の場合
                    UpdateRCInHandOperationProhibitionProgress((int)(((double)ICFunctionMonitorTargetIndex / IcAddressList.Count) * 100));
                }

            }
            //全アドレスを検査し尽くした場合
            else
            {

                //プログレスバー進捗率更新
                UpdateRCInHandOperationProhibitionProgress(100);

                //処理終了！
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.OK;
                // Ends with OK even if every unit failed to respond. The failures are visible only
                // in CheckCommErrorAddressList.
                this.IsFinish = true;
            }
            return;
        }

        /// <summary>
        /// 禁止設定送信レス受信
        /// </summary>
        private void RCInHandOp_InOperationProhibitionResWaiting_OperationProhibitionSettingResponse()
        {
            //設定結果を判定し、アドレスリストへ格納
            if (this.OperationProhibitionSettingResult)
            {
                // Example: targets {3, 5, 7}. If 3 answers OK and 5 answers NG_BadAnswer, the
                // lists become OK {3} and NG {5} before 7 is sent.
                this.SetOKAddressList.Add(this.TargetUnitAddress);
            }
            else
            {
                this.SetNGAddressList.Add(this.TargetUnitAddress);
            }

            //ユーザー処理キャンセルチェック
            if (this.IsCancel == true)
            {
                //リモート操作禁止設定・監視点検・表示の結果にキャンセルになった事を伝える
                //残り（IcAddressListにあって、OK・NG・CommErroraのいずれにもないアドレス）はCancel扱いのアドレスリストにする
                var notExecuted = IcAddressList.Except(SetOKAddressList).Except(SetNGAddressList).Except(SetCommErrorAddressList);
                // Except is a set difference and returns distinct values. Example: targets {3, 5,
                // 7, 9}, OK {3}, NG {5}, comm error empty. A cancel after 5's reply gives
                // SetCancelAddressList {7, 9}.
                SetCancelAddressList.AddRange(notExecuted);
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.UserCancel;
                this.IsFinish = true;
                return;
            }

            //処理対象のユニットを取得する
            this.TargetUnitAddress = GetNextOperationProhibitionSettingTargetAddress();

            //チェック対象のユニットがあった場合
            if (TargetUnitAddress > 0)
            {
                //kick of 操作禁止設定
                this.DoOperationProhibitionSettingTask(TargetUnitAddress, this.SettingOperationProhibitionStatus, this.SettingOperationProhibitionTime);

                //プログレスバー進捗率更新（プログレス進み具合を引数に入れる）
                UpdateRCInHandOperationProhibitionProgress((int)(((double)OperationProhibitionSettingTargetIndex / IcAddressList.Count) * 100));

            }
            //全アドレスを検査し尽くした場合
            else
            {

                //プログレスバー進捗率更新
                UpdateRCInHandOperationProhibitionProgress(100);

                //処理終了！
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.OK;
                // Ends with OK even when some settings went to the NG or comm error lists.
                this.IsFinish = true;
            }
            return;
        }

        /// <summary>
        /// 通信無応答通知
        /// </summary>
        private void RCInHandOp_InOperationProhibitionSettingResWaiting_e91_CommNoResponse()
        {
            //通信無応答のため、対象アドレスリストに記録
            SetCommErrorAddressList.Add(TargetUnitAddress);

            //ユーザー処理キャンセルチェック
            if (this.IsCancel == true)
            {
                //リモート操作禁止設定・監視点検・表示の結果にキャンセルになった事を伝える
                var notExecuted = IcAddressList.Except(SetOKAddressList).Except(SetNGAddressList).Except(SetCommErrorAddressList);
                // The current address is already in SetCommErrorAddressList, so the difference
                // leaves only addresses never sent.
                SetCancelAddressList.AddRange(notExecuted);
                RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.UserCancel;
                IsFinish = true;
                return;
            }

            //処理対象のユニットを取得する
            this.TargetUnitAddress = GetNextOperationProhibitionSettingTargetAddress();

            //チェック対象のユニットがあった場合
            if (TargetUnitAddress > 0)
            {
                //kick of 操作禁止設定
                this.DoOperationProhibitionSettingTask(TargetUnitAddress, this.SettingOperationProhibitionStatus, this.SettingOperationProhibitionTime);

                //プログレスバー進捗率更新（プログレス進み具合を引数に入れる）
                UpdateRCInHandOperationProhibitionProgress((int)(((double)OperationProhibitionSettingTargetIndex / IcAddressList.Count) * 100));

            }
            //全アドレスを検査し尽くした場合
            else
            {

                //プログレスバー進捗率更新
                UpdateRCInHandOperationProhibitionProgress(100);

                //処理終了！
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.OK;
                this.IsFinish = true;
            }
            return;
        }

        /// <summary>
        /// 禁止設定状態監視レス受信
        /// </summary>
        private void RCInHandOp_InOperationProhibitionResWaiting_OperationProhibitionMonitorResponse()
        {
            //監視結果をリストへ格納
            MonitorOperationProhibitionStatusList.Add(this.OperationProhibitionStatusMonitorResponse);

            //ユーザー処理キャンセルチェック
            if (this.IsCancel == true)
            {
                //リモート操作禁止設定・監視点検・表示の結果にキャンセルになった事を伝える
                RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.UserCancel;
                // A monitor run records no cancelled addresses. Addresses after the current one
                // are simply absent from MonitorOperationProhibitionStatusList.
                IsFinish = true;
                return;
            }

            //処理対象のユニットを取得する
            this.TargetUnitAddress = GetNextOperationProhibitionMonitorTargetAddress();

            //チェック対象のユニットがあった場合
            if (TargetUnitAddress > 0)
            {
                //kick of 操作禁止監視
                this.DoOperationProhibitionMonitorTask(TargetUnitAddress);

                //プログレスバー進捗率更新（プログレス進み具合を引数に入れる）
                UpdateRCInHandOperationProhibitionProgress((int)(((double)OperationProhibitionMonitorTargetIndex / IcAddressList.Count) * 100));

            }
            //全アドレスを検査し尽くした場合
            else
            {

                //プログレスバー進捗率更新
                UpdateRCInHandOperationProhibitionProgress(100);

                //処理終了！
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.OK;
                // After address 50 the cursor equals the count, GetNext returns -1, and the
                // monitor run ends as OK.
                this.IsFinish = true;
            }
            return;
        }

        /// <summary>
        /// 通信無応答通知
        /// </summary>
        private void RCInHandOp_InOperationProhibitionResWaiting_e91_CommNoResponse()
        {
            //ユーザー処理キャンセルチェック
            if (this.IsCancel == true)
            {
                //リモート操作禁止設定・監視点検・表示の結果にキャンセルになった事を伝える
                RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.UserCancel;
                // Unlike the other phases, a monitor no-response is not recorded anywhere. The
                // address is just skipped.
                IsFinish = true;
                return;
            }

            //処理対象のユニットを取得する
            this.TargetUnitAddress = GetNextOperationProhibitionMonitorTargetAddress();

            //チェック対象のユニットがあった場合
            if (TargetUnitAddress > 0)
            {
                //kick of 操作禁止監視
                this.DoOperationProhibitionMonitorTask(TargetUnitAddress);

                //プログレスバー進捗率更新（プログレス進み具合を引数に入れる）
                UpdateRCInHandOperationProhibitionProgress((int)(((double)OperationProhibitionMonitorTargetIndex / IcAddressList.Count) * 100));

            }
            //全アドレスを検査し尽くした場合
            else
            {

                //プログレスバー進捗率更新
                UpdateRCInHandOperationProhibitionProgress(100);

                //処理終了！
                this.RCInHandOperationProhibitionResult.Result = RCInHandOperationProhibitionResultModel.ResultKind.OK;
                // Ends with OK even when no address answered.
                this.IsFinish = true;
            }
            return;
        }

        #endregion 禁止状態設定

        #region 共通

        /// <summary>
        /// 次の接続状態監視メソッド処理対象アドレスを取得する
        /// </summary>
        /// <returns>成功時はアドレス、失敗時は-1</returns>
        private int GetNextConnectInfoMonitorTargetAddress()
        {
            // パラメータの指定がない場合はエラー
            if (this.OcAddressList == null)
            {
                // A null list is reported the same way as an exhausted one, so the caller treats
                // it as having no targets.
                return -1;
            }
            //全ユニット調べ尽くして終了した場合
            if(ConnectInfoMonitorTargetIndex >= OcAddressList.Count)
            {
                // Once the cursor reaches the count, every later call keeps returning -1 until a
                // start handler resets the cursor.
                return -1;
            }

            //アドレスを返す
            int address = OcAddressList[ConnectInfoMonitorTargetIndex];
            // The cursor is advanced after reading, so the progress formulas see the 1-based
            // position of the address just fetched.
            ConnectInfoMonitorTargetIndex++;
            return address;
        }

        /// <summary>
        /// 次のIC機能監視メソッド処理対象アドレスを取得する
        /// </summary>
        /// <returns>成功時はアドレス、失敗時は-1</returns>
        private int GetNextICFunctionMonitorTargetAddress()
        {
            // パラメータの指定がない場合はエラー
            if (this.IcAddressList == null)
            {
                // IcAddressList is shared by the IC function, setting and monitor phases. Each
                // phase walks it with its own cursor.
                return -1;
            }
            //全ユニット調べ尽くして終了した場合
            if(ICFunctionMonitorTargetIndex >= IcAddressList.Count)
            {
                return -1;
            }

            //アドレスを返す
            int address = IcAddressList[ICFunctionMonitorTargetIndex];
            // Example: with IcAddressList {4, 9}, successive calls return 4, then 9, then -1.
            ICFunctionMonitorTargetIndex++;
            return address;
        }

        /// <summary>
        /// 次の操作禁止状態設定送信メソッド処理対象アドレスを取得する
        /// </summary>
        /// <returns>成功時はアドレス、失敗時は-1</returns>
        private int GetNextOperationProhibitionSettingTargetAddress()
        {
            // パラメータの指定がない場合はエラー
            if (this.IcAddressList == null)
            {
                // Reads the same IcAddressList as the IC function phase, with a separate cursor.
                return -1;
            }
            //全ユニット調べ尽くして終了した場合
            if (OperationProhibitionSettingTargetIndex >= IcAddressList.Count)
            {
                return -1;
            }

            //アドレスを返す
            int address = IcAddressList[OperationProhibitionSettingTargetIndex];
            // The setting cursor advances here, which is what SetCancelAddressList relies on to
            // tell sent addresses from unsent ones.
            OperationProhibitionSettingTargetIndex++;
            return address;
        }

        /// <summary>
        /// 次の操作禁止状態監視メソッド処理対象アドレスを取得する
        /// </summary>
        /// <returns>成功時はアドレス、失敗時は-1</returns>
        private int GetNextOperationProhibitionMonitorTargetAddress()
        {
            // パラメータの指定がない場合はエラー
            if (this.IcAddressList == null)
            {
                // In monitor mode the list is never null, because StartMonitor always sets
                // addresses 1 to 50.
                return -1;
            }
            //全ユニット調べ尽くして終了した場合
            if (OperationProhibitionMonitorTargetIndex >= IcAddressList.Count)
            {
                return -1;
            }

            //アドレスを返す
            int address = IcAddressList[OperationProhibitionMonitorTargetIndex];
            // Advanced after the read, so for address k of 50 the progress is k*2 percent.
            OperationProhibitionMonitorTargetIndex++;
            return address;
        }

        #endregion 共通
    }
}
