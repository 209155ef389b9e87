/*
 * Holds the strings XmlSmtp needs as one packed byte literal, rebuilt once in the static
 * constructor. Decrypt reverses the literal and lets Unpack copy or Decompress it into a fixed
 * 0x1ec-byte buffer. It then XORs part of that buffer with a key taken from the running assembly's
 * name. Each getter then reads a fixed byte slice of the buffer as UTF-16 text. The getters depend
 * on the static constructor having filled both fields, which the runtime guarantees before any
 * getter runs.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.G50Mail
{
    using System;
    using System.Reflection;
    using System.Text;

    internal sealed class StringTable
    {
        /// <summary>
        /// Exactly 0x1ec (492) bytes once the static constructor finishes. The highest slice,
        /// GetEncodingName at 0x1d6 with 0x16 bytes, ends at 470 + 22 = 492, the last byte of the
        /// buffer.
        /// </summary>
        private static readonly byte[] _data;

        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, so each getter's length is a byte count at two
        /// bytes per character. GetSubjectInfix's 2 bytes give one character, and GetTraceMarker's
        /// 0x56 = 86 bytes give 43. Every offset and length below is even, which keeps each slice
        /// on a character boundary.
        /// </summary>
        private static readonly Encoding _encoding;

        /// <summary>
        /// Every call decodes a new string from _data; no result is cached, so repeated calls
        /// repeat the decoding work.
        /// </summary>
        internal static string GetBoundaryPrefix() => _encoding.GetString(_data, 0x1c2, 20);

        internal static string GetSubjectSeparator() => _encoding.GetString(_data, 0x1c, 6);

        internal static string GetPrimaryExtensionA() => _encoding.GetString(_data, 0xac, 8);

        internal static string GetPrimaryExtensionB() => _encoding.GetString(_data, 0x132, 10);

        internal static string GetExtensionC() => _encoding.GetString(_data, 0x1ba, 8);

        internal static string GetExtensionD() => _encoding.GetString(_data, 250, 8);

        internal static string GetExtensionE() => _encoding.GetString(_data, 0x7e, 8);

        internal static string GetExtensionF() => _encoding.GetString(_data, 2, 8);

        internal static string GetFirstContentType() => _encoding.GetString(_data, 0x150, 20);

        internal static string GetSecondContentType() => _encoding.GetString(_data, 10, 0x12);

        internal static string GetThirdContentType() => _encoding.GetString(_data, 0x102, 0x30);

        internal static string GetFourthContentType() => _encoding.GetString(_data, 90, 0x24);

        internal static string GetAlternateMediaType() => _encoding.GetString(_data, 0x13c, 20);

        internal static string GetFallbackContentType() => _encoding.GetString(_data, 0x2a, 0x30);

        internal static string GetEncodedWordFormat() => _encoding.GetString(_data, 0x86, 0x1a);

        internal static string GetTraceMarker() => _encoding.GetString(_data, 0x164, 0x56);

        internal static string GetTraceFormat() => _encoding.GetString(_data, 0xec, 14);

        internal static string GetTraceArgument() => _encoding.GetString(_data, 0x22, 8);

        internal static string GetThreadTraceFormat() => _encoding.GetString(_data, 180, 0x38);

        internal static string GetEncodingName() => _encoding.GetString(_data, 0x1d6, 0x16);

        internal static string GetSubjectInfix() => _encoding.GetString(_data, 0, 2);

        internal static string GetAttachmentDisposition() => _encoding.GetString(_data, 160, 12);

        /// <summary>
        /// Runs once, before the first access to any member. _data is built before _encoding is
        /// set, and the getters are only reachable after both assignments.
        /// </summary>
        static StringTable()
        {
            // The literal is handed to Decrypt, which reverses it in place before reading it.
            _data = Decrypt(new byte[] { 
            0x6c, 0x1c, 0x74, 5, 0x6b, 0x48, 110, 15, 110, 0x47, 5, 0x51, 0x5d, 6, 0x41, 0x52, 
            110, 6, 4, 0xd9, 0x80, 0, 0, 0x51, 0x1b, 0x6b, 0x16, 1, 0xe1, 0, 0x6c, 0x1d, 
            2, 0x31, 0x37, 110, 0x71, 4, 0x11, 0x34, 0x74, 9, 0x6b, 12, 2, 9, 0x5b, 0, 
            5, 4, 0x97, 1, 0x19, 0x58, 0x6c, 0x41, 0x74, 0x42, 0x6b, 0x48, 10, 0x1a, 0x4a, 4, 
            0x11, 0x88, 0x88, 0x2c, 5, 0x12, 0x3e, 0x8a, 12, 200, 0x1c, 240, 3, 0x6b, 0x15, 4, 
            0x11, 1, 0x6c, 20, 0x74, 10, 0x6b, 0x11, 110, 90, 110, 0x10, 200, 5, 0x6b, 0x4b, 200, 
            0x10, 3, 0x21, 0x17, 0x6b, 0, 170, 0x20, 2, 40, 110, 0x10, 110, 6, 0x6c, 1, 0x74, 0x41, 
            0x6b, 1, 110, 0x53, 110, 3, 0x6c, 0x43, 0x74, 1, 3, 0x49, 0x54, 110, 1, 2, 0xd1, 12, 
            0x19, 6, 2, 0xa9, 0x1c, 0x74, 14, 2, 0x31, 0x51, 0x80, 0, 0x11, 0x62, 110, 13, 0x6c, 0x42, 
            0x74, 0x12, 0x6b, 0x54, 110, 70, 110, 0x55, 0x6c, 0x11, 0x74, 0x5f, 0x6b, 30, 110, 0x60, 1, 
            0x69, 0x5d, 1, 0x69, 0x3e, 1, 0x69, 0x31, 0x6c, 0x25, 0x74, 11, 0x20, 0x8e, 0x80, 0, 
            5, 0x41, 0x6c, 4, 0x74, 0x3b, 0x6b, 0x45, 110, 0x59, 2, 9, 11, 0x74, 14, 0x6b, 11, 
            110, 0x5c, 110, 0x38, 0x6c, 0x4c, 0x74, 0x32, 0x6b, 0x18, 110, 13, 110, 14, 0x6c, 0x37, 0x74, 
            0x80, 0x40, 0, 0, 8, 0x6b, 0x15, 110, 0x57, 110, 0x5b, 0x6c, 9, 0x74, 1, 0x6b, 12, 
            110, 0x51, 1, 0x91, 5, 0x74, 0x52, 80, 0x40, 110, 0x44, 0x6c, 0x17, 0x74, 80, 0x6b, 0x27, 
            110, 2, 0x80, 0, 0x88, 0, 110, 8, 0x6c, 0x5c, 0x74, 20, 0x6b, 90, 110, 0, 110, 0x16, 
            0x28, 11, 0x6b, 0x4b, 110, 0x59, 110, 7, 240, 0x18, 0x6b, 0x16, 110, 80, 110, 90, 0x6c, 2, 
            0x74, 0x80, 4, 4, 0, 0, 0x6b, 12, 120, 20, 0x6c, 15, 0x74, 6, 0x6b, 9, 110, 0x4d, 
            110, 5, 0x6c, 13, 0x74, 2, 0x6b, 4, 110, 0x58, 110, 7, 40, 0x1c, 0x6b, 0x48, 110, 
            0x49, 0x88, 0, 0, 0x20, 110, 0x10, 0x6c, 0x18, 0x74, 12, 0x6b, 10, 110, 0x12, 110, 
            0x1b, 0x6c, 3, 0x74, 0x69, 0, 0x74, 0x30, 0x63, 0, 0x69, 0x20, 0x70, 0, 0x70, 0x18, 
            0x6c, 0, 0x6c, 0x58, 0x80, 0, 0x11, 0x11, 0x43, 0, 0x54, 0, 0x4e, 0, 0x4d, 0, 
            0x66, 0, 0x69, 0x18, 0x2f, 0, 0x65, 0, 0x67, 0, 0x61, 0, 0x6d, 0, 0x69, 0x10, 
            120, 0, 0x74, 0, 0x2e, 0, 0x20, 0x80, 8, 0, 0x80, 0, 0, 0, 0x62, 0, 
            0, 0, 0x62, 3, 0xbd, 0x4f, 0x3a, 0x39, 0xfd, 0x26, 0x3f, 6, 0x91, 0x35, 0x90, 130, 
            0x65, 4, 100, 0xd9, 0x9e, 0xf9, 0xcf, 0xc2, 0x53, 0x4b, 0x35, 0x89, 0xd8, 0x40, 0xff, 0xb8, 
            0x86, 0xa9, 1, 0xdd, 0x42, 160, 0x3d, 0xe9, 0xf4, 0x90, 0x33, 30, 0xcc, 0x6f, 0xda, 0xca
         });
            _encoding = Encoding.Unicode;
        }

        /// <summary>
        /// Produces the 0x1ec-byte table in three steps: it reverses the input, expands it with
        /// Unpack, then XORs the bytes from index 0x3b onward with a key. The key is the reversed
        /// UTF-8 form of the executing assembly's lowercased full name.
        /// </summary>
        private static byte[] Decrypt(byte[] packed)
        {
            byte[] bytes = new byte[0x1ec];
            // Unpack reads its header at index 0x2c of the reversed array, so the reversal has to
            // come first.
            Array.Reverse(packed);
            Unpack(packed, bytes);
            // FullName includes the assembly name, version, culture and public key token. Changing
            // any of them changes the key and therefore every byte from index 0x3b on.
            byte[] key = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().FullName.ToLower());
            // The cast to byte wraps the difference modulo 256.
            byte num = (byte)(key.Length - 60);
            Array.Reverse(key);
            // Bytes 0 through 0x3a keep their unpacked values; only the rest are XORed.
            for (int i = 0x3b; i < bytes.Length; i++)
            {
                // ~num equals -(num + 1), and C#'s % takes the sign of the dividend, so the index
                // is i % (num + 1) and stays in 0..num. For example, a 70-byte key gives num 10,
                // and i = 59 picks key[59 % 11] = key[4]. Because the key was reversed, key[0] is
                // the last byte of the name.
                bytes[i] = (byte)(bytes[i] ^ key[i % ~num]);
            }
            return bytes;
        }

        /// <summary>
        /// Reads 1 to 4 bytes as a little-endian unsigned value. For example, bytes 0x34, 0x12 with
        /// size 2 give 0x1234. Any other size returns 0.
        /// </summary>
        private static uint ReadValue(byte[] data, int offset, int size)
        {
            switch (size)
            {
                case 1:
                    return data[offset];

                case 2:
                    return (uint)(data[offset] + (data[offset + 1] << 8));

                case 3:
                    return (uint)((data[offset] + (data[offset + 1] << 8)) + (data[offset + 2] << 0x10));

                case 4:
                    return (uint)(((data[offset] + (data[offset + 1] << 8)) + (data[offset + 2] << 0x10)) + (data[offset + 3] << 0x18));
            }
            return 0;
        }

        /// <summary>
        /// Copies forward one byte at a time. When a destination lies a short distance after an
        /// overlapping source, it therefore repeats recent output. With offset 1 and count 3, the
        /// single previous byte is written three times, which a block copy would not do.
        /// </summary>
        private static void CopyBytes(byte[] source, int sourceIndex, byte[] dest, int destIndex, int count)
        {
            for (int i = 0; i < count; i++)
            {
                dest[destIndex + i] = source[sourceIndex + i];
            }
        }

        /// <summary>
        /// Expands into exactly 0x1ec bytes at destIndex. It is driven by 32-bit control words read
        /// low bit first. A set bit means a back-reference or fill token, a clear bit means literal
        /// bytes. A control value of exactly 1 marks the word as used up and triggers reading the
        /// next one.
        /// </summary>
        private static void Decompress(byte[] source, int sourceIndex, byte[] dest, int destIndex)
        {
            int src = sourceIndex;
            int dst = destIndex;
            int end = destIndex + 0x1ec;
            // The main loop reads 4-byte tokens and copies 4 literals at a time, so it stops 3
            // bytes before the end and leaves the rest to the byte-wise tail loop.
            int limit = end - 3;
            uint control = 1;
            // When the output is too short for the main loop, the first 4-byte control word is
            // skipped and all bytes are copied as literals.
            if (dst >= limit)
            {
                src += 4;
                while (dst < end)
                {
                    dest[dst++] = source[src++];
                }
                return;
            }
            while (true)
            {
                // Only the sentinel bit is left, so the next 4 bytes are loaded as a fresh control
                // word.
                if (control == 1)
                {
                    control = ReadValue(source, src, 4);
                    src += 4;
                }
                // Four bytes are always peeked, but src advances only by the size the token form
                // actually uses.
                uint token = ReadValue(source, src, 4);
                if ((control & 1) == 1)
                {
                    control = control >> 1;
                    uint offset;
                    uint length;
                    // Low bits 00 mark a one-byte token: bits 2 to 7 hold the offset and the
                    // length is fixed at 3. A low byte of 0x14 gives offset 5, so 3 bytes are
                    // copied from 5 positions back.
                    if ((token & 3) == 0)
                    {
                        offset = (token & 0xff) >> 2;
                        CopyBytes(dest, dst - (int)offset, dest, dst, 3);
                        dst += 3;
                        src++;
                    }
                    else if ((token & 2) == 0)
                    {
                        // Low bits 01 mark a two-byte token: bits 2 to 15 hold the offset and the
                        // length is fixed at 3.
                        offset = (token & 0xffff) >> 2;
                        CopyBytes(dest, dst - (int)offset, dest, dst, 3);
                        dst += 3;
                        src += 2;
                    }
                    else if ((token & 1) == 0)
                    {
                        // Low bits 10 mark a two-byte token: bits 6 to 15 hold the offset, and
                        // bits 2 to 5 plus 3 give the length, 3 to 18. Token 0x014A gives offset
                        // 330 >> 6 = 5 and length (0x52 & 15) + 3 = 5.
                        offset = (token & 0xffff) >> 6;
                        length = ((token >> 2) & 15) + 3;
                        CopyBytes(dest, dst - (int)offset, dest, dst, (int)length);
                        dst += (int)length;
                        src += 2;
                    }
                    else if ((token & 4) == 0)
                    {
                        // Low bits 011 mark a three-byte token: bits 8 to 23 hold the offset, and
                        // bits 3 to 7 plus 3 give the length, 3 to 34.
                        offset = (token & 0xffffff) >> 8;
                        length = ((token >> 3) & 0x1f) + 3;
                        CopyBytes(dest, dst - (int)offset, dest, dst, (int)length);
                        dst += (int)length;
                        src += 3;
                    }
                    else if ((token & 8) == 0)
                    {
                        // Low bits 0111 mark a four-byte token whose offset is in bits 15 to 31. A
                        // zero offset means explicit 4-byte length and offset fields follow,
                        // making 12 bytes consumed in total.
                        offset = token >> 15;
                        if (offset != 0)
                        {
                            length = ((token >> 4) & 0x7ff) + 3;
                            src += 4;
                        }
                        else
                        {
                            length = ReadValue(source, src + 4, 4);
                            offset = ReadValue(source, src + 8, 4);
                            src += 12;
                        }
                        CopyBytes(dest, dst - (int)offset, dest, dst, (int)length);
                        dst += (int)length;
                    }
                    else
                    {
                        // Low bits 1111 mark a run. Bits 16 to 23 give the fill byte and bits 4 to
                        // 15 the count. A zero count means an explicit 4-byte count follows,
                        // making 7 bytes consumed instead of 3.
                        byte fill = (byte)(token >> 0x10);
                        length = (token >> 4) & 0xfff;
                        if (length != 0)
                        {
                            src += 3;
                        }
                        else
                        {
                            length = ReadValue(source, src + 3, 4);
                            src += 7;
                        }
                        for (long i = 0; i < length; i++)
                        {
                            dest[dst++] = fill;
                        }
                    }
                }
                else
                {
                    // Four literals are copied speculatively, but dst and src advance only by
                    // step; any surplus is overwritten later. Step is the number of trailing zero
                    // bits in the control word's low nibble, capped at 4. Since this branch has
                    // bit 0 clear, step is at least 1. For example, nibble 0100 gives bits 4, then
                    // 2, then 1, so step is 2.
                    CopyBytes(source, src, dest, dst, 4);
                    int bits = ((int)control) & 15;
                    int step = 0;
                    if (bits % 2 == 0)
                    {
                        bits = bits / 2;
                        if (bits % 2 > 0)
                        {
                            step = 1;
                        }
                        else
                        {
                            bits = bits / 2;
                            if (bits % 2 > 0)
                            {
                                step = 2;
                            }
                            else if (bits == 0)
                            {
                                step = 4;
                            }
                            else
                            {
                                step = 3;
                            }
                        }
                    }
                    dst += step;
                    src += step;
                    control = control >> step;
                    // Only the literal path checks the limit, so the main loop ends right after a
                    // literal group that reaches it.
                    if (dst >= limit)
                    {
                        break;
                    }
                }
            }
            // The tail consumes one control bit per literal byte. When the control word is used
            // up, its 4 bytes are skipped and 0x80000000 stands in for a word of all literal bits.
            while (dst < end)
            {
                if (control == 1)
                {
                    src += 4;
                    control = 0x80000000;
                }
                if (1 > ((destIndex + 0x1ec) - dst))
                {
                    return;
                }
                dest[dst++] = source[src++];
                control = control >> 1;
            }
        }

        /// <summary>
        /// Byte 0x2c of the reversed input is a flag header. Bit 1 selects 4-byte size fields over
        /// 1-byte ones, which makes the header 9 or 3 bytes long, so data starts at 0x35 or 0x2f.
        /// Bit 0 selects decompression over a plain copy. Either way exactly 0x1ec bytes are
        /// produced, and that count is returned.
        /// </summary>
        private static int Unpack(byte[] source, byte[] dest)
        {
            int num = ((source[0x2c] & 2) == 2) ? 4 : 1;
            int num2 = (2 * num) + 1;
            if ((source[0x2c] & 1) == 1)
            {
                Decompress(source, 0x2c + num2, dest, 0);
            }
            else
            {
                CopyBytes(source, 0x2c + num2, dest, 0, 0x1ec);
            }
            return 0x1ec;
        }
    }
}
