/*
 * Decodes a table of text once, when the type is first used, from an embedded byte literal, and
 * hands out fixed slices of it as strings. The static constructor reverses the literal and reads
 * its header. It then copies or expands the data with a back-reference decoder into a 1112-byte
 * buffer, and XORs most of that buffer with bytes taken from the running assembly's lowercased
 * full name. Each reader decodes one fixed offset and length of the shared buffer, so the text it
 * returns depends on the assembly's name.
 */
namespace Selvaro.Framework.CommunicationEngine.Platform
{
	using System;
	using System.Reflection;
	using System.Text;

	internal sealed class StringResources
	{
		/// <summary>
		/// Holds the decoded 1112-byte buffer as a byte[] typed as object, so each reader casts it
		/// back before slicing.
		/// </summary>
		private static readonly object Data;

		/// <summary>
		/// Set to Encoding.Unicode, so each slice is read as UTF-16 little-endian: every byte
		/// length below is even and yields half as many characters, e.g. 22 bytes give 11
		/// characters.
		/// </summary>
		private static readonly object TextEncoding;

		/// <summary>
		/// Every reader works the same way: it decodes the bytes at the offset and count given in
		/// its name. Some ranges overlap, e.g. 0..230 contains 6..30 and 202..226, and 640..662
		/// contains 640..654. The highest range, 1090 plus 22, ends exactly at the buffer's
		/// 1112-byte length.
		/// </summary>
		internal static object ReadText762Of22()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 762, 22);
		}

		internal static object ReadText572Of30()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 572, 30);
		}

		internal static object ReadText978Of38()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 978, 38);
		}

		internal static object ReadText1088Of2()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 1088, 2);
		}

		internal static object ReadText856Of32()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 856, 32);
		}

		internal static object ReadText662Of32()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 662, 32);
		}

		internal static object ReadText726Of16()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 726, 16);
		}

		internal static object ReadText646Of2()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 646, 2);
		}

		internal static object ReadText902Of76()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 902, 76);
		}

		internal static object ReadText640Of14()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 640, 14);
		}

		internal static object ReadText888Of14()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 888, 14);
		}

		internal static object ReadText602Of32()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 602, 32);
		}

		internal static object ReadText418Of72()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 418, 72);
		}

		internal static object ReadText230Of188()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 230, 188);
		}

		internal static object ReadText236Of20()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 236, 20);
		}

		internal static object ReadText742Of20()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 742, 20);
		}

		internal static object ReadText634Of6()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 634, 6);
		}

		internal static object ReadText694Of32()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 694, 32);
		}

		internal static object ReadText640Of22()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 640, 22);
		}

		internal static object ReadText1090Of22()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 1090, 22);
		}

		internal static object ReadText202Of24()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 202, 24);
		}

		internal static object ReadText562Of10()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 562, 10);
		}

		internal static object ReadText0Of230()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 0, 230);
		}

		internal static object ReadText6Of24()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 6, 24);
		}

		internal static object ReadText1016Of72()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 1016, 72);
		}

		internal static object ReadText490Of72()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 490, 72);
		}

		internal static object ReadText784Of72()
		{
			return ((Encoding)TextEncoding).GetString((byte[])Data, 784, 72);
		}

		/// <summary>
		/// Runs once before any reader, so both fields are set by the time a slice is taken.
		/// </summary>
		static StringResources()
		{
			// The array literal is a fresh object, so Decrypt may reverse it in place without
			// touching any other data.
			Data = Decrypt(new byte[]
			{
				108, 9, 32, 14, 117, 13, 116, 27, 114, 0,
				61, 9, 101, 27, 116, 19, 97, 4, 44, 67,
				112, 88, 98, 108, 105, 85, 107, 86, 121, 77,
				111, 8, 101, 95, 61, 94, 117, 8, 108, 17,
				99, 23, 108, 66, 117, 69, 101, 9, 110, 72,
				117, 22, 114, 86, 108, 30, 32, 17, 117, 79,
				108, 15, 99, 82, 101, 76, 116, 91, 107, 72,
				110, 8, 110, 65, 108, 9, 32, 85, 117, 65,
				116, 66, 114, 83, 61, 93, 101, 70, 116, 74,
				97, 13, 44, 67, 112, 64, 98, 0, 105, 15,
				107, 1, 121, 90, 111, 5, 101, 7, 61, 15,
				117, 33, 108, 75, 99, 7, 108, 27, 117, 5,
				101, 88, 110, 8, 117, 21, 114, 19, 108, 106,
				32, 95, 117, 76, 108, 73, 99, 92, 101, 77,
				116, 92, 107, 82, 110, 88, 110, 69, 108, 88,
				32, 83, 117, 85, 116, 64, 114, 0, 61, 87,
				101, 88, 116, 23, 97, 8, 44, 24, 112, 20,
				98, 65, 105, 86, 107, 80, 121, 64, 111, 95,
				101, 67, 61, 10, 117, 14, 108, 69, 99, 16,
				108, 89, 117, 75, 101, 5, 110, 0, 117, 69,
				114, 86, 108, 21, 32, 22, 117, 86, 108, 73,
				99, 14, 101, 13, 116, 10, 107, 9, 110, 88,
				110, 17, 108, 65, 32, 27, 117, 9, 116, 17,
				114, 11, 61, 7, 101, 16, 116, 7, 97, 0,
				44, 65, 112, 3, 98, 15, 105, 2, 107, 17,
				121, 17, 111, 24, 101, 67, 61, 12, 117, 9,
				108, 25, 99, 17, 108, 16, 117, 70, 101, 10,
				110, 93, 117, 69, 114, 85, 108, 74, 32, 70,
				117, 79, 108, 11, 99, 88, 101, 75, 116, 86,
				107, 72, 110, 94, 110, 16, 108, 91, 32, 87,
				117, 65, 116, 69, 114, 80, 61, 10, 101, 20,
				116, 95, 97, 92, 44, 67, 112, 23, 98, 90,
				105, 90, 107, 92, 121, 66, 111, 82, 101, 9,
				61, 0, 117, 5, 108, 86, 99, 20, 108, 39,
				117, 0, 101, 88, 110, 18, 117, 27, 114, 49,
				108, 73, 32, 6, 117, 11, 108, 29, 99, 8,
				101, 24, 116, 27, 107, 0, 110, 78, 110, 88,
				108, 11, 32, 5, 117, 15, 116, 7, 114, 0,
				61, 25, 101, 26, 116, 2, 97, 9, 44, 77,
				112, 16, 98, 4, 105, 0, 107, 22, 121, 17,
				111, 29, 101, 7, 61, 26, 117, 15, 108, 65,
				99, 1, 108, 17, 117, 21, 101, 16, 110, 29,
				117, 17, 114, 5, 108, 66, 32, 25, 117, 7,
				108, 28, 99, 7, 101, 24, 116, 25, 107, 6,
				110, 89, 110, 1, 108, 9, 32, 16, 117, 65,
				116, 8, 114, 87, 61, 21, 101, 85, 116, 15,
				97, 93, 44, 91, 112, 85, 98, 17, 105, 83,
				107, 30, 121, 9, 111, 91, 101, 21, 61, 11,
				117, 1, 108, 69, 99, 29, 108, 23, 117, 1,
				101, 88, 110, 17, 117, 21, 114, 2, 108, 69,
				32, 28, 117, 18, 108, 28, 99, 15, 101, 84,
				116, 43, 107, 44, 110, 104, 110, 50, 108, 11,
				32, 13, 117, 5, 116, 1, 114, 17, 61, 11,
				101, 38, 116, 0, 97, 9, 44, 83, 112, 32,
				98, 24, 105, 16, 107, 12, 121, 24, 111, 70,
				101, 94, 61, 86, 117, 94, 108, 22, 99, 77,
				108, 71, 117, 75, 101, 15, 110, 92, 117, 18,
				114, 81, 108, 25, 32, 93, 117, 84, 108, 95,
				99, 94, 101, 27, 116, 66, 107, 0, 110, 14,
				110, 16, 108, 88, 32, 78, 117, 15, 116, 76,
				114, 1, 61, 10, 101, 88, 116, 65, 97, 13,
				44, 70, 112, 16, 98, 84, 105, 87, 107, 83,
				121, 67, 111, 14, 101, 92, 61, 8, 117, 8,
				108, 16, 99, 67, 108, 70, 117, 16, 101, 95,
				110, 80, 117, 18, 114, 7, 108, 1, 32, 69,
				117, 90, 108, 95, 99, 82, 101, 84, 116, 95,
				107, 3, 110, 12, 110, 65, 108, 65, 32, 87,
				117, 85, 116, 67, 114, 3, 61, 67, 101, 71,
				116, 64, 97, 94, 44, 20, 112, 23, 98, 93,
				105, 91, 107, 86, 121, 93, 111, 22, 101, 92,
				61, 95, 117, 23, 108, 125, 99, 19, 108, 89,
				117, 19, 101, 123, 110, 72, 117, 53, 114, 88,
				108, 1, 32, 64, 117, 57, 108, 68, 99, 55,
				101, 4, 116, 91, 107, 30, 110, 96, 110, 19,
				108, 65, 32, 2, 117, 42, 116, 88, 114, 36,
				61, 87, 101, 88, 116, 66, 97, 55, 44, 13,
				112, 41, 98, 17, 105, 87, 107, 30, 121, 41,
				111, 13, 101, 67, 61, 15, 117, 42, 108, 13,
				99, 52, 108, 77, 117, 95, 101, 13, 110, 62,
				117, 89, 114, 61, 108, 81, 32, 68, 117, 25,
				108, 52, 99, 13, 101, 84, 116, 14, 107, 35,
				110, 16, 110, 52, 108, 85, 32, 78, 117, 92,
				116, 46, 114, 72, 61, 50, 101, 8, 116, 74,
				97, 23, 44, 125, 112, 19, 98, 65, 105, 2,
				107, 35, 121, 89, 111, 42, 101, 87, 61, 67,
				117, 92, 108, 123, 99, 75, 108, 16, 117, 27,
				101, 72, 110, 2, 117, 17, 114, 23, 108, 69,
				32, 4, 117, 1, 108, 8, 99, 87, 101, 70,
				116, 71, 107, 76, 110, 97, 110, 50, 108, 42,
				32, 32, 117, 59, 116, 37, 114, 58, 61, 58,
				101, 48, 116, 60, 97, 56, 44, 110, 112, 56,
				98, 68, 105, 63, 107, 78, 121, 7, 111, 55,
				101, 71, 61, 19, 117, 94, 108, 17, 99, 14,
				108, 41, 117, 20, 101, 16, 110, 4, 117, 50,
				114, 76, 108, 109, 32, 73, 117, 79, 108, 89,
				99, 48, 101, 84, 116, 51, 107, 24, 110, 9,
				110, 14, 108, 49, 32, 5, 117, 65, 116, 20,
				114, 35, 61, 67, 101, 52, 116, 75, 97, 65,
				44, 16, 112, 46, 98, 65, 105, 63, 107, 24,
				121, 64, 111, 16, 101, 51, 61, 8, 117, 65,
				108, 65, 99, 51, 108, 89, 117, 51, 101, 4,
				110, 72, 117, 68, 114, 58, 108, 1, 32, 44,
				117, 31, 108, 93, 99, 16, 101, 36, 116, 9,
				107, 72, 110, 92, 110, 51, 108, 65, 32, 34,
				117, 85, 116, 88, 114, 85, 61, 53, 101, 88,
				116, 46, 97, 17, 44, 24, 112, 14, 98, 49,
				105, 5, 107, 72, 121, 21, 111, 45, 101, 67,
				61, 47, 117, 85, 108, 13, 99, 69, 0, 91,
				0, 62, 0, 100, 0, 105, 0, 117, 0, 103,
				0, 103, 0, 102, 0, 99, 0, 119, 0, 112,
				0, 116, 0, 110, 0, 109, 0, 60, 0, 63,
				0, 40, 0, 0, 0, 223, 0, 0, 0, 223,
				2, 59, 1, 243, 234, 74, 214, 142, 44, 54,
				215, 22, 215, 207, 222, 245, 238, 73, 160, 99,
				98, 190
			});
			TextEncoding = Encoding.Unicode;
		}

		/// <summary>
		/// Reverses the packed bytes, unpacks them into the 1112-byte text, then XORs each byte
		/// from index 34 up with a reversed UTF-8 key made from the assembly's lowercased full
		/// name. The first 34 bytes are left as unpacked.
		/// </summary>
		private static object Decrypt(object packed)
		{
			byte[] text = new byte[1112];
			Array.Reverse((Array)packed);
			Unpack((byte[])packed, text);
			byte[] key = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().FullName.ToLower());
			// ~keyLength equals -(keyLength + 1), and C# remainder takes the sign of the dividend,
			// so index % ~keyLength cycles over 0..keyLength. For example, a 60-byte name gives
			// keyLength 29 and divisor -30, so index 34 uses key[4].
			byte keyLength = (byte)(key.Length - 31);
			Array.Reverse((Array)key);
			for (int index = 34; index < text.Length; index++)
			{
				text[index] = (byte)(text[index] ^ key[index % ~keyLength]);
			}
			return text;
		}

		/// <summary>
		/// Assembles a little-endian unsigned value from 1 to 4 bytes at index; any other count
		/// gives 0. For example, bytes 0x34, 0x12 with count 2 give 0x1234.
		/// </summary>
		private static uint ReadUInt(object buffer, int index, int count)
		{
			uint result;
			switch (count)
			{
			case 1:
				result = (uint)((byte[])buffer)[index];
				break;
			case 2:
				result = (uint)((ulong)((byte[])buffer)[index] + (ulong)((ulong)((uint)((byte[])buffer)[index + 1]) << 8));
				break;
			case 3:
				result = (uint)((ulong)((byte[])buffer)[index] + (ulong)((ulong)((uint)((byte[])buffer)[index + 1]) << 8) + (ulong)((ulong)((uint)((byte[])buffer)[index + 2]) << 16));
				break;
			case 4:
				result = (uint)((ulong)((byte[])buffer)[index] + (ulong)((ulong)((uint)((byte[])buffer)[index + 1]) << 8) + (ulong)((ulong)((uint)((byte[])buffer)[index + 2]) << 16) + (ulong)((ulong)((uint)((byte[])buffer)[index + 3]) << 24));
				break;
			default:
				result = 0u;
				break;
			}
			return result;
		}

		/// <summary>
		/// Copies forward one byte at a time, so when target and source overlap, as in
		/// back-references, bytes written early are reread. With offset 1 and count 5, one byte is
		/// repeated five times.
		/// </summary>
		private static void CopyBytes(object source, int sourceIndex, object target, int targetIndex, int count)
		{
			int index = 0;
			while (index < count)
			{
				((byte[])target)[targetIndex + index] = ((byte[])source)[sourceIndex + index];
				index++;
			}
		}

		/// <summary>
		/// Expands source into exactly 1112 bytes at targetIndex. A 32-bit control word supplies
		/// one flag per item: set means a back-reference token, clear means literal bytes. The
		/// value 1 is a sentinel left after all 32 flags are shifted out, which triggers reading
		/// the next control word. Items are decoded until within 3 bytes of the end, and the tail
		/// is copied byte by byte.
		/// </summary>
		private static void Decompress(byte[] source, int sourceIndex, byte[] target, int targetIndex)
		{
			int src = sourceIndex;
			int dst = targetIndex;
			int end = targetIndex + 1112;
			// The main loop stops at end - 3 because tokens and the 4-byte literal copy can write
			// past the current position.
			int limit = end - 3;
			uint flags = 1u;
			if (dst >= limit)
			{
				src += 4;
				while (dst < end)
				{
					target[dst++] = source[src++];
				}
			}
			else
			{
				for (; ; )
				{
					if (flags == 1u)
					{
						flags = ReadUInt(source, src, 4);
						src += 4;
					}
					// Reads four bytes ahead as the token even when fewer are used; each branch
					// advances src only by the token's real size.
					uint word = ReadUInt(source, src, 4);
					if ((flags & 1u) == 1u)
					{
						flags >>= 1;
						uint offset;
						// Low two bits 00 give a one-byte token: offset in bits 2..7, length 3.
						// For example, 0x14 gives offset 5, copying 3 bytes from dst - 5.
						if ((word & 3u) == 0u)
						{
							offset = ((word & 255u) >> 2);
							CopyBytes(target, dst - (int)offset, target, dst, 3);
							dst += 3;
							src++;
						}
						else if ((word & 2u) == 0u)
						{
							offset = ((word & 65535u) >> 2);
							CopyBytes(target, dst - (int)offset, target, dst, 3);
							dst += 3;
							src += 2;
						}
						else if ((word & 1u) == 0u)
						{
							offset = ((word & 65535u) >> 6);
							uint length = (word >> 2 & 15u) + 3u;
							CopyBytes(target, dst - (int)offset, target, dst, (int)length);
							dst += (int)length;
							src += 2;
						}
						else if ((word & 4u) == 0u)
						{
							offset = ((word & 16777215u) >> 8);
							uint length = (word >> 3 & 31u) + 3u;
							CopyBytes(target, dst - (int)offset, target, dst, (int)length);
							dst += (int)length;
							src += 3;
						}
						else if ((word & 8u) == 0u)
						{
							offset = word >> 15;
							uint length;
							if (offset != 0u)
							{
								length = ((word >> 4 & 2047u) + 3u);
								src += 4;
							}
							else
							{
								length = ReadUInt(source, src + 4, 4);
								offset = ReadUInt(source, src + 8, 4);
								src += 12;
							}
							CopyBytes(target, dst - (int)offset, target, dst, (int)length);
							dst += (int)length;
						}
						else
						{
							byte fill = (byte)(word >> 16);
							uint length = word >> 4 & 4095u;
							if (length != 0u)
							{
								src += 3;
							}
							else
							{
								length = ReadUInt(source, src + 3, 4);
								src += 7;
							}
							for (int index = 0; index < (long)((ulong)length); index++)
							{
								target[dst++] = fill;
							}
						}
					}
					else
					{
						// Copies four literal bytes at once but advances only by the number of
						// consecutive clear flags from bit 0, capped at 4. With low flag bits
						// 1000, step is 3. The extra bytes are overwritten by later items.
						CopyBytes(source, src, target, dst, 4);
						int mask = (int)(flags & 15u);
						int step = 0;
						if (mask % 2 == 0)
						{
							mask >>= 1;
							if (mask % 2 > 0)
							{
								step = 1;
							}
							else
							{
								mask >>= 1;
								step = ((mask % 2 > 0) ? 2 : ((mask == 0) ? 4 : 3));
							}
						}
						dst += step;
						src += step;
						flags >>= step;
						if (dst >= limit)
						{
							break;
						}
					}
				}
				// In the tail, each byte is a literal that consumes one flag. When the sentinel
				// appears, the next control word is skipped and flags reset to the top bit, so the
				// next 31 bytes are copied before another skip.
				while (dst < end)
				{
					if (flags == 1u)
					{
						src += 4;
						flags = 2147483648u;
					}
					if (1 > targetIndex + 1112 - dst)
					{
						return;
					}
					target[dst++] = source[src++];
					flags >>= 1;
				}
			}
		}

		/// <summary>
		/// Reads a header byte at offset 21 of the reversed buffer. Bit 1 selects 4-byte or 1-byte
		/// size fields, and the header spans one flag byte plus two size fields. With width 1 the
		/// data starts at 24; with width 4 it starts at 30. Bit 0 chooses decompression over a
		/// plain copy of 1112 bytes.
		/// </summary>
		private static int Unpack(byte[] packed, byte[] text)
		{
			if ((packed[21] & 0) == 0)
			{
				int sizeWidth = ((packed[21] & 2) == 2) ? 4 : 1;
				int headerLength = 2 * sizeWidth + 1;
				if ((packed[21] & 1) == 1)
				{
					Decompress(packed, 21 + headerLength, text, 0);
				}
				else
				{
					CopyBytes(packed, 21 + headerLength, text, 0, 1112);
				}
				return 1112;
			}
			return 0;
		}
	}
}
