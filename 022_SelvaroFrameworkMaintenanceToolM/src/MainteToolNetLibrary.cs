/*
 * Central object of the maintenance library, reached after a signature-key check in the
 * constructor. The constructor builds the database managers, an operation log manager with its
 * logging filter, the default display settings, and the language and option flags. A connection is
 * built in stages. CreateMnetParam (SetMnetParam) turns an OperateMode into a converter, G50 or
 * data-storage parameter; for G50 it first creates the XML manager, may fetch a token over LAN,
 * and checks the controller's system data and firmware. CreateMnet then builds the IMnet
 * connector, Connect opens it and creates the MonitorManager whose command events feed the
 * operation log, and Disconnect hangs up links and clears the connector. Unit attribute queries
 * send the attribute monitor command, retry once, and poll Receive until it stops answering with
 * the waiting code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Selvaro.Framework.CommunicationEngine;
using Selvaro.Framework.CommunicationEngine.G50Xml;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Network;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// メンテナンスツールライブラリのメインクラス
    /// </summary>
    public class MainteToolNetLibrary
    {
        // Values the unit classes start their fields from; the checkout does not give them. Each matches
        // what the same fields start from elsewhere: 999 (UnitAttribute.UnknownCode, the "not read" code
        // display code tests for) and "-" (Constants.NOT_SOFTWAREVERSION).
        internal const int MSPEC_NON = 999;
        internal const int DATA_NONE = 999;
        internal const int SPEC_ERR_UP = 999;
        internal const string Unknown = "-";
        // Address of a drawn part of the refrigerant circuit diagram that is no real unit (RcDiagramLibrary's
        // fan icon); not given by the checkout: -1, the "special device, no address" RcDispUnitInfoModel.Address names.
        internal const int RC_ADDRESS = -1;

        /// <summary>
        /// Unit names and the offline reply marker the unit classes read. The text table is not in the
        /// checkout: names are the letters followed by "系", as the IC and GR classes spell theirs; the
        /// offline marker is "-", which no hex reply frame equals.
        /// </summary>
        internal static class MtNetText
        {
            internal const string Fcu = "FCU系";
            internal const string Fl = "FL系";
            internal const string FreshUnit = "FU系";
            internal const string Lossnay = "FR系";
            internal const string OfflineErrorLog = "-";
        }

        #region メンバ変数
        #region 内部メンバ

        /// <summary> 室内機パラメータ </summary>
        internal UnitInfoManager _unitInfoManager;

        /// <summary> MNET接続用のパラメータ </summary>
        internal MnetTypeParam MnetParam;

        /// <summary> モニタマネージャ </summary>
        internal MonitorManager MonManager;

        /// <summary> XML管理オブジェクト </summary>
        internal IXmlManager XmlMng;

        /// <summary> RASDriverの接続を管理するオブジェクト </summary>
        internal IXmlCommManager XmlCommManager;

        /// <summary> データベース管理 </summary>
        internal DatabaseManager DBManager;

        /// <summary> データベース管理(解析ツール用) </summary>
        internal OpenDatabaseManager OpenDBManager;

        // MNConverter用
        internal IErrorReport ErrorReportIF;
        /// <summary>
        /// Set together with ErrorReportIF by CreateMnet only after a MNConverterParam connection
        /// succeeds; Disconnect calls ModemHangUp on it for modem-connected converters.
        /// </summary>
        internal IModem ModemIF;

        /// <summary> モニタデータ用 </summary>
        internal MonitorTableLoader MonDataFile;
        /// <summary> モニタデータ(開発)用 </summary>
        internal MonitorTableLoader MonDataFileDev;

        /// <summary> 対応機種モデル </summary>
        public ProductBrandModelList ProductBrandModels;

        /// <summary> 環境ファイル(旧形式)管理 </summary>
        public OldFileManager OldFileManager = new OldFileManager();

        /// <summary>運転モード</summary>
        public OperateMode OpeMode;

        /// <summary> 値の表示タイプモデル </summary>
        public ValueDisplayTypeModel ValueDispType;

        /// <summary> 顧客管理情報(40系室内機の管理No表示機能) </summary>
        public CustomerSettingInfoModel CustomerSettingInfo;

        /// <summary>アプリ操作ログ管理</summary>
        public OperationLogManager OperationLogMng;

        /// <summary> MNET接続インスタンス </summary>
        private IMnet _mnetConn;
        /// <summary> G50管理ツールから送られるシステム情報 </summary>
        internal G50SystemDataModel G50SystemData;
        /// <summary> RASDriver用クラス </summary>
        internal CommunicationEngine.Kernel.Network.Ras.Connection RASConnection;


        /// <summary>
        /// Transmit result that means the command was acknowledged; GetUnitAttribute and
        /// GetOutdoorUnitAttribute treat any other value as a failed send.
        /// </summary>
        readonly int ACK_RCV = 1;
        /// <summary>
        /// Receive result that means the answer has not arrived yet; the attribute queries keep
        /// calling Receive while it returns this value, and a negative result counts as failure.
        /// </summary>
        readonly int ANS_WAITING = 99999;
        #endregion

        /// <summary>属性リスト</summary>
        public UnitAttribute[] UnitAttributeInfo
        {
            // Reads through the current manager, so after InitializeUnitInfoManager replaces it,
            // callers get the new manager's array rather than the old one.
            get { return _unitInfoManager.UnitAttributeInfo; }
        }
        /// <summary>室内機パラメータ</summary>
        public UnitInfoManager UnitInfoManager
        {
            get { return this._unitInfoManager; }
        }

        /// <summary>パスワードモードか？</summary>
        public bool IsPasswordMode
        {
            get { return this._isPasswordMode; }
            set
            {
                this._isPasswordMode = value;
            }
        }

        /// <summary>ログインパスワード(データベース保存でなくPC内保存）</summary>
        public string LoginPassword
        {
            get { return this._loginPassword; }
            set { this._loginPassword = value; }
        }


        /// <summary>接続対象のMNET上のアドレス</summary>
        public int CurrentCDAddress
        {
            get { return this._currentCDAddress; }
            set
            {
                this._currentCDAddress = value;
                // The address is also pushed into the connector, so this setter needs _mnetConn to
                // exist (after CreateMnet or SetMnetConnector); the field is volatile because
                // other threads may read it.
                this._mnetConn.CurrentCDAddress = this._currentCDAddress;
            }
        }

        /// <summary>BralefenFolderパス</summary>
        public string BaseDirectory
        {
            get { return this._baseDirectory; }
        }

        /// <summary>DataFileパス</summary>
        public string DataDirectory
        {
            get { return this._dataDirectory; }
        }

        /// <summary>メンテナンスツールの動作モード</summary>
        public MtNetModeKind MtNetMode
        {
            get { return this._mtNetMode; }
        }

        /// <summary>アクセストークン</summary>
        public string SendToken = "";

        /// <summary>アクセストークン所持しているかどうか？</summary>
        public bool HasToken
        {
            get
            {
                // A token counts only when non-null and non-empty; SetMnetParam uses this value to
                // choose HTTPS for a LAN G50 connection.
                return !string.IsNullOrEmpty(SendToken);
            }
        }

        /// <summary>ソフトバージョン注文(ログ採取時に必要）</summary>
        public string AppVersionString
        { get; set; }

        /// <summary>OSバージョン情報(ログ採取時に必要)</summary>
        public string OSVersionString
        { get; set; }

        /// <summary>MNT接続情報情報(ログ採取時に必要)</summary>
        public string BralefenConnectInfoString
        { get; set; }
        #endregion

        #region 公開イベント

        /// <summary>パソコン内の証明書に登録されたアクセストークンを取得する通知イベント</summary>
        public event EventHandler<EventArgs> GetToken;
        #endregion

        #region コンストラクタ/デストラクタ

        /// <summary>
        /// 旧旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別の方を利用すること。
        /// </summary>
        [Obsolete("旧旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別の方を利用すること。")]
        public MainteToolNetLibrary(string key, string dbDirectory, bool isEnglish, bool isDevelop, bool isUS)
            : this(key, dbDirectory, dbDirectory, isEnglish, isDevelop, isUS, false, MtNetModeKind.Normal)
        {
        }

        /// <summary>
        /// 旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別の方を利用すること。
        /// </summary>
        [Obsolete("旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別の方を利用すること。")]
        public MainteToolNetLibrary(string key, string dbBaseDirectory, string dbDataDirectory, bool isEnglish, bool isDevelop, bool isUS)
            : this(key, dbBaseDirectory, dbDataDirectory, isEnglish, isDevelop, isUS, false, MtNetModeKind.Normal)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key">デジタル署名(認証鍵)</param>
        /// <param name="dbBaseDirectory">BralefenFolderのパス</param>
        /// <param name="dbDataDirectory">DataFileのパス</param>
        /// <param name="isEnglish">英語モード</param>
        /// <param name="isDevelop">開発モード</param>
        /// <param name="isUS">海外モード</param>
        /// <param name="isAnalysisToolAuth">解析ツール利用許可</param>
        /// <param name="mtNetMode">メンテナンスツールの動作モード</param>
        public MainteToolNetLibrary(string key, string dbBaseDirectory, string dbDataDirectory, bool isEnglish, bool isDevelop, bool isUS, bool isAnalysisToolAuth, MtNetModeKind mtNetMode = MtNetModeKind.Normal)
        {
            // The same key check guards GetMonitorManagerMaster; a caller without the right key
            // gets an object with nothing built.
            SKManager sk = new SKManager();
            if (!sk.AuthorizeSignature(SKType.MainteToolNetLibraryCreate, key))
            {
                // On a failed check every manager stays null and _isInvaridStatus stays at its
                // initial true, so InitializeUnitInfoManager will refuse to run.
                return;
            }

            this._mtNetMode = mtNetMode;
            // Cleared only after the key check passes; InitializeUnitInfoManager tests this flag.
            this._isInvaridStatus = false;


            this._unitInfoManager = new UnitInfoManager(this);
            this._baseDirectory = dbBaseDirectory;
            this._dataDirectory = dbDataDirectory;

            //DB Manager
            string lockKey = CommonDefineData.BralefenLockKey + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            // The key is a fixed prefix plus a 17-digit timestamp down to milliseconds, so
            // instances created in different milliseconds get different keys; the same key is
            // handed to OpenDatabaseManager below.
            DBManager = new DatabaseManager(_baseDirectory, _dataDirectory, lockKey);

            //Open Analysis Tool
            if (isAnalysisToolAuth)
            {
                // OpenDBManager stays null unless analysis-tool use is allowed, so callers must
                // check it before use.
                OpenDBManager = new OpenDatabaseManager(_baseDirectory, _dataDirectory, lockKey);
            }
            //Log Manager
            string[] sendCommandList = new List<string>(OperationLogManager.OperationSendCommands) { MnetSendCommands.CoolSet, MnetSendCommands.HeatSet }.ToArray();
            // The logged command list is OperationLogManager's own list plus the cool and heat set
            // commands; the lambda decides, per unit, request and responses, whether an entry is
            // written.
            OperationLogMng = new OperationLogManager(DBManager, sendCommandList, (unit, request, responses) =>
            {
                // A limited-set request is logged only for units whose attribute code is 132 or
                // 166; for every other unit it is dropped.
                if (request.StartsWith(MnetSendCommands.UnitLimitedSet) && unit.AttributeCode != 132 && unit.AttributeCode != 166)
                {
                    return false;
                }
                // All() is true for an empty response array too, so a request with no non-empty
                // reply is dropped unless it begins with one of OperationLogManager's own send
                // commands; the two added set commands alone do not pass this test.
                if (responses.All(string.IsNullOrEmpty) && !OperationLogManager.OperationSendCommands.Any(request.StartsWith))
                {
                    return false;
                }
                return true;
            });

            //表示タイプモデルオブジェクト作成(仮)
            ValueDispType = new ValueDisplayTypeModel(ValueDisplayTypeModel.TempDisplayType.Celius,
                                                      ValueDisplayTypeModel.PressureDisplayType.KgfPerCm2,
                                                      ValueDisplayTypeModel.CapacityDisplayType.CapacityCode,
                                                      ValueDisplayTypeModel.ProductBrandDisplayType.MelvirixElectric);
            // The brand model list starts from the default brand; SetValueDispTypeModel reloads it
            // when the display type changes.
            ProductBrandModels = ProductBrandModelList.LoadFromFile(ValueDisplayTypeModel.ProductBrandDisplayType.MelvirixElectric);
            // These flags are stored through English and Options rather than on this instance;
            // CreateMonitorDataFileLoader and GetUnitAttribute read them back from there.
            English.SetIsEnglish(isEnglish);
            Options.SetIsDevelop(isDevelop);
            Options.SetIsUS(isUS);
            Options.SetIsAnalysisToolAuth(isAnalysisToolAuth);

            // Captured on the constructing thread and passed later to MonitorManager and
            // XmlManager, so it reflects the UI culture at the moment the library was created.
            this.MainThreadCulture = Thread.CurrentThread.CurrentUICulture;

            this._isPasswordMode = false;

            // アプリケーションパスを設定
            BralefenCommon.SetApplicationPath(System.IO.Path.GetDirectoryName(Application.ExecutablePath));

            // Initialised with the same language flag passed to English above.
            FunctionManager.Initialize(isEnglish);
        }

        #endregion

        /// <summary>
        /// メインデータベースの存在確認
        /// </summary>
        /// <param name="sourceDirectory">DataFileのパス</param>
        public static bool MainDbExists(string sourceDirectory)
        {
            // Static, so it can be called before any instance exists, e.g. to decide whether the
            // database folders are ready.
            return DatabaseManager.MainDbExists(sourceDirectory);
        }

        /// <summary>
        /// DiB1行一括取得ダイアログの起動可能判定
        /// </summary>
        /// <returns>起動可能判定結果</returns>
        public bool CanCopySDFFile()
        {
            // Uses DBManager, which is null when the constructor's key check failed.
            return DBManager.MonitorInfo.CanCopySDFFile(this._dataDirectory);
        }

        #region モニタ初期定義書処理

        /// <summary>
        /// モニタデータファイル抽出処理(初期設定2用)
        /// </summary>
        public static void ExtractTables()
        {
            MonitorTableExtractor tableExtractor = new MonitorTableExtractor();
            RefCircuitFilesExtractor refCircuitFilesExtractor = new RefCircuitFilesExtractor();

            tableExtractor.Extract();

            // The reference-circuit destination is emptied before extraction so no files from an
            // earlier extraction remain; the monitor tables are extracted without such a clear.
            refCircuitFilesExtractor.ClearDestinationDirectory();
            refCircuitFilesExtractor.Extract();
        }

        /// <summary>モニタデータファイルローダーの作成</summary>
        public void CreateMonitorDataFileLoader()
        {
            MonDataFile = new MonitorTableLoader(English.IsEnglish, Options.IsDevelop, Options.IsUS);
            MonDataFile.LoadTableFile();

            // The second loader always uses development mode, whatever Options.IsDevelop says, so
            // development-only monitor items are available next to the normal set.
            MonDataFileDev = new MonitorTableLoader(English.IsEnglish, true, Options.IsUS);
            MonDataFileDev.LoadTableFile();
        }

        #endregion

        #region Mnetオブジェクト作成処理

        /// <summary>MNET接続オブジェクトの作成</summary>
        /// <param name="mnetParam">MNET接続用のパラメータ</param>
        /// <returns>成否</returns>
        public bool CreateMnet(ref MnetTypeParam mnetParam)
        {
            //データベース制御（MNConverter と G50ファミリー以外では使用不可）
            IMnetMNStorage dbMNStorage;
            IMnetMailStorage dbMailStorage;
            DummyDbManager dummyDb = new DummyDbManager();
            // Without a database manager, or while it is in setting-directory mode, the kernel
            // gets a DummyDbManager for both storage roles.
            if (DBManager != null && !DBManager.IsSettingDirectory)
            {
                dbMNStorage = DBManager;
                dbMailStorage = DBManager;
            }
            else
            {
                dbMNStorage = dummyDb;
                dbMailStorage = dummyDb;
            }

            string tempDir = "";
            // GetType() is compared exactly, so a subclass of one of these parameter types matches
            // none of the branches and gets an empty temp directory.
            if (mnetParam.GetType() == typeof(MNConverterParam))
            {
                // Each connection type gets its own prefix plus a millisecond timestamp as the
                // kernel's temp directory name.
                tempDir = CommonDefineData.MNConvertLockKey + DateTime.Now.ToString("yyyyMMddHHmmssfff");

                //MNConverterパラメータの作成
                ((MNConverterParam)mnetParam).MnetMNStorage = dbMNStorage;
            }
            else if (mnetParam.GetType() == typeof(G50FamilyParam))
            {
                tempDir = CommonDefineData.G50LockKey + DateTime.Now.ToString("yyyyMMddHHmmssfff");

                //G50ファミリパラメータの作成
                ((G50FamilyParam)mnetParam).MnetMailStorage = dbMailStorage;
            }
            else if (mnetParam.GetType() == typeof(DataStorageParam))
            {
                // Data-storage parameters get only a temp directory; no database storage is
                // attached to them.
                tempDir = CommonDefineData.USBLockKey + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            }
            else if (mnetParam.GetType() == typeof(OfflineParam))
            {
                //使用不要。
                return true;
            }
            // A null result means the kernel could not create the connector; the method then falls
            // through to return false.
            _mnetConn = CommunicationEngineKernel.CreateMnet(ref mnetParam, tempDir);

            // On success the parameter is stored in MnetParam, and the converter or G50 objects it
            // carries are copied into this instance.
            if (mnetParam.GetType() != typeof(OfflineParam) && _mnetConn != null)
            {
                //通信成功の場合
                this.MnetParam = mnetParam;

                //ツールの動作モードにより、保存する情報を変更
                if (mnetParam.GetType() == typeof(MNConverterParam))
                {
                    MNConverterParam param = (MNConverterParam)mnetParam;
                    ModemIF = param.ModemIF;
                    ErrorReportIF = param.ErrorReportIF;
                    // OpeMode must already be set through SetOperateMode, or this line throws.
                    this.OpeMode.MnConverterInfo.MNType = param.MNMode;
                }
                else if (mnetParam.GetType() == typeof(G50FamilyParam))
                {
                    G50FamilyParam param = (G50FamilyParam)mnetParam;
                    XmlCommManager = param.XmlCommManager;

                    // XmlMng must already exist; SetMnetParam calls CreateXmlMng before it reaches
                    // CreateMnet for a G50.
                    this.XmlMng.SetXmlCommManager(param.XmlCommManager);
                }
                return true;
            }
            else if (mnetParam.GetType() == typeof(OfflineParam))
            {
                //使用不要。
                return true;
            }
            // Connector creation failed; MnetParam and the interface fields keep their earlier
            // values.
            return false;
        }

        /// <summary>モニタ取得・送信を管理するクラスの作成</summary>
        /// <param name="mnetConn">MNET接続オブジェクト</param>
        /// <param name="xmlMng">XML管理オブジェクト</param>
        /// <param name="conType">接続先種別</param>
        public void CreateMonitorManager(IMnet mnetConn, IXmlManager xmlMng, OperateMode.ConnectDeviceType conType)
        {
            // Each call builds a new monitor manager, so Connect called twice replaces the
            // previous one.
            this.MonManager = new MonitorManager(mnetConn, xmlMng, conType, this.MainThreadCulture);
            // Every received command is forwarded to the operation log through
            // MonManager_OnCommandReceived.
            this.MonManager.OnCommandReceived += new MonitorManagerReceiveHandler(MonManager_OnCommandReceived);
        }

        /// <summary>XML制御オブジェクトの作成</summary>
        /// <param name="g50Param">G50接続パラメータ</param>
        public void CreateXmlMng(G50FamilyParam g50Param)
        {
            this.XmlMng = new XmlManager(g50Param, this.MainThreadCulture);
        }

        /// <summary>G50接続情報オブジェクトの作成</summary>
        /// <param name="g50Version">G50機種情報</param>
        public void CreateG50Base(float g50Version)
        {
            // Passes the version on to the XML manager; SetMnetParam calls it with the version
            // read from the controller's system data.
            this.XmlMng.CreateG50Base(g50Version);
        }

        /// <summary>MNET接続オブジェクト作成に必要なパラメータの作成</summary>
        /// <param name="opeMode">運転モード</param>
        /// <param name="edition">接続時の操作に" U"を含んだ場合はU機能の操作</param>
        /// <param name="message">作成結果を通知</param>
        /// <returns>パラメータ作成結果</returns>
        public int CreateMnetParam(OperateMode opeMode, string edition, out string message)
        {
            // Returns 0 on success, 1 when the G50 firmware is too old and 2 when its pseudo-MNET
            // function is disabled; message holds the text to show for the error codes.
            return this.SetMnetParam(opeMode, edition, out message);
        }
        #endregion

        #region 各クラスオブジェクトの取得

        /// <summary>モニタ取得・送信を管理するクラスの取得</summary>
        /// <returns>モニタ取得・送信を管理するクラス</returns>
        public IMonitorManager GetMonitorManager()
        {
            return this.MonManager;
        }

        /// <summary>モニタ取得・送信を管理するクラスの参照</summary>
        /// <param name="key">デジタル署名(認証鍵)</param>
        /// <returns>モニタ取得・送信を管理するクラス</returns>
        public MonitorManager GetMonitorManagerMaster(string key)
        {
            // Unlike GetMonitorManager, the concrete class is handed out only to a caller holding
            // the signature key; others get null.
            SKManager sk = new SKManager();
            if (!sk.AuthorizeSignature(SKType.MainteToolNetLibraryCreate, key))
            {
                return null;
            }
            return this.MonManager;
        }

        /// <summary>XML制御オブジェクトの取得</summary>
        /// <returns>XML制御オブジェクト</returns>
        public IXmlManager GetXmlManager()
        {
            return this.XmlMng;
        }
        #endregion

        #region その他職名取得

        /// <summary>属性種別から属性従事名を取得</summary>
        /// <param name="attributeCode">属性種別番号</param>
        /// <returns>属性従事名</returns>
        public string GetAttributeName(int attributeCode)
        {
            string attributeName = "";

            AttributeCodes code = (AttributeCodes)attributeCode;

            // A WH name comes from a temporary UnitAttributeWH built at address 0; other codes use
            // the enum member name, and a code with no named member comes back as its decimal
            // digits.
            if (code == AttributeCodes.WH)
            {
                attributeName = new UnitAttributeWH(0, this).AttributeName;
            }
            else if (code != AttributeCodes.NONE_UNIT)
            {
                attributeName = code.ToString();
            }
            return attributeName;
        }

        /// <summary>自身のMNETアドレスを取得</summary>
        /// <returns>自分MNETアドレス</returns>
        public int GetSelfMnetAddress()
        {
            // -1 stands for "no connector"; otherwise the address comes from the connector.
            if (this._mnetConn == null) return -1;

            return this._mnetConn.SelfMnetAddress;
        }

        #endregion

        #region 外部オブジェクトの登録

        /// <summary>MNETConnectorオブジェクトの登録</summary>
        /// <param name="mnetConn">MNET接続用オブジェクト</param>
        public void SetMnetConnector(IMnet mnetConn)
        {
            this._mnetConn = mnetConn;
        }

        /// <summary>他アプリケーションで取得されているG50XMLオブジェクトに接続する</summary>
        /// <param name="xmlCommManager">他アプリケーションで取得されているG50XMLオブジェクト </param>
        public void SetXmlCommManager(IXmlCommManager xmlCommManager)
        {
            XmlCommManager = xmlCommManager;
        }

        /// <summary>運転モードの登録</summary>
        /// <param name="opeMode">運転モード</param>
        public void SetOperateMode(OperateMode opeMode)
        {
            OpeMode = opeMode;
        }

        /// <summary>値の表示タイプモデル更新(変更時と初回時)</summary>
        /// <param name="currentType">現在の値データ単位</param>
        public void SetValueDispTypeModel(ValueDisplayTypeModel currentType)
        {
            this.ValueDispType = currentType;
            // The unit settings changed, so both temperature search tables are re-initialised
            // before the brand list is reloaded for the newly chosen brand type.
            SearchFTempMethod.Init_TempTable();
            SearchTempMethodHW.Init_TempTable();
            this.ProductBrandModels = ProductBrandModelList.LoadFromFile(currentType.ProductBrandDispType);
        }

        /// <summary>
        /// 顧客管理情報保存(40系室内機の管理No表示機能)
        /// </summary>
        /// <param name="custmerInfo">顧客管理情報</param>
        public void SetValueDispTypeModel(CustomerSettingInfoModel custmerInfo)
        {
            this.CustomerSettingInfo = custmerInfo;
        }
        #endregion

        #region 初期化関係

        /// <summary>各室内機のモニタアドレスからUnitInfo情報取得</summary>
        public void SetUnitInfoMonitorResponse()
        {
            // Registers an ACK reply for the attribute monitor command under address -1 with the
            // monitor manager, which must already exist (after Connect).
            MonManager.AddResponse(-1, MnetRecieveCommands.UnitAtrMon, new string[] { MnetRecieveCommands.ACK });
        }

        /// <summary>室内機情報の初期化</summary>
        public void InitializeUnitInfoManager()
        {
            // Does nothing when the constructor's key check failed; otherwise replaces the
            // manager, dropping all unit information gathered so far.
            if (this._isInvaridStatus) return;
            this._unitInfoManager = new UnitInfoManager(this);
        }

        #endregion

        #region 共通処理

        /// <summary>MNETもしくはG50に接続する</summary>
        public void Connect()
        {
            if (this._mnetConn != null)
            {
                this._mnetConn.Connect();
                // The monitor manager is created only after the connector's Connect returns, using
                // OpeMode's device type, so OpeMode must be set first.
                this.CreateMonitorManager(this._mnetConn, this.XmlMng, this.OpeMode.ConnectDevice);
            }
            else
            {
                // Reached when neither CreateMnet nor SetMnetConnector has supplied a connector,
                // including after Disconnect.
                throw new MnetException("接続情報が登録されていません。");
            }
        }

        /// <summary>MNETもしくはG50を初期化する</summary>
        public void Initialize()
        {
            if (_mnetConn != null)
                _mnetConn.InitializeDevice();
        }

        /// <summary>接続中のMNETもしくはG50を切断する</summary>
        public void Disconnect()
        {
            // The authentication timer of the XML manager is stopped first, if one was created.
            IXmlManager xmlMng = this.GetXmlManager();
            if (xmlMng != null)
            {
                xmlMng.DisposeAuthTimer();
            }

            // The modem is hung up only for a converter reached through its modem; ModemIF is set by
            // CreateMnet for converter connections.
            if (OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.MnConverter && OpeMode.MnConverterInfo.ConnectType == MNConverterConnect.modem)
            {
                ModemIF.ModemHangUp();
            }

            if (this.MonManager != null)
            {
                this.MonManager.Close();
            }

            // The dial-up link is dropped only for G50 over a dial-up network with a RAS connection
            // present, waiting up to 1000 for the hang-up.
            if (this.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50 &&
                this.OpeMode.G50Info.G50Connect == G50ConnectMode.DialupNetwork && RASConnection != null)
            {
                RASConnection.HangUp(1000);
            }
            // Clearing the connector means a later Connect throws until a new connector is created
            // or set.
            this._mnetConn = null;
        }

        /// <summary>MNETConnectorオブジェクトに通知オブジェクトを設定する</summary>
        /// <param name="handler">受信データ通知用ハンドラ</param>
        public void SetNotifyRequest(MNConverterRequestHandler handler)
        {
            if (this._mnetConn != null)
            {
                this._mnetConn.SetNotifyRequest(handler);
            }
        }

        /// <summary>MNETConnectorオブジェクトの通知オブジェクトを解除する</summary>
        /// <param name="handler">受信データ通知用ハンドラ</param>
        public void RemoveNotifyRequest(MNConverterRequestHandler handler)
        {
            if (this._mnetConn != null)
            {
                this._mnetConn.RemoveNotifyRequest(handler);
            }
        }

        /// <summary>室外機以外の機器の属性種別、機種コード、機種仕向けコード取得    ※互換性維持</summary>
        /// <param name="address">MNETアドレス</param>
        /// <param name="attributeCode">属性種別</param>
        /// <param name="kisyuCode">機種コード</param>
        /// <param name="factoryPlaceCode">機種仕向けコード</param>
        /// <returns>成否</returns>
        [Obsolete("このメソッドは互換性維持のために残しています。同名の別メソッドを使用してください。")]
        internal bool GetUnitAttribute(int address, out int attributeCode, out int kisyuCode, out int factoryPlaceCode)
        {
            UnitAtrInfo info = new UnitAtrInfo();
            // Forwards to the UnitAtrInfo overload; on failure the three outputs carry whatever a
            // freshly constructed UnitAtrInfo holds.
            bool ret = GetUnitAttribute(address, out info);
            attributeCode = info.AttributeCode;
            kisyuCode = info.KisyuCode;
            factoryPlaceCode = info.FactoryPlaceCode;
            return ret;

        }

        /// <summary>室外機以外の機器の属性種別、機種コード、機種仕向けコード取得</summary>
        /// <param name="address">MNETアドレス</param>
        /// <param name="info">属性種別、機種コード、機種仕向けコード情報</param>
        /// <returns>成否</returns>
        internal bool GetUnitAttribute(int address, out UnitAtrInfo info)
        {
            info = new UnitAtrInfo();
            // The && short-circuits: the second Transmit runs only when the first is not
            // acknowledged, giving exactly one retry before failing.
            if (this.MonManager.Transmit(MnetSendCommands.UnitAtrMon, address, false) != ACK_RCV && this.MonManager.Transmit(MnetSendCommands.UnitAtrMon, address, false) != ACK_RCV)
            {
                return false;
            }

            string recv;
            int result;
            do
            {
                // Polls the same address until the reply is no longer pending.
                result = this.MonManager.Receive(address, out recv);
            } while (result == ANS_WAITING);
            // A negative result is a receive failure; info stays as the freshly constructed
            // default.
            if (result < 0)
            {
                return false;
            }

            MnetCommandsAnalyzer.UnitAtrMonRes(recv, out info);
            // The receive buffer for the address is cleared after parsing, so a later query at
            // this address does not read the old reply.
            this.MonManager.ClearRxBuffer(address);

            // When development units are disabled, an attribute code of 180 is reported as no
            // unit, with info reset to defaults.
            if (info.AttributeCode == 180 && !Options.IsDUEnable)
            {
                info = new UnitAtrInfo();
                return false;
            }
            return true;
        }

        /// <summary>室外機の属性種別、機種コード、機種仕向けコード取得</summary>
        /// <param name="address">MNETアドレス</param>
        /// <param name="attributeCode">属性種別</param>
        /// <param name="kisyuCode">機種コード</param>
        /// <param name="factoryPlaceCode">機種仕向けコード</param>
        /// <returns>成否</returns>
        internal bool GetOutdoorUnitAttribute(int address, out int attributeCode, out int kisyuCode, out int factoryPlaceCode)
        {
            bool retValue = false;
            int attribute, kisyu, factory;

            // The unit address is prefixed to the command text, e.g. address 51 gives "51"
            // followed by the attribute command, and the whole string goes to the current
            // controller address.
            string sendCmd = string.Format("{0}{1}", address, MnetSendCommands.UnitAtrMon);

            // Sent to CurrentCDAddress with the extra flag set, unlike the indoor query that sends
            // to the unit address itself; one retry follows a missing acknowledgement.
            int resultCode = this.MonManager.Transmit(sendCmd, this.CurrentCDAddress, false, true);
            if (resultCode != ACK_RCV)
            {
                // リトライ(1回)
                resultCode = this.MonManager.Transmit(sendCmd, this.CurrentCDAddress, false, true);
            }

            if (resultCode == ACK_RCV)
            {
                string recv;
                int result = ANS_WAITING;
                // As in GetUnitAttribute, a negative Receive result counts as failure; otherwise
                // recv is parsed and true is returned.
                do
                {
                    result = this.MonManager.Receive(this.CurrentCDAddress, out recv);
                } while (result == ANS_WAITING);
                if (result < 0)
                {
                    // On a receive failure, or when both sends fail, all three outputs are 999,
                    // the same value the MSPEC_NON, DATA_NONE and SPEC_ERR_UP constants hold.
                    attribute = 999;
                    kisyu = 999;
                    factory = 999;
                    retValue = false;
                }
                else
                {
                    MnetCommandsAnalyzer.UnitAtrVDMonRes(recv, out attribute, out kisyu, out factory);
                    retValue = true;
                }
            }
            else
            {
                attribute = 999;
                kisyu = 999;
                factory = 999;
                retValue = false;
            }

            attributeCode = attribute;
            kisyuCode = kisyu;
            factoryPlaceCode = factory;
            return retValue;
        }

        /// <summary>
        /// G50でトークンを取得できる時true
        /// </summary>
        /// <returns></returns>
        internal bool CanGetToken()
        {
            // Controller numbers below 4 cover types 0 to 3 and -1 for an unknown model;
            // G50SystemData must be set first, because its model is read without a null check.
            if (GetControllerNo(this.G50SystemData.Model) < 4)
            {
                return false;
            }

            // Once the LAN link already uses HTTPS, no further token is requested.
            if (OpeMode.IsG50LanAndHTTPS) return false;
            return true;
        }

        /// <summary>
        /// SMTP問題が存在するコントローラか
        /// </summary>
        /// <returns></returns>
        public bool IsSmtpProblemController()
        {
            if (OpeMode.IsG50LanAndHTTPS) return false;
            if (this.G50SystemData == null) return false;
            int type = GetControllerNo(this.G50SystemData.Model);
            // Only controller numbers 6, 7, 8 and 11 report true; HTTPS LAN links and missing
            // system data report false first.
            if (type == 6 || type == 7 || type == 8 || type == 11)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region プライベート

        private int SetMnetParam(OperateMode opeMode, string edition, out string message)
        {
            int errCode = 0;
            message = "";
            // Cleared first, so it is non-null afterwards only for a G50 whose system data could
            // be read.
            this.G50SystemData = null;

            // In offline mode nothing is created and 0 is returned.
            if (opeMode.OnOffModeInfo == OperateMode.OnOffModeInfomation.OnlineMode)
            {
                if (opeMode.ConnectDevice == OperateMode.ConnectDeviceType.MnConverter)
                {
                    MNConverterParam param = new MNConverterParam();
                    param.Model = opeMode.MnConverterInfo.Model;
                    param.CommPortNo = opeMode.MnConverterInfo.CommPortNo;
                    param.FastConnect = opeMode.MnConverterInfo.FastConnect;
                    param.ConnectType = opeMode.MnConverterInfo.ConnectType;
                    // When USB-serial conversion is active, its COM port replaces the converter's
                    // own port number.
                    param.IsUsbSerialConversion = opeMode.UsbSerialConversionInformation.IsActive;
                    if (param.IsUsbSerialConversion)
                    {
                        param.CommPortNo = opeMode.UsbSerialConversionInformation.ComPortNo;
                    }
                    this.MnetParam = param;
                    this.CreateMnet(ref this.MnetParam);
                }
                else if (opeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
                {
                    G50FamilyParam param = new G50FamilyParam();
                    param.G50Connect = opeMode.G50Info.G50Connect;
                    switch (param.G50Connect)
                    {
                        case G50ConnectMode.LAN:
                            param.G50IPAddress = opeMode.G50Info.G50IPAddress;
                            param.PortNo = opeMode.G50Info.PortNo;
                            // LAN, dial-up and VPN connections ask for an SMTP server; mail
                            // transport sets it to false below.
                            param.IsCreateSMTPServer = true;
                            break;
                        case G50ConnectMode.DialupNetwork:
                            param.G50IPAddress = opeMode.G50Info.G50IPAddress;
                            param.IsCreateSMTPServer = true;
                            break;
                        case G50ConnectMode.XmlByMail:
                            param.SmtpServer = opeMode.G50Info.SmtpServer;
                            //G50はメール送信処理にSubjectは関係しない。SMTP通信時にSubjectが変わると律速になる。
                            param.SmtpSubject = "mailsend";
                            param.SmtpFromName = opeMode.G50Info.SmtpFromName;
                            param.SmtpFromAddress = opeMode.G50Info.SmtpFromAddress;
                            param.SmtpToAddress = opeMode.G50Info.SmtpToAddress;
                            param.PopServer = opeMode.G50Info.PopServer;
                            param.PopUser = opeMode.G50Info.PopUser;
                            param.PopPassword = opeMode.G50Info.PopPassword;
                            param.IntervalSec = opeMode.G50Info.IntervalSec;
                            // In mail mode, XML travels by SMTP and POP using the server and
                            // account settings from the operate mode, with polling every
                            // IntervalSec.
                            param.IsCreateSMTPServer = false;
                            break;
                        case G50ConnectMode.VPN:
                            param.G50IPAddress = opeMode.G50Info.G50IPAddress;
                            param.VPNIPAddress = opeMode.G50Info.VPNIPAddress;
                            param.IsCreateSMTPServer = true;
                            break;
                    }
                    // The XML manager has to exist before the token, the system data and
                    // CreateMnet's SetXmlCommManager call can be used.
                    this.CreateXmlMng(param);
                    IXmlManager xmlManager = this.GetXmlManager();

                    //LAC/Sの設定を判定するためにモード設定を行う前にトークンを取得する。
                    if (param.G50Connect == G50ConnectMode.LAN)
                    {
                        // The handler is attached before the token request, so tokens the XML
                        // manager reports are copied into SendToken and passed on through
                        // GetToken.
                        xmlManager.GetToken += Module1_GetToken;
                        SettingManager settingManager = new SettingManager();
                        SendToken = xmlManager.GetAuthTokenData(settingManager.GetTokenGetSpan());
                        // HTTPS is used exactly when a token was obtained, and the operate mode
                        // records this choice for CanGetToken and IsSmtpProblemController.
                        param.UseHTTPS = HasToken;
                        opeMode.IsG50LanAndHTTPS = HasToken;
                    }
                    this.G50SystemData = xmlManager.GetG50SystemData();
                    // Without system data nothing further can be checked, so the connection
                    // attempt is stopped by an exception rather than an error code.
                    if (this.G50SystemData == null) throw new NotSupportedException("G50のシステム情報を取得できませんでした。顧客ネットワークとの接続が間違っている可能性があります。VPNの証明書が間違っている可能性があります。");
                    // The controller's version string is parsed as a float for the G50 base;
                    // MnetAdrs and Number from the same data go into the parameter next.
                    this.CreateG50Base(float.Parse(this.G50SystemData.Version));
                    param.G50MnetAddress = this.G50SystemData.MnetAdrs;
                    param.G50ProductNumber = this.G50SystemData.Number;

                    // With IsNLC set, the connector is created without the firmware and
                    // function-control checks.
                    if (opeMode.G50Info.IsNLC)
                    {
                        this.MnetParam = param;
                        this.CreateMnet(ref this.MnetParam);
                    }
                    else
                    {
                        double limitVersion;
                        if (IsG50VersionOk(this.G50SystemData.Model, this.G50SystemData.Version, out limitVersion))
                        {
                            G50FunctionControlDataModel functionControlData;
                            // An edition beginning with the gateway function code checks the
                            // gateway function flag; any other edition checks the normal
                            // Ether-MNET flag.
                            if (edition.StartsWith(FunctionCodes.EtherMnetBM系))
                            {
                                functionControlData = xmlManager.GetG50FunctionControlData(G50FunctionControlIndex.MNETGateway);
                            }
                            else
                            {
                                functionControlData = xmlManager.GetG50FunctionControlData(G50FunctionControlIndex.NormalEtherMnet);
                            }

                            // The connector is created only when the controller reports the
                            // selected function as enabled; otherwise code 2 is returned.
                            if (functionControlData.Status == G50FunctionControlStatus.Enable)
                            {
                                this.MnetParam = param;
                                this.CreateMnet(ref this.MnetParam);
                            }
                            else
                            {
                                message = "G50の疑似MNET機能の設定を有効にしてください。";
                                errCode = 2;
                            }
                        }
                        else
                        {
                            message = "G50の疑似MNET機能の設定を有効にしてください。"
                                + string.Format("G50のファームウェアが{0}未満です。", limitVersion)
                                + "※「その他>付帯機能設定>据置式インタフェース機能」メニューよりご使用のG50ファームウェアの更新を行って下さい";
                            // Code 1 means the firmware is below limitVersion, whose value
                            // IsG50VersionOk filled in and the message shows.
                            errCode = 1;
                        }
                    }
                    // Set after the connector is created: true only when the operate mode does not
                    // turn it off and IsNotXmlMnet accepts the model and version.
                    param.CanRecvXmlResponce = false;
                    if (!opeMode.G50Info.IsNoXmlMnet && IsNotXmlMnet(this.G50SystemData.Model, this.G50SystemData.Version))
                    {
                        param.CanRecvXmlResponce = true;
                    }
                    // The current token is copied into the parameter's XML comm manager, if it has
                    // one.
                    if (param.XmlCommManager != null)
                    {
                        param.XmlCommManager.SendToken = this.SendToken;
                    }
                }
                else if (opeMode.ConnectDevice == OperateMode.ConnectDeviceType.DataStorage)
                {
                    DataStorageParam param = new DataStorageParam();
                    this.MnetParam = param;
                    this.CreateMnet(ref this.MnetParam);
                }
            }
            // 0 on success or offline, 1 for old firmware, 2 for a disabled function; exceptions
            // from the G50 steps are not caught here.
            return errCode;
        }


        #region G50バージョンチェック

        private bool IsG50VersionOk(string model, string version, out double limitVersion)
        {
            limitVersion = 0;
            int type = GetControllerNo(model);
            // Val reads the leading number and ignores trailing text, e.g. "2.3a" gives 2.3; text
            // that does not start with a number gives 0 and so fails the minimum-version checks.
            double ver = Microsoft.VisualBasic.Conversion.Val(version);
            switch (type)
            {
                case 0:
                    // Example: a type-0 controller reporting "2.3" gives 2.3 < 2.4, so the result
                    // is false and limitVersion 2.4 is shown in the error message.
                    if (ver >= 2.4)
                    {
                        return true;
                    }
                    else
                    {
                        limitVersion = 2.4;
                        return false;
                    }
                // Type 3 needs at least 1.45; types 1, 2 and 4 to 11 pass at any version.
                case 3:
                    if (ver >= 1.45)
                    {
                        return true;
                    }
                    else
                    {
                        limitVersion = 1.45;
                        return false;
                    }
                case 1:
                case 2:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                    return true;
                default:
                    // Unknown models (controller number -1) never pass, so SetMnetParam reports
                    // error code 1 for them with limitVersion 0.
                    return false;
            }
        }
        #endregion

        #region XML受信可能かのチェック
        /// <summary>
        /// Same model table as IsG50VersionOk, but type 0 needs 2.5 instead of 2.4, so a type-0
        /// controller at 2.4 passes the version check yet gets CanRecvXmlResponce false.
        /// </summary>
        private bool IsNotXmlMnet(string model, string version)
        {
            int type = GetControllerNo(model);
            double ver = Microsoft.VisualBasic.Conversion.Val(version);
            switch (type)
            {
                case 0:
                    if (ver >= 2.5)
                    {
                        return true;
                    }
                    return false;
                case 3:
                    if (ver >= 1.45)
                    {
                        return true;
                    }
                    return false;
                case 1:
                case 2:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                    return true;
                default:
                    return false;
            }
        }
        #endregion

        internal int GetControllerNo(string model)
        {
            int type = -1;
            // The model is trimmed so padded names still match; a null model throws here.
            model = model.Trim();
            // The table is rebuilt on every call, and Dictionary.Add throws if two of the model
            // constants share the same text, so they must all differ.
            Dictionary<string, int> modelType = new Dictionary<string, int>();
            modelType.Add(CommonDefineData.G50, 0);
            modelType.Add(CommonDefineData.G50China, 0);
            modelType.Add(CommonDefineData.G50Taiwan, 0);
            modelType.Add(CommonDefineData.G50Philippines, 0);
            modelType.Add(CommonDefineData.G50EXC1Single, 1);
            modelType.Add(CommonDefineData.G50EXC1SingleChina, 1);
            modelType.Add(CommonDefineData.G50EXC1SingleChina2, 1);
            modelType.Add(CommonDefineData.G50EXC1, 2);
            modelType.Add(CommonDefineData.G50EXC1China, 2);
            modelType.Add(CommonDefineData.G50EXC1ChinaUS, 2);
            modelType.Add(CommonDefineData.G50EXBM, 3);
            modelType.Add(CommonDefineData.G50EXBMChina, 3);
            modelType.Add(CommonDefineData.AE200, 4);
            modelType.Add(CommonDefineData.AE200US, 4);
            modelType.Add(CommonDefineData.AE200China, 4);
            modelType.Add(CommonDefineData.AE200JA, 5);
            modelType.Add(CommonDefineData.PremiumJA, 6);
            modelType.Add(CommonDefineData.PremiumUS, 6);
            modelType.Add(CommonDefineData.PremiumChina, 6);
            modelType.Add(CommonDefineData.G50EXTE100JA, 7);
            modelType.Add(CommonDefineData.G50EXTE100US, 7);
            modelType.Add(CommonDefineData.G50EXTE100ChinaJA, 7);
            modelType.Add(CommonDefineData.GB24J, 8);
            modelType.Add(CommonDefineData.GB24A, 8);
            modelType.Add(CommonDefineData.GB24E, 8);
            modelType.Add(CommonDefineData.EW50JA, 9);
            modelType.Add(CommonDefineData.EW50ChinaJA, 9);
            modelType.Add(CommonDefineData.EW50USJA, 9);
            modelType.Add(CommonDefineData.TC50SelJA, 10);
            modelType.Add(CommonDefineData.TC50SelChinaJA, 10);
            modelType.Add(CommonDefineData.TC50SelUSJA, 10);
            modelType.Add(CommonDefineData.TE200, 11);
            modelType.Add(CommonDefineData.TE200JA, 11);
            modelType.Add(CommonDefineData.TE200AA, 11);
            // Numbers group models: several regional variants map to the same controller number;
            // any model not listed gives -1.
            if (modelType.ContainsKey(model))
            {
                type = modelType[model];
            }
            return type;
        }

        // Other parts of the library call the members above under these names.

        internal int GetControllerPartNumber(string model) => GetControllerNo(model);

        /// <summary>
        /// Pure forwards to the attribute queries and the controller lookup above, so changing
        /// those methods changes the behaviour of all these names.
        /// </summary>
        internal bool GetUnitAtrInfo(int address, out UnitAtrInfo info) => GetUnitAttribute(address, out info);

        // Attribute code, model code and destination code of the unit, under the callers' names.
        internal bool xj(int address, out int attributeCode, out int kisyuCode, out int factoryPlaceCode) => GetUnitAttribute(address, out attributeCode, out kisyuCode, out factoryPlaceCode);

        internal bool GetAttribute(int address, out int attributeCode, out int kisyuCode, out int factoryPlaceCode) => GetUnitAttribute(address, out attributeCode, out kisyuCode, out factoryPlaceCode);

        internal bool GetUnitAttrEx(int address, out int attributeCode, out int kisyuCode, out int factoryPlaceCode) => GetUnitAttribute(address, out attributeCode, out kisyuCode, out factoryPlaceCode);

        // IcOperationStateRestore asks under this name whether a unit answers at an address and
        // compares the first value with an attribute code; OldMeasMcManage asks the same under the
        // second name and reads only the result. Both are the attribute request above.
        internal bool XmlAnalyze(int address, out int attributeCode, out int kisyuCode, out int factoryPlaceCode) => GetUnitAttribute(address, out attributeCode, out kisyuCode, out factoryPlaceCode);

        internal bool GetUnitDetailInformation(int address, out int attributeCode, out int kisyuCode, out int factoryPlaceCode) => GetUnitAttribute(address, out attributeCode, out kisyuCode, out factoryPlaceCode);

        /// <summary>Format of the attribute code in a monitor record (two hex digits, as elsewhere in the library).</summary>
        internal const string MONITOR_RECORD_ATTRIBUTE_FORMAT = "X2";

        /// <summary>Comment mark of the setting tables read through BralefenFile.GetReadLine (a line with it is skipped).</summary>
        internal const string COMMENT_SIGN_RECORD = "'";

        /// <summary>File name of the AHC I/O setting table in the table folder (AHCIOSettingTable); text of the hidden table.</summary>
        internal static string CNA_IO_SETTING_TABLE => tv.CNA_IO_SETTING_TABLE;

        /// <summary>Line-break mark AHCIOSettingTable removes from item names; text of the hidden table.</summary>
        internal static string NL_SIGNAL => tv.NL_SIGNAL;
        #endregion


        #region イベント

        void MonManager_OnCommandReceived(object sender, MonitorManagerEventArg e)
        {
            try
            {
                // The entry is logged under the unit at the event's address; any failure, such as
                // an address outside the attribute array, is swallowed so the monitor manager's
                // event is not interrupted.
                this.OperationLogMng.SetOperationLogCommand(this._unitInfoManager.UnitAttributeInfo[e.Address], e.Request, e.Responses, e.Comment);
            }
            catch (Exception)
            {
            }
        }

        void Module1_GetToken(object sender, EventArgs e)
        {
            string token = ((IXmlManager)sender).SendToken;
            // An empty token from the XML manager never overwrites a token already held.
            if (!token.Equals(""))
            {
                this.SendToken = token;
            }

            // Subscribers receive this library object as sender, not the XML manager that raised
            // the original event.
            if (this.GetToken != null)
            {
                this.GetToken(this, new EventArgs());
            }
        }
        #endregion

        #region メンバ
        /// <summary>初期化エラーフラグ</summary>
        private bool _isInvaridStatus = true;

        /// <summary>メインスレッドのカルチャ情報</summary>
        public CultureInfo MainThreadCulture;

        /// <summary>パスワードモードかどうか</summary>
        private bool _isPasswordMode;

        /// <summary>ログインパスワード(データベースに存在しないPC内格納済み情報)</summary>
        private string _loginPassword;

        /// <summary>現在子機アドレス</summary>
        private volatile int _currentCDAddress;

        /// <summary> BralefenFolderパス </summary>
        private string _baseDirectory = "";

        /// <summary> DataFileパス </summary>
        private string _dataDirectory = "";

        /// <summary>メンテナンスツールの動作モード</summary>
        private MtNetModeKind _mtNetMode;
        #endregion

    }
}
