/*
 * Holds a table of UTF-16 text that is decoded once, in the static constructor, from an embedded
 * byte array, and hands out fixed slices of it through internal getters. The constructor passes
 * the array to Decrypt, which reverses it and has Unpack either copy it or expand it with
 * Decompress into exactly 1574 bytes. Decrypt then XORs every byte from index 56 on with bytes of
 * the lowercased assembly full name. Each GetStringN getter decodes a fixed byte range of that
 * buffer with Encoding.Unicode, so the text depends on the assembly identity as well as on the
 * array.
 */
using System;
using System.Text;
using System.Reflection;

namespace Selvaro.Framework.TG_2000.Xml
{
    /// <summary>
    /// All members are static, and the getters return object, so callers cast the result to string.
    /// </summary>
    internal sealed class ResourceStrings
    {
		/// <summary>
		/// The 1574 decoded bytes, typed as object, so every getter casts it back to byte[].
		/// </summary>
		private static readonly object data;
		/// <summary>
		/// Encoding.Unicode is UTF-16 little-endian, so each getter's byte count is twice its
		/// character count and must stay even.
		/// </summary>
		private static readonly object encoding;
		// Called by XmlAreaList and XmlDriveList but not in this table: declared, text left out.
		internal static object з() { return null; }
		internal static string GetCommandString() { return null; }
		/// <summary>
		/// Reads 24 bytes from offset 150, giving 12 characters; every GetStringN getter follows
		/// this pattern, with N the start offset and the literal the byte count.
		/// </summary>
		internal static object GetString150()
		{
			return ((Encoding)encoding).GetString((byte[])data, 150, 24);
		}
		internal static object GetString1166()
		{
			return ((Encoding)encoding).GetString((byte[])data, 1166, 16);
		}
		internal static object GetString1022()
		{
			return ((Encoding)encoding).GetString((byte[])data, 1022, 20);
		}
		/// <summary>
		/// Ranges may overlap: bytes 164 to 173 lie inside the range GetString150 reads, so this
		/// returns the last five of that getter's twelve characters.
		/// </summary>
		internal static object GetString164()
		{
			return ((Encoding)encoding).GetString((byte[])data, 164, 10);
		}
		internal static object GetString314()
		{
			return ((Encoding)encoding).GetString((byte[])data, 314, 24);
		}
		internal static object GetString1256()
		{
			return ((Encoding)encoding).GetString((byte[])data, 1256, 24);
		}
		internal static object GetString18()
		{
			return ((Encoding)encoding).GetString((byte[])data, 18, 2);
		}
		internal static object GetString1420()
		{
			return ((Encoding)encoding).GetString((byte[])data, 1420, 28);
		}
		internal static object GetString882()
		{
			return ((Encoding)encoding).GetString((byte[])data, 882, 24);
		}
		internal static object GetString570()
		{
			return ((Encoding)encoding).GetString((byte[])data, 570, 20);
		}
		internal static object GetString552()
		{
			return ((Encoding)encoding).GetString((byte[])data, 552, 18);
		}
		internal static object GetString128()
		{
			return ((Encoding)encoding).GetString((byte[])data, 128, 22);
		}
		internal static object GetString258()
		{
			return ((Encoding)encoding).GetString((byte[])data, 258, 56);
		}
		internal static object GetString906()
		{
			return ((Encoding)encoding).GetString((byte[])data, 906, 54);
		}
		/// <summary>
		/// Ends at byte 1574, the full length of the decoded buffer; every getter range ends at or
		/// before that point.
		/// </summary>
		internal static object GetString1508()
		{
			return ((Encoding)encoding).GetString((byte[])data, 1508, 66);
		}
		internal static object GetString354()
		{
			return ((Encoding)encoding).GetString((byte[])data, 354, 70);
		}
		internal static object GetString652()
		{
			return ((Encoding)encoding).GetString((byte[])data, 652, 62);
		}
		internal static object GetString1042()
		{
			return ((Encoding)encoding).GetString((byte[])data, 1042, 60);
		}
		internal static object GetString0()
		{
			return ((Encoding)encoding).GetString((byte[])data, 0, 64);
		}
		internal static object GetString490()
		{
			return ((Encoding)encoding).GetString((byte[])data, 490, 62);
		}
		internal static object GetString796()
		{
			return ((Encoding)encoding).GetString((byte[])data, 796, 66);
		}
		internal static object GetString1182()
		{
			return ((Encoding)encoding).GetString((byte[])data, 1182, 74);
		}
		internal static object GetString1280()
		{
			return ((Encoding)encoding).GetString((byte[])data, 1280, 68);
		}
		internal static object GetString248()
		{
			return ((Encoding)encoding).GetString((byte[])data, 248, 66);
		}
		internal static object GetString590()
		{
			return ((Encoding)encoding).GetString((byte[])data, 590, 62);
		}
		internal static object GetString960()
		{
			return ((Encoding)encoding).GetString((byte[])data, 960, 62);
		}
		internal static object GetString1348()
		{
			return ((Encoding)encoding).GetString((byte[])data, 1348, 72);
		}
		internal static object GetString174()
		{
			return ((Encoding)encoding).GetString((byte[])data, 174, 74);
		}
		internal static object GetString424()
		{
			return ((Encoding)encoding).GetString((byte[])data, 424, 66);
		}
		internal static object GetString714()
		{
			return ((Encoding)encoding).GetString((byte[])data, 714, 66);
		}
		internal static object GetString1102()
		{
			return ((Encoding)encoding).GetString((byte[])data, 1102, 64);
		}
		internal static object GetString1448()
		{
			return ((Encoding)encoding).GetString((byte[])data, 1448, 60);
		}
		internal static object GetString64()
		{
			return ((Encoding)encoding).GetString((byte[])data, 64, 64);
		}
		internal static object GetString780()
		{
			return ((Encoding)encoding).GetString((byte[])data, 780, 16);
		}
		internal static object GetString862()
		{
			return ((Encoding)encoding).GetString((byte[])data, 862, 20);
		}
		/// <summary>
		/// Same start as GetString338 but half the bytes, so it returns the first four of that
		/// getter's eight characters.
		/// </summary>
		internal static object GetShortString338()
		{
			return ((Encoding)encoding).GetString((byte[])data, 338, 8);
		}
		internal static object GetString338()
		{
			return ((Encoding)encoding).GetString((byte[])data, 338, 16);
		}
		/// <summary>
		/// Runs once before the first getter call, so every getter sees the decoded buffer and the
		/// encoding already assigned.
		/// </summary>
		static ResourceStrings()
		{
			// The literal is reversed in place and unpacked by position, so editing any byte
			// shifts or corrupts both the packed layout and the XOR step.
			data = Decrypt(new byte[]
			{
				52, 57, 30, 50, 30, 110, 28, 119, 2, 118, 2, 55, 22, 129, 91, 11, 65, 2, 117, 24,
				16, 225, 0, 61, 10, 21, 25, 63, 2, 118, 2, 199, 74, 20, 33, 45, 128, 1, 162, 42,
				108, 7, 99, 25, 101, 12, 116, 59, 91, 103, 94, 100, 94, 18, 108, 0, 46, 88, 51, 91,
				48, 64, 1, 96, 114, 116, 46, 59, 17, 242, 114, 128, 0, 0, 0, 41, 61, 35, 101, 45,
				116, 120, 81, 110, 28, 127, 64, 34, 82, 18, 89, 52, 36, 132, 42, 163, 95, 249, 101, 78,
				61, 19, 117, 92, 108, 85, 128, 0, 0, 0, 52, 19, 126, 20, 30, 95, 83, 137, 56, 239,
				11, 94, 69, 20, 85, 106, 94, 13, 117, 84, 114, 13, 108, 67, 32, 2, 117, 22, 108, 7,
				99, 128, 0, 0, 0, 4, 101, 58, 116, 22, 107, 2, 110, 79, 110, 16, 108, 2, 46, 113,
				51, 36, 0, 44, 1, 115, 16, 52, 69, 18, 68, 34, 61, 132, 110, 185, 128, 0, 0, 0,
				85, 231, 116, 82, 97, 17, 44, 16, 112, 14, 98, 76, 57, 71, 91, 11, 6, 221, 52, 241,
				2, 68, 13, 8, 69, 59, 92, 70, 52, 19, 46, 128, 0, 0, 0, 94, 46, 94, 44, 73,
				99, 1, 108, 21, 117, 30, 101, 84, 110, 17, 117, 26, 114, 4, 108, 122, 32, 20, 117, 1,
				108, 37, 99, 14, 101, 20, 128, 0, 0, 0, 116, 14, 107, 43, 110, 77, 110, 0, 108, 3,
				46, 70, 51, 105, 48, 36, 1, 46, 16, 60, 69, 59, 68, 11, 66, 50, 114, 143, 54, 162,
				68, 128, 0, 0, 0, 224, 97, 76, 44, 93, 112, 69, 98, 23, 105, 67, 59, 65, 73, 26,
				16, 194, 62, 244, 90, 68, 69, 10, 92, 121, 4, 91, 46, 16, 46, 92, 128, 0, 0, 0,
				44, 69, 99, 1, 108, 61, 117, 0, 101, 88, 110, 17, 117, 21, 114, 54, 108, 71, 32, 19,
				117, 7, 108, 1, 99, 40, 101, 13, 116, 28, 107, 128, 0, 0, 0, 12, 110, 113, 110, 1,
				108, 9, 46, 90, 51, 99, 48, 36, 1, 46, 16, 60, 69, 59, 68, 11, 66, 50, 114, 143,
				54, 162, 68, 224, 97, 76, 128, 0, 0, 0, 44, 93, 112, 69, 98, 23, 105, 67, 59, 65,
				73, 26, 16, 194, 62, 244, 90, 68, 69, 10, 92, 121, 4, 91, 46, 16, 46, 95, 44, 71,
				99, 128, 0, 0, 0, 28, 108, 39, 117, 0, 101, 82, 110, 23, 117, 6, 114, 36, 108, 38,
				16, 114, 69, 61, 92, 62, 83, 21, 85, 46, 59, 142, 56, 178, 94, 175, 128, 0, 0, 0,
				110, 85, 108, 17, 46, 4, 51, 85, 48, 14, 97, 8, 16, 13, 10, 197, 47, 239, 21, 79,
				13, 8, 85, 34, 68, 26, 97, 76, 44, 78, 112, 128, 0, 0, 0, 26, 98, 47, 105, 12,
				107, 8, 121, 17, 111, 57, 101, 10, 61, 28, 117, 3, 108, 77, 52, 86, 46, 98, 46, 69,
				44, 69, 99, 27, 108, 57, 128, 0, 0, 0, 117, 120, 85, 63, 94, 58, 69, 35, 66, 31,
				92, 123, 111, 145, 38, 181, 92, 251, 99, 75, 101, 4, 116, 95, 107, 30, 110, 29, 62, 81,
				92, 128, 0, 0, 0, 2, 81, 157, 104, 180, 87, 4, 1, 74, 16, 52, 69, 4, 116, 85,
				114, 0, 12, 169, 0, 14, 17, 9, 44, 72, 112, 22, 98, 63, 0, 90, 2, 199, 14, 101,
				29, 128, 0, 40, 8, 116, 0, 107, 40, 94, 63, 94, 44, 92, 11, 69, 87, 125, 35, 0,
				98, 99, 59, 123, 52, 16, 235, 116, 57, 114, 40, 61, 54, 101, 17, 11, 65, 128, 0, 0,
				1, 3, 44, 67, 112, 16, 98, 62, 105, 2, 107, 0, 121, 6, 111, 42, 101, 100, 4, 57,
				51, 92, 121, 4, 77, 30, 103, 97, 208, 127, 247, 83, 231, 128, 0, 32, 0, 108, 84, 117,
				15, 101, 13, 110, 30, 117, 84, 34, 69, 92, 66, 95, 217, 46, 248, 11, 67, 83, 13, 85,
				46, 68, 7, 107, 69, 110, 80, 110, 128, 0, 0, 0, 16, 108, 24, 46, 125, 51, 92, 11,
				65, 88, 32, 15, 5, 161, 51, 8, 113, 29, 240, 62, 97, 13, 44, 69, 112, 7, 98, 45,
				105, 105, 91, 103, 73, 43, 128, 138, 128, 0, 95, 60, 85, 16, 13, 57, 58, 141, 63, 249,
				4, 161, 46, 16, 46, 76, 44, 16, 99, 14, 108, 84, 37, 86, 85, 83, 17, 204, 46, 238,
				21, 128, 0, 0, 0, 75, 92, 74, 16, 39, 69, 10, 108, 73, 99, 25, 101, 28, 116, 27,
				107, 4, 110, 106, 110, 30, 108, 15, 46, 81, 51, 70, 48, 109, 49, 38, 128, 0, 0, 0,
				16, 97, 69, 51, 68, 34, 66, 27, 13, 57, 42, 148, 39, 165, 81, 254, 44, 0, 112, 8,
				98, 92, 105, 24, 107, 69, 41, 80, 95, 5, 26, 128, 0, 0, 0, 199, 102, 244, 18, 70,
				92, 72, 4, 100, 30, 88, 46, 17, 44, 68, 99, 16, 108, 17, 117, 2, 101, 110, 110, 11,
				117, 21, 114, 39, 108, 38, 128, 0, 0, 0, 16, 114, 69, 61, 92, 62, 83, 21, 85, 46,
				59, 142, 56, 178, 135, 6, 108, 17, 46, 4, 51, 85, 48, 14, 97, 8, 16, 13, 10, 197,
				47, 239, 128, 1, 0, 0, 21, 79, 13, 8, 85, 34, 68, 26, 97, 76, 7, 9, 20, 98,
				42, 105, 10, 107, 17, 121, 26, 1, 105, 56, 13, 108, 69, 53, 92, 73, 4, 207, 30, 128,
				16, 4, 0, 217, 30, 153, 28, 76, 83, 46, 11, 107, 59, 250, 101, 73, 110, 22, 117, 29,
				114, 45, 108, 73, 32, 6, 117, 11, 108, 27, 99, 47, 101, 115, 128, 0, 0, 0, 68, 109,
				91, 58, 94, 106, 94, 11, 92, 59, 97, 213, 96, 249, 0, 188, 49, 12, 32, 30, 117, 92,
				116, 14, 114, 69, 109, 74, 85, 27, 11, 128, 0, 0, 0, 219, 58, 246, 75, 10, 64, 19,
				4, 57, 11, 107, 69, 121, 25, 111, 14, 101, 26, 61, 39, 5, 161, 74, 52, 92, 46, 125,
				46, 59, 28, 34, 83, 42, 128, 128, 8, 0, 92, 35, 69, 12, 85, 106, 33, 132, 38, 163,
				66, 243, 108, 12, 32, 13, 117, 82, 108, 18, 99, 75, 53, 93, 68, 1, 20, 204, 53, 167,
				9, 128, 0, 0, 0, 95, 92, 10, 30, 99, 3, 70, 48, 14, 49, 66, 32, 4, 117, 5,
				116, 38, 114, 23, 1, 105, 1, 116, 30, 97, 5, 44, 102, 90, 22, 73, 10, 95, 128, 0,
				8, 8, 60, 42, 143, 110, 185, 69, 254, 108, 14, 52, 78, 46, 0, 46, 74, 44, 0, 51,
				81, 92, 26, 10, 219, 62, 167, 9, 79, 69, 18, 66, 54, 128, 0, 0, 0, 92, 68, 32,
				80, 117, 12, 108, 6, 99, 2, 101, 13, 116, 12, 107, 0, 110, 79, 110, 28, 108, 40, 46,
				70, 51, 71, 48, 111, 49, 73, 32, 128, 0, 0, 0, 14, 4, 57, 59, 114, 4, 61, 11,
				101, 7, 116, 51, 97, 14, 44, 69, 112, 34, 98, 9, 105, 14, 107, 4, 121, 58, 111, 27,
				101, 27, 61, 1, 160, 0, 0, 0, 117, 30, 108, 105, 52, 57, 30, 50, 30, 110, 28, 119,
				83, 11, 92, 35, 58, 147, 54, 234, 94, 247, 117, 84, 114, 28, 108, 28, 32, 11, 117, 128,
				0, 0, 0, 66, 60, 77, 83, 5, 26, 208, 47, 245, 12, 79, 94, 91, 94, 34, 92, 4,
				46, 20, 1, 105, 88, 49, 69, 32, 17, 117, 40, 116, 28, 114, 17, 128, 0, 8, 0, 61,
				0, 101, 16, 116, 36, 97, 102, 28, 34, 64, 42, 82, 59, 89, 29, 91, 50, 54, 149, 60,
				188, 85, 252, 61, 78, 117, 17, 108, 30, 52, 128, 0, 0, 0, 72, 46, 16, 126, 21, 28,
				78, 28, 220, 55, 238, 18, 88, 85, 91, 94, 50, 69, 28, 114, 65, 108, 64, 32, 31, 117,
				16, 108, 29, 99, 5, 128, 0, 0, 0, 101, 22, 116, 44, 107, 14, 110, 94, 110, 20, 108,
				14, 46, 64, 51, 75, 48, 125, 49, 92, 32, 22, 117, 3, 116, 7, 114, 34, 1, 105, 26,
				116, 128, 0, 0, 4, 0, 97, 24, 44, 78, 112, 26, 98, 47, 105, 7, 107, 23, 121, 27,
				111, 8, 101, 11, 61, 60, 117, 9, 108, 88, 52, 90, 46, 66, 46, 117, 128, 0, 0, 0,
				28, 100, 83, 32, 34, 127, 69, 20, 85, 106, 60, 197, 250, 137, 66, 243, 60, 8, 64, 87,
				41, 60, 92, 15, 83, 60, 52, 131, 68, 28, 63, 128, 0, 0, 0, 25, 94, 175, 110, 85,
				108, 69, 46, 28, 51, 93, 48, 75, 49, 89, 32, 15, 117, 13, 116, 35, 114, 9, 61, 2,
				101, 52, 116, 22, 97, 8, 128, 0, 0, 0, 44, 97, 112, 127, 82, 110, 89, 60, 91, 50,
				48, 126, 48, 87, 79, 225, 83, 215, 48, 146, 104, 125, 0, 48, 0, 123, 0, 32, 80, 36,
				48, 128, 0, 4, 0, 110, 127, 169, 91, 154, 103, 42, 48, 102, 48, 87, 48, 104, 0, 32,
				0, 109, 24, 116, 0, 73, 0, 101, 0, 118, 0, 105, 0, 114, 0, 68, 128, 0, 32, 0,
				0, 0, 0, 14, 0, 0, 0, 14, 3, 10, 184, 5, 43, 70, 47, 89, 163, 65, 41, 84,
				174, 115, 142, 107, 131, 126, 106, 115, 214, 11, 115, 247, 137, 142, 0, 221, 99, 187, 255, 255,
				229, 248, 10, 251, 176, 70, 197, 21, 149, 96, 141, 1, 26, 114, 157, 1, 113, 164, 193, 96,
				56, 183, 218, 235, 6, 104, 75, 241, 92, 196, 185
			});
			encoding = Encoding.Unicode;
		}
        private static object Decrypt(object source)
		{
			// This size matches the length Unpack and Decompress always write and the end of the
			// last getter range.
			byte[] output = new byte[1574];
			// Reverses the caller's array in place, so Unpack reads the packed layout starting
			// from what was the end of the literal.
			Array.Reverse((Array)source);
			Unpack((byte[])source, output);
			// The lowercased full name includes name, version, culture and public key token, so
			// changing any of them changes every decoded byte from index 56 on.
			byte[] key = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().FullName.ToLower());
			// Assumes the name is at least 30 bytes long; a 60-byte name gives keyOffset 30.
			byte keyOffset = (byte)(key.Length - 30);
			Array.Reverse((Array)key);
			// Bytes 0 to 55 keep their unpacked values, so GetString18 is unaffected by the key
			// while GetString0 has its last eight bytes, 56 to 63, XORed.
			for (int i = 56; i < output.Length; i++)
			{
				// ~keyOffset is -(keyOffset + 1), and C# % takes the sign of the dividend, so the
				// index is i mod (keyOffset + 1), from 0 to keyOffset; with keyOffset 30, byte 100
				// uses key[100 % 31] = key[7].
				output[i] = (byte)(output[i] ^ key[i % ~keyOffset]);
			}
			return output;
		}
		/// <summary>
		/// Little-endian read of count bytes, 1 to 4, at offset; any other count yields 0. Bytes
		/// 0x34, 0x12 with count 2 give 0x1234.
		/// </summary>
		private static uint ReadUInt32(object buffer, int offset, int count)
		{
			switch (count)
			{
			case 1:
				return (uint)((byte[])buffer)[offset];
			case 2:
				return (uint)((byte[])buffer)[offset] + ((uint)((byte[])buffer)[offset + 1] << 8);
			case 3:
				return (uint)((byte[])buffer)[offset] + ((uint)((byte[])buffer)[offset + 1] << 8) + ((uint)((byte[])buffer)[offset + 2] << 16);
			case 4:
				return (uint)((byte[])buffer)[offset] + ((uint)((byte[])buffer)[offset + 1] << 8) + ((uint)((byte[])buffer)[offset + 2] << 16) + ((uint)((byte[])buffer)[offset + 3] << 24);
			}
			return 0u;
		}
		/// <summary>
		/// Copies forward one byte at a time, so an overlapping copy from Decompress repeats a
		/// pattern: distance 1 and count 5 write the previous byte five times.
		/// </summary>
		private static void CopyBytes(object source, int sourceIndex, object target, int targetIndex, int count)
		{
			for (int i = 0; i < count; i++)
			{
				((byte[])target)[targetIndex + i] = ((byte[])source)[sourceIndex + i];
			}
		}
		/// <summary>
		/// Expands a back-reference stream into exactly 1574 bytes at targetIndex; a 32-bit control
		/// word supplies one bit per token, 1 for a back-reference or fill and 0 for a literal
		/// byte.
		/// </summary>
		private static void Decompress(byte[] source, int sourceIndex, byte[] target, int targetIndex)
		{
			int src = sourceIndex;
			int dst = targetIndex;
			int end = targetIndex + 1574;
			// Literals are written four bytes at a time, so the main loop stops once fewer than
			// four bytes remain and the tail loop finishes byte by byte.
			int limit = end - 3;
			// Starting at 1 marks the control word as exhausted, so the first pass loads one.
			uint flags = 1u;
			// When the output is too short for the main loop, its bytes follow the control word as
			// plain literals.
			if (dst >= limit)
			{
				src += 4;
				while (dst < end)
				{
					target[dst++] = source[src++];
				}
				return;
			}
			while (true)
			{
				// A value of 1 means all token bits of the current word are used; the tail loop's
				// reset to 0x80000000 gives 31 bits before that happens again.
				if (flags == 1u)
				{
					flags = ReadUInt32(source, src, 4);
					src += 4;
				}
				// Peeks at the next four bytes; each branch advances src only by the bytes its
				// token actually uses.
				uint word = ReadUInt32(source, src, 4);
				if ((flags & 1u) == 1u)
				{
					flags >>= 1;
					uint distance;
					// Low bits 00 form a one-byte token with a 6-bit distance and length 3; byte
					// 0x14 gives distance 20 >> 2 = 5.
					if ((word & 3u) == 0u)
					{
						distance = (word & 255u) >> 2;
						CopyBytes(target, dst - (int)distance, target, dst, 3);
						dst += 3;
						src++;
					}
					else
					{
						// Low bits 01 form a two-byte token with a 14-bit distance and length 3.
						if ((word & 2u) == 0u)
						{
							distance = (word & 65535u) >> 2;
							CopyBytes(target, dst - (int)distance, target, dst, 3);
							dst += 3;
							src += 2;
							continue;
						}
						// Low bits 10 form a two-byte token with a 10-bit distance and length 3 to
						// 18 from bits 2-5; 0x010E gives distance 270 >> 6 = 4 and length 3 + 3 =
						// 6, so the copy overlaps and repeats the last four bytes.
						if ((word & 1u) == 0u)
						{
							distance = (word & 65535u) >> 6;
							uint length = (word >> 2 & 15u) + 3u;
							CopyBytes(target, dst - (int)distance, target, dst, (int)length);
							dst += (int)length;
							src += 2;
							continue;
						}
						// Low bits 011 form a three-byte token with a 16-bit distance and length 3
						// to 34 from bits 3-7.
						if ((word & 4u) == 0u)
						{
							distance = (word & 16777215u) >> 8;
							uint length = (word >> 3 & 31u) + 3u;
							CopyBytes(target, dst - (int)distance, target, dst, (int)length);
							dst += (int)length;
							src += 3;
							continue;
						}
						// Low bits 0111 form a four-byte token with a 17-bit distance and length 3
						// to 2050; a zero distance means both values follow as separate 32-bit
						// words instead, using 12 bytes in all.
						if ((word & 8u) == 0u)
						{
							distance = word >> 15;
							uint length;
							if (distance != 0u)
							{
								length = (word >> 4 & 2047u) + 3u;
								src += 4;
							}
							else
							{
								length = ReadUInt32(source, src + 4, 4);
								distance = ReadUInt32(source, src + 8, 4);
								src += 12;
							}
							CopyBytes(target, dst - (int)distance, target, dst, (int)length);
							dst += (int)length;
							continue;
						}
						// Low bits 1111 form a run of one byte value taken from bits 16-23, with
						// its count in bits 4-15, or in a following 32-bit word when those bits
						// are 0.
						byte fillByte = (byte)(word >> 16);
						uint fillLength = word >> 4 & 4095u;
						if (fillLength != 0u)
						{
							src += 3;
						}
						else
						{
							fillLength = ReadUInt32(source, src + 3, 4);
							src += 7;
						}
						for (int i = 0; (long)i < (long)((ulong)fillLength); i++)
						{
							target[dst++] = fillByte;
						}
					}
				}
				else
				{
					// Four bytes are copied at once and only literalCount of them are kept; later
					// writes overwrite the rest.
					CopyBytes(source, src, target, dst, 4);
					// Counts the zero flag bits before the next set bit, capped at 4: low nibble
					// 1000 gives 3 literals and 0000 gives 4; bit 0 is always 0 in this branch, so
					// at least one literal is taken.
					int bits = (int)flags & 15;
					int literalCount = 0;
					if (bits % 2 == 0)
					{
						bits /= 2;
						if (bits % 2 > 0)
						{
							literalCount = 1;
						}
						else
						{
							bits /= 2;
							literalCount = ((bits % 2 <= 0) ? ((bits == 0) ? 4 : 3) : 2);
						}
					}
					dst += literalCount;
					src += literalCount;
					// Each literal taken consumes one flag bit.
					flags >>= literalCount;
					// Stops before a four-byte literal write could run past the end of the output.
					if (dst >= limit)
					{
						break;
					}
				}
			}
			// In the tail every remaining byte is a literal that still consumes a flag bit; when
			// the word runs out, its 4 bytes in the stream are skipped.
			while (dst < end)
			{
				if (flags == 1u)
				{
					src += 4;
					flags = 2147483648u;
				}
				if (1 > targetIndex + 1574 - dst)
				{
					break;
				}
				target[dst++] = source[src++];
				flags >>= 1;
			}
		}
		/// <summary>
		/// Reads a header byte at index 62 of the reversed array: bit 0 selects compressed or
		/// stored data, and bit 1 selects 4-byte or 1-byte size fields, which are skipped rather
		/// than read because the output size is fixed at 1574.
		/// </summary>
		private static int Unpack(byte[] source, byte[] target)
		{
			if ((source[62] & 0) == 0)
			{
				int sizeWidth = (((source[62] & 2) == 2) ? 4 : 1);
				// The flag byte plus two size fields take 3 bytes with 1-byte sizes or 9 with
				// 4-byte sizes, so header byte 3 means compressed data starting at 62 + 9 = 71.
				int headerLength = 2 * sizeWidth + 1;
				if ((source[62] & 1) == 1)
				{
					Decompress(source, 62 + headerLength, target, 0);
				}
				else
				{
					// Stored data: the 1574 bytes follow the header unchanged.
					CopyBytes(source, 62 + headerLength, target, 0, 1574);
				}
				return 1574;
			}
			return 0;
		}
	}
}
