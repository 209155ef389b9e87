/*
 * Builds a static, sorted list of serial ports from the registry and marks which ones sit behind a
 * USB driver or belong to a particular device. Refresh runs once from the static constructor and
 * again on demand. It clears the shared list and reads one entry per value under the serial-comm
 * key. It then calls GetDeviceType, which walks the USB monitor registry tree through the
 * recursive GetKeyNames to match each port name to a device, and finally sorts the list by name
 * prefix and number. Count, Get and GetEnumrator all read that same list, so they see whatever the
 * last Refresh left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Selvaro.Framework.CommunicationEngine.Mnet;
using System.Collections;
using Ionic.Zip;

using static Selvaro.Framework.CommunicationEngine.Mnet.tv;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
  /// <summary>
  /// One serial port entry: Refresh fills Name and IsUsbPort, and GetDeviceType fills DeviceName
  /// and DeviceType.
  /// </summary>
  public class ComPortInfo
  {
    /// <summary>
    /// Taken from the registry value data, not the value name; it is what GetDeviceType compares
    /// with each USB device's serial setting and what the sort orders by.
    /// </summary>
    public string Name = "";
    /// <summary>
    /// True when the value name starts with either usbser prefix, or later when DeviceName contains
    /// the USB description text.
    /// </summary>
    public bool IsUsbPort = false;
    /// <summary>
    /// GetDeviceType resets this to an empty string for every port and overwrites it with the
    /// registry device name on a match, which is null when that value is missing.
    /// </summary>
    public string DeviceName = "";
    /// <summary>
    /// Stays at the enum default until GetDeviceType sets it; ports that match no USB device get
    /// Other.
    /// </summary>
    public eDeviceType DeviceType;
  }

  /// <summary>
  /// COMポート情報
  /// </summary>
  /// <create>2013/04/03</create>
  /// <update>YYYY/MM/DD</update>	
  public static class ComPorts
  {
    /// <summary>COMポート情報リスト</summary>
    static List<ComPortInfo> _comPortList = new List<ComPortInfo>();

    /// <summary>COMポート数</summary>
    public static int Count
    {
      get { return _comPortList.Count; }
    }

    /// <summary>
    /// COMポート情報クラス 静的コンストラクタ
    /// </summary>
    /// <create>2013/12/10</create>
    /// <update>YYYY/MM/DD</update>
    static ComPorts()
    {
      // Runs Refresh once before any member is first used, so Count and Get reflect the registry
      // without an explicit Refresh call.
      Refresh();
    }

    /// <summary>
    /// インデックスに該当するCOMポート情報取得
    /// </summary>
    /// <param name="index">インデックス</param>
    /// <returns>該当COMポート情報</returns>
    /// <create>2013/04/03</create>
    /// <update>YYYY/MM/DD</update>
    public static ComPortInfo Get(int index)
    {
      // Out-of-range indexes, including negatives, return null instead of throwing, so callers
      // must check the result; for example Get(Count) is null.
      if (index < 0 || index >= _comPortList.Count)
      {
        return null;
      }

      return _comPortList[index];
    }

    /// <summary>
    /// COMポート情報取得
    /// </summary>
    /// <returns>COMポート情報</returns>
    /// <create>YYYY/MM/DD</create>
    /// <update>YYYY/MM/DD</update>
    public static IEnumerable<ComPortInfo> GetEnumrator()
    {
      // Yields straight from the shared list, so calling Refresh while this enumeration is in
      // progress makes its next step throw InvalidOperationException.
      foreach( ComPortInfo port in _comPortList )
      {
        yield return port;
      }
    }

    /// <summary>
    /// COMポート情報を更新
    /// </summary>
    /// <create>2013/04/03</create>
    /// <update>2018/09/25 使用機器情報を利用するように処理を変更</update>
    public static void Refresh()
    {
      // COMポート情報リストの初期化
      _comPortList.Clear();

      // Any exception from opening or reading the serial-comm key or from GetDeviceType ends
      // Refresh here, leaving the entries added so far unsorted.
      try
      {
        // COMポート情報の格納されているレジストリキーを開く
        using( Microsoft.Win32.RegistryKey regKeyComPort = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(COMMUNICATION_SERIALCOMM, false) )
        {
          // With no serial-comm key the list stays empty and the sort is skipped.
          if( regKeyComPort == null )
          {
            return;
          }

          // 使用可能なCOMポート名取得
          const string COM_USB = "\\device\\usbser\\";
          const string COM_USB001 = "\\device\\usbser001\\";
          // Each value under the key is one port: its name carries the driver device path tested
          // against the usbser prefixes, and its data is the port name.
          foreach( string valueName in regKeyComPort.GetValueNames() )
          {
            ComPortInfo com = new ComPortInfo();
            // COMポート名取得
            try
            {
              // A value whose data is not a string makes the cast throw, and that port is skipped
              // rather than added.
              com.Name = ( string )regKeyComPort.GetValue( valueName );
            }
            catch( Exception e )
            {
              continue;
            }

            // The prefix test ignores case and uses the current culture because of the null
            // culture argument; a match on either prefix marks the port as USB.
            com.IsUsbPort = valueName.StartsWith( COM_USB, true, null ) || valueName.StartsWith( COM_USB001, true, null );// ドライバ名でUSBであるか判断する
            _comPortList.Add( com );
          }

          // Must run after all ports are added, because it resets and fills DeviceName and
          // DeviceType on every entry already in the list.
          GetDeviceType( ref _comPortList );// 使用機器情報を取得する

          // Second chance for USB detection: a port whose driver path did not match still counts
          // as USB when its uppercased device name contains the USB description text.
          foreach( var com in _comPortList )
          {
            if( com.IsUsbPort == false )
            {
              if( com.DeviceName != null )
              {
                com.IsUsbPort = com.DeviceName.ToUpper().Contains( COMMUNICATION_USB_DESCRIPTION );
              }
            }
          }
        }
      }
      catch( Exception e )
      {
        return;
      }

      // 番号順にソート
      _comPortList.Sort( ( a, b ) =>
      {
        // 文字列比較
        int result = Regex.Replace( a.Name, COMMUNICATION_NUMBER_FORMAT, "" ).CompareTo( Regex.Replace( b.Name, COMMUNICATION_NUMBER_FORMAT, "" ) );

        // 文字列部分が同じなら数値比較
        if( result == 0 )
        {
          // Ports are ordered first by the name with the number-pattern matches removed, then, on
          // a tie, by the first match parsed as an integer, where a failed parse counts as 0. If
          // the pattern matches the digits, COM2 comes before COM10: both reduce to COM and 2 <
          // 10, whereas a plain string compare would put COM10 first.
          int aNum, bNum;
          int.TryParse( Regex.Match( a.Name, COMMUNICATION_NUMBER_FORMAT ).Value, out aNum );
          int.TryParse( Regex.Match( b.Name, COMMUNICATION_NUMBER_FORMAT ).Value, out bNum );
          result = (aNum).CompareTo( bNum );
        }

        return result;
      } );     

      return;
    }


    /// <summary>
    /// 機器情報取得
    /// </summary>
    /// <param Name="regKeyUSB">レジストリキー</param>
    /// <param Name="target">取得キーワード</param>
    /// <returns>該当機器名リスト</returns>
    /// <create>2018/11/15</create>
    /// <update>YYYY/MM/DD</update>
    private static List<string> GetKeyNames( Microsoft.Win32.RegistryKey regKey, string target )
    {

      // USB機器情報格納リスト
      List<string> devicePathList = new List<string>();
      // Walks the whole subtree of regKey depth first and returns the full Name of every key that
      // has a direct child named exactly target (ordinal, case-sensitive compare). A key whose
      // subkey list cannot be read contributes nothing. Children named DELETION, in any case, are
      // neither matched nor descended into.
      string[] subKeys;
      try
      {
        subKeys = regKey.GetSubKeyNames();
      }
      catch
      {
        return devicePathList;
      }
      foreach( string subKeyName in subKeys )
      {
        // レコード削除中はスキップ
        if( subKeyName.Equals( DELETION, StringComparison.OrdinalIgnoreCase ) )
        {
          continue;
        }

        // RegistryKey.Name is the full path including the root hive name, which is why
        // GetDeviceType passes each result through a regex before reopening it under LocalMachine.
        if( subKeyName == target )
        {
          // 機器名追加
          devicePathList.Add( regKey.Name );
        }

        // A child that cannot be opened is skipped silently, and the walk goes on with its
        // siblings.
        try
        {
          using( Microsoft.Win32.RegistryKey regKeyDevice = regKey.OpenSubKey( subKeyName, false ) )
          {
            if( regKeyDevice != null )
            {
              devicePathList.AddRange( GetKeyNames( regKeyDevice, target ) );
            }
          }
        }
        catch
        {
        }
      }
      return devicePathList;
    }

    /// <summary>
    /// 機器情報取得
    /// </summary>
    /// <param Name="comList">情報格納リスト</param>
    /// <create>2018/11/15</create>
    /// <update>YYYY/MM/DD</update>
    private static void GetDeviceType( ref List<ComPortInfo> comList )
    {
      // デバイス情報にアクセスするために、キーを読み込む

      List<string> usbDevicePathList;
      // Collects every USB monitor key that holds a parameters subkey, then searches those keys,
      // for each port, for one whose serial setting equals the port name. Without the parent key,
      // or if the walk throws, the ports keep their current DeviceName and DeviceType.
      try
      {
        // USB機器情報のある帳票にアクセス
        using( Microsoft.Win32.RegistryKey regKeyUSBMonitor = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( COMMUNICATION_USB_MON_PARENT, false ) )
        {
          if( regKeyUSBMonitor == null )
          {
            return;
          }

          usbDevicePathList = GetKeyNames( regKeyUSBMonitor, COMMUNICATION_USB_PARAMETERS );
        }
      }
      catch
      {
        return;
      }


      // 情報格納リストから情報の取得
      foreach( var com in comList )
      {
        // Defaults are set before the search, so a port with no matching device ends as Other with
        // an empty name.
        com.DeviceType = eDeviceType.Other;
        com.DeviceName = "";

        foreach( string path in usbDevicePathList )
        {

          // 不要な部分を削除する
          string registryPath = Regex.Replace( path, COMMUNICATION_TYPE_REG_MATH_TARGET, "" );

          //記録されたCOMポートと使用機器情報にアクセスするためのキー値から、COM名を取得
          try
          {
            // The regex-trimmed path is opened relative to LocalMachine; a path that no longer
            // exists yields null and the next path is tried.
            using( Microsoft.Win32.RegistryKey regKeyDevice = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( registryPath, false ) )
            {
              if( regKeyDevice == null )
              {
                continue;
              }

              using( Microsoft.Win32.RegistryKey regKeyParameters = regKeyDevice.OpenSubKey( COMMUNICATION_USB_PARAMETERS, false ) )
              {
                if( regKeyParameters == null )
                {
                  continue;
                }

                // A serial value that is not a string makes the cast throw; the empty catch below
                // then skips just this path.
                string strTmp = ( string )regKeyParameters.GetValue( COMMUNICATION_SERIAL_KEY );

                // Exact, case-sensitive match between the port name and the device's serial
                // setting.
                if( com.Name == strTmp )
                {
                  com.DeviceName = ( string )regKeyDevice.GetValue( COMMUNICATION_NAME );
                  if( com.DeviceName == null )
                  {
                    com.DeviceType = eDeviceType.Other;
                  }

                  else if( com.DeviceName.ToUpper().Contains( COMMUNICATION_DEVICE_DESCRIPTION ) )
                  {
                    // Only names whose uppercase form contains the device description text become
                    // CMS_MNG, so that description constant must itself be uppercase to match
                    // anything.
                    com.DeviceType = eDeviceType.CMS_MNG;
                  }

                  else
                  {
                    com.DeviceType = eDeviceType.Other;
                  }

                  // The first matching device wins; later paths are not checked for this port.
                  break;
                }
              }
            }
          }
          catch
          {
          }
        }
      }
      return;
    }

  }
}
