/*
 * Holds chiller compressor and pump monitoring values as text, one record per monitored unit. Each
 * record keeps six values, operating time and start count for two compressors and one pump, in a
 * dictionary keyed by CheckType, with parallel arrays for whether each item is checked and how its
 * reception went. The named properties only read and write that dictionary. Values are loaded from
 * saved driving-total records by LoadFromDrivingTotalDataRecord or set directly, and Reset writes
 * a fixed zero text into one item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// チラー圧縮機モニタ画面Model
    /// </summary>
    public class ChillerCompMonitorModel : AbstractCompMonitorModel
    {
        /// <summary>
        /// チラー圧縮機モニタのレコード
        /// </summary>
        public List<ChillerCompMonitorRecord> Records;

        /// <summary>
        /// Text ChillerCompMonitor gives a count or time before it is read; the text is not in the
        /// checkout, so reading it fails as the hidden-text accessors do.
        /// </summary>
        internal static string cz => throw new System.ArgumentOutOfRangeException(nameof(cz));

        /// <summary>
        ///コンストラクタ
        /// </summary>
        /// <param name="recordNum">レコード数</param>
        public ChillerCompMonitorModel(int recordNum)
        {
            // One empty record per requested count; zero or a negative count leaves the list
            // empty.
            Records = new List<ChillerCompMonitorRecord>();
            for (int i = 0; i < recordNum; i++)
            {
                Records.Add(new ChillerCompMonitorRecord());
            }
        }

        /// <summary>
        /// データ長(監視対象)
        /// </summary>
        /// <returns></returns>
        public override int GetListCount()
        {
            // Records is a public field, so this count follows the list as it is now, not the
            // recordNum given at construction.
            return Records.Count;
        }
    }

    /// <summary>
    /// チラー圧縮機モニタのレコード
    /// </summary>
    public class ChillerCompMonitorRecord
    {
        /// <summary>
        /// 監査項目
        /// </summary>
        public enum CheckType
        {
            /// <summary>
            /// ｺﾝﾌﾟ①積算運転時間
            /// </summary>
            TypeComp1TotalTime,
            /// <summary>
            /// ｺﾝﾌﾟ①積算起動回数
            /// </summary>
            TypeComp1TotalCount,
            /// <summary>
            /// ｺﾝﾌﾟ②積算運転時間
            /// </summary>
            TypeComp2TotalTime,
            /// <summary>
            /// ｺﾝﾌﾟ②積算起動回数
            /// </summary>
            TypeComp2TotalCount,
            /// <summary>
            /// ポンプ①積算運転時間
            /// </summary>
            TypePump1TotalTime,
            /// <summary>
            /// ポンプ①積算起動回数
            /// </summary>
            TypePump1TotalCount,

            /// <summary>
            /// 監視項目の最大項目数
            /// </summary>
            TypeMaxCheckNum
        }

        /// <summary>
        /// データ取得状態
        /// </summary>
        public enum RcvStatus
        {
            /// <summary>
            /// 正常
            /// </summary>
            Success,
            /// <summary>
            /// 失敗
            /// </summary>
            Failed,
            /// <summary>
            /// 異常
            /// </summary>
            Error
        }

        /// <summary>
        /// Text that Reset writes in place of an item's value.
        /// </summary>
        private const string RESET_NUM_STR = "000000";

        /// <summary>
        /// 監視アドレス
        /// </summary> 
        public int Address;

        /// <summary>
        /// 機種情報
        /// </summary>
        public string Attribute;

        /// <summary>
        /// 監視項目有無
        /// </summary>
        public bool[] IsCompChecked;

        /// <summary>
        /// Reception result per item, indexed by (int)CheckType; each entry starts as Failed and
        /// nothing in this class changes it.
        /// </summary>
        public RcvStatus[] RxStatus;

        /// <summary>
        /// Like the other item properties, this goes straight to Values; the constructor adds every
        /// key, so the getter does not throw on a new record.
        /// </summary>
        public string Comp1TotalTime
        {
            get
            {
                return Values[CheckType.TypeComp1TotalTime];
            }
            set
            {
                Values[CheckType.TypeComp1TotalTime] = value;
            }
        }
        public string Comp1TotalCount
        {
            get
            {
                return Values[CheckType.TypeComp1TotalCount];
            }
            set
            {
                Values[CheckType.TypeComp1TotalCount] = value;
            }
        }
        public string Comp2TotalTime
        {
            get
            {
                return Values[CheckType.TypeComp2TotalTime];
            }
            set
            {
                Values[CheckType.TypeComp2TotalTime] = value;
            }
        }
        public string Comp2TotalCount
        {
            get
            {
                return Values[CheckType.TypeComp2TotalCount];
            }
            set
            {
                Values[CheckType.TypeComp2TotalCount] = value;
            }
        }

        /// <summary>
        /// ｺﾝﾌﾟ積算起動回数
        /// </summary>
        public string[] CompTotalCount => new[] { Comp1TotalCount, Comp2TotalCount };

        /// <summary>
        /// ｺﾝﾌﾟ積算運転時間
        /// </summary>
        public string[] CompTotalTime => new[] { Comp1TotalTime, Comp2TotalTime };

        public string Pump1TotalTime
        {
            get
            {
                return Values[CheckType.TypePump1TotalTime];
            }
            set
            {
                Values[CheckType.TypePump1TotalTime] = value;
            }
        }
        public string Pump1TotalCount
        {
            get
            {
                return Values[CheckType.TypePump1TotalCount];
            }
            set
            {
                Values[CheckType.TypePump1TotalCount] = value;
            }
        }

        /// <summary>
        /// モニタリング項目の辞書
        /// </summary>
        public Dictionary<CheckType, string> Values { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ChillerCompMonitorRecord()
        {
            // All three collections are sized by TypeMaxCheckNum, the enum's last member, so an
            // item added before it gets a slot in each; TypeMaxCheckNum itself has no slot.
            IsCompChecked = new bool[(int)CheckType.TypeMaxCheckNum];
            RxStatus = new RcvStatus[(int)CheckType.TypeMaxCheckNum];
            Values = new Dictionary<CheckType, string>();

            for (int i = 0; i < (int)CheckType.TypeMaxCheckNum; i++)
            {
                IsCompChecked[i] = false;
                RxStatus[i] = RcvStatus.Failed;
                // Empty text marks an item with no value; the two counting methods treat it as
                // missing.
                Values[(CheckType)i] = "";
            }
        }

        /// <summary>
        /// 監視項目をリセットする
        /// </summary>
        /// <param name="checkType">監視項目</param>
        public void Reset(int checkType)
        {
            // Cases 0 to 3 go through the named compressor properties; the pump items 4 and 5 fall
            // to default, which writes the same text straight into Values. Any other number,
            // including TypeMaxCheckNum (6) or a negative one, has no key and is ignored. RxStatus
            // and IsCompChecked are not touched.
            switch (checkType)
            {
                case 0://"運転時間" ｺﾝﾌﾟ①積算運転時間:
                    Comp1TotalTime = RESET_NUM_STR;
                    break;
                case 1://"運転回数" ｺﾝﾌﾟ①積算起動回数:
                    Comp1TotalCount = RESET_NUM_STR;
                    break;
                case 2://"運転時間" ｺﾝﾌﾟ②積算運転時間:
                    Comp2TotalTime = RESET_NUM_STR;
                    break;
                case 3://"運転回数" ｺﾝﾌﾟ②積算起動回数:
                    Comp2TotalCount = RESET_NUM_STR;
                    break;
                default:
                    if (Values.ContainsKey((CheckType)checkType))
                    {
                        Values[(CheckType)checkType] = RESET_NUM_STR;
                    }
                    break;
            }
        }

        /// <summary>
        /// 積算運転時間の入っている圧縮機の数を返す
        /// </summary>
        /// <returns></returns>
        public int TotalTimeCompCount()
        {
            // Counts only the two compressor time values, so the result is 0, 1 or 2; null, empty
            // and blank text all count as missing, so {"120", "  "} gives 1.
            return CompTotalTime.Count(i => i != null && !string.IsNullOrEmpty(i.Trim()));
        }

        /// <summary>
        /// 積算起動回数の入っている圧縮機の数を返す
        /// </summary>
        /// <returns></returns>
        public int StartupCountCompCount()
        {
            // Same rule over the two compressor start counts; the pump count is never included.
            return CompTotalCount.Count(i => i != null && !string.IsNullOrEmpty(i.Trim()));
        }

        /// <summary>
        /// 指定アドレスで保存されたDBレコードからチラー圧縮機監視データをロードする
        /// </summary>
        /// <param name="address"></param>
        /// <param name="drivingTotalDataModelList"></param>
        public void LoadFromDrivingTotalDataRecord(int address, IEnumerable<Database.DrivingTotalDataModel> drivingTotalDataModelList)
        {
            // Only rows whose UnitAdr equals the address are used.
            var records = drivingTotalDataModelList
                .Where(i => i.UnitAdr == address)
                .ToArray();

            // For each part the first matching row wins; if none matches, a newly made
            // DrivingTotalDataModel is used, so that type's default field values are what get
            // formatted.
            var getDrivingPartData = new Func<eStartupCountParts, Database.DrivingTotalDataModel>(
                (part) =>
                    records.FirstOrDefault(i => i.Part == (int)part)
                        ?? new Database.DrivingTotalDataModel { }
            );

            // Null becomes empty text and a number its decimal text: 1234 gives "1234".
            Func<int?, string> intFormat = (i) => (!i.HasValue) ? "" : i.ToString();

            // All six items are overwritten on every call, so a part with no row replaces any
            // earlier value; RxStatus and IsCompChecked keep what they had.
            this.Values[CheckType.TypeComp1TotalTime] = intFormat(getDrivingPartData(eStartupCountParts.Comp1).OperatingTime);
            this.Values[CheckType.TypeComp1TotalCount] = intFormat(getDrivingPartData(eStartupCountParts.Comp1).StartupCount);
            this.Values[CheckType.TypeComp2TotalTime] = intFormat(getDrivingPartData(eStartupCountParts.Comp2).OperatingTime);
            this.Values[CheckType.TypeComp2TotalCount] = intFormat(getDrivingPartData(eStartupCountParts.Comp2).StartupCount);
            this.Values[CheckType.TypePump1TotalTime] = intFormat(getDrivingPartData(eStartupCountParts.Pump1).OperatingTime);
            this.Values[CheckType.TypePump1TotalCount] = intFormat(getDrivingPartData(eStartupCountParts.Pump1).StartupCount);
        }
    }
}
