/*
 * Holds the data one DIP switch control needs: the byte values its spin box may take, a display
 * name, and optional labels for those values keyed by value.
 */
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration
{
    /// <summary>
    /// DipSwitchコントロール情報
    /// </summary>
    public class MonitorDOASDipSwitchInfoModel
    {
        /// <summary>
        /// spin boxの取り得る値
        /// </summary>
        public List<byte> Values { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// スピンボックスのラベル表示に関するDictionary
        /// 0件の場合もあるので、0件の場合は数値で表示している
        /// </summary>
        public Dictionary<byte, string> LabelDictionary { get; set; }

        /// <summary>
        /// MonitorDOASDipSwitchInfoModelのデフォルトコンストラクター
        /// </summary>
        public MonitorDOASDipSwitchInfoModel()
        {
            // Each member starts empty rather than null, so callers can add values and labels
            // straight away.
            Values = new List<byte>();
            Name = "";
            // Left empty, this gives the documented numeric-display case.
            LabelDictionary = new Dictionary<byte, string>();
        }
    }
}
