using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Decrypts the G50 login password the maintenance tool hands over encrypted
    /// (MainteToolNetLibrary.LoginPassword), before SystemInfo, OperationMonitorLibrary and
    /// PreErrorDataMonitor store it. The cipher is not in the checkout and nothing in it encrypts the
    /// password, so decryption cannot be done: Decrypt throws, and the jobs that store the password
    /// (password mode only) stop there.
    /// </summary>
    internal static class LoginPasswordManager
    {
        internal static string Decrypt(string encrypted)
        {
            throw new NotSupportedException("The login password cipher is not in the checkout.");
        }
    }
}
