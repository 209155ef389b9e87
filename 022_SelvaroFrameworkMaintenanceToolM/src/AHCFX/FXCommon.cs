/*
 * Parses and builds the FX address text: a comma-separated list whose items are single numbers or
 * begin/end ranges. IsMatchBeginEnd and IsMatchBeginEndHex match one item against the pattern in
 * CLsy03001 and parse its two named groups as decimal or hexadecimal. GetAddressListFromString
 * expands text into numbers with their help, and GetAddressFromList folds numbers back into that
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Selvaro.Framework.CommunicationEngine;
using Mnet = Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX
{
  public class FXCommon
  {
    /// <summary>
    /// リモート入力・リモート出力設定画面のアドレスが必須にならないシステム向け
    /// </summary>
    public const int NOT_REQUIRED_ADDRESS = 999;

    /// <summary>
    /// Begin-End 形式の範囲文字列から開始値と終了値を取得します。（10進数）
    /// </summary>
    public static bool IsMatchBeginEnd(string range, out int begin, out int end)
    {
      begin = 0;
      end = 0;
      if (string.IsNullOrEmpty(range))
      {
        return false;
      }

      Regex regex = new Regex(Mnet.MtLanguage.CLsy03001);
      Match beginEndMatch = regex.Match(range);
      if (!beginEndMatch.Success)
      {
        return false;
      }

      if (!int.TryParse(beginEndMatch.Groups[Mnet.MtLanguage.CLsy03002].Value, out begin) ||
        !int.TryParse(beginEndMatch.Groups[Mnet.MtLanguage.CLsy03003].Value, out end))
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Begin-End 形式の範囲文字列から開始値と終了値を取得します。（16進数）
    /// </summary>
    public static bool IsMatchBeginEndHex(string range, out int begin, out int end)
    {
      begin = 0;
      end = 0;
      if (string.IsNullOrEmpty(range))
      {
        return false;
      }

      Regex regex = new Regex(Mnet.MtLanguage.CLsy03001);
      Match beginEndMatch = regex.Match(range);
      if (!beginEndMatch.Success)
      {
        return false;
      }

      // HexNumber parses the groups as hexadecimal digits, so a group "1F" gives 31.
      if (!int.TryParse(beginEndMatch.Groups[Mnet.MtLanguage.CLsy03002].Value, System.Globalization.NumberStyles.HexNumber, null, out begin) ||
        !int.TryParse(beginEndMatch.Groups[Mnet.MtLanguage.CLsy03003].Value, System.Globalization.NumberStyles.HexNumber, null, out end))
      {
        return false;
      }

      return true;
    }
    
    /// <summary>
    /// アドレス番号の記載ルールに従った文字列から、アドレスリストを生成する
    /// </summary>
    /// <param name="inputAddress">アドレス番号の記載ルールに従った文字列</param>
    /// <returns>アドレスリストで指定されたアドレス番号が数値になっているリスト</returns>
    public static List<int> GetAddressListFromString(string inputAddress)
    {
      List<int> addressList = new List<int>();
      string[] addressSetting = inputAddress.Split(',');
      foreach (var address in addressSetting)
      {
        int begin, end;
        // An item that is not a range is kept only if it parses as an int and is not yet in the
        // list; anything else is skipped silently.
        if (!IsMatchBeginEnd(address, out begin, out end))
        {
          int result = 0;
          if (int.TryParse(address, out result) &&
            !addressList.Contains(result))
            addressList.Add(result);

          continue;
        }

        bool isFor = true;
        // Adds begin through end inclusively, skipping values already present. For begin 1 and end
        // 3 this adds 1, 2, 3, and a begin greater than end adds nothing.
        for (int add = begin; isFor;)
        {
          if (add <= end)
          {
            if (!addressList.Contains(add))
              addressList.Add(add);
            add++;
          }
          else
            isFor = false;

          // 250を超える場合、抜ける
          if (250 < addressList.Count)
          {
            // The cap is checked after each step of a range, so the method returns once the list
            // holds 251 numbers; single items never trigger it.
            return addressList;
          }
        }
      }

      return addressList;
    }

    /// <summary>
    /// アドレス番号の記載ルールに従った文字列を作成する
    /// </summary>
    /// <param name="addressList">アドレスリストで指定されたアドレス番号が数値になっているリスト</param>
    /// <returns>アドレス番号の記載ルールに従った文字列</returns>
    public static string GetAddressFromList(List<int> addressList)
    {
      StringBuilder retAddress = new StringBuilder();
      if (addressList == null || addressList.Count <= 0)
        return "";

      // Sort works on the caller's list, which stays sorted after the call.
      addressList.Sort();
      foreach (int address in addressList)
      {
        // Each run of consecutive numbers writes its first value, preceded by a comma if text
        // already exists, and its last value after a dash; values inside a run write nothing. For
        // 1, 2, 3, 5 this gives "1-3,5", and a repeated 2, 2 gives "2,2".
        bool isBegin = !addressList.Contains(address - 1);
        bool isEnd = !addressList.Contains(address + 1);

        if (isBegin)
        {
          if (0 < retAddress.Length)
            retAddress.Append(",");
          retAddress.Append(address);
          continue;
        }
        if (isEnd)
        {
          retAddress.Append("-");
          retAddress.Append(address);
          continue;
        }

      }
      return retAddress.ToString();
    }
  }
}
