/*
 * Holds one channel's connection settings: IO classification, pulse constant, pulse unit and
 * device kind. It also translates between device codes, these enums and display text. Hex code
 * strings from the device are matched against the constants aliased as TheConsts to get a device
 * kind or a unit. The two ToStr methods turn the current field values back into resource strings.
 * A code with no matching constant falls back to NoConnect or None, and those values display as an
 * empty string, so an unknown code shows up blank instead of raising an error.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    using TheConsts = Protocol.Code.MnetEachDeviceExchange.VdModel.Consts;

    /// <summary>
    /// 接続機器モデル
    /// </summary>
    public class ConnectDeviceModel
    {
        /// <summary>
        /// 接続機器名
        /// </summary>
        public enum ConnectDeviceName
        {
            /// <summary>
            /// 未接続
            /// </summary>
            NoConnect = 0,

            /// <summary>
            /// 電力量100V
            /// </summary>
            Power100V,

            /// <summary>
            /// 電力量200V
            /// </summary>
            Power200V,

            /// <summary>
            /// ガス
            /// </summary>
            Gas,

            /// <summary>
            /// 水量
            /// </summary>
            Water,

            /// <summary>
            /// 熱量
            /// </summary>
            Calorie,

            /// <summary>
            /// 全熱交換100V
            /// </summary>
            Whole100V,

            /// <summary>
            /// 全熱交換200V
            /// </summary>
            Whole200V
        }
                
        /// <summary>
        /// IO区分
        /// </summary>
        public enum IoClassification
        {
            /// <summary>
            /// 未接続
            /// </summary>
            NoConnect = 0,
            
            /// <summary>
            /// 未使用
            /// </summary>
            NoUse,
            
            /// <summary>
            /// A接点パルス
            /// </summary>
            aPulse,
            
            /// <summary>
            /// C接点パルス
            /// </summary>
            cPulse
        }

        /// <summary>
        /// パルス単位
        /// </summary>
        public enum PulseUnit
        {
            /// <summary>
            /// 未選択
            /// </summary>
            None = 0,
            
            /// <summary>
            /// kWh(全量)
            /// </summary>
            kWhAll,
            
            /// <summary>
            /// kWh(動力のみ)
            /// </summary>
            kWhPower,
            
            /// <summary>
            /// m3
            /// </summary>
            m3,
            
            /// <summary>
            /// リットル
            /// </summary>
            liter,

            /// <summary>
            /// Mcal
            /// </summary>
            Mcal
        }
        
        /// <summary>
        /// IO区分情報
        /// </summary>
        public IoClassification IOClassification;

        /// <summary>
        /// パルス定数
        /// </summary>
        public double PulseValue;
        
        /// <summary>
        /// パルス単位
        /// </summary>
        public PulseUnit Unit;
        
        /// <summary>
        /// 機器名
        /// </summary>
        public ConnectDeviceName DeviceClassification;

        /// <summary>
        /// 機器名を16進数コードから変換
        /// </summary>
        /// <returns>機器名</returns>
        public ConnectDeviceName ParseDeviceClassificationCode(string hexCode)
        {
            // Matching is an exact, case-sensitive string comparison against each constant, and a
            // null or unrecognised code reaches the default branch. The method only returns the
            // value, so callers must assign it to DeviceClassification themselves.
            switch (hexCode)
            {
                // The 100V and 200V variants are separate codes, so a power meter's voltage class
                // is decided only by which of the two constants matches.
                case TheConsts.PowerKWhAll100V:
                    return ConnectDeviceName.Power100V;

                case TheConsts.PowerKWhAll200V:
                    return ConnectDeviceName.Power200V;

                case TheConsts.Gaz:
                    return ConnectDeviceName.Gas;

                case TheConsts.Water:
                    return ConnectDeviceName.Water;

                case TheConsts.Calorie:
                    return ConnectDeviceName.Calorie;

                case TheConsts.WholeHeat100V:
                    return ConnectDeviceName.Whole100V;

                case TheConsts.WholeHeat200V:
                    return ConnectDeviceName.Whole200V;

                // NoConnect is also the result for every unlisted code, so a device reporting an
                // unknown code is treated the same as an empty channel.
                default:
                    return ConnectDeviceName.NoConnect;

            }
        }

        /// <summary>
        /// パルス単位を16進数コードから変換
        /// </summary>
        /// <returns>パルス単位</returns>
        public PulseUnit ParseUnitCode(string hexCode)
        {
            // Follows the same exact-match rule as the device code lookup, but against the unit
            // constants. The result is returned and not stored in Unit by this method.
            switch (hexCode)
            {
                case TheConsts.PowerKWhAll:
                    return PulseUnit.kWhAll;

                case TheConsts.PowerKWh:
                    return PulseUnit.kWhPower;

                case TheConsts.PowerM3:
                    return PulseUnit.m3;

                case TheConsts.PowerL:
                    return PulseUnit.liter;

                case TheConsts.PowerMCal:
                    return PulseUnit.Mcal;

                // None is returned for anything unlisted, and PulseUnitToStr turns None into an
                // empty string.
                default:
                    return PulseUnit.None;
            }
        }

        /// <summary>
        /// 機器名を文字列に変換
        /// </summary>
        /// <returns>変換された文字列</returns>
        public string DeviceClassificationToStr()
        {
            // Reads the DeviceClassification field rather than a parameter, so the text reflects
            // whatever was last assigned there.
            switch (this.DeviceClassification)
            {
                case ConnectDeviceName.Power100V:
                    return Properties.Resources.OldMeasMcManage_DeviceNamePower100V;

                case ConnectDeviceName.Power200V:
                    return Properties.Resources.OldMeasMcManage_DeviceNamePower200V;

                case ConnectDeviceName.Gas:
                    return Properties.Resources.OldMeasMcManage_DeviceNameGas;

                case ConnectDeviceName.Water:
                    return Properties.Resources.OldMeasMcManage_DeviceNameWater;

                case ConnectDeviceName.Calorie:
                    return Properties.Resources.OldMeasMcManage_DeviceNameCalorie;

                case ConnectDeviceName.Whole100V:
                    return Properties.Resources.OldMeasMcManage_DeviceNameWhole100V;

                case ConnectDeviceName.Whole200V:
                    return Properties.Resources.OldMeasMcManage_DeviceNameWhole200V;

                // NoConnect and any value outside the enum yield an empty string instead of a
                // resource entry.
                default:
                    return "";
            }
        }

        /// <summary>
        /// パルス単位を文字列に変換
        /// </summary>
        /// <returns>変換された文字列</returns>
        public string PulseUnitToStr()
        {
            // Reads the Unit field. Each listed unit maps to exactly one resource string.
            switch (this.Unit)
            {
                case PulseUnit.kWhAll:
                    return Properties.Resources.OldMeasMcManage_UnitkWhAll;

                case PulseUnit.kWhPower:
                    return Properties.Resources.OldMeasMcManage_UnitkWhPower;

                case PulseUnit.m3:
                    return Properties.Resources.OldMeasMcManage_Unitm3;

                case PulseUnit.liter:
                    return Properties.Resources.OldMeasMcManage_Unitliter;

                case PulseUnit.Mcal:
                    return Properties.Resources.OldMeasMcManage_UnitMcal;

                // None gives an empty string, matching the fallback of ParseUnitCode.
                default:
                    return "";
            }
        }
    }
    
}
