/*
 * Converts between Celsius and Fahrenheit over a wider range by scanning a fixed half-degree table
 * that runs downward from the (211, 99.5) row to the (-146, -99.0) row. Init_TempTable fills the
 * static array on first use, and both searches share it. Because the rows descend, each search
 * walks forward and stops at the first row whose key column is at or below the input, which floors
 * a fractional input to the row beneath it. An input above the top clamps to the first row, an
 * input below the bottom falls back to a hard-coded default, and SearchCTemp answers 67 and 68
 * before touching the table.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Takes no step type and does no rounding of its own; the descending scan does the flooring.
    /// Negative inputs are therefore handled the same way as positive ones, with no truncation
    /// toward zero.
    /// </summary>
    public static class SearchTempMethodHW
    {
        /// <summary>
        /// Rows in descending order. It stays null until Init_TempTable runs and is never replaced
        /// afterwards. Both searches treat the first row as the largest and depend on the scan
        /// order, so any added row must keep the array sorted from high to low.
        /// </summary>
        private static typConvertTable[] _typeConvertTable;

        /// <summary>
        /// 摂氏 から 華氏 の温度（℃→℉） 計算を行う
        /// </summary>
        /// <param name="CTemp"></param>
        /// <returns></returns>
        public static double SearchFTemp(double CTemp)
        {
            // Value returned when no row matches, which happens for an input below the last row's
            // CTemp or for a NaN input, since NaN fails every <= comparison. It is the same as the
            // first number written in the bottom row, (-146, -99.0), so an input of -120 gives
            // -146.
            double tmp_dblTemp = -146;

            // Must run before the loop; until the first call the array is null, and reading its
            // Length would throw a NullReferenceException.
            Init_TempTable();

            // Walking forward through descending rows, the first row whose CTemp is at or below
            // the input is the largest one not above it. Example: 25.3 passes every row from 99.5
            // down to 25.5 and stops at the (77, 25.0) row, so it returns 77; an input of exactly
            // 25.0 stops on the same row.
            for (int i = 0; i < _typeConvertTable.Length; i++)
            {
                // Using <= rather than == lets any fractional input land on a row. The scan floors
                // toward lower values, so -0.3 stops at the (31, -0.5) row rather than at 0.0,
                // unlike ado's truncation toward zero in SearchFTempMethod.
                if (_typeConvertTable[i].CTemp <= CTemp)
                {
                    // Once a row matches, every later row is lower and would match too, so the
                    // first hit is the wanted one.
                    tmp_dblTemp = _typeConvertTable[i].FTemp;
                    // Without the break the loop would keep overwriting tmp_dblTemp and end on the
                    // bottom row for any in-range input.
                    break;
                }
            }

            // An input above 99.5 stops on the first row and returns 211. The result is always a
            // value from the table or the -146 default and is never interpolated between rows.
            return tmp_dblTemp;
        }

        /// <summary>
        ///  華氏 から 摂氏 の温度（℉→℃） 計算を行う
        /// </summary>
        /// <param name="FTemp"></param>
        /// <returns></returns>
        public static double SearchCTemp(double FTemp)
        {
            // Handled before the table is used. 68 and 67 each belong to two rows, (68, 20.5)/(68,
            // 20.0) and (67, 19.5)/(67, 19.0), and the scan below would return the first of each
            // pair, 20.5 and 19.5. These checks return the lower whole degree instead.
            if (FTemp == 68)
            {
                // Returned as written with no lookup; it is the CTemp of the (68, 20.0) row, the
                // second of the pair.
                return 20;
            }

            // This is an exact double comparison, so 67.0 is caught but 67.2 is not; 67.2 goes
            // through the scan and stops on the (67, 19.5) row.
            if (FTemp == 67)
            {
                // Returned as written; it is the CTemp of the (67, 19.0) row, which the forward
                // scan would never reach for an input of 67.
                return 19;
            }

            // The table is only built here, after the special cases, so a first call with 67 or 68
            // returns without creating the array.
            Init_TempTable();

            // Fallback when no row's FTemp is at or below the input, that is, for an input below
            // -146 or NaN. It equals the second number written in the bottom row.
            var tmp_dblTemp = -99.0;

            // Same forward scan as SearchFTemp but keyed on FTemp; with descending rows it returns
            // the first, and so the highest, row whose FTemp does not exceed the input. Example:
            // 37 passes (38, 3.5) and stops at (37, 3.0), never reaching (37, 2.5), and 100.4
            // stops at (100, 38.0) and returns 38.0.
            for (var i = 0; i < _typeConvertTable.Length; i++)
            {
                // A fractional Fahrenheit input is floored to the row below. An input above 211
                // matches the first row and yields 99.5.
                if (_typeConvertTable[i].FTemp <= FTemp)
                {
                    // For two rows that share an FTemp, this takes the one that comes first, which
                    // is the higher CTemp.
                    tmp_dblTemp = _typeConvertTable[i].CTemp;
                    // Stopping at the first hit is what picks the higher of the two rows; letting
                    // the loop finish would always leave the bottom row's -99.0.
                    break;
                }
            }

            // The result is a table value or -99.0; it is never interpolated between rows.
            return tmp_dblTemp;
        }


        /// <summary>
        /// ※戻し処理の処理があるかもしれない為、変数自体は性能目的に使い回しはしない！！
        /// </summary>
        public static void Init_TempTable()
        {
            // Returns at once after the first build, so the array is created once per process and
            // later calls cost only this null check.
            if (_typeConvertTable != null) return;

            // Rows are written from high to low in both columns, and both searches depend on that
            // order: reversing it would make each forward scan stop on the lowest row for any
            // in-range input. Where a Fahrenheit value repeats, as in (208, 98.0) and (208, 97.5),
            // the higher row comes first, and that is the one SearchCTemp returns.
            _typeConvertTable = new[]
            {
                                // 5.10.0.0 start
                new typConvertTable(211, 99.5), // 摂氏99.5度
                new typConvertTable(210, 99.0), // 摂氏99.0度
            // 5.10.0.0

                
                new typConvertTable(209, 98.5), // 摂氏98.5度
                new typConvertTable(208, 98.0), // 摂氏98.0度
                new typConvertTable(208, 97.5),
                new typConvertTable(207, 97.0),  // 摂氏97.0度
                new typConvertTable(206, 96.5),  // 摂氏96.5度
                new typConvertTable(205, 96.0), // 摂氏96度
                new typConvertTable(204, 95.5), // 摂氏95.5度
                new typConvertTable(203, 95.0), // 摂氏95度
                new typConvertTable(202, 94.5), // 摂氏94.5度
                new typConvertTable(201, 94.0), // 摂氏94度
                new typConvertTable(200, 93.5), // 摂氏93.5度
                new typConvertTable(199, 93.0), // 摂氏93度
                new typConvertTable(199, 92.5), // 摂氏92.5度
                new typConvertTable(198, 92.0), // 摂氏92度
                new typConvertTable(197, 91.5), // 摂氏91.5度
                new typConvertTable(196, 91.0),  // 摂氏91度
                new typConvertTable(195, 90.5), // 摂氏90.5度
                new typConvertTable(194, 90.0),  // 摂氏90度
                new typConvertTable(193, 89.5), // 摂氏89.5度
                new typConvertTable(192, 89.0), // 摂氏89度
                new typConvertTable(191, 88.5),  // 摂氏88.5度
                new typConvertTable(190, 88.0),  // 摂氏88度
                new typConvertTable(190, 87.5),  // 摂氏87.5度
                new typConvertTable(189, 87.0), // 摂氏87度
                new typConvertTable(188, 86.5),  // 摂氏86.5度
                new typConvertTable(187, 86.0),  // 摂氏86度
                new typConvertTable(186, 85.5),  // 摂氏85.5度
                new typConvertTable(185, 85.0),  // 摂氏85度
                new typConvertTable(184, 84.5),  // 摂氏84.5度
                new typConvertTable(183, 84.0),  // 摂氏84度
                new typConvertTable(182, 83.5),  // 摂氏83.5度
                new typConvertTable(181, 83.0),  // 摂氏83度
                new typConvertTable(181, 82.5),  // 摂氏82.5度
                new typConvertTable(180, 82.0),  // 摂氏82度
                new typConvertTable(179, 81.5),  // 摂氏81.5度
                new typConvertTable(178, 81.0),  // 摂氏81度
                new typConvertTable(177, 80.5),  // 摂氏80.5度
                new typConvertTable(176, 80.0),  // 摂氏80度
                new typConvertTable(175, 79.5),  // 摂氏79.5度
                new typConvertTable(174, 79.0),  // 摂氏79度
                new typConvertTable(173, 78.5),  // 摂氏78.5度
                new typConvertTable(172, 78.0),  // 摂氏78度
                new typConvertTable(172, 77.5),  // 摂氏77.5度
                new typConvertTable(171, 77.0),  // 摂氏77度
                new typConvertTable(170, 76.5),  // 摂氏76.5度
                new typConvertTable(169, 76.0), // 摂氏76度
                new typConvertTable(168, 75.5),  // 摂氏75.5度
                new typConvertTable(167, 75.0), // 摂氏75度
                new typConvertTable(166, 74.5),  // 摂氏74.5度
                new typConvertTable(165, 74.0), // 摂氏74度
                new typConvertTable(164, 73.5),  // 摂氏73.5度
                new typConvertTable(163, 73.0),  // 摂氏73度
                new typConvertTable(163, 72.5),  // 摂氏72.5度
                new typConvertTable(162, 72.0),  // 摂氏72度
                new typConvertTable(161, 71.5),  // 摂氏71.5度
                new typConvertTable(160, 71.0),  // 摂氏71度
                new typConvertTable(159, 70.5),  // 摂氏70.5度
                new typConvertTable(158, 70.0),  // 摂氏70度
                new typConvertTable(157, 69.5),  // 摂氏69.5度
                new typConvertTable(156, 69.0),  // 摂氏69度
                new typConvertTable(155, 68.5),  // 摂氏68.5度
                new typConvertTable(154, 68.0),  // 摂氏68度
                new typConvertTable(154, 67.5),  // 摂氏67.5度
                new typConvertTable(153, 67.0),  // 摂氏67度
                new typConvertTable(152, 66.5),  // 摂氏66.5度
                new typConvertTable(151, 66.0), // 摂氏66度
                new typConvertTable(150, 65.5),  // 摂氏65.5度
                new typConvertTable(149, 65.0), // 摂氏65度
                new typConvertTable(148, 64.5),  // 摂氏64.5度
                new typConvertTable(147, 64.0), // 摂氏64度
                new typConvertTable(146, 63.5),  // 摂氏63.5度
                new typConvertTable(145, 63.0), // 摂氏63度
                new typConvertTable(145, 62.5),  // 摂氏62.5度
                new typConvertTable(144, 62.0),  // 摂氏62度
                new typConvertTable(143, 61.5),  // 摂氏61.5度
                new typConvertTable(142, 61.0),  // 摂氏61度
                new typConvertTable(141, 60.5),  // 摂氏60.5度
                new typConvertTable(140, 60.0),  // 摂氏60度
                new typConvertTable(139, 59.5),  // 摂氏59.5度
                new typConvertTable(138, 59.0),  // 摂氏59度
                new typConvertTable(137, 58.5),  // 摂氏58.5度
                new typConvertTable(136, 58.0),  // 摂氏58度
                new typConvertTable(136, 57.5),  // 摂氏57.5度
                new typConvertTable(135, 57.0),  // 摂氏57度
                new typConvertTable(134, 56.5),  // 摂氏56.5度
                new typConvertTable(133, 56.0), // 摂氏56度
                new typConvertTable(132, 55.5),  // 摂氏55.5度
                new typConvertTable(131, 55.0), // 摂氏55度
                new typConvertTable(130, 54.5),  // 摂氏54.5度
                new typConvertTable(129, 54.0), // 摂氏54度
                new typConvertTable(128, 53.5),  // 摂氏53.5度
                new typConvertTable(127, 53.0), // 摂氏53度
                new typConvertTable(127, 52.5),  // 摂氏52.5度
                new typConvertTable(126, 52.0), // 摂氏52度
                new typConvertTable(125, 51.5),  // 摂氏51.5度
                new typConvertTable(124, 51.0), // 摂氏51度
                new typConvertTable(123, 50.5),  // 摂氏50.5度
                new typConvertTable(122, 50.0),  // 摂氏50度
                new typConvertTable(121, 49.5),  // 摂氏49.5度
                new typConvertTable(120, 49.0),  // 摂氏49度
                new typConvertTable(119, 48.5),  // 摂氏48.5度
                new typConvertTable(118, 48.0),  // 摂氏48度
                new typConvertTable(118, 47.5),  // 摂氏47.5度
                new typConvertTable(117, 47.0),  // 摂氏47度
                new typConvertTable(116, 46.5),  // 摂氏46.5度
                new typConvertTable(115, 46.0),  // 摂氏46度
                new typConvertTable(114, 45.5),  // 摂氏45.5度
                new typConvertTable(113, 45.0),  // 摂氏45度
                new typConvertTable(112, 44.5),  // 摂氏44.5度
                new typConvertTable(111, 44.0), // 摂氏44度
                new typConvertTable(110, 43.5),  // 摂氏43.5度
                new typConvertTable(109, 43.0), // 摂氏43度
                new typConvertTable(109, 42.5),  // 摂氏42.5度
                new typConvertTable(108, 42.0), // 摂氏42度
                new typConvertTable(107, 41.5),  // 摂氏41.5度
                new typConvertTable(106, 41.0),  // 摂氏41度
                new typConvertTable(105, 40.5),  // 摂氏40.5度
                new typConvertTable(104, 40.0),  // 摂氏40度
                new typConvertTable(103, 39.5),  // 摂氏39.5度
                new typConvertTable(102, 39.0), // 摂氏39度
                new typConvertTable(101, 38.5), // 摂氏38.5度
                new typConvertTable(100, 38.0),  // 摂氏38度
                new typConvertTable(100, 37.5), // 摂氏37.5度
                new typConvertTable(99, 37.0),  // 摂氏37度
                new typConvertTable(98, 36.5),  // 摂氏36.5度
                new typConvertTable(97, 36.0),  // 摂氏36度
                new typConvertTable(96, 35.5),  // 摂氏35.5度
                new typConvertTable(95, 35.0),  // 摂氏35度
                new typConvertTable(94, 34.5),  // 摂氏34.5度
                new typConvertTable(93, 34.0),  // 摂氏34度
                new typConvertTable(92, 33.5),  // 摂氏33.5度
                new typConvertTable(91, 33.0),  // 摂氏33度
                new typConvertTable(90, 32.5),  // 摂氏32.5度
                new typConvertTable(89, 32.0),  // 摂氏32度
                new typConvertTable(89, 31.5),  // 摂氏31.5度
                new typConvertTable(88, 31.0),  // 摂氏31度
                new typConvertTable(88, 30.5),  // 摂氏30.5度
                new typConvertTable(87, 30.0),  // 摂氏30度
                new typConvertTable(86, 29.5),  // 摂氏29.5度
                new typConvertTable(85, 29.0),  // 摂氏29度
                new typConvertTable(84, 28.5),  // 摂氏28.5度
                new typConvertTable(83, 28.0),  // 摂氏28度
                new typConvertTable(82, 27.5),  // 摂氏27.5度
                new typConvertTable(81, 27.0),  // 摂氏27度
                new typConvertTable(80, 26.5),  // 摂氏26.5度
                new typConvertTable(79, 26.0),  // 摂氏26度
                new typConvertTable(78, 25.5),  // 摂氏25.5度
                new typConvertTable(77, 25.0),  // 摂氏25度
                new typConvertTable(76, 24.5),  // 摂氏24.5度
                new typConvertTable(75, 24.0),  // 摂氏24度
                new typConvertTable(74, 23.5),  // 摂氏23.5度
                new typConvertTable(73, 23.0),  // 摂氏23度
                new typConvertTable(72, 22.5),  // 摂氏22.5度
                new typConvertTable(71, 22.0),  // 摂氏22度
                new typConvertTable(70, 21.5),  // 摂氏21.5度
                new typConvertTable(69, 21.0),  // 摂氏21度
                new typConvertTable(68, 20.5),  // 摂氏20.5度
                new typConvertTable(68, 20.0),  // 摂氏20度
                new typConvertTable(67, 19.5),  // 摂氏19.5度
                new typConvertTable(67, 19.0),  // 摂氏19度
                new typConvertTable(66, 18.5),  // 摂氏18.5度
                new typConvertTable(65, 18.0),  // 摂氏18度
                new typConvertTable(64, 17.5),  // 摂氏17.5度
                new typConvertTable(63, 17.0),  // 摂氏17度
                new typConvertTable(62, 16.5),  // 摂氏16.5度
                new typConvertTable(61, 16.0),  // 摂氏16度
                new typConvertTable(60, 15.5),  // 摂氏15.5度
                new typConvertTable(59, 15.0),  // 摂氏15度
                new typConvertTable(58, 14.5),  // 摂氏14.5度
                new typConvertTable(57, 14.0),  // 摂氏14度
                new typConvertTable(56, 13.5),  // 摂氏13.5度
                new typConvertTable(55, 13.0),  // 摂氏13度
                new typConvertTable(54, 12.5),  // 摂氏12.5度
                new typConvertTable(53, 12.0),  // 摂氏12度
                new typConvertTable(53, 11.5),  // 摂氏11.5度
                new typConvertTable(52, 11.0),  // 摂氏11度
                new typConvertTable(51, 10.5),  // 摂氏10.5度
                new typConvertTable(50, 10.0),  // 摂氏10度
                new typConvertTable(49, 9.5),   // 摂氏9.5度
                new typConvertTable(48, 9.0),  // 摂氏9度
                new typConvertTable(47, 8.5),  // 摂氏8.5度
                new typConvertTable(46, 8.0),  // 摂氏8度
                new typConvertTable(46, 7.5),  // 摂氏7.5度
                new typConvertTable(45, 7.0),  // 摂氏7度
                new typConvertTable(44, 6.5),  // 摂氏6.5度
                new typConvertTable(43, 6.0),  // 摂氏6度
                new typConvertTable(42, 5.5),  // 摂氏5.5度
                new typConvertTable(41, 5.0),  // 摂氏5度
                new typConvertTable(40, 4.5),  // 摂氏4.5度
                new typConvertTable(39, 4.0),  // 摂氏4度
                new typConvertTable(38, 3.5),  // 摂氏3.5度
                new typConvertTable(37, 3.0),  // 摂氏3度
                new typConvertTable(37, 2.5),  // 摂氏2.5度
                new typConvertTable(36, 2.0),  // 摂氏2度
                new typConvertTable(35, 1.5),  // 摂氏1.5度
                new typConvertTable(34, 1.0),  // 摂氏1.0度
                new typConvertTable(33, 0.5),  // 摂氏0.5度
                new typConvertTable(32, 0.0),  // 摂氏0度
                new typConvertTable(31, -0.5),  // 摂氏-0.5度
                new typConvertTable(30, -1.0),  // 摂氏-1度
                new typConvertTable(29, -1.5),  // 摂氏-1.5度
                new typConvertTable(28, -2.0),  // 摂氏-2度
                new typConvertTable(28, -2.5),  // 摂氏-2.5度
                new typConvertTable(27, -3.0),  // 摂氏-3度
                new typConvertTable(26, -3.5),  // 摂氏-3.5度
                new typConvertTable(25, -4.0),  // 摂氏-4度
                new typConvertTable(24, -4.5),  // 摂氏-4.5度
                new typConvertTable(23, -5.0),  // 摂氏-5度
                new typConvertTable(22, -5.5),  // 摂氏-5.5度
                new typConvertTable(21, -6.0),  // 摂氏-6度
                new typConvertTable(20, -6.5),  // 摂氏-6.5度
                new typConvertTable(19, -7.0),  // 摂氏-7度
                new typConvertTable(19, -7.5),  // 摂氏-7.5度
                new typConvertTable(18, -8.0),  // 摂氏-8度
                new typConvertTable(17, -8.5),  // 摂氏-8.5度
                new typConvertTable(16, -9.0),  // 摂氏-9度
                new typConvertTable(15, -9.5),  // 摂氏-9.5度
                new typConvertTable(14, -10.0),  // 摂氏-10度
                new typConvertTable(13, -10.5),  // 摂氏-10.5度
                new typConvertTable(12, -11.0),  // 摂氏-11度
                new typConvertTable(11, -11.5),  // 摂氏-11.5度
                new typConvertTable(10, -12.0),  // 摂氏-12度
                new typConvertTable(10, -12.5),  // 摂氏-12.5度
                new typConvertTable(9, -13.0),  // 摂氏-13度
                new typConvertTable(8, -13.5),  // 摂氏-13.5度
                new typConvertTable(7, -14.0),  // 摂氏-14度
                new typConvertTable(6, -14.5),  // 摂氏-14.5度
                new typConvertTable(5, -15.0),  // 摂氏-15度
                new typConvertTable(4, -15.5),  // 摂氏-15.5度
                new typConvertTable(3, -16.0),  // 摂氏-16度
                new typConvertTable(2, -16.5),  // 摂氏-16.5度
                new typConvertTable(1, -17.0),  // 摂氏-17度
                new typConvertTable(1, -17.5),  // 摂氏-17.5度
                new typConvertTable(0, -18.0),  // 摂氏-18度
                new typConvertTable(-1, -18.5),  // 摂氏-18.5度
                new typConvertTable(-2, -19.0),  // 摂氏-19度
                new typConvertTable(-3, -19.5),  // 摂氏-19.5度
                new typConvertTable(-4, -20.0),  // 摂氏-20度
                new typConvertTable(-5, -20.5),  // 摂氏-20.5度
                new typConvertTable(-6, -21.0),  // 摂氏-21度
                new typConvertTable(-7, -21.5),  // 摂氏-21.5度
                new typConvertTable(-8, -22.0),  // 摂氏-22度
                new typConvertTable(-9, -22.5),  // 摂氏-22.5度
                new typConvertTable(-9, -23.0),  // 摂氏-23度
                new typConvertTable(-10, -23.5),  // 摂氏-23.5度
                new typConvertTable(-11, -24.0),  // 摂氏-24度
                new typConvertTable(-12, -24.5),  // 摂氏-24.5度
                new typConvertTable(-13, -25.0),  // 摂氏-25度
                new typConvertTable(-14, -25.5),  // 摂氏-25.5度
                new typConvertTable(-15, -26.0),  // 摂氏-26度
                new typConvertTable(-16, -26.5),  // 摂氏-26.5度
                new typConvertTable(-17, -27.0),  // 摂氏-27度
                new typConvertTable(-18, -27.5),  // 摂氏-27.5度
                new typConvertTable(-18, -28.0),  // 摂氏-28度
                new typConvertTable(-19, -28.5),  // 摂氏-28.5度
                new typConvertTable(-20, -29.0),  // 摂氏-29度
                new typConvertTable(-21, -29.5),  // 摂氏-29.5度
                new typConvertTable(-22, -30.0),  // 摂氏-30度
                new typConvertTable(-23, -30.5),  // 摂氏-30.5度
                new typConvertTable(-24, -31.0),  // 摂氏-31度
                new typConvertTable(-25, -31.5),  // 摂氏-31.5度
                new typConvertTable(-26, -32.0),  // 摂氏-32度
                new typConvertTable(-27, -32.5),  // 摂氏-32.5度
                new typConvertTable(-27, -33.0),  // 摂氏-33度
                new typConvertTable(-28, -33.5),  // 摂氏-33.5度
                new typConvertTable(-29, -34.0),  // 摂氏-34度
                new typConvertTable(-30, -34.5),  // 摂氏-34.5度
                new typConvertTable(-31, -35.0),  // 摂氏-35度
                new typConvertTable(-32, -35.5),  // 摂氏-35.5度
                new typConvertTable(-33, -36.0),  // 摂氏-36度
                new typConvertTable(-34, -36.5),  // 摂氏-36.5度
                new typConvertTable(-35, -37.0),  // 摂氏-37度
                new typConvertTable(-36, -37.5),  // 摂氏-37.5度
                new typConvertTable(-36, -38.0),  // 摂氏-38度
                new typConvertTable(-37, -38.5),  // 摂氏-38.5度
                new typConvertTable(-38, -39.0),  // 摂氏-39度
                new typConvertTable(-39, -39.5),  // 摂氏-39.5度
                new typConvertTable(-40, -40.0),  // 摂氏-40度
                new typConvertTable(-41, -40.5),  // 摂氏-40.5度
                new typConvertTable(-42, -41.0),  // 摂氏-41度
                new typConvertTable(-43, -41.5),  // 摂氏-41.5度
                new typConvertTable(-44, -42.0),  // 摂氏-42度
                new typConvertTable(-45, -42.5),  // 摂氏-42.5度
                new typConvertTable(-45, -43.0),  // 摂氏-43度
                new typConvertTable(-46, -43.5),  // 摂氏-43.5度
                new typConvertTable(-47, -44.0),  // 摂氏-44度
                new typConvertTable(-48, -44.5),  // 摂氏-44.5度
                new typConvertTable(-49, -45.0),  // 摂氏-45度
                new typConvertTable(-50, -45.5),  // 摂氏-45.5度
                new typConvertTable(-51, -46.0),  // 摂氏-46度
                new typConvertTable(-52, -46.5),  // 摂氏-46.5度
                new typConvertTable(-53, -47.0),  // 摂氏-47度
                new typConvertTable(-54, -47.5),  // 摂氏-47.5度
                new typConvertTable(-54, -48.0),  // 摂氏-48度
                new typConvertTable(-55, -48.5),  // 摂氏-48.5度
                new typConvertTable(-56, -49.0),  // 摂氏-49度
                new typConvertTable(-57, -49.5),  // 摂氏-49.5度
                new typConvertTable(-58, -50.0),  // 摂氏-50度
                new typConvertTable(-59, -50.5),  // 摂氏-50.5度
                new typConvertTable(-60, -51.0),  // 摂氏-51度
                new typConvertTable(-61, -51.5),  // 摂氏-51.5度
                new typConvertTable(-62, -52.0),  // 摂氏-52度
                new typConvertTable(-63, -52.5),  // 摂氏-52.5度
                new typConvertTable(-63, -53.0),  // 摂氏-53度
                new typConvertTable(-64, -53.5),  // 摂氏-53.5度
                new typConvertTable(-65, -54.0),  // 摂氏-54度
                new typConvertTable(-66, -54.5),  // 摂氏-54.5度
                new typConvertTable(-67, -55.0),  // 摂氏-55度
                new typConvertTable(-68, -55.5),  // 摂氏-55.5度
                new typConvertTable(-69, -56.0),  // 摂氏-56度
                new typConvertTable(-70, -56.5),  // 摂氏-56.5度
                new typConvertTable(-71, -57.0),  // 摂氏-57度
                new typConvertTable(-72, -57.5),  // 摂氏-57.5度
                new typConvertTable(-72, -58.0),  // 摂氏-58度
                new typConvertTable(-73, -58.5),  // 摂氏-58.5度
                new typConvertTable(-74, -59.0),  // 摂氏-59度
                new typConvertTable(-75, -59.5),  // 摂氏-59.5度
                new typConvertTable(-76, -60.0),  // 摂氏-60度
                new typConvertTable(-77, -60.5),  // 摂氏-60.5度
                new typConvertTable(-78, -61.0),  // 摂氏-61度
                new typConvertTable(-79, -61.5),  // 摂氏-61.5度
                new typConvertTable(-80, -62.0),  // 摂氏-62度
                new typConvertTable(-81, -62.5),  // 摂氏-62.5度
                new typConvertTable(-81, -63.0),  // 摂氏-63度
                new typConvertTable(-82, -63.5),  // 摂氏-63.5度
                new typConvertTable(-83, -64.0),  // 摂氏-64度
                new typConvertTable(-84, -64.5),  // 摂氏-64.5度
                new typConvertTable(-85, -65.0),  // 摂氏-65度
                new typConvertTable(-86, -65.5),  // 摂氏-65.5度
                new typConvertTable(-87, -66.0),  // 摂氏-66度
                new typConvertTable(-88, -66.5),  // 摂氏-66.5度
                new typConvertTable(-89, -67.0),  // 摂氏-67度
                new typConvertTable(-90, -67.5),  // 摂氏-67.5度
                new typConvertTable(-90, -68.0),  // 摂氏-68度
                new typConvertTable(-91, -68.5),  // 摂氏-68.5度
                new typConvertTable(-92, -69.0),  // 摂氏-69度
                new typConvertTable(-93, -69.5),  // 摂氏-69.5度
                new typConvertTable(-94, -70.0),  // 摂氏-70度
                new typConvertTable(-95, -70.5),  // 摂氏-70.5度
                new typConvertTable(-96, -71.0),  // 摂氏-71度
                new typConvertTable(-97, -71.5),  // 摂氏-71.5度
                new typConvertTable(-98, -72.0),  // 摂氏-72度
                new typConvertTable(-99, -72.5),  // 摂氏-72.5度
                new typConvertTable(-99, -73.0),  // 摂氏-73度
                new typConvertTable(-100, -73.5),  // 摂氏-73.5度
                new typConvertTable(-101, -74.0),  // 摂氏-74度
                new typConvertTable(-102, -74.5),  // 摂氏-74.5度
                new typConvertTable(-103, -75.0),  // 摂氏-75度
                new typConvertTable(-104, -75.5),  // 摂氏-75.5度
                new typConvertTable(-105, -76.0),  // 摂氏-76度
                new typConvertTable(-106, -76.5),  // 摂氏-76.5度
                new typConvertTable(-107, -77.0),  // 摂氏-77度
                new typConvertTable(-108, -77.5),  // 摂氏-77.5度
                new typConvertTable(-108, -78.0),  // 摂氏-78度
                new typConvertTable(-109, -78.5),  // 摂氏-78.5度
                new typConvertTable(-110, -79.0),  // 摂氏-79度
                new typConvertTable(-111, -79.5),  // 摂氏-79.5度
                new typConvertTable(-112, -80.0),  // 摂氏-80度
                new typConvertTable(-113, -80.5),  // 摂氏-80.5度
                new typConvertTable(-114, -81.0),  // 摂氏-81度
                new typConvertTable(-115, -81.5),  // 摂氏-81.5度
                new typConvertTable(-116, -82.0),  // 摂氏-82度
                new typConvertTable(-117, -82.5),  // 摂氏-82.5度
                new typConvertTable(-117, -83.0),  // 摂氏-83度
                new typConvertTable(-118, -83.5),  // 摂氏-83.5度
                new typConvertTable(-119, -84.0),  // 摂氏-84度
                new typConvertTable(-120, -84.5),  // 摂氏-84.5度
                new typConvertTable(-121, -85.0),  // 摂氏-85度
                new typConvertTable(-122, -85.5),  // 摂氏-85.5度
                new typConvertTable(-123, -86.0),  // 摂氏-86度
                new typConvertTable(-124, -86.5),  // 摂氏-86.5度
                new typConvertTable(-125, -87.0),  // 摂氏-87度
                new typConvertTable(-126, -87.5),  // 摂氏-87.5度
                new typConvertTable(-126, -88.0),  // 摂氏-88度
                new typConvertTable(-127, -88.5),  // 摂氏-88.5度
                new typConvertTable(-128, -89.0),  // 摂氏-89度
                new typConvertTable(-129, -89.5),  // 摂氏-89.5度
                new typConvertTable(-130, -90.0),  // 摂氏-90度
                new typConvertTable(-131, -90.5),  // 摂氏-90.5度
                new typConvertTable(-132, -91.0),  // 摂氏-91度
                new typConvertTable(-133, -91.5),  // 摂氏-91.5度
                new typConvertTable(-134, -92.0),  // 摂氏-92度
                new typConvertTable(-135, -92.5),  // 摂氏-92.5度
                new typConvertTable(-135, -93.0),  // 摂氏-93度
                new typConvertTable(-136, -93.5),  // 摂氏-93.5度
                new typConvertTable(-137, -94.0),  // 摂氏-94度
                new typConvertTable(-138, -94.5),  // 摂氏-94.5度
                new typConvertTable(-139, -95.0),  // 摂氏-95度
                new typConvertTable(-140, -95.5),  // 摂氏-95.5度
                new typConvertTable(-141, -96.0),  // 摂氏-96度
                new typConvertTable(-142, -96.5),  // 摂氏-96.5度
                new typConvertTable(-143, -97.0),  // 摂氏-97度
                new typConvertTable(-144, -97.5),  // 摂氏-97.5度
                new typConvertTable(-144, -98.0),  // 摂氏-98度
                new typConvertTable(-145, -98.5),  // 摂氏-98.5度
                new typConvertTable(-146, -99.0),  // 摂氏-99度
            };
        }
    }
}
