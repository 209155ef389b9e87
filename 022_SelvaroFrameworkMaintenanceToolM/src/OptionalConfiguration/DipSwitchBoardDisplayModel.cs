using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration
{
    /// <summary>
    /// DipSwitch基板に対する表示情報
    /// </summary>
    public class DipSwitchBoardDisplayModel 
    {
        /// <summary>
        /// DiPSwitch基板を表示するか
        /// </summary>
        public bool Enable { get; set; }

        /// <summary>
        /// DipSwitch毎の表示モデル
        /// </summary>
        public List<DipSwitchDisplayModel> DisplayModels { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DipSwitchBoardDisplayModel() : base()
        {
            // The board stays hidden until a caller sets Enable, and the list starts empty so the
            // indexer and AddDisplayModel can use it right away.
            Enable = false;
            DisplayModels = new List<DipSwitchDisplayModel>();
        }

        /// <summary>
        /// DIPSWITCHの表示モデルを返します。
        /// </summary>
        /// <param name="kind"></param>
        /// <returns></returns>
        public DipSwitchDisplayModel this[SwitchKind kind]
        {
            // Returns null when no model of this kind was added; if a kind was added twice, the
            // first one added wins.
            get { return DisplayModels.FirstOrDefault(a => a.Kind == kind); }
        }

        /// <summary>
        /// 表示モデルを追加します。
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="kind">DipSwitchの種別</param>
        /// <param name="op">对象的OP</param>
        /// <param name="bit">对象的Bit</param>
        /// <param name="knob">对象的Knob</param>
        public void AddDisplayModel(MnetCommand cmd, SwitchKind kind, int op, int bit, int knob)
        {
          // When op exceeds the OP count in the command, the switch gets a default model (not
          // enabled, knob 0) instead of reading a bit that is not there. Otherwise the bit value 1
          // enables it, e.g. OpCount 8 with op 9 gives the default.
          DipSwitchDisplayModel model = cmd.OP.OpCount < op ?
              new DipSwitchDisplayModel(kind) : new DipSwitchDisplayModel(kind, cmd.OP.GetBit(op, bit) == 1, knob);
          // Models are kept in the order they are added, so the display order follows the calls.
          DisplayModels.Add(model);
        }

        /// <summary>
        /// OP-9からのDipSwitch収集がサポートされるかどうか
        /// </summary>
        /// <param name="kind"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static bool IsSupportDipSwitchCustomDisplay(BoardKind kind, MnetCommand cmd)
        {
            // Only the OP count decides this; the board kind is not checked. At least 9 OPs are
            // needed so that OP-9 exists.
            return cmd.OP.OpCount >= 9;
        }
      
      /// <summary>
        ///  DipSwitchの表示モデル
        /// </summary>
        public class DipSwitchDisplayModel
        {
            /// <summary>
            /// 何番のDipSwitchか
            /// </summary>
            public SwitchKind Kind { get; set; }
            
            /// <summary>
            /// Dip表示するか
            /// </summary>
            public bool Enable { get; set; }
            
            /// <summary>
            /// ノブの値
            /// </summary>
            public int Knob { get; set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="kind">SwitchKind</param>
            public DipSwitchDisplayModel(SwitchKind kind) : this(kind, false, 0)
            {
            }
            
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="kind">SwitchKind</param>
            /// <param name="enable">DipSwitchを有効化するか</param>
            /// <param name="knob">ノブの値</param>
            public DipSwitchDisplayModel(SwitchKind kind, bool enable, int knob)
            {
                // The one-argument constructor passes false and 0 here, which is the default model
                // for a switch whose OP is not present.
                Kind = kind;
                Enable = enable;
                Knob = knob;
            }
        }
    }
}
