using System.Text;

namespace MnetConnection
{
    /// <summary>
    /// Fixed strings of the M-NET converter drivers (folder 023), kept as slices of a byte table.
    /// The table and its encoding are not in the checkout: they are declared here without their text,
    /// so every getter fails where the text would be needed.
    /// </summary>
    internal sealed class ResourceStrings
    {
        /// <summary>
        /// The offset and length in each getter's name are byte positions in this table, not
        /// character counts.
        /// </summary>
        private static readonly object data;

        private static readonly object encoding;

        /// <summary>
        /// The slice of this text is not known: it reads the whole table.
        /// </summary>
        internal static string з()
        {
            return ((Encoding)encoding).GetString((byte[])data);
        }

        /// <summary>
        /// Name of the mailslot the USB converter service reads (UsbSerialConverter). Its slice is
        /// not known: it reads the whole table.
        /// </summary>
        internal static string UsbSendMailslotName()
        {
            return ((Encoding)encoding).GetString((byte[])data);
        }

        /// <summary>
        /// Name of the mailslot the USB converter service writes to (UsbSerialConverter). Its slice
        /// is not known: it reads the whole table.
        /// </summary>
        internal static string UsbReceiveMailslotName()
        {
            return ((Encoding)encoding).GetString((byte[])data);
        }

        internal static string DecodeText0Len4()
        {
            // GetString counts index and count in bytes. A slice that runs past the end of the
            // table throws ArgumentOutOfRangeException.
            return ((Encoding)encoding).GetString((byte[])data, 0, 4);
        }

        internal static string DecodeText0Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 0, 8);
        }

        internal static string DecodeText8Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 8, 4);
        }

        internal static string DecodeText10Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 10, 2);
        }

        internal static string DecodeText12Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 12, 2);
        }

        /// <summary>
        /// 48Len2, 48Len4 and 48Len8 share a start, so each shorter text is the leading bytes of
        /// the longer ones. Changing those bytes changes all three.
        /// </summary>
        internal static string DecodeText48Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 48, 2);
        }

        internal static string DecodeText48Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 48, 4);
        }

        internal static string DecodeText48Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 48, 8);
        }

        internal static string DecodeText54Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 54, 2);
        }

        internal static string DecodeText56Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 56, 4);
        }

        internal static string DecodeText58Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 58, 2);
        }

        internal static string DecodeText60Len102()
        {
            // Bytes 60 through 161 are read here, and that range contains the slice of
            // DecodeText100Len4. Slices overlap, and one byte range can feed several getters.
            return ((Encoding)encoding).GetString((byte[])data, 60, 102);
        }

        internal static string DecodeText100Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 100, 4);
        }

        internal static string DecodeText138Len22()
        {
            return ((Encoding)encoding).GetString((byte[])data, 138, 22);
        }

        internal static string DecodeText162Len44()
        {
            return ((Encoding)encoding).GetString((byte[])data, 162, 44);
        }

        internal static string DecodeText206Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 206, 4);
        }

        internal static string DecodeText238Len98()
        {
            return ((Encoding)encoding).GetString((byte[])data, 238, 98);
        }

        internal static string DecodeText240Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 240, 4);
        }

        internal static string DecodeText242Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 242, 2);
        }

        internal static string DecodeText336Len60()
        {
            return ((Encoding)encoding).GetString((byte[])data, 336, 60);
        }

        internal static string DecodeText396Len58()
        {
            return ((Encoding)encoding).GetString((byte[])data, 396, 58);
        }

        internal static string DecodeText424Len14()
        {
            return ((Encoding)encoding).GetString((byte[])data, 424, 14);
        }

        internal static string DecodeText428Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 428, 6);
        }

        internal static string DecodeText432Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 432, 4);
        }

        internal static string DecodeText454Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 454, 8);
        }

        internal static string DecodeText462Len16()
        {
            return ((Encoding)encoding).GetString((byte[])data, 462, 16);
        }

        internal static string DecodeText464Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 464, 6);
        }

        internal static string DecodeText478Len34()
        {
            return ((Encoding)encoding).GetString((byte[])data, 478, 34);
        }

        internal static string DecodeText512Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 512, 4);
        }

        internal static string DecodeText516Len10()
        {
            return ((Encoding)encoding).GetString((byte[])data, 516, 10);
        }

        internal static string DecodeText516Len14()
        {
            return ((Encoding)encoding).GetString((byte[])data, 516, 14);
        }

        internal static string DecodeText530Len124()
        {
            return ((Encoding)encoding).GetString((byte[])data, 530, 124);
        }

        internal static string DecodeText654Len46()
        {
            return ((Encoding)encoding).GetString((byte[])data, 654, 46);
        }

        internal static string DecodeText700Len66()
        {
            return ((Encoding)encoding).GetString((byte[])data, 700, 66);
        }

        internal static string DecodeText740Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 740, 8);
        }

        internal static string DecodeText766Len76()
        {
            return ((Encoding)encoding).GetString((byte[])data, 766, 76);
        }

        internal static string DecodeText808Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 808, 4);
        }

        internal static string DecodeText842Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 842, 4);
        }

        internal static string DecodeText846Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 846, 4);
        }

        internal static string DecodeText884Len14()
        {
            return ((Encoding)encoding).GetString((byte[])data, 884, 14);
        }

        internal static string DecodeText898Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 898, 6);
        }

        internal static string DecodeText960Len56()
        {
            return ((Encoding)encoding).GetString((byte[])data, 960, 56);
        }

        internal static string DecodeText1016Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1016, 6);
        }

        internal static string DecodeText1022Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1022, 4);
        }

        internal static string DecodeText1022Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1022, 6);
        }

        internal static string DecodeText1028Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1028, 2);
        }

        internal static string DecodeText1030Len18()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1030, 18);
        }

        internal static string DecodeText1038Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1038, 6);
        }

        internal static string DecodeText1048Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1048, 2);
        }

        internal static string DecodeText1050Len42()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1050, 42);
        }

        internal static string DecodeText1092Len30()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1092, 30);
        }

        internal static string DecodeText1122Len76()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1122, 76);
        }

        internal static string DecodeText1198Len82()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1198, 82);
        }

        internal static string DecodeText1364Len14()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1364, 14);
        }

        internal static string DecodeText1364Len16()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1364, 16);
        }

        internal static string DecodeText1378Len16()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1378, 16);
        }

        internal static string DecodeText1394Len18()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1394, 18);
        }

        internal static string DecodeText1412Len118()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1412, 118);
        }

        internal static string DecodeText1530Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1530, 4);
        }

        internal static string DecodeText1530Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1530, 8);
        }

        internal static string DecodeText1538Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1538, 4);
        }

        internal static string DecodeText1542Len14()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1542, 14);
        }

        internal static string DecodeText1596Len154()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1596, 154);
        }

        internal static string DecodeText1750Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1750, 6);
        }

        internal static string DecodeText1756Len66()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1756, 66);
        }

        internal static string DecodeText1822Len20()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1822, 20);
        }

        internal static string DecodeText1824Len18()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1824, 18);
        }

        internal static string DecodeText1842Len94()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1842, 94);
        }

        internal static string DecodeText1898Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1898, 2);
        }

        internal static string DecodeText1936Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1936, 6);
        }

        internal static string DecodeText1942Len30()
        {
            return ((Encoding)encoding).GetString((byte[])data, 1942, 30);
        }

        internal static string DecodeText2036Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2036, 8);
        }

        internal static string DecodeText2044Len16()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2044, 16);
        }

        internal static string DecodeText2060Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2060, 8);
        }

        internal static string DecodeText2068Len94()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2068, 94);
        }

        internal static string DecodeText2162Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2162, 6);
        }

        internal static string DecodeText2168Len108()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2168, 108);
        }

        internal static string DecodeText2276Len18()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2276, 18);
        }

        internal static string DecodeText2294Len58()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2294, 58);
        }

        internal static string DecodeText2352Len72()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2352, 72);
        }

        internal static string DecodeText2380Len10()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2380, 10);
        }

        internal static string DecodeText2424Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2424, 4);
        }

        internal static string DecodeText2424Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2424, 6);
        }

        internal static string DecodeText2424Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2424, 8);
        }

        internal static string DecodeText2432Len14()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2432, 14);
        }

        internal static string DecodeText2446Len130()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2446, 130);
        }

        internal static string DecodeText2576Len90()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2576, 90);
        }

        internal static string DecodeText2666Len20()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2666, 20);
        }

        internal static string DecodeText2686Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2686, 4);
        }

        internal static string DecodeText2690Len56()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2690, 56);
        }

        internal static string DecodeText2746Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2746, 6);
        }

        internal static string DecodeText2752Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2752, 2);
        }

        internal static string DecodeText2754Len12()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2754, 12);
        }

        internal static string DecodeText2766Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2766, 8);
        }

        internal static string DecodeText2770Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2770, 4);
        }

        internal static string DecodeText2774Len14()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2774, 14);
        }

        internal static string DecodeText2788Len62()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2788, 62);
        }

        internal static string DecodeText2850Len18()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2850, 18);
        }

        internal static string DecodeText2868Len96()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2868, 96);
        }

        internal static string DecodeText2902Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2902, 6);
        }

        internal static string DecodeText2964Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2964, 8);
        }

        internal static string DecodeText2968Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2968, 4);
        }

        internal static string DecodeText2972Len36()
        {
            return ((Encoding)encoding).GetString((byte[])data, 2972, 36);
        }

        internal static string DecodeText3008Len14()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3008, 14);
        }

        internal static string DecodeText3022Len52()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3022, 52);
        }

        internal static string DecodeText3074Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3074, 8);
        }

        internal static string DecodeText3082Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3082, 4);
        }

        internal static string DecodeText3086Len28()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3086, 28);
        }

        internal static string DecodeText3114Len106()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3114, 106);
        }

        internal static string DecodeText3220Len12()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3220, 12);
        }

        internal static string DecodeText3232Len88()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3232, 88);
        }

        internal static string DecodeText3330Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3330, 2);
        }

        internal static string DecodeText3360Len34()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3360, 34);
        }

        internal static string DecodeText3394Len52()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3394, 52);
        }

        internal static string DecodeText3446Len46()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3446, 46);
        }

        internal static string DecodeText3492Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3492, 8);
        }

        internal static string DecodeText3500Len34()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3500, 34);
        }

        internal static string DecodeText3534Len16()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3534, 16);
        }

        internal static string DecodeText3546Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3546, 4);
        }

        internal static string DecodeText3550Len22()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3550, 22);
        }

        internal static string DecodeText3612Len60()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3612, 60);
        }

        internal static string DecodeText3672Len68()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3672, 68);
        }

        internal static string DecodeText3740Len94()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3740, 94);
        }

        internal static string DecodeText3834Len66()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3834, 66);
        }

        internal static string DecodeText3900Len86()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3900, 86);
        }

        internal static string DecodeText3986Len18()
        {
            return ((Encoding)encoding).GetString((byte[])data, 3986, 18);
        }

        internal static string DecodeText4000Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4000, 4);
        }

        internal static string DecodeText4004Len72()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4004, 72);
        }

        internal static string DecodeText4116Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4116, 2);
        }

        internal static string DecodeText4118Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4118, 6);
        }

        internal static string DecodeText4124Len74()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4124, 74);
        }

        internal static string DecodeText4198Len92()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4198, 92);
        }

        internal static string DecodeText4290Len54()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4290, 54);
        }

        internal static string DecodeText4344Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4344, 6);
        }

        internal static string DecodeText4350Len20()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4350, 20);
        }

        internal static string DecodeText4370Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4370, 4);
        }

        internal static string DecodeText4374Len12()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4374, 12);
        }

        internal static string DecodeText4374Len36()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4374, 36);
        }

        internal static string DecodeText4410Len54()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4410, 54);
        }

        internal static string DecodeText4464Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4464, 2);
        }

        internal static string DecodeText4466Len46()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4466, 46);
        }

        internal static string DecodeText4512Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4512, 8);
        }

        internal static string DecodeText4520Len18()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4520, 18);
        }

        internal static string DecodeText4538Len30()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4538, 30);
        }

        internal static string DecodeText4568Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4568, 4);
        }

        internal static string DecodeText4572Len18()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4572, 18);
        }

        internal static string DecodeText4590Len54()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4590, 54);
        }

        internal static string DecodeText4644Len22()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4644, 22);
        }

        internal static string DecodeText4666Len122()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4666, 122);
        }

        internal static string DecodeText4788Len80()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4788, 80);
        }

        internal static string DecodeText4868Len16()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4868, 16);
        }

        internal static string DecodeText4884Len12()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4884, 12);
        }

        internal static string DecodeText4896Len18()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4896, 18);
        }

        internal static string DecodeText4914Len64()
        {
            return ((Encoding)encoding).GetString((byte[])data, 4914, 64);
        }

        internal static string DecodeText5012Len46()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5012, 46);
        }

        internal static string DecodeText5058Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5058, 6);
        }

        internal static string DecodeText5064Len46()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5064, 46);
        }

        internal static string DecodeText5110Len104()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5110, 104);
        }

        internal static string DecodeText5214Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5214, 8);
        }

        internal static string DecodeText5222Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5222, 4);
        }

        internal static string DecodeText5226Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5226, 2);
        }

        internal static string DecodeText5228Len96()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5228, 96);
        }

        internal static string DecodeText5324Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5324, 6);
        }

        internal static string DecodeText5330Len16()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5330, 16);
        }

        internal static string DecodeText5346Len58()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5346, 58);
        }

        internal static string DecodeText5404Len32()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5404, 32);
        }

        internal static string DecodeText5436Len22()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5436, 22);
        }

        internal static string DecodeText5490Len76()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5490, 76);
        }

        internal static string DecodeText5566Len132()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5566, 132);
        }

        internal static string DecodeText5698Len16()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5698, 16);
        }

        internal static string DecodeText5714Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5714, 6);
        }

        internal static string DecodeText5720Len70()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5720, 70);
        }

        internal static string DecodeText5790Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5790, 8);
        }

        internal static string DecodeText5798Len46()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5798, 46);
        }

        internal static string DecodeText5844Len70()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5844, 70);
        }

        internal static string DecodeText5914Len90()
        {
            return ((Encoding)encoding).GetString((byte[])data, 5914, 90);
        }

        internal static string DecodeText6004Len10()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6004, 10);
        }

        internal static string DecodeText6014Len62()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6014, 62);
        }

        internal static string DecodeText6076Len64()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6076, 64);
        }

        internal static string DecodeText6140Len78()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6140, 78);
        }

        internal static string DecodeText6218Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6218, 4);
        }

        internal static string DecodeText6222Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6222, 4);
        }

        internal static string DecodeText6226Len10()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6226, 10);
        }

        internal static string DecodeText6268Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6268, 4);
        }

        internal static string DecodeText6268Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6268, 6);
        }

        internal static string DecodeText6274Len78()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6274, 78);
        }

        internal static string DecodeText6352Len34()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6352, 34);
        }

        internal static string DecodeText6386Len16()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6386, 16);
        }

        internal static string DecodeText6402Len32()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6402, 32);
        }

        internal static string DecodeText6434Len12()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6434, 12);
        }

        internal static string DecodeText6436Len10()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6436, 10);
        }

        internal static string DecodeText6446Len80()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6446, 80);
        }

        internal static string DecodeText6526Len16()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6526, 16);
        }

        internal static string DecodeText6542Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6542, 6);
        }

        internal static string DecodeText6548Len10()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6548, 10);
        }

        internal static string DecodeText6584Len12()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6584, 12);
        }

        internal static string DecodeText6596Len220()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6596, 220);
        }

        internal static string DecodeText6638Len10()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6638, 10);
        }

        internal static string DecodeText6842Len18()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6842, 18);
        }

        internal static string DecodeText6860Len14()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6860, 14);
        }

        internal static string DecodeText6874Len174()
        {
            return ((Encoding)encoding).GetString((byte[])data, 6874, 174);
        }

        internal static string DecodeText7088Len120()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7088, 120);
        }

        internal static string DecodeText7208Len12()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7208, 12);
        }

        internal static string DecodeText7210Len10()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7210, 10);
        }

        internal static string DecodeText7220Len30()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7220, 30);
        }

        internal static string DecodeText7250Len46()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7250, 46);
        }

        internal static string DecodeText7316Len10()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7316, 10);
        }

        internal static string DecodeText7326Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7326, 4);
        }

        internal static string DecodeText7362Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7362, 8);
        }

        internal static string DecodeText7370Len96()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7370, 96);
        }

        internal static string DecodeText7466Len62()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7466, 62);
        }

        internal static string DecodeText7528Len2()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7528, 2);
        }

        internal static string DecodeText7530Len6()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7530, 6);
        }

        internal static string DecodeText7536Len54()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7536, 54);
        }

        internal static string DecodeText7590Len82()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7590, 82);
        }

        internal static string DecodeText7672Len16()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7672, 16);
        }

        internal static string DecodeText7688Len40()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7688, 40);
        }

        internal static string DecodeText7728Len8()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7728, 8);
        }

        internal static string DecodeText7756Len142()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7756, 142);
        }

        internal static string DecodeText7898Len154()
        {
            return ((Encoding)encoding).GetString((byte[])data, 7898, 154);
        }

        internal static string DecodeText8052Len32()
        {
            return ((Encoding)encoding).GetString((byte[])data, 8052, 32);
        }

        internal static string DecodeText8084Len52()
        {
            return ((Encoding)encoding).GetString((byte[])data, 8084, 52);
        }

        internal static string DecodeText8136Len18()
        {
            return ((Encoding)encoding).GetString((byte[])data, 8136, 18);
        }

        internal static string DecodeText8154Len46()
        {
            return ((Encoding)encoding).GetString((byte[])data, 8154, 46);
        }

        internal static string DecodeText8200Len118()
        {
            return ((Encoding)encoding).GetString((byte[])data, 8200, 118);
        }

        internal static string DecodeText8318Len188()
        {
            return ((Encoding)encoding).GetString((byte[])data, 8318, 188);
        }

        internal static string DecodeText8506Len16()
        {
            return ((Encoding)encoding).GetString((byte[])data, 8506, 16);
        }

        internal static string DecodeText8522Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 8522, 4);
        }

        internal static string DecodeText8526Len60()
        {
            return ((Encoding)encoding).GetString((byte[])data, 8526, 60);
        }

        internal static string DecodeText8586Len4()
        {
            return ((Encoding)encoding).GetString((byte[])data, 8586, 4);
        }
    }
}
