/*
 * One configuration parameter entry with its address, DLL path and named items.
 */
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController
{
  /// <summary>
  /// コンフィグ情報　パラメータ
  /// </summary>
  public class UnitControlConfigParam
  {
    /// <summary>
    /// アドレス
    /// </summary>
    public int Address { get; set; }

    /// <summary>
    /// DLL絶対パス
    /// </summary>
    public string DllPath { get; set; }

    public Dictionary<string, string> Items { get; set; }

    public UnitControlConfigParam()
    {
      // The value -1 stays until an address row or ChangeAddress sets the address.
      Address = -1;
      DllPath = "";
      Items = new Dictionary<string, string>();
    }

    /// <summary>
    /// Updates SWU_NAME if it is present, otherwise MNETADR_NAME. If neither exists, both are
    /// added; for example, address 5 adds both with the value "5".
    /// </summary>
    public void ChangeAddress(int address)
    {
      Address = address;
      if (Items.ContainsKey(UnitControlConfig.SWU_NAME))
      {
        Items[UnitControlConfig.SWU_NAME] = address.ToString();
      }
      else if (Items.ContainsKey(UnitControlConfig.MNETADR_NAME))
      {
        Items[UnitControlConfig.MNETADR_NAME] = address.ToString();
      }
      else
      {
        Items.Add(UnitControlConfig.SWU_NAME, address.ToString());
        Items.Add(UnitControlConfig.MNETADR_NAME, address.ToString());
      }
    }
  }
}
