/*
 * Holds a fixed 3092-byte buffer of UTF-16 text and returns slices of it as strings. On first use
 * of the class, the static constructor passes an embedded byte array to Decrypt. Decrypt calls
 * Unpack, which either decompresses or copies the payload that follows a small header into the
 * buffer. Decrypt then XORs every byte from index 16 onward with a key built from the executing
 * assembly's lowercased full name. Each ReadStringAt method decodes one fixed byte range of that
 * shared buffer with Encoding.Unicode, so the text it returns depends on the assembly's identity
 * as well as on the embedded bytes.
 */
using System;
using System.Reflection;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	internal sealed class StringTable
	{
		/// <summary>
		/// The 3092-byte decrypted buffer. The static constructor writes it once, and every reader
		/// casts it back to byte[].
		/// </summary>
		private static readonly object Data;

		/// <summary>
		/// Set to Encoding.Unicode, so two bytes form one char. Every offset and length in the
		/// readers counts bytes, not characters.
		/// </summary>
		private static readonly object TextEncoding;

		// Called by G50FamilyDriver but not in this table: declared, text left out.
		internal static object з() { return null; }

		/// <summary>
		/// This reads bytes 1360 to 1363 and returns a two-character string. Like every reader, its
		/// first call triggers the static constructor, which fills the buffer.
		/// </summary>
		internal static object ReadStringAt1360Len4()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1360, 4);
		}

		internal static object ReadStringAt1356Len4()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1356, 4);
		}

		internal static object ReadStringAt62Len2()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 62, 2);
		}

		/// <summary>
		/// Starts at the same offset as ReadStringAt970Len4, so its result is the first character
		/// of that four-byte string.
		/// </summary>
		internal static object ReadStringAt970Len2()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 970, 2);
		}

		internal static object ReadStringAt2184Len8()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2184, 8);
		}

		internal static object ReadStringAt2132Len4()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2132, 4);
		}

		internal static object ReadStringAt1748Len4()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1748, 4);
		}

		internal static object ReadStringAt1844Len4()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1844, 4);
		}

		/// <summary>
		/// Bytes 1456–1457 fall inside the 1440–1503 range read by ReadStringAt1440Len64, so this
		/// returns that string's character at index 8.
		/// </summary>
		internal static object ReadStringAt1456Len2()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1456, 2);
		}

		internal static object ReadStringAt1752Len10()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1752, 10);
		}

		internal static object ReadStringAt428Len2()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 428, 2);
		}

		internal static object ReadStringAt2192Len26()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2192, 26);
		}

		internal static object ReadStringAt1788Len12()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1788, 12);
		}

		internal static object ReadStringAt418Len10()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 418, 10);
		}

		internal static object ReadStringAt1440Len64()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1440, 64);
		}

		internal static object ReadStringAt120Len8()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 120, 8);
		}

		internal static object ReadStringAt24Len18()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 24, 18);
		}

		/// <summary>
		/// Bytes 1482–1491 also lie inside the 1440–1503 range of ReadStringAt1440Len64, so this
		/// returns that string's characters at indexes 21 to 25.
		/// </summary>
		internal static object ReadStringAt1482Len10()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1482, 10);
		}

		internal static object ReadStringAt2682Len18()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2682, 18);
		}

		internal static object ReadStringAt2236Len18()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2236, 18);
		}

		internal static object ReadStringAt2176Len8()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2176, 8);
		}

		internal static object ReadStringAt312Len2()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 312, 2);
		}

		internal static object ReadStringAt1878Len106()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1878, 106);
		}

		internal static object ReadStringAt42Len14()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 42, 14);
		}

		internal static object ReadStringAt1956Len16()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1956, 16);
		}

		/// <summary>
		/// Bytes 1886–1893 lie inside the 1878–1983 range read by ReadStringAt1878Len106, so both
		/// results contain the same four characters.
		/// </summary>
		internal static object ReadStringAt1886Len8()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1886, 8);
		}

		internal static object ReadStringAt478Len2()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 478, 2);
		}

		internal static object ReadStringAt2036Len20()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2036, 20);
		}

		internal static object ReadStringAt314Len28()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 314, 28);
		}

		internal static object ReadStringAt1762Len26()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1762, 26);
		}

		internal static object ReadStringAt2930Len32()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2930, 32);
		}

		internal static object ReadStringAt22Len2()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 22, 2);
		}

		internal static object ReadStringAt2316Len20()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2316, 20);
		}

		internal static object ReadStringAt64Len16()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 64, 16);
		}

		internal static object ReadStringAt56Len8()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 56, 8);
		}

		internal static object ReadStringAt692Len32()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 692, 32);
		}

		/// <summary>
		/// Ends at byte 723, as ReadStringAt692Len32 does, so that method returns the last 16 of
		/// these 20 characters.
		/// </summary>
		internal static object ReadStringAt684Len40()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 684, 40);
		}

		internal static object ReadStringAt394Len24()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 394, 24);
		}

		/// <summary>
		/// Bytes 0 to 15 are not touched by the XOR loop in Decrypt, so the first eight characters
		/// here come straight from Unpack's output.
		/// </summary>
		internal static object ReadStringAt0Len22()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 0, 22);
		}

		internal static object ReadStringAt2700Len38()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2700, 38);
		}

		internal static object ReadStringAt574Len2()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 574, 2);
		}

		internal static object ReadStringAt2336Len116()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2336, 116);
		}

		internal static object ReadStringAt430Len52()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 430, 52);
		}

		internal static object ReadStringAt970Len4()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 970, 4);
		}

		internal static object ReadStringAt896Len4()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 896, 4);
		}

		internal static object ReadStringAt2878Len52()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2878, 52);
		}

		internal static object ReadStringAt1984Len52()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1984, 52);
		}

		internal static object ReadStringAt2534Len108()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2534, 108);
		}

		internal static object ReadStringAt2218Len18()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2218, 18);
		}

		internal static object ReadStringAt576Len82()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 576, 82);
		}

		internal static object ReadStringAt2056Len76()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2056, 76);
		}

		internal static object ReadStringAt724Len8()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 724, 8);
		}

		/// <summary>
		/// Ends at byte 3091, the last byte of the buffer. A larger offset or length here would
		/// make GetString throw ArgumentOutOfRangeException.
		/// </summary>
		internal static object ReadStringAt2962Len130()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2962, 130);
		}

		internal static object ReadStringAt906Len134()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 906, 134);
		}

		internal static object ReadStringAt502Len72()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 502, 72);
		}

		internal static object ReadStringAt1504Len98()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1504, 98);
		}

		internal static object ReadStringAt2862Len16()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2862, 16);
		}

		internal static object ReadStringAt2452Len82()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2452, 82);
		}

		internal static object ReadStringAt1364Len76()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1364, 76);
		}

		/// <summary>
		/// Bytes 1864–1865 lie inside the 1848–1877 range of ReadStringAt1848Len30, so this equals
		/// that string's character at index 8.
		/// </summary>
		internal static object ReadStringAt1864Len2()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1864, 2);
		}

		internal static object ReadStringAt1848Len30()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1848, 30);
		}

		internal static object ReadStringAt772Len134()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 772, 134);
		}

		internal static object ReadStringAt1696Len26()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1696, 26);
		}

		internal static object ReadStringAt1040Len150()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1040, 150);
		}

		internal static object ReadStringAt1800Len44()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1800, 44);
		}

		internal static object ReadStringAt658Len26()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 658, 26);
		}

		internal static object ReadStringAt188Len124()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 188, 124);
		}

		internal static object ReadStringAt1722Len26()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1722, 26);
		}

		internal static object ReadStringAt1190Len126()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1190, 126);
		}

		internal static object ReadStringAt1316Len40()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1316, 40);
		}

		internal static object ReadStringAt1642Len54()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1642, 54);
		}

		internal static object ReadStringAt342Len52()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 342, 52);
		}

		internal static object ReadStringAt2738Len124()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2738, 124);
		}

		internal static object ReadStringAt128Len60()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 128, 60);
		}

		internal static object ReadStringAt2254Len62()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2254, 62);
		}

		internal static object ReadStringAt482Len20()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 482, 20);
		}

		internal static object ReadStringAt732Len40()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 732, 40);
		}

		internal static object ReadStringAt80Len40()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 80, 40);
		}

		internal static object ReadStringAt2642Len40()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2642, 40);
		}

		internal static object ReadStringAt2136Len40()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 2136, 40);
		}

		internal static object ReadStringAt1602Len40()
		{
			return ((Encoding)StringTable.TextEncoding).GetString((byte[])StringTable.Data, 1602, 40);
		}

		/// <summary>
		/// Runs once, before the first access to any member, so every reader sees the same buffer.
		/// The inline array is in the packed form Unpack expects, with its flag byte at index 22.
		/// </summary>
		static StringTable()
		{
			StringTable.Data = StringTable.Decrypt(new byte[]
			{
				99,
				16,
				135,
				46,
				75,
				17,
				183,
				157,
				82,
				77,
				201,
				36,
				88,
				239,
				71,
				19,
				92,
				40,
				251,
				205,
				157,
				209,
				3,
				209,
				0,
				0,
				0,
				209,
				0,
				0,
				0,
				0,
				1,
				0,
				132,
				103,
				0,
				53,
				0,
				48,
				0,
				64,
				0,
				14,
				2,
				46,
				0,
				15,
				117,
				3,
				108,
				24,
				108,
				79,
				117,
				62,
				108,
				16,
				108,
				29,
				117,
				25,
				24,
				31,
				117,
				24,
				108,
				0,
				8,
				2,
				162,
				60,
				108,
				40,
				117,
				13,
				108,
				17,
				108,
				8,
				117,
				30,
				138,
				4,
				31,
				108,
				53,
				108,
				1,
				96,
				85,
				108,
				21,
				117,
				21,
				108,
				12,
				24,
				33,
				108,
				56,
				120,
				8,
				0,
				16,
				0,
				129,
				108,
				81,
				108,
				34,
				117,
				52,
				108,
				28,
				108,
				2,
				117,
				5,
				192,
				95,
				117,
				85,
				108,
				69,
				108,
				95,
				117,
				91,
				108,
				27,
				24,
				5,
				108,
				86,
				108,
				7,
				117,
				0,
				10,
				0,
				128,
				0,
				108,
				59,
				108,
				32,
				117,
				2,
				108,
				20,
				9,
				1,
				9,
				216,
				65,
				117,
				34,
				108,
				48,
				108,
				56,
				117,
				118,
				252,
				148,
				35,
				200,
				69,
				159,
				92,
				204,
				92,
				211,
				1,
				0,
				1,
				128,
				138,
				1,
				48,
				58,
				124,
				14,
				147,
				61,
				106,
				1,
				68,
				108,
				50,
				108,
				65,
				117,
				89,
				33,
				1,
				69,
				117,
				76,
				108,
				150,
				229,
				8,
				227,
				193,
				92,
				137,
				92,
				97,
				59,
				0,
				24,
				1,
				145,
				15,
				7,
				56,
				108,
				31,
				117,
				27,
				108,
				91,
				108,
				42,
				89,
				2,
				142,
				19,
				2,
				108,
				3,
				48,
				30,
				108,
				66,
				117,
				47,
				108,
				26,
				129,
				1,
				1,
				108,
				0,
				138,
				34,
				22,
				108,
				42,
				10,
				34,
				136,
				13,
				185,
				2,
				28,
				120,
				2,
				177,
				1,
				2,
				117,
				11,
				138,
				40,
				9,
				240,
				39,
				117,
				9,
				108,
				7,
				144,
				9,
				108,
				25,
				216,
				43,
				108,
				64,
				108,
				92,
				1,
				3,
				24,
				108,
				0,
				16,
				20,
				69,
				148,
				117,
				66,
				108,
				45,
				9,
				1,
				0,
				108,
				61,
				108,
				24,
				240,
				5,
				153,
				1,
				13,
				108,
				22,
				48,
				3,
				192,
				21,
				117,
				67,
				49,
				3,
				33,
				117,
				3,
				97,
				3,
				5,
				120,
				26,
				108,
				42,
				91,
				84,
				133,
				30,
				113,
				2,
				38,
				120,
				13,
				120,
				24,
				117,
				38,
				18,
				187,
				138,
				0,
				56,
				89,
				2,
				6,
				66,
				11,
				10,
				33,
				44,
				117,
				33,
				81,
				4,
				5,
				129,
				4,
				39,
				33,
				1,
				33,
				105,
				1,
				9,
				105,
				1,
				85,
				108,
				55,
				117,
				2,
				138,
				128,
				174,
				41,
				201,
				4,
				40,
				117,
				49,
				108,
				127,
				108,
				76,
				153,
				1,
				85,
				120,
				20,
				108,
				52,
				138,
				91,
				7,
				108,
				9,
				117,
				31,
				108,
				6,
				138,
				1,
				85,
				146,
				7,
				14,
				9,
				142,
				1,
				86,
				192,
				24,
				17,
				85,
				69,
				141,
				25,
				3,
				4,
				108,
				29,
				10,
				12,
				56,
				108,
				33,
				10,
				108,
				55,
				146,
				40,
				42,
				201,
				1,
				1,
				169,
				6,
				25,
				9,
				7,
				49,
				153,
				1,
				3,
				117,
				45,
				225,
				1,
				31,
				216,
				46,
				73,
				3,
				142,
				25,
				30,
				108,
				40,
				1,
				4,
				0,
				213,
				105,
				1,
				86,
				108,
				85,
				108,
				23,
				117,
				92,
				108,
				8,
				48,
				68,
				108,
				14,
				108,
				93,
				117,
				17,
				108,
				92,
				108,
				70,
				117,
				55,
				121,
				6,
				89,
				96,
				51,
				49,
				3,
				1,
				89,
				5,
				162,
				34,
				117,
				212,
				0,
				129,
				1,
				40,
				108,
				62,
				73,
				3,
				6,
				138,
				1,
				22,
				113,
				2,
				5,
				108,
				3,
				24,
				76,
				108,
				55,
				2,
				42,
				0,
				43,
				10,
				123,
				36,
				241,
				3,
				65,
				1,
				33,
				7,
				25,
				108,
				5,
				57,
				1,
				27,
				217,
				3,
				76,
				17,
				2,
				45,
				138,
				104,
				136,
				14,
				54,
				47,
				233,
				5,
				6,
				54,
				13,
				185,
				2,
				8,
				117,
				37,
				24,
				24,
				144,
				7,
				108,
				26,
				153,
				10,
				25,
				108,
				60,
				120,
				25,
				9,
				7,
				57,
				8,
				108,
				52,
				117,
				28,
				41,
				8,
				79,
				117,
				38,
				44,
				0,
				162,
				170,
				108,
				37,
				9,
				4,
				6,
				180,
				14,
				168,
				18,
				108,
				85,
				117,
				88,
				108,
				70,
				108,
				77,
				117,
				8,
				120,
				55,
				117,
				59,
				65,
				5,
				62,
				33,
				10,
				60,
				249,
				10,
				43,
				193,
				3,
				42,
				33,
				1,
				28,
				85,
				85,
				85,
				149,
				9,
				1,
				9,
				17,
				11,
				76,
				41,
				2,
				26,
				217,
				3,
				11,
				233,
				11,
				24,
				105,
				4,
				6,
				25,
				9,
				25,
				153,
				7,
				15,
				33,
				1,
				85,
				113,
				2,
				28,
				89,
				2,
				13,
				33,
				1,
				17,
				201,
				4,
				9,
				49,
				6,
				31,
				233,
				8,
				85,
				108,
				216,
				10,
				0,
				218,
				86,
				117,
				40,
				192,
				6,
				207,
				93,
				18,
				78,
				134,
				175,
				38,
				1,
				6,
				56,
				41,
				2,
				68,
				117,
				23,
				108,
				68,
				108,
				17,
				117,
				69,
				108,
				120,
				108,
				102,
				48,
				71,
				48,
				171,
				74,
				1,
				52,
				129,
				1,
				90,
				65,
				171,
				218,
				59,
				97,
				6,
				60,
				145,
				12,
				203,
				68,
				1,
				64,
				113,
				2,
				46,
				209,
				5,
				47,
				108,
				35,
				108,
				49,
				48,
				79,
				209,
				2,
				142,
				25,
				64,
				9,
				1,
				55,
				9,
				1,
				27,
				193,
				12,
				42,
				161,
				11,
				11,
				49,
				9,
				134,
				40,
				76,
				33,
				7,
				82,
				103,
				85,
				218,
				94,
				33,
				7,
				85,
				108,
				6,
				36,
				70,
				17,
				2,
				69,
				65,
				14,
				215,
				4,
				170,
				1,
				150,
				178,
				91,
				108,
				142,
				118,
				6,
				87,
				24,
				225,
				4,
				0,
				225,
				16,
				66,
				209,
				11,
				27,
				113,
				8,
				24,
				108,
				150,
				70,
				33,
				146,
				94,
				134,
				166,
				15,
				138,
				94,
				174,
				25,
				0,
				129,
				30,
				73,
				9,
				87,
				5,
				245,
				1,
				150,
				220,
				91,
				161,
				8,
				1,
				105,
				4,
				155,
				126,
				0,
				50,
				108,
				134,
				184,
				27,
				14,
				4,
				106,
				25,
				124,
				23,
				200,
				92,
				134,
				92,
				213,
				69,
				211,
				138,
				1,
				48,
				35,
				101,
				14,
				11,
				69,
				0,
				26,
				197,
				160,
				196,
				92,
				156,
				92,
				144,
				69,
				40,
				108,
				67,
				33,
				1,
				94,
				161,
				11,
				190,
				58,
				49,
				117,
				56,
				121,
				12,
				1,
				209,
				8,
				26,
				108,
				25,
				97,
				3,
				6,
				246,
				24,
				108,
				13,
				108,
				45,
				233,
				8,
				7,
				165,
				136,
				40,
				162,
				34,
				108,
				69,
				25,
				6,
				76,
				108,
				6,
				141,
				93,
				177,
				13,
				69,
				117,
				50,
				48,
				83,
				117,
				80,
				137,
				11,
				13,
				117,
				1,
				73,
				9,
				82,
				201,
				13,
				41,
				108,
				27,
				9,
				7,
				94,
				108,
				83,
				1,
				9,
				72,
				0,
				212,
				94,
				208,
				108,
				78,
				117,
				68,
				108,
				74,
				108,
				80,
				117,
				26,
				49,
				15,
				0,
				19,
				178,
				5,
				82,
				9,
				10,
				142,
				7,
				87,
				249,
				16,
				27,
				140,
				4,
				6,
				84,
				158,
				250,
				33,
				161,
				2,
				76,
				108,
				58,
				108,
				39,
				161,
				8,
				46,
				105,
				13,
				235,
				162,
				160,
				138,
				171,
				234,
				3,
				6,
				156,
				56,
				65,
				20,
				85,
				162,
				40,
				6,
				174,
				142,
				40,
				94,
				138,
				40,
				92,
				108,
				71,
				57,
				1,
				34,
				57,
				1,
				37,
				117,
				14,
				108,
				19,
				57,
				7,
				77,
				185,
				2,
				1,
				33,
				19,
				93,
				9,
				13,
				2,
				108,
				24,
				64,
				1,
				64,
				136,
				108,
				84,
				117,
				73,
				108,
				47,
				146,
				127,
				52,
				25,
				3,
				25,
				108,
				118,
				229,
				141,
				35,
				212,
				23,
				106,
				1,
				178,
				92,
				184,
				225,
				4,
				212,
				92,
				150,
				92,
				107,
				250,
				5,
				18,
				92,
				196,
				108,
				117,
				131,
				177,
				69,
				133,
				161,
				23,
				142,
				82,
				63,
				216,
				11,
				14,
				4,
				63,
				9,
				4,
				30,
				169,
				3,
				16,
				177,
				13,
				14,
				54,
				150,
				112,
				49,
				72,
				27,
				104,
				4,
				30,
				108,
				73,
				108,
				67,
				97,
				3,
				27,
				16,
				5,
				73,
				108,
				79,
				97,
				15,
				6,
				240,
				45,
				85,
				213,
				2,
				160,
				249,
				22,
				7,
				96,
				48,
				168,
				30,
				217,
				15,
				30,
				41,
				5,
				49,
				217,
				18,
				24,
				225,
				4,
				49,
				26,
				162,
				11,
				148,
				5,
				5,
				41,
				8,
				115,
				0,
				124,
				14,
				209,
				92,
				159,
				69,
				213,
				92,
				202,
				138,
				1,
				41,
				0,
				176,
				130,
				218,
				35,
				124,
				23,
				11,
				92,
				221,
				92,
				133,
				69,
				144,
				92,
				75,
				185,
				5,
				27,
				246,
				6,
				21,
				193,
				12,
				33,
				9,
				7,
				17,
				108,
				51,
				117,
				36,
				169,
				24,
				1,
				161,
				2,
				6,
				153,
				13,
				150,
				109,
				1,
				161,
				11,
				85,
				131,
				160,
				139,
				158,
				109,
				8,
				217,
				6,
				95,
				138,
				109,
				89,
				201,
				13,
				83,
				161,
				2,
				91,
				56,
				4,
				82,
				108,
				46,
				108,
				48,
				57,
				1,
				40,
				108,
				70,
				117,
				83,
				121,
				21,
				64,
				146,
				118,
				27,
				116,
				7,
				11,
				200,
				4,
				2,
				185,
				23,
				16,
				108,
				82,
				91,
				233,
				126,
				181,
				129,
				7,
				14,
				18,
				81,
				145,
				15,
				11,
				22,
				5,
				5,
				96,
				56,
				97,
				9,
				0,
				108,
				134,
				28,
				42,
				121,
				18,
				142,
				139,
				27,
				136,
				5,
				28,
				65,
				20,
				6,
				255,
				11,
				158,
				4,
				11,
				18,
				6,
				11,
				176,
				7,
				6,
				48,
				67,
				217,
				3,
				56,
				177,
				4,
				8,
				153,
				19,
				155,
				18,
				6,
				33,
				85,
				91,
				71,
				140,
				18,
				48,
				3,
				97,
				9,
				1,
				177,
				1,
				55,
				105,
				1,
				20,
				41,
				17,
				11,
				236,
				4,
				49,
				89,
				17,
				134,
				19,
				14,
				201,
				28,
				17,
				48,
				11,
				68,
				4,
				6,
				135,
				69,
				108,
				90,
				137,
				2,
				29,
				108,
				84,
				89,
				8,
				11,
				254,
				7,
				94,
				117,
				35,
				43,
				170,
				84,
				237,
				65,
				8,
				11,
				248,
				7,
				19,
				153,
				25,
				25,
				9,
				7,
				60,
				117,
				44,
				137,
				5,
				9,
				49,
				12,
				2,
				19,
				88,
				8,
				1,
				209,
				8,
				67,
				108,
				134,
				85,
				67,
				9,
				4,
				33,
				113,
				32,
				16,
				81,
				10,
				33,
				145,
				6,
				11,
				70,
				8,
				1,
				193,
				21,
				11,
				132,
				6,
				170,
				208,
				40,
				132,
				33,
				17,
				2,
				25,
				96,
				5,
				1,
				21,
				3,
				121,
				9,
				25,
				108,
				63,
				117,
				6,
				111,
				30,
				24,
				22,
				42,
				33,
				117,
				65,
				25,
				27,
				41,
				177,
				13,
				111,
				252,
				141,
				58,
				54,
				234,
				138,
				36,
				106,
				24,
				170,
				2,
				26,
				189,
				93,
				33,
				10,
				65,
				19,
				230,
				7,
				69,
				209,
				2,
				189,
				145,
				9,
				148,
				9,
				10,
				211,
				92,
				120,
				34,
				15,
				30,
				102,
				65,
				20,
				92,
				65,
				20,
				27,
				222,
				6,
				14,
				108,
				94,
				48,
				46,
				192,
				11,
				124,
				8,
				75,
				182,
				4,
				11,
				94,
				5,
				78,
				0,
				172,
				2,
				160,
				76,
				87,
				85,
				87,
				76,
				85,
				108,
				220,
				16,
				33,
				121,
				3,
				11,
				170,
				7,
				39,
				161,
				2,
				25,
				1,
				6,
				9,
				9,
				34,
				57,
				92,
				107,
				252,
				28,
				9,
				169,
				51,
				56,
				14,
				24,
				201,
				4,
				25,
				81,
				0,
				0,
				128,
				169,
				3,
				90,
				108,
				10,
				105,
				19,
				25,
				113,
				8,
				9,
				108,
				130,
				1,
				68,
				34,
				11,
				92,
				10,
				35,
				68,
				0,
				57,
				92,
				249,
				92,
				18,
				69,
				59,
				92,
				42,
				92,
				76,
				117,
				180,
				84,
				89,
				253,
				87,
				76,
				6,
				21,
				97,
				153,
				31,
				155,
				140,
				1,
				39,
				153,
				4,
				31,
				108,
				134,
				1,
				15,
				17,
				5,
				5,
				138,
				193,
				76,
				17,
				11,
				1,
				108,
				251,
				146,
				1,
				155,
				198,
				0,
				56,
				137,
				35,
				76,
				121,
				6,
				62,
				138,
				118,
				187,
				72,
				0,
				134,
				25,
				27,
				50,
				4,
				59,
				10,
				8,
				95,
				21,
				5,
				197,
				11,
				158,
				4,
				27,
				140,
				7,
				142,
				1,
				134,
				127,
				11,
				198,
				6,
				69,
				193,
				15,
				0,
				201,
				16,
				77,
				137,
				29,
				38,
				73,
				12,
				34,
				117,
				74,
				177,
				7,
				7,
				81,
				7,
				30,
				108,
				46,
				117,
				84,
				10,
				117,
				73,
				72,
				1,
				117,
				63,
				177,
				4,
				106,
				85,
				181,
				181,
				13,
				177,
				4,
				1,
				26,
				129,
				1,
				41,
				5,
				11,
				108,
				9,
				26,
				41,
				5,
				0,
				19,
				98,
				10,
				2,
				144,
				24,
				249,
				10,
				26,
				41,
				17,
				66,
				1,
				15,
				3,
				129,
				13,
				87,
				5,
				6,
				3,
				52,
				138,
				46,
				43,
				246,
				9,
				54,
				17,
				2,
				1,
				72,
				11,
				18,
				6,
				27,
				171,
				135,
				250,
				170,
				153,
				16,
				11,
				254,
				7,
				30,
				97,
				9,
				7,
				48,
				2,
				153,
				31,
				11,
				76,
				5,
				134,
				196,
				134,
				223,
				24,
				117,
				20,
				108,
				22,
				12,
				13,
				169,
				3,
				17,
				153,
				7,
				6,
				6,
				142,
				70,
				166,
				1,
				6,
				204,
				86,
				145,
				33,
				3,
				241,
				9,
				45,
				168,
				6,
				235,
				182,
				12,
				128,
				41,
				23,
				11,
				128,
				10,
				76,
				145,
				39,
				7,
				97,
				18,
				11,
				92,
				10,
				171,
				254,
				1,
				52,
				241,
				18,
				43,
				178,
				5,
				30,
				201,
				1,
				11,
				2,
				10,
				30,
				177,
				34,
				76,
				117,
				59,
				156,
				9,
				183,
				3,
				2,
				4,
				23,
				108,
				70,
				108,
				17,
				117,
				69,
				108
			});
			// UTF-16 little-endian: the decrypted bytes must use that layout for the readers to
			// decode them.
			StringTable.TextEncoding = Encoding.Unicode;
		}

		/// <summary>
		/// Unpacks the embedded array into a new 3092-byte buffer, then XORs it with a key derived
		/// from the executing assembly's identity. The same build always yields the same buffer.
		/// </summary>
		private static object Decrypt(object packed)
		{
			// The size matches the 3092 that Unpack and Decompress hard-code, and both write
			// exactly that many bytes into this array.
			byte[] data = new byte[3092];
			// Unpack fills data in place; its return value is ignored here.
			StringTable.Unpack((byte[])packed, data);
			// FullName includes the assembly name, version, culture and public key token. The name
			// is lowercased and then UTF-8 encoded, so changing any of these parts changes every
			// decoded string.
			byte[] key = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().FullName.ToLower());
			// Computed from the key length before the reverse. With a 100-byte key, keyOffset is
			// 39.
			byte keyOffset = (byte)(key.Length - 61);
			// After reversing, key[0] is the last byte of the lowercased name.
			Array.Reverse(key);
			// Starts at 16, which leaves the first 16 bytes exactly as Unpack wrote them.
			for (int i = 16; i < data.Length; i++)
			{
				// ~keyOffset is an int equal to -(keyOffset + 1), and C#'s % takes the sign of the
				// dividend. So i % -40 equals i % 40, and the key repeats every keyOffset + 1,
				// that is key.Length - 60, bytes. With a 100-byte key, byte 45 is XORed with
				// key[5].
				data[i] = (byte)(data[i] ^ key[i % ~keyOffset]);
			}
			return data;
		}

		/// <summary>
		/// Reads count bytes as a little-endian unsigned value, with the lowest address as the
		/// least significant byte. For bytes 0x34, 0x12 and count 2, it returns 0x1234 (4660). Any
		/// count outside 1 to 4 yields 0.
		/// </summary>
		private static uint ReadUInt(object buffer, int offset, int count)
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
			default:
				return 0u;
			}
		}

		/// <summary>
		/// Copies one byte at a time in ascending order. When source and target are the same array
		/// and the gap is smaller than count, bytes written early are read again. For example, a
		/// distance of 1 with count 4 repeats the previous byte four times. Decompress relies on
		/// this for overlapping back-references.
		/// </summary>
		private static void CopyBytes(object source, int sourceOffset, object target, int targetOffset, int count)
		{
			for (int i = 0; i < count; i++)
			{
				((byte[])target)[targetOffset + i] = ((byte[])source)[sourceOffset + i];
			}
		}

		/// <summary>
		/// Rebuilds exactly 3092 bytes at targetOffset from an LZ-style stream. A 32-bit
		/// little-endian control word supplies one flag per item, lowest bit first: 0 means a
		/// literal byte, and 1 means a back-reference or a run of one byte. The control word
		/// carries a sentinel high bit, so when it has shifted down to 1 all its flags are spent
		/// and a new word is loaded.
		/// </summary>
		private static void Decompress(byte[] source, int sourceOffset, byte[] target, int targetOffset)
		{
			int src = sourceOffset;
			int dst = targetOffset;
			int end = targetOffset + 3092;
			// Literal steps copy four bytes at a time. The main loop therefore stops once dst
			// reaches three bytes before the end, and the tail loop finishes the rest byte by
			// byte.
			int limit = end - 3;
			// Starting at 1 forces a control word to be read on the first pass.
			uint control = 1u;
			// Handles outputs shorter than four bytes by skipping the control word and copying the
			// rest raw. Unpack passes offset 0, so limit is 3089 and this branch is not taken
			// there.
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
				if (control == 1u)
				{
					// Loads the next 32 flags and moves past the control word.
					control = StringTable.ReadUInt(source, src, 4);
					src += 4;
				}
				// Peeks at four bytes; the branch below decides how many of them the item consumes
				// by how far it moves src.
				uint word = StringTable.ReadUInt(source, src, 4);
				if ((control & 1u) == 1u)
				{
					control >>= 1;
					// Low bits 00 mark a one-byte item with a 6-bit distance and a fixed length of
					// 3. For the byte 0x14 (20), distance is 20 >> 2 = 5, so the three bytes
					// starting five back are copied.
					if ((word & 3u) == 0u)
					{
						uint distance = (word & 255u) >> 2;
						StringTable.CopyBytes(target, dst - (int)distance, target, dst, 3);
						dst += 3;
						src++;
					}
					else if ((word & 2u) == 0u)
					{
						// Low bits 01 mark a two-byte item with a 14-bit distance and a fixed
						// length of 3.
						uint distance = (word & 65535u) >> 2;
						StringTable.CopyBytes(target, dst - (int)distance, target, dst, 3);
						dst += 3;
						src += 2;
					}
					else if ((word & 1u) == 0u)
					{
						// Low bits 10 mark a two-byte item with its distance in bits 6–15 and its
						// length in bits 2–5 plus 3, giving 3 to 18. For the word 0x0146, distance
						// is 0x146 >> 6 = 5 and length is ((0x146 >> 2) & 15) + 3 = 1 + 3 = 4.
						uint distance = (word & 65535u) >> 6;
						uint length = (word >> 2 & 15u) + 3u;
						StringTable.CopyBytes(target, dst - (int)distance, target, dst, (int)length);
						dst += (int)length;
						src += 2;
					}
					else if ((word & 4u) == 0u)
					{
						// Low bits 011 mark a three-byte item with its distance in bits 8–23 and
						// its length in bits 3–7 plus 3, giving 3 to 34.
						uint distance = (word & 16777215u) >> 8;
						uint length = (word >> 3 & 31u) + 3u;
						StringTable.CopyBytes(target, dst - (int)distance, target, dst, (int)length);
						dst += (int)length;
						src += 3;
					}
					else if ((word & 8u) == 0u)
					{
						// Low bits 0111 take the distance from the top 17 bits. A nonzero distance
						// uses an 11-bit length plus 3 from this four-byte word. A zero distance
						// means a 4-byte length and then a 4-byte distance follow, 12 bytes in
						// all.
						uint distance = word >> 15;
						uint length;
						if (distance != 0u)
						{
							length = (word >> 4 & 2047u) + 3u;
							src += 4;
						}
						else
						{
							length = StringTable.ReadUInt(source, src + 4, 4);
							distance = StringTable.ReadUInt(source, src + 8, 4);
							src += 12;
						}
						StringTable.CopyBytes(target, dst - (int)distance, target, dst, (int)length);
						dst += (int)length;
					}
					else
					{
						// Low bits 1111 mark a run: the byte in bits 16–23 repeated for the length
						// in bits 4–15. No earlier output is read.
						byte fill = (byte)(word >> 16);
						uint length = word >> 4 & 4095u;
						// A zero length means a 4-byte length follows the 3-byte item, so 7 bytes
						// are consumed in all.
						if (length != 0u)
						{
							src += 3;
						}
						else
						{
							length = StringTable.ReadUInt(source, src + 3, 4);
							src += 7;
						}
						for (int i = 0; i < (long)(ulong)length; i++)
						{
							target[dst++] = fill;
						}
					}
				}
				else
				{
					// A 0 flag copies four source bytes speculatively, then advances by the number
					// of consecutive 0 flags starting at the current one, capped at 4. Bytes
					// copied past that step are overwritten by the next item.
					StringTable.CopyBytes(source, src, target, dst, 4);
					// Bit 0 is always clear in this branch, so the nibble is even. For nibble 1000
					// (8), halving gives 4 with its low bit clear, and halving again gives 2,
					// clear and nonzero, so the step is 3. Nibble 0100 gives 2, 0010 gives 1 and
					// 0000 gives 4.
					int bits = (int)(control & 15u);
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
							step = ((bits % 2 > 0) ? 2 : ((bits == 0) ? 4 : 3));
						}
					}
					dst += step;
					src += step;
					control >>= step;
					// The end check follows literal steps only. After a match or run item, the
					// loop always goes on to read another item.
					if (dst >= limit)
					{
						break;
					}
				}
			}
			// Finishes the last bytes as single literals, one flag per byte.
			while (dst < end)
			{
				if (control == 1u)
				{
					// A spent control word is skipped rather than read. The value 0x80000000 gives
					// 31 more shifts before the sentinel value 1 returns, because the tail treats
					// every remaining flag as a literal.
					src += 4;
					control = 2147483648u;
				}
				if (1 > targetOffset + 3092 - dst)
				{
					return;
				}
				target[dst++] = source[src++];
				control >>= 1;
			}
		}

		/// <summary>
		/// Uses the flag byte at index 22 of the packed array. Bit value 2 selects 4-byte size
		/// fields instead of 1-byte ones, and the header is the flag byte plus two size fields. Bit
		/// value 1 selects decompression; otherwise the 3092 bytes after the header are copied as
		/// stored. Bytes before index 22 are not read, and the size fields are skipped rather than
		/// parsed.
		/// </summary>
		private static int Unpack(byte[] source, byte[] target)
		{
			if ((source[22] & 0) == 0)
			{
				int sizeBytes = ((source[22] & 2) == 2) ? 4 : 1;
				// With bit value 2 set, sizeBytes is 4 and the payload starts at 22 + 9 = 31;
				// without it, at 22 + 3 = 25.
				int headerLength = 2 * sizeBytes + 1;
				if ((source[22] & 1) == 1)
				{
					StringTable.Decompress(source, 22 + headerLength, target, 0);
				}
				else
				{
					StringTable.CopyBytes(source, 22 + headerLength, target, 0, 3092);
				}
				// Returns the fixed output size whichever path ran.
				return 3092;
			}
			return 0;
		}
	}
}
