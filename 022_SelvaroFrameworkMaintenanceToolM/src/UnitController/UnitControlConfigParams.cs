using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController
{
  /// <summary>
  /// コンフィグ情報　パラメータ
  /// </summary>
  public class UnitControlConfigParams : Dictionary<string, UnitControlConfigParam>
  {
    /// <summary>
    /// インデックスアクセス
    /// ユニットコントローラ管理クラスにより順番番号を振る際の窓口アクセス
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public UnitControlConfigParam this[int index]
    {
      // Walks the values in dictionary enumeration order; an index outside the range returns null
      // instead of throwing.
      get
      {
        var idx = 0;
        // The counter advances once per visited value, so the first value whose position equals
        // index is returned.
        return Values.FirstOrDefault(_ =>  idx++ == index);
      }
    }
  }
}
