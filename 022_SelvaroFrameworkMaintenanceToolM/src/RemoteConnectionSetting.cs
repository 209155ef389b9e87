/*
 * Forwards AT commands, dialling and hang-up to the modem interface of a MainteToolNetLibrary.
 * Dial either blocks until the dial callback fires or a timeout passes, or returns at once and
 * reports the outcome later through OnDialResultNotice.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Selvaro.Framework.CommunicationEngine;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class RemoteConnectionSetting
    {
        private MainteToolNetLibrary _mtNetPack;
        /// <summary>
        /// Static, so every instance shares it; each Dial replaces it before dialling.
        /// </summary>
        private static ManualResetEvent _dialupConnectWaitEvents;

        public delegate void DialResultNoticeHandler(object sender, DialResultNoticeArgs e);
        public event DialResultNoticeHandler OnDialResultNotice;

        public RemoteConnectionSetting(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// ATコマンド送信
        /// </summary>
        /// <param name="sendCommand">送信コマンド</param>
        /// <param name="retCommand">返信コマンド</param>
       public bool SendATCommand(string sendCommand, out string[] retCommand)
        {
            return _mtNetPack.ModemIF.SendATCommand(sendCommand, out retCommand);
        }

       public bool SendATCommand(string sendCommand, out List<string> retCommand)
        {
            return _mtNetPack.ModemIF.SendATCommand(sendCommand, out retCommand);            
        }

      /// <summary>
        /// モデムダイヤル
        /// </summary>
      public bool Dial(string telNo, MNConverterModemTone tone, int timeOut)
      {
          _dialupConnectWaitEvents = new ManualResetEvent(false);
          bool ret = false;

          // Example: Dial(no, tone, 30000) waits up to 30 seconds for the callback; Dial(no, tone,
          // 0) returns true at once and the outcome arrives through OnDialResultNotice.
          if (timeOut > 0)
          {
              bool dialResult = false;
              // The callback counts as success only when it passes a boolean true, and it then
              // releases the wait below.
              ret = _mtNetPack.ModemIF.ModemDial(telNo, tone, delegate(object para) { dialResult = (para is bool) && (bool)para; _dialupConnectWaitEvents.Set(); });
              var waitEvents = new ManualResetEvent[] { _dialupConnectWaitEvents };
              // Timing out gives false even if ModemDial accepted the request; otherwise both
              // ModemDial and the callback must report success.
              if (WaitHandle.WaitAny(waitEvents, timeOut) == (int)WaitHandle.WaitTimeout)
              {
                  ret = false;
              }
              else
              {
                  ret = ret && dialResult;
              }
          }
          else
          {
              _mtNetPack.ModemIF.ModemDial( telNo, tone, OnModemDialResult );
              // True here means only that dialling was started, whatever ModemDial returned.
              ret = true;
          }
          return ret;
        }

        /// <summary>
        /// モデム切断
        /// </summary>
        public bool HangUp()
        {
            return _mtNetPack.ModemIF.ModemHangUp();
        }

        private void OnModemDialResult(object result)
        {
            // With no subscriber, the result is dropped.
            if ( OnDialResultNotice != null ) 
            {
                OnDialResultNotice( this, new DialResultNoticeArgs( (bool)result ) );
            }
        }
    }

    public class DialResultNoticeArgs : EventArgs
    {
        public bool Result;

        public DialResultNoticeArgs(bool result)
        {
            Result = result;
        }
    }
}
