/*
 * Holds one unit's attribute codes, version strings and feature flags as settable properties, with
 * no logic of its own; callers fill them in after construction.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    // 機種アトリビュートクラス
    public class UnitAtrInfo
    {
        // アトリビュートコード
        public int AttributeCode { get; set; }
        // 機種コード
        public int KisyuCode { get; set; }
        // 工場コード
        public int FactoryPlaceCode { get; set; }
        // 機種アトリビュートレスポンス
        public string UnitAtrRes { get; set; }
        // ｿﾌﾄｳｪｱﾊﾞｰｼﾞｮﾝ
        public string SWVer { get; set; }
        // 基板ｺｰﾄﾞ
        public int BCVer { get; set; }
        // 型式ｺｰﾄﾞ
        public int MCode { get; set; }
        // 仕様ｺｰﾄﾞ
        public int SpecVer { get; set; }
        // SpecVerの2バイト化
        public int SpecVersion { get; set; }
        // 型式
        public string MVersion { get; set; }
        // 水冷媒対応機種
        public bool WaterRefrigerantIc { get; set; }
        // 流量制御弁制御機能
        public bool HasFlowControlValve { get; set; }
        // 換気送風機対応
        public bool HasKimuKohSupport { get; set; }
        // 換気送風機空調機通信
        public bool CanVentilationUnitFunctionMonitor { get; set; }
        // ダンパー機能
        public bool HasDamperFunction { get; set; }
        // 自動ダンパー
        public bool HasAutoDamper { get; set; }
        // 加湿機能
        public bool HasHumidifierFunction { get; set; }

        // コンストラクタ
        public UnitAtrInfo()
        {
            // Every code set here starts at 0x3e7, which is 999 in decimal; SpecVersion is not set
            // and stays 0, so the two spec fields start with different values.
            this.AttributeCode = 0x3e7;
            this.KisyuCode = 0x3e7;
            this.FactoryPlaceCode = 0x3e7;
            this.UnitAtrRes = "";
            this.SWVer = "";
            this.BCVer = 0x3e7;
            this.MCode = 0x3e7;
            this.SpecVer = 0x3e7;
            this.MVersion = "";
            // Only four flags are set here; WaterRefrigerantIc, HasFlowControlValve and
            // HasKimuKohSupport take the bool default, so all seven flags start false.
            this.CanVentilationUnitFunctionMonitor = false;
            this.HasDamperFunction = false;
            this.HasAutoDamper = false;
            this.HasHumidifierFunction = false;
        }
    }
}
