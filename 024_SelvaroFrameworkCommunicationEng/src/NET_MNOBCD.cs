/*
 * Holds the M-NET kernel's text table and shared type vocabulary. MnetResourceStrings builds one
 * 774-byte buffer when the class is first used. Unpack reads a header flag at index 61 and either
 * expands the packed bytes with Decompress or copies them unchanged. Decode then XORs bytes 7
 * onward with the reversed, lower-cased UTF-8 full name of the executing assembly. Each TextN
 * accessor reads a fixed slice of that buffer as UTF-16 text. The rest declares the enums,
 * interfaces and delegate shared by the kernel's callers; several enums give one value more than
 * one name, so either name compares equal.
 */
using System;
using System.IO.Ports;
using System.Reflection;
using System.Text;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
    /// <summary>
    /// All accessors read one decoded buffer. The static constructor fills it before the first
    /// static member runs, so no accessor needs its own check.
    /// </summary>
    internal sealed class MnetResourceStrings
    {
        /// <summary>
        /// Holds the 774 decoded bytes, stored as object and cast back at each use; every offset
        /// plus length in the accessors must stay within 774.
        /// </summary>
        private static readonly object data;

        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, so each character takes two bytes and every
        /// slice length below is even.
        /// </summary>
        private static readonly object encoding;

        /// <summary>
        /// Offset 288, 20 bytes: 10 characters ending at byte 308, where Text13 begins.
        /// </summary>
        internal static object Text1()
        {
            return ((Encoding)encoding).GetString((byte[])data, 288, 20);
        }

        internal static object Text2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 232, 22);
        }

        internal static object Text3()
        {
            // Starts at byte 0, and Decode leaves bytes 0 to 6 un-XORed, so this slice's first
            // seven bytes come straight from Unpack.
            return ((Encoding)encoding).GetString((byte[])data, 0, 92);
        }

        internal static object Text4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 372, 176);
        }

        internal static object Text5()
        {
            return ((Encoding)encoding).GetString((byte[])data, 662, 20);
        }

        internal static object Text6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 92, 80);
        }

        internal static object Text7()
        {
            return ((Encoding)encoding).GetString((byte[])data, 724, 12);
        }

        internal static object Text8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 312, 60);
        }

        internal static object Text9()
        {
            return ((Encoding)encoding).GetString((byte[])data, 710, 14);
        }

        internal static object Text10()
        {
            return ((Encoding)encoding).GetString((byte[])data, 254, 34);
        }

        internal static object Text11()
        {
            return ((Encoding)encoding).GetString((byte[])data, 548, 54);
        }

        internal static object Text12()
        {
            // Ends at 754 + 20 = 774, the buffer's last byte. Apart from Text20 and Text23, the
            // slices tile bytes 0 to 774 without gaps, so lengthening one shifts the boundary of
            // the next.
            return ((Encoding)encoding).GetString((byte[])data, 754, 20);
        }

        internal static object Text13()
        {
            return ((Encoding)encoding).GetString((byte[])data, 308, 4);
        }

        internal static object Text14()
        {
            return ((Encoding)encoding).GetString((byte[])data, 188, 22);
        }

        internal static object Text15()
        {
            return ((Encoding)encoding).GetString((byte[])data, 638, 24);
        }

        internal static object Text16()
        {
            return ((Encoding)encoding).GetString((byte[])data, 736, 18);
        }

        internal static object Text17()
        {
            return ((Encoding)encoding).GetString((byte[])data, 682, 28);
        }

        internal static object Text18()
        {
            return ((Encoding)encoding).GetString((byte[])data, 602, 26);
        }

        internal static object Text19()
        {
            return ((Encoding)encoding).GetString((byte[])data, 210, 22);
        }

        internal static object Text20()
        {
            // A 2-byte slice, one character, lying inside the range Text3 reads (0 to 92).
            return ((Encoding)encoding).GetString((byte[])data, 70, 2);
        }

        internal static object Text21()
        {
            return ((Encoding)encoding).GetString((byte[])data, 628, 10);
        }

        internal static object Text22()
        {
            return ((Encoding)encoding).GetString((byte[])data, 172, 16);
        }

        internal static object Text23()
        {
            // Lies inside Text6's range (92 to 172) rather than in a slice of its own.
            return ((Encoding)encoding).GetString((byte[])data, 116, 10);
        }

        /// <summary>
        /// Assigns data before encoding, but both are set before any accessor can return.
        /// </summary>
        static MnetResourceStrings()
        {
            data = Decode(new byte[]
            {
                8, 1, 228, 51, 248, 255, 185, 15, 141, 242, 200, 39, 49, 156, 78, 66, 248, 196, 250, 137,
                19, 104, 185, 7, 73, 129, 78, 115, 7, 28, 225, 85, 28, 224, 133, 89, 8, 79, 181, 86,
                24, 8, 148, 95, 230, 250, 133, 186, 32, 136, 10, 249, 201, 186, 71, 159, 71, 220, 234, 118,
                177, 3, 74, 0, 0, 0, 74, 0, 0, 0, 0, 0, 0, 128, 94, 0, 51, 0, 57, 0,
                55, 107, 42, 116, 34, 101, 91, 99, 68, 108, 91, 117, 49, 32, 1, 108, 39, 114, 41, 117,
                30, 110, 15, 101, 15, 0, 0, 0, 128, 117, 92, 108, 74, 99, 28, 44, 125, 46, 95, 46,
                81, 52, 75, 49, 3, 110, 46, 105, 67, 114, 16, 108, 52, 110, 12, 110, 25, 107, 46, 116,
                0, 0, 0, 128, 75, 101, 23, 99, 43, 108, 82, 117, 89, 32, 119, 108, 81, 114, 89, 117,
                92, 110, 124, 101, 95, 117, 50, 108, 40, 99, 10, 44, 20, 46, 110, 0, 0, 0, 128, 46,
                6, 52, 23, 49, 123, 110, 42, 105, 53, 114, 95, 108, 69, 110, 13, 110, 77, 107, 80, 116,
                69, 101, 45, 99, 27, 108, 3, 117, 29, 32, 0, 0, 0, 160, 73, 108, 95, 114, 47, 117,
                85, 110, 16, 101, 75, 117, 53, 108, 88, 99, 102, 44, 109, 46, 75, 46, 7, 52, 83, 49,
                20, 110, 52, 161, 1, 65, 0, 0, 0, 128, 108, 76, 110, 124, 110, 72, 107, 41, 116, 36,
                101, 65, 99, 77, 108, 36, 117, 2, 32, 77, 108, 12, 114, 17, 117, 40, 110, 92, 101, 10,
                117, 0, 0, 0, 128, 38, 108, 22, 99, 86, 44, 118, 46, 66, 46, 84, 52, 67, 49, 88,
                110, 79, 105, 73, 114, 76, 108, 60, 110, 78, 110, 34, 107, 0, 116, 13, 0, 0, 4, 128,
                101, 31, 99, 12, 108, 12, 117, 80, 32, 22, 108, 65, 114, 26, 117, 0, 110, 74, 113, 2,
                57, 108, 59, 99, 147, 28, 195, 30, 224, 30, 201, 4, 0, 0, 32, 128, 145, 1, 99, 110,
                93, 105, 66, 114, 94, 108, 55, 110, 102, 110, 85, 107, 66, 116, 64, 101, 42, 17, 4, 36,
                117, 45, 32, 87, 108, 83, 114, 9, 0, 5, 0, 192, 117, 65, 110, 109, 101, 51, 117, 55,
                113, 2, 115, 161, 1, 5, 46, 0, 52, 99, 49, 115, 110, 67, 105, 83, 114, 50, 108, 70,
                110, 4, 110, 82, 195, 56, 1, 0, 32, 2, 128, 52, 99, 16, 44, 76, 46, 113, 46, 4,
                52, 82, 49, 124, 161, 1, 15, 114, 46, 17, 4, 20, 110, 65, 107, 49, 116, 74, 101, 82,
                99, 47, 108, 39, 0, 0, 64, 129, 117, 11, 32, 28, 108, 28, 114, 92, 117, 90, 110, 1,
                101, 63, 117, 27, 108, 17, 99, 69, 44, 14, 208, 5, 10, 13, 94, 105, 15, 114, 45, 108,
                0, 0, 128, 128, 71, 110, 65, 110, 39, 107, 95, 116, 80, 101, 67, 99, 86, 108, 94, 117,
                54, 32, 94, 108, 0, 114, 25, 65, 3, 112, 101, 19, 117, 12, 108, 75, 0, 0, 64, 128,
                99, 123, 44, 0, 46, 29, 46, 12, 52, 115, 49, 70, 110, 20, 105, 65, 114, 17, 108, 8,
                110, 20, 58, 91, 47, 114, 27, 117, 91, 110, 102, 101, 0, 2, 40, 128, 66, 117, 89, 108,
                76, 99, 125, 44, 75, 18, 91, 64, 110, 70, 105, 40, 114, 92, 108, 88, 65, 3, 36, 17,
                4, 63, 101, 54, 99, 18, 108, 25, 117, 69, 12, 0, 0, 128, 32, 0, 113, 2, 6, 65,
                112, 101, 28, 117, 17, 108, 1, 99, 114, 44, 83, 46, 70, 46, 119, 52, 91, 49, 91, 110,
                9, 105, 22, 114, 30, 108, 48, 0, 0, 17, 129, 110, 81, 110, 0, 107, 2, 116, 28, 101,
                5, 99, 29, 108, 66, 117, 38, 129, 6, 13, 114, 1, 113, 2, 21, 101, 38, 113, 2, 49,
                99, 65, 44, 68, 46, 0, 34, 0, 128, 85, 46, 97, 52, 71, 49, 80, 110, 10, 225, 4,
                86, 108, 85, 241, 8, 74, 107, 94, 116, 86, 101, 90, 99, 59, 108, 7, 117, 1, 32, 89,
                108, 4, 0, 0, 4, 132, 114, 7, 117, 17, 110, 116, 101, 54, 117, 84, 108, 79, 99, 0,
                44, 110, 46, 3, 65, 3, 25, 49, 120, 110, 41, 105, 64, 113, 2, 69, 110, 25, 110, 0,
                0, 34, 128, 36, 107, 1, 116, 10, 101, 47, 99, 8, 108, 22, 117, 21, 32, 120, 108, 8,
                10, 65, 29, 101, 72, 208, 43, 99, 19, 44, 9, 46, 7, 46, 112, 64, 5, 1, 128, 52,
                109, 49, 12, 110, 49, 17, 4, 93, 177, 5, 13, 177, 5, 59, 116, 1, 101, 36, 193, 9,
                48, 117, 8, 32, 12, 108, 91, 114, 84, 117, 36, 110, 89, 101, 0, 0, 0, 128, 22, 117,
                6, 108, 16, 99, 83, 44, 67, 46, 16, 46, 15, 52, 14, 49
            });
            encoding = Encoding.Unicode;
        }

        /// <summary>
        /// Output size is fixed at 774, matching the slice ranges above. The result depends on the
        /// assembly's full name (name, version, culture and public key token), so changing any of
        /// these changes every decoded character.
        /// </summary>
        private static object Decode(object packed)
        {
            byte[] output = new byte[774];
            // Fills output before the XOR pass; the packed array itself is not modified.
            Unpack((byte[])packed, output);
            byte[] key = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().FullName.ToLower());
            // Unchecked cast: the value is the key length minus 9, truncated to a byte.
            byte keyLength = (byte)(key.Length - 9);
            Array.Reverse((Array)key);
            // Starts at 7, so bytes 0 to 6 keep their unpacked values.
            for (int i = 7; i < output.Length; i++)
            {
                // ~keyLength is the negative int -(keyLength+1). C#'s % takes the dividend's sign,
                // so the index runs 0 to keyLength. Example: a 50-byte name gives keyLength 41 and
                // divisor -42, so i = 50 uses key[8]; only the first 42 bytes of the reversed
                // name, the name's last 42 bytes, take part.
                output[i] = (byte)(output[i] ^ key[i % ~keyLength]);
            }
            return output;
        }

        /// <summary>
        /// Reads count bytes little-endian. Bytes 0x34, 0x12 with count 2 give 0x1234. Counts
        /// outside 1 to 4 return 0, and reading past the array end throws.
        /// </summary>
        private static uint ReadUInt(object source, int offset, int count)
        {
            switch (count)
            {
                case 4:
                    return (uint)(((byte[])source)[offset] + (((byte[])source)[offset + 1] << 8) + (((byte[])source)[offset + 2] << 16) + (((byte[])source)[offset + 3] << 24));
                case 3:
                    return (uint)(((byte[])source)[offset] + (((byte[])source)[offset + 1] << 8) + (((byte[])source)[offset + 2] << 16));
                case 2:
                    return (uint)(((byte[])source)[offset] + (((byte[])source)[offset + 1] << 8));
                case 1:
                    return ((byte[])source)[offset];
                default:
                    return 0u;
            }
        }

        /// <summary>
        /// Copies one byte at a time from low to high indices. When the source lies behind the
        /// target in the same array, the copy repeats a pattern: distance 1, count 5 writes the
        /// previous byte five times.
        /// </summary>
        private static void CopyBytes(object source, int sourceOffset, object target, int targetOffset, int count)
        {
            for (int i = 0; i < count; i++)
            {
                ((byte[])target)[targetOffset + i] = ((byte[])source)[sourceOffset + i];
            }
        }

        /// <summary>
        /// Expands an LZ-style stream into exactly 774 bytes at targetOffset. Each bit of a 32-bit
        /// control word, lowest first, selects a back-reference (1) or a literal (0).
        /// </summary>
        private static void Decompress(byte[] source, int sourceOffset, byte[] target, int targetOffset)
        {
            int srcPos = sourceOffset;
            int dstPos = targetOffset;
            int dstEnd = targetOffset + 774;
            // The main loop stops three bytes short of the end because the literal path always
            // writes four bytes; the tail loop finishes byte by byte.
            int dstLimit = dstEnd - 3;
            // A value of 1 means the current control word is used up. The word's highest set bit
            // is an end marker that reaches bit 0 after the others shift out, which triggers the
            // read of the next word.
            uint flags = 1u;
            // For 774 bytes at offset 0 this short-output path is not taken; it skips the control
            // word and copies raw bytes.
            if (dstPos >= dstLimit)
            {
                srcPos += 4;
                while (dstPos < dstEnd)
                {
                    target[dstPos++] = source[srcPos++];
                }
                return;
            }
            while (true)
            {
                if (flags == 1)
                {
                    flags = ReadUInt(source, srcPos, 4);
                    srcPos += 4;
                }
                // Reads four bytes ahead even when the token is shorter; the branches below
                // advance srcPos only by the token's real size.
                uint word = ReadUInt(source, srcPos, 4);
                if ((flags & 1) == 1)
                {
                    flags >>= 1;
                    // Low bits 00 give a 1-byte token: distance is bits 2 to 7 (0 to 63), length
                    // 3. A low byte of 0x14 gives distance 5, copying 3 bytes starting 5 back.
                    if ((word & 3) == 0)
                    {
                        uint distance = (word & 0xFF) >> 2;
                        CopyBytes(target, dstPos - (int)distance, target, dstPos, 3);
                        dstPos += 3;
                        srcPos++;
                    }
                    else if ((word & 2) == 0)
                    {
                        uint distance = (word & 0xFFFF) >> 2;
                        CopyBytes(target, dstPos - (int)distance, target, dstPos, 3);
                        dstPos += 3;
                        srcPos += 2;
                    }
                    else if ((word & 1) == 0)
                    {
                        // Low bits 10: the word 0x0106 gives length ((262 >> 2) & 15) + 3 = 4 and
                        // distance 262 >> 6 = 4.
                        uint distance = (word & 0xFFFF) >> 6;
                        uint length = (word >> 2 & 0xF) + 3;
                        CopyBytes(target, dstPos - (int)distance, target, dstPos, (int)length);
                        dstPos += (int)length;
                        srcPos += 2;
                    }
                    else if ((word & 4) == 0)
                    {
                        // Bits 0 and 1 set with bit 2 clear give a 3-byte token: length bits 3 to
                        // 7 plus 3 (3 to 34), distance bits 8 to 23.
                        uint distance = (word & 0xFFFFFF) >> 8;
                        uint length = (word >> 3 & 0x1F) + 3;
                        CopyBytes(target, dstPos - (int)distance, target, dstPos, (int)length);
                        dstPos += (int)length;
                        srcPos += 3;
                    }
                    else if ((word & 8) == 0)
                    {
                        uint distance = word >> 15;
                        uint length;
                        // A zero distance in the 4-byte form switches to a 12-byte form that
                        // carries its length and distance as separate 32-bit values.
                        if (distance != 0)
                        {
                            length = (word >> 4 & 0x7FF) + 3;
                            srcPos += 4;
                        }
                        else
                        {
                            length = ReadUInt(source, srcPos + 4, 4);
                            distance = ReadUInt(source, srcPos + 8, 4);
                            srcPos += 12;
                        }
                        CopyBytes(target, dstPos - (int)distance, target, dstPos, (int)length);
                        dstPos += (int)length;
                    }
                    else
                    {
                        // Low nibble 1111 fills a run with one byte, taken from bits 16 to 23. A
                        // zero count in bits 4 to 15 switches to a 7-byte form with a 32-bit
                        // count.
                        byte fill = (byte)(word >> 16);
                        uint length = word >> 4 & 0xFFF;
                        if (length != 0)
                        {
                            srcPos += 3;
                        }
                        else
                        {
                            length = ReadUInt(source, srcPos + 3, 4);
                            srcPos += 7;
                        }
                        for (int i = 0; i < length; i++)
                        {
                            target[dstPos++] = fill;
                        }
                    }
                }
                else
                {
                    CopyBytes(source, srcPos, target, dstPos, 4);
                    // The step counts trailing zero bits in the flag's low nibble, up to 4: nibble
                    // 0110 gives 1, 1000 gives 3, 0000 gives 4. That many of the four copied bytes
                    // are kept; the rest are overwritten later.
                    int bits = (int)flags & 0xF;
                    int step = 0;
                    if (bits % 2 == 0)
                    {
                        bits /= 2;
                        if (bits % 2 > 0)
                        {
                            step = 1;
                        }
                        else
                        {
                            bits /= 2;
                            step = ((bits % 2 > 0) ? 2 : ((bits != 0) ? 3 : 4));
                        }
                    }
                    dstPos += step;
                    srcPos += step;
                    flags >>= step;
                    if (dstPos >= dstLimit)
                    {
                        break;
                    }
                }
            }
            // The tail copies literals one per flag bit. When flags reaches 1 it skips the 4-byte
            // control word and reloads 0x80000000, which allows 31 literals before the next skip.
            while (dstPos < dstEnd)
            {
                if (flags == 1)
                {
                    srcPos += 4;
                    flags = 2147483648u;
                }
                if (1 > targetOffset + 774 - dstPos)
                {
                    return;
                }
                target[dstPos++] = source[srcPos++];
                flags >>= 1;
            }
        }

        /// <summary>
        /// Only byte 61 onward of the packed array is read.
        /// </summary>
        private static int Unpack(byte[] source, byte[] target)
        {
            if ((source[61] & 0) == 0)
            {
                // Flag bit 1 picks 4-byte or 1-byte size fields. The header is the flag byte plus
                // two size fields, 9 or 3 bytes, and data starts right after it. The sizes
                // themselves are not read: 774 is used instead.
                int sizeBytes = (((source[61] & 2) == 2) ? 4 : 1);
                int headerLength = 2 * sizeBytes + 1;
                // Flag bit 0 marks compressed data; when it is clear the 774 bytes are stored as
                // they are.
                if ((source[61] & 1) == 1)
                {
                    Decompress(source, 61 + headerLength, target, 0);
                }
                else
                {
                    CopyBytes(source, 61 + headerLength, target, 0, 774);
                }
                return 774;
            }
            return 0;
        }
    }
    public enum AckState
    {
        Ack_No_Rcv = -1,
        /// <summary>
        /// Implicitly 0, one above Ack_No_Rcv, so the states are -2, -1, 0 and 1.
        /// </summary>
        Ack_Waiting,
        Ack_Rcv = 1,
        Ack_Err = -2,
        // Names the MtNetLibrary monitor frames (022 Command, UnitController) use for the same states.
        Sending = Ack_Waiting,
        Ack = Ack_Rcv,
        Timeout = Ack_No_Rcv,
        Error = Ack_Err
    }
    public enum AnsState
    {
        Ans_No_Rcv = -1,
        Ans_Rcv = 1,
        /// <summary>
        /// Set far above ±1, so the waiting state cannot equal a received or missing answer.
        /// </summary>
        Ans_Waiting = 99999
    }

    public enum CommDirection
    {
        Tx,
        Rx,
        // Names the M-NET drivers (023, 003) use: a request goes out as Tx, a reply as Rx.
        Request = Tx,
        Send = Tx,
        Down = Tx,
        To = Tx,
        Reply = Rx
    }
    public enum ConnectMode
    {
        None = -1,
        MnConverter = 0,
        G50family = 1,
        DataStorage = 2,
        /// <summary>
        /// 99 is kept apart from the device modes 0 to 2.
        /// </summary>
        Offline = 99
    }
    public enum ErrorReportResult
    {
        None = -1,
        Success,
        ErrorModem,
        ErrorPhone,
        ErrorServer,
        Timeout,
        // Names the FT converter driver (023) uses.
        NoResults,
        /// <summary>
        /// Values continue from Timeout (4): NoResults is 5 and SomeUnitCommunicationFailed is 8,
        /// so inserting a member earlier renumbers these.
        /// </summary>
        MonitoringHasnotFinished,
        AllUnitCommunicationFailed,
        SomeUnitCommunicationFailed,
        Successful = Success,
        // The fault-report history (022) names result 0 of a history record so.
        Factory = Success,
        Unknown = None
    }
    public enum ErrorReportTarget
    {
        None = -1,
        All,
        Ac,
        ErrorCode,
        // Names the FT converter driver (023) uses: Select reads the listed error codes.
        Dummy,
        Invalid = None,
        Select = ErrorCode
    }
    public enum G50ConnectMode
    {
        None = -1,
        LAN,
        DialupNetwork,
        XmlByMail,
        VPN
    }
    /// <summary>
    /// Settings come in Mon/Set pairs, where Mon returns values through out parameters and Set
    /// takes the same values in. MonModem also returns a ServerOrTool selection, which SetModem
    /// does not take.
    /// </summary>
    public interface IErrorReport
    {
        bool MonVersion(out string version);

        bool MonMode(out MNModeType mnMode, out MNModel mnModel);

        bool SetMode(MNModeType mnMode);

        bool MonMnetAddress(out int address);

        bool SetMnetAddress(int address);

        bool MonModem(out int callingTime, out int redialInterval, out bool enableRetry, out int redialCount, out int responseTimeoutTime, out ServerOrTool serverOrToolSelection, out int dataResendCount);

        bool SetModem(int callingTime, int redialInterval, bool enableRetry, int redialCount, int responseTimeoutTime, int dataResendCount);

        bool MonTelNo(out MNConverterModemTone tone, out bool enableInactivityTimeout, out int sRegisterNo, out int timeoutTime, out string phoneNo);

        bool SetTelNo(MNConverterModemTone tone, bool enableInactivityTimeout, int sRegisterNo, int timeoutTime, string phoneNo);

        bool MonText(out string text);

        bool SetText(string text);

        bool MonErrorCode(out ErrorReportTarget target, out string[] errorCodeList);

        bool SetErrorCode(ErrorReportTarget target, string[] errorCodeList);

        bool MonMaskCode(out string[] maskCodeList);

        bool SetMaskCode(string[] maskCodeList);

        bool MonUnit(out bool[] unitList);

        bool SetUnit(bool[] unitList);

        bool ClearUnit();

        bool MonReportTime(out int minReportTime);

        bool SetReportTime(int minimumReportTime);

        bool DisableErrorReport();

        bool ReqErrorReport();

        bool MonErrorReport(out ErrorReportResult retReportResult, int timeout);

        bool MonErrorLog(out ErrorReportHistoryRecord[] reportHistory);

        bool ClearErrorLog();

        bool ReqMncReset();

        /// <summary>
        /// Parity and StopBits come from System.IO.Ports; the baud rate and data length use this
        /// file's enums.
        /// </summary>
        bool SetSerialProtocol(SerialDataBaudRate baudRate, Parity parity, SerialDataLength dataBits, StopBits stopBits, int timeout);
    }
    public interface IMnet
    {
        int SelfMnetAddress
        {
            get;
        }

        string DefaultRequestID
        {
            get;
            set;
        }

        int CurrentCDAddress
        {
            get;
            set;
        }

        void Connect();

        void InitializeDevice();

        void Disconnect();

        void Refresh();

        bool IsConnect();

        void FixSelfMnetAddress(int selfAdr);

        void SetNotifyRequest(MNConverterRequestHandler handler);

        void RemoveNotifyRequest(MNConverterRequestHandler handler);

        string CreateRequestID();

        void SetTimeoutTime(int address, int timeOut);

        /// <summary>
        /// The second overload adds isVirtualCommand. Poll and MultiPoll follow the same pattern.
        /// </summary>
        int Transmit(int txAddress, string txCommand, string requestID, bool isAckNoWait);

        int Transmit(int txAddress, string txCommand, string requestID, bool isAckNoWait, bool isVirtualCommand);

        int Receive(int address, out string rxCommand, string requestID);

        string Poll(int txAddress, string txCommand, string requestID);

        string Poll(int txAddress, string txCommand, string requestID, bool isVirtualCommand);

        /// <summary>
        /// Takes one address, command and multi-frame flag per entry in separate arrays and returns
        /// replies through rxCommands.
        /// </summary>
        void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, string requestID, out string[] rxCommands);

        void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, bool[] isVirtualCommands, string requestID, out string[] rxCommands);

        void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, bool[] isVirtualCommands, string requestID, out string[] rxCommands, CommOption option);

        void SetM3IcAddress(int address, bool isM3IC);

        void AddResponseSet(int mnetAddress, string targetCommand, string[] responseCommands);

        void ClearRxBuffer(int address, string requestID);
    }
    public interface IMnetBroadcaster
    {
        void Broadcast(string txCommand, string requestID);
    }
    public interface IMnetFactory
    {
        /// <summary>
        /// mnetParam is passed by ref, so the factory can change the caller's copy.
        /// </summary>
        IMnet CreateMnet(ref MnetTypeParam mnetParam, string secretKey);
    }
    public interface IMnetResponser
    {
        void Response(int txAddress, string txCommand, string requestID);
    }
    public interface IModem
    {
        bool SendATCommand(string sendCommand, out string[] retCommand);

        /// <summary>
        /// Differs from the overload above only in returning the replies as a List instead of an
        /// array.
        /// </summary>
        bool SendATCommand(string sendCommand, out System.Collections.Generic.List<string> retCommand);

        bool ModemDial(string telNo, MNConverterModemTone tone, Action<object> callback);

        bool ModemHangUp();
    }
    public enum MNConverterConnect
    {
        RS232C,
        modem,
        ConnectLAN,
        // Names the factory and drivers (023) use.
        COM = RS232C,
        Direct = RS232C,
        CONVERTOR = RS232C,
        MNConverterConnect_Modem = modem,
        Modem = modem,
        MODEM = modem
    }
    public enum MNConverterModel
    {
        CMS_MNF,
        CMS_MNF_B,
        CMS_MNG_E,
        PAC_USCMS_MN_1,
        // Models the factory (023) tells apart.
        MNConvert,
        ExMNConvert,
        FT_MNConvert,
        ExMNConvert_485,
        PAC_M_313AD
    }
    public enum MNConverterModemTone
    {
        PB,
        DP,
        None,
        Else,
        // Names the modem drivers (023) use.
        TwentyPps,
        ToneAuto,
        Tone = PB,
        ThreePointFiveKHzPB = PB,
        Pulse = DP,
        TenPps = DP,
        DialNothing = None
    }
    public delegate void MNConverterRequestHandler(object sender, MNConverterRequestArgs e);
    public enum MNModeType
    {
        None,
        Maintenance,
        ErrorReport,
        // Names the converter drivers (023) use: Mp the maintenance mode, Monitor the error-report mode.
        CS3F,
        Unknown = None,
        Mp = Maintenance,
        Monitor = ErrorReport
    }
    public enum MNModel
    {
        UnKnown,
        CMS_MNG_E,
        PAC_USCMS_MN_1,
        // Names the FT converter drivers (023) use.
        MNDevice,
        MNOtherDevice,
        CommonDevice,
        FT_MNConvert
    }
    public enum SerialDataBaudRate
    {
        /// <summary>
        /// Each value equals its bit rate, so casting to int gives the rate directly: (int)Bps_9600
        /// is 9600.
        /// </summary>
        Bps_150 = 150,
        Bps_300 = 300,
        Bps_600 = 600,
        Bps_1200 = 1200,
        Bps_2400 = 2400,
        Bps_4800 = 4800,
        Bps_9600 = 9600,
        Bps_14400 = 14400,
        Bps_19200 = 19200,
        Bps_38400 = 38400,
        Bps_57600 = 57600,
        // Names the FT converter driver (023) uses.
        Bps150 = Bps_150,
        Bps300 = Bps_300,
        Bps600 = Bps_600,
        Bps1200 = Bps_1200,
        Bps2400 = Bps_2400,
        Bps4800 = Bps_4800,
        Bps9600 = Bps_9600,
        Bps14400 = Bps_14400,
        Bps19200 = Bps_19200,
        Bps38400 = Bps_38400,
        Bps57600 = Bps_57600
    }
    public enum SerialDataLength
    {
        Bit_7 = 7,
        /// <summary>
        /// Implicitly 8, one above Bit_7, so the value equals the data bit count.
        /// </summary>
        Bit_8,
        // Names the FT converter driver (023) uses.
        Bits7 = Bit_7,
        Bits8 = Bit_8
    }
    public enum ServerOrTool
    {
        None = -1,
        Server,
        Tool
    }

    public enum XmlCommType
    {
        XmlHttpFactory,
        XmlMailFactory
    }
}
