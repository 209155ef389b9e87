/*
 * Builds a text summary of what is connected below one outdoor unit, monitoring units along the
 * way when their connection data has not been gathered yet. GetConnectionInfo labels the starting
 * unit and hands its connected units to GetConnectionInfo1. That method puts each unit either into
 * a plain list of directly connected units or into a refrigerant/control-line record. For each
 * record, GetConnectionInfo2 goes one level deeper and lists interlocked controllers and their
 * connected units. All labels come from GetConnectionInfoPart, and the callback receives the
 * partly built model before each unit is handled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;



using static Selvaro.Framework.CommunicationEngine.Mnet.tv;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
  // 接続情報モデル
  public class ConnectionInfoModel {
    // 自OC室内機要素（自OC機種、自OCユニット）
    public string MyOcKisyu;
    /// <summary>
    /// Label of the starting unit, in the same type, delimiter, padded address and semicolon form
    /// as every other entry.
    /// </summary>
    public string MyOcUnit;

    // イベント検索対象の機器アドレスのリスト
    public List<int> IndMonitorAddrs = new List<int>();

    // 自OC冷媒・制御線要素（自OCユニット（群番号）、相手O室内機（機種、ユニット、アドレス）→群番号、ユニット（機種、ユニット、アドレス）から成る要素のリスト）
    public List<string> ConnOcUnits = new List<string>();
    
    // 自OC冷媒・制御線要素（自OCユニット（群番号）、相手O室内機（機種、ユニット、アドレス）→群番号、ユニット（機種、ユニット、アドレス）から成る要素のリスト）
    public List<ConnRefInfo> ConnRefUnits = new List<ConnRefInfo>();

    // 自OC冷媒・制御線の要素
    public class ConnRefInfo
    {
      // Refリモコンアドレス（機種、ユニット、アドレス）
      public string Ref_BrunchPair;

      // Refリモコン群番号
      public string GroupNo;

      // IU、FU（機種、ユニット、アドレス）
      public string InterlockedUnit;

      // IU、FUに接続しているユニット（機種、ユニット、アドレス）
      public List<string> ScUnits = new List<string>();

      // IU、FUに接続している機器のアドレスのリスト
      public List<string> InterlockedUnitConnUnits = new List<string>();

      // IU、FUに接続している機器の機種、ユニット、アドレスのリストのリスト
      public List<List<string>> ScUnitsConnUnits = new List<List<string>>();
    }
  }

  public class ConnectionInfoMonitor
  {
    /// <summary>
    /// ライブラリ本体
    /// </summary>
    private MainteToolNetLibrary _mtNetPack;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <create>2015/10/22</create>
    /// <update>YYYY/MM/DD</update>
    public ConnectionInfoMonitor( MainteToolNetLibrary mtNetPack )
    {
      _mtNetPack = mtNetPack;
    }

    /// <summary>
    /// 接続情報参照
    /// </summary>
    /// <param name="ocAddr">O室内機アドレス</param>
    /// <returns>参照した情報</returns>
    /// <create>2015/10/28</create>
    /// <update>2015/12/01</update>	
    public ConnectionInfoModel GetConnectionInfo( int ocAddr, Action<ConnectionInfoModel> callback )
    {
      // 範囲外ならnull
      if( ( ocAddr < 0 ) || ( _mtNetPack.UnitAttributeInfo.Length <= ocAddr ) )
      {
        // An address outside the attribute table gives null rather than an empty model, and the
        // callback is never called.
        return null;
      }

      ConnectionInfoModel result = new ConnectionInfoModel();

      // 自OC室内機要素（自OC機種、自OCユニット）
      var myOcUnit = _mtNetPack.UnitAttributeInfo[ocAddr];

      // Kisyuが取得できない場合、KisyuLabelを取得
      string kisyu = myOcUnit.GetKisyuLabel( true );
      if( kisyu == "" )
      {
        // Falls back to the monitor display text only when the label is exactly empty; a null label is passed through.
        kisyu = myOcUnit.GetMonDispChar();
      }

      result.MyOcKisyu = kisyu;
      // The label type is the unit's cached attribute code cast to AttributeCodes; a code outside
      // the enum prints as its number.
      result.MyOcUnit = GetConnectionInfoPart( myOcUnit.Address, ( AttributeCodes )myOcUnit.AttributeCode );

      // 接続されているO室内機あた
      //  それぞれの室内機は、は接続されているリモコンのアドレスを持つ
      GetConnectionInfo1( myOcUnit.ConnectInfo.UnitList, ref result, callback );
      
      // The model is complete only here; what the callback saw earlier were partial states of this
      // same object.
      return result;
    }

    /// <summary>
    /// 自ocに接続している室内機探索（OC直下探索）
    /// </summary>
    /// <param name="ocUnits">自OC室内機要素列</param>
    /// <param name="result">探索結果返却先</param>
    /// <create>2015/10/28</create>
    /// <update>2015/11/30</update>	
    private void GetConnectionInfo1( List<Units> ocUnits, ref ConnectionInfoModel result, Action<ConnectionInfoModel> callback )
    {
      // 探索（１階層）
      foreach( Units unitRecord in ocUnits )
      {
        // Called before each unit, including units then skipped for a bad address, which suits
        // progress display; a null callback throws here as soon as the list has an entry.
        callback.Invoke( result );

        // Addresses outside the attribute table are skipped without monitoring.
        if( ( unitRecord.Address < 0 ) || ( _mtNetPack.UnitAttributeInfo.Length <= unitRecord.Address ) )
        {
          continue;
        }

        // 登録
        var unit = _mtNetPack.UnitAttributeInfo[unitRecord.Address];

        // 探索が完了していない場合は、（個別接続情報取得）
        if( !unit.IsSearchCompeleted )
        {
          // 個別監視ユニットの作成
          _mtNetPack.UnitInfoManager.CreateUnit( unitRecord.Address );

          // 個別接続情報の取得
          _mtNetPack.UnitAttributeInfo[unitRecord.Address].IndividualMonitor( IndividualMonitorMode.Normal );
          // Read again so the switch below sees the object left in the array after CreateUnit and
          // IndividualMonitor, not the one fetched before them.
          unit = _mtNetPack.UnitAttributeInfo[unitRecord.Address];

          // イベント検索対象のアドレスとして、リストに追加
          result.IndMonitorAddrs.Add( unitRecord.Address );
        }


        // 室内機か、リモコンか
        //  IU、FUの場合、それ以下が冷媒・制御線
        AttributeCodes kisyu = ( AttributeCodes )unit.AttributeCode;
        // NONE_UNIT is ignored, and the five listed types go to ConnOcUnits as single labels.
        // Every other type starts a ConnRefInfo record that is searched one level further.
        switch( kisyu )
        {
          case AttributeCodes.NONE_UNIT:
            // アトリビュート未検知の場合、何もしない
            break;
          case AttributeCodes.BC:
          case AttributeCodes.IU:
          case AttributeCodes.OS:
          case AttributeCodes.TU:
          case AttributeCodes.BS:
            // 自0cに接続している室内機
            result.ConnOcUnits.Add( GetConnectionInfoPart( unit.Address, ( AttributeCodes )unit.AttributeCode ) );
            break;
          default:
            // 自OC冷媒・制御線要素（自OCユニット（群番号）、相手O室内機（機種、ユニット、アドレス）→群番号、ユニット（機種、ユニット、アドレス）
            // 　から成る要素のリスト）
            var connRefInfo = new ConnectionInfoModel.ConnRefInfo();

            // 系統番号
            string branchNo = "";
            string group = "";
            // Branch and group numbers exist only on units implementing IIndoorSeries; other units
            // keep empty strings, and a value equal to COMMUNICATION_BLANK is also shown as empty.
            var indoorUnit = unit as IIndoorSeries;
            if( indoorUnit != null )
            {
              branchNo = indoorUnit.BranchNo.ToString();
              group = indoorUnit.GroupNo.ToString();
            }

            // Built as the unit label, the delimiter, then the branch number, so the entry ends
            // with the delimiter alone when no branch number is known.
            connRefInfo.Ref_BrunchPair = GetConnectionInfoPart( unit.Address, ( AttributeCodes )unit.AttributeCode ) + COMMUNICATION_UNIT_DELIMITER + ( branchNo != COMMUNICATION_BLANK ? branchNo : "" );
            connRefInfo.GroupNo = ( group != COMMUNICATION_BLANK ? group : "" );

            GetConnectionInfo2( unit.ConnectInfo.UnitList, ref connRefInfo, result, callback );
            // Added after GetConnectionInfo2 has filled it, giving one record per unit of a type
            // not listed above.
            result.ConnRefUnits.Add( connRefInfo );
            break;
        }
      }
    }

    /// <summary>
    /// 自ocに接続している室内機探索（OC直下探索から冷媒・伝送線、その下に続く、ユニットからのOC直下探索）
    /// </summary>
    /// <param name="ocUnits">自OC室内機要素列</param>
    /// <param name="connRefInfo">探索結果返却先</param>
    /// <create>2015/10/28</create>
    /// <update>2015/11/30</update>	
    private void GetConnectionInfo2( List<Units> ccUnits, ref ConnectionInfoModel.ConnRefInfo connRefInfo, ConnectionInfoModel result, Action<ConnectionInfoModel> callback )
    {
      // Same visit, monitoring and address bookkeeping as GetConnectionInfo1, but without
      // recursion: units found one level further are listed from their cached connections only.
      foreach( Units unitRecord in ccUnits )
      {
        callback.Invoke( result );

        if( ( unitRecord.Address < 0 ) || ( _mtNetPack.UnitAttributeInfo.Length <= unitRecord.Address ) )
        {
          continue;
        }

        // 登録
        var unit = _mtNetPack.UnitAttributeInfo[unitRecord.Address];

        // 探索が完了していない場合は、（個別接続情報取得）
        if( !unit.IsSearchCompeleted )
        {
          // 個別監視ユニットの作成
          _mtNetPack.UnitInfoManager.CreateUnit( unitRecord.Address );

          // 個別接続情報の取得
          _mtNetPack.UnitAttributeInfo[unitRecord.Address].IndividualMonitor( IndividualMonitorMode.Normal );
          unit = _mtNetPack.UnitAttributeInfo[unitRecord.Address];

          // イベント検索対象のアドレスとして、リストに追加
          result.IndMonitorAddrs.Add( unitRecord.Address );
        }


        // 制御機器か、リモコンか
        //  制御機器はその下の室内機のリスト
        AttributeCodes kisyu = ( AttributeCodes )unit.AttributeCode;
        // An LC or FU becomes the record's interlocked unit; any other unit qualifies as an indoor
        // unit only by the record's attribute code.
        switch( kisyu )
        {
          case AttributeCodes.NONE_UNIT:
            // アトリビュート未検知の場合、何もしない
            break;
          case AttributeCodes.LC:
          case AttributeCodes.FU:
            // LCCMの場合は、その下の室内機のリストを格納
            connRefInfo.InterlockedUnit = GetConnectionInfoPart( unit.Address, ( AttributeCodes )unit.AttributeCode );
            // A fresh list is assigned, so if the same list holds more than one LC or FU, only the
            // last one and its connections remain.
            connRefInfo.InterlockedUnitConnUnits = new List<string>();
            foreach( var record in unit.ConnectInfo.UnitList )
            {
              connRefInfo.InterlockedUnitConnUnits.Add( GetConnectionInfoPart( record.Address, ( AttributeCodes )record.AttributeCode ) );
            }
            break;
          default:
            // Tests the attribute code stored in the connection record rather than the unit's
            // cached one; codes above 0x7F are left out of the record entirely.
            if( unitRecord.AttributeCode <= 0x7f )
            {
              // 室内機（リモコンか、個別スイッチ機器以外）の場合
              connRefInfo.ScUnits.Add( GetConnectionInfoPart( unit.Address, ( AttributeCodes )unit.AttributeCode ) );
              var temp = new List<string>();
              foreach( var record in unit.ConnectInfo.UnitList )
              {
                temp.Add( GetConnectionInfoPart( record.Address, ( AttributeCodes )record.AttributeCode ) );
              }
              // ScUnitsConnUnits stays parallel to ScUnits: entry i holds the connections of the
              // unit at ScUnits index i.
              connRefInfo.ScUnitsConnUnits.Add( temp );
            }

            break;
        }

      }
    }

    /// <summary>
    /// 接続情報出力用の文字列作成
    /// </summary>
    /// <param name="unit"></param>
    /// <returns></returns>
    /// <create>2015/11/02</create>
    /// <update>2015/11/16</update>
    private string GetConnectionInfoPart( int addr, AttributeCodes kisyu )
    {
      // Joins the type name, the delimiter, the address formatted with COMMUNICATION_RADIX_DECIMAL
      // and left-padded with spaces to three characters, then COMMUNICATION_SEMICOLON. If that
      // format turns 5 into "5", IU at address 5 gives IU, the delimiter, two spaces and 5, then
      // the semicolon. Addresses longer than three characters are not cut.
      return kisyu.ToString() + COMMUNICATION_UNIT_DELIMITER + addr.ToString( COMMUNICATION_RADIX_DECIMAL ).PadLeft( 3, ' ' ) + COMMUNICATION_SEMICOLON;
    }
  }
}
