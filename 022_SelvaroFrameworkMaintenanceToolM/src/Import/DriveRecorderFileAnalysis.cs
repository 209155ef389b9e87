/*
 * Turns a set of drive recorder files into maintenance-tool records. A plain file or a packed
 * archive is loaded into a DriveRecorderFile, and then, depending on the analysis method set
 * beforehand, its cycles are written to the database, dumped as text, or restored only around
 * chosen cycles. A database import writes an operation monitor with its unit, display and system
 * info. Load, Import and the query methods all read the DriveRecorderFile that the latest Load or
 * Import created, so one of those must run first. UpdateProgress folds each step's percentage into
 * a single 0–100 scale, and IsCancel, set from outside, is checked between steps and stops a
 * restore by throwing. The nested condition classes let GetTargetCycles pick the cycles whose
 * decoded monitor values pass a tree of tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.ErrorReportHistory;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// An instance keeps the loaded recorder data, the progress counters and the cancel flag
    /// between calls; each Import or Load replaces the recorder data.
    /// </summary>
    public class DriveRecorderFileAnalysis
    {
        // Extensions ImportLibrary sorts the files it imports by (Path.GetExtension, upper-cased). The
        // checkout lacks them; they are the ones the names say.
        public const string MNDX_EXT_ZIP = ".ZIP";
        public const string MNDX_EXT_RMI = ".RMI";
        public const string MNDX_EXT_MNDX = ".MNDX";

        /// <summary>
        /// UpdateProgress always passes obj as null.
        /// </summary>
        public delegate void OnProgressUpdate(int value, object obj = null);

        /// <summary>
        /// Raised with true when a database import starts and with false once its record restore
        /// has finished, before CSV output begins.
        /// </summary>
        public delegate void Cancel(bool isAvailable);

        /// <summary>
        /// Set by SetAnalysisMethod; Import treats null the same as AnalysisMethod_ToDB.
        /// </summary>
        private AbsAnalysisMethod m_method;

        public event OnProgressUpdate ProgressUpdate;
        public event Cancel CancelAvailableChanged;

        /// <summary>
        /// A restore writes through this object's managers and database tables, and RestoreCsv and
        /// CreateOperationMonitorUnitInfo replace some of its members with simulators.
        /// </summary>
        private MainteToolNetLibrary MtNetPackage { get; set; }
        private ILogOutput ProcessLog { get; set; }
        private string AppVersion { get; set; }
        private int Edition { get; set; }
        /// <summary>
        /// Replaced on each Import and Load. Every property and method below that reads it needs
        /// one of those to have run first; until then it is null.
        /// </summary>
        private DriveRecorderFile DriveRecorderObj { get; set; }

        public bool CanRestoreOperationMonitor
        {
            get
            {
                // True only when the INF file holds at least one received command and the data
                // file has at least one cycle; otherwise only unit info and CSV output can be
                // restored.
                return DriveRecorderObj.InfFile.ReceiveCommands.Any() && DriveRecorderObj.DataFile.TotalCycle > 0;
            }
        }

        public bool CanRestoreCsv
        {
            get
            {
                // Both the INF and the ETC file must carry received commands, because RestoreCsv
                // combines the two for the recorder's own address.
                return DriveRecorderObj.InfFile.ReceiveCommands.Any() && DriveRecorderObj.EtcFile.ReceiveCommands.Any();
            }
        }

        /// <summary>
        /// Set only through SetCancel and otherwise only read; nothing in this class clears it, so
        /// the flag stays set until SetCancel(false) is called.
        /// </summary>
        private bool IsCancel { get; set; }

        private string BralefenDriveRecorderTmpDir
        {
            get
            {
                // Each packed-file load deletes this folder with its contents and creates it again
                // before extracting.
                return Path.Combine(Path.GetTempPath(), (string)tv.fdm());
            }
        }

        /// <summary>
        /// Set to true only when SaveSystemInfo completes; this class never sets it back to false.
        /// </summary>
        public bool IsSystemInfoRestored { get; private set; }

        /// <summary>
        /// Starting at -1 makes the first UpdateProgress call always raise the event, even for a
        /// value of 0.
        /// </summary>
        private int m_lastProgress = -1;
        /// <summary>
        /// m_progAll is the number of equal segments the 0–100 scale is split into, and
        /// m_progCurrent is the 1-based segment in use. ImportSpecifiedCycles changes both, and
        /// they keep those values for later calls on the same instance.
        /// </summary>
        private int m_progAll = 1;
        private int m_progCurrent = 1;

        public DriveRecorderFileAnalysis(MainteToolNetLibrary mtNetPackage, string appVersion, int edition)
        {
            MtNetPackage = mtNetPackage;
            AppVersion = appVersion;
            Edition = edition;
            ProcessLog = LogManager.GetLogOutputInstance(LogType.Process);
        }

        public void SetAnalysisMethod(AbsAnalysisMethod method)
        {
            m_method = method;
        }

        /// <summary>
        /// Sorts the caller's list in place. It keeps every path whose name is neither a recorder
        /// file nor a packed file, but only the first recorder or packed path in sort order; for
        /// example, the sorted list [a.txt, rec1, rec2] gives [a.txt, rec1]. Returns whether any
        /// recorder or packed file was seen.
        /// </summary>
        public static bool EliminateDuplicateFile(List<string> filePathList, out List<string> eliminatedFilePathList)
        {
            bool found = false;
            eliminatedFilePathList = new List<string>();
            filePathList.Sort();
            foreach (string filePath in filePathList)
            {
                string fileName = Path.GetFileName(filePath);
                DriveRecorderFile.FileInfo fileInfo;
                if (!DriveRecorderFile.GetFileInfo(fileName, out fileInfo) && !DriveRecorderPackedFile.IsDriveRecorderPackedFile(fileName))
                {
                    eliminatedFilePathList.Add(filePath);
                }
                else if (!found)
                {
                    found = true;
                    eliminatedFilePathList.Add(filePath);
                }
            }
            return found;
        }

        /// <summary>
        /// Batch form: keeps one recorder file per file number in each directory, every packed
        /// file, and every unrecognised file whose upper-cased extension differs from tv.fad().
        /// Returns whether any recorder or packed file was kept.
        /// </summary>
        public static bool EliminateDuplicateFileForBatch(List<string> filePathList, out List<string> eliminatedFilePathList)
        {
            bool found = false;
            eliminatedFilePathList = new List<string>();
            List<string> fileNumbers = new List<string>();
            string currentDirectory = "";
            // fileNumbers only remembers the numbers seen since the last change of directory, so
            // the duplicate check works per run of same-directory paths in sort order.
            filePathList.Sort();
            foreach (string filePath in filePathList)
            {
                string directory = Path.GetDirectoryName(filePath);
                string fileName = Path.GetFileName(filePath);
                string extension = Path.GetExtension(filePath);
                DriveRecorderFile.FileInfo fileInfo;
                if (!DriveRecorderFile.GetFileInfo(fileName, out fileInfo) && !DriveRecorderPackedFile.IsDriveRecorderPackedFile(fileName))
                {
                    // An unrecognised file is dropped only when its extension matches tv.fad();
                    // every other unrecognised file passes through.
                    if (!extension.ToUpper().Equals((string)tv.fad()))
                    {
                        eliminatedFilePathList.Add(filePath);
                    }
                }
                else
                {
                    if (!currentDirectory.Equals(directory))
                    {
                        fileNumbers.Clear();
                        currentDirectory = directory;
                    }
                    string nameWithoutExtension = Path.GetFileNameWithoutExtension(filePath);
                    // Takes three characters, starting as many characters before the end of the
                    // base name as the tv.fad() string is long; the result is the key for
                    // duplicate detection.
                    string fileNumber = nameWithoutExtension.Substring(nameWithoutExtension.Length - ((string)tv.fad()).Length, 3);
                    // Packed files fail this test, so they skip the number check and are always
                    // kept.
                    if (DriveRecorderFile.GetFileInfo(fileName, out fileInfo))
                    {
                        if (fileNumbers.Contains(fileNumber))
                        {
                            // A later recorder file whose number was already seen in this
                            // directory is dropped.
                            continue;
                        }
                        fileNumbers.Add(fileNumber);
                    }
                    found = true;
                    eliminatedFilePathList.Add(filePath);
                }
            }
            return found;
        }

        /// <summary>
        /// Only sets the flag. The restore loops poll it and throw, and LoadDriveRecorderFile
        /// returns false if it is set once loading has finished.
        /// </summary>
        public void SetCancel(bool isCancel)
        {
            IsCancel = isCancel;
        }

        /// <summary>
        /// Creates a fresh DriveRecorderFile and then dispatches on m_method; a method type not
        /// listed here leaves errorInfo at ImportError. Returns true for OK, ConvertOK and
        /// DrvCsvOnly, so callers must read errorInfo to tell a conversion or a CSV-only result
        /// from a full import.
        /// </summary>
        public bool Import(string importFilePath, string exportDirectory, ref string requestID, out ImportLibrary.ImportErrorInfo errorInfo)
        {
            errorInfo = ImportLibrary.ImportErrorInfo.ImportError;
            DriveRecorderObj = new DriveRecorderFile();
            // A null method is handled as a database import.
            if (m_method == null || m_method is AnalysisMethod_ToDB)
            {
                errorInfo = ImportToDatabase(importFilePath, exportDirectory);
            }
            else if (m_method is AnalysisMethod_ToFile)
            {
                errorInfo = ConvertToFile(importFilePath, m_method as AnalysisMethod_ToFile);
            }
            else if (m_method is AnalysisMethod_ToDB_SpecifiedCycles)
            {
                errorInfo = ImportSpecifiedCycles(importFilePath, exportDirectory, m_method as AnalysisMethod_ToDB_SpecifiedCycles);
            }
            if (errorInfo == ImportLibrary.ImportErrorInfo.OK)
            {
                // requestID is updated only on OK and is built from the data file's CycleEndDate,
                // which is the same ID ImportToDatabase used; the specified-cycles path saved its
                // records under per-cycle IDs instead.
                requestID = CreateRequestId(DriveRecorderObj.DataFile.CycleEndDate);
            }
            if (errorInfo == ImportLibrary.ImportErrorInfo.OK || errorInfo == ImportLibrary.ImportErrorInfo.ConvertOK || errorInfo == ImportLibrary.ImportErrorInfo.DrvCsvOnly)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The ID is a fixed prefix plus the date in the tv.daq() format. Two imports whose dates
        /// format the same get the same ID, so the later restore deletes the earlier records.
        /// </summary>
        private string CreateRequestId(DateTime date)
        {
            return (string)tv.fdl() + date.ToString((string)tv.daq());
        }

        /// <summary>
        /// Uses the same scheme with a different prefix, which keeps an import's system info apart
        /// from its monitor records while sharing the date part.
        /// </summary>
        private string CreateSystemInfoRequestId(DateTime date)
        {
            return (string)tv.fdk() + date.ToString((string)tv.daq());
        }

        /// <summary>
        /// Loads the files, then writes their text dump to method.FilePath, creating or overwriting
        /// that file. The specific load error is discarded, and any exception, including one from
        /// File.Open, becomes ConvertError.
        /// </summary>
        private ImportLibrary.ImportErrorInfo ConvertToFile(string importFilePath, AnalysisMethod_ToFile method)
        {
            try
            {
                ImportLibrary.ImportErrorInfo loadError = ImportLibrary.ImportErrorInfo.ConvertError;
                if (!LoadDriveRecorderFile(importFilePath, ref loadError))
                {
                    return ImportLibrary.ImportErrorInfo.ConvertError;
                }
                ConvertingLog convertingLog = new ConvertingLog(DriveRecorderObj);
                // Conversion progress of 0–100 is passed straight on to UpdateProgress.
                convertingLog.ProgressUpdated += OnConvertingProgressUpdated;
                using (FileStream stream = File.Open(method.FilePath, FileMode.Create))
                {
                    return convertingLog.RestoringBinaryFileData(stream) ? ImportLibrary.ImportErrorInfo.ConvertOK : ImportLibrary.ImportErrorInfo.ConvertError;
                }
            }
            catch
            {
                return ImportLibrary.ImportErrorInfo.ConvertError;
            }
        }

        /// <summary>
        /// Full import: loads the files, restores either the whole operation monitor or only the
        /// units, then exports the CSV files. Progress reports 2 at the start, 4 during loading,
        /// 5–92 during the restore and 100 at the end.
        /// </summary>
        private ImportLibrary.ImportErrorInfo ImportToDatabase(string importFilePath, string exportDirectory)
        {
            ProcessLog.OutputLog(string.Format((string)tv.fdj(), importFilePath));
            // Cancelling is offered only while loading and restoring records; it is withdrawn
            // before CSV output.
            CancelAvailableChanged(true);
            UpdateProgress(2);
            ImportLibrary.ImportErrorInfo result = ImportLibrary.ImportErrorInfo.ImportError;
            if (!LoadDriveRecorderFile(importFilePath, ref result))
            {
                return result;
            }
            // Without cycles the data gives no end date, so the current time dates the request.
            DateTime cycleEndDate = CanRestoreOperationMonitor ? DriveRecorderObj.DataFile.CycleEndDate : DateTime.Now;
            string requestId = CreateRequestId(cycleEndDate);
            string systemRequestId = CreateSystemInfoRequestId(cycleEndDate);
            if (!CanRestoreOperationMonitor)
            {
                // With no cycles, only unit rows are saved. RestoreCsv reads the recorder unit
                // from them, and the finally block below deletes them again, so a CSV-only import
                // leaves no records in the three tables DeleteRecords clears.
                if (!RestoreUnitInfoOnly(requestId))
                {
                    return ImportLibrary.ImportErrorInfo.ImportError;
                }
                result = ImportLibrary.ImportErrorInfo.DrvCsvOnly;
            }
            else
            {
                // Restores every cycle from 1 to TotalCycle, plus the system info under
                // systemRequestId.
                if (!RestoreOperationMonitor(requestId, 1, DriveRecorderObj.DataFile.TotalCycle, systemRequestId))
                {
                    return ImportLibrary.ImportErrorInfo.ImportError;
                }
                result = ImportLibrary.ImportErrorInfo.OK;
            }
            CancelAvailableChanged(false);
            try
            {
                // CSV output failures are logged and do not change the result.
                if (CanRestoreCsv)
                {
                    RestoreCsv(exportDirectory, requestId);
                }
            }
            catch (Exception ex)
            {
                ProcessLog.OutputLog(string.Format((string)tv.fcq(), ex.ToString()));
            }
            finally
            {
                // Runs even when RestoreCsv throws.
                if (!CanRestoreOperationMonitor)
                {
                    DeleteRecords(requestId);
                }
            }
            UpdateProgress(100);
            return result;
        }

        /// <summary>
        /// Resolves filePath to the three related recorder files and loads them into
        /// DriveRecorderObj. A packed file is first version-checked and extracted into the
        /// temporary folder, and loading continues from the first extracted file. Version, format,
        /// not-started and no-restore-info failures set errorInfo; when the related-file count is
        /// wrong, LoadFiles fails or cancel is set, errorInfo keeps the value the caller passed in.
        /// </summary>
        private bool LoadDriveRecorderFile(string filePath, ref ImportLibrary.ImportErrorInfo errorInfo)
        {
            Dictionary<DriveRecorderFile.MTFileIdentifier, string> relatedFiles;
            if (DriveRecorderPackedFile.IsDriveRecorderPackedFile(Path.GetFileName(filePath)))
            {
                try
                {
                    DriveRecorderPackedFile packedFile = new DriveRecorderPackedFile(filePath);
                    if (!packedFile.IsValidPackagedFileVersion())
                    {
                        ProcessLog.OutputLog(string.Format((string)tv.fdc(), filePath));
                        errorInfo = ImportLibrary.ImportErrorInfo.FileVersionError;
                        return false;
                    }
                    // Clearing the folder means GetRelatedFiles, which scans it, sees only this
                    // archive's files.
                    if (Directory.Exists(BralefenDriveRecorderTmpDir))
                    {
                        Directory.Delete(BralefenDriveRecorderTmpDir, true);
                    }
                    Directory.CreateDirectory(BralefenDriveRecorderTmpDir);
                    List<string> extractedFiles;
                    packedFile.ExtractPackedFile(BralefenDriveRecorderTmpDir, out extractedFiles);
                    if (extractedFiles.Count == 0)
                    {
                        ProcessLog.OutputLog(string.Format((string)tv.fdd(), filePath));
                        errorInfo = ImportLibrary.ImportErrorInfo.BralefenFormatError;
                        return false;
                    }
                    // Only the first extracted file is used; GetRelatedFiles finds its siblings in
                    // the same folder.
                    filePath = extractedFiles[0];
                }
                catch (Exception ex)
                {
                    errorInfo = ImportLibrary.ImportErrorInfo.BralefenFormatError;
                    ProcessLog.OutputLog(string.Format((string)tv.fde(), ex.Message));
                    return false;
                }
            }
            relatedFiles = GetRelatedFiles(filePath);
            // Exactly three files with the same file number must be present, one for each
            // identifier.
            if (relatedFiles.Count != 3)
            {
                ProcessLog.OutputLog(string.Format((string)tv.fdf(), relatedFiles.Count));
                return false;
            }
            UpdateProgress(4);
            // A failed IsLoadable is reported as a version error.
            if (!DriveRecorderObj.IsLoadable(new List<string>(relatedFiles.Values)))
            {
                errorInfo = ImportLibrary.ImportErrorInfo.FileVersionError;
                return false;
            }
            if (!DriveRecorderObj.LoadFiles(new List<string>(relatedFiles.Values)))
            {
                ProcessLog.OutputLog(string.Format((string)tv.fdg()));
                return false;
            }
            // No received commands in the INF file means recording never started. In that case
            // CanRestoreOperationMonitor and CanRestoreCsv would both be false anyway.
            if (!DriveRecorderObj.InfFile.ReceiveCommands.Any())
            {
                errorInfo = ImportLibrary.ImportErrorInfo.DrvNotStarted;
                ProcessLog.OutputLog(string.Format((string)tv.fdh()));
                return false;
            }
            if (!CanRestoreOperationMonitor && !CanRestoreCsv)
            {
                errorInfo = ImportLibrary.ImportErrorInfo.DrvNoRestoreInfo;
                ProcessLog.OutputLog(string.Format((string)tv.fdi()));
                return false;
            }
            // A cancel that arrived during loading shows up only as the false return.
            if (IsCancel)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads without restoring anything, so that GetTargetCycles, GetUnitAttributeInfo and
        /// CreateOperationMonitorUnitInfo can work on the files. errorInfo starts at OK and is
        /// replaced only by a failure that sets it.
        /// </summary>
        public bool Load(string importFilePath, out ImportLibrary.ImportErrorInfo errorInfo)
        {
            DriveRecorderObj = new DriveRecorderFile();
            errorInfo = ImportLibrary.ImportErrorInfo.OK;
            return LoadDriveRecorderFile(importFilePath, ref errorInfo);
        }

        /// <summary>
        /// Writes one operation monitor for the cycle range in four stages, reporting progress over
        /// 6–85, 86–88, 89–90 and 91–92, then writes the system info when systemRequestId is given.
        /// Any exception, including the one thrown on cancel, is logged, the records of both IDs
        /// are deleted, and false is returned.
        /// </summary>
        private bool RestoreOperationMonitor(string requestId, int startCycle, int endCycle, string systemRequestId = null)
        {
            UpdateProgress(5);
            try
            {
                // Clearing both IDs first makes a repeated import of the same date replace its
                // records instead of adding to them.
                DeleteRecords(requestId);
                DeleteRecords(systemRequestId);
                int maxRecordNo;
                DateTime? startDate, endDate;
                DriveRecorderFile.DataMTFile.OperationCycleData baseCycle;
                SaveTxRxData(6, 85, out maxRecordNo, out startDate, out endDate, out baseCycle, startCycle, endCycle, requestId);
                MonitorInfoModel monitorInfo;
                // SaveMonitorInfo uses the record count and date span from SaveTxRxData, and
                // SaveMonitorDisplay uses the units SaveUnitInfo registered, so these calls must
                // stay in this order.
                SaveMonitorInfo(86, 88, AppVersion, maxRecordNo, startDate, endDate, baseCycle, out monitorInfo, requestId);
                List<UnitInfoModel> units;
                SaveUnitInfo(89, 90, out units, requestId);
                List<MonDspMasterModel> dspMasters;
                SaveMonitorDisplay(91, 92, units, out dspMasters, requestId);
                // SaveSystemInfo reads back the monitor info saved above under requestId.
                SaveSystemInfo(AppVersion, startDate, requestId, systemRequestId);
            }
            catch (Exception ex)
            {
                ProcessLog.OutputLog(string.Format((string)tv.fdb(), ex.ToString()));
                DeleteRecords(requestId);
                DeleteRecords(systemRequestId);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves only unit rows, spreading their progress over 6–92; on failure the partly written
        /// rows are deleted.
        /// </summary>
        private bool RestoreUnitInfoOnly(string requestId)
        {
            UpdateProgress(5);
            try
            {
                DeleteRecords(requestId);
                List<UnitInfoModel> units;
                SaveUnitInfo(6, 92, out units, requestId);
            }
            catch (Exception ex)
            {
                ProcessLog.OutputLog(string.Format((string)tv.fdb(), ex.ToString()));
                DeleteRecords(requestId);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Null or empty IDs are ignored, which lets the specified-cycles path pass a null system
        /// ID.
        /// </summary>
        private void DeleteRecords(string requestId)
        {
            if (string.IsNullOrEmpty(requestId))
            {
                return;
            }
            MtNetPackage.DBManager.TxRxData.Delete(requestId);
            MtNetPackage.DBManager.MonitorInfo.Delete(requestId);
            MtNetPackage.DBManager.UnitInfo.Delete(requestId);
        }

        /// <summary>
        /// Builds one TxRxDataModel for each stored command of each monitored address in a cycle,
        /// in MonitorAddress order, all stamped with the cycle number and date. Returns false only
        /// when the cycle cannot be read; a cycle with no matching commands gives true and an empty
        /// list.
        /// </summary>
        private bool GetTxRxData(int cycleNo, out List<TxRxDataModel> txRxDataList)
        {
            txRxDataList = new List<TxRxDataModel>();
            DriveRecorderFile.DataMTFile.OperationCycleData cycleData;
            if (!DriveRecorderObj.DataFile.GetCycleData(cycleNo, out cycleData))
            {
                return false;
            }
            foreach (int address in DriveRecorderObj.InfFile.MonitorAddress)
            {
                // An address with no commands in this cycle adds nothing.
                if (cycleData.OperationMonitorCommands.ContainsKey(address))
                {
                    foreach (string command in cycleData.OperationMonitorCommands[address])
                    {
                        TxRxDataModel txRxData = new TxRxDataModel();
                        txRxData.MoniRecordNo = cycleData.CycleNo;
                        txRxData.TxDateTime = cycleData.CycleDate;
                        txRxData.RxDateTime = cycleData.CycleDate;
                        txRxData.SelfAdrs = 251;
                        txRxData.UnitAdrs = (byte)address;
                        txRxData.HDCMOP = command;
                        txRxData.XML = null;
                        txRxData.TxOrRx = 1;
                        txRxData.Updated = DateTime.Now;
                        txRxData.Comment = null;
                        txRxDataList.Add(txRxData);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the tx/rx rows for cycles startCycle to endCycle, clamped to 1..TotalCycle, in
        /// batches. Cycles without data are skipped and the rest are renumbered from 1, so cycles
        /// 3, 5 and 6 with data become records 1, 2 and 3. Each saved cycle gets an extra first
        /// row. startDate and endDate are the times of the first and last saved cycle, or null if
        /// nothing was saved.
        /// </summary>
        private void SaveTxRxData(int startProgress, int endProgress, out int maxRecordNo, out DateTime? startDate, out DateTime? endDate, out DriveRecorderFile.DataMTFile.OperationCycleData baseCycle, int startCycle, int endCycle, string requestId)
        {
            startDate = null;
            endDate = null;
            startCycle = Math.Max(1, startCycle);
            endCycle = Math.Min(DriveRecorderObj.DataFile.TotalCycle, endCycle);
            int saveCycle = 1;
            maxRecordNo = 0;
            UpdateProgress(startProgress);
            // Progress per cycle is scaled by endCycle, not by the length of the range. With 6–85
            // and endCycle 79, each cycle is worth 1, so cycle 40 reports 46; a range that starts
            // past cycle 1 therefore begins above startProgress.
            float progressPerCycle = endCycle == 0 ? 0f : (float)(endProgress - startProgress) / endCycle;
            List<TxRxDataModel> pendingData = new List<TxRxDataModel>();
            // baseCycle is null when the cycle dates never step backwards within the range;
            // otherwise the cycles before it get rewritten dates.
            baseCycle = FindDateAdjustBaseCycle(startCycle, endCycle);
            for (int cycleNo = startCycle; cycleNo <= endCycle; cycleNo++)
            {
                if (IsCancel)
                {
                    throw new Exception((string)tv.fcz());
                }
                List<TxRxDataModel> txRxDataList;
                if (GetTxRxData(cycleNo, out txRxDataList) && txRxDataList.Count != 0)
                {
                    if (baseCycle != null)
                    {
                        AdjustCycleDate(cycleNo, txRxDataList, baseCycle, DriveRecorderObj.EtcFile.MonitorCycle);
                    }
                    if (cycleNo != saveCycle)
                    {
                        // Renumbering uses the saved-cycle counter, so the gaps left by empty
                        // cycles disappear.
                        txRxDataList.ForEach(d => d.MoniRecordNo = saveCycle);
                    }
                    saveCycle++;
                    if (!startDate.HasValue)
                    {
                        startDate = txRxDataList[0].TxDateTime;
                    }
                    endDate = txRxDataList[0].TxDateTime;
                    // The deep copy leaves the original first row unchanged while the copy gets
                    // UnitAdrs 0 and the tv.fax() command.
                    TxRxDataModel timeRecord = BralefenCommon.DeepCopy<TxRxDataModel>(txRxDataList[0]);
                    timeRecord.UnitAdrs = 0;
                    timeRecord.HDCMOP = (string)tv.fax();
                    txRxDataList.Insert(0, timeRecord);
                    pendingData.AddRange(txRxDataList);
                    // A batch is written once it exceeds 5000 rows or at the last cycle, and
                    // progress is reported only at these writes.
                    if (5000 < pendingData.Count || endCycle == cycleNo)
                    {
                        if (!MtNetPackage.DBManager.TxRxData.Set(requestId, pendingData, startDate.Value))
                        {
                            throw new Exception((string)tv.fda());
                        }
                        pendingData.Clear();
                        UpdateProgress(startProgress + (int)(cycleNo * progressPerCycle));
                    }
                }
            }
            // Rows still pending here come from cycles before an empty last cycle; startDate has a
            // value whenever rows are pending.
            if (pendingData.Count > 0)
            {
                if (!MtNetPackage.DBManager.TxRxData.Set(requestId, pendingData, startDate.Value))
                {
                    throw new Exception((string)tv.fda());
                }
                pendingData.Clear();
            }
            // maxRecordNo is read back from the database for this ID rather than counted here.
            maxRecordNo = MtNetPackage.DBManager.TxRxData.GetMaxRecordNumber(requestId);
            UpdateProgress(endProgress);
        }

        /// <summary>
        /// Walks from endCycle back to startCycle. It returns the latest cycle whose preceding
        /// cycle is dated at or after it, or more than a year before it; it returns null if the
        /// dates fall steadily within a year all the way. Example: cycles 5, 6 and 7 dated T, T+1
        /// min and T−10 min. Going back from 7, cycle 6 is not earlier than cycle 7, so cycle 7 is
        /// returned.
        /// </summary>
        private DriveRecorderFile.DataMTFile.OperationCycleData FindDateAdjustBaseCycle(int startCycle, int endCycle)
        {
            DriveRecorderFile.DataMTFile.OperationCycleData baseCycle = null;
            for (int cycleNo = endCycle; cycleNo >= startCycle; cycleNo--)
            {
                DriveRecorderFile.DataMTFile.OperationCycleData cycleData;
                DriveRecorderObj.DataFile.GetCycleData(cycleNo, out cycleData);
                if (baseCycle != null)
                {
                    DateTime limitDate = baseCycle.CycleDate.AddYears(-1);
                    if (cycleData.CycleDate < limitDate || cycleData.CycleDate >= baseCycle.CycleDate)
                    {
                        return baseCycle;
                    }
                }
                baseCycle = cycleData;
            }
            return null;
        }

        /// <summary>
        /// Only cycles before baseCycle are changed. Each gets baseCycle's date minus one year,
        /// minus monitorCycle seconds for each cycle of distance beyond the first. With baseCycle
        /// 10 at date D and monitorCycle 60, cycle 9 becomes D minus one year and cycle 7 becomes D
        /// minus one year minus 120 seconds.
        /// </summary>
        private void AdjustCycleDate(int cycleNo, List<TxRxDataModel> txRxDataList, DriveRecorderFile.DataMTFile.OperationCycleData baseCycle, int monitorCycle)
        {
            if (cycleNo < baseCycle.CycleNo)
            {
                DateTime adjustedDate = baseCycle.CycleDate.AddYears(-1).AddSeconds(-1 * (baseCycle.CycleNo - cycleNo - 1) * monitorCycle);
                foreach (TxRxDataModel txRxData in txRxDataList)
                {
                    txRxData.TxDateTime = adjustedDate;
                    txRxData.RxDateTime = adjustedDate;
                }
            }
        }

        /// <summary>
        /// Builds and saves the single MonitorInfoModel for requestId, leaving most fields null or
        /// zero. The fixed 1899-12-30 date fills StartDateTime and CurTxDateTime when no cycle was
        /// saved, and always fills EndDateTime. A Set result of -1 becomes an exception so that the
        /// caller's cleanup runs.
        /// </summary>
        private void SaveMonitorInfo(int startProgress, int endProgress, string appVersion, int maxRecordNo, DateTime? startDate, DateTime? endDate, DriveRecorderFile.DataMTFile.OperationCycleData baseCycle, out MonitorInfoModel monitorInfo, string requestId)
        {
            UpdateProgress(startProgress);
            monitorInfo = new MonitorInfoModel();
            if (IsCancel)
            {
                throw new Exception((string)tv.fcz());
            }
            monitorInfo.RequestID = requestId;
            // The monitor name is a prefix plus the start date in the tv.daq() format, the same
            // format the request IDs use.
            monitorInfo.MonitorName = (string)tv.fau() + (startDate ?? new DateTime(1899, 12, 30, 0, 0, 0)).ToString((string)tv.daq());
            monitorInfo.G50_ProductNo = null;
            monitorInfo.G50_Name = null;
            monitorInfo.G50_LocationID = null;
            monitorInfo.Finished = 0;
            monitorInfo.DataType = (string)tv.fav();
            monitorInfo.MoniType = (string)tv.fam();
            monitorInfo.DialUpName = null;
            monitorInfo.G50_IpAddress = null;
            monitorInfo.G50_MailFrom = null;
            monitorInfo.SMTP_IpAddress = null;
            monitorInfo.G50_MailTo1 = null;
            monitorInfo.G50_MailTo2 = null;
            monitorInfo.G50_MailTo3 = null;
            monitorInfo.G50_MailTo4 = null;
            monitorInfo.G50_MailTo5 = null;
            monitorInfo.Comment = null;
            monitorInfo.StartDateTime = startDate ?? new DateTime(1899, 12, 30, 0, 0, 0);
            monitorInfo.SendInterval = DriveRecorderObj.EtcFile.MonitorCycle;
            monitorInfo.CommandInterval = 400;
            monitorInfo.NotifyInterval = 0;
            monitorInfo.PopAccessInterval = 0;
            monitorInfo.EndDateTime = new DateTime(1899, 12, 30, 0, 0, 0);
            monitorInfo.CurTxDateTime = endDate ?? new DateTime(1899, 12, 30, 0, 0, 0);
            monitorInfo.CurMoniRecordNo = maxRecordNo;
            monitorInfo.Updated = DateTime.Now;
            monitorInfo.CustomerName = null;
            monitorInfo.DatabaseName = null;
            monitorInfo.TableName = null;
            monitorInfo.AreaName = null;
            monitorInfo.AcSystemName = null;
            monitorInfo.OperateMode = 0;
            monitorInfo.AccessNo = null;
            monitorInfo.SeriesNo = 0;
            monitorInfo.SeriesName = null;
            monitorInfo.LoginPassword = null;
            monitorInfo.IsFlexibleCycle = 0;
            monitorInfo.BralefenToolVersion = appVersion;
            monitorInfo.OSVersion = null;
            monitorInfo.OSLocalizeInfo = null;
            monitorInfo.ConnectStatus = (string)tv.fcw();
            monitorInfo.SupportComment = null;
            // Holds the last cycle number whose dates AdjustCycleDate shifted, for example "9" for
            // baseCycle 10; null when no shift happened.
            monitorInfo.AnotherInfo1 = baseCycle != null ? (baseCycle.CycleNo - 1).ToString() : null;
            if (MtNetPackage.DBManager.MonitorInfo.Set(monitorInfo) == -1)
            {
                throw new Exception((string)tv.fcy());
            }
            UpdateProgress(endProgress);
        }

        /// <summary>
        /// Creates unit rows for every monitored address that has both attribute and type
        /// responses, and registers each unit in UnitInfoManager. The units are then renumbered in
        /// the order GetSortedAddressListForMonitor returns, and only units in that order are
        /// saved. The returned list also holds any unit left out of that order, with its first
        /// numbering. Throws when the save fails.
        /// </summary>
        private void SaveUnitInfo(int startProgress, int endProgress, out List<UnitInfoModel> units, string requestId)
        {
            UpdateProgress(startProgress);
            units = new List<UnitInfoModel>();
            List<int> addresses = new List<int>(DriveRecorderObj.InfFile.MonitorAddress);
            addresses.Sort();
            int unitNo = 0;
            foreach (int address in addresses)
            {
                if (IsCancel)
                {
                    throw new Exception((string)tv.fcz());
                }
                UnitInfoModel unit = CreateUnitInfo(address);
                if (unit != null)
                {
                    unit.RequestID = requestId;
                    // The first numbering follows ascending address; the loop below replaces it
                    // for units in the sorted order.
                    unit.UnitNo = (byte)(++unitNo);
                    // Registers the unit and loads its attribute from the model;
                    // SaveMonitorDisplay repeats this for each unit it handles.
                    MtNetPackage.UnitInfoManager.CreateUnit(unit.UnitAdrs, unit.UnitAttrCode, unit.UnitKisyuCode, unit.LocationCode);
                    MtNetPackage.UnitInfoManager.UnitAttributeInfo[unit.UnitAdrs].FromDB(unit);
                    units.Add(unit);
                }
            }
            List<List<int>> sortedAddresses = new List<List<int>>() { addresses };
            sortedAddresses = new OperationMonitorLibrary(MtNetPackage).GetSortedAddressListForMonitor(sortedAddresses);
            int sortedUnitNo = 1;
            List<UnitInfoModel> sortedUnits = new List<UnitInfoModel>();
            foreach (int address in sortedAddresses[0])
            {
                UnitInfoModel unit = units.Find(u => u.UnitAdrs == address);
                if (unit != null)
                {
                    unit.UnitNo = (byte)sortedUnitNo++;
                    sortedUnits.Add(unit);
                }
            }
            if (MtNetPackage.DBManager.UnitInfo.Set(sortedUnits) == -1)
            {
                throw new Exception((string)tv.fcx());
            }
            UpdateProgress(endProgress);
        }

        /// <summary>
        /// Assembles a UnitInfoModel for one address from the INF file's stored responses. Returns
        /// null when the attribute or type response is absent; the other responses only add fields.
        /// The values GetGroupMonRes, GetBunkiMonRes and GetCapacityMonRes leave in their out
        /// parameters are stored as they are.
        /// </summary>
        private UnitInfoModel CreateUnitInfo(int address)
        {
            UnitInfoModel unit = new UnitInfoModel();
            UnitAtrInfo atrInfo;
            if (!DriveRecorderObj.InfFile.GetUnitAtrMonRes(address, out atrInfo))
            {
                return null;
            }
            // An attribute object is built from the attribute response so that the type response
            // can be read through it.
            UnitAttribute attribute = new UnitAttributeFactory(MtNetPackage).CreateUnitAttribute(address, atrInfo.AttributeCode, atrInfo.KisyuCode, atrInfo.FactoryPlaceCode);
            attribute.SetUnitAttributeCode(address, atrInfo.AttributeCode, atrInfo.KisyuCode, atrInfo.FactoryPlaceCode);
            int typeCode;
            string romVerMain, romVerSub;
            int capacity, mnetVersion;
            string typeName;
            if (!DriveRecorderObj.InfFile.GetTypeMonRes(attribute, out typeCode, out romVerMain, out romVerSub, out capacity, out mnetVersion, out typeName))
            {
                return null;
            }
            MnetCommandsAnalyzer.FunctionIdentifyMonResModel functionIdentify;
            bool hasFunctionIdentify = DriveRecorderObj.InfFile.GetFunctionIdentifyMonRes(address, atrInfo.AttributeCode, atrInfo.KisyuCode, typeCode, out functionIdentify);
            unit.UnitAdrs = (byte)address;
            unit.UnitAttrCode = (short)atrInfo.AttributeCode;
            unit.UnitKisyuCode = (short)atrInfo.KisyuCode;
            unit.UnitTypeCode = (short)typeCode;
            unit.Comment = "";
            // For attribute 128 with kisyu code 12, the type code moves into UnitKisyuCode and
            // UnitTypeCode becomes 999. When the slim check matches, its type code is used and bit
            // 2 of InternalBit is set.
            if (unit.UnitAttrCode == 128 && unit.UnitKisyuCode == 12)
            {
                int slimTypeCode;
                if (UnitAttribute.IsPacSf16MkSlim_By2184KisyuCode(unit.UnitKisyuCode, unit.UnitTypeCode, out slimTypeCode))
                {
                    unit.UnitTypeCode = (short)slimTypeCode;
                    unit.InternalBit |= 2;
                }
                unit.UnitKisyuCode = unit.UnitTypeCode;
                unit.UnitTypeCode = 999;
            }
            unit.LocationCode = (short)atrInfo.FactoryPlaceCode;
            unit.MNETver = (short)mnetVersion;
            unit.RomVerMain = romVerMain;
            unit.RomVerSub = romVerSub;
            unit.UnitRomSubNo = "";
            unit.UnitType = "";
            int groupNo;
            DriveRecorderObj.InfFile.GetGroupMonRes(address, out groupNo);
            unit.GroupNo = (short)groupNo;
            int bunkiNo;
            DriveRecorderObj.InfFile.GetBunkiMonRes(address, out bunkiNo);
            unit.BunkiNo = (short)bunkiNo;
            int capacityCode;
            DriveRecorderObj.InfFile.GetCapacityMonRes(address, atrInfo.AttributeCode, atrInfo.FactoryPlaceCode, typeName, out capacityCode);
            AttributeCodes attrCode = (AttributeCodes)unit.UnitAttrCode;
            // OC, OS and attribute codes 167–169 take their capacity from the type response; every
            // other unit takes the code from the capacity response.
            if (attrCode == AttributeCodes.OC || attrCode == AttributeCodes.OS || ((int)attrCode >= 167 && (int)attrCode <= 169))
            {
                unit.UnitCapa = (short)capacity;
            }
            else
            {
                unit.UnitCapa = (short)capacityCode;
            }
            unit.ConnectInfo = "";
            unit.UnitAttrRes = atrInfo.UnitAtrRes;
            unit.Updated = DateTime.Now;
            unit.LumpMonitorEnabled = 0;
            if (hasFunctionIdentify)
            {
                unit.LumpMonitorEnabled = UnitAttribute.GetLumpMonitorEnabled(functionIdentify.CanLumpMonitor, functionIdentify.CanIdentificationIndividualResponse);
            }
            unit.PreErrorDataNum = 0;
            unit.MonCommGene = 0f;
            // MonCommGene is 3 only for attribute 128 units whose function response reports
            // traffic reduction support; otherwise it stays 0.
            if (hasFunctionIdentify && unit.UnitAttrCode == 128 && functionIdentify.IsTrafficReductionCommandSupport)
            {
                unit.MonCommGene = 3f;
            }
            unit.IncidentStatus = null;
            string unitTypeName;
            UnitIdFunc_WriteSts typeNameStatus;
            // Without a stored type name, the name comes from a temporary attribute's kisyu label.
            // That attribute is built from the final model values, with an empty type name set.
            if (DriveRecorderObj.InfFile.GetUnitTypeInfMonRes(address, out unitTypeName, out typeNameStatus))
            {
                unit.UnitTypeName = unitTypeName;
                unit.WriteSts_TypeName = (int)typeNameStatus;
            }
            else
            {
                UnitAttributeFactory factory = new UnitAttributeFactory(MtNetPackage);
                UnitAttribute typeAttribute = factory.CreateUnitAttribute(address, unit.UnitAttrCode, unit.UnitKisyuCode, unit.LocationCode);
                typeAttribute.MonTblLoader = MtNetPackage.MonDataFile;
                typeAttribute.FromDB(unit);
                typeAttribute.SetUnitTypeName(string.Empty);
                unit.UnitTypeName = typeAttribute.GetKisyuLabel(false);
            }
            string serialNumber;
            UnitIdFunc_WriteSts serialNumberStatus;
            // The serial number fields stay unset when no response was stored.
            if (DriveRecorderObj.InfFile.GetSerialNumberInfMonRes(address, out serialNumber, out serialNumberStatus))
            {
                unit.SerialNumber = serialNumber;
                unit.WriteSts_SerialNumber = (int)serialNumberStatus;
            }
            return unit;
        }

        /// <summary>
        /// Builds the unit model, registers it in UnitInfoManager and returns the attribute
        /// instance the manager holds; returns null when CreateUnitInfo fails.
        /// </summary>
        private UnitAttribute CreateUnitAttribute(int address)
        {
            UnitInfoModel unit = CreateUnitInfo(address);
            if (unit == null)
            {
                return null;
            }
            MtNetPackage.UnitInfoManager.CreateUnit(unit.UnitAdrs, unit.UnitAttrCode, unit.UnitKisyuCode, unit.LocationCode);
            MtNetPackage.UnitInfoManager.UnitAttributeInfo[unit.UnitAdrs].FromDB(unit);
            return MtNetPackage.UnitInfoManager.UnitAttributeInfo[unit.UnitAdrs];
        }

        /// <summary>
        /// Handles each monitored address that has stored received commands and a saved unit: it
        /// registers the unit again and passes its commands to the generator. The second and third
        /// generator calls run only when the first returns at least one command. The library is
        /// created with Edition and requestId.
        /// </summary>
        private void SaveMonitorDisplay(int startProgress, int endProgress, List<UnitInfoModel> units, out List<MonDspMasterModel> dspMasters, string requestId)
        {
            UpdateProgress(startProgress);
            dspMasters = new List<MonDspMasterModel>();
            if (IsCancel)
            {
                throw new Exception((string)tv.fcz());
            }
            OperationMonitorLibrary library = new OperationMonitorLibrary(MtNetPackage, Edition, requestId);
            MonitorCommandGenerator generator = new MonitorCommandGenerator(MtNetPackage, library);
            foreach (int targetAdd in DriveRecorderObj.InfFile.MonitorAddress)
            {
                if (DriveRecorderObj.InfFile.ReceiveCommands.ContainsKey(targetAdd))
                {
                    string[] receiveCommands = DriveRecorderObj.InfFile.ReceiveCommands[targetAdd].ToArray();
                    UnitInfoModel unit = units.Find(u => u.UnitAdrs == targetAdd);
                    if (unit != null)
                    {
                        MtNetPackage.UnitInfoManager.CreateUnit(unit.UnitAdrs, unit.UnitAttrCode, unit.UnitKisyuCode, unit.LocationCode);
                        MtNetPackage.UnitInfoManager.UnitAttributeInfo[unit.UnitAdrs].FromDB(unit);
                        UnitAttribute attribute = MtNetPackage.UnitAttributeInfo[targetAdd];
                        string[] txCommands, rxCommands;
                        string[] monitorCommands = generator.yt(attribute, receiveCommands, out txCommands, out rxCommands);
                        if (monitorCommands.Length != 0)
                        {
                            MonitorDispTbl[] dspTbls = generator.yt(attribute, monitorCommands, txCommands, rxCommands);
                            generator.yt(requestId, attribute, txCommands, rxCommands, dspTbls);
                        }
                    }
                }
            }
            UpdateProgress(endProgress);
        }

        /// <summary>
        /// Saves a separate system info under systemRequestId and links it to the monitor info
        /// through each other's comment. The system info comment names the monitor, and the
        /// monitor's comment is then rewritten to name the system info. Does nothing for an empty
        /// systemRequestId. Throws when the monitor info is absent or a save fails, which makes the
        /// caller delete both IDs.
        /// </summary>
        private void SaveSystemInfo(string appVersion, DateTime? startDate, string requestId, string systemRequestId)
        {
            if (string.IsNullOrEmpty(systemRequestId))
            {
                return;
            }
            MonitorInfoModel monitorInfo = MtNetPackage.DBManager.MonitorInfo.Get(requestId);
            if (monitorInfo == null)
            {
                throw new Exception((string)tv.fcv());
            }
            SystemInfo systemInfo = new SystemInfo(MtNetPackage);
            string monitorName = SystemInfo.MakeDefaultMonitorName(startDate ?? new DateTime(1899, 12, 30, 0, 0, 0));
            string comment = string.Format(Properties.Resources.Import_MonitorInfo_Comment_RelatedData, monitorInfo.MonitorName);
            systemInfo.RequestID = systemRequestId;
            systemInfo.Save(monitorName, comment, "", "", "", appVersion, "", (string)tv.fcw(), DriveRecorderObj.InfFile.MonitorAddress);
            // The units SystemInfo.Save wrote are read back so their connection info can be filled
            // in and saved again.
            List<UnitInfoModel> units = MtNetPackage.DBManager.UnitInfo.Get(systemRequestId);
            SetConnectInfo(units);
            if (MtNetPackage.DBManager.UnitInfo.Set(units) < 0)
            {
                throw new Exception((string)tv.fcx());
            }
            monitorInfo.Comment = string.Format(Properties.Resources.Import_MonitorInfo_Comment_RelatedData, monitorName);
            if (MtNetPackage.DBManager.MonitorInfo.Set(monitorInfo) < 0)
            {
                throw new Exception((string)tv.fcy());
            }
            IsSystemInfoRestored = true;
        }

        /// <summary>
        /// Fills each unit's connection list from attribute codes alone, and sets nothing when
        /// there is no system controller (attribute 131). The controller links to all sub
        /// controllers (155) and all BC, BS and IC units, and each sub controller links back to it.
        /// BS units link to the controller and to every BC. Every list is ordered by address before
        /// it is set.
        /// </summary>
        private void SetConnectInfo(IEnumerable<UnitInfoModel> units)
        {
            UnitInfoModel systemController = units.FirstOrDefault(u => u.UnitAttrCode == 131);
            if (systemController == null)
            {
                return;
            }
            UnitInfoModel[] subControllers = units.Where(u => u.UnitAttrCode == 155).ToArray();
            UnitInfoModel[] bcUnits = units.Where(IsBcUnit).ToArray();
            UnitInfoModel[] bsUnits = units.Where(IsBsUnit).ToArray();
            UnitInfoModel[] icUnits = units.Where(IsIcUnit).ToArray();
            Action<UnitInfoModel, IEnumerable<UnitInfoModel>> setConnectInfo = (unit, connected) => unit.SetConnectInfo(connected.OrderBy(u => u.UnitAdrs));
            setConnectInfo(systemController, subControllers.Concat(bcUnits).Concat(bsUnits).Concat(icUnits));
            foreach (UnitInfoModel subController in subControllers)
            {
                setConnectInfo(subController, new UnitInfoModel[] { systemController });
            }
            // ICs are shared out from the highest BC address down: a BC takes the remaining ICs
            // whose address is at least its own minus 50, and the lowest BC takes whatever
            // remains. With BCs 51 and 101 and ICs 1, 60 and 120, BC 101 takes 60 and 120 and BC
            // 51 takes 1. Each IC links to the controller and its BC.
            if (bcUnits.Any())
            {
                List<UnitInfoModel> remainingIcs = icUnits.ToList();
                bcUnits = bcUnits.OrderByDescending(u => u.UnitAdrs).ToArray();
                foreach (UnitInfoModel bc in bcUnits)
                {
                    List<UnitInfoModel> connectedIcs = bc == bcUnits.Last() ? remainingIcs : remainingIcs.Where(ic => bc.UnitAdrs <= ic.UnitAdrs + 50).ToList();
                    setConnectInfo(bc, new UnitInfoModel[] { systemController }.Concat(bsUnits).Concat(connectedIcs));
                    foreach (UnitInfoModel ic in connectedIcs)
                    {
                        setConnectInfo(ic, new UnitInfoModel[] { systemController, bc });
                    }
                    remainingIcs.RemoveAll(ic => connectedIcs.Contains(ic));
                }
            }
            else
            {
                // Without any BC, each IC links to the controller only.
                foreach (UnitInfoModel ic in icUnits)
                {
                    setConnectInfo(ic, new UnitInfoModel[] { systemController });
                }
            }
            foreach (UnitInfoModel bs in bsUnits)
            {
                setConnectInfo(bs, new UnitInfoModel[] { systemController }.Concat(bcUnits));
            }
        }

        private bool IsBcAttribute(AttributeCodes code)
        {
            return code == AttributeCodes.BC || code == AttributeCodes.HB || code == AttributeCodes.HU;
        }

        private bool IsBsAttribute(AttributeCodes code)
        {
            return code == AttributeCodes.BS || code == AttributeCodes.HS;
        }

        /// <summary>
        /// IC units are the IC code plus codes 192 and 193.
        /// </summary>
        private bool IsIcAttribute(AttributeCodes code)
        {
            return code == AttributeCodes.IC || ((int)code >= 192 && (int)code <= 193);
        }

        /// <summary>
        /// Maps a step value of 0–100 into the current segment as value / m_progAll +
        /// (m_progCurrent − 1) × 100 / m_progAll. With 4 segments, segment 2 and value 50 this is
        /// 12.5 + 25 = 37.5, reported as 37. The event fires only when the whole-number result
        /// changes, is capped at 100, and is skipped when no handler is attached.
        /// </summary>
        private void UpdateProgress(int value, object obj = null)
        {
            if (ProgressUpdate != null)
            {
                double progress = (double)value / m_progAll + (m_progCurrent - 1) * (100d / m_progAll);
                if (m_lastProgress == (int)progress)
                {
                    return;
                }
                m_lastProgress = (int)progress;
                ProgressUpdate(Math.Min(100, m_lastProgress), null);
            }
        }

        /// <summary>
        /// Writes the DIP switch, error history and component monitor text for the recorder's own
        /// address into exportDirectory, after replacing the MtNetPackage field named by tv.fcs()
        /// with a MonitorManagerSimulator holding recorded responses. Throws when the CSV data is
        /// unavailable or the unit was not saved under requestId; a null self address or absent
        /// commands for it throw through Value or the indexer. The callers catch and log all of
        /// these.
        /// </summary>
        private void RestoreCsv(string exportDirectory, string requestId)
        {
            if (!CanRestoreCsv)
            {
                throw new Exception((string)tv.fcr());
            }
            if (!Directory.Exists(exportDirectory))
            {
                Directory.CreateDirectory(exportDirectory);
            }
            int targetAddress = DriveRecorderObj.EtcFile.SelfAddress.Value;
            // Recorded INF responses for the self address are kept, except those matching the data
            // identification pattern built from tv.dfq() and the command type pattern; the ETC
            // file's responses for the same address are appended.
            List<string> responseCommands = DriveRecorderObj.InfFile.ReceiveCommands[targetAddress].FindAll(s => !Regex.IsMatch(s, string.Format((string)tv.dfq(), MnetRecieveCommands.DataIdentificationMonitorRes)));
            responseCommands = responseCommands.FindAll(s => !Regex.IsMatch(s, MnetRecieveCommands.CommandTypeMonRes));
            responseCommands.AddRange(DriveRecorderObj.EtcFile.ReceiveCommands[targetAddress].ToList());
            // Reflection writes the simulator into a non-public instance field of MtNetPackage,
            // and the three outputs below run after that swap.
            FieldInfo monitorManagerField = MtNetPackage.GetType().GetField((string)tv.fcs(), BindingFlags.Instance | BindingFlags.NonPublic);
            MonitorManagerSimulator simulator = new MonitorManagerSimulator();
            simulator.ResponseCommands.Add(targetAddress, responseCommands);
            monitorManagerField.SetValue(MtNetPackage, simulator);
            UnitInfoModel unit = MtNetPackage.DBManager.UnitInfo.Get(requestId).Find(u => u.UnitAdrs == targetAddress);
            if (unit == null)
            {
                throw new Exception((string)tv.fcr());
            }
            MtNetPackage.UnitInfoManager.CreateUnit(unit.UnitAdrs, unit.UnitAttrCode, unit.UnitKisyuCode, unit.LocationCode);
            MtNetPackage.UnitInfoManager.UnitAttributeInfo[unit.UnitAdrs].FromDB(unit);
            // When an output yields no file, an empty file with a timestamped name is created, so
            // each of the three outputs leaves a file behind.
            if (string.IsNullOrEmpty(OutputDipSwitch(targetAddress, MtNetPackage, exportDirectory)))
            {
                File.Create(Path.Combine(exportDirectory, string.Format((string)tv.fct(), DateTime.Now.ToString((string)tv.daq())))).Close();
            }
            if (string.IsNullOrEmpty(OutputErrorHistory(targetAddress, MtNetPackage, exportDirectory)))
            {
                File.Create(Path.Combine(exportDirectory, string.Format((string)tv.fcp(), DateTime.Now.ToString((string)tv.daq())))).Close();
            }
            if (string.IsNullOrEmpty(OutputCompMonitor(targetAddress, MtNetPackage, exportDirectory)))
            {
                // The component monitor's empty file uses the tv.dan() date format instead of
                // tv.daq().
                File.Create(Path.Combine(exportDirectory, string.Format((string)tv.fcu(), DateTime.Now.ToString((string)tv.dan())))).Close();
            }
        }

        /// <summary>
        /// Restores a separate operation monitor around each requested cycle, from cycle − Range to
        /// cycle + Range. With cycles 10 and 50 and Range 3, it writes cycles 7–13 and 47–53 under
        /// IDs made from the dates of cycles 10 and 50. No system info is written, and CSV output
        /// uses the last cycle's ID. Two requested cycles with the same date share an ID, so the
        /// later restore deletes the earlier one's records.
        /// </summary>
        private ImportLibrary.ImportErrorInfo ImportSpecifiedCycles(string importFilePath, string exportDirectory, AnalysisMethod_ToDB_SpecifiedCycles method)
        {
            CancelAvailableChanged(true);
            UpdateProgress(2);
            ImportLibrary.ImportErrorInfo result = ImportLibrary.ImportErrorInfo.ImportError;
            if (!LoadDriveRecorderFile(importFilePath, ref result))
            {
                return result;
            }
            if (!CanRestoreOperationMonitor)
            {
                return ImportLibrary.ImportErrorInfo.ImportError;
            }
            // Progress is split into one segment per requested cycle; m_progCurrent starts at 0
            // and is raised before each restore, so the first restore uses segment 1.
            m_progAll = method.SpecifiedCycles.Count();
            m_progCurrent = 0;
            string requestId = "";
            foreach (int cycle in method.SpecifiedCycles)
            {
                m_progCurrent++;
                DriveRecorderFile.DataMTFile.OperationCycleData cycleData;
                DriveRecorderObj.DataFile.GetCycleData(cycle, out cycleData);
                // The date of the centre cycle names the request.
                requestId = CreateRequestId(cycleData.CycleDate);
                if (!RestoreOperationMonitor(requestId, cycle - method.Range, cycle + method.Range, null))
                {
                    return ImportLibrary.ImportErrorInfo.ImportError;
                }
                UpdateProgress(100);
            }
            CancelAvailableChanged(false);
            try
            {
                if (CanRestoreCsv)
                {
                    RestoreCsv(exportDirectory, requestId);
                }
            }
            catch (Exception ex)
            {
                ProcessLog.OutputLog(string.Format((string)tv.fcq(), ex.ToString()));
            }
            return ImportLibrary.ImportErrorInfo.OK;
        }

        /// <summary>
        /// Creates and registers a unit attribute for each monitored address, skipping addresses
        /// without attribute or type responses; Load or Import must have run first.
        /// </summary>
        public IEnumerable<UnitAttribute> GetUnitAttributeInfo()
        {
            List<UnitAttribute> attributes = new List<UnitAttribute>();
            foreach (int address in DriveRecorderObj.InfFile.MonitorAddress)
            {
                UnitAttribute attribute = CreateUnitAttribute(address);
                if (attribute != null)
                {
                    attributes.Add(attribute);
                }
            }
            return attributes;
        }

        /// <summary>
        /// Prepares one unit for reading decoded values. It registers the unit's attribute, points
        /// MtNetPackage.MonManager at a simulator holding the address's recorded INF responses, and
        /// switches to MnConverter and online mode. It then asks the generator for the full rx
        /// command list and display tables. The finally block sets offline mode again; MonManager
        /// and ConnectDevice keep their new values. Returns null when the attribute cannot be built
        /// or the generator call returns false.
        /// </summary>
        public OperationMonitorUnitInfo CreateOperationMonitorUnitInfo(int address)
        {
            UnitAttribute attribute = CreateUnitAttribute(address);
            if (attribute == null)
            {
                return null;
            }
            OperationMonitorUnitInfo unitInfo = new OperationMonitorUnitInfo();
            unitInfo.UnitAttr = attribute;
            try
            {
                MonitorManagerSimulator simulator = new MonitorManagerSimulator();
                simulator.ResponseCommands.Add(address, DriveRecorderObj.InfFile.ReceiveCommands[address]);
                MtNetPackage.MonManager = simulator;
                MtNetPackage.OpeMode.ConnectDevice = OperateMode.ConnectDeviceType.MnConverter;
                MtNetPackage.OpeMode.OnOffModeInfo = OperateMode.OnOffModeInfomation.OnlineMode;
                MonitorCommandGenerator generator = new MonitorCommandGenerator(MtNetPackage, new OperationMonitorLibrary(MtNetPackage, Edition, ""));
                string[] txCommands;
                if (generator.yt(address, new int[0], "", attribute.CanUseLumpMonitor, false, out txCommands, out unitInfo.RxCommandAll, out unitInfo.DspTblAll))
                {
                    return unitInfo;
                }
            }
            finally
            {
                MtNetPackage.OpeMode.OnOffModeInfo = OperateMode.OnOffModeInfomation.OfflineMode;
            }
            return null;
        }

        /// <summary>
        /// Aligns the received commands with rxCommandAll by position: each entry becomes the first
        /// received command starting with that prefix, or an empty string. For rxCommandAll [A1,
        /// B2] and received [B2xx], the input is ["", B2xx]. DspTbls is then filled in place from
        /// the conversion table.
        /// </summary>
        public void GetOperationMonitorValue(string[] rxCommandAll, ref MonitorDispTbl[] DspTbls, string[] rxCommands)
        {
            string[] matchedCommands = rxCommandAll.Select(rx => rxCommands.FirstOrDefault(c => c.StartsWith(rx)) ?? "").ToArray();
            MonitorCommandAnalyzer.CreateMonDataDsp(matchedCommands, rxCommandAll, MtNetPackage.MonDataFile.MonConvTbl, ref DspTbls, MtNetPackage.ValueDispType);
        }

        /// <summary>
        /// Finds the cycles where condition holds and returns the first cycle of each consecutive
        /// run, with its date: matches at cycles 5, 6, 7 and 10 give keys 5 and 10. Without
        /// restorable cycles it returns an empty map and DrvNoRestoreInfo. Building the unit info
        /// changes MtNetPackage's MonManager and connect device, as CreateOperationMonitorUnitInfo
        /// does.
        /// </summary>
        public Dictionary<int, DateTime> GetTargetCycles(ConditionBase condition, out ImportLibrary.ImportErrorInfo errorInfo)
        {
            errorInfo = ImportLibrary.ImportErrorInfo.OK;
            Dictionary<int, DateTime> targetCycles = new Dictionary<int, DateTime>();
            if (!CanRestoreOperationMonitor)
            {
                errorInfo = ImportLibrary.ImportErrorInfo.DrvNoRestoreInfo;
                return targetCycles;
            }
            Dictionary<int, OperationMonitorUnitInfo> opeMonInfos = new Dictionary<int, OperationMonitorUnitInfo>();
            foreach (int address in DriveRecorderObj.InfFile.MonitorAddress)
            {
                OperationMonitorUnitInfo unitInfo = CreateOperationMonitorUnitInfo(address);
                if (unitInfo != null)
                {
                    opeMonInfos[address] = unitInfo;
                }
            }
            DriveRecorderFile.DataMTFile.OperationCycleData lastMatched = null;
            foreach (DriveRecorderFile.DataMTFile.OperationCycleData current in DriveRecorderObj.DataFile.EnumerateCycleData())
            {
                // The closure captures current, so each cycle's check reads that cycle's commands.
                Func<Condition, IEnumerable<string>> getValues = cond => GetOperationMonitorValues(cond, opeMonInfos, current);
                if (condition.IsMatch(getValues))
                {
                    // A cycle directly after the last matching one continues its run and is not
                    // added.
                    if (lastMatched == null || lastMatched.CycleNo != current.CycleNo - 1)
                    {
                        targetCycles[current.CycleNo] = current.CycleDate;
                    }
                    lastMatched = current;
                }
            }
            return targetCycles;
        }

        /// <summary>
        /// Lazily yields one value for each unit matching cond. The value is null when the cycle
        /// has no commands for the unit or the unit has no display row for cond's table and item;
        /// otherwise it is the first matching row's ItemValue2 after decoding. Null never matches,
        /// so with eTargets.All any such unit fails the test.
        /// </summary>
        private IEnumerable<string> GetOperationMonitorValues(Condition cond, Dictionary<int, OperationMonitorUnitInfo> opeMonInfos, DriveRecorderFile.DataMTFile.OperationCycleData cycleData)
        {
            KeyValuePair<int, OperationMonitorUnitInfo>[] targets = opeMonInfos.Where(p => cond.IsMatchUnit(p.Value.UnitAttr)).ToArray();
            foreach (KeyValuePair<int, OperationMonitorUnitInfo> target in targets)
            {
                OperationMonitorUnitInfo unitInfo = target.Value;
                if (!cycleData.OperationMonitorCommands.ContainsKey(unitInfo.UnitAttr.Address))
                {
                    yield return null;
                    continue;
                }
                MonitorDispTbl[] dspTbls = unitInfo.DspTblAll.Where(t => t.ConvTableFileNo == cond.ConvTblNo && t.ItemNo == cond.ConvItemNo).ToArray();
                if (!dspTbls.Any())
                {
                    yield return null;
                    continue;
                }
                // The filtered dspTbls array is filled in place before its first row is read.
                GetOperationMonitorValue(unitInfo.RxCommandAll, ref dspTbls, cycleData.OperationMonitorCommands[unitInfo.UnitAttr.Address].ToArray());
                yield return dspTbls.First().ItemValue2;
            }
        }

        /// <summary>
        /// Returns the written DIP switch file path, or an empty string when the monitor returned
        /// no data or no file exists afterwards.
        /// </summary>
        private string OutputDipSwitch(int address, MainteToolNetLibrary mtNetPackage, string outputDirectory)
        {
            UnitAttribute attribute = mtNetPackage.UnitAttributeInfo[address];
            MonitorDipSwitch dipSwitch = new MonitorDipSwitch(mtNetPackage);
            BoardKind boardKind = dipSwitch.GetBoardKind(address);
            MonitorDipSwitchModel dipSwitchModel = dipSwitch.SendDipSwitchMonitor(address, boardKind);
            if (dipSwitchModel == null)
            {
                return "";
            }
            string outputPath = dipSwitch.OutputText(address, attribute, DisSwitchExMothods.BoardKindToString(boardKind), dipSwitchModel, (MonitorDOASDipSwitchModel)null, outputDirectory);
            if (string.IsNullOrEmpty(outputPath) || !File.Exists(outputPath))
            {
                return "";
            }
            return outputPath;
        }

        /// <summary>
        /// Writes the error history CSV to a timestamped path in the tv.czy() encoding, overwriting
        /// any file of that name; returns an empty string only if the file is absent after writing.
        /// </summary>
        private string OutputErrorHistory(int address, MainteToolNetLibrary mtNetPackage, string outputDirectory)
        {
            string outputPath = Path.Combine(outputDirectory, string.Format((string)tv.fcp(), DateTime.Now.ToString((string)tv.daq())));
            ErrorReportHistoryLibrary errorHistory = new ErrorReportHistoryLibrary(mtNetPackage);
            errorHistory.ProgressChanged += progress => { };
            string csv = errorHistory.MakeCsvString(address, (string)tv.cua());
            using (StreamWriter writer = new StreamWriter(File.Open(outputPath, FileMode.Create), Encoding.GetEncoding((string)tv.czy())))
            {
                writer.Write(csv);
            }
            if (!File.Exists(outputPath))
            {
                return "";
            }
            return outputPath;
        }

        /// <summary>
        /// Queries the component monitor, stores the result under its own request ID, writes the
        /// text file from that record and then deletes the record, so nothing from it stays in the
        /// database. Returns the path, or an empty string when no file was written.
        /// </summary>
        private string OutputCompMonitor(int address, MainteToolNetLibrary mtNetPackage, string outputDirectory)
        {
            CompMonitor compMonitor = new CompMonitor(mtNetPackage);
            AbstractCompMonitorModel model = compMonitor.SendMonitor("");
            compMonitor.StoreDataBase(model);
            string outputPath;
            compMonitor.OutputText(model.RequestId, outputDirectory, out outputPath);
            compMonitor.DeleteRecord(model.RequestId);
            if (string.IsNullOrEmpty(outputPath) || !File.Exists(outputPath))
            {
                return "";
            }
            return outputPath;
        }

        /// <summary>
        /// Collects every file in the same folder whose name parses to the same FileNo, keyed by
        /// its identifier. Returns an empty map when the path is empty, the file does not exist or
        /// its name does not parse. Dictionary.Add throws if two such files share an identifier.
        /// </summary>
        private Dictionary<DriveRecorderFile.MTFileIdentifier, string> GetRelatedFiles(string filePath)
        {
            Dictionary<DriveRecorderFile.MTFileIdentifier, string> relatedFiles = new Dictionary<DriveRecorderFile.MTFileIdentifier, string>();
            if (string.IsNullOrEmpty(filePath))
            {
                return relatedFiles;
            }
            if (!File.Exists(filePath))
            {
                return relatedFiles;
            }
            DriveRecorderFile.FileInfo fileInfo;
            if (!DriveRecorderFile.GetFileInfo(Path.GetFileName(filePath), out fileInfo))
            {
                return relatedFiles;
            }
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(filePath)))
            {
                DriveRecorderFile.FileInfo otherInfo;
                if (DriveRecorderFile.GetFileInfo(Path.GetFileName(file), out otherInfo) && fileInfo.FileNo == otherInfo.FileNo)
                {
                    relatedFiles.Add(otherInfo.Identifier, file);
                }
            }
            return relatedFiles;
        }

        private void OnConvertingProgressUpdated(int value)
        {
            UpdateProgress(value);
        }

        private bool IsBcUnit(UnitInfoModel unit)
        {
            return IsBcAttribute((AttributeCodes)unit.UnitAttrCode);
        }

        private bool IsBsUnit(UnitInfoModel unit)
        {
            return IsBsAttribute((AttributeCodes)unit.UnitAttrCode);
        }

        private bool IsIcUnit(UnitInfoModel unit)
        {
            return IsIcAttribute((AttributeCodes)unit.UnitAttrCode);
        }

        /// <summary>
        /// Filled by CreateOperationMonitorUnitInfo; RxCommandAll and DspTblAll are written through
        /// out arguments of the generator call.
        /// </summary>
        public class OperationMonitorUnitInfo
        {
            public string[] RxCommandAll = null;
            public MonitorDispTbl[] DspTblAll = null;
            public UnitAttribute UnitAttr = null;
        }
        /// <summary>
        /// A node of the test tree, evaluated once per cycle; the delegate supplies a leaf's
        /// decoded values for the current cycle.
        /// </summary>
        public abstract class ConditionBase
        {
            public abstract bool IsMatch(Func<Condition, IEnumerable<string>> getOperationMonitorValues);
        }
        /// <summary>
        /// Leaf test: selects units by ConvAttr and reads the value of display table ConvTblNo,
        /// item ConvItemNo. It compares that value with ItemValue using Operator, and requires any
        /// or all of the selected units to pass.
        /// </summary>
        public class Condition : ConditionBase
        {
            public string ConvAttr { get; set; }
            public int ConvTblNo { get; set; }
            public int ConvItemNo { get; set; }
            public enum eOperators { None = 0, Eq, Neq, Gt, Lt, GtEq, LtEq }
            public eOperators Operator { get; set; }
            public string ItemValue { get; set; }
            public enum eTargets { None = 0, Any, All }
            public eTargets Target { get; set; }

            public Condition(string attr, int tblNo, int itemNo, eOperators ope, string value, eTargets tgt)
            {
                ConvAttr = attr;
                ConvTblNo = tblNo;
                ConvItemNo = itemNo;
                Operator = ope;
                ItemValue = value;
                Target = tgt;
            }
            /// <summary>
            /// The two fixed names select HB and HU units by attribute code; any other value is
            /// compared with the unit's TableAttributeName.
            /// </summary>
            public bool IsMatchUnit(UnitAttribute unit)
            {
                switch (ConvAttr)
                {
                    case "zdisp":
                        return unit.AttributeCode == (int)AttributeCodes.HB;
                    case "odisp":
                        return unit.AttributeCode == (int)AttributeCodes.HU;
                    default:
                        return unit.TableAttributeName == ConvAttr;
                }
            }

            public override bool IsMatch(Func<Condition, IEnumerable<string>> getOperationMonitorValues)
            {
                IEnumerable<string> values = getOperationMonitorValues(this);

                // Only eTargets.All uses All, and None and Any both use Any. With no matching
                // units, All gives true and Any gives false.
                return Target == eTargets.All ? values.All(s => IsMatch(s)) : values.Any(s => IsMatch(s));
            }

            /// <summary>
            /// Compares as hexadecimal integers when both strings parse as hex, otherwise as
            /// doubles. So "10" against ItemValue "9" compares 16 with 9, and "1.5" against "2"
            /// compares 1.5 with 2. Returns false for null, for either side failing to parse, and
            /// for eOperators.None.
            /// </summary>
            private bool IsMatch(string value)
            {
                if (value == null) return false;

                bool isto16 = IsHexNumber(ItemValue) && IsHexNumber(value);
                decimal? itemValue = ToDecimal(ItemValue, isto16);
                decimal? v = ToDecimal(value, isto16);

                if (itemValue != null && v != null)
                {
                    switch (Operator)
                    {
                        case eOperators.Eq:
                            return v == itemValue;
                        case eOperators.Neq:
                            return v != itemValue;
                        case eOperators.Gt:
                            return v > itemValue;
                        case eOperators.Lt:
                            return v < itemValue;
                        case eOperators.GtEq:
                            return v >= itemValue;
                        case eOperators.LtEq:
                            return v <= itemValue;
                    }
                }
                return false;
            }

            /// <summary>
            /// AllowHexSpecifier takes digits without a prefix: "0x10" fails, "FFFFFFFF" parses as
            /// -1, and nine digits overflow and fail.
            /// </summary>
            private bool IsHexNumber(string s)
            {
                int h;
                return (s == null) ? false : int.TryParse(s.Trim(), System.Globalization.NumberStyles.AllowHexSpecifier, null, out h);
            }

            /// <summary>
            /// Returns null when s is null or does not parse in the chosen base; doubles are parsed
            /// with the current culture.
            /// </summary>
            private decimal? ToDecimal(string s, bool isto16)
            {
                if (s != null)
                {
                    if (isto16)
                    {
                        int h;
                        if (int.TryParse(s.Trim(), System.Globalization.NumberStyles.AllowHexSpecifier, null, out h))
                        {
                            return (decimal)h;
                        }
                    }
                    else
                    {
                        double d;
                        if (double.TryParse(s.Trim(), out d))
                        {
                            return (decimal)d;
                        }
                    }
                }
                return null;
            }
        }
        public abstract class ComplexConditionBase : ConditionBase
        {
            public List<ConditionBase> Conditions { get; set; }
            public ComplexConditionBase()
            {
                Conditions = new List<ConditionBase>();
            }
        }
        /// <summary>
        /// An empty AND matches every cycle; evaluation stops at the first failing child.
        /// </summary>
        public class AND : ComplexConditionBase
        {
            public override bool IsMatch(Func<Condition, IEnumerable<string>> getOperationMonitorValues)
            {
                return Conditions.All(a => a.IsMatch(getOperationMonitorValues));
            }
        }
        /// <summary>
        /// An empty OR matches nothing; evaluation stops at the first matching child.
        /// </summary>
        public class OR : ComplexConditionBase
        {
            public override bool IsMatch(Func<Condition, IEnumerable<string>> getOperationMonitorValues)
            {
                return Conditions.Any(a => a.IsMatch(getOperationMonitorValues));
            }
        }

        /// <summary>
        /// Import chooses its path from the runtime type of the instance given to
        /// SetAnalysisMethod.
        /// </summary>
        public abstract class AbsAnalysisMethod
        {
        }

        public class AnalysisMethod_ToDB : AbsAnalysisMethod
        {

        }

        public class AnalysisMethod_ToDB_SpecifiedCycles : AbsAnalysisMethod
        {
            public IEnumerable<int> SpecifiedCycles { get; protected set; }
            /// <summary>
            /// Applied on both sides of each specified cycle.
            /// </summary>
            public int Range { get; protected set; }

            public AnalysisMethod_ToDB_SpecifiedCycles(IEnumerable<int> cycles, int range)
            {
                // The cycles are copied into an array, so later changes to the caller's sequence
                // have no effect.
                SpecifiedCycles = cycles.ToArray();
                Range = range;
            }
        }

        public class AnalysisMethod_ToFile : AbsAnalysisMethod
        {
            /// <summary>
            /// File.Open with FileMode.Create overwrites an existing file at this path.
            /// </summary>
            public string FilePath { get; private set; }
            public AnalysisMethod_ToFile(string saveFilePath)
            {
                FilePath = saveFilePath;
            }
        }

        /// <summary>
        /// Writes the loaded recorder data as readable text: a header from the ETC file, then the
        /// INF received commands, then each cycle's time command and monitor commands. Sections are
        /// separated by blank lines, and addresses are written as two-digit uppercase hex.
        /// </summary>
        private class ConvertingLog
        {
            private DriveRecorderFile DriveRecorderObj { get; set; }
            public event Action<int> ProgressUpdated;

            public ConvertingLog(DriveRecorderFile driveRecorderFile)
            {
                DriveRecorderObj = driveRecorderFile;
            }

            private void OnProgressUpdated(int value)
            {
                if (ProgressUpdated != null)
                {
                    ProgressUpdated(value);
                }
            }

            /// <summary>
            /// Returns false on any write error. The StreamWriter is flushed but not disposed, so
            /// the stream is left for the caller to close.
            /// </summary>
            public bool RestoringBinaryFileData(Stream st)
            {
                try
                {
                    var sw = new StreamWriter(st);
                    WriteHeaderData(sw);
                    sw.WriteLine();
                    WriteInfData(sw);
                    sw.WriteLine();
                    WriteDataData(sw);
                    sw.Flush();
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            private void WriteDataData(StreamWriter sw)
            {
                sw.WriteLine("[OperationCycleData]");
                for (int i = 1; i <= DriveRecorderObj.DataFile.TotalCycle; i++)
                {
                    DriveRecorderFile.DataMTFile.OperationCycleData cd;
                    DriveRecorderObj.DataFile.GetCycleData(i, out cd);
                    // Cycle times use the general "G" format of the current culture.
                    sw.WriteLine("Cycle={0} Time={1}", i, cd.CycleDate.ToString("G"));
                    sw.WriteLine(cd.TimeMonitorCommand);
                    foreach (var d in cd.OperationMonitorCommands)
                    {
                        string address = d.Key.ToString("X2");
                        foreach (var c in d.Value)
                        {
                            sw.WriteLine("Address=0x{0} {1}", address, c);
                        }
                    }
                    // Reports an integer percent: cycle 25 of 250 gives 10, which ConvertToFile
                    // forwards to UpdateProgress.
                    OnProgressUpdated(i * 100 / DriveRecorderObj.DataFile.TotalCycle);
                }
            }

            private void WriteInfData(StreamWriter sw)
            {
                sw.WriteLine("[InformationData]");
                foreach (var d in DriveRecorderObj.InfFile.ReceiveCommands)
                {
                    string address = d.Key.ToString("X2");
                    foreach (var c in d.Value)
                    {
                        sw.WriteLine("Address=0x{0} {1}", address, c);
                    }
                }
            }

            private void WriteHeaderData(StreamWriter sw)
            {
                sw.WriteLine("[Header]");
                // Joins the ETC file's major and minor version with a dot.
                sw.WriteLine("MainteTool="+DriveRecorderObj.EtcFile.MajorVersion+"."+DriveRecorderObj.EtcFile.MinorVersion);
                sw.WriteLine("EtcFileSize=" + DriveRecorderObj.EtcFile.EtcFileSize);
                sw.WriteLine("InfFileSize=" + DriveRecorderObj.EtcFile.InfFileSize);
                sw.WriteLine("DataFileSize=" + DriveRecorderObj.EtcFile.DataFileSize);
                sw.WriteLine("MonitorCycle=" + DriveRecorderObj.EtcFile.MonitorCycle);
                // Monitored addresses are written as two-digit hex values separated by semicolons.
                sw.WriteLine("MonitorAddress=" + String.Join(";", DriveRecorderObj.EtcFile.MonitorAddress.Select(n => n.ToString("X2")).ToArray()));
                foreach (var d in DriveRecorderObj.EtcFile.ReceiveCommands)
                {
                    string address = d.Key.ToString("X2");
                    foreach (var c in d.Value)
                    {
                        sw.WriteLine("Address=0x{0} {1}", address, c);
                    }
                }
            }
        }
    }
}
