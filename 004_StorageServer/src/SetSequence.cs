/*
 * Registers an interval-driven MNet command sequence and a monitor definition with the server
 * through two HTTP posts to data_logger.cgi, while a FrmSettingSchedule window is shown.
 * SetSchedule runs first: SetMonitorCycle2 turns the cycle into an interval, MakeSchedule flattens
 * the per-address command tables into parallel address and command lists, MakeSequence renders
 * them as upload XML, an estimated byte count is stored in Common.cmn_strByteNum, and the XML is
 * posted. SetMTDX then builds a tab-separated definition text, wraps it in comp_info XML and posts
 * it. The fields m_iCntPerHour and m_lByteNum carry numbers between these steps.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using StorageServer.My.Resources;

namespace StorageServer
{
    public class SetSequence
    {

        public SetSequence()
        {
            this.m_iCntPerHour = 0;
            this.m_lByteNum = 0L;
        }

        /// <summary>
        /// Runs per hour, set by SetMonitorCycle2 (or SetMonitorCycle) and multiplied into the byte
        /// estimate.
        /// </summary>
        private int m_iCntPerHour;
        /// <summary>
        /// Running byte total, added to by MakeSchedule for each scheduled command; it is zeroed
        /// only in the constructor.
        /// </summary>
        private long m_lByteNum;

        /// <summary>
        /// The wait window is disposed on every return path. A failed schedule registration skips
        /// the monitor definition post entirely.
        /// </summary>
        public bool ExecSequence(string strRequestID, ref int[] arrAddressUnitInfo, ref int[,] arrMonitorComNum, ref string[,] arrMonitorCom, int iMonitorCycle, int iCmdInterval, string strUnitInfor, string strMonTxRxFrame, string strMonDspMaster)
        {
            var objFrmWait = new FrmSettingSchedule();
            objFrmWait.Show();
            // Lets the window paint before the blocking HTTP work starts on the UI thread.
            Application.DoEvents();

            Common objCom = new Common();
            // --
            if (!objCom.ReadInitSetting()) {
                objFrmWait.Dispose();
                Application.DoEvents();
                return false;		}

            // スケジュール登録
            if (!SetSchedule(ref arrAddressUnitInfo, ref arrMonitorComNum, ref arrMonitorCom, iMonitorCycle, iCmdInterval)) {
                objFrmWait.Dispose();
                Application.DoEvents();
                return false;		}

            // モニタ定義ファイル登録
            if (!SetMTDX(strRequestID, strUnitInfor, strMonTxRxFrame, strMonDspMaster, iMonitorCycle, iCmdInterval)) {
                objFrmWait.Dispose();
                Application.DoEvents();
                return false;		}

            objFrmWait.Dispose();
            Application.DoEvents();

            return true;
        }

        // 指定スケジュール作成とシーケンス登録 ************************************************************
        private bool SetSchedule(ref int[] arrAddressUnitInfo, ref int[,] arrMonitorComNum, ref string[,] arrMonitorCom, int iMonitorCycle, int iCmdInterval)
        {
            try
            {
                Common objCom = new Common();
                //--
                string strSchedule = "";
                string strSeqXML = "";
                string strTXT = "";
                string strURL = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
                string strFixMessage = Resources.SetSequence_SetSchedule_Msg;
                ArrayList arrAddressList = new ArrayList();
                ArrayList arrCommandList = new ArrayList();

                // 監視周期の設定
                if (!SetMonitorCycle2(iMonitorCycle, ref strSchedule)) {
                    return false;		}


                // 監視スケジュールの作成
                if (!MakeSchedule(ref arrAddressUnitInfo, ref arrMonitorComNum, ref arrMonitorCom, ref arrAddressList, ref arrCommandList)) {
                    return false;		}

                // XML作成
                if (!MakeSequence(strSchedule, arrAddressList, arrCommandList, iCmdInterval, ref strSeqXML))
                {
                    return false;
                }

                // Estimated bytes per hour, for example 10 bytes per round times 6 rounds gives
                // "60". It is computed before posting, so it is already stored even when the post
                // fails. The checked block makes an overflow throw into the catch below.
                Common.cmn_strByteNum = System.Convert.ToString(checked(m_lByteNum * m_iCntPerHour));

                // POST送信
                if (!objCom.PostXml(strFixMessage, strURL, strSeqXML, ref strTXT)) {
                    return false;		}

                // 戻りシーケンス処理
                if (!ResponseSequence(strTXT)) {
                    return false;		}
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.SetSequence_SetSchedule_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        // モニタ定義ファイル登録 ************************************************************
        private bool SetMTDX(string strRequestID, string strUnitInfor, string strMonTxRxFrame, string strMonDspMaster, int iMonitorCycle, int iCmdInterval)
        {
            try
            {
                Common objCom = new Common();

                //変数宣言
                string strMTDXOption = "";
                string strMTDXCmd = "";
                string strTXT = "";
                string strURL = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
                string strFixMessage = Resources.SetSequence_SetMTDX_Msg;


                //メッセージ作成
                string strMsg = "";

                // Header row of angle-bracketed field names separated by tabs; the data row below
                // must keep the same column order.
                strMsg = "[MonInfor]" + "\r\n" + "<RequestID>" + "\t" + "<G50_ProductNo>" + "\t" + "<G50_Name>" + "\t" + "<G50_LocationID>" + "\t" + "<Finished>" + "\t" + "<DataType>" + "\t" + "<MoniType>" + "\t" + "<DialUpName>" + "\t" + "<G50_IpAddress>" + "\t" + "<G50_MailForm>" + "\t" + "<SMTP_IpAddress>" + "\t" + "<G50_MailTo1>" + "\t" + "<G50_MailTo2>" + "\t" + "<G50_MailTo3>" + "\t" + "<G50_MailTo4>" + "\t" + "<G50_MailTo5>" + "\t" + "<Comment>" + "\t" + "<StartDateTime>" + "\t" + "<SendInterval>" + "\t" + "<CommandInterval>" + "\t" + "<NotifyInterval>" + "\t" + "<PopAccessInterval>" + "\t" + "<EndDateTime>" + "\t" + "<CurTxDateTime>" + "\t" + "<CurMoniRecordNo>" + "\t" + "<Updated>" + "\t" + "<CustomerName>" + "\t" + "<DatabaseName>" + "\t" + "<TableName>" + "\r\n";
                // $'…'$ tokens are written literally for later substitution on the server side.
                // NotifyInterval is half the cycle, so 600 gives 300 and 601 gives 300.5.
                strMsg = strMsg + strRequestID + "\t" + "\t" + "$'BUKKEN_NAME'$" + "\t" + "\t" + "0" + "\t" + "MNET" + "\t" + "OperationStatusMonitor" + "\t" + "\t" + "\t" + "\t" + "\t" + "\t" + "\t" + "\t" + "\t" + "\t" + "$'COMMENT'$" + "\t" + "$'BEGIN_TIME'$" + "\t" + iMonitorCycle + "\t" + iCmdInterval + "\t" + (iMonitorCycle / 2d) + "\t" + "\t" + "1899/12/30 00:00:00" + "\t" + "$'END_TIME'$" + "\t" + "$'MONI_CNT'$" + "\t" + "$'END_TIME'$" + "\t" + "\t" + "\t" + "TxRx_" + strRequestID + "\r\n" + "\r\n";

                // Normalizes the section heading's capitalization so the combined text always uses
                // "[MonTxRxFrame]".
                strMonTxRxFrame = strMonTxRxFrame.Replace("[MonTxRxframe]", "[MonTxRxFrame]");

                //変数作成
                strMTDXCmd = strMsg + strUnitInfor + "\r\n" + strMonTxRxFrame + "\r\n" + strMonDspMaster;

                // Each < becomes $gt$ and each > becomes $lt$ across the whole text, headers
                // included. The order is harmless because neither token contains a bracket.
                strMTDXCmd = strMTDXCmd.Replace("<","$gt$");
                strMTDXCmd = strMTDXCmd.Replace(">","$lt$");

                // モニタ定義ファイル
                if (!MakeMTDXOption(strRequestID, strMTDXCmd, ref strMTDXOption)) {
                    return false;		}

                // POST送信
                if (!objCom.PostXml(strFixMessage, strURL, strMTDXOption, ref strTXT)) {
                    return false;		}

                // 戻りシーケンス処理
                if (!ResponseMTDXOption(strTXT)) {
                    return false;		}
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.SetSequence_SetMTDX_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        // 監視周期の設定(廃止) ************************************************************
        private bool SetMonitorCycle(int iMonitorCycle, ref string strSchedule)
        {
            try
            {
                int iFlamePerHour = 0;
                int iCyc = 0;
                int iCount = 1;

                // Builds a space-separated field string. A 600 cycle gives a 10-minute step, then
                // "0 0,10,20,30,40,50 * * * *", and m_iCntPerHour is 6.
                strSchedule = "0 0,";

                if (iMonitorCycle < 1)
                {
                    MessageBox.Show(Resources.SetSequence_SetMonitorCycle_Err_Time, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                iFlamePerHour = (int) Math.Ceiling(iMonitorCycle / 60d);
                // Steps of 60 minutes or more, or steps that do not divide 60 evenly (420 gives
                // 7), are rejected.
                if (iFlamePerHour >= 60 | (60 % iFlamePerHour) != 0)
                {
                    MessageBox.Show(Resources.SetSequence_SetMonitorCycle_Err_Time, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                m_iCntPerHour = (int) Math.Round(60d / iFlamePerHour);

                while (true) {
                    iCyc = iFlamePerHour * iCount;
                    if (iCyc >= 60)
                    {
                        // Drops the trailing comma left by the last appended minute before the
                        // fixed tail is added.
                        strSchedule = strSchedule.Substring(0, strSchedule.Length - 1);
                        strSchedule = strSchedule + " * * * *";
                        break;
                    }
                    strSchedule = strSchedule + iCyc + ",";
                    iCount = iCount + 1;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.SetSequence_SetMonitorCycle_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        // 監視周期の設定(指定値) ************************************************************
        private bool SetMonitorCycle2(int iMonitorCycle, ref string strSchedule)
        {
            try
            {
                // For a zero or negative cycle nothing is set and true is still returned, so the
                // interval string stays empty. Otherwise 600 gives 6 runs per hour and the
                // interval "600".
                if (iMonitorCycle > 0)
                {
                    m_iCntPerHour = (int) Math.Round(3600d / iMonitorCycle);
                    strSchedule = System.Convert.ToString(iMonitorCycle);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.SetSequence_SetMonitorCycle_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        // 監視スケジュールの作成 ************************************************************
        private bool MakeSchedule(ref int[] arrAddressUnitInfo, ref int[,] arrMonitorComNum, ref string[,] arrMonitorCom, ref ArrayList arrAddressList, ref ArrayList arrCommandList)
        {
            try
            {
                int iMaxFrame = 0;
                int iFrame = 0;
                //--

                // 各行の最大フレーム数取得
                int i1 = (int)(arrMonitorComNum.GetLength(0) - 1);
                for (int i2 = 0; i2 <= i1; i2++)
                {
                    if (iMaxFrame < arrMonitorComNum[i2, 1])
                    {
                        iMaxFrame = arrMonitorComNum[i2, 1];
                    }
                }

                // フレーム単位にスケジュールを登録
                int i3 = (int)(iMaxFrame - 1);
                // The frame loop is outermost, so the output is frame-major. With addresses {1,2}
                // having 2 and 1 frames, the order is (1,f0), (2,f0), (1,f1).
                for (int i4 = 0; i4 <= i3; i4++)
                {
                    // アドレスごとにコマンドを取得
                    int i5 = (int)(arrAddressUnitInfo.GetLength(0) - 1);
                    for (int i6 = 0; i6 <= i5; i6++)
                    {
                        // アドレスのコマンド数を取得
                        int i7 = (int)(arrMonitorComNum.GetLength(0) - 1);
                        for (int i8 = 0; i8 <= i7; i8++)
                        {
                            // The last row matching the address wins. iFrame is not reset per
                            // address, so an address with no row keeps the previous address's
                            // count.
                            if (arrAddressUnitInfo[i6] == arrMonitorComNum[i8, 0])
                            {
                                iFrame = arrMonitorComNum[i8, 1];
                            }
                        }

                        if (i4 < iFrame)
                        {
                            // 取得したフレーム数が参照フレームを越えていなかったら
                            int i9 = (int)(arrMonitorCom.GetLength(0) - 1);
                            // arrMonitorCom rows hold the address as text in column 0 and the
                            // command for frame n in column n+1.
                            for (int i10 = 0; i10 <= i9; i10++)
                            {
                                if (string.CompareOrdinal(arrAddressUnitInfo[i6].ToString(), arrMonitorCom[i10, 0]) == 0)
                                {
                                    // The position of the address in arrAddressUnitInfo is stored,
                                    // not the address value; MakeSequence formats that position as
                                    // the two-digit hex field.
                                    arrAddressList.Add(i6.ToString());
                                    arrCommandList.Add(arrMonitorCom[i10, i4 + 1]);
                                    // Each command adds 5 bytes plus half its hex length. "0A1B2C"
                                    // adds 5 + 3 = 8.
                                    m_lByteNum = (long)(Math.Round(m_lByteNum + 5L + (arrMonitorCom[i10, i4 + 1].Length / 2d)));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.SetSequence_MakeSchedule_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        // スケジュールのXML作成 ************************************************************
        private bool MakeSequence(string strSchedule, ArrayList arrAddressList, ArrayList arrCommandList, int iCmdInterval, ref string strSeqXml)
        {
            StringWriter objSw = new SJISStringWriter();
            XmlTextWriter objXW = new XmlTextWriter(objSw);
            try
            {
                //--
                string[] arrMNetData = {"PR", "DA", "CC", "BC", "HD", "CD", "OP01", "OP02", "OP03", "OP04", "OP05", "OP06", "OP07", "OP08", "OP09", "OP10", "OP11", "OP12", "OP13", "OP14"};
                //--
                string strMNetCom = "";

                int iPos = 0;
                int iByteCnt = 0;		// コマンドのバイト数

                // XML作成開始
                objXW.WriteStartDocument();

                // コマンドタグ
                objXW.WriteStartElement("command");
                objXW.WriteAttributeString("mode", "upload");
                objXW.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);

                    // uploadタグ
                    objXW.WriteStartElement("upload");
                    objXW.WriteAttributeString("mode", "seq");

                        // sequenceタグ
                        objXW.WriteStartElement("sequence");
                        objXW.WriteAttributeString("level", "3");
                        objXW.WriteAttributeString("num", "1");

                            // main_scriptタグ
                            objXW.WriteStartElement("main_script");
                            objXW.WriteAttributeString("name", "sequence1");
                            objXW.WriteAttributeString("mode", "interval");
                            // The interval is the cycle string from SetMonitorCycle2.
                            objXW.WriteAttributeString("interval", strSchedule);
                            objXW.WriteAttributeString("break_mode", "y");
                            int i1 = (int)(arrAddressList.Count - 1);
                            for (int i2 = 0; i2 <= i1; i2++)
                            {

                                // アドレスを付加したMNetコマンド(6桁目はバイト数)
                                if (((string)arrCommandList[i2]).Length > 32) {
                                    MessageBox.Show(Resources.SetSequence_MakeSequence_Err_Length + "\r\n" + (string)arrCommandList[i2], Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    objXW.Close();
                                    return false;
                                }

                                iByteCnt = Conversions.ToInteger(((string)arrCommandList[i2]).Length / 2d);
                                // Prefix "BD", the address position as two hex digits, "3F", then
                                // the byte count as two hex digits. Position 1 with "0A1B2C" gives
                                // "BD013F030A1B2C".
                                strMNetCom = "BD" + int.Parse(Conversions.ToString(arrAddressList[i2])).ToString("X2") + "3F" + iByteCnt.ToString("X2") + (string)arrCommandList[i2];

                                // mnet_cmdタグ
                                objXW.WriteStartElement("mnet_cmd");

                                // Same pairing as in MNetCommunication: "BD013F030A1B2C" becomes
                                // seven attributes, PR through OP01.
                                int i3 = (int)(Math.Round((strMNetCom.Length / 2d)) - 1);
                                iPos = 0;
                                for (int i4 = 0; i4 <= i3; i4++)
                                {
                                    objXW.WriteAttributeString(arrMNetData[i4], strMNetCom.Substring(iPos, 2));
                                    iPos = iPos + 2;
                                }

                                objXW.WriteEndElement();


                                //アドレス毎のウエイト
                                if (i2 != arrAddressList.Count - 1) {
                                    // sleepタグ
                                    objXW.WriteStartElement("sleep");
                                    // The wait is written as four hex digits, so 500 becomes
                                    // "01F4".
                                    objXW.WriteAttributeString("msec", iCmdInterval.ToString("X4"));
                                    objXW.WriteEndElement();
                                }
                            }

                            // This closes main_script; WriteEndDocument then closes the sequence,
                            // upload and command elements that are still open.
                            objXW.WriteEndElement();

                // XML作成終了
                objXW.WriteEndDocument();

                objXW.Close();
                strSeqXml = objSw.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.SetSequence_MakeSequence_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                objXW.Close();
                return false;
            }

            return true;
        }

        // 戻りシーケンスのXML処理 ************************************************************
        private bool ResponseSequence(string strRes)
        {
            try
            {
                Common objCom = new Common();
                //--
                XmlDocument objDom = new XmlDocument();
                // Only CheckResponse's verdict matters here; nothing else in the parsed reply is
                // read.
                if (!objCom.CheckResponse(strRes, Resources.SetSequence_ResponseSequence_Err, ref objDom)) {
                    return false;		}
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.SetSequence_ResponseSequence_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        // モニタ定義ファイルのXML作成 ************************************************************
        private bool MakeMTDXOption(string strRequestID, string strMTDX, ref string strTxt)
        {
            StringWriter objSw = new SJISStringWriter();
            XmlTextWriter objXW = new XmlTextWriter(objSw);
            try
            {
                // XML作成開始
                objXW.WriteStartDocument();

                // コマンドタグ
                objXW.WriteStartElement("command");
                objXW.WriteAttributeString("mode", "comp_info");
                objXW.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);

                    // comp_infoタグ
                    objXW.WriteStartElement("comp_info");

                    // informデータタグ
                        objXW.WriteStartElement("inform_csv");
                        objXW.WriteAttributeString("cmdtype", "set");
                        // The request ID names the target directory of the definition text on the
                        // server.
                        objXW.WriteAttributeString("csv_dir", strRequestID);
                        // WriteValue escapes the text as element content, so the $gt$/$lt$ tokens
                        // pass through unchanged.
                        objXW.WriteValue(strMTDX);
                        objXW.WriteEndElement();

                // XML作成終了
                objXW.WriteEndDocument();

                objXW.Close();
                strTxt = objSw.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.SetSequence_MakeMTDXOption_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                objXW.Close();
                return false;
            }

            return true;
        }

        // 戻りシーケンスファイルのXML処理 ************************************************************
        private bool ResponseMTDXOption(string strRes)
        {
            try
            {
                Common objCom = new Common();
                //--
                XmlDocument objDom = new XmlDocument();
                if (!objCom.CheckResponse(strRes, Resources.SetSequence_ResponseMTDXOption_Err, ref objDom)) {
                    return false;		}
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.SetSequence_ResponseMTDXOption_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

    }
}
