using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Fixed strings of the data-storage driver and its key check (folder 003), kept as slices of a byte
    /// table. The table and its encoding are not in the checkout: they are declared here without their
    /// text, so every getter fails where the text would be needed.
    /// </summary>
    internal sealed class TextResources
    {
        /// <summary>
        /// The getters slice this table. Each name gives a byte offset and a byte count:
        /// DecodeTextAt76Length160 reads bytes 76 to 235, so the next slice starts at 236. Results
        /// are typed object, so callers cast them to string.
        /// </summary>
        private static readonly object textData;

        /// <summary>
        /// Offsets count bytes, not characters. With a multi-byte encoding, a slice must start and
        /// end on a character boundary, or its ends decode as replacement characters.
        /// </summary>
        private static readonly object textEncoding;

        /// <summary>
        /// The slice of this text is not known: it reads the whole table.
        /// </summary>
        internal static object DecodeAccessDeniedText()
        {
            // With no index and count, GetString decodes every byte of the table, so the result
            // contains all the slices below.
            return ((Encoding)textEncoding).GetString((byte[])textData);
        }

        /// <summary>
        /// Encoding.GetString throws ArgumentOutOfRangeException when offset plus length passes the
        /// table's end; this slice needs at least 76 bytes.
        /// </summary>
        internal static object DecodeTextAt0Length76()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 0, 76);
        }

        internal static object DecodeTextAt76Length160()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 76, 160);
        }

        internal static object DecodeTextAt236Length122()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 236, 122);
        }

        internal static object DecodeTextAt358Length108()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 358, 108);
        }

        internal static object DecodeTextAt466Length66()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 466, 66);
        }

        internal static object DecodeTextAt532Length104()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 532, 104);
        }

        internal static object DecodeTextAt636Length8()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 636, 8);
        }

        internal static object DecodeTextAt644Length120()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 644, 120);
        }

        internal static object DecodeTextAt764Length4()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 764, 4);
        }

        internal static object DecodeTextAt768Length94()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 768, 94);
        }

        internal static object DecodeTextAt862Length44()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 862, 44);
        }

        internal static object DecodeTextAt906Length8()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 906, 8);
        }

        internal static object DecodeTextAt914Length110()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 914, 110);
        }

        internal static object DecodeTextAt1024Length20()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1024, 20);
        }

        internal static object DecodeTextAt1044Length8()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1044, 8);
        }

        internal static object DecodeTextAt1052Length40()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1052, 40);
        }

        /// <summary>
        /// Bytes 1082 and 1083 lie inside the slice at 1052 of length 40 (1052 to 1091). Slices may
        /// overlap, so changing the bytes of one can change another.
        /// </summary>
        internal static object DecodeTextAt1082Length2()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1082, 2);
        }

        internal static object DecodeTextAt1092Length64()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1092, 64);
        }

        internal static object DecodeTextAt1156Length40()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1156, 40);
        }

        internal static object DecodeTextAt1196Length10()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1196, 10);
        }

        internal static object DecodeTextAt1206Length4()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1206, 4);
        }

        internal static object DecodeTextAt1210Length4()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1210, 4);
        }

        internal static object DecodeTextAt1214Length4()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1214, 4);
        }

        /// <summary>
        /// Shares its first 4 bytes with DecodeTextAt1214Length4 and ends at 1219, just before the
        /// slice at 1220.
        /// </summary>
        internal static object DecodeTextAt1214Length6()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1214, 6);
        }

        internal static object DecodeTextAt1220Length30()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1220, 30);
        }

        internal static object DecodeTextAt1250Length40()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1250, 40);
        }

        internal static object DecodeTextAt1290Length120()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1290, 120);
        }

        internal static object DecodeTextAt1410Length40()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1410, 40);
        }

        internal static object DecodeTextAt1450Length128()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1450, 128);
        }

        internal static object DecodeTextAt1578Length6()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1578, 6);
        }

        internal static object DecodeTextAt1584Length8()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1584, 8);
        }

        internal static object DecodeTextAt1666Length32()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1666, 32);
        }

        internal static object DecodeTextAt1698Length40()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1698, 40);
        }

        internal static object DecodeTextAt1738Length4()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 1738, 4);
        }

        internal static object DecodeTextAt1742Length118()
        {
            // This slice ends at byte 1859, so the table must hold at least 1860 bytes for every
            // getter to succeed.
            return ((Encoding)textEncoding).GetString((byte[])textData, 1742, 118);
        }
    }
}
