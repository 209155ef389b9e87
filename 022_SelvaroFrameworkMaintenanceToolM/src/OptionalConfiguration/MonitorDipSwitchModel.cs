using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration
{
    /// <summary>
    /// ディップスイッチモニタ設定情報
    /// </summary>
    /// <remarks>
    /// Written from its callers: the reply decoders of MnetCommandsAnalyzer fill SwitchValue
    /// [row, knob], one row per SwitchKind (SW1 ... JP, 15 rows) and up to 10 knobs, and
    /// MonitorDipSwitch writes the visible rows of SwitchDispInfo to the CSV. The checkout holds no
    /// per-board layout, so every row shows under its SwitchKind name with 10 knobs until a board
    /// display (SetCustomDisplay) tells which switches the board has and their knob counts.
    /// </remarks>
    public class MonitorDipSwitchModel
    {
        /// <summary>
        /// 1行分の表示情報
        /// </summary>
        public class DispInfo
        {
            /// <summary>表示するか</summary>
            public bool Visible { get; set; }
            /// <summary>行の見出し</summary>
            public string Caption { get; set; }
            /// <summary>ノブ数</summary>
            public int KnobCount { get; set; }
        }

        /// <summary>ノブの最大数</summary>
        public const int KnobMax = 10;

        /// <summary>スイッチの値 [SwitchKind, ノブ]</summary>
        public bool[,] SwitchValue;

        /// <summary>基板種別</summary>
        public BoardKind Board { get; private set; }

        /// <summary>モニタ日時</summary>
        public DateTime MonitorDateTime { get; set; }

        /// <summary>行ごとの表示情報 (SwitchKind順)</summary>
        public DispInfo[] SwitchDispInfo { get; private set; }

        /// <summary>基板ごとの表示情報 (Enableのときだけ使う)</summary>
        public DipSwitchBoardDisplayModel SwitchCustomDisplay { get; private set; }

        public MonitorDipSwitchModel(BoardKind board)
        {
            Board = board;
            SwitchValue = new bool[(int)SwitchKind.Count, KnobMax];
            SwitchCustomDisplay = new DipSwitchBoardDisplayModel();
            SwitchDispInfo = new DispInfo[(int)SwitchKind.Count];
            for (int row = 0; row < SwitchDispInfo.Length; row++)
            {
                SwitchDispInfo[row] = new DispInfo { Visible = true, Caption = ((SwitchKind)row).ToString(), KnobCount = KnobMax };
            }
        }

        /// <summary>
        /// 基板ごとの表示情報を反映します
        /// </summary>
        /// <param name="display">基板の表示情報</param>
        public void SetCustomDisplay(DipSwitchBoardDisplayModel display)
        {
            if (display == null)
            {
                return;
            }
            SwitchCustomDisplay = display;
            if (!display.Enable)
            {
                return;
            }
            foreach (DispInfo info in SwitchDispInfo)
            {
                info.Visible = false;
            }
            foreach (var model in display.DisplayModels)
            {
                DispInfo info = SwitchDispInfo[(int)model.Kind];
                info.Visible = model.Enable;
                info.KnobCount = Math.Min(model.Knob, KnobMax);
            }
        }
    }
}
