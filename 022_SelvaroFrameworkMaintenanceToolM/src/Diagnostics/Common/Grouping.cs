/*
 * Sorts indoor units into groups in three stages, and each stage sees only the indoors that the
 * earlier stages left ungrouped. Start builds one indoorInfo per OC/IC pair. It then groups
 * indoors by a series group number (1–255) when a connected unit has attribute code 0x11, 0x21 or
 * 0x7F. Next it groups by the address of the first connected unit with code 0x12. Last, it sends
 * each remaining indoor a state, mode and temperature chosen by its address, waits, reads the
 * values back and groups indoors that report identical values. Indoors flagged with a
 * communication error are dropped between stages.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.CommandSender;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.Common
{
    /// <summary>
    /// Holds the library and the shared wait event given at construction; each Start call builds
    /// fresh lists, while the command table and WaitSecAfterSend stay with the instance.
    /// </summary>
    public class Grouping
    {
        /// <summary>MainteToolNetLibraryオブジェクト</summary>
        private MainteToolNetLibrary m_mtNetLibrary = null;

        ///<summary>待機オブジェクト</summary>
        private ManualResetEvent m_waitObj = null;

        /// <summary>コマンド送信後待機秒数</summary>
        public int WaitSecAfterSend { get; set; }

        /// <summary>送信コマンド(どのActオブジェクトか,コマンド)</summary>
        private readonly Dictionary<int, sendData> m_sendDataTable = new Dictionary<int, sendData>()
        {
            {1,  new sendData(eDriveState.On,  eDriveMode.Cool, 19d)},
            {2,  new sendData(eDriveState.On,  eDriveMode.Cool, 20d)},
            {3,  new sendData(eDriveState.On,  eDriveMode.Cool, 21d)},
            {4,  new sendData(eDriveState.On,  eDriveMode.Cool, 22d)},
            {5,  new sendData(eDriveState.On,  eDriveMode.Cool, 23d)},
            {6,  new sendData(eDriveState.On,  eDriveMode.Cool, 24d)},
            {7,  new sendData(eDriveState.On,  eDriveMode.Cool, 25d)},
            {8,  new sendData(eDriveState.On,  eDriveMode.Cool, 26d)},
            {9,  new sendData(eDriveState.On,  eDriveMode.Cool, 27d)},
            {10, new sendData(eDriveState.On,  eDriveMode.Cool, 28d)},
            {11, new sendData(eDriveState.On,  eDriveMode.Cool, 29d)},
            {12, new sendData(eDriveState.On,  eDriveMode.Cool, 30d)},
            {13, new sendData(eDriveState.On,  eDriveMode.Dry, 19d)},
            {14, new sendData(eDriveState.On,  eDriveMode.Dry, 20d)},
            {15, new sendData(eDriveState.On,  eDriveMode.Dry, 21d)},
            {16, new sendData(eDriveState.On,  eDriveMode.Dry, 22d)},
            {17, new sendData(eDriveState.On,  eDriveMode.Dry, 23d)},
            {18, new sendData(eDriveState.On,  eDriveMode.Dry, 24d)},
            {19, new sendData(eDriveState.On,  eDriveMode.Dry, 25d)},
            {20, new sendData(eDriveState.On,  eDriveMode.Dry, 26d)},
            {21, new sendData(eDriveState.On,  eDriveMode.Dry, 27d)},
            {22, new sendData(eDriveState.On,  eDriveMode.Dry, 28d)},
            {23, new sendData(eDriveState.On,  eDriveMode.Dry, 29d)},
            {24, new sendData(eDriveState.On,  eDriveMode.Dry, 30d)},
            {25, new sendData(eDriveState.Off, eDriveMode.Cool, 19d)},
            {26, new sendData(eDriveState.Off, eDriveMode.Cool, 20d)},
            {27, new sendData(eDriveState.Off, eDriveMode.Cool, 21d)},
            {28, new sendData(eDriveState.Off, eDriveMode.Cool, 22d)},
            {29, new sendData(eDriveState.Off, eDriveMode.Cool, 23d)},
            {30, new sendData(eDriveState.Off, eDriveMode.Cool, 24d)},
            {31, new sendData(eDriveState.Off, eDriveMode.Cool, 25d)},
            {32, new sendData(eDriveState.Off, eDriveMode.Cool, 26d)},
            {33, new sendData(eDriveState.Off, eDriveMode.Cool, 27d)},
            {34, new sendData(eDriveState.Off, eDriveMode.Cool, 28d)},
            {35, new sendData(eDriveState.Off, eDriveMode.Cool, 29d)},
            {36, new sendData(eDriveState.Off, eDriveMode.Cool, 30d)},
            {37, new sendData(eDriveState.Off, eDriveMode.Dry, 19d)},
            {38, new sendData(eDriveState.Off, eDriveMode.Dry, 20d)},
            {39, new sendData(eDriveState.Off, eDriveMode.Dry, 21d)},
            {40, new sendData(eDriveState.Off, eDriveMode.Dry, 22d)},
            {41, new sendData(eDriveState.Off, eDriveMode.Dry, 23d)},
            {42, new sendData(eDriveState.Off, eDriveMode.Dry, 24d)},
            {43, new sendData(eDriveState.Off, eDriveMode.Dry, 25d)},
            {44, new sendData(eDriveState.Off, eDriveMode.Dry, 26d)},
            {45, new sendData(eDriveState.Off, eDriveMode.Dry, 27d)},
            {46, new sendData(eDriveState.Off, eDriveMode.Dry, 28d)},
            {47, new sendData(eDriveState.Off, eDriveMode.Dry, 29d)},
            {48, new sendData(eDriveState.Off, eDriveMode.Dry, 30d)},
            {49, new sendData(eDriveState.On,  eDriveMode.Auto, 19d)},
            {50, new sendData(eDriveState.On,  eDriveMode.Auto, 20d)},
        };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtLib">MainteToolNetLibraryオブジェクト</param>
        /// <param name="waitObj">待機オブジェクト</param>
        public Grouping(MainteToolNetLibrary mtLib, ManualResetEvent waitObj)
        {
            this.m_mtNetLibrary = mtLib;
            this.m_waitObj = waitObj;
            // Default of 30 seconds; sendCommands multiplies it by 1000, so 30 becomes a 30000 ms
            // wait. Set the property before Start to change it.
            this.WaitSecAfterSend = 30;
        }

        /// <summary>グループ化中断</summary>
        public event Action checkAbortion = () => { };

        #region Public Methods

        /// <summary>
        /// グループ化開始
        /// </summary>
        /// <param name="ocToIcDict">OC/IC対応Dictionary</param>
        /// <returns>グループ化Indoor情報リスト</returns>
        public IEnumerable<indoorGroupInfo> Start(Dictionary<int, IEnumerable<int>> ocToIcDict)
        {
            //Indoor情報作成
            List<indoorInfo> indoorInfoList = indoorInfo.Create(m_mtNetLibrary, ocToIcDict);

            //まとめ結果リスト
            List<indoorGroupInfo> resultList = new List<indoorGroupInfo>();

            //シリーズIC.グルーピングNo.指定まとめ
            bindIndoorList(resultList, indoorInfoList, seriesIndoorGrouping);

            //ローカル仕様まとめ
            bindIndoorList(resultList, indoorInfoList, localIndoor);

            //全滅試まとめ
            bindIndoorList(resultList, indoorInfoList, sendCommands);

            // Holds the series groups first, then the address-based groups (GroupNo 0), then the
            // state-based groups (GroupNo 0). IndoorsWithNoError is evaluated on each read, so it
            // reflects IsCommError as it stands at that moment.
            return resultList;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// グルーピング処理まとめ
        /// </summary>
        /// <param name="groupingResults">グルーピング結果</param>
        /// <param name="indoors">全滅試Indoor情報リスト</param>
        /// <param name="groupingMethod">まとめメソッド</param>
        private void bindIndoorList(List<indoorGroupInfo> groupingResults, List<indoorInfo> indoors, Func<IEnumerable<indoorInfo>, IEnumerable<indoorGroupInfo>> groupingMethod)
        {
            //対象Indoorがなければ抜ける
            if (!indoors.Any()) { return; }
            //UC通信エラーとなったIndoor情報は除く
            indoors.RemoveAll(e => e.IsCommError);
            //まとめ結果リストにまとめ結果を追加
            groupingResults.AddRange(groupingMethod(indoors));
            //まとめ結果リストにあるIndoorが再度判別されないように、まとめ対象のIndoorを対象外とする
            indoors.RemoveAll(ic => groupingResults.Any(g => g.IndoorsWithNoError.Contains(ic)));
            //UC通信エラーとなったIndoor情報は除く
            indoors.RemoveAll(e => e.IsCommError);
            // Uses indoors as both input and output: a stage is skipped only when the list is
            // already empty. Error-flagged indoors are removed before the stage runs. Afterwards,
            // every indoor now in any error-free group is removed, and errors flagged during the
            // stage are removed too. What remains passes to the next call. Matching uses reference
            // identity because indoorInfo does not override Equals. AddRange enumerates the
            // stage's lazy query exactly once.
            return;
        }

        /// <summary>
        /// ユニットがLCDシリーズかどうか判断
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private bool isLcdSeries(UnitAttribute unit) => this.findLcdSeries(unit, isLcdSeriesAddrByAttributeCode).Any();

        /// <summary>
        /// IndoorがLCDシリーズかどうか判断
        /// </summary>
        /// <param name="indoor">Indoor情報</param>
        /// <returns>LCDシリーズならtrue</returns>
        private bool isLcdSeriesIndoor(indoorInfo indoor) => this.isLcdSeries(indoor.Me);

        /// <summary>
        /// LCDユニットを探す
        /// </summary>
        /// <param name="unit">ユニット</param>
        /// <returns>LCDユニット。見つからない場合はnullの列挙データ</returns>
        private IEnumerable<Units> findLcdSeries(UnitAttribute unit) => this.findLcdSeries(unit, isLcdSeriesAddrByNumber);

        /// <summary>
        /// LCDユニットを探す
        /// </summary>
        /// <param name="unit">ユニット</param>
        /// <param name="predicate">LCDユニットの条件</param>
        /// <returns>LCDユニット。見つからない場合はnullの列挙データ</returns>
        private IEnumerable<Units> findLcdSeries(UnitAttribute unit, Func<Units, bool> predicate) => unit.ConnectInfo.UnitList.Where(e => predicate(e));

        /// <summary>
        /// LCDユニットかどうかを属性コードで判断
        /// </summary>
        /// <param name="unit">ユニット</param>
        /// <returns>LCDユニットならtrue。そうでないならfalse</returns>
        private bool isLcdSeriesAddrByAttributeCode(Units unit)
        {
            // True for attribute codes 0x11, 0x21 and 0x7F, otherwise false. isLcdSeries applies
            // this predicate to every unit in the indoor's connection list and needs only one
            // match.
            switch (unit.AttributeCode)
            {
                case 0x11:
                case 0x21:
                case 0x7F:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// LCDユニットかどうかを番地で判断
        /// </summary>
        /// <param name="unit">ユニット</param>
        /// <returns>LCDユニットならtrue。そうでないならfalse</returns>
        private bool isLcdSeriesAddrByNumber(Units unit) => unit.AttributeCode == 0x12;

        /// <summary>
        /// シリーズOCのサブアドレス/1RCの指定に従ってシリーズユニット判断
        /// </summary>
        /// <param name="indoorInfoList">Indoor情報リスト</param>
        /// <returns>グループ化結果</returns>
        private IEnumerable<indoorGroupInfo> seriesIndoorGrouping(IEnumerable<indoorInfo> indoorInfoList)
        {
            // An indoor qualifies only if at least one connected unit passes the attribute-code
            // test and Me implements IIndoorSeries. The second test is what keeps the cast on the
            // GroupNo line from yielding null.
            var targetIndoors = from indoorInfo 
                                    in indoorInfoList
                                where isLcdSeriesIndoor(indoorInfo)
                                    && indoorInfo.Me is IIndoorSeries
                                select indoorInfo;

            // Keyed by series group number; each list keeps indoors in input order.
            var indoorsWithSeriesGroupNo = new Dictionary<int, List<indoorInfo>>();

            foreach (var list in targetIndoors)
            {
                var groupNo = (list.Me as IIndoorSeries).GroupNo;
                // Group numbers outside 1–255, for example 0 or 256, are skipped. Such an indoor
                // stays ungrouped and moves on to the address-based stage.
                if (IsValueGroupNo(groupNo))
                {
                    if (!indoorsWithSeriesGroupNo.ContainsKey(groupNo))
                    {
                        indoorsWithSeriesGroupNo[groupNo] = new List<indoorInfo>();
                    }
                    indoorsWithSeriesGroupNo[groupNo].Add(list);
                }
            }

            // One group per distinct group number, and the number becomes GroupNo. The query is
            // deferred until bindIndoorList enumerates it.
            return from indoor in indoorsWithSeriesGroupNo
                   select new indoorGroupInfo(indoor.Key, indoor.Value);
        }

        /// <summary>
        /// G.No.の範囲に入っているかどうか(1～255)
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>範囲内ならtrue</returns>
        private bool IsValueGroupNo(int value) => (1 <= value && value <= 255);

        /// <summary>
        /// ローカル仕様Indoorか判断
        /// </summary>
        /// <param name="indoorInfoList">Indoor情報リスト</param>
        /// <returns>グループ化されたIndoor情報リストの列挙可能オブジェクト</returns>
        private IEnumerable<indoorGroupInfo> localIndoor(IEnumerable<indoorInfo> indoorInfoList)
        {
            //アドレスでグルーピングするリストを作成
            Dictionary<int, List<indoorInfo>> indoorsWithlcdManageAddress = new Dictionary<int, List<indoorInfo>>();

            //IndoorをローカルLCD管理アドレスでグルーピング
            foreach (var indoor in indoorInfoList)
            {
                // This lookup uses the 0x12 predicate, not the three codes used by the series
                // stage. FirstOrDefault gives null when no connected unit matches, and when
                // several match only the first one's address counts.
                var lcd = this.findLcdSeries(indoor.Me).FirstOrDefault();
                // An indoor with no matching unit is left out here and falls through to the
                // command stage.
                if( lcd != null)
                {
                    // Groups by unit address. For example, two indoors whose first 0x12 unit is at
                    // address 5 form one group, with GroupNo 0 because the key is an address.
                    if (!indoorsWithlcdManageAddress.ContainsKey(lcd.Address))
                    {
                        indoorsWithlcdManageAddress[lcd.Address] = new List<indoorInfo>();
                    }
                    indoorsWithlcdManageAddress[lcd.Address].Add(indoor);
                }
            }

            //グルーピング結果を列挙可能オブジェクトに変換
            return from indoor in indoorsWithlcdManageAddress
                   select new indoorGroupInfo(0, indoor.Value);
        }

        /// <summary>
        /// 全滅試実行
        /// </summary>
        /// <param name="indoorInfoList">Indoor情報リスト</param>
        /// <returns>状態見グルーピング結果</returns>
        private IEnumerable<indoorGroupInfo> sendCommands(IEnumerable<indoorInfo> indoorInfoList)
        {
            //基準Indoorへコマンド送信
            sendBaseCommand(indoorInfoList);

            //待ち時間挿入
            if (indoorInfoList.Any(e => !e.IsCommError)) { m_waitObj.WaitOne(this.WaitSecAfterSend * 1000); }

            // The wait above is skipped only when every indoor already failed while sending.
            // WaitOne with a millisecond timeout returns early once m_waitObj is set. The abort
            // hook then runs before any monitoring starts.
            this.checkAbortion();

            //各Indoorから状態を収集し、区分けする
            var groupedIndoor = monitorState(indoorInfoList.Where(e => !e.IsCommError));

            // One group per distinct reported state, each with GroupNo 0. Indoors that failed
            // while sending are never queried, and indoors that fail while being read are flagged
            // and left out of every group.
            return from indoor
                       in groupedIndoor
                   select new indoorGroupInfo(0, indoor.Value);
        }

        /// <summary>
        /// 基準Indoorへコマンド送信
        /// </summary>
        /// <param name="indoorInfoList">Indoor情報リスト</param>
        private void sendBaseCommand(IEnumerable<indoorInfo> indoorInfoList)
        {
            // Sending uses a new CommandSender built on the same library.
            CommandSender.CommandSender cmdSender = new CommandSender.CommandSender(m_mtNetLibrary);

            foreach (var targetIndoor in indoorInfoList)
            {
                // The indoor's address serves as both the key into m_sendDataTable and the command
                // target.
                int ic = targetIndoor.Me.Address;

                // The table covers addresses 1–50. An indoor at address 60 gets no command but is
                // still polled, so it groups by whatever state it already reports.
                if (m_sendDataTable.ContainsKey(ic))
                {
                    // For example, address 14 is sent On, Dry, 20. The checks short-circuit: if
                    // SetDriveState returns false, mode and temperature are not sent. The
                    // temperature result must equal OK, and any failure flags the indoor.
                    if (!cmdSender.SetDriveState(ic, this.m_sendDataTable[ic].OnOff)
                        || !cmdSender.SetDriveMode(ic, this.m_sendDataTable[ic].Mode)
                        || cmdSender.SetTemperatureNew(ic, this.m_sendDataTable[ic].Temperature) != MnetCommandAnalyzerResult.OK)
                    {
                        //通信エラーのためまとめ対象から外す
                        targetIndoor.IsCommError = true;
                    }
                    // The abort hook runs after each indoor that had commands sent, whether or not
                    // they succeeded.
                    this.checkAbortion();
                }
            }
        }

        /// <summary>
        /// Indoorから状態取得
        /// </summary>
        /// <param name="indoorInfoList">Indoor情報リスト</param>
        /// <returns>状態ごとにグルーピングされたIndoor情報リストDictionary</returns>
        private Dictionary<sendData, List<indoorInfo>> monitorState(IEnumerable<indoorInfo> indoorInfoList)
        {
            //実行用のオブジェクトを作成
            CommandSender.CommandSender cmdSender = new CommandSender.CommandSender(m_mtNetLibrary);

            //グルーピング結果をまとめるための結果状態リスト
            Dictionary<sendData, List<indoorInfo>> groupedIndoors = new Dictionary<sendData, List<indoorInfo>>();

            // The input is a lazy Where over IsCommError, so the filter is applied as the loop
            // advances.
            foreach (var targetInfo in indoorInfoList)
            {
                // The abort hook runs at the start of each iteration and again after a successful
                // grouping.
                this.checkAbortion();

                eDriveState resultDriveState;
                eDriveMode resultDriveMode;
                double resultTemperature;
                //状態取得
                if (!cmdSender.MonitorDriveState(targetInfo.Me.Address, out resultDriveState)  //運転/停止状態確認
                    || !cmdSender.MonitorDriveMode(targetInfo.Me.Address, out resultDriveMode)  //運転モード状態確認
                    || !cmdSender.MonitorTemperature(targetInfo.Me.Address, out resultTemperature))//温度状態確認
                {
                    //通信エラーのためまとめ対象から外す
                    targetInfo.IsCommError = true;
                    // The reads short-circuit the same way as the sends, so later reads are
                    // skipped once one fails. The indoor is flagged and excluded from every state
                    // group.
                    continue;
                };

                //グルーピング
                var resultState = new sendData(resultDriveState, resultDriveMode, resultTemperature);
                // Keys compare by value through sendData's Equals and GetHashCode. If addresses 3
                // and 4 both report On, Cool, 21, they share one key even though each sendData is
                // a separate instance.
                if (!groupedIndoors.ContainsKey(resultState))
                {
                    groupedIndoors[resultState] = new List<indoorInfo>();
                }
                groupedIndoors[resultState].Add(targetInfo);

                this.checkAbortion();
            }

            // Only indoors whose three reads all succeeded appear in the result.
            return groupedIndoors;
        }
        #endregion

        /// <summary>
        /// Indoor情報クラス
        /// </summary>
        public class indoorInfo
        {
            /// <summary>ユニット情報</summary>
            public UnitAttribute Me { get; private set; }
            /// <summary>同じラインにつながっているOC</summary>
            public UnitAttributeOC OC { get; private set; }
            /// <summary>通信エラーならtrue</summary>
            public bool IsCommError { get; set; }
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="oc">OC情報</param>
            /// <param name="ic">Indoor情報</param>
            public indoorInfo(UnitAttributeOC oc, UnitAttribute ic)
            {
                OC = oc;
                Me = ic;
                // Starts error-free; the command stage sets the flag when a send or read fails.
                IsCommError = false;
            }
            
            /// <summary>
            /// 作成メソッド
            /// </summary>
            /// <param name="mtLib">MainteToolNetLibraryオブジェクト</param>
            /// <param name="ocToIcDict">OC/IC対応Dictionary</param>
            /// <returns>Indoor情報リスト</returns>
            public static List<indoorInfo> Create(MainteToolNetLibrary mtLib, Dictionary<int, IEnumerable<int>> ocToIcDict)
            {
                var indoorInfoList = new List<indoorInfo>();

                //指定OCのみのデータを作成
                foreach (var kvp in ocToIcDict)
                {
                    // For key 1 with values {3, 4}, this makes two records that share the unit
                    // looked up for 1. The as cast yields a null OC if that unit is not a
                    // UnitAttributeOC. ToArray performs all lookups immediately.
                    indoorInfoList.AddRange(kvp.Value.Select(ic => new indoorInfo(mtLib.UnitAttributeInfo[kvp.Key] as UnitAttributeOC, 
                                                                                  mtLib.UnitAttributeInfo[ic])).ToArray());
                }
                // An IC listed under two OCs produces two separate records, which bindIndoorList
                // treats as different indoors.
                return indoorInfoList;
            }

        }

        /// <summary>
        /// まとめ結果情報クラス
        /// </summary>
        public class indoorGroupInfo
        {
            /// <summary>Indoor情報リスト</summary>
            public IEnumerable<indoorInfo> TargetIndoors { get; private set; }
            /// <summary>グルーピング結果</summary>
            public int GroupNo { get; private set; }

            /// <summary>
            /// 通信エラーでないIndoor情報リスト
            /// </summary>
            public IEnumerable<indoorInfo> IndoorsWithNoError
            {
                // Recomputed on every read, so indoors flagged after the group was built disappear
                // from it, while TargetIndoors still holds them.
                get { return from e in TargetIndoors where !e.IsCommError select e; }
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="gNo">グルーピング結果</param>
            /// <param name="targetIcs">Indoor情報リスト</param>
            public indoorGroupInfo(int gNo, IEnumerable<indoorInfo> targetIcs)
            {
                GroupNo = gNo;
                // GroupNo is the series group number from the first stage and 0 from the other
                // two.
                TargetIndoors = targetIcs;
            }
        }

        /// <summary>
        /// 全滅試実行用クラス
        /// </summary>
        private class sendData
        {
            /// <summary>送信用運転状態</summary>
            public eDriveState OnOff { get; private set; }
            /// <summary>送信用運転モード</summary>
            public eDriveMode Mode { get; private set; }
            /// <summary>送信用温度</summary>
            public double Temperature { get; private set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="onoff">送信用運転状態</param>
            /// <param name="mode">送信用運転モード</param>
            /// <param name="temp">送信用温度</param>
            public sendData(eDriveState onoff, eDriveMode mode, double temp)
            {
                // Values are set only here (private setters), which keeps the hash stable while
                // the object is used as a dictionary key.
                OnOff = onoff;
                Mode = mode;
                Temperature = temp;
            }

            /// <summary>
            /// Value equality over all three fields lets monitorState gather indoors that report
            /// the same state under one key.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (!(obj is sendData sdValue))
                {
                    return false;
                }

                // Temperatures compare exactly with ==, so 22.0 and 22.5 fall into different
                // groups.
                return (this.OnOff == sdValue.OnOff)
                    && (this.Mode == sdValue.Mode)
                    && (this.Temperature == sdValue.Temperature);
            }

            public override int GetHashCode()
            {
                // XOR of the three field hashes; instances that are equal under Equals always give
                // equal hashes, as the dictionary needs.
                return this.OnOff.GetHashCode() ^ this.Mode.GetHashCode() ^ this.Temperature.GetHashCode();
            }
        }

    }
}
