/*
 * Saves and loads the FX settings file, a text file with a monitor/operation section and then an
 * I/O data section, each opened by a section tag line and a column-name row. SaveSettingFile
 * writes both sections through writeDisplayFormatData and writeIOData, which turn each model into
 * one comma-separated line with makeDisplayFormatStr or makeIODataStr. LoadSettingFile reads line
 * by line and lets isSectionName switch the current section. It builds a model from each data row
 * with makeDisplayFormat or makeIOData and checks it with isAvailableDisplayFormat or
 * isAvailableIOData. Rows that name a command number are built from deep copies of the static
 * FXDisplayFormatTable.TableData and FXIODataTable.TableData lists, so those tables must be loaded
 * before reading.
 */
using Mnet = Selvaro.Framework.CommunicationEngine.Mnet;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX
{
    /// <summary>
    /// 表示設定ファイル(FXファイル)の入出力を行うクラスです
    /// </summary>
    public class FXFileManager
    {
        /// <summary>
        /// 設定セクションを表します
        /// </summary>
        public enum SettingSection {
            /// <summary>
            /// モニタ表示と操作
            /// </summary>
            MonitorOperation,
            /// <summary>
            /// I/Oデータ
            /// </summary>
            IOData,
        }

        /// <summary>
        /// モニタ表示と操作のカラムインデックスを表します
        /// </summary>
        private enum DisplayFormatColumn {
            /// <summary> 番号のカラムインデックス </summary>
            IONo,
            /// <summary> コマンドNoのカラムインデックス </summary>
            CommandNo,
            /// <summary> 表示切替のカラムインデックス </summary>
            MonitorOperation,
            /// <summary> アナログ/デジタルのカラムインデックス </summary>
            AnalogDigital,
            /// <summary> 単位下限値のカラムインデックス </summary>
            Lower,
            /// <summary> 単位上限値のカラムインデックス </summary>
            Upper,
            /// <summary> Modbus-Rのカラムインデックス </summary>
            Modbus,
        }

        /// <summary>
        /// I/Oデータのカラムインデックスを表します
        /// </summary>
        private enum IODataColumn {
            /// <summary> 番号のカラムインデックス </summary>
            IONo,
            /// <summary> コマンドNoのカラムインデックス </summary>
            CommandNo,
            /// <summary> 表示切替のカラムインデックス </summary>
            MonitorOperation,
            /// <summary> MNetのカラムインデックス </summary>
            MNet,
            /// <summary> Modbus-Rのカラムインデックス </summary>
            Modbus,
            /// <summary> レジスタNoのカラムインデックス </summary>
            RegisterNo,
        }

        /// <summary>
        /// モニタ表示と操作の設定情報ファイルの形式エラーの種類を表します
        /// </summary>
        public enum ReadDisplayFormatErrorResult {
            /// <summary> エラーなし </summary>
            None,
            /// <summary> IO異常 </summary>
            IoError,
            /// <summary> モニタ/操作情報異常 </summary>
            MonitorOperationError,
            /// <summary> アナログ/デジタル情報異常 </summary>
            AnalogDigitalError,
            /// <summary> コマンドNo異常 </summary>
            CommandNoError,
        }

       /// <summary>
        ///I/Oデータ設定情報ファイルの形式エラーの種類を表します
        /// </summary>
        public enum ReadIODataFileErrorResult {
            /// <summary> エラーなし </summary>
            None,
            /// <summary> IO異常 </summary>
            IoError,
            /// <summary> モニタ/操作情報異常 </summary>
            MonitorOperationError,
            /// <summary> コマンドNo異常 </summary>
            CommandNoError,
            /// <summary> 設定バージョン異常 </summary>
            SpecVerError,
        }

        /// <summary>
        /// 設定ファイル(FXファイル)を作成します
        /// </summary>
        /// <param name="fileName">作成するファイルのパス</param>
        /// <param name="displayFormatList">モニタ表示と操作の一覧</param>
        /// <param name="ioDataList">I/Oデータの一覧</param>
        /// <returns>作成結果</returns>
        public bool SaveSettingFile(string fileName, List<FXDisplayFormatTable.Model> displayFormatList, List<FXIODataTable.Model> ioDataList)
        {
            // Any exception from creating the directory, opening the file or writing to it is
            // caught and reported only as false. The writer is opened with append set to false, so
            // an existing file is replaced rather than extended.
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                // The encoding named by Mnet.Value.ShiftJis is also the one LoadSettingFile reads
                // with, so both sides must keep the same encoding. The monitor/operation section
                // is written first, but reading does not depend on this order because each tag
                // switches the section.
                using (StreamWriter writer = new StreamWriter(fileName, false, System.Text.Encoding.GetEncoding(Mnet.Value.ShiftJis)))
                {
                    // モニタ/操作情報を書き込み
                    writeDisplayFormatData(writer, displayFormatList);
                    // I/Oデータを書き込み
                    writeIOData(writer, ioDataList);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 設定ファイル(FXファイル)を読み込みます
        /// </summary>
        /// <param name="fileName">読み込むファイルのパス</param>
        /// <param name="displayFormatList">モニタ表示と操作の一覧</param>
        /// <param name="dpErrorResult">モニタ表示と操作の設定情報ファイルの形式エラーの種類</param>
        /// <param name="ioDataList">I/Oデータの一覧</param>
        /// <param name="ioErrorResult">I/Oデータ設定情報ファイルの形式エラーの種類</param>
        /// <returns>読み込み結果</returns>
        public bool LoadSettingFile(string fileName, out List<FXDisplayFormatTable.Model> displayFormatList, out ReadDisplayFormatErrorResult dpErrorResult, out List<FXIODataTable.Model> ioDataList, out ReadIODataFileErrorResult ioErrorResult)
        {
            // All out values are set before the try, so every return path has defined outputs.
            // This covers the early false for a missing file and the catch, and leaves the caller
            // with empty or partly filled lists.
            dpErrorResult = ReadDisplayFormatErrorResult.None;
            ioErrorResult = ReadIODataFileErrorResult.None;
            displayFormatList = new List<FXDisplayFormatTable.Model>();
            ioDataList = new List<FXIODataTable.Model>();
            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }
                using (StreamReader reader = new StreamReader(fileName, System.Text.Encoding.GetEncoding(Mnet.Value.ShiftJis)))
                {
                    // Rows that come before the first section tag are treated as monitor/operation
                    // rows, because the section starts there and changes only when isSectionName
                    // matches a tag.
                    SettingSection section = SettingSection.MonitorOperation;
                    while (!reader.EndOfStream)
                    {

                        // Each line is split on commas, and a null result is skipped as a line
                        // without data.
                        var mem = BralefenFile.GetReadLine(reader.ReadLine(), 0, ',', false, Mnet.Value.Comma);

                        // isSectionName updates section through ref as a side effect. A tag row
                        // therefore switches the section for the rows after it and is itself
                        // skipped.
                        if (mem == null || isSectionName(mem[0], ref section))
                        {
                            // データなし/セクション名の場合、無視
                            continue;
                        }
                        switch (section)
                        {
                            // モニタ表示と操作
                            case SettingSection.MonitorOperation:
                                // makeDisplayFormat throws on a non-numeric I/O number, command
                                // number or bound, and on a Modbus field that is not hex. Those
                                // exceptions reach the catch below and give false, with
                                // dpErrorResult left as None.
                                FXDisplayFormatTable.Model fxModelDp = makeDisplayFormat(mem, out dpErrorResult);

                                // A null model means makeDisplayFormat has already stored the
                                // reason in dpErrorResult. Reading stops at the first bad row, and
                                // the rows added before it stay in displayFormatList.
                                if (fxModelDp == null)
                                {
                                    return false;
                                }
                                // 入力値をチェックして問題がなければリストに追加
                                if (!isAvailableDisplayFormat(fxModelDp))
                                {
                                    return false;
                                }
                                else
                                {
                                    displayFormatList.Add(fxModelDp);
                                }
                                break;

                            // I/Oデータ
                            case SettingSection.IOData:
                                // Same flow for the I/O section. ioErrorResult can also be
                                // SpecVerError when the command number exists only outside the
                                // spec version currently selected in FXIODataTable.
                                FXIODataTable.Model fxModelIo = makeIOData(mem, out ioErrorResult);
                                if (fxModelIo == null)
                                {
                                    return false;
                                }
                                // 入力値をチェックして問題がなければリストに追加
                                if (!isAvailableIOData(fxModelIo))
                                {
                                    // As for the monitor/operation section, a failed value check
                                    // returns false while ioErrorResult stays None.
                                    return false;
                                }
                                else
                                {
                                    ioDataList.Add(fxModelIo);
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions from parsing, from an unknown section name in isSectionName, or from
                // I/O all end here as false. The lists keep whatever was added before the failure.
                return false;
            }
            // Reached only when every data row was built and passed its checks. A file that holds
            // only tags or blank lines gives true with empty lists.
            return true;
        }

        #region ファイル作成処理

        /// <summary>
        /// モニタ表示と操作の情報を書き込みます
        /// </summary>
        /// <param name="writer">StreamWriter</param>
        /// <param name="displayFormatList">モニタ表示と操作の情報</param>
        protected void writeDisplayFormatData(StreamWriter writer, List<FXDisplayFormatTable.Model> displayFormatList)
        {
            // The section tag is the SettingSection member name inserted into
            // Mnet.Value.OpFormat_2S. isSectionName reads it back with Enum.Parse, so renaming a
            // SettingSection member stops files written with the old name from loading.
            writer.WriteLine(String.Format(Mnet.Value.OpFormat_2S, SettingSection.MonitorOperation.ToString()));
            // The column-name row comes from the DisplayFormatColumn member names. Their order
            // also fixes the indexes makeDisplayFormat reads and must match the argument order
            // given to Mnet.Value.FormatCsvFxDp in makeDisplayFormatStr.
            string[] dataArray = Enum.GetNames(typeof(DisplayFormatColumn));
            writer.WriteLine(Mnet.Value.Comma + String.Join(Mnet.Value.DblQuotation, dataArray));
            displayFormatList.ForEach(x => writer.WriteLine(makeDisplayFormatStr(x)));
            // The empty line ends the monitor/operation section before the I/O data tag is
            // written.
            writer.WriteLine("");
        }

        /// <summary>
        /// I/Oデータの情報を書き込みます
        /// </summary>
        /// <param name="writer">StreamWriter</param>
        /// <param name="IODataList">I/Oデータの情報</param>
        protected void writeIOData(StreamWriter writer, List<FXIODataTable.Model> IODataList)
        {
            writer.WriteLine(String.Format(Mnet.Value.OpFormat_2S, SettingSection.IOData.ToString()));
            // IODataColumn plays the same role for this section. Its member order matches the
            // arguments makeIODataStr passes to Mnet.Value.FormatCsvFxIo: I/O number, command,
            // monitor/operation, M-NET, Modbus, register.
            string[] dataArray = Enum.GetNames(typeof(IODataColumn));
            writer.WriteLine(Mnet.Value.Comma + String.Join(Mnet.Value.DblQuotation, dataArray));
            IODataList.ForEach(x => writer.WriteLine(makeIODataStr(x)));
        }

        #endregion

        #region 文字列化処理

        /// <summary>
        /// モニタ表示と操作の設定情報を文字列として作成します
        /// </summary>
        /// <param name="data">モニタ表示と操作の情報</param>
        /// <returns>モニタ表示と操作の設定情報ファイル形式の文字列</returns>
        private String makeDisplayFormatStr(FXDisplayFormatTable.Model data)
        {
            // A command number of 0 is written as an empty field. makeDisplayFormat reads that
            // back as a row without a command, keeping only the I/O number and the two display
            // settings.
            string commandNo = "";
            if (data.CommandNo != 0)
            {
                commandNo = data.CommandNo.ToString();
            }

            // MoniOpeEnum.None matches neither case and is written as an empty field, which
            // makeDisplayFormat rejects with MonitorOperationError when the file is read.
            string moniOpe = "";
            switch (data.MonitorOperation)
            {
                case FXDisplayFormatTable.Model.MoniOpeEnum.Monitor:
                    moniOpe = Mnet.Value.DisplayMonitor;
                    break;
                case FXDisplayFormatTable.Model.MoniOpeEnum.Operation:
                    moniOpe = Mnet.Value.DisplayOperation;
                    break;
            }

            // Analog/digital reuses the monitor and operation tokens. Digital is written as
            // Mnet.Value.DisplayMonitor and Analog as Mnet.Value.DisplayOperation, and
            // makeDisplayFormat maps them back the same way. None is written as an empty field.
            string anaDigi = "";
            switch (data.AnalogDigital)
            {
                case FXDisplayFormatTable.Model.AnaDigiEnum.Digital:
                    anaDigi = Mnet.Value.DisplayMonitor;
                    break;
                case FXDisplayFormatTable.Model.AnaDigiEnum.Analog:
                    anaDigi = Mnet.Value.DisplayOperation;
                    break;
                case FXDisplayFormatTable.Model.AnaDigiEnum.None:
                    anaDigi = "";
                    break;
            }

            // Only the first Modbus address is written, using Mnet.Value.FormatH.
            // makeDisplayFormat parses it as base 16 and rebuilds the next two addresses when the
            // command's SettingModbusCount is 3.
            string modbusAddress = "";
            if (0 < data.ModbusAddressList.Count)
            {
                modbusAddress = data.ModbusAddressList[0].ToString(Mnet.Value.FormatH);
            }

            // Lower and Upper are already strings and are written exactly as stored.
            string str = String.Format(Mnet.Value.FormatCsvFxDp, data.IONo, commandNo, moniOpe, anaDigi, data.Lower, data.Upper, modbusAddress);
            return str;
        }

        /// <summary>
        /// I/Oの設定情報を文字列として作成します
        /// </summary>
        /// <param name="data">I/Oの情報</param>
        /// <returns>I/Oの設定情報ファイル形式の文字列</returns>
        private String makeIODataStr(FXIODataTable.Model data)
        {
            // As in makeDisplayFormatStr, command number 0 becomes an empty field,
            // MoniOpeEnum.None an empty monitor/operation field, and only the first entry of each
            // address list is written.
            string commandNo = "";
            if (data.CommandNo != 0)
            {
                commandNo = data.CommandNo.ToString();
            }

            string moniOpe = "";
            switch (data.MonitorOperation)
            {
                case FXIODataTable.Model.MoniOpeEnum.Monitor:
                    moniOpe = Mnet.Value.DisplayMonitor;
                    break;
                case FXIODataTable.Model.MoniOpeEnum.Operation:
                    moniOpe = Mnet.Value.DisplayOperation;
                    break;
            }

            string registerNo = "";
            if (0 < data.RegisterNoList.Count)
            {
                // The register number is written with FormatD3 here and read back as decimal
                // with int.Parse.
                registerNo = data.RegisterNoList[0].ToString(Mnet.Value.FormatD3);
            }

            string mNetAddress = "";
            if (0 < data.MNetAddressList.Count)
            {
                // The M-NET address is written with FormatD3 and read back as decimal, in the same
                // way as the register number.
                mNetAddress = data.MNetAddressList[0].ToString(Mnet.Value.FormatD3);
            }

            string modbusAddress = "";
            if (0 < data.ModbusAddressList.Count)
            {
                // makeIOData reads this field as base 16 and adds address+1 and address+2 when
                // SettingModbusCount is 3. For example, the list 26, 27, 28 is written from 26
                // alone and restored as 26, 27, 28.
                modbusAddress = data.ModbusAddressList[0].ToString(Mnet.Value.FormatH);
            }

            string str = String.Format(Mnet.Value.FormatCsvFxIo, data.IONo, commandNo, moniOpe, mNetAddress, modbusAddress, registerNo);
            return str;
        }
        #endregion

        #region 読み込み用データ作成
        /// <summary>
        /// 設定ファイル中の1行の文字列からモニタ表示と操作情報データを作成します
        /// </summary>
        /// <param name="str">設定ファイル中の1行の文字列</param>
        /// <param name="errorResult">出力値：モニタ表示と操作の設定情報ファイルの形式エラーの種類</param>
        /// <returns>モニタ表示と操作の情報データ</returns>
        private FXDisplayFormatTable.Model makeDisplayFormat(string[] str, out ReadDisplayFormatErrorResult errorResult)
        {
            // errorResult is set before any parsing, so an exception thrown below still leaves the
            // caller's value as None.
            errorResult = ReadDisplayFormatErrorResult.None;
            int IONo = int.Parse(str[(int)DisplayFormatColumn.IONo]);
            // Monitor/operation rows must use I/O numbers 1 to 100. makeIOData accepts 101 to 250,
            // so a row placed in the wrong section fails here with IoError.
            if (IONo < 1 || 100 < IONo)
            {
                errorResult = ReadDisplayFormatErrorResult.IoError;
                return null;
            }

            FXDisplayFormatTable.Model.MoniOpeEnum moniOpeEnum;
            // Only the two display tokens are accepted. The values parsed here and for
            // analog/digital are kept only for rows without a command number; rows with one take
            // MonitorOperation and AnalogDigital from the table entry.
            switch (str[(int)DisplayFormatColumn.MonitorOperation])
            {
                case Mnet.Value.DisplayMonitor:
                    moniOpeEnum = FXDisplayFormatTable.Model.MoniOpeEnum.Monitor;
                    break;
                case Mnet.Value.DisplayOperation:
                    moniOpeEnum = FXDisplayFormatTable.Model.MoniOpeEnum.Operation;
                    break;
                default:
                    errorResult = ReadDisplayFormatErrorResult.MonitorOperationError;
                    return null;
            }
            FXDisplayFormatTable.Model.AnaDigiEnum anaDigiEnum;
            switch (str[(int)DisplayFormatColumn.AnalogDigital])
            {
                case Mnet.Value.DisplayMonitor:
                    anaDigiEnum = FXDisplayFormatTable.Model.AnaDigiEnum.Digital;
                    break;
                case Mnet.Value.DisplayOperation:
                    anaDigiEnum = FXDisplayFormatTable.Model.AnaDigiEnum.Analog;
                    break;
                case "":
                    anaDigiEnum = FXDisplayFormatTable.Model.AnaDigiEnum.None;
                    break;
                default:
                    errorResult = ReadDisplayFormatErrorResult.AnalogDigitalError;
                    return null;
            }

            FXDisplayFormatTable.Model fxModel = new FXDisplayFormatTable.Model();

            string commandNo = str[(int)DisplayFormatColumn.CommandNo]; //コマンドNo.
            // IO番号、表示有/無のみ登録（CN/IF/PG）
            if (String.IsNullOrEmpty(commandNo))
            {
                // Without a command number the row keeps only these three values. The Modbus,
                // Lower and Upper columns are ignored, and IsChanged stays at its default.
                fxModel.IONo = IONo;
                fxModel.MonitorOperation = moniOpeEnum;
                fxModel.AnalogDigital = anaDigiEnum;
                return fxModel;
            }

            // 表示対象（PGのみ）
            fxModel = BralefenCommon.DeepCopy(FXDisplayFormatTable.TableData.Find(x => x.CommandNo == int.Parse(commandNo)));
            // The row's command number selects an entry of FXDisplayFormatTable.TableData, and a
            // deep copy is edited so the shared entry is not changed. A number with no entry gives
            // null here and CommandNoError, while a non-numeric one throws inside the lambda.
            if (fxModel == null)
            {
                // CODE連動に対応していない
                errorResult = ReadDisplayFormatErrorResult.CommandNoError;
                return null;
            }
            fxModel.IONo = IONo;

            string modbusAddress = str[(int)DisplayFormatColumn.Modbus];
            // When the entry takes three Modbus addresses, the single hex start in the file is
            // expanded to three consecutive values; "1A" gives 26, 27 and 28. Any other count
            // keeps just the one address.
            if (!String.IsNullOrEmpty(modbusAddress) && fxModel.SettingModbusCount == 3)
            {
                fxModel.ModbusAddressList.Add(Convert.ToInt32(modbusAddress, 16));
                fxModel.ModbusAddressList.Add(Convert.ToInt32(modbusAddress, 16) + 1);
                fxModel.ModbusAddressList.Add(Convert.ToInt32(modbusAddress, 16) + 2);
            }
            else if (!String.IsNullOrEmpty(modbusAddress))
            {
                fxModel.ModbusAddressList.Add(Convert.ToInt32(modbusAddress, 16));
            }

            // 動作有/表示なし
            if (fxModel.MonitorOperation != FXDisplayFormatTable.Model.MoniOpeEnum.Operation
                || fxModel.AnalogDigital != FXDisplayFormatTable.Model.AnaDigiEnum.Analog)
            {
                // Bounds are read only for entries that are both Operation and Analog. For every
                // other entry the Lower and Upper columns are ignored, and the model is returned
                // marked as changed.
                fxModel.IsChanged = true;
                return fxModel;
            }

            // アナログ値の上下限値のみ書き込む
            string lower = str[(int)DisplayFormatColumn.Lower];
            if (!String.IsNullOrEmpty(lower))
            {
                // The parsed number is not kept: double.Parse only makes a non-numeric bound
                // throw, which LoadSettingFile turns into false. The text itself is stored, so it
                // is written back unchanged on the next save.
                double convert = double.Parse(lower);
                fxModel.Lower = lower;
            }

            string upper = str[(int)DisplayFormatColumn.Upper];
            if (!String.IsNullOrEmpty(upper))
            {
                double convert = double.Parse(upper);
                fxModel.Upper = upper;
            }

            fxModel.IsChanged = true;

            return fxModel;
        }

        /// <summary>
        /// 設定ファイル中の1行の文字列からI/Oの情報データを作成します
        /// </summary>
        /// <param name="str">設定ファイル中の1行の文字列</param>
        /// <param name="errorResult">出力値：I/Oデータ設定情報ファイルの形式エラーの種類</param>
        /// <returns>I/Oの情報データ</returns>
        private FXIODataTable.Model makeIOData(string[] str, out ReadIODataFileErrorResult errorResult)
        {
            errorResult = ReadIODataFileErrorResult.None;
            // I/O data rows must use I/O numbers 101 to 250, the range that follows the 1 to 100
            // used by monitor/operation rows.
            int IONo = int.Parse(str[(int)IODataColumn.IONo]);
            if (IONo < 101 || 250 < IONo)
            {
                errorResult = ReadIODataFileErrorResult.IoError;
                return null;
            }

            FXIODataTable.Model.MoniOpeEnum moniOpeEnum;
            switch (str[(int)IODataColumn.MonitorOperation])
            {
                case Mnet.Value.DisplayMonitor:
                    moniOpeEnum = FXIODataTable.Model.MoniOpeEnum.Monitor;
                    break;
                case Mnet.Value.DisplayOperation:
                    moniOpeEnum = FXIODataTable.Model.MoniOpeEnum.Operation;
                    break;
                default:
                    errorResult = ReadIODataFileErrorResult.MonitorOperationError;
                    return null;
            }

            FXIODataTable.Model fxModel = new FXIODataTable.Model();

            string commandNo = str[(int)IODataColumn.CommandNo]; //コマンドNo.
            // IO番号、表示有/無のみ登録（CN/IF）
            if (String.IsNullOrEmpty(commandNo))
            {
                fxModel.IONo = IONo;
                fxModel.MonitorOperation = moniOpeEnum;
                return fxModel;
            }

            // 表示対象（PGのみ）
            fxModel = BralefenCommon.DeepCopy(FXIODataTable.TableData.Find(x => x.CommandNo == int.Parse(commandNo)));
            // A command number missing from the filtered TableData is also looked up in
            // AllTableData. If it is found there, it exists but lies outside the spec version
            // selected by FXIODataTable.UpdateTableData, giving SpecVerError; if it is not found
            // anywhere, the result is CommandNoError.
            if (fxModel == null)
            {
                // CODE連動に対応していない
                bool isInWindowIoData = FXIODataTable.AllTableData.Any(x => x.CommandNo == int.Parse(commandNo));
                errorResult = isInWindowIoData ? ReadIODataFileErrorResult.SpecVerError : ReadIODataFileErrorResult.CommandNoError;
                return null;
            }
            fxModel.IONo = IONo;

            // The M-NET and register columns are read only when the table entry requires them.
            // Otherwise any value in those columns is ignored.
            if (fxModel.IsRequiredMNet && !String.IsNullOrEmpty(str[(int)IODataColumn.MNet]))
            {
                fxModel.MNetAddressList.Add(int.Parse(str[(int)IODataColumn.MNet]));
            }

            if (fxModel.IsRequiredRegisterNo && !String.IsNullOrEmpty(str[(int)IODataColumn.RegisterNo]))
            {
                fxModel.RegisterNoList.Add(int.Parse(str[(int)IODataColumn.RegisterNo]));
            }

            string modbusAddress = str[(int)IODataColumn.Modbus];
            // An empty Modbus field still gives a valid model marked as changed, with an empty
            // Modbus address list.
            if (String.IsNullOrEmpty(modbusAddress))
            {
                fxModel.IsChanged = true;
                return fxModel;
            }
            if (fxModel.SettingModbusCount == 3)
            {
                fxModel.ModbusAddressList.Add(Convert.ToInt32(modbusAddress, 16));
                fxModel.ModbusAddressList.Add(Convert.ToInt32(modbusAddress, 16) + 1);
                fxModel.ModbusAddressList.Add(Convert.ToInt32(modbusAddress, 16) + 2);
            }
            else
            {
                fxModel.ModbusAddressList.Add(Convert.ToInt32(modbusAddress, 16));
            }

            fxModel.IsChanged = true;
            return fxModel;
        }

        /// <summary>
        /// 設定ファイル中の1行の文字列からセクション名であるかを判定し、セクション名の場合SettingSection型の参照値にセクションの種類を返す
        /// </summary>
        /// <param name="str">設定ファイル中の1行の文字列</param>
        /// <param name="section">SettingSection型で、操作対象のセクション名を格納する</param>
        /// <returns>セクション名の場合：true、それ以外：false</returns>
        private bool isSectionName(string str, ref SettingSection section)
        {
            // The regex is built on every call. Its named group Mnet.Value.Word must hold a
            // SettingSection member name, and Enum.Parse throws on any other name, which
            // LoadSettingFile's catch turns into false.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(Mnet.Value.DefRegexBracket);
            System.Text.RegularExpressions.Match match = regex.Match(str);
            if (match.Success)
            {
                section = (SettingSection)Enum.Parse(typeof(SettingSection), match.Groups[Mnet.Value.Word].Value);
            }
            // When there is no match, section is left unchanged, so the last tag stays in force
            // for the row.
            return match.Success;
        }
        #endregion

        #region メンバ属性値チェック
        /// <summary>
        /// モニタ表示と操作情報データのメンバ値が有効値であることを判定します
        /// </summary>
        /// <param name="data">モニタ表示と操作情報データ</param>
        /// <returns>有効値：true、無効値：false</returns>
        private bool isAvailableDisplayFormat(FXDisplayFormatTable.Model data)
        {
            // Each check runs only when its value is present, so an empty bound or an empty Modbus
            // list counts as valid. The range-error detail from IsAvailableLower and
            // IsAvailableUpper is not used.
            bool isRangeError;
            if (!(String.IsNullOrEmpty(data.Lower))
                && !data.IsAvailableLower(out isRangeError))
            {
                return false;
            }
            if (!(String.IsNullOrEmpty(data.Upper))
                && !data.IsAvailableUpper(out isRangeError))
            {
                return false;
            }
            if (0 < data.ModbusAddressList.Count
                && !data.IsAvailableModbus)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// I/Oデータのメンバ値が有効値であることを判定します
        /// </summary>
        /// <param name="data">I/Oデータ</param>
        /// <returns>有効値：true、無効値：false</returns>
        private bool isAvailableIOData(FXIODataTable.Model data)
        {
            if (0 < data.RegisterNoList.Count
                && !data.IsAvailableRegisterNo)
            {
                return false;
            }
            bool isRangeError;
            // IsAvailableMNet is called with address 0 only for its isRangeError output. Its false
            // result for a list containing 0 without a range error is ignored, and an empty list
            // passes because of the Count guard.
            data.IsAvailableMNet(0, out isRangeError);
            if (0 < data.MNetAddressList.Count
                && isRangeError)
            {
                return false;
            }
            if (0 < data.ModbusAddressList.Count
                && !data.IsAvailableModbus)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
