// XML command-set manager (declared nowhere in the checkout; worked out from its callers: G50Factory,
// which builds it by reflection from an IXmlSend and an IXmlRecv, G50FamilyDriver and the 034 G50
// classes, which hand it G50XmlCommandSets, and XmlManager, which sets its token).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Selvaro.Framework.CommunicationEngine
{
    /// <summary>
    /// Sends queued command sets one at a time: each command of a set goes out in turn, its reply is
    /// matched by identifier and appended to the set, and when the set has no command left, or an
    /// error or time-out ends it, the set's OnReceiveCompleted is called and the next set is sent.
    /// </summary>
    internal sealed class XmlCommManager : IXmlCommManager
    {
        /// <summary>
        /// Reply time-out used when a command set gives none (RecvTimeout 0 or less), in ms.
        /// </summary>
        private const int DefaultRecvTimeout = 60000;

        private readonly IXmlSend xmlSend;
        private readonly IXmlRecv xmlRecv;
        private readonly Queue<ICommandSet> waitingSets = new Queue<ICommandSet>();
        private readonly object syncRoot = new object();
        private readonly Timer recvTimer;

        private ICommandSet currentSet;
        private string currentIdentifier;
        private int sequenceNo;
        private string sendToken = "";

        private XmlCommManager(IXmlSend xmlSend, IXmlRecv xmlRecv)
        {
            this.xmlSend = xmlSend;
            this.xmlRecv = xmlRecv;
            this.recvTimer = new Timer(OnRecvTimeout);
            this.xmlRecv.RecvCompleted += OnRecvCompleted;
        }

        /// <summary>
        /// Token sent with each command (empty: none).
        /// </summary>
        public string SendToken
        {
            set { lock (syncRoot) { sendToken = value ?? ""; } }
        }

        public void AsyncSendXmlString(ICommandSet xmlCommandSet)
        {
            lock (syncRoot)
            {
                waitingSets.Enqueue(xmlCommandSet);
                SendNextSet();
            }
        }

        /// <summary>
        /// Starts the next waiting set when none is in progress. Called under syncRoot.
        /// </summary>
        private void SendNextSet()
        {
            if (currentSet == null && waitingSets.Count > 0)
            {
                currentSet = waitingSets.Dequeue();
                SendCurrentCommand();
            }
        }

        /// <summary>
        /// Sends the first unanswered command of the current set. Called under syncRoot.
        /// </summary>
        private void SendCurrentCommand()
        {
            ICommandSet set = currentSet;
            currentIdentifier = (++sequenceNo).ToString();
            int timeout = (set.RecvTimeout > 0) ? set.RecvTimeout : DefaultRecvTimeout;
            recvTimer.Change(timeout, Timeout.Infinite);

            bool sent;
            try
            {
                sent = xmlSend.SendXmlString(set.SendXmlCommand ?? "", currentIdentifier, set, set.IsAuthCommand, sendToken);
            }
            catch (Exception ex)
            {
                sent = false;
                FinishLater(new XmlCommManagerEventArgs(G50CommunicationException.G50CommunicationStatus.G50COMMUNICATIONSTATUS_APPLICATION, ex));
                return;
            }
            if (!sent)
            {
                FinishLater(new XmlCommManagerEventArgs(G50CommunicationException.G50CommunicationStatus.G50COMMUNICATIONSTATUS_APPLICATION,
                    new G50CommunicationException("XML send could not be started")));
            }
        }

        private void OnRecvCompleted(object sender, XmlRecvCompletedEventArgs e)
        {
            XmlCommManagerEventArgs result;
            lock (syncRoot)
            {
                // A reply to a command that already timed out, or to another manager, is dropped.
                if (currentSet == null || e.Identifier != currentIdentifier)
                {
                    return;
                }

                string data;
                try
                {
                    data = e.Data;
                }
                catch (G50CommunicationException ex)
                {
                    data = null;
                    result = new XmlCommManagerEventArgs(ex.EventStatus, ex);
                    FinishLater(result);
                    return;
                }

                // An empty reply ends the set, as resending the same command would get the same.
                if (!string.IsNullOrEmpty(data))
                {
                    currentSet.AppendXmlResponse(data);
                    if (currentSet.ExistSendCommand)
                    {
                        SendCurrentCommand();
                        return;
                    }
                }
                FinishLater(new XmlCommManagerEventArgs(G50CommunicationException.G50CommunicationStatus.G50COMMUNICATIONSTATUS_NORMAL));
            }
        }

        private void OnRecvTimeout(object state)
        {
            lock (syncRoot)
            {
                if (currentSet == null)
                {
                    return;
                }
                FinishLater(new XmlCommManagerEventArgs(G50CommunicationException.G50CommunicationStatus.G50COMMUNICATIONSTATUS_TIMEOUT,
                    new G50CommunicationException("No reply within the time-out", new TimeoutException())));
            }
        }

        /// <summary>
        /// Ends the current set: its handler runs on a pool thread, out of syncRoot, and the next
        /// waiting set is sent after it. Called under syncRoot.
        /// </summary>
        private void FinishLater(XmlCommManagerEventArgs result)
        {
            ICommandSet set = currentSet;
            currentSet = null;
            currentIdentifier = null;
            recvTimer.Change(Timeout.Infinite, Timeout.Infinite);
            result.CommandSet = set;

            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    set.OnReceiveCompleted(result);
                }
                finally
                {
                    lock (syncRoot)
                    {
                        SendNextSet();
                    }
                }
            });
        }
    }
}
