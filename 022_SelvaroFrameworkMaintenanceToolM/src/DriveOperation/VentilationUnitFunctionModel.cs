
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// 換気機用機能を有しているか調査するモデル
    /// </summary>
    public class VentilationUnitFunctionModel
    {
        /// <summary>
        /// 自動風量機能を有しているか
        /// </summary>
        public bool HasAutoWindVelocity { get; set; }

        /// <summary>
        /// 風量機能の種類
        /// </summary>
        public ICFunctionMonitorModel.ICFunctionWindVelocityType WindVelocityType { get; set; }

        /// <summary>
        /// 自動加湿機能を有しているか
        /// </summary>
        public bool HasAutoHumidifier { get; set; }

        /// <summary>
        /// 加湿機能調査用
        /// </summary>
        public bool HasHumidifierFunction { get; set; }

        /// <summary>
        /// 自動ダンパ開度機能を有しているか
        /// </summary>
        public bool HasAutoDamper { get; set; }

        /// <summary>
        /// ダンパー開度機能調査用
        /// </summary>
        public bool HasDamperFunction { get; set; }

        /// <summary>
        /// ファンスピード機能調査用
        /// </summary>
        public bool HasFanFunction { get; set; }

        /// <summary>
        /// Every flag starts false, so a unit counts as having no function until a caller sets the
        /// flag from what it has found.
        /// </summary>
        public VentilationUnitFunctionModel()
        {

        }


    }
}
