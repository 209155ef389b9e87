/*
 * Describes what an indoor unit's control functions allow: settable temperature limits per mode,
 * fan-speed and vane styles, sensor position, available modes and dead-band options. A response
 * parser fills one instance, or the instance is left at its constructor defaults when a unit does
 * not answer. Callers then read flags such as the half-step setting. GetICOpeSpec folds three
 * flags into one of eight operation specs. CanDeadBandControl lets a forced-off flag mask the
 * stored dead-band capability without erasing it.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class ICFunctionMonitorModel
    {
        /// <summary>
        /// 冷房時の設定可能最大温度（共通領域で他の連続値と異なる特殊取得）
        /// </summary>
        public double CoolTempMaxValue;

        /// <summary>
        /// 冷房時の設定可能最小温度（共通領域で他の連続値と異なる特殊取得）
        /// </summary>
        public double CoolTempMinValue;

        /// <summary>
        /// 暖房時の設定可能最大温度（共通領域で他の連続値と異なる特殊取得）
        /// </summary>
        public double HeatTempMaxValue;

        /// <summary>
        /// 暖房時の設定可能最小温度（共通領域で他の連続値と異なる特殊取得）
        /// </summary>
        public double HeatTempMinValue;

        /// <summary>
        /// 自動時の設定可能最大温度（共通領域で他の連続値と異なる特殊取得）
        /// </summary>
        public double AutoTempMaxValue;

        /// <summary>
        /// 自動時の設定可能最小温度（共通領域で他の連続値と異なる特殊取得）
        /// </summary>
        public double AutoTempMinValue;

        /// <summary>
        /// 不感帯制御の可否
        /// </summary>
        private bool SetCanDeadBandControl = false;

        /// <summary>
        /// 不感帯の強制無効化フラグ（AUTO2モードか製品個別の仕様で許容不可にするために必要）
        /// </summary>
        public bool ForcedInvalidationForDeadBand = false;

        /// <summary>
        /// 暖房機能あり/なしの取得
        /// </summary>
        public ICFunctionHeatType HeatType { get; set; }

        /// <summary>
        /// 風速切替の取得
        /// </summary>
        public ICFunctionWindVelocityType WindVelocityType { get; set; }

        /// <summary>
        /// ルーバー機能の有無の取得
        /// </summary>
        public bool HasLouver { get; set; }

        /// <summary>
        /// 風向機能の有無の取得
        /// </summary>
        public ICFunctionVaneType VaneType { get; set; }

        /// <summary>
        /// 給気/外気取込み信号の有無の取得
        /// </summary>
        public bool HasVentilationConnect { get; set; }

        /// <summary>
        /// センサー位置フラグの取得
        /// </summary>
        public ICFunctionSensorPosition SensorPosition { get; set; }

        /// <summary>
        /// 冷房温度範囲1の取得
        /// </summary>
        public ICFunctionCoolTempRange CoolTempRange1 { get; set; }

        /// <summary>
        /// 冷房温度範囲2の取得
        /// </summary>
        public ICFunctionCoolTempRange CoolTempRange2 { get; set; }

        /// <summary>
        /// 自動機能の有無
        /// </summary>
        public bool HasAutoMode { get; set; }

        /// <summary>
        /// ドライ機能の有無
        /// </summary>
        public bool HasDryMode { get; set; }

        /// <summary>
        /// 冷房機能の有無
        /// </summary>
        public bool HasCoolMode { get; set; }

        /// <summary>
        /// 0.5度設定の可否
        /// </summary>
        public bool CanSetTempHalfStep { get; set; }

        /// <summary>
        /// グループ代表のAUTO/AUTO2モード設定可否
        /// </summary>
        public bool CanGroupAutoMode { get; set; }

        /// <summary>
        /// グループ代表設定下げの機能有無
        /// </summary>
        public bool CanGroupSetback { get; set; }

        /// <summary>
        /// AUTO2モードの有無
        /// </summary>
        public bool HasAuto2Mode { get; set; }

        /// <summary>
        /// モード別温度設定可否
        /// </summary>
        public bool CanModeTempSetting { get; set; }

        /// <summary>
        /// 不感帯の制御可否
        /// </summary>
        public bool CanDeadBandControl {
            get {
                // The forced flag wins over the stored value. If true was set and
                // ForcedInvalidationForDeadBand is then turned on, this reads false; turning the
                // force flag off again reads true.
                return ForcedInvalidationForDeadBand ? false : SetCanDeadBandControl;
            }
            set {
                // The setter stores the value even while forcing is active, so clearing the force
                // flag later exposes the last value written.
                SetCanDeadBandControl = value;
            }
        }

        /// <summary>
        /// 不感帯の幅
        /// </summary>
        public double DeadBandValue { get; set; }

        /// <summary>
        /// AUTO2モード時の不感帯幅制御可否
        /// </summary>
        public bool CanAuto2DeadBand { get; set; }

        /// <summary>
        /// 下げ機能時の不感帯幅制御可否
        /// </summary>
        public bool CanSetbackDeadBand { get; set; }

        /// <summary>
        /// AUTO時のAUTO風速切替機能の有無
        /// </summary>
        public bool HasAutoWindVelocity { get; set; }

        /// <summary>
        /// 運転_禁止設定機器かどうか(空調ヘルパー用)
        /// </summary>
        public bool CanSetOperationProhibition { get; set; }

        // 風速制御方式
        public enum ICFunctionWindVelocityType
        {
            None,                 // 風速制御無し（=8_step）
            Step2,                // 2step（H／L）
            Step3,                // 3step（H／Lo／L）
            Step4,                // 4step（H／Hi／Lo／L）
            MB,                   // MB仕様
            FCU,                  // FCU仕様
            VentilationUnit_Step2,   // 換気ユニット用2step（H／L）
            VentilationUnit_Step3,   // 換気ユニット用3step（H／Lo／L）
            VentilationUnit_Step4,   // 換気ユニット用4step（H／Hi／Lo／L）
            /// <summary>
            /// Members take implicit values 0 to 9 in declaration order, so None is the value an
            /// unset property of this type would hold; the constructor replaces it with Step2.
            /// </summary>
            Undefined             // 未定義
        }

        // 風向制御方式
        public enum ICFunctionVaneType
        {
            /// <summary>
            /// Values follow declaration order, so Undefined is 2 and VaneAndSwingExist is 3.
            /// Inserting or reordering members changes these numbers.
            /// </summary>
            None,                     // 無し
            VaneExistWithoutSwing,    // フラップ有り・スイング制御無し
            Undefined,                // 未定義
            VaneAndSwingExist         // フラップ有り・スイング制御有り
        }

        // 冷房使用温度帯
        public enum ICFunctionCoolTempRange
        {
            Normal,              // 通常
            Middle,              // 中温
            Low                   // 低温
        }

        // 暖房の有無
        public enum ICFunctionHeatType
        {
            /// <summary>
            /// The explicit values pin the numbers, so an unset HeatType property reads as
            /// HeatPump.
            /// </summary>
            HeatPump = 0,         // ヒートポンプ
            CoolOnly = 1,         // 冷房のみ
        }

        // センサ位置
        public enum ICFunctionSensorPosition
        {
            /// <summary>
            /// The explicit 0 makes OnBody the value of an unset SensorPosition property.
            /// </summary>
            OnBody = 0,           // 本体検知
            OnRemote = 1          // リモコン検知
        }

        /// <summary>
        /// A and B are the old spec, without per-mode temperature setting. C to H are the new spec,
        /// split by auto capability and by group setback.
        /// </summary>
        public enum ICOperationSpec
        {
            A_Old_NoAuto,            // 旧／Autoなし
            B_Old_Auto1,             // 旧／Auto1
            C_New_NoAuto_NoSetback,  // 新／Autoなし／下げ機能なし
            D_New_NoAuto_Setback,    // 新／Autoなし／下げ機能あり
            E_New_Auto1_NoSetback,   // 新／Auto1／下げ機能なし
            F_New_Auto1_Setback,     // 新／Auto1／下げ機能あり
            G_New_Auto2_NoSetback,   // 新／Auto2／下げ機能なし
            H_New_Auto2_Setback      // 新／Auto2／冷房モード下げ機能あり／暖房設定下げ機能なし
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ICFunctionMonitorModel()
        {
            //初期化
            WindVelocityType = ICFunctionWindVelocityType.Step2;
            // Only these two members are set here, and every other property keeps its type default
            // (false, 0, HeatPump, OnBody, Normal, None). A model built without parsing therefore
            // has no modes and no half-step, and GetICOpeSpec returns A_Old_NoAuto for it.
            CanModeTempSetting = false;
        }

        /// <summary>
        /// 冷暖運転仕様の取得
        /// </summary>
        /// <returns></returns>
        public ICOperationSpec GetICOpeSpec()
        {
            // Per-mode temperature setting selects the new-spec branch. Without it only
            // HasAutoMode matters, and HasAuto2Mode and CanGroupSetback are ignored. Example:
            // CanModeTempSetting true, HasAutoMode true, HasAuto2Mode false and CanGroupSetback
            // true return F_New_Auto1_Setback.
            if (CanModeTempSetting)
            {
                // 新仕様
                if (HasAutoMode)
                {
                    // HasAuto2Mode is checked only once HasAutoMode is true, so an Auto2 flag on a
                    // unit without auto mode still yields C or D.
                    if (HasAuto2Mode)
                    {
                        if (CanGroupSetback)
                        {
                            return ICOperationSpec.H_New_Auto2_Setback;
                        }
                        return ICOperationSpec.G_New_Auto2_NoSetback;
                    }
                    if (CanGroupSetback)
                    {
                        return ICOperationSpec.F_New_Auto1_Setback;
                    }
                    return ICOperationSpec.E_New_Auto1_NoSetback;
                }
                else
                {
                    if (CanGroupSetback)
                    {
                        return ICOperationSpec.D_New_NoAuto_Setback;
                    }
                    return ICOperationSpec.C_New_NoAuto_NoSetback;
                }
            }
            else
            {
                // 旧仕様
                if (HasAutoMode)
                {
                    // On the old spec, setback and Auto2 flags have no effect on the result.
                    return ICOperationSpec.B_Old_Auto1;
                }
                return ICOperationSpec.A_Old_NoAuto;
            }
        }
    }
}
