/*
 * Holds a preset number of monitor records, each tracking three compressors' total-time strings,
 * startup counts, check flags and receive statuses for display. The model's constructor fills the
 * list up front and GetListCount reports its size. Within each record, Reset and ResetStartupCount
 * write one shared reset value into a single compressor slot. TotalTimeCompCount and
 * StartupCountCompCount report how many slots currently hold data.
 */
using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 圧縮機モニターの窓で表示するのに必要な情報を格納する
    /// </summary>
    public class CompMonitorModel : AbstractCompMonitorModel
    {
        public List<CompMonitorRecord> Records { get; set; }

        /// <summary>
        /// Creates recordNum default records at once, so indexes 0 to recordNum-1 are valid
        /// immediately; zero or a negative count leaves the list empty.
        /// </summary>
        public CompMonitorModel(int recordNum)
        {
            Records = new List<CompMonitorRecord>();

            for (int i = 0; i < recordNum; i++)
            {
                Records.Add(new CompMonitorRecord());
            }
        }

        /// <summary>
        /// 一覧件数を返す
        /// </summary>
        /// <returns>件数</returns>
        public override int GetListCount()
        {
            return Records.Count;
        }
    }

    public class CompMonitorRecord
    {
        private readonly string ResetTime;

        public const int COMP_NUM = 3;

        public int Address { get; set; }

        public string Attribute { get; set; }

        /// <summary>
        /// Comp1TotalTime to Comp3TotalTime read and write indexes 0, 1 and 2 of whatever array
        /// CompTotalTime currently holds, so both names reach the same slot.
        /// </summary>
        public string Comp1TotalTime
        {
            get { return CompTotalTime[0]; }
            set { CompTotalTime[0] = value; }
        }

        public string Comp2TotalTime
        {
            get { return CompTotalTime[1]; }
            set { CompTotalTime[1] = value; }
        }

        public string Comp3TotalTime
        {
            get { return CompTotalTime[2]; }
            set { CompTotalTime[2] = value; }
        }

        public string[] CompTotalTime { get; set; }

        public bool[] IsCompChecked { get; set; }

        public RcvStatus[] RxStatus { get; set; }

        public int?[] StartupCount { get; set; }

        public bool[] IsStartupCountChecked { get; set; }

        public RcvStatus[] RxStatusStartupCount { get; set; }

        /// <summary>
        /// Every array is sized COMP_NUM, and StartupCount starts with all entries null, so
        /// StartupCountCompCount returns 0 until values are set.
        /// </summary>
        public CompMonitorRecord()
        {
            ResetTime = ztFrame.dnU();

            CompTotalTime = new string[COMP_NUM];

            Comp1TotalTime = ztFrame.keU();
            Comp2TotalTime = ztFrame.keU();
            Comp3TotalTime = ztFrame.keU();

            IsCompChecked = new bool[COMP_NUM];
            RxStatus = new RcvStatus[COMP_NUM];
            RxStatusStartupCount = new RcvStatus[COMP_NUM];
            StartupCount = new int?[COMP_NUM];
            IsStartupCountChecked = new bool[COMP_NUM];

            for (int i = 0; i < COMP_NUM; i++)
            {
                IsCompChecked[i] = false;
            }
        }

        /// <summary>
        /// 総時間リセット
        /// </summary>
        /// <param name="compNo">1始まりの圧縮機番号</param>
        public void Reset(int compNo)
        {
            // compNo is 1-based: 1, 2 and 3 reset slots 0, 1 and 2, and any other value returns
            // with nothing changed.
            switch (compNo)
            {
                case 1:
                    Comp1TotalTime = ResetTime;
                    return;

                case 2:
                    Comp2TotalTime = ResetTime;
                    return;

                case 3:
                    Comp3TotalTime = ResetTime;
                    return;
            }
        }

        /// <summary>
        /// 起動回数リセット
        /// </summary>
        public void ResetStartupCount(int compIdx)
        {
            // Unlike Reset, compIdx is a 0-based array index; the slot gets the integer parse of
            // the same value Reset writes, and an index outside 0 to 2 throws.
            StartupCount[compIdx] = int.Parse(ResetTime);
        }

        public int TotalTimeCompCount()
        {
            // Counts slots that hold text other than whitespace; for example {"12", " ", null}
            // gives 1.
            return CompTotalTime.Count(a => a != null && !string.IsNullOrEmpty(a.Trim()));
        }

        public int StartupCountCompCount()
        {
            return StartupCount.Count(a => a.HasValue);
        }

        public enum RcvStatus
        {
            Success,
            Failed,
            Error
        }
    }
}
