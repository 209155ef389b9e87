/*
 * Reads and writes a settings file made of sections and comma-separated lines, in the encoding
 * named by NetFactory.ShiftJIS. The file holds connection entries, per-port I/O settings, the
 * expansion-module choice and remote I/O table entries. Saving writes each section in a fixed
 * order: a header built from a SettingFileSection name, a column title line, one line per item,
 * then a blank line. Loading walks the file line by line and keeps the current section from the
 * last header seen. It routes each data line to a matching read method, which rebuilds models
 * marked as changed. The per-section read and write steps are virtual; SelectVersion returns a
 * version-specific subclass sharing MTNetPack, and GetFileVersion picks the version from a
 * FileVersion section, defaulting to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using System.IO;
using System.Text.RegularExpressions;
using Selvaro.Framework.CommunicationEngine.Mnet;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC.AHCIOSettingTable;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC.AHCMonitor;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC.AHCRemoteIOSettingTable;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC
{
    /// <summary>
    /// APPLADDの初期設定ファイルを取り扱うクラスです。
    /// </summary>
    public class AHCFileManager
    {
        /// <summary>
        /// APPLADDの初期設定ファイルの設定項目
        /// </summary>
        public enum SettingFileSection
        {
            /// <summary>
            /// Member names double as the section header text: the writers format them with
            /// ToString, and IsSettingFileSection maps a header back with Enum.Parse. Renaming or
            /// removing a member changes the file format and makes loading files that use the old
            /// name fail.
            /// </summary>
            ConnectionSetting,
            DIAIFlagSetting,
            DIEISetting,
            AISetting,
            DOEOSetting,
            AOSetting,
            ExpandModule,
            RemoteSensorSetting,
            InterlockSetting,
            RemoteOutputsetting,
            FileVersion,
            /// <summary>
            /// This is the starting state before any header is read. The load loop has no case for
            /// it, so lines that come before the first header are skipped.
            /// </summary>
            None,
        }


        #region "遠隔入出力設定表でのセンサー設定の列順番"

        /// <summary>
        ///  遠隔入出力設定表でのセンサー設定の列順番
        /// </summary>
        private enum SensorColumn
        {
            /// <summary>
            /// Column indexes into a split RemoteSensorSetting line as writeSensorSetting lays it
            /// out: the IO number at 0, then addresses from 1 to the end of the line.
            /// </summary>
            IONo = 0,
            Address,
        }
        #endregion

        #region "遠隔入出力設定表での運転状況の列順番"

        /// <summary>
        ///  遠隔入出力設定表での運転状況の列順番
        /// </summary>
        private enum OperationalStatusColumn
        {
            /// <summary>
            /// Matches the column order writeOperationalStatusSetting writes: IO number, the
            /// IsAndOrDisp flag, the AND flag, the contents number, then one or more addresses
            /// running to the end of the line.
            /// </summary>
            IONo = 0,
            IsUseAndOr,
            AndOr,
            Contents,
            Address
        }
        #endregion

        #region "遠隔入出力設定表での動作設定の列順番"

        /// <summary>
        ///  遠隔入出力設定表での動作設定の列順番
        /// </summary>
        private enum OperationSettingColumn
        {
            /// <summary>
            /// PortNumber at index 1 holds the contents number that writeOperationSettingModel
            /// writes; readRemoteOutputsetting uses it to look the ContentsModel up again.
            /// </summary>
            IONo = 0,
            PortNumber,
            Address,
        }
        #endregion

        /// <summary>
        /// メンテナンスツールライブラリ (the host sets it; SelectVersion hands it on)
        /// </summary>
        public MainteToolNetLibrary MTNetPack { get; set; }


        /// <summary>
        /// 指定バージョンのクラス情報を取得する
        /// </summary>
        /// <param name="version">バーション</param>
        /// <returns>指定バージョンのクラス情報</returns>
        public AHCFileManager SelectVersion(int version)
        {
            // Any number other than 2, including 0 and unknown values, falls back to the version 1
            // handler. Each new handler gets this instance's MTNetPack so it can stand in for this
            // one.
            switch (version)
            {
                //1.00-1.25
                case 1:
                    return new AHCFileVersion1() { MTNetPack = this.MTNetPack };
                //1.32-
                case 2:
                    return new AHCFileVersion2() { MTNetPack = this.MTNetPack };
                default:
                    return new AHCFileVersion1() { MTNetPack = this.MTNetPack };
            }
        }


        /// <summary>
        /// 初期設定ファイルの保存
        /// </summary>
        /// <param name="fileName">保存先</param>
        /// <param name="connectionSettingList">コネクション設定情報のリスト</param>
        /// <param name="ioPortSetting">I/Oポート設定情報</param>
        /// <param name="ioDataSettingList">センサー[項目名]登録情報のリスト</param>
        /// <returns>処理に成功したかどうか</returns>
        public virtual bool SaveAHCInitializeSettingFile(string fileName, List<ConnectionSettingModel> connectionSettingList, IOPortSettingModel ioPortSetting,
            List<RemoteIOTableModel> ioDataSettingList)
        {
            // 保存場所としてフォルダを使用する場合があるため、保存場所のディレクトリを作成する
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));

            // CreateDirectory sits outside the try, so a failure there reaches the caller as an
            // exception rather than as a false result.
            try
            {
                // The writer opens with append set to false, so an existing file is truncated and
                // fully rewritten.
                using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.GetEncoding(NetFactory.ShiftJIS)))
                {
                    writeConnectionSetting(writer, connectionSettingList);
                    writeDIAIFlagSettingModel(writer, ioPortSetting.DIAIFlagSetting);
                    writeDIEISetting(writer, ioPortSetting.DISettingList, ioPortSetting.EISettingList);
                    writeAISetting(writer, ioPortSetting.AISettingList);
                    writeDOEOSetting(writer, ioPortSetting.DOSettingList, ioPortSetting.EOSettingList);
                    writeAOSetting(writer, ioPortSetting.AOSettingList);
                    // ExpandModule must come after DIAIFlagSetting. The loader sets the module on
                    // whatever flag object ioPortSetting holds at that moment, and the
                    // DIAIFlagSetting case replaces that object.
                    writeExpandModule(writer, ioPortSetting.DIAIFlagSetting.ExpandModule);
                    // The single remote I/O list is split by SettingMode into three sections;
                    // entries with any other mode are not written at all.
                    writeSensorSetting(writer, ioDataSettingList.FindAll(e => e.SettingMode == SettingMode.Sensor));
                    writeOperationalStatusSetting(writer, ioDataSettingList.FindAll(e => e.SettingMode == SettingMode.OperationalStatus));
                    writeOperationSettingModel(writer, ioDataSettingList.FindAll(e => e.SettingMode == SettingMode.Operation));
                    // Written last. The base version writes nothing, so GetFileVersion reads files
                    // saved by it as version 1.
                    writeFileVersion(writer);
                }
                return true;
            }
            catch (IOException)
            {
                // An I/O failure leaves the partly written file on disk and only reports false.
                return false;
            }
            catch (Exception)
            {
                // 書き込みエラー以外の場合は書きかけのファイルを削除する
                File.Delete(fileName);
                return false;
            }
        }

        /// <summary>
        /// 初期設定ファイルの取得
        /// </summary>
        /// <param name="fileName">初期設定ファイル</param>
        /// <param name="connectionSettingList">コネクション設定情報のリスト</param>
        /// <param name="ioPortSetting">I/Oポート設定情報</param>
        /// <param name="ioDataSettingList">センサー[項目名]登録情報のリスト</param>
        /// <param name="isFlexibleMode">フレキシブルモードか否か</param>
        /// <returns>処理に成功したかどうか</returns>
        public virtual bool LoadAHCInitializeSettingFile(string fileName, out List<ConnectionSettingModel> connectionSettingList, out IOPortSettingModel ioPortSetting,
            out List<RemoteIOTableModel> ioDataSettingList, out bool isFlexibleMode)
        {
            // Every out value is created before the try, so callers get non-null lists and models
            // even when false comes back. After a failure partway through, they hold whatever was
            // parsed up to that point.
            connectionSettingList = new List<ConnectionSettingModel>();

            ioPortSetting = new IOPortSettingModel();
            ioPortSetting.DIAIFlagSetting = new IOPortSettingModel.DIAIFlagSettingModel();
            ioPortSetting.AISettingList = new List<IOPortSettingModel.PortSettingModel>();
            ioPortSetting.DISettingList = new List<IOPortSettingModel.PortSettingModel>();
            ioPortSetting.EISettingList = new List<IOPortSettingModel.PortSettingModel>();
            ioPortSetting.DOSettingList = new List<IOPortSettingModel.PortSettingModel>();
            ioPortSetting.EOSettingList = new List<IOPortSettingModel.PortSettingModel>();
            ioPortSetting.AOSettingList = new List<IOPortSettingModel.PortSettingModel>();

            ioDataSettingList = new List<RemoteIOTableModel>();
            isFlexibleMode = false;
            // These are per-section accumulators. Each one is assigned to ioPortSetting when its
            // section's first line arrives, so a section absent from the file leaves the empty
            // default set above.
            IOPortSettingModel.DIAIFlagSettingModel readDIAIFlagSetting = new IOPortSettingModel.DIAIFlagSettingModel();
            readDIAIFlagSetting.IsAI = new List<bool>();
            List<IOPortSettingModel.PortSettingModel> readAiSetting = new List<IOPortSettingModel.PortSettingModel>();
            List<IOPortSettingModel.PortSettingModel> readDiSetting = new List<IOPortSettingModel.PortSettingModel>();
            List<IOPortSettingModel.PortSettingModel> readEiSetting = new List<IOPortSettingModel.PortSettingModel>();
            List<IOPortSettingModel.PortSettingModel> readDoSetting = new List<IOPortSettingModel.PortSettingModel>();
            List<IOPortSettingModel.PortSettingModel> readEoSetting = new List<IOPortSettingModel.PortSettingModel>();
            List<IOPortSettingModel.PortSettingModel> readAoSetting = new List<IOPortSettingModel.PortSettingModel>();
            try
            {
                // A missing file returns false with the empty defaults already in place.
                if (!File.Exists(fileName))
                {
                    return false;
                }
                // This comes from the virtual isFlexible, not from the file; the base returns
                // false.
                isFlexibleMode = isFlexible();

                SettingFileSection section = SettingFileSection.None;
                // Counts the lines handled since the last header. The DIEI and DOEO cases use it
                // to split one section into two lists by position.
                int portDisiplayCount = 0;
                using (StreamReader reader = new StreamReader(fileName, Encoding.GetEncoding(NetFactory.ShiftJIS)))
                {
                    //セクション判定の遍歴
                    while (!reader.EndOfStream)
                    {
                        //readline配列が空の場合は無効行
                        string[] readLine = BralefenFile.GetReadLine(reader.ReadLine(),
                                                 0, // 読み飛ばす個数
                                                 ',', // 区切り文字
                                                 true, // コンマの後の空白を読み飛ばすかどうか
                                                 NetFactory.EmptyString);

                        if (readLine == null)
                        {
                            continue;
                        }
                        // セクションかどうか判定し、セクションだったら、現在のセクションの更新
                        if (IsSettingFileSection(readLine[0], ref section))
                        {
                            //検知後非検知に戻った場合ポートの個数をリセット
                            portDisiplayCount = 0;
                            continue;
                        }

                        // A line that is not a header belongs to the section of the last header
                        // seen, because IsSettingFileSection leaves section unchanged on a
                        // non-match.
                        switch (section)
                        {
                            case SettingFileSection.ConnectionSetting:
                                readConnectionSetting(readLine, ref connectionSettingList);
                                break;
                            case SettingFileSection.DIAIFlagSetting:
                                // Each line appends one flag to the same object. Assigning it on
                                // every line replaces the default object created above as soon as
                                // the first line arrives.
                                this.readDIAIFlagSetting(readLine, ref readDIAIFlagSetting);
                                ioPortSetting.DIAIFlagSetting = readDIAIFlagSetting;
                                break;
                            case SettingFileSection.AISetting:
                                readPortSettingList(readLine, IODA.Analog, IOType.AI, ref readAiSetting);
                                ioPortSetting.AISettingList = readAiSetting;
                                break;
                            case SettingFileSection.DIEISetting:
                                // The first 15 data lines in this section go to DI and every later
                                // one to EI. For example, 20 lines give 15 DI and 5 EI entries.
                                // This matches writeDIEISetting's DI-then-EI output only when the
                                // DI list held 15 entries.
                                if (portDisiplayCount < 15)
                                {
                                    readPortSettingList(readLine, IODA.Digital, IOType.DIEI, ref readDiSetting);
                                    ioPortSetting.DISettingList = readDiSetting;
                                }
                                else
                                {
                                    readPortSettingList(readLine, IODA.Digital, IOType.DIEI, ref readEiSetting);
                                    ioPortSetting.EISettingList = readEiSetting;
                                }
                                portDisiplayCount++;
                                break;
                            case SettingFileSection.DOEOSetting:
                                // Same positional split with 9 DO entries. For example, 12 lines
                                // give 9 DO and 3 EO entries.
                                if (portDisiplayCount < 9)
                                {
                                    readPortSettingList(readLine, IODA.Digital, IOType.DOEO, ref readDoSetting);
                                    ioPortSetting.DOSettingList = readDoSetting;
                                }
                                else
                                {
                                    readPortSettingList(readLine, IODA.Digital, IOType.DOEO, ref readEoSetting);
                                    ioPortSetting.EOSettingList = readEoSetting;
                                }
                                portDisiplayCount++;
                                break;
                            case SettingFileSection.AOSetting:
                                readPortSettingList(readLine, IODA.Analog, IOType.AO, ref readAoSetting);
                                ioPortSetting.AOSettingList = readAoSetting;
                                break;
                            case SettingFileSection.ExpandModule:
                                // Enum.Parse accepts the number writeExpandModule writes as well
                                // as a member name; unparseable text throws and the load returns
                                // false.
                                ioPortSetting.DIAIFlagSetting.ExpandModule = (UseExpandModule)Enum.Parse(typeof(UseExpandModule), readLine[0]);
                                break;
                            case SettingFileSection.RemoteSensorSetting:
                                // A null result is dropped rather than added, so an unmatched line
                                // is skipped without failing the load; the same holds for the next
                                // two cases.
                                RemoteIOTableModel sensorResult = readRemoteSensorSetting(readLine);
                                if (sensorResult != null)
                                {
                                    ioDataSettingList.Add(sensorResult);
                                }
                                break;
                            case SettingFileSection.InterlockSetting:
                                RemoteIOTableModel operationalStatusSettingModel = readInterlockSetting(readLine);
                                if (operationalStatusSettingModel != null)
                                {
                                    ioDataSettingList.Add(operationalStatusSettingModel);
                                }
                                break;
                            case SettingFileSection.RemoteOutputsetting:
                                RemoteIOTableModel operationSetting = readRemoteOutputsetting(readLine);
                                if (operationSetting != null)
                                {
                                    ioDataSettingList.Add(operationSetting);
                                }
                                break;
                        }
                    }
                }

                // Reaching the end of the file counts as success even when sections are missing.
                return true;
            }
            catch (Exception)
            {
                // Any parse or lookup exception, including a header whose name is not a
                // SettingFileSection member, ends the load with false.
                return false;
            }
        }


        /// <summary>
        /// ファイルのバージョンを取得する
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns>バージョン</returns>
        public int GetFileVersion(string fileName)
        {
            // A file with no FileVersion section, or one with no data line after it, counts as
            // version 1. Unlike the loader, this method has no try, so a missing file or
            // non-numeric version text throws to the caller.
            int returnVersion = 1;
            bool isFileVersionSection = false;
            SettingFileSection section = SettingFileSection.None;
            using (StreamReader reader = new StreamReader(fileName, Encoding.GetEncoding(NetFactory.ShiftJIS)))
            {
                //セクション判定の遍歴
                while (!reader.EndOfStream)
                {
                    string[] readLine = BralefenFile.GetReadLine(reader.ReadLine(),
                                             0, // 読み飛ばす個数
                                             ',', // 区切り文字
                                             true, // コンマの後の空白を読み飛ばすかどうか
                                             NetFactory.EmptyString);

                    if (readLine == null)
                    {
                        continue;
                    }
                    //セクション判定
                    if (IsSettingFileSection(readLine[0], ref section))
                    {
                        if (SettingFileSection.FileVersion == section)
                        {
                            isFileVersionSection = true;
                        }
                        else
                        {
                            isFileVersionSection = false;
                        }
                    }
                    else
                    {
                        // Only the first data line after the FileVersion header is used, and
                        // reading stops there.
                        if (isFileVersionSection && section == SettingFileSection.FileVersion)
                        {
                            returnVersion = int.Parse(readLine[0]);
                            break;
                        }
                    }
                }
            }
            return returnVersion;
        }

        /// <summary>
        /// その登録情報が有効であるか
        /// </summary>
        /// <returns>有効であるならtrue、そうでないならfalse</returns>
        public virtual bool IsValidFile(bool isFlexible)
        {
            // Returns false whatever isFlexible is; only an override can report a file as valid.
            return false;
        }


        /// <summary>
        /// 設定ファイルのセクション判定
        /// </summary>
        /// <param name="line">現在進行中の行の設定値</param>
        /// <param name="section">設定している情報場所格納用</param>
        /// <returns>セクションか否か</returns>
        protected bool IsSettingFileSection(string line, ref SettingFileSection section)
        {
            // The pattern and its named group come from NetFactory. On a match, the group text
            // must name a SettingFileSection member, or Enum.Parse throws ArgumentException.
            Match match = new Regex(NetFactory.SettingFileSectionJudge).Match(line);
            if (match.Success)
            {
                section = (SettingFileSection)Enum.Parse(typeof(SettingFileSection), match.Groups[NetFactory.SettingFileSectionNameKey].Value);
            }
            // With no match, section keeps its previous value, which is how callers carry the
            // current section across data lines.
            return match.Success;
        }

        /// <summary>
        /// フレキシブル機能が有効であるかを取得する
        /// </summary>
        /// <returns></returns>
        protected virtual bool isFlexible()
        {
            // The base reports the flexible feature as off; the loader passes this value straight
            // back to its caller.
            return false;
        }

        #region "保存処理"


        /// <summary>
        /// 通信設定の書き込み
        /// </summary>
        /// <param name="writer">ファイル書き込み用</param>
        /// <param name="connectionSettingList">コネクション設定情報のリスト</param>
        protected virtual void writeConnectionSetting(StreamWriter writer, List<ConnectionSettingModel> connectionSettingList)
        {
            // Every write method follows this layout: a header from the section name, a title
            // line, one line per item, then a blank line before the next section.
            writer.WriteLine(string.Format(NetFactory.SettingFileSectionKayID, SettingFileSection.ConnectionSetting.ToString()));
            writer.WriteLine(NetFactory.RemoteAddress + ",SW");
            // Address then attribute code, the two-column form readConnectionSetting reads back.
            connectionSettingList.ForEach(e => writer.WriteLine(string.Format(NetFactory.Item2, e.Address, e.AttributeCode)));
            writer.WriteLine("");
        }

        /// <summary>
        /// DIAI設定の書き込み
        /// </summary>
        /// <param name="writer">ファイル書き込み用</param>
        /// <param name="dIAIFlagSetting">DI/AIの設定フラグ</param>
        protected virtual void writeDIAIFlagSettingModel(StreamWriter writer, IOPortSettingModel.DIAIFlagSettingModel dIAIFlagSetting)
        {
            writer.WriteLine(string.Format(NetFactory.SettingFileSectionKayID, SettingFileSection.DIAIFlagSetting.ToString()));
            writer.WriteLine(NetFactory.DIAISetting + ",");
            int index = 1;
            // The lambda captures index and post-increments it, numbering lines from 1. For
            // example, IsAI [true, false] writes (1, 1) and (2, 0). The reader ignores this number
            // and rebuilds IsAI in file order from column 1.
            dIAIFlagSetting.IsAI.ForEach(e => writer.WriteLine(string.Format(NetFactory.Item2, index++, (e ? 1 : 0))));
            writer.WriteLine("");
        }

        /// <summary>
        /// AI設定の書き込み
        /// </summary>
        /// <param name="writer">ファイル書き込み用</param>
        /// <param name="aISettingList">AI設定情報のリスト</param>
        protected virtual void writeAISetting(StreamWriter writer, List<IOPortSettingModel.PortSettingModel> aISettingList)
        {

            writer.WriteLine(string.Format(NetFactory.SettingFileSectionKayID, SettingFileSection.AISetting.ToString()));
            writer.WriteLine(NetFactory.FuncComma);
            // A port whose FunctionCode equals PortStandby is written as InvalidFuncCode.
            // readPortSettingList stores the number as read, so after a reload that port holds
            // InvalidFuncCode. IOUse is written as its number, which Enum.Parse reads back.
            aISettingList.ForEach(e => writer.WriteLine(string.Format(NetFactory.Item2, e.FunctionCode == NetFactory.PortStandby ? NetFactory.InvalidFuncCode : e.FunctionCode, (int)e.IOUse)));
            writer.WriteLine("");
        }

        /// <summary>
        /// DIEI設定の書き込み
        /// </summary>
        /// <param name="writer">ファイル書き込み用</param>
        /// <param name="dISettingList">DI設定情報のリスト</param>
        /// <param name="eISettingList">EI設定情報のリスト</param>
        protected virtual void writeDIEISetting(StreamWriter writer, List<IOPortSettingModel.PortSettingModel> dISettingList, List<IOPortSettingModel.PortSettingModel> eISettingList)
        {

            writer.WriteLine(string.Format(NetFactory.SettingFileSectionKayID, SettingFileSection.DIEISetting.ToString()));
            writer.WriteLine(NetFactory.FuncComma);
            // DI and EI share one section with no marker between them; the loader tells them apart
            // only by position, with the first 15 lines going to DI.
            dISettingList.ForEach(e => writer.WriteLine(string.Format(NetFactory.Item2, e.FunctionCode == NetFactory.PortStandby ? NetFactory.InvalidFuncCode : e.FunctionCode, (int)e.IOUse)));
            eISettingList.ForEach(e => writer.WriteLine(string.Format(NetFactory.Item2, e.FunctionCode == NetFactory.PortStandby ? NetFactory.InvalidFuncCode : e.FunctionCode, (int)e.IOUse)));
            writer.WriteLine("");
        }

        /// <summary>
        /// DOEO設定の書き込み
        /// </summary>
        /// <param name="dOSettingList">DO設定情報のリスト</param>
        /// <param name="eOSettingList">EO設定情報のリスト</param>
        protected virtual void writeDOEOSetting(StreamWriter writer, List<IOPortSettingModel.PortSettingModel> dOSettingList, List<IOPortSettingModel.PortSettingModel> eOSettingList)
        {

            writer.WriteLine(string.Format(NetFactory.SettingFileSectionKayID, SettingFileSection.DOEOSetting.ToString()));
            writer.WriteLine(NetFactory.FuncComma);
            // DO and EO share one section the same way; the loader puts the first 9 lines into DO
            // and the rest into EO.
            dOSettingList.ForEach(e => writer.WriteLine(string.Format(NetFactory.Item2, e.FunctionCode == NetFactory.PortStandby ? NetFactory.InvalidFuncCode : e.FunctionCode, (int)e.IOUse)));
            eOSettingList.ForEach(e => writer.WriteLine(string.Format(NetFactory.Item2, e.FunctionCode == NetFactory.PortStandby ? NetFactory.InvalidFuncCode : e.FunctionCode, (int)e.IOUse)));
            writer.WriteLine("");
        }

        /// <summary>
        /// AO設定の書き込み
        /// </summary>
        /// <param name="aOSettingList">AO設定情報のリスト</param>
        protected virtual void writeAOSetting(StreamWriter writer, List<IOPortSettingModel.PortSettingModel> aOSettingList)
        {

            writer.WriteLine(string.Format(NetFactory.SettingFileSectionKayID, SettingFileSection.AOSetting.ToString()));
            writer.WriteLine(NetFactory.FuncComma);
            aOSettingList.ForEach(e => writer.WriteLine(string.Format(NetFactory.Item2, e.FunctionCode == NetFactory.PortStandby ? NetFactory.InvalidFuncCode : e.FunctionCode, (int)e.IOUse)));
            writer.WriteLine("");
        }

        /// <summary>
        /// 拡張モジュールの書き込み
        /// </summary>
        /// <param name="writer">ファイル書き込み用</param>
        protected virtual void writeExpandModule(StreamWriter writer, UseExpandModule expandModule)
        {
            writer.WriteLine(string.Format(NetFactory.SettingFileSectionKayID, SettingFileSection.ExpandModule.ToString()));
            writer.WriteLine(NetFactory.ExPopModuleSetting);
            // Written as the enum's number, which the loader parses back with Enum.Parse.
            writer.WriteLine(string.Format(NetFactory.Item1, (int)expandModule));
            writer.WriteLine("");
        }

        /// <summary>
        /// センサー設定の書き込み
        /// </summary>
        /// <param name="ioDataSettingList">センサー[項目名]登録情報のリスト</param>
        protected virtual void writeSensorSetting(StreamWriter writer, List<RemoteIOTableModel> ioDataSettingList)
        {
            writer.WriteLine(string.Format(NetFactory.SettingFileSectionKayID, SettingFileSection.RemoteSensorSetting.ToString()));
            writer.WriteLine(NetFactory.SensorSetting);
            ioDataSettingList.ForEach(e =>
            {
                // getWriteAddress may return several comma-joined addresses, so the address part
                // fills every column after the IO number.
                string writeAddress = getWriteAddress(e);
                writer.WriteLine(string.Format(NetFactory.Item2, e.IONo, writeAddress));
            });
            writer.WriteLine("");
        }

        /// <summary>
        /// 運転状況設定の書き込み
        /// </summary>
        /// <param name="ioDataSettingList">センサー[項目名]登録情報のリスト</param>
        protected virtual void writeOperationalStatusSetting(StreamWriter writer, List<RemoteIOTableModel> ioDataSettingList)
        {
            writer.WriteLine(string.Format(NetFactory.SettingFileSectionKayID, SettingFileSection.InterlockSetting.ToString()));
            writer.WriteLine(NetFactory.OperationStateSetting);
            ioDataSettingList.ForEach(e =>
            {
                string writeAddress = getWriteAddress(e);
                // The display flag is written as 1 or 0, and AndOr as 1 for AND and 0 otherwise.
                // readInterlockSetting maps 1 back to AND and anything else to OR. e.Contents must
                // be non-null here.
                writer.WriteLine(string.Format(NetFactory.Item5, e.IONo, (e.IsAndOrDisp ? 1 : 0), (e.AndOr == AndOr.AND ? 1 : 0), e.Contents.Contents, writeAddress));
            });
            writer.WriteLine("");
        }

        /// <summary>
        /// 動作設定の書き込み
        /// </summary>
        /// <param name="ioDataSettingList">センサー[項目名]登録情報のリスト</param>
        protected virtual void writeOperationSettingModel(StreamWriter writer, List<RemoteIOTableModel> ioDataSettingList)
        {
            writer.WriteLine(string.Format(NetFactory.SettingFileSectionKayID, SettingFileSection.RemoteOutputsetting.ToString()));
            writer.WriteLine(NetFactory.Operationsetting);
            ioDataSettingList.ForEach(e =>
            {
                string writeAddress = getWriteAddress(e);
                // The middle column is the contents number, which readRemoteOutputsetting reads as
                // PortNumber to find the ContentsModel again.
                writer.WriteLine(string.Format(NetFactory.TreeItem, e.IONo, e.Contents.Contents, writeAddress));
            });
            writer.WriteLine("");
        }

        /// <summary>
        /// ファイルのバージョン
        /// </summary>
        /// <param name="writer"></param>
        protected virtual void writeFileVersion(StreamWriter writer)
        {
        }

        /// <summary>
        /// 書き込み用アドレスを取得する
        /// </summary>
        /// <param name="data">遠隔入出力設定情報</param>
        /// <returns>書き込み用アドレス</returns>
        protected virtual string getWriteAddress(RemoteIOTableModel data)
        {
            // A non-empty AddressList wins over the flags below; the sentinels -1, 998 and 999
            // appear only when no address is set. setAddressList turns each sentinel back into an
            // empty list, and 998 also sets IsRC.
            if (0 < data.AddressList.Count)
            {
                StringBuilder addressSet = new StringBuilder();
                // コンマ区切りで連結
                data.AddressList.ForEach(e => addressSet.Append(string.Format(NetFactory.Address, e)));
                // Remove drops the final character, the separator left after the last address, so
                // the line does not end in a stray comma.
                return addressSet.ToString().Remove(addressSet.Length - 1);
            }

            if (data.IsAddressSettingNotRequired)
            {
                // 設定不可能アドレス
                return string.Format(NetFactory.Address, -1);
            }
            // 998 needs both IsAddressSettingSwitch and IsRC; a switching entry without IsRC falls
            // through to 999.
            if (data.IsAddressSettingSwitch && data.IsRC)
            {
                // 設定アドレスが切り替わる
                return string.Format(NetFactory.Address, 998);
            }
            // アドレス設定自体はあるがアドレス未選択
            return string.Format(NetFactory.Address, 999);
        }
        #endregion

        #region "読込処理"

        /// <summary>
        /// 通信設定の読み込み
        /// </summary>
        /// <param name="readLine">読み込み行</param>
        /// <param name="connectionSettingList">コネクション設定情報のリスト</param>
        protected virtual void readConnectionSetting(string[] readLine, ref List<ConnectionSettingModel> connectionSettingList)
        {
            string address = string.Empty;
            int attributeCode = 0;
            //Ver1.33以前用のファイル読込用の処理
            address = readLine.Length == 2 ? readLine[0] : "";
            attributeCode = readLine.Length == 2 ? int.Parse(readLine[1]) : int.Parse(readLine[0]);
            connectionSettingList.Add(new ConnectionSettingModel()
            {
                Address = address,
                AttributeCode = attributeCode,
                IsChanged = true,
            });
        }

        /// <summary>
        /// DIAI設定の読み込み
        /// </summary>
        /// <param name="readLine">読み込み行</param>
        /// <param name="diaiFlagSetting">DI/AIの設定フラグ</param>
        protected virtual void readDIAIFlagSetting(string[] readLine, ref IOPortSettingModel.DIAIFlagSettingModel diaiFlagSetting)
        {
            diaiFlagSetting.IsChanged = true;
            // Only column 1 is used: 1 gives true and any other number false, while non-numeric
            // text throws and fails the load. The flag is appended, so file order becomes IsAI
            // order.
            diaiFlagSetting.IsAI.Add(int.Parse(readLine[1]) == 1 ? true : false);
        }

        /// <summary>
        /// I/Oポート設定情報リストの読み込み
        /// </summary>
        /// <param name="readLine">読み込み行</param>
        /// <param name="ioda">種別</param>
        /// <param name="type">型</param>
        /// <param name="portSettingList">I/Oごとのポート設定情報のリスト</param>
        protected virtual void readPortSettingList(string[] readLine, IODA ioda, IOType type, ref List<IOPortSettingModel.PortSettingModel> portSettingList)
        {
            // Enum.Parse accepts the numeric IOUse text the writers produce; the function code is
            // stored exactly as parsed.
            portSettingList.Add(new IOPortSettingModel.PortSettingModel(type)
            {
                IODA = ioda,
                FunctionCode = int.Parse(readLine[0]),
                IOUse = (IOUse)Enum.Parse(typeof(IOUse), readLine[1]),
                IsChanged = true
            });
        }

        /// <summary>
        /// センサー設定の読み込み
        /// </summary>
        /// <param name="readLine">読み込み行</param>
        /// <returns>遠隔入出力設定情報</returns>
        protected virtual RemoteIOTableModel readRemoteSensorSetting(string[] readLine)
        {
            // Looks up the RemoteIOTable entry for the IO number in column 0 and passes it through
            // BralefenCommon.DeepCopy before changing it; the other two remote readers start the
            // same way.
            RemoteIOTableModel remoteIOTableData = BralefenCommon.DeepCopy(RemoteIOTable.Find(e => e.IONo == int.Parse(readLine[(int)SensorColumn.IONo])));
            if (remoteIOTableData != null)
            {
                remoteIOTableData.SettingCount = 1;
                setAddressList(readLine, (int)SensorColumn.Address, ref remoteIOTableData);

                // A missing Contents is replaced with a None placeholder holding number 0 and
                // empty text.
                if (remoteIOTableData.Contents == null)
                {
                    remoteIOTableData.Contents = new ContentsModel(PropertyKind.None, 0, "");
                }
                remoteIOTableData.IsChanged = true;
                return remoteIOTableData;
            }
            return remoteIOTableData;
        }

        /// <summary>
        /// 運転状態設定の読み込み
        /// </summary>
        /// <param name="readLine">読み込み行</param>
        /// <returns>遠隔入出力設定情報</returns>
        protected virtual RemoteIOTableModel readInterlockSetting(string[] readLine)
        {
            RemoteIOTableModel remoteIOTableData = BralefenCommon.DeepCopy(RemoteIOTable.Find(e => e.IONo == int.Parse(readLine[(int)OperationalStatusColumn.IONo])));
            if (remoteIOTableData != null)
            {
                remoteIOTableData.SettingCount = 1;
                setAddressList(readLine, (int)OperationalStatusColumn.Address, ref remoteIOTableData);
                // Column 2 holds the AND flag: 1 gives AND, and any other number gives OR.
                remoteIOTableData.AndOr = (int.Parse(readLine[(int)OperationalStatusColumn.AndOr]) == 1 ? AndOr.AND : AndOr.OR);
                // Only a template with a contents kind takes the number from column 3, as a new
                // ContentsModel of the same kind with empty text; a None kind keeps the template's
                // Contents.
                if (remoteIOTableData.Contents.ContentsKind != PropertyKind.None)
                {
                    remoteIOTableData.Contents = new ContentsModel(remoteIOTableData.Contents.ContentsKind, int.Parse(readLine[(int)OperationalStatusColumn.Contents]), "");
                }
                remoteIOTableData.IsChanged = true;
                return remoteIOTableData;
            }
            return remoteIOTableData;
        }

        /// <summary>
        /// 動作設定の読み込み
        /// </summary>
        /// <param name="readLine">読み込み行</param>
        /// <returns>遠隔入出力設定情報</returns>
        protected virtual RemoteIOTableModel readRemoteOutputsetting(string[] readLine)
        {
            RemoteIOTableModel remoteIOTableData = BralefenCommon.DeepCopy(RemoteIOTable.Find(e => e.IONo == int.Parse(readLine[(int)OperationSettingColumn.IONo])));
            if (remoteIOTableData != null)
            {
                remoteIOTableData.SettingCount = 1;
                setAddressList(readLine, (int)OperationSettingColumn.Address, ref remoteIOTableData);

                if (remoteIOTableData.Contents.ContentsKind != PropertyKind.None)
                {
                    // Searches ContentsList for the template's kind with the number in column 1.
                    // With no match, Contents becomes null and is then replaced by the None
                    // placeholder below.
                    ContentsModel contentsModel = ContentsList.Find(c => c.ContentsKind == remoteIOTableData.Contents.ContentsKind && c.Contents == int.Parse(readLine[(int)OperationSettingColumn.PortNumber]));
                    remoteIOTableData.Contents = contentsModel;
                }
                if (remoteIOTableData.Contents == null)
                {
                    remoteIOTableData.Contents = new ContentsModel(PropertyKind.None, 0, "");
                }
                remoteIOTableData.IsChanged = true;
                return remoteIOTableData;
            }
            return remoteIOTableData;
        }

        /// <summary>
        /// 遠隔入出力設定情報にアドレスリストを設定する
        /// </summary>
        /// <param name="readLine"></param>
        /// <param name="addressStartPoint"></param>
        /// <param name="remoteIOTableData"></param>
        protected virtual void setAddressList(string[] readLine, int addressStartPoint, ref RemoteIOTableModel remoteIOTableData)
        {
            for (int i = 0; i < readLine.Length; i++)
            {
                if (addressStartPoint <= i)
                {
                    int baseAddress = int.Parse(readLine[i]);
                    if (baseAddress == 999 || baseAddress == -1)
                    {
                        // アドレス設定不可及び未設定の場合は追加不要
                        return;
                    }
                    else if (baseAddress == 998)
                    {
                        // 設定アドレスが切り替わるので追加せず、切り替わりフラグを立てるのみ
                        remoteIOTableData.IsRC = true;
                        return;
                    }
                    remoteIOTableData.AddressList.Add(baseAddress);
                }
            }
        }
        #endregion

    }
}
