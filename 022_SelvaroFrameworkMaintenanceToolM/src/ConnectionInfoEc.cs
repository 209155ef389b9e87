/*
 * Reads an EC controller's network settings and, for controller types that support it, the state
 * of its five higher-rank controllers. GetEcConnectionInfo polls the unit with two
 * connection-information monitor requests and up to five higher-rank monitor requests. Each reply
 * is parsed straight into one shared ConnectionInfoEcModel passed by ref. HasHigherRankController
 * decides from the unit's attribute whether the higher-rank requests are sent at all.
 */
using System;
using System.Windows.Forms;

using Selvaro.Framework.CommunicationEngine.Mnet;

using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;


using static Selvaro.Framework.CommunicationEngine.Mnet.tv;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
  // 接続情報(EC)
  public class ConnectionInfoEcModel {

    // 上位制御(SC1~SC5)
    public class SCInfo
    {
      // IPアドレス
      public string IPAddress { get; set; }

      // アトリビュート
      public string Attribute { get; set; }

      // DBNo
      public string DBNo { get; set; }

      // 接続状態
      public string ConnectState { get; set; }
    }

    // 上位制御(SC1~SC5)数
    public const int EC_SCINFO_NUM = 5;
    // IPアドレス
    public string IPAddress { get; set; }

    // サブネットマスク
    public string SubNetMask { get; set; }

    // ゲートウエイアドレス
    public string GWAddress { get; set; }

    // ソフトウェアバージョン
    public string SWVersion { get; set; }

    // DBNo
    public string DBNo { get; set; }

    // 上位制御
    public SCInfo[] EcConnectInfo { get; set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <create>2015/10/28</create>
    /// <update>YYYY/MM/DD</update>
    public ConnectionInfoEcModel()
    {
      // All five slots are created up front, so reply parsers can set properties on any slot
      // without null checks; properties never filled stay null.
      EcConnectInfo = new SCInfo[EC_SCINFO_NUM];

      for( int count = 0; count < EcConnectInfo.Length; count++ )
      {
        EcConnectInfo[count] = new SCInfo();
      }
    }
  }

  public class ConnectionInfoEc
  {
    // 上位制御数
    private const int HIGHER_RANK_CONTROLLER_COUNT = 5;

    /// <summary>
    /// ライブラリ本体
    /// </summary>
    private MainteToolNetLibrary MtNetPack { get; set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <create>2015/10/28</create>
    /// <update>YYYY/MM/DD</update>
    public ConnectionInfoEc( MainteToolNetLibrary mtNetPack )
    {
      MtNetPack = mtNetPack;
    }

    /// <summary>
    /// (Ec)接続情報取得
    /// </summary>
    /// <param name="addr"> アドレス/param>
    /// <create>2015/10/28</create>
    /// <update>YYYY/MM/DD</update>
    public ConnectionInfoEcModel GetEcConnectionInfo( int addr )
    {
      Selvaro.Framework.CommunicationEngine.Mnet.SessionInfo session;

			// 返却情報
			ConnectionInfoEcModel ret = new ConnectionInfoEcModel();

      // The cached attribute at addr must be a UnitAttributeTR; any other type makes this cast
      // throw before any request is sent.
      var targetUnit = ( UnitAttributeTR )MtNetPack.UnitAttributeInfo[addr];

      // 接続情報1
      session = MnetCommandsGenerator.EcConnectInfo1MonReq( addr );
      // Each Polling call waits for its reply; the two monitors run in this order and both write
      // into the same ret.
      MnetCommandsAnalyzer.EcConnectInfo1MonRes( MtNetPack.MonManager.Polling( session.RequestCommand, addr ), ref ret );

      // 接続情報2
      session = MnetCommandsGenerator.EcConnectInfo2MonReq( addr );
      MnetCommandsAnalyzer.EcConnectInfo2MonRes( MtNetPack.MonManager.Polling( session.RequestCommand, addr ), ref ret );

      // 上位の制御情報
      if( HasHigherRankController( targetUnit ) )
      {
        // Sends one request per slot, with count running from 0 to 4; this count and EC_SCINFO_NUM
        // are separate constants that both equal 5.
        for( int count = 0; count < HIGHER_RANK_CONTROLLER_COUNT; count++ )
        {
          session = MnetCommandsGenerator.JouiMonReq( addr, count );
          MnetCommandsAnalyzer.JouiMonRes( MtNetPack.MonManager.Polling( session.RequestCommand, addr ), count, ref ret );
        }
      }

      return ret;
    }

    /// <summary>
    /// 上位制御の対象か判定
    /// </summary>
    /// <param name="targetUnitAtr"></param>
    /// <returns></returns>
    /// <create>2015/11/14</create>
    /// <update>YYYY/MM/DD</update>
    public bool HasHigherRankController( UnitAttributeTR targetUnitAtr )
    {
      // EB50、AE200、AE50、EW50、MCC-1435/MCC-1403/CMB-1616、AC600では上位制御のデータ情報が無いのはAs-Is踏襲し、対象外とした
      // CW75を追加。上位制御モニタが対応していないエラー防止のため。

      if( targetUnitAtr.IsEB50() )
      {
        // Each listed model type returns false at once, and the order of checks does not change
        // the answer. Any type not tested here returns true, so a type that cannot answer the
        // higher-rank monitor needs its own check.
        return false;
      }

      if( targetUnitAtr.IsAE200() )
      {
        return false;
      }

      if( targetUnitAtr.IsAE50() )
      {
        return false;
      }

      if( targetUnitAtr.IsEW50() )
      {
        return false;
      }

      if( targetUnitAtr.IsMCC50() )
      {
        return false;
      }

      if( targetUnitAtr.IsAC600() )
      {
        return false;
      }
      if( targetUnitAtr.IsCW75() )
      {
        return false;
      }
      return true;
    }
  }
}
