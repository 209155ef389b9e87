/*
 * Exception for failed RAS calls whose coded constructor builds messages like "RasDial:623-"
 * followed by the looked-up error text.
 */
using System;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Ras
{
    public class RasException : Exception
    {
        public RasException(string message) : base(message)
        {
        }

        public RasException(string message, uint errorCode) : this(GetErrorMessage(message, errorCode))
        {
        }

        private static string GetErrorMessage(string message, uint errorCode)
        {
            var retMsg = message + ":" + errorCode + "-" + RasErrorString.Get(errorCode);

            return retMsg;
        }
    }
}
