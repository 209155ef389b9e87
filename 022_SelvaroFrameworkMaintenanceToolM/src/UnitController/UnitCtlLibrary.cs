// MainteToolNetLib.UnitController
using Selvaro.Framework.CommunicationEngine.Mnet;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController
{
    /// <summary>
    /// 外部ライブラリ情報クラス
    /// </summary>
    public class UnitCtlLibrary : IDisposable
    {
        /// <summary>
        /// ライブラリハンドル
        /// </summary>
        private IntPtr _hModule = IntPtr.Zero;

        /// <summary>
        /// インターフェースバージョン
        /// </summary>
        private int? _interfaceVer;

        /// <summary>
        /// ライブラリ情報
        /// </summary>
        private UnitCtrLibInfo _libInfo;

        #region 公開プロパティ

        /// <summary>
        /// インターフェースバージョン
        /// </summary>
        public int InterfaceVer
        {
            get
            {
                // The version is worked out only on the first read, by probing the library's
                // exports, and is then cached in the nullable field. Later reads return the cached
                // value without calling into the library again.
                if (_interfaceVer.HasValue == false)
                {
                    _interfaceVer = GetInterfaceVer();
                }

                return _interfaceVer.Value;
            }
        }

        /// <summary>
        /// ライブラリサポート情報
        /// </summary>
        public UnitCtrLibInfo LibInfo
        {
            // Reads the library information on first access and caches it. The wrapper-info, Init,
            // Get and Set methods all take their type codes from this object, so the first of them
            // triggers the native info call, and that call reads InterfaceVer to pick the
            // structure layout.
            get { return _libInfo ?? (_libInfo = GetLibInfo()); }
        }

        #endregion 公開プロパティ

        #region 内部クラス

        /// <summary>
        /// ライブラリ情報取得処理デリゲートプロトタイプ宣言
        /// V1
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate ushort GetLibInfoVer1Proc(ref stLibInfo_v1 info);

        /// <summary>
        /// ライブラリ情報取得処理デリゲートプロトタイプ宣言
        /// V2
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate ushort GetLibInfoVer2Proc(ref stLibInfo_v2 info);

        /// <summary>
        /// 制御ラッパーインターフェース情報取得処理デリゲートプロトタイプ宣言
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate short GetWrapperInfoProc(UInt16 part, out IntPtr table, ref short tableSize);

        /// <summary>
        /// 制御ラッパーインターフェース情報取得処理デリゲートプロトタイプ宣言
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate ushort GetInterfaceVerProc();

        /// <summary>
        /// 制御ラッパー処理デリゲートプロトタイプ宣言
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate ushort InitProc(IntPtr data);

        /// <summary>
        /// 制御ラッパー処理デリゲートプロトタイプ宣言
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate ushort GetProc(IntPtr data);

        /// <summary>
        /// 制御ラッパー処理デリゲートプロトタイプ宣言
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate ushort SetProc(IntPtr data);

        /// <summary>
        /// 制御ラッパー処理デリゲートプロトタイプ宣言
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate ushort StepProc();

        #endregion 内部クラス

        #region 外部宣言

        /// <summary>
        /// These three imports load the DLL by path, look up exports by name and unload it. Every
        /// native call in the class goes through a pointer from GetProcAddress, converted into one
        /// of the Cdecl delegates declared above.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Ansi)]
        private static extern IntPtr LoadLibrary(string dllPath);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);

        #endregion 外部宣言

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dllPath"></param>
        public UnitCtlLibrary(string dllPath)
        {
            // ライブラリロード
            _hModule = LoadLibrary(dllPath);
            // LoadLibrary returns a null handle on failure. The exception message is the path with
            // the Win32 error code appended directly, with no separator, so the constructor never
            // completes without a loaded module.
            if (_hModule == IntPtr.Zero)
            {
                throw new Win32Exception(dllPath + Marshal.GetLastWin32Error());
            }
        }

        #endregion コンストラクタ

        #region Disposable処理

        /// <summary>
        ///  コンテナ管理情報を解放します
        /// </summary>
        public void Dispose()
        {
            try
            {
                // A zero handle means the library was already released, so repeated Dispose calls
                // do nothing.
                if (_hModule == IntPtr.Zero)
                {
                    return;
                }

                // The handle is cleared after FreeLibrary so that a second Dispose skips the call.
                // Any exception in this block is swallowed, so disposal does not throw.
                FreeLibrary(_hModule);
                _hModule = IntPtr.Zero;
            }
            catch (Exception)
            {
            }
        }

        #endregion Disposable処理

        #region 内部処理

        /// <summary>
        /// インターフェースバージョンを取得する
        /// </summary>
        /// <returns>インターフェースバージョン</returns>
        private int GetInterfaceVer()
        {
            // インターフェース情報取得
            // Ver2 存在チェック
            IntPtr pfunc = GetProcAddress(_hModule, tv.gat());
            // Probing order: if the export named by tv.gat() exists, its function reports the
            // version. Otherwise the presence of the tv.gap() export gives 2, and a library with
            // neither export is treated as version 1.
            if (pfunc == IntPtr.Zero)
            {
                //  Ver1 存在チェック
                pfunc = GetProcAddress(_hModule, tv.gap());
                if (pfunc != IntPtr.Zero)
                {
                    return 2;
                }
            }
            else
            {
                // 情報取得処理デリゲートにマーシャリング
                var InterfaceInfo = Marshal.GetDelegateForFunctionPointer(
                    pfunc,
                    typeof(GetInterfaceVerProc)) as GetInterfaceVerProc;

                // The native ushort result is widened to int and cached as InterfaceVer unchanged.
                return InterfaceInfo();
            }

            return 1;
        }

        /// <summary>
        /// ライブラリ情報取得を作成する
        /// </summary>
        /// <returns>ライブラリ情報</returns>
        private UnitCtrLibInfo GetLibInfo()
        {
            // ライブラリ情報取得処理アドレス取得
            UnitCtrLibInfo libInfo;
            // The info export is resolved before the version check. A library without it therefore
            // raises NotSupportedException from GetProcPointer, whatever its interface version.
            IntPtr pfunc = GetProcPointer(tv.gar());

            // Version 1 fills a structure with the signature as an inline byte array, allocated to
            // 32 bytes before the call. Every other version uses the v2 structure, where the
            // signature is a pointer to an ANSI string.
            if (InterfaceVer == 1)
            {
                // 情報取得処理デリゲートにマーシャリング
                var LibInfo = Marshal.GetDelegateForFunctionPointer(
                    pfunc,
                    typeof(GetLibInfoVer1Proc)) as GetLibInfoVer1Proc;

                // ライブラリ情報領域作成
                var infoVer1 = new stLibInfo_v1 { signiture = new byte[32] };
                LibInfo(ref infoVer1);
                // The conversion copies the three type codes, the time step, the thread-safety
                // value and the version, and turns the signature into a string.
                libInfo = new UnitCtrLibInfo(infoVer1);
            }
            else
            {
                // 情報取得処理デリゲートにマーシャリング
                var LibInfo = Marshal.GetDelegateForFunctionPointer(
                    pfunc,
                    typeof(GetLibInfoVer2Proc)) as GetLibInfoVer2Proc;

                stLibInfo_v2 infoVer2 = new stLibInfo_v2();
                // ライブラリ情報取得処理コール
                LibInfo(ref infoVer2);
                // PtrToStringAnsi copies the text into a managed string, so the resulting
                // signature does not keep referring to library memory after construction.
                libInfo = new UnitCtrLibInfo(infoVer2);
            }

            return libInfo;
        }

        /// <summary>
        /// 設定情報の制御ラッパー情報を取得する
        /// </summary>
        /// <param name="dsp"></param>
        public void GetConfigValueInfo(out UnitCtrDspMaster dsp)
        {
            // Reading LibInfo here loads the library information on first use. The config, input
            // and output variants differ only in the part code sent to the library and the type
            // code that is checked.
            this.GetWrapperInfoTypeCode(eCtrWrapperPart.WRAPPERPART_CONFIG, this.LibInfo.ConfDataType, out dsp);
        }

        /// <summary>
        /// 入力情報の制御ラッパー情報を取得する
        /// </summary>
        /// <param name="dsp"></param>
        public void GetInputValueInfo(out UnitCtrDspMaster dsp)
        {
            this.GetWrapperInfoTypeCode(eCtrWrapperPart.WRAPPERPART_INPUT, this.LibInfo.InDataType, out dsp);
        }

        /// <summary>
        /// 出力情報の制御ラッパー情報を取得する
        /// </summary>
        /// <param name="dsp"></param>
        public void GetOutputValueInfo(out UnitCtrDspMaster dsp)
        {
            this.GetWrapperInfoTypeCode(eCtrWrapperPart.WRAPPERPART_OUTPUT, this.LibInfo.OutDataType, out dsp);
        }

        /// <summary>
        /// 制御ラッパー情報取得共通処理
        /// </summary>
        /// <param name="part">取得情報区分</param>
        /// <param name="typeCode"></param>
        /// <param name="dsp"></param>
        private void GetWrapperInfoTypeCode(eCtrWrapperPart part, CtlTypeCode typeCode, out UnitCtrDspMaster dsp)
        {
            dsp = new UnitCtrDspMaster();

            // Only a type code whose high byte is TCODE_ETC and whose low byte is 0 is accepted.
            // Any other combination throws NotSupportedException before the library is called.
            if ((typeCode.DataTypeCode != eCtrDataTypeCode.TCODE_ETC) ||
                (typeCode.VariationCode != 0))
            {
                throw new NotSupportedException(tv.gaq());
            }

            // GetWrapperInfo assigns dsp afresh, so the list created above is replaced.
            this.GetWrapperInfo(part, out dsp);
        }

        /// <summary>
        /// 制御ラッパー情報取得共通処理
        /// </summary>
        /// <param name="part">取得情報区分</param>
        /// <param name="dsp"></param>
        private void GetWrapperInfo(eCtrWrapperPart part, out UnitCtrDspMaster dsp)
        {
            dsp = new UnitCtrDspMaster();

            // 制御ラッパーインターフェース情報取得
            IntPtr pfunc = GetProcPointer(tv.gap());

            // 情報取得処理デリゲートにマーシャリング
            var wrapperInfo = Marshal.GetDelegateForFunctionPointer(
                pfunc,
                typeof(GetWrapperInfoProc)) as GetWrapperInfoProc;

            IntPtr pTable;
            // The library returns the block's structure size as the call result, a pointer to its
            // entry table through pTable, and the entry count through size. Because size starts at
            // 0, an unchanged count yields an empty list.
            short size = 0;

            // 制御ラッパーインターフェース情報取得処理コール
            dsp.StructSize = wrapperInfo((UInt16)part, out pTable, ref size);

            // 制御ラッパーインターフェース情報テーブル展開
            var p = pTable;
            // Entries are read one after another. With size 3 they are read at pTable, pTable + S
            // and pTable + 2S, where S is the marshalled size of stValueInfo. A count of zero or
            // less leaves the list empty.
            for (var i = 0; i < size; i++)
            {
                // PtrToStructure copies each entry into a new managed stValueInfo, so the models
                // no longer depend on the native table after this loop.
                dsp.Add(new UnitCtrDspMasterModel(
                    (stValueInfo)Marshal.PtrToStructure(p, typeof(stValueInfo))));
                // Entries are assumed to be contiguous and of size stValueInfo.
                p = new IntPtr(p.ToInt64() + Marshal.SizeOf(typeof(stValueInfo)));
            }
        }

        /// <summary>
        /// 制御ラッパー情報Init処理
        /// </summary>
        /// <param name="dsp"></param>
        /// <returns></returns>
        public int Init(ref UnitCtrDspMaster dsp)
        {
            // 制御ラッパーInit処理アドレス取得
            IntPtr pfunc = GetProcPointer(tv.gao());

            // 情報取得処理デリゲートにマーシャリング
            var init = Marshal.GetDelegateForFunctionPointer(pfunc, typeof(InitProc)) as InitProc;

            // unmanegedメモリ確保
            var cbuff = Marshal.AllocHGlobal(dsp.StructSize + 1);
            // The buffer is one byte larger than StructSize. CopyUnitCtrData writes StructSize
            // bytes into it, starting with the size and the config type code, and the library call
            // then works on that memory.
            dsp.CopyUnitCtrData(this.LibInfo.ConfDataType, cbuff);

            // Init処理コール
            UInt16 ret = init(cbuff);

            // The buffer is freed right after the call and nothing is read back, so Init only
            // passes values into the library. The library's ushort result is returned as int.
            Marshal.FreeHGlobal(cbuff);

            return ret;
        }

        /// <summary>
        /// 制御ラッパー情報Get処理
        /// </summary>
        /// <param name="dsp"></param>
        /// <returns></returns>
        public int Get(ref UnitCtrDspMaster dsp)
        {
            // 制御ラッパーGet処理アドレス取得
            IntPtr pfunc = GetProcPointer(tv.gan());

            // 情報取得処理デリゲートにマーシャリング
            var get = Marshal.GetDelegateForFunctionPointer(pfunc, typeof(GetProc)) as GetProc;

            // Get sends the current item values with the output type code. It then reads the
            // buffer the library filled back into every item's OriginalData before freeing it.
            var cbuff = Marshal.AllocHGlobal(dsp.StructSize + 1);
            dsp.CopyUnitCtrData(this.LibInfo.OutDataType, cbuff);

            // Get処理コール
            var ret = get(cbuff);

            // SetUnitCtrData must run before FreeHGlobal, because it reads StructSize bytes from
            // this same buffer.
            dsp.SetUnitCtrData(cbuff);
            Marshal.FreeHGlobal(cbuff);
            return ret;
        }

        /// <summary>
        /// 制御ラッパー情報Set処理
        /// </summary>
        /// <param name="dsp"></param>
        /// <returns></returns>
        public int Set(ref UnitCtrDspMaster dsp)
        {
            // 制御ラッパーSet処理アドレス取得
            IntPtr pfunc = GetProcPointer(tv.gam());

            // 情報取得処理デリゲートにマーシャリング
            var set = Marshal.GetDelegateForFunctionPointer(pfunc, typeof(SetProc))
                as SetProc;

            // unmanegedメモリ確保
            var cbuff = Marshal.AllocHGlobal(dsp.StructSize + 1);
            // Set builds its buffer exactly as Init does, with the config type code, and like Init
            // it does not read the buffer back.
            dsp.CopyUnitCtrData(this.LibInfo.ConfDataType, cbuff);

            // Set処理コール
            UInt16 ret = set(cbuff);

            Marshal.FreeHGlobal(cbuff);

            return ret;
        }

        /// <summary>
        /// 制御ラッパー情報時刻同期
        /// </summary>
        /// <returns></returns>
        public int Step()
        {
            // 制御ラッパー時刻同期処理アドレス取得
            IntPtr pfunc = GetProcPointer(tv.gal());

            // 情報取得処理デリゲートにマーシャリング
            var step = Marshal.GetDelegateForFunctionPointer(
                pfunc,
                typeof(StepProc)) as StepProc;

            // Step処理コール
            return step();
        }

        /// <summary>
        /// 外部ライブラリ処理ポインタ取得
        /// </summary>
        /// <param name="procName">取得処理名称</param>
        /// <returns></returns>
        private IntPtr GetProcPointer(string procName)
        {
            var proc = GetProcAddress(_hModule, procName);
            // A missing export is reported as NotSupportedException, with the procedure name
            // formatted into the tv.gak() message. Every native call except the version probes
            // goes through this check.
            if (proc == IntPtr.Zero)
            {
                // {0}のライブラリに存在しません
                throw new NotSupportedException(
                    string.Format(tv.gak(), procName));
            }
            return proc;
        }

        #endregion 内部処理
    }

    /// <summary>
    /// ライブラリ情報クラス
    /// </summary>
    public class UnitCtrLibInfo
    {
        /// <summary>
        /// 設定情報Typecode
        /// </summary>
        public CtlTypeCode ConfDataType;

        /// <summary>
        /// 入力情報Typecode
        /// </summary>
        public CtlTypeCode InDataType;

        /// <summary>
        /// 出力情報Typecode
        /// </summary>
        public CtlTypeCode OutDataType;

        /// <summary>
        /// ライブラリversion
        /// </summary>
        public int Version;

        /// <summary>
        /// スレッドセーフ定数
        /// </summary>
        public eCtlThreadSafeConstant Safety;

        /// <summary>
        /// 時間同期周期
        /// </summary>
        public int DeltaT;

        /// <summary>
        /// ライブラリシグニチャ文字列
        /// </summary>
        public string Signiture;

        /// <summary>
        /// 外部ライブラリ情報領域を初期化しインスタンスを初期化します。
        /// </summary>
        public UnitCtrLibInfo()
        {
            // Only the signature gets a value here; the three type codes stay null.
            Signiture = "";
        }

        /// <summary>
        /// Builds the information from a version 1 structure. Each raw ushort type code is wrapped
        /// in CtlTypeCode so that its data-type and variation bytes can be read separately.
        /// </summary>
        public UnitCtrLibInfo(stLibInfo_v1 val)
        {
            this.ConfDataType = new CtlTypeCode(val.confDataType);
            this.InDataType = new CtlTypeCode(val.inDataType);
            this.OutDataType = new CtlTypeCode(val.outDataType);
            this.DeltaT = val.deltaT;
            this.Safety = val.safety;
            this.Version = val.ver;

            // SignitureをバイナリからShift-JIS文字列に
            // ※SJISをマルチバイト文字と見做して変換をしています。
            //   Encodingクラスの文字列置換機能を使用するだけなら問題ないと判断。
            this.Signiture = Encoding
                .GetEncoding(tv.cto())
                .GetString(val.signiture);
        }

        /// <summary>
        /// Uses the same field mapping as the version 1 constructor. Only the signature source
        /// differs: here it is a pointer read as a null-terminated ANSI string.
        /// </summary>
        public UnitCtrLibInfo(stLibInfo_v2 val)
        {
            this.ConfDataType = new CtlTypeCode(val.confDataType);
            this.InDataType = new CtlTypeCode(val.inDataType);
            this.OutDataType = new CtlTypeCode(val.outDataType);
            this.DeltaT = val.deltaT;
            this.Safety = val.safety;
            this.Version = val.ver;

            // SignitureをANSI文字列ポインタから文字列に
            this.Signiture = Marshal.PtrToStringAnsi(val.signiture);
        }
    }

    /// <summary>
    /// 設定情報型
    /// </summary>
    public class CtlTypeCode
    {
        /// <summary>
        /// The 16-bit code packs two bytes: the high byte is the data type code and the low byte is
        /// the variation. For example, 0x0102 gives data type 1 and variation 2.
        /// </summary>
        public ushort _typecode;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="typecode"></param>
        public CtlTypeCode(ushort typecode)
        {
            this._typecode = typecode;
        }

        /// <summary>
        /// 設定情報型コード値
        /// </summary>
        public ushort TypeCode { get { return this._typecode; } }

        /// <summary>
        /// 型コード
        /// </summary>
        public eCtrDataTypeCode DataTypeCode { get { return (eCtrDataTypeCode)((_typecode & 0xff00) >> 8); } }

        /// <summary>
        /// 変台バリエーション
        /// </summary>
        public eCtrVariationCode VariationCode { get { return (eCtrVariationCode)(_typecode & 0xff); } }
    }
}
