/*
 * Base for diagnostic processes that can be cancelled from another thread and that report progress
 * while they run. Abort raises the cancel flag, releases m_waitObj so a worker blocked on it
 * wakes, then waits on m_compeledObj, which starts signalled. Worker code calls checkAbortion at
 * points where stopping is acceptable; it throws UserCancelException once the flag is set.
 * updateProgress raises OnProgress with any payload.
 */
using System;
using System.Threading;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.Common
{
    /// <summary>
    /// 処理の進捗状況のイベントパラメータ
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>業務依存の任意のデータ</summary>
        public object Data { get; set; }

        /// <summary>コンストラクタ</summary>
        /// <param name="data">任意のデータ</param>
        public ProgressEventArgs(object data)
        {
            Data = data;
        }
    }

    /// <summary>
    /// 処理の基底クラス
    /// </summary>
    public abstract class AbsProcessBase
    {
        /// <summary>処理ログ</summary>
        protected ILogOutput m_processLog;

        /// <summary>ライブラリ</summary>
        protected MainteToolNetLibrary m_mtNetLibrary;

        /// <summary>運転監視マネージャ</summary>
        protected OperationMonitorManager m_opeMonManager;

        /// <summary>処理の中断要求をおこなったか</summary>
        protected bool m_canceled;

        /// <summary>進捗状況イベント</summary>
        public event ProgressEventHandler OnProgress = (a, b) => { };

        /// <summary>Wait状態待機用オブジェクト</summary>
        protected ManualResetEvent m_waitObj = new ManualResetEvent(false);

        /// <summary>処理終了待機用オブジェクト</summary>
        protected ManualResetEvent m_compeledObj = new ManualResetEvent(true);

        /// <summary>
        /// 中断可否チェックの追加処理
        /// </summary>
        public Action OnAbortionChecking = () => { };

        /// <summary>コンストラクタ</summary>
        public AbsProcessBase(MainteToolNetLibrary lib, OperationMonitorManager opeMonManager)
        {
            m_mtNetLibrary = lib;
            m_opeMonManager = opeMonManager;
            m_processLog = LogManager.GetLogOutputInstance(LogType.Process);
        }

        /// <summary>処理を中断させます。</summary>
        public virtual void Abort()
        {
            //キャンセルフラグを立てます。
            m_canceled = true;
            //Wait状態を解除し、処理終了待機用オブジェクトを取得するまで待機します。
            m_waitObj.Set();
            // m_compeledObj starts signalled, so this returns at once unless a running process has
            // reset it; in that case Abort blocks until that process sets it again.
            m_compeledObj.WaitOne();
        }

        public bool IsAborted { get { return m_canceled; } }

        /// <summary>
        /// 中断可否チェックをおこない、中断不可の場合は例外をthrowします。
        /// </summary>
        protected virtual void checkAbortion()
        {
            // The flag is tested before the hook, so after Abort the hook is skipped and the
            // caller unwinds through the exception.
            if (m_canceled)
            {
                throw new UserCancelException();
            }

            OnAbortionChecking();
        }

        protected virtual void updateProgress(object data)
        {
            // OnProgress begins with an empty handler, so raising it needs no null check even when
            // nothing has subscribed.
            OnProgress(this, new ProgressEventArgs(data));
        }
    }
}
