/*
 * Runs one background worker that routes M-NET command frames between the maintenance library and
 * registered unit controller threads. Requests come in through EnqueueRequests or the converter
 * notification subscribed in Start. MainWork takes them one at a time and either hands each to the
 * unit thread registered for its destination, waiting on the response queue, or polls the network
 * through the library's monitor manager. Each result is wrapped in a monitor frame and queued
 * under its source address for DequeueResponse(s). Initialize must run before Start, and it clears
 * every queue and registration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController
{
  /// <summary>
  /// ユニットコントローラ通信スレッド
  /// </summary>
  public class UnitControlCommunicationThread
  {
    /// <summary>
    /// Address with no unit controller. Initialize registers it without a thread, so results for
    /// requests from this source are queued there, while requests sent to it always take the
    /// network path.
    /// </summary>
    public const int NONEUNIT_ADDRESS = 253;

    public delegate void CompletedHandler(object sender, EventArgs e);
    public delegate void ErrorHandler(object sender, UnitControlNotifyErrorEventArg e);
    public delegate void NotifyMNetCommunicationHandler(object sender, UnitControlNotifyCommandEventArg e);
    public delegate void StartedHandler(object sender, EventArgs e);

    public enum ThreadStatus
    {
      Working = 0,
      Stopping = 1,
      Stopped = 2,
    }

    /// <summary>
    /// Per-address entry: the queue of finished monitor frames waiting for DequeueResponse(s), and
    /// the unit thread serving requests to this address, which is null for the NONEUNIT_ADDRESS
    /// entry.
    /// </summary>
    private class UnitCtlThreadInfo
    {
      public LockQueue<MnetMonitorFrame> ReceiveQueue { get; set; }

      public UnitControlThread Thread { get; set; }

      public UnitCtlThreadInfo()
      {
        ReceiveQueue = new LockQueue<MnetMonitorFrame>(null);
      }
    }

    private static UnitControlCommunicationThread _instance = new UnitControlCommunicationThread();

    private BackgroundWorker _bkMain;
    private MainteToolNetLibrary _mtNetPack;
    /// <summary>
    /// MainWork checks this only between requests, so a stop can wait for the request in progress,
    /// which can take 3 s plus any multi-response windows.
    /// </summary>
    private bool _isStopRequest;

    private readonly LockQueue<MnetCommandFrame> _sendQueue = new LockQueue<MnetCommandFrame>(null);
    /// <summary>
    /// Filled by EnqueueResponses and read only by WaitResponse.
    /// </summary>
    private readonly LockQueue<MnetCommandFrame> _responseQueue = new LockQueue<MnetCommandFrame>(null);
    private readonly Dictionary<int, UnitCtlThreadInfo> _unitInfo = new Dictionary<int, UnitCtlThreadInfo>();
    private Dictionary<int, UnitControlThread> _unitCtrThreads = new Dictionary<int, UnitControlThread>();

    public event NotifyMNetCommunicationHandler OnNotifyMNetCommunication;
    public event StartedHandler OnStarted;
    public event CompletedHandler OnCompleted;
    public event ErrorHandler OnError;

    public ThreadStatus Status { get; private set; }

    public static UnitControlCommunicationThread GetInstance()
    {
      return _instance;
    }

    private UnitControlCommunicationThread()
    {
      Status = ThreadStatus.Stopped;
      _isStopRequest = false;
    }

    /// <summary>
    /// Refuses only while Working. It drops all registrations, so RegistUnitControlThread calls
    /// must come after it.
    /// </summary>
    public void Initialize(MainteToolNetLibrary lib)
    {
      if (Status == ThreadStatus.Working)
      {
        throw new ThreadStateException(tv.gaz());
      }
      _mtNetPack = lib;
      _bkMain = new BackgroundWorker();
      _bkMain.DoWork += MainWork;
      _unitCtrThreads.Clear();
      _sendQueue.Clear();
      _responseQueue.Clear();
      _unitInfo.Clear();
      _unitInfo.Add(NONEUNIT_ADDRESS, new UnitCtlThreadInfo());
    }

    public void EnqueueRequests(IEnumerable<MnetCommandFrame> reqFrame)
    {
      _sendQueue.Enqueue(reqFrame);
    }

    public void EnqueueResponses(IEnumerable<MnetCommandFrame> resFrame)
    {
      _responseQueue.Enqueue(resFrame);
    }

    public MnetMonitorFrame DequeueResponse(int adr)
    {
      // Unlike DequeueResponses there is no address check, so an unregistered address throws
      // KeyNotFoundException.
      return _unitInfo[adr].ReceiveQueue.Dequeue();
    }

    public List<MnetMonitorFrame> DequeueResponses(int adr, int num = 1)
    {
      if (!_unitInfo.ContainsKey(adr) || num <= 0)
      {
        return new List<MnetMonitorFrame>();
      }

      var frames = new List<MnetMonitorFrame>();
      var available = CheckResponse(adr);
      // Takes no more than is queued: with 5 waiting and num 2 it returns 2, and with 1 waiting
      // and num 3 it returns 1.
      var count = available >= num ? num : available;
      for (var i = 0; i < count; i++)
      {
        frames.Add(_unitInfo[adr].ReceiveQueue.Dequeue());
      }
      return frames;
    }

    public int CheckResponse(int adr)
    {
      if (_unitInfo.ContainsKey(adr))
      {
        return _unitInfo[adr].ReceiveQueue.Count;
      }
      return 0;
    }

    /// <summary>
    /// A second Start while Working only raises OnStarted again, and a Start during Stopping is
    /// ignored, so a restart must wait for Stopped.
    /// </summary>
    public void Start()
    {
      if (Status == ThreadStatus.Working)
      {
        InvokeOnStarted();
        return;
      }
      if (Status == ThreadStatus.Stopping)
      {
        return;
      }
      _mtNetPack.SetNotifyRequest(new MNConverterRequestHandler(OnConverterRequest));
      Status = ThreadStatus.Working;
      _isStopRequest = false;
      _bkMain.RunWorkerAsync();
    }

    /// <summary>
    /// Only requests the stop. The worker then finishes its current request, sets Stopped and
    /// raises OnCompleted.
    /// </summary>
    public void Stop()
    {
      if (Status == ThreadStatus.Stopped)
      {
        InvokeOnCompleted();
        return;
      }
      if (Status == ThreadStatus.Stopping)
      {
        return;
      }
      _mtNetPack.RemoveNotifyRequest(new MNConverterRequestHandler(OnConverterRequest));
      Status = ThreadStatus.Stopping;
      _isStopRequest = true;
    }

    /// <summary>
    /// Converts each notified request into a command frame. Frames without a command are dropped,
    /// and the rest join the send queue.
    /// </summary>
    private void OnConverterRequest(object sender, MNConverterRequestArgs e)
    {
      foreach (var request in e.Requests)
      {
        var frame = new MnetCommandFrame(request);
        if (frame.HasCommand())
        {
          _sendQueue.Enqueue(frame);
        }
      }
    }

    private void MainWork(object sender, DoWorkEventArgs e)
    {
      InvokeOnStarted();
      try
      {
        while (!_isStopRequest)
        {
          if (_sendQueue.Count == 0)
          {
            Thread.Sleep(100);
            continue;
          }

          var request = _sendQueue.Dequeue();
          var monitor = new MnetMonitorFrame(request);
          InvokeOnNotifyMNetCommunication(request);

          // The unit path is only for registered addresses other than NONEUNIT_ADDRESS, because
          // that entry has no thread to call.
          if (request.Da != NONEUNIT_ADDRESS && _unitInfo.ContainsKey(request.Da))
          {
            monitor = RequestToUnit(monitor);
            // A registered source collects the monitor itself. For any other source, each unit
            // reply is sent back through the monitor manager to the response's destination.
            if (_unitInfo.ContainsKey(request.Sa))
            {
              _unitInfo[request.Sa].ReceiveQueue.Enqueue(monitor);
            }
            else
            {
              foreach (var response in monitor.Responses)
              {
                _mtNetPack.MonManager.Response(response.Command.ToCommand(true), response.Da);
              }
            }
          }
          else
          {
            // The library's own address is moved to the request's source first, unless the source
            // is NONEUNIT_ADDRESS or already matches.
            if (request.Sa != NONEUNIT_ADDRESS && _mtNetPack.MonManager.SelfMnetAddress != request.Sa)
            {
              _mtNetPack.MonManager.FixSelfMnetAddress(request.Sa);
            }

            var commandSet = new CommandSet();
            commandSet.Add(new SessionInfo(request.Da, request.Command.ToCommand(true), request.IsMultiResponse()));
            _mtNetPack.MonManager.MultiPolling(commandSet);

            // commandSet[0] is the single session added above. If it has no response commands, the
            // result is recorded as Timeout.
            if (commandSet[0].ResponseCommands.Any())
            {
              monitor.State = AckState.Ack;
              commandSet[0].ResponseCommands.ForEach(res => monitor.Responses.Add(monitor.Request.ToResponse(res)));
              monitor.Responses.ForEach(InvokeOnNotifyMNetCommunication);
            }
            else
            {
              monitor.State = AckState.Timeout;
            }

            // Only registered sources, including NONEUNIT_ADDRESS, keep network results; for any
            // other source the monitor is discarded.
            if (_unitInfo.ContainsKey(request.Sa))
            {
              _unitInfo[request.Sa].ReceiveQueue.Enqueue(monitor);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // On error the worker unsubscribes if Stop has not already done so and is marked Stopped,
        // so it can be started again.
        if (Status == ThreadStatus.Working)
        {
          _mtNetPack.RemoveNotifyRequest(new MNConverterRequestHandler(OnConverterRequest));
        }
        Status = ThreadStatus.Stopped;
        InvokeOnError(new UnitControlNotifyErrorEventArg { Detail = ex });
        return;
      }
      Status = ThreadStatus.Stopped;
      InvokeOnCompleted();
    }

    /// <summary>
    /// ユニットコントローラへ要求し、応答を待ちます
    /// </summary>
    private MnetMonitorFrame RequestToUnit(MnetMonitorFrame monitor)
    {
      monitor.State = AckState.Timeout;
      // Discards replies left over from earlier exchanges so that a late one is not taken as this
      // request's answer.
      _responseQueue.DequeueAll();
      var isMulti = monitor.Request.IsMultiResponse();
      _unitInfo[monitor.Request.Da].Thread.Request(monitor.Request);

      MnetCommandFrame response;
      // The first reply gets 3000 ms. For multi-response requests, each further reply must arrive
      // within 500 ms, and the first empty window ends collection.
      if (!WaitResponse(3000, out response))
      {
        return monitor;
      }
      monitor.State = AckState.Ack;
      monitor.Responses.Add(response);

      if (isMulti)
      {
        while (WaitResponse(500, out response))
        {
          monitor.Responses.Add(response);
        }
      }
      return monitor;
    }

    private bool WaitResponse(int timeout, out MnetCommandFrame response)
    {
      response = null;
      // Runs timeout / 100 polls and sleeps before each read, so a timeout under 100 returns false
      // at once. Frames that are null or lack a command are consumed and skipped.
      for (var i = 0; i < timeout / 100; i++)
      {
        Thread.Sleep(100);
        var frame = _responseQueue.Dequeue();
        if (frame != null && frame.HasCommand())
        {
          InvokeOnNotifyMNetCommunication(frame);
          response = frame;
          return true;
        }
      }
      return false;
    }

    public void FixSelfMnetAddress(int address)
    {
      if (_mtNetPack.MonManager.SelfMnetAddress == address)
      {
        return;
      }
      _mtNetPack.MonManager.FixSelfMnetAddress(address);
    }

    /// <summary>
    /// A duplicate address is ignored and the first thread is kept. Because Initialize already
    /// registers NONEUNIT_ADDRESS, that address never gets a thread.
    /// </summary>
    public void RegistUnitControlThread(UnitControlThread thread)
    {
      if (!_unitInfo.ContainsKey(thread.Address))
      {
        _unitInfo.Add(thread.Address, new UnitCtlThreadInfo { Thread = thread });
      }
    }

    protected virtual void InvokeOnStarted()
    {
      // The event is copied to a local first, so a handler removed between the null check and the
      // call cannot cause a null reference; the other Invoke methods do the same.
      var handler = OnStarted;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }

    protected virtual void InvokeOnCompleted()
    {
      var handler = OnCompleted;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }

    protected virtual void InvokeOnError(UnitControlNotifyErrorEventArg ex)
    {
      var handler = OnError;
      if (handler != null)
      {
        handler(this, ex);
      }
    }

    protected virtual void InvokeOnNotifyMNetCommunication(MnetCommandFrame frames)
    {
      var handler = OnNotifyMNetCommunication;
      if (handler != null)
      {
        handler(this, new UnitControlNotifyCommandEventArg { Frame = frames });
      }
    }
  }
}
