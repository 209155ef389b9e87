namespace StorageServer.My.Resources
{
    /// <summary>
    ///   検索されたローカライズされていない文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    internal sealed class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("StorageServer.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   すべてについて、現在のスレッドの CurrentUICulture プロパティをオーバーライドします
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_CheckProcessing_Err {
            get {
                return ResourceManager.GetString("Common_CheckProcessing_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_CheckProcessing_Processing {
            get {
                return ResourceManager.GetString("Common_CheckProcessing_Processing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_GetDetail_Err {
            get {
                return ResourceManager.GetString("Common_GetDetail_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_GetDetail_Msg {
            get {
                return ResourceManager.GetString("Common_GetDetail_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_GetMtdxOpt_Err {
            get {
                return ResourceManager.GetString("Common_GetMtdxOpt_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_GetMtdxOpt_Msg {
            get {
                return ResourceManager.GetString("Common_GetMtdxOpt_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_GetRequestIdList_Err {
            get {
                return ResourceManager.GetString("Common_GetRequestIdList_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_GetRequestIdList_Msg {
            get {
                return ResourceManager.GetString("Common_GetRequestIdList_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_MakeDetail_Err {
            get {
                return ResourceManager.GetString("Common_MakeDetail_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_MakeMtdxOpt_Err {
            get {
                return ResourceManager.GetString("Common_MakeMtdxOpt_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_MakeRequestIdList_Err {
            get {
                return ResourceManager.GetString("Common_MakeRequestIdList_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_MakeStopMonitor_Err {
            get {
                return ResourceManager.GetString("Common_MakeStopMonitor_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_PostXml_Err {
            get {
                return ResourceManager.GetString("Common_PostXml_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_ReadInitSetting_Err {
            get {
                return ResourceManager.GetString("Common_ReadInitSetting_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_ResponseDetail_Err {
            get {
                return ResourceManager.GetString("Common_ResponseDetail_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_ResponseMtdxOpt_Err {
            get {
                return ResourceManager.GetString("Common_ResponseMtdxOpt_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_ResponseRequestList_Err {
            get {
                return ResourceManager.GetString("Common_ResponseRequestList_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_ResponseStopMonitor_Err {
            get {
                return ResourceManager.GetString("Common_ResponseStopMonitor_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_StopMonitor_Err {
            get {
                return ResourceManager.GetString("Common_StopMonitor_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_StopMonitor_Msg {
            get {
                return ResourceManager.GetString("Common_StopMonitor_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataCollection_CollectList_Err {
            get {
                return ResourceManager.GetString("DataCollection_CollectList_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataCollection_ExecCollection_Err {
            get {
                return ResourceManager.GetString("DataCollection_ExecCollection_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataCollection_GetTime_Err {
            get {
                return ResourceManager.GetString("DataCollection_GetTime_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataCollection_GetTime_Msg {
            get {
                return ResourceManager.GetString("DataCollection_GetTime_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataCollection_MakeTime_Err {
            get {
                return ResourceManager.GetString("DataCollection_MakeTime_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataCollection_RemoveTempFiles_Err {
            get {
                return ResourceManager.GetString("DataCollection_RemoveTempFiles_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataCollection_ResponseTime_Err {
            get {
                return ResourceManager.GetString("DataCollection_ResponseTime_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrTitle {
            get {
                return ResourceManager.GetString("ErrTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_btnCancel {
            get {
                return ResourceManager.GetString("FrmCollectionResult_btnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_btnRemove {
            get {
                return ResourceManager.GetString("FrmCollectionResult_btnRemove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_btnStart {
            get {
                return ResourceManager.GetString("FrmCollectionResult_btnStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_collectErr {
            get {
                return ResourceManager.GetString("FrmCollectionResult_collectErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_DataFiltering_Err {
            get {
                return ResourceManager.GetString("FrmCollectionResult_DataFiltering_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_dgBukken {
            get {
                return ResourceManager.GetString("FrmCollectionResult_dgBukken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_dgComment {
            get {
                return ResourceManager.GetString("FrmCollectionResult_dgComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_dgDateTime {
            get {
                return ResourceManager.GetString("FrmCollectionResult_dgDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_dgReq {
            get {
                return ResourceManager.GetString("FrmCollectionResult_dgReq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_Err {
            get {
                return ResourceManager.GetString("FrmCollectionResult_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_FtpCsvFile_Err {
            get {
                return ResourceManager.GetString("FrmCollectionResult_FtpCsvFile_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_GetCsvList_Err {
            get {
                return ResourceManager.GetString("FrmCollectionResult_GetCsvList_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_GetCsvList_Msg {
            get {
                return ResourceManager.GetString("FrmCollectionResult_GetCsvList_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_lblCollectionList {
            get {
                return ResourceManager.GetString("FrmCollectionResult_lblCollectionList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_MakeCsvList_Err {
            get {
                return ResourceManager.GetString("FrmCollectionResult_MakeCsvList_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_MakeMTDX_Err {
            get {
                return ResourceManager.GetString("FrmCollectionResult_MakeMTDX_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_MakeRemove_Err {
            get {
                return ResourceManager.GetString("FrmCollectionResult_MakeRemove_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_RemoveList_Err {
            get {
                return ResourceManager.GetString("FrmCollectionResult_RemoveList_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_RemoveList_Msg {
            get {
                return ResourceManager.GetString("FrmCollectionResult_RemoveList_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_ResponseCsvList_Err {
            get {
                return ResourceManager.GetString("FrmCollectionResult_ResponseCsvList_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_ResponseRemove_Err {
            get {
                return ResourceManager.GetString("FrmCollectionResult_ResponseRemove_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmCollectionResult_Title {
            get {
                return ResourceManager.GetString("FrmCollectionResult_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDataCollectStatus_btnDetail {
            get {
                return ResourceManager.GetString("FrmDataCollectStatus_btnDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDataCollectStatus_btnOK {
            get {
                return ResourceManager.GetString("FrmDataCollectStatus_btnOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDataCollectStatus_lblExec {
            get {
                return ResourceManager.GetString("FrmDataCollectStatus_lblExec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDataCollectStatus_lblNG {
            get {
                return ResourceManager.GetString("FrmDataCollectStatus_lblNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDataCollectStatus_lblOK {
            get {
                return ResourceManager.GetString("FrmDataCollectStatus_lblOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDataCollectStatus_MakeDataCollection_Err {
            get {
                return ResourceManager.GetString("FrmDataCollectStatus_MakeDataCollection_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDataCollectStatus_ResponseDataCollection_Err {
            get {
                return ResourceManager.GetString("FrmDataCollectStatus_ResponseDataCollection_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDataCollectStatus_SetCollectionCondition_Err {
            get {
                return ResourceManager.GetString("FrmDataCollectStatus_SetCollectionCondition_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDataCollectStatus_SetCollectionCondition_Msg {
            get {
                return ResourceManager.GetString("FrmDataCollectStatus_SetCollectionCondition_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDataCollectStatus_Title {
            get {
                return ResourceManager.GetString("FrmDataCollectStatus_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDetail_btnClose {
            get {
                return ResourceManager.GetString("FrmDetail_btnClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDetail_lblBeginTitle {
            get {
                return ResourceManager.GetString("FrmDetail_lblBeginTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDetail_lblBukkenTitle {
            get {
                return ResourceManager.GetString("FrmDetail_lblBukkenTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDetail_lblCommentTitle {
            get {
                return ResourceManager.GetString("FrmDetail_lblCommentTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDetail_lblFinTitle {
            get {
                return ResourceManager.GetString("FrmDetail_lblFinTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDetail_lblReqTitle {
            get {
                return ResourceManager.GetString("FrmDetail_lblReqTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDetail_Title {
            get {
                return ResourceManager.GetString("FrmDetail_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDriveCondition_btnCancel {
            get {
                return ResourceManager.GetString("FrmDriveCondition_btnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDriveCondition_btnCollect {
            get {
                return ResourceManager.GetString("FrmDriveCondition_btnCollect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDriveCondition_btnDetail {
            get {
                return ResourceManager.GetString("FrmDriveCondition_btnDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDriveCondition_btnStop {
            get {
                return ResourceManager.GetString("FrmDriveCondition_btnStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDriveCondition_Err_Detail {
            get {
                return ResourceManager.GetString("FrmDriveCondition_Err_Detail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDriveCondition_Err_Stop {
            get {
                return ResourceManager.GetString("FrmDriveCondition_Err_Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDriveCondition_lblDriveCondition {
            get {
                return ResourceManager.GetString("FrmDriveCondition_lblDriveCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmDriveCondition_Title {
            get {
                return ResourceManager.GetString("FrmDriveCondition_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmExecCollectStatus_lblText1 {
            get {
                return ResourceManager.GetString("FrmExecCollectStatus_lblText1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmExecCollectStatus_lblText2 {
            get {
                return ResourceManager.GetString("FrmExecCollectStatus_lblText2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmExecCollectStatus_lblText3 {
            get {
                return ResourceManager.GetString("FrmExecCollectStatus_lblText3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmExecCollectStatus_Title {
            get {
                return ResourceManager.GetString("FrmExecCollectStatus_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmInputIpAddr_btnCancel {
            get {
                return ResourceManager.GetString("FrmInputIpAddr_btnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmInputIpAddr_btnOk {
            get {
                return ResourceManager.GetString("FrmInputIpAddr_btnOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmInputIpAddr_CheckConnect_Err {
            get {
                return ResourceManager.GetString("FrmInputIpAddr_CheckConnect_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmInputIpAddr_CheckConnect_Err_Connect {
            get {
                return ResourceManager.GetString("FrmInputIpAddr_CheckConnect_Err_Connect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmInputIpAddr_CheckInput_Err {
            get {
                return ResourceManager.GetString("FrmInputIpAddr_CheckInput_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmInputIpAddr_CheckInput_Err_Input {
            get {
                return ResourceManager.GetString("FrmInputIpAddr_CheckInput_Err_Input", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmInputIpAddr_CheckInput_Err_NoInput {
            get {
                return ResourceManager.GetString("FrmInputIpAddr_CheckInput_Err_NoInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmInputIpAddr_lblIpAddr {
            get {
                return ResourceManager.GetString("FrmInputIpAddr_lblIpAddr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmInputIpAddr_Title {
            get {
                return ResourceManager.GetString("FrmInputIpAddr_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_btnCancel {
            get {
                return ResourceManager.GetString("FrmMonitorInput_btnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_btnSetTime {
            get {
                return ResourceManager.GetString("FrmMonitorInput_btnSetTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_btnStart {
            get {
                return ResourceManager.GetString("FrmMonitorInput_btnStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkBeginInput_Err {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkBeginInput_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkBeginInput_Err_Date {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkBeginInput_Err_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkBeginInput_Err_Input {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkBeginInput_Err_Input", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkBeginInput_Err_Time {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkBeginInput_Err_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkBukkenInput_Err {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkBukkenInput_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkBukkenInput_Err_Input {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkBukkenInput_Err_Input", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkBukkenInput_Err_Length {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkBukkenInput_Err_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkBukkenInput_Err_NoInput {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkBukkenInput_Err_NoInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkCommentInput_Err {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkCommentInput_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkCommentInput_Err_Input {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkCommentInput_Err_Input", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkCommentInput_Err_Length {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkCommentInput_Err_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkDate_Err {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkDate_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkFinInput_Err {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkFinInput_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkFinInput_Err_Begin {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkFinInput_Err_Begin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkFinInput_Err_Date {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkFinInput_Err_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkFinInput_Err_Input {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkFinInput_Err_Input", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_checkFinInput_Err_Time {
            get {
                return ResourceManager.GetString("FrmMonitorInput_checkFinInput_Err_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_Day {
            get {
                return ResourceManager.GetString("FrmMonitorInput_Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_Err_FinMonth {
            get {
                return ResourceManager.GetString("FrmMonitorInput_Err_FinMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_Err_FinYear {
            get {
                return ResourceManager.GetString("FrmMonitorInput_Err_FinYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_Err_StartMonth {
            get {
                return ResourceManager.GetString("FrmMonitorInput_Err_StartMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_Err_StartYear {
            get {
                return ResourceManager.GetString("FrmMonitorInput_Err_StartYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_gbCollectableTime {
            get {
                return ResourceManager.GetString("FrmMonitorInput_gbCollectableTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_gbMonitorInfo {
            get {
                return ResourceManager.GetString("FrmMonitorInput_gbMonitorInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_gbSchedule {
            get {
                return ResourceManager.GetString("FrmMonitorInput_gbSchedule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_gbSetTime {
            get {
                return ResourceManager.GetString("FrmMonitorInput_gbSetTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_Hour {
            get {
                return ResourceManager.GetString("FrmMonitorInput_Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_lblBeginTime {
            get {
                return ResourceManager.GetString("FrmMonitorInput_lblBeginTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_lblBukken {
            get {
                return ResourceManager.GetString("FrmMonitorInput_lblBukken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_lblCollectableTime {
            get {
                return ResourceManager.GetString("FrmMonitorInput_lblCollectableTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_lblComment {
            get {
                return ResourceManager.GetString("FrmMonitorInput_lblComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_lblDSTimeTitle {
            get {
                return ResourceManager.GetString("FrmMonitorInput_lblDSTimeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_lblFinTime {
            get {
                return ResourceManager.GetString("FrmMonitorInput_lblFinTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_lblPCTimeTitle {
            get {
                return ResourceManager.GetString("FrmMonitorInput_lblPCTimeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_lblRequestID {
            get {
                return ResourceManager.GetString("FrmMonitorInput_lblRequestID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_MakeSetLoggerTime_Err {
            get {
                return ResourceManager.GetString("FrmMonitorInput_MakeSetLoggerTime_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_Minute {
            get {
                return ResourceManager.GetString("FrmMonitorInput_Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_Month {
            get {
                return ResourceManager.GetString("FrmMonitorInput_Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_ResponseSetLoggerTime_Err {
            get {
                return ResourceManager.GetString("FrmMonitorInput_ResponseSetLoggerTime_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_Second {
            get {
                return ResourceManager.GetString("FrmMonitorInput_Second", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_SetLoggerTime_Err {
            get {
                return ResourceManager.GetString("FrmMonitorInput_SetLoggerTime_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_SetLoggerTime_Msg {
            get {
                return ResourceManager.GetString("FrmMonitorInput_SetLoggerTime_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_SetTimeSuccess {
            get {
                return ResourceManager.GetString("FrmMonitorInput_SetTimeSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_Title {
            get {
                return ResourceManager.GetString("FrmMonitorInput_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmMonitorInput_Year {
            get {
                return ResourceManager.GetString("FrmMonitorInput_Year", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmRemoveConfirm_btnNo {
            get {
                return ResourceManager.GetString("FrmRemoveConfirm_btnNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmRemoveConfirm_btnYes {
            get {
                return ResourceManager.GetString("FrmRemoveConfirm_btnYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmRemoveConfirm_lblConfirm {
            get {
                return ResourceManager.GetString("FrmRemoveConfirm_lblConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmRemoveConfirm_Title {
            get {
                return ResourceManager.GetString("FrmRemoveConfirm_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmSettingSchedule_lblText {
            get {
                return ResourceManager.GetString("FrmSettingSchedule_lblText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmSettingSchedule_Title {
            get {
                return ResourceManager.GetString("FrmSettingSchedule_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmStopConfirm_btnNo {
            get {
                return ResourceManager.GetString("FrmStopConfirm_btnNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmStopConfirm_btnYes {
            get {
                return ResourceManager.GetString("FrmStopConfirm_btnYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmStopConfirm_lblStopConfirm {
            get {
                return ResourceManager.GetString("FrmStopConfirm_lblStopConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmStopConfirm_Title {
            get {
                return ResourceManager.GetString("FrmStopConfirm_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmTestDataStatus_btnOK {
            get {
                return ResourceManager.GetString("FrmTestDataStatus_btnOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmTestDataStatus_ERR {
            get {
                return ResourceManager.GetString("FrmTestDataStatus_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmTestDataStatus_lblExec {
            get {
                return ResourceManager.GetString("FrmTestDataStatus_lblExec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmTestDataStatus_lblNG {
            get {
                return ResourceManager.GetString("FrmTestDataStatus_lblNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmTestDataStatus_lblOK {
            get {
                return ResourceManager.GetString("FrmTestDataStatus_lblOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmTestDataStatus_MakeStartTestData_Err {
            get {
                return ResourceManager.GetString("FrmTestDataStatus_MakeStartTestData_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmTestDataStatus_ResponseStartTestData_Err {
            get {
                return ResourceManager.GetString("FrmTestDataStatus_ResponseStartTestData_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmTestDataStatus_StartTestData_Err {
            get {
                return ResourceManager.GetString("FrmTestDataStatus_StartTestData_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmTestDataStatus_StartTestData_Msg {
            get {
                return ResourceManager.GetString("FrmTestDataStatus_StartTestData_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmTestDataStatus_StopTestData_Err {
            get {
                return ResourceManager.GetString("FrmTestDataStatus_StopTestData_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FrmTestDataStatus_Title {
            get {
                return ResourceManager.GetString("FrmTestDataStatus_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Icon_155 {
            get {
                object obj = ResourceManager.GetObject("Icon_155", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Icon_222 {
            get {
                object obj = ResourceManager.GetObject("Icon_222", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_Code_Ack {
            get {
                return ResourceManager.GetString("MNetCommunication_Code_Ack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_Code_Err {
            get {
                return ResourceManager.GetString("MNetCommunication_Code_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_Code_Normal {
            get {
                return ResourceManager.GetString("MNetCommunication_Code_Normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_Err {
            get {
                return ResourceManager.GetString("MNetCommunication_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_ExecCommunication_Msg {
            get {
                return ResourceManager.GetString("MNetCommunication_ExecCommunication_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_MakeMNet_Err {
            get {
                return ResourceManager.GetString("MNetCommunication_MakeMNet_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_MakeMNet_Err_Length {
            get {
                return ResourceManager.GetString("MNetCommunication_MakeMNet_Err_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_MNetMaxLen {
            get {
                return ResourceManager.GetString("MNetCommunication_MNetMaxLen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_Res_Ack {
            get {
                return ResourceManager.GetString("MNetCommunication_Res_Ack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_Res_Error {
            get {
                return ResourceManager.GetString("MNetCommunication_Res_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_Res_Timeout {
            get {
                return ResourceManager.GetString("MNetCommunication_Res_Timeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_ResponseMNet_Err {
            get {
                return ResourceManager.GetString("MNetCommunication_ResponseMNet_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_ResponseMNetCmd_AckErr {
            get {
                return ResourceManager.GetString("MNetCommunication_ResponseMNetCmd_AckErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_ResponseMNetCmd_DataErr {
            get {
                return ResourceManager.GetString("MNetCommunication_ResponseMNetCmd_DataErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MNetCommunication_ResponseMNetCmd_Timeout {
            get {
                return ResourceManager.GetString("MNetCommunication_ResponseMNetCmd_Timeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SetSequence_MakeMTDXOption_Err {
            get {
                return ResourceManager.GetString("SetSequence_MakeMTDXOption_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SetSequence_MakeSchedule_Err {
            get {
                return ResourceManager.GetString("SetSequence_MakeSchedule_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SetSequence_MakeSequence_Err {
            get {
                return ResourceManager.GetString("SetSequence_MakeSequence_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SetSequence_MakeSequence_Err_Length {
            get {
                return ResourceManager.GetString("SetSequence_MakeSequence_Err_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SetSequence_ResponseMTDXOption_Err {
            get {
                return ResourceManager.GetString("SetSequence_ResponseMTDXOption_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SetSequence_ResponseSequence_Err {
            get {
                return ResourceManager.GetString("SetSequence_ResponseSequence_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SetSequence_SetMonitorCycle_Err {
            get {
                return ResourceManager.GetString("SetSequence_SetMonitorCycle_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SetSequence_SetMonitorCycle_Err_Time {
            get {
                return ResourceManager.GetString("SetSequence_SetMonitorCycle_Err_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SetSequence_SetMTDX_Err {
            get {
                return ResourceManager.GetString("SetSequence_SetMTDX_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SetSequence_SetMTDX_Msg {
            get {
                return ResourceManager.GetString("SetSequence_SetMTDX_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SetSequence_SetSchedule_Err {
            get {
                return ResourceManager.GetString("SetSequence_SetSchedule_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SetSequence_SetSchedule_Msg {
            get {
                return ResourceManager.GetString("SetSequence_SetSchedule_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_ExecMonitorInput_Err {
            get {
                return ResourceManager.GetString("StartDataCollection_ExecMonitorInput_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_GetCollectableTime_Err {
            get {
                return ResourceManager.GetString("StartDataCollection_GetCollectableTime_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_GetLoggerTime_Err {
            get {
                return ResourceManager.GetString("StartDataCollection_GetLoggerTime_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_GetLoggerTime_Msg {
            get {
                return ResourceManager.GetString("StartDataCollection_GetLoggerTime_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_Hour {
            get {
                return ResourceManager.GetString("StartDataCollection_Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_MakeCollectableTime_Err {
            get {
                return ResourceManager.GetString("StartDataCollection_MakeCollectableTime_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_MakeDetail_Err {
            get {
                return ResourceManager.GetString("StartDataCollection_MakeDetail_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_MakeGetLoggerTime_MakeErr {
            get {
                return ResourceManager.GetString("StartDataCollection_MakeGetLoggerTime_MakeErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_Min {
            get {
                return ResourceManager.GetString("StartDataCollection_Min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_ResponseCollectableTime_Err {
            get {
                return ResourceManager.GetString("StartDataCollection_ResponseCollectableTime_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_ResponseCollectableTime_Msg {
            get {
                return ResourceManager.GetString("StartDataCollection_ResponseCollectableTime_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_ResponseDetail_Err {
            get {
                return ResourceManager.GetString("StartDataCollection_ResponseDetail_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_ResponseGetLoggerTime_Err {
            get {
                return ResourceManager.GetString("StartDataCollection_ResponseGetLoggerTime_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_Sec {
            get {
                return ResourceManager.GetString("StartDataCollection_Sec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_SetDetail_Err {
            get {
                return ResourceManager.GetString("StartDataCollection_SetDetail_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StartDataCollection_SetDetail_Msg {
            get {
                return ResourceManager.GetString("StartDataCollection_SetDetail_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StorageInitialize_CheckDrvCondition_Err {
            get {
                return ResourceManager.GetString("StorageInitialize_CheckDrvCondition_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StorageInitialize_CheckDrvCondition_Msg {
            get {
                return ResourceManager.GetString("StorageInitialize_CheckDrvCondition_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StorageInitialize_ExecInitialize_Err {
            get {
                return ResourceManager.GetString("StorageInitialize_ExecInitialize_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StorageInitialize_GetRequestIdList_Err {
            get {
                return ResourceManager.GetString("StorageInitialize_GetRequestIdList_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StorageInitialize_GetVersion_Err {
            get {
                return ResourceManager.GetString("StorageInitialize_GetVersion_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StorageInitialize_GetVersion_Msg {
            get {
                return ResourceManager.GetString("StorageInitialize_GetVersion_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StorageInitialize_MakeDrvCondition_Err {
            get {
                return ResourceManager.GetString("StorageInitialize_MakeDrvCondition_Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StorageInitialize_ResponseDrvCondition_ERR {
            get {
                return ResourceManager.GetString("StorageInitialize_ResponseDrvCondition_ERR", resourceCulture);
            }
        }
    }
}
