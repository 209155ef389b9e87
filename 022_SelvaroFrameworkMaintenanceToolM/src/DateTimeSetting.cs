/*
 * Sets and reads unit clocks over the network. GetOcSettingAddrList scans addresses 51 to 100 for
 * OC and HOC units and keeps those whose clock monitor reply passes CheckTimeSettableUnit.
 * SendSetting then sends the chosen time to each address, advancing it by the time already spent,
 * and records failures. MonitorDateTime reads one unit's clock, and BroadcastSetting sets clocks
 * in one step, through XML when the connection device is G50 and through a broadcast command
 * otherwise.
 */
using System;
using System.Collections.Generic;

using Microsoft.VisualBasic;

using Selvaro.Framework.CommunicationEngine.Mnet;

using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;


using static Selvaro.Framework.CommunicationEngine.Mnet.tv;
using Selvaro.Framework.CommunicationEngine.G50Xml;
using System.Windows.Forms;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
  /// <summary>
  /// 時計合わせ機能
  /// </summary>
  /// <create>2015/11/02</create>
  /// <update>YYYY/MM/DD</update>	
  public class DateTimeSetting
  {
    /// <summary>OCアドレス（下限）</summary>
    private const int OC_ADDR_MIN = 51;

    /// <summary>OCアドレス（上限）</summary>
    private const int OC_ADDR_MAX = 100;

    /// <summary>ライブラリ本体</summary>
    private MainteToolNetLibrary _mtNetPack;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <create>2015/10/20</create>
    /// <update>2015/10/21</update>	
    public DateTimeSetting( MainteToolNetLibrary mtNetPack )
    {
      _mtNetPack = mtNetPack;
    }

    /// <summary>
    /// 対象アドレスの抽出
    /// </summary>
    /// <returns>対象アドレスのリスト</returns>
    /// <create>2015/11/02</create>
    /// <update>YYYY/MM/DD</update>	
    public List<int> GetOcSettingAddrList()
    {
      int attribute, model, unit;
      List<int> retList = new List<int>();

      // OC1～OC50から対象アドレスを絞り込む
      for( int addr = OC_ADDR_MIN; addr <= OC_ADDR_MAX; addr++ )
      {
        // A cached code of 999 makes this query the unit with GetAttribute; any other code is
        // taken from the cache.
        if( _mtNetPack.UnitAttributeInfo[addr].AttributeCode == 999 )
        {
          _mtNetPack.GetAttribute( addr, out attribute, out model, out unit );
        }
        else
        {
          attribute = _mtNetPack.UnitAttributeInfo[addr].AttributeCode;
        }

        // OC、HOCに対してのみ送信
        if (attribute == (int)AttributeCodes.OC || attribute == (int)AttributeCodes.HOC)
        {
          // Only OC and HOC units reach this check, and each check costs one clock monitor round
          // trip.
          if( CheckTimeSettableUnit( addr ) )
          {
            retList.Add( addr );
          }
        }
      }

      return retList;
    }

    /// <summary>
    /// 対象アドレスの確認
    /// </summary>
    /// <param name="addr">確認するアドレス</param>
    /// <returns>対象アドレス判定結果</returns>
    /// <create>2015/11/02</create>
    /// <update>2015/11/08 暫定対応中</update>	
    public bool CheckTimeSettableUnit( int addr )
    {
      bool ret = false;
      
      // Addresses outside the attribute table return false without sending anything.
      if( ( 0 <= addr ) && ( addr < _mtNetPack.UnitAttributeInfo.Length ) )
      {
        string temp = _mtNetPack.MonManager.Polling( MnetCommandsGenerator.ClockMonReq( addr ).RequestCommand, addr );

        // Passes only when three conditions hold: the reply is non-empty, it starts with the clock
        // response header, and the two characters at 1-based positions 11 and 12 have a masked
        // value other than COMMUNICATION_DATA_OFF. Those characters are prefixed with
        // COMMUNICATION_OC_DST_CHK_HEADER, read by Conversion.Val and masked with
        // COMMUNICATION_OC_DST_CHECK_MASK. Conversion.Val yields 0 for text it cannot parse.
        if( !string.IsNullOrEmpty( temp ) &&
            temp.StartsWith( COMMUNICATION_CLOCK_RESPONSE ) &&
            ( ( ( int )Conversion.Val( COMMUNICATION_OC_DST_CHK_HEADER + Strings.Mid( temp, 11, 2 ) ) ) & COMMUNICATION_OC_DST_CHECK_MASK ) != COMMUNICATION_DATA_OFF )
        {
          ret = true;
        }

      }

      return ret;
    }


    /// <summary>
    /// 指令送信
    /// </summary>
    /// <param name="addrList">送信するアドレスのリスト</param>
    /// <param name="errorAddrList">送信中にエラーが発生したアドレスのリスト</param>
    /// <create>2015/11/02</create>
    /// <update>2015/12/22</update>
    public void SendSetting( List<int> addrList, DateTime tim, out List<int> errorAddrList, out ManualCommandModel trxModel)
    {
      // Both outputs are created fresh, so an empty addrList returns no errors and a model holding
      // only the tool's own address.
      errorAddrList = new List<int>();
      trxModel = new ManualCommandModel( _mtNetPack.MonManager.SelfMnetAddress );

      // タイマの差分計算用
      //  １週目は、差分なし
      var daff = new TimeSpan(0);
      // Taken once before the first send, so each later unit gets tim plus the time elapsed since
      // then, keeping late units in step. If the first two sends take 1.5 s in total, the third
      // unit is sent tim + 1.5 s.
      DateTime base_time = DateTime.Now;

      foreach( var addr in addrList )
      {
        // 指令送信
        string req = MnetCommandsGenerator.SetDateTime( addr, tim + daff ).RequestCommand;
        // A null reply from Polling is taken as an empty reply.
        string res = ( _mtNetPack.MonManager.Polling( req, addr ) ?? string.Empty ).ToUpper();

        // A rejected or empty reply only records the address; sending continues with the remaining
        // addresses.
        if( !MnetCommandsAnalyzer.DateTimeSetRes( res ) )
        {
          errorAddrList.Add( addr );
        }

        // モニタ通信の一覧表表示用情報設定
        trxModel.ToAddress = addr;
        // The model is overwritten on each pass, so after the loop it shows only the last
        // address's exchange.
        trxModel.TxCommand = req;
        trxModel.RxCommands = new string[] { res };

        // タイマの差分計算用
        //  ２週目以降は、現在の時間から、最初の送信前の時間の差分を計測
        daff = DateTime.Now - base_time;
      }

      return;
    }

    /// <summary>
    /// 単体の時計モニタ
    /// </summary>
    /// <param name="address"></param>
    /// <param name="monitorDate"></param>
    /// <returns></returns>
    /// <create>2015/12/02</create>
    /// <update>YYYY/MM/DD</update>
    public bool MonitorDateTime( int address, out DateTime monitorDateTime)
    {
      monitorDateTime = default(DateTime);

      string req = MnetCommandsGenerator.ClockMonReq( address ).RequestCommand;
      bool ret = MnetCommandsAnalyzer.ClockMonRes( _mtNetPack.MonManager.Polling( req, address ), out monitorDateTime );

      // OC_ADDR_MAX, which is 100, serves here as the year threshold: a parsed year below 100,
      // such as 25, becomes 2025. This runs whatever the analyzer returned, so a default date with
      // year 1 becomes year 2001.
      if( monitorDateTime.Year < OC_ADDR_MAX )
      {
        // ２桁の場合は加算
        monitorDateTime = monitorDateTime.AddYears( 2000 );
      }

      return ret;
    }

    /// <summary>
    /// 単体の時計モニタ
    /// </summary>
    /// <param name="address"></param>
    /// <param name="monitorDate"></param>
    /// <param name="dayCnt"></param>
    /// <returns></returns>
    /// <create>2016/05/10</create>
    /// <update>YYYY/MM/DD</update>
    public MnetCommandAnalyzerResult MonitorDateTime(int address, out DateTime monitorDateTime, out int? dayCnt)
    {
      monitorDateTime = default(DateTime);

      string req = MnetCommandsGenerator.ClockMonReq(address).RequestCommand;
      var ret = MnetCommandsAnalyzer.ClockMonRes(_mtNetPack.MonManager.Polling(req, address), out monitorDateTime, out dayCnt);

      // Same two-digit year rule as the other overload; dayCnt is passed through from the analyzer
      // untouched.
      if (monitorDateTime.Year < OC_ADDR_MAX)
      {
        // ２桁の場合は加算
        monitorDateTime = monitorDateTime.AddYears(2000);
      }

      return ret;
    }

    /// <summary>
    /// 一斉転送時刻合わせ
    /// </summary>
    /// <param name="tim">設定時刻</param>
    /// <create>2015/12/07</create>
    /// <update>YYYY/MM/DD</update>	
    public void BroadcastSetting( DateTime tim )
    {
      // With a G50 connection the time goes out as XML clock data down to the second, and no
      // broadcast command is sent.
      if( _mtNetPack.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50 )
      {
        var xmlData = new G50ClockDataModel();
        xmlData.Year = tim.Year;
        xmlData.Month = tim.Month;
        xmlData.Day = tim.Day;
        xmlData.Hour = tim.Hour;
        xmlData.Minute = tim.Minute;
        xmlData.Second = tim.Second;
        _mtNetPack.GetXmlManager().SetClockData( xmlData );
        return;
      }
      // The generator is given address 0 and the command goes out through Broadcast, so no reply
      // is read and no failures are reported.
      string req = MnetCommandsGenerator.SetDateTime( 0, tim ).RequestCommand;
      _mtNetPack.MonManager.Broadcast( req );
      return;
    }
  }
}
