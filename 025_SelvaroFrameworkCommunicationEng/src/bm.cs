/*
 * Holds a packed byte table that the type initializer unpacks into a 1750-byte buffer, XOR-masks
 * with the lowercased assembly full name, and then serves as fixed slices of UTF-16 text through
 * the numbered getters. Unpack reads a flag byte at index 61 of the table to choose between a
 * plain copy and Decompress. Decompress rebuilds the buffer from literal runs, back-references and
 * byte fills under a 32-bit control word. The getters depend on the static constructor having
 * filled both fields, which the runtime guarantees before the first getter call. The attribute
 * enums, callback delegates and the overlapping-field XmlValue struct are declared alongside.
 */
using System;
using System.Reflection;
using System.Text;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
    /// <summary>
    /// Exposes the decoded buffer only through the numbered getters, each of which reads a fixed
    /// byte offset and length.
    /// </summary>
    internal sealed class EncryptedStrings
    {
        /// <summary>
        /// After type initialization this holds the 1750-byte result of Decrypt. It is typed as
        /// object, so each getter casts it back to byte[] on every call.
        /// </summary>
        private static readonly object data;
        /// <summary>
        /// Set to Encoding.Unicode (UTF-16 little-endian), so every slice length is an even byte
        /// count and yields half as many characters.
        /// </summary>
        private static readonly object encoding;
        /// <summary>
        /// Decodes bytes 520 through 541 as text; a new string is produced on each call rather than
        /// cached.
        /// </summary>
        internal static object String01()
        {
            return (encoding as Encoding).GetString(data as byte[], 520, 22);
        }

        internal static object String02()
        {
            return (encoding as Encoding).GetString(data as byte[], 730, 24);
        }

        internal static object String03()
        {
            return (encoding as Encoding).GetString(data as byte[], 990, 28);
        }

        internal static object String04()
        {
            // This slice covers bytes 0 to 27, which lie below index 60, so Decrypt's mask loop
            // leaves them as Unpack produced them.
            return (encoding as Encoding).GetString(data as byte[], 0, 28);
        }

        internal static object String05()
        {
            return (encoding as Encoding).GetString(data as byte[], 1088, 24);
        }

        internal static object String06()
        {
            return (encoding as Encoding).GetString(data as byte[], 1274, 20);
        }

        internal static object String07()
        {
            return (encoding as Encoding).GetString(data as byte[], 1612, 54);
        }

        internal static object String08()
        {
            return (encoding as Encoding).GetString(data as byte[], 428, 8);
        }

        internal static object String09()
        {
            // A 2-byte slice, so the result is a single UTF-16 character.
            return (encoding as Encoding).GetString(data as byte[], 754, 2);
        }

        internal static object String10()
        {
            return (encoding as Encoding).GetString(data as byte[], 248, 82);
        }

        internal static object String11()
        {
            return (encoding as Encoding).GetString(data as byte[], 330, 78);
        }

        internal static object String12()
        {
            return (encoding as Encoding).GetString(data as byte[], 446, 74);
        }

        internal static object String13()
        {
            return (encoding as Encoding).GetString(data as byte[], 710, 20);
        }

        internal static object String14()
        {
            return (encoding as Encoding).GetString(data as byte[], 228, 20);
        }

        internal static object String15()
        {
            return (encoding as Encoding).GetString(data as byte[], 1232, 2);
        }

        internal static object String16()
        {
            return (encoding as Encoding).GetString(data as byte[], 648, 62);
        }

        internal static object String17()
        {
            return (encoding as Encoding).GetString(data as byte[], 1018, 70);
        }

        internal static object String18()
        {
            return (encoding as Encoding).GetString(data as byte[], 1356, 70);
        }

        internal static object String19()
        {
            // Bytes 58 to 113 straddle index 60, so the first two bytes of this slice are unmasked
            // and the rest are masked.
            return (encoding as Encoding).GetString(data as byte[], 58, 56);
        }

        internal static object String20()
        {
            // Ends exactly at byte 1750 (1678 + 72), the last byte of the buffer, so any change to
            // the buffer size must keep this slice in range.
            return (encoding as Encoding).GetString(data as byte[], 1678, 72);
        }

        internal static object String21()
        {
            return (encoding as Encoding).GetString(data as byte[], 866, 62);
        }

        internal static object String22()
        {
            return (encoding as Encoding).GetString(data as byte[], 1294, 62);
        }

        internal static object String23()
        {
            return (encoding as Encoding).GetString(data as byte[], 162, 66);
        }

        internal static object String24()
        {
            return (encoding as Encoding).GetString(data as byte[], 576, 72);
        }

        internal static object String25()
        {
            return (encoding as Encoding).GetString(data as byte[], 794, 72);
        }

        internal static object String26()
        {
            return (encoding as Encoding).GetString(data as byte[], 1112, 72);
        }

        internal static object String27()
        {
            return (encoding as Encoding).GetString(data as byte[], 1426, 62);
        }

        internal static object String28()
        {
            return (encoding as Encoding).GetString(data as byte[], 28, 30);
        }

        internal static object String29()
        {
            return (encoding as Encoding).GetString(data as byte[], 1234, 34);
        }

        internal static object String30()
        {
            return (encoding as Encoding).GetString(data as byte[], 756, 8);
        }

        internal static object String31()
        {
            return (encoding as Encoding).GetString(data as byte[], 1184, 16);
        }

        internal static object String32()
        {
            return (encoding as Encoding).GetString(data as byte[], 764, 30);
        }

        internal static object String33()
        {
            return (encoding as Encoding).GetString(data as byte[], 542, 34);
        }

        internal static object String34()
        {
            return (encoding as Encoding).GetString(data as byte[], 1488, 12);
        }

        internal static object String35()
        {
            return (encoding as Encoding).GetString(data as byte[], 958, 16);
        }

        internal static object String36()
        {
            return (encoding as Encoding).GetString(data as byte[], 948, 42);
        }

        internal static object String37()
        {
            return (encoding as Encoding).GetString(data as byte[], 158, 4);
        }

        internal static object String38()
        {
            return (encoding as Encoding).GetString(data as byte[], 64, 4);
        }

        internal static object String39()
        {
            return (encoding as Encoding).GetString(data as byte[], 114, 14);
        }

        internal static object String40()
        {
            // The longest slice: 112 bytes decode to 56 characters.
            return (encoding as Encoding).GetString(data as byte[], 1500, 112);
        }

        internal static object String41()
        {
            return (encoding as Encoding).GetString(data as byte[], 1268, 6);
        }

        internal static object String42()
        {
            return (encoding as Encoding).GetString(data as byte[], 436, 10);
        }

        internal static object String43()
        {
            return (encoding as Encoding).GetString(data as byte[], 1200, 32);
        }

        internal static object String44()
        {
            return (encoding as Encoding).GetString(data as byte[], 1666, 12);
        }

        internal static object String45()
        {
            return (encoding as Encoding).GetString(data as byte[], 36, 14);
        }

        internal static object String46()
        {
            return (encoding as Encoding).GetString(data as byte[], 928, 20);
        }

        internal static object String47()
        {
            return (encoding as Encoding).GetString(data as byte[], 408, 20);
        }

        internal static object String48()
        {
            return (encoding as Encoding).GetString(data as byte[], 128, 30);
        }

        /// <summary>
        /// The runtime runs this once, before the first access to any static member, so no getter
        /// can observe an unfilled data field.
        /// </summary>
        static EncryptedStrings()
        {
            // The literal is the packed input to Unpack; its header flag sits at index 61, and its
            // payload starts a few bytes after that.
            data =
                Decrypt(new byte[]
                {
                    238, 31, 2, 247, 62, 201, 214, 235, 105, 42, 6, 246, 248, 134, 250, 241, 91, 48, 178, 89, 121, 60,
                    91, 225, 136, 109, 176, 38, 40, 219, 162, 87, 223, 177, 209, 77, 129, 227, 61, 45, 56, 185, 235, 20,
                    234, 192, 175, 202, 57, 223, 163, 223, 40, 141, 228, 178, 195, 33, 110, 208, 24, 3, 209, 0, 0, 0,
                    209, 0, 0, 0, 0, 0, 0, 128, 88, 0, 77, 0, 76, 0, 135, 101, 87, 91, 23, 82, 76, 48, 110, 0, 117, 0,
                    108, 0, 108, 0, 103, 48, 89, 48, 2, 48, 77, 0, 110, 0, 64, 17, 128, 0, 101, 0, 116, 0, 67, 0, 111,
                    0, 109, 0, 109, 0, 97, 64, 100, 184, 105, 0, 115, 88, 85, 0, 78, 110, 0, 107, 41, 108, 22, 110, 0,
                    0, 0, 128, 29, 110, 13, 91, 59, 92, 19, 94, 23, 9, 255, 48, 197, 19, 27, 94, 25, 62, 69, 107, 23,
                    108, 69, 110, 64, 110, 69, 107, 254, 92, 162, 0, 0, 0, 132, 61, 220, 33, 50, 91, 18, 92, 34, 94, 98,
                    94, 103, 91, 102, 108, 45, 110, 80, 110, 9, 107, 34, 108, 26, 110, 83, 1, 1, 40, 108, 20, 110, 96, 5,
                    64, 132, 73, 110, 4, 107, 14, 32, 6, 20, 33, 32, 83, 64, 11, 108, 16, 110, 79, 110, 12, 107, 8, 108,
                    56, 10, 10, 24, 108, 38, 10, 10, 24, 108, 0, 110, 10, 0, 0, 128, 78, 97, 1, 4, 65, 1, 91, 94, 79, 12,
                    246, 55, 220, 17, 83, 94, 65, 59, 76, 108, 14, 110, 13, 110, 24, 107, 76, 108, 231, 94, 234, 61, 132,
                    0, 0, 0, 138, 36, 59, 92, 11, 94, 106, 94, 58, 91, 110, 92, 127, 110, 110, 110, 28, 107, 31, 108, 1,
                    110, 88, 110, 8, 107, 22, 28, 32, 33, 1, 80, 110, 21, 68, 16, 80, 145, 107, 33, 10, 34, 12, 107, 24,
                    32, 79, 110, 32, 107, 2, 1, 2, 95, 110, 9, 107, 9, 108, 17, 199, 2, 108, 0, 33, 193, 2, 0, 1, 1, 17,
                    110, 121, 225, 2, 31, 108, 0, 8, 0, 128, 5, 110, 120, 110, 11, 107, 13, 108, 23, 110, 81, 161, 3, 8,
                    108, 85, 110, 85, 94, 50, 91, 10, 92, 95, 9, 167, 53, 204, 20, 2, 92, 81, 0, 1, 4, 149, 62, 29, 110,
                    30, 107, 92, 108, 8, 161, 1, 247, 91, 187, 63, 148, 33, 106, 94, 27, 33, 5, 42, 94, 63, 94, 111, 193,
                    2, 16, 193, 3, 55, 33, 2, 4, 110, 6, 0, 0, 163, 72, 1, 1, 6, 48, 92, 110, 1, 107, 30, 108, 6, 110,
                    104, 110, 49, 107, 42, 108, 88, 110, 5, 110, 42, 107, 0, 161, 2, 23, 4, 56, 0, 33, 108, 27, 129, 4,
                    17, 5, 80, 181, 160, 50, 68, 54, 1, 2, 27, 110, 89, 110, 38, 107, 3, 108, 24, 225, 6, 4, 10, 56, 111,
                    65, 2, 15, 10, 76, 1, 192, 14, 14, 63, 129, 5, 92, 110, 17, 107, 25, 129, 2, 120, 208, 138, 0, 128,
                    110, 6, 107, 93, 199, 2, 120, 0, 56, 193, 7, 6, 100, 57, 33, 2, 84, 33, 1, 76, 108, 29, 1, 7, 3, 91,
                    70, 11, 239, 53, 148, 17, 11, 91, 72, 60, 85, 110, 70, 16, 64, 192, 138, 110, 85, 107, 17, 97, 1,
                    175, 94, 178, 56, 141, 35, 34, 94, 67, 65, 5, 51, 92, 119, 94, 55, 110, 40, 97, 2, 14, 76, 3, 97, 7,
                    73, 129, 2, 30, 108, 32, 43, 168, 6, 165, 225, 8, 6, 118, 60, 32, 3, 1, 3, 57, 110, 84, 110, 22, 161,
                    7, 89, 193, 5, 69, 161, 8, 85, 97, 8, 14, 108, 126, 110, 10, 107, 1, 129, 3, 92, 193, 6, 8, 108, 22,
                    10, 56, 13, 170, 128, 206, 224, 0, 192, 38, 158, 32, 107, 15, 108, 71, 1, 1, 13, 161, 6, 19, 71, 2,
                    120, 1, 37, 97, 8, 10, 107, 4, 108, 28, 110, 95, 97, 8, 24, 1, 3, 151, 2, 4, 1, 6, 194, 73, 110, 46,
                    130, 0, 168, 2, 162, 79, 228, 54, 52, 53, 92, 254, 94, 29, 110, 44, 65, 11, 39, 225, 6, 6, 129, 3, 7,
                    161, 6, 69, 107, 32, 92, 55, 94, 183, 33, 9, 55, 92, 230, 33, 9, 48, 21, 85, 209, 130, 97, 4, 28, 33,
                    9, 44, 32, 19, 110, 82, 10, 18, 22, 32, 23, 97, 13, 49, 10, 14, 5, 10, 62, 9, 107, 60, 65, 7, 84, 1,
                    4, 215, 2, 80, 0, 52, 129, 14, 113, 110, 226, 14, 59, 0, 112, 53, 138, 55, 98, 60, 113, 94, 104, 37,
                    15, 7, 18, 94, 100, 161, 15, 22, 148, 54, 134, 95, 199, 2, 128, 0, 76, 192, 29, 193, 15, 22, 2, 47,
                    108, 7, 225, 2, 4, 97, 6, 16, 110, 122, 81, 113, 21, 129, 161, 7, 24, 108, 54, 65, 3, 8, 1, 7, 20,
                    193, 6, 1, 107, 70, 65, 2, 11, 88, 4, 54, 6, 62, 129, 9, 94, 161, 7, 30, 193, 12, 12, 110, 75, 225,
                    13, 253, 32, 34, 9, 62, 91, 0, 136, 40, 193, 0, 92, 221, 94, 212, 94, 153, 91, 11, 92, 44, 193, 4,
                    32, 107, 20, 33, 11, 88, 110, 23, 193, 4, 20, 225, 14, 69, 107, 151, 2, 52, 2, 126, 110, 54, 107, 58,
                    161, 18, 218, 136, 10, 150, 88, 97, 17, 13, 161, 2, 6, 196, 3, 32, 183, 2, 144, 2, 38, 110, 112, 129,
                    15, 60, 108, 52, 225, 15, 17, 225, 8, 85, 167, 2, 28, 2, 37, 108, 49, 110, 113, 161, 9, 11, 48, 4,
                    112, 193, 11, 27, 108, 136, 170, 170, 162, 91, 110, 123, 65, 3, 13, 108, 24, 225, 4, 18, 10, 138, 86,
                    1, 4, 47, 193, 7, 80, 65, 20, 25, 10, 220, 6, 161, 18, 1, 129, 12, 10, 225, 3, 48, 33, 5, 2, 107, 5,
                    96, 88, 21, 4, 21, 152, 160, 39, 225, 4, 79, 97, 8, 9, 108, 25, 110, 19, 26, 218, 75, 107, 43, 108,
                    64, 193, 21, 35, 224, 24, 224, 9, 107, 21, 108, 91, 110, 30, 166, 203, 120, 2, 85, 110, 32, 128, 170,
                    214, 113, 94, 39, 91, 230, 129, 22, 102, 94, 246, 91, 110, 92, 37, 110, 92, 193, 16, 7, 161, 1, 73,
                    225, 3, 30, 32, 83, 161, 19, 37, 1, 2, 14, 242, 3, 128, 9, 193, 14, 2, 0, 0, 128, 29, 7, 2, 8, 2, 50,
                    91, 51, 92, 119, 94, 55, 110
                });
            // Assigned after data; both fields must be set before a getter runs, and the type
            // initializer ensures that.
            encoding = Encoding.Unicode;
        }

        /// <summary>
        /// Produces the decoded buffer in two stages: Unpack fills a 1750-byte array, then every
        /// byte from index 60 onward is XORed with a byte of the reversed, lowercased assembly
        /// name.
        /// </summary>
        private static object Decrypt(object source)
        {
            // 1750 must agree with the constants in Decompress and Unpack and with the getter
            // offsets, because none of them read the array length.
            byte[] numArray = new byte[1750];
            Unpack((byte[]) source, numArray);
            // The key comes from Assembly.FullName, which includes the name, version, culture and
            // public key token. Changing any of those changes the mask and so every decoded string
            // past index 60.
            byte[] bytes = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().FullName.ToLower());
            // Subtracting 56 from the key length sets the cycle of the mask. For example, a
            // 100-byte name gives num1 = 44.
            byte num1 = (byte) (bytes.Length - 56);
            Array.Reverse(bytes);
            // The loop starts at 60, so bytes 0 to 59 keep their unpacked values.
            for (int index = 60; index < numArray.Length; ++index)
            {
                // ~num1 equals -(num1 + 1), and C# remainder takes the dividend's sign, so the
                // index cycles from 0 to num1. With num1 = 44, index 60 uses key byte 15, and
                // index 105 wraps back to key byte 15.
                numArray[index] = (byte) ((uint) numArray[index] ^ (uint) bytes[index % ~(int) num1]);
            }

            return numArray;
        }

        /// <summary>
        /// Assembles an unsigned little-endian value from 1 to 4 bytes. For example, size 2 over
        /// bytes 0x34, 0x12 gives 0x1234. Any other size returns 0 without reading.
        /// </summary>
        private static uint ReadValue(object buffer, int offset, int size)
        {
            switch (size)
            {
                case 1:
                    return ((byte[]) buffer)[offset];
                case 2:
                    return (uint) (((byte[]) buffer)[offset] + (uint) ((byte[]) buffer)[offset + 1] * 256);
                case 3:
                    return (uint) (((byte[]) buffer)[offset] + ((byte[]) buffer)[offset + 1] * 256U + (uint) ((byte[]) buffer)[offset + 2] * 65536);
                case 4:
                    return (uint) (((byte[]) buffer)[offset] + ((byte[]) buffer)[offset + 1] * 256U + ((byte[]) buffer)[offset + 2] * 65536U +
                                   (uint) ((byte[]) buffer)[offset + 3] * 16777216);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Copies one byte at a time in forward order. Decompress relies on that for overlapping
        /// back-references: with offset 1 and count 5, the last output byte is repeated five times,
        /// because each copied byte becomes the source of the next one.
        /// </summary>
        private static void CopyBytes(object source, int sourceOffset, object target, int targetOffset, int count)
        {
            for (int index = 0; index < count; ++index)
                ((byte[]) target)[targetOffset + index] = ((byte[]) source)[sourceOffset + index];
        }

        /// <summary>
        /// Rebuilds 1750 bytes at targetOffset. Each bit of a 32-bit control word, lowest first,
        /// marks either a literal byte (0) or a match token (1). The highest set bit acts as a
        /// sentinel, so the word is exhausted when it equals 1.
        /// </summary>
        private static void Decompress(byte[] source, int sourceOffset, byte[] target, int targetOffset)
        {
            int index1 = sourceOffset;
            int index2 = targetOffset;
            // num1 is the end of the output; num2 stops the main loop 3 bytes before it so the
            // final bytes are copied one at a time.
            int num1 = targetOffset + 1750;
            int num2 = num1 - 3;
            // Starting at 1 forces a control word to be read before the first token.
            uint num3 = 1;
            // Short-output path: the bytes after the 4-byte control word are copied straight to
            // the end.
            if (index2 >= num2)
            {
                int index3 = index1 + 4;
                while (index2 < num1)
                    target[index2++] = source[index3++];
            }
            else
            {
                while (true)
                {
                    // When only the sentinel is left, the next 4 source bytes form a fresh control
                    // word.
                    if (num3 == 1U)
                    {
                        num3 = ReadValue(source, index1, 4);
                        index1 += 4;
                    }

                    // Reads 4 bytes ahead even for tokens that use fewer; index1 then advances
                    // only by the token's real size.
                    uint token = ReadValue(source, index1, 4);
                    // A set control bit means a match or fill token; its low bits select the
                    // format below.
                    if (((int) num3 & 1) == 1)
                    {
                        num3 >>= 1;
                        if (((int) token & 3) == 0)
                        {
                            // One-byte token, low bits 00: the offset is the top 6 bits (0 to 63)
                            // and the length is fixed at 3. For example, token byte 20 gives
                            // offset 5.
                            uint int32 = (uint) ((int) token & (int) byte.MaxValue) >> 2;
                            CopyBytes(target, index2 - (int) int32, target, index2, 3);
                            index2 += 3;
                            ++index1;
                        }
                        else if (((int) token & 2) == 0)
                        {
                            // Two-byte token, low bits 01: a 14-bit offset with a fixed length of
                            // 3. For example, 0x0105 gives offset 65.
                            uint int32 = (uint) (((int) token & (int) ushort.MaxValue) >> 2);
                            CopyBytes(target, index2 - (int) int32, target, index2, 3);
                            index2 += 3;
                            index1 += 2;
                        }
                        else if (((int) token & 1) == 0)
                        {
                            // Two-byte token, low bits 10: a 10-bit offset and a 4-bit length plus
                            // 3. For example, 0x1236 gives offset 72 and length 16.
                            uint int32 = (uint) (((int) token & (int) ushort.MaxValue) >> 6);
                            uint val = (uint) (((int) token >> 2 & 15) + 3);
                            CopyBytes(target, index2 - (int) int32, target, index2, (int) val);
                            index2 += (int) val;
                            index1 += 2;
                        }
                        else if (((int) token & 4) == 0)
                        {
                            // Three-byte token, low bits 011: the offset is bits 8 to 23 and the
                            // length is bits 3 to 7 plus 3, covering lengths 3 to 34.
                            uint int32 = (uint) ((int) token & 16777215) >> 8;
                            uint val = (uint) (((int) token >> 3 & 31) + 3);
                            CopyBytes(target, index2 - (int) int32, target, index2, (int) val);
                            index2 += (int) val;
                            index1 += 3;
                        }
                        else if (((int) token & 8) == 0)
                        {
                            // Four-byte token, low bits 0111: the offset is the top 17 bits and
                            // the length is bits 4 to 14 plus 3. An offset of zero signals that an
                            // explicit 4-byte length and then a 4-byte offset follow the token, 12
                            // bytes in all.
                            uint int32 = (uint) token >> 15;
                            uint val;
                            if ((int) int32 != 0)
                            {
                                val = (uint) ((int) token >> 4 & 2047) + 3U;
                                index1 += 4;
                            }
                            else
                            {
                                val = ReadValue(source, index1 + 4, 4);
                                int32 = ReadValue(source, index1 + 8, 4);
                                index1 += 12;
                            }

                            CopyBytes(target, index2 - (int) int32, target, index2, (int) val);
                            index2 += (int) val;
                        }
                        else
                        {
                            // Fill token, low bits 1111: bits 16 to 23 give the byte to repeat and
                            // bits 4 to 15 the count. A count of zero signals that a 4-byte count
                            // follows, 7 bytes in all.
                            byte num6 = (byte) ((int) token >> 16);
                            uint num7 = (uint) ((int) token >> 4 & 4095);
                            if ((int) num7 != 0)
                            {
                                index1 += 3;
                            }
                            else
                            {
                                num7 = ReadValue(source, index1 + 3, 4);
                                index1 += 7;
                            }

                            for (uint index3 = 0; (long) index3 < (long) num7; ++index3)
                                target[index2++] = num6;
                        }
                    }
                    else
                    {
                        // Copies 4 literal bytes ahead of time; bytes beyond the counted literals
                        // are overwritten by later steps.
                        CopyBytes(source, index1, target, index2, 4);
                        // Counts the run of zero control bits, up to 4, to find how many literals
                        // precede the next match. For example, low bits 0100 give num4 4, then
                        // num8 2, then 1, so 2 literals.
                        int num4 = (int) num3 & 15;
                        int num7 = 0;
                        // The literal branch runs only when bit 0 is clear, so num4 is even here.
                        // All four low bits being zero gives 4 literals.
                        if (num4 % 2 == 0)
                        {
                            int num8 = num4 / 2;
                            if (num8 % 2 > 0)
                                num7 = 1;
                            else if ((num8 /= 2) % 2 > 0)
                                num7 = 2;
                            else
                                num7 = num8 == 0 ? 4 : 3;
                        }

                        index2 += num7;
                        index1 += num7;
                        // Consuming the literal bits keeps the sentinel intact. For example, 16
                        // (binary 10000) gives 4 literals and shifts down to 1, which triggers a
                        // reload.
                        num3 = (uint) (int) num3 >> num7;
                        // The main loop exits only after a literal step that reaches num2.
                        if (index2 >= num2)
                            break;
                    }
                }

                // Copies the last bytes one at a time so no multi-byte read or write runs past the
                // end.
                while (index2 < num1)
                {
                    // An exhausted control word here is followed by another 4-byte control word,
                    // which the tail skips rather than reads.
                    if (num3 == 1U)
                    {
                        index1 += 4;
                        // Setting only the top bit means the word will not reach 1 again for 31
                        // shifts, far more than the few bytes left.
                        num3 = 2147483648U;
                    }

                    if (index2 + 1 - (targetOffset + 1750) > 0)
                        break;
                    target[index2++] = source[index1++];
                    num3 = (uint) (int) num3 >> 1;
                }
            }
        }

        /// <summary>
        /// Reads flag bits from source[61]: bit 1 selects the header size, and bit 0 selects
        /// Decompress over a plain 1750-byte copy. The payload starts right after the header.
        /// </summary>
        private static int Unpack(byte[] source, byte[] target)
        {
            if (((int) source[61] & 0) == 0)
            {
                // With bit 1 set, num is 4 and the header is 9 bytes, so the payload starts at 70;
                // otherwise the header is 3 bytes and the payload starts at 64.
                int num = ((int) source[61] & 2) == 2 ? 4 : 1;
                int headerLength = 2 * num + 1;
                if (((int) source[61] & 1) == 1)
                    Decompress(source, 61 + headerLength, target, 0);
                else
                    CopyBytes(source, 61 + headerLength, target, 0, 1750);
                // Reports the fixed output size; Decrypt ignores this value and uses its own
                // 1750-byte array.
                return 1750;
            }

            return 0;
        }
    }

    /// <summary>
    /// Members take the implicit values 0 and 1 in declaration order.
    /// </summary>
    public enum IDListAttr
    {
        ID,
        RequestID
    }

    /// <summary>
    /// Maps a piece of XML text to the Type that handles it; no implementation appears here.
    /// </summary>
    internal interface IXmlType
    {
        Type GetXmlType(string xmlString);
    }

    /// <summary>
    /// A callback that decides, per attribute enum value, whether that attribute is used.
    /// </summary>
    public delegate bool IsAttributeEnabled(Enum attr);

    /// <summary>
    /// The XmlValue is passed by ref, so the callback can change the value as well as decide
    /// whether the attribute is enabled.
    /// </summary>
    public delegate bool IsAttributeValueEnabled(Enum attr, ref XmlValue value);

    /// <summary>
    /// Values are implicit and follow declaration order, so inserting a member shifts the number of
    /// every later one.
    /// </summary>
    public enum MnetMonitorAttr
    {
        RequestID,
        Command,
        LocalAddress,
        SmtpServer,
        Subject,
        SendAddress1,
        SendAddress2,
        SendAddress3,
        SendAddress4,
        SendAddress5,
        CommandInterval,
        LifeSpan,
        LifeDate,
        NotifyInterval,
        NotifyCount,
        SendInterval,
        DA,
        Data
    }

    public enum MnetRouterAttr
    {
        DA,
        CommandInterval,
        TimeOut,
        Data,
        RcvData
    }

    /// <summary>
    /// Same rule as the other enums: the declaration order sets each member's numeric value.
    /// </summary>
    public enum SystemDataAttr
    {
        LocationID,
        Name,
        Number,
        Version,
        Model,
        VersionDb,
        TempUnit,
        DecimalPoint,
        CSVSeparator,
        UseEc,
        IPEc1,
        IPEc2,
        IPEc3,
        VersionEc1,
        VersionEc2,
        VersionEc3,
        VersionDbEc1,
        VersionDbEc2,
        VersionDbEc3,
        MnetAdrsEc1,
        MnetAdrsEc2,
        MnetAdrsEc3,
        KaAdrsEc1,
        KaAdrsEc2,
        KaAdrsEc3,
        SubnetMaskLan,
        GwLan,
        MacAddress,
        IPPowerCount,
        PortPowerCount,
        WhmNo,
        IPIoNotify,
        PortIoNotify,
        IPDemand,
        PortDemand,
        DemandUnit,
        MCpAdrs,
        IPDemandG50,
        TrendInterval,
        OutTempAdrs,
        MnetAdrs,
        KaAdrs,
        Prohibit,
        External,
        MnetStatus,
        MnetStatusEc1,
        MnetStatusEc2,
        MnetStatusEc3,
        LocalAddress,
        SmtpServer,
        PopInterval,
        PopIntervalMin,
        SmtpAuth,
        PortNo
    }

    public enum UnitInfoListAttr
    {
        RequestID,
        Adrs,
        Attr,
        ModelCd,
        TypeCd,
        Location,
        Capa,
        Romver1,
        Romver2,
        SubNo,
        Mver,
        UnitType,
        ConnectInfo,
        GroupNo,
        BunkiNo,
        UnitTypeName,
        LumpMonitorEnabled,
        TrendDispEnabled,
        OldDispEnabled,
        PreErrorDataNum,
        MonCommGene,
        ResponseCommands,
        Comment
    }

    /// <summary>
    /// XmlFactory finds each class by the name "Xml" + member name, so the members carry the
    /// class names without that prefix.
    /// </summary>
    public enum XmlType
    {
        MnetMonitor,
        IDList,
        UnitInfoList,
        MnetRouter,
        SystemData,
        XmlNone
    }

    /// <summary>
    /// Explicit layout makes int32Val, doubleVal and boolVal share the same bytes, so valType has
    /// to say which one is current.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct XmlValue
    {
        /// <summary>
        /// The reference fields sit at offsets 0 and 16, clear of the value fields at offset 8. The
        /// runtime refuses to load a type whose reference field overlaps a value field.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(0)]
        public Type valType;
        /// <summary>
        /// Writing doubleVal overwrites int32Val and boolVal, because all three start at byte 8.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(8)]
        public int int32Val;
        [System.Runtime.InteropServices.FieldOffset(8)]
        public double doubleVal;
        [System.Runtime.InteropServices.FieldOffset(8)]
        public bool boolVal;
        /// <summary>
        /// Placed at 16 because doubleVal occupies bytes 8 to 15; moving it lower would overlap a
        /// value field.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(16)]
        public string stringVal;
    }
}
