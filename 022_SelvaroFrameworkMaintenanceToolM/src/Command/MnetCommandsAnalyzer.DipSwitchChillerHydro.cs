/*
 * Parses response strings from the maintenance command protocol into models, dictionaries and bool
 * matrices. Each method wraps the text in an MnetCommand, checks its header (HD + CM), prefix or
 * response kind against the expected MnetRecieveCommands value, and only then reads operand fields
 * from OP by index. Results are reported in four ways: a bool, a MonitorCommandResponseCheckKind,
 * a MnetCommandAnalyzerResult, or nothing at all for the void dip-switch readers, which leave the
 * caller's array untouched when they reject the text. The dip-switch readers write rows of a
 * caller-owned [switch, position] array; the chiller reader fills rows 0–2 and the new-chiller
 * reader rows 3–6, so one array can collect both. CompTotalTimeMonRes takes the
 * FunctionIdentifyMonResModel that FunctionIdentifyMonRes produces and uses it to decide how many
 * compressor totals to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using System.Globalization;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    ///-------------------------------------------------------------------------
    /// <summary>
    ///    Mnetコマンドクラスの分析クラス
    /// </summary>
    /// <remarks>
    ///    Mnetコマンドクラスの分析クラス
    /// </remarks>
    ///-------------------------------------------------------------------------
    internal static partial class MnetCommandsAnalyzer
    {
        #region メソッド

        /// ------------------------------------------------------------------------
        /// <summary>
        /// [DG]ディップスイッチ設定監視レスポンス分析
        /// </summary>
        /// <remarks>
        /// [DG]ディップスイッチ設定監視レスポンス分析
        /// </remarks>
        /// ------------------------------------------------------------------------
        /// <param name="rcvCommand">受信コマンド</param>
        /// <param name="data">ディップスイッチ設定</param>
        /// <returns>true：分析可能、false：分析不可能</returns>
        public static bool DipSwitchMonReqRes(
            string rcvCommand, ref Dictionary<int, DipSwitchSettingModel> data)
        {
            // A null string returns false before anything is parsed, so the caller's dictionary
            // keeps its previous contents.
            if (rcvCommand == null)
            {
                return false;
            }

            // まず、コマンドを全部大文字にしておく
            string tmpStr = rcvCommand.ToUpper();

            MnetCommand recvCommandClass = new MnetCommand(tmpStr);

            // Both the header plus command code and the first operand field must match. A matching
            // header with a different OP[1] is still rejected, and no entries are written.
            if ((recvCommandClass.HD + recvCommandClass.CM) == MnetRecieveCommands.DipSwitchMon
                && recvCommandClass.OP[1] == Resources.IndoorInfoIM)
            {
                // The dictionary indexer adds or replaces keys 1, 2, 3, 8 and 9 from operand
                // fields 2 to 6 in that order. Any other keys the caller already holds are left as
                // they were.
                data[1] = DipSwitchSettingModel.Parse(recvCommandClass.OP[2]);
                data[2] = DipSwitchSettingModel.Parse(recvCommandClass.OP[3]);
                data[3] = DipSwitchSettingModel.Parse(recvCommandClass.OP[4]);
                data[8] = DipSwitchSettingModel.Parse(recvCommandClass.OP[5]);
                data[9] = DipSwitchSettingModel.Parse(recvCommandClass.OP[6]);

                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Pt100抵抗検出監視レスポンス分析
        /// </summary>
        /// <param name="rcvCommand">受信コマンド</param>
        /// <param name="measuredValue">計測値</param>
        /// <returns>true：分析可能、false：分析不可能</returns>
        public static bool Pt100DetectionMonReqRes(
            string rcvCommand, ref string[] measuredValue)
        {
            // On a match, measuredValue must already hold at least three elements, because indexes
            // 0 to 2 are assigned in place and the array is never resized.
            if (rcvCommand == null)
            {
                return false;
            }

            // まず、コマンドを全部大文字にしておく
            string tmpStr = rcvCommand.ToUpper();

            MnetCommand recvCommandClass = new MnetCommand(tmpStr);

            // The first operand field is folded into the comparison, so the response must carry
            // the IndoorInfoCN resource value there. A correct header with any other OP[1] returns
            // false.
            if ((recvCommandClass.HD + recvCommandClass.CM + recvCommandClass.OP[1]) == MnetRecieveCommands.Pt100DetectionMon + Resources.IndoorInfoCN)
            {
                // Each measured value is built from two adjacent fields joined as text; for
                // example, OP[2] = "01" and OP[3] = "23" give "0123". If the joined text equals
                // the IndoorInfoFM resource, the IndoorInfoCU resource text is stored in its
                // place.
                if ((recvCommandClass.OP[2] + recvCommandClass.OP[3]) == Resources.IndoorInfoFM)
                {
                    measuredValue[0] = Resources.IndoorInfoCU;
                }
                else
                {
                    measuredValue[0] = (recvCommandClass.OP[2] + recvCommandClass.OP[3]);
                }

                if ((recvCommandClass.OP[4] + recvCommandClass.OP[5]) == Resources.IndoorInfoFM)
                {
                    measuredValue[1] = Resources.IndoorInfoCU;
                }
                else
                {
                    measuredValue[1] = (recvCommandClass.OP[4] + recvCommandClass.OP[5]);
                }

                if ((recvCommandClass.OP[6] + recvCommandClass.OP[7]) == Resources.IndoorInfoFM)
                {
                    measuredValue[2] = Resources.IndoorInfoCU;
                }
                else
                {
                    measuredValue[2] = (recvCommandClass.OP[6] + recvCommandClass.OP[7]);
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a debug-data monitor response into a new DebugDataModel. debugData stays null
        /// whenever false is returned, so callers must test the result before using the model.
        /// </summary>
        public static bool OldDebugDataMonRes(
            string rcvCmdStr, out DebugDataModel debugData)
        {
            debugData = null;

            if (rcvCmdStr == null)
            {
                return false;
            }

            // まず、コマンドを全部大文字にしておく
            string tmpStr = rcvCmdStr.ToUpper();

            MnetCommand recvCommandClass = new MnetCommand(tmpStr);

            if ((recvCommandClass.HD + recvCommandClass.CM) == MnetRecieveCommands.DebugDataMon)
            {
                debugData = new DebugDataModel();

                // Each setting follows the same pattern: the field is compared with the numbered
                // BralefenCmdAnalyzerSelect resources, and any unrecognised value falls through to
                // the enum's None member rather than failing.
                if (recvCommandClass.OP[1] == Resources.BralefenCmdAnalyzerSelect1)
                {
                    debugData.DebugDataState = DebugDataModel.DebugDataStateKind.Normal;
                }
                else if (recvCommandClass.OP[1] == Resources.BralefenCmdAnalyzerSelect2)
                {
                    debugData.DebugDataState = DebugDataModel.DebugDataStateKind.Abnormality;
                }
                else
                {
                    debugData.DebugDataState = DebugDataModel.DebugDataStateKind.None;
                }

                if (recvCommandClass.OP[2] == Resources.BralefenCmdAnalyzerSelect1)
                {
                    debugData.PoweRecovery = DebugDataModel.PoweRecoveryKind.ResumeAfterStop;
                }
                else if (recvCommandClass.OP[2] == Resources.BralefenCmdAnalyzerSelect2)
                {
                    debugData.PoweRecovery = DebugDataModel.PoweRecoveryKind.ResumeAfterState;
                }
                else
                {
                    debugData.PoweRecovery = DebugDataModel.PoweRecoveryKind.None;
                }

                // Field 3 is the only setting with four choices. Select1 to Select4 map in order
                // to ten seconds, one minute, three minutes and ten minutes.
                if (recvCommandClass.OP[3] == Resources.BralefenCmdAnalyzerSelect1)
                {
                    debugData.COSMonitoringTime = DebugDataModel.COSMonitoringTimeKind.TenSecond;
                }
                else if (recvCommandClass.OP[3] == Resources.BralefenCmdAnalyzerSelect2)
                {
                    debugData.COSMonitoringTime = DebugDataModel.COSMonitoringTimeKind.OneMinute;
                }
                else if (recvCommandClass.OP[3] == Resources.BralefenCmdAnalyzerSelect3)
                {
                    debugData.COSMonitoringTime = DebugDataModel.COSMonitoringTimeKind.ThreeMinute;
                }
                else if (recvCommandClass.OP[3] == Resources.BralefenCmdAnalyzerSelect4)
                {
                    debugData.COSMonitoringTime = DebugDataModel.COSMonitoringTimeKind.TenMinute;
                }
                else
                {
                    debugData.COSMonitoringTime = DebugDataModel.COSMonitoringTimeKind.None;
                }

                if (recvCommandClass.OP[4] == Resources.BralefenCmdAnalyzerSelect1)
                {
                    debugData.ResetAbnormality = DebugDataModel.ResetAbnormalityKind.Stop;
                }
                else if (recvCommandClass.OP[4] == Resources.BralefenCmdAnalyzerSelect2)
                {
                    debugData.ResetAbnormality = DebugDataModel.ResetAbnormalityKind.LevelInput;
                }
                else
                {
                    debugData.ResetAbnormality = DebugDataModel.ResetAbnormalityKind.None;
                }

                if (recvCommandClass.OP[5] == Resources.BralefenCmdAnalyzerSelect1)
                {
                    debugData.DispMode = DebugDataModel.DispModeKind.Usual;
                }
                else if (recvCommandClass.OP[5] == Resources.BralefenCmdAnalyzerSelect2)
                {
                    debugData.DispMode = DebugDataModel.DispModeKind.DeliverCheckMode;
                }
                else
                {
                    debugData.DispMode = DebugDataModel.DispModeKind.None;
                }

                if (recvCommandClass.OP[6] == Resources.BralefenCmdAnalyzerSelect1)
                {
                    debugData.SW35V = DebugDataModel.SW35Kind.TestMode;
                }
                else if (recvCommandClass.OP[6] == Resources.BralefenCmdAnalyzerSelect2)
                {
                    debugData.SW35V = DebugDataModel.SW35Kind.CoseTimeSet;
                }
                else
                {
                    debugData.SW35V = DebugDataModel.SW35Kind.None;
                }

                // The BralefenCmdAnalyzer10 resource is prefixed to the field before VB
                // Conversion.Val reads it. Val returns a Double taken from the leading digits it
                // can read, or 0 if it can read none, and the cast to int truncates that value.
                debugData.SW33OperationValue
                    = (int)Microsoft.VisualBasic.Conversion.Val(Resources.BralefenCmdAnalyzer10 + recvCommandClass.OP[7]);
                debugData.SW33PhysicalValue
                    = (int)Microsoft.VisualBasic.Conversion.Val(Resources.BralefenCmdAnalyzer10 + recvCommandClass.OP[8]);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads an error-history monitor response into a new AbnormalityCodeModel. abnormalityCode
        /// stays null when the header does not match or the string is null.
        /// </summary>
        public static bool AbnormalityCodeMonRes(
            string rcvCmdStr, out AbnormalityCodeModel abnormalityCode)
        {
            abnormalityCode = null;

            if (rcvCmdStr == null)
            {
                return false;
            }

            // まず、コマンドを全部大文字にしておく
            string tmpStr = rcvCmdStr.ToUpper();

            MnetCommand recvCommandClass = new MnetCommand(tmpStr);

            if ((recvCommandClass.HD + recvCommandClass.CM) == MnetRecieveCommands.ErrorHistoryMon)
            {
                abnormalityCode = new AbnormalityCodeModel();

                // Only the bit with value 4 of the converted first field is tested. For example, a
                // value of 6 gives 6 & 4 = 4, which means Abnormality, while a value of 3 gives 0,
                // which means Resume. Fields 2 to 5 are not read.
                if (((int)Microsoft.VisualBasic.Conversion.Val(
                        Resources.BralefenCmdAnalyzer10 + recvCommandClass.OP[1]) & 4) == 4)
                {
                    abnormalityCode.AbnormalityState = AbnormalityCodeModel.AbnormalityStateKind.Abnormality;
                }
                else
                {
                    abnormalityCode.AbnormalityState = AbnormalityCodeModel.AbnormalityStateKind.Resume;
                }
                // The code is formed by placing fields 6 and 7 into the BralefenCmdAnalyzer11
                // format before Val converts the result. Text that Val cannot read therefore
                // yields a code of 0.
                abnormalityCode.AbnormalityCode
                    = (int)Microsoft.VisualBasic.Conversion.Val(String.Format(Resources.BralefenCmdAnalyzer11,
                        recvCommandClass.OP[6], recvCommandClass.OP[7]));

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// [ST/SW03]ECの接続情報監視1レスポンス
        /// </summary>
        /// <param name="rcvCmdStr">受信文字列</param>
        /// <param name="connectionInfoEcModel">ECの接続情報データモデル</param>
        /// <returns>チェック結果区分</returns>
        static public MonitorCommandResponseCheckKind EcConnectInfo1MonRes(
            string rcvCmdStr, ref ConnectionInfoEcModel connectionInfoEcModel)
        {
            // connectionInfoEcModel is passed by ref but never replaced, so the caller must supply
            // an existing object whose properties are overwritten.
            if (string.IsNullOrEmpty(rcvCmdStr))
            {
                return MonitorCommandResponseCheckKind.NoResponse;
            }

            // NoResponse is returned both for empty text and for a header mismatch, and OK only after
            // the model has been filled.
            MnetCommand recvCommandClass = new MnetCommand(rcvCmdStr.ToUpper());

            // 要求コマンドと、受信コマンドを確認
            if ((recvCommandClass.HD + recvCommandClass.CM) != MnetRecieveCommands.EcConnectInfo1Mon)
            {
                return MonitorCommandResponseCheckKind.NoResponse;
            }

            // Fields 3–6, 7–10 and 11–14 give the IP address, the subnet mask and the gateway.
            // Each field is placed into the BralefenAnalyzer_IpAdress1 format, converted to an int
            // by Val, and the four numbers are then combined with the BralefenAnalyzer_IpAdress
            // pattern. Fields 1 and 2 are not read.
            connectionInfoEcModel.IPAddress = string.Format(Resources.BralefenAnalyzer_IpAdress,
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[3])),
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[4])),
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[5])),
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[6])));

            connectionInfoEcModel.SubNetMask = string.Format(Resources.BralefenAnalyzer_IpAdress,
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[7])),
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[8])),
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[9])),
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[10])));

            connectionInfoEcModel.GWAddress = string.Format(Resources.BralefenAnalyzer_IpAdress,
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[11])),
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[12])),
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[13])),
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[14])));

            return MonitorCommandResponseCheckKind.OK;
        }

        /// <summary>
        /// [ST/SW04]ECの接続情報監視2レスポンス
        /// </summary>
        /// <param name="rcvCmdStr">受信文字列</param>
        /// <param name="connectionInfoEcModel">ECの接続情報データモデル</param>
        /// <returns>チェック結果区分</returns>
        static public MonitorCommandResponseCheckKind EcConnectInfo2MonRes(
            string rcvCmdStr, ref ConnectionInfoEcModel connectionInfoEcModel)
        {
            // Empty text and a header mismatch both return NoResponse, and in either case the
            // model is left unchanged.
            if (string.IsNullOrEmpty(rcvCmdStr))
            {
                return MonitorCommandResponseCheckKind.NoResponse;
            }

            MnetCommand recvCommandClass = new MnetCommand(rcvCmdStr.ToUpper());

            // 要求コマンドと、受信コマンドを確認
            if ((recvCommandClass.HD + recvCommandClass.CM) != MnetRecieveCommands.EcConnectInfo2Mon)
            {
                return MonitorCommandResponseCheckKind.NoResponse;
            }

            // The software version combines two numbers: field 3 converted on its own, and fields
            // 4 and 5 joined through the BralefenAnalyzer_SWVersion1 format and then converted.
            connectionInfoEcModel.SWVersion = string.Format(Resources.BralefenAnalyzer_SWVersion,
                (int)Microsoft.VisualBasic.Conversion.Val(recvCommandClass.OP[3]),
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_SWVersion1, recvCommandClass.OP[4], recvCommandClass.OP[5])));

            // Only the DBNo property is written here, next to SWVersion. The address properties
            // set by EcConnectInfo1MonRes are left intact, so both responses can fill the same
            // model.
            connectionInfoEcModel.DBNo = string.Format(Resources.BralefenAnalyzer_DBNo,
                (int)Microsoft.VisualBasic.Conversion.Val(recvCommandClass.OP[6]));

            return MonitorCommandResponseCheckKind.OK;
        }

        /// <summary>
        /// Parses the upper-level connection response for one slot, chosen by index from 0 to 4,
        /// into connectionInfoEcModel.EcConnectInfo[index]. EcConnectInfo must already hold an
        /// entry at that index.
        /// </summary>
        static public MonitorCommandResponseCheckKind JouiMonRes(
            string rcvCmdStr, int index, ref ConnectionInfoEcModel connectionInfoEcModel)
        {
            // The empty check runs before the index is validated, so empty text returns NoResponse
            // even when the index is out of range.
            if (string.IsNullOrEmpty(rcvCmdStr))
            {
                return MonitorCommandResponseCheckKind.NoResponse;
            }

            String[] recieveCommands =
            {
                MnetRecieveCommands.Joui1Mon,
                MnetRecieveCommands.Joui2Mon,
                MnetRecieveCommands.Joui3Mon,
                MnetRecieveCommands.Joui4Mon,
                MnetRecieveCommands.Joui5Mon,
            };

            // An index outside 0 to 4 throws ArgumentException instead of returning a result kind,
            // because it points to no expected header.
            if (index < 0)
            {
                throw new ArgumentException(Resources.BralefenCmdAnalyzer12);
            }

            if (index >= recieveCommands.Length)
            {
                throw new ArgumentException(Resources.BralefenCmdAnalyzer12);
            }

            MnetCommand recvCommandClass = new MnetCommand(rcvCmdStr.ToUpper());

            // 要求コマンドと、受信コマンドを確認
            if ((recvCommandClass.HD + recvCommandClass.CM) != recieveCommands[index])
            {
                // The header must match the command for this particular slot. A valid response
                // meant for a different slot index is treated as no response.
                return MonitorCommandResponseCheckKind.NoResponse;
            }

            // 未接続ECの場合は情報クリア
            if (recvCommandClass.OP[12] == Resources.IndoorInfoCP)
            {
                // When field 12 equals the IndoorInfoCP resource, the slot is cleared to empty
                // strings and marked unconnected, and OK is returned without reading the other
                // fields.
                connectionInfoEcModel.EcConnectInfo[index].IPAddress = "";
                connectionInfoEcModel.EcConnectInfo[index].Attribute = "";
                connectionInfoEcModel.EcConnectInfo[index].DBNo = "";
                connectionInfoEcModel.EcConnectInfo[index].ConnectState = Resources.ConnectionInfoEc_ConnState_Unconnecting;

                return MonitorCommandResponseCheckKind.OK;
            }

            // The address comes from fields 3 to 6 using the same per-field format and Val
            // conversion as in EcConnectInfo1MonRes.
            connectionInfoEcModel.EcConnectInfo[index].IPAddress = string.Format(Resources.BralefenAnalyzer_IpAdress,
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[3])),
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[4])),
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[5])),
                (int)Microsoft.VisualBasic.Conversion.Val(
                    string.Format(Resources.BralefenAnalyzer_IpAdress1, recvCommandClass.OP[6])));

            connectionInfoEcModel.EcConnectInfo[index].Attribute = string.Format(Resources.BralefenAnalyzer_Attribute,
                recvCommandClass.OP[7], recvCommandClass.OP[8], recvCommandClass.OP[9]);

            // string.Compare here is culture-sensitive and case-sensitive. When the formatted
            // attribute from fields 7 to 9 exactly matches the BralefenAnalyzer_Attribute1
            // resource, it is blanked.
            if (string.Compare(connectionInfoEcModel.EcConnectInfo[index].Attribute, Resources.BralefenAnalyzer_Attribute1) == 0)
            {
                connectionInfoEcModel.EcConnectInfo[index].Attribute = "";
            }

            connectionInfoEcModel.EcConnectInfo[index].DBNo = string.Format(Resources.BralefenAnalyzer_DBNo, recvCommandClass.OP[10]);

            // Field 12 decides the state in three ways: the IndoorInfoCP value clears the slot as
            // above, the IndoorInfoCN value leaves this waiting state in place, and any other
            // value overrides it to connecting.
            connectionInfoEcModel.EcConnectInfo[index].ConnectState = Resources.ConnectionInfoEc_ConnState_WaitForConnection;

            // 接続済み
            if (recvCommandClass.OP[12] != Resources.IndoorInfoCN)
            {
                connectionInfoEcModel.EcConnectInfo[index].ConnectState = Resources.ConnectionInfoEc_ConnState_Connecting;
            }
            return MonitorCommandResponseCheckKind.OK;
        }

        ///-------------------------------------------------------------------------
        /// <summary>
        /// [DF]FU基板ディップスイッチ状態監視レスポンス
        /// </summary>
        /// <param name="rcvCommand">受信コマンド</param>
        /// <param name="dipSwitchValue">各スイッチ値の格納配列</param>
        /// <remarks>
        /// </remarks>
        ///-------------------------------------------------------------------------
        public static void DipSwitchFUMonRes(string rcvCommand, ref bool[,] dipSwitchValue)
        {
            // The method returns nothing, so rejected text cannot be told apart from success. On
            // an empty string, a string shorter than 24 characters, or a prefix mismatch, the
            // array is left exactly as the caller passed it.
            if (string.IsNullOrEmpty(rcvCommand))
            {
                //ディップスイッチ状態：不正応答
                return;
            }

            // 文字列サイズが合致していない場合（文字列サイズ不足）
            if (rcvCommand.Length < 24)
            {
                // ディップスイッチ状態：不正応答
                return;
            }

            // コマンドが、『[DF]　FU⇒MT　ディップスイッチ状態監視レスポンス』でないならば
            if (!rcvCommand.StartsWith(MnetRecieveCommands.FUSwitchMon))
            {
                // ディップスイッチ状態：不正応答
                return;
            }
            // The length and prefix checks run on the text as received, and only the parsed copy
            // is uppercased. A lowercase prefix therefore fails the StartsWith test.
            MnetCommand recvCommandClass = new MnetCommand(rcvCommand.ToUpper());
            // Positions 0 to 7 of rows 0 to 3 come from the bits of fields 6 to 9, and row 4 comes
            // from field 5. The array must have at least six rows and ten columns for the writes
            // below.
            for (int i = 0; i < 8; i++)
            {
                dipSwitchValue[0, i] = (recvCommandClass.OP.GetBit(6, i) == 1);
                dipSwitchValue[1, i] = (recvCommandClass.OP.GetBit(7, i) == 1);
                dipSwitchValue[2, i] = (recvCommandClass.OP.GetBit(8, i) == 1);
                dipSwitchValue[3, i] = (recvCommandClass.OP.GetBit(9, i) == 1);
                dipSwitchValue[4, i] = (recvCommandClass.OP.GetBit(5, i) == 1);
            }

            // Field 10 packs positions 8 and 9 for four rows, two bits each. Bits 0–1 go to row 0,
            // bits 2–3 to row 1, bits 4–5 to row 2 and bits 6–7 to row 3.
            for (int i = 0; i < 2; i++)
            {
                dipSwitchValue[0, i + 8] = (recvCommandClass.OP.GetBit(10, i) == 1);
            }

            for (int i = 2; i < 4; i++)
            {
                dipSwitchValue[1, i + 6] = (recvCommandClass.OP.GetBit(10, i) == 1);
            }

            // For example, when i = 5, row 2 position 9 takes bit 5 of field 10, and row 4
            // position 9 takes bit 5 of field 4.
            for (int i = 4; i < 6; i++)
            {
                dipSwitchValue[2, i + 4] = (recvCommandClass.OP.GetBit(10, i) == 1);
                dipSwitchValue[4, i + 4] = (recvCommandClass.OP.GetBit(4, i) == 1);
            }

            // Bits 6 and 7 of field 4 become positions 0 and 1 of row 5, so that row receives only
            // two values from this response.
            for (int i = 6; i < 8; i++)
            {
                dipSwitchValue[3, i + 2] = (recvCommandClass.OP.GetBit(10, i) == 1);
                dipSwitchValue[5, i-6] = (recvCommandClass.OP.GetBit(4, i) == 1);
            }
            return;
        }

        public static void DipSwitchLCMonRes(string rcvCommand, ref bool[,] dipSwitchValue,
            out OptionalConfiguration.DipSwitchBoardDisplayModel displayModel)
        {
            // The display model is created before any check, so callers always receive a non-null
            // object. Its Enable value stays at the constructor's default when the text is
            // rejected.
            displayModel = new OptionalConfiguration.DipSwitchBoardDisplayModel();

            if (string.IsNullOrEmpty(rcvCommand))
            {
                //ディップスイッチ状態：不正応答
                return;
            }

            // 文字列サイズが合致していない場合（文字列サイズ不足）
            if (rcvCommand.Length < 20)
            {
                // ディップスイッチ状態：不正応答
                return;
            }

            // コマンドが、『[DL]　LC⇒MT　ディップスイッチ状態監視レスポンス』でないならば
            if (!rcvCommand.StartsWith(MnetRecieveCommands.LCSwitchMon))
            {
                // ディップスイッチ状態：不正応答
                return;
            }
            MnetCommand recvCommandClass = new MnetCommand(rcvCommand.ToUpper());
            // Whether the board supports the custom display layout is decided from the parsed
            // response. Only then are the five switch entries added with the numeric arguments
            // shown.
            displayModel.Enable = OptionalConfiguration.DipSwitchBoardDisplayModel.IsSupportDipSwitchCustomDisplay(
                OptionalConfiguration.BoardKind.LC, recvCommandClass);
            if (displayModel.Enable)
            {
                displayModel.AddDisplayModel(recvCommandClass, OptionalConfiguration.SwitchKind.SW2, 10, 0, 10);
                displayModel.AddDisplayModel(recvCommandClass, OptionalConfiguration.SwitchKind.SW5, 10, 1, 10);
                displayModel.AddDisplayModel(recvCommandClass, OptionalConfiguration.SwitchKind.SW7, 10, 2, 10);
                displayModel.AddDisplayModel(recvCommandClass, OptionalConfiguration.SwitchKind.SW6, 10, 3, 8);
                displayModel.AddDisplayModel(recvCommandClass, OptionalConfiguration.SwitchKind.JP, 10, 4, 4);
            }

            // Rows 1, 4, 5 and 6 take positions 0 to 7 from fields 4, 5, 8 and 6 respectively. The
            // array needs at least 15 rows, because row 14 may be written below.
            for (int i = 0; i < 8; i++)
            {
                dipSwitchValue[1, i] = (recvCommandClass.OP.GetBit(4, i) == 1);
                dipSwitchValue[4, i] = (recvCommandClass.OP.GetBit(5, i) == 1);
                dipSwitchValue[5, i] = (recvCommandClass.OP.GetBit(8, i) == 1);
                dipSwitchValue[6, i] = (recvCommandClass.OP.GetBit(6, i) == 1);

            }

            // Field 7 carries the extra positions 8 and 9 in bit pairs: bits 0–1 for row 1, bits
            // 2–3 for row 4 and bits 4–5 for row 6. Row 5 gets no positions beyond 7.
            for (int i = 0; i < 2; i++)
            {
                dipSwitchValue[1, i + 8] = (recvCommandClass.OP.GetBit(7, i) == 1);
            }

            for (int i = 2; i < 4; i++)
            {
                dipSwitchValue[4, i + 6] = (recvCommandClass.OP.GetBit(7, i) == 1);
            }

            for (int i = 4; i < 6; i++)
            {
                dipSwitchValue[6, i + 4] = (recvCommandClass.OP.GetBit(7, i) == 1);
            }

            // Row 14 is filled from the low four bits of field 9 only when the custom display is
            // enabled and its JP entry is enabled. Otherwise row 14 keeps the caller's values.
            if (displayModel.Enable &&
                displayModel[OptionalConfiguration.SwitchKind.JP].Enable)
            {
                for (int i = 0; i < 4; i++)
                {
                    dipSwitchValue[14, i] = (recvCommandClass.OP.GetBit(9, i) == 1);
                }
            }

            return;
        }

        ///-------------------------------------------------------------------------
        /// <summary>
        /// [DG]チラー設定ディップスイッチ監視レスポンス
        /// </summary>
        /// <param name="rcvCommand">受信コマンド</param>
        /// <param name="dipSwitchValue">各スイッチ値の格納配列</param>
        /// <remarks>
        /// </remarks>
        ///-------------------------------------------------------------------------
        public static void DipSwitchChillerMonRes(string rcvCommand, ref bool[,] dipSwitchValue)
        {
            // Rejected text leaves the array unchanged and produces no signal, as in the other
            // void dip-switch readers.
            if (string.IsNullOrEmpty(rcvCommand))
            {
                //ディップスイッチ状態：不正応答
                return;
            }

            // 文字列サイズが合致していない場合（文字列サイズ不足）
            if (rcvCommand.Length < 20)
            {
                // ディップスイッチ状態：不正応答
                return;
            }

            // コマンドが、『[DG]　SW*⇒MT　ディップスイッチ状態監視レスポンス』でないならば
            if (!rcvCommand.StartsWith(MnetRecieveCommands.SwitchInputMon))
            {
                // ディップスイッチ状態：不正応答
                return;
            }
            MnetCommand recvCommandClass = new MnetCommand(rcvCommand.ToUpper());
            // Each of rows 0 to 2 uses a pair of fields: an 8-bit field for positions 0 to 7
            // (fields 3, 5, 7), followed by a field whose bits 0 and 1 give positions 8 and 9
            // (fields 4, 6, 8).
            for (int i = 0; i < 8; i++)
            {
                dipSwitchValue[0, i] = (recvCommandClass.OP.GetBit(3, i) == 1);
                dipSwitchValue[1, i] = (recvCommandClass.OP.GetBit(5, i) == 1);
                dipSwitchValue[2, i] = (recvCommandClass.OP.GetBit(7, i) == 1);
            }

            for (int i = 0; i < 2; i++)
            {
                dipSwitchValue[0, i + 8] = (recvCommandClass.OP.GetBit(4, i) == 1);
                dipSwitchValue[1, i + 8] = (recvCommandClass.OP.GetBit(6, i) == 1);
                dipSwitchValue[2, i + 8] = (recvCommandClass.OP.GetBit(8, i) == 1);
            }

            return;
        }

        public static void DipSwitchNewChillerMonRes(string rcvCommand, ref bool[,] dipSwitchValue)
        {
            // The text is passed to MnetCommand without uppercasing, and validation is left to
            // CheckResponse. At least ten operand fields are required before any row is written.
            MnetCommand res = new MnetCommand(rcvCommand);

            if (res.CheckResponse(MnetRecieveCommands.SwitchInputMon, false) != MnetCommandAnalyzerResult.OK || res.OP.OpCount < 10)
            {
                return;
            }

            // The layout is the same as DipSwitchChillerMonRes but shifted to rows 3 to 6, using
            // field pairs 3/4, 5/6, 7/8 and 9/10. The two readers can therefore share one array
            // without overwriting each other.
            for (int j = 0; j < 8; j++)
            {
                dipSwitchValue[3, j] = (res.OP.GetBit(3, j) == 1);
                dipSwitchValue[4, j] = (res.OP.GetBit(5, j) == 1);
                dipSwitchValue[5, j] = (res.OP.GetBit(7, j) == 1);
                dipSwitchValue[6, j] = (res.OP.GetBit(9, j) == 1);
            }

            for (int j = 0; j < 2; j++)
            {
                dipSwitchValue[3, j + 8] = (res.OP.GetBit(4, j) == 1);
                dipSwitchValue[4, j + 8] = (res.OP.GetBit(6, j) == 1);
                dipSwitchValue[5, j + 8] = (res.OP.GetBit(8, j) == 1);
                dipSwitchValue[6, j + 8] = (res.OP.GetBit(10, j) == 1);
            }
        }

        public static MnetCommandAnalyzerResult DipSwitchHydroMonRes(
                string rcvCommand, ref bool[,] dipSwitchValue)
        {
            // An unexpected or missing command yields NG_NoAnswer, while a correct command with
            // too few fields yields NG_BadAnswer. In both cases no array element is written.
            if (!IsExpectedCommand(rcvCommand, MnetRecieveCommands.SwitchInputMon))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            MnetCommand res = new MnetCommand(rcvCommand);
            if (res.OP.OpCount < 8)
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            // The field order is reversed compared with the chiller readers. Positions 0 to 7 of
            // rows 0 and 1 come from fields 4 and 6, and their positions 8 and 9 come from bits
            // 0–1 of the earlier fields 3 and 5.
            for (int i = 0; i < 8; i++)
            {
                dipSwitchValue[0, i] = (res.OP.GetBit(4, i) == 1);
                dipSwitchValue[1, i] = (res.OP.GetBit(6, i) == 1);
                // Row 13 receives only positions 0 to 7, taken from field 8, so the array must
                // have at least 14 rows.
                dipSwitchValue[13, i] = (res.OP.GetBit(8, i) == 1);
            }
            for (int i = 0; i < 2; i++)
            {
                dipSwitchValue[0, i + 8] = (res.OP.GetBit(3, i) == 1);
                dipSwitchValue[1, i + 8] = (res.OP.GetBit(5, i) == 1);
            }

            return MnetCommandAnalyzerResult.OK;
        }

        public static MnetCommandAnalyzerResult CompTotalTimeMonRes(
                string rcvCmdStr, FunctionIdentifyMonResModel functionIdentify, out CompTotalTime ret)
        {
            // ret is created before the command check, so callers get an object even on NG
            // results. Totals that are not parsed keep whatever CompTotalTime's constructor sets.
            ret = new CompTotalTime();

            if (!IsExpectedCommand(rcvCmdStr, MnetRecieveCommands.MtCommandCompMonitorMon))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            try
            {
                MnetCommand parser = new MnetCommand(rcvCmdStr);

                int numValue;
                // Each total is the decimal parse of three adjacent fields joined as text; for
                // example, "01", "23" and "45" give "012345", which is 12345. If TryParse fails,
                // the total is skipped and OK is still returned.
                if (parser.OP.OpCount >= 5 && int.TryParse(parser.OP[3] + parser.OP[4] + parser.OP[5], out numValue))
                {
                    ret.Comp1 = numValue;
                }

                // When the unit supports lump monitoring, only the first total is read and the
                // method returns OK at once, so Comp2 and Comp3 stay unset.
                if (functionIdentify.CanLumpMonitor)
                {
                    return MnetCommandAnalyzerResult.OK;
                }

                // The second and third totals each need enough operand fields (8 and 11) for their
                // three-field group. A shorter response leaves them unset without changing the
                // result.
                if (parser.OP.OpCount >= 8 && int.TryParse(parser.OP[6] + parser.OP[7] + parser.OP[8], out numValue))
                {
                    ret.Comp2 = numValue;
                }

                if (parser.OP.OpCount >= 11 && int.TryParse(parser.OP[9] + parser.OP[10] + parser.OP[11], out numValue))
                {
                    ret.Comp3 = numValue;
                }
            }
            catch 
            {
                // Any exception in the block above, including one raised when functionIdentify is
                // null, is turned into NG_BadAnswer.
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }

        /// -----------------------------------------------------------------------------
        /// <summary>
        /// [XT]機種識別監視IM⇒MTのコマンドを解析するメソッド
        /// </summary>
        /// <remarks>
        /// </remarks>
        /// -----------------------------------------------------------------------------
        public static MnetCommandAnalyzerResult FunctionIdentifyMonRes(
            string rcvCommand, out FunctionIdentifyMonResModel functionIdentifyMonRes)
        {
            // The model is created before the checks, so callers always receive an object, even
            // with NG_NoAnswer.
            functionIdentifyMonRes = new FunctionIdentifyMonResModel();

            // 受信コマンドが空もしくはnullの場合は、レスポンスNG
            if (string.IsNullOrEmpty(rcvCommand))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // コマンドが、[XT]　IM⇒MT　機種識別監視レスポンスでない場合は、レスポンスNG
            if (!rcvCommand.StartsWith(MnetRecieveCommands.FunctionIdentifyMonitorRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // 受信コマンドを32文字まで'0'で埋める
            rcvCommand = rcvCommand.PadRight(32, '0');

            // The text was padded to 32 characters with '0' just above. Operand fields up to 12
            // therefore exist even for short responses, and padded fields read as zero. The
            // padding is applied after the prefix check and before uppercasing.
            MnetCommand recvCommandClass = new MnetCommand(rcvCommand.ToUpper());

            // Fields 3 and 9 are parsed as hexadecimal. Text that is not hexadecimal throws a
            // FormatException, which this method does not catch.
            var b3Hex = int.Parse(recvCommandClass.OP[3], System.Globalization.NumberStyles.AllowHexSpecifier);
            var b9Hex = int.Parse(recvCommandClass.OP[9], System.Globalization.NumberStyles.AllowHexSpecifier);

            // A field value of 0xFF works as an "invalid" marker. For example, if field 3 is "FF",
            // then CanLumpMonitor, IsShowNowErrorState, HasDateTimeData, HasExpansionTypeCode and
            // IsNewChillerErrorHistory are forced to false, whatever their bits say.
            var isB3_NotFF = b3Hex != 0xFF;
            var isB9_NotFF = b9Hex != 0xFF;

            functionIdentifyMonRes.CanLumpMonitor = recvCommandClass.OP.GetBit(3, 4) == 1 && isB3_NotFF;
            functionIdentifyMonRes.CanOCFunctionSetting = recvCommandClass.OP.GetBit(4, 6) == 1;
            functionIdentifyMonRes.IsShowErrorSystem = recvCommandClass.OP.GetBit(4, 5) == 1;
            functionIdentifyMonRes.IsShowNowErrorState = recvCommandClass.OP.GetBit(4, 4) == 1 && isB3_NotFF;
            functionIdentifyMonRes.HasDateTimeData = recvCommandClass.OP.GetBit(4, 3) == 1 && isB3_NotFF;
            functionIdentifyMonRes.CanPreErrorMonitorByMaintenanceCommand = recvCommandClass.OP.GetBit(4, 1) == 1;

            // The fallbacks differ when field 3 is 0xFF: PreErrorDataCount becomes -1 and
            // ErrorHistoryDataCount becomes 0. Callers can therefore tell an unknown pre-error
            // count apart from a count of zero.
            functionIdentifyMonRes.PreErrorDataCount =
                isB3_NotFF ? int.Parse(recvCommandClass.OP[5], NumberStyles.AllowHexSpecifier) : -1;
            functionIdentifyMonRes.ErrorHistoryDataCount =
                isB3_NotFF ? int.Parse(recvCommandClass.OP[6], NumberStyles.AllowHexSpecifier) : 0;

            functionIdentifyMonRes.IsTrafficReductionCommandSupport = isTrafficReductionCommandSupport(recvCommandClass);
            // Only CanIdentificationIndividualResponse and CanChillerFunctionSetting are gated by
            // field 9 being 0xFF. The other flags from field 9 are gated by field 3, or are not
            // gated at all.
            functionIdentifyMonRes.CanIdentificationIndividualResponse = recvCommandClass.OP.GetBit(9, 4) == 1 && isB9_NotFF;
            functionIdentifyMonRes.CanOperationDataDownload = recvCommandClass.OP.GetBit(9, 3) == 1;
            functionIdentifyMonRes.CanChillerFunctionSetting = recvCommandClass.OP.GetBit(9, 2) == 1 && isB9_NotFF;
            functionIdentifyMonRes.HasExpansionTypeCode = recvCommandClass.OP.GetBit(9, 1) == 1 && isB3_NotFF;
            functionIdentifyMonRes.IsNewChillerErrorHistory = recvCommandClass.OP.GetBit(9, 0) == 1 && isB3_NotFF;
            // Field 11 is placed before field 10 and the result is read as hexadecimal; for
            // example, OP[10] = "34" and OP[11] = "12" give "1234", which is 0x1234 or 4660. When
            // field 3 is 0xFF the value falls back to 0xFFFF.
            functionIdentifyMonRes.ExpansionTypeCode = isB3_NotFF ? int.Parse(string.Join("", recvCommandClass.OP[11], recvCommandClass.OP[10]), NumberStyles.AllowHexSpecifier) : 0xFFFF;
            functionIdentifyMonRes.CanCompMonitor = recvCommandClass.OP.GetBit(9, 5) == 1;
            functionIdentifyMonRes.IsMultiplePreErrorData = recvCommandClass.OP.GetBit(9, 6) == 1;
            // The && is evaluated before the conditional operator. The flag is therefore true only
            // when bit 0 of field 12 is 1 and bit 7 of field 12 is 0.
            functionIdentifyMonRes.HasUnitIdentificationFunction =
                recvCommandClass.OP.GetBit(12, 0) == 1
                && recvCommandClass.OP.GetBit(12, 7) == 0 ? true : false;

            // Once the prefix matches, OK is returned regardless of which flags were set. A parse
            // failure surfaces only as an exception.
            return MnetCommandAnalyzerResult.OK;
        }

        #endregion メソッド
    }
}
