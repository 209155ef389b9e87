/*
 * Reads and writes function-item settings on units over the Mnet link through the
 * MainteToolNetLibrary passed to the constructor. Each operation builds a request with
 * MnetCommandsGenerator and sends it through MTNetPack.MonManager: Polling for one command,
 * MultiPolling for a CommandSet. The reply goes to MnetCommandsAnalyzer, whose result is mapped to
 * EICFunctionItemSettingResult, a bool, or the Result of a per-item model. Batch methods pair
 * replies with their models by index. A table of names for function numbers and values is loaded
 * from an encrypted CSV, with an empty table when the file is missing.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.CommandSender;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration
{
    /// <summary>
    /// IΉٷ@\ACemσ
    /// </summary>
    public class ICFunctionItemSetting
    {
        /// <summary>
        /// Written to the out value when a single-item IC monitor fails.
        /// </summary>
        public const int FUNCTION_NOT_VALUE = -1;
        public const int MIN_FUNCTION_NO = 1;
        public const int MAX_FUNCTION_NO = 255;
        public const int MIN_FUNCTION_VALUE = 1;
        /// <summary>
        /// Also bounds the CSV value-name loop, giving at most 16 names (values 0 through 15) per
        /// function.
        /// </summary>
        public const int MAX_FUNCTION_VALUE = 15;
        public const int CHECK_FUNCTION_NO = 32;

        #region v

        /// <summary>
        /// Set once in the constructor; every request in this class goes through its MonManager.
        /// </summary>
        protected MainteToolNetLibrary MTNetPack { get; set; }

        #endregion

        #region RXgN^^fXgN^
        /// <summary>
        /// RXgN^
        /// </summary>
        public ICFunctionItemSetting(MainteToolNetLibrary mtNetPack)
        {
            this.MTNetPack = mtNetPack;
        }

        #endregion

        #region oJ

        public enum EICFunctionItemSettingResult
        {
            OK,
            None,
            NG_Invalid,
            NG_NoAnswer,
            NG_BadAnswer,
        }

        #endregion

        #region M

        #region T[rX

        #region IΉٷ@\ACemywP[h

        /// <summary>
        /// Returns OK only when the reply parses OK, AttributeCode is 128 and UnitAttribute.IsIcFu
        /// is false for that code and the identified type code; for code 128 a second, identify
        /// request is sent before that check.
        /// </summary>
        public EICFunctionItemSettingResult MonitorUnitAttribute(int address)
        {
            // ő‘ŽčR}hđĚŹ€b‚·
            string sendCommand = MnetCommandsGenerator.UnitAtrMonReq(address).RequestCommand;
            // R}hđ‘M‚·
            string rcvCommand = this.MTNetPack.MonManager.Polling(sendCommand, address);
            // ő‘ŽčR}hđđ‚·
            UnitAtrInfo unitAtrInfo = new UnitAtrInfo();
            MnetCommandAnalyzerResult result = MnetCommandsAnalyzer.UnitAtrMonRes(rcvCommand, out unitAtrInfo);
            if (result == MnetCommandAnalyzerResult.OK)
            {
                if (unitAtrInfo.AttributeCode == 128)
                {
                    UnitIdentifyMonResModel identifyInfo;
                    new CommandSender.CommandSender(this.MTNetPack).MonitorUnitIdentify(address, out identifyInfo);
                    if (UnitAttribute.IsIcFu(unitAtrInfo.AttributeCode, identifyInfo.TypeCode) == false)
                    {
                        return EICFunctionItemSettingResult.OK;
                    }
                }
                // Reached for a parsed reply with any code other than 128, and for code 128 when
                // IsIcFu is true.
                return EICFunctionItemSettingResult.NG_Invalid;
            }
            else if (result == MnetCommandAnalyzerResult.NG_BadAnswer)
            {
                return EICFunctionItemSettingResult.NG_BadAnswer;
            }
            // Any analyzer result other than OK and NG_BadAnswer lands here.
            return EICFunctionItemSettingResult.NG_NoAnswer;
        }

        /// <param name="address"></param>
        /// <param name="unitAtrInfo"></param>
        /// <param name="checkMethod"></param>
        /// <returns></returns>
        public EICFunctionItemSettingResult MonitorAndCheckUnitAttribute(int address, out UnitAtrInfo unitAtrInfo, Func<UnitAtrInfo, bool> checkMethod)
        {
            // Sends through CommandSender instead of building the command here; that call fills
            // unitAtrInfo, which is then given to checkMethod.
            return AnalyzerResultToSettingResult(
                                    new CommandSender.CommandSender(MTNetPack).MonitorUnitAttribute(address, out unitAtrInfo),
                                    unitAtrInfo,
                                    checkMethod);
        }

        /// <param name="cmdResult"></param>
        /// <param name="unitAtrInfo"></param>
        /// <param name="checkMethod"></param>
        /// <returns></returns>
        public static EICFunctionItemSettingResult AnalyzerResultToSettingResult(MnetCommandAnalyzerResult cmdResult, UnitAtrInfo unitAtrInfo = null, Func<UnitAtrInfo, bool> checkMethod = null)
        {
            // Example: OK with checkMethod null gives OK, and OK with a checkMethod returning
            // false gives NG_Invalid; NG_BadAnswer maps across and every other value falls to
            // NG_NoAnswer. unitAtrInfo is read only through checkMethod, so it may be null when
            // checkMethod is.
            switch(cmdResult)
            {
                case MnetCommandAnalyzerResult.OK:
                    if (checkMethod == null || checkMethod(unitAtrInfo))
                    {
                        return EICFunctionItemSettingResult.OK;
                    }
                    return EICFunctionItemSettingResult.NG_Invalid;
                case MnetCommandAnalyzerResult.NG_BadAnswer:
                    return EICFunctionItemSettingResult.NG_BadAnswer;
            }

            return EICFunctionItemSettingResult.NG_NoAnswer;
        }

        public bool ICFunctionItemMonitor(int address, int functionNo, out int value)
        {
            // Request data is functionNo formatted into a template string obtained at run time;
            // the batch overload builds the same data for each number.
            string invarData = string.Format((string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dgh(), functionNo);
            // ő‘ŽčR}hđĚŹ€b‚·
            string sendCommand = MnetCommandsGenerator.SetICFunctionItemMonitorReq(address, invarData).RequestCommand;
            // R}hđ‘M‚·
            string rcvCommand = this.MTNetPack.MonManager.Polling(sendCommand, address);
            // ő‘ŽčR}hđđ‚·
            MnetCommandAnalyzerResult analyser = MnetCommandsAnalyzer.SetICFunctionItemMonitorRes(rcvCommand, out value);

            if (analyser == MnetCommandAnalyzerResult.OK)
            {
                return true;
            }
            else
            {
                // Overwrites whatever the analyzer set, so callers can read -1 as no value.
                value = FUNCTION_NOT_VALUE;
                return false;
            }
        }

        /// <param name="address"></param>
        /// <param name="functionNo"></param>
        /// <param name="rcvFunctionNo"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool LcFunctionItemMonitor(int address, int functionNo, out int rcvFunctionNo, out int value)
        {
            // Unlike ICFunctionItemMonitor, both out values stay as the analyzer set them even
            // when the result is not OK; the reply's own function number is returned so the caller
            // can compare it with functionNo.
            string sendCommand = MnetCommandsGenerator.FunctionItemMonitorReq(address, functionNo).RequestCommand;
            return MnetCommandsAnalyzer.LcFunctionItemMonitorRes(MTNetPack.MonManager.Polling(sendCommand, address), out rcvFunctionNo, out value)
                == MnetCommandAnalyzerResult.OK;
        }

        /// <param name="address">Ź̃AhX</param>
        /// <param name="funcNos"></param>
        /// <returns></returns>
        public List<IcFunctionItemMonitorModel> ICFunctionItemMonitor(int address, IEnumerable<int> funcNos)
        {
            // One model per requested number, in input order, each starting with Result
            // NG_NoAnswer and Value null.
            List<IcFunctionItemMonitorModel> monitorInfo = funcNos.ToArray().Select(funcNo => new IcFunctionItemMonitorModel() { FuncNo = funcNo }).ToList();
    
            CommandSet cmds = new CommandSet();
            // Commands are added in the same order as monitorInfo, and the loop below relies on
            // cmds keeping that order so index i refers to the same function number in both.
            cmds.AddRange(
                from _model in monitorInfo
                let invarData = string.Format((string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dgh(), _model.FuncNo)
                select MnetCommandsGenerator.SetICFunctionItemMonitorReq(address, invarData)
            );
            MTNetPack.MonManager.MultiPolling(cmds);

            for (int i = 0; i < cmds.Commands.Count; i++)
            {
                SessionInfo cmd = cmds[i];
                // A command without a response keeps NG_NoAnswer and a null Value; otherwise only
                // the first response is analyzed, and Value is set only on OK. Example: numbers 1,
                // 2, 3 with no reply for 2 leave 2's Value null.
                if (cmd.HasResponse() == true)
                {
                    int value;
                    monitorInfo[i].Result = MnetCommandsAnalyzer.SetICFunctionItemMonitorRes(cmd.ResponseCommands[0], out value);
                    if (monitorInfo[i].Result == MnetCommandAnalyzerResult.OK)
                    {
                        monitorInfo[i].Value = value;
                    }
                }
            }

            return monitorInfo;
        }
        #endregion

        #region IΉٷ@\ACemݸޏ๚ݸފ֌WC

        /// <param name="address"></param>
        /// <param name="setInfo"></param>
        public void SetICFunctionItemSetting(int address, ref List<IcFunctionItemSetModel> setInfo)
        {
            // One request per model, its data formatting address, FuncNo and Value; the order
            // matches setInfo so results are written back by index.
            CommandSet cmds = new CommandSet();
            cmds.AddRange(
                from _model in setInfo
                select MnetCommandsGenerator.SetICFunctionItemSettingReq(address, string.Format((string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dgg(), address, _model.FuncNo, _model.Value))
            );
            MTNetPack.MonManager.MultiPolling(cmds);

            for (int i = 0; i < cmds.Commands.Count; i++)
            {
                SessionInfo cmd = cmds[i];
                // The models are updated in place, so the caller reads each Result from the same
                // objects it passed; with a response, Result is whatever the analyzer returns for
                // the first reply.
                if (cmd.HasResponse() == false)
                {
                    setInfo[i].Result = MnetCommandAnalyzerResult.NG_NoAnswer;
                    continue;
                }

                setInfo[i].Result = MnetCommandsAnalyzer.SetICFunctionItemSettingRes(cmd.ResponseCommands[0]);
            }
        }

        /// <param name="address"></param> 
        /// <param name="functionNo"></param>
        /// <param name="value"></param>
        public EICFunctionItemSettingResult SetICFunctionItemSetting(int address, int functionNo, int value)
        {
            // Same request as one entry of the batch overload, but OK and NG_BadAnswer carry over
            // and every other analyzer result becomes NG_NoAnswer, never NG_Invalid.
            string invarData = string.Format((string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dgg(), address, functionNo, value);
            string sendCommand = MnetCommandsGenerator.SetICFunctionItemSettingReq(address, invarData).RequestCommand;
            MnetCommandAnalyzerResult analyser = MnetCommandsAnalyzer.SetICFunctionItemSettingRes(MTNetPack.MonManager.Polling(sendCommand, address));
            switch (analyser)
            {
                case MnetCommandAnalyzerResult.OK:
                    return EICFunctionItemSettingResult.OK;

                case MnetCommandAnalyzerResult.NG_BadAnswer:
                    return EICFunctionItemSettingResult.NG_BadAnswer;
                default:
                    return EICFunctionItemSettingResult.NG_NoAnswer;
            }
        }

        #endregion

        #region IΉٷ@\ACemݸޏ๚ݸŮ\ C

        /// <param name="address">Ź̃AhX</param> 
        /// <param name="attributeCode"></param> 
        /// <param name="functionNo"></param> 
        /// <param name="value"></param> 
        /// <returns></returns>
        public EICFunctionItemSettingResult SetFunctionItemSetting(int address, int attributeCode, int functionNo, int value)
        {
            // Uses a different generator that also takes attributeCode, but the same reply
            // analyzer as the IC setting methods.
            string sendCommand = MnetCommandsGenerator.FunctionItemSettingReq(address, attributeCode, functionNo, value).RequestCommand;
            // R}hđ‘M‚·
            string rcvCommand = this.MTNetPack.MonManager.Polling(sendCommand, address);
            // ő‘ŽčR}hđđ‚·
            MnetCommandAnalyzerResult analyser = MnetCommandsAnalyzer.SetICFunctionItemSettingRes(rcvCommand);
            // No checkMethod is passed, so the mapping can only yield OK, NG_BadAnswer or
            // NG_NoAnswer.
            return AnalyzerResultToSettingResult(analyser);
        }

        #endregion

        public IcFunctionSettingList GetIcFunctionSettingListTable()
        {
            try
            {
                // Only FileNotFoundException is caught and gives an empty table; other load or
                // decrypt errors propagate to the caller.
                return IcFunctionSettingList.LoadFromFile();
            }
            catch (FileNotFoundException)
            {
                return new IcFunctionSettingList();
            }
        }
        #endregion
        #endregion

        #region JꇃпیXgڈoí

        public class IcFunctionItemSetModel
        {
            public int FuncNo { get; set; }

            public int Value { get; set; }

            public MnetCommandAnalyzerResult Result { get; set; }

            public IcFunctionItemSetModel()
            {
                // Starts as NG_NoAnswer so a model not yet processed reads as unanswered.
                Result = MnetCommandAnalyzerResult.NG_NoAnswer;
            }
        }

        public class IcFunctionItemMonitorModel
        {
            public int FuncNo { get; set; }

            /// <summary>
            /// Nullable so an unanswered or failed read stays null rather than holding a number
            /// that could be a real setting.
            /// </summary>
            public int? Value { get; set; }

            public MnetCommandAnalyzerResult Result { get; set; }

            public IcFunctionItemMonitorModel()
            {
                Result = MnetCommandAnalyzerResult.NG_NoAnswer;
            }
        }

        #endregion

        #region ڈA@\˜Aڈo˄”œŻāxŒ

        public class IcFunctionSettingListItem
        {
            public int FuncNo { get; private set; }

            public string FuncName { get; private set; }

            /// <summary>
            /// Maps a value index (0 to MAX_FUNCTION_VALUE) to its display name from the CSV row.
            /// </summary>
            public Dictionary<int, string> ValueNames { get; private set; }

            public IcFunctionSettingListItem(int funcNo, string funcName)
            {
                FuncNo = funcNo;
                FuncName = funcName;
                ValueNames = new Dictionary<int, string>();
            }
        }
        #endregion

        /// <summary>
        /// Keyed by function number; each key equals its item's FuncNo.
        /// </summary>
        public class IcFunctionSettingList : Dictionary<int, IcFunctionSettingListItem>
        {
            public static IcFunctionSettingList LoadFromFile()
            {
                // The file name is resolved at run time and joined to the table directory, then
                // read through the encrypted CSV loader.
                var filepath = Path.Combine(BralefenFile.TableDirectory, (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dgi());
                CSVLoader loader = new CSVLoader();
                loader.LoadEncrypted(filepath);

                var table = new IcFunctionSettingList();
                foreach (var row in loader.GetCommentTrimedRows(loader.FileRows))
                {
                    var cells = loader.SplitByComma(row);
                    // A row needs a name cell and a function-number cell; shorter rows are
                    // skipped.
                    if (cells.Count() >= 2)
                    {
                        var category = loader.TrimDoubleQuote(cells[0]);
                        int funcNo;
                        // Cell 1 is parsed as hexadecimal without a prefix, e.g. "1F" gives 31; a
                        // row whose number does not parse is skipped.
                        if (int.TryParse(loader.TrimDoubleQuote(cells[1]), NumberStyles.AllowHexSpecifier, null, out funcNo) == true)
                        {
                            var item = new IcFunctionSettingListItem(funcNo, category);

                            // Cell i+2 names value i, stopping at the row's last cell or after
                            // value 15. Example: a row of 5 cells yields names for values 0, 1 and
                            // 2; cells past index 17 are ignored.
                            for (int i = 0; i <= MAX_FUNCTION_VALUE; i++)
                            {
                                int cellNo = i + 2;
                                if (cellNo + 1 > cells.Count())
                                {
                                    break;
                                }

                                item.ValueNames[i] = loader.TrimDoubleQuote(cells[cellNo]);

                            }
                            // Indexer assignment, so a later row with the same function number
                            // replaces the earlier one instead of throwing.
                            table[funcNo] = item;
                        }
                    }
                }

                return table;
            }
        }
    }
}
