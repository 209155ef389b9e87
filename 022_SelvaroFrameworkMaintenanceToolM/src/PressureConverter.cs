using System;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 圧力変換
    /// </summary>
    public static class PressureConverter
    {
        /// <summary>
        /// 圧力（at）を圧力（MPa）単位に変換する
        /// </summary>
        /// <param name="val">圧力(at)</param>
        /// <returns>変換後(MPa)</returns>
        public static double AtToMPa(double val)
        {
            // 1 at is taken as 0.09807 MPa, so 10 at gives 0.9807 MPa; no range limit is applied
            // here.
            return val * 0.09807;
        }

        /// <summary>
        /// 圧力（at）を圧力（psi）単位に変換する
        /// </summary>
        /// <param name="val">圧力(at)</param>
        /// <returns>変換後(psi)</returns>
        public static double AtToPsi(double val)
        {
            // Dividing by 0.4536 and multiplying by 2.54² turns at into psi, about 14.223 per at,
            // so 10 at gives about 142.2 psi.
            double psi = val / 0.4536 * Math.Pow(2.54, 2.0);

            // The psi value is passed through BralefenCommon.Between with the display range -99.9 to
            // 999.9.
            return Common.BralefenCommon.Between(psi, -99.9, 999.9);
        }
    }
}
