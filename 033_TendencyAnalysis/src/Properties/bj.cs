using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;

namespace TendencyAnalysis.Properties
{
	internal sealed partial class bj
	{
		/// <summary>
		/// Each accessor decodes its own byte range of the shared table xh with the encoding held
		/// in xi, and returns the result as object, so callers must cast it to string. Every call
		/// decodes again, and nothing is cached here. If offset plus count runs past the end of xh,
		/// Encoding.GetString throws ArgumentOutOfRangeException. If xi is not an Encoding, the
		/// cast throws InvalidCastException.
		/// </summary>
		internal static object asd()
		{
			// The offset and the byte count are tied to where this text sits inside xh. If bytes
			// are inserted or removed anywhere before offset 10368, this range and every later
			// range in the file shift. Every offset and count in this file is even, and new
			// entries should keep that pattern.
			return ((Encoding)xi).GetString((byte[])xh, 10368, 32);
		}

		internal static object ase()
		{
			return ((Encoding)xi).GetString((byte[])xh, 27696, 32);
		}

		internal static object asf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7096, 34);
		}

		internal static object asg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26486, 32);
		}

		internal static object ash()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25718, 40);
		}

		internal static object asi()
		{
			return ((Encoding)xi).GetString((byte[])xh, 24782, 32);
		}

		internal static object asj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8826, 44);
		}

		internal static object ask()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7402, 32);
		}

		internal static object asl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 22248, 26);
		}

		internal static object asm()
		{
			return ((Encoding)xi).GetString((byte[])xh, 21714, 32);
		}

		/// <summary>
		/// This range starts at the same offset as asq (3748) but reads 28 bytes instead of 36. It
		/// is a prefix of asq's text, so changing those shared bytes changes both results.
		/// </summary>
		internal static object asn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 3748, 28);
		}

		internal static object aso()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4724, 38);
		}

		internal static object asp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 19812, 34);
		}

		/// <summary>
		/// This range reads the same start as asn and goes 8 bytes further (3748 + 36 = 3784
		/// against 3748 + 28 = 3776).
		/// </summary>
		internal static object asq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 3748, 36);
		}

		internal static object asr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 18480, 36);
		}

		internal static object ass()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17670, 28);
		}

		internal static object ast()
		{
			return ((Encoding)xi).GetString((byte[])xh, 16038, 54);
		}

		internal static object asu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 40488, 38);
		}

		internal static object asv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 14024, 18);
		}

		internal static object asw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6660, 16);
		}

		internal static object asx()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6078, 24);
		}

		internal static object asy()
		{
			return ((Encoding)xi).GetString((byte[])xh, 35436, 30);
		}

		internal static object asz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26054, 34);
		}

		/// <summary>
		/// The 2 bytes here are the first half of atc's range at 1138, so ata's text is always a
		/// prefix of atc's.
		/// </summary>
		internal static object ata()
		{
			return ((Encoding)xi).GetString((byte[])xh, 1138, 2);
		}

		internal static object atb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 1326, 2);
		}

		internal static object atc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 1138, 4);
		}

		internal static object atd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 30468, 4);
		}

		internal static object ate()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34642, 4);
		}

		internal static object atf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 33788, 4);
		}

		internal static object atg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11866, 2);
		}

		internal static object ath()
		{
			return ((Encoding)xi).GetString((byte[])xh, 27694, 2);
		}

		internal static object ati()
		{
			return ((Encoding)xi).GetString((byte[])xh, 10838, 2);
		}

		internal static object atj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2348, 6);
		}

		internal static object atk()
		{
			return ((Encoding)xi).GetString((byte[])xh, 78, 4);
		}

		internal static object atl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7664, 6);
		}

		internal static object atm()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8534, 6);
		}

		internal static object atn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8180, 6);
		}

		internal static object ato()
		{
			return ((Encoding)xi).GetString((byte[])xh, 23772, 6);
		}

		internal static object atp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6182, 6);
		}

		internal static object atq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 110, 10);
		}

		internal static object atr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 10860, 14);
		}

		internal static object ats()
		{
			return ((Encoding)xi).GetString((byte[])xh, 932, 26);
		}

		internal static object att()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15884, 28);
		}

		internal static object atu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9254, 18);
		}

		internal static object atv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 35602, 6);
		}

		/// <summary>
		/// This range extends atv's range at 35602 from 6 to 8 bytes. The two accessors share their
		/// first 6 bytes.
		/// </summary>
		internal static object atw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 35602, 8);
		}

		internal static object atx()
		{
			return ((Encoding)xi).GetString((byte[])xh, 41084, 4);
		}

		internal static object aty()
		{
			return ((Encoding)xi).GetString((byte[])xh, 38116, 36);
		}

		internal static object atz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 36508, 38);
		}

		/// <summary>
		/// This range covers bytes 39098 to 39152. aub starts only 2 bytes later, at 39100, so
		/// aub's 26 bytes lie inside this range. Editing that region of xh changes both results.
		/// </summary>
		internal static object aua()
		{
			return ((Encoding)xi).GetString((byte[])xh, 39098, 54);
		}

		internal static object aub()
		{
			return ((Encoding)xi).GetString((byte[])xh, 39100, 26);
		}

		internal static object auc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26170, 26);
		}

		internal static object aud()
		{
			return ((Encoding)xi).GetString((byte[])xh, 688, 20);
		}

		internal static object aue()
		{
			return ((Encoding)xi).GetString((byte[])xh, 19526, 32);
		}

		/// <summary>
		/// Three accessors start at 17040: auo reads 48 bytes, auf 60 and aug 62. Each shorter
		/// result is a prefix of the longer ones, so the region from 17040 to 17102 has to be kept
		/// intact for all three.
		/// </summary>
		internal static object auf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17040, 60);
		}

		internal static object aug()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17040, 62);
		}

		internal static object auh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 28722, 62);
		}

		/// <summary>
		/// Several accessors here read 62-byte ranges at different offsets, so the same count does
		/// not mean the same text.
		/// </summary>
		internal static object aui()
		{
			return ((Encoding)xi).GetString((byte[])xh, 27616, 62);
		}

		internal static object auj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26518, 62);
		}

		internal static object auk()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25110, 62);
		}

		internal static object aul()
		{
			return ((Encoding)xi).GetString((byte[])xh, 36748, 62);
		}

		internal static object aum()
		{
			return ((Encoding)xi).GetString((byte[])xh, 22186, 62);
		}

		internal static object aun()
		{
			return ((Encoding)xi).GetString((byte[])xh, 20986, 62);
		}

		internal static object auo()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17040, 48);
		}

		internal static object aup()
		{
			return ((Encoding)xi).GetString((byte[])xh, 19050, 40);
		}

		internal static object auq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 18060, 42);
		}

		internal static object aur()
		{
			return ((Encoding)xi).GetString((byte[])xh, 1750, 40);
		}

		internal static object aus()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2662, 32);
		}

		internal static object aut()
		{
			return ((Encoding)xi).GetString((byte[])xh, 14742, 36);
		}

		internal static object auu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4874, 40);
		}

		internal static object auv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 12588, 24);
		}

		internal static object auw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 12026, 28);
		}

		internal static object aux()
		{
			return ((Encoding)xi).GetString((byte[])xh, 35486, 12);
		}

		internal static object auy()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11592, 24);
		}

		internal static object auz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6534, 34);
		}

		internal static object ava()
		{
			return ((Encoding)xi).GetString((byte[])xh, 10146, 38);
		}

		internal static object avb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 3598, 38);
		}

		internal static object avc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8468, 28);
		}

		internal static object avd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7478, 28);
		}

		internal static object ave()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6922, 28);
		}

		/// <summary>
		/// avf and avi both start at 2104, and avi reads 2 more bytes (58 against 56). avf's result
		/// is therefore avi's without its last 2 bytes.
		/// </summary>
		internal static object avf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2104, 56);
		}

		internal static object avg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4992, 58);
		}

		internal static object avh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 3638, 58);
		}

		internal static object avi()
		{
			// This range overlaps avf's exactly over its first 56 bytes.
			return ((Encoding)xi).GetString((byte[])xh, 2104, 58);
		}

		internal static object avj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 644, 44);
		}

		internal static object avk()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7580, 28);
		}

		/// <summary>
		/// avl starts at 6532 and spans 64 bytes, up to 6596. That range also contains auz's range
		/// (6534, 34 bytes), so the two share decoded content.
		/// </summary>
		internal static object avl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6532, 64);
		}

		internal static object avm()
		{
			return ((Encoding)xi).GetString((byte[])xh, 21872, 68);
		}

		internal static object avn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 35794, 52);
		}

		internal static object avo()
		{
			return ((Encoding)xi).GetString((byte[])xh, 37434, 48);
		}

		internal static object avp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 38780, 38);
		}

		internal static object avq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13030, 38);
		}

		internal static object avr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 40242, 54);
		}

		internal static object avs()
		{
			return ((Encoding)xi).GetString((byte[])xh, 0, 60);
		}

		internal static object avt()
		{
			return ((Encoding)xi).GetString((byte[])xh, 29844, 54);
		}

		internal static object avu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2660, 46);
		}

		internal static object avv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 3596, 42);
		}

		internal static object avw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4872, 54);
		}

		internal static object avx()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6038, 40);
		}

		/// <summary>
		/// avy reads 36 bytes from 7056, and bbr reads 34 bytes from the same offset. bbr's text is
		/// avy's minus the last 2 bytes.
		/// </summary>
		internal static object avy()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7056, 36);
		}

		internal static object avz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8232, 36);
		}

		internal static object awa()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9060, 36);
		}

		internal static object awb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9830, 36);
		}

		internal static object awc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 10630, 36);
		}

		internal static object awd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11426, 36);
		}

		internal static object awe()
		{
			return ((Encoding)xi).GetString((byte[])xh, 12108, 36);
		}

		internal static object awf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 40854, 36);
		}

		/// <summary>
		/// awg and awj share offset 13986 and read 38 and 36 bytes. awj is the shorter prefix.
		/// </summary>
		internal static object awg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13986, 38);
		}

		internal static object awh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 30168, 38);
		}

		internal static object awi()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15454, 38);
		}

		internal static object awj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13986, 36);
		}

		internal static object awk()
		{
			// This range is long (108 bytes), and it also contains bbl's range at 19352 to 19394
			// next to it. Changing bytes near 19394 affects neighbouring accessors.
			return ((Encoding)xi).GetString((byte[])xh, 19394, 108);
		}

		internal static object awl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 20770, 26);
		}

		internal static object awm()
		{
			return ((Encoding)xi).GetString((byte[])xh, 6780, 40);
		}

		internal static object awn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 37114, 42);
		}

		internal static object awo()
		{
			return ((Encoding)xi).GetString((byte[])xh, 22012, 30);
		}

		internal static object awp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 24096, 80);
		}

		internal static object awq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25220, 58);
		}

		internal static object awr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25886, 24);
		}

		internal static object aws()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26296, 22);
		}

		internal static object awt()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26998, 36);
		}

		internal static object awu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15156, 32);
		}

		internal static object awv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 30336, 42);
		}

		internal static object aww()
		{
			return ((Encoding)xi).GetString((byte[])xh, 18964, 10);
		}

		internal static object awx()
		{
			return ((Encoding)xi).GetString((byte[])xh, 19346, 6);
		}

		internal static object awy()
		{
			return ((Encoding)xi).GetString((byte[])xh, 29646, 14);
		}

		internal static object awz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17720, 22);
		}

		internal static object axa()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7974, 4);
		}

		internal static object axb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 28380, 20);
		}

		internal static object axc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 5822, 2);
		}

		internal static object axd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 27974, 18);
		}

		internal static object axe()
		{
			return ((Encoding)xi).GetString((byte[])xh, 31278, 44);
		}

		internal static object axf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 32118, 44);
		}

		internal static object axg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 33378, 34);
		}

		internal static object axh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34338, 42);
		}

		internal static object axi()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34834, 36);
		}

		internal static object axj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 35752, 42);
		}

		internal static object axk()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13116, 48);
		}

		internal static object axl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26622, 42);
		}

		internal static object axm()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15322, 48);
		}

		internal static object axn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 28190, 24);
		}

		internal static object axo()
		{
			return ((Encoding)xi).GetString((byte[])xh, 322, 2);
		}

		internal static object axp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 39254, 6);
		}

		internal static object axq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 40928, 70);
		}

		internal static object axr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 94, 4);
		}

		internal static object axs()
		{
			return ((Encoding)xi).GetString((byte[])xh, 890, 4);
		}

		internal static object axt()
		{
			return ((Encoding)xi).GetString((byte[])xh, 440, 4);
		}

		internal static object axu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 996, 44);
		}

		internal static object axv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2060, 44);
		}

		internal static object axw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 32500, 44);
		}

		internal static object axx()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4404, 42);
		}

		internal static object axy()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11730, 42);
		}

		internal static object axz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13096, 2);
		}

		internal static object aya()
		{
			return ((Encoding)xi).GetString((byte[])xh, 5580, 6);
		}

		internal static object ayb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 5500, 6);
		}

		internal static object ayc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 35898, 44);
		}

		internal static object ayd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7608, 44);
		}

		internal static object aye()
		{
			return ((Encoding)xi).GetString((byte[])xh, 14892, 62);
		}

		/// <summary>
		/// ayf and ayi both start at 13068, with 24 and 26 bytes. ayi extends ayf by 2 bytes.
		/// </summary>
		internal static object ayf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13068, 24);
		}

		internal static object ayg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4590, 18);
		}

		internal static object ayh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13832, 26);
		}

		internal static object ayi()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13068, 26);
		}

		internal static object ayj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 12438, 22);
		}

		internal static object ayk()
		{
			return ((Encoding)xi).GetString((byte[])xh, 19318, 28);
		}

		internal static object ayl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11366, 28);
		}

		internal static object aym()
		{
			return ((Encoding)xi).GetString((byte[])xh, 10706, 28);
		}

		internal static object ayn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 28050, 26);
		}

		internal static object ayo()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9464, 28);
		}

		internal static object ayp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 33838, 24);
		}

		internal static object ayq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4762, 4);
		}

		internal static object ayr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 16092, 4);
		}

		internal static object ays()
		{
			return ((Encoding)xi).GetString((byte[])xh, 16034, 4);
		}

		internal static object ayt()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8186, 2);
		}

		internal static object ayu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 466, 2);
		}

		internal static object ayv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15814, 10);
		}

		internal static object ayw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 998, 30);
		}

		internal static object ayx()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26736, 26);
		}

		internal static object ayy()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26100, 16);
		}

		internal static object ayz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25810, 38);
		}

		internal static object aza()
		{
			return ((Encoding)xi).GetString((byte[])xh, 24838, 38);
		}

		internal static object azb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34974, 38);
		}

		internal static object azc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2706, 32);
		}

		internal static object azd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 12208, 30);
		}

		internal static object aze()
		{
			return ((Encoding)xi).GetString((byte[])xh, 21746, 34);
		}

		internal static object azf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 22274, 40);
		}

		internal static object azg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 20448, 34);
		}

		internal static object azh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11732, 28);
		}

		internal static object azi()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8452, 16);
		}

		internal static object azj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 18884, 38);
		}

		internal static object azk()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17782, 38);
		}

		internal static object azl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 5832, 38);
		}

		internal static object azm()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15388, 32);
		}

		internal static object azn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2062, 30);
		}

		internal static object azo()
		{
			return ((Encoding)xi).GetString((byte[])xh, 3490, 34);
		}

		internal static object azp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34018, 34);
		}

		internal static object azq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 1610, 34);
		}

		internal static object azr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4406, 28);
		}

		internal static object azs()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11258, 28);
		}

		internal static object azt()
		{
			return ((Encoding)xi).GetString((byte[])xh, 10564, 30);
		}

		internal static object azu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9866, 22);
		}

		internal static object azv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9314, 30);
		}

		internal static object azw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8716, 22);
		}

		internal static object azx()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8164, 30);
		}

		internal static object azy()
		{
			return ((Encoding)xi).GetString((byte[])xh, 38284, 22);
		}

		/// <summary>
		/// azz, baa and bab all start at 4352 and read 38, 50 and 52 bytes. Each one is a prefix of
		/// the next. axx (4404) and azr (4406) start just past bab's end at 4404, so this region is
		/// densely shared.
		/// </summary>
		internal static object azz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4352, 38);
		}

		internal static object baa()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4352, 50);
		}

		internal static object bab()
		{
			return ((Encoding)xi).GetString((byte[])xh, 4352, 52);
		}

		internal static object bac()
		{
			return ((Encoding)xi).GetString((byte[])xh, 3066, 30);
		}

		internal static object bad()
		{
			return ((Encoding)xi).GetString((byte[])xh, 23420, 30);
		}

		internal static object bae()
		{
			return ((Encoding)xi).GetString((byte[])xh, 31960, 40);
		}

		internal static object baf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 254, 40);
		}

		internal static object bag()
		{
			return ((Encoding)xi).GetString((byte[])xh, 20796, 44);
		}

		internal static object bah()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26624, 28);
		}

		internal static object bai()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15324, 34);
		}

		internal static object baj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 38988, 22);
		}

		internal static object bak()
		{
			return ((Encoding)xi).GetString((byte[])xh, 38764, 16);
		}

		/// <summary>
		/// bal, bam and ban repeat the prefix pattern of azz, baa and bab at offset 25758, with 38,
		/// 50 and 52 bytes. The 52-byte range ends at 25810, which is exactly where ayz begins.
		/// </summary>
		internal static object bal()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25758, 38);
		}

		internal static object bam()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25758, 50);
		}

		internal static object ban()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25758, 52);
		}

		internal static object bao()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34700, 30);
		}

		internal static object bap()
		{
			return ((Encoding)xi).GetString((byte[])xh, 34278, 30);
		}

		internal static object baq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 294, 40);
		}

		internal static object bar()
		{
			return ((Encoding)xi).GetString((byte[])xh, 32078, 40);
		}

		internal static object bas()
		{
			return ((Encoding)xi).GetString((byte[])xh, 31346, 44);
		}

		internal static object bat()
		{
			return ((Encoding)xi).GetString((byte[])xh, 30588, 28);
		}

		internal static object bau()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13118, 34);
		}

		internal static object bav()
		{
			return ((Encoding)xi).GetString((byte[])xh, 29406, 32);
		}

		internal static object baw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 18654, 20);
		}

		internal static object bax()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17962, 34);
		}

		internal static object bay()
		{
			return ((Encoding)xi).GetString((byte[])xh, 27678, 16);
		}

		/// <summary>
		/// baz reads 16 bytes from 26940, and bba reads 32 bytes from the same place. baz is bba's
		/// first half.
		/// </summary>
		internal static object baz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26940, 16);
		}

		internal static object bba()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26940, 32);
		}

		internal static object bbb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26318, 28);
		}

		internal static object bbc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 15158, 18);
		}

		internal static object bbd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 25278, 22);
		}

		internal static object bbe()
		{
			return ((Encoding)xi).GetString((byte[])xh, 24768, 14);
		}

		internal static object bbf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 24504, 18);
		}

		internal static object bbg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 24176, 20);
		}

		internal static object bbh()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11982, 44);
		}

		internal static object bbi()
		{
			return ((Encoding)xi).GetString((byte[])xh, 40674, 44);
		}

		internal static object bbj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 21608, 48);
		}

		internal static object bbk()
		{
			return ((Encoding)xi).GetString((byte[])xh, 20702, 68);
		}

		internal static object bbl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 19352, 42);
		}

		internal static object bbm()
		{
			return ((Encoding)xi).GetString((byte[])xh, 18610, 44);
		}

		internal static object bbn()
		{
			return ((Encoding)xi).GetString((byte[])xh, 2264, 16);
		}

		internal static object bbo()
		{
			return ((Encoding)xi).GetString((byte[])xh, 19090, 40);
		}

		internal static object bbp()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11100, 106);
		}

		internal static object bbq()
		{
			return ((Encoding)xi).GetString((byte[])xh, 22534, 32);
		}

		internal static object bbr()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7056, 34);
		}

		internal static object bbs()
		{
			return ((Encoding)xi).GetString((byte[])xh, 8926, 16);
		}

		internal static object bbt()
		{
			return ((Encoding)xi).GetString((byte[])xh, 17730, 12);
		}

		internal static object bbu()
		{
			return ((Encoding)xi).GetString((byte[])xh, 28088, 12);
		}

		internal static object bbv()
		{
			return ((Encoding)xi).GetString((byte[])xh, 22654, 26);
		}

		internal static object bbw()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9104, 20);
		}

		internal static object bbx()
		{
			return ((Encoding)xi).GetString((byte[])xh, 37072, 42);
		}

		internal static object bby()
		{
			return ((Encoding)xi).GetString((byte[])xh, 27192, 60);
		}

		internal static object bbz()
		{
			return ((Encoding)xi).GetString((byte[])xh, 5586, 22);
		}

		internal static object bca()
		{
			return ((Encoding)xi).GetString((byte[])xh, 24490, 14);
		}

		internal static object bcb()
		{
			return ((Encoding)xi).GetString((byte[])xh, 26828, 22);
		}

		internal static object bcc()
		{
			return ((Encoding)xi).GetString((byte[])xh, 38920, 28);
		}

		internal static object bcd()
		{
			return ((Encoding)xi).GetString((byte[])xh, 9096, 4);
		}

		internal static object bce()
		{
			return ((Encoding)xi).GetString((byte[])xh, 10836, 6);
		}

		internal static object bcf()
		{
			return ((Encoding)xi).GetString((byte[])xh, 30330, 6);
		}

		internal static object bcg()
		{
			return ((Encoding)xi).GetString((byte[])xh, 11864, 12);
		}

		internal static object bch()
		{
			return ((Encoding)xi).GetString((byte[])xh, 39478, 58);
		}

		internal static object bci()
		{
			return ((Encoding)xi).GetString((byte[])xh, 14376, 34);
		}

		/// <summary>
		/// This is the largest range in the table: 514 bytes from 13228 to 13742. Any edit to xh
		/// inside that span changes this result.
		/// </summary>
		internal static object bcj()
		{
			return ((Encoding)xi).GetString((byte[])xh, 13228, 514);
		}

		/// <summary>
		/// This range covers 94 bytes, from 1830 to 1924. It has to stay within the bounds of xh,
		/// or GetString throws.
		/// </summary>
		internal static object bck()
		{
			return ((Encoding)xi).GetString((byte[])xh, 1830, 94);
		}

		internal static object bcl()
		{
			return ((Encoding)xi).GetString((byte[])xh, 7828, 20);
		}
	}
}
