/*
 * Builds and sends BC commands that fix or release SV and LEV outputs on a unit, and reads their
 * state back. Each public operation puts one command into a CommandSet and sends it with
 * MonManager.MultiPolling on the shared MainteToolNetLibrary. It then parses the first response
 * string of each returned entry by fixed 1-based character positions using Strings.Mid.
 * CreateSvSendCommand and the private BitString helpers turn the model's flag and value arrays
 * into hexadecimal bit fields. ReleseAll sends one SV release and then one LEV release per saved
 * LEV value.
 */
using System;
using System.Collections.Generic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

using Microsoft.VisualBasic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// BCアドレスに対しての駆動操作を行うﾓﾃﾞﾙクラス
    /// </summary>
    public class DriveOperationBc
    {
        private MainteToolNetLibrary _mtNetPack;    // 保守ツール用通信パック
        /// <summary>
        /// Bit counts for the ABC block (16) and the M block (5). They bound the loops below and
        /// must agree with the array lengths in DriveOperationBcSvModel.
        /// </summary>
        private const int SV_MAX = 16;              // BCのSVの最大
        private const int SVM_MAX = 5;              // BCのSVMの最大

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">保守ツール用パック</param>
        public DriveOperationBc(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// BC-SV設定
        /// </summary>
        /// <param name="drvOperateBcSvSend">送信するBC-SVデータ</param>
        /// <param name="svmFilter">解除対象として残すSVMのビット</param>
        /// <returns>操作の成否</returns>
        public bool SendSv(DriveOperationBcSvModel drvOperateBcSvSend, int svmFilter)
        {
            bool ret = false;

            int iAddress = drvOperateBcSvSend.ToAddress;

            // 送信文字列を作る
            string sv = CreateSvSendCommand(drvOperateBcSvSend, svmFilter);

            // 送信コマンドセット作成
            CommandSet sendcmdSet = new CommandSet();
            // The payload built above embeds the model code from UnitAttributeInfo for this
            // address, so the address needs attribute information there.
            sendcmdSet.Add(MnetCommandsGenerator.BcSvSet(iAddress, sv));

            // 通信送信
            CommandSet res = _mtNetPack.MonManager.MultiPolling(sendcmdSet);

            // 返事を持ってくる
            for (int i = 0; i < res.Count; i++)
            {
                // ret is overwritten for every returned entry, so the result reflects the last
                // one. If no entries come back at all, the method returns false.
                List<string> Response = new List<string>();
                Response.Clear();
                for (int j = 0; j < res[i].ResponseCommands.Count; j++)
                {
                    Response.Add(res[i].ResponseCommands[j]);
                }
                if (Response.Count > 0)
                {
                    if (Response[0] != null && Response[0].Length > 0)
                    {
                        // Characters 5 and 6 (Mid is 1-based) hold the reply code.
                        // MnetCommand.cElement there counts as rejection and any other code as
                        // success; an empty or null first response counts as failure.
                        if (Strings.Mid(Response[0], 5, 2) == MnetCommand.cElement)
                        {
                            ret = false;
                        }
                        else
                        {
                            ret = true;
                        }
                    }
                    else
                    {
                        ret = false;
                    }

                }
                else
                {
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// BC-SV取得
        /// </summary>
        /// <param name="drvOperateBcSvMonitor">取得したデータ</param>
        /// <returns></returns>
        public DriveOperationBcSvModel MonitorSv(DriveOperationBcSvModel drvOperateBcSvMonitor)
        {
            int iAddress = drvOperateBcSvMonitor.ToAddress;

            // 送信コマンドセット作成
            CommandSet sendcmdSet = new CommandSet();
            sendcmdSet.RequestID = "";
            // The request carries the unit's model code, taken from UnitAttributeInfo for the
            // address.
            sendcmdSet.Add(MnetCommandsGenerator.BcSvMonReq(iAddress, _mtNetPack.UnitAttributeInfo[iAddress].KisyuCode));

            // 通信送信
            CommandSet res = _mtNetPack.MonManager.MultiPolling(sendcmdSet);

            // A fresh model is filled from the reply, and the passed-in model supplies only the
            // address. If no entry comes back, the result keeps its defaults, including
            // IsMonitorSuccsess false.
            DriveOperationBcSvModel list = new DriveOperationBcSvModel();

            // 返事を持ってくる
            for (int i = 0; i < res.Count; i++)
            {
                list.ToAddress = res[i].SendAddress;
                List<string> Response = new List<string>();
                Response.Clear();
                for (int j = 0; j < res[i].ResponseCommands.Count; j++)
                {
                    Response.Add(res[i].ResponseCommands[j]);
                }
                // The last field read below ends at character 30, so shorter replies are marked as
                // a failed monitor instead of being parsed.
                if (Response.Count > 0 && Response[0].Length >= 30)
                {
                    string DataKindTmp = Strings.Mid(Response[0], 9, 2);      // データ種別(A、B、C、Md11～4の情報) 
                    string ABCMonitorTmp = Strings.Mid(Response[0], 11, 4);   // A/B/CSV監視
                    string MMonitorTmp = Strings.Mid(Response[0], 15, 2);     // M01～05SV監視
                    string A_MonitorTmp = Strings.Mid(Response[0], 17, 4);    // ASV ON/OFF監視
                    string B_MonitorTmp = Strings.Mid(Response[0], 21, 4);    // BSV ON/OFF監視
                    string C_MonitorTmp = Strings.Mid(Response[0], 25, 4);    // CSV ON/OFF監視
                    string M_MonitorTmp = Strings.Mid(Response[0], 29, 2);    // M01～M05SV ON/OFF監視

                    // ABCコードのSVのフラグと値を作成
                    for (int bit = 0; bit < SV_MAX; bit++)
                    {
                        // When the data kind equals MnetCommand.cElement, every ABC flag is
                        // reported UnFix whatever the mask says; otherwise bit n of the mask
                        // decides flag n. The on/off values are taken from their masks in either
                        // case.
                        if (DataKindTmp == MnetCommand.cElement)
                        {
                            list.svABCFlag[bit] = DriveOperationBcSvModel.Flag.UnFix;
                        }
                        else if (((int)Conversion.Val(MnetCommand.cVal + ABCMonitorTmp) & (1 << bit)) != 0)
                        {
                            list.svABCFlag[bit] = DriveOperationBcSvModel.Flag.Fixed;
                        }
                        else
                        {
                            list.svABCFlag[bit] = DriveOperationBcSvModel.Flag.UnFix;
                        }

                        // Each field is prefixed with MnetCommand.cVal before Conversion.Val
                        // converts it. Bit n of the number gives element n, so bit 0 maps to index
                        // 0.
                        if (((int)Conversion.Val(MnetCommand.cVal + A_MonitorTmp) & (1 << bit)) != 0)
                        {
                            list.svAValue[bit] = DriveOperationBcSvModel.SvValue.ON;
                        }
                        else
                        {
                            list.svAValue[bit] = DriveOperationBcSvModel.SvValue.OFF;
                        }

                        if (((int)Conversion.Val(MnetCommand.cVal + B_MonitorTmp) & (1 << bit)) != 0)
                        {
                            list.svBValue[bit] = DriveOperationBcSvModel.SvValue.ON;
                        }
                        else
                        {
                            list.svBValue[bit] = DriveOperationBcSvModel.SvValue.OFF;
                        }

                        if (((int)Conversion.Val(MnetCommand.cVal + C_MonitorTmp) & (1 << bit)) != 0)
                        {
                            list.svCValue[bit] = DriveOperationBcSvModel.SvValue.ON;
                        }
                        else
                        {
                            list.svCValue[bit] = DriveOperationBcSvModel.SvValue.OFF;
                        }
                    }

                    // MCodeのフラグと値を作成
                    for (int bit = 0; bit < SVM_MAX; bit++)
                    {
                        // The M block follows the same rules over 5 bits, reading its
                        // two-character fields.
                        if (DataKindTmp == MnetCommand.cElement)
                        {
                            list.svMFlag[bit] = DriveOperationBcSvModel.Flag.UnFix;
                        }
                        else if (((int)Conversion.Val(MnetCommand.cVal + MMonitorTmp) & (1 << bit)) != 0)
                        {
                            list.svMFlag[bit] = DriveOperationBcSvModel.Flag.Fixed;
                        }
                        else
                        {
                            list.svMFlag[bit] = DriveOperationBcSvModel.Flag.UnFix;
                        }

                        if (((int)Conversion.Val(MnetCommand.cVal + M_MonitorTmp) & (1 << bit)) != 0)
                        {
                            list.svMValue[bit] = DriveOperationBcSvModel.SvValue.ON;
                        }
                        else
                        {
                            list.svMValue[bit] = DriveOperationBcSvModel.SvValue.OFF;
                        }
                    }

                    // 監視成功の結果を格納
                    list.IsMonitorSuccsess = true;

                }
                else
                {
                    // With several entries, each one overwrites the address and success flag, so
                    // the last entry decides them.
                    list.IsMonitorSuccsess = false;
                }
            }

            return list;
        }

        /// <summary>
        /// BC-LEV設定
        /// </summary>
        /// <param name="drvOperateBcLevSend">書き込むBC-LEVデータ</param>
        /// <returns>操作の成否</returns>
        public bool SendLev(DriveOperationBcLevModel drvOperateBcLevSend)
        {
            bool ret = false;

            int iAddress = drvOperateBcLevSend.ToAddress;

            // 送信文字列を作る
            string sLevNoFinal = drvOperateBcLevSend.LevNo.ToString(MnetCommand.cDoReqNum);
            string sLevNoAndMentenanceUseClassifySign = MnetCommand.cDoReqNum;
            string sLevStepFinal = drvOperateBcLevSend.LevStep.ToString(MnetCommand.cFmt4);
            string sLevFlagFinal;
            if (drvOperateBcLevSend.LevFlag == DriveOperationBcLevModel.Flag.Fixed)
            {
                sLevFlagFinal = MnetCommand.cFlgOn;
            }
            else
            {
                sLevFlagFinal = MnetCommand.cFlgOff;
            }

            // The payload joins four parts in order: the LEV number formatted with cDoReqNum, the
            // cDoReqNum string itself, the step in cFmt4 format, and the on/off flag.
            string dt = sLevNoFinal + sLevNoAndMentenanceUseClassifySign + sLevStepFinal + sLevFlagFinal;

            // 送信コマンドセット作成
            CommandSet sendcmdSet = new CommandSet();
            sendcmdSet.Add(MnetCommandsGenerator.BcLevSet(iAddress, dt));

            // 通信送信
            CommandSet res = _mtNetPack.MonManager.MultiPolling(sendcmdSet);

            // 返事を持ってくる
            for (int i = 0; i < res.Count; i++)
            {
                List<string> Response = new List<string>();
                Response.Clear();
                for (int j = 0; j < res[i].ResponseCommands.Count; j++)
                {
                    Response.Add(res[i].ResponseCommands[j]);
                }
                if (Response.Count > 0)
                {
                    // Unlike SendSv, success here requires characters 5–6 of the reply to equal
                    // MnetCommand.cDoReqNum. Any other code, or no response, gives false, and as
                    // there the last entry decides.
                    if (Strings.Mid(Response[0], 5, 2) == MnetCommand.cDoReqNum)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }

                }
                else
                {
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// BC-LEV取得
        /// </summary>
        /// <param name="drvOperateBcLevMonitor">取得したBC-LEVデータ</param>
        /// <returns></returns>
        public DriveOperationBcLevModel MonitorLev(DriveOperationBcLevModel drvOperateBcLevMonitor)
        {
            // 送信コマンドセット作成
            CommandSet sendcmdSet = new CommandSet();
            sendcmdSet.RequestID = "";
            // Only the address and LevNo of the passed model are used to build the request.
            sendcmdSet.Add(MnetCommandsGenerator.BcLevMonReq(drvOperateBcLevMonitor.ToAddress, drvOperateBcLevMonitor.LevNo));

            // 通信送信
            CommandSet res = _mtNetPack.MonManager.MultiPolling(sendcmdSet);
            DriveOperationBcLevModel list = new DriveOperationBcLevModel();

            // 返事を持ってくる
            for (int i = 0; i < res.Count; i++)
            {
                list.ToAddress = res[i].SendAddress;
                List<string> Response = new List<string>();
                Response.Clear();
                for (int j = 0; j < res[i].ResponseCommands.Count; j++)
                {
                    Response.Add(res[i].ResponseCommands[j]);
                }
                // Fields are read up to character 14, hence the length check: LEV number at 5–6,
                // step at 9–12 and flag at 13–14.
                if (Response.Count > 0 && Response[0].Length >= 14)
                {
                    list.LevNo = (int)Conversion.Val(MnetCommand.cVal + Strings.Mid(Response[0], 5, 2));

                    // IsValid records whether the reply echoes the requested LEV number. A
                    // mismatch still fills the other fields and sets IsMonitorSuccess.
                    if (list.LevNo == drvOperateBcLevMonitor.LevNo)
                    {
                        list.IsValid = true; // 正常な値
                    }
                    else
                    {
                        list.IsValid = false; // 不正な値
                    }

                    // The step is converted with Conversion.Val directly, without the cVal prefix
                    // used for the LEV number.
                    list.LevStep = (int)Conversion.Val(Strings.Mid(Response[0], 9, 4));
                    // A flag field equal to cDoReqNum means Fixed; anything else means UnFix.
                    if (Strings.Mid(Response[0], 13, 2) == MnetCommand.cDoReqNum)
                    {
                        list.LevFlag = DriveOperationBcLevModel.Flag.Fixed;
                    }
                    else
                    {
                        list.LevFlag = DriveOperationBcLevModel.Flag.UnFix;
                    }

                    list.IsMonitorSuccess = true;
                }
                else
                {
                    list.IsMonitorSuccess = false;
                }
            }

            return list;
        }

        /// <summary>
        /// SV送信用文字列作成メソッド
        /// </summary>
        /// <param name="svSetting"></param>
        /// <param name="svmFilter"></param>
        /// <returns></returns>
        public string CreateSvSendCommand(DriveOperationBcSvModel svSetting, int svmFilter)
        {
            string svStr = "";
            // Layout: two-character model code, the character '0' (ChrW(48)), the send flag, the
            // ABC fixed mask, the M fixed mask, then the A, B, C and M on/off masks.
            svStr = _mtNetPack.UnitAttributeInfo[svSetting.ToAddress].KisyuCode.ToString(MnetCommand.cFmt2); // 機種コード
            svStr += Strings.ChrW(48);                                                  // 仕向コード

            // フラグを意味する文字列
            if (svSetting.svSendFlag == DriveOperationBcSvModel.Flag.Fixed)
            {
                svStr += MnetCommand.cFlgOn;
            }
            else
            {
                svStr += MnetCommand.cFlgOff;
            }

            // 機種依存情報
            svStr += BitStringFromFlagSvArray(svSetting.svABCFlag, svSetting.svSendFlag);                       // ABCSVSET/CLEAR
            // svmFilter affects only this M block, and only when the send flag is not Fixed.
            svStr += BitStringFromFlagSvArray(svSetting.svMFlag, svSetting.svSendFlag, svmFilter);              // MCodeSET/CLEAR（[1, 2, 4, 8, 16]）
            svStr += BitStringFromValueSvArray(svSetting.svAValue);                                             // ASVON/OFF
            svStr += BitStringFromValueSvArrayOrigihn(svSetting.svBValue);                                      // BSVON/OFF
            svStr += BitStringFromValueSvArrayOrigihn2(svSetting.svCValue);                                     // CSVON/OFF
            // The M on/off field is cut to two characters like the M fixed mask, while the ABC
            // fields keep their full formatted width.
            svStr += BitStringFromValueSvArrayOrigihn5(svSetting.svMValue);                                     // M01-05SVON/OFF

            return svStr;
        }

        /// <summary>
        /// 解除リクエスト対象機をすべてリリースする
        /// </summary>
        /// <param name="bcUnit">リリース対象機モデル</param>
        public void ReleseAll(DriveOperationBcRestoreUnit bcUnit)
        {
            // SVすべてリリース
            DriveOperationBcSvModel releseSv = new DriveOperationBcSvModel();
            // All flags are UnFix with the send flag UnFix, so the ABC block becomes the full mask
            // and every SV is released. The filter of 0x1f sends every M bit as well.
            releseSv.ToAddress = bcUnit.Address;
            for (int i = 0; i < releseSv.svABCFlag.Length; i++)
            {
                releseSv.svABCFlag[i] = DriveOperationBcSvModel.Flag.UnFix;
            }
            for (int i = 0; i < releseSv.svMFlag.Length; i++)
            {
                releseSv.svMFlag[i] = DriveOperationBcSvModel.Flag.UnFix;
            }
            releseSv.svSendFlag = DriveOperationBcSvModel.Flag.UnFix;
            this.SendSv(releseSv, 0x1f);

            // LEVすべてリリース
            for (int i = 0; i < bcUnit.LevValues.Length; i++)
            {
                // One release is sent per saved value, with index i mapping to LEV i + 1. The
                // results of SendSv and SendLev are ignored, so a failed release does not stop the
                // remaining ones.
                DriveOperationBcLevModel releseLev = new DriveOperationBcLevModel();
                releseLev.ToAddress = bcUnit.Address;
                releseLev.LevNo = i + 1;
                releseLev.LevStep = bcUnit.LevValues[i]; // 値は入ってくる前の値を入れてあげないと
                releseLev.LevFlag = DriveOperationBcLevModel.Flag.UnFix;
                this.SendLev(releseLev);
            }
        }

        /// <summary>
        /// A,B,C　SV送信用文字列作成メソッド
        /// </summary>
        /// <param name="a">SVデータ</param>
        private string BitStringFromValueSvArray(DriveOperationBcSvModel.SvValue[] a)
        {
            // The A, B and C wrappers all delegate with SV_MAX, so they encode their arrays
            // identically.
            return BitStringFromValueSvArray(a, SV_MAX);
        }

        /// <summary>
        /// A,B,C　SV送信用文字列作成メソッド
        /// </summary>
        /// <param name="a">SVデータ</param>
        private string BitStringFromValueSvArrayOrigihn(DriveOperationBcSvModel.SvValue[] a)
        {
            return BitStringFromValueSvArray(a, SV_MAX);
        }

        /// <summary>
        /// A,B,C　SV送信用文字列作成メソッド
        /// </summary>
        /// <param name="a">SVデータ</param>
        private string BitStringFromValueSvArrayOrigihn2(DriveOperationBcSvModel.SvValue[] a)
        {
            return BitStringFromValueSvArray(a, SV_MAX);
        }

        /// <summary>
        /// M SV送信用文字列作成メソッド
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private string BitStringFromValueSvArrayOrigihn5(DriveOperationBcSvModel.SvValue[] a)
        {
            // SV_MAXではなくSVM_MAXで送信データを作ることに注意
            string ans = BitStringFromValueSvArray(a, SVM_MAX);
            // 送信するのは下位2桁のみ
            ans = ans.Substring(2, 2);

            return ans;
        }
        
        /// <summary>
        /// SVデータの値（ON、OFF）を送信用文字列に変換し送信用文字列を作成する
        /// </summary>
        /// <returns></returns>
        private string BitStringFromValueSvArray(DriveOperationBcSvModel.SvValue[] a, int n)
        {
            string ansString = "";

            // Each element is inserted at the front, so element i ends up i places from the right
            // and becomes bit i when parsed in base 2. n must not exceed the array length.
            for (int i = 0; i < n; i++)
            {
                if (a[i] == DriveOperationBcSvModel.SvValue.ON)
                {
                    ansString = ansString.Insert(0, MnetCommand.cFlgSeparatedOn);
                }
                else
                {
                    ansString = ansString.Insert(0, MnetCommand.cFlgSeparatedOff);
                }
            }
            // The binary string is parsed as base 2 and rewritten with MnetCommand.cFmt4X.
            ansString = String.Format(MnetCommand.cFmt4X, Convert.ToInt32(ansString, 2));

            return ansString;
        }

        /// <summary>
        /// SVデータのフラグ（Fix,unFix）を送信用文字列に変換し送信用文字列を作成する
        /// </summary>
        /// <param name="a">SVデータ</param>
        /// <param name="b">送信フラグのon/off</param>
        /// <returns></returns>
        private string BitStringFromFlagSvArray(DriveOperationBcSvModel.Flag[] a, DriveOperationBcSvModel.Flag b)
        {
            string ansString = BitStringFromFlagSvArray(a, SV_MAX);

            if (b != DriveOperationBcSvModel.Flag.Fixed)
            {
                // When the send flag is not Fixed, the fixed mask is replaced by MnetCommand.cAll
                // minus that mask. Both are parsed with radix SV_MAX, which is 16, so they are
                // read as hexadecimal.
                ansString = String.Format(MnetCommand.cFmt4X, Convert.ToInt32(MnetCommand.cAll, SV_MAX) - Convert.ToInt32(ansString, SV_MAX));
            } 

            return ansString;
        }

        /// <summary>
        /// SVデータのフラグ（Fix,unFix）を送信用文字列に変換し送信用文字列を作成する
        /// </summary>
        /// <param name="a">SVデータ</param>
        /// <param name="b">送信フラグのon/off</param>
        /// <remarks>解除するフラグの場合は元データを０、ターゲットデータを１にして対象データを送信する必要がある</remarks>
        private string BitStringFromFlagSvArray(DriveOperationBcSvModel.Flag[] a, DriveOperationBcSvModel.Flag b, int svmFilter)
        {
            // The M flags are encoded over SVM_MAX bits, and only the characters from index 2
            // onward are kept.
            string ansString = BitStringFromFlagSvArray(a, SVM_MAX).Substring(2, 2);

            if (b != DriveOperationBcSvModel.Flag.Fixed)
            {
                int tmpValue = Convert.ToInt32(ansString, SV_MAX);
                int tmpFilter = 0x1f;
                // Worked example: M flags 0 and 2 Fixed give 0x05. Inverted and masked with 0x1f
                // this becomes 0x1A, so M bits 1, 3 and 4 are sent; an svmFilter of 0x02 would
                // narrow it to 0x02.
                ansString = String.Format(MnetCommand.cFmt2X, (~tmpValue & tmpFilter & svmFilter)); //反転してマスクしたビットを残す
            }
            
            return ansString;
        }

        /// <summary>
        /// SVデータのフラグ（Fix,unFix）を送信用文字列に変換し送信用文字列を作成する
        /// </summary>
        /// <returns></returns>
        private string BitStringFromFlagSvArray(DriveOperationBcSvModel.Flag[] a, int n)
        {
            string ansString = "";

            for (int i = 0; i < n; i++)
            {
                if (a[i] == DriveOperationBcSvModel.Flag.Fixed)
                {
                    ansString = ansString.Insert(0, MnetCommand.cFlgSeparatedOn);
                }
                else
                {
                    ansString = ansString.Insert(0, MnetCommand.cFlgSeparatedOff);
                }
            }
            // Same bit placement as BitStringFromValueSvArray, with Fixed taking the
            // cFlgSeparatedOn digit and UnFix the cFlgSeparatedOff digit.
            return String.Format(MnetCommand.cFmt4X, Convert.ToInt32(ansString, 2));
        }
    }
}
