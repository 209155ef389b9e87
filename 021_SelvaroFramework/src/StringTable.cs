/*
 * Supplies the log file names, the directory and entry formats, the timestamp format and the path
 * separator from one embedded byte table. The static constructor reverses the table, unpacks it to
 * 268 bytes and XORs the bytes from index 51 on with the executing assembly's lower-cased full
 * name. Each getter decodes a fixed byte range as UTF-16, so lengths are even byte counts. A
 * different assembly identity can therefore yield different strings.
 */
using System;
using System.Text;
using System.Reflection;

namespace Selvaro.Framework
{
	internal sealed class LogStringTable
	{
		private static readonly object data3;
		private static readonly object encoding;

		/// <summary>
		/// Ranges may overlap: GetPathSeparator reads bytes 48–49, inside GetLogDirectoryFormat's
		/// 42–57.
		/// </summary>
		internal static object GetEntryFormat()
		{
			return ((Encoding)encoding).GetString((byte[])data3, 24, 18);
		}

		internal static object GetTimestampFormat()
		{
			return ((Encoding)encoding).GetString((byte[])data3, 222, 46);
		}

		internal static object GetProcessLogFileName()
		{
			return ((Encoding)encoding).GetString((byte[])data3, 80, 30);
		}

		internal static object GetCommLogFileName()
		{
			return ((Encoding)encoding).GetString((byte[])data3, 110, 24);
		}

		internal static object GetPopLogFileName()
		{
			return ((Encoding)encoding).GetString((byte[])data3, 200, 22);
		}

		internal static object GetSmtpLogFileName()
		{
			return ((Encoding)encoding).GetString((byte[])data3, 134, 24);
		}

		internal static object GetRecvXmlLogFileName()
		{
			return ((Encoding)encoding).GetString((byte[])data3, 180, 20);
		}

		internal static object GetSendXmlLogFileName()
		{
			return ((Encoding)encoding).GetString((byte[])data3, 158, 22);
		}

		internal static object GetXmlLogFileName()
		{
			return ((Encoding)encoding).GetString((byte[])data3, 58, 22);
		}

		internal static object GetUnitCtrLogFileName()
		{
			return ((Encoding)encoding).GetString((byte[])data3, 0, 24);
		}

		internal static object GetLogDirectoryFormat()
		{
			return ((Encoding)encoding).GetString((byte[])data3, 42, 16);
		}

		internal static object GetPathSeparator()
		{
			return ((Encoding)encoding).GetString((byte[])data3, 48, 2);
		}

		static LogStringTable()
		{
			data3 = Decrypt((new byte[]{
				115,20,101,16,32,74,114,75,103,18,110,18,109,93,111,1,216,72,128,0,0,2,101,62,32,100,
				114,69,103,5,110,5,109,72,111,33,111,36,115,93,101,15,32,85,114,28,103,24,110,53,109,63,
				1,177,128,0,0,1,71,115,53,1,249,96,114,58,103,49,110,46,109,55,111,0,111,4,115,10,1,105,
				64,1,33,57,110,23,109,4,111,62,111,5,136,0,10,0,115,31,101,14,32,2,114,9,103,12,1,105,
				3,111,2,111,12,115,33,72,116,114,49,103,79,110,38,109,40,111,32,111,128,16,16,0,54,115,
				34,101,34,32,97,114,54,103,21,110,25,109,19,216,14,115,29,13,138,8,103,12,110,14,109,36,
				111,56,111,49,128,0,136,0,115,38,101,88,32,107,114,42,103,45,110,62,109,52,111,63,111,44,
				115,49,101,57,32,126,114,53,103,53,72,51,111,128,0,0,4,66,111,46,115,61,101,58,32,115,
				114,41,103,44,110,57,109,59,111,11,111,6,115,108,0,92,4,142,48,49,0,123,16,128,0,0,49,
				58,0,32,0,125,0,48,0,123,16,88,0,84,0,46,0,103,0,111,0,76,0,95,0,116,0,105,0,110,0,85,
				128,32,0,0,0,0,0,171,0,0,0,171,3,156,233,172,15,163,165,139,89,35,182,9,251,23,31,21,87
			}));
			encoding = System.Text.Encoding.Unicode;
		}

		private static object Decrypt(object data)
		{
			byte[] result = new byte[268];
			// Reverses the caller's array in place before Unpack reads its header at index 16.
			Array.Reverse((Array)data);
			Unpack((byte[])data, result);
			byte[] key = System.Text.Encoding.UTF8.GetBytes(System.Reflection.Assembly.GetExecutingAssembly().FullName.ToLower());
			// ~keyOffset is the int -(keyOffset + 1), and the C# remainder takes the dividend's
			// sign, so the key index is index % (keyOffset + 1). Example: a 60-byte name gives
			// keyOffset 11, so the index cycles through key[0..11].
			byte keyOffset = (byte)(key.Length - 49);
			for (int index = 51; index < result.Length; index++)
			{
				result[index] = (byte)(result[index] ^ key[(index % ~keyOffset)]);
			}
			return result;
		}

		/// <summary>
		/// Little-endian: bytes 0x34, 0x12 with byteSize 2 give 0x1234; other sizes give 0.
		/// </summary>
		private static uint ReadUInt(object data, int startPos, int byteSize)
		{
			switch (byteSize)
			{
				case 4:
					return ((byte[])data)[startPos] + (((uint)((byte[])data)[startPos + 1]) << 8) + (((uint)((byte[])data)[startPos + 2]) << 16) + (((uint)((byte[])data)[startPos + 3]) << 24);
				case 3:
					return ((byte[])data)[startPos] + (((uint)((byte[])data)[startPos + 1]) << 8) + (((uint)((byte[])data)[startPos + 2]) << 16);
				case 2:
					return ((byte[])data)[startPos] + (((uint)((byte[])data)[startPos + 1]) << 8);
				case 1:
					return ((byte[])data)[startPos];
				default:
					return 0;
			}
		}

		/// <summary>
		/// Copies forward one byte at a time, so an overlapping range repeats: distance 1 with
		/// length 5 writes the previous byte five times.
		/// </summary>
		private static void CopyBytes(object src, int srcIndex, object dst, int dstIndex, int len)
		{
			for (int index = 0; index < len; index++)
			{
				((byte[])dst)[dstIndex + index] = ((byte[])src)[srcIndex + index];
			}
		}

		/// <summary>
		/// Fills 268 bytes from dstIndex. Each bit of a 32-bit flag word, lowest first, marks a
		/// token: 1 means a back reference or fill and 0 means literals. flags == 1 means the word
		/// is used up and the next one is read.
		/// </summary>
		private static void Decompress(byte[] src, int srcIndex, byte[] dst, int dstIndex)
		{
			int srcPos = srcIndex;
			int dstPos = dstIndex;
			int dstEnd = dstIndex + 268;
			int dstLimit = dstEnd - 3;
			uint flags = 1;

			if (dstPos >= dstLimit)
			{
				srcPos += 4;
				while (dstPos < dstEnd)
				{
					dst[dstPos++] = src[srcPos++];
				}
				return;
			}
			while (true)
			{
				if (flags == 1)
				{
					flags = ReadUInt(src, srcPos, 4);
					srcPos += 4;
				}
				uint word = ReadUInt(src, srcPos, 4);
				if ((flags & 1) == 1)
				{
					flags = flags >> 1;
					// Low bits 00: a one-byte token with a 6-bit distance and length 3.
					if ((word & 3) == 0)
					{
						uint distance = (word & 0xFF) >> 2;
						CopyBytes(dst, dstPos - (int)distance, dst, dstPos, 3);
						dstPos += 3;
						srcPos += 1;
					}
					else if ((word & 2) == 0)
					{
						// Low bits 01: two bytes, a 14-bit distance and length 3.
						uint distance = (word & 0xFFFF) >> 2;
						CopyBytes(dst, dstPos - (int)distance, dst, dstPos, 3);
						dstPos += 3;
						srcPos += 2;
					}
					else if ((word & 1) == 0)
					{
						// Low bits 10: two bytes, length from bits 2–5 plus 3, distance from bits
						// 6–15.
						uint distance = (word & 0xFFFF) >> 6;
						uint length = ((word >> 2) & 0xF) + 3;
						CopyBytes(dst, dstPos - (int)distance, dst, dstPos, (int)length);
						dstPos += (int)length;
						srcPos += 2;
					}
					else if ((word & 4) == 0)
					{
						// Low bits 011: three bytes, length from bits 3–7 plus 3, distance from
						// bits 8–23.
						uint distance = (word & 0xFFFFFF) >> 8;
						uint length = ((word >> 3) & 0x1F) + 3;
						CopyBytes(dst, dstPos - (int)distance, dst, dstPos, (int)length);
						dstPos += (int)length;
						srcPos += 3;
					}
					else if ((word & 8) == 0)
					{
						// Low bits 0111: four bytes, distance from bits 15–31, length from bits
						// 4–14 plus 3. A zero distance instead reads a 32-bit length and distance
						// in a 12-byte token.
						uint distance = word >> 15;
						uint length;
						if (distance != 0)
						{
							length = ((word >> 4) & 0x7FF) + 3;
							srcPos += 4;
						}
						else
						{
							length = ReadUInt(src, srcPos + 4, 4);
							distance = ReadUInt(src, srcPos + 8, 4);
							srcPos += 12;
						}
						CopyBytes(dst, dstPos - (int)distance, dst, dstPos, (int)length);
						dstPos += (int)length;
					}
					else
					{
						// Low bits 1111: a run of the byte in bits 16–23, with its length in bits
						// 4–15 of a three-byte token, or, if that is zero, a 32-bit length in a
						// seven-byte token.
						byte fillValue = (byte)(word >> 16);
						uint length = (word >> 4) & 0xFFF;
						if (length != 0)
						{
							srcPos += 3;
						}
						else
						{
							length = ReadUInt(src, srcPos + 3, 4);
							srcPos += 7;
						}
						for (int index = 0; index < (long)length; index++)
						{
							dst[dstPos++] = fillValue;
						}
					}
				}
				else
				{
					// Four bytes are copied ahead, but only literalCount of them are kept and the
					// next token overwrites the rest. literalCount is the number of trailing zero
					// bits among the low four flag bits, capped at 4. Example: flags ending 0100
					// give 2.
					CopyBytes(src, srcPos, dst, dstPos, 4);
					int literalBits = (int)flags & 15;
					int literalCount = 0;
					if (literalBits % 2 == 0)
					{
						literalBits /= 2;
						if (literalBits % 2 > 0)
						{
							literalCount = 1;
						}
						else
						{
							literalBits /= 2;
							literalCount = ((literalBits % 2) > 0) ? 2 : ((literalBits == 0) ? 4 : 3);
						}
					}
					dstPos += literalCount;
					srcPos += literalCount;
					flags >>= literalCount;
					// At most the last three output bytes are left to the tail loop.
					if (dstPos >= dstLimit)
					{
						break;
					}
				}
			}
			while (dstPos < dstEnd)
			{
				if (flags == 1)
				{
					srcPos += 4;
					flags = 0x80000000;
				}
				if (1 > (dstIndex + 268 - dstPos))
				{
					return;
				}
				dst[dstPos++] = src[srcPos++];
				flags = flags >> 1;
			}
		}

		private static int Unpack(byte[] data, byte[] back)
		{
			if ((data[16] & 0) == 0)
			{
				// In the header byte, bit 1 picks 4- or 1-byte units, making the header 9 or 3
				// bytes, and bit 0 picks Decompress over a raw 268-byte copy.
				int headerUnit = ((data[16] & 2) == 2) ? 4 : 1;
				int headerSize = (2 * headerUnit) + 1;
				if ((data[16] & 1) == 1)
				{
					Decompress(data, 16 + headerSize, back, 0);
				}
				else
				{
					CopyBytes(data, 16 + headerSize, back, 0, 268);
				}
				return 268;
			}
			return 0;
		}
	}
}
