/*
 * Holds sentinel codes shared by the AHC remote input/output settings and tests a number against a
 * range string. IsMatchBeginEnd matches the text with the regex pattern held in
 * Mnet.MtLanguage.CLsy03001. It then parses begin and end from the groups named by CLsy03002 and
 * CLsy03003 and applies an inclusive range test.
 */
using System.Text.RegularExpressions;
using Selvaro.Framework.CommunicationEngine;
using Mnet = Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC
{
  /// <summary>
  /// 一般AHCコマンド空間で共通して使用される値を取り扱うクラスです。
  /// 各コマンド空間で使用する値は各機能の設定クラスで取り扱います。
  /// </summary>
  public static class AHCCommon
  {
    public const int NOT_USE = 253;
    public const int NOT_EXIST = 254;
    public const int RC_ADDRESS = 998;
    public const int NO_ADDRESS = 999;

    /// <summary>
    /// リモート入力・リモート出力設定画面のアドレスが必須にならないシステム向け
    /// </summary>
    public const int NOT_REQUIRED_ADDRESS = -1;

    /// <summary>
    /// グループ設定されていない場合に設定できるグループ番号。
    /// </summary>
    public const int NO_GROUP = 999;

    /// <summary>
    /// 範囲・アドレスの区切り文字 (AHCRemoteIOSettingTable)
    /// </summary>
    public const char SEPARATOR_VERTICAL_BAR = '|';
    public const char SEPARATOR_COMMA = ',';

    /// <summary>
    /// 値が Begin-End の範囲に入っているかをチェックします。
    /// </summary>
    public static bool IsMatchBeginEnd(int value, string range, out int begin, out int end)
    {
      bool isMatch = false;
      begin = 0;
      end = 0;

      if (string.IsNullOrEmpty(range))
      {
        return isMatch;
      }

      Regex regex = new Regex(Mnet.MtLanguage.CLsy03001);
      Match beginEndMatch = regex.Match(range);

      if (beginEndMatch.Success)
      {
        // If either group does not parse as an int, the method returns false at once, before the
        // NOT_REQUIRED_ADDRESS case below is reached.
        if (int.TryParse(beginEndMatch.Groups[Mnet.MtLanguage.CLsy03002].Value, out begin) &&
          int.TryParse(beginEndMatch.Groups[Mnet.MtLanguage.CLsy03003].Value, out end))
        {
          isMatch = (begin <= value) && (value <= end);
        }
        else
        {
          return isMatch;
        }
      }

      // For -1 the result only says whether the text matched the pattern, whatever its bounds. For
      // example, begin 1 and end 10 with value -1 still give true.
      if (value == AHCCommon.NOT_REQUIRED_ADDRESS)
      {
        isMatch = beginEndMatch.Success;
      }
      return isMatch;
    }
  }
}
