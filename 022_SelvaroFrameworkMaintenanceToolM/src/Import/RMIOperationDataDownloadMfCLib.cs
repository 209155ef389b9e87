/*
 * Specializes the RMI download state machine. The starting state prepares a one-shot XML
 * communication timeout and requests the file list. Once the RMI file path is set, it begins
 * downloading the first listed file, starts the file timeout, reports progress and enters
 * s08_FileDownloading; the base is constructed with its second argument false.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.Database;
using System.Threading;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    public class RMIOperationDataDownloadMfCLib : RMIOperationDataDownloadLib
    {
        public RMIOperationDataDownloadMfCLib(MainteToolNetLibrary mtNetPack) :
            base(mtNetPack, false)
        {
            
        }

        protected override void s01e01_Starting_Start()
        {
            XMLCommTimeoutTimer = new System.Timers.Timer();
            XMLCommTimeoutTimer.Enabled = false;
            // 60000 ms, fired once because AutoReset is false; it is left disabled here and fires
            // only after something starts it.
            XMLCommTimeoutTimer.Interval = 60000;
            XMLCommTimeoutTimer.AutoReset = false;
            XMLCommTimeoutTimer.Elapsed += new System.Timers.ElapsedEventHandler(XMLCommTimeoutTimer_Elapsed);

            SendFileListReq();
        }

        protected override void s09e70_SetRMIFilePathWaiting_NotifyRMIFilePathSet()
        {

            DownloadFileIndex = 0;

            Thread.Sleep(100);

            _httpClient.GetFile(_httpFileDirectory, FileInfoList[DownloadFileIndex].Name);

            FileCommTimeoutTimer.Start();
            // Progress is (index + 1) / count * 100, truncated, so with 4 files the first download
            // reports 25; FileInfoList needs at least one entry because index 0 is read above.
            reportProgress((int)((double)(DownloadFileIndex + 1) / (double)FileInfoList.Count * 100),
                new RMIOperationDataDownloadProgressModel()
                {
                    Status = RMIOperationDataDownloadProgressModel.ProgressKind.FileDownloading,
                    Parameter = FileInfoList[DownloadFileIndex].Name
                });
            State = RMIOperationDataDownloadState.s08_FileDownloading;
        }

    }
}
