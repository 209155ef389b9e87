/*
 * Loads a display format table file into Model rows and checks Model lists for address settings
 * shared by more than one IO number. Constructing FXDisplayFormatTable reads the file and replaces
 * the static TableData, so every construction reloads the data seen by all users of the class.
 * Each Model pairs fixed values from the file with per-IO values set later: the file supplies the
 * command number, kinds, name, ranges and allowed Modbus range, and later code sets IONo, Lower,
 * Upper and ModbusAddressList. Its properties validate the per-IO values against the fixed ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Selvaro.Framework.CommunicationEngine;
using Mnet = Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX
{
  public class FXDisplayFormatTable
  {
    /// <summary>
    /// リモコン表示形式テキストファイルのファイル名
    /// </summary>
    readonly string FILE_NAME;

    /// <summary>
    /// FXのリモート入出力データを保持す。
    /// </summary>    
    public static List<Model> TableData { get; private set; }

    /// <summary>
    /// クラスが初期化された時に実行されるメソッド。
    /// </summary>    
    public FXDisplayFormatTable()
    {
      // FILE_NAME must be set before the load on the next line reads it.
      FILE_NAME = Mnet.MtLanguage.CRec80CC;
      // TableData is static and assigned only here, so it stays null until the first instance is
      // created.
      TableData = loadDisplayFormatFromTableFile();
    }

    /// <summary>
    /// 入力したリスト内で重複設定になっている物の存在判定し、該当リストへの出力を行う
    /// </summary>
    /// <param name="displayFormatList">重複設定の確認を行いたいリスト</param>
    /// <param name="redundantList">重複設定されているリスト</param>
    /// <returns>false:正常 true:異常</returns>
    public static bool IsRedundantSettings(List<Model> displayFormatList, out List<List<int>> redundantList)
    {
      redundantList = new List<List<int>>();

      // The caller's list is sorted by IONo in place, so each group lists IO numbers in ascending
      // order.
      displayFormatList.Sort(Model.SortIoNo);

      foreach (Model data in displayFormatList)
      {
        // The matches include data itself, which is why a group needs more than one member, and a
        // model with an empty ModbusAddressList matches nothing. For IONo 1 and 2 both holding 10
        // and IONo 3 holding 11, redundantList becomes the single group 1, 2 and the method
        // returns true.
        List<Model> duplicateDataList = displayFormatList.FindAll(_ => _.CompareSettings(data));
        // 重複数が 1 より大きい かつ 重複リストにまだ格納されていない場合
        if (duplicateDataList.Count > 1 && redundantList.Find(t => t.Contains(data.IONo)) == null)
        {
          List<int> redundantListData = new List<int>();
          foreach (Model dupData in duplicateDataList)
            redundantListData.Add(dupData.IONo);
          redundantList.Add(redundantListData);
        }
      }

      if (redundantList.Count != 0)
        return true;

      return false;
    }

    /// <summary>
    /// リモコン表示形式テキストファイルを読み込みます。
    /// </summary>
    private List<Model> loadDisplayFormatFromTableFile()
    {
      List<Model> AHCTableData = new List<Model>();
      string filePath = Path.Combine(BralefenFile.TableDirectory, FILE_NAME);
      // A missing file gives an empty list rather than an error.
      if (!File.Exists(filePath))
      {
        return AHCTableData;
      }

      try
      {
        using (FCReader reader = new FCReader(filePath))
        {
          while (!reader.EndOfStream)
          {
            // Rows for which BralefenFile.GetReadLine returns null are skipped; it receives the
            // count of the 11 ColumnIndex members.
            string[] readLine = BralefenFile.GetReadLine(reader.ReadLine(), Enum.GetNames(typeof(ColumnIndex)).Length,
              ',', true, Mnet.MtLanguage.CTel05025);

            if (readLine != null)
            {
              Model DisplayFormatModelData = new Model();

              DisplayFormatModelData.IONo = 0;
              DisplayFormatModelData.CommandNo = int.Parse(readLine[(int)ColumnIndex.CommandNo]);
              // The same CTel05026 token selects Operation in the monitor/operation column and
              // Analog in the analog/digital column; any other text gives Monitor or Digital.
              DisplayFormatModelData.MonitorOperation = readLine[(int)ColumnIndex.MonitorOperation] == Mnet.MtLanguage.CTel05026 ? Model.MoniOpeEnum.Operation : Model.MoniOpeEnum.Monitor;
              DisplayFormatModelData.AnalogDigital = readLine[(int)ColumnIndex.AnalogDigital] == Mnet.MtLanguage.CTel05026 ? Model.AnaDigiEnum.Analog : Model.AnaDigiEnum.Digital;
              DisplayFormatModelData.Name = readLine[(int)ColumnIndex.Name].Trim().Trim('"');
              // UnitCode is read as hexadecimal, so "1A" becomes 26.
              DisplayFormatModelData.UnitCode = Convert.ToInt32(readLine[(int)ColumnIndex.UnitCode], 16);
              DisplayFormatModelData.Digits = int.Parse(readLine[(int)ColumnIndex.Digits]);
              // A column equal to the CRec80CD token leaves the value at its default of 0.
              if (readLine[(int)ColumnIndex.RangeLower] != Mnet.MtLanguage.CRec80CD) DisplayFormatModelData.RangeLower = double.Parse(readLine[(int)ColumnIndex.RangeLower]);
              if (readLine[(int)ColumnIndex.RangeUpper] != Mnet.MtLanguage.CRec80CD) DisplayFormatModelData.RangeUpper = double.Parse(readLine[(int)ColumnIndex.RangeUpper]);
              DisplayFormatModelData.ModbusRange = readLine[(int)ColumnIndex.ModbusRange];
              // Ten-digit values need three unit-select addresses and every other digit count
              // needs one, which IsAvailableModbus checks.
              DisplayFormatModelData.SettingModbusCount = (DisplayFormatModelData.Digits == 10) ? 3 : 1;
              if (readLine[(int)ColumnIndex.InitialLower] != Mnet.MtLanguage.CRec80CD) DisplayFormatModelData.InitialLower = double.Parse(readLine[(int)ColumnIndex.InitialLower]);
              if (readLine[(int)ColumnIndex.InitialUpper] != Mnet.MtLanguage.CRec80CD) DisplayFormatModelData.InitialUpper = double.Parse(readLine[(int)ColumnIndex.InitialUpper]);
              AHCTableData.Add(DisplayFormatModelData);
            }
          }
        }
      }
      catch (Exception)
      {
        // 不正な値が含まれていた場合、リストを初期化して終了する
        AHCTableData.Clear();
      }

      return AHCTableData;
    }

    #region テーブルデータ
    /// <summary>
    /// リモコン表示形式テキストファイルの設定項目を格納するクラスです。
    /// </summary>
    [Serializable]
    public class Model
    {
      public int CommandNo { get; set; }
      public MoniOpeEnum MonitorOperation { get; set; }
      public AnaDigiEnum AnalogDigital { get; set; }
      public string Name { get; set; }
      public int UnitCode { get; set; }
      public double RangeLower { get; set; }
      public double RangeUpper { get; set; }
      /// <summary>
      /// Gives the number of decimal places in RangeUpper's text after trailing zeros are trimmed.
      /// For example, 99.50 becomes "99.5" and gives 1, while 100 becomes "1" with no point and
      /// gives 0.
      /// </summary>
      public int UpperPoint
      {
        get
        {
          string value = RangeUpper.ToString().TrimEnd('0');
          int i = value.IndexOf('.');
          if (i == -1) return 0;
          return value.Substring(i + 1).Length;
        }
      }
      public double InitialLower { get; set; }
      public double InitialUpper { get; set; }
      public int Digits { get; set; }
      /// <summary>
      /// True only when RangeLower is negative; zero counts as unsigned.
      /// </summary>
      public bool IsSigned
      {
        get
        {
          if (Math.Sign(RangeLower) != -1) return false;
          else return true;
        }
      }
      public string ModbusRange { get; set; }
      public int SettingModbusCount { get; set; }
      public int Address { get; set; }

      public enum AnaDigiEnum
      {
        None,
        Analog,
        Digital
      }

      public enum MoniOpeEnum
      {
        None,
        Monitor,       // 監視(ディスプレイ：発光)
        Operation      // 操作(タッチパネル：入力)  
      }

      /// <summary>
      /// IO番号
      /// </summary>
      public int IONo { get; set; }

      /// <summary>
      /// 表示下限値
      /// </summary>
      public string Lower { get; set; }
      /// <summary>
      /// 表示上限値
      /// </summary>
      public string Upper { get; set; }
      /// <summary>
      /// その他リストのIOデータ番号リスト
      /// </summary>
      public List<int> ModbusAddressList { get; set; }
      /// <summary>
      /// 変更されたかどうかのフラグ
      /// </summary>
      public bool IsChanged { get; set; }

      /// <summary>
      /// ユニットセレクトデータ利用可能データリスト(FXMNのみ)
      /// </summary>
      public List<int> AvailableModbusList
      {
        get
        {
          List<int> availableModbusList = new List<int>();

          if (string.IsNullOrEmpty(ModbusRange))
          {
            return availableModbusList;
          }

          // Each '|'-separated piece is parsed as a hexadecimal begin/end pair and expanded
          // inclusively, so begin 0x10 and end 0x12 add 16, 17, 18. The list is rebuilt on every
          // read.
          foreach (string range in ModbusRange.Split('|'))
          {
            int begin, end;
            FXCommon.IsMatchBeginEndHex(range, out begin, out end);

            bool isFor = true;
            for (int address = begin; isFor;)
            {
              if (address <= end)
              {
                availableModbusList.Add(address);
                address++;
              }
              else
              {
                isFor = false;
              }
            }
          }

          return availableModbusList;
        }
      }

      /// <summary>
      /// ユニットセレクトデータの利用可能状態(FXMNのみ)
      /// </summary>
      public bool IsAvailableModbus
      {
        get
        {
          // When the count matches, reading this property sorts ModbusAddressList in place as a
          // side effect.
          if (ModbusAddressList == null)
            return false;

          //ユニットセレクトデータが入っていない、もしくは必要数と一致しなければ利用不可
          if (ModbusAddressList.Count == 0 || ModbusAddressList.Count != SettingModbusCount)
            return false;

          // ユニットセレクトデータを昇順に並び替える
          ModbusAddressList.Sort();

          // Three addresses must start at an allowed address a multiple of 3 past the first
          // allowed one and then run consecutively. With allowed 16 to 24, the set 19, 20, 21
          // passes with offset 3, while 17, 18, 19 fails with offset 1. For any other count, every
          // address must be in the allowed list.
          if (SettingModbusCount == 3)
          {
            // ユニットセレクトデータが利用可能リスト内に存在しない場合は利用不可
            if (!AvailableModbusList.Contains(ModbusAddressList[0]))
              return false;

            // 指定したアドレスが3の倍数でなければ利用不可
            if (((ModbusAddressList[0] - AvailableModbusList[0]) % 3) != 0)
              return false;

            if (ModbusAddressList[1] - ModbusAddressList[0] != 1)
              return false;

            if (ModbusAddressList[2] - ModbusAddressList[1] != 1)
              return false;

            return true;
          }
          else
          {
            // 利用可能リストに存在しないアドレスが設定されている場合、利用不可
            if (ModbusAddressList.FindAll(_ => !AvailableModbusList.Contains(_)).Count == 0)
              return true;
            return false;
          }
        }
      }

      /// <summary>
      /// フル設定されているかの判定
      /// </summary>
      public bool IsFull
      {
        get
        {
          if (MonitorOperation == MoniOpeEnum.None) return false;
          if (AnalogDigital == AnaDigiEnum.None) return false;
          if (String.IsNullOrEmpty(Name)) return false;
          if (ModbusAddressList.Count <= 0) return false;
          // Rows other than Operation with Analog are complete once both kinds, a name and at
          // least one address are set; only Operation with Analog also needs Lower and Upper text.
          if (!(MonitorOperation == MoniOpeEnum.Operation && AnalogDigital == AnaDigiEnum.Analog)) return true;
          if (string.IsNullOrEmpty(Lower) || String.IsNullOrEmpty(Upper)) return false;

          return true;
        }
      }

      public Model()
      {
        Lower = "";
        Upper = "";
        ModbusAddressList = new List<int>();
      }

      /// <summary>
      /// 現在のデータが入力されているリストのソートで使用する並び替え処理
      /// </summary>
      public static int SortIoNo(Model displayFormat1, Model displayFormat2)
      {
        // Subtraction gives ascending IONo order.
        return displayFormat1.IONo - displayFormat2.IONo;
      }

      /// <summary>
      /// ユニットセレクトデータと対象リストのユニットセレクトデータが等しいか判定し結果を返す
      /// </summary>
      /// <returns>true:  同じ設定 </returns>
      public bool CompareSettings(Model other)
      {
        // SequenceEqual compares element by element, so the same addresses in another order do not
        // count as equal.
        if (0 < ModbusAddressList.Count && ModbusAddressList.SequenceEqual(other.ModbusAddressList))
          return true;
        return false;
      }

      /// <summary>
      /// ユーザーが入力した下限値の入力妥当性確認(表示範囲を満たしているか)に加えて、
      /// 下限値と上限値の設定値を比較した時に上限値が下限値未満になっていないか確認する
      /// </summary>
      /// <param name="isRangeError">表示範囲外の場合 true</param>
      public bool IsAvailableLower(out bool isRangeError)
      {
        isRangeError = false;

        if (string.IsNullOrEmpty(Lower))
          return false;

        // Both bounds are inclusive, and Double.Parse throws FormatException on text that is not a
        // number. isRangeError is set only when Lower falls outside RangeLower to RangeUpper; a
        // Lower above Upper returns false with it left false. With range 0 to 100, Lower "50" and
        // Upper "40" return false with no range error.
        bool isRangeError1 = RangeLower <= Double.Parse(Lower) && Double.Parse(Lower) <= RangeUpper;
        if (!isRangeError1)
        {
          isRangeError = true;
          return false;
        }

        if (string.IsNullOrEmpty(Upper))
          return true;

        bool isLowerUpper = Double.Parse(Lower) <= Double.Parse(Upper);
        if (!isLowerUpper)
        {
          return false;
        }

        return true;
      }

      /// <summary>
      /// ユーザーが入力した上限値の入力妥当性確認(表示範囲を満たしているか)に加えて、
      /// 下限値と上限値の設定値を比較した時に上限値が下限値未満になっていないか確認する
      /// </summary>
      /// <param name="isRangeError">表示範囲外の場合 true</param>
      public bool IsAvailableUpper(out bool isRangeError)
      {
        isRangeError = false;
        if (string.IsNullOrEmpty(Upper))
          return false;

        // Runs the same checks as IsAvailableLower from the upper side; an empty Lower skips the
        // order check and accepts an in-range Upper.
        bool isRangeError1 = RangeLower <= Double.Parse(Upper) && Double.Parse(Upper) <= RangeUpper;
        if (!isRangeError1)
        {
          isRangeError = true;
          return false;
        }

        if (string.IsNullOrEmpty(Lower))
          return true;

        bool isLowerUpper = Double.Parse(Lower) <= Double.Parse(Upper);
        if (!isLowerUpper)
        {
          return false;
        }

        return true;
      }
    }
    #endregion

    /// <summary>
    /// Column positions of the table file; the member count also serves as the column count passed
    /// to GetReadLine.
    /// </summary>
    enum ColumnIndex
    {
      CommandNo,
      MonitorOperation,
      AnalogDigital,
      Name,
      UnitCode,
      Digits,
      RangeLower,
      RangeUpper,
      ModbusRange,
      InitialLower,
      InitialUpper,
    }
  }
}
