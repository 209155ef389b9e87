/*
 * Reads a unit's DIP switch settings through MonitorDipSwitch and writes them to a file, reporting
 * each step as an eResult. Call Monitor first and pass its model to Save, because Save reads the
 * board kind from that model and needs it to be non-null.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Download
{
    using System;
    using Selvaro.Framework.CommunicationEngine.Mnet;
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration;

    public class DipSWDownloader : Downloader
    {
        #region メンバ変数

        /// <summary>
        /// ライブラリ
        /// </summary>
        private MonitorDipSwitch m_lib;

        #endregion

        #region コンストラクタ

        public DipSWDownloader(MainteToolNetLibrary mtLib) : base(mtLib)
        {
            m_lib = new MonitorDipSwitch(mtLib);
        }

        #endregion

        #region publicメソッド

        public static string MakeDefaultCsvName(UnitAttribute unitAttr, DateTime dt)
        {
            // Builds the name from the tv.ewi format, the date rendered with the tv.daq pattern
            // and the unit address.
            return string.Format(tv.ewi(), dt.ToString(tv.daq()), unitAttr.Address);
        }

        public eResult Monitor(UnitAttribute unitAttr, out MonitorDipSwitchModel model)
        {
            model = null;

            // ボード種別を取得
            BoardKind boardKind = m_lib.GetBoardKind(unitAttr.Address);
            // An Invalid board kind is treated as an unsupported unit, so no monitor command is
            // sent and model stays null.
            if (boardKind == BoardKind.Invalid)
            {
                return eResult.Unsupported;
            }

            // DIPSW情報取得
            model = m_lib.SendDipSwitchMonitor(unitAttr.Address, boardKind);
            // A null model from the monitor command is reported as a communication error.
            if (model == null)
            {
                return eResult.CommError;
            }

            return eResult.OK;
        }

        public eResult Save(
            string outputFilePath,
            UnitAttribute unitAttr,
            MonitorDipSwitchModel model,
            MonitorDOASDipSwitchModel monitorDOASModel)
        {
            // CSVファイル出力
            m_lib.OutputText(
                outputFilePath, unitAttr, model.Board.BoardKindToString(), model, monitorDOASModel);


            // 出力に成功しているか
            if (IsFileEmpty(outputFilePath))
            {
                // FileEmpty covers both a zero-length file and a file that was never created.
                return eResult.FileEmpty;
            }
            else
            {
                return eResult.OK;
            }
        }

        #endregion
    }
}
