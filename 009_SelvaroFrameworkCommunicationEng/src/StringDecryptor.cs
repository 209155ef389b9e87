/*
 * Rebuilds a fixed 72-byte block of text when the class is first used and serves two Unicode
 * strings cut from it. The static initializer passes the embedded byte array to Decrypt, which has
 * Unpack expand it into 72 bytes, by Decompress or by a straight copy, and then XORs most of the
 * result with bytes from the executing assembly's full name. GetFirstString and GetSecondString
 * only slice that shared buffer, so it must stay exactly 72 bytes.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.G50Mail
{
    using System;
    using System.Text;
    using System.Reflection;

    internal sealed class StringDecryptor
    {
        /// <summary>
        /// Static fields initialize in textual order, so this runs before encoding is set; Decrypt
        /// therefore uses Encoding.UTF8 directly rather than the encoding field.
        /// </summary>
        private static readonly Object encryptedData = Decrypt(new byte[]
        {
            0x7C, 0x29, 0xA7,
            19, 50, 0xC3, 0x79, 0x55, 0xC5, 0x80, 0xC5, 120, 0x94, 0x23,
            14, 3, 0x86, 112, 0x9A, 0xC8, 0xF3, 0xBA, 0xBC, 0x1F, 0x54, 0xCF,
            96, 0xD8, 12, 0xD6, 0x8B, 230,

            0xA9, 0xBD, 12, 0x36, 0xCD, 89, 0xE1, 0xC3, 0x7E, 8,
            0xC7, 0xBA, 0xE3, 0xEF, 0x81, 105, 97, 40, 102, 51, 1, 36,
            36, 0, 0, 0,

            128+0, 
            26, 0x90, 0xE1, 79, 0xAA, 48, 0xD6, 48, 0xB8, 48, 0xA7,
            48, 0xAF, 48, 0xA1, 92, 12, 69, 111, 85, 60, 14, 45,
            66, 19, 69, 40, 94, 91, 85, 54, 0, 0, 0,

            128, 69, 10, 92, 46, 0x53, 0xB3, 28, 0xD0, 30, 0xCC, 30,
            0xD8, 4, 0x2F, 0xFC, 0x8D, 58, 0xCA, 13, 157, 0x55, 210,
            95, 0xCB, 0x49, 150, 91, 218, 89, 2, 82, 0, 0, 0,

            128, 106, 5, 48, 78, 7, 81, 67, 0x2D, 0x22, 0
        });
        /// <summary>
        /// UTF-16 little-endian with two bytes per character, which is why the getters' offsets and
        /// lengths are even.
        /// </summary>
        private static readonly Object encoding = Encoding.Unicode;

        internal static Object GetFirstString()
        {
            // Bytes 0 to 37 give 19 characters; with GetSecondString's 34 bytes from offset 38
            // this covers all 72 bytes.
            return ((Encoding)encoding).GetString((Byte[])encryptedData, 0, 38);
        }
        internal static Object GetSecondString()
        {
            return ((Encoding)encoding).GetString((Byte[])encryptedData, 38, 34);
        }

        private static Object Decrypt(Object data)
        {
            Byte[] buffer = new Byte[72];
            Unpack(
                ((Byte[])data),
                buffer
            );

            // The key is the lowercased full name of the running assembly, so changing its name,
            // version, culture or signing key changes every XORed byte and the resulting text.
            Byte[] key = Encoding.UTF8.GetBytes(
                Assembly.GetExecutingAssembly().FullName.ToLower()
            );
            Byte keyLength = (Byte)(key.Length - 25);
            // Reversing puts the name's last bytes first, so the indices below read the name from
            // its end.
            Array.Reverse(key);

            // Bytes 0 to 13 stay as Unpack produced them; only indices 14 to 71 are XORed.
            for (Int32 index = 14; index < buffer.Length; ++index)
            {
                // ~keyLength is -(keyLength + 1), and C#'s % takes the dividend's sign, so this is
                // index modulo (keyLength + 1); with keyLength 35, index 40 uses key[40 % -36],
                // which is key[4].
                buffer[index] = (Byte)(buffer[index] ^ key[index % ~keyLength]);
            }

            return buffer;
        }

        /// <summary>
        /// Reads count bytes little-endian: count 4 over 0x34 0x12 0 0 gives 0x1234, and a count
        /// outside 1 to 4 yields 0.
        /// </summary>
        private static UInt32 ReadUInt32(Object data, Int32 offset, Int32 count)
        {
            switch (count)
            {
                case 4:
                    return (
                        ((Byte[])data)[offset + 0] +
                        ((UInt32)((Byte[])data)[offset + 1] << 8) +
                        ((UInt32)((Byte[])data)[offset + 2] << 16) +
                        ((UInt32)((Byte[])data)[offset + 3] << 24)
                    );
                case 3:
                    return (
                        ((Byte[])data)[offset + 0] +
                        ((UInt32)((Byte[])data)[offset + 1] << 8) +
                        ((UInt32)((Byte[])data)[offset + 2] << 16)
                    );
                case 2:
                    return (
                        ((Byte[])data)[offset + 0] +
                        ((UInt32)((Byte[])data)[offset + 1] << 8)
                    );
                case 1:
                    return (
                        ((Byte[])data)[offset + 0]
                    );
            }
            return 0;
        }

        /// <summary>
        /// Copies front to back one byte at a time, so an overlapping back-reference rereads bytes
        /// it just wrote; distance 1 with length 5 repeats one byte five times.
        /// </summary>
        private static void CopyBytes(Object source, Int32 sourceIndex, Object destination, Int32 destinationIndex, Int32 count)
        {
            while (0 < count)
            {
                ((Byte[])destination)[destinationIndex++] = ((Byte[])source)[sourceIndex++];
                --count;
            }
        }

        /// <summary>
        /// Expands a back-reference compressed stream into 72 bytes at destinationStart, driven by
        /// a 32-bit control word that gives one bit per step: 0 for a literal, 1 for a token
        /// copying earlier output or repeating a fill byte.
        /// </summary>
        private static void Decompress(Byte[] source, Int32 sourceStart, Byte[] destination, Int32 destinationStart)
        {
            Int32 src = sourceStart;
            Int32 dst = destinationStart;
            Int32 end = destinationStart + 72;
            // The main loop stops three bytes before the end so its four-byte literal copy cannot
            // run past the output.
            Int32 limit = end - 3;

            // 1 is the sentinel for no control bits left, so the first pass loads a control word.
            UInt32 flags = 1;

            if (!(dst < limit))
            {
                src += 4;
                while (dst < end)
                {
                    destination[dst++] = source[src++];
                }
                return;
            }

            while (true)
            {
                if (flags == 1)
                {
                    flags = ReadUInt32(source, src, 4);
                    src += 4;
                }

                // Peeks up to four token bytes; each case advances src only by the bytes it uses.
                UInt32 word = ReadUInt32(source, src, 4);
                if ((flags & 1) == 1)
                {
                    flags >>= 1;

                    UInt32 distance;
                    if ((word & 3) == 0)
                    {
                        // Low bits 00: a one-byte token with distance in its upper six bits and
                        // length 3; token 0x14 gives distance 5.
                        distance = (word & 0x000000FF) >> 2;
                        CopyBytes(destination, dst - (Int32)distance, destination, dst, 3);
                        dst += 3;
                        ++src;
                    }
                    else if ((word & 2) == 0)
                    {
                        // Low bits 01: a two-byte token with a 14-bit distance and length 3.
                        distance = (word & 0x0000FFFF) >> 2;
                        CopyBytes(destination, dst - (Int32)distance, destination, dst, 3);
                        dst += 3;
                        src += 2;
                    }
                    else
                    {
                        UInt32 length;
                        if ((word & 1) == 0)
                        {
                            // Low bits 10: distance from bits 6 to 15, length from bits 2 to 5
                            // plus 3, so 3 to 18 bytes.
                            distance = (word & 0x0000FFFF) >> 6;
                            length = ((word >> 2) & 0x0F) + 3;
                            CopyBytes(destination, dst - (Int32)distance, destination, dst, (Int32)length);
                            dst += (Int32)length;
                            src += 2;
                        }
                        else if ((word & 4) == 0)
                        {
                            // Low bits 011: distance from bits 8 to 23, length from bits 3 to 7
                            // plus 3.
                            distance = (word & 0x00FFFFFF) >> 8;
                            length = ((word >> 3) & 0x1F) + 3;
                            CopyBytes(destination, dst - (Int32)distance, destination, dst, (Int32)length);
                            dst += (Int32)length;
                            src += 3;
                        }
                        else if ((word & 8) == 0)
                        {
                            // Low bits 0111: a zero distance marks an extended form whose length
                            // and distance follow as two 32-bit words.
                            distance = word >> 15;
                            if (distance != 0)
                            {
                                length = ((word >> 4) & 0x7FF) + 3;
                                src += 4;
                            }
                            else
                            {
                                length = ReadUInt32(source, src + 4, 4);
                                distance = ReadUInt32(source, src + 8, 4);
                                src += 12;
                            }
                            CopyBytes(destination, dst - (Int32)distance, destination, dst, (Int32)length);
                            dst += (Int32)length;
                        }
                        else
                        {
                            // Low bits 1111: a run of the byte in bits 16 to 23, its length in
                            // bits 4 to 15, or in a following 32-bit word when those bits are
                            // zero.
                            Byte fill = (Byte)(word >> 16);
                            length = (word >> 4) & 0xFFF;
                            if (length != 0)
                            {
                                src += 3;
                            }
                            else
                            {
                                length = ReadUInt32(source, src + 3, 4);
                                src += 7;
                            }
                            for (Int32 index = 0; index < length; ++index)
                            {
                                destination[dst++] = fill;
                            }
                        }
                    }
                }
                else
                {
                    // Always copies four bytes; any beyond the literal count are overwritten by
                    // later output.
                    CopyBytes(source, src, destination, dst, 4);
                    // The literal count is the low nibble's trailing zeros up to 4: 0100 gives 2,
                    // 1000 gives 3, 0000 gives 4; flags then shifts by that count.
                    Int32 bits = (Int32)flags & 0x0F;
                    Int32 literalCount = 0;
                    if ((bits % 2) == 0)
                    {
                        bits /= 2;
                        if (bits % 2 > 0)
                        {
                            literalCount = 1;
                        }
                        else
                        {
                            bits /= 2;
                            literalCount = (bits % 2) > 0 ? 2 : bits == 0 ? 4 : 3;
                        }
                    }
                    dst += literalCount;
                    src += literalCount;
                    flags >>= literalCount;
                    if (dst >= limit)
                    {
                        break;
                    }
                }
            }

            // Near the end, one literal per control bit until all 72 bytes are written.
            while (dst < end)
            {
                if (flags == 1)
                {
                    src += 4;
                    // Skips the next control word and sets the top bit so 31 shifts pass before
                    // the sentinel returns.
                    flags = 0x80000000;
                }
                if (0 + 1 > destinationStart + 72 - dst)
                {
                    return;
                }
                destination[dst++] = source[src++];
                flags >>= 1;
            }
        }

        private static Int32 Unpack(Byte[] source, Byte[] destination)
        {
            if ((source[52] & 0) == 0)
            {
                // Bit 1 of the header byte at offset 52 picks a 9-byte header (2 × 4 + 1) over a
                // 3-byte one; bit 0 picks decompression over a plain 72-byte copy.
                Int32 sizeFactor = (source[52] & 2) == 2 ? 4 : 1;
                Int32 headerLength = sizeFactor * 2 + 1;
                if ((source[52] & 1) == 1)
                {
                    Decompress(source, 52 + headerLength, destination, 0);
                }
                else
                {
                    CopyBytes(source, 52 + headerLength, destination, 0, 72);
                }
                return 72;
            }
            return 0;
        }
    }
}
