/*
 * Hands out text that is stored as slices of one shared byte table: every accessor in bj reads the
 * byte array in xh at its own fixed offset and count and turns those bytes into a string with the
 * Encoding held in xi. The accessors only read xh and xi and never write them, so they share no
 * other state and can be called in any order once both fields hold values. Many slices overlap or
 * sit end to end, so one stretch of bytes can feed several strings. The farthest end any slice
 * reaches is 41088, from atx, so xh needs at least that many bytes for every accessor to stay in
 * range.
 */
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;

namespace TendencyAnalysis.Properties
{
	internal sealed partial class bj
	{
		/// <summary>
		/// Each accessor decodes its own byte range of the shared table xh with the encoding held
		/// in xi, and returns the result as a string. Every call decodes again, and nothing is
		/// cached here. If offset plus count runs past the end of xh,
		/// Encoding.GetString throws ArgumentOutOfRangeException. If xi is not an Encoding, the
		/// cast throws InvalidCastException.
		/// </summary>
		internal static string asd()
		{
			// Reads bytes 10368 through 10399 (offset 10368 plus count 32, minus one), and no
			// other accessor's slice starts, ends or overlaps inside that span, so changing this
			// range affects asd alone.
			return ((Encoding)xi).GetString((byte[])xh, 10368, 32);
		}

		internal static string ase()
		{
			// Starts at 27696, the byte where ath's slice ends (27694 + 2). ath starts where bay
			// ends (27678 + 16 = 27694), and bay starts where aui ends (27616 + 62 = 27678). The
			// four slices cover 27616 to 27728 with no gap or overlap, so changing one length
			// without shifting the next offset would open a gap or an overlap.
			return ((Encoding)xi).GetString((byte[])xh, 27696, 32);
		}

		internal static string asf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7096, 34);
		}

		internal static string asg()
		{
			// Ends at 26486 + 32 = 26518, the offset at which auj's 62-byte slice begins.
			return ((Encoding)xi).GetString((byte[])xh, 26486, 32);
		}

		internal static string ash()
		{
			// Ends at 25718 + 40 = 25758, the shared start of bal, bam and ban.
			return ((Encoding)xi).GetString((byte[])xh, 25718, 40);
		}

		internal static string asi()
		{
			return ((Encoding)xi).GetString((byte[])xh, 24782, 32);
		}

		internal static string asj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8826, 44);
		}

		internal static string ask()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7402, 32);
		}

		internal static string asl()
		{
			// aum ends at 22186 + 62 = 22248, where this slice begins, and this slice ends at
			// 22248 + 26 = 22274, where azf begins, so aum, asl and azf read one unbroken run of
			// 128 bytes.
			return ((Encoding)xi).GetString((byte[])xh, 22248, 26);
		}

		internal static string asm()
		{
			return ((Encoding)xi).GetString((byte[])xh, 21714, 32);
		}

		internal static string asn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 3748, 28);
		}

		internal static string aso()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4724, 38);
		}

		internal static string asp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 19812, 34);
		}

		internal static string asq()
		{
			// Shares offset 3748 with asn, which takes 28 bytes where this takes 36, so asn's
			// bytes are the first 28 of these. GetString decodes each slice on its own, so whether
			// asn's string is also a prefix of this one depends on the encoding in xi.
			return ((Encoding)xi).GetString((byte[])xh, 3748, 36);
		}

		internal static string asr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 18480, 36);
		}

		internal static string ass()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17670, 28);
		}

		internal static string ast()
		{
			// ays ends here at 16034 + 4 = 16038, and this slice ends at 16038 + 54 = 16092, where
			// ayr begins, so ays, ast and ayr cover 16034 to 16096 in that order.
			return ((Encoding)xi).GetString((byte[])xh, 16038, 54);
		}

		internal static string asu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 40488, 38);
		}

		internal static string asv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 14024, 18);
		}

		internal static string asw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6660, 16);
		}

		internal static string asx()
		{
			// Begins at 6078, where avx's slice (6038 + 40) ends.
			return ((Encoding)xi).GetString((byte[])xh, 6078, 24);
		}

		internal static string asy()
		{
			return ((Encoding)xi).GetString((byte[])xh, 35436, 30);
		}

		internal static string asz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26054, 34);
		}

		internal static string ata()
		{
			// Every offset and count in bj is even, and 2, used here, is the smallest count. If
			// the encoding in xi uses two bytes per character, every slice therefore holds whole
			// characters, and this one holds exactly one.
			return ((Encoding)xi).GetString((byte[])xh, 1138, 2);
		}

		internal static string atb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 1326, 2);
		}

		internal static string atc()
		{
			// Starts at the same 1138 as ata but reads 4 bytes, so its first two bytes are the two
			// that ata reads.
			return ((Encoding)xi).GetString((byte[])xh, 1138, 4);
		}

		internal static string atd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 30468, 4);
		}

		internal static string ate()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34642, 4);
		}

		internal static string atf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 33788, 4);
		}

		internal static string atg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11866, 2);
		}

		internal static string ath()
		{
			return ((Encoding)xi).GetString((byte[])xh, 27694, 2);
		}

		internal static string ati()
		{
			return ((Encoding)xi).GetString((byte[])xh, 10838, 2);
		}

		internal static string atj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2348, 6);
		}

		internal static string atk()
		{
			return ((Encoding)xi).GetString((byte[])xh, 78, 4);
		}

		internal static string atl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7664, 6);
		}

		internal static string atm()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8534, 6);
		}

		internal static string atn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8180, 6);
		}

		internal static string ato()
		{
			return ((Encoding)xi).GetString((byte[])xh, 23772, 6);
		}

		internal static string atp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6182, 6);
		}

		internal static string atq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 110, 10);
		}

		internal static string atr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 10860, 14);
		}

		internal static string ats()
		{
			return ((Encoding)xi).GetString((byte[])xh, 932, 26);
		}

		internal static string att()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15884, 28);
		}

		internal static string atu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9254, 18);
		}

		internal static string atv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 35602, 6);
		}

		internal static string atw()
		{
			// Shares offset 35602 with atv and reads two more bytes, 8 against 6.
			return ((Encoding)xi).GetString((byte[])xh, 35602, 8);
		}

		internal static string atx()
		{
			// Ends at 41084 + 4 = 41088, the farthest end of any slice; the next farthest is axq
			// at 40998. If xh has a length from 40998 to 41087, atx is the only accessor whose
			// range runs past the end.
			return ((Encoding)xi).GetString((byte[])xh, 41084, 4);
		}

		internal static string aty()
		{
			return ((Encoding)xi).GetString((byte[])xh, 38116, 36);
		}

		internal static string atz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 36508, 38);
		}

		internal static string aua()
		{
			return ((Encoding)xi).GetString((byte[])xh, 39098, 54);
		}

		internal static string aub()
		{
			// Covers 39100 to 39126, inside aua's 39098 to 39152, starting two bytes later, so the
			// two read 26 of the same bytes.
			return ((Encoding)xi).GetString((byte[])xh, 39100, 26);
		}

		internal static string auc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26170, 26);
		}

		internal static string aud()
		{
			// Starts at 688, where avj's slice (644 + 44) ends.
			return ((Encoding)xi).GetString((byte[])xh, 688, 20);
		}

		internal static string aue()
		{
			return ((Encoding)xi).GetString((byte[])xh, 19526, 32);
		}

		internal static string auf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17040, 60);
		}

		internal static string aug()
		{
			// auf, aug and auo all start at 17040 with counts 60, 62 and 48. This one is the
			// longest and reaches 17102, so the other two read leading parts of its bytes.
			return ((Encoding)xi).GetString((byte[])xh, 17040, 62);
		}

		internal static string auh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 28722, 62);
		}

		internal static string aui()
		{
			return ((Encoding)xi).GetString((byte[])xh, 27616, 62);
		}

		internal static string auj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26518, 62);
		}

		internal static string auk()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25110, 62);
		}

		internal static string aul()
		{
			return ((Encoding)xi).GetString((byte[])xh, 36748, 62);
		}

		internal static string aum()
		{
			return ((Encoding)xi).GetString((byte[])xh, 22186, 62);
		}

		internal static string aun()
		{
			return ((Encoding)xi).GetString((byte[])xh, 20986, 62);
		}

		internal static string auo()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17040, 48);
		}

		internal static string aup()
		{
			return ((Encoding)xi).GetString((byte[])xh, 19050, 40);
		}

		internal static string auq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 18060, 42);
		}

		internal static string aur()
		{
			return ((Encoding)xi).GetString((byte[])xh, 1750, 40);
		}

		internal static string aus()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2662, 32);
		}

		internal static string aut()
		{
			return ((Encoding)xi).GetString((byte[])xh, 14742, 36);
		}

		internal static string auu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4874, 40);
		}

		internal static string auv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 12588, 24);
		}

		internal static string auw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 12026, 28);
		}

		internal static string aux()
		{
			return ((Encoding)xi).GetString((byte[])xh, 35486, 12);
		}

		internal static string auy()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11592, 24);
		}

		internal static string auz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6534, 34);
		}

		internal static string ava()
		{
			return ((Encoding)xi).GetString((byte[])xh, 10146, 38);
		}

		internal static string avb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 3598, 38);
		}

		internal static string avc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8468, 28);
		}

		internal static string avd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7478, 28);
		}

		internal static string ave()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6922, 28);
		}

		internal static string avf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2104, 56);
		}

		internal static string avg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4992, 58);
		}

		internal static string avh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 3638, 58);
		}

		internal static string avi()
		{
			// Shares offset 2104 with avf and reads two more bytes, 58 against 56. Both start
			// where axv's slice ends (2060 + 44).
			return ((Encoding)xi).GetString((byte[])xh, 2104, 58);
		}

		internal static string avj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 644, 44);
		}

		internal static string avk()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7580, 28);
		}

		internal static string avl()
		{
			// Covers 6532 to 6596, which wholly contains auz's 6534 to 6568, so edits to those
			// bytes reach both strings.
			return ((Encoding)xi).GetString((byte[])xh, 6532, 64);
		}

		internal static string avm()
		{
			return ((Encoding)xi).GetString((byte[])xh, 21872, 68);
		}

		internal static string avn()
		{
			// Starts at 35794, where axj's slice (35752 + 42) ends.
			return ((Encoding)xi).GetString((byte[])xh, 35794, 52);
		}

		internal static string avo()
		{
			return ((Encoding)xi).GetString((byte[])xh, 37434, 48);
		}

		internal static string avp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 38780, 38);
		}

		internal static string avq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13030, 38);
		}

		internal static string avr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 40242, 54);
		}

		internal static string avs()
		{
			// The only slice starting at offset 0; it covers bytes 0 to 59.
			return ((Encoding)xi).GetString((byte[])xh, 0, 60);
		}

		internal static string avt()
		{
			return ((Encoding)xi).GetString((byte[])xh, 29844, 54);
		}

		internal static string avu()
		{
			// Covers 2660 to 2706, enclosing aus's 2662 to 2694, and ends where azc begins at
			// 2706.
			return ((Encoding)xi).GetString((byte[])xh, 2660, 46);
		}

		internal static string avv()
		{
			// Covers 3596 to 3638, enclosing avb's 3598 to 3636 with two extra bytes at each end,
			// and ends exactly where avh begins at 3638.
			return ((Encoding)xi).GetString((byte[])xh, 3596, 42);
		}

		internal static string avw()
		{
			// Covers 4872 to 4926, which holds auu's 4874 to 4914 with two extra bytes before and
			// twelve after.
			return ((Encoding)xi).GetString((byte[])xh, 4872, 54);
		}

		internal static string avx()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6038, 40);
		}

		internal static string avy()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7056, 36);
		}

		internal static string avz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8232, 36);
		}

		internal static string awa()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9060, 36);
		}

		internal static string awb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9830, 36);
		}

		internal static string awc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 10630, 36);
		}

		internal static string awd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11426, 36);
		}

		internal static string awe()
		{
			return ((Encoding)xi).GetString((byte[])xh, 12108, 36);
		}

		internal static string awf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 40854, 36);
		}

		internal static string awg()
		{
			// Ends at 13986 + 38 = 14024, the offset of asv. awj shares this start but stops two
			// bytes earlier, at 14022.
			return ((Encoding)xi).GetString((byte[])xh, 13986, 38);
		}

		internal static string awh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 30168, 38);
		}

		internal static string awi()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15454, 38);
		}

		internal static string awj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13986, 36);
		}

		internal static string awk()
		{
			// Reads 108 bytes from 19394, one of the longest counts. bbl ends at this offset
			// (19352 + 42), awx ends where bbl starts (19346 + 6), and ayk ends where awx starts
			// (19318 + 28), so 19318 to 19502 is one unbroken run across four accessors.
			return ((Encoding)xi).GetString((byte[])xh, 19394, 108);
		}

		internal static string awl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 20770, 26);
		}

		internal static string awm()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6780, 40);
		}

		internal static string awn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 37114, 42);
		}

		internal static string awo()
		{
			return ((Encoding)xi).GetString((byte[])xh, 22012, 30);
		}

		internal static string awp()
		{
			// Ends at 24096 + 80 = 24176, the offset at which bbg begins.
			return ((Encoding)xi).GetString((byte[])xh, 24096, 80);
		}

		internal static string awq()
		{
			// Ends at 25220 + 58 = 25278, where bbd begins.
			return ((Encoding)xi).GetString((byte[])xh, 25220, 58);
		}

		internal static string awr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25886, 24);
		}

		internal static string aws()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26296, 22);
		}

		internal static string awt()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26998, 36);
		}

		internal static string awu()
		{
			// Covers 15156 to 15188 and contains bbc's 15158 to 15176.
			return ((Encoding)xi).GetString((byte[])xh, 15156, 32);
		}

		internal static string awv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 30336, 42);
		}

		internal static string aww()
		{
			return ((Encoding)xi).GetString((byte[])xh, 18964, 10);
		}

		internal static string awx()
		{
			return ((Encoding)xi).GetString((byte[])xh, 19346, 6);
		}

		internal static string awy()
		{
			return ((Encoding)xi).GetString((byte[])xh, 29646, 14);
		}

		internal static string awz()
		{
			// Covers 17720 to 17742. bbt starts 10 bytes in at 17730 and ends at the same 17742.
			return ((Encoding)xi).GetString((byte[])xh, 17720, 22);
		}

		internal static string axa()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7974, 4);
		}

		internal static string axb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 28380, 20);
		}

		internal static string axc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 5822, 2);
		}

		internal static string axd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 27974, 18);
		}

		internal static string axe()
		{
			return ((Encoding)xi).GetString((byte[])xh, 31278, 44);
		}

		internal static string axf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 32118, 44);
		}

		internal static string axg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 33378, 34);
		}

		internal static string axh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34338, 42);
		}

		internal static string axi()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34834, 36);
		}

		internal static string axj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 35752, 42);
		}

		internal static string axk()
		{
			// Covers 13116 to 13164 and encloses bau's 13118 to 13152.
			return ((Encoding)xi).GetString((byte[])xh, 13116, 48);
		}

		internal static string axl()
		{
			// Covers 26622 to 26664 and encloses bah's 26624 to 26652.
			return ((Encoding)xi).GetString((byte[])xh, 26622, 42);
		}

		internal static string axm()
		{
			// Covers 15322 to 15370 and encloses bai's 15324 to 15358.
			return ((Encoding)xi).GetString((byte[])xh, 15322, 48);
		}

		internal static string axn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 28190, 24);
		}

		internal static string axo()
		{
			return ((Encoding)xi).GetString((byte[])xh, 322, 2);
		}

		internal static string axp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 39254, 6);
		}

		internal static string axq()
		{
			// Ends at 40928 + 70 = 40998, the second farthest end after atx.
			return ((Encoding)xi).GetString((byte[])xh, 40928, 70);
		}

		internal static string axr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 94, 4);
		}

		internal static string axs()
		{
			return ((Encoding)xi).GetString((byte[])xh, 890, 4);
		}

		internal static string axt()
		{
			return ((Encoding)xi).GetString((byte[])xh, 440, 4);
		}

		internal static string axu()
		{
			// Covers 996 to 1040 and encloses ayw's 998 to 1028.
			return ((Encoding)xi).GetString((byte[])xh, 996, 44);
		}

		internal static string axv()
		{
			// Covers 2060 to 2104, enclosing azn's 2062 to 2092, and ends where avf and avi start.
			return ((Encoding)xi).GetString((byte[])xh, 2060, 44);
		}

		internal static string axw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 32500, 44);
		}

		internal static string axx()
		{
			// Covers 4404 to 4446 and encloses azr's 4406 to 4434.
			return ((Encoding)xi).GetString((byte[])xh, 4404, 42);
		}

		internal static string axy()
		{
			// Covers 11730 to 11772 and encloses azh's 11732 to 11760.
			return ((Encoding)xi).GetString((byte[])xh, 11730, 42);
		}

		internal static string axz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13096, 2);
		}

		internal static string aya()
		{
			return ((Encoding)xi).GetString((byte[])xh, 5580, 6);
		}

		internal static string ayb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 5500, 6);
		}

		internal static string ayc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 35898, 44);
		}

		internal static string ayd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7608, 44);
		}

		internal static string aye()
		{
			return ((Encoding)xi).GetString((byte[])xh, 14892, 62);
		}

		internal static string ayf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13068, 24);
		}

		internal static string ayg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4590, 18);
		}

		internal static string ayh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13832, 26);
		}

		internal static string ayi()
		{
			// avq ends at 13030 + 38 = 13068, where ayf and ayi both begin. ayf takes 24 bytes and
			// this takes 26.
			return ((Encoding)xi).GetString((byte[])xh, 13068, 26);
		}

		internal static string ayj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 12438, 22);
		}

		internal static string ayk()
		{
			return ((Encoding)xi).GetString((byte[])xh, 19318, 28);
		}

		internal static string ayl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11366, 28);
		}

		internal static string aym()
		{
			return ((Encoding)xi).GetString((byte[])xh, 10706, 28);
		}

		internal static string ayn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 28050, 26);
		}

		internal static string ayo()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9464, 28);
		}

		internal static string ayp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 33838, 24);
		}

		internal static string ayq()
		{
			// Starts at 4762, where aso's slice (4724 + 38) ends.
			return ((Encoding)xi).GetString((byte[])xh, 4762, 4);
		}

		internal static string ayr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 16092, 4);
		}

		internal static string ays()
		{
			return ((Encoding)xi).GetString((byte[])xh, 16034, 4);
		}

		internal static string ayt()
		{
			// Starts at 8186, where atn ends (8180 + 6), and both lie inside azx's 8164 to 8194.
			return ((Encoding)xi).GetString((byte[])xh, 8186, 2);
		}

		internal static string ayu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 466, 2);
		}

		internal static string ayv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15814, 10);
		}

		internal static string ayw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 998, 30);
		}

		internal static string ayx()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26736, 26);
		}

		internal static string ayy()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26100, 16);
		}

		internal static string ayz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25810, 38);
		}

		internal static string aza()
		{
			return ((Encoding)xi).GetString((byte[])xh, 24838, 38);
		}

		internal static string azb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34974, 38);
		}

		internal static string azc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2706, 32);
		}

		internal static string azd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 12208, 30);
		}

		internal static string aze()
		{
			// Starts at 21746, where asm's slice (21714 + 32) ends.
			return ((Encoding)xi).GetString((byte[])xh, 21746, 34);
		}

		internal static string azf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 22274, 40);
		}

		internal static string azg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 20448, 34);
		}

		internal static string azh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11732, 28);
		}

		internal static string azi()
		{
			// Ends at 8452 + 16 = 8468, where avc begins.
			return ((Encoding)xi).GetString((byte[])xh, 8452, 16);
		}

		internal static string azj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 18884, 38);
		}

		internal static string azk()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17782, 38);
		}

		internal static string azl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 5832, 38);
		}

		internal static string azm()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15388, 32);
		}

		internal static string azn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2062, 30);
		}

		internal static string azo()
		{
			return ((Encoding)xi).GetString((byte[])xh, 3490, 34);
		}

		internal static string azp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34018, 34);
		}

		internal static string azq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 1610, 34);
		}

		internal static string azr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4406, 28);
		}

		internal static string azs()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11258, 28);
		}

		internal static string azt()
		{
			return ((Encoding)xi).GetString((byte[])xh, 10564, 30);
		}

		internal static string azu()
		{
			// Starts at 9866, where awb's slice (9830 + 36) ends.
			return ((Encoding)xi).GetString((byte[])xh, 9866, 22);
		}

		internal static string azv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9314, 30);
		}

		internal static string azw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8716, 22);
		}

		internal static string azx()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8164, 30);
		}

		internal static string azy()
		{
			return ((Encoding)xi).GetString((byte[])xh, 38284, 22);
		}

		internal static string azz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4352, 38);
		}

		internal static string baa()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4352, 50);
		}

		internal static string bab()
		{
			// azz, baa and bab all start at 4352 with counts 38, 50 and 52. bal, bam and ban
			// repeat that same set of counts from offset 25758.
			return ((Encoding)xi).GetString((byte[])xh, 4352, 52);
		}

		internal static string bac()
		{
			return ((Encoding)xi).GetString((byte[])xh, 3066, 30);
		}

		internal static string bad()
		{
			return ((Encoding)xi).GetString((byte[])xh, 23420, 30);
		}

		internal static string bae()
		{
			return ((Encoding)xi).GetString((byte[])xh, 31960, 40);
		}

		internal static string baf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 254, 40);
		}

		internal static string bag()
		{
			return ((Encoding)xi).GetString((byte[])xh, 20796, 44);
		}

		internal static string bah()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26624, 28);
		}

		internal static string bai()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15324, 34);
		}

		internal static string baj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 38988, 22);
		}

		internal static string bak()
		{
			// Ends at 38764 + 16 = 38780, where avp begins.
			return ((Encoding)xi).GetString((byte[])xh, 38764, 16);
		}

		internal static string bal()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25758, 38);
		}

		internal static string bam()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25758, 50);
		}

		internal static string ban()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25758, 52);
		}

		internal static string bao()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34700, 30);
		}

		internal static string bap()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34278, 30);
		}

		internal static string baq()
		{
			// Starts at 294, where baf's slice (254 + 40) ends, and contains axo's two bytes at
			// 322.
			return ((Encoding)xi).GetString((byte[])xh, 294, 40);
		}

		internal static string bar()
		{
			return ((Encoding)xi).GetString((byte[])xh, 32078, 40);
		}

		internal static string bas()
		{
			return ((Encoding)xi).GetString((byte[])xh, 31346, 44);
		}

		internal static string bat()
		{
			return ((Encoding)xi).GetString((byte[])xh, 30588, 28);
		}

		internal static string bau()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13118, 34);
		}

		internal static string bav()
		{
			return ((Encoding)xi).GetString((byte[])xh, 29406, 32);
		}

		internal static string baw()
		{
			// Starts at 18654, where bbm's slice (18610 + 44) ends.
			return ((Encoding)xi).GetString((byte[])xh, 18654, 20);
		}

		internal static string bax()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17962, 34);
		}

		internal static string bay()
		{
			return ((Encoding)xi).GetString((byte[])xh, 27678, 16);
		}

		internal static string baz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26940, 16);
		}

		internal static string bba()
		{
			// Shares offset 26940 with baz and reads twice as many bytes, 32 against 16.
			return ((Encoding)xi).GetString((byte[])xh, 26940, 32);
		}

		internal static string bbb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26318, 28);
		}

		internal static string bbc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15158, 18);
		}

		internal static string bbd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25278, 22);
		}

		internal static string bbe()
		{
			// Ends at 24768 + 14 = 24782, the offset of asi.
			return ((Encoding)xi).GetString((byte[])xh, 24768, 14);
		}

		internal static string bbf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 24504, 18);
		}

		internal static string bbg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 24176, 20);
		}

		internal static string bbh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11982, 44);
		}

		internal static string bbi()
		{
			return ((Encoding)xi).GetString((byte[])xh, 40674, 44);
		}

		internal static string bbj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 21608, 48);
		}

		internal static string bbk()
		{
			// Ends at 20702 + 68 = 20770, where awl begins, and awl ends at 20796, where bag
			// begins, so bbk, awl and bag cover 20702 to 20840 without a gap.
			return ((Encoding)xi).GetString((byte[])xh, 20702, 68);
		}

		internal static string bbl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 19352, 42);
		}

		internal static string bbm()
		{
			return ((Encoding)xi).GetString((byte[])xh, 18610, 44);
		}

		internal static string bbn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2264, 16);
		}

		internal static string bbo()
		{
			// Starts at 19090, where aup's slice (19050 + 40) ends.
			return ((Encoding)xi).GetString((byte[])xh, 19090, 40);
		}

		internal static string bbp()
		{
			// At 106 bytes this is one of the longest counts, behind bcj's 514 and awk's 108.
			return ((Encoding)xi).GetString((byte[])xh, 11100, 106);
		}

		internal static string bbq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 22534, 32);
		}

		internal static string bbr()
		{
			// Starts at the same 7056 as avy but reads 34 bytes instead of 36.
			return ((Encoding)xi).GetString((byte[])xh, 7056, 34);
		}

		internal static string bbs()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8926, 16);
		}

		internal static string bbt()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17730, 12);
		}

		internal static string bbu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 28088, 12);
		}

		internal static string bbv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 22654, 26);
		}

		internal static string bbw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9104, 20);
		}

		internal static string bbx()
		{
			// Ends at 37072 + 42 = 37114, the offset of awn.
			return ((Encoding)xi).GetString((byte[])xh, 37072, 42);
		}

		internal static string bby()
		{
			return ((Encoding)xi).GetString((byte[])xh, 27192, 60);
		}

		internal static string bbz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 5586, 22);
		}

		internal static string bca()
		{
			// Ends at 24490 + 14 = 24504, where bbf begins.
			return ((Encoding)xi).GetString((byte[])xh, 24490, 14);
		}

		internal static string bcb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26828, 22);
		}

		internal static string bcc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 38920, 28);
		}

		internal static string bcd()
		{
			// Starts at 9096, where awa's slice (9060 + 36) ends.
			return ((Encoding)xi).GetString((byte[])xh, 9096, 4);
		}

		internal static string bce()
		{
			// Covers 10836 to 10842 and encloses ati's 10838 to 10840.
			return ((Encoding)xi).GetString((byte[])xh, 10836, 6);
		}

		internal static string bcf()
		{
			// Ends at 30330 + 6 = 30336, awv's offset.
			return ((Encoding)xi).GetString((byte[])xh, 30330, 6);
		}

		internal static string bcg()
		{
			// Covers 11864 to 11876 and encloses atg's 11866 to 11868.
			return ((Encoding)xi).GetString((byte[])xh, 11864, 12);
		}

		internal static string bch()
		{
			return ((Encoding)xi).GetString((byte[])xh, 39478, 58);
		}

		internal static string bci()
		{
			return ((Encoding)xi).GetString((byte[])xh, 14376, 34);
		}

		internal static string bcj()
		{
			// The longest slice by far, 514 bytes from 13228 to 13742. Since it is decoded again
			// on every call, each call allocates a string of that size.
			return ((Encoding)xi).GetString((byte[])xh, 13228, 514);
		}

		internal static string bck()
		{
			// Reads 94 bytes, 1830 to 1924, a span that no other accessor's slice touches.
			return ((Encoding)xi).GetString((byte[])xh, 1830, 94);
		}

		internal static string bcl()
		{
			// Reads 7828 to 7848, a span shared with no other slice, so changing it affects bcl
			// alone.
			return ((Encoding)xi).GetString((byte[])xh, 7828, 20);
		}
	}
}
