/*
 * Holds the number-conversion helpers of the static partial MnetCommandsAnalyzer and the plain
 * model types that its parsing code fills from monitor responses. The three private helpers work
 * on OP text taken from received commands: ConvertDecimalOpToValue reads each OP byte as two
 * decimal digits, ConvertHexOpToValue reads a sign-and-magnitude hex word as a value with one
 * decimal place, and ParseDefinedValue accepts a number only if the enum type given as T defines
 * it. The models share no state and need no call order; the only constructor logic is in the ones
 * that set starting values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Selvaro.Framework.CommunicationEngine.Mnet;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// マルチ型製品のコマンド解析を行うクラスです。
    /// </summary>
    static partial class MnetCommandsAnalyzer
    {
        /// <summary>
        /// OP2(10進の16進数指定)で表現されているデータを10進数の実数値に変換して戻します。
        /// </summary>
        /// <param name="command">OP2が入ったコマンド。</param>
        /// <param name="startIndex">OPの開始位置。</param>
        /// <param name="endIndex">OPの終了位置。</param>
        /// <param name="hasSignBit">先頭バイトのMSBが符号ビットかどうか判定</param>
        /// <returns>変換した値。</returns>
        private static double ConvertDecimalOpToValue(MnetCommand command, int startIndex, int endIndex, bool hasSignBit)
        {
            // Number of decimal digit positions covered, two per OP byte; for startIndex 0 and
            // endIndex 1 this is 4, so the first digit is weighted 10^3 and the last 10^0.
            int length = (endIndex - startIndex + 1) * 2;
            double result = 0;
            bool isPlus = true;


            for (int index = startIndex; index <= endIndex; index++)
            {
                // Each OP entry must hold at least two characters, the high nibble at [0] and the
                // low nibble at [1]; each character is parsed on its own as a hex digit and used
                // as one decimal digit.
                int i = Convert.ToInt32(command.OP[index][0].ToString(), 16);
                int j = Convert.ToInt32(command.OP[index][1].ToString(), 16);


                // Only the high nibble of the first byte can carry a sign, and only when
                // hasSignBit is true; every other nibble is used whole.
                if (false != hasSignBit && startIndex == index) // 符号ビット判定を行うタイプで、先頭バイトの場合
                {
                    // Bit 0x8 of the first nibble set means negative; the sign is applied once, at
                    // the end, to the summed magnitude.
                    isPlus = (0 == (i & 0x8)) ? true : false;   // MSBの符号ビットで逆転チェック

                    // Keeps the lower three bits, so a first nibble of 9 (sign set) contributes as
                    // 1.
                    i = 0x07 & i;                               // 符号ビットの部分は0にする
                }



                // The byte's offset from startIndex picks its pair of powers: with length 4, byte
                // 0 uses 10^3 and 10^2, byte 1 uses 10^1 and 10^0.
                double firstDigit = (i * Math.Pow(10, (length - (index - startIndex) * 2 - 1)));
                double secondDigit = (j * Math.Pow(10, (length - (index - startIndex) * 2 - 2)));
                result += (firstDigit + secondDigit);
            }


            // Worked case with hasSignBit: OP "92","34" gives 1*1000 + 2*100 + 3*10 + 4 = 1234,
            // and the set sign bit turns it into -1234.
            return false == isPlus ? -result : result;
        }

        /// <summary>
        /// OP2(16進の16進数表記)で表現されているデータを10進数の実数値に変換して戻します。
        /// OP2-29（温度補正定数）・OP2-30（変位係数）に使用
        /// </summary>
        /// <param name="text">OP2温度補正定数・温度補正定数が入ったコマンド。</param>
        /// <returns>変換した値。</returns>
        private static double ConvertHexOpToValue(string text)
        {

            // Parses the whole text as hex; bit 0x8000 is the sign and bits 0x7FFF the magnitude,
            // so text that is not valid hex throws here instead of reaching the fallback below.
            int numInt = Int32.Parse(text, System.Globalization.NumberStyles.AllowHexSpecifier);
            int temp;
            // The magnitude is formatted with tv.dbd() and parsed back as a decimal int; the value
            // is used only when that round trip succeeds.
            if (!Int32.TryParse((numInt & 0x7FFF).ToString(tv.dbd()), out temp))
            {
                // Fallback when the formatted magnitude is not a decimal integer; callers get this
                // fixed value instead of an exception.
                return -799.9;   // 通信不具合
            }
            // The magnitude is divided by 10, giving one decimal place, and negated when bit
            // 0x8000 is set.
            return (temp / 10.0) * ((numInt & 0x8000) != 0 ? -1 : 1);
        }

        /// <summary>
        /// Returns the parsed int boxed as object, not a value of type T; the style defaults to
        /// hex, so "1A" yields 26 unless another NumberStyles is passed.
        /// </summary>
        private static object ParseDefinedValue<T>(string text, NumberStyles style = NumberStyles.AllowHexSpecifier)
        {
            int result = Int32.Parse(text, style);
            // T is not constrained, so Enum.IsDefined throws ArgumentException when T is not an
            // enum or its underlying type is not int; with EDataType, a parsed 3 passes and 7
            // throws.
            if (!Enum.IsDefined(typeof(T), result))
            {
                throw new Exception();
            }
            return result;
        }



        /// <summary>
        /// 拡張機器インターロック設定（自動設定）モニタにて取得可能な情報を保持するクラス
        /// </summary>
        public class OldEnvMcInterlockSettingModel
        {
            /// <summary>
            /// 上限値
            /// </summary>
            public int ValueUpper
            {
                get;
                set;
            }

            /// <summary>
            /// 下限値
            /// </summary>
            public int ValueLower
            {
                get;
                set;
            }

            /// <summary>
            /// 差上限値
            /// </summary>
            public int DiffUpper
            {
                get;
                set;
            }

            /// <summary>
            /// 差下限値
            /// </summary>
            public int DiffLower
            {
                get;
                set;
            }

            /// <summary>
            /// ユニット符号
            /// </summary>
            public int UnitCode
            {
                get;
                set;
            }
        }

        public class RegionTempInfo
        {
            public int No { get; set; }

            public double Value { get; set; }
        }
        /// <summary>
        /// Public fields with no initial values: the codes start at 0 and both times at
        /// DateTime.MinValue until the parsing code assigns them.
        /// </summary>
        public class ErrorHistoryCHInfo
        {
            public Int32 ErrorCode;
            public Int32 ErrLine;
            public Int32 ErrorDetailCode;
            public DateTime OccurTime;
            public DateTime RestoreTime;
        }

        /// <summary>
        /// 機能識別モニタ応答コマンドの内容を保持するモデル
        /// </summary>
        public class FunctionIdentifyMonResModel
        {
            /// <summary>
            /// 一括モニタが可能かどうか
            /// </summary>
            public bool CanLumpMonitor { get; set; }

            /// <summary>
            /// OC機能設定が可能かどうか
            /// </summary>
            public bool CanOCFunctionSetting { get; set; }

            /// <summary>
            /// 異常系統を表示するかどうか
            /// </summary>
            public bool IsShowErrorSystem { get; set; }

            /// <summary>
            /// 現在の異常状態を表示するかどうか
            /// </summary>
            public bool IsShowNowErrorState { get; set; }

            /// <summary>
            /// 日時データがあるかどうか
            /// </summary>
            public bool HasDateTimeData { get; set; }

            /// <summary>
            /// 保守コマンドによる一部異常のモニタが可能かどうか
            /// </summary>
            public bool CanPreErrorMonitorByMaintenanceCommand { get; set; }

            /// <summary>
            /// 一部異常データ数
            /// </summary>
            public int PreErrorDataCount { get; set; }

            /// <summary>
            /// エラー履歴データ数
            /// </summary>
            public int ErrorHistoryDataCount { get; set; }

            /// <summary>
            /// 省エネ抑制コマンド（本コマンド）対応
            /// </summary>
            public bool IsTrafficReductionCommandSupport { get; set; }

            /// <summary>
            /// 個別応答コマンド対応2対応かどうか
            /// </summary>
            public bool CanIdentificationIndividualResponse { get; set; }

            /// <summary>
            /// 運転データダウンロードに対応しているかどうか
            /// </summary>
            public bool CanOperationDataDownload { get; set; }

            /// <summary>
            /// チラー機能設定に対応しているかどうか
            /// </summary>
            public bool CanChillerFunctionSetting{ get; set; }

            /// <summary>
            /// 2022年度版で拡張した拡張応答コマンド仕様に対応しているかどうか
            /// </summary>
            public bool HasExpansionTypeCode { get; set; }

            /// <summary>
            /// 特定小形2段圧縮ターボチラー（ソフトウエアNo.VC）か
            /// </summary>
            public bool IsNewChillerErrorHistory { get; set; }

            /// <summary>
            /// 拡張形名コード
            /// 2022年度版で拡張した拡張応答コマンド仕様に対応している場合のみ有効
            /// </summary>
            public int ExpansionTypeCode { get; set; }

            /// <summary>
            /// 圧縮機モニタが可能かどうか
            /// </summary>
            public bool CanCompMonitor { get; set; }

            /// <summary>
            /// 複数の一部異常データを所持するかどうか
            /// </summary>
            public bool IsMultiplePreErrorData { get; set; }

            /// <summary>
            /// ユニット識別情報導入済み
            /// </summary>
            public bool HasUnitIdentificationFunction { get; set; }

            public FunctionIdentifyMonResModel()
            {
                // PreErrorDataCount starts at -1 and ErrorHistoryDataCount at 0, so a reader can
                // tell an unset pre-error count apart from a parsed count of zero.
                this.PreErrorDataCount = -1;
                this.ErrorHistoryDataCount = 0;
                // ExpansionTypeCode starts at 0xFFFF, so it holds this value until a response
                // supplies a code.
                this.ExpansionTypeCode = 0xFFFF;
            }
        }

        /// <summary>
        /// 項目モニタで作成した対象コマンド情報クラスです。
        /// </summary>
        public class MonitorTargetCommandInfo
        {
            /// <summary>
            /// テーブルとNOで作成されたOPの文字列
            /// </summary>
            public string OPString
            {
                get;
                set;
            }

            /// <summary>
            /// 応答ヘッダの文字列
            /// </summary>
            public string RxHeaderString
            {
                get;
                set;
            }

            /// <summary>
            /// コマンドのインデックス
            /// </summary>
            public int CommandIndex
            {
                get;
                set;
            }
        }

        /// <summary>
        /// データ特定モニタ応答コマンドにて取得可能な情報を保持するクラス
        /// </summary>
        public class DataIdentificationFrameInfoModel
        {
            /// <summary>
            /// フレーム数
            /// </summary>
            public int FrameCount
            {
                get;
                set;
            }

            /// <summary>
            /// このフレームのフレーム番号
            /// </summary>
            public int FrameNo
            {
                get;
                set;
            }

            /// <summary>
            /// データ種別
            /// </summary>
            public EDataType DataType
            {
                get;
                set;
            }

            /// <summary>
            /// データ個数
            /// </summary>
            public int DataCount
            {
                get;
                set;
            }

            /// <summary>
            /// 開始OP
            /// </summary>
            public int StartOP
            {
                get;
                set;
            }

            /// <summary>
            /// データ情報
            /// </summary>
            public List<DataIdentificationFrameDataInfoModel> Data
            {
                get;
                set;
            }

            public int TableNo
            {
                get;
                set;
            }
            public int CommandNo
            {
                get;
                set;
            }
            /// <summary>
            /// The kind of value one frame carries: values 1 to 6 each have two names, and 0 means
            /// none.
            /// </summary>
            public enum EDataType
            {
                None = 0,
                OneByte = 1,
                TwoBytes = 2,
                ThreeBytes = 3,
                OneBit_Lower = 4,
                OneBit_Upper = 5,
                TwoBits = 6,
                // The names EcoCuteOperationDataDownloadLib gives the same six kinds: 1 to 3 are
                // whole-byte items read at their own offsets, 4 to 6 bit items sharing one byte
                // (as MonitorCommandAnalyzer.CreateMonitorDisplayTable reads file types 1-6).
                Int8 = OneByte,
                /// <summary>
                /// Each alias has the same underlying value as its counterpart, so Enum.IsDefined,
                /// casts and comparisons treat UInt8 and TwoBytes as one value; ToString on such a
                /// value may return either name.
                /// </summary>
                UInt8 = TwoBytes,
                Int32 = ThreeBytes,
                OR8 = OneBit_Lower,
                OR16 = OneBit_Upper,
                OR32 = TwoBits
            }

            public DataIdentificationFrameInfoModel()
            {
                // Data starts as an empty list, so parsing code can add items without a null check
                // and an unfilled frame reports zero items.
                this.Data = new List<DataIdentificationFrameDataInfoModel>();
            }
        }

        /// <summary>
        /// データ特定モニタ応答コマンドの「1データ分」の情報を保持するクラス
        /// </summary>
        public class DataIdentificationFrameDataInfoModel
        {
            /// <summary>
            /// 項目No
            /// </summary>
            public int ItemNo
            {
                get;
                set;
            }

            /// <summary>
            /// 表示パターンNo
            /// </summary>
            public int PatternNo
            {
                get;
                set;
            }
        }

        /// <summary>
        /// 運転データ日時モニタ応答コマンドの内容を保持するクラスです
        /// </summary>
        public class OperationDataDateTimeInfoModel
        {
            /// <summary>
            /// データが有効かどうか
            /// </summary>
            public bool IsValid
            {
                get;
                set;
            }

            /// <summary>
            /// データ通し番号
            /// </summary>
            public int SerialNo
            {
                get;
                set;
            }

            /// <summary>
            /// データ日時
            /// </summary>
            public DateTime DataDateTime
            {
                get;
                set;
            }

            public OperationDataDateTimeInfoModel()
            {
                // Sets IsValid to false, the same as the bool default; DataDateTime keeps
                // default(DateTime) and SerialNo 0 until a valid response fills them.
                this.IsValid = false;
            }
        }

        /// <summary>
        /// 運転データモニタ応答コマンドの内容を保持するクラスです
        /// </summary>
        public class OperationDataMonitorInfoModel
        {
            /// <summary>
            /// データ通し番号
            /// </summary>
            public int SerialNo
            {
                get;
                set;
            }

            /// <summary>
            /// 運転データのリスト　
            /// 例）温度センサデータ実温度:[ 28.8, 20.5... ]
            /// </summary>
            public string Data
            {
                get;
                set;
            }
        }

        /// <summary>
        /// 異常コード項目モニタ応答コマンドの内容を保持するクラス
        /// </summary>
        public class ErrorCodeMonModel
        {
            /// <summary>異常発生状況</summary>
            public int? SW1;

            /// <summary>順序</summary>
            public int? Order;

            /// <summary>時刻</summary>
            public int? Time;

            /// <summary>属性</summary>
            public int? Attribute;

            /// <summary>アドレス</summary>
            public int? Address;

            /// <summary>異常コード（16進表記）</summary>
            public int? ErrorCodeAsHex;

            /// <summary>履歴発生状況</summary>
            public int? SW2;

            /// <summary>詳細</summary>
            public int? Detail;

            /// <summary>異常発生中かどうか</summary>
            public bool? NowErrorState
            {
                get
                {
                    // Null SW1 gives null; otherwise only bit 0b0100 decides, so SW1 = 5 gives
                    // true and SW1 = 3 gives false.
                    if (this.SW1 == null)
                    {
                        return null;
                    }
                    else if ((this.SW1 & 0b0100) == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            /// <summary>異常コード（10進数）</summary>
            public int? ErrorCode
            {
                get
                {
                    // ErrorCodeAsHex must be set before this is read, since .Value on a null int?
                    // throws InvalidOperationException; the number is formatted with tv.cso() and
                    // that text is parsed as a decimal int, so the result depends on what the
                    // format produces.
                    return int.Parse(
                        ErrorCodeAsHex.Value.ToString(tv.cso())
                        );
                }
            }
        }


        /// <summary>
        /// 既設ユニットメンテナンスコマンドでの監視結果判定の結果区分です。
        /// </summary>
        public enum MonitorCommandResponseCheckKind
        {
            /// <summary>
            /// OK。期待どおりである
            /// </summary>
            OK = 0,

            /// <summary>
            /// 応答コマンドがない
            /// </summary>
            NoResponse = 1,

            /// <summary>
            /// 返事があったが期待する値に合わない
            /// </summary>
            Invalid = 2
        }

        /// <summary>
        /// ユニット識別情報の応答を解析するデリゲートです。
        /// </summary>
        public delegate MnetCommandAnalyzerResult UnitIdInfoResFunc(string rcvCommand, out string outStr, out string idInfo, out int frameNo, out int allFrameNum, out UnitIdFunc_WriteSts writeSts);

        /// <summary>
        /// ユニット識別情報書込の応答を解析するデリゲートです。
        /// </summary>
        public delegate MnetCommandAnalyzerResult UnitIdInfoWriteResFunc(string rcvCommand, out int frameNo, out int allFrameNum);

    }
}
