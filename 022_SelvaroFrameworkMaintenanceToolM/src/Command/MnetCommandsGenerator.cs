/*
 * Builds the command text for outgoing requests and pairs it with a target address in a
 * SessionInfo, which the caller then sends. Every method is static and keeps no state; most start
 * from a prefix constant in MnetSendCommands and append operand fields. Those fields are
 * fixed-width decimal ("d2", "d4"), hexadecimal ("x2", "X4"), preformatted caller strings or
 * literal filler pairs, so field order and width are the whole contract with the receiving unit.
 * Setting methods turn models, enums and flag lists into bit masks and code pairs, while monitor
 * methods mostly send a bare prefix or add an index, channel or frame number. A few requests split
 * their data over two frames and return a list, and the nested enums at the end select the codes
 * used by several monitor methods.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC.AHCMonitor;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation;
using System;
using System.Collections.Generic;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// M-NET電文生成ライブラリ
    /// </summary>
    internal static class MnetCommandsGenerator
    {
        // Separators CompMonitor joins its log text with.
        public const string SEP_SPACE = " ";
        public const string SEP_COMMA = ",";

        #region 「接続情報 連携機器設定変更 設定」

        /// <summary>
        /// Builds one change request that lists every child unit in connectionSettingList after the
        /// parent's attribute and address. The count byte is 128 plus the list length, written as
        /// two lowercase hex digits: 3 entries give 131, sent as "83". The parent attribute and
        /// address follow, also in hex, so an attribute of 128 goes out as "80".
        /// </summary>
        public static SessionInfo ConnectInfoSetReq(int adr, List<ConnectionSettingModel> connectionSettingList, int parentAttribute, int parentAddress)
        {
            //送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            //送信電文コマンド部
            sendCmdBuilder.Append(MnetSendCommands.ConnectionInfoChangeSet);

            //対象連携機器項目
            sendCmdBuilder.Append(string.Format("{0:x2}", 128 + connectionSettingList.Count));

            //連携親機器属性
            sendCmdBuilder.Append(string.Format("{0:x2}", parentAttribute));

            //連携親機器アドレス
            sendCmdBuilder.Append(string.Format("{0:x2}", parentAddress));

            // Child pairs are appended in list order, attribute before address. An empty list
            // leaves only the header fields, with a count of "80".
            foreach (ConnectionSettingModel model in connectionSettingList)
            {
                //連携子機器アドレス(10進数)
                int address = 0;
                // The address is held as text. When it is not a decimal integer, TryParse leaves
                // address at 0, so the field goes out as "00" instead of the call failing. A
                // parsed 12 is then written in hex as "0c".
                System.Int32.TryParse(model.Address, out address);

                //連携子機器属性
                sendCmdBuilder.Append(string.Format("{0:x2}", model.AttributeCode));

                //連携子機器アドレス
                sendCmdBuilder.Append(string.Format("{0:x2}", address));
            }

            // The request is sent to adr, not to the parent or child units named in the operands.
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「接続情報 連携機器設定変更 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="targetAttribute"></param>
        /// <param name="targetAddress"></param>
        /// <returns></returns>
        public static SessionInfo ConnectInfoClearReq(int adr, int targetAttribute, int targetAddress)
        {
            // The format writes {1} as the literal 0 and {2} as targetAttribute with no padding.
            // It then writes targetAddress and five zero values as two uppercase hex digits each.
            // For attribute 4 and address 12, the text after the prefix reads "%09" "0" "4" "0201"
            // "0C" "0000000000".
            return new SessionInfo(adr, string.Format("{0}%09{1}{2}" + "0201{3:X2}{4:X2}{5:X2}{6:X2}{7:X2}{8:X2}", MnetSendCommands.ConnectionInfoChangeSet,
                0, targetAttribute, targetAddress, 0, 0, 0, 0, 0, 0));
        }

        #endregion

        #region 「IC機能項目設定 設定」

        /// <summary>
        /// lastingCommand is appended unchanged, so the caller supplies the whole operand already
        /// formatted. FunctionItemSettingReq builds one such operand and sends it to the same
        /// prefix.
        /// </summary>
        public static SessionInfo SetICFunctionItemSettingReq(int adr, string lastingCommand)
        {
            return new SessionInfo(adr, MnetSendCommands.SetICFunctionItemSettingReq + lastingCommand);
        }

        /// <summary>
        /// 「機能項目 設定」を送信する
        /// </summary>
        /// <param name="adr">機種アドレス</param>
        /// <param name="atrCode">機種属性</param>
        /// <param name="funcNo">機能項目NO</param>
        /// <param name="value">設定値</param>
        /// <returns></returns>
        public static SessionInfo FunctionItemSettingReq(int adr, int atrCode, int funcNo, int value, int funcId = 0)
        {
            // The operand is "%06", then attribute, address, item number and value as decimal
            // pairs, the fixed "000001", and a five-digit id. With atrCode 4, adr 5, funcNo 7,
            // value 1 and funcId 0 it reads "%06040507" "01" "000001" "00000". "d2" is only a
            // minimum width, so an attribute of 128 takes three characters and shifts every later
            // field by one.
            string commandStr = "%06";
            commandStr += atrCode.ToString("d2");       //内部機器属性設定
            commandStr += adr.ToString("d2");           //内部機器アドレス設定
            commandStr += funcNo.ToString("d2");        //機能項目設定
            commandStr += value.ToString("d2");
            commandStr += "000001";
            commandStr += funcId.ToString("d5");        //機能識別IDNo.設定

            // The address is sent twice: once as the session target and once inside the operand
            // built above.
            return new SessionInfo(adr, MnetSendCommands.SetICFunctionItemSettingReq + commandStr);
        }

        #endregion

        #region 「強制室内ローテーション 設定」

        /// <summary>
        /// The unit count comes first, as two lowercase hex digits (12 units give "0c"), followed
        /// by the "%03" marker. In FunctionItemSettingReq and SetIndoorUnitFunction the marker
        /// comes first instead.
        /// </summary>
        public static SessionInfo SetForcedRotation(int adr, int unitNumber)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();
            sendCmdBuilder.Append(unitNumber.ToString("x2"));           // 対象室内機台数
            sendCmdBuilder.Append("%03");                               // 対象設定

            return new SessionInfo(adr, MnetSendCommands.ForcedRotationSet + sendCmdBuilder.ToString());
        }

        #endregion


        #region 「室内機設定項目 設定」


        /// <summary>
        /// Builds a function-item request for one indoor unit: the "%06" marker, attribute 128, the
        /// unit address, an item code chosen by functionNo, then the value. Formatting 128 with
        /// "d2" still gives "128", because the width is only a minimum.
        /// </summary>
        public static SessionInfo SetIndoorUnitFunction(int adr, IndoorUnitFunctionSetting.eFunctionNumber functionNo, double value)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            // 機能項目NO
            sendCmdBuilder.Append("%06");
            sendCmdBuilder.Append(128.ToString("d2"));                  // 機器属性
            sendCmdBuilder.Append(adr.ToString("d2"));                  // 機器アドレス

            // Only the two listed function numbers add an item code. Any other value adds nothing,
            // so the value field follows the address directly. IndoorUnitFunctionMonReq uses the
            // same "93"/"92" mapping.
            switch(functionNo)
            {
                case IndoorUnitFunctionSetting.eFunctionNumber.ThermoDifferential:
                    sendCmdBuilder.Append("93");                        // サーモOFF温度差
                    break;
                case IndoorUnitFunctionSetting.eFunctionNumber.DifferentialOfAuto:
                    sendCmdBuilder.Append("92");                        // 強制暖房温度
                    break;
            }
            // 値
            int value_mod = (int)(value * 10);
            // The value is scaled by ten and truncated toward zero before hex formatting: 2.5 and
            // 2.56 both become 25 and go out as "19". A negative value produces eight hex digits,
            // not two.
            sendCmdBuilder.Append(value_mod.ToString("x2"));            // 値

            return new SessionInfo(adr, MnetSendCommands.IndoorUnitFunctionSet + sendCmdBuilder.ToString());
        }

        #endregion

        /// <summary>
        /// 接続情報 連携機器設定変更　送信コマンド作成
        /// </summary>
        /// <param name="tgt">操作機器種別</param>
        /// <param name="dst">操作機器</param>
        /// <param name="src">連携親機器</param>
        /// <returns></returns>
        public static SessionInfo SetConnectionInfoChange(ConnectionInfoChange.eChangeTargetItem  tgt, Units dst, Units src)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // コマンド本体
            sendCmdBuilder.Append(MnetSendCommands.ConnectionInfoChangeSet);

            // Builds a change request for the unit dst: the code for the change type, dst's
            // attribute and address, and, for the two individual change types only, the parent
            // unit src. A change type not listed in the switch appends nothing, which makes the
            // operand two characters shorter.
            switch (tgt)
            {
                case ConnectionInfoChange.eChangeTargetItem.AllDeletion:        // 全連携削除
                    sendCmdBuilder.Append("09");
                    break;
                case ConnectionInfoChange.eChangeTargetItem.RefrigerantDeletion:     // 冷媒連携削除
                    sendCmdBuilder.Append("18");
                    break;
                case ConnectionInfoChange.eChangeTargetItem.ControlDeletion:    // 制御連携削除
                    sendCmdBuilder.Append("28");
                    break;
                case ConnectionInfoChange.eChangeTargetItem.IndividualSetting:  // 個別連携設定
                    sendCmdBuilder.Append("08");
                    break;
                case ConnectionInfoChange.eChangeTargetItem.IndividualDeletion: // 個別連携削除
                    sendCmdBuilder.Append("00");
                    break;
            }
            // Attribute and address go out as decimal pairs. An attribute of 128 takes three
            // characters.
            sendCmdBuilder.Append(dst.AttributeCode.ToString("d2"));      // 操作機器属性
            sendCmdBuilder.Append(dst.Address.ToString("d2"));    // 操作機器アドレス
            // Only individual setting and individual deletion carry the parent pair. For the other
            // change types src is never read.
            if (tgt == ConnectionInfoChange.eChangeTargetItem.IndividualSetting
                || tgt == ConnectionInfoChange.eChangeTargetItem.IndividualDeletion)
            {
                sendCmdBuilder.Append(src.AttributeCode.ToString("d2"));    // 連携親機器属性
                sendCmdBuilder.Append(src.Address.ToString("d2"));    // 連携親機器アドレス
            }

            // The request goes to dst.Address, the unit being changed, rather than to a fixed
            // controller.
            return new SessionInfo(dst.Address, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// Builds an upload or download request for function settings. The operand is "%01", then
        /// either a fixed three-pair block (lump case) or a code chosen by sendUnit's attribute
        /// followed by the backup unit's address and attribute, and finally the direction code. The
        /// request is sent to sendUnit.
        /// </summary>
        public static SessionInfo FunctionSettingUlDlReq(bool isIcLump, Units sendUnit, Units backupUnit, bool isUpload)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            sendCmdBuilder.Append("%01");

            // In the lump case backupUnit is never read.
            if (isIcLump)
            {
                sendCmdBuilder.Append("81");
                sendCmdBuilder.Append("80");
                sendCmdBuilder.Append("00");
            }
            else
            {
                // An attribute of exactly 128 selects "09"; any other attribute selects "11".
                if(sendUnit.AttributeCode == 128)
                    sendCmdBuilder.Append("09");
                else
                    sendCmdBuilder.Append("11");
                // Substring(0, 2) keeps the first two characters of the decimal text. So 7 gives
                // "07", but 128 gives "12": a three-digit value is cut rather than widened. The
                // attribute on the next line is handled the same way.
                sendCmdBuilder.Append(backupUnit.Address.ToString("d2").Substring(0,2));
                sendCmdBuilder.Append(backupUnit.AttributeCode.ToString("d2").Substring(0, 2));
            }

            // The direction code comes last: "09" for upload, "11" for download.
            if(isUpload)
                sendCmdBuilder.Append("09");
            else
                sendCmdBuilder.Append("11");

            return new SessionInfo(sendUnit.Address, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// true sends "11" and false sends "18". The code is the whole operand.
        /// </summary>
        public static SessionInfo AHCSetupFunctionModeSettingReq(int adr, bool setupFunctionMode)
        {
            string commandStr = string.Empty;
            if (setupFunctionMode)
            {
                commandStr = "11";
            }
            else
            {
                commandStr = "18";
            }

            return new SessionInfo(adr, MnetSendCommands.AHCSetupFunctionModeSetting + commandStr);
        }

        /// <summary>
        /// Packs the expand-module choice, a fixed "09" and an eight-bit mask built from isAI into
        /// one operand. The command is the prefix, "%14", the operand and "000000".
        /// </summary>
        public static SessionInfo AHCKishuSettingReq(int adr, UseExpandModule useExpandModule, List<bool> isAI)
        {
            StringBuilder builder = new StringBuilder();

            // The enum's numeric value goes out as a decimal pair.
            builder.Append(((int)useExpandModule).ToString("d2"));
            builder.Append("09");

            int aiValue = 0;
            // Entry i sets bit i. isAI must hold at least eight entries; fewer throws
            // ArgumentOutOfRangeException, and entries after the eighth are ignored. true, false,
            // true followed by five false give 0b101 = 5.
            for (int i = 0; i < 8; i++)
            {
                if (isAI[i] == true)
                {
                    aiValue |= 1 << i;
                }
            }

            // "x2" writes the mask as two lowercase hex digits, so 5 is "05" and all eight flags
            // set is "ff".
            builder.Append(aiValue.ToString("x2"));

            return new SessionInfo(adr, string.Format("{0}%14{1}000000", MnetSendCommands.AHCKishuSetting, builder.ToString()));
        }

        /// <summary>
        /// Sends input names in two frames. Frame 1 carries "00" and the first 13 entries of ahcDI.
        /// Frame 2 carries "01", entries 14 and 15 of ahcDI and the first four entries of ahcEI.
        /// Any other frame number sends the prefix with no operand.
        /// </summary>
        public static SessionInfo AHCNameSetting1Req(int adr, int frame, List<int> ahcDI, List<int> ahcEI)
        {
            StringBuilder builder = new StringBuilder();
            if (frame == 1)
            {
                builder.Append("00");
                // i runs from 1 and reads index i - 1, so ahcDI needs at least 13 entries for
                // frame 1 and at least 15 for frame 2. Each entry is written as a decimal pair.
                for (int i = 1; i <= 13; i++)
                {
                    builder.Append(ahcDI[i - 1].ToString("d2"));
                }
            }
            else if (frame == 2)
            {
                builder.Append("01");
                for (int i = 14; i <= 15; i++)
                {
                    builder.Append(ahcDI[i - 1].ToString("d2"));
                }

                for (int i = 1; i <= 4; i++)
                {
                    builder.Append(ahcEI[i - 1].ToString("d2"));
                }
            }

            return new SessionInfo(adr, MnetSendCommands.AHCNameSetting1 + builder.ToString());
        }

        /// <summary>
        /// Header "03", then the first eight entries of ahcAI as decimal pairs. Fewer than eight
        /// entries throws ArgumentOutOfRangeException.
        /// </summary>
        public static SessionInfo AHCNameSetting2Req(int adr, List<int> ahcAI)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("03");
            for (int i = 1; i <= 8; i++)
            {
                builder.Append(ahcAI[i - 1].ToString("d2"));
            }

            return new SessionInfo(adr, MnetSendCommands.AHCNameSetting2 + builder.ToString());
        }

        /// <summary>
        /// Header "03", nine ahcDO entries, then four ahcEO entries: 13 decimal pairs after the
        /// header.
        /// </summary>
        public static SessionInfo AHCNameSetting3Req(int adr, List<int> ahcDO, List<int> ahcEO)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("03");
            for (int i = 1; i <= 9; i++)
            {
                builder.Append(ahcDO[i - 1].ToString("d2"));
            }

            for (int i = 1; i <= 4; i++)
            {
                builder.Append(ahcEO[i - 1].ToString("d2"));
            }

            return new SessionInfo(adr, MnetSendCommands.AHCNameSetting3 + builder.ToString());
        }

        /// <summary>
        /// Header "03" and the first two entries of ahcAO, each as a decimal pair.
        /// </summary>
        public static SessionInfo AHCNameSetting4Req(int adr, List<int> ahcAO)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("03");
            for (int i = 1; i <= 2; i++)
            {
                builder.Append(ahcAO[i - 1].ToString("d2"));
            }

            return new SessionInfo(adr, MnetSendCommands.AHCNameSetting4 + builder.ToString());
        }

        /// <summary>
        /// Packs remoteFuncitons into bit groups: a 7-bit first group, eleven 8-bit groups and a
        /// 5-bit last group. Exactly 100 entries are read in order, so the array must hold at least
        /// that many. Within each group the earliest entry is bit 0.
        /// </summary>
        public static SessionInfo AHCRemoteIOChangeSettingReq(int adr, bool[] remoteFuncitons, bool isFlexible)
        {
            StringBuilder builder = new StringBuilder();

            // i is the running index into remoteFuncitons and is shared by all three loops, so
            // each group starts where the previous one stopped. The first group reads entries 0-6,
            // the middle groups 7-94 and the last group 95-99.
            int i = 0;
            int num = 0;
            for (int ii = 0; ii < 7; ii++)
            {
                if (remoteFuncitons[i] == true)
                {
                    num |= 1 << ii;
                }
                i++;
            }
            builder.Append(num.ToString("d2"));

            // ii only counts the eleven middle groups (2 through 12); its value never enters the
            // bits.
            for (int ii = 2; ii <= 12; ii++)
            {
                // num is reset for every group, so bits never carry from one group to the next. If
                // entries 7 and 9 are true, the first middle group gets bits 0 and 2, which is
                // value 5.
                num = 0;
                for (int j = 0; j < 8; j++)
                {
                    if (remoteFuncitons[i] == true)
                    {
                        num |= 1 << j;
                    }
                    i++;
                }
                builder.Append(num.ToString("d2"));
            }

            num = 0;
            for (int ii = 0; ii < 5; ii++)
            {
                if (remoteFuncitons[i] == true)
                {
                    num |= 1 << ii;
                }
                i++;
            }

            // The flexible flag shares the last group with the five final entries but sits at bit
            // 7, so bits 5 and 6 stay clear.
            if (isFlexible == true)
            {
                num |= 1 << 7;
            }
            builder.Append(num.ToString("d2"));

            return new SessionInfo(adr, MnetSendCommands.AHCRemoteIOChangeSetting + builder.ToString());
        }

        /// <summary>
        /// Builds one frame of a multi-frame detail setting: frame count, one-based frame number,
        /// IO number, an address band code, seven bytes of address bitmap, a contents code and a
        /// display byte. The band is chosen from the first entry of model.AddressList, and every
        /// address in the list is then matched against that band.
        /// </summary>
        public static SessionInfo AHCRemoteIODetailSettingReq(int adr, AHCRemoteIOSettingTable.RemoteIOTableModel model, int index, int count)
        {
            SessionInfo info = new SessionInfo();
            StringBuilder builder = new StringBuilder();
            // count is the total number of frames and index is zero-based, so index 0 is sent as
            // frame "01".
            builder.Append(count.ToString("d2"));
            builder.Append((index + 1).ToString("d2"));
            builder.Append(model.IONo.ToString("d2"));

            int offset = 0;
            // An empty address list sends the first band code with offset 0, and the bitmap loop
            // below then finds no address to mark.
            if (model.AddressList.Count != 0)
            {
                // Bands are 50 wide: 1-50 use offset 0, 51-100 use 50, and so on up to 251-254
                // with offset 250. A first address of 73 selects "11" and offset 50, so address 73
                // later lands on slot j = 23, which is bit 6 of the third bitmap byte. A first
                // address above 254 falls back to the first band code with offset 0.
                if (model.AddressList[0] < 51)
                {
                    builder.Append("09");
                }
                else if (model.AddressList[0] < 101)
                {
                    builder.Append("11");
                    offset = 50;
                }
                else if (model.AddressList[0] < 151)
                {
                    builder.Append("18");
                    offset = 100;
                }
                else if (model.AddressList[0] < 201)
                {
                    builder.Append("19");
                    offset = 150;
                }
                else if (model.AddressList[0] < 251)
                {
                    builder.Append("28");
                    offset = 200;
                }
                else if (model.AddressList[0] <= 254)
                {
                    builder.Append("29");
                    offset = 250;
                }
                else
                {
                    builder.Append("09");
                }
            }
            else
            {
                builder.Append("09");
            }

            // j numbers the bitmap slots 1 to 56 across the seven bytes (ii 5 through 11), and
            // slot j matches address j + offset. Slots 51-56 therefore match addresses in the next
            // band when they appear in the list.
            int j = 1;
            int num = 0;
            // CommandNo is split into three parts. Its low four bits move to bits 4-7 and go into
            // the last bitmap byte; bits 6-7 move down to bits 5-6, and bits 4-5 move down to bits
            // 2-3, of the display byte. For CommandNo 0xD3 the three parts are 0x30, 0x60 and
            // 0x04.
            int commandNo = ((model.CommandNo & 15) << 4);
            int andOrDisp = (model.CommandNo & 192) >> 1;
            int flexibility = (model.CommandNo & 48) >> 2;
            for (int ii = 5; ii <= 11; ii++)
            {
                num = 0;
                for (int k = 0; k < 8; k++)
                {
                    // Contains is checked once per slot, so list order and duplicate addresses
                    // make no difference. Addresses outside offset+1 to offset+56 are ignored.
                    if (model.AddressList.Contains(j + offset))
                    {
                        num |= 1 << k;
                    }
                    j++;
                }

                // Only the last bitmap byte gets the command nibble ORed into it.
                if (ii == 11)
                {
                    num |= commandNo;
                }
                builder.Append(num.ToString("d2"));
            }

            // With no contents the filler "09" is sent; otherwise the contents code is sent as a
            // decimal pair.
            if (model.Contents.ContentsKind == AHCRemoteIOSettingTable.PropertyKind.None)
            {
                builder.Append("09");
            }
            else
            {
                builder.Append(model.Contents.Contents.ToString("d2"));
            }

            // Display bit 0 is IsAndOrDisp, bit 1 is set when AndOr is 0, and the CommandNo parts
            // fill bits 2-3 and 5-6. With IsAndOrDisp true, AndOr 0 and CommandNo 0xD3 the value
            // is 1 + 2 + 0x60 + 0x04 = 103.
            int display = 0;
            display |= model.IsAndOrDisp == true ? 1 : 0;
            display |= model.AndOr == 0 ? (1 << 1) : 0;
            display |= andOrDisp;
            display |= flexibility;
            builder.Append(display.ToString("d2"));

            return new SessionInfo(adr, MnetSendCommands.AHCRemoteIODetailSetting + builder.ToString());
        }

        /// <summary>
        /// Sends the range, then 13 bytes of port flags packed eight per byte with bit 0 first.
        /// Only 100 flags are read, so ioList needs at least 100 entries, and the thirteenth byte
        /// carries flags 96-99 in bits 0-3.
        /// </summary>
        public static SessionInfo AHCFXPortChangeReq(int addrrees, int range, List<bool> ioList)
        {
            StringBuilder builder = new StringBuilder();

            int i = 0;
            int num = 0;
            builder.Append(range.ToString("d2"));
            for (int ii = 2; ii <= 14; ii++)
            {
                num = 0;
                for (int j = 0; j < 8; j++)
                {
                    // The break only leaves the inner loop. The outer loop still appends the
                    // thirteenth byte with the bits set before index 100.
                    if (i >= 100) break;
                    if (ioList[i] == true)
                    {
                        num |= 1 << j;
                    }
                    i++;
                }
                builder.Append(num.ToString("d2"));
            }

            return new SessionInfo(addrrees, MnetSendCommands.AHCFXPortChange + builder.ToString());
        }

        /// <summary>
        /// Builds the detail frame for a display-format row: IO number, filler "09", the first
        /// Modbus address as four lowercase hex digits, a flag byte, two fillers and the unit code.
        /// ModbusAddressList must hold at least one entry.
        /// </summary>
        public static SessionInfo AHCFXDetailSettingReq(int address, AHCFX.FXDisplayFormatTable.Model displayFormat)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(displayFormat.IONo.ToString("d2"));
            builder.Append("09");
            // Only the first Modbus address is sent; address 40001 goes out as "9c41".
            builder.Append(displayFormat.ModbusAddressList[0].ToString("x4"));

            //--- 初期化
            int disp = 0;

            //--- データ書込取込区分
            if (displayFormat.MonitorOperation == AHCFX.FXDisplayFormatTable.Model.MoniOpeEnum.Operation)
            {
                disp |= (1 << 0);
            }
            //--- データ型
            if (displayFormat.AnalogDigital == AHCFX.FXDisplayFormatTable.Model.AnaDigiEnum.Analog)
            {
                disp |= (1 << 1);
            }
            //--- データ長
            if (displayFormat.Digits == 10)
            {
                disp |= (1 << 2);
            }
            // The flag byte has bit 0 set for Operation, bit 1 for Analog, and bit 2 when Digits
            // is exactly 10. Operation, Analog and 10 digits give 7, sent as "07"; any other digit
            // count leaves bit 2 clear.
            builder.Append(disp.ToString("x2"));
            builder.Append("09");
            builder.Append("09");
            builder.Append(displayFormat.UnitCode.ToString("d2"));

            return new SessionInfo(address, MnetSendCommands.AHCFXDetailSetting + builder.ToString());
        }

        /// <summary>
        /// Builds the detail frame for an IO data row. It uses the same prefix and the same
        /// seven-field order as the display-format overload, but the second and fifth slots carry
        /// the M-NET address and the register number when the row needs them.
        /// </summary>
        public static SessionInfo AHCFXDetailSettingReq(int address, AHCFX.FXIODataTable.Model ioData)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(ioData.IONo.ToString("d2"));
            //--- M-NetアドレスとModbusアドレス
            if (ioData.IsRequiredMNet == true)
            {
                // Only the first M-NET address is sent, so the list must be non-empty whenever
                // IsRequiredMNet is true. Otherwise the filler takes its place.
                builder.Append(ioData.MNetAddressList[0].ToString("d2"));
            }
            else
            {
                builder.Append("09");
            }
            builder.Append(ioData.ModbusAddressList[0].ToString("x4"));

            //--- 初期化
            int disp = 0;

            //--- データ書込取込区分
            if (ioData.MonitorOperation == AHCFX.FXIODataTable.Model.MoniOpeEnum.Operation)
            {
                disp |= (1 << 0);
            }
            // Only bit 0 can be set here, so this byte is always "00" or "01".
            builder.Append(disp.ToString("x2"));

            //--- レジスタNo
            if (ioData.IsRequiredRegisterNo == true)
            {
                // As with the M-NET address, only the first register number is used, and the
                // filler replaces it when IsRequiredRegisterNo is false.
                builder.Append(ioData.RegisterNoList[0].ToString("d2"));
            }
            else
            {
                builder.Append("09");
            }

            builder.Append("09");
            builder.Append(ioData.UnitCode.ToString("d2"));

            return new SessionInfo(address, MnetSendCommands.AHCFXDetailSetting + builder.ToString());
        }

        /// <summary>
        /// Encodes the upper and lower limits, which arrive as text, as ten-character fields. The
        /// absolute value is formatted with Digits digits and UpperPoint decimals and the point is
        /// removed. A negative sign adds 8 to the first digit, and the field is left-padded with
        /// 'F'.
        /// </summary>
        public static SessionInfo AHCFXRangeSettingReq(int address, AHCFX.FXDisplayFormatTable.Model displayFormat)
        {
            StringBuilder builder = new StringBuilder();

            string posi_segment;
            // posi_segment is a custom numeric format made of zeros. Digits 6 with UpperPoint 2
            // gives "0000.00"; with UpperPoint 0 it gives "000000".
            if (displayFormat.UpperPoint == 0)
            {
                posi_segment = new string('0', displayFormat.Digits);
            }
            else
            {
                posi_segment = String.Format("{0}.{1}", new string('0', displayFormat.Digits - displayFormat.UpperPoint), new string('0', displayFormat.UpperPoint));
            }

            builder.Append(displayFormat.IONo.ToString("d2"));
            //--- 上限値処理
            string value_upper = System.Math.Abs(double.Parse(displayFormat.Upper)).ToString(posi_segment).Replace(".", "");
            if (System.Math.Sign(double.Parse(displayFormat.Upper)) == -1)
            {
                int value = int.Parse(value_upper[0].ToString());
                value += 8;
                value_upper = value.ToString() + value_upper.Substring(1, value_upper.Length - 1);
            }
            // The pad count is 10 minus the encoded length, so a 10-digit format gets no 'F' and a
            // 6-digit format gets four.
            builder.Append("".PadRight(10 - value_upper.Length, 'F') + value_upper);

            //--- 下限値処理
            string value_lower = System.Math.Abs(double.Parse(displayFormat.Lower)).ToString(posi_segment).Replace(".", "");
            if (System.Math.Sign(double.Parse(displayFormat.Lower)) == -1)
            {
                int value = int.Parse(value_lower[0].ToString());
                value += 8;
                value_lower = value.ToString() + value_lower.Substring(1, value_lower.Length - 1);
            }
            builder.Append("".PadRight(10 - value_lower.Length, 'F') + value_lower);

            return new SessionInfo(address, MnetSendCommands.AHCFXRangeSetting + builder.ToString());
        }

        /// <summary>
        /// 「インターロック運転モード 設定」
        /// </summary>
        /// <param name="adr">機種アドレス</param>
        /// <returns></returns>
        public static SessionInfo SetInterlockOperationMode(int adr, InterlockOperationModeModel interlockOpeMode)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Writes ten two-character fields: entries 1 and 2 of the model arrays (index 0 is not
            // read), then eight "09" fillers. Each entry starts at 0x30 (48), adds 1 when the
            // prohibition command is disabled and 2 when operation during abnormality is
            // permitted, and is written in decimal. The four combinations give "48" to "51".
            for (int i = 1; i <= 2; i++)
            {
                int data = 0x30;
                if (!interlockOpeMode.ProhibitionCmdEnabled[i])
                {
                    data |= 0x1;
                }
                if (interlockOpeMode.OperationInAbnormalPermitted[i])
                {
                    data |= 0x2;
                }
                sendCmdBuilder.Append(data.ToString("d2"));
            }
            for (int i = 0; i < 8; i++)
            {
                sendCmdBuilder.Append("09");
            }

            return new SessionInfo(adr, MnetSendCommands.InterlockOperationModeSet + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「インターロック通信周期 設定」
        /// </summary>
        /// <param name="adr">機種アドレス</param>
        /// <returns></returns>
        public static SessionInfo SetInterlockInterval(int adr, int interval)
        {
            StringBuilder commandStr = new StringBuilder();
            // The operand is the fixed "0109" followed by the interval in four decimal digits.
            // Right keeps the last four characters, so 75 gives "0075" and 12345 gives "2345".
            commandStr.Append("0109");
            commandStr.Append(Microsoft.VisualBasic.Strings.Right(interval.ToString("d4"), 4));

            return new SessionInfo(adr, MnetSendCommands.InterlockIntervalSet + commandStr.ToString());
        }

        /// <summary>
        /// 「M-NETインターロック運転 設定」
        /// </summary>
        /// <param name="adr">機種アドレス</param>
        /// <returns></returns>
        public static SessionInfo SetInterlockMNetOperation(int adr, int interlockNumber, InterlockOperationModel interlockOpe, EnvMcSettingModel mcSetting, ValueDisplayTypeModel.TempDisplayType currentType)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // 機能項目Noオペランド
            sendCmdBuilder.Append(interlockNumber.ToString("d2"));                                      // DDCインターロック番号
            // Fields follow in this order: number, form, detection operands, then unit and three
            // thresholds. The condition, threshold and BCD encodings come from
            // InterlockOperationModel methods, and currentType is passed to the BCD methods with
            // each threshold.
            sendCmdBuilder.Append("01");                                                                // 形態

            // 検出オペランド
            sendCmdBuilder.Append(interlockOpe.SendInterval.ToString("d2"));                            // 送信周期
            sendCmdBuilder.Append(interlockOpe.InterlockAddress.ToString("d2"));                        // 連携アドレス
            sendCmdBuilder.Append("04");                                                                // 属性(80h)
            sendCmdBuilder.Append(interlockOpe.DetectionChNumber.ToString("d2"));                       // 外部入出力(CH)番号
            sendCmdBuilder.Append(interlockOpe.InterlockConditionToHexCode());                          // 判定条件
            string valueSetting = interlockOpe.ThresholdSettingToHexCode();                             // 閾値設定
            sendCmdBuilder.Append(valueSetting);

            // MNETインターロック運転オペランド
            sendCmdBuilder.Append(EnvMcUtility.MeasCategotyToUnitCodeStr(interlockOpe.MeasCategory));   // 単位
            // The unit field comes from MeasCategory through EnvMcUtility. Only the three BCD
            // threshold fields receive currentType.
            sendCmdBuilder.Append(interlockOpe.UpperThresholdToBcdCode(currentType));                   // 上限閾値
            sendCmdBuilder.Append(interlockOpe.LowerThresholdToBcdCode(currentType));                   // 下限閾値
            sendCmdBuilder.Append(interlockOpe.DifferentialToBcdCode(currentType));                     // 差分閾値

            return new SessionInfo(adr, MnetSendCommands.InterlockMNetOperationSet + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// インターロック(M-NET運転)リセットコマンド
        /// </summary>
        public static SessionInfo ResetInterlockMNetOperation(int adr, int interlockNumber)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Uses the same prefix as the set request, with only the interlock number and the
            // filler "09" as operand.
            sendCmdBuilder.Append(interlockNumber.ToString("d2"));
            sendCmdBuilder.Append("09");

            return new SessionInfo(adr, MnetSendCommands.InterlockMNetOperationSet + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「インターロック運転条件命令送信 設定」
        /// </summary>
        /// <param name="adr">機種アドレス</param>
        /// <returns></returns>
        public static List<SessionInfo> SetInterlockOperationCmd(int adr, int interlockNumber, InterlockOperationCmdModel interlockOpeCmd)
        {
            // Splits MnetCmd over one or two frames and returns one SessionInfo per frame, in
            // frame order. Each frame repeats the same header: frame count, frame number,
            // interlock number, form and operand count.
            List<SessionInfo> sendList = new List<SessionInfo>();

            int frameCount = 1;
            // A command longer than 14 characters gets two frames. Frame 1 takes the first 18
            // characters; Strings.Left returns the whole string when it is shorter.
            if (interlockOpeCmd.MnetCmd.Length > 14) frameCount = 2;

            StringBuilder sendCmdBuilder = new StringBuilder();
            for (int i = 0; i < frameCount; i++)
            {
                sendCmdBuilder.Append(frameCount.ToString("d2"));                                              // F数
                sendCmdBuilder.Append((i + 1).ToString("d2"));                                                 // F番
                sendCmdBuilder.Append(interlockNumber.ToString("d2"));                                         // DDCインターロック番号
                sendCmdBuilder.Append("09");                                                                   // 形態
                sendCmdBuilder.Append(interlockOpeCmd.OperandCount.ToString("d2"));                            // オペランド数
                if (i == 0)
                {
                    sendCmdBuilder.Append(Microsoft.VisualBasic.Strings.Left(interlockOpeCmd.MnetCmd, 18));    // オペランド
                }
                else
                {
                    // Frame 2 repeats the first four characters and then appends everything from
                    // position 19 (Mid is one-based, so this is index 18). A 30-character command
                    // gives characters 1-4 and 19-30. For a 16-character command Mid returns an
                    // empty string, so frame 2 carries only the first four characters.
                    sendCmdBuilder.Append(Microsoft.VisualBasic.Strings.Left(interlockOpeCmd.MnetCmd, 4) + Microsoft.VisualBasic.Strings.Mid(interlockOpeCmd.MnetCmd, 19));
                }

                sendList.Add(new SessionInfo(adr, MnetSendCommands.InterlockOperationCmdSet + sendCmdBuilder.ToString()));
                // Clearing the builder keeps frame 2 from starting with frame 1's text.
                sendCmdBuilder.Length = 0;
            }

            return sendList;
        }


        // 「インターロック異常送信情報設定 設定」
        /// <summary>
        /// 「インターロック異常送信情報設定 設定」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SetInterlockErrorReportSetting(int adr)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // The builder stays empty, so the request is the bare prefix. SetErrorReportSetting
            // sends the same prefix with operands.
            return new SessionInfo(adr, MnetSendCommands.InterlockErrorReportSettingSet + sendCmdBuilder.ToString());
        }

        // 「リンケージ接点運転設定 設定」
        /// <summary>
        /// 「「リンケージ接点運転 設定」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SetInterlockContactOperation(int adr)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Sends only the prefix. SetContactInterlockOperationSetting and
            // ResetInterlockContactOperation use the same prefix with operands.
            return new SessionInfo(adr, MnetSendCommands.InterlockContactOperationSet + sendCmdBuilder.ToString());
        }

        // 「DDC入出力 機能設定　設定」
        /// <summary>
        /// 「設定」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SetOldEnvMcIOClassification(int adr, int chNo, int ioType, int machneTypeCode, int tableNo, int unitCode)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Writes six decimal pairs in fixed order: channel, applied type, machine type code,
            // table number, a fixed filler and unit code. Each value of 100 or more widens its
            // field to three characters.
            sendCmdBuilder.Append(chNo.ToString("d2"));                     // 外部入出力 (ch)番号
            sendCmdBuilder.Append(ioType.ToString("d2"));                   // 適用種類
            sendCmdBuilder.Append(machneTypeCode.ToString("d2"));           // 重要度

            sendCmdBuilder.Append(tableNo.ToString("d2"));                  // 対象機種テーブル
            sendCmdBuilder.Append("09");                                    // 制御機器属性
            sendCmdBuilder.Append(unitCode.ToString("d2"));                 // 単位コード

            // SetOldMcIOClassification sends to the same prefix, with a pulse value's integer and
            // hundredths in place of the table number and filler.
            return new SessionInfo(adr, MnetSendCommands.OldMcIOClassificationSet + sendCmdBuilder.ToString());
        }

        // 「DDC入出力 機能設定　設定」
        /// <summary>
        /// 「設定」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SetOldMeasMcTimeZoneSetting(int adr, int chNo, System.DayOfWeek weekDay, TimeZoneModel timeZone)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // 入出力統合熱量メータのch全体のとき
            sendCmdBuilder.Append(chNo.ToString("d2"));
            // Weekday codes run Sunday "09", Monday "11" through Saturday "16".
            // OldMeasMcTimeZoneSettingMonReq uses the same table, so a change must be made in both
            // places. The default branch adds nothing and is reached only by a value outside the
            // seven DayOfWeek members.
            switch (weekDay)
            {
                case System.DayOfWeek.Sunday:
                    sendCmdBuilder.Append("09");
                    break;
                case System.DayOfWeek.Monday:
                    sendCmdBuilder.Append("11");
                    break;
                case System.DayOfWeek.Tuesday:
                    sendCmdBuilder.Append("12");
                    break;
                case System.DayOfWeek.Wednesday:
                    sendCmdBuilder.Append("13");
                    break;
                case System.DayOfWeek.Thursday:
                    sendCmdBuilder.Append("14");
                    break;
                case System.DayOfWeek.Friday:
                    sendCmdBuilder.Append("15");
                    break;
                case System.DayOfWeek.Saturday:
                    sendCmdBuilder.Append("16");
                    break;
                default:
                    sendCmdBuilder.Append("");
                    break;
            }
            // Start and end come from the TimeSpan Hours and Minutes components, so 08:30 gives
            // "0830". Any days part of a TimeSpan is not sent.
            sendCmdBuilder.Append(timeZone.StartTime.Hours.ToString("d2"));      // 開始(時)
            sendCmdBuilder.Append(timeZone.StartTime.Minutes.ToString("d2"));    // 開始(分)
            sendCmdBuilder.Append(timeZone.EndTime.Hours.ToString("d2"));        // 終了(時)
            sendCmdBuilder.Append(timeZone.EndTime.Minutes.ToString("d2"));      // 終了(分)

            return new SessionInfo(adr, MnetSendCommands.OldMeasMcTimeZoneSettingSet + sendCmdBuilder.ToString());
        }

        // 「DDC入出力 機能設定　設定」
        /// <summary>
        /// 「設定」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SetOldMcIOClassification(int adr, int chNo, ConnectDeviceModel ioClassification)
        {
            // Local code tables for the three switches below. In each switch an unknown enum value
            // maps to 15.
            const int ioClassificationCode_aPulse = 0;
            const int ioClassificationCode_cPulse = 1;
            const int ioClassificationCode_NoUse = 2;
            const int ioClassificationCode_NoSettingValue = 15;

            const int machineTypeCode_100V = 0;
            const int machineTypeCode_200V = 1;
            const int machineTypeCode_Gas = 2;
            const int machineTypeCode_Water = 3;
            const int machineTypeCode_Calorie = 4;
            const int machineTypeCode_Whole100V = 5;
            const int machineTypeCode_Whole200V = 6;
            const int machineTypeCode_NoSettingValue = 15;

            const int unitCode_kWhAll = 22;
            const int unitCode_kWhPower = 23;
            const int unitCode_m3 = 24;
            const int unitCode_liter = 25;
            const int unitCode_Mcal = 26;
            const int unitCode_NoSettingValue = 15;

            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Field order: channel, applied-type code, machine-type code, integer part,
            // hundredths, unit code.
            sendCmdBuilder.Append(chNo.ToString("d2"));         // DDC入出力(ch)番号

            // 適用種類
            switch (ioClassification.IOClassification)
            {
                case ConnectDeviceModel.IoClassification.aPulse:
                    sendCmdBuilder.Append(ioClassificationCode_aPulse.ToString("d2"));
                    break;
                case ConnectDeviceModel.IoClassification.cPulse:
                    sendCmdBuilder.Append(ioClassificationCode_cPulse.ToString("d2"));
                    break;
                case ConnectDeviceModel.IoClassification.NoUse:
                    sendCmdBuilder.Append(ioClassificationCode_NoUse.ToString("d2"));
                    break;
                default:
                    sendCmdBuilder.Append(ioClassificationCode_NoSettingValue.ToString("d2"));
                    break;
            }

            // 機種分類
            switch (ioClassification.DeviceClassification)
            {
                case ConnectDeviceModel.ConnectDeviceName.Power100V:
                    sendCmdBuilder.Append(machineTypeCode_100V.ToString("d2"));
                    break;
                case ConnectDeviceModel.ConnectDeviceName.Power200V:
                    sendCmdBuilder.Append(machineTypeCode_200V.ToString("d2"));
                    break;
                case ConnectDeviceModel.ConnectDeviceName.Gas:
                    sendCmdBuilder.Append(machineTypeCode_Gas.ToString("d2"));
                    break;
                case ConnectDeviceModel.ConnectDeviceName.Water:
                    sendCmdBuilder.Append(machineTypeCode_Water.ToString("d2"));
                    break;
                case ConnectDeviceModel.ConnectDeviceName.Calorie:
                    sendCmdBuilder.Append(machineTypeCode_Calorie.ToString("d2"));
                    break;
                case ConnectDeviceModel.ConnectDeviceName.Whole100V:
                    sendCmdBuilder.Append(machineTypeCode_Whole100V.ToString("d2"));
                    break;
                case ConnectDeviceModel.ConnectDeviceName.Whole200V:
                    sendCmdBuilder.Append(machineTypeCode_Whole200V.ToString("d2"));
                    break;
                default:
                    sendCmdBuilder.Append(machineTypeCode_NoSettingValue.ToString("d2"));
                    break;
            }

            // パルス値
            int integerValue = (int)Math.Floor(ioClassification.PulseValue);            // 整数部
            // The pulse value is split into its floor and two decimal digits. For 2.75 the first
            // field is "02" and the second is Round(275) - 200 = 75, sent as "75". An integer part
            // of 100 or more widens the first field to three digits.
            sendCmdBuilder.Append(integerValue.ToString("d2"));
            // Math.Round uses banker's rounding at exact midpoints, so the hundredths are rounded
            // rather than truncated.
            int decimalValue = (int)Math.Round(ioClassification.PulseValue * 100) - integerValue * 100;       // 小数部
            sendCmdBuilder.Append(decimalValue.ToString("d2"));

            // 単位
            switch (ioClassification.Unit)
            {
                case ConnectDeviceModel.PulseUnit.kWhAll:
                    sendCmdBuilder.Append(unitCode_kWhAll.ToString("d2"));
                    break;
                case ConnectDeviceModel.PulseUnit.kWhPower:
                    sendCmdBuilder.Append(unitCode_kWhPower.ToString("d2"));
                    break;
                case ConnectDeviceModel.PulseUnit.m3:
                    sendCmdBuilder.Append(unitCode_m3.ToString("d2"));
                    break;
                case ConnectDeviceModel.PulseUnit.liter:
                    sendCmdBuilder.Append(unitCode_liter.ToString("d2"));
                    break;
                case ConnectDeviceModel.PulseUnit.Mcal:
                    sendCmdBuilder.Append(unitCode_Mcal.ToString("d2"));
                    break;
                default:
                    sendCmdBuilder.Append(unitCode_NoSettingValue.ToString("d2"));
                    break;
            }

            return new SessionInfo(adr, MnetSendCommands.OldMcIOClassificationSet + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「インターロック運転モード 設定」
        /// </summary>
        /// <param name="adr">機種アドレス</param>
        /// <returns></returns>
        public static SessionInfo SetInterlockRunMode(int adr, InterlockRunModeModel interlockOpeMode)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Same layout and prefix as SetInterlockOperationMode, but for six entries (indexes
            // 1-6) followed by four fillers, still ten fields in all. The values are again 48 to
            // 51, and the arrays must hold at least seven entries.
            for (int i = 1; i <= 6; i++)
            {
                int data = 0x30;
                if (!interlockOpeMode.ProhibitionCmdEnabled[i])
                {
                    data |= 0x1;
                }
                if (interlockOpeMode.OperationInAbnormalPermitted[i])
                {
                    data |= 0x2;
                }
                sendCmdBuilder.Append(data.ToString("d2"));
            }
            for (int i = 0; i < 4; i++)
            {
                sendCmdBuilder.Append("09");
            }

            return new SessionInfo(adr, MnetSendCommands.InterlockOperationModeSet + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「インターロック異常送信情報設定 設定」送信コマンド
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SetErrorReportSetting(int adr, ErrorReportSettingModel interlockOpeMode)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();
            // Entries 1-6 start at 0x10 (16) and add 1 when abnormality output is on, so each
            // field is "16" or "17". Four "09" fillers follow to make ten fields, and the array
            // must hold at least seven entries.
            for (int i = 1; i <= 6; i++)
            {
                int data = 0x10;
                if (interlockOpeMode.OperationAbnormalityOutput[i])
                {
                    data |= 0x1;
                }
                sendCmdBuilder.Append(data.ToString("d2"));
            }
            for (int i = 0; i < 4; i++)
            {
                sendCmdBuilder.Append("09");
            }

            return new SessionInfo(adr, MnetSendCommands.InterlockErrorReportSettingSet + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「インターロック運転条件命令送信 設定」
        /// </summary>
        /// <param name="adr">機種アドレス</param>
        /// <returns></returns>
        public static SessionInfo SetInterlockMNetOperationSetting(int adr, int interlockNumber, MNetInterlockOperationModel interlockOpe, ValueDisplayTypeModel.TempDisplayType currentType)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // 機能項目Noオペランド
            sendCmdBuilder.Append(interlockNumber.ToString("d2"));                  // 番号
            // This variant sends fixed form and interval fields and fills all seven threshold and
            // spare slots with "04". So, unlike SetInterlockMNetOperation, no threshold values
            // from the model reach the command.
            sendCmdBuilder.Append("01");                                            // 形態
            sendCmdBuilder.Append("09");                                            // 送信周期

            // 検出オペランド
            sendCmdBuilder.Append(interlockOpe.InterlockAddress.ToString("d2"));    // 連携アドレス
            sendCmdBuilder.Append("04");                                            // 属性(80h)
            sendCmdBuilder.Append(interlockOpe.DetectionChNumber.ToString("d2"));   // 外部入出力(CH)番号
            sendCmdBuilder.Append(interlockOpe.InterlockConditionToHexCode());      // 判定条件

            // MNETインターロック運転オペランド
            sendCmdBuilder.Append("04");                                    // 上限閾値予備
            sendCmdBuilder.Append("04");                                    // 上限閾値
            sendCmdBuilder.Append("04");                                    // 下限閾値予備
            sendCmdBuilder.Append("04");                                    // 下限閾値
            sendCmdBuilder.Append("04");                                    // 予備
            sendCmdBuilder.Append("04");                                    // 予備
            sendCmdBuilder.Append("04");                                    // 予備

            return new SessionInfo(adr, MnetSendCommands.InterlockMNetOperationSet + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「インターロック運転条件命令送信 設定」
        /// </summary>
        /// <param name="adr">機種アドレス</param>
        /// <returns></returns>
        public static List<SessionInfo> SendInterlockOperationCommandSetting(int adr, int interlockNumber, MNetInterlockOperationCmdModel interlockOpeCmd)
        {
            // Same two-frame split as SetInterlockOperationCmd, for
            // MNetInterlockOperationCmdModel. A command over 14 characters gives two frames; frame
            // 1 takes the first 18 characters, and frame 2 takes the first four plus everything
            // from position 19.
            List<SessionInfo> sendList = new List<SessionInfo>();

            // フレーム構成
            int frameCount = 1;
            if (interlockOpeCmd.MnetCmd.Length > 14) frameCount = 2;

            StringBuilder sendCmdBuilder = new StringBuilder();
            for (int i = 0; i < frameCount; i++)
            {
                sendCmdBuilder.Append(frameCount.ToString("d2"));                                              // F数
                sendCmdBuilder.Append((i + 1).ToString("d2"));                                                 // F番
                sendCmdBuilder.Append(interlockNumber.ToString("d2"));                                         // DDCインターロック番号
                sendCmdBuilder.Append("09");                                                                   // 形態
                sendCmdBuilder.Append(interlockOpeCmd.OperandCount.ToString("d2"));                            // オペランド数
                if (i == 0)
                {
                    sendCmdBuilder.Append(Microsoft.VisualBasic.Strings.Left(interlockOpeCmd.MnetCmd, 18));    // オペランド
                }
                else
                {
                    sendCmdBuilder.Append(Microsoft.VisualBasic.Strings.Left(interlockOpeCmd.MnetCmd, 4) + Microsoft.VisualBasic.Strings.Mid(interlockOpeCmd.MnetCmd, 19));
                }

                sendList.Add(new SessionInfo(adr, MnetSendCommands.InterlockOperationCmdSet + sendCmdBuilder.ToString()));
                // The builder is cleared between frames so frame 2 does not carry frame 1's text.
                sendCmdBuilder.Length = 0;
            }

            return sendList;
        }

        /// <summary>
        /// 「接点インターロック運転設定 設定」
        /// </summary>
        /// <param name="adr">機種アドレス</param>
        /// <returns></returns>
        public static SessionInfo SetContactInterlockOperationSetting(int adr, int interlockNumber, MNetInterlockOperationModel interlockOpe, ValueDisplayTypeModel.TempDisplayType currentType)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // 機能項目Noオペランド
            sendCmdBuilder.Append(interlockNumber.ToString("d2"));                              // 運転番号
            // Builds the contact variant. After number, form and interval it sends the interlock
            // channel, a two-character output item, the detection channel and the condition, then
            // seven "04" fillers. The prefix is the contact-operation command, not the M-NET one
            // used by SetInterlockMNetOperationSetting.
            sendCmdBuilder.Append("01");                                                        // 形態
            sendCmdBuilder.Append("09");                                                        // 送信周期

            // 検出オペランド
            sendCmdBuilder.Append(interlockOpe.InterlockChNo.ToString("d2"));                   // DDC入出力(CH)番号
            // Right keeps the last two characters of the formatted output text, so "012" becomes
            // "12".
            sendCmdBuilder.Append(Microsoft.VisualBasic.Strings.Right(String.Format("{0:d3}", interlockOpe.InterlockOutputText), 2));    // 出力項目
            sendCmdBuilder.Append(interlockOpe.DetectionChNumber.ToString("d2"));               // DDC入出力(CH)番号
            sendCmdBuilder.Append(interlockOpe.InterlockConditionToHexCode());                  // 判定条件

            // MNETインターロック運転オペランド
            sendCmdBuilder.Append("04");                                    // 上限閾値予備
            sendCmdBuilder.Append("04");                                    // 上限閾値
            sendCmdBuilder.Append("04");                                    // 下限閾値予備
            sendCmdBuilder.Append("04");                                    // 下限閾値
            sendCmdBuilder.Append("04");                                    // 予備
            sendCmdBuilder.Append("04");                                    // 予備
            sendCmdBuilder.Append("04");                                    // 予備

            return new SessionInfo(adr, MnetSendCommands.InterlockContactOperationSet + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「接点インターロック運転停止 設定」
        /// </summary>
        /// <param name="adr">機種アドレス</param>
        /// <returns></returns>
        public static SessionInfo ResetInterlockContactOperation(int adr, int interlockNumber)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Operand is the interlock number and the filler "09", sent to the contact-operation
            // prefix.
            sendCmdBuilder.Append(interlockNumber.ToString("d2"));
            sendCmdBuilder.Append("09");

            return new SessionInfo(adr, MnetSendCommands.InterlockContactOperationSet + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「外部入力項目選択 設定」
        /// </summary>
        /// <param name="adr">機種アドレス</param>
        /// <returns></returns>
        public static SessionInfo AHCRemoteIOMonitorModeSettingReq(int adr, bool monitorMode)
        {
            // true sends "11" and false sends "19". The code is the whole operand.
            string commandStr = string.Empty;
            if (monitorMode)
            {
                commandStr = "11";
            }
            else
            {
                commandStr = "19";
            }

            return new SessionInfo(adr, MnetSendCommands.AHCRemoteIOMonitorModeSetting + commandStr);
        }

        #region テンプ設定

        /// <summary>
        /// 「テンプ設定 設定」
        /// </summary>
        /// <param name="adr">機種アドレス</param>
        /// <param name="lastingCommand">設定値(hex形式)</param>
        /// <returns></returns>
        public static SessionInfo SetTempSetting(int adr, string lastingCommand)
        {
            // lastingCommand is the whole operand, already in hex form, appended unchanged.
            return new SessionInfo(adr, MnetSendCommands.TempSettingSet + lastingCommand);
        }
        #endregion

        #region モード別テンプ値設定

        /// <summary>
        /// 「モード別テンプ値 設定」
        /// </summary>
        /// <param name="adr">機種アドレス</param>
        /// <param name="lastingCommand">設定値(hex形式)</param>
        /// <returns></returns>
        [Obsolete("旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別メソッドを使用すること")]
        public static SessionInfo SetModeTempSetting(int adr, string lastingCommand)
        {
            // Appends a preformatted operand. The overload below builds the same kind of operand
            // from a pattern and five numbers.
            return new SessionInfo(adr, MnetSendCommands.ModeTempSettingSet + lastingCommand);
        }

        /// <summary>
        /// 「モード別テンプ値 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="pattern"></param>
        /// <param name="modeTemp"></param>
        /// <returns></returns>
        public static SessionInfo SetModeTempSetting(int adr, int pattern, double[] modeTemp)
        {
            var commandBuilder = new StringBuilder();
            // The pattern goes first, as two uppercase hex digits.
            commandBuilder.AppendFormat("{0:X2}", pattern);
            // Exactly five temperatures are read, so modeTemp needs at least five entries.
            for (var i = 0; i < 5; i++)
            {
                // An entry equal to the model's invalid marker becomes a single "#" rather than
                // four characters, so the operand length depends on how many entries are invalid.
                if (modeTemp[i] == DriveOperationDisplayModel.InvalidModeTempValue)
                {
                    commandBuilder.Append("#");
                }
                else
                {
                    // Valid values are scaled by ten and rounded. 22.5 becomes 225, sent as
                    // "00E1". -1.5 becomes -15, whose "X4" text is the eight digits "FFFFFFF1";
                    // Right keeps "FFF1", the 16-bit two's complement.
                    var setValue = (int)Math.Round(modeTemp[i] * 10, 0);
                    commandBuilder.Append(Microsoft.VisualBasic.Strings.Right(setValue.ToString("X4"), 4));
                }
            }
            return new SessionInfo(adr, MnetSendCommands.ModeTempSettingSet + commandBuilder.ToString());
        }

        /// <summary>
        /// Builds a digital setting with up to three item/value pairs, pads it with '#', and cuts
        /// the whole string, prefix included, to 32 characters. The target attribute goes into the
        /// operand, and the request is sent to targetAddress.
        /// </summary>
        public static SessionInfo SetDigitalSetting(int targetAddress, int targetAttribute, int commandNo, List<HWHPInitializeSettingDataItemModel> itemList)
        {
            StringBuilder commandBuilder = new StringBuilder();
            // After "%06", commandNo and targetAttribute are written as two uppercase hex digits
            // each.
            commandBuilder.Append(string.Format("{0}%06{1:X2}{2:X2}", MnetSendCommands.DigitalSettingSet, commandNo, targetAttribute));
            // Items after the third are ignored; an empty list sends no pairs.
            int functionItemNumber = (itemList.Count < 3) ? itemList.Count : 3;

            for (int i = 0; i < functionItemNumber; i++)
            {
                // Each item is two hex digits of code and four of value, so code 5 with value 300
                // gives "05012C".
                commandBuilder.Append(String.Format("{0:X2}{1:X4}", itemList[i].ItemCode, itemList[i].SetValue));
            }

            commandBuilder.Append("##").Append("##").Append("##").Append("##").Append("##").Append("##");

            // Left keeps the first 32 characters of the full command, dropping whatever '#'
            // padding lies beyond them.
            string resultCommand = Microsoft.VisualBasic.Strings.Left(commandBuilder.ToString(), 32);

            return new SessionInfo(targetAddress, resultCommand);
        }

        /// <summary>
        /// Builds a two-slot parameter request: "%03", then item a and value a, then item b and
        /// value b. A missing item number is sent as "####" and a missing value as eight '*', so
        /// either slot can be left out.
        /// </summary>
        public static SessionInfo SetParameterSetting(int address, int? itemNo_a, int? itemNo_b, string value_a, string value_b)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Item numbers go out as four decimal digits, so 12 is sent as "0012".
            Action<int?> forItemNo = forHex => { if (forHex.HasValue) {
                                                    sendCmdBuilder.Append(forHex.Value.ToString("d4")); }
                                                    else {
                                                        sendCmdBuilder.Append("####");  // 引数がnullの場合の処理
                                                    } };  // アイテム番号を操作するラムダ式
            // Values are left-padded with '0' to eight characters, so "1A" becomes "0000001A".
            // Text longer than eight characters is sent in full.
            Action<string> forValue = value => {if(value != null)  {
                                                    sendCmdBuilder.Append(value.PadLeft(8,'0')); }
                                                    else {
                                                        sendCmdBuilder.Append("********");  // 引数がnullの場合の処理
                                                    } };  // 値を操作するラムダ式

            sendCmdBuilder.Append("%03");

            forItemNo(itemNo_a);
            forValue(value_a);
            forItemNo(itemNo_b);
            forValue(value_b);

            return new SessionInfo(address, MnetSendCommands.ParameterSettingSet + sendCmdBuilder.ToString());
        }

        // 60AJ 環境計測機能追加：環境計測機能ECPのChの計測条件を設定する
        public static SessionInfo SetEnvMcMeasurementRange(int adr, int chNumber, ValueDisplayTypeModel.TempDisplayType currentType, EnvMcMeasurementCategory category, ChSettingModel.MeasurementRangeModel measRange)
        {
            // chNumber selects the prefix for channel 1 or 2. Any other number throws
            // IndexOutOfRangeException when the array is indexed at the end.
            string[] commandList = new string[] { MnetSendCommands.EnvMcCh1MeasurementRangeSet, MnetSendCommands.EnvMcCh2MeasurementRangeSet };
            // The data starts with the fixed header "070C", followed by the category code, the
            // upper limit, a "####" slot, the lower limit and the offset.
            StringBuilder dataBuilder = new StringBuilder("070C");
            switch (category)
            {
                // Temperature uses "09", humidity "0B", and any other category "0D".
                case EnvMcMeasurementCategory.Temperature:
                    dataBuilder.Append("09");
                    break;
                case EnvMcMeasurementCategory.Humidity:
                    dataBuilder.Append("0B");
                    break;
                default:
                    dataBuilder.Append("0D");
                    break;
            }

            // An unconfigured limit is sent as "####". A configured one is converted only for the
            // temperature category, then scaled by ten and truncated: 25.5 becomes 255 before
            // EnvMcUtility encodes it as a signed four-digit BCD string.
            if (measRange.IsUpperLimitConfigured == true)
            {
                double setValue = measRange.UpperLimit;
                if (category == EnvMcMeasurementCategory.Temperature)
                {
                    setValue = EnvMcUtility.ConvertFahToCelUseDispType(currentType, measRange.UpperLimit);
                }
                int bcdValue = (int)(setValue * 10);
                dataBuilder.Append(EnvMcUtility.ConvertSingedBcdStr(bcdValue, 4));
            }
            else
            {
                dataBuilder.Append("####");
            }
            // This slot always carries "####"; it sits between the upper and lower limits.
            dataBuilder.Append("####");
            if (measRange.IsLowerLimitConfigured == true)
            {
                double setValue = measRange.LowerLimit;
                if (category == EnvMcMeasurementCategory.Temperature)
                {
                    setValue = EnvMcUtility.ConvertFahToCelUseDispType(currentType, measRange.LowerLimit);
                }

                int bcdValue = (int)(setValue * 10);
                dataBuilder.Append(EnvMcUtility.ConvertSingedBcdStr(bcdValue, 4));
            }
            else
            {
                dataBuilder.Append("####");
            }

            // Same steps as the limits, except that a temperature offset goes through
            // ConvertOffsetFahToCelUseDispType instead of ConvertFahToCelUseDispType.
            if (measRange.IsOffsetConfigured == true)
            {
                double setValue = measRange.Offset;
                if (category == EnvMcMeasurementCategory.Temperature)
                {
                    setValue = EnvMcUtility.ConvertOffsetFahToCelUseDispType(currentType, measRange.Offset);
                }
                int bcdValue = (int)(setValue * 10);
                dataBuilder.Append(EnvMcUtility.ConvertSingedBcdStr(bcdValue, 4));
            }
            else
            {
                dataBuilder.Append("####");
            }
            return new SessionInfo(adr, commandList[chNumber - 1] + dataBuilder.ToString());
        }

        // 60AJ 環境計測機能追加：環境計測機能ECPのChの計測条件解除をする
        public static SessionInfo SetEnvMcMeasurementRangeClear(int adr, int chNumber)
        {
            string[] commandList = new string[] { MnetSendCommands.EnvMcCh1MeasurementRangeSet, MnetSendCommands.EnvMcCh2MeasurementRangeSet };
            // The header "070B" followed by "0000" clears the range. The same rule applies:
            // chNumber must be 1 or 2.
            StringBuilder dataBuilder = new StringBuilder("070B");
            dataBuilder.Append("0000");
            return new SessionInfo(adr, commandList[chNumber - 1] + dataBuilder.ToString());
        }

        /// <summary>
        /// 環境計測機能ECPの警報レベルを設定する
        /// 設定可能なレベルを変更したため、多ch一括設定・同一ch抑制可否などの引数を追加した
        /// </summary>
        /// <param name="adr">対象機番</param>
        /// <param name="chNumber">ch番号</param>
        /// <param name="currentType">温度ｽｹｰﾙの表示種別</param>
        /// <param name="alarmLevel">設定する警報レベルの指定</param>
        /// <returns></returns>
        [Obsolete("このメソッドは互換性維持のために残しています。同名の別メソッドを使用してください。")]
        public static SessionInfo SetEnvMcUpperAlarmLevelSetting(int adr, int chNumber, ValueDisplayTypeModel.TempDisplayType currentType, ChSettingModel.AlarmLevelModel alarmLevel)
        {
            // Wraps the alarm level in a new ChSettingModel with category Temperature, so the
            // values always go through the temperature conversion in the overload it calls.
            ChSettingModel chSetting = new ChSettingModel();
            chSetting.AlarmLevel = alarmLevel;
            chSetting.MeasurementRange = new ChSettingModel.MeasurementRangeModel();
            chSetting.Category = EnvMcMeasurementCategory.Temperature;
            return SetEnvMcUpperAlarmLevelSetting(adr, chNumber, currentType, chSetting);
        }

        /// <summary>
        /// 環境計測機能ECPの上限警報設定を設定する
        /// 設定可能なレベルを変更したため、多ch一括設定・同一ch抑制可否などの引数を追加した
        /// </summary>
        /// <param name="adr">対象機番</param>
        /// <param name="chNumber">ch番号</param>
        /// <param name="currentType">温度ｽｹｰﾙの表示種別</param>
        /// <param name="chSetting">設定する警報レベルの指定</param>
        /// <returns></returns>
        public static SessionInfo SetEnvMcUpperAlarmLevelSetting(int adr, int chNumber, ValueDisplayTypeModel.TempDisplayType currentType, ChSettingModel chSetting)
        {
            // Same channel rule as the range request. The data is "070F", the detection level, the
            // cancellation level and "0000". Each level is "####" when not configured; otherwise
            // it is converted for temperature, scaled by ten, truncated and BCD-encoded.
            string[] commandList = new string[] { MnetSendCommands.EnvMcCh1UpperAlarmLevelSettingSet, MnetSendCommands.EnvMcCh2UpperAlarmLevelSettingSet };
            StringBuilder dataBuilder = new StringBuilder("070F");
            
            if (chSetting.AlarmLevel.IsUpperDetectionConfigured == true)
            {
                double setValue = chSetting.AlarmLevel.UpperDetection;
                if (chSetting.Category == EnvMcMeasurementCategory.Temperature)
                {
                    setValue = EnvMcUtility.ConvertFahToCelUseDispType(currentType, chSetting.AlarmLevel.UpperDetection);
                }
                int bcdValue = (int)(setValue * 10);
                dataBuilder.Append(EnvMcUtility.ConvertSingedBcdStr(bcdValue, 4));
            }
            else
            {
                dataBuilder.Append("####");
            }

            if (chSetting.AlarmLevel.IsUpperCancellationConfigured == true)
            {
                double setValue = chSetting.AlarmLevel.UpperCancellation;
                if (chSetting.Category == EnvMcMeasurementCategory.Temperature)
                {
                    setValue = EnvMcUtility.ConvertFahToCelUseDispType(currentType, chSetting.AlarmLevel.UpperCancellation);
                }

                int bcdValue = (int)(setValue * 10);
                dataBuilder.Append(EnvMcUtility.ConvertSingedBcdStr(bcdValue, 4));
            }
            else
            {
                dataBuilder.Append("####");
            }
            // The data always ends with the fixed "0000".
            dataBuilder.Append("0000");

            return new SessionInfo(adr, commandList[chNumber - 1] + dataBuilder.ToString());
        }

        /// <summary>
        /// 環境計測機能ECPの警報レベルを設定する
        /// 設定可能なレベルを変更したため、多ch一括設定・同一ch抑制可否などの引数を追加した
        /// </summary>
        /// <param name="adr">対象機番</param>
        /// <param name="chNumber">ch番号</param>
        /// <param name="currentType">温度ｽｹｰﾙの表示種別</param>
        /// <param name="alarmLevel">設定する警報レベルの指定</param>
        /// <returns></returns>
        [Obsolete("このメソッドは互換性維持のために残しています。同名の別メソッドを使用してください。")]
        public static SessionInfo SetEnvMcLowerAlarmLevelSetting(int adr, int chNumber, ValueDisplayTypeModel.TempDisplayType currentType, ChSettingModel.AlarmLevelModel alarmLevel)
        {
            // Same wrapping as the upper-level compatibility overload: category Temperature, so
            // the conversion is always applied.
            ChSettingModel chSetting = new ChSettingModel();
            chSetting.AlarmLevel = alarmLevel;
            chSetting.MeasurementRange = new ChSettingModel.MeasurementRangeModel();
            chSetting.Category = EnvMcMeasurementCategory.Temperature;
            return SetEnvMcLowerAlarmLevelSetting(adr, chNumber, currentType, chSetting);
        }

        /// <summary>
        /// 環境計測機能ECPの下限警報設定を設定する
        /// 設定可能なレベルを変更したため、多ch一括設定・同一ch抑制可否などの引数を追加した
        /// </summary>
        /// <param name="adr">対象機番</param>
        /// <param name="chNumber">ch番号</param>
        /// <param name="currentType">温度ｽｹｰﾙの表示種別</param>
        /// <param name="chSetting">設定する警報レベルの指定</param>
        /// <returns></returns>
        public static SessionInfo SetEnvMcLowerAlarmLevelSetting(int adr, int chNumber, ValueDisplayTypeModel.TempDisplayType currentType, ChSettingModel chSetting)
        {
            // Mirrors the upper alarm request with the lower-level prefixes and fields: header
            // "070F", detection, cancellation, "0000".
            string[] commandList = new string[] { MnetSendCommands.EnvMcCh1LowerAlarmLevelSettingSet, MnetSendCommands.EnvMcCh2LowerAlarmLevelSettingSet };
            StringBuilder dataBuilder = new StringBuilder("070F");

            if (chSetting.AlarmLevel.IsLowerDetectionConfigured == true)
            {
                double setValue = chSetting.AlarmLevel.LowerDetection;
                if (chSetting.Category == EnvMcMeasurementCategory.Temperature)
                {
                    setValue = EnvMcUtility.ConvertFahToCelUseDispType(currentType, chSetting.AlarmLevel.LowerDetection);
                }
                int bcdValue = (int)(setValue * 10);
                dataBuilder.Append(EnvMcUtility.ConvertSingedBcdStr(bcdValue, 4));
            }
            else
            {
                dataBuilder.Append("####");
            }

            if (chSetting.AlarmLevel.IsLowerCancellationConfigured == true)
            {
                double setValue = chSetting.AlarmLevel.LowerCancellation;
                if (chSetting.Category == EnvMcMeasurementCategory.Temperature)
                {
                    setValue = EnvMcUtility.ConvertFahToCelUseDispType(currentType, chSetting.AlarmLevel.LowerCancellation);
                }

                int bcdValue = (int)(setValue * 10);
                dataBuilder.Append(EnvMcUtility.ConvertSingedBcdStr(bcdValue, 4));
            }
            else
            {
                dataBuilder.Append("####");
            }
            dataBuilder.Append("0000");

            return new SessionInfo(adr, commandList[chNumber - 1] + dataBuilder.ToString());
        }

        // 60AJ 環境計測機能追加：環境計測機能ECPのChの上限警告レベルの設定解除をする
        public static SessionInfo SetEnvMcUpperAlarmLevelSettingClear(int adr, int chNumber)
        {
            // Clearing sends header "0700" and eight zeros to the same prefix as the upper alarm
            // setting; chNumber must be 1 or 2.
            string[] commandList = new string[] { MnetSendCommands.EnvMcCh1UpperAlarmLevelSettingSet, MnetSendCommands.EnvMcCh2UpperAlarmLevelSettingSet };
            StringBuilder dataBuilder = new StringBuilder("0700");
            dataBuilder.Append("00000000");
            return new SessionInfo(adr, commandList[chNumber - 1] + dataBuilder.ToString());
        }


        // 60AJ 環境計測機能追加：環境計測機能ECPのChの下限警告レベルの設定解除をする
        public static SessionInfo SetEnvMcLowerAlarmLevelSettingClear(int adr, int chNumber)
        {
            // Same clear layout, sent to the lower alarm prefix.
            string[] commandList = new string[] { MnetSendCommands.EnvMcCh1LowerAlarmLevelSettingSet, MnetSendCommands.EnvMcCh2LowerAlarmLevelSettingSet };
            StringBuilder dataBuilder = new StringBuilder("0700");
            dataBuilder.Append("00000000");
            return new SessionInfo(adr, commandList[chNumber - 1] + dataBuilder.ToString());
        }

        // 「インターロック入出力 機能設定 設定」
        /// <summary>
        /// 「Chxインターロック入出力 機能設定 設定」送信コマンド作成
        /// </summary>
        public static SessionInfo SetOldEnvMcInterlockSetting(int adr, int chNo, int mode, MnetCommandsAnalyzer.OldEnvMcInterlockSettingModel setting1, MnetCommandsAnalyzer.OldEnvMcInterlockSettingModel setting2)
        {
            // 送信コマンド
            StringBuilder cmdOperand = new StringBuilder();

            // 上下限温度の条件を追加するラムダ式
            Action<MnetCommandsAnalyzer.OldEnvMcInterlockSettingModel> appendTempCondition = setting =>
            {
                // Both lambdas append to cmdOperand through the closure, so the order of calls in
                // the switch below fixes the field order.
                cmdOperand.Append(setting.ValueUpper.ToString("d2"));       // 設定値(上)
                cmdOperand.Append(setting.ValueLower.ToString("d2"));       // 設定値(下)
                cmdOperand.Append(setting.DiffUpper.ToString("d2"));        // ヒスレス(上)
                cmdOperand.Append(setting.DiffLower.ToString("d2"));        // ヒスレス(下)
                cmdOperand.Append(setting.UnitCode.ToString("d2"));         // 単位（未使用）
            };

            // 固定値付きの条件を追加するラムダ式
            Action<MnetCommandsAnalyzer.OldEnvMcInterlockSettingModel> appendFixedCondition = setting =>
            {
                // The fixed form writes "19" plus the last lowercase hex digit of ValueUpper (11
                // gives "19b"), does the same for DiffUpper, and ends with "15" in place of the
                // unit code.
                cmdOperand.Append("19").Append(Microsoft.VisualBasic.Strings.Right(setting.ValueUpper.ToString("x1"), 1));     // 設定値(上)
                cmdOperand.Append(setting.ValueLower.ToString("d2"));       // 設定値(下)
                cmdOperand.Append("19").Append(Microsoft.VisualBasic.Strings.Right(setting.DiffUpper.ToString("x1"), 1));      // ヒスレス(上)
                cmdOperand.Append(setting.DiffLower.ToString("d2"));        // ヒスレス(下)
                cmdOperand.Append("15");
            };

            // chNo and mode are appended with ToString() and no padding, so channel 1 gives "1"
            // and channel 10 gives "10".
            cmdOperand.Append(chNo.ToString());
            cmdOperand.Append("01");                             // 命令No
            cmdOperand.Append(mode.ToString());

            // Channels 1-4 use the temperature form, 5 the fixed form, 6-9 a single condition, and
            // any other channel two fillers. For channels 1-5 the second condition is sent only in
            // modes 3 and 4; otherwise one "09" stands in for it.
            switch (chNo)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    // 条件①　上下限温度
                    appendTempCondition(setting1);

                    // 条件②　上下限温度(入力が出力条件値以上)
                    if (mode == 3 || mode == 4)
                    {
                        appendTempCondition(setting2);
                    }
                    else
                    {
                        cmdOperand.Append("09");
                    }

                    break;
                case 5:
                    // 条件①
                    appendFixedCondition(setting1);

                    // 条件②　(入力が出力条件値以上)
                    if (mode == 3 || mode == 4)
                    {
                        appendFixedCondition(setting2);
                    }
                    else
                    {
                        cmdOperand.Append("09");
                    }

                    break;
                case 6:
                case 7:
                case 8:
                case 9:
                    // Channels 6-9 read only setting1; setting2 is ignored for them.
                    cmdOperand.Append(setting1.ValueUpper.ToString("d2"));          // 設定値(上)
                    cmdOperand.Append("15");                                        // 設定値(予備)
                    cmdOperand.Append(setting1.DiffUpper.ToString("d2"));           // ヒスレス(上)
                    cmdOperand.Append(setting1.DiffLower.ToString("d2"));           // ヒスレス(下)
                    cmdOperand.Append(setting1.UnitCode.ToString("d2"));            // 単位（未使用）
                    cmdOperand.Append("09");
                    break;
                default:
                    cmdOperand.Append("09");
                    cmdOperand.Append("09");
                    break;
            }

            return new SessionInfo(adr, MnetSendCommands.OldEnvMcInterlockSettingSet + cmdOperand.ToString());
        }

        #endregion
        #region 日時設定

        public static SessionInfo SetDateTime(int addr, DateTime settingTime)
        {
            // Prefix, then year to minute as twelve digits, then a weekday code, then seconds; the
            // seconds come after the weekday. A Wednesday at 09:05:07 ends with "0905", "13" and
            // "07".
            StringBuilder builder = new StringBuilder(MnetSendCommands.DateTimeSet);

            builder.Append(settingTime.ToString("yyyyMMddHHmm"));

            // Weekday codes match the time-zone table (Sunday "09", Monday "11" through Saturday
            // "16"). The default branch shares Saturday's code.
            switch (settingTime.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    builder.Append("09");
                    break;
                case DayOfWeek.Monday:
                    builder.Append("11");
                    break;
                case DayOfWeek.Tuesday:
                    builder.Append("12");
                    break;
                case DayOfWeek.Wednesday:
                    builder.Append("13");
                    break;
                case DayOfWeek.Thursday:
                    builder.Append("14");
                    break;
                case DayOfWeek.Friday:
                    builder.Append("15");
                    break;
                case DayOfWeek.Saturday:
                default:
                    builder.Append("16");
                    break;
            }

            builder.Append(settingTime.ToString("ss"));

            return new SessionInfo(addr, builder.ToString());
        }

        public static SessionInfo SetDateTime_DiscardingDayOfWeek(int addr, DateTime settingTime)
        {
            StringBuilder commandBuilder = new StringBuilder(MnetSendCommands.DateTimeSet);

            commandBuilder.Append(settingTime.ToString("yyyyMMddHHmm"));
            // Sends "00" in the weekday slot, so the layout stays the same as in SetDateTime.
            commandBuilder.Append("00");
            commandBuilder.Append(settingTime.ToString("ss"));

            return new SessionInfo(addr, commandBuilder.ToString());
        }

        #endregion

        public static SessionInfo SoftPowerSaveLevelSettingReq(int adr, int level)
        {
            // The level is sent as two lowercase hex digits, so 10 gives "0a".
            return new SessionInfo(adr, MnetSendCommands.SoftPowerSaveLevelSet + level.ToString("x2"));
        }

        /// <summary>
        /// 外気処理機DOAS外気処理機群制御設定要求コマンドを送るメソッド
        /// </summary>
        /// <param name="adr">送信先</param>
        /// <param name="interlock">インターロック</param>
        /// <returns></returns>
        public static SessionInfo DOASInterlockControlSetReq(int adr, int interlock)
        {
            // The interlock value is written as two uppercase hex digits before the fixed tail
            // "01FE" and ten 'X', so 10 becomes "0A01FE" followed by the X characters.
            return new SessionInfo(adr, string.Format("{0}{1:X2}01FEXXXXXXXXXX", MnetSendCommands.DOASInterlockControlSet, interlock));
        }

        #region 空調機運転
        /// <summary>
        /// 「空調機運転 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="lastingCommand"></param>
        /// <returns></returns>
        public static SessionInfo SetDriveOpe(int adr, string lastingCommand)
        {
            // lastingCommand is the whole operand, appended unchanged; the other string overloads
            // in this region follow the same pattern.
            return new SessionInfo(adr, MnetSendCommands.DriveOpeSet + lastingCommand);
        }

        /// <summary>
        /// 「空調機運転モード 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="lastingCommand"></param>
        /// <returns></returns>
        public static SessionInfo SetDriveMode(int adr, string lastingCommand)
        {
            return new SessionInfo(adr, MnetSendCommands.DriveModeSet + lastingCommand);
        }

        /// <summary>
        /// 「風速値 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="lastingCommand"></param>
        /// <returns></returns>
        public static SessionInfo SetFan(int adr, string lastingCommand)
        {
            return new SessionInfo(adr, MnetSendCommands.FanSet + lastingCommand);
        }

        /// <summary>
        /// 「風向制御値 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="lastingCommand"></param>
        /// <returns></returns>
        public static SessionInfo SetDamper(int adr, string lastingCommand)
        {
            return new SessionInfo(adr, MnetSendCommands.DamperSet + lastingCommand);
        }

        /// <summary>
        /// 「風向制御値 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="damper"></param>
        /// <returns></returns>
        public static SessionInfo SetDamper(int adr, eDamper damper)
        {
            StringBuilder builder = new StringBuilder();
            // The enum's numeric value is written as a decimal pair and passed to the string
            // overload, so both overloads send the same prefix.
            builder.Append(((int)damper).ToString("D2"));
            return SetDamper(adr, builder.ToString());
        }

        /// <summary>
        /// 「加湿制御値 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="lastingCommand"></param>
        /// <returns></returns>
        public static SessionInfo SetHumidifier(int adr, string lastingCommand)
        {
            return new SessionInfo(adr, MnetSendCommands.HumidifierSet + lastingCommand);
        }

        /// <summary>
        /// 「加湿制御値 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="humidifierMode"></param>
        /// <returns></returns>
        public static SessionInfo SetHumidifier(int adr, eHumidifierMode humidifierMode)
        {
            StringBuilder builder = new StringBuilder();
            // Same approach as SetDamper(eDamper): the enum value becomes a decimal pair and goes
            // through the string overload.
            builder.Append(((int)humidifierMode).ToString("D2"));
            return SetHumidifier(adr, builder.ToString());
        }


        /// <summary>
        /// 「空調機運転内容 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="lastingCommand"></param>
        /// <returns></returns>
        public static SessionInfo SetAcOperation(int adr, string lastingCommand)
        {
            return new SessionInfo(adr, MnetSendCommands.AcOperationSet + lastingCommand);
        }

        #endregion

        /// <summary>
        /// 指定したアドレスに能力SAVEの設定を行う
        /// </summary>
        /// <param name="adr">対象アドレス</param>
        /// <param name="capacitySaveValue">設定値</param>
        /// <returns></returns>
        public static SessionInfo SetCapacitySave(int adr, int capacitySaveValue)
        {
            StringBuilder commandStr = new StringBuilder();

            // The value is written as a decimal pair followed by the fixed "1009", so 5 gives
            // "051009".
            commandStr.Append(capacitySaveValue.ToString("d2"));
            commandStr.Append("1009");

            return new SessionInfo(adr, MnetSendCommands.CapacitySaveSet + commandStr.ToString());
        }

        public static SessionInfo SetInitailizeMode(int adr)
        {
            // The prefix alone is the whole command.
            return new SessionInfo(adr, MnetSendCommands.InitailizeModeSet);
        }

        /// <summary>
        /// 給水制御運転内容設定要求
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="model">給水制御運転内容設定要求モデル</param>
        /// <returns></returns>
        public static SessionInfo SetWaterSupplySysOpeSet(int adr, DriveOperationCe.WaterSupplySysOperationModel model)
        {
            // The prefix seeds the builder, so operands follow it directly.
            StringBuilder commandStr = new StringBuilder(MnetSendCommands.WaterSupplySysOpeSet);

            // Only Operation and Stop are accepted. Any other mode throws ArgumentException before
            // a request is built.
            switch (model.OperationMode)
            {
                case DriveOperationDisplayModel.OnOff.Operation:       // 運転
                    commandStr.Append("01");
                    break;

                case DriveOperationDisplayModel.OnOff.Stop:            // 停止
                    commandStr.Append("09");
                    break;
                default:
                    throw new ArgumentException();
            }

            commandStr.Append("00");        // ポンプ台数設定：設定しない

            return new SessionInfo(adr, commandStr.ToString());
        }
        /// <summary>
        /// 落差設定要求を送る
        /// </summary>
        /// <param name="addr">送信アドレス</param>
        /// <param name="heightDiffType">落差</param>
        /// <returns></returns>
        public static SessionInfo SetHeightDiff(int addr, SoftPowerSaveSetting.HeightDiffType heightDiffType)
        {
            StringBuilder commandStr = new StringBuilder(MnetSendCommands.HeightDiffSet);

            // High sends "09" and Low sends "01". Any other value adds no operand.
            switch (heightDiffType)
            {
                case SoftPowerSaveSetting.HeightDiffType.High:
                    commandStr.Append("09");
                    break;
                case SoftPowerSaveSetting.HeightDiffType.Low:
                    commandStr.Append("01");
                    break;
            }

            return new SessionInfo(addr, commandStr.ToString());
        }

        /// <summary>
        /// 省エネ温度緩和制御の状態を設定する
        /// </summary>
        /// <param name="addr">送信アドレス</param>
        /// <param name="powerSavingState">省エネ温度緩和制御か通常制御かの状態</param>
        /// <returns></returns>
        [Obsolete("旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別メソッドを使用すること")]
        public static SessionInfo SetPowerSavingState(int addr, SoftPowerSaveSetting.PowerSavingState powerSavingState)
        {
            StringBuilder commandStr = new StringBuilder(MnetSendCommands.PowerSavingStateSet);

            // Normal sends "09" and Invalid sends "11"; other states add nothing. The newer
            // overload also sends a second operand.
            switch (powerSavingState)
            {
                case SoftPowerSaveSetting.PowerSavingState.Normal:
                    commandStr.Append("09");
                    break;
                case SoftPowerSaveSetting.PowerSavingState.Invalid:
                    commandStr.Append("11");
                    break;
            }
            return new SessionInfo(addr, commandStr.ToString());
        }

        /// <summary>
        /// Sends two operands. The first is the control-state code, where any state other than
        /// Invalid gives "09". The second is OP2Value with bit 1 set for Invalid and cleared for
        /// every other state; its other bits pass through unchanged.
        /// </summary>
        public static SessionInfo SetPowerSavingState(int adr, SoftPowerSaveSettingModel settingValue)
        {
            StringBuilder commandStr = new StringBuilder(MnetSendCommands.PowerSavingStateSet);

            switch (settingValue.ETControlState)
            {
                case SoftPowerSaveSetting.PowerSavingState.Normal:
                    commandStr.Append("09");
                    break;
                case SoftPowerSaveSetting.PowerSavingState.Invalid:
                    commandStr.Append("11");
                    break;

                default:
                    commandStr.Append("09");
                    break;
            }

            // With OP2Value 0x05, Invalid gives 0x07 and Normal leaves 0x05.
            byte op2 = settingValue.OP2Value;
            switch (settingValue.AdvancedPowerSaveControlState)
            {
                case SoftPowerSaveSetting.PowerSavingState.Normal:
                    op2 = (byte)(op2 & 0xFD); // 0xFD = 1111 1101b
                    break;
                case SoftPowerSaveSetting.PowerSavingState.Invalid:
                    op2 = (byte)(op2 | 0x02); // 0x02 = 0000 0010b
                    break;

                default:
                    op2 = (byte)(op2 & 0xFD); // 0xFD = 1111 1101b
                    break;
            }
            // The byte goes out in decimal, so 0x07 is "07" and a value above 99 takes three
            // characters.
            commandStr.Append(op2.ToString("D2"));

            return new SessionInfo(adr, commandStr.ToString());
        }


        /// <summary>
        /// 多連ユニットで連動機器の制御状況確認を行う
        /// </summary>
        /// <param name="adr">送信アドレス</param>
        /// <returns></returns>
        public static SessionInfo AirInterlockingDeviceControl(int adr)
        {
            StringBuilder commandStr = new StringBuilder();

            // Sends the bare prefix. AirInterlockingDeviceControlReq uses the same prefix with a
            // run mode and filler.
            return new SessionInfo(adr, MnetSendCommands.AirInterlockingDeviceControl + commandStr.ToString());
        }

        /// <summary>
        /// Writes one code per channel in array order (Release "09", Prohibition "14", any other
        /// state "28"), then "00". Only the first 20 characters, i.e. ten fields, are kept.
        /// </summary>
        public static SessionInfo OperationProhibitionReq(int adr, ProhibitionStatusModel[] chStatus)
        {
            StringBuilder commandStr = new StringBuilder();

            for (int i = 0; i < chStatus.Length; i++)
            {
                if(chStatus[i].Status == ProhibitionStatusModel.ProhibitionStatus.Release)
                {
                    commandStr.Append("09");
                }
                else if(chStatus[i].Status == ProhibitionStatusModel.ProhibitionStatus.Prohibition)
                {
                    commandStr.Append("14");
                }
                else
                {
                    commandStr.Append("28");
                }
            }

            commandStr.Append("00");
            // Remove(20, Length - 20) drops everything after 20 characters. 12 channels make 26
            // characters, so the "00" and the last two channel codes are dropped; 9 channels make
            // exactly 20 and keep the "00". With fewer than 9 channels the start index lies past
            // the end, and Remove throws ArgumentOutOfRangeException.
            commandStr.Remove(20, commandStr.Length - 20);

            return new SessionInfo(adr, MnetSendCommands.OperationProhibition + commandStr.ToString());
        }


        /// <summary>
        /// 多連ユニットで連動機器の制御を行う
        /// </summary>
        /// <param name="adr">送信アドレス</param>
        /// <param name="runMode">運転モード</param>
        /// <returns></returns>
        public static SessionInfo AirInterlockingDeviceControlReq(int adr, int runMode)
        {
            StringBuilder commandStr = new StringBuilder();

            // Run mode as a decimal pair, followed by the filler "09".
            commandStr.Append(runMode.ToString("d2"));
            commandStr.Append("09");

            return new SessionInfo(adr, MnetSendCommands.AirInterlockingDeviceControl + commandStr.ToString());
        }

        /// <summary>
        /// 運転禁止設定要求
        /// </summary>
        /// <param name="address">設定するアドレス</param>
        /// <param name="operationProhibitionStatus">運転禁止の状態</param>
        /// <param name="operationProhibitionTime">運転禁止時間</param>
        /// <returns></returns>
        public static SessionInfo OperationProhibitionSettingReq(int address,
                                                                 OperationProhibitionStatusModel operationProhibitionStatus,
                                                                 int operationProhibitionTime)
        {
            // noNumber defaults to 3. It drops to 2, with time forced to 0, when no prohibition
            // flag is set; the status byte is then 0 as well.
            int noNumber = 3;
            int time = operationProhibitionTime;
            if (operationProhibitionStatus.OnOffOperationProhibitionStatus == false
                && operationProhibitionStatus.SetTempOperationProhibitionStatus == false
                && operationProhibitionStatus.ModeOperationProhibitionStatus == false
                && operationProhibitionStatus.WindDirectionOperationProhibitionStatus == false
                && operationProhibitionStatus.WindVelocityOperationProhibitionStatus == false
                && operationProhibitionStatus.TimerOperationProhibitionStatus == false)
            {
                noNumber = 2;
                time = 0;
            }
            // Status bits are on/off 0x01, mode 0x02, set temperature 0x04, timer 0x20, fan speed
            // 0x40 and fan direction 0x80; bits 3 and 4 are never set. On/off plus timer gives
            // 0x21.
            int status = (operationProhibitionStatus.OnOffOperationProhibitionStatus ? 0x01 : 0x00)
                + (operationProhibitionStatus.ModeOperationProhibitionStatus ? 0x02 : 0x00)
                + (operationProhibitionStatus.SetTempOperationProhibitionStatus ? 0x04 : 0x00)
                + (operationProhibitionStatus.TimerOperationProhibitionStatus ? 0x20 : 0x00)
                + (operationProhibitionStatus.WindVelocityOperationProhibitionStatus ? 0x40 : 0x00)
                + (operationProhibitionStatus.WindDirectionOperationProhibitionStatus ? 0x80 : 0x00);

            // Number and status are written as two uppercase hex digits and time as four, so
            // noNumber 3, status 0x21 and time 90 give "03" "21" "005A".
            return new SessionInfo(address, string.Format("{0}{1:X2}{2:X2}{3:X4}", MnetSendCommands.OperationProhibitionSet, noNumber, status, time));
        }

        public static SessionInfo RebootCommandReq(int adr, int delay)
        {
            // delay is appended in decimal with no padding, so 5 gives "5" and 10 gives "10".
            return new SessionInfo(adr, MnetSendCommands.RebootCommandReq + delay.ToString());
        }

        #region BCレベル設定

        /// <summary>
        /// 「冷凍機レベル モード レベル値 固定状態 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="lastingCommand"></param>
        /// <returns></returns>
        public static SessionInfo BcLevSet(int adr, string lastingCommand)
        {
            // lastingCommand is appended unchanged after the prefix.
            return new SessionInfo(adr, MnetSendCommands.BcLevSet + lastingCommand);
        }

        #endregion

        #region BC制御設定

        /// <summary>
        /// 「冷凍機制御 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="lastingCommand"></param>
        /// <returns></returns>
        public static SessionInfo BcSvSet(int adr, string lastingCommand)
        {
            // lastingCommand is appended unchanged after the prefix.
            return new SessionInfo(adr, MnetSendCommands.BcSvSet + lastingCommand);
        }

        #endregion

        #region IC関連設定
        /// <summary>
        /// 「IC機 制御 設定」
        /// </summary>
        /// <param name="adr">対象アドレス</param>
        /// <param name="lastingCommand">設定内容</param>
        /// <returns></returns>
        public static SessionInfo SetICLev(int adr, string lastingCommand)
        {
            // lastingCommand is appended unchanged. The numeric overload below and
            // ControlIcLevLevel build operands for the same prefix.
            return new SessionInfo(adr, MnetSendCommands.IcLevSet + lastingCommand);
        }

        public static SessionInfo SetICLev(int adr, int levNo, int levLevel, bool isFixed)
        {
            StringBuilder builder = new StringBuilder();
            // The operand is the LEV number as a decimal pair, the filler "09", then a
            // four-hex-digit level word.
            builder.Append(levNo.ToString("d2"));
            builder.Append("09");
            // Formatting levLevel as hex and parsing it back as hex returns the same number for
            // non-negative input, so this line in effect caps the level at 31129 (0x7999).
            int num = Math.Min(int.Parse(levLevel.ToString("x4"), System.Globalization.NumberStyles.AllowHexSpecifier), 31129);
            // Bit 15 is set when the level is not fixed. 500 unfixed becomes 0x81F4 and is sent as
            // "81f4"; fixed, it stays "01f4".
            num |= isFixed ? 0x0000 : 0x8000;
            builder.Append(num.ToString("x4"));
            return SetICLev(adr, builder.ToString());
        }

        /// <summary>
        /// 「可変風量制御対象機器の制御設定 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="lastingCommand"></param>
        /// <returns></returns>
        public static SessionInfo SetVavControl(int adr, string lastingCommand)
        {
            // lastingCommand is appended unchanged after the prefix.
            return new SessionInfo(adr, MnetSendCommands.VavControlSet + lastingCommand);
        }
        #endregion

        #region OC制御レベル設定

        /// <summary>
        /// 「OC制御レベル特殊運転回数値 レベル値 固定状態 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="levNoCode"></param>
        /// <param name="levLevel"></param>
        /// <param name="fixStateCode"></param>
        /// <returns></returns>
        public static SessionInfo SetOcLev(int adr, string levNoCode, int levLevel, string fixStateCode)
        {
            // levNoCode and fixStateCode are preformatted strings placed around the filler and the
            // level. The level is four lowercase hex digits, so 300 gives "012c".
            StringBuilder builder = new StringBuilder();
            builder.Append(levNoCode);
            builder.Append("09");

            builder.Append(levLevel.ToString("x4"));

            builder.Append(fixStateCode);

            return new SessionInfo(adr, MnetSendCommands.OcLevSet + builder.ToString());
        }
        #endregion

        /// <summary>
        /// 「IC LEV CONTROL」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="liLevel"></param>
        /// <param name="isFixed"></param>
        /// <returns></returns>
        public static SessionInfo ControlIcLevLevel(int adr, int liLevel, bool isFixed)
        {
            StringBuilder builder = new StringBuilder();
            // The operand is "%10" and a four-digit level word, sent to the same prefix as
            // SetICLev. An unfixed level sends "FFFF" instead of the value; a fixed one sends the
            // last four lowercase hex digits, so 500 gives "01f4".
            builder.Append("%10");
            if (isFixed == false)
            {
                builder.Append("FFFF");
            }
            else
            {
                builder.Append(Microsoft.VisualBasic.Strings.Right(liLevel.ToString("x4"), 4));
            }

            return new SessionInfo(adr, MnetSendCommands.IcLevSet + builder.ToString());
        }

        #region SVLEV設定

        /// <summary>
        /// 「SVLEVのレベル値水準・固定状態を設定する 設定」
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="op1"></param>
        /// <param name="level"></param>
        /// <param name="isFixed"></param>
        /// <returns></returns>
        public static SessionInfo SetSvLevLevel(int addr, int op1, int level, bool isFixed)
        {
            // オペランド1の設定値(2桁)を切り出す
            string lastingOpe1Str = op1.ToString("d2").Substring(0, 2);
            // op1 keeps only the first two characters of its decimal text: 7 gives "07" and 123
            // gives "12".
            StringBuilder sendCmd = new StringBuilder();
            sendCmd.Append(MnetSendCommands.SvLevLevelSet);
            sendCmd.Append(lastingOpe1Str);   // オペランド1
            sendCmd.Append("09");

            // 4桁を切り出して、上位2桁・下位2桁の順に設定する
            string tmpLv = level.ToString("d4").Substring(0, 4);
            // level is padded to four digits and cut to its first four, then re-joined as its
            // first two and last two characters, which is the same four-character string. So 1234
            // gives "1234", 56 gives "0056" and 12345 gives "1234".
            sendCmd.Append(Microsoft.VisualBasic.Strings.Left(tmpLv, 2));
            sendCmd.Append(Microsoft.VisualBasic.Strings.Right(tmpLv, 2));

            // A fixed level sends "00" and a released one "10".
            sendCmd.Append(isFixed ? "00" : "10");

            return new SessionInfo(addr, sendCmd.ToString());
        }
        #endregion
        /// <summary>
        /// 機種固定周波数の設定を送信する
        /// </summary>
        /// <param name="adr">送信先</param>
        /// <param name="FrequencyVaule">固定周波数値</param>
        /// <param name="FrequencyFix">固定周波数状態</param>
        /// <returns></returns>
        public static SessionInfo SetCompFrequency(int adr, int FrequencyVaule, bool FrequencyFix)
        {
            // The fix state comes first ("00" fixed, "10" released), then "09" and the frequency
            // as four lowercase hex digits. A fixed 60 gives "0009003c".
            string commandStr = string.Empty;
            if (FrequencyFix)
            {
                commandStr += "00";
            }
            else
            {
                commandStr += "10";
            }
            commandStr += "09";
            commandStr += FrequencyVaule.ToString("x4");
            return new SessionInfo(adr, MnetSendCommands.CompFrequencySet + commandStr);
        }

        /// <summary>
        /// 「OC機運転制御 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OcOperationControl(int adr)
        {
            // Sends the bare prefix. OcOperationControlReq adds a run mode to the same prefix.
            string commandStr = "";
            return new SessionInfo(adr, MnetSendCommands.OcOperationControl + commandStr);
        }

        /// <summary>
        /// 「DC制御出力　運転要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="chStateSetting"></param>
        /// <returns></returns>
        public static SessionInfo DcOutputOperationReq(int adr, DcOperationOutputStatusModel[] chStateSetting)
        {
            // Writes six channel codes (Run "10", Stop "28", anything else "09") followed by "00".
            // chStateSetting needs at least six entries, and entries after the sixth are ignored.
            // Placing default first in the switch does not change which case matches.
            StringBuilder commandStr = new StringBuilder();
            for (int i = 0; i < 6; i++)
            {
                switch (chStateSetting[i].State)
                {
                    default:
                        commandStr.Append("09");
                        break;
                    case DcOperationOutputStatusModel.OutputStatus.Stop:
                        commandStr.Append("28");
                        break;
                    case DcOperationOutputStatusModel.OutputStatus.Run:
                        commandStr.Append("10");
                        break;
                }
            }
            commandStr.Append("00");

            return new SessionInfo(adr, MnetSendCommands.DcOutputOperation + commandStr.ToString());
        }

        /// <summary>
        /// 「OC機運転制御 設定」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="runMode"></param>
        /// <returns></returns>
        public static SessionInfo OcOperationControlReq(int adr, int runMode)
        {
            StringBuilder commandStr = new StringBuilder();
            // Run mode as a decimal pair is the whole operand.
            commandStr.Append(runMode.ToString("d2"));

            return new SessionInfo(adr, MnetSendCommands.OcOperationControl + commandStr.ToString());
        }

        /// <summary>
        /// 法輪弁LEVレベルの設定を送信する
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="valveNo">弁NO</param>
        /// <param name="levLevel">LEV値</param>
        /// <returns></returns>
        public static SessionInfo DOASLevLevelSetReq(int adr, int valveNo, int levLevel)
        {
            // Uses the same prefix as SetSvLevLevel but writes the valve and level in uppercase
            // hex: valve 1 and level 480 give "01" "0009" "01E0".
            string commandStr = String.Format("{0}{1:X2}0009{2:X4}", MnetSendCommands.SvLevLevelSet, valveNo, levLevel);

            return new SessionInfo(adr, commandStr);
        }


        #region 風量制御
        /// <summary>
        /// 風量制御機器Output制御　要求
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="ctrl"></param>
        /// <param name="fanNo"></param>
        /// <param name="unitCode"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static SessionInfo FanOutputControlReq(int adr, int ctrl, int fanNo, int unitCode, int value)
        {
            // ctrl, fanNo and unitCode are written as two uppercase hex digits and value as eight,
            // so 1000 gives "000003E8" and a negative value gives its 32-bit two's complement.
            string commandStr = String.Format("{0}{1:X2}{2:X2}{3:X2}{4:X8}", MnetSendCommands.FanOutputControlSet, ctrl, fanNo, unitCode, value);

            return new SessionInfo(adr, commandStr);
        }
        #endregion

        #region 風量制御レベル設定
        /// <summary>
        /// 風量制御レベル Fix/Release 設定要求
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="ctrl"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static SessionInfo WindLevelFixSetReq(int adr, int ctrl, int level)
        {
            // ctrl, the fixed "5D", then the level as four uppercase hex digits; level 100 gives
            // "0064".
            string commandStr = String.Format("{0}{1:X2}5D{2:X4}", MnetSendCommands.WindLevelFixSet, ctrl, level);

            return new SessionInfo(adr, commandStr);
        }
        #endregion

        #region TargetSHSC設定
        /// <summary>
        /// SH/SC目標値の設定(SHSCSET要求)
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="ctrl"></param>
        /// <param name="targetSH">目標SH値(-799.9～799.9)</param>
        /// <param name="targetSC">目標SC値(-799.9～799.9)</param>
        /// <returns></returns>
        public static SessionInfo TargetSHSCSetReq(int adr, int ctrl, double targetSH, double targetSC)
        {
            // A target outside -799.9 to 799.9 keeps the placeholder "3134". Inside the range it
            // becomes a sign-and-magnitude word from ConvertToSignedHexStr. SC is handled the same
            // way below.
            string value_SH = "3134";
            if ((-799.9 <= targetSH) && (targetSH <= 799.9))
            {
                value_SH = ConvertToSignedHexStr(targetSH);
            }

            string value_SC = "3134";
            if ((-799.9 <= targetSC) && (targetSC <= 799.9))
            {
                value_SC = ConvertToSignedHexStr(targetSC);
            }

            // ctrl, the fixed "17", then the SH and SC words: ctrl 1, SH 5.0 and SC -12.5 give
            // "01" "17" "0032" "807d".
            string commandStr = String.Format("{0}{1:X2}17{2}{3}", MnetSendCommands.TargetSHSCSet, ctrl, value_SH, value_SC);

            return new SessionInfo(adr, commandStr);
        }
        #endregion 

        #region 法輪弁設定
        /// <summary>
        /// 法輪弁　Fix/Release 開/閉 設定要求
        /// </summary>
        /// <param name="address"></param>
        /// <param name="fixRel"></param>
        /// <param name="region"></param>
        /// <param name="onOff"></param>
        /// <returns></returns>
        public static SessionInfo ValveSetReq(int address, eFixRelease fixRel, eValveRegion region, eValveOnOff onOff)
        {
            // Each enum value is written with "d" and no padding, one after another with no
            // separator, so values 1, 2 and 0 give "120".
            string commandStr = MnetSendCommands.ValveSet
                                        + ((int)fixRel).ToString("d"); // Fix/Release
            commandStr += ((int)region).ToString("d");  // 開閉領域
            commandStr += ((int)onOff).ToString("d");   // 開閉

            return new SessionInfo(address, commandStr);
        }
        #endregion

        #region 法輪弁開度値設定
        /// <summary>
        /// 法輪弁開度値 設定要求
        /// </summary>
        /// <param name="address"></param>
        /// <param name="level"></param>
        /// <param name="fix"></param>
        /// <returns></returns>
        public static SessionInfo ValveOpenSetReq(int address, int level, eValveFixRelease fix)
        {
            // level & 0xFFFF keeps the low 16 bits so the value always fits four hex digits: -1
            // gives "FFFF". The fix enum follows as a decimal pair, then the fixed tail.
            string commandStr = String.Format("{0}{1:X4}{2:d2}00000009", MnetSendCommands.ValveOpenSet, level & 0xFFFF, (int)fix);

            return new SessionInfo(address, commandStr);
        }
        #endregion

        #region エラー履歴クリア設定
        /// <summary>
        /// 機能項目 設定（エラー履歴クリア）
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="atr">機種属性</param>
        public static SessionInfo ErrorHistoryClearReq(int adr, int atr)
        {
            // The attribute is written as a decimal pair.
            return new SessionInfo(adr, MnetSendCommands.ErrorHistoryClear + atr.ToString("d2"));
        }
        #endregion

        #region よく使う
        /// <summary>
        /// 「S/WバージョンNo監視 要求」送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo VersionMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.VersionMon);
        }

        /// <summary>
        /// 「S/Wバージョンモニタ（メモリアクセス）」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo MemoryVersionMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.VersionMonMemory);
        }

        /// <summary>
        /// 「Ｓｗモニタ（メモリアクセス）要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo MemoryDipSWMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.DipSWMonMemory);
        }

        /// <summary>
        /// 「Ｓｗモニタ（メモリアクセス）要求」(新)送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo NewMemoryDipSWMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.NewDipSWMonMemory);
        }

        /// <summary>
        /// 「DIPSW監視(IC)」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DipSwitchICMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.DipSWICMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「DIPSW監視(BC,BS)」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DipSwitchBCBSMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.DipSWBCBSMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「DIPSW監視(AU,BU)」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DipSwitchAUBUMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.DipSWAUBUMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「FCU_SW監視 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo FcuSwMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.FcuSWMon);
        }

        /// <summary>
        /// 「フィルタ_リセット 設定」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SetFilterReset(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.FilterResetSet);
        }

        /// <summary>
        /// 「水量_リセット 設定」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SetWaterReset(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.WaterResetSet);
        }
        #endregion

        /// <summary>
        /// 「セルフチェック機能 DIPSW_M3指示 設定」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SetSelfCheckM3(int adr, int swValue)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();
            // Only the low byte of swValue is sent: "x4", the last four digits, then Right 2, so
            // 0x1234 gives "34". The filler "09" follows.
            string swValueStr = Microsoft.VisualBasic.Strings.Right(swValue.ToString("x4"), 4);
            sendCmdBuilder.Append(MnetSendCommands.SelfCheckM3Set);

            sendCmdBuilder.Append(Microsoft.VisualBasic.Strings.Right(swValueStr, 2));
            sendCmdBuilder.Append("09");

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「メモリー監視 要求」送信コマンド作成
        /// </summary>
        /// <param name="unitAddr"></param>
        /// <param name="memAddr"></param>
        /// <returns></returns>
        public static SessionInfo MemoryMonReq(int unitAddr, string memAddr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.MemoryMon);
            string memAddr2 = "";
            // Reverses the address two characters at a time by inserting each pair at the front:
            // "1A2B3C" becomes "3C2B1A". memAddr must have an even length; with an odd length the
            // last Substring throws ArgumentOutOfRangeException.
            for (int i = 0; i < memAddr.Length; i += 2)
            {
                memAddr2 = memAddr2.Insert(0, memAddr.Substring(i, 2));
            }
            sendCmdBuilder.Append(memAddr2);

            return new SessionInfo(unitAddr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// G50異常通信テスト送信コマンド作成
        /// </summary>
        /// <param name="dstAddr"></param>
        /// <param name="srcAddr"></param>
        /// <param name="srcAttr"></param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static SessionInfo G50ErrorReportTest(int dstAddr, int srcAddr, AttributeCodes srcAttr, int errorCode)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.G50ErrorReportTest);
            // The attribute and the address each contribute their low byte as two lowercase hex
            // digits (address 20 gives "14"), and errorCode contributes its last four decimal
            // digits.
            sendCmdBuilder.Append(Microsoft.VisualBasic.Strings.Right(((int)srcAttr).ToString("x4"), 2));
            sendCmdBuilder.Append(Microsoft.VisualBasic.Strings.Right(srcAddr.ToString("x4"), 2));
            sendCmdBuilder.Append(Microsoft.VisualBasic.Strings.Right(errorCode.ToString("d4"), 4));

            return new SessionInfo(dstAddr, sendCmdBuilder.ToString());
        }

        #region リセット
        /// <summary>
        /// 「異常 リセット 設定」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo ResetAbnormality(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            return new SessionInfo(adr, MnetSendCommands.ResetAbnormality + sendCmdBuilder.ToString());
        }
        #endregion

        #region 外部接点リンケージ要求

        /// <summary>
        /// 外部入出割当　制御　MELANS(ECC＋CCB)群の場合
        /// </summary>
        /// <param name="adr"></param>
        public static SessionInfo SetContactAssignment(int adr, int slotNumber, int contactNumber, OldCdContactList contactList)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // slotNumber is written as a single lowercase hex digit, so 10 gives "a"; values above
            // 15 take more digits.
            sendCmdBuilder.Append("%08" + slotNumber.ToString("x1"));   // 禁止方向ビット
            sendCmdBuilder.Append(contactNumber.ToString("d2"));        // 外部入出力(CH)番号

            // ECCに割り当てる制御機器項目番号、制御機器属性→6接点分を連続で指定できる
            for (int i = 0; i < 6; i++)
            {
                // Six consecutive entries starting at contactNumber are read, each giving function
                // number and virtual address as decimal pairs, so the list must reach index
                // contactNumber + 5.
                sendCmdBuilder.Append(contactList[contactNumber + i].FunctionNumber.ToString("d2"));
                sendCmdBuilder.Append(contactList[contactNumber + i].VirtualAddress.ToString("d2"));
            }

            return new SessionInfo(adr, MnetSendCommands.ContactAssignmentSet + sendCmdBuilder.ToString());
        }

        #endregion

        /// <summary>
        /// 「異常 リセット」要求送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo ResetAbnormalityReq(int adr, int dcadr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();
            // dcadr is written in decimal with no padding. ResetAbnormality sends the same prefix
            // with no operand.
            sendCmdBuilder.Append(dcadr.ToString());

            return new SessionInfo(adr, MnetSendCommands.ResetAbnormality + sendCmdBuilder.ToString());
        }

        public static SessionInfo ConnectInfoMonReq(int adr, RcvMax rcvNum = RcvMax._18)
        {
            // rcvNum is stored in CommOption.NewMnetRouterRsvNum; it is 18 unless the caller picks
            // RcvMax._2.
            return new SessionInfo(adr, MnetSendCommands.ConnectInfoMon, true, new CommOption() { NewMnetRouterRsvNum = (int)rcvNum });
        }

        public static SessionInfo ConnectInfoMonReq(int adr, int monitorSwitch, RcvMax rcvNum = RcvMax._18)
        {
            // monitorSwitch is appended as two uppercase hex digits.
            return new SessionInfo(adr, String.Format("{0}{1:X2}", MnetSendCommands.ConnectInfoMon, monitorSwitch), true, new CommOption() { NewMnetRouterRsvNum = (int)rcvNum });
        }

        public static SessionInfo ConnectInfoMonReqVD(int cdAdr, int virtualAdr, RcvMax rcvNum = RcvMax._18)
        {
            // The virtual address is written as two uppercase hex digits in front of the command,
            // and the request goes to cdAdr, so virtual address 12 gives "0C". The Vd methods
            // further down write the virtual address in decimal instead.
            return new SessionInfo(cdAdr, String.Format("{0:X2}{1}", virtualAdr, MnetSendCommands.ConnectInfoMon), true, true, new CommOption() { NewMnetRouterRsvNum = (int)rcvNum });
        }

        public static SessionInfo GroupMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.GroupMon);
        }

        public static SessionInfo GroupMonReqVD(int cdAdr, int virtualAdr)
        {
            // Same hex virtual-address prefix as ConnectInfoMonReqVD, sent to cdAdr.
            return new SessionInfo(cdAdr, String.Format("{0:X2}{1}", virtualAdr, MnetSendCommands.GroupMon), false, true);
        }

        public static SessionInfo UnitAtrMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.UnitAtrMon);
        }

        public static SessionInfo CapacityMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.CapacityMon);
        }

        // 室内機設定項目用
        public static SessionInfo BunkiMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.BunkiMon);
        }

        #region IC機能項目とその値
        /// <summary>
        /// 機能項目モニタ送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo ICFunctionMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.ICFunctionMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「機能項目モニタ 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="lastingCommand"></param>
        /// <returns></returns>
        public static SessionInfo SetICFunctionItemMonitorReq(int adr, string lastingCommand)
        {
            return new SessionInfo(adr, MnetSendCommands.SetICFunctionItemMonitorReq + lastingCommand);
        }

        /// <summary>
        /// 機能項目モニタ送信コマンド作成
        /// </summary>
        /// <param name="funcNo"></param>
        /// <returns></returns>
        public static SessionInfo FunctionItemMonitorReq(int adr, int funcNo, int funcId = 0)
        {
            // The operand is "%06", the item number as a decimal pair, four '#' and the id as five
            // digits: item 7 with id 12 gives "%0607####00012". It uses the same prefix as
            // SetICFunctionItemMonitorReq.
            string commandStr = "%06";
            commandStr += funcNo.ToString("d2");        // 機能項目NO設定
            commandStr += "####";                       // 循環装置設定
            commandStr += funcId.ToString("d5");        // 機能識別IDNo.設定

            return new SessionInfo(adr, MnetSendCommands.SetICFunctionItemMonitorReq + commandStr);
        }
        #endregion

        /// <summary>
        /// コントローラ機能モニタ送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo ControllerFunctionMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.ControllerFunctionMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// グループ機能モニタ送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo GroupFunctionMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.GroupFunctionMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「IC機温度範囲モニタ 要求」送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo ICTempRangeMonReq(int adr, int mode)
        {
            // mode is appended in decimal with no padding.
            StringBuilder sendCmdBuilder = new StringBuilder(String.Format("{0}{1}", MnetSendCommands.ICTempRangeMon, mode));
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        // LC系端末の能力情報
        /// <summary>
        /// LC系端末の能力情報送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo LcCapacityMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.LcCapacityMon);
        }

        /// <summary>
        /// 「リモコン機能モニタ」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo IndoorUnitFunctionMonReq(int adr, IndoorUnitFunctionSetting.eFunctionNumber functionNo)
        {
            StringBuilder commandBuilder = new StringBuilder();
            commandBuilder.Append("%06");
            // Item codes match SetIndoorUnitFunction. Any other function number sends only "%06".
            switch (functionNo)
            {
                case IndoorUnitFunctionSetting.eFunctionNumber.ThermoDifferential:
                    commandBuilder.Append("93");
                    break;
                case IndoorUnitFunctionSetting.eFunctionNumber.DifferentialOfAuto:
                    commandBuilder.Append("92");
                    break;
            }

            return new SessionInfo(adr, MnetSendCommands.IndoorUnitFunctionMon + commandBuilder.ToString());
        }

        /// <summary>
        /// ソフト省エネ有効無効モニタを要求する
        /// </summary>
        /// <param name="addr">対象アドレス</param>
        /// <returns></returns>
        public static SessionInfo IsSupportedPowerSaveMonReq(int addr)
        {
            return new SessionInfo(addr, MnetSendCommands.IsSupportedPowerSaveMon);
        }

        #region AHC独自制御機能
        /// <summary>
        /// 「AHC独自制御機能モード 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo AHCSetupFunctionModeSettingMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.AHCSetupFunctionModeSettingMon);
        }

        /// <summary>
        /// 「AHC機種設定 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo AHCKishiSettingMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.AHCKishiSettingMon);
        }

        /// <summary>
        /// 「外部入出力設定項目名称 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="frameNo"></param>
        /// <returns></returns>
        public static SessionInfo AHCNameSetting1MonReq(int adr, int frameNo)
        {
            // containSensitive is true only for frame 0 and is passed as the third SessionInfo
            // argument. The frame number itself is appended with no padding.
            bool containSensitive = false;
            if (0 == frameNo) containSensitive = true;

            return new SessionInfo(adr, String.Format("{0}{1}", MnetSendCommands.AHCNameSetting1Mon, frameNo), containSensitive);
        }

        /// <summary>
        /// 「入力項目名称 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo AHCNameSetting2MonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.AHCNameSetting2Mon);
        }

        /// <summary>
        /// 「出力項目名称 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo AHCNameSetting3MonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.AHCNameSetting3Mon);
        }

        /// <summary>
        /// 「アナログ出力項目名称 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo AHCNameSetting4MonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.AHCNameSetting4Mon);
        }

        /// <summary>
        /// 「外部入出力設定 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo AHCRemoteIOChangeSettingMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.AHCRemoteIOChangeSettingMon);
        }

        /// <summary>
        /// 「外部入出力項目設定毎の詳細設定 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="frame"></param>
        /// <returns></returns>
        public static SessionInfo AHCRemoteIODetailSettingMonReq(int adr, int frame)
        {
            // The frame number with no padding, followed by "00".
            return new SessionInfo(adr, String.Format("{0}{1}00", MnetSendCommands.AHCRemoteIODetailSettingMon, frame));
        }
        #endregion

        #region 緊急連動設定

        /// <summary>
        /// 「緊急連動要求アドレス設定状況 要求」
        /// </summary>
        /// <param name="adr">送信機器の機種アドレス</param>
        /// <returns></returns>
        public static SessionInfo DemandIFAddressSettingMonReq(int adr)
        {
            // Always appends "0" after the prefix.
            return new SessionInfo(adr, String.Format("{0}{1}", MnetSendCommands.DemandIFAddressSettingMon, 0));
        }

        #endregion

        #region インターロック運転設定

        #region モニタ要求
        /// <summary>
        /// 「インターロック運転モード 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo InterlockOperationModeMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.InterlockOperationModeMon);
        }

        /// <summary>
        /// 「インターロック通信周期 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo InterlockIntervalMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.InterlockIntervalMon);
        }

        /// <summary>
        /// 「M-NETインターロック運転 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo MNetInterlockOperationMonReq(int adr, int interlockNumber)
        {
            // The interlock number is appended with no padding.
            return new SessionInfo(adr, MnetSendCommands.InterlockMNetOperationMon + interlockNumber.ToString());
        }

        /// <summary>
        /// 「インターロック運転条件命令 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo InterlockOperationCmdMonReq(int adr, int interlockNumber)
        {
            // Same unpadded interlock number, with true passed as the third SessionInfo argument.
            return new SessionInfo(adr, MnetSendCommands.InterlockOperationCmdMon + interlockNumber.ToString(), true);
        }

        /// <summary>
        /// 「インターロック異常送信情報設定 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo InterlockErrorReportSettingMonReq(int adr)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            return new SessionInfo(adr, MnetSendCommands.InterlockErrorReportSettingMon + sendCmdBuilder.ToString());
        }


        /// <summary>
        /// 「接点インターロック運転 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo InterlockContactOperationMonReq(int adr)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            return new SessionInfo(adr, MnetSendCommands.InterlockContactOperationMon + sendCmdBuilder.ToString());
        }
        /// <summary>
        /// 「Ｃｈ設定３ | 入出力機能設定 要求」送信コマンド作成
        /// （適用種別・重要度の監視に使用）
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OldMeasMcTimeZoneSettingMonReq(int adr)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Sends the bare prefix. The overload below adds a channel and a weekday to the same
            // prefix.
            return new SessionInfo(adr, MnetSendCommands.OldMeasMcTimeZoneSettingMon + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「入力機能設定 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OldMcIOClassificationMonReq(int adr, int chNo)
        {
            // DDC入出力(ch)番号
            string tmpChNo = chNo.ToString("d2");

            // The channel is sent as a decimal pair.
            return new SessionInfo(adr, MnetSendCommands.OldMcIOClassificationMon + tmpChNo);
        }

        /// <summary>
        /// 「Ｃｈ設定３ | 入出力機能設定 要求」送信コマンド作成
        /// （タイムゾーンの監視に使用）
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OldMeasMcTimeZoneSettingMonReq(int adr, int chNo, DayOfWeek weekDay)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            sendCmdBuilder.Append(chNo.ToString("d2"));
            // Uses the same weekday table as SetOldMeasMcTimeZoneSetting; the default branch adds
            // nothing.
            switch (weekDay)
            {
                case DayOfWeek.Sunday:
                    sendCmdBuilder.Append("09");
                    break;
                case DayOfWeek.Monday:
                    sendCmdBuilder.Append("11");
                    break;
                case DayOfWeek.Tuesday:
                    sendCmdBuilder.Append("12");
                    break;
                case DayOfWeek.Wednesday:
                    sendCmdBuilder.Append("13");
                    break;
                case DayOfWeek.Thursday:
                    sendCmdBuilder.Append("14");
                    break;
                case DayOfWeek.Friday:
                    sendCmdBuilder.Append("15");
                    break;
                case DayOfWeek.Saturday:
                    sendCmdBuilder.Append("16");
                    break;
                default:
                    sendCmdBuilder.Append("");
                    break;
            }

            return new SessionInfo(adr, MnetSendCommands.OldMeasMcTimeZoneSettingMon + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「インターロック運転モード 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo InterlockRunModeMonReq(int adr)
        {
            // Sends the same prefix as InterlockOperationModeMonReq.
            return new SessionInfo(adr, MnetSendCommands.InterlockOperationModeMon);
        }

        /// <summary>
        /// 「インターロック異常送信情報設定 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo ErrorReportSettingMonReq(int adr)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Sends the same bare prefix as InterlockErrorReportSettingMonReq.
            return new SessionInfo(adr, MnetSendCommands.InterlockErrorReportSettingMon + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「接点インターロック運転 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo InterlockContactOperationMonReq(int adr, int interlockNumber)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // The interlock number is appended in unpadded decimal.
            return new SessionInfo(adr, MnetSendCommands.InterlockContactOperationMon + interlockNumber.ToString());
        }

        /// <summary>
        /// 「M-NETインターロック運転 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo MNetInterlockRunOperationMonReq(int adr, int interlockNumber)
        {
            // Same prefix and unpadded interlock number as MNetInterlockOperationMonReq.
            return new SessionInfo(adr, MnetSendCommands.InterlockMNetOperationMon + interlockNumber.ToString());
        }
        #endregion

        #region 設定項目・区分

        /// <summary>
        /// 「外部入出力設定状態 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo AHCRemoteIOSettingStatusMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.AHCRemoteIOSettingStatusMon);
        }

        #endregion

        /// <summary>
        /// 換気機機能モニタ送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo VentilationUnitFunctionMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.VentilationUnitFunctionMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        #region FX入出力

        /// <summary>
        /// 「ＦＸ入出力仕様変更 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public static SessionInfo AHCFXPortChangeMonReq(int adr, int range)
        {
            // The range is appended unpadded to AHCIOChangeSettingMon.
            return new SessionInfo(adr, String.Format("{0}{1}", MnetSendCommands.AHCIOChangeSettingMon, range));
        }

        /// <summary>
        /// 「Ｉ／Ｏ入出力詳細 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="frame"></param>
        /// <returns></returns>
        public static SessionInfo AHCFXDetailSettingMonReq(int adr, int frame)
        {
            // The frame number is appended unpadded to AHCIODetailSettingMon.
            return new SessionInfo(adr, String.Format("{0}{1}", MnetSendCommands.AHCIODetailSettingMon, frame));
        }

        /// <summary>
        /// 「Ｉ／Ｏ入出力ＦＸ上下限範囲 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="frame"></param>
        /// <returns></returns>
        public static SessionInfo AHCFXRangeSettingMonReq(int adr, int frame)
        {
            // The frame number is appended unpadded.
            return new SessionInfo(adr, String.Format("{0}{1}", MnetSendCommands.AHCFXRangeSettingMon, frame));
        }

        #endregion

        /// <summary>
        ///  チラー機能モニタ送信コマンド作成
        /// </summary>
        /// <param name="adr">チラーのアドレス</param>
        /// <returns></returns>
        public static SessionInfo ChillerFunctionMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.ChillerFunctionMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「接続状況モニタ」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo FunctionIdentificationMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.FunctionIdentificationMon);
        }

        #region 案内済み課題

        /// <summary>
        /// 「温度範囲 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo TempObjMon(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.TempObjMon);
        }

        /// <summary>
        /// 「モード別テンプ適用温度範囲 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo ModeTempObjMon(int adr, int pattern = 0)
        {
            // pattern is appended unpadded, so the default of 0 sends "0".
            return new SessionInfo(adr, String.Format("{0}{1}", MnetSendCommands.ModeTempObjMon, pattern));
        }

        /// <summary>
        /// 「ディジタル設定 要求」送信コマンド作成
        /// </summary>
        /// <param name="targetAddress"></param>
        /// <param name="function"></param>
        /// <param name="commandNo"></param>
        /// <returns></returns>
        public static SessionInfo DigitalSettingMon(int targetAddress, int function, int commandNo)
        {
            StringBuilder commandBuilder = new StringBuilder();
            // function and commandNo are written as two uppercase hex digits each.
            commandBuilder.Append(String.Format("{0}{1:X2}{2:X2}", MnetSendCommands.DigitalSettingMon, function, commandNo));
            return new SessionInfo(targetAddress, commandBuilder.ToString());
        }

        /// <summary>
        /// 緊急連動の詳細の読み取り
        /// </summary>
        /// <param name="adr">対象機種アドレス</param>
        /// <param name="targetAddress">情報を読み取る対象(連動元)のアドレス</param>
        /// <returns></returns>
        public static SessionInfo DemandIFSettingMonReq(int adr, int targetAddress)
        {
            // The target address is written as two uppercase hex digits.
            return new SessionInfo(adr, String.Format("{0}{1:X2}", MnetSendCommands.DemandIFSettingMon, targetAddress));
        }

        /// <summary>
        /// 「計測条件設定 要求」
        /// 60AJ 環境計測機能追加
        /// </summary>
        public static SessionInfo EnvMcMeasurementRangeMonReq(int adr, int chNumber)
        {
            string[] commandList = new string[] { MnetSendCommands.EnvMcCh1MeasurementRangeMon, MnetSendCommands.EnvMcCh2MeasurementRangeMon };
            // chNumber 1 or 2 selects the prefix; any other value throws IndexOutOfRangeException.
            return new SessionInfo(adr, commandList[chNumber - 1]);
        }

        /// <summary>
        /// 「上限警報レベル 要求」
        /// 60AJ 環境計測機能追加
        /// </summary>
        public static SessionInfo EnvMcUpperAlarmLevelSettingMonReq(int adr, int chNumber)
        {
            string[] commandList = new string[] { MnetSendCommands.EnvMcCh1UpperAlarmLevelSettingMon, MnetSendCommands.EnvMcCh2UpperAlarmLevelSettingMon };
            // Same channel rule: only 1 or 2 is valid.
            return new SessionInfo(adr, commandList[chNumber - 1]);
        }

        /// <summary>
        /// 「下限警報レベル 要求」
        /// 60AJ 環境計測機能追加
        /// </summary>
        public static SessionInfo EnvMcLowerAlarmLevelSettingMonReq(int adr, int chNumber)
        {
            string[] commandList = new string[] { MnetSendCommands.EnvMcCh1LowerAlarmLevelSettingMon, MnetSendCommands.EnvMcCh2LowerAlarmLevelSettingMon };
            // Same channel rule: only 1 or 2 is valid.
            return new SessionInfo(adr, commandList[chNumber - 1]);
        }

        /// <summary>
        /// 環境計測機能ECPのChのインターロック設定 要求　コマンド送信
        /// </summary>
        public static SessionInfo OldEnvMcInterlockSettingMonReq(int adr)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            return new SessionInfo(adr, MnetSendCommands.OldEnvMcInterlockSettingMon + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// パラメータ設定_設定要求Mn監視　送信コマンド作成
        /// </summary>
        /// <param name="address">送信先アドレス</param>
        /// <param name="monCmdNo_a">ディジタル帳票設定の命令No1</param>
        /// <param name="monCmdNo_b">ディジタル帳票設定の命令No2</param>
        /// <returns></returns>
        public static SessionInfo ParameterMonReq(int address, int? monCmdNo_a, int? monCmdNo_b = null)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Each command number is written as four decimal digits, or as "####" when null. With
            // only monCmdNo_a = 5 the operand is "%020005####".
            Action<int?> forHex = hexNumber => {    if (hexNumber.HasValue)
                                                    {
                                                        sendCmdBuilder.Append(hexNumber.Value.ToString("d4"));
                                                    }
                                                    else
                                                    {
                                                        sendCmdBuilder.Append("####");
                                                    } };        // hex値を操作するラムダ式

            // 送信オペランド生成
            sendCmdBuilder.Append("%02");

            forHex(monCmdNo_a);
            forHex(monCmdNo_b);

            return new SessionInfo(address, MnetSendCommands.ParameterMonReq + sendCmdBuilder.ToString());
        }
        #endregion

        #region 日時設定
        /// <summary>
        /// 「時計 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo ClockMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.ClockMon);
        }

        /// <summary>
        /// 「時計 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo McDcTimeSettingMonReq(int adr)
        {
            // Sends the same prefix as ClockMonReq.
            return new SessionInfo(adr, MnetSendCommands.ClockMon);
        }
        #endregion

        /// <summary>
        /// 「運転状態 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OperationMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.OperationMon);
        }

        /// <summary>
        /// 「モード 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo ModeMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.ModeMon);
        }

        /// <summary>
        /// 「加湿運転内容 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo HumidOpeMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.HumidOpeMon);
        }

        /// <summary>
        /// 「風速値 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo WindValueMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.WindValueMon);
        }

        /// <summary>
        /// 「風向制御値　要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DumperOpeMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.DumperOpeMon);
        }

        /// <summary>
        /// 「省エネ運転レベル 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SoftPowerSaveLevelMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.SoftPowerSaveLevelMon);
        }

        /// <summary>
        /// 風量制御機器動作制御　要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo AirOpareteMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.AirOpareteMon);
        }

        /// <summary>
        /// ソフト省エネ落差の読み取り
        /// </summary>
        /// <param name="addr">対象機種アドレス</param>
        /// <returns></returns>
        public static SessionInfo HeightDiffMonReq(int addr)
        {
            return new SessionInfo(addr, MnetSendCommands.HeightDiffMon);
        }

        /// <summary>
        /// 省エネ温度緩和制御の状態の読み取り
        /// </summary>
        /// <param name="addr">対象機種アドレス</param>
        /// <returns></returns>
        public static SessionInfo PowerSavingStateMonReq(int addr)
        {
            return new SessionInfo(addr, MnetSendCommands.PowerSavingStateMon);
        }

        /// <summary>
        /// 「運転禁止設定 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OperationProhibitionMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.OperationProhibitionMon);
        }

        /// <summary>
        /// 給水制御運転内容 要求
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <returns></returns>
        public static SessionInfo WaterSupplySysOpeMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.WaterSupplySysOpeMon);
        }

        /// <summary>
        ///  空調機運転状態 要求
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <returns></returns>
        public static SessionInfo AirOperationStatusMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.AirOperationStatusMon);
        }

        /// <summary>
        /// 制御項目96モニタ他処理機群	要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DOASInterlockControlMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.DOASInterlockControlMon);
        }

        /// <summary>
        /// 	運転禁止設定モニタ		要求
        /// </summary>
        /// <param name="adr">対象機種アドレス</param>
        /// <returns></returns>
        public static SessionInfo OperationProhibitionMonitorReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.OperationProhibitionMonitor);
        }

        /// <summary>
        /// 概況ICを弁１と弁２を分けるのでモニタリング項目を弁ごとに分ける
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo IcLevMonReq(int adr, int valveNo)
        {
            // The valve number is appended unpadded.
            return new SessionInfo(adr, String.Format("{0}{1}", MnetSendCommands.IcLevMon, valveNo));
        }

        /// <summary>
        /// 法輪弁開度値要求を送信する
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo ValvOpenMonReq(int adr)
        {
            return new SessionInfo(adr, String.Format("{0}", MnetSendCommands.ValvOpenMon));
        }

        /// <summary>
        /// メインBCの最小SV値モニタ 要求 送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo BcSvMonReq(int adr, int kisyuCode)
        {
            // kisyuCode is written unpadded and followed by a literal "9", so 3 gives "39".
            return new SessionInfo(adr, MnetSendCommands.BcSvMon + kisyuCode.ToString() + "9");
        }

        /// <summary>
        /// メインBCのLEV値モニタ 要求 送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo BcLevMonReq(int adr, int levNo)
        {
            // levNo is written as two lowercase hex digits.
            return new SessionInfo(adr, MnetSendCommands.BcLevMon + levNo.ToString("x2"));
        }

        /// <summary>
        /// LC系の運転に関する情報
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OperationLCMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.LcOperationMon);
        }
        /// <summary>
        /// OC機のLEVレベルを監視する
        /// </summary>
        /// <returns></returns>
        public static SessionInfo OcLevMonReq(int adr, string levNoCode)
        {
            // levNoCode is a preformatted string appended unchanged.
            return new SessionInfo(adr, MnetSendCommands.OcLevMon + levNoCode);
        }

        #region SVLEVモニタ
        /// <summary>
        /// 「SVLEV 制御状態モニタ」送信コマンド作成
        /// </summary>
        /// <param name="addr">対象機種アドレス</param>
        /// <param name="op1">オペランド1</param>
        /// <returns></returns>
        public static SessionInfo SvLevLevelMonReq(int addr, int op1)
        {
            // Applies the same two-character cut to op1 as SetSvLevLevel, so a monitor and a
            // setting with the same op1 produce the same operand.
            string lastingOpe1Str = op1.ToString("d2").Substring(0, 2);

            return new SessionInfo(addr, MnetSendCommands.SvLevLevelMon + lastingOpe1Str);
        }
        #endregion

        /// <summary>
        /// 「電源測定状態 要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo PowerStatusMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.PowerStatusMon);
        }

        /// <summary>
        /// 入力状態を送信する
        /// </summary>
        /// <param name="adr">送信先</param>
        /// <returns></returns>
        public static SessionInfo AHCInputPortStatusMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.AHCInputPortStatusMon);
        }

        /// <summary>
        /// 出力状態を送信する
        /// </summary>
        /// <param name="adr">送信先</param>
        /// <returns></returns>
        public static SessionInfo AHCOutputPortStatusMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.AHCOutputPortStatusMon);
        }

        /// <summary>
        /// 機種固定周波数の要求を送信する
        /// </summary>
        /// <param name="adr">送信先</param>
        /// <param name="compNoCode">機種番NO</param>
        /// <returns></returns>
        public static SessionInfo CompFrequencyStatusMonReq(int adr, string compNoCode)
        {
            // compNoCode is a preformatted string appended unchanged.
            return new SessionInfo(adr, MnetSendCommands.CompFrequencyStatusMon + compNoCode);
        }

        /// <summary>
        /// 「DC制御入力　情報要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DcInputOperationMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.DcInputOperationMon);
        }

        /// <summary>
        /// 「外部入出力設定命令 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OldEnvMcGeneralPurposeInputMonReq(int adr)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Uses GeneralPurposeInputMon, the same prefix as OldDDCOnsiteInputMonReq and
            // GeneralPurposeInputMonReq.
            return new SessionInfo(adr, MnetSendCommands.GeneralPurposeInputMon + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「外部入出力設定命令 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OldEnvMcGeneralPurposeOutputMonReq(int adr)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            return new SessionInfo(adr, MnetSendCommands.OldEnvMcGeneralPurposeOutputMon + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「外部入出力設定命令 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OldDDCOnsiteInputMonReq(int adr)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            return new SessionInfo(adr, MnetSendCommands.GeneralPurposeInputMon + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「外部入出力設定命令 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DcOutputOperationMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.DcOutputOperationMon);
        }

        /// <summary>
        /// 「外部入出力設定命令 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo GeneralPurposeInputMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.GeneralPurposeInputMon);
        }

        /// <summary>
        /// 冷媒管理温度の設定
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="region"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public static SessionInfo MonitorRefSystemTempReq(int adr, eRefSysTempMonitorRegion region, int branchNo)
        {
            // The fixed "0400" is followed by the region as two uppercase hex digits.
            return new SessionInfo(adr, string.Format("{0}0400{1:X2}", MnetSendCommands.RefSysTempMon, (int)region));
        }

        /// <summary>
        /// 室外機機種毎起動回数時間要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo CompTotalCountMonReq(int adr)
        {
            // Appends the fixed "45". StartupCountMonReq sends the same prefix with codes from
            // eStartupCountParts.
            return new SessionInfo(adr, String.Concat(MnetSendCommands.CompTotalCountMon, "45"));
        }
        public static SessionInfo StartupCountMonReq(int adr, eStartupCountParts p1, eStartupCountParts? p2 = null)
        {
            // Each part's numeric value is appended unpadded; the second is added only when p2 has
            // a value.
            string op = ((int)p1).ToString("d");
            if (p2.HasValue) op += ((int)p2).ToString("d");
            return new SessionInfo(adr, String.Concat(MnetSendCommands.CompTotalCountMon, op));
        }
        /// <summary>
        /// OC機運転状態モニタ 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OperationStatusMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.OperationStatusMon);
        }

        /// <summary>
        /// 外気温度要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo TempAirMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.TempAirMon);
        }

        /// <summary>
        /// 外部計測機器接続機能の機能項目モニタ 送信コマンド
        /// </summary>
        public static SessionInfo AHCEnvironmentalMeasurementMonReq(int adr, int chNo)
        {
            // The channel number is appended unpadded.
            return new SessionInfo(adr, String.Format("{0}{1}", MnetSendCommands.AHCEnvironmentalMeasurementMon, chNo));
        }

        /// <summary>
        /// 「出力状態Ａ要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo AHCOutputAnalogStatusMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.AHCOutputAnalogStatusMon);
        }

        /// <summary>
        /// 「外部入力状態　要求」
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="remoteIONo"></param>
        /// <returns></returns>
        public static SessionInfo AHCRemoteIOStatusMonReq(int adr, int remoteIONo)
        {
            // The remote IO number is appended unpadded.
            return new SessionInfo(adr, String.Format("{0}{1}", MnetSendCommands.AHCRemoteIOStatusMon, remoteIONo));
        }

        /// <summary>
        /// DU運転状態モニタ送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo DUOperationStatusMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.DUOperationStatusMon);
        }
        /// <summary>
        /// 「M-NET連携運転時間 要求」送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo OperationTimeMonReq(int adr,
                                                    eTimeType timType1,
                                                    eStartupCountParts part1,
                                                    eTimeOpetype opeType1,
                                                    eTimeType? timType2 = null,
                                                    eStartupCountParts? part2 = null,
                                                    eTimeOpetype? opeType2 = null)
        {
            // Each triple is time type, part and operation type, each as unpadded decimal.
            string op = String.Concat(((int)timType1).ToString("d"),
                                                      ((int)part1).ToString("d"),
                                                      ((int)opeType1).ToString("d"));
            // The second triple is sent only when all three second arguments have values.
            // Supplying one or two of them sends the first triple alone.
            if (timType2.HasValue && part2.HasValue && opeType2.HasValue)
            {
                op = String.Concat(op, ((int)timType2).ToString("d"),
                                       ((int)part2).ToString("d"),
                                       ((int)opeType2).ToString("d"));
            }
                
            return new SessionInfo(adr, String.Concat(MnetSendCommands.DcOperationTimeMon, op));
        }
        #region DC運転時間
        /// <summary>
        /// 「DC運転時間設定　要求」送信コマンド作成
        /// </summary>
        /// <param name="adr">送信機器の機種アドレス</param>
        /// <param name="timeCategory">時間の種別</param>
        /// <param name="chNumber">DC機のCh番号</param>
        /// <returns></returns>
        public static SessionInfo DcOperationTimeMonReq(int adr, DcOperationTimeModel.TimeCategory timeCategory, int chNumber)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // OutputTime sends "13" and any other category "14". Then come "90" with the channel
            // as a decimal pair, and "09". Channel 2 with OutputTime gives "13" "9002" "09".
            if (timeCategory == DcOperationTimeModel.TimeCategory.OutputTime)
            {
                sendCmdBuilder.Append("13"); // 時間データタイプ（運転時間）
            }
            else
            {
                sendCmdBuilder.Append("14"); // 時間データタイプ（遠隔運転時間）
            }
            sendCmdBuilder.Append(String.Concat("90", chNumber.ToString("d2"))); // DC機種、連携親機器アドレス
            sendCmdBuilder.Append("09"); // 運転回数カウント区分

            return new SessionInfo(adr, MnetSendCommands.DcOperationTimeMon + sendCmdBuilder.ToString());
        }
        #endregion

        /// <summary>
        /// 自動省エネ温度緩和設計パラメータ設定 要求 送信コマンド作成（旧デマンド）
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OldEnvMcMeasurementMonReq(int adr, int chNo)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // ch番号
            sendCmdBuilder.Append(chNo.ToString("d2"));

            // The channel is sent as a decimal pair.
            return new SessionInfo(adr, MnetSendCommands.OldEnvMcMeasurementMon + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 限界超過発生履歴要求
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static SessionInfo LimitAlarmHistoryMonReq(int adr, int index)
        {
            // The index is sent as a decimal pair.
            return new SessionInfo(adr, String.Concat(MnetSendCommands.LimitAlarmHistoryMon, index.ToString("d2")));
        }

        /// <summary>
        /// インターロック発報履歴要求
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static SessionInfo InterlockHistoryMonReq(int adr, int index)
        {
            // The index is sent as a decimal pair.
            return new SessionInfo(adr, String.Concat(MnetSendCommands.InterlockHistoryMon, index.ToString("d2")));
        }

        #region 光熱費

        /// <summary>
        /// 光熱量 要求 送信コマンド作成（旧デマンド）
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="chNo"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="timeClassification"></param>
        /// <returns></returns>
        public static SessionInfo OldMeasMcPhotocalorieMonReq(int adr, int chNo, DateTime startDate, DateTime endDate, PowerTimeClassification timeClassification)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Channel, a "##" slot, start month and day, end month and day, then "01" for the
            // morning classification or "05" for any other. Only the month and day of each date
            // are sent.
            sendCmdBuilder.Append(chNo.ToString("d2"));                     // 外部入出力ボードのch番号
            sendCmdBuilder.Append("##");
            sendCmdBuilder.Append(startDate.Month.ToString("d2"));          // 開始月
            sendCmdBuilder.Append(startDate.Day.ToString("d2"));            // 開始日
            sendCmdBuilder.Append(endDate.Month.ToString("d2"));            // 終了月
            sendCmdBuilder.Append(endDate.Day.ToString("d2"));              // 終了日
            if (timeClassification == PowerTimeClassification.Old7MorningTimeAmount)
            {
                sendCmdBuilder.Append("01");
            }
            else
            {
                sendCmdBuilder.Append("05");
            }

            return new SessionInfo(adr, MnetSendCommands.OldMeasMcPhotocalorieMon + sendCmdBuilder.ToString(), true);
        }

        #endregion

        /// <summary>
        /// 空調機運転制御 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo AirOperationControlMonReq(int adr)
        {
            // Sends the same prefix as OperationStatusMonReq.
            return new SessionInfo(adr, MnetSendCommands.OperationStatusMon);
        }

        /// <summary>
        /// サブクール 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="region"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public static SessionInfo MonitorSCReq(int adr, int region, int branchNo)
        {
            // Region and branch are written as two uppercase hex digits each.
            string commandStr = String.Format("{0}{1:X2}{2:X2}", MnetSendCommands.SubCoolMon, region, branchNo);

            return new SessionInfo(adr, commandStr);
        }

        /// <summary>
        /// 領域温度 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="regionNoList">領域番号の一覧</param>
        /// <returns></returns>
        public static SessionInfo RegionTempMonReq(int adr, int[] regionNoList)
        {
            // The count comes first as two uppercase hex digits, then each region as a decimal
            // pair: {1, 12} gives "02" "01" "12". An empty array sends "00" alone.
            StringBuilder regionBuilder = new StringBuilder();
            foreach (int regionNo in regionNoList)
            {
                regionBuilder.Append(regionNo.ToString("d2"));
            }
            string commandStr = String.Format("{0}{1:X2}{2}", MnetSendCommands.RegionTempMon, regionNoList.Length, regionBuilder.ToString());

            return new SessionInfo(adr, commandStr);
        }

        /// <summary>
        /// BC TH15 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo MonitorBcTh15Req(int adr)
        {
            // The command text is empty.
            return new SessionInfo(adr, "");
        }

        /// <summary>
        /// 機種名称 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="frameNo"></param>
        /// <returns></returns>
        public static SessionInfo UnitTypeNameMonReq(int adr, int frameNo)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();
            sendCmdBuilder.Append(MnetSendCommands.UnitTypeNameMon);
            // The frame number as a decimal pair, then "09". SerialNumberMonReq uses the same
            // layout.
            sendCmdBuilder.Append(frameNo.ToString("d2"));
            sendCmdBuilder.Append("09");

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 製造番号 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="frameNo"></param>
        /// <returns></returns>
        public static SessionInfo SerialNumberMonReq(int adr, int frameNo)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();
            sendCmdBuilder.Append(MnetSendCommands.SerialNumberMon);
            // Same layout as UnitTypeNameMonReq, with its own prefix.
            sendCmdBuilder.Append(frameNo.ToString("d2"));
            sendCmdBuilder.Append("09");

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 電力履歴要求
        /// </summary>
        /// <param name="adr">送信アドレス</param>
        /// <param name="index">INDEX</param>
        /// <returns></returns>
        public static SessionInfo PowerHistoryMonReq(int adr, int index)
        {
            // The index is sent as a decimal pair.
            return new SessionInfo(adr, String.Concat(MnetSendCommands.PowerHistoryMon, index.ToString("d2")));
        }

        /// <summary>
        /// パルス単位履歴要求
        /// </summary>
        /// <param name="adr">送信アドレス</param>
        /// <param name="index">INDEX</param>
        /// <returns></returns>
        public static SessionInfo PulseUnitHistoryMonReq(int adr, int index)
        {
            // The index is sent as a decimal pair.
            return new SessionInfo(adr, String.Concat(MnetSendCommands.PulseUnitHistoryMon, index.ToString("d2")));
        }

        /// <summary>
        /// 「料金時間帯 要求」
        /// </summary>
        /// <param name="adr">送信先機種のアドレス</param>
        /// <param name="dayOfWeek">曜日</param>
        /// <param name="chNo">ch番号</param>
        /// <returns></returns>
        public static SessionInfo MeasMcChargeTimeZoneMonReq(int adr, DayOfWeek dayOfWeek, int chNo)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // This request uses its own weekday codes (Sunday "11", Monday "12", Tuesday "14",
            // Wednesday "15", Thursday "20", Friday "16", Saturday "17"). They differ from the
            // table in SetOldMeasMcTimeZoneSetting.
            sendCmdBuilder.Append(chNo.ToString("d2"));

            // 曜日区分
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    sendCmdBuilder.Append("11");
                    break;
                case DayOfWeek.Monday:
                    sendCmdBuilder.Append("12");
                    break;
                case DayOfWeek.Tuesday:
                    sendCmdBuilder.Append("14");
                    break;
                case DayOfWeek.Wednesday:
                    sendCmdBuilder.Append("15");
                    break;
                case DayOfWeek.Thursday:
                    sendCmdBuilder.Append("20");
                    break;
                case DayOfWeek.Friday:
                    sendCmdBuilder.Append("16");
                    break;
                case DayOfWeek.Saturday:
                    sendCmdBuilder.Append("17");
                    break;
                default:
                    sendCmdBuilder.Append("");
                    break;
            }

            return new SessionInfo(adr, MnetSendCommands.MeasMcChargeTimeZoneMon + sendCmdBuilder.ToString(), true);
        }

        #region 60台・70台 環境計測機能用
        /// <summary>
        /// 60台熱量メータのCH1のコア0から3番目積算熱量計測値特殊モニタリング 要求 送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="chNumber"></param>
        /// <returns></returns>
        public static List<SessionInfo> MeasMcChCoreCurrentValueMon(int adr, int chNumber)
        {
            List<SessionInfo> sendList = new List<SessionInfo>();

            // Returns two requests, one per prefix from GetMeasMcChCoreTypeList, each followed by
            // "%45". A channel outside 1-4 gives empty prefixes, so both commands are just "%45".
            var typeList = GetMeasMcChCoreTypeList(chNumber);
            sendList.Add(new SessionInfo(adr, String.Concat(typeList[0], "%45")));
            sendList.Add(new SessionInfo(adr, String.Concat(typeList[1], "%45")));
            return sendList;
        }

        #region 日積算関連
        /// <summary>
        /// 日積算モニタ（熱量メータ計測値HisIndex0～6）要求
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="chNumber"></param>
        /// <param name="historyIndex"></param>
        /// <returns></returns>
        public static List<SessionInfo> MeasMcChCoreDailyHistoryValueMon(int adr, int chNumber, int historyIndex)
        {
            List<SessionInfo> sendList = new List<SessionInfo>();

            var typeList = GetMeasMcChCoreTypeList(chNumber);            
            // Each request carries historyIndex as a decimal pair and then "%56".
            sendList.Add(new SessionInfo(adr, String.Concat(typeList[0], historyIndex.ToString("d2"), "%56")));
            sendList.Add(new SessionInfo(adr, String.Concat(typeList[1], historyIndex.ToString("d2"), "%56")));
            return sendList;
        }
        #endregion

        #region 月積算関連
        /// <summary>
        /// 月積算モニタ（熱量メータ計測値HisIndex9～15）のコア0から3番目積算熱量計測値取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="chNumber"></param>
        /// <param name="historyIndex"></param>
        /// <returns></returns>
        public static List<SessionInfo> MeasMcChCoreMonthlyHistoryValueMon(int adr, int chNumber, int historyIndex)
        {
            List<SessionInfo> sendList = new List<SessionInfo>();
            // Monthly indexes are offset by 9, so historyIndex 3 is sent as "12".
            string cmd = String.Concat((9 + historyIndex).ToString("d2"), "%56");
            var typeList = GetMeasMcChCoreTypeList(chNumber);
            sendList.Add(new SessionInfo(adr, String.Concat(typeList[0], cmd)));
            sendList.Add(new SessionInfo(adr, String.Concat(typeList[1], cmd)));
            return sendList;
        }
        #endregion

        /// <summary>
        /// Returns exactly two prefixes for values 1 to 4, first the Core1to3 one and then the
        /// Core4to5 one. Any other value returns two empty strings, so callers can always index 0
        /// and 1.
        /// </summary>
        private static List<string> GetMeasMcChCoreTypeList(int a)
        {
            List<string> list = new List<string>();
            switch (a)
            {
                case 1:
                    list.Add(MnetSendCommands.MeasMcCh1Core1to3ValueMon);
                    list.Add(MnetSendCommands.MeasMcCh1Core4to5ValueMon);
                    break;
                case 2:
                    list.Add(MnetSendCommands.MeasMcCh2Core1to3ValueMon);
                    list.Add(MnetSendCommands.MeasMcCh2Core4to5ValueMon);
                    break;
                case 3:
                    list.Add(MnetSendCommands.MeasMcCh3Core1to3ValueMon);
                    list.Add(MnetSendCommands.MeasMcCh3Core4to5ValueMon);
                    break;
                case 4:
                    list.Add(MnetSendCommands.MeasMcCh4Core1to3ValueMon);
                    list.Add(MnetSendCommands.MeasMcCh4Core4to5ValueMon);
                    break;
                default:
                    list.Add("");
                    list.Add("");
                    break;
            }
            return list;
        }

        /// <summary>
        /// 「外部計測機器接続機能の機能項目モニタ 要求」送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo EnvMcMeasuredValueMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.EnvMcMeasuredValueMon);

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }
        #endregion

        ///計測単位設定要求	MeasureUnitSetMon
        public static SessionInfo MeasureUnitSetMonReq(int adr, int index)
        {
            // The index is concatenated unpadded.
            return new SessionInfo(adr, string.Concat(MnetSendCommands.MeasureUnitSetMon, index));
        }
        ///計測単位履歴要求	MeasureHistoryMon
        public static SessionInfo MeasureHistoryMonReq(int adr, int index)
        {
            // The index is concatenated unpadded.
            return new SessionInfo(adr, string.Concat(MnetSendCommands.MeasureHistoryMon, index));
        }

        /// <summary>
        /// 起動回数設定要求
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="part"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static SessionInfo StartupCountSetReq(int adr, eStartupCountParts part, int count)
        {
            // The part value is written unpadded, then the count as four lowercase hex digits, so
            // a count of 1000 gives "03e8".
            string cmd = string.Concat(MnetSendCommands.StartupCountSet, ((int)part).ToString("d"), count.ToString("x4"));
            return new SessionInfo(adr, cmd);
        }

        /// <summary>
        /// 「室外機機種毎運転時間設定　設定」送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo OperationTimeSetReq(int adr, eTimeType timeType, eStartupCountParts part, eUnitCodes unitCode, int opeTime)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();
            sendCmdBuilder.Append(MnetSendCommands.OperationTimeSet);
            // Time type and part are written unpadded, then the time as four lowercase hex digits,
            // with the unit code after the time.
            sendCmdBuilder.Append(((int)timeType).ToString("d"));             // 累計運転時間or連動運転時間
            sendCmdBuilder.Append(((int)part).ToString("d"));              // コンプレッサ機器アドレス
            sendCmdBuilder.Append(opeTime.ToString("x4"));                 // 時間カウント
            sendCmdBuilder.Append(((int)unitCode).ToString("d"));              // 単位コード

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 自動省エネ温度緩和設計パラメータ設定 送信コマンド作成（旧デマンド）
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SetOldMeasMcPhotocalorie(int adr)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Sends the bare prefix. The overload below sends the same prefix with the full
            // operand.
            return new SessionInfo(adr, MnetSendCommands.OldMeasMcPhotocalorieSet + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 限界超過発生履歴の累積加算モードクリアコマンド送信
        /// </summary>
        /// <param name="adr"></param>
        public static SessionInfo LimitAlarmHistoryClearReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.LimitAlarmHistoryClear);
        }

        /// <summary>
        /// インターロック発報履歴の累積加算モードクリアコマンド送信
        /// </summary>
        /// <param name="adr"></param>
        public static SessionInfo InterlockHistoryResetReq(int adr, MCDDCAttribute attr)
        {
            string mode;
            // MC sends "01", DDC sends "09", and any other attribute sends no operand.
            if (attr == MCDDCAttribute.MC)
            {
                mode = "01";
            }
            else if (attr == MCDDCAttribute.DDC)
            {
                mode = "09";
            }
            else
            {
                mode = "";
            }
            return new SessionInfo(adr, String.Concat(MnetSendCommands.InterlockHistoryReset, mode));
        }

        #region 冷凍機運転時間

        /// <summary>
        /// 「冷凍機運転時間設定 設定」送信コマンド作成
        /// </summary>
        /// <param name="adr">送信機器の機種アドレス</param>
        /// <param name="category">設定対象の時間種別</param>
        /// <param name="chNo">DC機のCh番号</param>
        /// <returns></returns>
        public static SessionInfo OperationTimeResetReq(int adr, TimeCategory category, int chNo)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // EntireTime sends "13" and other categories "14". Then come "9" and the channel
            // unpadded (channel 3 gives "93", channel 12 gives "912"), then "09".
            // DcOperationTimeMonReq writes the channel as "90" plus a decimal pair instead.
            if (category == TimeCategory.EntireTime)
            {
                sendCmdBuilder.Append("13"); // 時間データタイプ（運転時間）
            }
            else
            {
                sendCmdBuilder.Append("14"); // 時間データタイプ（遠隔運転時間）
            }
            sendCmdBuilder.Append("9"); // DC機種
            sendCmdBuilder.Append(chNo.ToString()); // DC機種
            sendCmdBuilder.Append("09"); //総運転時間(分)時間

            return new SessionInfo(adr, MnetSendCommands.OperationTimeReset + sendCmdBuilder.ToString());
        }

        #endregion

        /// <summary>
        /// 自動省エネ温度緩和設計パラメータ設定 送信コマンド作成（旧デマンド）
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="chNo"></param>
        /// <param name="startDate"></param>
        /// <param name="timeClassification"></param>
        /// <param name="powerValue"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static SessionInfo SetOldMeasMcPhotocalorie(int adr, int chNo, DateTime startDate, PowerTimeClassification timeClassification, double powerValue, ConnectDeviceModel.PulseUnit unit)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Starts with a literal "S", then channel, filler, start month and day, classification
            // code, power value and unit code.
            sendCmdBuilder.Append("S");
            sendCmdBuilder.Append(chNo.ToString("d2"));                                                 // 外部入出力ボードのch番号
            sendCmdBuilder.Append("09");
            sendCmdBuilder.Append(startDate.Month.ToString("d2"));                                      // 開始月
            sendCmdBuilder.Append(startDate.Day.ToString("d2"));                                        // 開始日
            if (timeClassification == PowerTimeClassification.Old7MorningTimeAmount)
            {
                sendCmdBuilder.Append("01");
            }
            else
            {
                sendCmdBuilder.Append("05");
            }

            // The value is split into a four-digit integer part and two hundredths: 1234.56 gives
            // "1234" and Round(123456) - 123400 = 56, sent as "56".
            int integerValue = (int)Math.Floor(powerValue);             // 整数部
            sendCmdBuilder.Append(integerValue.ToString("d4"));
            int decimalValue = (int)Math.Round(powerValue * 100) - integerValue * 100;        // 小数部
            sendCmdBuilder.Append(decimalValue.ToString("d2"));

            // 単位
            switch (unit)
            {
                // These unit codes match the local constants in SetOldMcIOClassification, and 15
                // again covers any other unit.
                case ConnectDeviceModel.PulseUnit.kWhAll:
                    sendCmdBuilder.Append(22.ToString("d2"));
                    break;
                case ConnectDeviceModel.PulseUnit.kWhPower:
                    sendCmdBuilder.Append(23.ToString("d2"));
                    break;
                case ConnectDeviceModel.PulseUnit.m3:
                    sendCmdBuilder.Append(24.ToString("d2"));
                    break;
                case ConnectDeviceModel.PulseUnit.liter:
                    sendCmdBuilder.Append(25.ToString("d2"));
                    break;
                case ConnectDeviceModel.PulseUnit.Mcal:
                    sendCmdBuilder.Append(26.ToString("d2"));
                    break;
                default:
                    sendCmdBuilder.Append(15.ToString("d2"));
                    break;
            }

            return new SessionInfo(adr, MnetSendCommands.OldMeasMcPhotocalorieSet + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// F5以前のタバコ　「図面ID情報の設定」書込み　1F目送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="typeNameByteLen"></param>
        /// <param name="serialNumberByteLen"></param>
        /// <returns></returns>
        public static SessionInfo UnitIdInfoWriteReq(int adr, int typeNameByteLen, int serialNumberByteLen)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            // After "%3D" come fixed "02" markers around the two lengths. Each length is sent as
            // one more than the byte length given, so a 10-byte type name gives "11".
            sendCmdBuilder.Append("%3D");
            sendCmdBuilder.Append("02");
            sendCmdBuilder.Append((typeNameByteLen + 1).ToString("d2"));
            sendCmdBuilder.Append("02");
            sendCmdBuilder.Append((serialNumberByteLen + 1).ToString("d2"));
            sendCmdBuilder.Append("02");
            sendCmdBuilder.Append("02");
            sendCmdBuilder.Append("02");


            return new SessionInfo(adr, MnetSendCommands.UnitIdInfoWriteSet + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// F5以前のタバコ　「図面ID情報の設定」　図面ID名称（"機種名称"）書込みコマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="frameNo"></param>
        /// <param name="allFrameNum"></param>
        /// <param name="unitTypeName"></param>
        /// <returns></returns>
        public static SessionInfo UnitTypeNameWriteReq(int adr, int frameNo, int allFrameNum, String unitTypeName)
        {
            // Shares operand building with SerialNumberWriteReq; only the prefix differs.
            String sendCmd = createSerialAndTypeNameWriteCmd(frameNo, allFrameNum, unitTypeName);

            return new SessionInfo(adr, MnetSendCommands.UnitTypeNameWriteSet + sendCmd.ToString());
        }

        /// <summary>
        /// F5以前のタバコのシリアライズ番号情報に関する処理
        /// </summary>
        /// <param name="frameNo"></param>
        /// <param name="allFrameNum"></param>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public static SessionInfo SerialNumberWriteReq(int adr, int frameNo, int allFrameNum, String serialNumber)
        {
            // Same operand as UnitTypeNameWriteReq, sent to the serial-number prefix.
            String sendCmd = createSerialAndTypeNameWriteCmd(frameNo, allFrameNum, serialNumber);

            return new SessionInfo(adr, MnetSendCommands.SerialNumberWriteSet + sendCmd.ToString());
        }

        /// <summary>
        /// F5以前のタバコのシリアライズ番号情報に関する処理一覧のうち、一部処理を切り出したもの
        /// </summary>
        /// <param name="frameNo"></param>
        /// <param name="allFrameNum"></param>
        /// <param name="targetStr"></param>
        /// <returns></returns>
        static String createSerialAndTypeNameWriteCmd(int frameNo, int allFrameNum, String targetStr)
        {
            // The operand is "%46", the frame number and total frame count as two lowercase hex
            // digits each, "02", and the text as given. Frame 1 of 2 gives "%46010202" followed by
            // the text.
            StringBuilder builder = new StringBuilder();

            builder.Append("%46");
            builder.Append(frameNo.ToString("x2") + allFrameNum.ToString("x2"));
            builder.Append("02");
            builder.Append(targetStr);

            return builder.ToString();

        }

        /// <summary>
        /// 「ビームステレオ用 制御項目モニタ 要求」送信コマンド作成
        /// </summary>
        /// <param name="cdAddress"></param>
        /// <param name="virtualAddress"></param>
        /// <returns></returns>
        public static SessionInfo VdOperationStatusMonReq(int cdAddress, int virtualAddress)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            // The virtual address is a decimal pair placed before the command, and the request
            // goes to cdAddress.
            sendCmdBuilder.Append(virtualAddress.ToString("d2"));

            sendCmdBuilder.Append(MnetSendCommands.OperationStatusMon);

            return new SessionInfo(cdAddress, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// Writes the virtual address as a decimal pair, then the error-history prefix and "%12",
        /// and sends it to cdAddress.
        /// </summary>
        public static SessionInfo VdAbnormalCodeMonReq(int cdAddress, int virtualAddress)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            sendCmdBuilder.Append(virtualAddress.ToString("d2"));

            sendCmdBuilder.Append(MnetSendCommands.ErrorHistoryMon);
            sendCmdBuilder.Append("%12");

            return new SessionInfo(cdAddress, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「ビームステレオ用 入出力機能モニタ 要求」送信コマンド作成
        /// </summary>
        /// <param name="cdAddress"></param>
        /// <param name="virtualAddress"></param>
        /// <returns></returns>
        public static SessionInfo VdGeneralInputMonReq(int cdAddress, int virtualAddress)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Same decimal virtual-address prefix, followed by the general input command.
            sendCmdBuilder.Append(virtualAddress.ToString("d2"));

            sendCmdBuilder.Append(MnetSendCommands.GeneralPurposeInputMon);

            return new SessionInfo(cdAddress, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「ビームステレオ用 運転状態モニタ 要求」送信コマンド作成
        /// </summary>
        /// <param name="cdAddress"></param>
        /// <param name="virtualAddress"></param>
        /// <returns></returns>
        public static SessionInfo VdOperationMonReq(int cdAddress, int virtualAddress)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            // Same decimal virtual-address prefix, followed by the operation command.
            sendCmdBuilder.Append(virtualAddress.ToString("d2"));

            sendCmdBuilder.Append(MnetSendCommands.OperationMon);

            return new SessionInfo(cdAddress, sendCmdBuilder.ToString());
        }

        #region アナログ変数用の共通処理

        /// <summary>
        /// アナログ値を10倍し、符号ビット付きの16進文字列に変換する
        /// </summary>
        /// <param name="a">変換元のデータ</param>
        /// <returns></returns>
        private static string ConvertToSignedHexStr(double a)
        {
            // 符号取得
            bool isMinus = a < 0 ? true : false;

            // Scales by ten, truncates toward zero and takes the magnitude, so -12.5 becomes 125
            // and the text "007d".
            string value = string.Format("{0:x4}", (int)(a * 10) * (isMinus ? -1 : 1));

            // The text is parsed back and, for a negative input, ORed with 0x8000 so bit 15
            // carries the sign: "807d" for -12.5 and "007d" for 12.5.
            return string.Format("{0:x4}", int.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier) | (isMinus ? 0x8000 : 0x0000));
        }

        #endregion

        /// <summary>
        /// 「演算アナログモニタ入力 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SwitchMonitor(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            // The builder stays empty, so only the prefix is sent.
            return new SessionInfo(adr, MnetSendCommands.SwitchMon + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「DIPSW監視(DIPSW1） 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DipSwitch1MonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.DipSwitch1Mon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「DIPSW監視(DIPSW2） 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DipSwitch2MonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.DipSwitch2Mon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「DIPSW監視(AF）要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DipSwitchAFMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.DipSwitchAFMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「圧縮機運転時間と起動回数 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo CompTotalTimeMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.CompTimeMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「機種ID読み出し 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo KisyuIdMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.KisyuIdMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「機能識別_撚線特定要求」送信コマンド
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo MtFunctionIdentifyMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.MtFunctionIdentifyMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「実行キー有効無効状態確認要求」送信コマンド
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo JudgeLumpMonEnabledMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.JudgeLumpMonEnabledMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「命令種別 要求」送信コマンド
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo CommandTypeMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.CommandTypeMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「機種名称要求」送信コマンド
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo UnitTypeMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.UnitTypeMon,true);
        }

        /// <summary>
        /// 機種名称監視
        /// </summary>
        /// <param name="adr">送信アドレス</param>
        /// <param name="frameCount">フレーム数</param>
        /// <returns>送信電文</returns>
        public static SessionInfo UnitTypeMonReq(int adr, int frameCount)
        {
            // frameCount 0 gives the same request as the one-argument overload. Otherwise the
            // count is appended unpadded and false is passed as the third argument.
            if (frameCount == 0) return new SessionInfo(adr, MnetSendCommands.UnitTypeMon, true);

            return new SessionInfo(adr, String.Format("{0}{1}", MnetSendCommands.UnitTypeMon, frameCount), false);

        }

        #region データ識別
        /// <summary>
        /// 「データ識別 要求」送信コマンド
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="txCommand"></param>
        /// <returns></returns>
        public static SessionInfo MtDataIdentifyMonReq(int adr, string txCommand, EMonitorTargetCommandMonitorMode mode = EMonitorTargetCommandMonitorMode.OperationMonitor)
        {
            // mode + 160 is written as two uppercase hex digits, so OperationMonitor gives "A0"
            // and PreErrorMonitor "A1".
            return new SessionInfo(adr, String.Format("{0}{1:X2}", txCommand, (int)mode + 160), true);
        }
        public static SessionInfo MtDataIdentifyMonReq(int adr, string txCommand, int frameNo, EMonitorTargetCommandMonitorMode mode = EMonitorTargetCommandMonitorMode.OperationMonitor)
        {
            // containSensitive is true only for frame 0, and frameNo follows the mode byte as two
            // uppercase hex digits.
            bool containSensitive = false;
            if (0 == frameNo) containSensitive = true;

            return new SessionInfo(adr, String.Format("{0}{1:X2}{2:X2}", txCommand, (int)mode + 160, frameNo), containSensitive);
        }
        #endregion

        /// <summary>
        /// 運転状態モニタOC 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OperationStatusOCMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.OperationStatusOCMon);
        }

        /// <summary>
        /// 「DIPSW監視(BC,HS) 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DipSwitchHBMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.DipSWHBMon);

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// MB風量設定リモコンモニタ 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo MBWindValueMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.MBWindValueMon);
        }

        /// <summary>
        /// 「デバッグデータ モニタ 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DebugDataMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.DebugDataMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// EP_A種有無監視 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SlimAReibaiTypeMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.SlimAReibaiTypeMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「温度センサモニタ 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="op2After"></param>
        /// <returns></returns>
        public static SessionInfo TemMonReq(int adr, String op2After)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.TemMon + op2After);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// H湿度SHモニタ 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SHmMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.SHmMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// SLIM_A AS履歴監視
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SlimAErrorHistoryMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.SlimAErrorHistoryMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// IC新型モニタ 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo IsNewICMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.IsNewICMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// AIR型有無監視 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo AirMultiKisyuInfoMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.AirMultiKisyuInfoMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「温度設定モニタ 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo TargetTempMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.TargetTempMonReq);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// VAV風量制御設定機器モニタ 要求
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo VavWindMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.VavWindMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// セルフチェック機能 DIPSW_M4指示 設定
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="swValue"></param>
        /// <returns></returns>
        public static SessionInfo SetSelfCheckM4(int adr, int swValue)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();
            string swValueStr = Microsoft.VisualBasic.Strings.Right(swValue.ToString("x4"), 4);
            sendCmdBuilder.Append(MnetSendCommands.SelfCheckM4Set);
            sendCmdBuilder.Append("00");                                            // KB
            // Low byte first, then high byte, so 0x1234 is sent as "3412".
            sendCmdBuilder.Append(Microsoft.VisualBasic.Strings.Right(swValueStr, 2));
            sendCmdBuilder.Append(Microsoft.VisualBasic.Strings.Left(swValueStr, 2));

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// セルフチェック機能 DIPSW_M4指示 設定（RESエラー時）
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="swValue"></param>
        /// <returns></returns>
        public static SessionInfo SetSelfCheckM4WhenResError(int adr, int swValue)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();
            string swValueStr = Microsoft.VisualBasic.Strings.Right(swValue.ToString("x4"), 4);
            sendCmdBuilder.Append(MnetSendCommands.SelfCheckM4Set);
            sendCmdBuilder.Append("01");                                            // RES Error KB
            // Only the low byte follows the "01" marker; the high byte is not sent.
            sendCmdBuilder.Append(Microsoft.VisualBasic.Strings.Right(swValueStr, 2));

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「機能設定項目状態モニタ 要求」送信コマンド
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        public static SessionInfo FuFunctionSettingMonReq(int addr, int settingNumber)
        {
            // The setting number is appended unpadded.
            return new SessionInfo(addr, (MnetSendCommands.FuFunctionSettingMon + settingNumber.ToString()));
        }

        /// <summary>
        /// 「EC機接続状況モニタ１ 要求」 送信コマンド
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo EcConnectInfo1MonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.EcConnectInfo1Mon);

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「EC機接続状況モニタ２ 要求」 送信コマンド
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo EcConnectInfo2MonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.EcConnectInfo2Mon);

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「EC局情報1要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo Joui1MonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.Joui1Mon);

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「EC局情報2要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo Joui2MonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.Joui2Mon);

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「EC局情報3要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo Joui3MonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.Joui3Mon);

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「EC局情報4要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo Joui4MonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.Joui4Mon);

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「EC局情報5要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo Joui5MonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.Joui5Mon);

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「EC局情報要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo JouiMonReq(int adr, int index)
        {
            // index 0 to 4 selects one of the five station prefixes in order.
            string[] JouiMonCommandList = { MnetSendCommands.Joui1Mon,
                                            MnetSendCommands.Joui2Mon,
                                            MnetSendCommands.Joui3Mon,
                                            MnetSendCommands.Joui4Mon,
                                            MnetSendCommands.Joui5Mon
                                          };

            // An index outside 0 to 4 throws ArgumentException before any request is built.
            if (0 > index) throw new System.ArgumentException("「EC局情報要求」indexが)未満");
            if (index >= JouiMonCommandList.Length) throw new System.ArgumentException("「EC局情報要求」indexが設定数上限超過");

            return new SessionInfo(adr, JouiMonCommandList[index]);
        }

        /// <summary>
        /// 「デマンドコントローラ 最新版・バージョン要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DIFVerisonMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.DIFVerisonMon);

            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「異常コード要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo AbnormalityCodeMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            return new SessionInfo(adr, MnetSendCommands.AbnormalityCodeMon + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// ハードウェア情報テーブルモニタ 送信コマンド作成
        /// </summary>
        /// <returns></returns>
        public static SessionInfo HardWareMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.HardWareMon);
        }

        /// <summary>
        /// 「外部入出力割当モニタ 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="slotNumber"></param>
        /// <param name="contactNumber"></param>
        /// <returns></returns>
        public static SessionInfo ContactAssignmentMonReq(int adr, int slotNumber, int contactNumber)
        {
            // 送信コマンド
            StringBuilder sendCmdBuilder = new StringBuilder();

            sendCmdBuilder.Append("%0C");               // 制御機器属性ECC
            // Slot and contact are written in unpadded decimal, so slot 1 and contact 3 give "13".
            // SetContactAssignment writes the slot in hex and the contact as a decimal pair
            // instead.
            sendCmdBuilder.Append(slotNumber.ToString());   // 内部機器アドレス
            sendCmdBuilder.Append(contactNumber.ToString());    // 外部入出力(CH)番号

            return new SessionInfo(adr, MnetSendCommands.ContactAssignmentMon + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「DIPSW監視 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo DipSwitchMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.DipSwitchMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「Pt100検出設定 要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo Pt100DetectionMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder(MnetSendCommands.Pt100DetectionMon);
            return new SessionInfo(adr, sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 旧デマンド判定のデータを取得する「熱量メータ 要求」コマンド送信
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OldDebugDataMonReq(int adr)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();

            return new SessionInfo(adr, MnetSendCommands.DebugDataMon + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 「異常コード要求」送信コマンド作成(電源異常等)
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo AbnormalityCodeMonReq(int adr, int abnorCode)
        {
            StringBuilder sendCmdBuilder = new StringBuilder();
            // The code is appended unpadded to the error-history prefix, not to the
            // abnormality-code prefix used by the one-argument overload.
            sendCmdBuilder.Append(abnorCode.ToString());

            return new SessionInfo(adr, MnetSendCommands.ErrorHistoryMon + sendCmdBuilder.ToString());
        }

        /// <summary>
        /// 機能識別モニタ 要求
        /// </summary>
        /// <returns></returns>
        public static SessionInfo FunctionIdentifyMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.FunctionIdentifyMonitor);
        }

        /// <summary>
        /// 運転データダウンロード通知(開始/終了)の通信電文作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo OperationDataDownloadNotificationReq(int adr, EOperationDataDownloadNotificationMode mode)
        {
            string cmd = "";

            // Start sends "11" and End sends "12"; any other mode sends the bare prefix.
            switch (mode)
            {
                case EOperationDataDownloadNotificationMode.Start:
                    cmd = "11";
                    break;
                case EOperationDataDownloadNotificationMode.End:
                    cmd = "12";
                    break;
            }

            return new SessionInfo(adr, String.Format("{0}{1}", MnetSendCommands.OperationDataDownloadNotification, cmd));
        }

        /// <summary>
        /// 対象機器運転/異常直前/運転データモニタ(対象機器コマンド監視)の通信電文作成
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="mode">監視モード</param>
        /// <returns></returns>
        public static SessionInfo MonitorTargetCommandMonReq(int adr, EMonitorTargetCommandMonitorMode mode)
        {
            string cmd = "";

            // OperationMonitor_UseA2Command has no case here, so it sends the bare prefix.
            // OperationDataMonitor maps to "24".
            switch (mode)
            {
                case EMonitorTargetCommandMonitorMode.OperationMonitor:
                    cmd = "01";
                    break;
                case EMonitorTargetCommandMonitorMode.PreErrorMonitor:
                    cmd = "02";
                    break;
                case EMonitorTargetCommandMonitorMode.OperationDataMonitor:
                    cmd = "24";
                    break;
            }

            return new SessionInfo(adr, String.Format("{0}{1}", MnetSendCommands.MonitorTargetCommandMonitor, cmd));
        }

        /// <summary>
        /// [機能識別2]データ識別モニタの通信電文作成
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="targetOP"></param>
        /// <param name="mode">監視モード</param>
        /// <param name="frameNo">フレームNo.</param>
        /// <returns></returns>
        public static SessionInfo DataIdentificationMonReq(int adr, string targetOP, EDataIdentificationMonitorMode mode, int frameNo)
        {
            string cmd = "";

            // Modes map to "D3", "D4" and "D6". Any other value adds no mode code, and frameNo
            // then follows targetOP directly.
            switch (mode)
            {
                case EDataIdentificationMonitorMode.OperationMonitor:
                    cmd = "D3";
                    break;
                case EDataIdentificationMonitorMode.PreErrorMonitor:
                    cmd = "D4";
                    break;
                case EDataIdentificationMonitorMode.OperationDataMonitor:
                    cmd = "D6";
                    break;
            }

            // frameNo comes last as two uppercase hex digits, so frame 10 gives "0A".
            return new SessionInfo(adr, String.Format("{0}{1}{2}{3:X2}", MnetSendCommands.DataIdentificationMonitor, targetOP, cmd, frameNo));
        }

        /// <summary>
        /// 運転データ日時モニタの通信電文作成
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="serialNo">通し番号</param>
        /// <returns></returns>
        public static SessionInfo OperationDataDateTimeMonReq(int adr, int serialNo)
        {
            // serialNo is written as at least three uppercase hex digits, so 300 gives "12C".
            return new SessionInfo(adr, String.Format("{0}{1:X3}", MnetSendCommands.OperationDataDateTimeMonitor, serialNo));
        }

        /// <summary>
        /// 運転データが取得できる点検コマンドの識別データ要求（点検コマンド実行結果要求）モニタの連送通信電文作成
        /// </summary>
        /// <param name="adr">送信機器のアドレス</param>
        /// <param name="targetOP">対象オペランド</param>
        /// <param name="serialNo">通し番号</param>
        /// <returns>連続監視コマンド</returns>
        public static SessionInfo OperationDataMonReq(int adr, string targetOP, int serialNo)
        {
            // targetOP, then "%26", then serialNo in the same three-digit hex form.
            return new SessionInfo(adr, String.Format("{0}{1}{2}{3:X3}", MnetSendCommands.OperationDataMonitor, targetOP, "%26", serialNo));
        }
        
        /// <summary>
        /// 一括モニタ用の送信コマンドを生成する
        /// 送信間隔(sendInterval)・コマンド間隔(commandInterval)・モニタ周期(monitorCycle)の3つは値を[ms]で受け取り
        /// コマンド化するときに単位を変換して組み込む
        /// </summary>
        public static SessionInfo OperationLumpMonitorReq(int address,
                                                          int sendInterval,
                                                          int commandInterval,
                                                          int monitorCycle,
                                                          bool canIdentificationIndividualResponse = false)
        {
            // Intervals arrive in milliseconds and are sent in tenths of a second; the cycle is
            // sent in seconds as lowercase hex. 500 ms, 200 ms and a 60000 ms cycle give "05" "02"
            // "3c". Integer division drops remainders, so 150 ms becomes "01". When
            // canIdentificationIndividualResponse is true the cycle is left out.
            return new SessionInfo(address, String.Format("{0}{1}{2}{3}",
                                                                                MnetSendCommands.OperationLumpMonitor,
                                                                                (sendInterval / 100).ToString("d2"),
                                                                                (commandInterval / 100).ToString("d2"),
                                                                                canIdentificationIndividualResponse ? "" : (monitorCycle / 1000).ToString("x")), true, false);
        }

        /// <summary>
        /// 点検コマンド実行要求の送信コマンドを生成する
        /// </summary>
        public static SessionInfo MaintenanceCommand00Req(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.MaintenanceCommand00);
        }
        
        /// <summary>
        /// 点検コマンド実行要求(制御対象ビットON)の送信コマンドを生成する
        /// </summary>
        public static SessionInfo MaintenanceCommand01Req(int adr)
        {
            // Appends "11" to the MtCommandMon prefix.
            return new SessionInfo(adr, MnetSendCommands.MtCommandMon + "11");
        }
        /// <summary>
        /// Same MtCommandMon prefix as MaintenanceCommand01Req, with "1A" instead of "11".
        /// </summary>
        public static SessionInfo MaintenanceCommand20Req(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.MtCommandMon + "1A");
        }

        #region 表示設定
        /// <summary>
        /// 計測機能属性の設定を要求する報文を返します。
        /// </summary>
        /// <returns></returns>
        public static SessionInfo MeasMcAttrSettingMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.MeasMcAttrSettingMon);
        }

        /// <summary>
        /// 計測機能履歴周期の設定を要求する報文を返します。
        /// </summary>
        /// <returns></returns>
        public static SessionInfo MeasMcHistoryIntervalSettingMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.MeasMcHistoryIntervalSettingMon);
        }

        /// <summary>
        /// 計測機能調整日の設定を要求する報文を返します。
        /// </summary>
        /// <returns></returns>
        public static SessionInfo MeasMcAdjustmentDaySettingMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.MeasMcAdjustmentDaySettingMon);
        }

        /// <summary>
        /// 熱量メータの計測値を要求します。
        /// </summary>
        /// <returns></returns>
        public static SessionInfo MeasMcMeasuredValueMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.MeasMcMeasuredValueMon);
        }

        /// <summary>
        /// 熱量メータのパルス単位を要求します。
        /// </summary>
        /// <returns></returns>
        public static SessionInfo MeasMcPulseValueMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.MeasMcPulseValueMon);
        }
        #endregion

        #endregion

        public static SessionInfo UnitIdInfoWriteMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.UnitIdInfoWriteMon);
        }

        /// <summary>
        /// 「S/Wバージョンモニタ（ミラーアクセス）」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo SwVerisonMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.SwVerisonMon);
        }

        #region エラー履歴
        /// <summary>
        /// 「エラー履歴モニタ要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static SessionInfo ErrorHistoryMonReq(int adr)
        {
            // Defaults to history number 0, sent as "00".
            return ErrorHistoryMonReq(adr, 0);
        }

        /// <summary>
        /// 「エラー履歴モニタ要求」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="num">取得する履歴の番号</param>
        /// <returns></returns>
        public static SessionInfo ErrorHistoryMonReq(int adr, int num)
        {
            // num is written as a decimal pair, so 5 gives "05".
            return new SessionInfo(adr, MnetSendCommands.ErrorHistoryMon + num.ToString("d2"));
        }

        public static SessionInfo ErrorHistoryMonCHReq(int adr, int num)
        {
            // The CH prefix is parsed as hex, num is added, and the sum is written back in
            // lowercase hex before "%12", so the result replaces the prefix instead of extending
            // it. If the prefix value is V, num 3 gives the hex of V + 3. The prefix must be valid
            // hex or Convert.ToInt32 throws FormatException.
            return new SessionInfo(adr, (Convert.ToInt32(MnetSendCommands.ErrorHistoryMonCH, 16) + num).ToString("x1") + "%12");
        }

        /// <summary>
        /// 「エラー履歴モニタ要求」送信コマンド作成
        /// </summary>
        /// <param name="cdAdr"></param>
        /// <param name="virtualAdr"></param>
        /// <returns></returns>
        public static SessionInfo ErrorHistoryMonReqVD(int cdAdr, int virtualAdr)
        {
            // The virtual address is written as two uppercase hex digits before the error-history
            // prefix, and the request goes to cdAdr.
            return new SessionInfo(cdAdr, (String.Format("{0:X2}{1}", virtualAdr, MnetSendCommands.ErrorHistoryMon)), false, true);
        }

        /// <summary>
        /// 「エラー履歴時間」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public static SessionInfo ErrorHistoryMonTimeReq(int adr, int num)
        {
            // The units digit of num plus 5 is added to the parsed prefix, and the tens digit goes
            // after "%12". num 23 gives the hex of V + 8, then "%12" and "2".
            return new SessionInfo(adr, (Convert.ToInt32(MnetSendCommands.ErrorHistoryMonTime, 16) + (num % 10) + 5).ToString("x1") + "%12" + (num/10).ToString("x1"));
        }

        /// <summary>
        /// 「エラー履歴時間（DC）」送信コマンド作成
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public static SessionInfo ErrorHistoryMonTimeNewDCReq(int adr, int num)
        {
            // Same arithmetic as ErrorHistoryMonTimeReq, without "%12" between the two parts.
            return new SessionInfo(adr, (Convert.ToInt32(MnetSendCommands.ErrorHistoryMonTime, 16) + (num % 10) + 5).ToString("x1") + (num / 10).ToString("x1"));
        }

        #endregion

        public static SessionInfo JudgeTrafficReductionCommandSupportedMonReq(int adr)
        {
            return new SessionInfo(adr, MnetSendCommands.JudgeTrafficReductionCommandSupportedMon);
        }

        /// <summary>
        /// The numeric values are not sent; DataIdentificationMonReq maps each member to "D3", "D4"
        /// or "D6".
        /// </summary>
        public enum EDataIdentificationMonitorMode : int
        {
            OperationMonitor = 0,
            PreErrorMonitor = 1,
            OperationDataMonitor = 2,
        }

        /// <summary>
        /// Used in two ways: MonitorTargetCommandMonReq maps members to fixed codes, and
        /// MtDataIdentifyMonReq adds 160 to the numeric value. So OperationMonitor_UseA2Command (2)
        /// goes out as "A2" and OperationDataMonitor (16) as "B0".
        /// </summary>
        public enum EMonitorTargetCommandMonitorMode : int
        {
            OperationMonitor = 0,
            PreErrorMonitor = 1,
            OperationMonitor_UseA2Command = 2,
            OperationDataMonitor = 16,
        }

        /// <summary>
        /// OperationDataDownloadNotificationReq maps these to "11" and "12"; the numeric values are
        /// not sent.
        /// </summary>
        public enum EOperationDataDownloadNotificationMode : int
        {
            Start = 0,
            End = 1,
        }

        /// <summary>
        /// The value is cast to int and stored in CommOption.NewMnetRouterRsvNum by the
        /// ConnectInfoMonReq overloads and ConnectInfoMonReqVD.
        /// </summary>
        public enum RcvMax : int
        {
            _2 = 2,
            _18 = 18,
        }
    }
}
