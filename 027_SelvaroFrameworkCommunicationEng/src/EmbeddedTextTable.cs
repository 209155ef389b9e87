/*
 * Holds a fixed set of UTF-16 texts, stored as one packed byte array and restored once, in the
 * static constructor, before any getter runs. Unpack reads a flags byte from a header. It then
 * either copies the 820 payload bytes or passes them through Decompress, an LZ-style decoder that
 * mixes literal bytes, back-references and byte runs under 32-bit control words. Decode then XORs
 * each byte from index 20 onward with a key built from the lowercased full name of the executing
 * assembly, so the decoded texts depend on that name. Each getter slices one fixed byte range out
 * of the shared buffer.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http {
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Table of texts embedded in packed form.
    /// </summary>
    internal sealed class EmbeddedTextTable {
        /// <summary>
        /// Size in bytes of the unpacked buffer and the exact output length Decompress produces;
        /// the last getter range, 790 plus 30, ends exactly here.
        /// </summary>
        private const int TextLength = 820;
        /// <summary>
        /// Index in the packed array of the flags byte that Unpack reads; the bytes before it are
        /// passed over.
        /// </summary>
        private const int HeaderOffset = 38;

        // The unpacked bytes holding all texts of the table.
        private static readonly byte[] encodedText;

        /// <summary>
        /// The encoding used to decode the texts.
        /// </summary>
        private static readonly Encoding textEncoding;

        /// <summary>
        /// Lengths are byte counts of UTF-16 text, so this returns 33 characters from bytes 558 to
        /// 623; every getter builds a new string from the shared buffer on each call.
        /// </summary>
        internal static string GetTextAt558Len66() {
            return textEncoding.GetString(encodedText, 558, 66);
        }

        internal static string GetTextAt310Len62() {
            return textEncoding.GetString(encodedText, 310, 62);
        }

        internal static string GetTextAt782Len8() {
            return textEncoding.GetString(encodedText, 782, 8);
        }

        internal static string GetTextAt382Len38() {
            return textEncoding.GetString(encodedText, 382, 38);
        }

        internal static string GetTextAt92Len40() {
            return textEncoding.GetString(encodedText, 92, 40);
        }

        internal static string GetTextAt442Len62() {
            return textEncoding.GetString(encodedText, 442, 62);
        }

        /// <summary>
        /// Two bytes, so a single UTF-16 character.
        /// </summary>
        internal static string GetTextAt90Len2() {
            return textEncoding.GetString(encodedText, 90, 2);
        }

        /// <summary>
        /// Bytes 14 to 19 of this range lie below index 20 and are not masked by Decode; bytes 20
        /// to 63 are.
        /// </summary>
        internal static string GetTextAt14Len50() {
            return textEncoding.GetString(encodedText, 14, 50);
        }

        /// <summary>
        /// Shares its start with the 18-byte range at 64, so its 6 characters are the first 6 of
        /// that 9-character text.
        /// </summary>
        internal static string GetTextAt64Len12() {
            return textEncoding.GetString(encodedText, 64, 12);
        }

        internal static string GetTextAt64Len18() {
            return textEncoding.GetString(encodedText, 64, 18);
        }

        internal static string GetTextAt372Len10() {
            return textEncoding.GetString(encodedText, 372, 10);
        }

        internal static string GetTextAt82Len8() {
            return textEncoding.GetString(encodedText, 82, 8);
        }

        internal static string GetTextAt650Len26() {
            return textEncoding.GetString(encodedText, 650, 26);
        }

        internal static string GetTextAt624Len26() {
            return textEncoding.GetString(encodedText, 624, 26);
        }

        /// <summary>
        /// Bytes 0 to 13 lie below index 20, where Decode applies no XOR, so this text comes
        /// straight from the unpacked data.
        /// </summary>
        internal static string GetTextAt0Len14() {
            return textEncoding.GetString(encodedText, 0, 14);
        }

        internal static string GetTextAt288Len22() {
            return textEncoding.GetString(encodedText, 288, 22);
        }

        internal static string GetTextAt790Len30() {
            return textEncoding.GetString(encodedText, 790, 30);
        }

        internal static string GetTextAt280Len8() {
            return textEncoding.GetString(encodedText, 280, 8);
        }

        internal static string GetTextAt264Len16() {
            return textEncoding.GetString(encodedText, 264, 16);
        }

        internal static string GetTextAt420Len22() {
            return textEncoding.GetString(encodedText, 420, 22);
        }

        internal static string GetTextAt504Len54() {
            return textEncoding.GetString(encodedText, 504, 54);
        }

        internal static string GetTextAt676Len106() {
            return textEncoding.GetString(encodedText, 676, 106);
        }

        internal static string GetTextAt132Len132() {
            return textEncoding.GetString(encodedText, 132, 132);
        }

        /// <summary>
        /// Runs once, before first use of the class; encodedText is built before textEncoding is
        /// set, and the getters need both.
        /// </summary>
        static EmbeddedTextTable() {
            encodedText = Decode(new byte[] { 70, 180, 173, 111, 119, 242, 132, 33, 191, 80, 70, 247, 199, 189, 229, 236, 73, 56, 195, 46, 82, 205, 31, 137, 96, 116, 108, 20, 135, 247, 93, 140, 59, 168, 104, 22, 140, 112, 3, 14, 0, 0, 0, 14, 0, 0, 0, 128, 32, 0, 128, 66, 0, 101, 0, 97, 0, 114, 24, 114, 0, 32, 0, 87, 32, 98, 0, 42, 110, 79, 49, 92, 52, 21, 46, 10, 46, 16, 44, 99, 99, 26, 0, 0, 0, 128, 108, 16, 117, 23, 101, 29, 110, 95, 117, 84, 114, 26, 109, 94, 116, 21, 116, 84, 112, 75, 108, 18, 101, 95, 116, 81, 32, 95, 101, 9, 115, 0, 0, 0, 128, 89, 111, 19, 61, 74, 46, 5, 53, 83, 48, 85, 48, 30, 32, 30, 117, 4, 116, 1, 114, 17, 61, 30, 101, 88, 116, 5, 97, 31, 110, 29, 0, 0, 0, 132, 104, 0, 116, 21, 99, 52, 105, 40, 110, 56, 44, 99, 118, 4, 114, 31, 105, 3, 110, 95, 49, 79, 52, 86, 46, 91, 121, 1, 91, 99, 69, 108, 0, 0, 0, 128, 9, 117, 93, 101, 78, 110, 0, 117, 6, 114, 23, 109, 2, 116, 13, 116, 0, 112, 76, 108, 36, 101, 15, 116, 69, 32, 24, 101, 6, 115, 12, 0, 0, 0, 128, 111, 0, 61, 80, 46, 90, 53, 77, 48, 75, 48, 127, 32, 6, 117, 30, 116, 3, 114, 9, 61, 11, 101, 1, 116, 77, 97, 2, 110, 4, 104, 0, 0, 0, 128, 17, 116, 2, 99, 13, 105, 17, 110, 29, 44, 79, 118, 11, 114, 78, 105, 11, 110, 82, 49, 89, 52, 91, 46, 92, 46, 95, 44, 65, 99, 17, 0, 0, 0, 192, 108, 82, 117, 20, 101, 82, 110, 9, 117, 16, 114, 4, 109, 28, 116, 85, 116, 15, 112, 83, 108, 20, 101, 72, 116, 74, 32, 31, 101, 30, 121, 1, 2, 0, 0, 160, 83, 18, 47, 90, 48, 73, 32, 27, 117, 24, 116, 90, 114, 29, 61, 3, 101, 25, 116, 34, 97, 34, 110, 39, 104, 32, 116, 55, 99, 9, 121, 1, 50, 0, 0, 0, 130, 44, 73, 118, 9, 114, 22, 105, 79, 110, 70, 49, 30, 52, 72, 46, 87, 46, 85, 44, 84, 99, 51, 108, 29, 117, 161, 3, 110, 41, 117, 29, 114, 0, 8, 0, 128, 18, 109, 26, 116, 58, 116, 17, 112, 16, 108, 25, 113, 2, 66, 32, 5, 101, 23, 115, 42, 111, 15, 61, 93, 46, 88, 53, 76, 48, 79, 48, 79, 0, 0, 5, 128, 32, 8, 117, 76, 116, 14, 114, 85, 61, 19, 101, 29, 116, 6, 97, 25, 241, 2, 7, 241, 2, 9, 105, 4, 110, 16, 44, 120, 118, 40, 114, 63, 105, 0, 0, 0, 130, 44, 110, 92, 49, 66, 52, 89, 46, 82, 46, 81, 44, 67, 99, 30, 108, 84, 117, 9, 101, 13, 110, 24, 117, 39, 241, 2, 0, 116, 12, 116, 44, 0, 0, 0, 164, 112, 14, 108, 5, 101, 78, 116, 87, 32, 70, 101, 15, 115, 14, 111, 11, 61, 69, 46, 108, 53, 67, 48, 66, 48, 126, 105, 4, 29, 116, 29, 7, 61, 42, 128, 128, 128, 29, 249, 1, 33, 121, 1, 6, 105, 4, 17, 99, 1, 105, 38, 110, 21, 44, 76, 241, 2, 17, 105, 14, 110, 94, 49, 69, 89, 7, 75, 46, 0, 44, 93, 99, 90, 4, 1, 1, 129, 108, 7, 89, 7, 79, 110, 19, 117, 24, 121, 1, 26, 116, 71, 116, 57, 112, 42, 225, 5, 43, 116, 126, 32, 19, 101, 17, 105, 4, 7, 61, 71, 46, 81, 53, 2, 162, 138, 128, 125, 225, 5, 94, 32, 21, 117, 0, 116, 16, 89, 7, 9, 101, 16, 241, 2, 43, 89, 7, 24, 89, 7, 63, 105, 4, 6, 44, 69, 89, 7, 30, 105, 61, 110, 88, 49, 93, 0, 0, 1, 128, 52, 69, 46, 95, 46, 94, 44, 83, 99, 16, 108, 55, 117, 19, 101, 81, 225, 5, 22, 114, 0, 109, 13, 116, 3, 116, 84, 112, 24, 108, 89, 101, 32, 128, 0, 128, 19, 116, 109, 32, 3, 89, 7, 1, 111, 1, 61, 67, 46, 93, 53, 84, 105, 4, 88, 32, 10, 117, 3, 116, 27, 114, 30, 61, 94, 101, 8, 116, 72, 0, 0, 64, 140, 97, 66, 110, 91, 104, 15, 116, 65, 99, 17, 105, 95, 110, 15, 44, 18, 118, 24, 114, 92, 105, 28, 121, 1, 92, 52, 67, 89, 7, 6, 94, 90, 108, 57, 65, 0, 0, 132, 121, 1, 84, 110, 11, 117, 0, 241, 2, 0, 116, 9, 116, 26, 112, 0, 108, 12, 101, 61, 116, 73, 32, 4, 101, 4, 115, 5, 138, 70, 11, 53, 65, 48, 0, 0, 8, 170, 94, 48, 73, 32, 17, 117, 13, 116, 1, 114, 12, 61, 1, 101, 27, 116, 79, 97, 1, 241, 2, 7, 116, 4, 99, 74, 33, 10, 27, 105, 4, 1, 89, 7, 29, 0, 8, 64, 128, 110, 0, 49, 85, 52, 5, 46, 77, 46, 58, 44, 142, 164, 53, 101, 88, 110, 17, 117, 50, 114, 8, 109, 134, 164, 56, 112, 10, 108, 26, 101, 26, 116, 0, 0, 0, 128, 12, 32, 13, 101, 66, 115, 20, 111 });
            textEncoding = Encoding.Unicode;
        }

        /// <summary>
        /// Unpacks into a fresh 820-byte buffer, then masks it with a repeating key whose period is
        /// the key length minus 22. For example, a 60-byte name gives period 38, so index 20 uses
        /// key[20] and index 38 wraps to key[0].
        /// </summary>
        private static byte[] Decode(byte[] packed) {
            byte[] buffer = new byte[TextLength];
            Unpack(packed, buffer);
            byte[] key = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().FullName.ToLower());
            int period = (byte)(key.Length - 23) + 1;
            for (int index = 20; index < buffer.Length; index++) {
                buffer[index] = (byte)(buffer[index] ^ key[index % period]);
            }
            return buffer;
        }

        /// <summary>
        /// Little-endian read of 1 to 4 bytes; any other count yields 0. For example, bytes 14, 0,
        /// 0, 0 read with count 4 give 14.
        /// </summary>
        private static uint ReadUInt(byte[] data, int offset, int count) {
            if (count < 1 || count > 4) {
                return 0u;
            }
            uint value = 0u;
            for (int index = 0; index < count; index++) {
                value |= (uint)data[offset + index] << (8 * index);
            }
            return value;
        }

        /// <summary>
        /// Copies from low to high index, so when source and target are the same array and the
        /// ranges overlap, bytes just written are read again; Decompress relies on this for
        /// repeating back-references.
        /// </summary>
        private static void CopyBytes(byte[] source, int sourceIndex, byte[] target, int targetIndex, int count) {
            for (int index = 0; index < count; index++) {
                target[targetIndex + index] = source[sourceIndex + index];
            }
        }

        /// <summary>
        /// Produces exactly TextLength bytes at targetIndex. Each 32-bit control word gives one
        /// flag per item, lowest bit first, topped by a sentinel bit. A set flag means a run or
        /// back-reference, and a clear flag means a literal byte.
        /// </summary>
        private static void Decompress(byte[] source, int sourceIndex, byte[] target, int targetIndex) {
            int read = sourceIndex;
            int write = targetIndex;
            int end = targetIndex + TextLength;
            // Below this point the main loop can copy 4 literal bytes at once without passing end;
            // the last bytes go through the tail loop.
            int literalLimit = end - 3;
            // 1 is the empty-control sentinel, forcing a control word read on the first pass.
            uint control = 1u;

            // Taken only when the output is 3 bytes or fewer; with TextLength 820 and targetIndex
            // 0 it is skipped.
            if (write >= literalLimit) {
                read += 4;
                while (write < end) {
                    target[write++] = source[read++];
                }
                return;
            }

            while (true) {
                // Once all real flags are shifted out only the sentinel remains, so the next 4
                // bytes are a new control word.
                if (control == 1u) {
                    control = ReadUInt(source, read, 4);
                    read += 4;
                }
                // Reads 4 bytes even if the token is shorter; each branch below advances read by
                // the token's real size.
                uint word = ReadUInt(source, read, 4);
                if ((control & 1u) == 1u) {
                    control >>= 1;
                    // Low 4 bits all set mark a run of one byte: fill is bits 16 to 23 and length
                    // is bits 4 to 15, in a 3-byte token. A zero length means the count follows in
                    // 4 bytes, making the token 7 bytes.
                    if ((word & 15u) == 15u) {
                        byte fill = (byte)(word >> 16);
                        uint runLength = (word >> 4) & 4095u;
                        if (runLength != 0u) {
                            read += 3;
                        } else {
                            runLength = ReadUInt(source, read + 3, 4);
                            read += 7;
                        }
                        for (uint count = 0u; count < runLength; count++) {
                            target[write++] = fill;
                        }
                    } else {
                        uint distance;
                        uint length;
                        // Forms by low bits: 00 is 1 byte, distance up to 63, length 3; 01 is 2
                        // bytes, distance up to 16383, length 3; 10 is 2 bytes, distance up to
                        // 1023, length 3 to 18; 011 is 3 bytes, distance up to 65535, length 3 to
                        // 34.
                        if ((word & 3u) == 0u) {
                            distance = (word & 255u) >> 2;
                            length = 3u;
                            read += 1;
                        } else if ((word & 2u) == 0u) {
                            distance = (word & 65535u) >> 2;
                            length = 3u;
                            read += 2;
                        } else if ((word & 1u) == 0u) {
                            distance = (word & 65535u) >> 6;
                            length = ((word >> 2) & 15u) + 3u;
                            read += 2;
                        } else if ((word & 4u) == 0u) {
                            distance = (word & 16777215u) >> 8;
                            length = ((word >> 3) & 31u) + 3u;
                            read += 3;
                        } else {
                            // Low bits 111 with bit 3 clear, since 1111 is a run, give a 4-byte
                            // token with distance in bits 15 to 31 and length 3 to 2050. A zero
                            // distance means length and distance follow as two 4-byte values, 12
                            // bytes in all.
                            distance = word >> 15;
                            if (distance != 0u) {
                                length = ((word >> 4) & 2047u) + 3u;
                                read += 4;
                            } else {
                                length = ReadUInt(source, read + 4, 4);
                                distance = ReadUInt(source, read + 8, 4);
                                read += 12;
                            }
                        }
                        // Copies from distance bytes back in the output; a distance below length
                        // repeats a pattern, so distance 1 with length 5 writes the previous byte
                        // five times.
                        CopyBytes(target, write - (int)distance, target, write, (int)length);
                        write += (int)length;
                    }
                } else {
                    // Copies 4 bytes but advances only past the run of clear flags, 1 to 4 of
                    // them, so the later bytes are overwritten by the next item. For example,
                    // flags 0, 0, 1 give 2 literals.
                    CopyBytes(source, read, target, write, 4);
                    int literalCount = 0;
                    while (literalCount < 4 && ((control >> literalCount) & 1u) == 0u) {
                        literalCount++;
                    }
                    write += literalCount;
                    read += literalCount;
                    control >>= literalCount;
                    // The main loop ends only after a literal step, leaving the final bytes to the
                    // tail loop.
                    if (write >= literalLimit) {
                        break;
                    }
                }
            }

            while (write < end) {
                // A spent control word is skipped unread and replaced by 2^31, which gives 31 more
                // bytes before the next 4-byte skip.
                if (control == 1u) {
                    read += 4;
                    control = 2147483648u;
                }
                target[write++] = source[read++];
                control >>= 1;
            }
        }

        private static int Unpack(byte[] packed, byte[] target) {
            // Bit 1 picks 1- or 4-byte size fields, two of which follow the flags byte. With
            // 4-byte fields data starts at 38 + 8 + 1 = 47, and with 1-byte fields at 41. Bit 0
            // chooses Decompress over a plain copy.
            byte flags = packed[HeaderOffset];
            int sizeWidth = (flags & 2) == 2 ? 4 : 1;
            int dataStart = HeaderOffset + 2 * sizeWidth + 1;
            if ((flags & 1) == 1) {
                Decompress(packed, dataStart, target, 0);
            } else {
                CopyBytes(packed, dataStart, target, 0, TextLength);
            }
            // Always TextLength; Decode ignores the value.
            return TextLength;
        }
    }
}
