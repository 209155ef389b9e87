/*
 * Sends one connection-information change command to a unit and reports whether the reply accepted
 * it. SendSetting builds destination and source Units from the cached attribute table and has
 * MnetCommandsGenerator produce the request. It sends that request with MonManager.Polling to the
 * destination address and hands the reply to MnetCommandsAnalyzer for the result.
 */
using System.Windows.Forms;

using Selvaro.Framework.CommunicationEngine.Mnet;

using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

using static Selvaro.Framework.CommunicationEngine.Mnet.tv;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
  /// <summary>
  /// 接続情報変更
  /// </summary>
  /// <create>2015/10/22</create>
  /// <update>2015/11/20</update>	
  public class ConnectionInfoChange
  {
    /// <summary>
    /// 変更対象項目
    /// </summary>
    public enum eChangeTargetItem
    {
      /// <summary>全削除設定</summary>
      AllDeletion = 0,
      /// <summary>冷媒配管削除設定</summary>
      RefrigerantDeletion,
      /// <summary>統制線削除設定</summary>
      ControlDeletion,
      /// <summary>個別設定</summary>
      IndividualSetting,
      /// <summary>個別削除設定</summary>
      IndividualDeletion,
    }

    /// <summary>
    /// ライブラリ本体
    /// </summary>
    private MainteToolNetLibrary _mtNetPack;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <create>2015/10/22</create>
    /// <update>YYYY/MM/DD</update>
    public ConnectionInfoChange( MainteToolNetLibrary mtNetPack )
    {
      _mtNetPack = mtNetPack;
    }

    /// <summary>
    /// 設定指令送信（ロータリースイッチ設定を除く）
    /// </summary>
    /// <param name="tgt">対象項目</param>
    /// <param name="dstAddr">OC（より上位の制御機器の場合はCNT）アドレス</param>
    /// <param name="srcAddr">対象アドレス</param>
    /// <param name="trxModel">モニタリング結果</param>
    /// <returns>処理結果（true:正常/false:異常</returns>
    /// <create>2015/10/22</create>
    /// <update>YYYY/MM/DD</update>
    public bool SendSetting( eChangeTargetItem tgt, int dstAddr, int srcAddr, out ManualCommandModel trxModel )
    {
      // 指令作成
      var dstUnit = new Units( dstAddr, _mtNetPack.UnitAttributeInfo[dstAddr].AttributeCode );
      // Both addresses index UnitAttributeInfo directly, so each must be a valid index into that
      // array or this throws before anything is sent.
      var srcUnit = new Units( srcAddr, _mtNetPack.UnitAttributeInfo[srcAddr].AttributeCode );
      var req = MnetCommandsGenerator.SetConnectionInfoChange( tgt, dstUnit, srcUnit ).RequestCommand;

      // 指令発行
      var res = _mtNetPack.MonManager.Polling( req, dstAddr );

      // モニタ通信の一覧表表示用情報設定
      trxModel = new ManualCommandModel( dstAddr, _mtNetPack.MonManager.SelfMnetAddress, req );
      // trxModel is filled whether or not the reply is accepted, with the single reply as its only
      // received command, so the exchange can still be shown after a failure.
      trxModel.RxCommands = new string[] { res };

      // 正常判定
      return MnetCommandsAnalyzer.ConnectionInfoChangeSetRes( res );
    }
  }
}
