/*
 * Decodes text on demand from one shared byte array. Each parameterless static method of tv casts
 * the field cni to System.Text.Encoding and cnh to byte[], then returns Encoding.GetString over a
 * fixed start offset and byte count. Nothing here writes cni or cnh, so both must hold an Encoding
 * and a byte array before any method runs; otherwise the casts or GetString throw. Every call
 * reads both fields again and nothing is cached, so repeated calls decode again. Many methods read
 * the same, overlapping or touching byte ranges, so one edit to the array can change several
 * results.
 */
namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    using System.Text;

    internal sealed partial class tv
    {
            /// <summary>
            /// The result is typed object, so callers cast it to string or call ToString. The
            /// offset 60376 (0xEBD8) is written in decimal, unlike most offsets here. A cni of
            /// another type gives InvalidCastException, and a null cni gives NullReferenceException
            /// when GetString is called on it.
            /// </summary>
            internal static object gfb() => ((Encoding)cni).GetString((byte[])cnh, 60376, 6);

            /// <summary>
            /// Offset 72 and count 2 are decimal. GetString throws ArgumentOutOfRangeException when
            /// offset plus count goes past the array length, so this call needs at least 74 bytes
            /// in cnh. A null cnh passes the cast and fails inside GetString with
            /// ArgumentNullException.
            /// </summary>
            internal static object gfc() => ((Encoding)cni).GetString((byte[])cnh, 72, 2);

            /// <summary>
            /// Reads bytes 216 and 217. The range ends right after 208..215, which gih reads, so
            /// the two ranges touch but share no byte.
            /// </summary>
            internal static object gfd() => ((Encoding)cni).GetString((byte[])cnh, 216, 2);

            /// <summary>
            /// Count 0x10 is 16 bytes from 0xbe8 (3048), so it reads bytes 3048 to 3063. The 4-byte
            /// read at 0xbe4 in gnv covers 3044 to 3047 and ends just before this range.
            /// </summary>
            internal static object gfe() => ((Encoding)cni).GetString((byte[])cnh, 0xbe8, 0x10);

            /// <summary>
            /// Count 0x12 is 18 bytes, so this range ends at 0xf8ec. The offsets here follow no
            /// sorted order, so each range's limits come only from its own pair of numbers.
            /// </summary>
            internal static object gff() => ((Encoding)cni).GetString((byte[])cnh, 0xf8da, 0x12);

            internal static object gfg() => ((Encoding)cni).GetString((byte[])cnh, 0xa670, 4);

            internal static object gfh() => ((Encoding)cni).GetString((byte[])cnh, 0x6d5a, 10);

            internal static object gfi() => ((Encoding)cni).GetString((byte[])cnh, 0x111a8, 10);

            internal static object gfj() => ((Encoding)cni).GetString((byte[])cnh, 0x1152, 10);

            internal static object gfk() => ((Encoding)cni).GetString((byte[])cnh, 0x10646, 10);

            internal static object gfl() => ((Encoding)cni).GetString((byte[])cnh, 0x6bc, 4);

            internal static object gfm() => ((Encoding)cni).GetString((byte[])cnh, 0xe7a, 6);

            /// <summary>
            /// Covers 0x226a through 0x2271. gom starts at 0x2272 and its 60 bytes end at 0x22ad,
            /// and glc starts at 0x22ae. These three reads are contiguous, so a length change in
            /// one of them would overrun a neighbour.
            /// </summary>
            internal static object gfn() => ((Encoding)cni).GetString((byte[])cnh, 0x226a, 8);

            /// <summary>
            /// Bytes 6 and 7 lie inside the 0..11 range that gik reads. Changing those two bytes
            /// alters both results.
            /// </summary>
            internal static object gfo() => ((Encoding)cni).GetString((byte[])cnh, 6, 2);

            internal static object gfp() => ((Encoding)cni).GetString((byte[])cnh, 0xe428, 4);

            internal static object gfq() => ((Encoding)cni).GetString((byte[])cnh, 0x11568, 8);

            internal static object gfr() => ((Encoding)cni).GetString((byte[])cnh, 0xe876, 0x10);

            internal static object gfs() => ((Encoding)cni).GetString((byte[])cnh, 0x11468, 6);

            /// <summary>
            /// 12 bytes from 0x11408 end at 0x11413. gje reads 6 bytes from 0x11414, so the two
            /// ranges are back to back with no gap.
            /// </summary>
            internal static object gft() => ((Encoding)cni).GetString((byte[])cnh, 0x11408, 12);

            internal static object gfu() => ((Encoding)cni).GetString((byte[])cnh, 0x113f6, 10);

            internal static object gfv() => ((Encoding)cni).GetString((byte[])cnh, 0x24f2, 6);

            internal static object gfw() => ((Encoding)cni).GetString((byte[])cnh, 0x11348, 10);

            internal static object gfx() => ((Encoding)cni).GetString((byte[])cnh, 0x10e84, 4);

            internal static object gfy() => ((Encoding)cni).GetString((byte[])cnh, 0x112ba, 4);

            internal static object gfz() => ((Encoding)cni).GetString((byte[])cnh, 0x112a0, 10);

            internal static object gga() => ((Encoding)cni).GetString((byte[])cnh, 0x1122a, 10);

            internal static object ggb() => ((Encoding)cni).GetString((byte[])cnh, 0x111f8, 10);

            internal static object ggc() => ((Encoding)cni).GetString((byte[])cnh, 0x111ba, 10);

            internal static object ggd() => ((Encoding)cni).GetString((byte[])cnh, 0x5ec, 8);

            internal static object gge() => ((Encoding)cni).GetString((byte[])cnh, 0x11108, 8);

            /// <summary>
            /// ggg starts at the same offset 0x110d2 but reads 6 bytes, while this method reads 4.
            /// The first 4 bytes are common to both, so a change there shows in both results.
            /// </summary>
            internal static object ggf() => ((Encoding)cni).GetString((byte[])cnh, 0x110d2, 4);

            /// <summary>
            /// This is the wider of the two reads at 0x110d2. Its 2 extra bytes, 0x110d6 and
            /// 0x110d7, belong to this method alone.
            /// </summary>
            internal static object ggg() => ((Encoding)cni).GetString((byte[])cnh, 0x110d2, 6);

            internal static object ggh() => ((Encoding)cni).GetString((byte[])cnh, 0xe5aa, 8);

            internal static object ggi() => ((Encoding)cni).GetString((byte[])cnh, 0xc276, 6);

            internal static object ggj() => ((Encoding)cni).GetString((byte[])cnh, 0xf468, 10);

            internal static object ggk() => ((Encoding)cni).GetString((byte[])cnh, 0x1100c, 8);

            internal static object ggl() => ((Encoding)cni).GetString((byte[])cnh, 0x10fdc, 6);

            internal static object ggm() => ((Encoding)cni).GetString((byte[])cnh, 0x10f76, 14);

            internal static object ggn() => ((Encoding)cni).GetString((byte[])cnh, 0x3466, 6);

            internal static object ggo() => ((Encoding)cni).GetString((byte[])cnh, 0x2926, 4);

            internal static object ggp() => ((Encoding)cni).GetString((byte[])cnh, 0x21d4, 14);

            internal static object ggq() => ((Encoding)cni).GetString((byte[])cnh, 0x10eba, 4);

            internal static object ggr() => ((Encoding)cni).GetString((byte[])cnh, 0x6a3c, 6);

            internal static object ggs() => ((Encoding)cni).GetString((byte[])cnh, 0xc624, 0x10);

            internal static object ggt() => ((Encoding)cni).GetString((byte[])cnh, 0x10da2, 6);

            /// <summary>
            /// Count 0x16 is 22 bytes, so the range runs from 0x10d56 to 0x10d6b.
            /// </summary>
            internal static object ggu() => ((Encoding)cni).GetString((byte[])cnh, 0x10d56, 0x16);

            internal static object ggv() => ((Encoding)cni).GetString((byte[])cnh, 0x10d36, 4);

            internal static object ggw() => ((Encoding)cni).GetString((byte[])cnh, 0x10cfe, 6);

            internal static object ggx() => ((Encoding)cni).GetString((byte[])cnh, 0xfef8, 0x10);

            internal static object ggy() => ((Encoding)cni).GetString((byte[])cnh, 0x10c4a, 6);

            internal static object ggz() => ((Encoding)cni).GetString((byte[])cnh, 0xa22e, 8);

            /// <summary>
            /// Count 0x20 is 32 bytes, from 0x11654 to 0x11673. This is one of the longer single
            /// reads in the table.
            /// </summary>
            internal static object gha() => ((Encoding)cni).GetString((byte[])cnh, 0x11654, 0x20);

            /// <summary>
            /// 4 bytes from 0x109ac follow directly on ghc, whose 8 bytes from 0x109a4 end at
            /// 0x109ab. The ranges touch without overlapping.
            /// </summary>
            internal static object ghb() => ((Encoding)cni).GetString((byte[])cnh, 0x109ac, 4);

            internal static object ghc() => ((Encoding)cni).GetString((byte[])cnh, 0x109a4, 8);

            internal static object ghd() => ((Encoding)cni).GetString((byte[])cnh, 0xc66a, 14);

            internal static object ghe() => ((Encoding)cni).GetString((byte[])cnh, 0x1080e, 8);

            internal static object ghf() => ((Encoding)cni).GetString((byte[])cnh, 0x107be, 8);

            internal static object ghg() => ((Encoding)cni).GetString((byte[])cnh, 0xed4, 12);

            internal static object ghh() => ((Encoding)cni).GetString((byte[])cnh, 0xe34, 0x10);

            /// <summary>
            /// Shares start 0xcc2 with ghj. This method reads 10 bytes and ghj reads 12, so ghj
            /// takes the same first 10 bytes plus 0xccc and 0xccd.
            /// </summary>
            internal static object ghi() => ((Encoding)cni).GetString((byte[])cnh, 0xcc2, 10);

            internal static object ghj() => ((Encoding)cni).GetString((byte[])cnh, 0xcc2, 12);

            internal static object ghk() => ((Encoding)cni).GetString((byte[])cnh, 0xc12, 0x10);

            internal static object ghl() => ((Encoding)cni).GetString((byte[])cnh, 0x27c, 4);

            internal static object ghm() => ((Encoding)cni).GetString((byte[])cnh, 0xb4a, 4);

            internal static object ghn() => ((Encoding)cni).GetString((byte[])cnh, 0xf5d0, 6);

            /// <summary>
            /// glb reads 12 bytes from the same start 0x1b66. The first 10 bytes belong to both
            /// methods.
            /// </summary>
            internal static object gho() => ((Encoding)cni).GetString((byte[])cnh, 0x1b66, 10);

            internal static object ghp() => ((Encoding)cni).GetString((byte[])cnh, 0x3a3a, 12);

            internal static object ghq() => ((Encoding)cni).GetString((byte[])cnh, 0x39f8, 12);

            internal static object ghr() => ((Encoding)cni).GetString((byte[])cnh, 0xecb6, 12);

            internal static object ghs() => ((Encoding)cni).GetString((byte[])cnh, 0xf240, 12);

            internal static object ght() => ((Encoding)cni).GetString((byte[])cnh, 0xc5c0, 12);

            internal static object ghu() => ((Encoding)cni).GetString((byte[])cnh, 0x38c6, 12);

            internal static object ghv() => ((Encoding)cni).GetString((byte[])cnh, 0x3798, 12);

            internal static object ghw() => ((Encoding)cni).GetString((byte[])cnh, 0x58e, 10);

            internal static object ghx() => ((Encoding)cni).GetString((byte[])cnh, 0x530, 8);

            /// <summary>
            /// 10 bytes from 0x4d4 end at 0x4dd. gml reads 4 bytes from 0x4dc, so bytes 0x4dc and
            /// 0x4dd are shared between the two.
            /// </summary>
            internal static object ghy() => ((Encoding)cni).GetString((byte[])cnh, 0x4d4, 10);

            /// <summary>
            /// Starts at 0x468, like gic. This method reads 12 bytes and gic reads 10, so only
            /// 0x472 and 0x473 are unique to this one.
            /// </summary>
            internal static object ghz() => ((Encoding)cni).GetString((byte[])cnh, 0x468, 12);

            /// <summary>
            /// Offset 210 and count 6 are decimal, giving bytes 210 to 215. That range lies wholly
            /// inside 208..215, which gih reads.
            /// </summary>
            internal static object gia() => ((Encoding)cni).GetString((byte[])cnh, 210, 6);

            /// <summary>
            /// 10 bytes from 0x3ee cover 0x3ee..0x3f7. giy reads the first 8 of them, and gjk reads
            /// 6 from 0x3f2 that end on the same last byte.
            /// </summary>
            internal static object gib() => ((Encoding)cni).GetString((byte[])cnh, 0x3ee, 10);

            internal static object gic() => ((Encoding)cni).GetString((byte[])cnh, 0x468, 10);

            internal static object gid() => ((Encoding)cni).GetString((byte[])cnh, 0x336, 6);

            internal static object gie() => ((Encoding)cni).GetString((byte[])cnh, 0x32c, 6);

            /// <summary>
            /// gir reads 14 bytes from the same start 0x2c6. This method's count 0x10 adds two more
            /// bytes at 0x2d4 and 0x2d5.
            /// </summary>
            internal static object gif() => ((Encoding)cni).GetString((byte[])cnh, 0x2c6, 0x10);

            /// <summary>
            /// 14 bytes from 0x274 cover 0x274..0x281, a range that four other reads fall inside.
            /// gji reads 0x274..0x27f, gil reads 0x27a..0x27f, giz reads 0x27a..0x281 and ghl reads
            /// 0x27c..0x27f. Editing a byte in 0x27c..0x27f therefore changes five results.
            /// </summary>
            internal static object gig() => ((Encoding)cni).GetString((byte[])cnh, 0x274, 14);

            internal static object gih() => ((Encoding)cni).GetString((byte[])cnh, 0xd0, 8);

            internal static object gii() => ((Encoding)cni).GetString((byte[])cnh, 0x94b2, 12);

            internal static object gij() => ((Encoding)cni).GetString((byte[])cnh, 0x32, 10);

            /// <summary>
            /// Offset 0 with count 12 reads the first 12 bytes of cnh, so the call works whenever
            /// the array holds at least 12 bytes.
            /// </summary>
            internal static object gik() => ((Encoding)cni).GetString((byte[])cnh, 0, 12);

            internal static object gil() => ((Encoding)cni).GetString((byte[])cnh, 0x27a, 6);

            internal static object gim() => ((Encoding)cni).GetString((byte[])cnh, 0x11024, 12);

            /// <summary>
            /// 6 bytes from 0x12cce come right after gio, whose 6 bytes from 0x12cc8 end at
            /// 0x12ccd.
            /// </summary>
            internal static object gin() => ((Encoding)cni).GetString((byte[])cnh, 0x12cce, 6);

            internal static object gio() => ((Encoding)cni).GetString((byte[])cnh, 0x12cc8, 6);

            internal static object gip() => ((Encoding)cni).GetString((byte[])cnh, 0xa682, 12);

            internal static object giq() => ((Encoding)cni).GetString((byte[])cnh, 0x12c52, 6);

            internal static object gir() => ((Encoding)cni).GetString((byte[])cnh, 0x2c6, 14);

            internal static object gis() => ((Encoding)cni).GetString((byte[])cnh, 0x12b6e, 0x12);

            internal static object git() => ((Encoding)cni).GetString((byte[])cnh, 0x12b24, 12);

            internal static object giu() => ((Encoding)cni).GetString((byte[])cnh, 0xcc36, 12);

            internal static object giv() => ((Encoding)cni).GetString((byte[])cnh, 0x12a16, 14);

            internal static object giw() => ((Encoding)cni).GetString((byte[])cnh, 0x129a8, 12);

            internal static object gix() => ((Encoding)cni).GetString((byte[])cnh, 0x12914, 10);

            internal static object giy() => ((Encoding)cni).GetString((byte[])cnh, 0x3ee, 8);

            internal static object giz() => ((Encoding)cni).GetString((byte[])cnh, 0x27a, 8);

            internal static object gja() => ((Encoding)cni).GetString((byte[])cnh, 0x1283c, 14);

            internal static object gjb() => ((Encoding)cni).GetString((byte[])cnh, 0x127ac, 12);

            internal static object gjc() => ((Encoding)cni).GetString((byte[])cnh, 0x12754, 0x12);

            internal static object gjd() => ((Encoding)cni).GetString((byte[])cnh, 0x26b0, 0x10);

            internal static object gje() => ((Encoding)cni).GetString((byte[])cnh, 0x11414, 6);

            internal static object gjf() => ((Encoding)cni).GetString((byte[])cnh, 0x125c4, 14);

            internal static object gjg() => ((Encoding)cni).GetString((byte[])cnh, 0x12552, 8);

            internal static object gjh() => ((Encoding)cni).GetString((byte[])cnh, 0x124e4, 12);

            internal static object gji() => ((Encoding)cni).GetString((byte[])cnh, 0x274, 12);

            internal static object gjj() => ((Encoding)cni).GetString((byte[])cnh, 0x1248a, 12);

            internal static object gjk() => ((Encoding)cni).GetString((byte[])cnh, 0x3f2, 6);

            /// <summary>
            /// Count 0x14 is 20 bytes, from 0x11054 to 0x11067.
            /// </summary>
            internal static object gjl() => ((Encoding)cni).GetString((byte[])cnh, 0x11054, 0x14);

            internal static object gjm() => ((Encoding)cni).GetString((byte[])cnh, 0x12358, 12);

            internal static object gjn() => ((Encoding)cni).GetString((byte[])cnh, 0x12236, 0x10);

            /// <summary>
            /// Starts 2 bytes before gjn and reads 2 more. Both ranges end at 0x12245, so
            /// everything gjn reads is also the tail of this result.
            /// </summary>
            internal static object gjo() => ((Encoding)cni).GetString((byte[])cnh, 0x12234, 0x12);

            internal static object gjp() => ((Encoding)cni).GetString((byte[])cnh, 0x1211c, 12);

            internal static object gjq() => ((Encoding)cni).GetString((byte[])cnh, 0x120b6, 12);

            internal static object gjr() => ((Encoding)cni).GetString((byte[])cnh, 0x12012, 0x10);

            internal static object gjs() => ((Encoding)cni).GetString((byte[])cnh, 0x11fbc, 14);

            internal static object gjt() => ((Encoding)cni).GetString((byte[])cnh, 0x11f04, 12);

            internal static object gju() => ((Encoding)cni).GetString((byte[])cnh, 0x9172, 0x12);

            internal static object gjv() => ((Encoding)cni).GetString((byte[])cnh, 0xe238, 12);

            internal static object gjw() => ((Encoding)cni).GetString((byte[])cnh, 0x11dd8, 20);

            /// <summary>
            /// Count 0x58 is 88 bytes, the longest read in the table. gjy reads 82 bytes from the
            /// same start 0x6e9c, so only the last 6 bytes, 0x6eee..0x6ef3, belong to this method
            /// alone.
            /// </summary>
            internal static object gjx() => ((Encoding)cni).GetString((byte[])cnh, 0x6e9c, 0x58);

            internal static object gjy() => ((Encoding)cni).GetString((byte[])cnh, 0x6e9c, 0x52);

            internal static object gjz() => ((Encoding)cni).GetString((byte[])cnh, 0x1024, 12);

            internal static object gka() => ((Encoding)cni).GetString((byte[])cnh, 0xfce, 12);

            internal static object gkb() => ((Encoding)cni).GetString((byte[])cnh, 0xbba2, 0x18);

            internal static object gkc() => ((Encoding)cni).GetString((byte[])cnh, 0x1558, 8);

            internal static object gkd() => ((Encoding)cni).GetString((byte[])cnh, 0x14f8, 8);

            internal static object gke() => ((Encoding)cni).GetString((byte[])cnh, 0xa34, 8);

            internal static object gkf() => ((Encoding)cni).GetString((byte[])cnh, 0x1472, 8);

            internal static object gkg() => ((Encoding)cni).GetString((byte[])cnh, 0x141e, 8);

            internal static object gkh() => ((Encoding)cni).GetString((byte[])cnh, 0x1378, 8);

            internal static object gki() => ((Encoding)cni).GetString((byte[])cnh, 0x12fa, 8);

            internal static object gkj() => ((Encoding)cni).GetString((byte[])cnh, 0x1296, 8);

            internal static object gkk() => ((Encoding)cni).GetString((byte[])cnh, 0x1240, 8);

            /// <summary>
            /// gkm reads 8 bytes from 0x1206 that end at 0x120d. This 8-byte read starts at 0x120e,
            /// directly after it.
            /// </summary>
            internal static object gkl() => ((Encoding)cni).GetString((byte[])cnh, 0x120e, 8);

            internal static object gkm() => ((Encoding)cni).GetString((byte[])cnh, 0x1206, 8);

            internal static object gkn() => ((Encoding)cni).GetString((byte[])cnh, 0x11be, 8);

            internal static object gko() => ((Encoding)cni).GetString((byte[])cnh, 0x1196, 8);

            internal static object gkp() => ((Encoding)cni).GetString((byte[])cnh, 0x112e, 8);

            internal static object gkq() => ((Encoding)cni).GetString((byte[])cnh, 0x1092, 8);

            /// <summary>
            /// Count 0x18 is 24 bytes, from 0x1b3a to 0x1b51. The 4-byte read at 0x1b50 in gns
            /// overlaps the last two of them.
            /// </summary>
            internal static object gkr() => ((Encoding)cni).GetString((byte[])cnh, 0x1b3a, 0x18);

            internal static object gks() => ((Encoding)cni).GetString((byte[])cnh, 0x1a0c, 4);

            internal static object gkt() => ((Encoding)cni).GetString((byte[])cnh, 0x1960, 4);

            /// <summary>
            /// 4 bytes from 0x2602 cover 0x2602..0x2605. gla starts at 0x2604, so bytes 0x2604 and
            /// 0x2605 feed both results.
            /// </summary>
            internal static object gku() => ((Encoding)cni).GetString((byte[])cnh, 0x2602, 4);

            internal static object gkv() => ((Encoding)cni).GetString((byte[])cnh, 0x8b12, 12);

            internal static object gkw() => ((Encoding)cni).GetString((byte[])cnh, 0x189e, 12);

            internal static object gkx() => ((Encoding)cni).GetString((byte[])cnh, 0x17ea, 12);

            internal static object gky() => ((Encoding)cni).GetString((byte[])cnh, 0x175a, 12);

            internal static object gkz() => ((Encoding)cni).GetString((byte[])cnh, 0x1686, 12);

            internal static object gla() => ((Encoding)cni).GetString((byte[])cnh, 0x2604, 12);

            internal static object glb() => ((Encoding)cni).GetString((byte[])cnh, 0x1b66, 12);

            internal static object glc() => ((Encoding)cni).GetString((byte[])cnh, 0x22ae, 12);

            internal static object gld() => ((Encoding)cni).GetString((byte[])cnh, 0x2250, 12);

            internal static object gle() => ((Encoding)cni).GetString((byte[])cnh, 0x85c8, 12);

            internal static object glf() => ((Encoding)cni).GetString((byte[])cnh, 0x20fc, 12);

            internal static object glg() => ((Encoding)cni).GetString((byte[])cnh, 0x1914, 12);

            internal static object glh() => ((Encoding)cni).GetString((byte[])cnh, 0x202c, 12);

            internal static object gli() => ((Encoding)cni).GetString((byte[])cnh, 0x1fe4, 12);

            internal static object glj() => ((Encoding)cni).GetString((byte[])cnh, 0x1fbc, 12);

            internal static object glk() => ((Encoding)cni).GetString((byte[])cnh, 0x1efc, 12);

            internal static object gll() => ((Encoding)cni).GetString((byte[])cnh, 0x4970, 12);

            internal static object glm() => ((Encoding)cni).GetString((byte[])cnh, 0x1dd6, 12);

            /// <summary>
            /// 12 bytes from 0x1d88 cover 0x1d88..0x1d93. gna reads the 4 bytes from 0x1d8c, which
            /// lie inside this range.
            /// </summary>
            internal static object gln() => ((Encoding)cni).GetString((byte[])cnh, 0x1d88, 12);

            internal static object glo() => ((Encoding)cni).GetString((byte[])cnh, 0x94, 4);

            internal static object glp() => ((Encoding)cni).GetString((byte[])cnh, 0x1cf2, 0x18);

            /// <summary>
            /// gne reads only the first 4 of these 12 bytes at 0x1bf4.
            /// </summary>
            internal static object glq() => ((Encoding)cni).GetString((byte[])cnh, 0x1bf4, 12);

            /// <summary>
            /// goe reads 12 bytes from the same offset 0x44b6. This 8-byte read is the leading part
            /// of that range.
            /// </summary>
            internal static object glr() => ((Encoding)cni).GetString((byte[])cnh, 0x44b6, 8);

            internal static object gls() => ((Encoding)cni).GetString((byte[])cnh, 0x3162, 0x22);

            /// <summary>
            /// glt and gls both start at 0x3162. This method reads 0x2a (42) bytes and gls reads
            /// 0x22 (34), so the last 8 bytes are read only here.
            /// </summary>
            internal static object glt() => ((Encoding)cni).GetString((byte[])cnh, 0x3162, 0x2a);

            internal static object glu() => ((Encoding)cni).GetString((byte[])cnh, 0x2f62, 12);

            internal static object glv() => ((Encoding)cni).GetString((byte[])cnh, 0x2f26, 10);

            internal static object glw() => ((Encoding)cni).GetString((byte[])cnh, 0x2e5e, 0x12);

            internal static object glx() => ((Encoding)cni).GetString((byte[])cnh, 0x2e10, 0x12);

            internal static object gly() => ((Encoding)cni).GetString((byte[])cnh, 0x2dbe, 14);

            internal static object glz() => ((Encoding)cni).GetString((byte[])cnh, 0x2d46, 0x10);

            internal static object gma() => ((Encoding)cni).GetString((byte[])cnh, 0x2c5c, 8);

            internal static object gmb() => ((Encoding)cni).GetString((byte[])cnh, 0x2b66, 8);

            internal static object gmc() => ((Encoding)cni).GetString((byte[])cnh, 0x2b04, 8);

            internal static object gmd() => ((Encoding)cni).GetString((byte[])cnh, 0x2a12, 8);

            internal static object gme() => ((Encoding)cni).GetString((byte[])cnh, 0x29dc, 8);

            internal static object gmf() => ((Encoding)cni).GetString((byte[])cnh, 0x295e, 6);

            /// <summary>
            /// 6 bytes from 0x2958 end at 0x295d, and gmf starts at 0x295e. The two reads are
            /// contiguous.
            /// </summary>
            internal static object gmg() => ((Encoding)cni).GetString((byte[])cnh, 0x2958, 6);

            internal static object gmh() => ((Encoding)cni).GetString((byte[])cnh, 0x2900, 8);

            internal static object gmi() => ((Encoding)cni).GetString((byte[])cnh, 0x28be, 12);

            internal static object gmj() => ((Encoding)cni).GetString((byte[])cnh, 0x280a, 10);

            internal static object gmk() => ((Encoding)cni).GetString((byte[])cnh, 0x27e0, 8);

            internal static object gml() => ((Encoding)cni).GetString((byte[])cnh, 0x4dc, 4);

            internal static object gmm() => ((Encoding)cni).GetString((byte[])cnh, 0x273c, 12);

            /// <summary>
            /// The count 30 is decimal, while nearby counts such as 0x22 and 0x1a are in hex.
            /// Compare values, not spelling, when checking ranges.
            /// </summary>
            internal static object gmn() => ((Encoding)cni).GetString((byte[])cnh, 0x3448, 30);

            internal static object gmo() => ((Encoding)cni).GetString((byte[])cnh, 0x3350, 20);

            internal static object gmp() => ((Encoding)cni).GetString((byte[])cnh, 0x3646, 8);

            internal static object gmq() => ((Encoding)cni).GetString((byte[])cnh, 0x359e, 8);

            internal static object gmr() => ((Encoding)cni).GetString((byte[])cnh, 0x3482, 8);

            internal static object gms() => ((Encoding)cni).GetString((byte[])cnh, 0x371e, 6);

            internal static object gmt() => ((Encoding)cni).GetString((byte[])cnh, 0x36c0, 10);

            internal static object gmu() => ((Encoding)cni).GetString((byte[])cnh, 0x119c, 4);

            internal static object gmv() => ((Encoding)cni).GetString((byte[])cnh, 0x1c64, 4);

            /// <summary>
            /// 4 bytes from 0x32c are the first part of the 6-byte read that gie makes at the same
            /// offset.
            /// </summary>
            internal static object gmw() => ((Encoding)cni).GetString((byte[])cnh, 0x32c, 4);

            internal static object gmx() => ((Encoding)cni).GetString((byte[])cnh, 0x4e, 4);

            internal static object gmy() => ((Encoding)cni).GetString((byte[])cnh, 0x60aa, 4);

            internal static object gmz() => ((Encoding)cni).GetString((byte[])cnh, 0x2120, 4);

            internal static object gna() => ((Encoding)cni).GetString((byte[])cnh, 0x1d8c, 4);

            internal static object gnb() => ((Encoding)cni).GetString((byte[])cnh, 0x72e8, 4);

            internal static object gnc() => ((Encoding)cni).GetString((byte[])cnh, 0x1130, 4);

            internal static object gnd() => ((Encoding)cni).GetString((byte[])cnh, 0x78a, 4);

            internal static object gne() => ((Encoding)cni).GetString((byte[])cnh, 0x1bf4, 4);

            internal static object gnf() => ((Encoding)cni).GetString((byte[])cnh, 0xb42a, 4);

            internal static object gng() => ((Encoding)cni).GetString((byte[])cnh, 0x377a, 8);

            internal static object gnh() => ((Encoding)cni).GetString((byte[])cnh, 0x41cc, 8);

            internal static object gni() => ((Encoding)cni).GetString((byte[])cnh, 0x3f58, 8);

            internal static object gnj() => ((Encoding)cni).GetString((byte[])cnh, 0x3f38, 8);

            /// <summary>
            /// 8 bytes from 0x38be end at 0x38c5, and ghu starts its 12-byte read at 0x38c6.
            /// </summary>
            internal static object gnk() => ((Encoding)cni).GetString((byte[])cnh, 0x38be, 8);

            internal static object gnl() => ((Encoding)cni).GetString((byte[])cnh, 0x3856, 20);

            internal static object gnm() => ((Encoding)cni).GetString((byte[])cnh, 0x3ce2, 8);

            /// <summary>
            /// Count 0x1a is 26 bytes, from 0x3a1a to 0x3a33. This ends before ghp's read at
            /// 0x3a3a, so the two ranges do not meet.
            /// </summary>
            internal static object gnn() => ((Encoding)cni).GetString((byte[])cnh, 0x3a1a, 0x1a);

            internal static object gno() => ((Encoding)cni).GetString((byte[])cnh, 0x3bd8, 0x1a);

            internal static object gnp() => ((Encoding)cni).GetString((byte[])cnh, 0x3c7c, 8);

            internal static object gnq() => ((Encoding)cni).GetString((byte[])cnh, 0x1221e, 10);

            internal static object gnr() => ((Encoding)cni).GetString((byte[])cnh, 0x3dca, 6);

            internal static object gns() => ((Encoding)cni).GetString((byte[])cnh, 0x1b50, 4);

            internal static object gnt() => ((Encoding)cni).GetString((byte[])cnh, 0xbb2, 4);

            internal static object gnu() => ((Encoding)cni).GetString((byte[])cnh, 0x68, 10);

            internal static object gnv() => ((Encoding)cni).GetString((byte[])cnh, 0xbe4, 4);

            internal static object gnw() => ((Encoding)cni).GetString((byte[])cnh, 0x4048, 0x10);

            internal static object gnx() => ((Encoding)cni).GetString((byte[])cnh, 0x4132, 10);

            internal static object gny() => ((Encoding)cni).GetString((byte[])cnh, 0xafa2, 14);

            internal static object gnz() => ((Encoding)cni).GetString((byte[])cnh, 0x4218, 0x18);

            internal static object goa() => ((Encoding)cni).GetString((byte[])cnh, 0x436c, 8);

            internal static object gob() => ((Encoding)cni).GetString((byte[])cnh, 0x4308, 8);

            internal static object goc() => ((Encoding)cni).GetString((byte[])cnh, 0x42f2, 4);

            internal static object god() => ((Encoding)cni).GetString((byte[])cnh, 0x4438, 0x1a);

            internal static object goe() => ((Encoding)cni).GetString((byte[])cnh, 0x44b6, 12);

            internal static object gof() => ((Encoding)cni).GetString((byte[])cnh, 0x17a4, 0x16);

            internal static object gog() => ((Encoding)cni).GetString((byte[])cnh, 0x4d34, 30);

            internal static object goh() => ((Encoding)cni).GetString((byte[])cnh, 0x4574, 14);

            internal static object goi() => ((Encoding)cni).GetString((byte[])cnh, 0x968, 8);

            internal static object goj() => ((Encoding)cni).GetString((byte[])cnh, 0xc64, 0x14);

            internal static object gok() => ((Encoding)cni).GetString((byte[])cnh, 0x4d7e, 30);

            internal static object gol() => ((Encoding)cni).GetString((byte[])cnh, 0x4bf2, 30);

            internal static object gom() => ((Encoding)cni).GetString((byte[])cnh, 0x2272, 60);

            /// <summary>
            /// Count 0x36 is 54 bytes, from 0x490a to 0x493f.
            /// </summary>
            internal static object gon() => ((Encoding)cni).GetString((byte[])cnh, 0x490a, 0x36);

            internal static object goo() => ((Encoding)cni).GetString((byte[])cnh, 0x8ca4, 0x22);

            internal static object gop() => ((Encoding)cni).GetString((byte[])cnh, 0x4f18, 4);

            internal static object goq() => ((Encoding)cni).GetString((byte[])cnh, 0x5250, 0x16);

            internal static object gor() => ((Encoding)cni).GetString((byte[])cnh, 0x9e30, 0x1a);

            internal static object gos() => ((Encoding)cni).GetString((byte[])cnh, 0x4fa4, 12);

            /// <summary>
            /// Count 0x44 is 68 bytes, from 0x5c2a to 0x5c6d. Among the reads here, only gjx and
            /// gjy take more.
            /// </summary>
            internal static object got() => ((Encoding)cni).GetString((byte[])cnh, 0x5c2a, 0x44);

            internal static object gou() => ((Encoding)cni).GetString((byte[])cnh, 0x9996, 14);

            internal static object gov() => ((Encoding)cni).GetString((byte[])cnh, 0x5f44, 8);

            internal static object gow() => ((Encoding)cni).GetString((byte[])cnh, 0x778, 8);

            internal static object gox() => ((Encoding)cni).GetString((byte[])cnh, 0xacf4, 12);

            internal static object goy() => ((Encoding)cni).GetString((byte[])cnh, 0x5ca6, 12);

            internal static object goz() => ((Encoding)cni).GetString((byte[])cnh, 0x63b2, 8);

            internal static object gpa() => ((Encoding)cni).GetString((byte[])cnh, 0x4bea, 8);

            internal static object gpb() => ((Encoding)cni).GetString((byte[])cnh, 0x6220, 12);

            /// <summary>
            /// Like every method here, this one needs cnh to hold at least offset plus count bytes,
            /// which is 0x5ff0 here. It returns a freshly decoded result on each call.
            /// </summary>
            internal static object gpc() => ((Encoding)cni).GetString((byte[])cnh, 0x5fe4, 12);
    }
}
