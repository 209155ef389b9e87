/*
 * Holds the parsed configuration: a reply timeout value and the parameter entries keyed by alias.
 */
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController
{
  /// <summary>
  /// コンフィグ情報
  /// </summary>
  public class UnitControlConfigInfo
  {
    /// <summary>
    /// ユニットコントローラが待機する返答のタイムアウト値
    /// </summary>
    public int DeltaT { get; set; }

    /// <summary>
    /// ユニットコントローラで扱うパラメータ
    /// </summary>
    public UnitControlConfigParams Params { get; set; }

    public UnitControlConfigInfo()
    {
      DeltaT = 0;
      Params = new UnitControlConfigParams();
    }

    /// <summary>
    /// Returns the key at that position while enumerating Params, so index 1 gives the second key.
    /// An index past the end throws IndexOutOfRangeException.
    /// </summary>
    public string GetAlias(int index)
    {
      int counter = 0;
      foreach(var param in Params.Where(_ => counter++ == index))
      {
        return param.Key;
      }

      throw new System.IndexOutOfRangeException();
    }
  }
}
