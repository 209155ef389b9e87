namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// One item of an operation-monitor table: where its value sits in the reply frame (display
    /// table, positions, length, frame pattern), how it is converted (conversion table, item
    /// number), where and whether it is shown, and the last value read. Declared nowhere in the
    /// checkout; the members are those the monitor-table loader, the analysers and the monitor
    /// screens use.
    /// </summary>
    public class MonitorDispTbl
    {
        /// <summary>Display state of an item.</summary>
        public enum DispTypes
        {
            None,
            Normal,
            Error,
        }

        public int DspTblNo;
        public int RxPos1;
        public int RxPos2;
        public int DatLen;
        public int TrsPtn;
        public int ConvTableFileNo;
        public int ItemNo;
        public string ItemName;
        public string ItemValue;
        public string ItemValue2;
        public string ClassicDspTitle;
        public int ClassicDspX;
        public int ClassicDspY;
        public int PosX;
        public int PosY;
        public int GridNo;
        public int Row;
        public int Col;
        public bool DispEnabled;
        public bool TextEnabled;
        public bool GraphEnabled;
        public bool ThreshEnabled;
        public bool GraphDisp;
        public bool SpreadDisp;
        public DispTypes DispType;

        /// <summary>
        /// Same place in the reply frames: same display table, positions, length and frame
        /// pattern. A table read without item and conversion-table numbers takes them from the
        /// item with the same place.
        /// </summary>
        public bool HasSameKey(MonitorDispTbl other)
        {
            return other != null
                && DspTblNo == other.DspTblNo
                && RxPos1 == other.RxPos1
                && RxPos2 == other.RxPos2
                && DatLen == other.DatLen
                && TrsPtn == other.TrsPtn;
        }

        /// <summary>Copy of this item.</summary>
        public MonitorDispTbl Clone()
        {
            return (MonitorDispTbl)MemberwiseClone();
        }

        /// <summary>Copies of every item, so the copy can change without touching the live tables.</summary>
        public static MonitorDispTbl[][] Clone(MonitorDispTbl[][] tables)
        {
            if (tables == null)
            {
                return null;
            }
            var copy = new MonitorDispTbl[tables.Length][];
            for (int i = 0; i < tables.Length; i++)
            {
                if (tables[i] == null)
                {
                    continue;
                }
                copy[i] = new MonitorDispTbl[tables[i].Length];
                for (int j = 0; j < tables[i].Length; j++)
                {
                    copy[i][j] = tables[i][j]?.Clone();
                }
            }
            return copy;
        }
    }
}
