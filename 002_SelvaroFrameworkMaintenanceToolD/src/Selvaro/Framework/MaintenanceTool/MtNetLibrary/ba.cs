/*
 * Each method takes no arguments and returns the text decoded from one fixed slice of the byte
 * array in ba.lj, using the Encoding held in ba.lk. The result is typed as object, so callers must
 * cast it to string. Nothing is cached in this code: every call decodes its slice again and builds
 * a new string. Only the literal offset and count in each call fix its slice, and many slices
 * overlap, nest or sit end to end. Changing bytes in one range can therefore change the result of
 * several methods. Both fields must be set before any of these methods runs.
 */
#pragma warning disable format
#region Using Directives
using System.Text;
#endregion

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    
    internal sealed partial class ba
    {
        
        /// <summary>
        /// ahb reads bytes 2366 to 2387 and aje reads 2364 to 2387, so ahb's range is aje's with
        /// its first two bytes dropped; editing any byte from 2366 on alters both results.
        /// </summary>
        internal static object ahb()
        {
            // GetString throws ArgumentOutOfRangeException when index plus count passes the array
            // length, here when ba.lj holds fewer than 2388 bytes. A null ba.lj gives
            // ArgumentNullException and a null ba.lk gives NullReferenceException.
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 2366, 22);
        }
        
        internal static object ahc()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 12876, 36);
        }
        
        internal static object ahd()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 22470, 58);
        }
        
        internal static object ahe()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 18544, 14);
        }
        
        internal static object ahf()
        {
            // ahf decodes only 4 bytes, 33866 to 33869, one of the shortest slices here.
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 33866, 4);
        }
        
        internal static object ahg()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 14470, 42);
        }
        
        internal static object ahh()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 14194, 92);
        }
        
        internal static object ahi()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 30650, 40);
        }
        
        internal static object ahj()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 1204, 10);
        }
        
        internal static object ahk()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 32308, 74);
        }
        
        internal static object ahl()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 44138, 12);
        }
        
        internal static object ahm()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 37390, 74);
        }
        
        internal static object ahn()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 35200, 10);
        }
        
        /// <summary>
        /// aho (2316, 10) and ahs (2316, 30) start on the same byte, so aho's range is the first 10
        /// of ahs's 30 bytes.
        /// </summary>
        internal static object aho()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 2316, 10);
        }
        
        internal static object ahp()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 40606, 54);
        }
        
        internal static object ahq()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 3798, 16);
        }
        
        internal static object ahr()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 16290, 30);
        }
        
        /// <summary>
        /// aig (2340, 6) covers the last 6 bytes of this range, because 2316 + 30 and 2340 + 6 both
        /// end at 2346.
        /// </summary>
        internal static object ahs()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 2316, 30);
        }
        
        internal static object aht()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 8946, 6);
        }
        
        internal static object ahu()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 22596, 18);
        }
        
        /// <summary>
        /// ahv spans 4608 to 4689, and both ahx (4646, 18) and ahy (4674, 14) lie inside it; ahy
        /// ends at 4687, two bytes before ahv's end.
        /// </summary>
        internal static object ahv()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 4608, 82);
        }
        
        internal static object ahw()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 1732, 18);
        }
        
        internal static object ahx()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 4646, 18);
        }
        
        internal static object ahy()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 4674, 14);
        }
        
        internal static object ahz()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 24924, 22);
        }
        
        internal static object aia()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 12982, 24);
        }
        
        /// <summary>
        /// aib spans 1720 to 1763, and ahw's range, 1732 to 1749, lies wholly inside it.
        /// </summary>
        internal static object aib()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 1720, 44);
        }
        
        /// <summary>
        /// aic ends at 31537 and akh (31538, 26) starts on the next byte, so the two ranges meet
        /// with no gap and no overlap.
        /// </summary>
        internal static object aic()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 31514, 24);
        }
        
        internal static object aid()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 7386, 20);
        }
        
        internal static object aie()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 18918, 140);
        }
        
        internal static object aif()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 36646, 20);
        }
        
        internal static object aig()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 2340, 6);
        }
        
        /// <summary>
        /// aih reads the first 88 of the 140 bytes that aie reads from 18918, so both results draw
        /// on bytes 18918 to 19005.
        /// </summary>
        internal static object aih()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 18918, 88);
        }
        
        /// <summary>
        /// aii covers 30552 to 30649, and ahi (30650, 40) begins directly after it.
        /// </summary>
        internal static object aii()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 30552, 98);
        }
        
        internal static object aij()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 25268, 132);
        }
        
        internal static object aik()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 12220, 40);
        }
        
        internal static object ail()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 7350, 36);
        }
        
        internal static object aim()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 17062, 28);
        }
        
        internal static object ain()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 15992, 54);
        }
        
        /// <summary>
        /// aio starts at 21606, right where aiz's range ends (21556 + 50 = 21606), and air's 16
        /// bytes from 21632 fall inside aio.
        /// </summary>
        internal static object aio()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 21606, 112);
        }
        
        /// <summary>
        /// aip, ahm and ajb read back to back: 37342 + 48 = 37390, where ahm starts, and 37390 + 74
        /// = 37464, where ajb starts. Together they cover 37342 to 37583 without a gap.
        /// </summary>
        internal static object aip()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 37342, 48);
        }
        
        internal static object aiq()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 12932, 16);
        }
        
        internal static object air()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 21632, 16);
        }
        
        /// <summary>
        /// ais starts at 2388, the byte after the shared end of aje and ahb, so these three ranges
        /// run on without a gap.
        /// </summary>
        internal static object ais()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 2388, 38);
        }
        
        internal static object ait()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 31778, 30);
        }
        
        internal static object aiu()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 35448, 50);
        }
        
        /// <summary>
        /// aiv covers 206 to 273, and aix's range, 246 to 271, lies wholly inside it.
        /// </summary>
        internal static object aiv()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 206, 68);
        }
        
        /// <summary>
        /// aiw ends at 44137 and ahl (44138, 12) follows it up to 44149. That is the highest byte
        /// any method here reads, so ba.lj needs at least 44150 bytes for every call to succeed.
        /// </summary>
        internal static object aiw()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 44078, 60);
        }
        
        internal static object aix()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 246, 26);
        }
        
        internal static object aiy()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 38176, 22);
        }
        
        internal static object aiz()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 21556, 50);
        }
        
        internal static object aja()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 15010, 54);
        }
        
        internal static object ajb()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 37464, 120);
        }
        
        internal static object ajc()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 4352, 42);
        }
        
        internal static object ajd()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 18632, 80);
        }
        
        internal static object aje()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 2364, 24);
        }
        
        internal static object ajf()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 35538, 26);
        }
        
        internal static object ajg()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 34138, 30);
        }
        
        /// <summary>
        /// ajh reads 5480 to 5483 and ajn starts at 5484, so the pair covers 5480 to 5499 end to
        /// end.
        /// </summary>
        internal static object ajh()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 5480, 4);
        }
        
        internal static object aji()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 14400, 70);
        }
        
        internal static object ajj()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 22274, 66);
        }
        
        /// <summary>
        /// ajk (12484, 32) ends at 12515, and ajm starts on the next byte, 12516.
        /// </summary>
        internal static object ajk()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 12484, 32);
        }
        
        internal static object ajl()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 19982, 28);
        }
        
        internal static object ajm()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 12516, 18);
        }
        
        internal static object ajn()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 5484, 16);
        }
        
        internal static object ajo()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 3858, 30);
        }
        
        /// <summary>
        /// ajy, ajz, aka, akb and akc reuse the start offsets of ajp, ajq, ajr, ajt and aju with
        /// counts four bytes smaller. For example, ajp reads 2892 to 2917 and ajy reads 2892 to
        /// 2913, so ajy's range is ajp's without its last four bytes.
        /// </summary>
        internal static object ajp()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 2892, 26);
        }
        
        internal static object ajq()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 9210, 26);
        }
        
        /// <summary>
        /// ajr covers 116 to 137, aka covers 116 to 133, and akt covers 114 to 137. Three methods
        /// therefore share bytes 116 to 133, and any edit there changes all three results.
        /// </summary>
        internal static object ajr()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 116, 22);
        }
        
        internal static object ajs()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 9894, 22);
        }
        
        internal static object ajt()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 25400, 18);
        }
        
        internal static object aju()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 18822, 12);
        }
        
        internal static object ajv()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 39890, 18);
        }
        
        internal static object ajw()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 8420, 20);
        }
        
        /// <summary>
        /// ajx ends at 19077, and akf (19078, 30) begins on the very next byte.
        /// </summary>
        internal static object ajx()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 19058, 20);
        }
        
        internal static object ajy()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 2892, 22);
        }
        
        internal static object ajz()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 9210, 22);
        }
        
        /// <summary>
        /// aka's 18 bytes are the first 18 of ajr's 22, because both calls start at 116.
        /// </summary>
        internal static object aka()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 116, 18);
        }
        
        internal static object akb()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 25400, 14);
        }
        
        internal static object akc()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 18822, 8);
        }
        
        internal static object akd()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 21074, 14);
        }
        
        internal static object ake()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 40832, 44);
        }
        
        internal static object akf()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 19078, 30);
        }
        
        internal static object akg()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 180, 26);
        }
        
        internal static object akh()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 31538, 26);
        }
        
        internal static object aki()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 1016, 22);
        }
        
        internal static object akj()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 9316, 22);
        }
        
        internal static object akk()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 22832, 18);
        }
        
        internal static object akl()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 41216, 12);
        }
        
        internal static object akm()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 14176, 18);
        }
        
        internal static object akn()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 590, 20);
        }
        
        internal static object ako()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 4080, 18);
        }
        
        internal static object akp()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 14704, 14);
        }
        
        internal static object akq()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 3898, 32);
        }
        
        internal static object akr()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 25710, 28);
        }
        
        internal static object aks()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 33212, 28);
        }
        
        /// <summary>
        /// akt through aky each move a start from ajr through ajw back by two bytes and add two to
        /// the count, so the end stays the same. For example, aku (9892, 24) and ajs (9894, 22)
        /// both end at 9915, and aky (8418, 22) and ajw (8420, 20) both end at 8439.
        /// </summary>
        internal static object akt()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 114, 24);
        }
        
        internal static object aku()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 9892, 24);
        }
        
        internal static object akv()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 25398, 20);
        }
        
        /// <summary>
        /// akw (18820, 14) ends at 18833, the same byte as aju (18822, 12), while akc (18822, 8)
        /// stops earlier at 18829.
        /// </summary>
        internal static object akw()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 18820, 14);
        }
        
        internal static object akx()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 39888, 20);
        }
        
        internal static object aky()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 8418, 22);
        }
        
        internal static object akz()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 14578, 20);
        }
        
        internal static object ala()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 36666, 18);
        }
        
        /// <summary>
        /// alb spans 8932 to 8953, and aht's 6 bytes, 8946 to 8951, fall inside it.
        /// </summary>
        internal static object alb()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 8932, 22);
        }
        
        internal static object alc()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 15674, 230);
        }
        
        internal static object ald()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 29606, 196);
        }
        
        /// <summary>
        /// ale reads 336 bytes, 34864 to 35199, the longest slice decoded here; ahn (35200, 10)
        /// starts on the byte after it ends.
        /// </summary>
        internal static object ale()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 34864, 336);
        }
        
        /// <summary>
        /// alf reads 306 bytes, 16468 to 16773, and alg's range, 16734 to 16749, lies inside it, so
        /// editing alg's bytes also changes alf's result.
        /// </summary>
        internal static object alf()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 16468, 306);
        }
        
        internal static object alg()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 16734, 16);
        }
        
        internal static object alh()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 6044, 26);
        }
        
        /// <summary>
        /// ali decodes just 2 bytes from 6080, the shortest slice any method here reads.
        /// </summary>
        internal static object ali()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 6080, 2);
        }
        
        internal static object alj()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 29356, 14);
        }
        
        internal static object alk()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 852, 8);
        }
        
        internal static object all()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 21280, 44);
        }
        
        /// <summary>
        /// alm covers 6022 to 6043, and alh begins at 6044, so the two ranges meet with no overlap.
        /// </summary>
        internal static object alm()
        {
            return ((Encoding)ba.lk).GetString((byte[])ba.lj, 6022, 22);
        }
    }
}
