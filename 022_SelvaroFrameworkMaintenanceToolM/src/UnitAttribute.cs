/*
 * Holds the codes, versions, connection list and monitoring flags of one M-NET unit, and builds
 * the type-name labels shown for it. Values arrive through the Set methods, through FromDB (the
 * reverse of ToDB), and through monitor methods that send commands through the package's
 * MonManager and parse the replies. GetUnitTypeName picks the label source in this order: a type
 * name read from the unit, then a MonitorTableLoader template, then a fixed-width label built here
 * from attribute, kisyu and type codes with ReplaceAt. The object given to SetIndividualMonitor
 * does the per-unit monitoring, SetSearchCompletedStatus records how far it got, and
 * IsIndividualMonitorRequired compares that level with the requested mode. Codes start at 999 to
 * mean not yet read, and the many Is methods at the end are plain tests on those codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.VisualBasic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ユニット情報が保持されているオブジェクトを表します。
    /// </summary>
    public abstract class UnitAttribute : IUnitAttributeBase
    {
        #region 定数

        /// <summary>
        /// MNETコマンド送信結果：応答あり（ACK) を保持します。
        /// </summary>
        private readonly int ACK_RCV = 1;

        /// <summary>
        /// 未取得のコードを表します（各ユニットクラスがコードの初期値に使う 999）。
        /// </summary>
        public const int UnknownCode = 999;

        #endregion 定数

        #region 列挙型

        /// <summary>
        /// ユニットの「内部保持情報ビット」のビットを表します
        /// </summary>
        [Flags]
        public enum InternalBitKind
        {
            /// <summary>
            /// ビット0：ユニットの型名が変更可能となるユニットか判定する為のビット
            /// </summary>
            OverrideTypeName = 0x1,

            /// <summary>
            /// SF15・16Mkのスリムユニットか判定する
            /// </summary>
            UsePacSf16Mk = 0x2,

            /// <summary>
            /// The 2184 model code holds the PCB type code (RMIFileAnalysis sets it); next free bit, chosen.
            /// </summary>
            ON_2184_KISYU_CODE_IS_PCB = 0x4,
        }

        #endregion 列挙型

        #region フィールド

        /// <summary>ユニットのマシンアドレスを保持します</summary>
        protected int _address;

        /// <summary>ユニットの型番を保持します</summary>
        protected int _model;

        /// <summary>ユニットのユニット属性コードを保持します</summary>
        protected int _attributeCode;

        /// <summary>ユニットの機種コードを保持します</summary>
        protected int _kisyuCode;

        /// <summary>ユニットの形式コードを保持します</summary>
        protected int _typeCode;

        /// <summary>ユニットの工場場所コードを保持します</summary>
        protected int _factoryPlaceCode;

        /// <summary>ユニットのソフトウェアバージョンを保持します</summary>
        protected string _softwareVersion;

        /// <summary>ユニットの副基板コードを保持します</summary>
        protected string _subSoftwareVersion;

        /// <summary>ユニットの電源状態を保持します</summary>
        protected ePowerStatus _unitPowerStatus;

        /// <summary>ユニットの接続情報を保持します</summary>
        protected ConnectInfo _connectInfo;

        /// <summary>TM/S2/S3/S4/compactの区別を保持します</summary>
        protected float _monitorCommGeneration;

        /// <summary>spec判定を保持します</summary>
        protected int _mSpec;

        /// <summary>ユニットの副番号を保持します</summary>
        protected string _unitSubNo;

        /// <summary>ユニットの機種名を保持します</summary>
        protected string _unitType;

        /// <summary>ユニットの型名を保持します</summary>
        protected string _unitTypeName;

        /// <summary>ユニットの内部保持情報ビットを保ちます</summary>
        protected int _internalBit;

        /// <summary>ユニット属性監視応答が保持されています</summary>
        protected string _unitAttrRes;

        /// <summary>M-VERSIONが保持されています</summary>
        protected string _mVersion;

        /// <summary>
        /// ユニットに対して一斉監視が可能であるか否かを判定するフラグ
        /// 一斉監視可否判定は、いくつかのコマンドを複数回固体監視することとり、
        /// 固体監視のストレスを軽減することを目的とする。
        /// 固定値が設定されているクラスの場合は、監視対象外
        /// ユニットインスタンスごとに一斉監視可否を分けるクラスは連動させない
        /// </summary>
        protected bool _canLumpMonitor;

        /// <summary>
        /// ユニットが個別識別応答に対応しているか否かを判定するフラグ
        /// </summary>
        protected bool _canIdentificationIndividualResponse;

        /// <summary>個別監視処理を行うオブジェクトを保持します</summary>
        protected IIndividualMonitor _iIndividualMonitor;

        /// <summary>個別監視の完了状態を保持します</summary>
        protected IndividualMonitorStatus _isSearchCompleted;

        /// <summary>ユニット有効/無効情報を保持します</summary>
        protected IUnitEnables _iUnitEnables;

        /// <summary>
        /// MainteToolNetLibraryパッケージプロトコルを保持する
        /// </summary>
        protected MainteToolNetLibrary _mtNetPackage;

        /// <summary>
        /// テーブル情報クラス
        /// </summary>
        private MonitorTableLoader _monTblLoader;

        /// <summary>
        /// "DDB+日時（年月、年月日、年月日時分）”監視コマンド対応ユニットの判定
        /// </summary>
        protected bool _canDateTimeMon;

        /// <summary>エラーステータス表示可能な場合、真</summary>
        protected bool _canErrorStateDisp;

        /// <summary>直近異常履歴監視コマンドが新コマンドの場合、真</summary>
        protected bool _isNewErrHistoryCommand;

        /// <summary>能力１２０、２４０のメモリ増設基板をサポートしている場合、真</summary>
        protected bool _isMemoryExpansion;

        /// <summary>他のユニットがロックオンしているか</summary>
        protected bool _isOtherUnitLockOn;

        /// <summary>水熱源ＩＣユニットの場合、真</summary>
        protected bool _waterRefrigerantIc;

        /// <summary>フロー制御弁を保有している場合、真</summary>
        protected bool _hasFlowControlValve;

        /// <summary>冷却ユニットである場合、真</summary>
        protected bool _hasKimuKohSupport;

        /// <summary>
        /// 型式別で持つデータを格納するクラスのオブジェクト。
        /// 新機種関連はこちらのオブジェクトに持たせるものとする。
        /// </summary>
        private UnitAttrExtendedBase _extendedData;

        /// <summary>プロダクトブランド対応の型名</summary>
        private string _productBrandUnitTypeName;

        /// <summary>ファンクション設定バックアップが実行できるか？</summary>
        private bool? _canFunctionSettingBackUp;

        /// <summary>能力値ごとの型名付加文字列（機種コード138）</summary>
        private readonly Dictionary<int, string> _crcxTypeNoTable = new Dictionary<int, string>
        {
            { 15, "" },
            { 16, (string) tv.gmp() },
            { 26, (string) tv.gmq() },
            { 44, (string) tv.gmr() },
            { 66, "" },
            { 102, "" }
        };

        /// <summary>能力値ごとの型名付加文字列（機種コード141）</summary>
        private readonly Dictionary<int, string> _sMexTypeNoTable = new Dictionary<int, string>
        {
            { 12, "" },
            { 18, "" },
            { 21, "" },
            { 34, "" },
            { 60, "" },
            { 66, "" }
        };

        #endregion フィールド

        #region コンストラクタ

        /// <summary>
        ///     <see cref="UnitAttribute" />オブジェクトの初期化を行います。
        /// </summary>
        public UnitAttribute()
        {
            // The parameterless constructor only sets an empty serial number and sets both
            // identification write states to No. Codes stay 0 here; only the (adr, package)
            // constructor marks them 999 as not yet read.
            SerialNumber = "";
            WriteSts_TypeName = UnitIdFunc_WriteSts.No;
            WriteSts_SerialNumber = UnitIdFunc_WriteSts.No;
        }

        /// <summary>
        ///     <see cref="UnitAttribute" />オブジェクトの初期化を行います。
        /// </summary>
        /// <param name="adr">ユニットアドレス</param>
        /// <param name="mtNetPackage">パッケージ</param>
        public UnitAttribute(int adr, MainteToolNetLibrary mtNetPackage) : this()
        {
            // Address and package are stored first. Every monitoring method below reaches the unit
            // through _mtNetPackage.MonManager, so an object made with the parameterless
            // constructor has no package for them to use.
            _address = adr;
            _mtNetPackage = mtNetPackage;

            // 999 is the same value as UnknownCode. ExistsUnit reads attribute code 999 as no
            // unit, and GetMonDispChar returns an empty label for kisyu 999. These values
            // therefore mark the codes as not read until SetUnitAttributeCode or FromDB overwrites
            // them.
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;

            _connectInfo = new ConnectInfo();
            _monitorCommGeneration = 0.0F;
            // M-spec also starts at 999, which IsUnderM3Unit counts as an M3-or-lower unit and
            // GetUnitKey reduces to 999 & 15 = 7.
            _mSpec = 999;
            // The version and kisyu-name strings start from one shared fixed string, while the
            // type name starts empty. ProductBrandUnitTypeName and GetKisyuLabel treat an empty
            // type name as not read.
            _softwareVersion = (string) tv.dak();
            _subSoftwareVersion = (string) tv.dak();
            _unitType = (string) tv.dak();
            _unitTypeName = "";
        }

        #endregion コンストラクタ

        #region プロパティ

        /// <summary>
        /// Write-only, so a caller can hand in a MonitorTableLoader that is already loaded. When
        /// none was set, GetTableKisyuLabel and GetUnitTypeName each create one from the English,
        /// develop and US options on first use, call LoadTableFile, and keep it.
        /// </summary>
        internal MonitorTableLoader MonTblLoader
        {
            set { _monTblLoader = value; }
        }

        /// <summary>
        /// 型式別で持つデータを格納するクラスのオブジェクトを取得・設定します
        /// 新機種関連はこちらのオブジェクトに持たせるものとする。
        /// </summary>
        public UnitAttrExtendedBase ExtendedData
        {
            get { return _extendedData; }

            set
            {
                // The previous extended-data object is disposed before the new one is stored, so
                // code still holding the old object must not use it after this setter runs.
                // Assigning null just disposes the old object and clears the field.
                if (_extendedData != null)
                {
                    _extendedData.Dispose();
                    _extendedData = null;
                }

                _extendedData = value;
            }
        }

        /// <summary>
        /// モニタテーブル名の取得を行います。
        /// </summary>
        public string TableAttributeName
        {
            get
            {
                // MonitorTableLoader works out the table name from this object's own codes on each
                // read; nothing is cached here.
                return MonitorTableLoader.GetTableAttributeName(this);
            }
        }

        /// <summary>
        ///     ユニット属性名を返します
        /// </summary>
        public abstract string AttributeName { get; }

        /// <summary>
        /// 個別監視が完了しているか判定を行います。（詳細個別監視済み、通常個別監視済みは真。簡易個別監視済みは偽。）
        /// </summary>
        public bool IsSearchCompeleted
        {
            get
            {
                // Simple completion does not count here, unlike IsSearched. A unit that was only
                // simple-monitored reads as not completed, which matches
                // IsIndividualMonitorRequired asking for another run in Normal or Detail mode.
                return _isSearchCompleted == IndividualMonitorStatus.DetailComplete ||
                       _isSearchCompleted == IndividualMonitorStatus.NormalComplete;
            }
        }

        /// <summary>
        /// 個別監視が完了しているか判定を行います。（詳細個別監視済み、通常個別監視済み、簡易個別監視済みは真。）
        /// </summary>
        public bool IsSearched
        {
            get
            {
                // All three completion levels count, so a unit that was only simple-monitored is
                // searched but not IsSearchCompeleted.
                return _isSearchCompleted == IndividualMonitorStatus.DetailComplete ||
                       _isSearchCompleted == IndividualMonitorStatus.NormalComplete ||
                       _isSearchCompleted == IndividualMonitorStatus.SimpleComplete;
            }
        }

        /// <summary>
        /// 個別監視の完了状態を返します。
        /// </summary>
        public IndividualMonitorStatus SearchCompeletedStatus
        {
            get { return _isSearchCompleted; }
        }

        /// <summary>
        ///     MainteToolNetLibraryパッケージを返します
        /// </summary>
        /// <returns><see cref="MainteToolNetLibrary" />オブジェクト</returns>
        public MainteToolNetLibrary MainteToolNetLibrary => _mtNetPackage;

        /// <summary>
        ///     ユニットの存在を保障するかの真偽を返します
        /// </summary>
        /// <returns></returns>
        public bool ExistsUnit => !(AttributeCode == 999);

        /// <summary>
        ///     ユニットのマシンアドレスを返します
        /// </summary>
        public int Address => _address;

        /// <summary>
        ///     ユニットの型番を返します
        /// </summary>
        public int Model => _model;

        /// <summary>
        ///     ユニットのユニット属性コードを返します
        /// </summary>
        public int AttributeCode => _attributeCode;

        /// <summary>
        ///     ユニットの機種コードを返します
        /// </summary>
        public int KisyuCode => _kisyuCode;

        /// <summary>
        /// ユニットの製造番号
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public string SerialNumber { get; set; }

        /// <summary>
        ///     ユニットの形式コードを返します
        /// </summary>
        public int TypeCode => _typeCode;

        /// <summary>
        ///     ユニットの工場場所コードを返します
        /// </summary>
        public int FactoryPlaceCode => _factoryPlaceCode;

        /// <summary>
        ///     ユニットの接続情報を返します
        /// </summary>
        public ConnectInfo ConnectInfo => _connectInfo;

        /// <summary>
        ///     TM/S2/S3/S4/Compactの区別を返します
        /// </summary>
        public float MonitorCommGeneration => _monitorCommGeneration;

        /// <summary>
        ///     spec判定を返します
        /// </summary>
        public int MSpec => _mSpec;

        /// <summary>
        ///     ユニットのソフトウェアバージョンを返します
        /// </summary>
        public string SoftwareVersion => _softwareVersion;

        /// <summary>
        ///     ユニットの副基板コードを返します
        /// </summary>
        public string SubSoftwareVersion => _subSoftwareVersion;

        /// <summary>
        ///     ユニットの副番号を返します
        /// </summary>
        public string SubNo => _unitSubNo;

        /// <summary>
        ///     ユニットの機種名を返します
        /// </summary>
        public string UnitType => _unitType;

        /// <summary>
        ///     ユニットの電量状態を返します
        /// </summary>
        public ePowerStatus UnitPowerStatus => _unitPowerStatus;

        /// <summary>
        ///     ユニットのスペックバージョンを返します
        /// </summary>
        public int SpecVersion { get; protected set; }

        /// <summary>
        ///     ユニットの型名を返します
        /// </summary>
        public string UnitTypeName => _unitTypeName;

        /// <summary>
        ///     プロダクトブランド変換後のユニット型名を返します。
        /// </summary>
        public string ProductBrandUnitTypeName
        {
            get
            {
                // The brand name is resolved in this order. An empty type name gives an empty
                // string. With no brand table, or when unit identification has set
                // WriteSts_TypeName, the raw name is returned. Otherwise a cached result is
                // reused, or one is built once.
                if (string.IsNullOrEmpty(_unitTypeName))
                {
                    return "";
                }

                if (MainteToolNetLibrary.ProductBrandModels.Count == 0)
                {
                    return UnitTypeName;
                }

                // A type name confirmed by unit identification is shown exactly as read from the
                // unit, without brand conversion.
                if (IsOverrideTypeNameByUnitIdentification)
                {
                    return UnitTypeName;
                }

                // SetUnitTypeName clears this cache, so a name stored later is converted again on
                // the next read.
                if (!string.IsNullOrEmpty(_productBrandUnitTypeName))
                {
                    return _productBrandUnitTypeName;
                }

                // The raw name is cached before the lookup, so a name missing from the brand table
                // is kept unchanged and not looked up again. On a hit the mapped name replaces it.
                // Example: with an entry mapping name A to name B, the first read stores and
                // returns B, and later reads return the cached B.
                _productBrandUnitTypeName = _unitTypeName;
                var key = "";
                if (MainteToolNetLibrary.ProductBrandModels.TryGetValue(_unitTypeName, out key))
                {
                    _productBrandUnitTypeName = key;
                }

                return _productBrandUnitTypeName;
            }
        }

        /// <summary>
        ///     ユニットの内部保持情報ビットを返します。 
        ///     先頭から（ビット計算で）指定しています。
        /// </summary>
        public int InternalBit => _internalBit;

        /// <summary>
        ///     ユニットの型名が変更可能となるユニットかを判定する
        /// </summary>
        /// <returns>上記に該当する場合はTrue</returns>
        public bool IsOverrideTypeName => (_internalBit & (int)InternalBitKind.OverrideTypeName) == (int)InternalBitKind.OverrideTypeName;

        /// <summary>
        ///     P-ac-SF15mk・P-ac-SF16mkかを判定する
        /// </summary>
        /// <returns></returns>
        public bool IsUsePacSf16Mk =>
            (_internalBit & (int)InternalBitKind.UsePacSf16Mk) == (int)InternalBitKind.UsePacSf16Mk;

        /// <summary>
        ///     ユニット型名確定結果により、表示形式を変える場合にTrue
        /// </summary>
        /// <returns></returns>
        public bool IsOverrideTypeNameByUnitIdentification =>
            WriteSts_TypeName != UnitIdFunc_WriteSts.No;

        /// <summary>
        ///     ユニット属性監視応答
        /// </summary>
        public string UnitAttrRes => _unitAttrRes ?? "";

        /// <summary>
        /// ファンクション設定バックアップが実行できるか？
        /// </summary>
        public bool CanFunctionSettingBackUp
        {
            get
            {
                // The value is computed once and kept in the nullable field. Later SetUnitAttrRes
                // calls do not reset it.
                if (_canFunctionSettingBackUp != null)
                {
                    return _canFunctionSettingBackUp.Value;
                }
                // With no attribute response yet, the getter returns false without caching. A
                // later read, after SetUnitAttrRes or FromDB stores a response, still evaluates
                // the response.
                if (string.IsNullOrEmpty(UnitAttrRes))
                {
                    return false;
                }
                // False is cached before parsing. It stays false when the response has fewer than
                // eight operands or the tested bit is clear.
                _canFunctionSettingBackUp = false;
                var attr = new MnetCommand(UnitAttrRes);
                // The eighth operand (index 7) is joined to a fixed prefix and read by
                // Conversion.Val, and bit 0x10 of the number decides. Example: if Val gives 53,
                // then 53 & 16 = 16 and backup is possible; if it gives 37, then 37 & 16 = 0 and
                // backup is not possible.
                if (attr.OP.Count >= 8 && ((int) Conversion.Val((string) tv.cue() + attr.OP[7]) & 0x10) != 0)
                {
                    _canFunctionSettingBackUp = true;
                }
                return _canFunctionSettingBackUp.Value;
            }
        }

        /// <summary>
        /// ユニット型名の確定、書込み結果
        /// </summary>
        public UnitIdFunc_WriteSts WriteSts_TypeName { get; set; } = UnitIdFunc_WriteSts.No;

        /// <summary>
        /// 製造番号の確定、書込み結果
        /// </summary>
        public UnitIdFunc_WriteSts WriteSts_SerialNumber { get; set; } = UnitIdFunc_WriteSts.No;

        /// <summary>
        ///     M-VersionのM-SVERを返します
        /// </summary>
        public string MVersion => _mVersion;

        /// <summary>
        ///     ユニットに対して一斉監視が可能であるか否かの情報を返します(個別識別応答が一斉監視可能情報に含まれます)
        /// </summary>
        public bool CanUseLumpMonitor => _canLumpMonitor;

        /// <summary>
        ///     ユニットが個別識別応答に対応しているか否かを判定するフラグ
        /// </summary>
        public bool CanIdentificationIndividualResponse => _canIdentificationIndividualResponse;

        /// <summary>
        ///     ユニット有効/無効情報を返します
        /// </summary>
        public IUnitEnables IUnitEnables => _iUnitEnables;

        /// <summary>エラーステータス表示可能であるか判定を返します。</summary>
        public bool CanErrorStateDisp => _canErrorStateDisp;

        /// <summary>直近異常履歴監視コマンドが新コマンドであるか判定を返します。</summary>
        public bool IsNewErrHistoryCommand => _isNewErrHistoryCommand;

        /// <summary>"DDB+日時（年月、年月日、年月日時分）”監視コマンド対応ユニットか判定を返します</summary>
        public bool CanDateTimeMon => _canDateTimeMon;

        /// <summary>能力１２０、２４０のメモリ増設基板をサポートしているか判定を返します。</summary>
        public bool IsMemoryExpansion => _isMemoryExpansion;

        /// <summary>クラシック運開監視に含まれているかを判定を返します。</summary>
        public bool CanClassicOperationMonitor { get; internal set; }

        /// <summary>トレンド運開監視に含まれているかを判定を返します。</summary>
        public bool CanTrendOperationMonitor { get; internal set; }

        #endregion プロパティ

        #region メソッド

        #region 機種毎リソース設定（KeyCodes.xts）

        /// <summary>
        ///     ユニット属性情報を設定します
        /// </summary>
        /// <param name="address">ユニットマシンアドレス</param>
        /// <param name="attributeCode">ユニット属性コード</param>
        /// <param name="kisyuCode">ユニット機種コード</param>
        /// <param name="factoryPlaceCode">工場場所コード</param>
        public void SetUnitAttributeCode(int address, int attributeCode, int kisyuCode, int factoryPlaceCode)
        {
            // Only the address and these three codes are replaced. Type code, M-spec and versions
            // keep their values until SetUnitInformation or FromDB sets them.
            _address = address;
            _attributeCode = attributeCode;
            _kisyuCode = kisyuCode;
            _factoryPlaceCode = factoryPlaceCode;
        }

        /// <summary>
        ///     ユニットの追加情報を設定します
        /// </summary>
        /// <param name="typeCode">ユニット形式コード</param>
        /// <param name="mSpec">Mspec</param>
        /// <param name="softwareVersion">ソフトウェアバージョン</param>
        /// <param name="subSoftwareVersion">副基板コード</param>
        /// <param name="subNo">副番号</param>
        /// <param name="unitType"></param>
        public void SetUnitInformation(int typeCode, int mSpec, string softwareVersion,
            string subSoftwareVersion, string subNo, string unitType)
        {
            // All six values are replaced with what is passed, including null strings.
            // GetUnitTypeName and the label builders later read the two version strings character
            // by character.
            _typeCode = typeCode;
            _mSpec = mSpec;
            _softwareVersion = softwareVersion;
            _subSoftwareVersion = subSoftwareVersion;
            _unitSubNo = subNo;
            _unitType = unitType;
        }

        /// <summary>
        /// ユニットの形式コード、Mspec、ソフトウェアバージョンだけを設定します（他の情報はそのまま）
        /// </summary>
        public void SetUnitInformation(int typeCode, int mSpec, string softwareVersion)
        {
            // Unlike the six-argument overload, this one leaves the sub version, sub number and
            // kisyu name as they are.
            _typeCode = typeCode;
            _mSpec = mSpec;
            _softwareVersion = softwareVersion;
        }

        /// <summary>
        /// TM/S2/S3/S4/Compactの区別を設定します
        /// </summary>
        /// <param name="monitorCommGeneration"></param>
        public void SetMonitorCommGeneration(float monitorCommGeneration)
        {
            _monitorCommGeneration = monitorCommGeneration;
        }

        /// <summary>
        ///     ユニットの型名を設定します
        /// </summary>
        /// <param name="unitTypeName">ユニット型名</param>
        public void SetUnitTypeName(string unitTypeName)
        {
            // SetOverrideUnitTypeName and SetUnitIdentificationInfo both store their names through
            // this method, so the brand-name cache is reset for them as well.
            _unitTypeName = unitTypeName;

            // プロダクトブランド対応ユニット型名は更新時にクリアする
            _productBrandUnitTypeName = "";
        }

        /// <summary>
        ///     ユニットの内部保持情報ビットを設定します
        /// </summary>
        /// <param name="internalBit">ユニットの内部保持情報ビット</param>
        private void SetInternalBit(int internalBit) => _internalBit = internalBit;

        /// <summary>
        ///     P-ac-SF15mk・P-ac-SF16mkのユニットとする
        /// </summary>
        public void SetUsePacSf16Mk() => _internalBit |= (int)InternalBitKind.UsePacSf16Mk;

        /// <summary>
        ///     ユニットの型名が変更可能となるユニットとする
        /// </summary>
        /// <param name="newUnitTypeName"></param>
        public void SetOverrideUnitTypeName(string newUnitTypeName)
        {
            // The override bit is OR-ed in, so other bits such as UsePacSf16Mk stay set. Example:
            // _internalBit 0x2 becomes 0x3. After this, IsOverrideTypeName is true and
            // GetUnitTypeName builds the label from this name plus address and versions instead of
            // from the monitor table.
            _internalBit |= (int)InternalBitKind.OverrideTypeName;
            SetUnitTypeName(newUnitTypeName);
        }

        #endregion 機種毎リソース設定（KeyCodes.xts）

        #region ユニット属性情報設定

        /// <summary>
        ///     ユニット属性監視応答が解析された応答情報を設定を行います
        /// </summary>
        /// <param name="unitAttrRes"></param>
        public void SetUnitAttrRes(string unitAttrRes)
        {
            // The response is parsed before it is stored. The flow-valve, water-IC and
            // cooling-unit flags and SpecVersion all come from the parse, and SpecVersion feeds
            // IsHbcVerticalSeparate.
            UnitAtrInfo unitAtr;
            MnetCommandsAnalyzer.UnitAtrMonRes(unitAttrRes, out unitAtr);
            _hasFlowControlValve = unitAtr.HasFlowControlValve;
            _waterRefrigerantIc = unitAtr.WaterRefrigerantIc;
            _hasKimuKohSupport = unitAtr.HasKimuKohSupport;
            SpecVersion = unitAtr.SpecVersion;

            // The raw text is kept so that GetUnitAtrInfo can parse it again,
            // CanFunctionSettingBackUp can read its operands, and ToDB can save it.
            _unitAttrRes = unitAttrRes;
        }

        /// <summary>
        ///     ユニット属性監視応答が解析された応答情報を取得を行います
        /// </summary>
        /// <returns></returns>
        public UnitAtrInfo GetUnitAtrInfo()
        {
            // Each call parses the stored response again instead of returning cached values.
            // Before any SetUnitAttrRes call, _unitAttrRes is null, and null is what gets parsed.
            UnitAtrInfo attrInfo;
            MnetCommandsAnalyzer.UnitAtrMonRes(_unitAttrRes, out attrInfo);
            return attrInfo;
        }

        /// <summary>
        ///     ユニットの型番を設定を行います
        /// </summary>
        /// <param name="model"></param>
        public void SetModel(int model)
        {
            _model = model;
        }

        /// <summary>
        ///     ユニットの接続情報を設定します
        /// </summary>
        /// <param name="connectInfo"></param>
        public void SetConnectInfo(ConnectInfo connectInfo)
        {
            // The object passed in replaces the one created by the constructor. FromDB adds its
            // parsed entries to whichever object is current, and ToDB writes that object's list.
            _connectInfo = connectInfo;
        }

        /// <summary>
        /// ユニットの電量状態を設定を行います
        /// </summary>
        /// <param name="status"></param>
        public void SetUnitPowerStatus(ePowerStatus status)
        {
            _unitPowerStatus = status;
        }

        /// <summary>
        ///     M-Versionを設定を行います
        /// </summary>
        /// <param name="mVersion"></param>
        public void SetMVersion(string mVersion)
        {
            _mVersion = mVersion;
        }

        /// <summary>
        ///     ユニットに対して一斉監視が可能であるか否かの情報を設定を行います
        /// </summary>
        /// <param name="canLumpMonitor"></param>
        public void SetCanLumpMonitor(bool canLumpMonitor)
        {
            // The one-argument form also sets the individual-identification flag to false. A
            // caller that must keep that flag has to use the two-argument form.
            SetCanLumpMonitor(canLumpMonitor, false);
        }

        /// <summary>
        ///     ユニットに対して一斉監視が可能であるか否かの情報を設定を行います
        /// </summary>
        /// <param name="canLumpMonitor"></param>
        /// <param name="canIdentificationIndividualResponse"></param>
        public void SetCanLumpMonitor(bool canLumpMonitor, bool canIdentificationIndividualResponse)
        {
            // ToDB saves these two flags as one LumpMonitorEnabled code through
            // GetLumpMonitorEnabled, and they decide IsLumpMonitoredVentilationUnit.
            // _canLumpMonitor also lets GetKisyuLabel and GetUnitTypeName use the type name read
            // from the unit.
            _canLumpMonitor = canLumpMonitor;
            _canIdentificationIndividualResponse = canIdentificationIndividualResponse;
        }

        /// <summary>
        /// ユニット有効/無効情報を設定する
        /// </summary>
        /// <param name="unitEnables"><see cref="IUnitEnables" />オブジェクト</param>
        internal void SetUnitEnables(IUnitEnables unitEnables) => _iUnitEnables = unitEnables;

        /// <summary>
        /// "DDB+日時（年月、年月日、年月日時分）”監視コマンド対応ユニットか判定する
        /// </summary>
        /// <param name="value">判定情報</param>
        internal void SetCanDateTimeMon(bool value) => _canDateTimeMon = value;

        /// <summary>エラーステータス表示可能であるか判定する</summary>
        /// <param name="value">判定情報</param>
        internal void SetCanErrorStateDisp(bool value) => _canErrorStateDisp = value;

        /// <summary>直近異常履歴監視コマンドが新コマンドであるか判定する</summary>
        /// <param name="value">判定情報</param>
        internal void SetIsNewErrHistoryCommand(bool value) => _isNewErrHistoryCommand = value;

        /// <summary>能力１２０、２４０のメモリ増設基板をサポートしているか判定する。</summary>
        /// <param name="value">判定情報</param>
        internal void SetIsMemoryExpansion(bool value) => _isMemoryExpansion = value;

        /// <summary>他のユニットがロックオンしているかを設定する（OC/OS の個別監視が設定する）。</summary>
        internal void SetOtherUnitLockOn(bool value) => _isOtherUnitLockOn = value;

        /// <summary>
        /// 他のユニットがロックオンしているかを問い合わせる。The query for it is not in the checkout, so
        /// nothing reports a lock: the unit is taken as not locked and its functions stay enabled.
        /// </summary>
        internal bool IsOtherUnitLockOn(int address) => false;

        /// <summary>他のユニットにロックオンされ、操作・設定が制限されているユニットか</summary>
        public bool IsLimitedUnit() => _isOtherUnitLockOn;

        #endregion ユニット属性情報設定

        #region ユニット情報取得（下記の「追加情報取得」のすぐ下記参照）

        /// <summary>
        /// 指定された<see cref="IIndividualMonitor" />派生クラスと一致するかを判定します
        /// </summary>
        /// <param name="type"><see cref="IIndividualMonitor" />派生クラス</param>
        /// <returns>指定したクラスと同一の場合：True 偏移の場合：False</returns>
        public bool IsIndividualMonitorType(Type type)
        {
            // Compares exact runtime types, so a subclass of the given type does not match.
            // _iIndividualMonitor is dereferenced, so SetIndividualMonitor must have run first.
            return type == _iIndividualMonitor.GetType();
        }

        /// <summary>
        /// ユニット属性に応じた接続ユニットを返します
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Units> GetConnectedCs()
        {
            // Follows the connection lists two steps deep. Each directly connected unit is looked
            // up as a UnitAttribute by address, and those with attribute code 136 are kept. The
            // units in their own lists with attribute code 157 are returned, with repeats removed
            // by the Units type's equality. Example: this unit lists A(136) and B(130), and A
            // lists C(157) and D(130); the result is C.
            return ConnectInfo.UnitList.Select(GetUnitAttribute)
                         .Where(attr => attr.AttributeCode == 136)
                         .SelectMany(attr => attr.ConnectInfo.UnitList)
                         .Where(unit => unit.AttributeCode == 157)
                         .Distinct();
        }

        /// <summary>
        /// UnitInfoModelのデータに変換する
        /// </summary>
        /// <param name="requestID">リクエストID</param>
        /// <returns><see cref="Database.UnitInfoModel" />オブジェクト</returns>
        public Database.UnitInfoModel ToDB(string requestID)
        {
            // A new row is filled from the current fields. The address is cast to byte and the
            // codes to short without range checks.
            var unitModel = new Database.UnitInfoModel();
            unitModel.RequestID = requestID;

            unitModel.UnitAdrs = (byte) _address;
            unitModel.UnitAttrCode = (short) _attributeCode;
            unitModel.UnitKisyuCode = (short) _kisyuCode;
            unitModel.MonCommGene = _monitorCommGeneration;
            unitModel.UnitTypeCode = (short) _typeCode;
            unitModel.LocationCode = (short) _factoryPlaceCode;
            unitModel.MNETver = (short) _mSpec;
            unitModel.RomVerMain = _softwareVersion;
            unitModel.RomVerSub = _subSoftwareVersion;
            unitModel.UnitRomSubNo = _unitSubNo;
            unitModel.UnitType = _unitType;
            unitModel.UnitTypeName = _unitTypeName;
            // Both monitor flags are packed into one short by GetLumpMonitorEnabled; FromDB
            // unpacks them again.
            unitModel.LumpMonitorEnabled = GetLumpMonitorEnabledValue();
            // PreErrorDataNum and IncidentStatus get defaults first. The capacity branch below
            // overwrites PreErrorDataNum for units that report operation status.
            unitModel.PreErrorDataNum = 0;
            unitModel.IncidentStatus = "";
            // Capacity and pre-error count come from IOperationStatus when the concrete class
            // implements it. Other units store 999 as capacity, the same not-known value used for
            // the codes.
            if (this is IOperationStatus)
            {
                unitModel.UnitCapa = (short) ((IOperationStatus) this).Capacity;
                unitModel.PreErrorDataNum = (short) ((IOperationStatus) this).PreErrorDataNum;
            }
            else
            {
                unitModel.UnitCapa = 999;
                unitModel.PreErrorDataNum = 0;
            }

            // 分岐コントローラのみ
            if (this is IBranchController)
            {
                // Only branch controllers carry a threshold; for other units QjThreshold keeps the
                // new row's default.
                unitModel.QjThreshold = ((IBranchController) this).QjThreshold;
            }

            // Internal bits, attribute response, serial number and both write states are saved as
            // they are. FromDB uses them to rebuild IsOverrideTypeName, the parsed attribute flags
            // and the identification display.
            unitModel.InternalBit = InternalBit;
            unitModel.UnitAttrRes = UnitAttrRes;
            unitModel.SerialNumber = SerialNumber;
            unitModel.WriteSts_TypeName = (int) WriteSts_TypeName;
            unitModel.WriteSts_SerialNumber = (int) WriteSts_SerialNumber;

            // Branch and group numbers exist only for indoor-series units; all other units store
            // 999.
            if (this is IIndoorSeries)
            {
                unitModel.BunkiNo = (short) ((IIndoorSeries) this).BranchNo;
                unitModel.GroupNo = (short) ((IIndoorSeries) this).GroupNo;
            }
            else
            {
                unitModel.BunkiNo = 999;
                unitModel.GroupNo = 999;
            }

            // Each connected unit is written as address, a separator, attribute code and a second
            // separator, with both numbers using one format string. FromDB parses this text back
            // into ConnectInfo.
            var tmpBld = new StringBuilder();
            foreach (var u in _connectInfo.UnitList)
            {
                tmpBld.Append(u.Address.ToString((string) tv.csp())).Append((string) tv.cua());
                tmpBld.Append(u.AttributeCode.ToString((string) tv.csp())).Append((string) tv.cus());
            }

            unitModel.ConnectInfo = tmpBld.ToString();

            return unitModel;
        }

        /// <summary>
        /// Packs the two flags into the stored code: both true gives -3, lump monitoring only gives
        /// -1, identification only gives -2, and neither gives 0. Example: (true, false) returns
        /// -1. IsIdentificationIndividualResponse reads -3 and -2 back as the identification flag.
        /// </summary>
        public static short GetLumpMonitorEnabled(bool canUseLumpMonitor, bool canIdentificationIndividualResponse)
        {
            if (canUseLumpMonitor)
            {
                if (canIdentificationIndividualResponse)
                {
                    return -3; // 一斉監視対象かつ個別監視情報として取得可能
                }

                return -1; // 一斉監視対象のみ
            }

            if (canIdentificationIndividualResponse)
            {
                return -2; // 個別監視情報として取得可能のみ
            }

            return 0; // 保存対象外
        }

        /// <summary>
        /// Instance shortcut that passes this unit's two flags to the static packer for ToDB.
        /// </summary>
        private short GetLumpMonitorEnabledValue()
        {
            return GetLumpMonitorEnabled(CanUseLumpMonitor, CanIdentificationIndividualResponse);
        }

        /// <summary>
        /// UnitInfoModelのデータを展開します。
        /// </summary>
        /// <param name="unitModel">ユニット情報</param>
        public void FromDB(Database.UnitInfoModel unitModel)
        {
            // Fields are restored from the row that ToDB writes. _model and the power status are
            // not part of the row, so they keep their current values.
            _address = unitModel.UnitAdrs;
            _attributeCode = unitModel.UnitAttrCode;
            _factoryPlaceCode = unitModel.LocationCode;
            _kisyuCode = unitModel.UnitKisyuCode;
            _monitorCommGeneration = unitModel.MonCommGene;
            _mSpec = unitModel.MNETver;
            _softwareVersion = unitModel.RomVerMain;
            _subSoftwareVersion = unitModel.RomVerSub;
            _unitSubNo = unitModel.UnitRomSubNo;
            _typeCode = unitModel.UnitTypeCode;
            _unitType = unitModel.UnitType;
            _unitTypeName = unitModel.UnitTypeName;
            // The lump flag comes from the row's own IsLumpMonitor. The identification flag is
            // decoded here from the same LumpMonitorEnabled code, where -3 and -2 give true.
            _canLumpMonitor = unitModel.IsLumpMonitor();
            _canIdentificationIndividualResponse = IsIdentificationIndividualResponse(unitModel.LumpMonitorEnabled);

            // Capacity, pre-error count, branch number and group number are pushed back only into
            // classes that implement the matching interfaces. This mirrors the 999 defaults that
            // ToDB writes for the others.
            if (this is IOperationStatus)
            {
                ((IOperationStatus) this).SetCapacity(unitModel.UnitCapa);
                ((IOperationStatus) this).SetPreErrorDataNum(unitModel.PreErrorDataNum);
            }

            if (this is IIndoorSeries)
            {
                ((IIndoorSeries) this).SetBranchNo(unitModel.BunkiNo);
                ((IIndoorSeries) this).SetGroupNo(unitModel.GroupNo);
            }

            // 分岐コントローラのみ
            if (this is IBranchController)
            {
                ((IBranchController) this).QjThreshold = unitModel.QjThreshold;
            }

            // The whole bit set is replaced, not OR-ed, so the override and SF16Mk bits come back
            // exactly as saved.
            SetInternalBit(unitModel.InternalBit);

            // Going through SetUnitAttrRes parses the saved response again. That restores the
            // flow-valve, water-IC and cooling flags and SpecVersion, which ToDB does not save as
            // separate columns.
            SetUnitAttrRes(unitModel.UnitAttrRes);
            SerialNumber = unitModel.SerialNumber;
            WriteSts_TypeName = (UnitIdFunc_WriteSts) unitModel.WriteSts_TypeName;
            WriteSts_SerialNumber = (UnitIdFunc_WriteSts) unitModel.WriteSts_SerialNumber;

            // The text is split into tokens on spaces. A token without a comma, or one that starts
            // with a comma, is skipped because the comma index must be above 0. Parsed entries are
            // added to the current _connectInfo, which is not cleared first.
            foreach (var connectInfo in unitModel.ConnectInfo.Split(' '))
            {
                var separaterIndex = connectInfo.IndexOf(',');
                if (separaterIndex > 0)
                {
                    // The address is the text before the comma, and the attribute code is taken
                    // from the end of the token using the same character count. Both are read with
                    // a fixed prefix through Conversion.Val. Example: in a seven-character token
                    // with the comma at index 3, Left gives characters 1 to 3 and Right gives
                    // characters 5 to 7.
                    var address = (int) Conversion.Val((string) tv.cue() + Strings.Left(connectInfo, separaterIndex));
                    var attributeCode = (int) Conversion.Val((string) tv.cue() + Strings.Right(connectInfo, separaterIndex));
                    _connectInfo.Add(address, attributeCode);
                }
            }
        }

        /// <summary>
        /// Decodes the identification flag from the packed LumpMonitorEnabled value. Any other
        /// value, including -1 and 0, gives false.
        /// </summary>
        private bool IsIdentificationIndividualResponse(short lumpMonitorEnabled)
        {
            switch (lumpMonitorEnabled)
            {
                case short temp when (temp == -3 || temp == -2):
                    // 「一斉監視対象かつ個別監視情報として取得可能」or「個別監視情報として取得可能のみ」
                    return true;

                default:
                    return false;
            }
        }

        #endregion ユニット情報取得（下記の「追加情報取得」のすぐ下記参照）

        #region 追加情報取得

        /// <summary>
        ///固体監視応答を行います
        /// </summary>
        public void IndividualMonitor(
            IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            // Delegates to the object set by SetIndividualMonitor, so that call must come first.
            _iIndividualMonitor.IndividualMonitor(monitorMode);
        }

        /// <summary>
        /// 必要であればその固体監視応答を行います
        /// </summary>
        /// <param name="monMode"></param>
        public void IndividualMonitorIfRequired(IndividualMonitorMode monMode)
        {
            // Skips the monitor when the recorded completion level already covers the requested
            // mode, as decided by IsIndividualMonitorRequired.
            if (IsIndividualMonitorRequired(monMode))
            {
                IndividualMonitor(monMode);
            }
        }

        /// <summary>
        /// 個別監視応答を行う必要があるか否かの判定をする
        /// </summary>
        /// <param name="monMode"></param>
        public bool IsIndividualMonitorRequired(IndividualMonitorMode monMode)
        {
            // The levels are ordered Simple, Normal, Detail, and a request runs only when the
            // recorded status is below the requested level. Example: SimpleComplete with mode
            // Normal returns true, and NormalComplete with mode Simple returns false.
            // DetailComplete returns false for every mode.
            switch (monMode)
            {
                // 簡易
                case IndividualMonitorMode.Simple:
                    if (SearchCompeletedStatus == IndividualMonitorStatus.Unsearched)
                    {
                        return true;
                    }
                    break;
                // 個別
                case IndividualMonitorMode.Normal:
                    switch (SearchCompeletedStatus)
                    {
                        case IndividualMonitorStatus.Unsearched:
                        case IndividualMonitorStatus.SimpleComplete:
                            return true;
                    }
                    break;
                // 詳細
                case IndividualMonitorMode.Detail:
                    switch (SearchCompeletedStatus)
                    {
                        case IndividualMonitorStatus.Unsearched:
                        case IndividualMonitorStatus.SimpleComplete:
                        case IndividualMonitorStatus.NormalComplete:
                            return true;
                    }
                    break;
            }

            // A mode not listed, or a status already at or above the requested level, falls
            // through to false.
            return false;
        }

        /// <summary>
        /// <see cref="IIndividualMonitor"/>派生クラスを設定
        /// </summary>
        /// <param name="iIndividualMonitor"><see cref="IIndividualMonitor"/>派生クラス</param>
        internal void SetIndividualMonitor(IIndividualMonitor iIndividualMonitor)
        {
            _iIndividualMonitor = iIndividualMonitor;
        }

        /// <summary>
        /// 個別監視の完了状態を設定する
        /// </summary>
        /// <param name="mode">詳細、通常、簡易</param>
        internal void SetSearchCompletedStatus(IndividualMonitorMode mode)
        {
            // Maps a finished mode to its completion status. A mode not listed leaves Unsearched,
            // which also overwrites any earlier status.
            var status = IndividualMonitorStatus.Unsearched;
            switch (mode)
            {
                case IndividualMonitorMode.Simple:
                    status = IndividualMonitorStatus.SimpleComplete;
                    break;
                case IndividualMonitorMode.Normal:
                    status = IndividualMonitorStatus.NormalComplete;
                    break;
                case IndividualMonitorMode.Detail:
                    status = IndividualMonitorStatus.DetailComplete;
                    break;
            }

            _isSearchCompleted = status;
        }

        /// <summary>
        /// ユニットの稼動状態取得を行います
        /// </summary>
        public void UpdateUnitOperationStatus()
        {
            // Like IndividualMonitor, this needs the object from SetIndividualMonitor.
            _iIndividualMonitor.UpdateUnitOperationStatus();
        }

        /// <summary>
        /// ユニットの電量状態を取得を行います
        /// </summary>
        public void UpdateUnitPowerStatus()
        {
            // Also forwarded to the individual-monitor object, which must already be set.
            _iIndividualMonitor.UpdateUnitPowerStatus();
        }

        /// <summary>
        ///     表示用型名を返します。
        /// </summary>
        /// <param name="isConvPbUnitTypeName">プロダクトブランドに沿った型名に変換するか否か</param>
        public string GetKisyuLabel(bool isConvPbUnitTypeName = false)
        {
            // The label source is chosen in order. First comes a type name read from the unit,
            // when lump monitoring is on. Next is the outdoor-unit label for attribute codes 131,
            // 155, 167, 168 and 169. Last is the monitor-table label for all other codes. The flag
            // asks for the brand-converted form in each case.
            if (_canLumpMonitor && !string.IsNullOrEmpty(UnitTypeName))
            {
                // 型名モニタ応答結果を使用

                if (!isConvPbUnitTypeName)
                {
                    return UnitTypeName;
                }

                return ProductBrandUnitTypeName;
            }

            switch (_attributeCode)
            {
                case 131:
                case 155:
                case 167:
                case 168:
                case 169:
                    if (!isConvPbUnitTypeName)
                    {
                        return GetOutdoorUnitKisyuLabel();
                    }

                    // Here the brand conversion is applied to the finished outdoor label, not
                    // through ProductBrandUnitTypeName, which converts only the stored type name.
                    return MainteToolNetLibrary.ProductBrandModels.ConvertUnitTypeName(GetOutdoorUnitKisyuLabel());
                default:
                    // テーブルによる表示

                    // プロダクトブランドに沿った型名に変換するか否か
                    if (!isConvPbUnitTypeName)
                    {
                        return GetTableKisyuLabel();
                    }

                    return MainteToolNetLibrary.ProductBrandModels.ConvertUnitTypeName(GetTableKisyuLabel());
            }
        }

        /// <summary>
        /// ユニット型名から型名ラベルを抽出する（アドレスラベルより前の文字列）
        /// </summary>
        /// <param name="unitTypeName">ユニット型名</param>
        /// <param name="kisyuLabel">型名ラベル</param>
        /// <returns></returns>
        public bool ExtractKisyLabelFromUnitTypeName(string unitTypeName, out string kisyuLabel)
        {
            // Cuts the type name at the address label. The text from getAdrString, with a fixed
            // substring removed, is searched ordinally, and the text before it is returned
            // trimmed. Example: if the label starts at index 9, characters 0 to 8 are returned
            // trimmed.
            var tmpKisyuLabel = "";

            var findIdx = unitTypeName.IndexOf(
                getAdrString().Replace((string) tv.ctg(), ""),
                StringComparison.Ordinal);
            if (findIdx > -1)
            {
                tmpKisyuLabel = unitTypeName.Remove(findIdx)
                                           .Trim();

                kisyuLabel = tmpKisyuLabel;
                return true;
            }

            // When the label is not found, the out value is empty and the result is false, so
            // callers keep their own string.
            kisyuLabel = tmpKisyuLabel;
            return false;
        }

        private string GetOutdoorUnitKisyuLabel()
        {
            // GetUnitTypeName can append the address and versions, so the part from the address
            // label onward is cut away when the label is present. When no name comes back at all,
            // the label is built from codes instead.
            var uTypeName = GetUnitTypeName();
            if (string.IsNullOrEmpty(uTypeName))
            {
                return MakeUnitTypeNameForOutDoorUnit();
            }

            string removeFXTypeKisyLabel;
            if (ExtractKisyLabelFromUnitTypeName(uTypeName, out removeFXTypeKisyLabel))
            {
                uTypeName = removeFXTypeKisyLabel;
            }

            return uTypeName;
        }

        private string GetTableKisyuLabel()
        {
            // Units that report Kimukoh or HVRF IC support get one fixed label and skip the table.
            // Mds units build their label from kisyu code and capacity.
            if (IsKimukoh() || IsHVRFIC())
            {
                return (string) tv.ggn();
            }

            if (IsMds())
            {
                return GetMdsKisyuLabel();
            }

            // The table is loaded on first use here and in GetUnitTypeName. Once created, it stays
            // in _monTblLoader for later calls.
            if (_monTblLoader == null)
            {
                _monTblLoader = new MonitorTableLoader(English.IsEnglish, Options.IsDevelop, Options.IsUS);
                _monTblLoader.LoadTableFile();
            }

            // An empty table entry falls back to the label that GetMonDispChar picks by kisyu
            // code.
            var itemValue = _monTblLoader.GetKisyuLabel(this);
            if (!string.IsNullOrEmpty(itemValue))
            {
                return itemValue;
            }

            return GetMonDispChar();
        }

        private string GetMdsKisyuLabel()
        {
            // Needs both the mds answer from the subclass and a capacity from IOperationStatus;
            // without either one the label is empty.
            var ioStts = this as IOperationStatus;
            if (!IsMds() || ioStts == null)
            {
                return "";
            }

            var prefixName = "";
            var capaValueDict = new Dictionary<int, string>();
            // Kisyu 138 and 141 each select a prefix and one of the two capacity dictionaries. Any
            // other kisyu code keeps an empty prefix and an empty dictionary.
            switch (KisyuCode)
            {
                case 138:
                    prefixName = (string) tv.gmn();
                    capaValueDict = _crcxTypeNoTable;
                    break;
                case 141:
                    prefixName = (string) tv.gmo();
                    capaValueDict = _sMexTypeNoTable;
                    break;
            }

            // The capacity suffix is appended only when the capacity is a key. Example: kisyu 141
            // with capacity 34 gives the prefix plus an empty string. Kisyu 138 with capacity 20
            // has no key, so the prefix alone is returned.
            if (capaValueDict.ContainsKey(ioStts.Capacity))
            {
                prefixName += capaValueDict[ioStts.Capacity];
            }

            return prefixName;
        }

        /// <summary>
        /// ユニット型名の取得
        /// </summary>
        /// <param name="isConvPbUnitTypeName">プロダクトブランドに沿った型名に変換するか否か</param>
        public string GetUnitTypeName(bool isConvPbUnitTypeName = false)
        {
            // ユニット型名が上書きされている場合、型名モニタ応答結果を使用
            if (IsOverrideTypeName || IsOverrideTypeNameByUnitIdentification || _canLumpMonitor && UnitTypeName != "")
            {
                // This branch runs when the override bit is set, when identification has written a
                // type name, or when lump monitoring is on and a name is stored. && binds before
                // ||, so the non-empty test applies only to the lump case. Each version is Val of
                // its first two characters, a fixed separator, then characters 3 and 4. Example:
                // "0512" becomes 5, the separator and "12", because Val drops the leading zero.
                var mainVersion = (int) Conversion.Val(Strings.Left(_softwareVersion, 2)) + (string) tv.dfx() +
                                  Strings.Mid(_softwareVersion, 3, 2);
                var subVersion = (int) Conversion.Val(Strings.Left(_subSoftwareVersion, 2)) + (string) tv.dfx() +
                                 Strings.Mid(_subSoftwareVersion, 3, 2);
                // The base name is the brand-converted one only when requested. The address is
                // formatted with a fixed format string.
                var typeName = isConvPbUnitTypeName ? ProductBrandUnitTypeName : UnitTypeName;
                // When the formatted sub version equals one fixed string, the shorter format
                // without it is used; otherwise both versions appear.
                if (subVersion == (string) tv.glr())
                {
                    typeName = string.Format((string) tv.gls(), typeName, getAdrString(),
                        _address.ToString((string) tv.czz()), mainVersion);
                }
                else
                {
                    typeName = string.Format((string) tv.glt(), typeName, getAdrString(),
                        _address.ToString((string) tv.czz()), mainVersion, subVersion);
                }

                return typeName;
            }

            // With no override and no read name, a monitor-table template is tried next. The table
            // is loaded on first use, as in GetTableKisyuLabel.
            if (_monTblLoader == null)
            {
                _monTblLoader = new MonitorTableLoader(English.IsEnglish, Options.IsDevelop, Options.IsUS);
                _monTblLoader.LoadTableFile();
            }

            var wTypeName = _monTblLoader.Get_DispUnitType(this);
            if (wTypeName != "")
            {
                // Capacity is 0 for classes without IOperationStatus, so templates that show
                // capacity display 0 for them.
                var iOperatingStatus = 0;
                if (this is IOperationStatus)
                {
                    iOperatingStatus = ((IOperationStatus) this).Capacity;
                }

                // Each fixed placeholder in the template is replaced in turn with capacity,
                // address, main version, sub version, the last two characters of the formatted
                // capacity, and ConvCHCapa's text. Example: capacity 101 fills the ConvCHCapa
                // placeholder with the text it shares with 150 and 300.
                wTypeName = wTypeName.Replace((string) tv.glu(), iOperatingStatus.ToString());
                wTypeName = wTypeName.Replace((string) tv.glv(), _address.ToString((string) tv.czz()));
                wTypeName = wTypeName.Replace((string) tv.glw(),
                    Conversion.Val(Strings.Left(_softwareVersion, 2)) +
                    (string) tv.dfx() + Strings.Mid(_softwareVersion, 3, 2));
                wTypeName = wTypeName.Replace((string) tv.glx(), Conversion.Val(Strings.Left(_subSoftwareVersion, 2)) +
                                                      (string) tv.dfx() + Strings.Mid(_subSoftwareVersion, 3, 2));
                wTypeName = wTypeName.Replace((string) tv.gly(),
                    Strings.Right(iOperatingStatus.ToString((string) tv.cud()), 2));
                wTypeName = wTypeName.Replace((string) tv.glz(), ConvCHCapa(iOperatingStatus));
                // Brand conversion of a template result goes through ProductBrandModels with this
                // unit, not through ProductBrandUnitTypeName.
                wTypeName = isConvPbUnitTypeName
                    ? MainteToolNetLibrary.ProductBrandModels.ConvertOperationMonitorUnitTypeName(this, wTypeName)
                    : wTypeName;
                return wTypeName;
            }

            // テーブル名が取得できない場合、表示文字を組み立てる
            var DispSStxxName = "";

            // With no template, these attribute codes use the outdoor-unit builder. An attribute
            // code that matches none of the branches below gets an empty string back.
            if (_attributeCode == 131 || _attributeCode == 132 || _attributeCode == 152 || _attributeCode == 155 ||
                _attributeCode == 167 || _attributeCode == 168)
            {
                return MakeUnitTypeNameForOutDoorUnit();
            }

            if (_attributeCode == 130)
            {
                // The remaining branches write fields into a blank fixed-width string with
                // ReplaceAt at 1-based positions: name at 2, address label at 6, version at 16,
                // and capacity with kisyu name at 25. The main version goes through Val, so a
                // leading zero is dropped, and the minor part is taken by bytes with MidByBytes.
                var DispSSxxType = Strings.Space(36);
                // The first three characters of the kisyu name choose between two short names.
                if (Strings.Left(_unitType, 3) == (string) tv.edb())
                {
                    DispSStxxName = (string) tv.gma();
                }
                else
                {
                    DispSStxxName = (string) tv.gmb();
                }

                var operatingStatus = 0;
                if (this is IOperationStatus)
                {
                    operatingStatus = ((IOperationStatus) this).Capacity;
                }

                // Capacity is right-aligned in four characters by prefixing four spaces and
                // keeping the last four. Example: capacity 63 gives two spaces then "63", and
                // capacity 12345 gives "2345".
                DispSSxxType = ReplaceAt(DispSSxxType, 25, 13,
                    Strings.Right(Strings.Space(4) + operatingStatus, 4) +
                    Properties.Resources.UnitAttribute_004);
                DispSSxxType = ReplaceAt(DispSSxxType, 2, 4,
                    DispSStxxName);
                DispSSxxType = ReplaceAt(DispSSxxType, 6, 9,
                    Properties.Resources.UnitAttribute_001 + _address.ToString((string) tv.czz()));
                DispSSxxType = ReplaceAt(DispSSxxType, 16, 9, (string) tv.gmc() + Conversion.Val(Strings.Left(_softwareVersion, 2)) + Dsp2Hankaku() + MidByBytes(_softwareVersion, 3, 2));
                DispSStxxName = DispSSxxType;
            }
            else if (_attributeCode == 145)
            {
                // Attribute 145 chooses one of two short names by kisyu 131. Both branches write
                // capacity and kisyu name the same way.
                var operatingStatus = 0;
                if (this is IOperationStatus)
                {
                    operatingStatus = ((IOperationStatus) this).Capacity;
                }

                var DispSSxxType = Strings.Space(36);
                if (_kisyuCode == 131)
                {
                    DispSStxxName = (string) tv.gmd();
                    DispSSxxType = ReplaceAt(DispSSxxType, 25, 13, Strings.Right(Strings.Space(4) + operatingStatus, 4) + _unitType);
                }
                else
                {
                    DispSStxxName = (string) tv.gme();
                    DispSSxxType = ReplaceAt(DispSSxxType, 25, 13, Strings.Right(Strings.Space(4) + operatingStatus, 4) + _unitType);
                }

                DispSSxxType = ReplaceAt(DispSSxxType, 2, 4, DispSStxxName);
                DispSSxxType = ReplaceAt(DispSSxxType, 6, 9, Properties.Resources.UnitAttribute_001 + _address.ToString((string) tv.czz()));
                DispSSxxType = ReplaceAt(DispSSxxType, 16, 9, (string) tv.gmc() + Conversion.Val(Strings.Left(_softwareVersion, 2)) + Dsp2Hankaku() + MidByBytes(_softwareVersion, 3, 2));
                DispSStxxName = DispSSxxType;
            }
            else if (_attributeCode == 147)
            {
                var operatingStatus = 0;
                if (this is IOperationStatus)
                {
                    operatingStatus = ((IOperationStatus) this).Capacity;
                }

                var DispSSxxType = Strings.Space(36);
                DispSStxxName = (string) tv.gmf();
                // InStr is 1-based and returns 0 when the text is not found. In that case Left
                // returns empty, Mid starts at 1, and the capacity goes first.
                var idx = Strings.InStr(_unitType, (string) tv.cui(), Microsoft.VisualBasic.CompareMethod.Text);
                // The capacity goes after the first idx characters of the kisyu name, and the rest
                // of the name follows from position idx, so the found character appears on both
                // sides of the capacity. Example: name ABXC with the text found at position 3 and
                // capacity 40 gives ABX40XC.
                DispSSxxType = ReplaceAt(DispSSxxType, 25, 13, Strings.Left(_unitType, idx) + Strings.Left(operatingStatus.ToString(), 4) + Strings.Mid(_unitType, Math.Max(idx, 1)));
                DispSSxxType = ReplaceAt(DispSSxxType, 2, 4, DispSStxxName);
                DispSSxxType = ReplaceAt(DispSSxxType, 6, 9, Properties.Resources.UnitAttribute_001 + _address.ToString((string) tv.czz()));
                DispSSxxType = ReplaceAt(DispSSxxType, 16, 9, (string) tv.gmc() + Conversion.Val(Strings.Left(_softwareVersion, 2)) + Dsp2Hankaku() + MidByBytes(_softwareVersion, 3, 2));
                DispSStxxName = DispSSxxType;
            }
            else if (_attributeCode == 133)
            {
                // Attribute 133 has no capacity field; only name, address and version are written.
                var DispSSxxType = Strings.Space(36);
                DispSStxxName = (string) tv.gmg();
                DispSSxxType = ReplaceAt(DispSSxxType, 2, 4, DispSStxxName);
                DispSSxxType = ReplaceAt(DispSSxxType, 6, 9, Properties.Resources.UnitAttribute_001 + _address.ToString((string) tv.czz()));
                DispSSxxType = ReplaceAt(DispSSxxType, 16, 9, (string) tv.gmc() + Conversion.Val(Strings.Left(_softwareVersion, 2)) + Dsp2Hankaku() + MidByBytes(_softwareVersion, 3, 2));
                DispSStxxName = DispSSxxType;
            }
            else if (_attributeCode == 146)
            {
                var DispSSxxType = Strings.Space(36);
                DispSStxxName = (string) tv.gmd();
                // Type code 17 leaves the capacity field blank.
                if (_typeCode != 17)
                {
                    var operatingStatus = 0;
                    if (this is IOperationStatus)
                    {
                        operatingStatus = ((IOperationStatus) this).Capacity;
                    }

                    DispSSxxType = ReplaceAt(DispSSxxType, 25, 13, Strings.Right(Strings.Space(4) + operatingStatus, 4) + _unitType);
                }

                DispSSxxType = ReplaceAt(DispSSxxType, 2, 4, DispSStxxName);
                DispSSxxType = ReplaceAt(DispSSxxType, 6, 9, Properties.Resources.UnitAttribute_001 + _address.ToString((string) tv.czz()));
                DispSSxxType = ReplaceAt(DispSSxxType, 16, 9, (string) tv.gmc() + Conversion.Val(Strings.Left(_softwareVersion, 2)) + Dsp2Hankaku() + MidByBytes(_softwareVersion, 3, 2));
                DispSStxxName = DispSSxxType;
            }
            else if (_attributeCode == 128 && _kisyuCode == 239)
            {
                // This layout uses other positions: name at 2, the last three characters of the
                // address at 6, capacity at 14 and version at 28.
                var operatingStatus = 0;
                if (this is IOperationStatus)
                {
                    operatingStatus = ((IOperationStatus) this).Capacity;
                }

                var DispSSxxType = Strings.Space(36);
                DispSSxxType = ReplaceAt(DispSSxxType, 2, 2, (string) tv.ggo());
                DispSSxxType = ReplaceAt(DispSSxxType, 6, 7, (string) tv.gmh() + Strings
                                                              .Right(
                                                                  _address.ToString((string) tv
                                                                      .czz()),
                                                                  3));
                DispSSxxType = ReplaceAt(DispSSxxType, 14, 11, Properties.Resources.UnitAttribute_003 +
                                                        operatingStatus.ToString((string) tv.czw()));
                DispSSxxType = ReplaceAt(DispSSxxType, 28, 8, (string) tv.fcc() +
                                                       Conversion.Val(Strings.Left(_softwareVersion, 2)) +
                                                       Dsp2Hankaku() +
                                                       MidByBytes(_softwareVersion, 3, 2));
                DispSStxxName = DispSSxxType;
            }
            else if (_attributeCode == 128 && _kisyuCode >= 33 && _kisyuCode <= 36)
            {
                // Both flags stay 1 unless this is a non-English build and the class implements
                // IIndoorSeries.
                var minorchange1 = 1; // マイナーチェンジ区別 ※ユニット型名用
                var minorchange2 = 1; // マイナーチェンジ区別 ※サブ型名用
                if (English.IsEnglish == false && this is IIndoorSeries)
                {
                    // Bit 0x10 of SlimReibaiType gives minorchange1 and bit 0x20 gives
                    // minorchange2, each 0 or 1. Example: 48 gives 1 and 1, 16 gives 1 and 0, and
                    // 32 gives 0 and 1.
                    minorchange1 =
                        (16 & ((IIndoorSeries) this).SlimReibaiType) / 16;
                    minorchange2 = (32 & ((IIndoorSeries) this).SlimReibaiType) / 32;

                    // 室内ユニットのサブ名称の例外処理
                    if (_factoryPlaceCode == 2 && (int) Conversion.Val(SubSoftwareVersion) / 100 >= 10)
                    {
                        // At factory place 2, a sub version whose value divided by 100 is at least
                        // 10 forces minorchange2 to 1. Example: "1050" gives 1050 / 100 = 10 and
                        // sets it; "0990" gives 9 and does not.
                        minorchange2 = 1;
                    }
                }

                //表示形式
                var DispSSxxType = Strings.Space(60);
                // The buffer is 60 characters. The slim name is written at position 2 with its own
                // length as width, and the address label is written at 16. Both versions start at
                // 26, or 27 in English, with a width of 50 minus that start.
                var dispslimtype = GetSlimTypeName(KisyuCode, minorchange1, minorchange2);

                var typesize =
                    English.IsEnglish ? 27 : 26;

                DispSSxxType = ReplaceAt(DispSSxxType, 2, dispslimtype.Length,
                    dispslimtype);
                DispSSxxType = ReplaceAt(DispSSxxType, 16, 9, getAdrString() + _address.ToString((string) tv.czz()));
                DispSSxxType = ReplaceAt(DispSSxxType, typesize, 50 - typesize,
                    Properties.Resources.UnitAttribute_005 + Conversion.Val(Strings.Left(_softwareVersion, 2)) +
                    Dsp2Hankaku() + MidByBytes(_softwareVersion, 3, 2) +
                    Properties.Resources.UnitAttribute_006 +
                    Conversion.Val(Strings.Left(_subSoftwareVersion, 2)) +
                    Dsp2Hankaku() + MidByBytes(_subSoftwareVersion, 3, 2));

                DispSStxxName = DispSSxxType;
                // This branch returns directly, instead of at the end as the other branches do.
                return DispSStxxName;
            }
            else if (_attributeCode == 128 && _kisyuCode == 87)
            {
                var operatingStatus = 0;
                if (this is IOperationStatus)
                {
                    operatingStatus = ((IOperationStatus) this).Capacity;
                }

                var DispSSxxType = Strings.Space(36);
                // Kisyu 87 writes the capacity's last four digits between two fixed strings at
                // position 2, then the address label at 20 and the version at 16.
                DispSSxxType = ReplaceAt(DispSSxxType, 2, 15, (string) tv.gmi() + Strings.Right(operatingStatus.ToString(), 4) + (string) tv.gmj());
                DispSSxxType = ReplaceAt(DispSSxxType, 20, 9, Properties.Resources.UnitAttribute_001 + _address.ToString((string) tv.czz()));
                DispSSxxType = ReplaceAt(DispSSxxType, 16, 9, (string) tv.gmc() + Conversion.Val(Strings.Left(_softwareVersion, 2)) + Dsp2Hankaku() + MidByBytes(_softwareVersion, 3, 2));
                DispSStxxName = DispSSxxType;
            }
            else if (_attributeCode == 128 && _kisyuCode == 27)
            {
                var DispSSxxType = Strings.Space(36);
                // Kisyu 27 uses the same layout as attribute 146, with one fixed short name.
                DispSStxxName = (string) tv.gmd();
                var operatingStatus = 0;
                if (this is IOperationStatus)
                {
                    operatingStatus = ((IOperationStatus) this).Capacity;
                }

                DispSSxxType = ReplaceAt(DispSSxxType, 25, 13, Strings.Right(Strings.Space(4) + operatingStatus, 4) + _unitType);
                DispSSxxType = ReplaceAt(DispSSxxType, 2, 4, DispSStxxName);
                DispSSxxType = ReplaceAt(DispSSxxType, 6, 9, Properties.Resources.UnitAttribute_001 + _address.ToString((string) tv.czz()));
                DispSSxxType = ReplaceAt(DispSSxxType, 16, 9, (string) tv.gmc() + Conversion.Val(Strings.Left(_softwareVersion, 2)) + Dsp2Hankaku() + MidByBytes(_softwareVersion, 3, 2));
                DispSStxxName = DispSSxxType;
            }
            else if (_attributeCode == 127)
            {
                var operatingStatus = 0;
                if (this is IOperationStatus)
                {
                    operatingStatus = ((IOperationStatus) this).Capacity;
                }

                // Only kisyu 17 with type 1 builds a label; other attribute-127 units return an
                // empty string. Capacity is shown as two digits by adding 100 and keeping the last
                // two. Example: 7 gives 107, so "07", and 112 gives 212, so "12".
                if (_kisyuCode == 17 && _typeCode == 1)
                {
                    var DispSSxxType = Strings.Space(38);
                    // The English and other layouts differ in width and in which fixed strings
                    // surround the capacity.
                    if (English.IsEnglish)
                    {
                        DispSSxxType = ReplaceAt(DispSSxxType, 2, 8,
                            (string) tv.gmk() + Strings.Right((100 + operatingStatus).ToString(), 2) +
                            (string) tv.gml());
                    }
                    else
                    {
                        DispSSxxType = ReplaceAt(DispSSxxType, 2, 12,
                            (string) tv.gmm() + Strings.Right((100 + operatingStatus).ToString(), 2) +
                            (string) tv.gmk());
                    }

                    DispSSxxType = ReplaceAt(DispSSxxType, 16, 9,
                        Properties.Resources.UnitAttribute_001 + _address.ToString((string) tv.czz()));
                    DispSSxxType = ReplaceAt(DispSSxxType, 28, 9, (string) tv.gmc() +
                                                           Conversion.Val(Strings.Left(_softwareVersion, 2)) +
                                                           Dsp2Hankaku() +
                                                           MidByBytes(_softwareVersion, 3, 2));
                    DispSStxxName = DispSSxxType;
                }
            }

            return DispSStxxName;
        }

        /// <summary>
        /// モデル情報から、ユニットを判定するキー情報文字列を作成する
        /// </summary>
        /// <returns></returns>
        public string GetUnitKey()
        {
            // The key combines attribute, kisyu and type codes with only the low four bits of
            // factory place and M-spec. Example: factory place 18 gives 18 & 15 = 2, and an unread
            // M-spec of 999 gives 999 & 15 = 7.
            var unitKey = string.Format((string) tv.ekw(), _attributeCode, _kisyuCode, _factoryPlaceCode & 15,
                _mSpec & 15, _typeCode);
            // Type codes above 255 use a second format string with the same arguments.
            if (TypeCode > 255)
            {
                unitKey = string.Format((string) tv.fft(), _attributeCode, _kisyuCode, _factoryPlaceCode & 15,
                    _mSpec & 15, _typeCode);
            }

            return unitKey;
        }

        #endregion 追加情報取得

        #region 特別追加情報取得（上記の「追加情報取得」参照）

        /// <summary>
        /// 機種名のモニタ処理
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        internal string MonitorUnitTypeName(int adr)
        {
            // The request path follows the connected device type. Any other device type returns an
            // empty name without sending anything.
            switch (_mtNetPackage.OpeMode.ConnectDevice)
            {
                case OperateMode.ConnectDeviceType.MnConverter:
                    return MonitorUnitTypeNameByMnConverter(adr);
                case OperateMode.ConnectDeviceType.G50:
                    // On a G50 connection, a controller that can give a token (CanGetToken) takes the
                    // converter-style request path instead of the paged G50 path.
                    if (_mtNetPackage.CanGetToken())
                    {
                        return MonitorUnitTypeNameByMnConverter(adr);
                    }
                    return MonitorUnitTypeNameByG50(adr);
                case OperateMode.ConnectDeviceType.DataStorage:
                    return MonitorUnitTypeNameByDataStorage(adr);
            }

            return "";
        }

        /// <summary>
        /// 機種名のモニタ処理（MN変環境を想定）
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        private string MonitorUnitTypeNameByMnConverter(int adr)
        {
            // The type-name request is built once and resent on each try. The whole reply set must
            // pass IsValidUnitTypeMonResList, which also sorts it.
            var sendRequest = MnetCommandsGenerator.UnitTypeMonReq(adr);

            // モニタ処理は失敗することがあるため、３回までリトライする。
            const int DefaultRetryCount = 3;
            var retryCount = 0;
            SessionInfo recv = null;
            while (retryCount < DefaultRetryCount)
            {
                // Only the first session of the returned set is read, because one request was
                // sent.
                var recvSessions = _mtNetPackage.MonManager.MultiPolling(new CommandSet(sendRequest));
                if (recvSessions[0].HasResponse() && IsValidUnitTypeMonResList(recvSessions[0].ResponseCommands))
                {
                    recv = recvSessions[0];
                    break;
                }

                // On G50, where this path is reached only when a token can be taken, a failed try
                // returns an empty name at once instead of retrying.
                if (_mtNetPackage.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
                {
                    return "";
                }

                retryCount++;
            }

            // After three failed tries recv is still null, and the result is an empty string.
            if(recv == null) return "";

            // The parts are joined in the order left by the sort inside IsValidUnitTypeMonResList.
            return JoinUnitTypeNames(recv.ResponseCommands);
        }


        /// <summary>
        /// G５０を想定
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        private string MonitorUnitTypeNameByG50(int adr)
        {
            // 機種名モニタ応答を取得する
            var sendRequest = MnetCommandsGenerator.UnitTypeMonReq(adr, 1);
            // Page 1 is requested first, because its reply carries the total page count.
            var recv = _mtNetPackage.MonManager.MultiPolling(new CommandSet(sendRequest));
            if (!recv[0].HasResponse())
            {
                return "";
            }

            // Any reply in the first session that is not a type-name response makes the whole
            // result empty.
            if (recv[0].ResponseCommands.Find(cmd => !cmd.StartsWith(MnetRecieveCommands.UnitTypeMonRes)) != null)
            {
                return "";
            }

            // The low four bits of operand 3 give the page count, so at most 15 pages can be read.
            var resCount = GetResponseCount(recv[0].ResponseCommands[0]);

            // 残りの応答を取得する
            var commands = new CommandSet();
            // Pages 2 up to the count are requested together in one MultiPolling. With a count of
            // 1 the set stays empty.
            for (var i = 2; i <= resCount; i++)
            {
                commands.Add(MnetCommandsGenerator.UnitTypeMonReq(adr, i));
            }

            var resCommands = _mtNetPackage.MonManager.MultiPolling(commands);

            // 応答が取得できなかったものがあったら異常応答扱いとする
            if (resCommands.Commands.Find(se => !se.HasResponse()) != null)
            {
                return "";
            }

            // 正常に取得できたら続き文字列として結合する
            var unitTypeMonResList = new List<string>();
            // Only the first reply of each session is taken, page 1 first, and validation then
            // sorts the list.
            unitTypeMonResList.Add(recv[0].ResponseCommands[0]);
            resCommands.Commands.ForEach(se => unitTypeMonResList.Add(se.ResponseCommands[0]));

            if (!IsValidUnitTypeMonResList(unitTypeMonResList))
            {
                return "";
            }

            return JoinUnitTypeNames(unitTypeMonResList);
        }

        private string MonitorUnitTypeNameByDataStorage(int adr)
        {
            // 機種名モニタ応答を取得する
            var sendRequest = MnetCommandsGenerator.UnitTypeMonReq(adr, 1);
            // Uses single Polling calls instead of MultiPolling: page 1 first, then each further
            // page one at a time. Any empty reply ends the read with an empty name.
            var recv = _mtNetPackage.MonManager.Polling(sendRequest.RequestCommand, sendRequest.SendAddress);
            if (string.IsNullOrEmpty(recv))
            {
                return "";
            }

            if (!recv.StartsWith(MnetRecieveCommands.UnitTypeMonRes))
            {
                return "";
            }

            var unitTypeMonResList = new List<string>();
            unitTypeMonResList.Add(recv);

            // Continuation replies are not checked for the response prefix here;
            // IsValidUnitTypeMonResList checks every reply before joining.
            var resCount = GetResponseCount(recv);

            for (var i = 2; i <= resCount; i++)
            {
                var continueSend = MnetCommandsGenerator.UnitTypeMonReq(adr, i);
                var continueRecv = _mtNetPackage.MonManager.Polling(continueSend.RequestCommand, continueSend.SendAddress);
                if (string.IsNullOrEmpty(continueRecv))
                {
                    return "";
                }
                unitTypeMonResList.Add(continueRecv);
            }
            
            if (!IsValidUnitTypeMonResList(unitTypeMonResList))
            {
                return "";
            }

            return JoinUnitTypeNames(unitTypeMonResList);
        }

        /// <summary>
        /// Operand 3 is parsed as hexadecimal. The low nibble is the page count and the high
        /// nibble, read by GetResponseNo, is the page number. Example: "23" is 0x23 = 35, so the
        /// count is 35 &amp; 15 = 3 and the number is (35 &gt;&gt; 4) &amp; 15 = 2. The reply needs
        /// at least four operands.
        /// </summary>
        private int GetResponseCount(string response)
        {
            var recvCommand = new MnetCommand(response);
            return int.Parse(recvCommand.OP[3], System.Globalization.NumberStyles.AllowHexSpecifier) & 0x0F;
        }

        private int GetResponseNo(string response)
        {
            // Same operand as GetResponseCount, shifted right by four to read the page number.
            var recvCommand = new MnetCommand(response);
            return (int.Parse(recvCommand.OP[3], System.Globalization.NumberStyles.AllowHexSpecifier) >> 4) & 0x0F;
        }

        /// <summary>
        /// A valid set has every reply starting with the type-name response code, exactly as many
        /// replies as the count in the first reply, and page numbers 1, 2, 3 and so on after
        /// sorting. Example: three replies with count 3 and sorted pages 1, 2, 3 pass; pages 1, 3,
        /// 3 fail at the second reply.
        /// </summary>
        private bool IsValidUnitTypeMonResList(List<string> responses)
        {
            if (responses.Find(cmd => !cmd.StartsWith(MnetRecieveCommands.UnitTypeMonRes)) != null)
            {
                return false;
            }

            // The list must hold at least one reply. The count is read from whichever reply came
            // first, before the sort.
            var resCount = GetResponseCount(responses[0]);
            if (resCount != responses.Count)
            {
                return false;
            }

            // Sort reorders the caller's list in place with the default string comparer. Both the
            // page check below and JoinUnitTypeNames then use that order.
            responses.Sort();
            for (var i = 1; i <= resCount; i++)
            {
                if (i != GetResponseNo(responses[i - 1]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each reply's name text is extracted by MnetCommandsAnalyzer and appended in list order,
        /// so the order set by validation decides the full name.
        /// </summary>
        private string JoinUnitTypeNames(List<string> responses)
        {
            var unitName = new StringBuilder();
            responses.ForEach(item =>
            {
                MnetCommandsAnalyzer.UnitTypeMonRes(item, out var unitNameText);
                unitName.Append(unitNameText);
            });

            return unitName.ToString();
        }


        /// <summary>
        /// Does nothing when the unit has no identification function. Otherwise it reads the type
        /// name, serial number and their write states for this address, and stores them through
        /// SetUnitIdentificationInfo.
        /// </summary>
        public void MonitorUnitIdentificationInfo(bool hasUnitIdentificationFunction)
        {
            if (!hasUnitIdentificationFunction) return;
            var unitInfoManagment = new UnitInformationManagement(MainteToolNetLibrary);
            var idInfo = unitInfoManagment.MonitorUnitIdentificationInfo(Address);
            SetUnitIdentificationInfo(idInfo);
        }

        public void SetUnitIdentificationInfo(UnitInformationManagement.MonitorInfo idInfo)
        {
            // SetUnitTypeName clears the cached brand name. A WriteSts_TypeName other than No then
            // makes IsOverrideTypeNameByUnitIdentification true, which changes how GetUnitTypeName
            // and ProductBrandUnitTypeName show the name.
            SetUnitTypeName(idInfo.TypeName);
            WriteSts_TypeName = idInfo.WriteSts_TypeName;
            SerialNumber = idInfo.SerialNumber;
            WriteSts_SerialNumber = idInfo.WriteSts_SerialNumber;
        }

        /// <summary>
        /// 能力情報のモニタ処理を行います
        /// </summary>
        /// <param name="adr">マシンアドレス</param>
        /// <param name="attributeCode">ユニット属性</param>
        /// <param name="mnetVer">M-SVERバージョン</param>
        /// <param name="capa_disp">表示能力</param>
        /// <param name="capa_no">能力番号</param>
        /// <param name="type_no">タイプ番号</param>
        /// <param name="soft_ver">ソフトウェアバージョン</param>
        /// <param name="model_dsp">表示用機種名</param>
        internal void MonitorCapacityInfo(int adr, int attributeCode, int mnetVer,
            ref int capa_disp, ref int capa_no, ref int type_no, ref string soft_ver, ref string model_dsp)
        {
            // Reads the model text of the unit at adr. For attribute 131 only, it also derives
            // version text, type number and display capacity by M-spec. For other attributes
            // soft_ver, type_no and capa_disp keep what the caller passed, and if no ACK arrives
            // none of the ref values change.
            var type_dsp = "";
            var res1 = "";
            var command = (string) tv.dly();
            // dataNum is the operand position used to locate fields in the reply: 6 for the first
            // command's reply, and 5 when the fallback request is used.
            var dataNum = 6;
            var capa_dsp_def = 999;
            var model_type = (string) tv.gla();
            var gcjhv_sub_type = "";
            var req = (string) tv.dma();

            // 前処理コマンド送信
            var rcode = _mtNetPackage.MonManager.Transmit(command, adr, false);
            if (rcode != ACK_RCV)
            {
                // リトライする
                rcode = _mtNetPackage.MonManager.Transmit(command, adr, false);
            }

            if (rcode == ACK_RCV)
            {
                // 応答排出処理
                var recvData = "";
                var ret = 0;
                // Receive is called until it returns 0 or less, with a 5 ms pause each time.
                // recvData then holds the last text read, and -1 marks a failed read.
                do
                {
                    ret = _mtNetPackage.MonManager.Receive(adr, out recvData);
                    Thread.Sleep(5);
                } while (ret > 0);

                // When the read failed, or characters 5 and 6 of the reply are not the expected
                // value, the fallback request is sent and dataNum drops to 5. Its replies are
                // drained the same way, without the pause.
                if (ret == -1 || Strings.Mid(recvData, 5, 2) != (string) tv.cva())
                {
                    recvData = "";
                    rcode = _mtNetPackage.MonManager.Transmit(req, adr, false);

                    dataNum = 5;

                    // 余分に来るデータを排出
                    do
                    {
                        ret = _mtNetPackage.MonManager.Receive(adr, out recvData);
                    } while (ret > 0);
                }

                // Field positions move by two characters per operand. For attribute 132 with the
                // matching reply header, the capacity byte sits at 2 × (dataNum − 1) + 15, which
                // is 25 for dataNum 6 and 23 for dataNum 5, and one of five fixed codes selects
                // model_type.
                if (Strings.Mid(recvData, 13, 4) == (string) tv.cvo() && attributeCode == 132)
                {
                    var tmpCap = Strings.Mid(recvData, 2 * (dataNum - 1) + 15, 2);
                    if (tmpCap == (string) tv.ebx())
                    {
                        model_type = (string) tv.glc();
                    }
                    else if (tmpCap == (string) tv.ejr())
                    {
                        model_type = (string) tv.gld();
                    }
                    else if (tmpCap == (string) tv.cup())
                    {
                        model_type = (string) tv.gle();
                    }
                    else if (tmpCap == (string) tv.ejs())
                    {
                        model_type = (string) tv.glf();
                    }
                    else if (tmpCap == (string) tv.ejt())
                    {
                        model_type = (string) tv.glg();
                    }
                    else
                    {
                        model_type = (string) tv.gla();
                    }
                }
                else if (attributeCode != 146)
                {
                    // Attributes other than 146 take four model characters at 2 × (dataNum − 1) +
                    // 5 (15 or 13) and the two sub-type characters after them (19 or 17).
                    // Attribute 146 reads four characters from the fixed position 11.
                    model_type = Strings.Mid(recvData, 2 * (dataNum - 1) + 5, 4);
                    gcjhv_sub_type = Strings.Mid(recvData, 2 * (dataNum - 1) + 5 + 4, 2);
                }
                else
                {
                    model_type = Strings.Mid(recvData, 11, 4);
                }

                // model_dsp is the model text joined with a fixed string and cut to six
                // characters.
                model_dsp = Strings.Left(model_type + (string) tv.dak(), 6);
                // capa_no is 4 only for a six-operand reply from an attribute other than 131 and
                // 132; otherwise it is 3.
                if (dataNum == 6 && attributeCode != 131)
                {
                    if (attributeCode == 132)
                    {
                        capa_no = 3;
                    }
                    else
                    {
                        capa_no = 4;
                    }
                }
                else
                {
                    capa_no = 3;
                }

                // tmpCapaDisp and capa_dsp_def start at 999, and only the M-spec cases below
                // change them. An unlisted M-spec keeps 999 for both, with empty version text.
                var tmpCapaDisp = 999;
                type_dsp = model_dsp;
                if (attributeCode == 131)
                {
                    switch (mnetVer)
                    {
                        case 2:
                            // M-spec 2: Val reads the leading number of the model text. 120 to
                            // 179, 5141 and 6141 give type 2, and other values give type 1.
                            // Example: a model text starting with 140 gives type 2, and one
                            // starting with 100 gives type 1.
                            var capa = int.Parse(Conversion.Val(type_dsp).ToString());
                            if (capa >= 120 && capa < 180 || capa == 5141 || capa == 6141)
                            {
                                res1 = (string) tv.ego();
                                tmpCapaDisp = 2;
                            }
                            else
                            {
                                res1 = (string) tv.egn();
                                tmpCapaDisp = 1;
                                // Only on the five-operand path, and only with one fixed model
                                // text, is the model read again through GetCjType.
                                if (dataNum == 5 && model_dsp == (string) tv.glh())
                                {
                                    model_dsp = Strings.Left(
                                        GetCjType(adr) + (string) tv.dak(), 6);
                                }
                            }

                            // Display capacity is 200, or 250 when GetDsType returns 1; that check
                            // sends another command.
                            capa_dsp_def = 200;
                            if (GetDsType(adr) == 1)
                            {
                                capa_dsp_def = 250;
                            }

                            break;
                        case 8:
                            // M-spec 8: capacity is 500 when GetDsType returns 1, 325 for six
                            // fixed model texts, and 400 otherwise.
                            res1 = (string) tv.egq();
                            tmpCapaDisp = 4;
                            if (GetDsType(adr) == 1)
                            {
                                capa_dsp_def = 500;
                            }
                            else if (type_dsp == (string) tv.gli() ||
                                     type_dsp == (string) tv.glj() ||
                                     type_dsp == (string) tv.glk() ||
                                     type_dsp == (string) tv.gll() ||
                                     type_dsp == (string) tv.glm() ||
                                     type_dsp == (string) tv.gln())
                            {
                                capa_dsp_def = 325;
                            }
                            else
                            {
                                capa_dsp_def = 400;
                            }

                            break;
                        case 9:
                            res1 = (string) tv.egp();
                            tmpCapaDisp = 3;
                            if (GetDsType(adr) == 1)
                            {
                                capa_dsp_def = 250;
                            }
                            else
                            {
                                capa_dsp_def = 200;
                            }

                            break;
                        case 10:
                            // M-spec 10 gets both version text and capacity from
                            // GetDTypeSoftVersion, which polls the unit again.
                            res1 = GetDTypeSoftVersion(adr, out capa_dsp_def);
                            tmpCapaDisp = 7;
                            break;
                        case 11:
                            // M-spec 11 keeps capacity 999.
                            res1 = (string) tv.egr();
                            tmpCapaDisp = 5;
                            break;
                        case 12:
                            // M-spec 12 depends on the two sub-type characters. One value reads
                            // another reply at characters 13 and 14 to choose between two version
                            // texts, another gives type 98, and the rest go through
                            // GetPacModelType and the capacity check.
                            if (gcjhv_sub_type == (string) tv.glo())
                            {
                                tmpCapaDisp = 22;
                                var req2 = (string) tv.glp();
                                var res_J404 = _mtNetPackage.MonManager.Polling(req2, adr);
                                if (int.Parse(Conversion.Val((string) tv.cue() + Strings.Mid(res_J404, 13, 2)).ToString()) == 0)
                                {
                                    res1 = (string) tv.ghr();
                                }
                                else
                                {
                                    res1 = (string) tv.ghs();
                                }
                            }
                            else if (gcjhv_sub_type == (string) tv.ewr())
                            {
                                res1 = (string) tv.ght();
                                tmpCapaDisp = 98;
                            }
                            else
                            {
                                res1 = (string) tv.egs();
                                if (model_dsp == (string) tv.glq())
                                {
                                    model_dsp = Strings.Left(
                                        GetPacModelType(adr) + (string) tv.dak(), 6);
                                }

                                capa_dsp_def = GetPlusOsCapacity(adr);
                                // Type number is 0 when the first two model characters read as 57
                                // or more, and 6 otherwise. Example: "63" gives 0 and "45" gives
                                // 6.
                                if (int.Parse(Conversion.Val(Strings.Left(model_dsp, 2)).ToString()) >= 57)
                                {
                                    tmpCapaDisp = 0;
                                }
                                else
                                {
                                    tmpCapaDisp = 6;
                                }
                            }

                            // For every M-spec 12 sub type the capacity is then taken from
                            // GetPlusOsCapacity, so the last branch above polls it twice and keeps
                            // the second result.
                            capa_dsp_def = GetPlusOsCapacity(adr);
                            if (gcjhv_sub_type == (string) tv.eao())
                            {
                                // For one sub-type value, the sub-type characters replace
                                // model_dsp from its fifth character on.
                                model_dsp = model_dsp.Substring(0, 4) + gcjhv_sub_type;
                            }

                            break;
                        default:
                            res1 = "";
                            break;
                    }

                    // The version text is also joined with a fixed string and cut to six
                    // characters. These three assignments happen only for attribute 131.
                    soft_ver = Strings.Left(
                        res1 + (string) tv.dak(), 6);
                    type_no = tmpCapaDisp;
                    capa_disp = capa_dsp_def;
                }
            }
        }

        /// <summary>
        ///     D型用能力再判定
        /// </summary>
        /// <param name="address">マシンアドレス</param>
        /// <param name="capacity">能力</param>
        /// <returns>ソフトウェアバージョン文字列</returns>
        private string GetDTypeSoftVersion(int address, out int capacity)
        {
            // An empty reply leaves capacity 999 and an empty version text.
            var res1 = "";
            capacity = 999;

            // MNETコマンドを送信する
            var command = (string) tv.dmd();
            var xRes = _mtNetPackage.MonManager.Polling(command, address);
            if (xRes != "")
            {
                // Characters 17 and 18 are read with a fixed prefix by Val and masked with 6,
                // keeping bits 1 and 2. Bit 1 selects 160 over 140, and bit 2 selects the second
                // version text. Example: 11 & 6 = 2 gives 160 with the first text, and 12 & 6 = 4
                // gives 140 with the second.
                switch (int.Parse(Conversion.Val(
                    (string) tv.cue() + Strings.Mid(xRes, 17, 2)).ToString()) & 6)
                {
                    case 0:
                        capacity = 140;
                        res1 = (string) tv.egt();
                        break;
                    case 2:
                        capacity = 160;
                        res1 = (string) tv.egt();
                        break;
                    case 4:
                        capacity = 140;
                        res1 = (string) tv.glb();
                        break;
                    case 6:
                        capacity = 160;
                        res1 = (string) tv.glb();
                        break;
                    default:
                        capacity = 999;
                        res1 = (string) tv.egt();
                        break;
                }
            }

            return res1;
        }

        /// <summary>
        /// 90タイプのPLUSOS半田付判定
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        private int GetPlusOsCapacity(int address)
        {
            // Returns 0 for an empty reply, and 999 for masked values 5 to 7.
            var RetVal = 0;

            // MNETコマンドを送信する
            var command = (string) tv.dmd();
            var xRes = _mtNetPackage.MonManager.Polling(command, address);
            if (xRes != "")
            {
                // The same reply characters are masked with 7 here, and English builds use their
                // own capacity table. Example: 19 & 7 = 3 gives 125 in English and 140 otherwise.
                var tmpVal = int.Parse(Conversion.Val(
                    (string) tv.cue() + Strings.Mid(xRes, 17, 2)).ToString()) & 7;

                var lngPhase = 0;
                // 英語版の場合
                if (English.IsEnglish)
                {
                    switch (tmpVal)
                    {
                        case 0:
                        case 1:
                            lngPhase = 71;
                            break;
                        case 2:
                            lngPhase = 100;
                            break;
                        case 3:
                            lngPhase = 125;
                            break;
                        case 4:
                            lngPhase = 140;
                            break;
                        default:
                            lngPhase = 999;
                            break;
                    }
                }
                else
                {
                    switch (tmpVal)
                    {
                        case 0:
                        case 1:
                            lngPhase = 80;
                            break;
                        case 2:
                            lngPhase = 112;
                            break;
                        case 3:
                            lngPhase = 140;
                            break;
                        case 4:
                            lngPhase = 160;
                            break;
                        default:
                            lngPhase = 999;
                            break;
                    }
                }

                RetVal = lngPhase;
            }

            return RetVal;
        }

        /// <summary>
        /// PACのH/P-C,H/R判定
        /// </summary>
        /// <param name="office"></param>
        /// <returns></returns>
        private string GetPacModelType(int office)
        {
            // Characters 13 and 14 of the reply select one of five model texts, with a fixed
            // default for any other value. An empty reply returns an empty string.
            var RetVal = "";

            // MNETコマンドを送信する
            var secCommand = (string) tv.gkr();
            var xRes = _mtNetPackage.MonManager.Polling(secCommand, office);
            if (xRes != "")
            {
                var modelType = Strings.Mid(xRes, 13, 2);
                if (modelType == (string) tv.gks())
                {
                    RetVal = (string) tv.gkv();
                }
                else if (modelType == (string) tv.gkt())
                {
                    RetVal = (string) tv.gkw();
                }
                else if (modelType == (string) tv.cuq())
                {
                    RetVal = (string) tv.gkx();
                }
                else if (modelType == (string) tv.cup())
                {
                    RetVal = (string) tv.gky();
                }
                else if (modelType == (string) tv.gku())
                {
                    RetVal = (string) tv.gkz();
                }
                else
                {
                    RetVal = (string) tv.gla();
                }
            }

            return RetVal;
        }

        /// <summary>
        /// DS型判定
        /// </summary>
        /// <param name="office"></param>
        /// <returns></returns>
        private int GetDsType(int office)
        {
            // Returns 1 only when the value read from reply characters 13 and 14 is 128 or more. A
            // missing ACK after one retry, or a failed read, gives 0. Example: 128 gives 1 and 127
            // gives 0.
            var RetVal = 0;

            // MNETコマンドを送信する
            var dsCommand = (string) tv.dmd();
            var sndCnt = _mtNetPackage.MonManager.Transmit(dsCommand, office, false);
            if (sndCnt != ACK_RCV)
            {
                // リトライする
                sndCnt = _mtNetPackage.MonManager.Transmit(dsCommand, office, false);
            }

            if (sndCnt == ACK_RCV)
            {
                var xRes = "";
                int rcvCnt;

                // The drain loop keeps the last text read, as in MonitorCapacityInfo.
                do
                {
                    rcvCnt = _mtNetPackage.MonManager.Receive(office, out xRes);
                } while (rcvCnt > 0);

                if (rcvCnt != -1)
                {
                    var tmpVal = (int) Conversion.Val(
                        (string) tv.cue() + Strings.Mid(xRes, 13, 2));

                    if (tmpVal >= 128)
                    {
                        RetVal = 1; // +PIPING DS型機
                    }
                    else
                    {
                        RetVal = 0; // 標準機
                    }
                }
            }

            return RetVal;
        }

        /// <summary>
        /// cJ型判定
        /// </summary>
        /// <param name="officecode"></param>
        /// <returns></returns>
        private string GetCjType(int officecode)
        {
            // Uses the same send, retry and drain steps as GetDsType. Characters 13 to 16 select a
            // model text, and for the first match characters 17 and 18 choose between two. Returns
            // empty when there is no ACK or the read fails.
            var RetVal = "";

            // MNETコマンドを送信する
            var cimsrQueryCommand = (string) tv.gkb();

            var sndCnt = _mtNetPackage.MonManager.Transmit(cimsrQueryCommand, officecode, false);
            if (sndCnt != ACK_RCV)
            {
                // リトライする
                sndCnt = _mtNetPackage.MonManager.Transmit(cimsrQueryCommand, officecode, false);
            }

            if (sndCnt == ACK_RCV)
            {
                var xRes = "";
                int rcvCnt;
                do
                {
                    rcvCnt = _mtNetPackage.MonManager.Receive(officecode, out xRes);
                } while (rcvCnt > 0);

                if (rcvCnt != -1)
                {
                    var modelType = Strings.Mid(xRes, 13, 4);
                    if (modelType == (string) tv.gkc())
                    {
                        if (Strings.Mid(xRes, 17, 2) == (string) tv.ecj())
                        {
                            RetVal = (string) tv.gkj();
                        }
                        else
                        {
                            RetVal = (string) tv.gkk();
                        }
                    }
                    else if (modelType == (string) tv.gkd())
                    {
                        RetVal = (string) tv.gkl();
                    }
                    else if (modelType == (string) tv.gke())
                    {
                        RetVal = (string) tv.gkm();
                    }
                    else if (modelType == (string) tv.gkf())
                    {
                        RetVal = (string) tv.gkn();
                    }
                    else if (modelType == (string) tv.gkg())
                    {
                        RetVal = (string) tv.gko();
                    }
                    else if (modelType == (string) tv.gkh())
                    {
                        RetVal = (string) tv.gkp();
                    }
                    else if (modelType == (string) tv.gki())
                    {
                        RetVal = (string) tv.gkq();
                    }
                    else
                    {
                        RetVal = (string) tv.ejy();
                    }
                }
            }

            return RetVal;
        }

        /// <summary>
        /// マルチバイト文字に対応したMidメソッド
        /// </summary>
        /// <param name="rel_value"></param>
        /// <param name="start_num"></param>
        /// <param name="long_num"></param>
        /// <returns></returns>
        private string MidByBytes(string rel_value, int start_num, int long_num)
        {
            // Takes a substring by byte position in one fixed encoding, so a character that takes
            // two bytes counts as two. Example: "0512" with start 3 and length 2 gives "12"; with
            // length 5, the length is cut to the 2 bytes that remain.
            var Strto = "";
            // Empty input, or a start beyond the character count, returns an empty string. The
            // start is compared with the character count but used as a byte offset.
            if (rel_value.Length > 0 && start_num <= rel_value.Length)
            {
                var enc = Encoding.GetEncoding((string) tv.czy());
                var Strtmp = enc.GetBytes(rel_value);
                if (start_num - 1 + long_num > Strtmp.Length)
                {
                    long_num = Strtmp.Length - (start_num - 1);
                }

                Strto = enc.GetString(Strtmp, start_num - 1, long_num);
            }

            return Strto;
        }

        /// <summary>全角１桁を半角１桁で返す</summary>
        /// <returns></returns>
        private string Dsp2Hankaku() => 0.ToString((string) tv.cuj()).Substring(1, 1);

        /// <summary>
        /// PlusOS判定用
        /// </summary>
        /// <returns></returns>
        private bool IsPlusOs() => false;

        /// <summary>
        /// 機種名指定文字列置き換え処理
        /// </summary>
        /// <param name="source"></param>
        /// <param name="start"></param>
        /// <param name="length"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private string ReplaceAt(string source, int start, int length, string value)
        {
            // Replaces min(value length, length) characters of source, starting at the 1-based
            // start, with the whole value. Example: with 36 spaces, start 2, length 4 and value
            // "AB", s1 = 1 and s2 = 4, and the result is one space + "AB" + characters 4 to 36,
            // still 36 long. With "ABCDEF", s2 = 6 and all six characters go in, giving 38.
            var xx = "";
            var s1 = start - 1;
            var len = value.Length;
            if (len > length)
            {
                len = length;
            }

            var s2 = s1 + len + 1;

            // A start of 1, or a source too short for the span, returns an empty string. Every
            // later ReplaceAt on that empty result also returns empty, so the whole label comes
            // out blank.
            if (s1 > 0 && source.Length >= s1 && source.Length >= s2)
            {
                xx = Strings.Mid(source, 1, s1) + value + Strings.Mid(source, s2);
            }

            return xx;
        }

        /// <summary>
        /// アドレスラベルの（置換文字列を）取得を行います
        /// </summary>
        /// <returns></returns>
        public string getAdrString()
        {
            // English builds get a different address label. ExtractKisyLabelFromUnitTypeName and
            // the label builders all use this same text.
            if (English.IsEnglish)
            {   //英語の場合
                return (string) tv.gka();
            }
            return (string) tv.gjz();
        }

        /// <summary>
        /// 型式名文字列作成処理(型式名改廃対応）
        /// </summary>
        /// <returns>型式名文字列</returns>
        public string MakeUnitTypeNameForOutDoorUnit()
        {
            // 能力取得
            var tmpCapa = 0;
            // The outdoor label is built in two steps. First a leading name, top, is chosen from
            // the attribute code or the kisyu name plus capacity; then a layout chosen by the
            // trimmed kisyu name places top, the address label and the versions into a fixed-width
            // string. Capacity is 0 for classes without IOperationStatus.
            var officeCode = Address;
            if (this is IOperationStatus)
            {
                tmpCapa = ((IOperationStatus) this).Capacity;
            }

            // 先頭取得文字列
            var top = "";

            // DataDspBuf初期化
            var DispStr = Strings.Space(40);

            string wUnitType;
            // Attribute codes 132, 167, 168 and 152 each use one fixed leading name without
            // capacity. Code 155 chooses by kisyu name, and every other code goes to the long list
            // under default.
            switch (AttributeCode)
            {
                case 132:
                    top = (string) tv.dgd();
                    break;
                case 167:
                    top = (string) tv.dge();
                    break;
                case 168:
                    top = (string) tv.gcr();
                    break;
                case 152:
                    top = Properties.Resources.UnitAttribute_002;
                    break;
                case 155:
                    // For 155 the last three characters of the capacity are used. A kisyu name
                    // with no match leaves top empty.
                    wUnitType = Strings.RTrim(UnitType);
                    if (wUnitType == (string) tv.egj())
                    {
                        top = (string) tv.ghg() + Strings.Right(tmpCapa.ToString(), 3) + (string) tv.ghh();
                    }
                    else if (wUnitType == (string) tv.egk())
                    {
                        top = (string) tv.ghi() + Strings.Right(tmpCapa.ToString(), 3);
                    }
                    else if (wUnitType == (string) tv.egl())
                    {
                        top = (string) tv.ghj() + Strings.Right(tmpCapa.ToString(), 3);
                    }
                    else if (wUnitType == (string) tv.egm())
                    {
                        top = (string) tv.ghj() + Strings.Right(tmpCapa.ToString(), 3) + (string) tv.ghk();
                    }

                    break;
                default:
                    var s_kaisha = "";
                    var M_KAI = "";
                    var lName = "";

                    // For the kisyu names that use it, M-spec 4 adds extra text to the leading
                    // name: a suffix (M_KAI) in English builds and a middle part (s_kaisha)
                    // otherwise.
                    if (English.IsEnglish)
                    {
                        if (MSpec == 4)
                        {
                            M_KAI = (string) tv.ghl();
                        }

                        lName = (string) tv.ghm();
                    }
                    else
                    {
                        if (MSpec == 4)
                        {
                            s_kaisha = (string) tv.cuk();
                        }

                        lName = (string) tv.ghn();
                    }

                    wUnitType = Strings.RTrim(UnitType);
                    // capa3 and capa4 format the capacity with fixed format strings and left-pad
                    // it with spaces to at least 3 or 4 characters. Example: if the formatted text
                    // is "80", capa3 is " 80" and capa4 is "  80".
                    var capa3 = tmpCapa.ToString((string) tv.gid()).PadLeft(3);
                    var capa4 = tmpCapa.ToString((string) tv.ghx()).PadLeft(4);
                    // The kisyu name is compared after RTrim, so trailing spaces from the unit do
                    // not block a match. The layout step below compares after a full Trim.
                    if (wUnitType == (string) tv.egn())
                    {
                        top = (string) tv.ghw() + s_kaisha + capa4 + lName + M_KAI;
                    }
                    else if (wUnitType == (string) tv.ego())
                    {
                        top = (string) tv.ghy() + s_kaisha + capa4 + (string) tv.ghn();
                    }
                    else if (wUnitType == (string) tv.egt())
                    {
                        top = (string) tv.ghz() + capa4 + (string) tv.gia();
                    }
                    else if (wUnitType == (string) tv.gho())
                    {
                        top = (string) tv.gib() + capa4 + (string) tv.gia();
                    }
                    else if (wUnitType == (string) tv.egp())
                    {
                        top = (string) tv.gic() + s_kaisha + capa3 + lName;
                    }
                    else if (wUnitType == (string) tv.ghp())
                    {
                        // A few kisyu names also choose the suffix by comparing the capacity text
                        // with fixed strings.
                        if (tmpCapa.ToString() == (string) tv.gie())
                        {
                            top = (string) tv.ghz() + capa3 + (string) tv.gif();
                        }
                        else
                        {
                            top = (string) tv.ghz() + capa3 + (string) tv.gig();
                        }
                    }
                    else if (wUnitType == (string) tv.ghq())
                    {
                        top = (string) tv.ghz() + capa3 + (string) tv.gih();
                    }
                    else if (wUnitType == (string) tv.egq())
                    {
                        top = (string) tv.gic() + s_kaisha + capa4 + (string) tv.ghn();
                    }
                    else if (wUnitType == (string) tv.egs())
                    {
                        if (English.IsEnglish)
                        {
                            // For this kisyu name, characters 5 and 6 of the software version
                            // choose between two leading names.
                            if (Strings.Mid(SoftwareVersion, 5, 2) == (string) tv.eao())
                            {
                                top = (string) tv.gii() + capa4;
                            }
                            else
                            {
                                top = (string) tv.gij() + capa4;
                            }
                        }
                        else
                        {
                            if (Strings.Mid(SoftwareVersion, 5, 2) == (string) tv.eao())
                            {
                                top = (string) tv.gik() + capa4 + (string) tv.gil();
                            }
                            else
                            {
                                top = (string) tv.gim() + capa4 + (string) tv.gia();
                            }
                        }
                    }
                    else if (wUnitType == (string) tv.ghr())
                    {
                        top = (string) tv.gii() + capa3;
                    }
                    else if (wUnitType == (string) tv.ghs())
                    {
                        top = (string) tv.gij() + capa3;
                    }
                    else if (wUnitType == (string) tv.ght())
                    {
                        if (English.IsEnglish)
                        {
                            top = (string) tv.gii() + capa3 + (string) tv.gin();
                        }
                        else
                        {
                            top = (string) tv.gik() + capa3 + (string) tv.gio();
                        }
                    }
                    else if (wUnitType == (string) tv.egr())
                    {
                        top = (string) tv.gip() + capa4 + (string) tv.ghn();
                    }
                    else if (wUnitType == (string) tv.ehg())
                    {
                        top = (string) tv.ghw() + capa4 + (string) tv.giq();
                    }
                    else if (wUnitType == (string) tv.ehh())
                    {
                        top = (string) tv.gic() + capa4 + (string) tv.giq();
                    }
                    else if (wUnitType == (string) tv.ghu())
                    {
                        top = (string) tv.ghz() + capa3 + (string) tv.gir();
                    }
                    else if (wUnitType == (string) tv.egz())
                    {
                        top = (string) tv.gis() + capa3 + (string) tv.git();
                    }
                    else if (wUnitType == (string) tv.egx())
                    {
                        top = (string) tv.giu() + capa3 + (string) tv.giv();
                    }
                    else if (wUnitType == (string) tv.ehw() || wUnitType == (string) tv.ehf())
                    {
                        top = (string) tv.giu() + capa3 + (string) tv.gif();
                    }
                    else if (wUnitType == (string) tv.ghv())
                    {
                        top = (string) tv.ghz() + capa3 + (string) tv.ghh();
                    }
                    else if (wUnitType == (string) tv.ehd() || wUnitType == (string) tv.ehe() ||
                             wUnitType == (string) tv.ehu() || wUnitType == (string) tv.ehv())
                    {
                        top = (string) tv.ghz() + capa3 + (string) tv.giw();
                    }
                    else if (wUnitType == (string) tv.ehi())
                    {
                        top = (string) tv.giu() + capa3;
                    }
                    else if (wUnitType == (string) tv.ehj())
                    {
                        top = (string) tv.gix() + capa3;
                    }
                    else if (wUnitType == (string) tv.ehl() || wUnitType == (string) tv.eht())
                    {
                        top = (string) tv.gic() + capa3;
                    }
                    else if (wUnitType == (string) tv.eho() || wUnitType == (string) tv.ehs())
                    {
                        top = (string) tv.giy() + capa3;
                    }
                    else if (wUnitType == (string) tv.eha())
                    {
                        top = (string) tv.gix() + capa3 + (string) tv.gia();
                    }
                    else if (wUnitType == (string) tv.ehb())
                    {
                        top = (string) tv.gix() + capa3 + (string) tv.giz();
                    }
                    else if (wUnitType == (string) tv.ejd() || wUnitType == (string) tv.ehm() ||
                             wUnitType == (string) tv.ehp())
                    {
                        top = (string) tv.gja() + capa3;
                    }
                    else if (wUnitType == (string) tv.ehq())
                    {
                        top = (string) tv.ghw() + capa3;
                    }
                    else if (wUnitType == (string) tv.ehr())
                    {
                        top = (string) tv.gjb() + capa3;
                    }
                    else if (wUnitType == (string) tv.ehz() || wUnitType == (string) tv.eia())
                    {
                        top = (string) tv.ghz() + capa3 + (string) tv.gjc();
                    }
                    else if (wUnitType == (string) tv.ehx())
                    {
                        top = (string) tv.ghz() + capa3 + (string) tv.gjd();
                    }
                    else if (wUnitType == (string) tv.ehy())
                    {
                        if (tmpCapa.ToString() == (string) tv.gie() || tmpCapa.ToString() == (string) tv.gje())
                        {
                            top = (string) tv.ghz() + capa3 + (string) tv.gjf();
                        }
                        else
                        {
                            top = (string) tv.ghz() + capa3 + (string) tv.gjg();
                        }
                    }
                    else if (wUnitType == (string) tv.ehk())
                    {
                        top = (string) tv.gic() + capa3;
                    }
                    else if (wUnitType == (string) tv.ehn())
                    {
                        top = (string) tv.giy() + capa3;
                    }
                    else if (wUnitType == (string) tv.eid() || wUnitType == (string) tv.eie())
                    {
                        top = (string) tv.gic() + capa3;
                    }
                    else if (wUnitType == (string) tv.eif() || wUnitType == (string) tv.eig())
                    {
                        top = (string) tv.giu() + capa3;
                    }
                    else if (wUnitType == (string) tv.eib())
                    {
                        top = (string) tv.gjh() + capa3 + (string) tv.gji();
                    }
                    else if (wUnitType == (string) tv.eic())
                    {
                        top = (string) tv.gjb() + capa3 + (string) tv.gji();
                    }
                    else if (wUnitType == (string) tv.eij())
                    {
                        top = (string) tv.ghy() + capa3;
                    }
                    else if (wUnitType == (string) tv.eih())
                    {
                        top = (string) tv.gjj() + capa3;
                    }
                    else if (wUnitType == (string) tv.eil() || wUnitType == (string) tv.eim() ||
                             wUnitType == (string) tv.ein())
                    {
                        top = (string) tv.gjk() + capa3 + (string) tv.gjl();
                    }
                    else if (wUnitType == (string) tv.eiq())
                    {
                        top = (string) tv.giu() + capa3 + (string) tv.ghk();
                    }
                    else if (wUnitType == (string) tv.eik())
                    {
                        top = (string) tv.gjm() + capa3 + (string) tv.gig();
                    }
                    else if (wUnitType == (string) tv.eii())
                    {
                        top = (string) tv.gjj() + capa3 + (string) tv.gig();
                    }
                    else if (wUnitType == (string) tv.eir())
                    {
                        top = (string) tv.giu() + capa4;
                    }
                    else if (wUnitType == (string) tv.eis())
                    {
                        top = (string) tv.gix() + capa4;
                    }
                    else if (wUnitType == (string) tv.eit())
                    {
                        top = (string) tv.gic() + capa4;
                    }
                    else if (wUnitType == (string) tv.eiu())
                    {
                        top = (string) tv.giy() + capa4;
                    }
                    else if (wUnitType == (string) tv.eiv())
                    {
                        top = (string) tv.ghw() + capa4;
                    }
                    else if (wUnitType == (string) tv.eiw())
                    {
                        top = (string) tv.gjb() + capa4;
                    }
                    else if (wUnitType == (string) tv.eio())
                    {
                        top = (string) tv.gjk() + capa3 + (string) tv.gjn();
                    }
                    else if (wUnitType == (string) tv.eip())
                    {
                        top = (string) tv.gjk() + capa3 + (string) tv.gjo();
                    }
                    else if (wUnitType == (string) tv.eix())
                    {
                        top = (string) tv.giu() + capa3 + (string) tv.gjg();
                    }
                    else if (wUnitType == (string) tv.eiy())
                    {
                        top = (string) tv.gjp() + capa3 + (string) tv.gil();
                    }
                    else if (wUnitType == (string) tv.eiz())
                    {
                        top = (string) tv.gjq() + capa3 + (string) tv.gil();
                    }
                    else if (wUnitType == (string) tv.eja())
                    {
                        top = (string) tv.gjr() + capa3 + (string) tv.gjs();
                    }
                    else if (wUnitType == (string) tv.ejb())
                    {
                        top = (string) tv.gjt() + capa3 + (string) tv.gju();
                    }
                    else if (wUnitType == (string) tv.ejc())
                    {
                        top = (string) tv.gjv() + capa3 + (string) tv.csd();
                    }
                    else
                    {
                        // A kisyu name not in the list gets one fixed leading name.
                        top = (string) tv.gjw();
                    }

                    break;
            }

            // The address label ends with the last three characters of a fixed prefix joined with
            // the address. The main version label starts with fixed text, and the sub version
            // label has none.
            var adrLabel = getAdrString() + Strings.Right((string) tv.czz() + officeCode, 3);
            var mainVerLabel = (string) tv.csc()
                               + Conversion.Val(Strings.Left(SoftwareVersion, 2))
                               + Dsp2Hankaku()
                               + MidByBytes(SoftwareVersion, 3, 2);
            var subVerLabel = Conversion.Val(Strings.Left(SubSoftwareVersion, 2))
                              + Dsp2Hankaku()
                              + MidByBytes(SubSoftwareVersion, 3, 2);

            // Each group of kisyu names has its own buffer width and field positions; ReplaceAt
            // gives an empty string if a buffer is too short for a position.
            var trimType = Strings.Trim(UnitType);
            // For this name the buffer is either 43 spaces or a fixed template, chosen by the
            // capacity text.
            if (trimType == (string) tv.ghp())
            {
                if (tmpCapa.ToString() == (string) tv.gie())
                {
                    DispStr = Strings.Space(43);
                }
                else
                {
                    DispStr = (string) tv.gjx();
                }

                DispStr = ReplaceAt(DispStr, 2, 17, top);
                DispStr = ReplaceAt(DispStr, 20, 9, adrLabel);

                if (!IsPlusOs())
                {
                    DispStr = ReplaceAt(DispStr, 30, 15, mainVerLabel + (string) tv.diu() + subVerLabel);
                }
            }
            else if (trimType == (string) tv.ghu() || trimType == (string) tv.ehi() ||
                     trimType == (string) tv.ehj() || trimType == (string) tv.ehl() ||
                     trimType == (string) tv.eho() || trimType == (string) tv.egx() ||
                     trimType == (string) tv.eha() || trimType == (string) tv.ehq() ||
                     trimType == (string) tv.ehr() || trimType == (string) tv.ehs() ||
                     trimType == (string) tv.eht() || trimType == (string) tv.ejd() ||
                     trimType == (string) tv.ehm() || trimType == (string) tv.ehp() ||
                     trimType == (string) tv.ehk() || trimType == (string) tv.ehn() ||
                     trimType == (string) tv.eid() || trimType == (string) tv.eif() ||
                     trimType == (string) tv.eie() || trimType == (string) tv.eig() ||
                     trimType == (string) tv.egk() || trimType == (string) tv.egl() ||
                     trimType == (string) tv.eij() || trimType == (string) tv.eih() ||
                     trimType == (string) tv.eiy() || trimType == (string) tv.eiz())
            {
                // This group starts from a fixed template instead of spaces.
                DispStr = (string) tv.gjy();

                DispStr = ReplaceAt(DispStr, 2, 19, top);
                DispStr = ReplaceAt(DispStr, 22, 9, adrLabel);

                if (!IsPlusOs())
                {
                    DispStr = ReplaceAt(DispStr, 32, 13, mainVerLabel + (string) tv.diu() + subVerLabel);
                }
            }
            else if (trimType == (string) tv.eir() || trimType == (string) tv.eis() ||
                     trimType == (string) tv.eit() || trimType == (string) tv.eiu() ||
                     trimType == (string) tv.eiv() || trimType == (string) tv.eiw())
            {
                DispStr = Strings.Space(41);

                // top is padded to 16 characters before it is written into a 13-wide field, so all
                // 16 characters go in and the string grows by 3.
                DispStr = ReplaceAt(DispStr, 2, 13,
                    Strings.Left(top + Strings.Space(16),
                        16));

                DispStr = ReplaceAt(DispStr, 16, 9, adrLabel);

                if (!IsPlusOs())
                {
                    DispStr = ReplaceAt(DispStr, 26, 16, mainVerLabel + (string) tv.diu() + subVerLabel);
                }
            }
            else if (trimType == (string) tv.ehd() || trimType == (string) tv.ehe() ||
                     trimType == (string) tv.ehu() || trimType == (string) tv.ehv() ||
                     trimType == (string) tv.ghv() || trimType == (string) tv.egj() ||
                     trimType == (string) tv.egz() || trimType == (string) tv.ehb() ||
                     trimType == (string) tv.ehw() || trimType == (string) tv.ehf() ||
                     trimType == (string) tv.eib() || trimType == (string) tv.eic() ||
                     trimType == (string) tv.eik() || trimType == (string) tv.eii() ||
                     trimType == (string) tv.eiq() || trimType == (string) tv.eio() ||
                     trimType == (string) tv.eip() || trimType == (string) tv.ejb() ||
                     trimType == (string) tv.eix())
            {
                DispStr = Strings.Space(44);

                DispStr = ReplaceAt(DispStr, 2, 19, top);
                DispStr = ReplaceAt(DispStr, 22, 9, adrLabel);

                if (!IsPlusOs())
                {
                    DispStr = ReplaceAt(DispStr, 32, 13, mainVerLabel + (string) tv.diu() + subVerLabel);
                }
            }
            else if (trimType == (string) tv.ehz() || trimType == (string) tv.eia() ||
                     trimType == (string) tv.eja())
            {
                DispStr = Strings.Space(44);

                DispStr = ReplaceAt(DispStr, 2, 18, top);
                DispStr = ReplaceAt(DispStr, 21, 9, adrLabel);

                if (!IsPlusOs())
                {
                    DispStr = ReplaceAt(DispStr, 31, 15, mainVerLabel + (string) tv.diu() + subVerLabel);
                }
            }
            else if (trimType == (string) tv.ehx())
            {
                DispStr = Strings.Space(44);

                DispStr = ReplaceAt(DispStr, 2, 17, top);
                DispStr = ReplaceAt(DispStr, 20, 9, adrLabel);

                if (!IsPlusOs())
                {
                    // This group joins the two versions with a different separator.
                    DispStr = ReplaceAt(DispStr, 29, 15, mainVerLabel + (string) tv.cwp() + subVerLabel);
                }
            }
            else if (trimType == (string) tv.ehy())
            {
                DispStr = Strings.Space(42);

                DispStr = ReplaceAt(DispStr, 2, 17, top);
                DispStr = ReplaceAt(DispStr, 19, 10, adrLabel);

                if (!IsPlusOs())
                {
                    DispStr = ReplaceAt(DispStr, 29, 15, mainVerLabel + (string) tv.diu() + subVerLabel);
                }
            }
            else if (trimType == (string) tv.eil() || trimType == (string) tv.eim() ||
                     trimType == (string) tv.ein())
            {
                DispStr = Strings.Space(43);

                DispStr = ReplaceAt(DispStr, 2, 16, top);
                DispStr = ReplaceAt(DispStr, 19, 9, adrLabel);

                if (!IsPlusOs())
                {
                    DispStr = ReplaceAt(DispStr, 29, 15, mainVerLabel + (string) tv.diu() + subVerLabel);
                }
            }
            else if (trimType == (string) tv.egm())
            {
                DispStr = Strings.Space(42);

                // This name, like the default layout, shows only the main version without the sub
                // version.
                DispStr = ReplaceAt(DispStr, 2, 14, top);
                DispStr = ReplaceAt(DispStr, 19, 9, adrLabel);

                if (!IsPlusOs())
                {
                    DispStr = ReplaceAt(DispStr, 31, 9, mainVerLabel);
                }
            }
            else if (trimType == (string) tv.ejc())
            {
                DispStr = Strings.Space(40);

                DispStr = ReplaceAt(DispStr, 2, 12, top);
                DispStr = ReplaceAt(DispStr, 16, 9, adrLabel);

                // This group writes the versions without the IsPlusOs check.
                DispStr = ReplaceAt(DispStr, 26, 15, mainVerLabel + (string) tv.diu() + subVerLabel);
            }
            else
            {
                // Any other kisyu name is written into the initial 40-space buffer.
                DispStr = ReplaceAt(DispStr, 2, 14, top);
                DispStr = ReplaceAt(DispStr, 19, 9, adrLabel);

                if (!IsPlusOs())
                {
                    DispStr = ReplaceAt(DispStr, 31, 9, mainVerLabel);
                }
            }

            return DispStr;
        }

        internal string GetMonDispChar()
        {
            // Chooses a short label by kisyu code, in some cases also by attribute code or English
            // build. A case whose attribute test fails leaves the label empty. An unlisted kisyu
            // code is shown as the code in a fixed format, and 999 gives an empty label.
            var _monDispChar = "";
            switch (_kisyuCode)
            {
                case 0:
                    _monDispChar = "";
                    break;
                case 1:
                    _monDispChar = "";
                    break;
                case 2:
                    _monDispChar = (string) tv.gfl();
                    break;
                case 3:
                    _monDispChar = "";
                    break;
                case 7:
                case 39:
                    _monDispChar = (string) tv.gfm();
                    break;
                case 8:
                    _monDispChar = (string) tv.gfn();
                    break;
                case 9:
                    _monDispChar = (string) tv.gfo();
                    break;
                case 10:
                    _monDispChar = (string) tv.gfo();
                    break;
                case 11:
                    _monDispChar = (string) tv.gfp();
                    break;
                case 12:
                    _monDispChar = (string) tv.gfq();
                    break;
                case 13:
                case 97:
                    if (English.IsEnglish)
                    {
                        _monDispChar = (string) tv.gfr();
                    }
                    else
                    {
                        _monDispChar = (string) tv.gfs();
                    }

                    break;
                case 14:
                    if (English.IsEnglish)
                    {
                        _monDispChar = (string) tv.gft();
                    }
                    else
                    {
                        _monDispChar = (string) tv.gfu();
                    }

                    break;
                case 15:
                case 98:
                    if (English.IsEnglish)
                    {
                        _monDispChar = "";
                    }
                    else
                    {
                        _monDispChar = (string) tv.gfv();
                    }

                    break;
                case 17:
                    if (_attributeCode == 127)
                    {
                        _monDispChar = (string) tv.gfw();
                    }
                    else if (_attributeCode == 131)
                    {
                        _monDispChar = (string) tv.gfx();
                    }

                    break;
                case 25:
                    if (English.IsEnglish)
                    {
                        _monDispChar = "";
                    }
                    else
                    {
                        _monDispChar = (string) tv.gfy();
                    }

                    break;
                case 33:
                    if (_attributeCode == 128)
                    {
                        _monDispChar = (string) tv.gfz();
                    }

                    break;
                case 34:
                    switch (_attributeCode)
                    {
                        case 128:
                            _monDispChar = (string) tv.gga();
                            break;
                        case 131:
                        case 132:
                            _monDispChar = (string) tv.gfl();
                            break;
                    }

                    break;
                case 35:
                    if (_attributeCode == 128)
                    {
                        _monDispChar = (string) tv.ggb();
                    }

                    break;
                case 36:
                    if (_attributeCode == 128)
                    {
                        if (_factoryPlaceCode == 2)
                        {
                            _monDispChar = (string) tv.ggb();
                        }
                        else
                        {
                            _monDispChar = (string) tv.ggc();
                        }
                    }

                    break;
                case 40:
                    _monDispChar = (string) tv.gfn();
                    break;
                case 41:
                case 42:
                    _monDispChar = (string) tv.gfo();
                    break;
                case 46:
                    if (English.IsEnglish)
                    {
                        _monDispChar = (string) tv.gft();
                    }
                    else
                    {
                        _monDispChar = (string) tv.gfu();
                    }

                    break;
                case 49:
                    if (_attributeCode == 131)
                    {
                        _monDispChar = (string) tv.gfx();
                    }

                    break;
                case 68:
                    if (_attributeCode == 131)
                    {
                        _monDispChar = (string) tv.ggd();
                    }

                    break;
                case 81:
                case 82:
                    if (_attributeCode == 131)
                    {
                        _monDispChar = (string) tv.gge();
                    }

                    break;
                case 85:
                case 86:
                    if (_attributeCode == 131 || _attributeCode == 128)
                    {
                        _monDispChar = (string) tv.ggf();
                    }

                    break;
                case 87:
                    if (_attributeCode == 131)
                    {
                        _monDispChar = (string) tv.ggg();
                    }
                    else if (_attributeCode == 128)
                    {
                        _monDispChar = (string) tv.ggh();
                    }

                    break;
                case 99:
                    if (_attributeCode == 131)
                    {
                        _monDispChar = (string) tv.ggi();
                    }

                    break;
                case 100:
                    if (_attributeCode == 131)
                    {
                        _monDispChar = (string) tv.ggj();
                    }

                    break;
                case 101:
                    _monDispChar = (string) tv.ggk();

                    break;
                case 102:
                    if (_attributeCode == 131)
                    {
                        _monDispChar = (string) tv.ggl();
                    }

                    break;
                case 128:
                case 131:
                    // Inside this case the kisyu code is 128 or 131, so the first test can hold
                    // only for kisyu 131 with attribute 145 and type 16. Attribute 146 with type
                    // 17 passes for either kisyu code.
                    if (_attributeCode == 145 && _kisyuCode == 131 && _typeCode == 16 ||
                        _attributeCode == 146 && _typeCode == 17)
                    {
                        _monDispChar = (string) tv.ggm();
                    }
                    else
                    {
                        _monDispChar = (string) tv.ggn();
                    }

                    break;
                case 239:
                    _monDispChar = (string) tv.ggo();

                    break;
                case 240:
                    if (_attributeCode == 149)
                    {
                        if (English.IsEnglish)
                        {
                            _monDispChar = (string) tv.ggp();
                        }
                        else
                        {
                            _monDispChar = (string) tv.ggq();
                        }
                    }
                    else if (_attributeCode == 154)
                    {
                        if (English.IsEnglish)
                        {
                            _monDispChar = "";
                        }
                        else
                        {
                            _monDispChar = (string) tv.ggr();
                        }
                    }
                    else if (English.IsEnglish)
                    {
                        _monDispChar = (string) tv.ggs();
                    }
                    else
                    {
                        _monDispChar = (string) tv.ggt();
                    }

                    break;
                case 241:
                    if (_attributeCode == 149)
                    {
                        if (English.IsEnglish)
                        {
                            _monDispChar = (string) tv.ggu();
                        }
                        else
                        {
                            _monDispChar = (string) tv.ggv();
                        }
                    }
                    else if (_attributeCode == 154)
                    {
                        if (English.IsEnglish)
                        {
                            _monDispChar = "";
                        }
                        else
                        {
                            _monDispChar = (string) tv.ggw();
                        }
                    }
                    else if (English.IsEnglish)
                    {
                        _monDispChar = (string) tv.ggx();
                    }
                    else
                    {
                        _monDispChar = (string) tv.ggy();
                    }

                    break;
                case 242:
                    if (_attributeCode == 149)
                    {
                        _monDispChar = (string) tv.ggz();
                    }
                    else if (English.IsEnglish)
                    {
                        _monDispChar = (string) tv.gha();
                    }
                    else
                    {
                        _monDispChar = (string) tv.ghb();
                    }

                    break;
                case 243:
                    if (_attributeCode == 149)
                    {
                        _monDispChar = (string) tv.ghc();
                    }
                    else if (English.IsEnglish)
                    {
                        _monDispChar = (string) tv.ghd();
                    }
                    else
                    {
                        _monDispChar = (string) tv.ghe();
                    }

                    break;
                case 244:
                    if (_attributeCode == 138)
                    {
                        _monDispChar = (string) tv.ghf();
                    }

                    break;
                case 255:
                    _monDispChar = (string) tv.ggn();
                    break;
                case 999:
                    _monDispChar = "";
                    break;
                default:
                    _monDispChar = _kisyuCode.ToString((string) tv.csp());
                    break;
            }

            return _monDispChar;
        }

        /// <summary>
        /// 能力値を表示文字列に変換します
        /// </summary>
        /// <param name="capa"></param>
        /// <returns></returns>
        public string ConvCHCapa(int capa)
        {
            // 101, 150 and 300 share one text; 102, 201 and 202 each have their own; every other
            // capacity gets a fixed default. GetUnitTypeName fills a template placeholder with
            // this text.
            switch (capa)
            {
                case 101:
                case 150:
                case 300:
                    return (string) tv.gfh();
                case 102:
                    return (string) tv.gfi();
                case 201:
                    return (string) tv.gfj();
                case 202:
                    return (string) tv.gfk();
                default:
                    return (string) tv.cur();
            }
        }

        /// <summary>
        /// スリム形の型名文字列作成
        /// </summary>
        /// <param name="kisyuCode">機種コード</param>
        /// <param name="minorChange1">マイナーチェンジ区別（ユニット型名用）</param>
        /// <param name="minorChange2">マイナーチェンジ区別（サブ型名用）</param>
        /// <returns></returns>
        private string GetSlimTypeName(int kisyuCode, int minorChange1, int minorChange2)
        {
            // The slim name is built as a base name, a fixed separator and a capacity part, and an
            // empty capacity part makes the whole result empty. Capacity is 999 for classes
            // without IOperationStatus, and 999 matches no case.
            var DispMsgBuf = "";
            var dispSlimType = "";
            var KaishaType = "";
            var Cnn = "";
            var flag_StrMessNoDsp = false;
            var tmpCapa = this is IOperationStatus ? ((IOperationStatus) this).Capacity : 999;

            // Kisyu 33, 34 and 35 set the base name here. Kisyu 36 gets one only at factory place
            // 2, further down.
            switch (kisyuCode)
            {
                case 33:
                    DispMsgBuf = (string) tv.gdo();
                    break;
                case 34:
                    DispMsgBuf = (string) tv.gdp();
                    // Kisyu 34 at factory place 2 with minorChange1 1 returns the base name alone,
                    // without separator or capacity part.
                    if (minorChange1 == 1 && _factoryPlaceCode == 2)
                    {
                        return DispMsgBuf;
                    }

                    break;
                case 35:
                    DispMsgBuf = (string) tv.gdq();
                    dispSlimType = (string) tv.gdr();
                    break;
            }

            // The prefix comes from minorChange2. A value of 1 gives one fixed prefix; 0 gives no
            // prefix when minorChange1 is 1 and another prefix when it is 0.
            switch (minorChange2)
            {
                case 0:
                    if (minorChange1 == 1)
                    {
                        KaishaType = "";
                    }
                    else
                    {
                        KaishaType = (string) tv.cuk();
                    }

                    break;
                case 1:
                    KaishaType = (string) tv.gds();
                    break;
            }

            // For kisyu 35, capacities 40 and 50, and also 25 and 28, switch to other base and
            // type texts and set flag_StrMessNoDsp. That flag drops the closing suffix and the
            // short factory-2 forms below.
            if (kisyuCode == 35)
            {
                if (tmpCapa == 40 || tmpCapa == 50)
                {
                    DispMsgBuf = (string) tv.gdt();
                    dispSlimType = (string) tv.gdu();
                    flag_StrMessNoDsp = true; //マイナーチェンジなし
                    KaishaType = (string) tv.gdv();
                }
            }

            if (kisyuCode == 35)
            {
                if (tmpCapa == 25 || tmpCapa == 28)
                {
                    DispMsgBuf = (string) tv.gdt();
                    dispSlimType = (string) tv.gdw();
                    flag_StrMessNoDsp = true; //マイナーチェンジなし
                    KaishaType = (string) tv.gdv();
                }
            }


            // Kisyu 36 at factory place 2 replaces base, type and prefix with its own texts and
            // also sets the flag.
            if (kisyuCode == 36 && _factoryPlaceCode == 2)
            {
                DispMsgBuf = (string) tv.gdx();
                dispSlimType = (string) tv.gdy();
                flag_StrMessNoDsp = true; //マイナーチェンジなし
                KaishaType = (string) tv.gdz();
            }

            // With minorChange1 0, capacity maps to a code text followed by the type text.
            // Example: kisyu 33 with capacity 9 gives prefix + code + type, then the suffix
            // because the flag is clear. Capacity 12 has no case, so the result is empty.
            if (minorChange1 == 0)
            {
                switch (tmpCapa)
                {
                    case 7:
                        Cnn = KaishaType + (string) tv.eao() + dispSlimType;
                        break;
                    case 8:
                        Cnn = KaishaType + (string) tv.ech() + dispSlimType;
                        break;
                    case 9:
                        Cnn = KaishaType + (string) tv.edz() + dispSlimType;
                        break;
                    case 10:
                        Cnn = KaishaType + (string) tv.eef() + dispSlimType;
                        break;
                    case 11:
                        Cnn = KaishaType + (string) tv.gea() + dispSlimType;
                        break;
                    case 13:
                        Cnn = KaishaType + (string) tv.eeo() + dispSlimType;
                        break;
                    case 14:
                        Cnn = KaishaType + (string) tv.dae() + dispSlimType;
                        break;
                    case 16:
                        Cnn = KaishaType + (string) tv.eer() + dispSlimType;
                        break;
                    case 18:
                        Cnn = KaishaType + (string) tv.geb() + dispSlimType;
                        break;
                    case 20:
                        Cnn = KaishaType + (string) tv.gec() + dispSlimType;
                        break;
                    case 22:
                        Cnn = KaishaType + (string) tv.ged() + dispSlimType;
                        break;
                    case 25:
                        // For 25 and 28 at factory place 2 without the flag, a short form without
                        // the type is used. Otherwise the prefix is forced to the minorChange2-1
                        // prefix, except for kisyu 36 at factory place 2.
                        if (_factoryPlaceCode == 2 && flag_StrMessNoDsp == false)
                        {
                            Cnn = KaishaType + (string) tv.gee();
                        }
                        else
                        {
                            if (kisyuCode != 36 || _factoryPlaceCode != 2)
                            {
                                KaishaType = (string) tv.gds();
                            }

                            Cnn = KaishaType + (string) tv.gef() + dispSlimType;
                        }

                        break;
                    case 28:
                        if (_factoryPlaceCode == 2 && flag_StrMessNoDsp == false)
                        {
                            Cnn = KaishaType + (string) tv.geg();
                        }
                        else
                        {
                            if (kisyuCode != 36 || _factoryPlaceCode != 2)
                            {
                                KaishaType = (string) tv.gds();
                            }

                            Cnn = KaishaType + (string) tv.geh() + dispSlimType;
                        }

                        break;
                    case 32:
                        Cnn = KaishaType + (string) tv.gei() + dispSlimType;
                        break;
                    case 40:
                        if (_factoryPlaceCode == 2 && flag_StrMessNoDsp == false)
                        {
                            Cnn = KaishaType + (string) tv.gej();
                        }
                        else
                        {
                            Cnn = KaishaType + (string) tv.gek() + dispSlimType;
                        }

                        break;
                    case 50:
                        if (_factoryPlaceCode == 2 && flag_StrMessNoDsp == false)
                        {
                            Cnn = KaishaType + (string) tv.gel();
                        }
                        else
                        {
                            Cnn = KaishaType + (string) tv.gem() + dispSlimType;
                        }

                        break;
                    default:
                        Cnn = "";
                        break;
                }

                // The suffix is added only when a capacity matched and no override flag was set.
                if (Cnn != "" && flag_StrMessNoDsp == false)
                {
                    Cnn = Cnn + (string) tv.csd();
                }
            }
            else
            {
                if (minorChange1 == 1)
                {
                    // With minorChange1 1, kisyu 35 at factory place 3 replaces the base name and
                    // uses whole capacity texts with no prefix, plus a default text for other
                    // capacities. Other units use prefix, code text, type text and a closing text.
                    if (_factoryPlaceCode == 3 && kisyuCode == 35)
                    {
                        DispMsgBuf = (string) tv.gen();
                        switch (tmpCapa)
                        {
                            case 9:
                                Cnn = (string) tv.geo();
                                break;
                            case 10:
                                Cnn = (string) tv.gep();
                                break;
                            case 11:
                                Cnn = (string) tv.geq();
                                break;
                            case 14:
                                Cnn = (string) tv.ger();
                                break;
                            case 20:
                                Cnn = (string) tv.ges();
                                break;
                            case 25:
                                Cnn = (string) tv.geu();
                                break;
                            case 28:
                                Cnn = (string) tv.gev();
                                break;
                            case 40:
                                Cnn = (string) tv.gew();
                                break;
                            case 50:
                                Cnn = (string) tv.gex();
                                break;
                            default:
                                Cnn = (string) tv.gey();
                                break;
                        }
                    }
                    else
                    {
                        dispSlimType = (string) tv.gdr();
                        switch (tmpCapa)
                        {
                            case 9:
                                Cnn = KaishaType + (string) tv.gez() + dispSlimType + (string) tv.gfa();
                                break;
                            case 10:
                                Cnn = KaishaType + (string) tv.cvr() + dispSlimType + (string) tv.gfa();
                                break;
                            case 11:
                                Cnn = KaishaType + (string) tv.gfb() + dispSlimType + (string) tv.gfa();
                                break;
                            case 14:
                                Cnn = KaishaType + (string) tv.fhz() + dispSlimType + (string) tv.gfa();
                                break;
                            case 20:
                                Cnn = KaishaType + (string) tv.gfc() + dispSlimType + (string) tv.gfa();
                                break;
                            case 25:
                                Cnn = KaishaType + (string) tv.gfd() + dispSlimType + (string) tv.gfa();
                                break;
                            case 28:
                                Cnn = KaishaType + (string) tv.ebj() + dispSlimType + (string) tv.gfa();
                                break;
                            case 40:
                                Cnn = KaishaType + (string) tv.gfe();
                                break;
                            case 50:
                                Cnn = KaishaType + (string) tv.gff();
                                break;
                            default:
                                // In the default case the listed capacities share one code text,
                                // and any other capacity gives an empty result.
                                if (tmpCapa == 7 || tmpCapa == 8 || tmpCapa == 13 || tmpCapa == 16 || tmpCapa == 18 ||
                                    tmpCapa == 22 ||
                                    tmpCapa == 32 || tmpCapa == 40 || tmpCapa == 50)
                                {
                                    Cnn = KaishaType + (string) tv.gfg() + dispSlimType + (string) tv.gfa();
                                }
                                else
                                {
                                    Cnn = "";
                                }

                                break;
                        }
                    }
                }
                else
                {
                    Cnn = "";
                }
            }

            if (Cnn == "")
            {
                return "";
            }

            // GetUnitTypeName writes this result at position 2 with its own length as width.
            return DispMsgBuf + (string) tv.cui() + Cnn;
        }

        /// <summary>
        /// 冷凍機ユニットか判定
        /// </summary>
        /// <returns>冷凍機ユニットの場合は真、そうでなければ偽</returns>
        internal bool IsRefrigeratingUnitByKisyuRange()
        {
            // Attribute 131 or 155 with kisyu 66 to 74 inclusive. Kisyu 66 counts here, unlike in
            // IsRefrigeratingUnit.
            var ret = false;

            // 属性が冷媒サイクルユニット
            if (_attributeCode == 131 || _attributeCode == 155)
            {
                if (_kisyuCode >= 66 && _kisyuCode <= 74)
                {
                    ret = true;
                }
            }

            return (ret);
        }

        /// <summary>
        /// 冷凍機ユニットか判定（機種コード66、70、71を除く）
        /// </summary>
        /// <returns>冷凍機ユニットの場合は真、そうでなければ偽</returns>
        public bool IsRefrigeratingUnit()
        {
            // Range 64 to 79 with 66, 70 and 71 left out. Example: 65 and 72 give true, and 70
            // gives false.
            var ret = false;
            // 属性が冷媒サイクルユニット
            if (_attributeCode == 131 || _attributeCode == 155)
            {
                if (64 <= _kisyuCode && _kisyuCode <= 79)
                {
                    switch (KisyuCode)
                    {
                        case 66:
                        case 70:
                        case 71:
                            break;
                        default:
                            ret = true;
                            break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Whether the unit belongs to the M-NET second part, whose error codes MonitorTableLoader reads from
        /// its own table. Which units those are is not in the checkout: no unit is taken as one, so the
        /// M-NET and refrigerating-unit tables are used as before.
        /// </summary>
        public bool IsM_netSecondPart()
        {
            return false;
        }

        /// <summary>
        /// Whether the unit reads its error codes from the G10 error-code file (ErrorReportBulletinHistory).
        /// Which units those are is not in the checkout: no unit is taken as one, so the standard
        /// error-code file is used.
        /// </summary>
        public bool IsG10()
        {
            return false;
        }

        /// <summary>
        /// Whether an attribute-128 unit is an AM indoor or AM outdoor air conditioner, whose pre-error
        /// data is a normal memory dump (PreErrorDataMonitor). Which units those are is not in the
        /// checkout: no unit is taken as one, so the kisyu, M-spec rules after it decide.
        /// </summary>
        public bool IsAmIndoorOrAmOutdoorAc()
        {
            return false;
        }

        /// <summary>
        /// cRFCユニットだったら真を返す（定速の判定が不要）
        /// </summary>
        public bool IsRefrigeratingUnit2()
        {
            // The same 64 to 79 range with no exclusions. For attributes 131 and 155,
            // IsCityMultiOutdoor gives the opposite result.
            var ret = false;
            //属性が冷媒サイクルユニット
            if (_attributeCode == 131 || _attributeCode == 155)
            {
                if (64 <= _kisyuCode && _kisyuCode <= 79)
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// cRFCユニットだったら真を返す（定速・省エネの判定が不要）
        /// </summary>
        public bool IsRefrigerantCircuitRefrigeratorUnit()
        {
            // Only attribute 131 counts here, not 155, with kisyu 64 to 79.
            var ret = false;
            // 属性が冷媒サイクルユニット
            if (_attributeCode == 131 && 64 <= _kisyuCode && _kisyuCode <= 79)
                ret = true;
            return ret;
        }

        /// <summary>
        /// 水熱源ＩＣユニットか判定
        /// </summary>
        /// <returns>水熱源ＩＣユニットの場合は真、そうでなければ偽</returns>
        internal bool IsWaterRefrigerantIcUnit()
        {
            // Tests the codes only; the _waterRefrigerantIc flag parsed from the attribute
            // response is separate.
            if (_attributeCode != 128)
            {
                return false;
            }

            switch (_kisyuCode)
            {
                // 水熱源ＩＣ
                case 81:
                case 82:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 一斉監視対象ユニットか判定
        /// </summary>
        /// <returns>一斉監視対象ユニットの場合は真、そうでなければ偽</returns>
        public bool IsLumpMonitoredVentilationUnit()
        {
            // Attribute 128 must first pass the IC command-support check for its kisyu and type
            // codes. Codes 128, 129 and 137 then need both the lump flag and the identification
            // flag, and every other attribute gives false.
            switch (_attributeCode)
            {
                case 128:
                    // 個別識別コマンドが対応しているかを判定する
                    if (!UnitAttributeIC.IsIndividualIdentificationMonitorSupportable(_kisyuCode, _typeCode))
                    {
                        return false;
                    }

                    // 一斉監視要否
                    if (CanUseLumpMonitor == true && CanIdentificationIndividualResponse == true)
                    {
                        return true;
                    }

                    break;
                case 129:
                case 137:
                    // 一斉監視要否
                    if (CanUseLumpMonitor == true && CanIdentificationIndividualResponse == true)
                    {
                        return true;
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// 「New Memory Dip SW」のコマンド実行の有無を判定
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        internal bool CanNewMemoryDipSwMonitor(int adr)
        {
            // MNETコマンドを送信する
            var sessionInfo = MnetCommandsGenerator.NewMemoryDipSWMonReq(adr);
            // An empty reply counts as not supported. So does a reply that, in upper case, equals
            // the memory-monitor response code plus one fixed text. Any other reply counts as
            // supported.
            var res = _mtNetPackage.MonManager.Polling(sessionInfo.RequestCommand, adr);

            if (string.IsNullOrEmpty(res))
                return false;

            // 未対応機の応答の場合
            if (res.ToUpper() == MnetRecieveCommands.MemoryMon + (string) tv.dae())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 一斉監視コマンド応答を判定し、フラグを設定・取得する
        /// </summary>
        /// <param name="removeFrontMonRes">アドレスを除いた一斉監視コマンド応答</param>
        /// <param name="retInfoByLumpCommand">一斉監視コマンド応答を分析した情報</param>
        /// <returns>正常は真 異常は偽</returns>
        internal bool JudgeLumpMonitorResponse(string removeFrontMonRes,out MnetCommandsAnalyzer.FunctionIdentifyMonResModel retInfoByLumpCommand)
        {
            // The out model starts with every flag off and a pre-error count of 10; only
            // CanLumpMonitor can be switched on here.
            retInfoByLumpCommand = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel
            {
                CanLumpMonitor = false,
                CanIdentificationIndividualResponse = false,
                PreErrorDataCount = 10,
                IsMultiplePreErrorData = false,
                CanPreErrorMonitorByMaintenanceCommand = false
            };

            // 一斉監視対象の場合
            if (!string.IsNullOrEmpty(removeFrontMonRes) && removeFrontMonRes.StartsWith((string) tv.cxl()))
            {
                // A reply starting with the fixed lump-monitor text enables lump monitoring and
                // returns true.
                retInfoByLumpCommand.CanLumpMonitor = true;
                return true;
            }

            // Otherwise, outdoor units (attribute 131) with kisyu 8, 9 or 10 still count as a
            // valid reply with lump monitoring off; all others return false.
            switch (_attributeCode)
            {
                // 室外機
                case 131:
                    switch (KisyuCode)
                    {
                        case 8:
                        case 9:
                        case 10:
                            return true;
                    }

                    return false;
            }

            return false;
        }

        /// <summary>
        ///パッケージ形都判定（P-AC用)
        /// </summary>
        /// <returns></returns>
        public bool IsPumyUnit()
        {
            // Attribute 131 with one of two kisyu enum values.
            if (_attributeCode != 131)
            {
                return false;
            }

            switch ((eKisyuCodes) _kisyuCode)
            {
                case eKisyuCodes.IC_Slim:
                case eKisyuCodes.OC_Slim_Inverter_R410A:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 形式コードが214、215のPUMY
        /// </summary>
        /// <returns></returns>
        public bool IsTypeNameLessPumyUnit()
        {
            // Adds the condition type code 214 or 215 to the IsPumyUnit test.
            return IsPumyUnit() && (TypeCode == 214 || TypeCode == 215);
        }

        /// <summary>
        /// DTRかどうかを判定（DTRは、設定切替画面のみ別画面）
        /// </summary>
        /// <param name="attr">属性コード</param>
        /// <param name="kisyu">機種コード</param>
        /// <returns>DTRの場合、TRUE</returns>
        public static bool IsDTR(int attr, int kisyu)
        {
            // Attribute 176 with kisyu 113 to 115, or attribute 178 with kisyu 6.
            switch (attr)
            {
                case 176:
                {
                    switch (kisyu)
                    {
                        case 113:
                        case 114:
                        case 115:
                            return true;
                    }

                    break;
                }

                case 178:
                {
                    switch (kisyu)
                    {
                        case 6:
                            return true;
                    }

                    break;
                }
            }


            return false;
        }

        public bool IsEcovBrineCooler()
        {
            // Attribute 176 with kisyu 116, or attribute 178 with kisyu 7, using this unit's own
            // codes.
            switch (_attributeCode)
            {
                case 176:
                {
                    switch (_kisyuCode)
                    {
                        case 116:
                            return true;
                    }

                    break;
                }
                case 178:
                {
                    switch (_kisyuCode)
                    {
                        case 7:
                            return true;
                    }

                    break;
                }
            }

            return false;
        }

        /// <summary>
        /// ecoH室外機であるかの真偽を返す
        /// </summary>
        /// <param name="attributeCode">ユニット属性</param>
        /// <param name="kisyuCode">機種コード</param>
        /// <returns></returns>
        public static bool IsEcovOutdoor(int attributeCode, int kisyuCode)
        {
            //属性が冷媒サイクルユニットのecoH機種
            if (attributeCode == 131 || attributeCode == 155)
            {
                // Kisyu 67 or 72 to 74, so 68 to 71 are not included.
                if (kisyuCode == 67 || (72 <= kisyuCode && kisyuCode <= 74))
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsEcovOutdoor()
        {
            // The instance form passes this unit's own codes to the static test.
            return IsEcovOutdoor(AttributeCode, KisyuCode);
        }

        /// <summary>
        /// RACマルチであるかの真偽返す
        /// </summary>
        /// <returns></returns>
        public bool IsRAC_MSeries()
        {
            // ＰＡＣ系でなければ、偽で返す
            if (_attributeCode != 128)
            {
                return false;
            }

            // 機種がRACマルチであれば、真で返す
            if (_kisyuCode == 124)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// スリムタイプのユニットかどうかを返す
        /// </summary>
        /// <param name="kisyuCode"></param>
        /// <returns></returns>
        public static bool IsSlim_By2184KisyuCode(int kisyuCode)
        {
            switch ((eKisyuCodes) kisyuCode)
            {
                case eKisyuCodes.IC_Slim:
                case eKisyuCodes.IC_P_series:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// DBの機種コードからスリムタイプのユニットかどうかを返す
        /// </summary>
        /// <param name="kisyuCode"></param>
        /// <returns></returns>
        public static bool IsSlim_ByDBKisyuCode(int kisyuCode)
        {
            // Kisyu 33 to 36 are the codes that GetUnitTypeName hands to GetSlimTypeName.
            switch (kisyuCode)
            {
                case 33:
                case 34:
                case 35:
                case 36:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// SF15のスリムタイプのユニットかどうかを返す
        /// </summary>
        /// <param name="kisyuCode"></param>
        /// <param name="typeCode"></param>
        /// <param name="newTypeCode"></param>
        /// <returns></returns>
        public static bool IsPacSf16MkSlim_By2184KisyuCode(int kisyuCode, int typeCode, out int newTypeCode)
        {
            // newTypeCode repeats the input unless kisyu 12 has type 81 or 82; that case becomes
            // 35 and returns true.
            newTypeCode = typeCode;
            switch (kisyuCode)
            {
                case 12:
                    switch (typeCode)
                    {
                        case 81:
                        case 82:
                            newTypeCode = 35;
                            return true;
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// MSPECからM3以下のユニットか否かを返す
        /// </summary>
        /// <param name="mSpec">MSPEC</param>
        /// <returns></returns>
        public static bool IsUnderM3Unit(int mSpec)
        {
            // mSpecが取得できていない場合もM3以下のユニットと判定します。
            return mSpec >= 999 || mSpec < 4;
        }

        /// <summary>
        /// cTマルチであるかの真偽を返す
        /// </summary>
        /// <param name="attributeCode"></param>
        /// <param name="kisyuCode"></param>
        /// <returns></returns>
        public static bool IsCityMultiOutdoor(int attributeCode, int kisyuCode)
        {
            //属性が冷媒サイクルユニットのcTマルチ機種
            if (attributeCode == 131 || attributeCode == 155)
            {
                // Any kisyu outside 64 to 79 counts, including an unread 999.
                if (64 > kisyuCode || kisyuCode > 79)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsCityMultiOutdoor()
        {
            return IsCityMultiOutdoor(_attributeCode, _kisyuCode);
        }

        /// <summary>
        /// Whether the unit is of the outdoor-unit series (OperationMonitorLibrary asks): the
        /// attributes OC, OS, HB, HS and HU, whose label GetKisyuLabel builds from the outdoor-unit name.
        /// </summary>
        public bool IsOutdoorUnitSeries()
        {
            // The same five codes as the outdoor branch of GetKisyuLabel.
            switch (_attributeCode)
            {
                case 131:
                case 155:
                case 167:
                case 168:
                case 169:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsQAHV(int attributeCode, int kisyuCode, int typeCode)
        {
            // Attribute 176 needs kisyu 32, and attribute 177 needs kisyu 1 to 4; both need type
            // 3, 4 or 8. The lookup arrays are built again on each call.
            var kisyuCodesByQAHV = new[] { 1, 2, 3, 4 };

            var typeCodesByQAHV = new[] { 3, 4, 8 };

            switch (attributeCode)
            {
                case 176: //ecoV 
                    if (kisyuCode == 32 && typeCodesByQAHV.Contains(typeCode))
                    {
                        return true;
                    }

                    break;
                case 177: //BC 
                    if (kisyuCodesByQAHV.Contains(kisyuCode) && typeCodesByQAHV.Contains(typeCode))
                    {
                        return true;
                    }

                    break;
            }

            return false;
        }

        public bool IsQAHV()
        {
            return IsQAHV(AttributeCode, KisyuCode, TypeCode);
        }

        public static bool IsHbcVertical(int attributeCode, int kisyuCode, int typeCode)
        {
            // Attribute 167 with kisyu 4 and type 7 or 9, or attribute 168 with kisyu 5 and type
            // 16.
            switch (attributeCode)
            {
                case 167: //HB
                    if (kisyuCode == 4 && (typeCode == 7 || typeCode == 9))
                    {
                        return true;
                    }

                    break;
                case 168: //店舗用HB
                    if (kisyuCode == 5 && typeCode == 16)
                    {
                        return true;
                    }

                    break;
            }

            return false;
        }

        public bool IsHbcVertical()
        {
            return IsHbcVertical(AttributeCode, KisyuCode, TypeCode);
        }

        public static bool IsHbcVerticalSeparate(int attributeCode, int kisyuCode, int specVer)
        {
            // Tests the spec version instead of the type code: attribute 167 with kisyu 4 and spec
            // 33.
            switch (attributeCode)
            {
                case 167: //HB
                    if (kisyuCode == 4 && specVer == 33)
                    {
                        return true;
                    }

                    break;
            }

            return false;
        }

        public bool IsHbcVerticalSeparate()
        {
            // SpecVersion is filled by SetUnitAttrRes here; while it is still 0, this returns
            // false.
            return IsHbcVerticalSeparate(AttributeCode, KisyuCode, SpecVersion);
        }

        public static bool IsIcFu(int attributeCode, int typeCode)
        {
            // Attribute 128 with type code 127.
            if (attributeCode == 128 && typeCode == 127)
            {
                return true;
            }
            return false;
        }

        public bool IsIcFu()
        {
            return IsIcFu(AttributeCode, TypeCode);
        }

        /// <summary>
        /// 換気機器固有の機種か？
        /// </summary>
        /// <returns></returns>
        public virtual bool HasVentilationUnitFunctionModel() => false;

        /// <summary>
        /// DOAS機か？
        /// </summary>
        /// <returns></returns>
        public virtual bool IsDOAS() => false;

        /// <summary>
        /// DynaComfortを対応した機種かを判定する
        /// </summary>
        /// <returns></returns>
        public virtual bool IsKimukoh() => false;

        /// <summary>
        /// HVRF機種のICかを判定する
        /// </summary>
        /// <returns></returns>
        public virtual bool IsHVRFIC() => false;
        
        /// <summary>
        /// mex機種か判定する
        /// </summary>
        /// <returns></returns>
        public virtual bool IsMds() => false;

        public static bool IsMds(int attributeCode, int kisyCode)
        {
            // Static form of the mds test. GetMdsKisyuLabel uses the virtual instance form, which
            // returns false unless a subclass overrides it.
            if (attributeCode != 128)
            {
                return false;
            }
            return kisyCode == 138 || kisyCode == 141;
        }

        /// <summary>
        /// RMD機種か判定する
        /// </summary>
        /// <returns></returns>
        public virtual bool IsRmd()
        {
            return IsRmd(AttributeCode, KisyuCode);
        }

        public static bool IsRmd(int attributeCode, int kisyCode)
        {
            // Attribute 127 with kisyu 97; the virtual instance form passes this unit's codes
            // unless it is overridden.
            if (attributeCode != 127)
            {
                return false;
            }
            return kisyCode == 97;
        }
        #endregion 特別追加情報取得（上記の「追加情報取得」参照）

        private UnitAttribute GetUnitAttribute(Units unit)
        {
            // Looks up the connected unit's UnitAttribute by its address in the package's
            // UnitInfoManager, for GetConnectedCs.
            return MainteToolNetLibrary.UnitInfoManager.UnitAttributeInfo[unit.Address];
        }

        #endregion メソッド
    }
}
