/*
 * Stores one value per compressor in a list addressed by compressor number from 1. CompTotalCount
 * and CompTotalTime are three-slot nullable-int forms with named properties for slots 1 to 3.
 */
using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class CompDataBase<T>
    {
        public int CompMax { get; set; }
        protected List<T> CompList;

        /// <summary>
        /// Every slot gets init; for a reference type that is the same object in each slot.
        /// </summary>
        public CompDataBase(int compMax, T init)
        {
            CompMax = compMax;
            CompList = new List<T>();

            for (int i = 0; i < CompMax; i++)
            {
                CompList.Add(init);
            }
        }

        public T GetComp(int compNo)
        {
            // compNo is 1-based: 1 reads slot 0, and 0 or anything above CompMax throws
            // ArgumentOutOfRangeException.
            return CompList[compNo - 1];
        }

        public void SetComp(int compNo, T val)
        {
            CompList[compNo - 1] = val;
        }

        /// <summary>
        /// For the int? subclasses this is true once any compressor holds a value.
        /// </summary>
        public bool HasComp() => CompList.Any(a => a != null);
    }
    /// <summary>
    /// 表示積算起動回数 格納クラス
    /// </summary>
    public class CompTotalCount : CompDataBase<int?>
    {
        public CompTotalCount() : base(3, null) { }

        public int? Comp1 { get => CompList[0]; set => CompList[0] = value; }
        public int? Comp2 { get => CompList[1]; set => CompList[1] = value; }
        public int? Comp3 { get => CompList[2]; set => CompList[2] = value; }
    }
    /// <summary>
    /// 表示積算運転時間 格納クラス
    /// </summary>
    public class CompTotalTime : CompDataBase<int?>
    {
        public CompTotalTime() : base(3, null) { }

        public int? Comp1 { get => CompList[0]; set => CompList[0] = value; }
        public int? Comp2 { get => CompList[1]; set => CompList[1] = value; }
        public int? Comp3 { get => CompList[2]; set => CompList[2] = value; }
    }
}
