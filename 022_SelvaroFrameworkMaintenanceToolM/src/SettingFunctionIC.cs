/*
 * Reads, writes, imports and exports numbered function settings 1–255 for one unit. SendMonitor
 * polls nine request codes in fixed order and unpacks each reply's OP bytes into
 * SettingFunctionICModel entries by function number: 2- or 3-bit fields for the first code, 4-bit
 * nibbles for the others. SendSetting packs the same entries back in the same order and numbering,
 * so the two must be changed together. Import and Export move the values to and from a text file
 * with one line per function. The model creates any missing entry when it is read, and both send
 * methods rely on that.
 */
using CEN = Selvaro.Framework.CommunicationEngine.Mnet;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{

    /// <summary>
    /// ファンクション設定(IC)クラス
    /// </summary>
    public class SettingFunctionIC
    {
        public static readonly int FUNCTION_NO_MIN = 1;
        public static readonly int FUNCTION_NO_MAX = 255;

        private MainteToolNetLibrary _mtNetPack;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack"></param>
        public SettingFunctionIC(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 設定可否を検査する。
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <returns></returns>
        public bool CheckCanSettingIc(int addr)
        {
            bool ret = false;

            // Sends a unit-attribute monitor request and wraps the reply in MnetCommand; the unit
            // counts as settable only if the tested bit is set in OP[7].
            CEN.SessionInfo session = Command.MnetCommandsGenerator.UnitAtrMonReq(addr);
            Command.MnetCommand retData = new Command.MnetCommand(_mtNetPack.MonManager.Polling(session.RequestCommand, addr));
            // This check requires at least 8 items so that OP[7] exists. Bit 0x10 of that byte
            // means the unit can be set.
            if (retData.OP.Count >= 8)
            {
                if ((((int)Microsoft.VisualBasic.Conversion.Val(CEN.tv.cue() + retData.OP[7])) & 0x10) > 0)
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// 監視処理をする。
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <returns></returns>
        public bool SendMonitor(int addr, ref SettingFunctionICModel retData)
        {



            // A fresh model is filled in and handed to retData only on success, so a failed call
            // leaves the caller's model unchanged.
            SettingFunctionICModel funcStorage = new SettingFunctionICModel();
            int funcNo = FUNCTION_NO_MIN;

            // These nine codes, in this order, fix the function numbering; SendSetting holds the
            // same list, and the two must stay identical.
            string[] functionSendList = {
                (string)CEN.tv.gnc(),(string)CEN.tv.gku(),(string)CEN.tv.gmz(),(string)CEN.tv.dag(),(string)CEN.tv.eah(),
                (string)CEN.tv.gqh(),(string)CEN.tv.gqi(),(string)CEN.tv.gqj(),(string)CEN.tv.gqk()
            };

            foreach (string sendCmd in functionSendList)
            {
                string sendData = CEN.tv.gqn() + sendCmd;
                Command.MnetCommand mnetCommand = new Command.MnetCommand(_mtNetPack.MonManager.Polling(sendData, addr, ""));

                // Each reply must start with the tv.gqo() text plus the code just sent; any
                // mismatch ends the whole read with false.
                if (!mnetCommand.ToString().StartsWith(CEN.tv.gqo() + sendCmd))
                {
                    return false;
                }

                //メンテ機種の応答処理
                if (sendCmd == (string)CEN.tv.gnc())
                {
                    // The first code's reply carries 13 bytes, OP[2] to OP[14], which fill
                    // functions 1–50.
                    for (int i = 2; i <= 14; i++)
                    {
                        int opData;
                        opData = (int)Microsoft.VisualBasic.Conversion.Val(CEN.tv.cue() + mnetCommand.OP[i]);

                        // Byte OP[2] splits into 2-bit fields, lowest first: function 32, then 1,
                        // 2 and 3. Example: 228 (binary 11100100) gives f32=0, f1=1, f2=2, f3=3.
                        if (i == 2)
                        {
                            //機種判別DPの取出し
                            funcStorage[32].FuncValue = opData & 0x03;
                            funcStorage[32].MaxValue = 3;
                            //型式DP(UP-DOWNBit)の取出し
                            funcStorage[1].FuncValue = ((opData) >> (2)) & 0x03;
                            funcStorage[1].MaxValue = 3;
                            //型式DP(LEFT-RIGHTBit)の取出し
                            funcStorage[2].FuncValue = ((opData) >> (4)) & 0x03;
                            funcStorage[2].MaxValue = 3;
                            //型式DP(DIRECTION-0Bit)の取出し
                            funcStorage[3].FuncValue = ((opData) >> (6)) & 0x03;
                            funcStorage[3].MaxValue = 3;
                            // Bytes OP[3] to OP[9] then fill functions 4–31, four per byte.
                            funcNo = 4;
                        }
                        else if (i == 10)
                        {
                            // OP[10] holds function 33 in bits 0–1, 34 in bits 2–4 and 35 in bits
                            // 6–7; bit 5 is not read.
                            funcStorage[33].FuncValue = opData & 0x03;
                            funcStorage[33].MaxValue = 3;
                            funcStorage[34].FuncValue = ( opData >> 2) & 0x07;
                            funcStorage[34].MaxValue = 7;
                            funcStorage[35].FuncValue = (opData >> 6) & 0x03;
                            funcStorage[35].MaxValue = 3;
                            // OP[11] fills functions 36–39.
                            funcNo = 36;
                        }
                        else if (i == 12)
                        {
                            // OP[12] holds function 40 in bits 0–1, 41 in bits 2–3 and 42 in bits
                            // 4–6; bit 7 is not read.
                            funcStorage[40].FuncValue = opData & 0x03;
                            funcStorage[40].MaxValue = 3;
                            funcStorage[41].FuncValue = (opData >> 2) & 0x03;
                            funcStorage[41].MaxValue = 3;
                            funcStorage[42].FuncValue = (opData >> 4) & 0x07;
                            funcStorage[42].MaxValue = 7;
                            // OP[13] and OP[14] fill functions 43–50, leaving funcNo at 51 for the
                            // next code.
                            funcNo = 43;
                        }
                        else
                        {
                            // The post-increments on the MaxValue lines advance funcNo, so each
                            // byte fills four consecutive function numbers, lowest bits first.
                            funcStorage[funcNo].FuncValue = opData & 0x03;
                            funcStorage[funcNo++].MaxValue = 3;
                            funcStorage[funcNo].FuncValue = (opData >> 2) & 0x03;
                            funcStorage[funcNo++].MaxValue = 3;
                            funcStorage[funcNo].FuncValue = (opData >> 4) & 0x03;
                            funcStorage[funcNo++].MaxValue = 3;
                            funcStorage[funcNo].FuncValue = (opData >> 6) & 0x03;
                            funcStorage[funcNo++].MaxValue = 3;
                        }
                    }
                }

                //関連機種の応答処理
                else
                {
                    // The other codes carry two 4-bit functions per byte, low nibble first: 13
                    // bytes each, or 12 for the tv.gqk() code.
                    int sendDataLen = 14;
                    if (sendCmd == (string)CEN.tv.gqk())
                    {
                        sendDataLen = 13;
                    }

                    for (int i = 2; i <= sendDataLen; i++)
                    {
                        int opData = (int)Microsoft.VisualBasic.Conversion.Val(CEN.tv.cue() + mnetCommand.OP[i]);
                        funcStorage[funcNo].FuncValue = opData & 0x0F;
                        funcStorage[funcNo++].MaxValue = 15;
                        funcStorage[funcNo].FuncValue = (opData >> 4) & 0x0F;
                        funcStorage[funcNo++].MaxValue = 15;
                    }
                }
            }

            // Counting from 51, seven codes × 26 plus 24 ends at 257, so the last nibble lands on
            // 256, one past FUNCTION_NO_MAX. That entry is dropped so the model holds 1–255.
            if (funcStorage.ContainsKey(FUNCTION_NO_MAX + 1))
            {
                funcStorage.Remove(FUNCTION_NO_MAX + 1);
            }

            retData = funcStorage;

            return true;

        }

        /// <summary>
        /// 設定処理をする。
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="monData">監視データ</param>
        /// <returns></returns>
        public bool SendSetting(int addr, SettingFunctionICModel monData)
        {

            int funcNo = FUNCTION_NO_MIN;
            // Reading index 256 through the indexer creates it, and setting it to 0 fills the high
            // nibble of the last packed byte. It is removed again only on success, so an early
            // false return leaves it in the caller's model.
            monData[FUNCTION_NO_MAX + 1].FuncValue = 0;

            string[] functionSendList = {
                (string)CEN.tv.gnc(),(string)CEN.tv.gku(),(string)CEN.tv.gmz(),(string)CEN.tv.dag(),(string)CEN.tv.eah(),
                (string)CEN.tv.gqh(),(string)CEN.tv.gqi(),(string)CEN.tv.gqj(),(string)CEN.tv.gqk()
            };

            foreach (string sendCmd in functionSendList)
            {
                StringBuilder sendData = new StringBuilder();
                // Requests start with the tv.gql() text plus the code; a reply counts as accepted
                // only if it starts with the tv.gqm() text plus the same code.
                sendData.Append(CEN.tv.gql() + sendCmd);

                if (sendCmd == (string)CEN.tv.gnc())
                {
                    for (int i = 2; i <= 14; i++)
                    {
                        int opData = 0;

                        if (i == 2)
                        {
                            // This is the inverse of the unpacking in SendMonitor. The masks keep
                            // an out-of-range value from spilling into a neighbouring field: a
                            // value of 5 in a 2-bit slot is sent as 1.
                            opData = (monData[32].FuncValue & 0x03);
                            opData |= ((monData[1].FuncValue & 0x03) << 2);
                            opData |= ((monData[2].FuncValue & 0x03) << 4);
                            opData |= ((monData[3].FuncValue & 0x03) << 6);
                            funcNo = 4;
                        }
                        else if (i == 10)
                        {
                            opData = (monData[33].FuncValue & 0x03);
                            opData |= ((monData[34].FuncValue & 0x07) << 2);
                            opData |= ((monData[35].FuncValue & 0x03) << 6);
                            funcNo = 36;
                        }
                        else if (i == 12)
                        {
                            opData = (monData[40].FuncValue & 0x03);
                            opData |= ((monData[41].FuncValue & 0x03) << 2);
                            opData |= ((monData[42].FuncValue & 0x07) << 4);
                            funcNo = 43;
                        }
                        else
                        {
                            // The post-increments run in expression order, taking four consecutive
                            // functions into bits 0–1, 2–3, 4–5 and 6–7.
                            opData = (monData[funcNo++].FuncValue & 0x03);
                            opData |= ((monData[funcNo++].FuncValue & 0x03) << 2);
                            opData |= ((monData[funcNo++].FuncValue & 0x03) << 4);
                            opData |= ((monData[funcNo++].FuncValue & 0x03) << 6);
                        }
                        // Only the first two characters of opData formatted with the tv.csp() text
                        // are appended, one pair per byte.
                        sendData.Append(opData.ToString((string)CEN.tv.csp()).Substring(0, 2));
                    }
                }
                else
                {
                    int sendDataLen = 14;
                    if (sendCmd == (string)CEN.tv.gqk())
                    {
                        sendDataLen = 13;
                    }

                    for (int i = 2; i <= sendDataLen; i++)
                    {
                        int opData = 0;
                        // Low nibble first, mirroring the read; any function missing from monData
                        // is created by the indexer and sent as 0.
                        opData = (monData[funcNo++].FuncValue & 0x0F);
                        opData |= ((monData[funcNo++].FuncValue & 0x0F) << 4);

                        sendData.Append(opData.ToString((string)CEN.tv.csp()).Substring(0, 2));
                    }
                }
                //送受信処理
                string responseData = _mtNetPack.MonManager.Polling(sendData.ToString(), addr, "");

                // A null reply stops the run at this code; the codes before it have already been
                // sent to the unit.
                if (responseData == null)
                {
                    return false;
                }

                //応答データを判定する
                if (!responseData.StartsWith(CEN.tv.gqm() + sendCmd))
                {
                    return false;
                }
            }
            
            if (monData.ContainsKey(FUNCTION_NO_MAX + 1))
            {
                monData.Remove(FUNCTION_NO_MAX + 1);
            }

            return true;

        }

        /// <summary>
        /// インポートする。
        /// </summary>
        /// <param name="filepath">ファイルパス</param>
        /// <returns></returns>
        public bool Import(string filepath, ref SettingFunctionICModel retModel)
        {
            Dictionary<int, int> fileData = new Dictionary<int, int>();
            try
            {
                //ファイルから全テキストを読み取る
                string readText;
                // The file is decoded with the encoding named by the tv.cto() text; any read or
                // parse error below ends in the catch and returns false.
                using (StreamReader reader = new StreamReader(filepath, Encoding.GetEncoding((string)CEN.tv.cto())))
                {
                    readText = reader.ReadToEnd();
                }

                //改行で分割
                foreach (string row in readText.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                {
                    //ファンクションナンバとファンクション設定値を分割にする。
                    string[] functionData = row.Split(new string[] { (string)CEN.tv.cua() }, StringSplitOptions.RemoveEmptyEntries);
                    // Blank lines are skipped. Every other line must split into exactly two
                    // non-empty parts on the tv.cua() separator; any other line fails the import
                    // with retModel untouched.
                    if (functionData.Length == 2)
                    {
                        // Val reads leading numeric text, so " 12abc" gives 12 and text with no
                        // number gives 0. A repeated function number keeps the last value.
                        int functionNo = (int)Microsoft.VisualBasic.Conversion.Val(functionData[0].Trim());
                        int functionValue = (int)Microsoft.VisualBasic.Conversion.Val(functionData[1].Trim());

                        fileData[functionNo] = functionValue;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            //ファンクションナンバリストと読み込み後のデータ比較
            foreach (int functionNo in retModel.Keys)
            {
                // Every function already in retModel must appear in the file; extra numbers in the
                // file are ignored. With an empty retModel, any well-formed file succeeds and
                // nothing changes.
                if (!fileData.ContainsKey(functionNo))
                {
                    return false;
                }
            }


            //ファイル読みこみ値にセットする。
            foreach (int functionNo in retModel.Keys)
            {
                // Only FuncValue is replaced; MaxValue is kept, and the imported value is not
                // checked against it.
                retModel[functionNo].FuncValue = fileData[functionNo];
            }

            return true;

        }

        /// <summary>
        /// エクスポートする
        /// </summary>
        /// <param name="filepath">ファイルパス</param>
        /// <param name="monData"></param>
        /// <returns></returns>
        public bool Export(string filepath, SettingFunctionICModel monData)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filepath));
                // Any existing file is overwritten; if monData is null, the file is still created
                // but left empty.
                using (StreamWriter writer = new StreamWriter(filepath, false, Encoding.GetEncoding((string)CEN.tv.cto())))
                {
                    //ファンクション設定値のエクスポートはMaxValueを使わない
                    if (monData != null)
                    {
                        // All 255 numbers are written, each formatted with the tv.dep() text. A
                        // function missing from the model is written as 0 without adding it to the
                        // model.
                        for (int functionNo = FUNCTION_NO_MIN; functionNo <= FUNCTION_NO_MAX; functionNo++)
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append(functionNo.ToString((string)CEN.tv.dep()) + CEN.tv.cua());
                            sb.Append(monData.ContainsKey(functionNo) ? monData[functionNo].FuncValue : 0);

                            writer.WriteLine(sb.ToString());
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }



    /// <summary>
    /// ファンクション設定(IC)モデルクラス
    /// </summary>
    public class SettingFunctionICModel
    {
        /// <summary>
        /// Function number mapped to its value and its largest allowed value; entries appear when
        /// first read through the indexer.
        /// </summary>
        private Dictionary<int, Data> _value = new Dictionary<int, Data>();


        public class Data
        {
            /// <summary>設定値</summary>
            public int FuncValue;
            /// <summary>最大値</summary>
            public int MaxValue;
        };

        /// <summary>
        /// The getter adds a zeroed Data for any missing key, so even a read grows the map and
        /// changes later ContainsKey and Keys results.
        /// </summary>
        public Data this[int key]
        {
            get
            {
                if (!_value.ContainsKey(key))
                {
                    _value.Add(key, new Data());
                }
                return this._value[key];
            }
            set
            {
                // The setter replaces the entry object itself, while the send and import paths
                // change fields on the object the getter returns.
                _value[key] = value;
            }
        }

        public bool Remove(int key)
        {
            return _value.Remove(key);
        }

        public bool ContainsKey(int key)
        {
            return _value.ContainsKey(key);
        }

        /// <summary>
        /// A live view of the dictionary's keys; reading a missing key through the indexer while
        /// enumerating it would change the collection.
        /// </summary>
        public Dictionary<int, Data>.KeyCollection Keys
        {
            get { return _value.Keys; }
        }
    }
}
