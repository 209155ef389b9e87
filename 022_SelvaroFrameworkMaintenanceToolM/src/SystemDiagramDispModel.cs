/*
 * Carries what a system diagram view needs: a list of series, an optional current unit for
 * single-series display, and the unit recorded as TR. SystemDiagram fills it with one series per
 * head unit in full mode, or exactly one series in series mode. TR is set only through the
 * internal SetTR.
 */
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// システム系統図の窓で表示に必要な情報を格納する
    /// </summary>
    public class SystemDiagramDispModel
    {
        /// <summary>
        /// The list itself can still be changed by callers; only the property reference is fixed to
        /// this instance.
        /// </summary>
        public List<SystemDiagramSeries> SeriesList { get; private set; }

        /// <summary>
        /// 現在選択中のユニットの情報
        /// シリーズ表示の場合に使用する
        /// </summary>
        public Units CurrentUnit
        {
            get;
            private set;
        }

        public Units TR
        {
            get;
            private set;
        }

        public SystemDiagramDispModel(Units currentUnit)
        {
            SeriesList = new List<SystemDiagramSeries>();
            CurrentUnit = currentUnit;
        }

        public SystemDiagramDispModel()
        {
            SeriesList = new List<SystemDiagramSeries>();
        }

        #region public method

        internal void SetTR(Units tr)
        {
            TR = tr;
        }

        /// <summary>
        /// シリーズ内表示する情報
        /// 現在選択中のユニットの情報
        /// </summary>
        /// <param name="currentUnit">現在選択ユニット情報</param>
        public void SetCurrentAddress(Units currentUnit)
        {
            CurrentUnit = currentUnit;
        }
        #endregion
    }
}
