using System;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
    /// <summary>
    /// One received M-NET frame as IMnetMNStorage stores it.
    /// </summary>
    public class MnetRecvCommandData
    {
        public string RequestID;

        public int SelfAddress;

        public int UnitAddress;

        public string RcvFrame;

        public DateTime AnsDateTime;
    }
}
