/*
 * Defines the constants, enumerations and sequentially laid-out structs that describe controller
 * values and library information for exchange across an interop boundary. The enums supply numeric
 * codes for a value's kind, scale and signedness, which stValueInfo carries together with an
 * offset, a size and several character pointers. The two library-information structs differ only
 * in how the signature travels: v1 embeds a fixed byte array sized by SIGNITURE_BYTESIZE, while v2
 * holds a pointer. Because the structs carry these codes as numbers, the order and explicit values
 * of the enum members are part of the layout contract.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController {

    /// <summary>
    /// The sizes are const, so every use is compiled in as a literal. SIGNITURE_BYTESIZE also sets
    /// the marshalled length of stLibInfo_v1.signiture, so changing it changes that struct's size.
    /// </summary>
    public static class UnitCtrConst {

        // string取得バッファバイトサイズ 【＊規約：初期化後にInt32モデルから設定してはならない】
        public const int TOSTRINGBUFFER_BYTESIZE = 256;

        // 署名バイトサイズ 【＊規約：初期化後にInt32モデルから設定してはならない】
        public const int SIGNITURE_BYTESIZE = 32;

        // MNETバッファ型のバイトサイズ 【＊規約：初期化後にInt32モデルから設定してはならない】
        public const int VTYPE_MNETBUFFER_BYTESIZE = 32;

        // MNET ID & 状態の情報型のバイトサイズ 【＊規約：初期化後にInt32モデルから設定してはならない】
        public const int VTYPE_MNETPACKETIDSTATE_BYTESIZE = 8;

        // MNET ID & 状態の情報型の'Packet ID' 部分のバイトサイズ 【＊規約：初期化後にInt32モデルから設定してはならない】
        public const int VTYPE_MNETPACKETID_BYTESIZE = 2;
    }

    // セットする値の参照型。リジストリ設定値に関連付けられているのでその順番は変えてはならない。
    // 名前を変更する場合は、Stringとの関連付けが失われることに注意のこと。
    public enum eCtrValueType {
        /// <summary>
        /// Members take implicit codes counting up from 0, so inserting a member shifts the code of
        /// every later one.
        /// </summary>
        VTYPE_REF,                       // 0
        VTYPE_Temp,                      // 1
        VTYPE_Pls,                       // 2
        VTYPE_Hz,                        // 3
        VTYPE_Step,                      // 4
        VTYPE_Flow,                      // 5
        VTYPE_AirFlow,                   // 6
        VTYPE_Spd,                       // 7
        VTYPE_Time,                      // 8
        VTYPE_Len,                       // 9
        VTYPE_Bin,                       // 10
        VTYPE_InvBin,                    // 11
        VTYPE_Volt,                      // 12
        VTYPE_Ampere,                    // 13
        VTYPE_Ohm,                       // 14
        VTYPE_WEIGHT,                    // 15
        VTYPE_DipSw,                     // 16
        VTYPE_LED,                       // 17
        VTYPE_LCD,                       // 18
        VTYPE_ADDR,                      // 19
        VTYPE_FILENAME,                  // 20 【＊規約：配列最後尾に'MNet ID'を追加してから、この配列最終要素に移動してはならない】

        /// <summary>
        /// The explicit 1000 restarts the numbering, so the members below take 1001 onward in
        /// order: VTYPE_MNETPACKETCOUNT is 1001, VTYPE_MNETPACKETIDSTATE is 1006 and VTYPE_DUMMY is
        /// 1009.
        /// </summary>
        VTYPE_Etc           = 1000,      // 1000'MNet ID'

        VTYPE_MNETPACKETCOUNT,           // 例'VMCTL_OUTUNIT_MNETPACKETCOUT'
        VTYPE_MNETBUFFERSIZE,            // 例'VMCTL_OUTUNIT_MNETBUFFERSIZE'
        VTYPE_MNETBUFFER,                // 例'VMCTL_OUTUNIT_MNETPACKET'

        VTYPE_OBJECTREF,                 // 例'VICTL_I_TIME'

        VTYPE_MNETPACKETID,              // 例'VMCTL_OUTUNIT_PACKETID'
        VTYPE_MNETPACKETIDSTATE,         // 'VMCTL_OUTUNIT_PACKETIDSTATE'
        VTYPE_ACTRLSTREAM,
        VTYPE_MACTRLSTREAM,
        VTYPE_DUMMY,
    };

    // 値の単位と型を表現する要素値（表示単位の参照レベリング）。リジストリ設定値に関連付けられているのでその順番は変えてはならない。
    // 名前を変更する場合は、Stringとの関連付けが失われることに注意のこと。
    public enum eCtrMagnification {
        /// <summary>
        /// Codes run from 0 to 10 with no explicit values, so each member's position is its stored
        /// code. VNAGBU_x16bit keeps its spelling as it stands, because renaming it changes its
        /// ToString result.
        /// </summary>
        VMAGNI_x1,                       // 0
        VMAGNI_x10,                      // 1
        VMAGNI_x100,                     // 2
        VMAGNI_x1000,                    // 3
        VMAGNI_x10000,                   // 4
        VMAGNI_x8bit,                    // 5
        VNAGBU_x16bit,                   // 6
        VMAGNI_d10,                      // 7
        VMAGNI_d100,                     // 8
        VMAGNI_d1000,                    // 9
        VMAGNI_d10000                    // 10
    };

    // 値の符号（参照精度はオブジェクトの持つサイズで決定。汎用的に32bitとして扱う）
    // リジストリ設定値に関連付けられているのでその順番は変えてはならない。
    // 名前を変更する場合は、Stringとの関連付けが失われることに注意のこと。
    public enum eCtrValueSigniture {
        /// <summary>
        /// Codes run from 0 to 4 by position. ToString on a member yields its name, and that name
        /// is the string the code is matched against.
        /// </summary>
        VSIGN_HEX,                       // 0
        VSIGN_SIGNED,                    // 1
        VSIGN_UNSIGNED,                  // 2
        VSIGN_FLOAT,                     // 3
        VSIGN_STRING                     // 4
    };

    // ファンクタの派生（変体）を示す列挙要素（例 全室冷房、大工事、同期接続）
    // 設定ファイル内データの表示のためにCode値がToStringで取得出来る必要がある。
    public enum eCtrVariationCode {
        /// <summary>
        /// Only the codes 0 and 255 are named. An int of any other value can still be cast to this
        /// enum, but its ToString then yields the number instead of a name.
        /// </summary>
        TVAR_ETC_GENERIC = 0,            // 例 シミュレータユニット向けファンクタ

        TVAR_ETC_NODATA = 255
    };

    // ファンクタの型を表現する列挙要素。
    // 設定ファイルに変体要素と共に記録されて、利用シーンを切り替える。
    // 設定ファイル内データの表示のためにCode値がToStringで取得出来る必要がある。
    public enum eCtrDataTypeCode {
        /// <summary>
        /// Codes 1 to 4 name kernel elements and 129 to 132 name their setting functors. Each
        /// setting code is its element code plus 128; for example, TCODE_OC is 2 and TCODE_OCCONF
        /// is 130.
        /// </summary>
        TCODE_COM = 0,                   // ＣＯＭカーネルセット全体

        TCODE_SIM = 1,                   // シミュレーターカーネルの要素
        TCODE_OC = 2,                    // 室外機カーネルの要素
        TCODE_BC = 3,                    // BCカーネルの要素
        TCODE_IC = 4,                    // 室内機カーネルの要素

        TCODE_SIMCONF = 129,             // シミュレーター設定ファンクタ
        TCODE_OCCONF = 130,              // 室外機設定ファンクタ
        TCODE_BCCONF = 131,              // BC設定ファンクタ
        TCODE_ICCONF = 132,              // 室内機設定ファンクタ

        TCODE_ETC = 255,                 // ETC
    };

    // Enum：Controllerライブラリの対象カーネル部位  
    public enum eCtrWrapperPart {
        /// <summary>
        /// Numbering starts at the explicit 0, so INPUT is 1 and OUTPUT is 2.
        /// </summary>
        WRAPPERPART_CONFIG = 0,
        WRAPPERPART_INPUT,
        WRAPPERPART_OUTPUT
    };

    // 値参照オブジェクトのアドレス走査用のC#構造体  
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
    public struct stValueInfo {
        /// int
        public int offset;

        /// int
        public int size;

        /// eCtrValueType
        public eCtrValueType type;

        /// eCtrValueSigniture
        public eCtrValueSigniture sig;

        /// eCtrMagnification
        public eCtrMagnification magnification;

        /// char reference
        public System.IntPtr toString;

        /// char reference
        public System.IntPtr fromString;

        /// char reference
        public System.IntPtr name;

        /// char reference
        public System.IntPtr lcname;

        /// char reference
        public System.IntPtr unit;
    };

    // ライブラリ情報構造体 (バージョン 1) 。リジストリ設定値に関連付けられているのでその順番は変えてはならない。
    // 名前を変更する場合は、Stringとの関連付けが失われることに注意のこと。
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
    public struct stLibInfo_v1 {
        /// unsigned short
        public ushort confDataType;

        /// unsigned short
        public ushort inDataType;

        /// unsigned short
        public ushort outDataType;

        /// unsigned short
        public ushort ver;

        /// eCtlThreadSafeConstant
        public eCtlThreadSafeConstant safety;

        /// unsigned short
        public ushort deltaT;

        /// unsigned char[32]
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = UnitCtrConst.SIGNITURE_BYTESIZE)]
        public byte[] signiture;
    }

    // ＭＮＥＴパケットステータス列挙型の派生（変体）を示す列挙要素状態  
    public enum eCtlMNetPacketState {
        /// <summary>
        /// STANDBY through ACK take 0 to 3. Disposable is 65535, the largest ushort value, and it
        /// still fits the uint state field of stPacketIdState.
        /// </summary>
        MNETPacketState_STANDBY = 0,
        MNETPacketState_SENDING,
        MNETPacketState_NACK,
        MNETPacketState_ACK,
        MNETPacketState_Disposable = 65535
    };
    /// <summary>
    /// With sequential layout the fields take 2 + 2 + 4 = 8 bytes, which matches
    /// VTYPE_MNETPACKETIDSTATE_BYTESIZE. The 2-byte packetId matches VTYPE_MNETPACKETID_BYTESIZE,
    /// and dummy fills the two bytes that put state at offset 4.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
    public struct stPacketIdState {
        /// unsigned short
        public ushort packetId;

        /// unsigned short
        public ushort dummy;

        /// unsigned int
        public uint state;
    };
    ///////////////////////////////////////////////////////////////////
    // ライブラリ情報構造体 (バージョン 2)  
    ///////////////////////////////////////////////////////////////////
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
    public struct stLibInfo_v2 {
        /// unsigned short
        public ushort confDataType;

        /// unsigned short
        public ushort inDataType;

        /// unsigned short
        public ushort outDataType;

        /// unsigned short
        public ushort ver;

        /// eCtlThreadSafeConstant
        public eCtlThreadSafeConstant safety;

        /// unsigned short
        public ushort deltaT;

        /// char reference
        public System.IntPtr signiture;
    };
    /// <summary>
    /// The ushort base type makes this enum two bytes wide. In stLibInfo_v1 the six two-byte fields
    /// therefore take 6 × 2 = 12 bytes ahead of the 32-byte signature array. Codes start at 1, so a
    /// zero-initialised safety field matches no member.
    /// </summary>
    public enum eCtlThreadSafeConstant : ushort {
        Unsafe = 1,
        Safe = 2,
        Singleton = 3
    };
}
