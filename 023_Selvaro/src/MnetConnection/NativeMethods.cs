using System.Runtime.InteropServices;

namespace MnetConnection
{
    /// <summary>
    /// Win32 error code of the last mailslot call (MailslotNative sets it).
    /// </summary>
    internal static class NativeMethods
    {
        internal static class ErrorApi
        {
            /// <summary>Error code the last MailslotNative call left.</summary>
            internal static uint GetLastError()
            {
                return (uint)Marshal.GetLastWin32Error();
            }
        }
    }
}
