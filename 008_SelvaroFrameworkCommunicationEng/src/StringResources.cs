/*
 * Rebuilds a fixed 1038-byte table of UTF-16 text once, when the type is first used, and hands out
 * slices of it as strings through the getters. The static constructor passes an embedded byte
 * array to Decrypt, which calls Unpack to restore the raw bytes, either by a plain copy or by
 * Decompress, and then XORs the bytes from index 16 onward with a key made from this assembly's
 * own name. Decompress uses ReadUInt32 to read control words and tokens and CopyBytes to replay
 * back-references. Each getter decodes its own fixed byte offset and length from the shared data
 * field with the shared encoding field.
 */
using System;
using System.Reflection;
using System.Text;

namespace Selvaro.Framework.CommunicationEngine.Kernel.G50Xml
{
    internal sealed class StringResources
    {
        /// <summary>
        /// Offsets and lengths count bytes, not characters, because the encoding is UTF-16 with two
        /// bytes per character; this one reads bytes 910 to 991, which gives a 41-character string.
        /// </summary>
        internal static object GetTextAt910()
        {
            return StringResources.encoding.GetString(StringResources.data, 910, 82);
        }

        internal static object GetTextAt548()
        {
            return StringResources.encoding.GetString(StringResources.data, 548, 54);
        }

        internal static object GetTextAt992()
        {
            return StringResources.encoding.GetString(StringResources.data, 992, 28);
        }

        internal static object GetTextAt602()
        {
            return StringResources.encoding.GetString(StringResources.data, 602, 32);
        }

        internal static object GetTextAt200()
        {
            return StringResources.encoding.GetString(StringResources.data, 200, 30);
        }

        internal static object GetTextAt370()
        {
            return StringResources.encoding.GetString(StringResources.data, 370, 86);
        }

        internal static object GetTextAt656()
        {
            return StringResources.encoding.GetString(StringResources.data, 656, 96);
        }

        internal static object GetTextAt334()
        {
            return StringResources.encoding.GetString(StringResources.data, 334, 36);
        }

        internal static object GetTextAt246()
        {
            return StringResources.encoding.GetString(StringResources.data, 246, 24);
        }

        /// <summary>
        /// This getter and GetTextAt116Len38 start at the same offset, so the 38-byte result (19
        /// characters) is the start of the 84-byte result (42 characters).
        /// </summary>
        internal static object GetTextAt116Len84()
        {
            return StringResources.encoding.GetString(StringResources.data, 116, 84);
        }

        internal static object GetTextAt116Len38()
        {
            return StringResources.encoding.GetString(StringResources.data, 116, 38);
        }

        internal static object GetTextAt752()
        {
            return StringResources.encoding.GetString(StringResources.data, 752, 106);
        }

        internal static object GetTextAt456()
        {
            return StringResources.encoding.GetString(StringResources.data, 456, 76);
        }

        internal static object GetTextAt648()
        {
            return StringResources.encoding.GetString(StringResources.data, 648, 8);
        }

        internal static object GetTextAt532()
        {
            return StringResources.encoding.GetString(StringResources.data, 532, 16);
        }

        internal static object GetTextAt240()
        {
            return StringResources.encoding.GetString(StringResources.data, 240, 6);
        }

        /// <summary>
        /// Two bytes decode to a single UTF-16 character.
        /// </summary>
        internal static object GetTextAt28()
        {
            return StringResources.encoding.GetString(StringResources.data, 28, 2);
        }

        internal static object GetTextAt230()
        {
            return StringResources.encoding.GetString(StringResources.data, 230, 10);
        }

        internal static object GetTextAt90()
        {
            return StringResources.encoding.GetString(StringResources.data, 90, 26);
        }

        internal static object GetTextAt872()
        {
            return StringResources.encoding.GetString(StringResources.data, 872, 12);
        }

        internal static object GetTextAt634()
        {
            return StringResources.encoding.GetString(StringResources.data, 634, 14);
        }

        internal static object GetTextAt270()
        {
            return StringResources.encoding.GetString(StringResources.data, 270, 64);
        }

        internal static object GetTextAt884()
        {
            return StringResources.encoding.GetString(StringResources.data, 884, 26);
        }

        internal static object GetTextAt74()
        {
            return StringResources.encoding.GetString(StringResources.data, 74, 16);
        }

        internal static object GetTextAt858()
        {
            return StringResources.encoding.GetString(StringResources.data, 858, 14);
        }

        internal static object GetTextAt0Len74()
        {
            return StringResources.encoding.GetString(StringResources.data, 0, 74);
        }

        /// <summary>
        /// The same prefix relation holds here: the 28 bytes (14 characters) are the start of the
        /// 74 bytes returned by GetTextAt0Len74.
        /// </summary>
        internal static object GetTextAt0Len28()
        {
            return StringResources.encoding.GetString(StringResources.data, 0, 28);
        }

        /// <summary>
        /// This is the slice nearest the end: 1020 plus 18 is exactly 1038, the full size of the
        /// decoded table, so every getter's range falls inside data.
        /// </summary>
        internal static object GetTextAt1020()
        {
            return StringResources.encoding.GetString(StringResources.data, 1020, 18);
        }

        /// <summary>
        /// The runtime runs this type initializer once, before any getter reads data or encoding,
        /// so both readonly fields are set exactly once; if it throws, every later use of the type
        /// fails with a TypeInitializationException.
        /// </summary>
        static StringResources()
        {
            byte[] packed = new byte[]
            {
                70, 31, 202, 132, 2, 248, 0, 0, 0, 248, 0, 0, 0, 83, 0, 101, 0, 110, 0, 100, 0, 72, 0, 116, 0, 116, 0, 112, 0, 49, 117, 4, 32, 94, 108, 8, 114, 26, 117, 2, 110, 7, 101, 63, 117, 21, 108, 27, 99, 65, 44, 86, 46, 85, 46, 82, 52, 14, 49, 105, 110, 7, 105, 1, 114, 0, 118, 65, 44, 16, 110, 44, 108, 40, 117, 83, 61, 53, 101, 16, 111, 68, 121, 24, 107, 62, 105, 36, 98, 1, 112, 84, 44, 28, 97, 1, 116, 79, 101, 65, 61, 74, 114, 52, 116, 25, 117, 23, 32, 68, 49, 65, 48, 92, 54, 93, 46, 75, 61, 15, 111, 29, 115, 27, 101, 25, 32, 66, 116, 44, 101, 9, 108, 18, 110, 84, 110, 11, 107, 56, 116, 11, 101, 2, 99, 29, 108, 7, 117, 47, 32, 111, 108, 0, 114, 24, 117, 9, 110, 95, 101, 19, 117, 23, 108, 30, 99, 26, 44, 124, 46, 81, 46, 88, 52, 79, 49, 90, 110, 10, 105, 23, 114, 69, 118, 116, 44, 28, 110, 23, 108, 9, 117, 15, 61, 10, 101, 34, 111, 48, 121, 88, 107, 56, 105, 23, 98, 69, 112, 93, 44, 49, 97, 31, 116, 20, 101, 7, 61, 11, 114, 1, 116, 9, 117, 13, 32, 77, 49, 64, 48, 77, 54, 81, 46, 69, 61, 1, 111, 6, 115, 30, 101, 35, 32, 120, 116, 40, 101, 65, 108, 77, 110, 122, 110, 32, 107, 59, 116, 42, 85, 56, 83, 14, 92, 12, 69, 172, 168, 159, 225, 14, 66, 164, 69, 213, 94, 90, 85, 43, 69, 118, 92, 39, 99, 69, 44, 64, 46, 69, 46, 83, 52, 93, 49, 73, 110, 79, 105, 33, 114, 0, 118, 84, 44, 6, 110, 28, 108, 76, 117, 64, 61, 64, 101, 69, 111, 90, 121, 75, 107, 77, 105, 66, 98, 91, 112, 14, 44, 66, 97, 92, 116, 91, 101, 64, 61, 75, 114, 91, 116, 66, 117, 77, 32, 12, 49, 125, 48, 65, 54, 87, 46, 90, 61, 11, 111, 29, 115, 82, 101, 51, 32, 94, 116, 28, 101, 3, 108, 7, 110, 29, 110, 62, 107, 20, 116, 73, 101, 22, 99, 52, 108, 79, 117, 93, 32, 1, 108, 76, 114, 89, 117, 72, 110, 16, 101, 95, 117, 89, 108, 88, 99, 13, 44, 28, 46, 29, 46, 27, 52, 3, 49, 16, 110, 66, 105, 94, 114, 72, 118, 13, 44, 89, 110, 72, 108, 65, 117, 67, 61, 67, 101, 70, 111, 89, 121, 72, 107, 78, 105, 65, 98, 88, 112, 13, 44, 65, 97, 95, 116, 88, 101, 67, 61, 72, 114, 88, 116, 65, 117, 78, 32, 1, 49, 3, 48, 3, 54, 112, 46, 94, 61, 57, 111, 6, 115, 0, 101, 29, 32, 73, 116, 28, 101, 36, 108, 20, 110, 83, 110, 1, 107, 3, 116, 28, 101, 25, 99, 83, 108, 47, 117, 17, 32, 66, 108, 0, 114, 19, 117, 0, 110, 89, 101, 82, 117, 32, 108, 29, 99, 82, 44, 84, 46, 81, 46, 82, 52, 103, 49, 121, 110, 82, 105, 40, 114, 30, 118, 16, 44, 9, 110, 56, 108, 24, 117, 11, 61, 22, 101, 31, 111, 91, 121, 29, 107, 14, 105, 0, 98, 90, 112, 83, 44, 9, 97, 0, 116, 3, 101, 2, 61, 0, 114, 1, 116, 67, 117, 46, 32, 101, 49, 99, 48, 107, 54, 102, 46, 84, 61, 13, 111, 12, 115, 27, 101, 0, 32, 73, 116, 61, 101, 9, 108, 7, 110, 75, 110, 9, 107, 10, 116, 13, 101, 6, 99, 0, 108, 22, 117, 3, 32, 89, 108, 3, 114, 29, 117, 22, 110, 85, 101, 27, 117, 0, 108, 26, 99, 79, 44, 93, 46, 0, 46, 7, 52, 108, 49, 88, 110, 14, 105, 1, 114, 0, 118, 82, 44, 84, 110, 53, 108, 35, 117, 61, 61, 58, 101, 41, 111, 17, 121, 2, 107, 10, 105, 2, 98, 50, 112, 69, 44, 24, 97, 32, 116, 16, 101, 29, 61, 21, 114, 26, 116, 2, 117, 16, 32, 73, 49, 113, 48, 109, 54, 85, 46, 93, 61, 2, 111, 11, 115, 19, 101, 21, 32, 71, 116, 84, 101, 33, 108, 20, 110, 83, 110, 4, 107, 8, 116, 28, 101, 15, 99, 73, 108, 54, 117, 24, 32, 94, 108, 4, 114, 21, 117, 1, 110, 116, 101, 54, 117, 73, 108, 46, 99, 91, 44, 1, 46, 77, 46, 107, 52, 108, 49, 88, 110, 8, 105, 26, 114, 11, 118, 103, 44, 17, 110, 17, 108, 62, 117, 11, 61, 31, 101, 30, 111, 17, 121, 22, 107, 23, 105, 63, 98, 1, 112, 82, 44, 9, 97, 19, 116, 24, 101, 49, 61, 38, 114, 20, 116, 0, 117, 15, 32, 78, 49, 79, 48, 77, 54, 95, 46, 11, 61, 35, 111, 8, 115, 28, 101, 23, 32, 75, 116, 11, 101, 8, 108, 85, 110, 105, 110, 13, 107, 29, 116, 28, 101, 10, 99, 13, 108, 43, 117, 52, 32, 17, 108, 58, 114, 15, 117, 85, 110, 64, 101, 47, 117, 60, 108, 1, 99, 84, 44, 65, 46, 10, 46, 25, 52, 1, 49, 127, 110, 14, 105, 0, 114, 12, 118, 67, 44, 84, 110, 143, 92, 164, 69, 135, 13, 202, 85, 181, 57, 4, 28, 10, 91, 112, 150, 178, 52, 11, 64, 71, 28, 11, 81, 43, 68, 39, 101, 27, 61, 11, 114, 34, 116, 3, 117, 17, 32, 71, 49, 75, 48, 92, 54, 119, 46, 94, 61, 3, 111, 25, 115, 30, 101, 19, 32, 88, 116, 11, 101, 8, 108, 79, 110, 112, 110, 4, 107, 1, 116, 24, 101, 12, 99, 12, 108, 6, 117, 80, 32, 120, 108, 9, 114, 6, 117, 0, 110, 92, 101, 22, 117, 61, 108, 49, 99, 29, 44, 106, 46, 75, 46, 6, 52, 83, 49, 96, 110, 64, 105, 0, 114, 0, 118, 82, 44, 2, 110, 9, 108, 9, 117, 26, 61, 65, 101, 39, 111, 27, 121, 2, 107, 10, 105, 2, 98, 68, 112, 18, 44, 91, 97, 92, 116, 69, 101, 64, 61, 85, 114, 91, 116, 93, 117
            };
            // Decoding has to finish before any getter slices the table, which the type
            // initializer guarantees.
            StringResources.data = StringResources.Decrypt(packed);
            // Encoding.Unicode is little-endian UTF-16, matching the byte lengths used by the
            // getters, which are all even.
            StringResources.encoding = Encoding.Unicode;
        }

        /// <summary>
        /// Produces the final 1038-byte table in two stages: Unpack restores the bytes, then a
        /// repeating XOR key is applied to every byte from index 16 to the end, while the first 16
        /// bytes are kept as unpacked.
        /// </summary>
        private static byte[] Decrypt(byte[] packed)
        {
            byte[] array = new byte[1038];
            StringResources.Unpack(packed, array); // Decode
            // The key is the lowercased UTF-8 form of the assembly's full name, which includes its
            // name, version, culture and public key token, so any change to that identity changes
            // every decoded string.
            byte[] bytes = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().FullName.ToLower());
            // Casting to byte wraps the value modulo 256.
            byte b = (byte)(bytes.Length - 11);
            Array.Reverse(bytes);
            for (int i = 16; i < array.Length; i++)
                array[i] ^= bytes[i % ~b];
            return array;
        }

        /// <summary>
        /// Reads count bytes as a little-endian unsigned value: for bytes 0x34, 0x12 and count 2 it
        /// returns 0x1234. Any count outside 1 to 4 yields 0.
        /// </summary>
        private static uint ReadUInt32(byte[] source, int offset, int count)
        {
            switch (count)
            {
                case 1:
                    return source[offset];
                case 2:
                    return (uint)(source[offset] + (uint)((uint)source[offset + 1] << 8));
                case 3:
                    return (uint)(source[offset] + (uint)((uint)source[offset + 1] << 8) + (uint)((uint)source[offset + 2] << 16));
                case 4:
                    return (uint)(source[offset] + (uint)((uint)source[offset + 1] << 8) + (uint)((uint)source[offset + 2] << 16) + (uint)((uint)source[offset + 3] << 24));
                default:
                    return 0U;
            }
        }

        /// <summary>
        /// Copies forward one byte at a time, so when the source range overlaps the target just
        /// ahead of it, bytes written earlier in the loop are read again; a back-reference with
        /// offset 1 and length 5 repeats the previous byte five times.
        /// </summary>
        private static void CopyBytes(byte[] source, int sourceIndex, byte[] target, int targetIndex, int count)
        {
            for (int i = 0; i < count; i++)
            {
                target[targetIndex + i] = source[sourceIndex + i];
            }
        }

        /// <summary>
        /// Expands an LZ-style stream into exactly 1038 bytes at targetIndex. A 32-bit control word
        /// is read whenever the current one has shifted down to 1, so its top bit acts as an end
        /// marker. Each low bit then says whether the next item is a literal (0) or a
        /// back-reference or run token (1). num is the read position, num2 is the write position,
        /// num3 is the end of the output, and num4 is three bytes before that end.
        /// </summary>
        private static void Decompress(byte[] source, int sourceIndex, byte[] target, int targetIndex)
        {
            int num = sourceIndex;
            int num2 = targetIndex;
            // num3 - 3 is the point where the main loop stops: a literal step always writes four
            // bytes and a token writes at least three, so the last bytes are finished by the
            // byte-by-byte loop further down.
            int num3 = targetIndex + 1038;
            int num4 = num3 - 3;
            uint num5 = 1U;
            if (num2 >= num4)
            {
                num += 4;
                for (; num2 < num3; num2++) // Copy remainder
                {
                    target[num2] = source[num++];
                }
            }
            else
            {
                for (; ; )
                {
                    if (num5 == 1U)
                    {
                      num5 = StringResources.ReadUInt32(source, num, 4); // Control
                      num += 4;
                    }
                    uint num6 = StringResources.ReadUInt32(source, num, 4);
                    if ((num5 & 1U) == 1U)
                    {
                        num5 >>= 1;
                        // Token formats are told apart by their low bits: 00 is a 1-byte token, 01
                        // and 10 are 2-byte tokens, and 11 is followed by a check of bits 2 and 3
                        // that selects a 3-byte token, a 4-byte token, or a byte run.
                        if ((num6 & 3U) == 0U)
                        {
                            // Example: a token byte of 0x14 has low bits 00, so the offset is 20
                            // >> 2 = 5 and the three bytes written five positions back are copied
                            // again.
                            uint num7 = (num6 & 255U) >> 2;
                            StringResources.CopyBytes(target, num2 - (int)num7, target, num2, 3);
                            num2 += 3;
                            num++;
                        }
                        else if ((num6 & 2U) == 0U)
                        {
                            uint num7 = (num6 & 65535U) >> 2;
                            StringResources.CopyBytes(target, num2 - (int)num7, target, num2, 3);
                            num2 += 3;
                            num += 2;
                        }
                        else if ((num6 & 1U) == 0U)
                        {
                            // With low bits 10 the offset takes the upper 10 bits of the 16-bit
                            // token, and the length takes bits 2 to 5 plus 3, giving lengths from
                            // 3 to 18.
                            uint num7 = (num6 & 65535U) >> 6;
                            uint num8 = ((num6 >> 2 & 15U) + 3U);
                            StringResources.CopyBytes(target, num2 - (int)num7, target, num2, (int)num8);
                            num2 += (int)num8;
                            num += 2;
                        }
                        else if ((num6 & 4U) == 0U)
                        {
                            // A 3-byte token carries a 16-bit offset in its top two bytes and a
                            // length from bits 3 to 7 plus 3, giving lengths from 3 to 34.
                            uint num7 = (num6 & 16777215U) >> 8;
                            uint num8 = ((num6 >> 3 & 31U) + 3U);
                            StringResources.CopyBytes(target, num2 - (int)num7, target, num2, (int)num8);
                            num2 += (int)num8;
                            num += 3;
                        }
                        else if ((num6 & 8U) == 0U)
                        {
                            uint num7 = num6 >> 15;
                            uint num8;
                            // An offset of zero marks the long form, where an explicit 4-byte
                            // length and then a 4-byte offset follow the token, so 12 bytes are
                            // consumed in total.
                            if (num7 == 0U)
                            {
                                num8 = StringResources.ReadUInt32(source, num + 4, 4);
                                num7 = StringResources.ReadUInt32(source, num + 8, 4);
                                num += 12;
                            }
                            else
                            {
                                num8 = ((num6 >> 4 & 2047U) + 3U);
                                num += 4;
                            }
                            StringResources.CopyBytes(target, num2 - (int)num7, target, num2, (int)num8);
                            num2 += (int)num8;
                        }
                        else
                        {
                            // A run token repeats one byte value, taken from bits 16 to 23, count
                            // times; a zero count in bits 4 to 15 means the real count follows as
                            // a 4-byte value after the 3-byte token.
                            byte b = (byte)(num6 >> 16);
                            uint num8 = num6 >> 4 & 4095U;
                            if (num8 == 0U)
                            {
                                num8 = StringResources.ReadUInt32(source, num + 3, 4);
                                num += 7;
                            }
                            else
                            {
                                num += 3;
                            }
                            for (int i = 0; i < (long)num8; i++)
                            {
                                target[num2++] = b;
                            }
                        }
                    }
                    else
                    {
                        // Four bytes are copied ahead of time, but only num10 of them count as
                        // written, and any extra bytes are overwritten by the next step.
                        StringResources.CopyBytes(source, num, target, num2, 4);
                        // In this branch bit 0 of the control word is clear, so the number of
                        // literals is the count of consecutive zero bits from the bottom of the
                        // low nibble, capped at 4: 0b1000 gives 3, 0b0010 gives 1, and 0b0000
                        // gives 4.
                        int num9 = (int)(num5 & 15U);
                        int num10 = 0;
                        if (num9 % 2 == 0)
                        {
                            num9 /= 2;
                            if (num9 % 2 > 0)
                            {
                                num10 = 1;
                            }
                            else
                            {
                                num9 /= 2;
                                num10 = ((num9 % 2 > 0) ? 2 : ((num9 == 0) ? 4 : 3));
                            }
                        }
                        num2 += num10;
                        num += num10;
                        // Shifting by the literal count uses up one control bit for each literal
                        // copied.
                        num5 >>= num10;
                        if (num2 >= num4)
                        {
                            break;
                        }
                    }
                }
                // Finishes the last bytes one literal at a time, still using one control bit per
                // byte. When the control word runs out, the next 4 source bytes are skipped and
                // the bit pattern is reset to 0x80000000, which lasts for 31 more shifts.
                while (num2 < num3)
                {
                    if (num5 == 1U)
                    {
                        num += 4;
                        num5 = 2147483648U;
                    }
                    int num11 = 1;
                    if (num11 > targetIndex + 1038 - num2)
                    {
                        return;
                    }
                    target[num2++] = source[num++];
                    num5 >>= 1;
                }
            }
        }

        /// <summary>
        /// Chooses how to restore the table from flag bits in source[4]. Bit 1 selects 4-byte
        /// header fields over 1-byte fields, which sets the header length to 2 * size + 1. Bit 0
        /// selects decompression over a straight 1038-byte copy.
        /// </summary>
        private static int Unpack(byte[] source, byte[] target)
        {
            if ((source[4] & 0) != 0) return 0;
            int num = (source[4] & 2) == 2 ? 4 : 1;
            // Example: with bit 1 set the size is 4, so the header is 9 bytes and the payload
            // starts at index 13; with bit 1 clear the header is 3 bytes and the payload starts at
            // index 7.
            int num2 = 2 * num + 1;
            if ((source[4] & 1) == 1)
                StringResources.Decompress(source, 4 + num2, target, 0);
            else
                StringResources.CopyBytes(source, 4 + num2, target, 0, 1038);
            // The result is always the fixed table length, and Decrypt discards it.
            return 1038;
        }

        /// <summary>
        /// Holds the decoded UTF-16 bytes that all getters slice, and is never written after the
        /// type initializer finishes.
        /// </summary>
        private static readonly byte[] data;

        private static readonly Encoding encoding;
    }
}
