/*
 * Decodes MNET response strings into display data: DIP switch states written into rows of a
 * caller-supplied bool[,] grid, plus IC generation, firmware version and capacity, target
 * temperature, airflow, outdoor unit count, function settings, hardware slot I/O settings, contact
 * assignments and abnormal-contact state. The methods share no state, and only DipSwitchICMonRes
 * dispatches to two others. Each one reads fixed 1-based character positions with Strings.Mid, or
 * OP fields of an MnetCommand built from the text. It converts them with Conversion.Val, often
 * after the COMMAND_2 prefix, and masks out bit fields. The DIP switch decoders overwrite only the
 * cells they decode, so callers must size the grid for the rows each board writes.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
  /// <summary>
  /// MNETコマンドの解析クラスです。
  /// </summary>
  static partial class MnetCommandsAnalyzer
  {
    #region メソッド

    /// <summary>
    /// DIPスイッチ確認コマンド応答を制御表示部のディップスイッチ表示(第1確認用)に表示できるかを確認。
    /// 0：ａ１用Ｓｗ、1：ａ６用Ｓｗ、2：ａ７用Ｓｗ、3：ａ１１用Ｓｗ、4：ａ１３用Ｓｗ
    /// </summary>
    /// <param name="rcvCommand">応答電文</param>
    /// <param name="board">基板指定区分</param>
    /// <param name="dipSwitchValue">ディップスイッチ表示(bool型2次元配列)</param>
    public static void DipSwitch2MonRes(string rcvCommand, BoardKind board, ref bool[,] dipSwitchValue)
    {
      if (rcvCommand is not null)
      {
        // Board kind decides which rows are filled. The MAIN2 family fills rows 0-4 from five
        // 4-character fields, and the MAIN2A family and MAIN10 fill only rows 3 and 4. Any other
        // kind leaves the grid untouched.
        switch (board)
        {
          case BoardKind.MAIN2: // 室外制御基板
          case BoardKind.MAIN2R3:
          case BoardKind.MAIN2F:
          case BoardKind.MB2:
            // A length of 32 covers the last field, which Mid reads at 1-based positions 29-32.
            // Shorter responses are ignored, and the grid keeps its previous contents.
            if (rcvCommand.Length >= 32)
            {
              // 0：ａ１用Ｓｗ
              int decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 11, 4)).ToString());
              // Positions 11-14 are converted with the COMMAND_2 prefix, and the mask keeps the
              // low 10 bits, one per switch. For example, 517 (binary 10 0000 0101) turns on
              // switches 0, 2 and 9 of row 0.
              decimalNumber &= 1023; // ビットマスク
              for (int i = 0; i < 10; i++)
              {
                // Shift binds tighter than &, so this is (value >> i) & 1, which is bit i of the
                // field.
                var bitSts = decimalNumber >> i & 1;
                dipSwitchValue[0, i] = bitSts == 1;
              }
              // 1：ａ６用Ｓｗ
              decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 15, 4)).ToString());
              // Same decoding as row 0, from positions 15-18 into row 1.
              decimalNumber &= 1023; // ビットマスク
              for (int i = 0; i < 10; i++)
              {
                var bitSts = decimalNumber >> i & 1;
                dipSwitchValue[1, i] = bitSts == 1;
              }
              // 2：ａ７用Ｓｗ
              decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 19, 4)).ToString());
              // Same decoding, from positions 19-22 into row 2.
              decimalNumber &= 1023; // ビットマスク
              for (int i = 0; i < 10; i++)
              {
                var bitSts = decimalNumber >> i & 1;
                dipSwitchValue[2, i] = bitSts == 1;
              }
              // 3：ａ１１ｕ用Ｓｗ
              decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 23, 4)).ToString());
              // Same decoding, from positions 23-26 into row 3.
              decimalNumber &= 1023; // ビットマスク
              for (int i = 0; i < 10; i++)
              {
                var bitSts = decimalNumber >> i & 1;
                dipSwitchValue[3, i] = bitSts == 1;
              }
              // 4：ａ１３用Ｓｗ
              decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 29, 4)).ToString());
              // Positions 27-28 are not read; positions 29-32 feed row 4.
              decimalNumber &= 1023; // ビットマスク
              for (int i = 0; i < 10; i++)
              {
                var bitSts = decimalNumber >> i & 1;
                dipSwitchValue[4, i] = bitSts == 1;
              }
            }
            break;

          case BoardKind.MAIN2A: // 室外制御基板
          case BoardKind.MAIN2AR3:
          case BoardKind.MAIN2AF:
          case BoardKind.MB2A:
          case BoardKind.MAIN10:
            // Same 32-character minimum as the MAIN2 family, but only the last two fields are
            // decoded, into rows 3 and 4 at the same positions. Rows 0-2 keep whatever they held.
            if (rcvCommand.Length >= 32)
            {
              // 3：ａ１１ｕ用Ｓｗ
              int decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 23, 4)).ToString());
              decimalNumber &= 1023; // ビットマスク
              for (int i = 0; i < 10; i++)
              {
                var bitSts = decimalNumber >> i & 1;
                dipSwitchValue[3, i] = bitSts == 1;
              }
              // 4：ａ１３用Ｓｗ
              decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 29, 4)).ToString());
              decimalNumber &= 1023; // ビットマスク
              for (int i = 0; i < 10; i++)
              {
                var bitSts = decimalNumber >> i & 1;
                dipSwitchValue[4, i] = bitSts == 1;
              }
            }
            break;
        }
      }
    }

    /// <summary>
    /// DIPスイッチ確認コマンド応答を制御表示部のディップスイッチ表示(第1確認用)に表示できるかを確認(AF用)。
    /// 0：ａ２用Ｓｗ
    /// </summary>
    /// <param name="rcvCommand">応答電文</param>
    /// <param name="board">基板指定区分</param>
    /// <param name="dipSwitchValue">ディップスイッチ表示(bool型2次元配列)</param>
    public static void DipSwitchAFMonRes(string rcvCommand, BoardKind board, ref bool[,] dipSwitchValue)
    {
      // Only MAIN10 is decoded. The 18-character minimum covers the field at positions 15-18,
      // whose low 10 bits go to row 8, so the grid needs at least 9 rows.
      if (rcvCommand is not null && board == BoardKind.MAIN10)
      {
        if (rcvCommand.Length >= 18)
        {
          // 0：ａ２用Ｓｗ
          int decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 15, 4)).ToString());
          decimalNumber &= 1023; // ビットマスク
          for (int i = 0; i < 10; i++)
          {
            var bitSts = decimalNumber >> i & 1;
            dipSwitchValue[8, i] = bitSts == 1;
          }
        }
      }
    }

    /// <summary>
    /// DIPスイッチ確認コマンド応答を制御表示部のディップスイッチ表示(第1確認用)に表示できるかを確認(IC用)。
    /// </summary>
    /// <param name="rcvCommand">応答電文</param>
    /// <param name="dipSwitchValue">ディップスイッチ表示(bool型2次元配列)</param>
    public static void DipSwitchICMonRes(string rcvCommand, ref bool[,] dipSwitchValue, BoardKind boardKind)
    {
      // Null or empty text returns without touching the grid.
      if (string.IsNullOrEmpty(rcvCommand))
        return;

      // 24 characters is the end of the last pair the IC decoder reads (positions 23-24), so
      // shorter text is ignored.
      if (rcvCommand.Length < 24)
        return;

      // DOAS indoor units use a layout read through MnetCommand OP fields. Every other board kind
      // uses the fixed-position IC layout.
      if (boardKind == BoardKind.IndoorUnitDOAS)
      {
        DipSwitchICMonRes_DOAS(rcvCommand, ref dipSwitchValue, boardKind);
      }
      else
      {
        DipSwitchICMonRes_IC(rcvCommand, ref dipSwitchValue, boardKind);
      }
    }

    /// <summary>
    /// Expects at least 24 characters, as checked by DipSwitchICMonRes. It also needs a grid of at
    /// least 10 rows and 10 columns, since it writes rows 0-3, 6, 7 and 9.
    /// </summary>
    public static void DipSwitchICMonRes_IC(string rcvCommand, ref bool[,] dipSwitchValue, BoardKind boardKind)
    {
      var bitSts = 0;
      // 0：ａ２用Ｓｗ
      int decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 13, 2) + Strings.Mid(rcvCommand, 11, 2)).ToString());
      // The two character pairs are swapped before conversion, so positions 13-14 become the high
      // part and 11-12 the low part. For example, characters "1203" at 11-14 are converted as
      // "0312".
      decimalNumber &= 1023; // ビットマスク
      for (int i = 0; i < 10; i++)
      {
        bitSts = decimalNumber >> i & 1;
        dipSwitchValue[0, i] = bitSts == 1;
      }

      // 1：ａ３用Ｓｗ
      decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 15, 2)).ToString());
      // Only the pair at positions 15-16 is used, and the mask of 63 keeps six switch bits for row
      // 1.
      decimalNumber &= 63; // ビットマスク
      for (int i = 0; i < 6; i++)
      {
        bitSts = decimalNumber >> i & 1;
        dipSwitchValue[1, i] = bitSts == 1;
      }

      // 16：ａ４用Ｓｗ、17：ａ６用Ｓｗ
      decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 19, 2) + Strings.Mid(rcvCommand, 17, 2)).ToString());
      // Pairs at 17-18 and 19-20 are swapped the same way, so 19-20 forms the high part. Those
      // 19-20 characters are read again below for rows 6 and 9.
      decimalNumber &= 1023; // ビットマスク
      // Indoor units map all 10 bits straight to row 2, columns 0-9.
      if (boardKind == BoardKind.IndoorUnit)
      {
        // 室内機は 1 ビットあり
        for (int i = 0; i < 10; i++)
        {
          bitSts = decimalNumber >> i & 1;
          dipSwitchValue[2, i] = bitSts == 1;
        }
      }
      else
      {
        // 室内機以外は 1 ビットなし。確認コマンドの bit 番号で解析する
        var errLoc = 0;
        // Bits 1 and 5 are skipped, and the remaining eight are packed into columns 0-7: bit 0→0,
        // 2→1, 3→2, 4→3, 6→4, 7→5, 8→6, 9→7. Columns 8 and 9 of row 2 keep their previous values.
        for (int i = 0; i < 10; i++)
        {
          if (i == 1) continue;
          if (i == 5) continue;
          bitSts = decimalNumber >> i & 1;
          dipSwitchValue[2, errLoc] = bitSts == 1;
          ++errLoc;
        }
      }

      // 2：ａ５用Ｓｗ
      decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 21, 2)).ToString());
      // Row 3 gets bits 0-2 in columns 0-2 and bits 4-5 in columns 3-4. Bit 3 of this pair is not
      // copied.
      decimalNumber &= 63; // ビットマスク
      for (int i = 0; i < 3; i++)
      {
        bitSts = decimalNumber >> i & 1;
        dipSwitchValue[3, i] = bitSts == 1;
      }
      for (int i = 4; i < 6; i++)
      {
        bitSts = decimalNumber >> i & 1;
        dipSwitchValue[3, i - 1] = bitSts == 1;
      }

      // 13,14：ａ８用Ｓｗ
      int decimalNumber2 = (int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 19, 2)).ToString()) & 0x18);
      // Mask 0x18 keeps bits 3 and 4 of the pair at 19-20, which land in row 6 columns 0 and 3.
      // Columns 1 and 2 are filled next from positions 23-24.
      bitSts = decimalNumber2 >> 3 & 1;
      dipSwitchValue[6, 0] = bitSts == 1;
      bitSts = decimalNumber2 >> 4 & 1;
      dipSwitchValue[6, 3] = bitSts == 1;

      // Bits 4 and 5 of positions 23-24 fill row 6 columns 1 and 2.
      decimalNumber2 = (int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 23, 2)).ToString()) & 0x30);
      bitSts = decimalNumber2 >> 4 & 1;
      dipSwitchValue[6, 1] = bitSts == 1;
      bitSts = decimalNumber2 >> 5 & 1;
      dipSwitchValue[6, 2] = bitSts == 1;

      // Bit 4 (mask 0x10) of positions 9-10 becomes row 7 column 0.
      bitSts = (int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 9, 2)).ToString()) & 0x10) >> 4 & 1;
      dipSwitchValue[7, 0] = bitSts == 1;

      // Bits 7 and 6 of positions 23-24 go to row 7 columns 1 and 2 in that reversed order, so a
      // pair value of 0x80 sets column 1 only.
      decimalNumber2 = (int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 23, 2)).ToString()) & 0xC0);
      bitSts = decimalNumber2 >> 7 & 1;
      dipSwitchValue[7, 1] = bitSts == 1;
      bitSts = decimalNumber2 >> 6 & 1;
      dipSwitchValue[7, 2] = bitSts == 1;

      // Mask 0xA0 keeps bits 7 and 5 of positions 9-10 for row 9 columns 0 and 1. Bit 6 is not
      // read.
      decimalNumber2 = (int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 9, 2)).ToString()) & 0xA0);
      bitSts = decimalNumber2 >> 7 & 1;
      dipSwitchValue[9, 0] = bitSts == 1;
      bitSts = decimalNumber2 >> 5 & 1;
      dipSwitchValue[9, 1] = bitSts == 1;

      // Bits 6 and 7 of positions 19-20 fill row 9 columns 2 and 3.
      decimalNumber2 = (int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 19, 2)).ToString()) & 0xC0);
      bitSts = decimalNumber2 >> 6 & 1;
      dipSwitchValue[9, 2] = bitSts == 1;
      bitSts = decimalNumber2 >> 7 & 1;
      dipSwitchValue[9, 3] = bitSts == 1;

      // Bits 2 and 3 of positions 23-24 fill row 9 columns 4 and 5. With the reads above, that
      // pair supplies bits 2-7 to rows 6, 7 and 9.
      decimalNumber2 = (int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 23, 2)).ToString()) & 0xC);
      bitSts = decimalNumber2 >> 2 & 1;
      dipSwitchValue[9, 4] = bitSts == 1;
      bitSts = decimalNumber2 >> 3 & 1;
      dipSwitchValue[9, 5] = bitSts == 1;
    }

    /// <summary>
    /// Reads bits through MnetCommand.OP.GetBit(field, bit) instead of character positions, so it
    /// depends on MnetCommand splitting the uppercased text into OP fields. It writes rows up to
    /// 12, so the grid needs at least 13 rows and 10 columns.
    /// </summary>
    public static void DipSwitchICMonRes_DOAS(string rcvCommand, ref bool[,] dipSwitchValue, BoardKind boardKind)
    {
      var command = new MnetCommand(rcvCommand.ToUpper());

      // Rows 0 and 2 are 10-bit switches. Bits 0-7 come from OP fields 4 and 7, and the two high
      // bits come from bits 0-1 of fields 5 and 8 in the next loop.
      for (int i = 0; i < 8; i++)
      {
        dipSwitchValue[0, i] = command.OP.GetBit(4, i) == 1;
        dipSwitchValue[2, i] = command.OP.GetBit(7, i) == 1;
      }
      for (int i = 0; i < 2; i++)
      {
        dipSwitchValue[0, i + 8] = command.OP.GetBit(5, i) == 1;
        dipSwitchValue[2, i + 8] = command.OP.GetBit(8, i) == 1;
        // Row 11 columns 0-1 take bits 6 and 7 of field 10.
        dipSwitchValue[11, i] = command.OP.GetBit(10, i + 6) == 1;
      }
      // Row 1 holds six switches, taken from bits 0-5 of field 6.
      for (int i = 0; i < 6; i++)
      {
        dipSwitchValue[1, i] = command.OP.GetBit(6, i) == 1;
      }
      // Row 3 is assembled from scattered bits in the column order listed below: field 9 bits 0-2
      // and 4-5, field 8 bits 3-4, field 10 bits 4-5, and field 3 bit 7.
      dipSwitchValue[3, 0] = command.OP.GetBit(9, 0) == 1;
      dipSwitchValue[3, 1] = command.OP.GetBit(9, 1) == 1;
      dipSwitchValue[3, 2] = command.OP.GetBit(9, 2) == 1;
      dipSwitchValue[3, 3] = command.OP.GetBit(9, 4) == 1;
      dipSwitchValue[3, 4] = command.OP.GetBit(9, 5) == 1;
      dipSwitchValue[3, 5] = command.OP.GetBit(8, 3) == 1;
      dipSwitchValue[3, 6] = command.OP.GetBit(10, 4) == 1;
      dipSwitchValue[3, 7] = command.OP.GetBit(10, 5) == 1;
      dipSwitchValue[3, 8] = command.OP.GetBit(8, 4) == 1;
      dipSwitchValue[3, 9] = command.OP.GetBit(3, 7) == 1;
      // Field 10 bits 2 and 3 are single switches for row 4 column 0 and row 12 column 0.
      dipSwitchValue[4, 0] = command.OP.GetBit(10, 2) == 1;
      dipSwitchValue[12, 0] = command.OP.GetBit(10, 3) == 1;
    }

    /// <summary>
    /// DIPスイッチ確認コマンド応答を制御表示部のディップスイッチ表示(第1確認用)に表示できるかを確認(BC用)。
    /// </summary>
    /// <param name="rcvCommand">応答電文</param>
    /// <param name="dipSwitchValue">ディップスイッチ表示(bool型2次元配列)</param>
    /// <param name="boardKind">基板区分</param>
    /// <remarks>DIPスイッチ確認は行っておりませんが、内容は保持してます。</remarks>
    public static void DipSwitchBCBSMonRes(string rcvCommand, ref bool[,] dipSwitchValue, BoardKind boardKind)
    {
      // Length is read before anything else, so the text must be non-null. Only when OP field 1
      // equals MtCommandMonOP1 are rows 3, 4 and 5 written.
      if (rcvCommand.Length >= 18) // E3～で判定します
      {
        int bitSts;
        MnetCommand command = new(rcvCommand.ToUpper());
        if (command.OP[1] == MnetRecieveCommands.MtCommandMonOP1) // ※IC OP2 応答は仕様として 0E 問合せ。
        {
          // 0：a2用Sw
          int decimalNumber = (int)Conversion.Val(string.Format(MnetRecieveCommands.BitFormat, command.OP[5]));
          // OP field 5 is formatted with BitFormat and converted, and masking with 255 keeps eight
          // bits for row 3 columns 0-7.
          decimalNumber &= 255; // ビットマスク
          for (int i = 0; i < 8; i++)
          {
            bitSts = decimalNumber >> i & 1;
            dipSwitchValue[3, i] = bitSts == 1;
          }

          // 1：a3用Sw
          decimalNumber = (int)Conversion.Val(string.Format(MnetRecieveCommands.BitFormat, command.OP[6]));
          // OP field 6 feeds row 4 the same way.
          decimalNumber &= 255; // ビットマスク
          for (int i = 0; i < 8; i++)
          {
            bitSts = decimalNumber >> i & 1;
            dipSwitchValue[4, i] = bitSts == 1;
          }

          // 2： a10用Sw
          decimalNumber = (int)Conversion.Val(string.Format(MnetRecieveCommands.BitFormat, command.OP[7]));
          // OP field 7 feeds row 5 the same way.
          decimalNumber &= 255; // ビットマスク
          for (int i = 0; i < 8; i++)
          {
            bitSts = decimalNumber >> i & 1;
            dipSwitchValue[5, i] = bitSts == 1;
          }
        }
      }
    }

    /// <summary>
    /// DIPスイッチ確認コマンド応答を制御表示部のディップスイッチ表示(第1確認用)に表示できるかを確認(AU/BU用)。
    /// </summary>
    /// <param name="rcvCommand">応答電文</param>
    /// <param name="dipSwitchValue">ディップスイッチ表示(bool型2次元配列)</param>
    /// <param name="boardKind">基板区分</param>
    public static void DipSwitchAUBUMonRes(string rcvCommand, ref bool[,] dipSwitchValue, BoardKind boardKind)
    {
      // Same length and OP field 1 guard as the BC decoder; responses that fail it leave the grid
      // unchanged.
      if (rcvCommand.Length >= 18) // E3～で判定します
      {
        int bitSts;
        MnetCommand command = new(rcvCommand.ToUpper());
        if (command.OP[1] == MnetRecieveCommands.MtCommandMonOP1) // ※IC OP2 応答は仕様として 0E 問合せ。
        {
          // 基板のA6/A7/A8/A9/a13DipSw
          int decimalNumber = (int)Conversion.Val(string.Format(MnetRecieveCommands.BitFormat, command.OP[6])) | ((int)Conversion.Val(string.Format(MnetRecieveCommands.BitFormat, command.OP[10])) & 0x3) << 8;
          // Rows 0-3 are each a 10-bit switch: the low eight bits come from OP fields 6-9, and the
          // two high bits are packed into field 10, two bits per row. Here bits 0-1 of field 10
          // become bits 8-9. For example, field 6 = 0x0F and field 10 = 0x02 give 0x20F, turning
          // on switches 0-3 and 9.
          decimalNumber &= 1023; // ビットマスク
          for (int i = 0; i < 10; i++)
          {
            bitSts = decimalNumber >> i & 1;
            dipSwitchValue[0, i] = bitSts == 1;
          }

          // Bits 2-3 of field 10 (mask 0xC) shift left by 6 to reach bits 8-9 for row 1.
          decimalNumber = (int)Conversion.Val(string.Format(MnetRecieveCommands.BitFormat, command.OP[7])) | ((int)Conversion.Val(string.Format(MnetRecieveCommands.BitFormat, command.OP[10])) & 0xC) << 6;
          decimalNumber &= 1023; // ビットマスク
          for (int i = 0; i < 10; i++)
          {
            bitSts = decimalNumber >> i & 1;
            dipSwitchValue[1, i] = bitSts == 1;
          }

          // Bits 4-5 of field 10 (mask 0x30) shift by 4 for row 2.
          decimalNumber = (int)Conversion.Val(string.Format(MnetRecieveCommands.BitFormat, command.OP[8])) | ((int)Conversion.Val(string.Format(MnetRecieveCommands.BitFormat, command.OP[10])) & 0x30) << 4;
          decimalNumber &= 1023; // ビットマスク
          for (int i = 0; i < 10; i++)
          {
            bitSts = decimalNumber >> i & 1;
            dipSwitchValue[2, i] = bitSts == 1;
          }

          // Bits 6-7 of field 10 (mask 0xC0) shift by 2 for row 3.
          decimalNumber = (int)Conversion.Val(string.Format(MnetRecieveCommands.BitFormat, command.OP[9])) | ((int)Conversion.Val(string.Format(MnetRecieveCommands.BitFormat, command.OP[10])) & 0xC0) << 2;
          decimalNumber &= 1023; // ビットマスク
          for (int i = 0; i < 10; i++)
          {
            bitSts = decimalNumber >> i & 1;
            dipSwitchValue[3, i] = bitSts == 1;
          }

          // 付加基板のA5 Dip Swﾚﾍﾞﾙ1
          decimalNumber = ((int)Conversion.Val(string.Format(MnetRecieveCommands.BitFormat, command.OP[4])) & 0xF0) >> 4;
          // The high nibble of OP field 4 is moved down to bits 0-3 for row 4, and the mask of 15
          // limits the value to those four bits.
          decimalNumber &= 15; // ビットマスク
          for (int i = 0; i < 5; i++)
          {
            bitSts = decimalNumber >> i & 1;
            dipSwitchValue[4, i] = bitSts == 1;
          }

          // 付加基板のA10 DipSw・レベル1
          decimalNumber = ((int)Conversion.Val(string.Format(MnetRecieveCommands.BitFormat, command.OP[5])) & 0xE0) >> 5;
          // Bits 5-7 of OP field 5 become row 10 columns 0-2, so this board needs a grid with at
          // least 11 rows.
          decimalNumber &= 7; // ビットマスク
          for (int i = 0; i < 3; i++)
          {
            bitSts = decimalNumber >> i & 1;
            dipSwitchValue[10, i] = bitSts == 1;
          }
        }
      }
    }

    #endregion メソッド

    #region **IC判定

    #region 関数名：void IsNewICMonReq(string rcvCommand, out bool isNewIC)

    /// <summary>
    /// IC情報確認コマンドの応答（新型の判定）
    /// </summary>
    /// <param name="rcvCommand">コマンド</param>
    /// <param name="isNewIC">新型判定結果</param>
    public static void IsNewICMonReq(string rcvCommand, out bool isNewIC)
    {
      // Starts as false, so every early exit (null, empty, wrong prefix, short text or the
      // excluded content value) reports an older IC.
      isNewIC = false;

      if (rcvCommand is not null && rcvCommand.Length > 0)
      {
        // The first six characters must equal STR_CW_J_J_J_J_J_J before the content field is
        // examined.
        if (Strings.Left(rcvCommand, 6) == STR_CW_J_J_J_J_J_J)
        {
          // 内容情報(ICのみ)=＝FFFFはIS0ではないので対象外。[MM][MMMN]：BD→ﾚﾍﾞﾙ17
          if (rcvCommand.Length >= 20)
          {
            // Positions 17-20 hold the content field. When it equals
            // STR_BD_J_J_J_P_J_J_J_J_R_J_O_K_P_J_J_J, the IC is not judged new.
            if (Strings.Mid(rcvCommand, 17, 4) != STR_BD_J_J_J_P_J_J_J_J_R_J_O_K_P_J_J_J)
            {
              // The field splits into two bytes, positions 17-18 and 19-20. Each is converted with
              // the COMMAND_2 prefix and truncated to 0-255.
              var d1 = (byte)((int)Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 17, 2)) & 0xFF);
              var d2 = (byte)((int)Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 19, 2)) & 0xFF);
              // Both thresholds must hold. For example, d1 = 132 with d2 = 1 is new, while d1 =
              // 132 with d2 = 0, or d1 = 131 with any d2, is not.
              if (d1 >= 132 && d2 >= 1) // コマンドの仕様が、「13～18data目」についての追加実装
                isNewIC = true;
            }
          }
        }
      }
    }

    #endregion 関数名：void IsNewICMonReq(string rcvCommand, out bool isNewIC)

    #endregion **IC判定

    /// <summary>
    /// 外気エアマルチマップ区分コマンド（89 02）の応答を解析し、ファームバージョンと容量を取得します
    /// </summary>
    /// <param name="rcvCommand">受信コマンド</param>
    public static void AirMultiKisyuInfoMonRes(string rcvCommand, out string swVer, out int capacity)
    {
      // These defaults are returned when positions 5-6 do not equal EC_S: an empty version and a
      // capacity of 999.
      var ver = "";
      var Cap = 999;

      if (Strings.Mid(rcvCommand, 5, 2) == EC_S)
      {
        // The version is the four characters at 21-24 followed by the ASTL_K_U constant, cut to
        // six characters. If fewer than four characters remain, more of the constant fills the
        // six.
        ver = Strings.Left(Strings.Mid(rcvCommand, 21, 4) + ASTL_K_U, 6);
        // Capacity reads positions 11-16 with plain Conversion.Val, without the COMMAND_2 prefix
        // used elsewhere.
        Cap = (int)Conversion.Val(Strings.Mid(rcvCommand, 11, 6));
      }

      swVer = ver;
      capacity = Cap;
    }

    /// <summary>
    /// 目標温度コマンドの応答を解析します
    /// </summary>
    /// <param name="rcvCommand">受信コマンド</param>
    public static void TargetTempMonRes(string rcvCommand, out double targetTemp, ValueDisplayTypeModel valueDispModel)
    {
      // The converter is built from the caller's display model, so the conversion of the raw field
      // depends on that model.
      TrsDispDataMethod data = new(valueDispModel);

      bool isErr = false;
      var cond = 0d;
      // Only a response whose positions 5-6 equal EC_X is decoded; otherwise targetTemp is 0.
      if (Strings.Mid(rcvCommand, 5, 2) == EC_X)
      {
        // Positions 13-14 go through TrsDispData with argument 5. The result is cast to int, so
        // any fraction is dropped before it is stored as a double.
        cond = (int)Conversion.Val(data.TrsDispData(Strings.Mid(rcvCommand, 13, 2), 5, ref isErr));
      }

      targetTemp = cond;
    }

    /// <summary>
    /// DIPスイッチ確認コマンド応答を室外ヒータボックスの表示(ヒートポンプ)に表示できるかを確認。
    /// </summary>
    /// <param name="rcvCommand">応答電文</param>
    /// <param name="dipSwitchValue">ディップスイッチ表示(bool型2次元配列)</param>
    public static void DipSwitchHBMonRes(string rcvCommand, ref bool[,] dipSwitchValue)
    {
      if (rcvCommand is not null)
      {
        // The 20-character minimum covers the last field at 19-20. Characters 17-18 are not read.
        if (rcvCommand.Length >= 20)
        {
          // 0：A3用Sw
          int decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 9, 4)).ToString());
          // Positions 9-12 give 10 switch bits for row 2.
          decimalNumber &= 1023; // ビットマスク
          for (int i = 0; i < 10; i++)
          {
            var bitSts = decimalNumber >> i & 1;
            dipSwitchValue[2, i] = bitSts == 1;
          }

          // 1：A4用Sw
          decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 13, 4)).ToString());
          // Positions 13-16 give 10 switch bits for row 3.
          decimalNumber &= 1023; // ビットマスク
          for (int i = 0; i < 10; i++)
          {
            var bitSts = decimalNumber >> i & 1;
            dipSwitchValue[3, i] = bitSts == 1;
          }

          // 2：A6用Sw
          decimalNumber = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 19, 2)).ToString());
          // Positions 19-20 give eight bits, masked with 255, for row 4.
          decimalNumber &= 255; // ビットマスク
          for (int i = 0; i < 8; i++)
          {
            var bitSts = decimalNumber >> i & 1;
            dipSwitchValue[4, i] = bitSts == 1;
          }
        }
      }
    }

    /// <summary>
    /// マルチ風量測定コマンド応答より室内機風量を取得します。
    /// </summary>
    /// <param name="rcvCommand">応答電文</param>
    /// <param name="windValue">室内機風量</param>
    public static void MBWindValueMonRes(string rcvCommand, out int windValue)
    {
      // The pair at positions 9-10 is converted with the COMMAND_2 prefix and returned as is, with
      // no header or length check.
      int wind = int.Parse(Conversion.Val(COMMAND_2 + Strings.Mid(rcvCommand, 9, 2)).ToString());
      windValue = wind;
    }

    /// <summary>
    /// 室内機及び基板のEPV番数確認
    /// </summary>
    /// <param name="rcvCommand">応答電文</param>
    /// <param name="version">ファームウェアバージョン</param>
    public static bool DIFVerisonMonRes(string rcvCommand, out string version)
    {
      // The result looks like "01.02.03" when OP fields 3-5 are "01", "02" and "03"; the fields
      // are inserted as strings and not converted to numbers.
      const string VERSION_SECTION = "{0}.{1}.{2}";

      version = "";
      if (rcvCommand is null)
      {
        return false;
      }
      else
      {
        MnetCommand command = new(rcvCommand.ToUpper());
        // Header plus command code must equal MtCommandMon, and OP field 1 must equal
        // MtCommandMonOP1. Anything else returns false with the version left empty.
        if (command.HD + command.CM == MnetRecieveCommands.MtCommandMon)
        {
          if (command.OP[1] == MnetRecieveCommands.MtCommandMonOP1)
          {
            version = string.Format(VERSION_SECTION, command.OP[3], command.OP[4], command.OP[5]);
            return true;
          }
        }
        return false;
      }
    }

    /// <summary>
    /// 確認用統合コマンド(DA)＋0D応答分析
    /// </summary>
    /// <param name="rcvCommand">応答電文</param>
    /// <param name="unitNumber">室外機台数</param>
    public static MnetCommandAnalyzerResult OCMonReqRes(string rcvCommand, out int unitNumber)
    {
      // Stays zero unless the response passes every check.
      unitNumber = 0;

      if (string.IsNullOrEmpty(rcvCommand))
      {
        return MnetCommandAnalyzerResult.NG_NoAnswer;
      }

      // The text is not uppercased before parsing, so the OP field 1 comparison below sees the
      // original case. The prefix check instead uppercases the string returned by
      // command.ToString().
      MnetCommand command = new(rcvCommand);

      // A response not starting with MtCommandMon plus OC_MON_OP1 is classed by OP field 1. A
      // match with MtCommandGroupOP1 gives NG_BadAnswer; anything else gives NG_NoAnswer.
      if (!command.ToString().ToUpper().StartsWith(MnetRecieveCommands.MtCommandMon + OC_MON_OP1))
      {
        if (command.OP[1] == MnetRecieveCommands.MtCommandGroupOP1)
        {
          return MnetCommandAnalyzerResult.NG_BadAnswer;
        }
        else
        {
          return MnetCommandAnalyzerResult.NG_NoAnswer;
        }
      }

      // OP field 6 is converted with plain Conversion.Val, without the COMMAND_2 prefix.
      unitNumber = (int)Conversion.Val(command.OP[6]);
      return MnetCommandAnalyzerResult.OK;
    }

    /// <summary>
    /// 0M-a4用SW ON/OFF設定コマンド応答の分析
    /// </summary>
    /// <param name="rcvCommand">応答電文</param>
    /// <returns>
    /// false：応答不成立
    /// true:応答成立
    /// </returns>
    public static bool SelfCheckM4SetRes(string rcvCommand)
    {
      // Status code appended to the SelfCheckM4Set header to recognise the error reply.
      const string STS_0M_A4_SWOnOff = "30";

      if (rcvCommand is null)
      {
        return false;
      }

      string text = rcvCommand.ToUpper();
      // Only null, empty or the error reply give false. Any other text, including one with an
      // unrelated header, counts as a valid reply.
      if (string.IsNullOrEmpty(text) || text.StartsWith(MnetRecieveCommands.SelfCheckM4Set + STS_0M_A4_SWOnOff))
      {
        //0M応答なしか応答エラーはNG
        return false;
      }

      return true;
    }

    /// <summary>
    /// FU機能設定0A応答の分析
    /// </summary>
    /// <param name="rcvCommand">応答電文</param>
    /// <param name="sentSettingNumber">送信時に指定した設定番号</param>
    /// <param name="monitorResult">解析結果</param>
    public static MnetCommandAnalyzerResult FuFunctionSettingMonRes(string rcvCommand, int sentSettingNumber, out List<int> monitorResult)
    {
      // Empty on every NG result, and filled with exactly 12 entries on OK.
      monitorResult = [];

      if (string.IsNullOrEmpty(rcvCommand))
      {
        return MnetCommandAnalyzerResult.NG_NoAnswer;
      }

      string text = rcvCommand.ToUpper();
      // The prefix is checked on the uppercased text before an MnetCommand is built, so an
      // unrelated response is NG_NoAnswer rather than NG_BadAnswer.
      if (!text.StartsWith(MnetRecieveCommands.FuFunctionSettingMon))
      {
        return MnetCommandAnalyzerResult.NG_NoAnswer;
      }

      MnetCommand command = new(text);

      // OP field 2 equal to MnetCommand_NG marks a refused request.
      if (command.OP[2] == MnetRecieveCommands.MnetCommand_NG)
      {
        return MnetCommandAnalyzerResult.NG_BadAnswer;
      }

      // Twelve consecutive setting numbers, starting at sentSettingNumber, map to OP fields 3-14.
      // For example, sentSettingNumber 245 reads fields 3-8 for settings 245-250 and stores 255
      // for the remaining six.
      for (int i = 0; i < 12; i++)
      {
        // 設定番号は999まであるので250を超えたら表示なしとする
        if (sentSettingNumber + i <= 250)
        {
          monitorResult.Add((int)Conversion.Val(COMMAND_2 + command.OP[3 + i]));
        }
        else
        {
          monitorResult.Add(255);
        }
      }

      return MnetCommandAnalyzerResult.OK;
    }

    /// <summary>
    /// Debugの0Bデータかを判定
    /// </summary>
    /// <param name="rcvCmdStr">データ0Bの文字列</param>
    public static bool DebugDataMonRes(string rcvCmdStr)
    {
      if (rcvCmdStr is null)
      {
        return false;
      }
      // True only when header plus command code equal DebugDataMon; the OP fields are not
      // inspected.
      MnetCommand command = new(rcvCmdStr.ToUpper());
      if (command.HD + command.CM == MnetRecieveCommands.DebugDataMon)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// 故障履歴コマンドの応答かを判する
    /// </summary>
    /// <param name="rcvCmdStr">応答文字列</param>
    public static bool AbnormalityCodeMonRes(string rcvCmdStr)
    {
      if (rcvCmdStr is null)
      {
        return false;
      }
      // True only when header plus command code equal ErrorHistoryMon; the OP fields are not
      // inspected.
      MnetCommand command = new(rcvCmdStr.ToUpper());
      if (command.HD + command.CM == MnetRecieveCommands.ErrorHistoryMon)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// ハードウェアスロット応答分析
    /// </summary>
    /// <param name="rcvCmdStr">応答文字列</param>
    /// <param name="currentSetting">現在設定分類</param>
    /// <param name="nextSetting">次回設定分類</param>
    public static bool HardWareMonRes(string rcvCmdStr, out OldCdSlot.IOSetting[] currentSetting, out OldCdSlot.IOSetting[] nextSetting)
    {
      // Both arrays are allocated before the null check, so callers always receive 10-element
      // arrays. When false is returned, their entries stay at the enum's default value.
      currentSetting = new OldCdSlot.IOSetting[10];
      nextSetting = new OldCdSlot.IOSetting[10];

      if (rcvCmdStr is null)
      {
        return false;
      }

      MnetCommand command = new(rcvCmdStr.ToUpper());

      if (command.HD + command.CM == MnetRecieveCommands.HardWareMon)
      {
        // Each mask is 10 bits, one per channel: the low eight come from one OP field and bits 8-9
        // from bits 0-1 of another. Current input uses fields 4 and 6, next input 5 and 7, current
        // output 8 and 10, and next output 9 and 11.
        int lowBit = (int)Conversion.Val(COMMAND_2 + command.OP[4]);
        int currentInput = ((int)Conversion.Val(COMMAND_2 + command.OP[6]) & 3) << 8 | lowBit;

        lowBit = (int)Conversion.Val(COMMAND_2 + command.OP[5]);
        int nextInput = ((int)Conversion.Val(COMMAND_2 + command.OP[7]) & 3) << 8 | lowBit;

        lowBit = (int)Conversion.Val(COMMAND_2 + command.OP[8]);
        int currentOutput = ((int)Conversion.Val(COMMAND_2 + command.OP[10]) & 3) << 8 | lowBit;

        lowBit = (int)Conversion.Val(COMMAND_2 + command.OP[9]);
        int nextOutput = ((int)Conversion.Val(COMMAND_2 + command.OP[11]) & 3) << 8 | lowBit;

        // A channel is Output when both its input and output bits are set, and Input when only the
        // input bit is set. It is None when the input bit is clear, whatever the output bit says.
        // For example, input 0x005 with output 0x004 gives channel 0 Input, channel 2 Output and
        // the rest None.
        for (int i = 0; i < 10; i++)
        {
          if ((currentInput >> i & 1) == 1)
          {
            //該当チャンネルの入力設定成立
            if ((currentOutput >> i & 1) == 1)
            {
              //該当チャンネルの出力設定成立
              currentSetting[i] = OldCdSlot.IOSetting.Output;
            }
            else
            {
              //該当チャンネルの出力設定未成立→入力設定成立
              currentSetting[i] = OldCdSlot.IOSetting.Input;
            }
          }
          else
          {
            //該当チャンネルの入力設定未成立
            currentSetting[i] = OldCdSlot.IOSetting.None;
          }
        }
        // The same rule is applied to the next-setting masks.
        for (int i = 0; i < 10; i++)
        {
          if ((nextInput >> i & 1) == 1)
          {
            //該当チャンネルの入力設定成立
            if ((nextOutput >> i & 1) == 1)
            {
              //該当チャンネルの出力設定成立
              nextSetting[i] = OldCdSlot.IOSetting.Output;
            }
            else
            {
              //該当チャンネルの出力設定未成立→入力設定成立
              nextSetting[i] = OldCdSlot.IOSetting.Input;
            }
          }
          else
          {
            //該当チャンネルの入力設定未成立
            nextSetting[i] = OldCdSlot.IOSetting.None;
          }
        }
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// コール接点機能確認 ６接点の機能を取得
    /// </summary>
    /// <param name="rcvCmdStr">応答文字列</param>
    /// <param name="contactSetting">接点機能の配列</param>
    public static bool ContactAssignmentMonRes(string rcvCmdStr, out OldCdContact[] contactSetting)
    {
      const int CONTACT_COUNT = 6;
      const int CONTACT_START_INDEX = 3;

      // Six contact objects are created before the null check, so callers never get null entries
      // even when false is returned.
      contactSetting = new OldCdContact[CONTACT_COUNT];
      for (int i = 0; i < CONTACT_COUNT; i++)
      {
        contactSetting[i] = new();
      }

      if (rcvCmdStr is null)
      {
        return false;
      }

      MnetCommand command = new(rcvCmdStr.ToUpper());

      if (command.HD + command.CM == MnetRecieveCommands.ContactAssignmentMon)
      {
        for (int i = 0; i < CONTACT_COUNT; i++)
        {
          // Each contact uses two consecutive OP fields starting at field 3, so contact 0 reads
          // fields 3 and 4 and contact 5 reads fields 13 and 14.
          int opLocation = CONTACT_START_INDEX + i * 2;

          // 先頭２文字を変換して機能番号に格納
          contactSetting[i].FunctionNumber = (int)Conversion.Val(COMMAND_2 + command.OP[opLocation]);
          contactSetting[i].VirtualAddress = (int)Conversion.Val(COMMAND_2 + command.OP[opLocation + 1]);
        }
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// 故障履歴コマンドの応答を室外接点入力・出力表示に表示できるかチェック
    /// </summary>
    /// <param name="rcvCmdStr">応答文字列</param>
    /// <param name="function">入出力機能種分類</param>
    /// <param name="state">接点状態</param>
    /// <param name="abnormalCode">故障コード</param>
    public static bool VdAbnormalCodeMonRes(string rcvCmdStr, OldCdContact.FunctionCategory function, out OldVdInputOutputModel.ContactState state, out int abnormalCode)
    {
      // These defaults are returned with false, and stay in place when no later branch sets them.
      state = OldVdInputOutputModel.ContactState.None;
      abnormalCode = 0;

      if (rcvCmdStr is null || rcvCmdStr == "")
      {
        return false;
      }

      MnetCommand command = new(rcvCmdStr.ToUpper());

      // Besides the ErrorHistoryMon header, the function must be Abnormal1 or Abnormal2, which
      // selects the error code constant to compare. Any other function returns false.
      if (command.HD + command.CM == MnetRecieveCommands.ErrorHistoryMon) //故障履歴コマンドが判定されるべきか
      {
        string errorCode = "";
        if (function == OldCdContact.FunctionCategory.Abnormal1) //接点先=異常出力１（機能分類）
        {
          errorCode = MnetRecieveCommands.ErrorHistoryMonError1;
        }
        else if (function == OldCdContact.FunctionCategory.Abnormal2) //接点先=異常出力２（機能分類）
        {
          errorCode = MnetRecieveCommands.ErrorHistoryMonError2;
        }
        else { return false; }

        // Bit 2 (value 4) of OP field 1, read with the COMMAND_2 prefix, gates the code check.
        // When it is clear the contact reports Normal, and true is still returned.
        if (((int)Conversion.Val(COMMAND_2 + command.OP[1]) & 4) != 0) //１応答用コード有効判定
        {
          // OP fields 6 and 7 are joined into one code. Matching either the selected error code or
          // ErrorHistoryMonNoError sets Abnormal and converts the pair through HexFormat; any
          // other code gives Normal.
          if ((command.OP[6] + command.OP[7] == errorCode) || (command.OP[6] + command.OP[7] == MnetRecieveCommands.ErrorHistoryMonNoError)) //異常コード判定
          {
            state = OldVdInputOutputModel.ContactState.Abnormal; //異常
            abnormalCode = (int)Conversion.Val(string.Format(MnetRecieveCommands.HexFormat, command.OP[6], command.OP[7]));
          }
          else
          {
            state = OldVdInputOutputModel.ContactState.Normal; //正常時
          }
        }
        else
        {
          state = OldVdInputOutputModel.ContactState.Normal; //判定無効コード時
        }
        return true;
      }
      else
      {
        return false;
      }
    }
  }
}
