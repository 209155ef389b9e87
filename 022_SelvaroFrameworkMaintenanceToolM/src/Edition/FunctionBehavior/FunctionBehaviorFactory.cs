/*
 * Builds the FunctionBehavior for the running edition. The language flag chooses domestic or
 * foreign detection. Detection asks MonitorTableExtractor whether the release file is present, and
 * for full domestic editions it also checks the BRINOBEX option and writes that option back. The
 * factory then parses the command line into ActivateOptions and applies the BRINOBEX overrides.
 * Finally one Create method assigns the five function objects, and all of them share that same
 * ActivateOptions instance, so a later setter call on the options is seen by all five.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition.FunctionBehavior
{
    public class FunctionBehaviorFactory
    {
        /// <summary>
        /// false selects domestic detection and true selects foreign detection. The value is also
        /// copied into FunctionBehavior.IsEnglish.
        /// </summary>
        private bool m_isEnglish;

        public FunctionBehaviorFactory(bool isEnglish)
        {
            m_isEnglish = isEnglish;
        }

        /// <summary>
        /// Each call repeats detection, which touches the release file and, on the domestic path,
        /// rewrites settings. Each call also builds new option and function objects.
        /// </summary>
        public FunctionBehavior CreateFunctionBehavior()
        {
            // Edition detection must run before the options are built, because detection for the
            // domestic editions saves the BRINOBEX settings that are loaded below.
            var s = new SettingManager();

            // On the domestic full path this call saves the BRINOBEX enable flag and mode, so it
            // must come before the mode is loaded below.
            FunctionBehaviorFactory.MaintenanceToolNetEditions target = GetTargetMaintenanceToolNetEdition();
            FunctionBehavior fbehav = new FunctionBehavior(m_isEnglish);

            // Options are built after detection and before any Create method, because every
            // function object captures this instance in its constructor.
            fbehav.Options = new ActivateOptions(Environment.GetCommandLineArgs());

            // Only BRINOBEX forces IsNLC on and loads the function mode; other editions keep IsNLC
            // from the command line and mode 0.
            if (target == FunctionBehaviorFactory.MaintenanceToolNetEditions.DomesticBRINOBEX)
            {
                fbehav.Options.SetIsNLC(true);
                // BrinobexFuncMode is a bit field. For example, CanEstimateSpurtTemperature tests
                // bit 1, so a stored value of 3 enables estimation and 2 does not.
                fbehav.Options.SetBrinobexFuncMode(s.LoadBrinobexFuncMode());
            }

            // Every enum member has a case. A new member needs one too, or the five function
            // properties stay null.
            switch (target)
            {
                case FunctionBehaviorFactory.MaintenanceToolNetEditions.DomesticBRINOBEX:
                    CreateDomesticBrinobex(fbehav);
                    break;
                case FunctionBehaviorFactory.MaintenanceToolNetEditions.DomesticNormal:
                    CreateDomesticNormal(fbehav);
                    break;
                case FunctionBehaviorFactory.MaintenanceToolNetEditions.DomesticSimple:
                    CreateDomesticSimple(fbehav);
                    break;
                case FunctionBehaviorFactory.MaintenanceToolNetEditions.DomesticMHIOEM:
                    CreateDomesticMHIOEM(fbehav);
                    break;
                case FunctionBehaviorFactory.MaintenanceToolNetEditions.ForeignNormal:
                    CreateForeignNormal(fbehav);
                    break;
                case FunctionBehaviorFactory.MaintenanceToolNetEditions.ForeignSimple:
                    CreateForeignSimple(fbehav);
                    break;
            }

            return fbehav;
        }

        /// <summary>
        /// Each Create method fills all five properties with one family's classes and hands each
        /// the shared Options object.
        /// </summary>
        private static void CreateDomesticBrinobex(FunctionBehavior fbehav)
        {
            fbehav.IFunctionModeSelect = new FunctionModeSelectDomesticBrinobex(fbehav.Options);
            fbehav.IFunctionDriveMonitor = new FunctionDriveMonitorDomesticBrinobex(fbehav.Options);
            fbehav.IFunctionOfflineMain = new FunctionOfflineMainDomesticBrinobex(fbehav.Options);
            fbehav.IFunctionDriveOperation = new FunctionDriveOperationDomesticBrinobex(fbehav.Options);
            fbehav.IFunctionOptionalConfiguration = new FunctionOptionalConfigurationDomesticBrinobex(fbehav.Options);
        }

        private static void CreateDomesticNormal(FunctionBehavior fbehav)
        {
            fbehav.IFunctionModeSelect = new FunctionModeSelectDomesticNormal(fbehav.Options);
            fbehav.IFunctionDriveMonitor = new FunctionDriveMonitorDomesticNormal(fbehav.Options);
            fbehav.IFunctionOfflineMain = new FunctionOfflineMainDomesticNormal(fbehav.Options);
            fbehav.IFunctionDriveOperation = new FunctionDriveOperationDomesticNormal(fbehav.Options);
            fbehav.IFunctionOptionalConfiguration = new FunctionOptionalConfigurationDomesticNormal(fbehav.Options);
        }

        private static void CreateDomesticSimple(FunctionBehavior fbehav)
        {
            fbehav.IFunctionModeSelect = new FunctionModeSelectDomesticSimple(fbehav.Options);
            fbehav.IFunctionDriveMonitor = new FunctionDriveMonitorDomesticSimple(fbehav.Options);
            fbehav.IFunctionOfflineMain = new FunctionOfflineMainDomesticSimple(fbehav.Options);
            fbehav.IFunctionDriveOperation = new FunctionDriveOperationDomesticSimple(fbehav.Options);
            fbehav.IFunctionOptionalConfiguration = new FunctionOptionalConfigurationDomesticSimple(fbehav.Options);
        }

        private static void CreateDomesticMHIOEM(FunctionBehavior fbehav)
        {
            fbehav.IFunctionModeSelect = new FunctionModeSelectDomesticMHIOEM(fbehav.Options);
            fbehav.IFunctionDriveMonitor = new FunctionDriveMonitorDomesticMHIOEM(fbehav.Options);
            fbehav.IFunctionOfflineMain = new FunctionOfflineMainDomesticMHIOEM(fbehav.Options);
            fbehav.IFunctionDriveOperation = new FunctionDriveOperationDomesticMHIOEM(fbehav.Options);
            fbehav.IFunctionOptionalConfiguration = new FunctionOptionalConfigurationDomesticMHIOEM(fbehav.Options);
        }

        private static void CreateForeignNormal(FunctionBehavior fbehav)
        {
            fbehav.IFunctionModeSelect = new FunctionModeSelectForeignNormal(fbehav.Options);
            fbehav.IFunctionDriveMonitor = new FunctionDriveMonitorForeignNormal(fbehav.Options);
            fbehav.IFunctionOfflineMain = new FunctionOfflineMainForeignNormal(fbehav.Options);
            fbehav.IFunctionDriveOperation = new FunctionDriveOperationForeignNormal(fbehav.Options);
            fbehav.IFunctionOptionalConfiguration = new FunctionOptionalConfigurationForeignNormal(fbehav.Options);
        }

        private static void CreateForeignSimple(FunctionBehavior fbehav)
        {
            fbehav.IFunctionModeSelect = new FunctionModeSelectForeignSimple(fbehav.Options);
            fbehav.IFunctionDriveMonitor = new FunctionDriveMonitorForeignSimple(fbehav.Options);
            fbehav.IFunctionOfflineMain = new FunctionOfflineMainForeignSimple(fbehav.Options);
            fbehav.IFunctionDriveOperation = new FunctionDriveOperationForeignSimple(fbehav.Options);
            fbehav.IFunctionOptionalConfiguration = new FunctionOptionalConfigurationForeignSimple(fbehav.Options);
        }

        /// <summary>
        /// The language flag alone picks the detection path. Domestic detection can lead to the
        /// BRINOBEX, Normal or Simple edition, and foreign detection to Normal or Simple.
        /// </summary>
        private FunctionBehaviorFactory.MaintenanceToolNetEditions GetTargetMaintenanceToolNetEdition()
        {
            if (!m_isEnglish)
            {
                return GetTargetMaintenanceToolNetEditionDomestic();
            }
            else
            {
                return GetTargetMaintenanceToolNetEditionForeign();
            }
        }

        /// <summary>
        /// Release-file presence separates the full editions from Simple; among full domestic
        /// editions the BRINOBEX option decides. The option state is written back on every
        /// detection.
        /// </summary>
        private static FunctionBehaviorFactory.MaintenanceToolNetEditions GetTargetMaintenanceToolNetEditionDomestic()
        {
            // A present release file means a full edition, and an absent one means the Simple
            // edition.
            MonitorTableExtractor MTE = new MonitorTableExtractor();
            if (MTE.CheckReleaseFile())
            {
                var s = new SettingManager();
                bool isEnabled = s.CheckBrinobexOptionEnabled();
                int q = s.LoadBrinobexFuncMode();
                // The stored mode q is saved back unchanged next to the freshly checked enable
                // flag, so only the flag can change here. Example: the check returns true and the
                // stored mode is 1, so (true, 1) is saved and DomesticBRINOBEX is returned.
                s.SaveBrinobexFuncModeAndBrinobexEnable(isEnabled, q);
                if (isEnabled)
                {
                    return FunctionBehaviorFactory.MaintenanceToolNetEditions.DomesticBRINOBEX;
                }
                else
                {
                    return FunctionBehaviorFactory.MaintenanceToolNetEditions.DomesticNormal;
                }
            }
            else
            {
                return FunctionBehaviorFactory.MaintenanceToolNetEditions.DomesticSimple;
            }
        }

        /// <summary>
        /// Foreign editions ignore the BRINOBEX option entirely.
        /// </summary>
        private static FunctionBehaviorFactory.MaintenanceToolNetEditions GetTargetMaintenanceToolNetEditionForeign()
        {
            // Only the release-file check decides between ForeignNormal and ForeignSimple.
            MonitorTableExtractor MTE = new MonitorTableExtractor();
            if (MTE.CheckReleaseFile())
            {
                return FunctionBehaviorFactory.MaintenanceToolNetEditions.ForeignNormal;
            }
            else
            {
                return FunctionBehaviorFactory.MaintenanceToolNetEditions.ForeignSimple;
            }
        }

        /// <summary>
        /// エディション種別
        /// </summary>
        private enum MaintenanceToolNetEditions
        {
            /// <summary>
            /// The enum is private and nested, so only this class uses it. The members are compared
            /// by name only, which leaves their order free to change.
            /// </summary>
            DomesticBRINOBEX,
            DomesticNormal,
            DomesticSimple,
            ForeignNormal,
            ForeignSimple,
            DomesticMHIOEM,
        }
    }
}
