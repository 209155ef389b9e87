using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Ras
{
    /// <summary>
    /// Wraps one phone-book entry and its credentials. The handle is looked up lazily by entry
    /// name, so an instance also picks up a connection that was dialed elsewhere.
    /// </summary>
    public class Connection
    {
        /// <summary>
        /// Ras 연결 상태
        /// </summary>
        public enum RasConnectionState
        {
            OpenPort = 0,
            PortOpened,
            ConnectDevice,
            DeviceConnected,
            AllDevicesConnected,
            Authenticate,
            AuthNotify,
            AuthRetry,
            AuthCallback,
            AuthChangePassword,
            AuthProject,
            AuthLinkSpeed,
            AuthAck,
            ReAuthenticate,
            Authenticated,
            PrepareForCallback,
            WaitForModemReset,
            WaitForCallback,
            Projected,
            /// <summary>
            /// Values from here on are not consecutive with the states above: Interactive is 0x1000
            /// and the next three count up from it, and Connected is 0x2000 with Disconnected at
            /// 0x2001.
            /// </summary>
            Interactive = 0x1000,
            RetryAuthentication,
            CallbackSetByCaller,
            PasswordExpired,
            Connected = 0x2000,
            Disconnected
        }

        /// <summary>
        /// Receives only the state of each notification; the error codes that RasDial passes are
        /// dropped.
        /// </summary>
        public delegate void RasDialCallback(RasConnectionState state);

        /// <summary>
        /// Ras 연결 Callback 함수
        /// </summary>
        /// <param name="dwCallbackId">Callback Id</param>
        /// <param name="dwSubEntry">Sub Entry</param>
        /// <param name="hrasconn">Connection Handle</param>
        /// <param name="unMsg">Message</param>
        /// <param name="rascs">State</param>
        /// <param name="dwError">Error Code</param>
        /// <param name="dwExtendedError">Extended Error</param>
        public delegate void RasDialFunc2(
            int dwCallbackId, int dwSubEntry, IntPtr hrasconn, uint unMsg, RasConnectionState rascs, int dwError,
            int dwExtendedError);


        /// <summary>
        /// ERROR_SUCCESS, MAX_PATH and ERROR_BUFFER_TOO_SMALL are also declared separately in
        /// Entries, so a change to one copy must be made in both.
        /// </summary>
        private const int ERROR_SUCCESS = 0;
        private const int MAX_PATH = 260;
        /// <summary>
        /// Written as 600 + 3 (603), which is the value the enumeration code also tests against.
        /// </summary>
        private const int ERROR_BUFFER_TOO_SMALL = 600 + 3;

        private const int RAS_MaxDeviceType = 16;
        private const int RAS_MaxDeviceName = 128;
        private const int RAS_MaxPhoneNumber = 128;

        private const int RAS_MaxEntryName = 256;

        private const int UNLEN = 256;
        private const int PWLEN = 256;
        private const int CNLEN = 15;
        private const int DNLEN = 15;

        /*
4	0002 UInt32 dwSize	Set to sizeof(RASDIALPARAMS).
256	0006 TCHAR [257] szEntryName	Name of phone-book entry.
256	0106 TCHAR [257] szPhoneNumber	Phone number to be dialed. Because this member variable is not stored in the phone-book, it must be specified by the caller. Long distance access code, area code, and so on, must each be separated by commas.
256	0206 TCHAR [257] szCallbackNumber	Access code and phone number to be dialed for an authentication callback. Because this member variable is not stored in the phone-book, it must be specified by the caller.
512	0306 TCHAR [257] szUserName	Account name of the user for which the connection is being made. Because this member variable is not stored in the phone-book, it must be specified by the caller.
512	0506 TCHAR [257] szPassword	Password of the user. Because this member variable is not stored in the phone-book, it must be specified by the caller.
32	0706 TCHAR [16] szDomain	Domain on which to authenticate. Because this member variable is not stored in the phone-book, it must be specified by the caller.
4	0808 UInt32 dwSubEntry	Subentry of an entry for which to specify connection parameters. This member is zero if there are no subentries. Subentry values are 1-based indexes (that is, they start with 1 instead of 0) that range from 1 to the number of subentries. To determine the number of subentries within an entry, call the RasGetEntryProperties function.
	0808 GUID guidId	A GUID that identifies the connection endpoints specified by this structure. Because the GUID of the endpoints uniquely identifies a connection, applications may use guidId (instead of hrasconn) to refer in a callback to the connection endpoints specified by this structure. For applications*/
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct RASDIALPARAMS
        {
            /// <summary>
            /// Must hold Marshal.SizeOf of this struct before any call. The system uses this size
            /// to pick the structure layout, so adding or removing a field changes which version it
            /// expects.
            /// </summary>
            public int dwSize;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
            public string szEntryName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxPhoneNumber + 1)]
            public string szPhoneNumber;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxPhoneNumber + 1)]
            public string szCallbackNumber;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UNLEN + 1)]
            public string szUserName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UNLEN + 1)]
            public string szPassword;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DNLEN + 1)]
            public string szDomain;

            public int dwSubEntry;

            /// <summary>
            /// Trailing field; it counts toward the size sent in dwSize.
            /// </summary>
            public int dwCallbackId; // ras >= 0x0400 or higher
        }

        /*
4	0000 UInt32 dwSize	Set to sizeof(RASCONN).
256	0002 TCHAR [257] szEntryName	Null-terminated string that specifies the phone-book entry name.
17	0102 TCHAR [17] szDeviceType	Null-terminated string that specifies the type of RAS-capable device, for example, RASDT_Modem, RASDT_Direct, RASDT_ISDN, or RASDT_Vpn. If dwSubEntry is nonzero, this member is ignored and the entry name refers to the device type.
258	0122 TCHAR [129] szDeviceName	Null-terminated string that specifies the port name for a remote access device, such as "COM2". If dwSubEntry is nonzero, this member is ignored and the entry name refers to the device name.
8	0202 GUID*/
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct RASCONN
        {
            public int dwSize;
            /// <summary>
            /// IntPtr, so this field and every field after it move with the pointer size of the
            /// process.
            /// </summary>
            public IntPtr hRasConn;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
            public string szEntryName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceType + 1)]
            public string szDeviceType;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceName + 1)]
            public string szDeviceName;
        }

        /*
        Element	Offset	Type 	Description
        4	0000 UInt32	dwSize	Set to sizeof(RASCONNSTATUS). If you use this structure with the RasConnectionNotification function, this member must be set to sizeof(RASCONNSTATUS). You can also set this member to sizeof(RASCONNSTATUSA) or sizeof(RASCONNSTATUSW) if you specify RASCN_Connection as the only notification to be received by using the RasConnectionNotification function. However, if you use any other notification flags (such as RASCN_Disconnection) or use the RasDial function, this member must be set to sizeof(RASCONNSTATUS).
        4	0002 enum RASCONNSTATE	rasconnstate	State of an entry in a remote access phone book.
        4	0004 UInt32 dwError	If the RasGetConnectStatus or RasDial function is unsuccessful, dwError indicates the reason. If rasconnstate is RASCS_Disconnected, dwError indicates the reason for the disconnection. To convert the error value to a corresponding string, use the RasGetErrorString function.
        17	0008 TCHAR [17] szDeviceType	Null-terminated string that specifies the type of RAS-capable device, for example, RASDT_Modem, RASDT_Direct, RASDT_ISDN, or RASDT_Vpn. If dwSubEntry is nonzero, this member is ignored.
        258	0019 TCHAR [129] szDeviceName	Null-terminated string that specifies the name of the communications port opened for a RAS connection. If dwSubEntry is nonzero, this member is ignored.
        258	021B TCHAR [129] szPhoneNumber	Null-terminated string that specifies the phone number used for the connection.
        4	041E UInt32 dwSubEntry	Subentry of an entry for which to specify connection parameters. This member is zero if there are no subentries. Subentry values are 1-based indexes that range from 1 to the number of subentries. To determine the number of subentries within an entry, call the RasGetEntryProperties function.
        8	0422 GUID guidEntry	GUID associated with the connection, profstore.dll creates this GUID when the connection is created. This value is persistent until the phone book entry is deleted.
        4	042C UInt32 dwFlags	Reserved.
        16	0430 LUID luid	Indicates that the application is registered as a process that consumes resources. The operation system does not shut down the application until the application has disconnected from the remote access client. When the application connects, the luid member receives a value that can be used as an identifier for the connection. Once connected, applications or other techniques can use this identifier to temporarily associate with the connection. Structure is 16 bytes
         */
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct RASCONNSTATUS
        {
            public int dwSize;
            /// <summary>
            /// The enum is read as a 4-byte value here, so its underlying type has to stay int.
            /// </summary>
            public RasConnectionState rasconnstate;
            public uint dwError;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceType + 1)]
            public string szDeviceType;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceName + 1)]
            public string szDeviceName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxPhoneNumber + 1)]
            public string szPhoneNumber; // ras 0x400 or higher
        }

        /*
        Element	Offset	Type 	Description
        4	0000 UInt32	dwSize	Set to sizeof(RASDLG).
        8	0004 HWND	hwndOwner	Window handle of the owner window of the dialog box. If the RASDLGINFO pointer is NULL, this parameter is ignored.
        4	0008 UInt32	dwFlags	Flags. No flags are used currently.
        4	0010 Int32	xDlg	Horizontal position, in device units, of the upper left corner of the dialog box relative to the upper left corner of the hwndOwner window. If both xDlg and yDlg are -1 or not specified, the system centers the dialog box on the hwndOwner window.
        4	0014 Int32	yDlg	Vertical position, in device units, of the upper left corner of the dialog box relative to the upper left corner of the hwndOwner window. If both xDlg and yDlg are -1 or not specified, the system centers the dialog box on the hwndOwner window.
        4	0018 UInt32	dwSubEntry	Subentry of an entry for which to specify connection parameters. This member is zero if there are no subentries. Subentry values are one-based indexes that range from 1 to the number of subentries. To determine the number of subentries within an entry, call the RasGetEntryProperties function.
        4	001C UInt32	dwError	Error code set by the RasDialDlg function on termination.
        4	0020 ULong_Ptr	reserved	Undefined. For improved security, code must not use and applications must not enable use of this member.
        4	0024 ULong_Ptr	reserved2	Undefined. For improved security, code must not use and applications must not enable use of this member.
        36	0028*/
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct RASDIALDLG
        {
            public int dwSize;
            public IntPtr hwndOwner;
            public int dwFlags;
            public int xDlg;
            public int yDlg;

            // new in Windows XP
            public int dwSubEntry;
            public int dwError;
            /// <summary>
            /// Left at zero and must not be written.
            /// </summary>
            public IntPtr reserved;
            public IntPtr reserved2;
        }

        private string entryName;
        private string userID;
        private string password;
        /// <summary>
        /// IntPtr.Zero means no handle is known yet. It is reset to zero after a successful
        /// hang-up, or when the status check finds that the connection no longer exists.
        /// </summary>
        private IntPtr hRasConn;
        /// <summary>
        /// Keeps the delegate reachable for as long as this object lives. Without a managed
        /// reference, the garbage collector could collect it while RasDial still calls it from
        /// native code.
        /// </summary>
        private RasDialFunc2 dialCallback;

        public string EntryName
        {
            get { return entryName; }
        }

        public string UserID
        {
            get { return userID; }
        }

        public string Password
        {
            get { return password; }
        }

        public Connection(string entryName, string userID, string password)
        {
            this.entryName = entryName;
            this.userID = userID;
            this.password = password;
            hRasConn = IntPtr.Zero;
        }

        /// <summary>
        /// 연결합니다.
        /// </summary>
        public bool DialUp(out RasConnectionState retRasConnectionState)
        {
            // A null notifier makes RasDial block until it finishes.
            return DialUpInner(out retRasConnectionState, null);
        }

        /// <summary>
        /// 비동기로 연결합니다.
        /// </summary>
        public bool AsyncDialUp(out RasConnectionState retRasConnectionState)
        {
            // Passes a no-op callback, which makes RasDial return at once instead of waiting for
            // the connection to complete.
            RasDialFunc2 func = (dwCallbackId, dwSubEntry, hrasconn, unMsg, rascs, dwError, dwExtendedError) => { };

            return DialUpInner(out retRasConnectionState, func);
        }

        /// <summary>
        /// 비동기로 연결합니다.
        /// </summary>
        /// <param name="callback">연결 후 호출될 Callback</param>
        public bool AsyncDialUp(out RasConnectionState retRasConnectionState, RasDialCallback callback)
        {
            RasDialFunc2 func = (dwCallbackId, dwSubEntry, hrasconn, unMsg, rascs, dwError, dwExtendedError) =>
            {
                // Called on the thread that RasDial notifies from. A null callback throws only at
                // that point, not when this method is called.
                callback(rascs);
            };

            return DialUpInner(out retRasConnectionState, func);
        }

        /// <summary>
        /// 연결합니다.
        /// </summary>
        public bool DialUpDialog(IntPtr parentHandle)
        {
            // Returns false without opening the dialog when the entry is already connected. No
            // exception is raised in that case.
            if (GetStatus() == RasConnectionState.Connected)
            {
                // 이미 연결되어 있습니다.
                return false;
            }

            var rasDialParams = new RASDIALDLG();
            rasDialParams.dwSize = Marshal.SizeOf(typeof(RASDIALDLG));
            rasDialParams.hwndOwner = parentHandle;

            // Passing null for the phone book selects the default one, and passing null for the
            // number uses the one stored with the entry. The dialog blocks until the user closes
            // it.
            bool isConnected = RasDialDlg(null, entryName, null, ref rasDialParams);

            if (isConnected)
            {
                // The dialog gives back no handle, so the handle is found again by entry name.
                hRasConn = GetConnectionHandle(entryName);
                return isConnected;
            }

            // A false result with dwError zero means the user cancelled the dialog. That case
            // returns false instead of throwing.
            if (rasDialParams.dwError != 0)
            {
                throw new RasException("RasDialDlg", (uint) rasDialParams.dwError);
            }

            return isConnected;
        }

        /// <summary>
        /// 연결 해제
        /// </summary>
        public void HangUp()
        {
            HangUp(3000);
        }

        /// <summary>
        /// 연결 해제
        /// </summary>
        /// <param name="waitTimeAfterHangUp">연결 해제 후 지연시간</param>
        public void HangUp(int waitTimeAfterHangUp)
        {
            // The handle may come from a connection dialed by another instance or process, as long
            // as it uses the same entry name.
            if (hRasConn == IntPtr.Zero)
            {
                hRasConn = GetConnectionHandle(entryName);
            }

            // When no connection exists for the entry, hanging up does nothing and raises no
            // error.
            if (hRasConn != IntPtr.Zero)
            {
                uint retValue = RasHangUp(hRasConn);

                if (retValue != 0)
                {
                    // The cached handle may belong to a connection that has since ended.
                    if (GetConnectionHandle(entryName) == IntPtr.Zero)
                    {
                        hRasConn = IntPtr.Zero;
                        return;
                    }

                    throw new RasException("RasHangUp", retValue);
                }

                // Blocks the caller while the port is released. Dialing again right after
                // RasHangUp can fail if the port has not been freed yet.
                Thread.Sleep(waitTimeAfterHangUp);

                // Cleared only after success. If RasHangUp throws, the handle is kept so the
                // hang-up can be retried.
                hRasConn = IntPtr.Zero;
            }
        }

        /// <summary>
        /// 연결 상태 확인
        /// </summary>
        /// <returns>연결상태</returns>
        public RasConnectionState GetStatus()
        {
            // Caches the handle it finds, so this status check may also fill in hRasConn.
            if (hRasConn == IntPtr.Zero)
            {
                hRasConn = GetConnectionHandle(entryName);
            }

            if (hRasConn != IntPtr.Zero)
            {
                var rasConnStatus = new RASCONNSTATUS();
                rasConnStatus.dwSize = Marshal.SizeOf(typeof(RASCONNSTATUS));

                uint retValue = RasGetConnectStatus(hRasConn, ref rasConnStatus);

                if (retValue != 0)
                {
                    // The cached handle may belong to a connection that has since ended.
                    if (GetConnectionHandle(entryName) == IntPtr.Zero)
                    {
                        hRasConn = IntPtr.Zero;
                        return RasConnectionState.Disconnected;
                    }

                    throw new RasException("RasGetConnectStatus", retValue);
                }

                return rasConnStatus.rasconnstate;
            }

            // Also returned when no connection with this entry name exists.
            return RasConnectionState.Disconnected;
        }

        private bool DialUpInner(out RasConnectionState retRasConnectionState, RasDialFunc2 callback)
        {
            uint retValue;
            var rasDialHandle = IntPtr.Zero;
            var retConnectionState = RasConnectionState.Disconnected;

            // Only Connected stops the dial. A connection that is still in progress is dialed
            // again.
            retConnectionState = GetStatus();

            if (retConnectionState == RasConnectionState.Connected)
            {
                retRasConnectionState = retConnectionState;
                return false;
            }

            #region 접속

            var rasDialParams = new RASDIALPARAMS();
            rasDialParams.dwSize = Marshal.SizeOf(typeof(RASDIALPARAMS));
            rasDialParams.szEntryName = entryName;

            bool passwordExist;
            // Loads the stored phone number and other settings for the entry. szEntryName must be
            // set first, because it selects the entry to load.
            retValue = RasGetEntryDialParams(null, ref rasDialParams, out passwordExist);

            if (retValue != 0)
            {
                throw new RasException("RasGetEntryDialParams", retValue);
            }

            // The credentials given to the constructor replace the stored ones, even when
            // passwordExist reports a saved password.
            rasDialParams.szUserName = userID;
            rasDialParams.szPassword = password;

            dialCallback = callback;

            retValue = RasDial(IntPtr.Zero,
                null,
                ref rasDialParams,
                2u,
                callback,
                ref rasDialHandle);

            if (retValue != 0)
            {
                if (rasDialHandle != IntPtr.Zero)
                {
                    RasHangUp(rasDialHandle);
                }

                throw new RasException("RasDial", retValue);
            }

            // Set even in async mode, where the connection may still be in progress.
            hRasConn = rasDialHandle;
            // Gives a short settling time, so the state reported for async dials is usually an
            // intermediate one. A dial that blocked is normally finished by now.
            Thread.Sleep(1000);
            retRasConnectionState = GetStatus();

            #endregion 접속

            return true;
        }

        /// <summary>
        /// 해당 Entry와 연결된 핸들
        /// </summary>
        /// <param name="entryName">Entry 명</param>
        /// <returns>연결 핸들</returns>
        private IntPtr GetConnectionHandle(string entryName)
        {
            uint retValue;
            uint cb;
            uint conn;
            var handle = IntPtr.Zero;

            // The first call uses a single element to learn the count and the required byte size
            // in cb. 603 (ERROR_BUFFER_TOO_SMALL) is the expected result when there is more than
            // one connection.
            var rasConn = new RASCONN[1];
            rasConn[0].dwSize = Marshal.SizeOf(typeof(RASCONN));

            cb = (uint) rasConn[0].dwSize;

            retValue = RasEnumConnections(rasConn, ref cb, out conn);

            switch (retValue)
            {
                case 0:
                case (600 + 3): // 3 / ERROR_BUFFER_TOO_SMALL
                    if (conn > 0)
                    {
                        // Sized to the count reported by the first call. If another connection
                        // appears in between, the second call fails and throws.
                        rasConn = new RASCONN[conn];

                        for (int i = 0; i < conn; i++)
                        {
                            rasConn[i].dwSize = Marshal.SizeOf(typeof(RASCONN));
                        }

                        retValue = RasEnumConnections(rasConn, ref cb, out conn);

                        if (retValue != 0)
                        {
                            throw new RasException("RasEnumConnections", retValue);
                        }

                        for (int i = 0; i < conn; i++)
                        {
                            // Exact, case-sensitive match that returns the first hit. When no
                            // connection matches, the handle stays IntPtr.Zero.
                            if (rasConn[i].szEntryName.Equals(entryName))
                            {
                                handle = rasConn[i].hRasConn;
                                break;
                            }
                        }
                    }

                    break;
                default:
                    throw new RasException("RasEnumConnections", retValue);
            }

            return handle;
        }

        [DllImport("rasapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint RasDial(
            IntPtr lpRasDialExtensions,
            string lpszPhoneBook,
            ref RASDIALPARAMS rasDialParams,
            uint dwNotifierType,
            RasDialFunc2 lpvNotifier,
            ref IntPtr hRasConn);

        [DllImport("Rasdlg.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool RasDialDlg(
            string lpszPhoneBook,
            string lpszEntry,
            string lpszPhoneNumber,
            ref RASDIALDLG lpInfo);

        [DllImport("rasapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint RasHangUp(
            IntPtr hRasConn);

        [DllImport("rasapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint RasGetEntryDialParams(
            string lpszPhoneBook,
            ref RASDIALPARAMS rasDialParams,
            out bool passwordExist);

        [DllImport("rasapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint RasGetConnectStatus(
            IntPtr hRasConn,
            ref RASCONNSTATUS rasConnStatus);

        [DllImport("rasapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint RasEnumConnections(
            [In, Out] RASCONN[] rasConn,
            ref uint cb,
            out uint conn);
    }
}
