/*
 * Turns a RAS or Windows error code into readable text by asking the RAS API first and, when that
 * yields nothing, falling back to the system message table.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Ras
{
    public static class RasErrorString
    {
        [DllImport("rasapi32.dll", CharSet = CharSet.Auto)]
        private static extern uint RasGetErrorString(
            uint errorCode,
            StringBuilder errorString,
            int bufferSize);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern uint FormatMessage(
            uint flags,
            System.IntPtr source,
            uint messageId,
            uint languageId,
            StringBuilder buffer,
            int size,
            System.IntPtr arguments);

        public static string Get(uint errorCode)
        {
            var stringBuilder = new StringBuilder(256);

            RasGetErrorString(errorCode, stringBuilder, stringBuilder.Capacity);

            // An empty buffer means RAS had no text for this code, so the same 256-character
            // buffer is handed to FormatMessage; neither call's return value is checked.
            if(string.IsNullOrEmpty(stringBuilder.ToString()))
            {
                // FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000
                FormatMessage(0x00001000, System.IntPtr.Zero, errorCode, 0, stringBuilder, stringBuilder.Capacity, 
                    System.IntPtr.Zero);
            }

            return stringBuilder.ToString();
        }
    }
}
