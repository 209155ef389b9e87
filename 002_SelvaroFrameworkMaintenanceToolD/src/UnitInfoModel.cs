/*
 * Holds one unit row as public fields and packs six extra settings into the single Comment column.
 * A private array of six strings backs those settings: the typed properties read and write its
 * slots, the Comment setter refills it by parsing delimited text, and the getter joins it back
 * with the same delimiter. As a result, reading Comment after changing any sub-property yields the
 * updated packed text. IsLumpMonitor classifies the LumpMonitorEnabled code, and SetConnectInfo
 * builds ConnectInfo from a list of other units.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.MaintenanceTool.Database {

    /// <summary>
    /// ユニット情報データ格納モデル。
    /// </summary>
    public class UnitInfoModel {

        /// <summary>
        /// 探索ID
        /// </summary>
        public string RequestID;

        /// <summary>
        /// ユニット番号：ドメイン内かつ自ユニットを0とし、同一ドメイン内の通信対象ユニットを昇順で採番。（内部管理番号）
        /// </summary>
        public byte UnitNo;

        /// <summary>
        /// ユニットアドレス
        /// </summary>
        public byte UnitAdrs;

        /// <summary>
        /// ユニット属性コード
        /// </summary>
        public short UnitAttrCode;

        /// <summary>
        /// ユニット機種コード
        /// </summary>
        public short UnitKisyuCode;

        /// <summary>
        /// ユニット形式コード
        /// </summary>
        public short UnitTypeCode;

        /// <summary>
        /// ユニット容量コード
        /// </summary>
        public short UnitCapa;

        /// <summary>
        /// ユニット所属コード
        /// </summary>
        public short LocationCode;

        /// <summary>
        /// MNET種別
        /// </summary>
        public short MNETver;

        /// <summary>
        /// ユニットバージョン（大番号）
        /// </summary>
        public string RomVerMain;

        /// <summary>
        /// ユニットバージョン（小番号）
        /// </summary>
        public string RomVerSub;

        /// <summary>
        /// ユニットバージョン（サブ番号）
        /// </summary>
        public string UnitRomSubNo;

        /// <summary>
        /// ユニット種別
        /// </summary>
        public string UnitType;

        /// <summary>
        /// グループ番号
        /// </summary>
        public short GroupNo;

        /// <summary>
        /// 分岐番号
        /// </summary>
        public short BunkiNo;

        /// <summary>
        /// 接続情報
        /// </summary>
        public string ConnectInfo;

        /// <summary>
        /// 更新日時
        /// </summary>
        public DateTime Updated;

        /// <summary>
        /// ユニット名称
        /// </summary>
        public string UnitTypeName;

        /// <summary>
        /// 一括監視有無フラグ
        /// </summary>
        public short LumpMonitorEnabled;

        /// <summary>
        /// 前回監視以降発生エラー情報収集数
        /// </summary>
        public short PreErrorDataNum;

        /// <summary>
        /// 監視通信状態疎密度
        /// </summary>
        public float MonCommGene;

        /// <summary>
        /// インシデントステータス
        /// </summary>
        public string IncidentStatus;


#region SAバージョン差異の吸収用

        /// <summary>
        /// Every packed Comment has exactly this many fields: SplitCsv pads or cuts to it, and the
        /// properties below index slots 0 through 5.
        /// </summary>
        private const int UNIT_COMMENT_ITEM_COUNT = 6;
        /// <summary>
        /// Starts as six nulls. string.Join writes null slots as empty, so a new model's Comment is
        /// five delimiters and no text.
        /// </summary>
        private string[] comments = new string[UNIT_COMMENT_ITEM_COUNT];

        /// <summary>
        /// コメント(複数の値を一旦連結して格納した値)
        /// </summary>
        public string Comment {
            get {
                // For example, slots "10","0","","S1","","" produce 10, 0, empty, S1, empty, empty
                // joined by FD.
                return string.Join(MtNetConst.FD, comments);
            }
            set {
                // ToArray replaces the whole array, so after any assignment, null included, it
                // holds exactly six non-null entries.
                comments = this.SplitCsv(value).ToArray();
            }
        }

        /// <summary>
        /// 違反警告しきい値
        /// </summary>
        public int QjThreshold {
            get {
                // Parsed with NumberStyles.None, so only plain digits count: "12" gives 12, while
                // "-5", " 12" or "1.5" give 0. A value above int.MaxValue throws on the cast.
                return (int)ToDecimal(comments[0]);
            }
            set {
                comments[0] = value.ToString();
            }
        }

        /// <summary>
        /// 内部ビット設定
        /// </summary>
        public int InternalBit {
            get {
                int r;
                // int.TryParse uses the default integer styles here, so unlike QjThreshold a
                // signed value such as "-3", or one with surrounding spaces, parses.
                if(int.TryParse(comments[1], out r)) return r;
                return 0;
            }
            set {
                comments[1] = value.ToString();
            }
        }

        /// <summary>
        /// ユニット属性(予約項目)
        /// </summary>
        public string UnitAttrRes {
            get {
                // Can return null on a new model, because unlike SerialNumber this getter has no
                // fallback.
                return comments[2];
            }
            set {
                comments[2] = value;
            }
        }

        /// <summary>
        /// 製造番号（ハードウェアバージョン）
        /// </summary>
        public string SerialNumber {
            get {
                return comments[3] ?? "";
            }
            set {
                comments[3] = value ?? "";
            }
        }

        /// <summary>
        /// 書込要求機種コードと型名のステータス
        /// </summary>
        public int WriteSts_TypeName {
            get {
                return (int)ToDecimal(comments[4]);
            }
            set {
                comments[4] = value.ToString();
            }
        }

        /// <summary>
        /// 書込要求 ハード版数（製造番号）とのステータス 
        /// </summary>
        public int WriteSts_SerialNumber {
            get {
                return (int)ToDecimal(comments[5]);
            }
            set {
                comments[5] = value.ToString();
            }
        }

        /// <summary>
        /// 文字列を数値に変換する（変換できない場合は0）
        /// </summary>
        private decimal ToDecimal(string s, NumberStyles ns = NumberStyles.None) {
            decimal d;
            // A failed parse, null included, leaves d at 0, and that 0 is what callers receive.
            decimal.TryParse(s, ns, null, out d);
            return d;
        }

        /// <summary>文字列をcsv分割する</summary>
        private IEnumerable<string> SplitCsv(string csv) {
            var l = new List<string>();
            // Null is treated as empty text, which yields no fields and then six empty ones after
            // padding.
            csv = csv ?? "";
            using(var stream = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(csv)))
            using(var tp = new Microsoft.VisualBasic.FileIO.TextFieldParser(stream, Encoding.UTF8)) {
                tp.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                tp.SetDelimiters(MtNetConst.FD);
                // Fields from every line are appended in order, so text containing line breaks is
                // flattened into one list. The parser's defaults also trim whitespace and let a
                // double-quoted field hold the delimiter.
                while(!tp.EndOfData)
                    l.AddRange(tp.ReadFields());
            }
            while(l.Count < UNIT_COMMENT_ITEM_COUNT) l.Add("");
            // Fields beyond six are dropped, so eight fields keep only the first six.
            if(l.Count > UNIT_COMMENT_ITEM_COUNT) {
                var d = l.Count - UNIT_COMMENT_ITEM_COUNT;
                l.RemoveRange(UNIT_COMMENT_ITEM_COUNT, d);
            }
            return l;
        }


        /// <summary>
        /// 機器が一括監視有りか否かを返す。
        /// </summary>
        /// <returns>true：一括監視有り、false：一括監視無し</returns>
        public bool IsLumpMonitor()
        {
            return IsLumpMonitor(this.LumpMonitorEnabled);
        }

        /// <summary>
        /// 機器が一括監視有りか否かを返す。
        /// </summary>
        /// <param name="lumpMonitorEnabled"></param>
        /// <returns>true：一括監視有り、false：一括監視無し</returns>
        public static bool IsLumpMonitor(short lumpMonitorEnabled)
        {
            // Only -3 and -1 count as enabled; 0, other negatives and all positive values return
            // false.
            if (lumpMonitorEnabled == -3 || lumpMonitorEnabled == -1) return true;

            return false;
        }

#endregion

        /// <summary>
        /// 接続情報を設定します。
        /// </summary>
        /// <param name="connectUnits">接続ユニット一覧</param>
        public void SetConnectInfo(IEnumerable<UnitInfoModel> connectUnits) {
            // Each unit becomes its address and attribute code, both formatted with the same
            // format constant and separated by FD. Units are joined by RECORD in sequence order,
            // and an empty sequence gives "".
            this.ConnectInfo = string.Join(MtNetConst.RECORD, connectUnits.Select(aUnit => aUnit.UnitAdrs.ToString(MtNetConst.License_Key_Hexadecimal)
                                                         + MtNetConst.FD + aUnit.UnitAttrCode.ToString(MtNetConst.License_Key_Hexadecimal)
                                                        ).ToArray());
        }
    }
}
