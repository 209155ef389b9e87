/*
 * Defines the per-edition function objects that FunctionBehaviorFactory assigns. FunctionBase
 * keeps the shared ActivateOptions. Five abstract bases, one for each feature area, derive from
 * it. Each of the six editions then has one concrete class per area that implements the matching
 * interface. Editions differ in two areas. The mode-select classes give a limit-date file name and
 * a licence edition text. The drive-monitor classes give an operational mode number and, for
 * BRINOBEX only, a spurt-temperature check driven by BrinobexFuncMode. The offline main, drive
 * operation and optional configuration classes add nothing beyond their bases, so for example
 * every edition reports the same text convert mode.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition.FunctionBehavior
{
    public abstract class FunctionBase
    {
        /// <summary>
        /// This is a reference to the factory's single options object, read at call time. Changes
        /// made through SetIsNLC or SetBrinobexFuncMode after construction are therefore visible
        /// here.
        /// </summary>
        protected ActivateOptions _options;

        public FunctionBase(ActivateOptions options)
        {
            _options = options;
        }
    }

    public abstract class FunctionBaseModeSelect : FunctionBase
    {
        public FunctionBaseModeSelect(ActivateOptions options)
            : base(options)
        {
        }
    }

    public abstract class FunctionBaseDriveMonitor : FunctionBase
    {
        public FunctionBaseDriveMonitor(ActivateOptions options)
            : base(options)
        {
        }

        /// <summary>
        /// Defaults to false; only the BRINOBEX edition overrides it.
        /// </summary>
        public virtual bool CanEstimateSpurtTemperature()
        {
            return false;
        }
    }

    public abstract class FunctionBaseOfflineMain : FunctionBase
    {
        /// <summary>
        /// The internal constructor keeps subclasses of this base inside this assembly, and the
        /// drive operation and optional configuration bases do the same.
        /// </summary>
        internal FunctionBaseOfflineMain(ActivateOptions a)
            : base(a)
        {
        }

        /// <summary>
        /// No edition class overrides this method. Every edition returns 1 when the development
        /// flag was on the command line and 0 otherwise.
        /// </summary>
        public virtual int GetTextConvertMode()
        {
            if (_options.IsDevelop)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    public abstract class FunctionBaseDriveOperation : FunctionBase
    {
        internal FunctionBaseDriveOperation(ActivateOptions a)
            : base(a)
        {
        }
    }

    public abstract class FunctionOptionalConfiguration : FunctionBase
    {
        internal FunctionOptionalConfiguration(ActivateOptions a)
            : base(a)
        {
        }
    }

    /// <summary>
    /// BRINOBEX and the domestic normal edition share the same limit-date file and licence edition
    /// text, so they differ only in monitoring behaviour.
    /// </summary>
    public class FunctionModeSelectDomesticBrinobex : FunctionBaseModeSelect, IFunctionModeSelect
    {
        public FunctionModeSelectDomesticBrinobex(ActivateOptions options)
            : base(options)
        {
        }

        /// <summary>
        /// This limit-date file name is shared with DomesticNormal, so both editions read and write
        /// the same limit-date file.
        /// </summary>
        public string GetLimitDateFileName()
        {
            return "MainteToolNetxDomestic.dat";
        }

        public string GetEditionForLicense()
        {
            // BRINOBEX, DomesticNormal and ForeignNormal return this text, and the Simple editions
            // and MHIOEM return the other one.
            return "国内四管式";
        }
    }

    public class FunctionDriveMonitorDomesticBrinobex : FunctionBaseDriveMonitor, IFunctionDriveMonitor
    {
        public FunctionDriveMonitorDomesticBrinobex(ActivateOptions options)
            : base(options)
        {
        }

        public int GetOperationalMode()
        {
            // Operational modes by edition: 0 for BRINOBEX and DomesticNormal, 1 for
            // DomesticSimple and MHIOEM, 2 for ForeignNormal and 3 for ForeignSimple.
            return 0;
        }

        public override bool CanEstimateSpurtTemperature()
        {
            // This tests the lowest bit of the mode loaded by the factory. A mode of 1 or 3 gives
            // true, and 0 or 2 gives false.
            return (_options.BrinobexFuncMode & 1) != 0;
        }
    }

    /// <summary>
    /// Like every offline main class, this one only inherits GetTextConvertMode.
    /// </summary>
    public class FunctionOfflineMainDomesticBrinobex : FunctionBaseOfflineMain, IFunctionOfflineMain
    {
        public FunctionOfflineMainDomesticBrinobex(ActivateOptions options)
            : base(options)
        {
        }
    }

    /// <summary>
    /// Drive operation and optional configuration classes add only a constructor, for every
    /// edition.
    /// </summary>
    public class FunctionDriveOperationDomesticBrinobex : FunctionBaseDriveOperation, IFunctionDriveOperation
    {
        public FunctionDriveOperationDomesticBrinobex(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionOptionalConfigurationDomesticBrinobex : FunctionOptionalConfiguration, IFunctionOptionalConfiguration
    {
        public FunctionOptionalConfigurationDomesticBrinobex(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionModeSelectDomesticMHIOEM : FunctionBaseModeSelect, IFunctionModeSelect
    {
        public FunctionModeSelectDomesticMHIOEM(ActivateOptions options)
            : base(options)
        {
        }

        public string GetLimitDateFileName()
        {
            // This file name is shared with DomesticSimple.
            return "MainteToolNetxMHIOEM.dat";
        }

        public string GetEditionForLicense()
        {
            return "国内標準版";
        }
    }

    public class FunctionDriveMonitorDomesticMHIOEM : FunctionBaseDriveMonitor, IFunctionDriveMonitor
    {
        public FunctionDriveMonitorDomesticMHIOEM(ActivateOptions options)
            : base(options)
        {
        }

        public int GetOperationalMode()
        {
            // Same value as DomesticSimple, so the two editions monitor alike.
            return 1;
        }
    }

    public class FunctionOfflineMainDomesticMHIOEM : FunctionBaseOfflineMain, IFunctionOfflineMain
    {
        public FunctionOfflineMainDomesticMHIOEM(ActivateOptions options)
            : base(options)
        {
        }
    }

    class FunctionDriveOperationDomesticMHIOEM : FunctionBaseDriveOperation, IFunctionDriveOperation
    {
        public FunctionDriveOperationDomesticMHIOEM(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionOptionalConfigurationDomesticMHIOEM : FunctionOptionalConfiguration, IFunctionOptionalConfiguration
    {
        public FunctionOptionalConfigurationDomesticMHIOEM(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionModeSelectDomesticNormal : FunctionBaseModeSelect, IFunctionModeSelect
    {
        public FunctionModeSelectDomesticNormal(ActivateOptions options)
            : base(options)
        {
        }

        public string GetLimitDateFileName()
        {
            // Same file name and licence text as the BRINOBEX mode select.
            return "MainteToolNetxDomestic.dat";
        }

        public string GetEditionForLicense()
        {
            return "国内四管式";
        }
    }

    public class FunctionDriveMonitorDomesticNormal : FunctionBaseDriveMonitor, IFunctionDriveMonitor
    {
        public FunctionDriveMonitorDomesticNormal(ActivateOptions options)
            : base(options)
        {
        }

        public int GetOperationalMode()
        {
            // Same value as BRINOBEX. Unlike BRINOBEX, this edition keeps the base
            // CanEstimateSpurtTemperature, which returns false.
            return 0;
        }
    }

    class FunctionOfflineMainDomesticNormal : FunctionBaseOfflineMain, IFunctionOfflineMain
    {
        public FunctionOfflineMainDomesticNormal(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionDriveOperationDomesticNormal : FunctionBaseDriveOperation, IFunctionDriveOperation
    {
        public FunctionDriveOperationDomesticNormal(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionOptionalConfigurationDomesticNormal : FunctionOptionalConfiguration, IFunctionOptionalConfiguration
    {
        public FunctionOptionalConfigurationDomesticNormal(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionModeSelectDomesticSimple : FunctionBaseModeSelect, IFunctionModeSelect
    {
        public FunctionModeSelectDomesticSimple(ActivateOptions options)
            : base(options)
        {
        }

        public string GetLimitDateFileName()
        {
            // This file name is shared with MHIOEM.
            return "MainteToolNetxMHIOEM.dat";
        }

        public string GetEditionForLicense()
        {
            return "国内標準版";
        }
    }

    public class FunctionDriveMonitorDomesticSimple : FunctionBaseDriveMonitor, IFunctionDriveMonitor
    {
        public FunctionDriveMonitorDomesticSimple(ActivateOptions options)
            : base(options)
        {
        }

        public int GetOperationalMode()
        {
            // Same value as MHIOEM.
            return 1;
        }
    }

    public class FunctionOfflineMainDomesticSimple : FunctionBaseOfflineMain, IFunctionOfflineMain
    {
        public FunctionOfflineMainDomesticSimple(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionDriveOperationDomesticSimple : FunctionBaseDriveOperation, IFunctionDriveOperation
    {
        public FunctionDriveOperationDomesticSimple(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionOptionalConfigurationDomesticSimple : FunctionOptionalConfiguration, IFunctionOptionalConfiguration
    {
        public FunctionOptionalConfigurationDomesticSimple(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionModeSelectForeignNormal : FunctionBaseModeSelect, IFunctionModeSelect
    {
        public FunctionModeSelectForeignNormal(ActivateOptions options)
            : base(options)
        {
        }

        public string GetLimitDateFileName()
        {
            // This file name belongs to this edition alone, while the licence text below matches
            // the full domestic editions.
            return "MainteToolNetUSfull.dat";
        }

        public string GetEditionForLicense()
        {
            return "国内四管式";
        }
    }

    public class FunctionDriveMonitorForeignNormal : FunctionBaseDriveMonitor, IFunctionDriveMonitor
    {
        public FunctionDriveMonitorForeignNormal(ActivateOptions options)
            : base(options)
        {
        }

        public int GetOperationalMode()
        {
            // This value is used only by this edition.
            return 2;
        }
    }

    class FunctionOfflineMainForeignNormal : FunctionBaseOfflineMain, IFunctionOfflineMain
    {
        public FunctionOfflineMainForeignNormal(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionDriveOperationForeignNormal : FunctionBaseDriveOperation , IFunctionDriveOperation
    {
        public FunctionDriveOperationForeignNormal(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionOptionalConfigurationForeignNormal : FunctionOptionalConfiguration, IFunctionOptionalConfiguration
    {
        public FunctionOptionalConfigurationForeignNormal(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionModeSelectForeignSimple : FunctionBaseModeSelect, IFunctionModeSelect
    {
        public FunctionModeSelectForeignSimple(ActivateOptions options)
            : base(options)
        {
        }

        public string GetLimitDateFileName()
        {
            // Both the file name and the value below belong to this edition alone, while the
            // licence text matches the Simple editions.
            return "MainteToolNetUSsimple.dat";
        }

        public string GetEditionForLicense()
        {
            return "国内標準版";
        }
    }

    public class FunctionDriveMonitorForeignSimple : FunctionBaseDriveMonitor, IFunctionDriveMonitor
    {
        public FunctionDriveMonitorForeignSimple(ActivateOptions options)
            : base(options)
        {
        }

        public int GetOperationalMode()
        {
            // This value is used only by this edition.
            return 3;
        }
    }

    class FunctionOfflineMainForeignSimple : FunctionBaseOfflineMain, IFunctionOfflineMain
    {
        public FunctionOfflineMainForeignSimple(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionDriveOperationForeignSimple : FunctionBaseDriveOperation, IFunctionDriveOperation
    {
        public FunctionDriveOperationForeignSimple(ActivateOptions options)
            : base(options)
        {
        }
    }

    public class FunctionOptionalConfigurationForeignSimple : FunctionOptionalConfiguration, IFunctionOptionalConfiguration
    {
        public FunctionOptionalConfigurationForeignSimple(ActivateOptions options)
            : base(options)
        {
        }
    }
}
