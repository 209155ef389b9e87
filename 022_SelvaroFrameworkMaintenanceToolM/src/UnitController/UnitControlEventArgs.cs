using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Selvaro;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController
{
    /// <summary>
    /// UnitControlThreadのメッセージペイロード
    /// </summary>
    public class UnitControlThreadEventArg : EventArgs
    {
        /// <summary> 送信先のアドレス </summary>
        public int Address { get; set; }
        /// <summary> スレッドの状態 </summary>
        public UnitControlThread.ThreadStatus Status { get; set; }
    }

    /// <summary>
    /// UnitControlのメッセージペイロード
    /// </summary>
    public class UnitControlEventArg : EventArgs
    {
        /// <summary> 送信先のアドレス </summary>
        public int Address { get; set; }
    }

    /// <summary>
    /// UnitContrlThreadで通信した時のイベント引数クラス
    /// </summary>
    public class UnitControlNotifyCommandEventArg : EventArgs
    {
        /// <summary> 処理時間 </summary>
        public DateTime Time { get; set; }

        /// <summary> 通信したフレーム </summary>
        public MnetCommandFrame Frame { get; set; }

        /// <summary> コンストラクタです </summary>
        public UnitControlNotifyCommandEventArg()
        {
            // The timestamp is taken when the event argument is created, not when the frame was
            // actually sent or received.
            this.Time = DateTime.Now;
        }
    }

    /// <summary>
    /// UnitContrlThreadがエラーを検知した時のイベント引数クラス
    /// </summary>
    public class UnitControlNotifyErrorEventArg : EventArgs
    {
        /// <summary> 処理時間 </summary>
        public DateTime Time { get; set; }

        /// <summary> 通知メッセージ </summary>
        public String Message { get; set; }

        /// <summary> 例外オブジェクト </summary>
        public Exception Detail { get; set; }

        /// <summary> コンストラクタです </summary>
        public UnitControlNotifyErrorEventArg()
        {
            this.Time = DateTime.Now;
            // Message starts empty rather than null, so handlers can use it without a null check.
            this.Message = "";
        }
    }

    /// <summary> オブジェクトを持った計測スレッド同士の値渡しを簡便にするキュークラス </summary>
    public class LockQueue<T>
    {
        /// <summary>
        /// This value is what Dequeue returns when the queue is empty. For reference types this is
        /// often null, so callers cannot tell an empty queue from a queued value equal to it.
        /// </summary>
        private readonly T _def;
        private readonly object _queLock = new object();
        private readonly Queue<T> _queue = new Queue<T>();

        /// <summary> デフォルト値を指定してこのクラスのインスタンスを初期化する </summary>
        /// <param name="def"> キューが空の時に返すデフォルト値 </param>
        public LockQueue(T def = default(T))
        {
            this._def = def;
        }

        /// <summary> キュー内の項目数 </summary>
        public int Count
        {
            get
            {
                lock (_queLock)
                {
                    return _queue.Count;
                }
            }
        }

        /// <summary> Peek all items from queue. If queue item count equals zero,function return list with zero items. </summary>
        /// <remarks> キュー内をコピーして外部に返すメソッドに変更 </remarks>
        /// <returns> Items in queue. </returns>
        public List<T> PeekAll()
        {
            List<T> list = new List<T>();
            lock (this._queLock)
            {
                // The items are copied while the lock is held, so the returned list stays valid
                // after later enqueues and dequeues.
                list.AddRange(this._queue.Select(a => a).ToList());
            }
            return list;
        }

        /// <summary> Enqueue a data from queue. </summary>
        /// <param name="item"> enqueue item. </param>
        public void Enqueue(T item)
        {
            lock (_queLock)
            {
                _queue.Enqueue(item);
            }
        }

        /// <summary> Enqueue data from queue. </summary>
        /// <param name="items"> enqueue items. </param>
        public void Enqueue(IEnumerable<T> items)
        {
            // Each item takes the lock separately, so another thread may dequeue or insert between
            // items, and the batch is not added as one step.
            foreach (var item in items)
            {
                Enqueue(item);
            }
        }

        /// <summary> Dequeue a pair from queue. </summary>
        /// <returns> Dequeued item. If queue is empty, return the default value. </returns>
        public T Dequeue()
        {
            lock (_queLock)
            {
                return _deQueue();
            }
        }

        /// <summary> ロックされてない環境でキューの先頭を取得する。 </summary>
        /// <returns> キューの先頭 </returns>
        private T _deQueue()
        {
            // The caller must already hold _queLock; otherwise the Count check and the Dequeue
            // could be split by another thread.
            if (_queue.Count > 0)
            {
                return _queue.Dequeue();
            }
            else
            {
                return _def;
            }
        }

        /// <summary> Dequeue data from queue. </summary>
        /// <param name="num"> dequeue number. </param>
        /// <returns> Dequeued items.  If queue is empty, return list with zero items. </returns>
        public List<T> Dequeue(int num)
        {
            List<T> resultList = new List<T>();
            // A negative num also returns an empty list, because the loop below does not run.
            if (num == 0) {
                return resultList;
            }

            lock (_queLock) {
                // The count is capped at what is queued, so the default value is never added to
                // the list. For example, num = 5 with 3 items queued returns those 3 items.
                var processCount = _queue.Count >= num ? num : _queue.Count;
                for (int i = 0; i < processCount; i++)
                {
                    resultList.Add(_deQueue());
                }
            }

            return resultList;
        }

        /// <summary> Dequeue all items from queue. If queue item count equals zero, function return list with zero items. </summary>
        /// <returns> Queued items. </returns>
        public List<T> DequeueAll()
        {
            List<T> resultList = new List<T>();
            lock (_queLock)
            {
                while (_queue.Count > 0)
                {
                    resultList.Add(_deQueue());
                }
            }

            return resultList;
        }

        /// <summary>
        /// すべての項目を削除する。
        /// </summary>
        public void Clear()
        {
            lock (_queLock)
            {
                _queue.Clear();
            }
        }
    }
}
