using System;
using System.Collections.Generic;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary>
    /// The lines a serial port read, with the time they were read.
    /// </summary>
    public class CommPortReceivedArgs : EventArgs
    {
        public List<string> RcvData;

        public string RcvDateTime;

        public CommPortReceivedArgs(IList<string> rcvData, string rcvDateTime)
        {
            RcvData = new List<string>(rcvData);
            RcvDateTime = rcvDateTime;
        }
    }
}
