/*
 * Manages one operation-monitor session on top of OperationMonitorLibrary: it starts, pauses,
 * resumes and ends monitoring, and exposes display tables and report output from the current
 * session. A new library instance is built on every start, so handlers and callbacks attach to
 * whichever instance is current. Pausing is reference-counted through a list of holder objects
 * guarded by one lock, and a ManualResetEvent makes pause requests wait while a start is in
 * progress. Initialize ends any running session and clears that state. ProgressTimer is a separate
 * helper that reports elapsed time about once per second.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Ionic.Zip;

using Selvaro.Framework.CommunicationEngine;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.Common {
    /// <summary>
    ///     動作監視データ管理クラスを提供します。
    /// </summary>
    public class OperationMonitorManager {
        #region フィールド／プロパティ

        /// <summary>
        ///     プロセスログクラスを取得または設定します。
        /// </summary>
        protected ILogOutput processLog;

        /// <summary>
        /// Null until the first monitorStart and replaced on each later start, so members that use
        /// it need a session to have been started; after EndOperationMonitor it still refers to the
        /// disposed instance.
        /// </summary>
        internal OperationMonitorLibrary m_opeMonLib;

        public MainteToolNetLibrary m_mtLib;

        /// <summary>
        ///     動作監視ライブラリクラスを取得します。
        /// </summary>
        public OperationMonitorLibrary OperationMonitorLibrary { get { return m_opeMonLib; } }

        /// <summary>
        ///     動作監視中かどうかを取得します。
        /// </summary>
        public bool IsMonitorWorking { get; protected set; }

        /// <summary>
        ///     動作監視のリクエストIDを取得します。
        /// </summary>
        public string RequestID {
            // Any exception, including one raised before any session exists, yields null instead
            // of propagating.
            get {
                try { return m_opeMonLib.RequestID; } catch { return null; }
            }
        }

        /// <summary>
        ///     動作監視を一時停止しているオブジェクト一覧
        /// </summary>
        protected List<object> m_pauseObjects = new List<object>();

        /// <summary>
        ///    ロック用
        /// </summary>
        private readonly object m_lockObj = new object();

        /// <summary>
        ///     動作監視一時停止フラグ
        /// </summary>
        protected ManualResetEvent m_mre_monitorStarting = new ManualResetEvent(initialState: true);

        /// <summary>
        /// Keeps the single wrapper delegate registered by ReplaceMoniorCycleCallback so that the
        /// exact instance can be unsubscribed later.
        /// </summary>
        private Action m_monitorCycleCallback;

        /// <summary>
        ///     動作監視を開始した時に発生します。
        /// </summary>
        public event EventHandler OnOperationMonitorStarted = delegate { };

        #endregion

        #region コンストラクタ

        /// <summary>
        /// The monitor library is not created here; IsMonitorWorking stays false until monitorStart
        /// succeeds.
        /// </summary>
        public OperationMonitorManager(MainteToolNetLibrary mtLib) {
            IsMonitorWorking = false;
            m_mtLib = mtLib;

            // ログ出力用
            this.processLog = LogManager.GetLogOutputInstance(LogType.Process);
        }

        #endregion

        #region 動作監視

        /// <summary>
        ///     ユニット毎の表示テーブルリストを取得します。
        /// </summary>
        /// <returns>
        ///     (Key) ユニットアドレス
        ///     (Value) 表示テーブルリスト
        /// </returns>
        public Dictionary<int, MonitorDispTbl[]> GetDispModel() {
            // Pairs tables with addresses by index, so GetMonitorDispTblAll must return one entry
            // per UnitAddress in the same order; a repeated address keeps the later entry.
            var monitorDispTables = new Dictionary<int, MonitorDispTbl[]>();

            // 表示PGモデルを取得
            var dispModels = MonitorDispTbl.Clone(this.m_opeMonLib.GetMonitorDispTblAll(true));

            for (int i = 0; i < this.m_opeMonLib.UnitAddress.Length; i++) {
                monitorDispTables[this.m_opeMonLib.UnitAddress[i]] = dispModels[i];
            }

            return monitorDispTables;
        }

        /// <summary>
        ///     指定アドレスかつ表示テーブルとの一致するモニタ表示情報を取得します。
        /// </summary>
        /// <param name="address"> ユニットアドレス </param>
        /// <param name="tableNo"> 表示テーブル番号 </param>
        /// <param name="itemNos"> アイテム番号のリスト </param>
        /// <returns></returns>
        internal MonitorDispTbl GetMonitorDispTbl(int address, int tableNo, List<int> itemNos) {
            // 指定アドレスの表示モデルリストを取得
            var dispModels = this.GetDispModel();
            // FirstOrDefault returns null when no table matches both the table number and one of
            // itemNos, the same result as an unknown address.
            if (dispModels.ContainsKey(address)) {
                // 指定テーブルかつ
                // 指定アイテム番号のモニタ表示情報のみ
                return dispModels[address].FirstOrDefault(
                    x => (x.ConvTableFileNo == tableNo) && itemNos.Contains(x.ItemNo)
                );
            }

            return null;
        }

        /// <summary>
        ///    起動OCの室外機のアドレスを取得します。
        /// </summary>
        /// <param name="lib"> 保守ツールクラス </param>
        /// <returns>
        ///     起動OCの室外機アドレス
        /// </returns>
        /// <remarks>
        ///     起動OCは[モニタ/制御/ログ-起動ユニットNo-(0)室外機/1, (1)1号室外機/2, ...] の値
        /// </remarks>
        public int GetStartupOutdoorAddress(MainteToolNetLibrary lib) {
            // 表示PG モデルを取得
            var dispModels = this.GetDispModel();

            //
            // 手順:
            //      1.アイテム指定した表示テーブルを使ってモニタ表示を通信する
            //      2.起動OC値から対象アドレスを算出する
            //      3.対象アドレスから室外機の情報を取得する
            //

            UnitAttribute indoor = lib.UnitAttributeInfo.FirstOrDefault(
                u => (dispModels.ContainsKey(u.Address)) && (u.AttributeCode == 0x83) // 0x83: 代表室内機
            );
            // -1 is the failure result for every step of this lookup, covering a missing unit, a
            // missing table and an unparsable value.
            if (indoor == null) {
                return -1;
            }

            // Reads one specific item of table 2 from the representative indoor unit's tables.
            MonitorDispTbl tbl = dispModels[indoor.Address].FirstOrDefault(
                x => (x.ConvTableFileNo == 2) && (x.ItemNo == 116)
            );
            if (tbl == null) {
                return -1;
            }

            // An item value of "--" short-circuits to the indoor unit's own address instead of an
            // outdoor one.
            if (tbl.ItemValue == "--") {
                // 「--」の場合は代表室内機のアドレスを返す
                return indoor.Address;
            }

            // "*L1420v250*" から数値を取り出し
            var itemValue = tbl.ItemValue ?? "";
            // Only the literal prefix is removed; the remainder must parse as a whole integer, or
            // the method returns -1.
            var logValue = itemValue.Replace("*L1420v", "");
            // 起動OC値に変換
            int startupOC;
            if (!int.TryParse(logValue, out startupOC)) {
                // 失敗したら -1 を返す
                return -1;
            }

            //
            // 変換テーブル作成
            //      室外OC一覧 & index
            //

            // OC順に室外機を取得して
            int[] outdoorAddressList = lib.UnitAttributeInfo
                .Where(u => dispModels.ContainsKey(u.Address))
                .Where(u => (u.AttributeCode == 0x9B))
                .Select(u => u.Address)
                .Where(e => lib.UnitAttributeInfo[e] is UnitAttributeOS)
                .OrderByDescending(u => (lib.UnitAttributeInfo[u] as UnitAttributeOS).Capacity) // 容量の大きい順に取得
                .ThenBy(e => e) // 容量が同じ場合はアドレス順
                .ToArray();
            // startupOC is used as a 1-based position in the capacity-sorted list. Example: with
            // outdoor units of capacity 10, 20 and 20 at addresses 5, 9 and 3, the order is 3, 9,
            // 5, and a startupOC of 2 returns 9. A value above the list length returns -1.
            if (startupOC <= outdoorAddressList.Count()) {
                return outdoorAddressList[startupOC - 1];
            }

            return -1;
        }

        /// <summary>
        ///     動作監視クラスを初期化します。
        /// </summary>
        public void Initialize() {
            // 動作監視が読み込まれている場合は終了
            EndOperationMonitor();
            // Clearing holders after the session ends keeps a stale pause from blocking the next
            // StartOperationMonitor loop.
            m_pauseObjects.Clear();

            // 動作監視サイクル終了時の処理のリセット
            ReplaceMoniorCycleCallback(null);
        }

        /// <summary>
        ///     コンポーネント通信監視を開始します。
        /// </summary>
        /// <param name="lib"> 保守ツールクラス </param>
        /// <param name="unitAddresses"> 監視対象ユニットアドレス </param>
        /// <returns> コンポーネント通信監視を開始できたら true </returns>
        public bool StartOperationMonitor(MainteToolNetLibrary lib, IEnumerable<int> unitAddresses) {
            // Filters UnitAttributeInfo, so units keep that collection's order rather than the
            // order of unitAddresses.
            var targetList = lib.UnitAttributeInfo.Where(a => unitAddresses.Contains(a.Address));
            return StartOperationMonitor(targetList);
        }

        /// <summary>
        ///     コンポーネント通信監視を開始します。
        /// </summary>
        /// <param name="units">監視対象ユニット情報リスト</param>
        /// <returns>コンポーネント通信監視を開始できたら true</returns>
        public bool StartOperationMonitor(IEnumerable<UnitAttribute> units) {
            // Resetting the event blocks new PauseOperationMonitor calls at their WaitOne until
            // the start ends. The finally sets it again even if monitorStart throws.
            try {
                m_mre_monitorStarting.Reset();
                // Polls every 10 ms until no pause holder remains, and waits indefinitely while
                // any holder exists. The check and the start happen under the same lock, so no
                // pause can slip in between them.
                while (true) {
                    lock (m_lockObj) {
                        if (!m_pauseObjects.Any()) {
                            return monitorStart(units);
                        }
                    }
                    Thread.Sleep(10);
                }
            } finally {
                m_mre_monitorStarting.Set();
            }
        }

        /// <summary>
        ///     動作監視を開始します。
        /// </summary>
        /// <param name="units"> 監視対象ユニット情報リスト </param>
        /// <returns> 動作監視を開始できたら true </returns>
        protected bool monitorStart(IEnumerable<UnitAttribute> units) {
            // A new instance replaces any previous one, so cycle callbacks subscribed to the old
            // instance are not carried over.
            m_opeMonLib = new OperationMonitorLibrary(
                m_mtLib, Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition.FunctionManager.Behavior.IFunctionDriveMonitor.GetOperationalMode(), null);
            string tmp = "";

            // Keeps only addresses for which CheckTableFile returns true; the two ref outputs
            // share one throwaway string.
            m_opeMonLib.UnitAddress = units.Select(u => u.Address).Where(a => m_opeMonLib.CheckTableFile(a, ref tmp, ref tmp)).ToArray();
            m_opeMonLib.SetLumpMonitor();
            m_opeMonLib.CycleType = MonitorCycleType.Normal;
            m_opeMonLib.FixedCycleValue = 60;
            m_opeMonLib.OnMonitorCycleStarted += delegate { };
            m_opeMonLib.OnMonitorCycleCompleted += delegate { };
            // If building the commands fails, the method returns false with IsMonitorWorking still
            // false, although m_opeMonLib has already been replaced.
            if (m_opeMonLib.MakeMonitorComamnds()) {
                // 1回目の通信の結果はサイクルに反映しない
                int cycle = m_opeMonLib.CalculateMonitorCycle(true);

                // 計算されたサイクル値を使用
                m_opeMonLib.MonitorCycle = cycle;

                // 正常に通信出来たら起動完了を通知
                m_opeMonLib.OnMonitorCycleCompleted += onCompleteCycle1;

                // 監視開始(処理)
                m_opeMonLib.MonitorStart();
                // Set only after MonitorStart returns, so Pause, Resume and End treat the session
                // as live only from this point.
                IsMonitorWorking = true;

                return true;
            }
            return false;
        }

        /// <summary>
        ///     指定サイクル実行するのを待ちます
        /// </summary>
        /// <param name="cycles"></param>
        /// <param name="mre"></param>
        public void WaitSpecifiedCycles(int cycles, ManualResetEvent mre) {
            // Returns when CycleNumber has advanced by cycles, when monitoring stops, or when mre
            // is signalled, checking at least once a second. Example: starting at cycle 5 with
            // cycles 2, it returns once CycleNumber reaches 7; cycles of 0 or less return at once.
            int originCycleNumber = m_opeMonLib.CycleNumber;

            while (true) {
                if ((m_opeMonLib.CycleNumber >= originCycleNumber + cycles) || IsMonitorWorking == false) {
                    break;
                }
                else if (mre.WaitOne(1000)) {
                    break;
                }
            }
        }

        /// <summary>
        ///     動作監視1サイクル終了出来たら動作監視開始イベントを発生させる
        /// </summary>
        private void onCompleteCycle1() {
            // イベント停止
            m_opeMonLib.OnMonitorCycleCompleted -= onCompleteCycle1;

            // 動作監視開始イベント
            OnOperationMonitorStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        ///     監視通信を待機します。
        /// </summary>
        public void PauseOperationMonitor(object obj) {
            // Waits first for any StartOperationMonitor in progress. Only the first holder
            // actually pauses the library, and it blocks until the PauseMonitor callback signals,
            // then waits a further 500 ms. The lock is held throughout, so Resume, End and Start
            // wait as well.
            m_mre_monitorStarting.WaitOne();
            lock (m_lockObj) {
                if (m_pauseObjects.Count == 0 && IsMonitorWorking) {
                    var mre = new ManualResetEvent(false);
                    m_opeMonLib.PauseMonitor((sender, e) => mre.Set());
                    mre.WaitOne();
                    Thread.Sleep(500);
                }
                // The same object can be added more than once and must then be resumed the same
                // number of times, because List.Remove drops one occurrence per call.
                m_pauseObjects.Add(obj);
            }
        }

        /// <summary>
        ///     監視通信を再開します。
        /// </summary>
        public void ResumeOperationMonitor(object obj) {
            lock (m_lockObj) {
                // Removing an object that was never added has no effect, but ResumeMonitor is
                // still called when no holders remain and a session is running.
                m_pauseObjects.Remove(obj);
                if (m_pauseObjects.Count == 0 && IsMonitorWorking) {
                    m_opeMonLib.ResumeMonitor();
                }
            }
        }

        /// <summary>
        ///     監視通信を終了します。
        /// </summary>
        public void EndOperationMonitor() {
            lock (m_lockObj) {
                if (IsMonitorWorking) {
                    // Cleared before the library is shut down so that WaitSpecifiedCycles loops
                    // exit; a second call finds it false and does nothing. Pause holders are not
                    // cleared here.
                    IsMonitorWorking = false;
                    m_opeMonLib.MonitorEnd(saveOpLog: false);
                    m_opeMonLib.Dispose();
                }
            }
        }

        /// <summary>
        ///     動作監視1サイクル終了時に実行するメソッドを変更します。
        /// </summary>
        /// <param name="act"></param>
        public void ReplaceMoniorCycleCallback(Action act) {
            // Allows only one replaceable callback: the previous wrapper is unsubscribed through
            // the same Invoke method group, matched on the stored delegate instance, before any
            // new one is added.
            lock (m_lockObj) {
                if (m_monitorCycleCallback != null) {
                    m_opeMonLib.OnMonitorCycleCompleted -= m_monitorCycleCallback.Invoke;
                }
                m_monitorCycleCallback = null;

                if (act != null) {
                    // Each completed cycle starts a new BackgroundWorker, so act runs off the
                    // cycle-completion thread and a slow act can overlap with later cycles.
                    m_monitorCycleCallback = () => {
                        var bkgdWorker = new BackgroundWorker();
                        bkgdWorker.DoWork += (sender, e) => {
                            act();
                        };
                        bkgdWorker.RunWorkerAsync();
                    };
                    m_opeMonLib.OnMonitorCycleCompleted += m_monitorCycleCallback.Invoke;
                }
            }
        }

        #endregion

        #region ログ情報取得

        /// <summary>
        ///     接続されている全ユニットの属性情報を取得します。
        /// </summary>
        /// <param name="mtNetLib"> 保守ツールクラス </param>
        /// <param name="targetList"> 対象ユニット属情報リスト </param>
        /// <returns> 状態監視可能なユニット属性情報リスト </returns>
        public static IEnumerable<UnitAttribute> GetAllConnectedUnitAttributes(MainteToolNetLibrary mtNetLib, IEnumerable<UnitAttribute> targetList) {
            // masterのユニットを中継しているユニットまで取得する
            var allConnectedAddressList = targetList
                .Where(a => a.IUnitEnables.CanStatusMonitor())
                .Select(a => a.Address)
                .Concat(
                    targetList
                    .SelectMany(a => a.ConnectInfo.UnitList)
                    .Where(u => mtNetLib.UnitAttributeInfo[u.Address].IUnitEnables.CanStatusMonitor())
                    .Select(u => u.Address));

            // 元のデータの並び順のままユニット属性を取得する(アドレスでソート)
            // NOTE: targetListのソートだと、元の並び順から外れてしまうことがあるため
            return mtNetLib.UnitAttributeInfo.Where(u => allConnectedAddressList.Contains(u.Address));
        }

        /// <summary>
        ///     動作監視最新データを出力します。
        /// </summary>
        /// <param name="mtNetLib"> 保守ツールクラス </param>
        /// <param name="outputDirPath"> 出力先ディレクトリパス </param>
        /// <param name="filename"> ファイル名 </param>
        /// <param name="flags"> ファイル出力条件 </param>
        /// <returns> 出力したファイルパス一覧 </returns>
        public IEnumerable<string> OutputOperationMonitorCurrentData(MainteToolNetLibrary mtNetLib, string outputDirPath, string filename, OperationMonitorLibrary.eOutFileFlags flags) {
            // Uses the current session's library, so a session must have been started first.
            return m_opeMonLib.OutputOperationMonitorCurrentData(mtNetLib, outputDirPath, filename, flags);
        }

        /// <summary>
        ///      指定した追加対象に動作監視ライブの.tsvを出力します。
        /// </summary>
        /// <param name="mtNetLib"> 保守ツールクラス </param>
        /// <param name="targetAddressList"> 対象アドレスリスト </param>
        /// <param name="outputTimeList"> 時刻リスト </param>
        /// <param name="outputDirPath"> 出力先ディレクトリパス </param>
        /// <param name="filename"> ファイル名 </param>
        public void OutputTSV(MainteToolNetLibrary mtNetLib, IEnumerable<int> targetAddressList, IEnumerable<DateTime> outputTimeList, string outputDirPath, string filename) {
            // Passes the current RequestID, which is null if reading it from the library fails.
            m_opeMonLib.OutputReportDataFile(mtNetLib, RequestID, targetAddressList, outputTimeList, outputDirPath, filename);
        }

        /// <summary>
        ///     動作監視1サイクル終了時に実行するメソッドを追加します。
        /// </summary>
        /// <param name="act"></param>
        public void AddMoniorCycleCallback(Action act) {
            // Unlike the slot managed by ReplaceMoniorCycleCallback, callbacks added here are not
            // removed by Initialize. They stay on the current library instance only, and removal
            // needs the same act instance.
            m_opeMonLib.OnMonitorCycleCompleted += act.Invoke;
        }

        /// <summary>
        ///     動作監視1サイクル終了時に実行するメソッドを解除します。
        /// </summary>
        /// <param name="act"></param>
        public void RemoveMoniorCycleCallback(Action act) {
            m_opeMonLib.OnMonitorCycleCompleted -= act.Invoke;
        }

        #endregion

    }

    #region 補助クラス
    /// <summary>
    ///     一定間隔でイベントを発生させるクラス
    /// </summary>
    public class ProgressTimer : IDisposable {
        /// <summary>
        /// Reads the stopwatch directly, so after Stop it stays frozen at the stopped time.
        /// </summary>
        public TimeSpan Elapsed {
            get { return m_sw.Elapsed; }
        }

        private Stopwatch m_sw;
        private Timer m_tim;
        private TimeSpan m_lastElapsed;
        public ProgressTimer(Action<TimeSpan, TimeSpan> timProc) {
            m_sw = new Stopwatch();
            m_sw.Start();

            // The due time of 0 fires the first tick at once, then about every 1000 ms on a
            // thread-pool thread. timProc gets the time since the previous tick and the total
            // elapsed time, so on the first tick both values are nearly equal.
            m_tim = new Timer(
                d => {
                    TimeSpan elapsed = m_sw.Elapsed;
                    timProc(elapsed - m_lastElapsed, elapsed);
                    m_lastElapsed = elapsed;
                },
                null, 0L, 1000L
            );
        }

        public void Stop() {
            m_sw.Stop();
            // Change(-1, -1) disables further ticks, but a tick already running may still call
            // timProc.
            m_tim.Change(-1, -1);
        }

        public void Dispose() {
            // Stops before disposing, so disposing a running timer also freezes Elapsed.
            Stop();
            m_tim.Dispose();
        }
    }
    #endregion
}
