/*
 * Sends one MNet command, given as a string of two-character hex pairs, to data_logger.cgi over
 * HTTP and hands back the non-blank lines of the reply. ExecCommunication runs the steps in a
 * fixed order: Common.ReadInitSetting, then MakeMNet renders the pairs as a command XML document,
 * then Common.PostXml posts it, then ResponseMNet reads the reply's comment nodes into arrResCom.
 * Each step returns false to stop the chain. strErrCode is set by MakeMNet, ResponseMNet and the
 * catch block. A failure inside ReadInitSetting or PostXml returns false without setting it here.
 */
using System;
using System.IO;
using System.Xml;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using StorageServer.My.Resources;

namespace StorageServer
{
    public class MNetCommunication
    {

        public  MNetCommunication()
        {
        }

        /// <summary>
        /// Returns true only when every step succeeds. bFrameFlg becomes the multi_receive
        /// attribute, iResFrameNum receives the number of reply lines, and arrResCom receives the
        /// lines themselves.
        /// </summary>
        public bool ExecCommunication(string strMNetCom, bool bFrameFlg, ref int iResFrameNum, ref string[] arrResCom, ref string strErrCode)
        {
            try
            {
                Common objCom = new Common();
                // --
                if (!objCom.ReadInitSetting()) {
                    return false;		}

                string strMNetXML = "";
                string strTXT = "";
                // Host and port come from Common's static fields, which are read only after
                // ReadInitSetting has succeeded.
                string strURL = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
                string strFixMessage = Resources.MNetCommunication_ExecCommunication_Msg;

                // マルチフレームMNet XML作成
                if (!MakeMNet(strMNetCom, bFrameFlg, ref strErrCode, ref strMNetXML)) {
                    return false;		}

                // POST送信
                if (!objCom.PostXml(strFixMessage, strURL, strMNetXML, ref strTXT)) {
                    return false;		}

                // 戻りMNetレスポンス処理
                iResFrameNum = 0;
                if (!ResponseMNet(strTXT,ref iResFrameNum, ref arrResCom, ref strErrCode)) {
                    return false;		}
            }
            catch (Exception ex)
            {
                // Any exception from the steps above ends here, so the caller still gets false
                // with the generic error code.
                MessageBox.Show(Resources.MNetCommunication_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                strErrCode = Resources.MNetCommunication_Code_Err;
                return false;
            }

            return true;
        }

        // マルチフレームMNet-XML作成 *************************************************
        private bool MakeMNet(string strMNetCom, bool bFrameFlg, ref string strErrCode, ref string strMNetXml)
        {
            // The custom writer makes the XML declaration name the system default encoding instead
            // of the UTF-16 that a plain StringWriter reports.
            StringWriter objSw = new SJISStringWriter();
            XmlTextWriter objXW = new XmlTextWriter(objSw);
            try
            {
                int iPos = 0;
                //--
                string strFrameFlg = "";
                // Attribute names in wire order; the n-th two-character pair of the command is
                // written under the n-th name.
                string[] arrMNetData = {"PR", "SA", "DA", "CC", "BC", "HD", "CD", "OP01", "OP02", "OP03", "OP04", "OP05", "OP06", "OP07", "OP08", "OP09", "OP10", "OP11", "OP12", "OP13", "OP14"};

                // MNETパケットが最大数を超えていたら
                if (strMNetCom.Length > int.Parse(Resources.MNetCommunication_MNetMaxLen))
                {
                    MessageBox.Show(Resources.MNetCommunication_MakeMNet_Err_Length + "\r\n" + strMNetCom, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    strErrCode = Resources.MNetCommunication_Code_Err;
                    return false;
                }

                // マルチフレームパラメータ設定
                if (bFrameFlg)
                {
                    strFrameFlg = "ON";
                } else {
                    strFrameFlg = "OFF";
                }

                // XML作成開始
                objXW.WriteStartDocument();

                // コマンドタグ
                objXW.WriteStartElement("command");
                objXW.WriteAttributeString("mode", "mnet_cmd");
                objXW.WriteAttributeString("passwd", "PASSWORD_PLACEHOLDER");
                objXW.WriteAttributeString("multi_receive", strFrameFlg);
                objXW.WriteAttributeString("multi_receive_timeout", Common.cmn_strMultiReceiveTimeout);

                    // mnet_cmdタグ
                    objXW.WriteStartElement("mnet_cmd");
                    // Index of the last pair. For "0102030405", 10 / 2 = 5 minus 1 gives 4, so the
                    // loop writes PR="01", SA="02", DA="03", CC="04", BC="05".
                    int i2 = (int)(Math.Round((strMNetCom.Length / 2d)) - 1);
                    for (int i3 = 0; i3 <= i2; i3++)
                    {
                        objXW.WriteAttributeString(arrMNetData[i3], strMNetCom.Substring(iPos, 2));
                        iPos = iPos + 2;
                    }
                    objXW.WriteEndElement();

                // XML作成終了
                objXW.WriteEndDocument();

                // Closing flushes pending output into the StringWriter before its text is read.
                objXW.Close();
                strMNetXml = objSw.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.MNetCommunication_MakeMNet_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                strErrCode = Resources.MNetCommunication_Code_Err;
                objXW.Close();
                return false;
            }

            return true;
        }

        // 戻りMNet-XML処理 ************************************************************
        private bool ResponseMNet(string strText, ref int iResFrameNum, ref string[] arrResCom, ref string strErrCode)
        {
            try
            {
                Common objCom = new Common();
                string[] arrRecv;
                int iDataCount = 0;
                //--
                XmlDocument objDom = new XmlDocument();
                if (!objCom.CheckResponse(strText, Resources.MNetCommunication_ResponseMNet_Err, ref objDom)) {
                    return false;		}

                // Only the comment elements under the response root are read; each one is checked
                // against the status strings before it is split into lines.
                XmlNodeList objCnl = objDom.SelectNodes("/response/comment");
                string strRes = "";
                foreach (XmlNode objCn in objCnl)
                {
                    strRes = objCn.InnerText;

                    // A timeout, an ACK or an error reply stops at the first matching node. Only
                    // the error reply shows a message box.
                    if (string.CompareOrdinal(strRes, Resources.MNetCommunication_Res_Timeout) == 0)
                    {
                        iResFrameNum = 0;
                        strErrCode = Resources.MNetCommunication_Code_Err;
                        return false;
                    }
                    else if (string.CompareOrdinal(strRes, Resources.MNetCommunication_Res_Ack) == 0)
                    {
                        iResFrameNum = 0;
                        strErrCode = Resources.MNetCommunication_Code_Ack;
                        return false;
                    }
                    else if (string.CompareOrdinal(strRes, Resources.MNetCommunication_Res_Error) == 0)
                    {
                        MessageBox.Show(Resources.MNetCommunication_ResponseMNetCmd_DataErr, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        iResFrameNum = 0;
                        strErrCode = Resources.MNetCommunication_Code_Err;
                        return false;
                    }
                    else if (string.CompareOrdinal(strRes, "") == 0)
                    {
                        iResFrameNum = 0;
                        strErrCode = Resources.MNetCommunication_Code_Normal;
                        return true;
                    }

                    // CRLF and lone CR are both turned into LF, so one Split handles every
                    // line-ending style.
                    strRes = strRes.Replace("\r\n", "\n");
                    strRes = strRes.Replace("\r", "\n");
                    arrRecv = strRes.Split('\n');
                    int i2 = (int)(arrRecv.GetLength(0) - 1);
                    for (int i3 = 0; i3 <= i2; i3++)
                    {
                        // Lines made only of spaces are skipped, but kept lines are stored
                        // untrimmed. "AA\r\n\r\nBB" yields {"AA","BB"} and a frame count of 2.
                        if (string.CompareOrdinal(arrRecv[i3].Trim(' '), "") != 0)
                        {
                            // CopyArray returns a new array one longer with the earlier entries
                            // kept, as ReDim Preserve does. iDataCount is not reset between
                            // comment nodes, so lines from later nodes append after earlier ones.
                            arrResCom = (string[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(arrResCom, new string[iDataCount + 1]);
                            arrResCom.SetValue(arrRecv[i3], iDataCount);
                            iDataCount = iDataCount + 1;
                        }
                    }
                }

                // The frame count is the final array length, not only the lines added in this
                // call.
                iResFrameNum = arrResCom.GetLength(0);
                strErrCode = Resources.MNetCommunication_Code_Normal;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.MNetCommunication_ResponseMNet_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                iResFrameNum = 0;
                strErrCode = Resources.MNetCommunication_Code_Err;
                return false;
            }
        }
    }
}
