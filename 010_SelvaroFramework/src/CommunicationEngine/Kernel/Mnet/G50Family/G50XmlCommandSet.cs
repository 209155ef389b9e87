/*
 * Queues XML command strings, each paired with an empty response slot, and fills those slots in
 * order as responses arrive. The pending command is always the first pair whose response is still
 * empty: SendXmlCommand and ToString return it, AppendXmlResponse fills it, and ExistSendCommand
 * reports whether one remains. Results are passed to the handler given at construction.
 */
#region

using System;
using System.Collections.Generic;

#endregion

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
    public sealed class G50XmlCommandSet : ICommandSet
    {
        private EventHandler<XmlCommManagerEventArgs> _Handler;
        private List<XmlStringPair> _XmlDatas;
        private int _RecvTimeout;

        public G50XmlCommandSet(EventHandler<XmlCommManagerEventArgs> eventHandler)
        {
            _Handler = eventHandler;
            _XmlDatas = new List<XmlStringPair>();
        }

        public string SendXmlCommand
        {
            get { return ToString(); }
        }

        public int XmlCommandCount
        {
            get { return _XmlDatas.Count; }
        }

        public bool ExistSendCommand
        {
            get
            {
                if (_XmlDatas.Find(e => e.ResponseString.Equals(String.Empty)) != null)
                    return true;
                else
                    return false;
            }
        }

        public int RecvTimeout
        {
            get { return _RecvTimeout; }
            set { _RecvTimeout = value; }
        }

        public bool IsAuthCommand
        {
            get { return false; }
        }

        public void OnReceiveCompleted(XmlCommManagerEventArgs eventArgs)
        {
            // Raised with this set as sender; nothing happens when the set was built with a null
            // handler.
            if (_Handler != null)
                _Handler(this, eventArgs);
        }

        public void AppendXmlResponse(string recvString)
        {
            // Fills the earliest unanswered command, and drops the response when none is pending.
            // An empty recvString leaves that same command pending.
            XmlStringPair pair = _XmlDatas.Find(e => e.ResponseString.Equals(String.Empty));
            if (pair != null)
                pair.ResponseString = recvString;
        }

        public override string ToString()
        {
            XmlStringPair pair = _XmlDatas.Find(e => e.ResponseString.Equals(String.Empty));
            // Null when every command has a response or none was added, e.g. after two
            // AddXmlString calls followed by two AppendXmlResponse calls.
            if (pair == null)
                return null;
            return pair.CommandString;
        }

        public void AddXmlString(string xmlString)
        {
            XmlStringPair pair = new XmlStringPair();
            pair.CommandString = xmlString;
            // An empty string marks the command as unanswered.
            pair.ResponseString = String.Empty;
            _XmlDatas.Add(pair);
        }

        public IEnumerator<string> GetEnumerator()
        {
            foreach (XmlStringPair pair in _XmlDatas)
                yield return pair.CommandString;
        }

        /// <summary>
        /// Yields responses in the order commands were added, parallel to GetEnumerator, with
        /// String.Empty for unanswered ones.
        /// </summary>
        public IEnumerable<string> GetRespString()
        {
            foreach (XmlStringPair pair in _XmlDatas)
                yield return pair.ResponseString;
        }

        private sealed class XmlStringPair
        {
            public string CommandString
            {
                get;
                set;
            }

            public string ResponseString
            {
                get;
                set;
            }
        }
    }
}
