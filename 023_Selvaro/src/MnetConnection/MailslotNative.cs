using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using Selvaro.Framework.Windows;

namespace MnetConnection
{
    /// <summary>
    /// kernel32 mailslot calls used by MailslotSerial (Windows only). Each call sets the error
    /// code NativeMethods.ErrorApi.GetLastError reads.
    /// </summary>
    internal static class MailslotNative
    {
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;
        /// <summary>
        /// The receive buffer is 0x10000 bytes (65536). ReadFile fails on a message longer than
        /// that.
        /// </summary>
        private const int MaxMessageSize = 0x10000;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateMailslot(string lpName, uint nMaxMessageSize, uint lReadTimeout, IntPtr lpSecurityAttributes);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, ShareMode dwShareMode, IntPtr lpSecurityAttributes, CreationDisposition dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool ReadFile(SafeFileHandle hFile, byte[] lpBuffer, int nNumberOfBytesToRead, out int lpNumberOfBytesRead, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WriteFile(SafeFileHandle hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, out int lpNumberOfBytesWritten, IntPtr lpOverlapped);

        /// <summary>Creates the mailslot this side reads; a read waits up to readTimeout ms.</summary>
        internal static bool CreateReceiveMailslot(string name, int readTimeout, out SafeFileHandle handle)
        {
            // A maximum message size of 0 allows any size. The timeout is in ms, and readTimeout
            // -1 casts to 0xFFFFFFFF, which waits forever.
            handle = CreateMailslot(name, 0, (uint)readTimeout, IntPtr.Zero);
            // On failure the handle is still returned, invalid, so the caller can dispose it, and
            // GetLastError holds the reason.
            return !handle.IsInvalid;
        }

        /// <summary>Reads one message; false when none came within the read timeout.</summary>
        internal static bool Receive(SafeFileHandle handle, out byte[] data)
        {
            // A fresh buffer is allocated on each call, so the returned arrays never share
            // storage.
            byte[] buffer = new byte[MaxMessageSize];
            int read;
            if (!ReadFile(handle, buffer, buffer.Length, out read, IntPtr.Zero))
            {
                data = null;
                return false;
            }
            // Only the bytes read are kept, so a zero-length message yields an empty array, not
            // null.
            data = buffer.Take(read).ToArray();
            return true;
        }

        /// <summary>Opens the peer's mailslot for writing.</summary>
        internal static bool CreateSendMailslot(string name, out SafeFileHandle handle)
        {
            // OPEN_EXISTING fails until the peer has created its mailslot. FILE_SHARE_READ is
            // needed because the peer holds it open for reading.
            handle = CreateFile(name, GENERIC_WRITE, ShareMode.FILE_SHARE_READ, IntPtr.Zero, CreationDisposition.OPEN_EXISTING, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            return !handle.IsInvalid;
        }

        /// <summary>Writes one message.</summary>
        internal static bool Send(SafeFileHandle handle, IEnumerable<byte> data, out int written)
        {
            byte[] bytes = data.ToArray();
            // One WriteFile sends one message. written reports the bytes actually sent.
            return WriteFile(handle, bytes, bytes.Length, out written, IntPtr.Zero);
        }
    }
}
