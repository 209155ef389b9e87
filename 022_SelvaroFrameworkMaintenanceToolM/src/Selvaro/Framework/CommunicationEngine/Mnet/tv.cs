/*
 * Keeps many text values in one shared byte table and returns each through its own static accessor
 * that takes no arguments. Each accessor casts the stored Encoding back from object and decodes a
 * fixed slice of the table into a new string. The slice is given as a start offset and a byte
 * count. Nothing is cached, so every call decodes again and returns a fresh string. Slices are
 * placed without regard to declaration order and may sit back to back. Several start at the same
 * offset with different lengths, so one value can be a prefix of another. The table must be long
 * enough for whichever slice ends furthest in.
 */
using System.Text;

namespace Selvaro.Framework.CommunicationEngine.Mnet
{
	internal sealed partial class tv
	{
		// The byte table and its Encoding are not in the checkout: the table is declared empty, so
		// every accessor throws ArgumentOutOfRangeException instead of returning text.
		private static readonly object cnh = new byte[0];

		/// <summary>
		/// This field is typed as object like the table, so each accessor casts it back to Encoding
		/// before decoding. Encoding.UTF8 replaces bytes that are not valid UTF-8 with the
		/// replacement character instead of throwing. A slice that starts or ends inside a
		/// multi-byte character therefore still decodes, with a garbled first or last character, as
		/// long as the offset and length fall within the table.
		/// </summary>
		private static readonly object cni = Encoding.UTF8;

		/// <summary>
		/// GetString(bytes, index, count) decodes count bytes starting at index. Here that is bytes
		/// 63772 through 63823, so the table needs at least 63824 bytes for this call to return.
		/// The same rule applies to every accessor below: offset plus length must not exceed the
		/// table length, or GetString throws ArgumentOutOfRangeException.
		/// </summary>
		internal static string fku()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 63772, 52);
		}

		internal static string fkv()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 64328, 64);
		}

		internal static string fkw()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 64824, 56);
		}

		internal static string fkx()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 65396, 58);
		}

		internal static string fky()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 65960, 70);
		}

		internal static string fkz()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 66672, 70);
		}

		internal static string fla()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 67152, 62);
		}

		internal static string flb()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 67822, 70);
		}

		internal static string flc()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 68718, 70);
		}

		internal static string fld()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 69032, 58);
		}

		internal static string fle()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 69530, 66);
		}

		internal static string flf()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 69924, 70);
		}

		/// <summary>
		/// This reads bytes 3972 through 4045, far from the slices read by the accessors declared
		/// around it. An accessor's position in the class says nothing about where its text sits.
		/// Only the offset locates the text, so moving or reordering methods changes nothing, but
		/// editing the table means checking every offset.
		/// </summary>
		internal static string flh()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 3972, 74);
		}

		internal static string fli()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 70948, 68);
		}

		internal static string flj()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 71582, 58);
		}

		internal static string flk()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 72060, 54);
		}

		internal static string fll()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 72762, 56);
		}

		internal static string flm()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 73122, 54);
		}

		internal static string fln()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 73586, 54);
		}

		internal static string flo()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 74024, 54);
		}

		internal static string flp()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 74674, 54);
		}

		internal static string flq()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 74918, 54);
		}

		internal static string flr()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 75382, 58);
		}

		internal static string fls()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 75896, 58);
		}

		internal static string flt()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 76324, 54);
		}

		internal static string flu()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 76828, 54);
		}

		internal static string flv()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 28856, 56);
		}

		/// <summary>
		/// Offset 154 is the lowest start used by any accessor in this class. The table's first 154
		/// bytes are therefore read by none of these methods, and changing them alters no returned
		/// string.
		/// </summary>
		internal static string flw()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 154, 54);
		}

		internal static string flx()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 934, 72);
		}

		internal static string fly()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 1448, 68);
		}

		internal static string flz()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 2158, 68);
		}

		internal static string fma()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 2928, 68);
		}

		internal static string fmb()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 3720, 68);
		}

		internal static string fmc()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 4330, 68);
		}

		internal static string fmd()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 4790, 68);
		}

		internal static string fme()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 5642, 92);
		}

		internal static string fmf()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 6834, 92);
		}

		internal static string fmg()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 7336, 66);
		}

		internal static string fmh()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 7972, 66);
		}

		internal static string fmi()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 69790, 36);
		}

		internal static string fmj()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 40448, 48);
		}

		internal static string fmk()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 9326, 42);
		}

		internal static string fml()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 9824, 44);
		}

		internal static string fmm()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 10264, 44);
		}

		internal static string fmn()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 10662, 54);
		}

		internal static string fmo()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 11606, 66);
		}

		internal static string fmp()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 11824, 34);
		}

		internal static string fmq()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 12080, 32);
		}

		internal static string fmr()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 15824, 56);
		}

		internal static string fms()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 13284, 58);
		}

		internal static string fmt()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 13660, 44);
		}

		internal static string fmu()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 14052, 30);
		}

		internal static string fmv()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 22478, 32);
		}

		internal static string fmw()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 14798, 42);
		}

		internal static string fmx()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 15274, 38);
		}

		/// <summary>
		/// This shares offset 15690 with fmz but reads 46 bytes instead of 36, so fmz returns the
		/// first 36 bytes of this same slice. Changing any byte from 15690 to 15725 changes both
		/// strings. Bytes 15726 to 15735 affect only this one.
		/// </summary>
		internal static string fmy()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 15690, 46);
		}

		/// <summary>
		/// This returns a prefix of fmy's slice, bytes 15690 through 15725. If byte 15725 is the
		/// first byte of a multi-byte UTF-8 character that fmy reads in full, this accessor ends
		/// with a replacement character where fmy shows the real one.
		/// </summary>
		internal static string fmz()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 15690, 36);
		}

		/// <summary>
		/// This covers bytes 16490 through 16535. That range fully contains fpa's 10 bytes (16516
		/// to 16525) and fqa's 10 bytes (16526 to 16535). Editing the last 20 bytes of this value
		/// therefore also changes what those two accessors return.
		/// </summary>
		internal static string fna()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 16490, 46);
		}

		/// <summary>
		/// This starts at 17050 and reads 46 bytes. fnc starts at the same offset and reads 36, so
		/// fnc's result is the first 36 bytes of this slice, and edits to bytes 17050 through 17085
		/// show up in both.
		/// </summary>
		internal static string fnb()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 17050, 46);
		}

		/// <summary>
		/// This is the 36-byte prefix of fnb's slice, bytes 17050 through 17085. It ends 10 bytes
		/// earlier than fnb.
		/// </summary>
		internal static string fnc()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 17050, 36);
		}

		internal static string fnd()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 17676, 58);
		}

		/// <summary>
		/// This reads bytes 18204 through 18251. fuu's slice starts at 18252, directly after it, so
		/// lengthening this slice by even one byte would take in the first byte of fuu's text.
		/// </summary>
		internal static string fne()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 18204, 48);
		}

		internal static string fnf()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 18752, 48);
		}

		internal static string fng()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 56568, 64);
		}

		internal static string fnh()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 19868, 60);
		}

		internal static string fni()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 20320, 44);
		}

		internal static string fnj()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 20474, 22);
		}

		internal static string fnk()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 21254, 78);
		}

		internal static string fnl()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 22062, 70);
		}

		internal static string fnm()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 22702, 66);
		}

		internal static string fnn()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 23382, 66);
		}

		internal static string fno()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 24050, 62);
		}

		/// <summary>
		/// This reads bytes 25530 through 25591, and fth's slice begins at 25592, immediately
		/// after. The two texts lie back to back in the table without a gap.
		/// </summary>
		internal static string fnp()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 25530, 62);
		}

		internal static string fnq()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 25930, 62);
		}

		internal static string fnr()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 26472, 62);
		}

		internal static string fns()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 27004, 62);
		}

		internal static string fnt()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 27506, 62);
		}

		internal static string fnu()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 27838, 62);
		}

		internal static string fnv()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 28430, 62);
		}

		internal static string fnw()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 47942, 62);
		}

		internal static string fnx()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 29612, 62);
		}

		internal static string fny()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 30166, 62);
		}

		internal static string fnz()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 30786, 62);
		}

		internal static string foa()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 31726, 62);
		}

		internal static string fob()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 32226, 62);
		}

		internal static string foc()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 32770, 62);
		}

		internal static string fod()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 33210, 62);
		}

		internal static string foe()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 34068, 62);
		}

		internal static string fof()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 34642, 62);
		}

		internal static string fog()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 35136, 62);
		}

		internal static string foh()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 35704, 62);
		}

		internal static string foi()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 36434, 62);
		}

		internal static string foj()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 37252, 62);
		}

		internal static string fok()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 37988, 62);
		}

		internal static string fol()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 38740, 62);
		}

		internal static string fom()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 39368, 62);
		}

		internal static string fon()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 40040, 62);
		}

		internal static string foo()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 40588, 62);
		}

		internal static string fop()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 41122, 62);
		}

		internal static string foq()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 41626, 62);
		}

		internal static string fos()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 42202, 62);
		}

		internal static string fot()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 43002, 62);
		}

		internal static string fou()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 43360, 62);
		}

		internal static string fov()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 44314, 62);
		}

		internal static string fow()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 44872, 62);
		}

		internal static string fox()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 45070, 28);
		}

		internal static string foy()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 45378, 34);
		}

		internal static string foz()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 45702, 38);
		}

		/// <summary>
		/// This reads 10 bytes, 16516 through 16525. They lie inside fna's slice and are followed
		/// directly by fqa's 10 bytes, so this text is the first half of fna's final 20 bytes.
		/// </summary>
		internal static string fpa()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 16516, 10);
		}

		internal static string fpb()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 45916, 16);
		}

		/// <summary>
		/// This reads bytes 46158 through 46175. The last 10 of them, from 46166, are exactly what
		/// fsb returns, so changes in that tail affect both accessors.
		/// </summary>
		internal static string fpc()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 46158, 18);
		}

		internal static string fpd()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 31274, 26);
		}

		internal static string fpe()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 46476, 24);
		}

		internal static string fpf()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 46776, 22);
		}

		internal static string fpg()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 47118, 24);
		}

		internal static string fph()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 47462, 30);
		}

		internal static string fpi()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 47720, 34);
		}

		internal static string fpj()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 56890, 80);
		}

		/// <summary>
		/// This reads bytes 46866 through 48935, which is wrong; it reads bytes 48866 through
		/// 48935. fuw's 126-byte slice starts at 48936, right where this one ends.
		/// </summary>
		internal static string fpk()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 48866, 70);
		}

		internal static string fpl()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 49594, 62);
		}

		internal static string fpm()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 50168, 58);
		}

		internal static string fpn()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 50746, 62);
		}

		internal static string fpo()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 51264, 64);
		}

		internal static string fpp()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 51760, 64);
		}

		internal static string fpq()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 52410, 72);
		}

		internal static string fpr()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 52852, 46);
		}

		internal static string fps()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 8176, 60);
		}

		internal static string fpt()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 54448, 44);
		}

		internal static string fpu()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 55064, 66);
		}

		internal static string fpv()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 55350, 20);
		}

		internal static string fpw()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 55530, 24);
		}

		internal static string fpx()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 55798, 26);
		}

		internal static string fpy()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 56128, 28);
		}

		internal static string fpz()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 56384, 30);
		}

		/// <summary>
		/// This reads bytes 16526 through 16535, the final 10 bytes of fna's slice, directly after
		/// fpa's 10. If this grew past 10 bytes, it would run beyond fna's range into bytes that no
		/// other accessor nearby reads.
		/// </summary>
		internal static string fqa()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 16526, 10);
		}

		internal static string fqb()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 56824, 36);
		}

		internal static string fqc()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 27910, 46);
		}

		internal static string fqd()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 57636, 36);
		}

		internal static string fqe()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 58044, 46);
		}

		internal static string fqf()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 3214, 52);
		}

		internal static string fqg()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 58596, 48);
		}

		internal static string fqh()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 58706, 42);
		}

		internal static string fqi()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 58952, 40);
		}

		/// <summary>
		/// Three accessors share offset 59372: this one reads 48 bytes, fqk reads 40 and fql reads
		/// 38. Each shorter result is a prefix of the longer ones. Bytes 59372 through 59409 feed
		/// all three, and bytes 59410 and 59411 feed this one and fqk.
		/// </summary>
		internal static string fqj()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 59372, 48);
		}

		/// <summary>
		/// This reads 40 bytes from 59372, which is fqj's slice minus its last 8 bytes and fql's
		/// slice plus 2 more.
		/// </summary>
		internal static string fqk()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 59372, 40);
		}

		/// <summary>
		/// This is the shortest of the three slices at 59372: 38 bytes, ending at 59409. Its text
		/// is the common start of fqk's and fqj's.
		/// </summary>
		internal static string fql()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 59372, 38);
		}

		internal static string fqm()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 60680, 42);
		}

		internal static string fqn()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 60976, 38);
		}

		internal static string fqo()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 61354, 48);
		}

		/// <summary>
		/// This reads 52 bytes from 61904. fqq reads 46 from the same offset, so fqq's text is this
		/// one without its last 6 bytes, 61950 through 61955.
		/// </summary>
		internal static string fqp()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 61904, 52);
		}

		/// <summary>
		/// This is the 46-byte prefix of fqp's slice at 61904, ending at byte 61949.
		/// </summary>
		internal static string fqq()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 61904, 46);
		}

		internal static string fqr()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 62766, 52);
		}

		/// <summary>
		/// This reads 56 bytes from 63230. fqt reads 48 from the same start, so both change when
		/// bytes 63230 through 63277 change.
		/// </summary>
		internal static string fqs()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 63230, 56);
		}

		/// <summary>
		/// This is the 48-byte prefix of fqs's slice, bytes 63230 through 63277. It stops 8 bytes
		/// before fqs does.
		/// </summary>
		internal static string fqt()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 63230, 48);
		}

		internal static string fqu()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 64032, 44);
		}

		internal static string fqv()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 64740, 76);
		}

		internal static string fqw()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 65208, 24);
		}

		internal static string fqx()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 65366, 22);
		}

		internal static string fqy()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 65604, 24);
		}

		internal static string fqz()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 65760, 28);
		}

		internal static string fra()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 66578, 74);
		}

		internal static string frb()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 67214, 78);
		}

		internal static string frc()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 67614, 60);
		}

		internal static string frd()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 68062, 26);
		}

		internal static string fre()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 68474, 26);
		}

		internal static string frf()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 68696, 22);
		}

		internal static string frg()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 68886, 24);
		}

		internal static string frh()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 68972, 28);
		}

		internal static string fri()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 18448, 74);
		}

		internal static string frj()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 8050, 70);
		}

		internal static string frk()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 70394, 70);
		}

		internal static string frl()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 71032, 74);
		}

		internal static string frm()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 71750, 72);
		}

		internal static string frn()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 72640, 80);
		}

		internal static string fro()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 30354, 70);
		}

		internal static string frp()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 46918, 74);
		}

		internal static string frq()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 74422, 62);
		}

		internal static string frr()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 24230, 76);
		}

		internal static string frs()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 22232, 66);
		}

		internal static string frt()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 75974, 70);
		}

		internal static string fru()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 76672, 80);
		}

		/// <summary>
		/// This reads bytes 77180 through 77263. 77264 is the highest offset-plus-length of any
		/// accessor here, so a table shorter than 77264 bytes makes at least this call throw, even
		/// if every other slice fits.
		/// </summary>
		internal static string frv()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 77180, 84);
		}

		internal static string frw()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 726, 78);
		}

		internal static string frx()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 1246, 74);
		}

		internal static string fry()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 1846, 66);
		}

		internal static string frz()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 2620, 76);
		}

		internal static string fsa()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 3468, 72);
		}

		/// <summary>
		/// This reads bytes 46166 through 46175, which are the last 10 bytes of fpc's 18-byte slice
		/// at 46158. It returns the tail of fpc's text rather than a separate value.
		/// </summary>
		internal static string fsb()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 46166, 10);
		}

		internal static string fsc()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 54782, 76);
		}

		internal static string fsd()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 4866, 72);
		}

		internal static string fse()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 5528, 72);
		}

		internal static string fsf()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 6344, 76);
		}

		internal static string fsg()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 7082, 74);
		}

		internal static string fsh()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 7852, 80);
		}

		internal static string fsi()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 8650, 96);
		}

		internal static string fsj()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 10072, 104);
		}

		/// <summary>
		/// This reads 20 bytes, 882 through 901. They sit between frw's slice, which ends at 803,
		/// and flx's, which starts at 934, and overlap neither.
		/// </summary>
		internal static string fsk()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 882, 20);
		}

		internal static string fsl()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 10538, 34);
		}

		internal static string fsm()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 10778, 36);
		}

		internal static string fsn()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 11364, 26);
		}

		internal static string fso()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 11686, 24);
		}

		internal static string fsp()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 12380, 88);
		}

		internal static string fsq()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 13186, 78);
		}

		internal static string fsr()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 37844, 74);
		}

		internal static string fss()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 14462, 64);
		}

		internal static string fst()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 15346, 66);
		}

		internal static string fsu()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 15880, 52);
		}

		internal static string fsv()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 16270, 52);
		}

		internal static string fsw()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 48570, 52);
		}

		internal static string fsx()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 17508, 64);
		}

		internal static string fsy()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 17968, 60);
		}

		internal static string fsz()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 19032, 94);
		}

		internal static string fta()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 19628, 92);
		}

		internal static string ftb()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 20620, 106);
		}

		internal static string ftc()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 21794, 104);
		}

		internal static string ftd()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 22898, 106);
		}

		internal static string fte()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 23828, 104);
		}

		internal static string ftf()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 24330, 22);
		}

		internal static string ftg()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 25046, 18);
		}

		/// <summary>
		/// This reads bytes 25592 through 25621. It begins at the first byte after fnp's slice
		/// ends, so the two texts are adjacent in the table.
		/// </summary>
		internal static string fth()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 25592, 30);
		}

		internal static string fti()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 25752, 24);
		}

		/// <summary>
		/// This reads 48 bytes from 26020. ftl reads 40 from the same offset, so ftl's text is this
		/// one without bytes 26060 through 26067.
		/// </summary>
		internal static string ftj()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 26020, 48);
		}

		internal static string ftk()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 26534, 50);
		}

		/// <summary>
		/// This is the 40-byte prefix of ftj's slice, bytes 26020 through 26059.
		/// </summary>
		internal static string ftl()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 26020, 40);
		}

		internal static string ftm()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 27100, 26);
		}

		internal static string ftn()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 27202, 24);
		}

		internal static string fto()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 27482, 24);
		}

		internal static string ftp()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 27592, 28);
		}

		internal static string ftq()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 27712, 24);
		}

		internal static string ftr()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 70204, 66);
		}

		internal static string fts()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 28722, 50);
		}

		internal static string ftt()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 29328, 50);
		}

		internal static string ftu()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 29952, 72);
		}

		internal static string ftv()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 42470, 72);
		}

		internal static string ftw()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 31576, 66);
		}

		internal static string ftx()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 32094, 64);
		}

		/// <summary>
		/// This reads 82 bytes from 32850. ftz reads 74 from the same offset, so the two results
		/// share their first 74 bytes and differ only in this slice's last 8.
		/// </summary>
		internal static string fty()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 32850, 82);
		}

		/// <summary>
		/// This is the 74-byte prefix of fty's slice at 32850, ending at byte 32923.
		/// </summary>
		internal static string ftz()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 32850, 74);
		}

		internal static string fua()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 50648, 90);
		}

		internal static string fub()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 57500, 76);
		}

		internal static string fuc()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 36182, 88);
		}

		internal static string fud()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 61802, 90);
		}

		internal static string fue()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 38142, 98);
		}

		internal static string fuf()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 39104, 74);
		}

		internal static string fug()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 39830, 60);
		}

		internal static string fuh()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 35338, 62);
		}

		internal static string fui()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 52112, 90);
		}

		/// <summary>
		/// This reads 80 bytes from 41812. fum starts at the same offset with 70 bytes, so fum
		/// returns this text minus bytes 41882 through 41891.
		/// </summary>
		internal static string fuj()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 41812, 80);
		}

		internal static string fuk()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 42678, 82);
		}

		internal static string ful()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 43422, 86);
		}

		/// <summary>
		/// This is the 70-byte prefix of fuj's slice, bytes 41812 through 41881.
		/// </summary>
		internal static string fum()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 41812, 70);
		}

		/// <summary>
		/// This reads bytes 20260 through 20319, and fni's slice begins at 20320, directly after.
		/// Growing this slice would take in fni's first bytes.
		/// </summary>
		internal static string fun()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 20260, 60);
		}

		internal static string fuo()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 45412, 58);
		}

		internal static string fup()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 60180, 62);
		}

		internal static string fuq()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 39660, 58);
		}

		internal static string fur()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 47024, 60);
		}

		internal static string fus()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 47382, 26);
		}

		internal static string fut()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 47646, 32);
		}

		/// <summary>
		/// This reads bytes 18252 through 18269. It begins at the first byte past fne's slice,
		/// which ends at 18251.
		/// </summary>
		internal static string fuu()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 18252, 18);
		}

		internal static string fuv()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 38406, 18);
		}

		/// <summary>
		/// At 126 bytes, this is the longest slice here. It starts at 48936, right where fpk's
		/// ends. UTF-8 needs at least one byte per UTF-16 character, so the result is at most 126
		/// characters and shorter wherever the bytes hold non-ASCII characters.
		/// </summary>
		internal static string fuw()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 48936, 126);
		}

		/// <summary>
		/// At 6 bytes, this is the shortest slice, 49070 through 49075. Bytes 49062 through 49069,
		/// between the end of fuw's slice and this start, are read by no accessor in this class.
		/// </summary>
		internal static string fux()
		{
			return ((Encoding)cni).GetString((byte[])cnh, 49070, 6);
		}
	}
}
