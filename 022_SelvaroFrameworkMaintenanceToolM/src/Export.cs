/*
 * Exports a monitoring request's stored data to password-protected zip files. The constructor
 * subscribes to the database's export progress, re-raises it as this object's ProgressChanged, and
 * works out whether the data spans a day or more. ExportStart exports one time range to a temp
 * folder, zips it and deletes the folder. AllExportStart exports each range of an
 * AllExportInfoModel and zips each part into a shared temp folder. Only if every part succeeded
 * does it wrap them in one outer zip, optionally adding storage database files first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using System.IO;
using Ionic.Zip;
using System.ComponentModel;
using Ionic.Zlib;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class Export
	{
		public delegate void OnExportProgressChanged(object sender, ProgressChangedEventArgs e);

		/// <summary>
		/// Every archive made here uses this one password.
		/// </summary>
		private const string ZipPassword = "ZIP_PASSWORD_PLACEHOLDER";

		public event OnExportProgressChanged ProgressChanged;

		private MainteToolNetLibrary _mtNetPack;

		private string _requestID;

		private bool _isDivided;

		private string _bralefenID;

		public bool IsDivided
		{
			get
			{
				return _isDivided;
			}
		}

		public Export(string requestID, MainteToolNetLibrary mtNetPack, string bralefenID = null)
		{
			_mtNetPack = mtNetPack;

			_requestID = requestID;

			_bralefenID = bralefenID;

			_mtNetPack.DBManager.MonitorInfo.ProgressChanged += new MonitorInfo.Progress(MonitorInfo_ProgressChanged);

			MonitorInfoModel tmpMonitorInfoModel = _mtNetPack.DBManager.MonitorInfo.Get(_requestID);

			// The data counts as divided when the monitor type isn't MONI_P and at least one day
			// separates the start time from the latest time. For example, a start of 10:00 and a
			// latest time of 10:00 the next day is divided, while 09:59 the next day is not.
			if (tmpMonitorInfoModel.MoniType != MtnetData.MONI_P)
			{
				if (tmpMonitorInfoModel.StartDateTime.AddDays(1) <= tmpMonitorInfoModel.CurTxDateTimeOrUpdateTime)
				{
					_isDivided = true;
				}
			}
		}

		private void MonitorInfo_ProgressChanged(int progressPercentage, object userState)
		{
			ProgressChangedEventArgs e = new ProgressChangedEventArgs(progressPercentage, userState);
			// Nothing is raised if nothing has subscribed to ProgressChanged.
			OnExportProgressChanged handler = ProgressChanged;
			if (handler != null) handler(this, e);
		}

		public ExportDispModel GetDispData()
		{
			ExportDispModel retModel = new ExportDispModel();

			MonitorInfoModel tmpMonitorInfoModel = _mtNetPack.DBManager.MonitorInfo.Get(_requestID);

			retModel.ObjectName = _requestID;

			retModel.RecordCount = tmpMonitorInfoModel.CurMoniRecordNo.ToString();

			retModel.OutputFileName = tmpMonitorInfoModel.MonitorName;

			// Builds one row per day from GetTxTimeEachDay: a 1-based index formatted with ZNUMP,
			// then that day's first and last times in the date format chosen by English.IsEnglish.
			string dtFormat = Common.BralefenCommon.ToDateTimeFormat(English.IsEnglish);

			List<DateTime[]> tmpPeriodList = _mtNetPack.DBManager.TxRxData.GetTxTimeEachDay(_requestID);

			for (int i = 0; i < tmpPeriodList.Count; i++)
			{
				retModel.DataPeriod.Add(new string[] { (i + 1).ToString(MtnetData.ZNUMP), tmpPeriodList[i][0].ToString(dtFormat), tmpPeriodList[i][1].ToString(dtFormat) });
			}

			return retModel;
		}

		public void UpdateBralefenID()
		{
			if (!string.IsNullOrEmpty(_bralefenID))
			{
				_mtNetPack.DBManager.MonitorInfo.UpdateBralefenID(_requestID, _bralefenID);
			}
		}

		public bool ExportStart(string dir, string file, int num, DateTime fromTime
			, DateTime toTime, ref string outfile)
		{
			string dataDir = Common.BralefenFile.GetTempFolderPath(file);

			// Export is called with true as its last argument, the same value AllExportStart
			// passes until its first part succeeds.
			bool ret = _mtNetPack.DBManager.MonitorInfo.Export(_requestID, num, dataDir, fromTime, toTime, true);

			// A one-second pause separates the export from zipping.
			System.Threading.Thread.Sleep(1000);

			if (ret)
			{
				// Part number 0 adds no suffix; any other number is formatted with ZNUM_1 and
				// placed before the zip extension.
				string zipWork = (num == 0) ? "" : num.ToString(MtnetData.ZNUM_1);
				string zipDir = Path.Combine(dir, file + zipWork + MtnetData.FILEEXT_ZIP);
				string zipBaseDir = dataDir;

				using (ZipFile zip = new ZipFile())
				{
					zip.ProvisionalAlternateEncoding = System.Text.Encoding.GetEncoding(MtnetData.ZIP_CP);
					zip.CompressionLevel = CompressionLevel.BestCompression;
					zip.ZipErrorAction = ZipErrorAction.Skip;

					zip.Password = ZipPassword;

					zip.AddDirectory(zipBaseDir);

					zip.Save(zipDir);
				}

				outfile = zipDir;
			}

			// The temp folder is deleted whether or not the export succeeded; outfile is set only
			// on success.
			System.IO.Directory.Delete(dataDir, true);

			return ret;
		}


		public bool AllExportStart(string outputDirectory, string outputFileNameBase
			, AllExportInfoModel allExportInfo, out string outputFilePath, string mtpzFileNameSuffix = "_packaged")
		{
			outputFilePath = string.Empty;
			string directoryPath = Common.BralefenFile.GetTempFolderPath(outputFileNameBase);

			// currentNum is only a 1-based counter used for the progress text.
			int currentNum = 1;
			bool isAllExport = true;
			bool isFirst = true;
			foreach (AllExportInfoElementModel elementModel in allExportInfo.AllExportInfoElementModelList)
			{
				// Progress is reported as 0 percent with a part-of-total message built from
				// DAT5FIX.
				MonitorInfo_ProgressChanged(0, string.Format(MtnetData.DAT5FIX, currentNum, allExportInfo.AllExportInfoElementModelList.Length));
				string outputFileName = Common.BralefenFile.GetTempFolderPath(string.Format(MtnetData.FILEFIX2, outputFileNameBase, elementModel.Num));

				bool res = _mtNetPack.DBManager.MonitorInfo.Export(_requestID, elementModel.Num, outputFileName
								, elementModel.From, elementModel.To, isFirst);


				// isFirst stays true until an export succeeds and is false for every later part.
				// For example, results of false, true, true are called with true, true, false.
				isFirst &= !res;
				// One failed part is enough to skip the outer zip, though the remaining parts are
				// still exported.
				isAllExport = isAllExport && res;

				System.Threading.Thread.Sleep(1000);

				if (res)
				{
					string zipOutputFileName = Path.Combine(directoryPath, string.Format(MtnetData.IDFIX, outputFileNameBase, elementModel.Num));
					zipData(outputFileName, zipOutputFileName);
				}

				Directory.Delete(outputFileName, true);


				currentNum++;
			}

			// When every part was exported, storage database files are added if IsAnalysisToolAuth
			// is set, then the whole temp folder is zipped under the OEIDFIX name with the suffix.
			if (isAllExport)
			{
				if (Options.IsAnalysisToolAuth)
				{
					IncludeStorageInfo(_requestID, directoryPath);
				}
				string zipOutputFileName = Path.Combine(outputDirectory, string.Format(MtnetData.OEIDFIX, outputFileNameBase, mtpzFileNameSuffix));
				zipData(directoryPath, zipOutputFileName);

				outputFilePath = zipOutputFileName;
			}

			// The temp folder is removed in both outcomes, and outputFilePath stays empty on
			// failure.
			Directory.Delete(directoryPath, true);
			return isAllExport;
		}

		/// <summary>
		/// Zips a whole directory with best compression, the ZIP_CP code page for entry names and
		/// the shared password, skipping entries that raise errors.
		/// </summary>
		private void zipData(string fromFilePath, string toFilePath)
		{
			string tmpDataDir = fromFilePath;

			string zipOutputFileName = toFilePath;
			using (ZipFile zip = new ZipFile())
			{
				zip.ProvisionalAlternateEncoding = System.Text.Encoding.GetEncoding(MtnetData.ZIP_CP);
				zip.CompressionLevel = CompressionLevel.BestCompression;
				zip.ZipErrorAction = ZipErrorAction.Skip;
				zip.Password = ZipPassword;
				zip.AddDirectory(tmpDataDir);

				zip.Save(zipOutputFileName);
			}
		}

		private void IncludeStorageInfo(string requestID, string directoryPath)
		{
			string[] storageDatabaseFileArray = _mtNetPack.OpenDBManager.OperationMonitorData.GetOpenDBFilePathList(requestID);

			// Storage files are copied only when some exist and the last one, after sorting by
			// path, ends exactly at the monitor's CurTxDateTime; any mismatch copies none of them.
			if (storageDatabaseFileArray.Length == 0)
			{ return; }

			var fileNameList = new List<string>();
			fileNameList.AddRange(storageDatabaseFileArray);
			fileNameList.Sort((a, b) => { return String.Compare(a, b); });
			DateTime moniEndDateTime = _mtNetPack.DBManager.MonitorInfo.Get(requestID).CurTxDateTime;
			DateTime lastOneStorageDatabaseEndDateTime = _mtNetPack.OpenDBManager.OperationMonitorData
														 .GetOperationMonitorDataInfo(fileNameList[fileNameList.Count - 1]).EndDateTime;
			if (moniEndDateTime.CompareTo(lastOneStorageDatabaseEndDateTime) != 0)
			{ return; }

			foreach (string storageDatabaseFilePath in fileNameList)
			{
				// Copied files keep their own names inside the export folder.
				File.Copy(storageDatabaseFilePath, Path.Combine(directoryPath, Path.GetFileName(storageDatabaseFilePath)));
			}
		}
	}
}
