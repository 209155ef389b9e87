/*
 * Reads and writes the version 2 layout of the flexible AHC remote I/O settings file. When
 * writing, each section gets a header built from CRec8003 and the section name, a fixed resource
 * line, one formatted line per row and a blank line. getWriteAddress turns a row's address list
 * into its trailing columns, or into one sentinel when the list is empty. When reading, each split
 * line is matched to the flexible table entry with the same command number, and that entry is
 * filled from the line. setAddressList reverses getWriteAddress, so both must keep the same
 * sentinels and column positions.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Selvaro.Framework.CommunicationEngine;
using Mnet = Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC
{
  public class AHCFileVersion2 : AHCFileManager
  {
    /// <summary>
    /// Accepts the file exactly when the caller works with a flexible setup; the file content plays
    /// no part.
    /// </summary>
    public override bool IsValidFile(bool isFlexible)
    {
      // バージョン2ファイルはフレキシブルのみ対象にする
      return isFlexible;
    }

    protected override bool isFlexible()
    {
      return true;
    }

    #region 保存処理
    protected override void writeSensorSetting(StreamWriter writer, List<AHCRemoteIOSettingTable.RemoteIOTableModel> ioDataSettingList)
    {
      writer.WriteLine(string.Format(Mnet.MtLanguage.CRec8003, SettingFileSection.RemoteSensorSetting.ToString()));
      writer.WriteLine(Mnet.MtLanguage.CLsy23001);

      // Fields are written in the order IONo, CommandNo, address, which is the order of
      // SensorFlexibleColumn used when reading.
      ioDataSettingList.ForEach(data =>
      {
        string address = getWriteAddress(data);
        writer.WriteLine(string.Format(Mnet.MtLanguage.CLsy23002, data.IONo, data.CommandNo, address));
      });
      writer.WriteLine("");
    }

    protected override void writeOperationalStatusSetting(StreamWriter writer, List<AHCRemoteIOSettingTable.RemoteIOTableModel> ioDataSettingList)
    {
      writer.WriteLine(string.Format(Mnet.MtLanguage.CRec8003, SettingFileSection.InterlockSetting.ToString()));
      writer.WriteLine(Mnet.MtLanguage.CLsy23003);

      ioDataSettingList.ForEach(data =>
      {
        string address = getWriteAddress(data);
        // Columns follow OperationalStatusFlexibleColumn: IONo, CommandNo, IsAndOrDisp as 1 or 0,
        // AndOr as 1 for AND and 0 otherwise, the contents value, then the addresses.
        writer.WriteLine(string.Format(
          Mnet.MtLanguage.CLsy23004,
          data.IONo,
          data.CommandNo,
          data.IsAndOrDisp ? 1 : 0,
          data.AndOr == AHCRemoteIOSettingTable.AndOr.AND ? 1 : 0,
          data.Contents.Contents,
          address
          ));
      });
      writer.WriteLine("");
    }

    protected override void writeOperationSettingModel(StreamWriter writer, List<AHCRemoteIOSettingTable.RemoteIOTableModel> ioDataSettingList)
    {
      writer.WriteLine(string.Format(Mnet.MtLanguage.CRec8003, SettingFileSection.RemoteOutputsetting.ToString()));
      writer.WriteLine(Mnet.MtLanguage.CLsy23005);

      ioDataSettingList.ForEach(data =>
      {
        string address = getWriteAddress(data);
        // The contents value lands in the third column, the position readRemoteOutputsetting reads
        // back with readLine[2].
        writer.WriteLine(string.Format(Mnet.MtLanguage.CLsy23006, data.IONo, data.CommandNo, data.Contents.Contents, address));
      });
      writer.WriteLine("");
    }

    protected override void writeFileVersion(StreamWriter writer)
    {
      writer.WriteLine(string.Format(Mnet.MtLanguage.CRec8003, SettingFileSection.FileVersion.ToString()));
      writer.WriteLine(string.Format(Mnet.MtLanguage.CLsy2300C, 2));
    }

    protected override string getWriteAddress(AHCRemoteIOSettingTable.RemoteIOTableModel data)
    {
      if (0 < data.AddressList.Count)
      {
        // アドレス
        StringBuilder addressSet = new StringBuilder();
        data.AddressList.ForEach(address =>
        {
          addressSet.Append(string.Format(Mnet.MtLanguage.CLsy23008, address));
        });

        // Each address is formatted with CLsy23008 and appended, then the last character of the
        // joined text is removed.
        return addressSet.ToString().Remove(addressSet.Length - 1);
      }
      else
      {
        // With no addresses, one sentinel is written, checked in this order: -1 when no address is
        // required, 998 when both IsAddressSettingSwitch and IsRC are set, otherwise 999.
        // setAddressList maps each of these back.
        if (data.IsAddressSettingNotRequired)
        {
          // -1;
          return string.Format(Mnet.MtLanguage.CLsy2300C, AHCCommon.NOT_REQUIRED_ADDRESS);
        }

        if (data.IsAddressSettingSwitch && data.IsRC)
        {
          // 998;
          return string.Format(Mnet.MtLanguage.CLsy2300C, AHCCommon.RC_ADDRESS);
        }

        // 999;
        return string.Format(Mnet.MtLanguage.CLsy2300C, AHCCommon.NO_ADDRESS);
      }
    }
    #endregion

    #region 読み込み処理
    protected override AHCRemoteIOSettingTable.RemoteIOTableModel readRemoteSensorSetting(string[] readLine)
    {
      // int.Parse throws on a non-numeric command number column. When no FlexibleRemoteIOTable
      // entry has that CommandNo, the result is null and is returned as is.
      AHCRemoteIOSettingTable.RemoteIOTableModel remoteIOTableData = Common.BralefenCommon.DeepCopy(
        AHCRemoteIOSettingTable.FlexibleRemoteIOTable.Find(data =>
        {
          return data.CommandNo == int.Parse(readLine[(int)SensorFlexibleColumn.CommandNo]);
        }));

      if (remoteIOTableData == null)
        return remoteIOTableData;

      remoteIOTableData.IONo = int.Parse(readLine[(int)SensorFlexibleColumn.IONo]);
      // An entry whose IONo is not available is returned with only IONo set, and IsChanged is not
      // set to true.
      if (!remoteIOTableData.IsAvailableIONo)
        return remoteIOTableData;

      // リモート入力設定は値を取得したら必ず設定済みにする
      setAddressList(readLine, (int)SensorFlexibleColumn.Address, ref remoteIOTableData);

      // After this step the returned entry never has a null Contents; missing contents become a
      // None placeholder with value 0.
      if (remoteIOTableData.Contents == null)
      {
        remoteIOTableData.Contents = new AHCRemoteIOSettingTable.ContentsModel(AHCRemoteIOSettingTable.PropertyKind.None, 0, "");
      }

      remoteIOTableData.IsChanged = true;

      return remoteIOTableData;
    }

    /// <summary>
    /// After the IONo check, the method fills the addresses and sets AndOr, where 1 gives AND and
    /// any other number gives OR, mirroring the 1/0 that writeOperationalStatusSetting writes.
    /// </summary>
    protected override AHCRemoteIOSettingTable.RemoteIOTableModel readInterlockSetting(string[] readLine)
    {
      AHCRemoteIOSettingTable.RemoteIOTableModel remoteIOTableData = Common.BralefenCommon.DeepCopy(
        AHCRemoteIOSettingTable.FlexibleRemoteIOTable.Find(data =>
        {
          return data.CommandNo == int.Parse(readLine[(int)OperationalStatusFlexibleColumn.CommandNo]);
        }));

      if (remoteIOTableData == null)
        return remoteIOTableData;

      // IO番号は指定されたシステムに一致する場合のみ読み込み
      remoteIOTableData.IONo = int.Parse(readLine[(int)OperationalStatusFlexibleColumn.IONo]);
      if (!remoteIOTableData.IsAvailableIONo)
        return remoteIOTableData;

      /***** ここから先はフレキシブルのみ *****/
      // アドレス設定
      setAddressList(readLine, (int)OperationalStatusFlexibleColumn.Address, ref remoteIOTableData);

      // AndOr設定
      remoteIOTableData.AndOr = int.Parse(readLine[(int)OperationalStatusFlexibleColumn.AndOr]) == 1 ? AHCRemoteIOSettingTable.AndOr.AND : AHCRemoteIOSettingTable.AndOr.OR;

      // コンテンツ設定
      if (remoteIOTableData.Contents.ContentsKind != AHCRemoteIOSettingTable.PropertyKind.None)
      {
        // Only the numeric value comes from the file; the kind stays that of the table entry, and
        // an entry of kind None keeps its existing contents.
        remoteIOTableData.Contents = new AHCRemoteIOSettingTable.ContentsModel(
          remoteIOTableData.Contents.ContentsKind,
          int.Parse(readLine[(int)OperationalStatusFlexibleColumn.Contents]),
          ""
          );
      }

      remoteIOTableData.IsChanged = true;

      return remoteIOTableData;
    }

    protected override AHCRemoteIOSettingTable.RemoteIOTableModel readRemoteOutputsetting(string[] readLine)
    {
      AHCRemoteIOSettingTable.RemoteIOTableModel remoteIOTableData = Common.BralefenCommon.DeepCopy(
        AHCRemoteIOSettingTable.FlexibleRemoteIOTable.Find(data =>
        {
          return data.CommandNo == int.Parse(readLine[(int)OperationSettingFlexibleColumn.CommandNo]);
        }));

      if (remoteIOTableData == null)
        return remoteIOTableData;

      // IO番号は指定されたシステムに一致する場合のみ読み込み
      remoteIOTableData.IONo = int.Parse(readLine[(int)OperationSettingFlexibleColumn.IONo]);
      if (!remoteIOTableData.IsAvailableIONo)
        return remoteIOTableData;

      /***** ここから先はフレキシブルのみ *****/
      // アドレス設定
      setAddressList(readLine, (int)OperationSettingFlexibleColumn.Address, ref remoteIOTableData);

      // コンテンツ設定
      if (remoteIOTableData.Contents.ContentsKind != AHCRemoteIOSettingTable.PropertyKind.None)
      {
        // readLine[2] is the PortNumber position in OperationSettingFlexibleColumn. If
        // ContentsList has no item with the entry's kind and that value, Find gives null and the
        // placeholder below replaces it.
        AHCRemoteIOSettingTable.ContentsModel content = AHCRemoteIOSettingTable.ContentsList.Find(data =>
        {
          return data.ContentsKind == remoteIOTableData.Contents.ContentsKind && data.Contents == int.Parse(readLine[2]);
        });

        remoteIOTableData.Contents = content;
      }

      if (remoteIOTableData.Contents == null)
      {
        remoteIOTableData.Contents = new AHCRemoteIOSettingTable.ContentsModel(AHCRemoteIOSettingTable.PropertyKind.None, 0, "");
      }

      remoteIOTableData.IsChanged = true;

      return remoteIOTableData;
    }

    protected override void setAddressList(string[] readLine, int addressStartPoint, ref AHCRemoteIOSettingTable.RemoteIOTableModel remoteIOTableData)
    {
      // Every column from addressStartPoint onward is parsed as an address and appended to the
      // entry's existing AddressList; int.Parse throws on a non-numeric column.
      for (int i = 0; i < readLine.Length; i++)
      {
        if (addressStartPoint <= i)
        {
          // ファイルから読み込んだアドレス
          int address = int.Parse(readLine[i]);

          // 999 or -1 ends reading without touching IsRC, and 998 sets IsRC and ends reading. For
          // example, columns 5, 6, 999 give AddressList 5, 6 with IsRC false, while a lone 998
          // gives an empty list with IsRC true.
          if (address == AHCCommon.NO_ADDRESS
            || address == AHCCommon.NOT_REQUIRED_ADDRESS)
          {
            break;
          }

          if (address == AHCCommon.RC_ADDRESS)
          {
            remoteIOTableData.IsRC = true;
            break;
          }

          remoteIOTableData.IsRC = false;
          remoteIOTableData.AddressList.Add(address);
        }
      }
    }
    #endregion

    #region 列挙型
    /// <summary>
    /// Column positions in a remote sensor line; Address is where the address columns begin.
    /// </summary>
    enum SensorFlexibleColumn
    {
      IONo,
      CommandNo,
      Address
    }

    /// <summary>
    /// Column positions of an interlock line, matching writeOperationalStatusSetting; IsUseAndOr
    /// holds the IsAndOrDisp flag.
    /// </summary>
    enum OperationalStatusFlexibleColumn
    {
      IONo,
      CommandNo,
      IsUseAndOr,
      AndOr,
      Contents,
      Address
    }

    /// <summary>
    /// Column positions of a remote output line; the PortNumber position carries the contents
    /// value.
    /// </summary>
    enum OperationSettingFlexibleColumn
    {
      IONo,
      CommandNo,
      PortNumber,
      Address
    }
    #endregion
  }
}
