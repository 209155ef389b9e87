/*
 * Each accessor decodes one fixed byte range of the array held in cnh into text, using the
 * Encoding held in cni, and returns it typed as object, so a caller must cast the result to
 * string. Nothing is cached, so every call casts both members again and decodes its range anew.
 * Both members must hold the right types before any accessor runs: a non-Encoding or non-array
 * value makes the cast throw InvalidCastException, and a null array makes GetString throw
 * ArgumentNullException. Many ranges overlap or sit end to end, so the layout of cnh must stay
 * fixed for all accessors together.
 */
namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    using System.Text;

    internal sealed partial class tv
    {
        /// <summary>
        /// The two numbers are a start index and a byte count, not a start and an end. Start 28206
        /// with count 40 reads bytes 28206 through 28245. If start plus count exceeds the length of
        /// cnh, GetString throws ArgumentOutOfRangeException rather than returning a shorter
        /// result.
        /// </summary>
        internal static object gpd() => ((Encoding) cni).GetString((byte[]) cnh, 28206, 40);

        /// <summary>
        /// This is the longest range here, 242 bytes covering 36816 through 37057. The count is in
        /// bytes, so the number of characters returned depends on the encoding in cni, not on 242
        /// alone.
        /// </summary>
        internal static object gpe() => ((Encoding) cni).GetString((byte[]) cnh, 36816, 242);

        internal static object gpf() => ((Encoding) cni).GetString((byte[]) cnh, 35050, 12);

        internal static object gpg() => ((Encoding) cni).GetString((byte[]) cnh, 25992, 28);

        /// <summary>
        /// This range covers 25814 through 25837 (25814 + 24 = 25838), ending where gzc's range
        /// begins. Raising this count would make it read gzc's bytes as well.
        /// </summary>
        internal static object gph() => ((Encoding) cni).GetString((byte[]) cnh, 25814, 24);

        /// <summary>
        /// This range covers 25674 through 25689 (25674 + 16 = 25690), ending just where gzd's
        /// range starts.
        /// </summary>
        internal static object gpi() => ((Encoding) cni).GetString((byte[]) cnh, 25674, 16);

        internal static object gpj() => ((Encoding) cni).GetString((byte[]) cnh, 30058, 50);

        internal static object gpk() => ((Encoding) cni).GetString((byte[]) cnh, 29674, 110);

        /// <summary>
        /// This accessor shares start 21130 with gyi, which reads 22 bytes. Its 8 bytes are the
        /// first 8 of gyi's range, so moving that shared start shifts both results.
        /// </summary>
        internal static object gpl() => ((Encoding) cni).GetString((byte[]) cnh, 21130, 8);

        /// <summary>
        /// This range covers 28534 through 28549 and stops exactly where gyv's 106-byte range
        /// begins at 28550.
        /// </summary>
        internal static object gpm() => ((Encoding) cni).GetString((byte[]) cnh, 28534, 16);

        /// <summary>
        /// Start 28224 plus count 22 gives 28246, the same end as gpd's range (28206 + 40). This
        /// range is therefore the last 22 bytes of gpd's range.
        /// </summary>
        internal static object gpn() => ((Encoding) cni).GetString((byte[]) cnh, 28224, 22);

        /// <summary>
        /// This accessor is the first of several 4-byte reads. Like every accessor, it still throws
        /// if its start plus 4 runs past the end of cnh.
        /// </summary>
        internal static object gpo() => ((Encoding) cni).GetString((byte[]) cnh, 9918, 4);

        internal static object gpp() => ((Encoding) cni).GetString((byte[]) cnh, 27134, 4);

        internal static object gpq() => ((Encoding) cni).GetString((byte[]) cnh, 31300, 4);

        internal static object gpr() => ((Encoding) cni).GetString((byte[]) cnh, 31216, 4);

        internal static object gps() => ((Encoding) cni).GetString((byte[]) cnh, 1514, 4);

        internal static object gpt() => ((Encoding) cni).GetString((byte[]) cnh, 16950, 4);

        internal static object gpu() => ((Encoding) cni).GetString((byte[]) cnh, 32288, 6);

        internal static object gpv() => ((Encoding) cni).GetString((byte[]) cnh, 19740, 24);

        internal static object gpw() => ((Encoding) cni).GetString((byte[]) cnh, 32194, 32);

        /// <summary>
        /// This range covers 32490 through 32499, so it ends exactly where gwt's 48-byte range
        /// starts at 32500.
        /// </summary>
        internal static object gpx() => ((Encoding) cni).GetString((byte[]) cnh, 32490, 10);

        internal static object gpy() => ((Encoding) cni).GetString((byte[]) cnh, 32436, 14);

        internal static object gpz() => ((Encoding) cni).GetString((byte[]) cnh, 33426, 48);

        /// <summary>
        /// gqa, gqb and gqd all start at 32746, with counts 24, 22 and 8. Each shorter range is a
        /// leading part of the longer ones, so editing bytes from 32746 on affects all three.
        /// </summary>
        internal static object gqa() => ((Encoding) cni).GetString((byte[]) cnh, 32746, 24);

        /// <summary>
        /// This accessor reads 22 of the same bytes gqa reads, stopping 2 bytes earlier at 32767
        /// instead of 32769.
        /// </summary>
        internal static object gqb() => ((Encoding) cni).GetString((byte[]) cnh, 32746, 22);

        internal static object gqc() => ((Encoding) cni).GetString((byte[]) cnh, 33880, 22);

        /// <summary>
        /// This is the shortest of the three reads from 32746, covering only 32746 through 32753.
        /// </summary>
        internal static object gqd() => ((Encoding) cni).GetString((byte[]) cnh, 32746, 8);

        internal static object gqe() => ((Encoding) cni).GetString((byte[]) cnh, 34260, 12);

        internal static object gqf() => ((Encoding) cni).GetString((byte[]) cnh, 33994, 16);

        internal static object gqg() => ((Encoding) cni).GetString((byte[]) cnh, 34472, 32);

        /// <summary>
        /// This range covers 49898 through 49901 and runs straight into gtd's range at 49902. gte's
        /// range ends at 49893, so bytes 49894 to 49897 sit between them and none of these three
        /// reads them.
        /// </summary>
        internal static object gqh() => ((Encoding) cni).GetString((byte[]) cnh, 49898, 4);

        internal static object gqi() => ((Encoding) cni).GetString((byte[]) cnh, 31934, 4);

        /// <summary>
        /// This range covers 4546 through 4549 and ends where gxb's 64-byte range begins at 4550.
        /// </summary>
        internal static object gqj() => ((Encoding) cni).GetString((byte[]) cnh, 4546, 4);

        internal static object gqk() => ((Encoding) cni).GetString((byte[]) cnh, 4234, 4);

        internal static object gql() => ((Encoding) cni).GetString((byte[]) cnh, 34704, 8);

        internal static object gqm() => ((Encoding) cni).GetString((byte[]) cnh, 34618, 8);

        internal static object gqn() => ((Encoding) cni).GetString((byte[]) cnh, 35000, 8);

        internal static object gqo() => ((Encoding) cni).GetString((byte[]) cnh, 34940, 8);

        internal static object gqp() => ((Encoding) cni).GetString((byte[]) cnh, 24680, 4);

        internal static object gqq() => ((Encoding) cni).GetString((byte[]) cnh, 47530, 12);

        /// <summary>
        /// gqr, gqs, gqt and gqu each read exactly 40 bytes, from starts 18118, 17632, 17412 and
        /// 18834.
        /// </summary>
        internal static object gqr() => ((Encoding) cni).GetString((byte[]) cnh, 18118, 40);

        internal static object gqs() => ((Encoding) cni).GetString((byte[]) cnh, 17632, 40);

        /// <summary>
        /// This range covers 17412 through 17451 and contains gwq's two bytes at 17442 and 17443.
        /// </summary>
        internal static object gqt() => ((Encoding) cni).GetString((byte[]) cnh, 17412, 40);

        internal static object gqu() => ((Encoding) cni).GetString((byte[]) cnh, 18834, 40);

        internal static object gqv() => ((Encoding) cni).GetString((byte[]) cnh, 36270, 14);

        internal static object gqw() => ((Encoding) cni).GetString((byte[]) cnh, 24408, 8);

        internal static object gqx() => ((Encoding) cni).GetString((byte[]) cnh, 37350, 36);

        internal static object gqy() => ((Encoding) cni).GetString((byte[]) cnh, 38838, 6);

        internal static object gqz() => ((Encoding) cni).GetString((byte[]) cnh, 36622, 22);

        internal static object gra() => ((Encoding) cni).GetString((byte[]) cnh, 36350, 6);

        internal static object grb() => ((Encoding) cni).GetString((byte[]) cnh, 37542, 16);

        internal static object grc() => ((Encoding) cni).GetString((byte[]) cnh, 32076, 18);

        internal static object grd() => ((Encoding) cni).GetString((byte[]) cnh, 37980, 8);

        internal static object gre() => ((Encoding) cni).GetString((byte[]) cnh, 42028, 8);

        internal static object grf() => ((Encoding) cni).GetString((byte[]) cnh, 38570, 60);

        internal static object grg() => ((Encoding) cni).GetString((byte[]) cnh, 38862, 22);

        /// <summary>
        /// This accessor shares start 63744 with guf, which reads 12 bytes. Its 8 bytes are the
        /// leading part of that range.
        /// </summary>
        internal static object grh() => ((Encoding) cni).GetString((byte[]) cnh, 63744, 8);

        internal static object gri() => ((Encoding) cni).GetString((byte[]) cnh, 12642, 20);

        internal static object grj() => ((Encoding) cni).GetString((byte[]) cnh, 39778, 12);

        internal static object grk() => ((Encoding) cni).GetString((byte[]) cnh, 40192, 22);

        internal static object grl() => ((Encoding) cni).GetString((byte[]) cnh, 40024, 16);

        internal static object grm() => ((Encoding) cni).GetString((byte[]) cnh, 40526, 26);

        /// <summary>
        /// This accessor has the highest start of those here, 63744 aside. Start 76454 plus 4 gives
        /// 76458, so cnh must hold at least 76458 bytes or this call throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static object grn() => ((Encoding) cni).GetString((byte[]) cnh, 76454, 4);

        internal static object gro() => ((Encoding) cni).GetString((byte[]) cnh, 49736, 38);

        internal static object grp() => ((Encoding) cni).GetString((byte[]) cnh, 40810, 18);

        internal static object grq() => ((Encoding) cni).GetString((byte[]) cnh, 39352, 8);

        internal static object grr() => ((Encoding) cni).GetString((byte[]) cnh, 41572, 54);

        internal static object grs() => ((Encoding) cni).GetString((byte[]) cnh, 41184, 8);

        internal static object grt() => ((Encoding) cni).GetString((byte[]) cnh, 42144, 30);

        internal static object gru() => ((Encoding) cni).GetString((byte[]) cnh, 45874, 34);

        internal static object grv() => ((Encoding) cni).GetString((byte[]) cnh, 27146, 14);

        internal static object grw() => ((Encoding) cni).GetString((byte[]) cnh, 45478, 12);

        internal static object grx() => ((Encoding) cni).GetString((byte[]) cnh, 45342, 36);

        internal static object gry() => ((Encoding) cni).GetString((byte[]) cnh, 45058, 4);

        internal static object grz() => ((Encoding) cni).GetString((byte[]) cnh, 44984, 22);

        internal static object gsa() => ((Encoding) cni).GetString((byte[]) cnh, 44798, 32);

        internal static object gsb() => ((Encoding) cni).GetString((byte[]) cnh, 44494, 20);

        internal static object gsc() => ((Encoding) cni).GetString((byte[]) cnh, 44388, 34);

        internal static object gsd() => ((Encoding) cni).GetString((byte[]) cnh, 2238, 24);

        internal static object gse() => ((Encoding) cni).GetString((byte[]) cnh, 43648, 18);

        internal static object gsf() => ((Encoding) cni).GetString((byte[]) cnh, 38532, 30);

        internal static object gsg() => ((Encoding) cni).GetString((byte[]) cnh, 43154, 30);

        internal static object gsh() => ((Encoding) cni).GetString((byte[]) cnh, 42876, 28);

        internal static object gsi() => ((Encoding) cni).GetString((byte[]) cnh, 42588, 26);

        internal static object gsj() => ((Encoding) cni).GetString((byte[]) cnh, 46142, 8);

        internal static object gsk() => ((Encoding) cni).GetString((byte[]) cnh, 45932, 6);

        internal static object gsl() => ((Encoding) cni).GetString((byte[]) cnh, 3172, 18);

        internal static object gsm() => ((Encoding) cni).GetString((byte[]) cnh, 48630, 22);

        internal static object gsn() => ((Encoding) cni).GetString((byte[]) cnh, 40860, 26);

        internal static object gso() => ((Encoding) cni).GetString((byte[]) cnh, 38512, 14);

        internal static object gsp() => ((Encoding) cni).GetString((byte[]) cnh, 48208, 30);

        internal static object gsq() => ((Encoding) cni).GetString((byte[]) cnh, 42984, 14);

        internal static object gsr() => ((Encoding) cni).GetString((byte[]) cnh, 47916, 26);

        internal static object gss() => ((Encoding) cni).GetString((byte[]) cnh, 47678, 16);

        internal static object gst() => ((Encoding) cni).GetString((byte[]) cnh, 47542, 24);

        internal static object gsu() => ((Encoding) cni).GetString((byte[]) cnh, 47292, 22);

        internal static object gsv() => ((Encoding) cni).GetString((byte[]) cnh, 47008, 16);

        internal static object gsw() => ((Encoding) cni).GetString((byte[]) cnh, 46760, 16);

        internal static object gsx() => ((Encoding) cni).GetString((byte[]) cnh, 46510, 20);

        internal static object gsy() => ((Encoding) cni).GetString((byte[]) cnh, 46332, 16);

        internal static object gsz() => ((Encoding) cni).GetString((byte[]) cnh, 46236, 24);

        internal static object gta() => ((Encoding) cni).GetString((byte[]) cnh, 49338, 24);

        internal static object gtb() => ((Encoding) cni).GetString((byte[]) cnh, 49076, 28);

        /// <summary>
        /// This range starts at 61768, immediately after guk's range of 61762 through 61767.
        /// </summary>
        internal static object gtc() => ((Encoding) cni).GetString((byte[]) cnh, 61768, 34);

        internal static object gtd() => ((Encoding) cni).GetString((byte[]) cnh, 49902, 8);

        internal static object gte() => ((Encoding) cni).GetString((byte[]) cnh, 49874, 20);

        internal static object gtf() => ((Encoding) cni).GetString((byte[]) cnh, 22788, 12);

        internal static object gtg() => ((Encoding) cni).GetString((byte[]) cnh, 39798, 12);

        internal static object gth() => ((Encoding) cni).GetString((byte[]) cnh, 56556, 12);

        internal static object gti() => ((Encoding) cni).GetString((byte[]) cnh, 56192, 12);

        internal static object gtj() => ((Encoding) cni).GetString((byte[]) cnh, 54580, 12);

        internal static object gtk() => ((Encoding) cni).GetString((byte[]) cnh, 54532, 12);

        /// <summary>
        /// This accessor has the lowest start here, covering bytes 72 through 75.
        /// </summary>
        internal static object gtl() => ((Encoding) cni).GetString((byte[]) cnh, 72, 4);

        internal static object gtm() => ((Encoding) cni).GetString((byte[]) cnh, 51376, 8);

        internal static object gtn() => ((Encoding) cni).GetString((byte[]) cnh, 50808, 4);

        /// <summary>
        /// This range covers 35548 through 35551. That lies inside gus's 35542 to 35555 and begins
        /// right after guu's 35542 to 35547.
        /// </summary>
        internal static object gto() => ((Encoding) cni).GetString((byte[]) cnh, 35548, 4);

        internal static object gtp() => ((Encoding) cni).GetString((byte[]) cnh, 8448, 4);

        internal static object gtq() => ((Encoding) cni).GetString((byte[]) cnh, 50388, 4);

        internal static object gtr() => ((Encoding) cni).GetString((byte[]) cnh, 4766, 8);

        internal static object gts() => ((Encoding) cni).GetString((byte[]) cnh, 73394, 10);

        internal static object gtt() => ((Encoding) cni).GetString((byte[]) cnh, 64956, 12);

        internal static object gtu() => ((Encoding) cni).GetString((byte[]) cnh, 64728, 12);

        internal static object gtv() => ((Encoding) cni).GetString((byte[]) cnh, 37058, 12);

        internal static object gtw() => ((Encoding) cni).GetString((byte[]) cnh, 64498, 12);

        internal static object gtx() => ((Encoding) cni).GetString((byte[]) cnh, 1932, 16);

        internal static object gty() => ((Encoding) cni).GetString((byte[]) cnh, 64202, 12);

        internal static object gtz() => ((Encoding) cni).GetString((byte[]) cnh, 64076, 12);

        internal static object gua() => ((Encoding) cni).GetString((byte[]) cnh, 63926, 12);

        internal static object gub() => ((Encoding) cni).GetString((byte[]) cnh, 63896, 12);

        internal static object guc() => ((Encoding) cni).GetString((byte[]) cnh, 63832, 12);

        internal static object gud() => ((Encoding) cni).GetString((byte[]) cnh, 63768, 4);

        internal static object gue() => ((Encoding) cni).GetString((byte[]) cnh, 52936, 4);

        /// <summary>
        /// This accessor reads 12 bytes from 63744, which includes grh's 8-byte range as its first
        /// part.
        /// </summary>
        internal static object guf() => ((Encoding) cni).GetString((byte[]) cnh, 63744, 12);

        internal static object gug() => ((Encoding) cni).GetString((byte[]) cnh, 19358, 6);

        internal static object guh() => ((Encoding) cni).GetString((byte[]) cnh, 51336, 8);

        internal static object gui() => ((Encoding) cni).GetString((byte[]) cnh, 63086, 10);

        internal static object guj() => ((Encoding) cni).GetString((byte[]) cnh, 63000, 10);

        internal static object guk() => ((Encoding) cni).GetString((byte[]) cnh, 61762, 6);

        internal static object gul() => ((Encoding) cni).GetString((byte[]) cnh, 61698, 6);

        internal static object gum() => ((Encoding) cni).GetString((byte[]) cnh, 46500, 6);

        /// <summary>
        /// This range covers 60602 through 60607, which lies entirely inside guw's 60598 to 60613.
        /// </summary>
        internal static object gun() => ((Encoding) cni).GetString((byte[]) cnh, 60602, 6);

        internal static object guo() => ((Encoding) cni).GetString((byte[]) cnh, 61416, 14);

        internal static object gup() => ((Encoding) cni).GetString((byte[]) cnh, 40004, 6);

        internal static object guq() => ((Encoding) cni).GetString((byte[]) cnh, 61234, 16);

        internal static object gur() => ((Encoding) cni).GetString((byte[]) cnh, 61112, 8);

        /// <summary>
        /// This range covers 35542 through 35555. It holds both guu's first 6 bytes and gto's 4
        /// bytes that follow them.
        /// </summary>
        internal static object gus() => ((Encoding) cni).GetString((byte[]) cnh, 35542, 14);

        internal static object gut() => ((Encoding) cni).GetString((byte[]) cnh, 60962, 14);

        /// <summary>
        /// This accessor reads the first 6 of gus's bytes, 35542 through 35547.
        /// </summary>
        internal static object guu() => ((Encoding) cni).GetString((byte[]) cnh, 35542, 6);

        internal static object guv() => ((Encoding) cni).GetString((byte[]) cnh, 60794, 16);

        internal static object guw() => ((Encoding) cni).GetString((byte[]) cnh, 60598, 16);

        internal static object gux() => ((Encoding) cni).GetString((byte[]) cnh, 60356, 8);

        internal static object guy() => ((Encoding) cni).GetString((byte[]) cnh, 2894, 6);

        internal static object guz() => ((Encoding) cni).GetString((byte[]) cnh, 60242, 8);

        internal static object gva() => ((Encoding) cni).GetString((byte[]) cnh, 60140, 8);

        internal static object gvb() => ((Encoding) cni).GetString((byte[]) cnh, 59878, 8);

        internal static object gvc() => ((Encoding) cni).GetString((byte[]) cnh, 59724, 8);

        internal static object gvd() => ((Encoding) cni).GetString((byte[]) cnh, 59708, 8);

        internal static object gve() => ((Encoding) cni).GetString((byte[]) cnh, 59534, 8);

        internal static object gvf() => ((Encoding) cni).GetString((byte[]) cnh, 66104, 28);

        internal static object gvg() => ((Encoding) cni).GetString((byte[]) cnh, 74520, 22);

        internal static object gvh() => ((Encoding) cni).GetString((byte[]) cnh, 65788, 30);

        internal static object gvi() => ((Encoding) cni).GetString((byte[]) cnh, 55880, 50);

        internal static object gvj() => ((Encoding) cni).GetString((byte[]) cnh, 66756, 44);

        internal static object gvk() => ((Encoding) cni).GetString((byte[]) cnh, 66506, 20);

        internal static object gvl() => ((Encoding) cni).GetString((byte[]) cnh, 26060, 8);

        internal static object gvm() => ((Encoding) cni).GetString((byte[]) cnh, 68508, 60);

        /// <summary>
        /// This range covers 68524 through 68537, inside gvm's range of 68508 through 68567 (68508
        /// + 60 = 68568).
        /// </summary>
        internal static object gvn() => ((Encoding) cni).GetString((byte[]) cnh, 68524, 14);

        internal static object gvo() => ((Encoding) cni).GetString((byte[]) cnh, 2328, 8);

        internal static object gvp() => ((Encoding) cni).GetString((byte[]) cnh, 69156, 54);

        internal static object gvq() => ((Encoding) cni).GetString((byte[]) cnh, 69288, 10);

        /// <summary>
        /// This accessor shares start 74824 with gvt. Its 16 bytes are the leading part of gvt's
        /// 50-byte range.
        /// </summary>
        internal static object gvr() => ((Encoding) cni).GetString((byte[]) cnh, 74824, 16);

        internal static object gvs() => ((Encoding) cni).GetString((byte[]) cnh, 75046, 36);

        /// <summary>
        /// This accessor reads 50 bytes from 74824, through 74873, and includes gvr's range.
        /// </summary>
        internal static object gvt() => ((Encoding) cni).GetString((byte[]) cnh, 74824, 50);

        internal static object gvu() => ((Encoding) cni).GetString((byte[]) cnh, 15932, 24);

        internal static object gvv() => ((Encoding) cni).GetString((byte[]) cnh, 73946, 22);

        internal static object gvw() => ((Encoding) cni).GetString((byte[]) cnh, 73710, 28);

        internal static object gvx() => ((Encoding) cni).GetString((byte[]) cnh, 73446, 30);

        internal static object gvy() => ((Encoding) cni).GetString((byte[]) cnh, 73242, 20);

        internal static object gvz() => ((Encoding) cni).GetString((byte[]) cnh, 73094, 20);

        internal static object gwa() => ((Encoding) cni).GetString((byte[]) cnh, 72960, 20);

        internal static object gwb() => ((Encoding) cni).GetString((byte[]) cnh, 3064, 26);

        internal static object gwc() => ((Encoding) cni).GetString((byte[]) cnh, 72398, 26);

        internal static object gwd() => ((Encoding) cni).GetString((byte[]) cnh, 72122, 26);

        internal static object gwe() => ((Encoding) cni).GetString((byte[]) cnh, 71882, 32);

        internal static object gwf() => ((Encoding) cni).GetString((byte[]) cnh, 71640, 38);

        internal static object gwg() => ((Encoding) cni).GetString((byte[]) cnh, 71350, 22);

        internal static object gwh() => ((Encoding) cni).GetString((byte[]) cnh, 70916, 24);

        internal static object gwi() => ((Encoding) cni).GetString((byte[]) cnh, 70730, 30);

        internal static object gwj() => ((Encoding) cni).GetString((byte[]) cnh, 70536, 34);

        internal static object gwk() => ((Encoding) cni).GetString((byte[]) cnh, 70270, 34);

        internal static object gwl() => ((Encoding) cni).GetString((byte[]) cnh, 70048, 8);

        internal static object gwm() => ((Encoding) cni).GetString((byte[]) cnh, 70032, 8);

        internal static object gwn() => ((Encoding) cni).GetString((byte[]) cnh, 69888, 8);

        internal static object gwo() => ((Encoding) cni).GetString((byte[]) cnh, 69856, 8);

        internal static object gwp() => ((Encoding) cni).GetString((byte[]) cnh, 69826, 8);

        /// <summary>
        /// This accessor reads only 2 bytes, 17442 and 17443, which also fall inside gqt's range.
        /// </summary>
        internal static object gwq() => ((Encoding) cni).GetString((byte[]) cnh, 17442, 2);

        internal static object gwr() => ((Encoding) cni).GetString((byte[]) cnh, 69660, 8);

        internal static object gws() => ((Encoding) cni).GetString((byte[]) cnh, 75850, 28);

        internal static object gwt() => ((Encoding) cni).GetString((byte[]) cnh, 32500, 48);

        internal static object gwu() => ((Encoding) cni).GetString((byte[]) cnh, 76378, 60);

        /// <summary>
        /// This range covers 1440 through 1447.
        /// </summary>
        internal static object gwv() => ((Encoding) cni).GetString((byte[]) cnh, 1440, 8);

        internal static object gww() => ((Encoding) cni).GetString((byte[]) cnh, 1344, 8);

        internal static object gwx() => ((Encoding) cni).GetString((byte[]) cnh, 1786, 36);

        internal static object gwy() => ((Encoding) cni).GetString((byte[]) cnh, 2402, 14);

        internal static object gwz() => ((Encoding) cni).GetString((byte[]) cnh, 5172, 62);

        /// <summary>
        /// Start 1442 plus 6 gives 1448, the same end as gwv's range. This range is therefore gwv's
        /// last 6 bytes.
        /// </summary>
        internal static object gxa() => ((Encoding) cni).GetString((byte[]) cnh, 1442, 6);

        /// <summary>
        /// This range covers 4550 through 4613 and follows gqj's range directly.
        /// </summary>
        internal static object gxb() => ((Encoding) cni).GetString((byte[]) cnh, 4550, 64);

        internal static object gxc() => ((Encoding) cni).GetString((byte[]) cnh, 4058, 74);

        /// <summary>
        /// This range covers 3150 through 3213 and contains both gsl's 3172 to 3189 and gxy's 3204
        /// to 3209.
        /// </summary>
        internal static object gxd() => ((Encoding) cni).GetString((byte[]) cnh, 3150, 64);

        internal static object gxe() => ((Encoding) cni).GetString((byte[]) cnh, 65232, 8);

        internal static object gxf() => ((Encoding) cni).GetString((byte[]) cnh, 5930, 4);

        internal static object gxg() => ((Encoding) cni).GetString((byte[]) cnh, 6764, 44);

        internal static object gxh() => ((Encoding) cni).GetString((byte[]) cnh, 6274, 22);

        internal static object gxi() => ((Encoding) cni).GetString((byte[]) cnh, 6960, 10);

        /// <summary>
        /// This accessor shares start 8384 with gxl. Its 18 bytes are the leading part of gxl's
        /// 52-byte range.
        /// </summary>
        internal static object gxj() => ((Encoding) cni).GetString((byte[]) cnh, 8384, 18);

        internal static object gxk() => ((Encoding) cni).GetString((byte[]) cnh, 8746, 38);

        /// <summary>
        /// This accessor reads 52 bytes from 8384, through 8435, and includes gxj's range.
        /// </summary>
        internal static object gxl() => ((Encoding) cni).GetString((byte[]) cnh, 8384, 52);

        internal static object gxm() => ((Encoding) cni).GetString((byte[]) cnh, 7948, 24);

        internal static object gxn() => ((Encoding) cni).GetString((byte[]) cnh, 7650, 24);

        internal static object gxo() => ((Encoding) cni).GetString((byte[]) cnh, 7434, 26);

        internal static object gxp() => ((Encoding) cni).GetString((byte[]) cnh, 7232, 24);

        internal static object gxq() => ((Encoding) cni).GetString((byte[]) cnh, 7034, 20);

        internal static object gxr() => ((Encoding) cni).GetString((byte[]) cnh, 34290, 6);

        internal static object gxs() => ((Encoding) cni).GetString((byte[]) cnh, 15754, 64);

        internal static object gxt() => ((Encoding) cni).GetString((byte[]) cnh, 14854, 20);

        internal static object gxu() => ((Encoding) cni).GetString((byte[]) cnh, 58470, 12);

        internal static object gxv() => ((Encoding) cni).GetString((byte[]) cnh, 10008, 4);

        internal static object gxw() => ((Encoding) cni).GetString((byte[]) cnh, 16770, 74);

        /// <summary>
        /// This range covers 16944 through 16963 and contains gpt's 4 bytes at 16950 to 16953.
        /// </summary>
        internal static object gxx() => ((Encoding) cni).GetString((byte[]) cnh, 16944, 20);

        internal static object gxy() => ((Encoding) cni).GetString((byte[]) cnh, 3204, 6);

        /// <summary>
        /// Start 2799 with count 2 reads only bytes 2799 and 2800.
        /// </summary>
        internal static object gxz() => ((Encoding) cni).GetString((byte[]) cnh, 2799, 2);

        internal static object gya() => ((Encoding) cni).GetString((byte[]) cnh, 19304, 8);

        internal static object gyb() => ((Encoding) cni).GetString((byte[]) cnh, 19192, 8);

        internal static object gyc() => ((Encoding) cni).GetString((byte[]) cnh, 19142, 8);

        internal static object gyd() => ((Encoding) cni).GetString((byte[]) cnh, 23662, 22);

        internal static object gye() => ((Encoding) cni).GetString((byte[]) cnh, 56482, 66);

        internal static object gyf() => ((Encoding) cni).GetString((byte[]) cnh, 22878, 8);

        internal static object gyg() => ((Encoding) cni).GetString((byte[]) cnh, 46032, 38);

        internal static object gyh() => ((Encoding) cni).GetString((byte[]) cnh, 21930, 80);

        /// <summary>
        /// This accessor reads 22 bytes from 21130, through 21151, and includes gpl's 8 bytes at
        /// the front.
        /// </summary>
        internal static object gyi() => ((Encoding) cni).GetString((byte[]) cnh, 21130, 22);

        internal static object gyj() => ((Encoding) cni).GetString((byte[]) cnh, 63108, 66);

        internal static object gyk() => ((Encoding) cni).GetString((byte[]) cnh, 20240, 8);

        internal static object gyl() => ((Encoding) cni).GetString((byte[]) cnh, 20132, 70);

        internal static object gym() => ((Encoding) cni).GetString((byte[]) cnh, 19422, 12);

        internal static object gyn() => ((Encoding) cni).GetString((byte[]) cnh, 31544, 26);

        internal static object gyo() => ((Encoding) cni).GetString((byte[]) cnh, 30342, 12);

        internal static object gyp() => ((Encoding) cni).GetString((byte[]) cnh, 30320, 10);

        internal static object gyq() => ((Encoding) cni).GetString((byte[]) cnh, 30228, 64);

        internal static object gyr() => ((Encoding) cni).GetString((byte[]) cnh, 29378, 10);

        internal static object gys() => ((Encoding) cni).GetString((byte[]) cnh, 29310, 18);

        internal static object gyt() => ((Encoding) cni).GetString((byte[]) cnh, 29194, 18);

        internal static object gyu() => ((Encoding) cni).GetString((byte[]) cnh, 28680, 24);

        /// <summary>
        /// This range covers 28550 through 28655 and starts immediately after gpm's range.
        /// </summary>
        internal static object gyv() => ((Encoding) cni).GetString((byte[]) cnh, 28550, 106);

        internal static object gyw() => ((Encoding) cni).GetString((byte[]) cnh, 27630, 14);

        internal static object gyx() => ((Encoding) cni).GetString((byte[]) cnh, 26438, 16);

        internal static object gyy() => ((Encoding) cni).GetString((byte[]) cnh, 1312, 8);

        internal static object gyz() => ((Encoding) cni).GetString((byte[]) cnh, 75440, 26);

        internal static object gza() => ((Encoding) cni).GetString((byte[]) cnh, 51008, 32);

        /// <summary>
        /// This accessor reads just the two bytes at 822 and 823.
        /// </summary>
        internal static object gzb() => ((Encoding) cni).GetString((byte[]) cnh, 822, 2);

        /// <summary>
        /// This range covers 25838 through 25861 and follows gph's range directly.
        /// </summary>
        internal static object gzc() => ((Encoding) cni).GetString((byte[]) cnh, 25838, 24);

        /// <summary>
        /// This range covers 25690 through 25709 and follows gpi's range directly. As with every
        /// accessor here, the result must be cast back to string by the caller.
        /// </summary>
        internal static object gzd() => ((Encoding) cni).GetString((byte[]) cnh, 25690, 20);
    }
}
