using System;
using System.Collections.Generic;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary>
    /// The frames a converter received, with the time they were read.
    /// </summary>
    public class MNConverterReceivedArgs : EventArgs
    {
        public List<string> RcvData;

        public string RcvDateTime;

        public MNConverterReceivedArgs(IList<string> rcvData, string rcvDateTime)
        {
            RcvData = new List<string>(rcvData);
            RcvDateTime = rcvDateTime;
        }
    }
}
