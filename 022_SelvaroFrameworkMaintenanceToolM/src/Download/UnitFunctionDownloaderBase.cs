/*
 * Common base for the per-unit setting downloaders; it gives them one default CSV name made from
 * the tv.ewh format, the run time in the tv.daq pattern and the unit address.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Download
{
    using System;
    using Selvaro.Framework.CommunicationEngine.Mnet;

    public abstract class UnitFunctionDownloaderBase : Downloader
    {
        #region コンストラクタ

        public UnitFunctionDownloaderBase(MainteToolNetLibrary mtLib) : base(mtLib)
        {
        }

        #endregion

        #region publicメソッド

        public static string MakeDefaultCsvName(
            UnitAttribute unitAttr,
            DateTime dt)
        {
            return string.Format(tv.ewh(), dt.ToString(tv.daq()), unitAttr.Address);
        }

        #endregion
    }
}
