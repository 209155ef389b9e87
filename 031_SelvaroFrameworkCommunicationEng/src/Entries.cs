using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Ras
{
    /// <summary>
    /// Phone-book entry names as a snapshot. The static constructor fills it the first time the
    /// class is used. An API failure there surfaces as a TypeInitializationException, and the class
    /// cannot be used afterwards.
    /// </summary>
    public static class Entries
    {
        /*
        Element	Offset	Type 	Description
        4	0000 DWORD	dwSize	Defines the version of the structure. This member must be set to sizeof(RASENTRYNAME) for the RAS entry name structure.
        513	0002 TCHAR [257]	szEntryName	Defines the null-terminated string containing the entry name. This array is 513 bytes long.
        4	0302 DWORD	dwFlags	Defines the flags associated with szEntryName. This member may be a combination of the following flags:
        RASEN_USERPROF The entry is in the current user's phone-book.
        RASEN_GLOBALPROF The entry is in the all-user phone-book.
        512	0406 TCHAR [261]	szPhonebookPath	If available, reports the full path of the phone-book file containing the entry. For a phone book, the dwFlags member indicates whether this path is for an all-user phone book or a per-user phone book. This member can be 264 bytes long on Windows NT/2000 and 522 bytes long on Windows 98/Me. Applications should not rely on this size. On Windows 95, this member is not supported, and you should set the first byte to NULL.
        */
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct RASENTRYNAME
        {
            public int dwSize;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
            public string szEntryName;

            public int dwFlags;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH + 1)]
            // NOTE: On Windows NT/2000 this member can be 264 bytes long and on Windows 9x/Me it can be 522 bytes long
            public string szPhonebookPath;
        }

        private const int ERROR_SUCCESS = 0;
        private const int MAX_PATH = 260;
        private const int ERROR_BUFFER_TOO_SMALL = 600 + 3;

        private const int RAS_MaxEntryName = 256;

        private static string[] entries;

        public static int Count
        {
            // Reflects the last Refresh only. Entries added or removed since then are not counted.
            get { return entries.Length; }
        }

        static Entries()
        {
            Refresh();
        }

        [DllImport("Rasapi32.dll", CharSet = CharSet.Auto)]
        private static extern uint RasEnumEntries(
            string reserved,
            string lpszPhonebook,
            [In, Out] RASENTRYNAME[] entries,
            ref uint bufsize,
            out uint entryCount);

        public static string Get(int index)
        {
            if (index < 0 || index >= entries.Length)
            {
                // Out-of-range indexes return null instead of throwing.
                return null;
            }

            return entries[index];
        }


        public static void Refresh()
        {
            uint retValue, bufferSize, entryCount;
            var rasEntry = new RASENTRYNAME[1];
            rasEntry[0].dwSize = Marshal.SizeOf(typeof(RASENTRYNAME));

            bufferSize = (uint) rasEntry[0].dwSize;

            // Null arguments select the reserved value and the default phone book. The first call
            // uses one element to learn the count and the buffer size.
            retValue = RasEnumEntries(null, null, rasEntry, ref bufferSize, out entryCount);

            switch (retValue)
            {
                case 0:
                case ERROR_BUFFER_TOO_SMALL:
                    if (entryCount > 0)
                    {
                        rasEntry = new RASENTRYNAME[entryCount];

                        for (int i = 0; i < entryCount; i++)
                        {
                            rasEntry[i].dwSize = Marshal.SizeOf(typeof(RASENTRYNAME));
                        }

                        retValue = RasEnumEntries(null, null, rasEntry, ref bufferSize, out entryCount);

                        if (retValue != 0)
                        {
                            throw new RasException("RasEnumEntries", retValue);
                        }

                        entries = new string[entryCount];

                        for (int i = 0; i < entryCount; i++)
                        {
                            entries[i] = rasEntry[i].szEntryName;
                        }
                    }
                    else
                    {
                        // An empty array, not null, keeps Count and the enumerator working when
                        // there are no entries.
                        entries = new string[0];
                    }

                    break;
                default:
                    throw new RasException("RasEnumEntries", retValue);
            }
        }

        /// <summary>
        /// Reads the field each time it iterates, so it follows the latest Refresh, not the state
        /// at the moment it was called.
        /// </summary>
        public static IEnumerable<string> GetEnumerator()
        {
            foreach (string entry in entries)
            {
                yield return entry;
            }
        }
    }
}
