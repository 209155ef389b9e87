using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;

using Microsoft.VisualBasic;

using Selvaro.Framework.CommunicationEngine.Mnet;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration.OcForcedOperation;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    internal static partial class MnetCommandsAnalyzer
    {
//#164 '----- 機器機能設定切替 Setting Item Setting Switch（0xF140）
#region 65:Response SetICFunctionItemSetting_164
//SetICFunctionItemSetting	Request	R > I/O	05	E0 FD 05 F140 -- PC-iTv.cpd() 0101 1200 	 	 0801
//SetICFunctionItemSetting	Response	R > I/O	05	E0 FD 05 F140 -- PC-iTv.cpd() 0101	E0 FE 05 F140 -- PC-iTv.cpd() 000000 偶数&hFF	23 2401 0801
        /// <summary>
        /// 機器機能設定切替[F140]受信処理
        /// </summary>
        /// <param name="rcvCmdStr">受信コマンド</param>
        /// <returns>解析結果(OK/NG)</returns>
        public static MnetCommandAnalyzerResult SetICFunctionItemSettingRes(string rcvCmdStr)
        {
            //本コマンドが受信コマンドの有無チェック
            if (string.IsNullOrEmpty(rcvCmdStr))
            {
                // A null or empty string both count as no reply.
                return MnetCommandAnalyzerResult.NG_NoAnswer;  //ベリファイ:ACTIVEコマンドブロックの有無。
            }
            //
            MnetCommand mnetCmd = new MnetCommand(rcvCmdStr);   //受信コマンド解析クラスに文字列を流し込む
            //ベリファイ:コマンド記述部の有無
            if (!mnetCmd.ToString().StartsWith(MnetRecieveCommands.SetICFunctionItemSettingRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;  //コマンド記述部が無ければ、メッセージ無しとして処理
            }
            //
            if (mnetCmd.OP[1] == tv.cud())    //OP(1)=🆗
            {
                return MnetCommandAnalyzerResult.OK;
            }
            else //コマンド記述部のステータスがNG(🆖)の場合
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }
        }
#endregion

//#206 Forced Rotation Set
#region 66:Response ForcedRotationSet_0206
//ForcedRotationSet(表示部なし)	Response	R > I/O	03	E0 FD 03 0206 -- PC-iTv.cpd() 01 --	E0 FE 03 0206 -- PC-iTv.cpd() 000000 偶数&hFF	21 2101
//ForcedRotationSet(表示部あり)	Response	R > I/O	03	E0 FD 03 0206 -- PC-iTv.cpd() 01 --	E0 FE 03 0206 -- PC-iTv.cpd() 000000 偶数&hFF	23 2301 0801
//ForcedRotationSet	Request	R > I/O	03	E0 FD 03 0206 -- PC-iTv.cpd() 01 --
//ForcedRotationSet	Response	R > I/O	03	E0 FD 03 0206 -- PC-iTv.cpd() 00	E0 FE 03 0206 -- PC-iTv.cpd() 000000 偶数&hFF	偶数&hFF	032
///<summary>
/// Forced Rotation Set(0206) of Response
///</summary>
///<param name="rcvCommand">recieved command</param>
///<returns>EOcForcedOperationSendErrorResponse</returns>
public static EOcForcedOperationSendErrorResponse ForcedRotationSetRes(string rcvCommand)
{
    //verify : null
    if (string.IsNullOrEmpty(rcvCommand)) 
    {
        //Response : ErrorResponse
        return EOcForcedOperationSendErrorResponse.ForcedRotationNoResponse;  //Response : NoResponse
    }

    //instance:MnetCommand
    MnetCommand mnetCmd = new MnetCommand(rcvCommand);
    
    //response command
    if (mnetCmd.ToString().StartsWith(MnetRecieveCommands.ForcedRotationSet)) 
    {
        //response command judge  :  OP : status
        switch (int.Parse(
            mnetCmd.OP[1],
            NumberStyles.AllowHexSpecifier))
        {
            // Status 0 means the forced rotation was carried out.
            case 0:
                return EOcForcedOperationSendErrorResponse.Completed;  //Response : Complete

            // 0xFF is kept separate from other nonzero codes so that the caller can report that
            // the device does not support the mode. Any other code means the device answered but
            // did not complete.
            case 0xFF:
                return EOcForcedOperationSendErrorResponse.ForcedRotationNotSupported;  //Response : NotSupported

            default:
                return EOcForcedOperationSendErrorResponse.ForcedRotationNotCompleted;  //Response : NotCompleted
        }
    }
    //request command
    else 
    {
        // A reply of another command type is treated the same as no reply, so a late or stray
        // frame never counts as an answer.
        return EOcForcedOperationSendErrorResponse.ForcedRotationNoResponse;  //Response : NoResponse
    }
}
#endregion

//#440 '----- インディアコン確認（0x0440）
#region 67:Response IndoorUnitFunctionSet_440
/// <summary>
/// インディアコン確認[0440]受信処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool IndoorUnitFunctionSetRes(string rcvCommand)
{
    if (rcvCommand == null)
    {
        return false;
    }

    bool rtnChk = false;

    // The reply is upper-cased before the prefix test. This assumes the expected command and
    // status text are upper-case, so lower-case hex from the device still matches.
    if (rcvCommand.ToUpper().StartsWith(MnetRecieveCommands.IndoorUnitFunctionSet + tv.cud()))
    {
        rtnChk = true;
    }
    else
    {
        rtnChk = false;
    }

    return rtnChk;

}

//#693 '--- グループ情報確認/コネクション情報変更(0x0693)

#endregion

#region 68:設定ｺﾏﾝﾄﾞ(機器4)受信処理
//#701 '----- コネクション情報設定（0x11） //Send : UL|DL
#region 69:Response ConnectionInfoChangeSet_0693_0101
//ConnectionInfoChangeSetRequest Response
/// <summary>
/// コネクション情報変更(0x0693)
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool ConnectInfoSetRes(string rcvCmdStr)
{
   bool rtnChk = false;

    if (rcvCmdStr == null)
    {
        return rtnChk;
    }
     
    // The reply is upper-cased so that the header and status comparisons do not depend on the case
    // of the hex.
    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.ConnectionInfoChangeSet
         && mnetCmd.OP[1] == tv.cud())
    {
        rtnChk = true;
    }

    return rtnChk;

}

/// <summary>
/// コネクション情報変更(0x0693)受信処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool ConnectionInfoChangeSetRes(string rcvCommand)
{
    if (rcvCommand == null)
    {
        return false;
    }

    string upperCommand = rcvCommand.ToUpper();

    // An empty string fails here without an exception, because ToUpper on an empty string returns
    // an empty string.
    if (!string.IsNullOrEmpty(upperCommand)
        && upperCommand.StartsWith(MnetRecieveCommands.ConnectionInfoChangeSet + tv.cud()))
    {
        return true;
    }

    return false;
}

#endregion

#endregion

#region 70:アップ/ダウンロード
//#742 '機器機能設定 UL/DL
#region 71:Request FunctionSettingUlDlReq_0742
//FunctionSettingUlDlReq	Request	R > I/O	06	E0 FD 06 2104 -- PC-iTv.cpd() UU LL 01 --
/// <summary>
/// 機器機能設定 [2104]送信処理 Function Setting UL/DL
/// </summary>
/// <param name="isIcLump">一括指定フラグ「True=全ユニット」</param>
/// <param name="sendUnit">送信ユニット</param>
/// <param name="backupUnit">ユニット情報 レスポンス判定用</param>
/// <param name="isUpload">アップロードフラグ「True=UL」</param>
/// <returns>送信セッション情報</returns>
public static SessionInfo FunctionSettingUlDlReq(bool isIcLump, Units sendUnit, Units backupUnit, bool isUpload)
{
    // The command is built from the command code, then the target fields, then the up/down flag.
    // This order must be kept.
    StringBuilder mnetCmdBuf = new StringBuilder();

    //#OP(1)-(4)
    mnetCmdBuf.Append(tv.ecq());           // Cmd
    //対象機器
    if (isIcLump)
    {
        // For all units, three fixed fields replace the address and attribute. They keep OP(1)-(4)
        // the same length as in the single-unit forms.
        mnetCmdBuf.Append(tv.cuv());       // CPY0-128
        mnetCmdBuf.Append(tv.cup());       // All Unit
        mnetCmdBuf.Append(tv.dae());       // Not Used
    }
    else if(sendUnit.AttributeCode == 128)
    {
        mnetCmdBuf.Append(tv.cud());       //非接続
        // Only the first two characters of the formatted address are kept. The format must give at
        // least two characters, or Substring throws ArgumentOutOfRangeException.
        mnetCmdBuf.Append(backupUnit.Address.ToString(tv.csp()).Substring(0, 2));           // HexAdr
        // Only the first two characters of the formatted attribute code are kept, with the same
        // two-character minimum.
        mnetCmdBuf.Append(backupUnit.AttributeCode.ToString(tv.csp()).Substring(0, 2));     // HexAtr        
    }
    else
    {
        // This is the connected form, which shares the address and attribute layout with the
        // branch above.
        mnetCmdBuf.Append(tv.cuq());       //接続
        mnetCmdBuf.Append(backupUnit.Address.ToString(tv.csp()).Substring(0, 2));           //HexAdr
        mnetCmdBuf.Append(backupUnit.AttributeCode.ToString(tv.csp()).Substring(0, 2));     //HexAtr        
    }

    //上下選択フラグ
   if (isUpload)
    {
        mnetCmdBuf.Append(tv.cud());       // Up 
    }
    else
    {
        mnetCmdBuf.Append(tv.cuq());       // Down
    }

    // The session is keyed by sendUnit.Address even when the command body carries backupUnit's
    // address. The false flag is passed to SessionInfo unchanged.
    return new SessionInfo(sendUnit.Address, mnetCmdBuf.ToString(), false);

}


#endregion

#endregion

#region 72:応答処理
#region 73:Response AHCSetupFunctionModeSetting_0744
//#744 '-機器機能設定
//AHCSetupFunctionModeSetting	Response	R > I/O	04	E0 FD 04 0744 -- PC-iTv.cpd() 01 --	E0 FE 04 0744 -- PC-iTv.cpd() 000000 偶数&hFF	23 2301 2202

/// <summary>
/// 機器機能設定 応答処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>true:正常終了</returns>
public static bool AHCSetupFunctionModeSettingRes(string rcvCommand)
{
    if (rcvCommand == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);      //受信コマンド解析クラスに文字列を流し込む

    // 所定のコマンドが対象
    if (mnetCmd.HD + mnetCmd.CM != MnetRecieveCommands.AHCSetupFunctionModeSetting)
    {
        return false;
    }

    if (mnetCmd.OP[1] == tv.cud())
    {
        return true;
    }
    else
    {
        return false;
    }
}

#endregion
#endregion

#region 74:Response AHCKishuSetting_0775
//#775 '---------- 自系：スレーブ機器収集設定
//AHCKishuSetting	Response	R > I/O	14	E0 FD 14 0775 00 0106 09 0001222126110F01010101 	E0 FE 14 0775 00 000000 偶数&hFF	偶数&hFF	332 3303
/// <summary>
/// スレーブ機器収集設定受信処理[0x0775]
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool AHCKishuSettingRes(string rcvCommand)
{
    if (rcvCommand == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);      //受信コマンド解析クラスに文字列を流し込む

    // 所定のコマンドが対象
    if (mnetCmd.HD + mnetCmd.CM != MnetRecieveCommands.AHCKishuSetting)
    {
        return false;
    }

    if (mnetCmd.OP[1] == tv.cud())
    {
        return true;
    }
    else
    {
        return false;
    }
}
#endregion

#region 75:Response AHCNameSetting1_0777
//#777 '--- スレーブ機器入出力名称設定 1/4(0x0777) //OC,EC,OS設定
//AHCNameSetting1	Response	R > I/O	22	E0 FD 22 0777 0000 13 13 07000813110800006312200C03050514080B0813110861010199996F00 	E0 FE 22 0777 0000 0000 偶数&hFF	偶数&hFF	ACK 

/// <summary>
/// スレーブ機器入出力名称設定1 受信処理
/// </summary>
/// <param name="rcvCommand">ACTIVEコマンドブロック</param>
/// <returns>true:正常応答</returns>
public static bool AHCNameSetting1Res(string rcvCommand)
{

    if (rcvCommand == null)
    {
        return false;
    }

    //コマンド記述部が存在するかの判定を実施

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);      //受信コマンド解析クラスに文字列を流し込む

    // 所定のコマンドが対象
    if (mnetCmd.HD + mnetCmd.CM != MnetRecieveCommands.AHCNameSetting1)
    {
        return false;
    }

    if (mnetCmd.OP[1] == tv.cud()) //🆗
    {
        return true;
    }
    else
    {
        return false;
    }
}
#endregion

#region 76:Response AHCNameSetting2_0778
//#778 '--- スレーブ機器入出力名称設定 2/4(0x0778)//AI,AO
//AHCNameSetting2	Response	R > I/O	24	E0 FD 24 0778 000000060001143C63021E323A07005A141419 	E0 FE 23 0778 00 0000 偶数&hFF	偶数&hFF	3822/1116
/// <summary>
/// スレーブ機器入出力名称設定2 受信処理
/// </summary>
/// <param name="rcvCommand">ACTIVEコマンドブロック</param>
/// <returns>true:正常応答</returns>
public static bool AHCNameSetting2Res(string rcvCommand)
{

    if (rcvCommand == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);      //受信コマンド解析クラスに文字列を流し込む

    // 所定のコマンドが対象
    if (mnetCmd.HD + mnetCmd.CM != MnetRecieveCommands.AHCNameSetting2)
    {
        return false;
    }

    if (mnetCmd.OP[1] == tv.cud()) //🆗
    {
        return true;
    }
    else
    {
        return false;
    }
}
#endregion

#region 77:Response AHCNameSetting3_0779
//#779 '--- スレーブ機器入出力名称設定 3/4(0x0779)//LO,LCO,SO,TC設定
//AHCNameSetting3	Response	R > I/O	22	E0 FD 22 0779 0000 14 14 16030404000000000000070000105E05021212010E2828281E041002 	E0 FE 22 0779 00 000000 偶数&hFF	偶数&hFF	ACK 

/// <summary>
/// スレーブ機器入出力名称設定3 受信処理
/// </summary>
/// <param name="rcvCommand">ACTIVEコマンドブロック</param>
/// <returns>true:正常応答</returns>
public static bool AHCNameSetting3Res(string rcvCommand)
{

    if (rcvCommand == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);      //受信コマンド解析クラスに文字列を流し込む

    // 所定のコマンドが対象
    if (mnetCmd.HD + mnetCmd.CM != MnetRecieveCommands.AHCNameSetting3)
    {
        return false;
    }

    if (mnetCmd.OP[1] == tv.cud()) //🆗
    {
        return true;
    }
    else
    {
        return false;
    }
}
#endregion

#region 78:Response AHCNameSetting4_077A
//#77A 'スレーブ機器入出力名称設定 4/4(0x077A)//SDC,SDC温度設定
//AHCNameSetting4	Response	R > I/O	23	E0 FD 23 077A 00000A 1414000000 	E0 FE 23 077A 00 000000 偶数&hFF	偶数&hFF	ACK 
/// <summary>
/// スレーブ機器入出力名称設定4 受信処理
/// </summary>
/// <param name="rcvCommand">ACTIVEコマンドブロック</param>
/// <returns>true:正常応答</returns>
public static bool AHCNameSetting4Res(string rcvCommand)
{

    if (rcvCommand == null)
    {
        return false;
    }

    //コマンド記述部が存在するかの判定を実施

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);      //受信コマンド解析クラスに文字列を流し込む

    // 所定のコマンドが対象
    if (mnetCmd.HD + mnetCmd.CM != MnetRecieveCommands.AHCNameSetting4)
    {
        return false;
    }

    if (mnetCmd.OP[1] == tv.cud()) //🆗
    {
        return true;
    }
    else
    {
        return false;
    }
}
#endregion

#region 79:Response AHCRemoteIOChangeSetting_0780
//#780 '---スレーブ機器RemoteIOの入出力監視機能＆設定状態
//AHCRemoteIOChangeSetting	Response	R > I/O	07	E0 FD 07 0780 00 020329 	E0 FE 07 0780 00 000000 	偶数&hFF	ACK 
/// <summary>
/// スレーブ機器Remote I/O入出力監視設定 [0780] 受信処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>true:正常応答</returns>

public static bool AHCRemoteIOChangeSettingRes(string rcvCommand)
{
    if (rcvCommand == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);      //受信コマンド解析クラスに文字列を流し込む

    // 所定のコマンドが対象
    if (mnetCmd.HD + mnetCmd.CM != MnetRecieveCommands.AHCRemoteIOChangeSetting)
    {
        return false;
    }

    if (mnetCmd.OP[1] == tv.cud()) //🆗
    {
        return true;
    }
    else
    {
        return false;
    }
}
#endregion

#region 80:Response AHCRemoteIODetailSetting_0781
//#781 '--- スレーブ機器RemoteIO入出力詳細設定 1/2(0x0781) //OC,EC,OS設定
//AHCRemoteIODetailSetting	Response	R > I/O	22	E0 FD 23 0781 0000060000131F0005 	E0 FE 22 0781 0000 000000 偶数&hFF	偶数&hFF	ACK
/// <summary>
/// スレーブ機器RemoteIO入出力詳細設定 受信処理
/// </summary>
/// <param name="rcvCommand">ACTIVEコマンドブロック</param>
/// <returns>true:正常応答</returns>
public static bool AHCRemoteIODetailSettingRes(string rcvCommand)
{

    if (rcvCommand == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);      //受信コマンド解析クラスに文字列を流し込む

    // 所定のコマンドが対象
    if (mnetCmd.HD + mnetCmd.CM != MnetRecieveCommands.AHCRemoteIODetailSetting)
    {
        return false;
    }

    if (mnetCmd.OP[1] == tv.cud()) //🆗
    {
        return true;
    }
    else
    {
        return false;
    }
}
#endregion

#region 81:Response AHCRemoteIOMonitorModeSetting_077E
//#77E 'スレーブ機器RemoteIOの入出力監視モード設定
//AHCRemoteIOMonitorModeSetting	Response	R > I/O	04	E0 FD 04 077E 00 0110 	E0 FE 04 077E 00 000000 	偶数&hFF	ACT 
/// <summary>
/// スレーブ機器Remote I/O入出力監視モード設定Ack受信処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <param name="isUnitError">機器エラー応答有無</param>
/// <returns>OK 正常応答　NG エラー応答 or 異常応答</returns>
public static bool AHCRemoteIOMonitorModeSettingRes(string rcvCommand, out bool isUnitError)
{
    // isUnitError is cleared first so that it is false on every path that does not see the
    // unit-error status.
    isUnitError = false;
    if (rcvCommand == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);      //受信コマンド解析クラスに文字列を流し込む

    // 所定のコマンドが対象
    if (mnetCmd.HD + mnetCmd.CM != MnetRecieveCommands.AHCRemoteIOMonitorModeSetting)
    {
        return false;
    }

    // When OP(1) carries the unit-error value, isUnitError is set so the caller can tell a device
    // error apart from an unrelated or malformed reply. Both return false.
    if (mnetCmd.OP[1] == tv.cud()) //🆗
    {
        return true;
    }
    else if (mnetCmd.OP[1] == tv.cup())
    {
        isUnitError = true;
    }
    return false;


}
#endregion

#region 82:Response AHCFXPortChange_0785
//#785 'スレーブ機器FX入出力の入出力監視機能＆可能設定切換えの送信処理
//AHCFXPortChange	Response	R > I/O	07	E0 FD 07 0785 00 020D24 	E0 FE 07 0785 00 000000 	偶数&hFF	ACK 
/// <summary>
/// スレーブ機器FX入出力の入出力監視機能＆可能設定切換え 受信処理
/// </summary>
/// <param name="rcvCommand">ACTIVEコマンドブロック</param>
/// <returns>true:正常応答</returns>
public static bool AHCFXPortChangeRes(string rcvCommand)
{

    if (rcvCommand == null)
    {
        return false;
    }
    //コマンド記述部が存在するかの判定を実施

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);      //受信コマンド解析クラスに文字列を流し込む

    // 所定のコマンドが対象
    if (mnetCmd.HD + mnetCmd.CM != MnetRecieveCommands.AHCFXPortChange)
    {
        return false;
    }

    if (mnetCmd.OP[1] == tv.cud()) //🆗
    {
        return true;
    }
    else
    {
        return false;
    }
}
#endregion

#region 83:Response AHCFXDetailSetting_0786
//#786 '---スレーブ機器FX入出力詳細設定 1/2(0x0786) //OC,EC,OS設定
//AHCFXDetailSetting	Response	R > I/O	22	E0 FD 23 0786 	00 0007 0000 1F0004 	E0 FE 22 0786 	00 0000 0000 	偶数&hFF	03B 
/// <summary>
/// スレーブ機器FX入出力詳細設定 受信処理
/// </summary>
/// <param name="rcvCommand">ACTIVEコマンドブロック</param>
/// <returns>true:正常応答</returns>
public static bool AHCFXDetailSettingRes(string rcvCommand)
{

    if (rcvCommand == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);      //受信コマンド解析クラスに文字列を流し込む

    // 所定のコマンドが対象
    if (mnetCmd.HD + mnetCmd.CM != MnetRecieveCommands.AHCFXDetailSetting)
    {
        return false;
    }

    if (mnetCmd.OP[1] == tv.cud()) //🆗
    {
        return true;
    }
    else
    {
        return false;
    }
}
#endregion

#region 84:Response AHCFXRangeSetting_0788
//#788 '---スレーブ機器FX入出力詳細設定 2/2(0x0788) //AI,AO設定
//AHCFXRangeSetting	Response	R > I/O	2	5	E0 FD 23 0788 00 00060001143C630219323A 2800 5A 141420 	E0 FE 22 0788 00 000000 偶数&hFF	偶数&hFF	3822 3923 
/// <summary>
/// スレーブ機器FX入出力詳細設定 受信処理
/// </summary>
/// <param name="rcvCommand">ACTIVEコマンドブロック</param>
/// <returns>true:正常応答</returns>
public static bool AHCFXRangeSettingRes(string rcvCommand)
{

    if (rcvCommand == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);      //受信コマンド解析クラスに文字列を流し込む

    // 所定のコマンドが対象
    if (mnetCmd.HD + mnetCmd.CM != MnetRecieveCommands.AHCFXRangeSetting)
    {
        return false;
    }

    if (mnetCmd.OP[1] == tv.cud()) //🆗
    {
        return true;
    }
    else
    {
        return false;

    }
}
#endregion

#region 85:SetModeTempSettingRes
/// <summary>
/// 運転モード・設定温度設定応答処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool SetModeTempSettingRes(string rcvCmdStr)
{
    // Empty input is rejected here along with null, before the reply is parsed.
    if (string.IsNullOrEmpty(rcvCmdStr))
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    if (mnetCmd.HD + mnetCmd.CM != MnetRecieveCommands.SetModeTempSetRes)
    {
        return false;
    }

    if (mnetCmd.OP[1] != tv.cud())
    {
        return false;
    }

    return true;
}

#endregion

#region 86:SetTempSettingRes
/// <summary>
/// 設定温度設定受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool SetTempSettingRes(string rcvCmdStr)
{
    bool rtnChk = false;

    if (rcvCmdStr == null)
    {
        return rtnChk;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.SetTempSetRes
         && mnetCmd.OP[1] == tv.cud())
    {
        rtnChk = true;
    }

    return rtnChk;
}
#endregion

#region 87:ルーバ・ランプ等設定 DigitalSettingSetRes
/// <summary>
/// ルーバ・ランプ等設定受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <param name="commandNo">REQのコマンド番号</param>
/// <returns>true:正常応答</returns>
public static bool DigitalSettingSetRes(string rcvCmdStr, int commandNo)
{
    bool rtnChk = false;

    if (rcvCmdStr != null && rcvCmdStr.Length > 0)
    {
        MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

        if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.DigitalSettingSetResponse)
        {
            // The command number is formatted the same way as in the request, so that OP(1) echoes
            // it back. OP(1) must match this request and OP(2) must carry the OK status.
            string cmdNumber = string.Format(tv.ece(), commandNo); 
            if (mnetCmd.OP[1] == cmdNumber && mnetCmd.OP[2] == tv.cud())
            {
                rtnChk = true;
            }
        }
        else
        {
            // Unlike the other checks here, a reply of a different type throws instead of
            // returning false. Callers must catch ApplicationException.
            throw new ApplicationException(tv.ejk());
        }
    }
    else
    {
        // A null or empty reply also throws here, rather than being reported as no answer.
        throw new ApplicationException(tv.ejj());
    }

    return rtnChk;
}
#endregion

#region 88:ﾊﾟﾗﾒｰﾀ個設定ACKの受信処理 ParameterSettingSetRes
/// <summary>
/// ﾊﾟﾗﾒｰﾀ個設定ACKの受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>解析結果(OK/NG)</returns>
public static MnetCommandAnalyzerResult ParameterSettingSetRes(string rcvCmdStr)
{
    // The type check and the status check are shared with the other setting replies through
    // AnalizeSetCommandRes.
    return AnalizeSetCommandRes(rcvCmdStr, MnetRecieveCommands.ParameterSettingSetResponse);
}
#endregion

#region 89:環境連系ユニット設計測定レンジ設定応答処理 EnvMcMeasurementRangeSetRes
/// <summary>
/// 環境連系ユニット設計測定レンジ設定応答処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <param name="chNumber">チャンネル番号</param>
/// <returns>Judge</returns>
public static bool EnvMcMeasurementRangeSetRes(string rcvCmdStr, int chNumber)
{
    if (rcvCmdStr == null)
    {
        return false;
    }

    string[] cmdCodes =
    {
        MnetRecieveCommands.EnvMcCh1MeasurementRangeSet, 
        MnetRecieveCommands.EnvMcCh2MeasurementRangeSet
    };

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    // chNumber is 1-based and must be 1 or 2. Any other value falls outside cmdCodes and throws
    // IndexOutOfRangeException rather than returning false.
    if (mnetCmd.HD + mnetCmd.CM == cmdCodes[chNumber - 1] && mnetCmd.OP[1] == tv.cud())
    {
        return true;
    }

    return false;
}
#endregion

#region 90:環境連系ユニットモニタリング上限値設定応答処理 EnvMcUpperAlarmLevelSetRes

/// <summary>
/// 環境連系ユニットモニタリング上限値設定応答処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <param name="chNumber">チャンネル番号</param>
/// <returns>Judge</returns>
public static bool EnvMcUpperAlarmLevelSetRes(string rcvCmdStr, int chNumber)
{
    if (rcvCmdStr == null)
    {
        return false;
    }

    string[] cmdCodes =
    {
        MnetRecieveCommands.EnvMcCh1UpperAlarmLevelSettingSet, 
        MnetRecieveCommands.EnvMcCh2UpperAlarmLevelSettingSet
    };

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    // chNumber must be 1 or 2. Channel 1 maps to cmdCodes[0], and other values throw
    // IndexOutOfRangeException.
    if (mnetCmd.HD + mnetCmd.CM == cmdCodes[chNumber - 1] && mnetCmd.OP[1] == tv.cud())
    {
        return true;
    }

    return false;
}
#endregion

#region 91:環境連系ユニットモニタリング下限値設定応答処理 EnvMcLowerAlarmLevelSetRes
/// <summary>
/// 環境連系ユニットモニタリング下限値設定応答処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <param name="chNumber">チャンネル番号</param>
/// <returns>Judge</returns>
public static bool EnvMcLowerAlarmLevelSetRes(string rcvCmdStr, int chNumber)
{
    if (rcvCmdStr == null)
    {
        return false;
    }

    string[] cmdCodes =
    {
        MnetRecieveCommands.EnvMcCh1LowerAlarmLevelSettingSet, 
        MnetRecieveCommands.EnvMcCh2LowerAlarmLevelSettingSet
    };

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    // chNumber must be 1 or 2. Channel 1 maps to cmdCodes[0], and other values throw
    // IndexOutOfRangeException.
    if (mnetCmd.HD + mnetCmd.CM == cmdCodes[chNumber - 1] && mnetCmd.OP[1] == tv.cud())
    {
        return true;
    }

    return false;
}
#endregion

#region 92:環境連系ユニットインタロック設定応答処理 OldEnvMcInterlockSetRes
/// <summary>
/// 環境連系ユニットインタロック設定応答処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>Judge</returns>
public static bool OldEnvMcInterlockSettingRes(string rcvCmdStr)
{
    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.OldEnvMcInterlockSettingSet && mnetCmd.OP[1] == tv.cud())
    {
        return true;
    }

    return false;
}
#endregion

#region 93:頻度制御レベル設定ACKの受信処理 SoftPowerSaveLevelSettingRes
/// <summary>
/// 頻度制御レベル設定ACKの受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool SoftPowerSaveLevelSettingRes(string rcvCmdStr)
{
    bool rtnChk = false;

    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.SoftPowerSaveLevelSetRes
         && mnetCmd.OP[1] == tv.cud())
    {
        rtnChk = true;
    }

    return rtnChk;
}
#endregion

#region 94:ドライブ制御設定ACKの受信処理 DriveOperationSettingRes
/// <summary>
/// ドライブ制御設定ACKの受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool DriveOperationSettingRes(string rcvCmdStr)
{
    bool rtnChk = false;

    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.DriveOpeSetRes
         && mnetCmd.OP[1] == tv.cud())
    {
        rtnChk = true;
    }

    return rtnChk;
}
#endregion

#region 95:ドライブ制御モード設定ACKの受信処理 DriveModeSettingRes
/// <summary>
/// ドライブ制御モード設定ACKの受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool DriveModeSettingRes(string rcvCmdStr)
{
    bool rtnChk = false;

    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    if ((mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.DriveModeSetRes)
           && mnetCmd.OP[1] == tv.cud())
    {
        rtnChk = true;
    }

    return rtnChk;
}
#endregion

#region 96:W/OUT設置室外送風機設定ACKの受信処理 FanSettingRes
/// <summary>
/// 室外送風機設定ACKの受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool FanSettingRes(string rcvCmdStr)
{
    bool rtnChk = false;

    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.FanSetRes
         && mnetCmd.OP[1] == tv.cud())
    {
        rtnChk = true;
    }

    return rtnChk;
}
#endregion

#region 97:システムショーケースACKの受信処理 CapacitySaveSetRes
/// <summary>
/// システムショーケースACKの受信処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>true:正常応答</returns>
/// <remarks>0003</remarks>
public static bool CapacitySaveSetRes(string rcvCommand)
{
    if (rcvCommand == null)
    {
        return false;
    }

    bool rtnChk = false;

    // The command code and the OK status are matched as one prefix. The OP fields are not parsed,
    // so the status must come right after the code.
    if (rcvCommand.ToUpper().StartsWith(MnetRecieveCommands.CapacitySaveSet + tv.cud()))
    {
        rtnChk = true;
    }
    else
    {
        rtnChk = false;
    }

    return rtnChk;
}
#endregion

#region 98:強制運転モード設定ACKの受信処理 InitailizeModeSetRes
/// <summary>
/// 強制回転モード設定ACKの受信処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>EOcForcedOperationSendErrorResponse</returns>
/// <remarks>0005</remarks>
public static EOcForcedOperationSendErrorResponse InitailizeModeSetRes(string rcvCommand)
{
    //verify : null
    if (string.IsNullOrEmpty(rcvCommand))
    {
        //Response : ErrorResponse
        return EOcForcedOperationSendErrorResponse.InitializeModeNoResponse;  //Response : NoResponse
    }

    //instance:MnetCommand
    MnetCommand mnetCmd = new MnetCommand(rcvCommand);

    //response command
    if (mnetCmd.ToString().StartsWith(MnetRecieveCommands.InitailizeModeSet))
    {
        //response command judge  :  OP : status
        switch (int.Parse(
                    mnetCmd.OP[1],
                    NumberStyles.AllowHexSpecifier))
        {
            // The mapping is the same as for forced rotation: 0 means completed, 0xFF means not
            // supported, and anything else means not completed. A status that is not hex makes
            // int.Parse throw.
            case 0:
                return EOcForcedOperationSendErrorResponse.Completed;  //Response : Complete

            case 0xFF:
                //メンテナンスツール国際化
                //この表示を変更したときは機能コメントのOCForcedOperationSendErrorResponseの表示内容を必ず変更すること
                return EOcForcedOperationSendErrorResponse.InitializeModeNotSupported;  //Response : NotSupported

            default:
                return EOcForcedOperationSendErrorResponse.InitializeModeNotCompleted;  //Response : NotCompleted
        }
    }
    //request command
    else
    {
        // A reply that does not start with the expected command is reported as no response.
        return EOcForcedOperationSendErrorResponse.InitializeModeNoResponse;  //Response : NoResponse
    }
}
#endregion

#region 99:高低差設定ACKの受信処理 HeightDiffSetRes
/// <summary>
/// 高低差設定ACKの受信処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>true:正常応答</returns>
/// <remarks>0007</remarks>
public static bool HeightDiffSetRes(string rcvCommand)
{
    if (rcvCommand == null)
    {
        return false;
    }
    // The command code and the OK status are matched as one prefix, so the status must come right
    // after the code.
    if (rcvCommand.ToUpper().StartsWith(MnetRecieveCommands.HeightDiffSet + tv.cud()))
    {
        return true;
    }
    else
    {
        return false;
    }
}
#endregion

#region 100:着雪防止運転設定ACKの受信処理 PowerSavingStateSetRes
/// <summary>
/// 着雪防止運転設定ACKの受信処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>true:正常応答</returns>
/// <remarks>0008</remarks>
public static bool PowerSavingStateSetRes(string rcvCommand)
{
    if (rcvCommand == null)
    {
        return false;
    }

    // The command code and the OK status are matched as one prefix, so the status must come right
    // after the code.
    if (rcvCommand.ToUpper().StartsWith(MnetRecieveCommands.PowerSavingStateSet + tv.cud()))
    {
        return true;
    }
    else
    {
        return false;
    }
}
#endregion

#region 101:インターロック動作モード設定 InterlockOperationModeRes
/// <summary>
/// インターロック動作モード設定受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool InterlockOperationModeRes(string rcvCmdStr)
{
    bool rtnChk = false;

    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.InterlockOperationModeSet
       && mnetCmd.OP[1] == tv.cud())
    {
        rtnChk = true;
    }

    return rtnChk;
}

#endregion

#region 102:インターロック動作間隔設定 InterlockIntervalRes

/// <summary>
/// インターロック動作間隔設定受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool InterlockIntervalRes(string rcvCmdStr)
{
    bool rtnChk = false;

    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.InterlockIntervalSet
         && mnetCmd.OP[1] == tv.cud())
    {
        rtnChk = true;
    }

    return rtnChk;
}

#endregion

#region 103:インターロック同時動作モード設定 InterlockMNetOperationModeRes
/// <summary>
/// インターロック同時動作設定受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool InterlockMNetOperationRes(string rcvCmdStr)
{
    bool rtnChk = false;

    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.InterlockMNetOperationSet
         && mnetCmd.OP[1] == tv.cud())
    {
        rtnChk = true;
    }

    return rtnChk;
}

#endregion

#region 104:インターロック動作指令 InterlockOperationCmdRes
/// <summary>
/// インターロック動作指令受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:対象コマンド応答</returns>
public static bool InterlockOperationCmdRes(string rcvCmdStr)
{
    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    // Only the command type is checked. Any status in the reply counts as a response.
    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.InterlockOperationCmdSet)
    {
        return true;
    }

    return false;
}

#endregion

#region 105:インターロック故障通知設定 InterlockErrorReportSettingRes
/// <summary>
/// インターロック故障通知設定受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:対象コマンド応答</returns>
public static bool InterlockErrorReportSettingRes(string rcvCmdStr)
{
    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    // Only the command type is checked, so a reply with a non-OK status still returns true.
    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.InterlockErrorReportSettingSet)
    {
        return true;
    }

    return false;
}

#endregion

#region 106:インターロック接点状態操作 InterlockContactOperationRes
/// <summary>
/// インターロック接点操作受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:対象コマンド応答</returns>
public static bool InterlockContactOperationRes(string rcvCmdStr)
{
    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    // Only the command type is checked, so a reply with a non-OK status still returns true.
    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.InterlockContactOperationSet)
    {
        return true;
    }

    return false;
}
#endregion

#region 107:MC設定（計測用アドレス設定 OldMeasMcTimeZoneSetRes
/// <summary>
/// MC設定（計測用アドレス設定応答処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>Judge</returns>
public static bool OldMeasMcTimeZoneSettingRes(string rcvCmdStr)
{
    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    //コマンド対象？
    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.OldMeasMcTimeZoneSettingSet)
    {
        //OP():メッセージ記述部ステータス：ACK有無判定
        //ACKがあれば🆗
        if (mnetCmd.OP[1] == tv.cud())
        {
            return true;
        }
        else
        {//ACKがなければ🆖
            return false;
        }
    }
    else
    {
        return false;
    }
}
#endregion

#region 108:MC設定（MC IO分類 OldMcIOClassificationRes
/// <summary>
/// MC設定（MC IO分類 応答処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>Judge</returns>
public static bool OldMcIOClassificationRes(string rcvCmdStr)
{
    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    // コマンド対象？
    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.OldMcIOClassificationSet)
    {
        // OP() メッセージ記述部ステータス：ACK有無判定
        // ACKがあれば🆗
        if (mnetCmd.OP[1] == tv.cud())
        {
            return true;
        }
        else
        {
            return false;  // ACKがなければ🆖
        }
    }
    else
    {
        return false;
    }
}
#endregion

#region 109:インターロック動作モード設定 InterlockRunModeRes
/// <summary>
/// インターロック動作モード設定受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool InterlockRunModeRes(string rcvCmdStr)
{
    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    // This uses the same reply code and test as InterlockOperationModeRes.
    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.InterlockOperationModeSet
       && mnetCmd.OP[1] == tv.cud())
    {
        return true;
    }

    return false;
}
#endregion

#region 110:警報表示設定 ErrorReportSettingRes
/// <summary>
/// インターロック故障通知設定受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>true:正常応答</returns>
public static bool ErrorReportSettingRes(string rcvCmdStr)
{
    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    // The reply code is the same as for InterlockErrorReportSettingRes, but this check also
    // requires the OK status.
    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.InterlockErrorReportSettingSet
         && mnetCmd.OP[1] == tv.cud())
    {
        return true;
    }

    return false;
}
#endregion

#region 111:空調機インターロック制御設定（情報要求送信処理 AirInterlockingDeviceControlRes
/// <summary>
/// 空調機インターロック制御設定（情報要求送信処理 応答処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>Judge</returns>
public static bool AirInterlockingDeviceControlRes(string rcvCmdStr)
{
    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    //コマンド対象？
    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.AirInterlockingDeviceControl)
    {
        return true;
    }
    else
    {
        return false;
    }
}
#endregion

#region 運転禁止要求応答処理 OperationProhibitionReqRes
/// <summary>
/// 運転禁止要求応答処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>Judge</returns>
public static bool OperationProhibitionReqRes(string rcvCommand)
{
    if (rcvCommand == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCommand.ToUpper());

    //コマンド対象？
    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.OperationProhibition)
    {
        //ACKがあれば🆗
        if (mnetCmd.OP[1] == tv.cud())
        {
            return true;
        }
        return false;
    }

    return false;
}
#endregion

#region 112:空調機インターロック制御設定（制御要求送信処理 OldDcOnsiteAdjusetmentRes
/// <summary>
/// 空調機インターロック制御設定（制御要求送信）受信処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <param name="controlReturn">
/// なし：－
/// Complete:制御完了
/// NoSupport：制対象PNC 上記以外
/// </param>
/// <returns>Judge</returns>
public static bool AirInterlockingDeviceControlRes(string rcvCmdStr, out OldDCOnsiteAdjusetmentModel.ReturnKind controlReturn)
{
    // controlReturn is set first so it holds None on every early exit, including a null input.
    controlReturn = OldDCOnsiteAdjusetmentModel.ReturnKind.None;

    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    //コマンド対象？
    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.AirInterlockingDeviceControl)
    {
        //OP() メッセージ記述部ステータス：ACK有無判定
        //ACKがあれば🆗
        string status = mnetCmd.OP[1];
        if (status == tv.cud())
        {
            //制御完了
            controlReturn = OldDCOnsiteAdjusetmentModel.ReturnKind.Complete;
        }
        else if (status == tv.dae())
        {
            //制御不可
            controlReturn = OldDCOnsiteAdjusetmentModel.ReturnKind.CanNot;
        }
        else
        {
            // A status that matches neither known value still counts as a reply, but with no
            // outcome.
            controlReturn = OldDCOnsiteAdjusetmentModel.ReturnKind.None;
        }
        // The result is true for any reply of this command type, whatever its status. Callers must
        // look at controlReturn to learn whether the control completed or was refused.
        return true;
    }
    else
    {
        return false;
    }
}
#endregion

#region 113:DOASインターロック切替 DOASInterlockControlSetRes
/// <summary>
/// DOASインターロック切替受信処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>[Boolean]true:OK/false:NG</returns>
public static bool DOASInterlockControlSetRes(string rcvCommand)
{
    if (string.IsNullOrEmpty(rcvCommand))
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);

    if (!mnetCmd.ToString().StartsWith(MnetRecieveCommands.DOASInterlockControlSetRes))
    {
        return false;
    }
    // OP(1) is read as hex, so both "00" and "0" count as success. A status that is not hex makes
    // int.Parse throw a FormatException instead of returning false.
    return
        (int.Parse(mnetCmd.OP[1], NumberStyles.AllowHexSpecifier)
        == 0);
}
#endregion

#region 114:運転禁止操作AC設定
/// <summary>
/// 運転禁止設定受信処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>MnetCommandAnalyzerResult：解析結果(OK/NG)</returns>
public static MnetCommandAnalyzerResult OperationProhibitionSettingRes(string rcvCommand)
{
    //本コマンドが受信コマンドの有無チェック
    if (string.IsNullOrEmpty(rcvCommand))
    {
        return MnetCommandAnalyzerResult.NG_NoAnswer;  //ベリファイ:ACTIVEコマンドブロックの有無。
    }

    //本コマンドが受信コマンドの有無チェック
    MnetCommand mnetCmd = new MnetCommand(rcvCommand);
    if (!mnetCmd.ToString().StartsWith(MnetRecieveCommands.OperationProhibitionSetRes))
    {
        return MnetCommandAnalyzerResult.NG_NoAnswer;  //ベリファイ:コマンド記述部の有無
    }

    // Any nonzero hex status is a bad answer. A status that is not hex throws instead of giving a
    // result.
    if (int.Parse(mnetCmd.OP[1],NumberStyles.AllowHexSpecifier)!= 0)
    {
        return MnetCommandAnalyzerResult.NG_BadAnswer;
    }
    return MnetCommandAnalyzerResult.OK;
}

#endregion

//#660 '----- （延長再起動要求送信処理の応答）
#region 115:Response RebootCommandRes
/// <summary>
/// 延長再起動要求送信応答処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <param name="canReboot">Judge</param>
/// <returns>Boolean</returns>
public static bool RebootCommandRes(string rcvCommand, out bool canReboot)
{
    //初期化
    canReboot = false;

    //受信コマンド判定
    if (string.IsNullOrEmpty(rcvCommand))
    {
        return false;
    }

    //対象外判定
    if (!rcvCommand.StartsWith(MnetRecieveCommands.RebootCommandRes))
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCommand);
    // canReboot is true only when OP(1) reads as hex zero. The return value only says that a reply
    // of the right type arrived, so a false canReboot can still come with a true result.
    canReboot = 0== mnetCmd.OP.AsHex(1);
    return true;
}

#endregion

#region 116:Response OldBcLevControlRes
/// <summary>
/// ルーバ・ランプ等設定（BCプレートファンレベル設定ACKの受信処理
/// </summary>
/// <param name="rcvCommand">ACTIVEコマンドブロック</param>
/// <returns>true:正常応答</returns>
public static bool BcLevControlRes(string rcvCommand)
{
    bool rtnChk = false;     //判定初期化
    if (rcvCommand != null)  //受信コマンド判定
    {
        MnetCommand mnetCmd = new MnetCommand(rcvCommand.ToUpper()); //受信コマンド解析

        // The status must be non-empty and not the unsupported marker. It must also be numerically
        // zero once prefixed for Conversion.Val, which reads the prefixed text as a number and
        // yields 0 for text it cannot parse.
        if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.BcLevSet //コマンド対象？
           && mnetCmd.OP[1] != "" && mnetCmd.OP[1] != tv.cup()    //OP[1]:有効？ 🅿️=未対応=「0」
           && (int)Conversion.Val(tv.cue() + mnetCmd.OP[1]) == 0)
        {
            rtnChk = true;
        }
    }
    return rtnChk;
}
#endregion

#region 117:OldGeneralControl_BcSVMControlRes
/// <summary>
/// 全体制御設定2 2(0x3C08再送) 受信処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>true:正常応答</returns>
/// <remarks>OS_消音モード設定2/ EndlessSearch=EndlessSearch=Mnet_GeneralControl_RCR  </remarks>
public static bool GeneralControl_BcSVMControlRes(string rcvCommand)
{
    bool rtnChk = false;     //判定初期化
    if (rcvCommand != null)  //受信コマンド判定
    {
        MnetCommand mnetCmd = new MnetCommand(rcvCommand.ToUpper()); //受信コマンド解析

        // This is the same test as the fan-level reply, but the status sits in OP(3) rather than
        // OP(1). An empty or unsupported OP(3) is rejected before the numeric check, so it cannot
        // count as zero.
        if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.BcSvSet //コマンド対象？
           && mnetCmd.OP[3] != "" && mnetCmd.OP[3] != tv.cup()    //OP[3]:有効？ 🅿️=未対応=「0」
           && (int)Conversion.Val(tv.cue() + mnetCmd.OP[3]) == 0)
        {
            rtnChk = true;
        }
    }
    return rtnChk;

}
#endregion

#region 118:#0867 コンプ周波数状態設定におけるResponseの判定処理 CompFrequencyStatusSetRes
/// <summary>
/// OldCompFrequencyStatusSetRes
/// </summary>
/// <param name="rcvCommand">RecieveData</param>
/// <returns>解析結果(OK/NG)</returns>
[SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "<Pending>")]
public static MnetCommandAnalyzerResult CompFrequencyStatusSetRes(string rcvCommand)
{
    if (string.IsNullOrEmpty(rcvCommand))
    {
        return MnetCommandAnalyzerResult.NG_NoAnswer; //ベリファイ:ACTIVEコマンドブロックの有無。
    }

    var commandCode = new MnetCommand(rcvCommand);
    //ベリファイ:ステータス=OK。At RtnChk

    return commandCode.OP[1] == tv.cud()
        ? MnetCommandAnalyzerResult.OK   // Response:🆗
        : MnetCommandAnalyzerResult.NG_BadAnswer; // Response:🆖
}
#endregion

#region 119:ルーバ・ランプ等設定 (OCｺﾝﾌﾟﾚｯｻ周波数設定ACKの受信処理)
/// <summary>
/// (ルーバ・ランプ等設定 (OCｺﾝﾌﾟﾚｯｻ周波数設定ACKの受信処理)
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>解析結果(OK/NG)</returns>
[SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "<Pending>")]
public static MnetCommandAnalyzerResult OcLevSetRes(string rcvCommand)
{
    if (string.IsNullOrEmpty(rcvCommand))
    {
        return MnetCommandAnalyzerResult.NG_NoAnswer; //ベリファイ:ACTIVEコマンドブロックの有無。
    }
    var commandCode = new MnetCommand(rcvCommand);
    //ベリファイ:コマンド記述部の有無
    if (!commandCode.ToString().StartsWith(MnetRecieveCommands.OcLevSet))
    {
        return MnetCommandAnalyzerResult.NG_NoAnswer;  //コマンド記述部が無ければ、メッセージ無しとして処理
    }
    //ベリファイ:ステータス=OK。At RtnChk  
    return commandCode.OP[1] == tv.cud()
        ? MnetCommandAnalyzerResult.OK
        : MnetCommandAnalyzerResult.NG_BadAnswer;
}
#endregion

#region 120:ルーバ・ランプ等設定 (ICファンレベル設定ACKの受信処理)
/// <summary>
/// ルーバ・ランプ等設定 (ICファンレベル設定ACKの受信処理)
/// </summary>
/// <param name="rcvCommand">ACTIVEコマンドブロック</param>
/// <returns>true:正常応答</returns>
public static bool IcLevControlRes(string rcvCommand)
{
    if (rcvCommand == null)
    {
        return false;
    }

    bool rtnChk = false;

    // The command code and the OK status are matched as one prefix, so the status must come right
    // after the code.
    if (rcvCommand.ToUpper().StartsWith(MnetRecieveCommands.IcLevSet + tv.cud()))
    {
        rtnChk = true;
    }
    else
    {
        rtnChk = false;
    }

    return rtnChk;
}
#endregion

#region 121:OC運転制御情報応答処理 OldOcOperationControlRes
/// <summary>
/// OC運転制御情報応答処理
/// </summary>
/// <param name="rcvCmdStr">受信コマンド</param>
/// <returns>Judge</returns>
public static bool OcOperationControlRes(string rcvCmdStr)
{
    if (rcvCmdStr == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

    //コマンド対象？
    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.OcOperationControl)
    {
        return true;
    }

    return false;
}
#endregion

#region 122:DC出力操作要求ACKの受信処理
/// <summary>
/// DC出力操作要求ACKの受信処理
/// </summary>
/// <param name="rcvCommand">受信コマンド</param>
/// <returns>[True]:OK/[false]NG</returns>
public static bool DcOutputOperationReqRes(string rcvCommand)
{
    if (rcvCommand == null)
    {
        return false;
    }

    MnetCommand mnetCmd = new MnetCommand(rcvCommand.ToUpper());

    if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.DcOutputOperation)
    {
        if (mnetCmd.OP[1] == tv.cud())
        {
            return true;
        }
        return false;
    }

    return false;
}
#endregion
}
}
