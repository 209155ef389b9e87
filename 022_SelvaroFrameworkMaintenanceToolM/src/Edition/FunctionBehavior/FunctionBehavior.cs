/*
 * Carries the language flag, the startup options and one function object for each of five feature
 * areas. FunctionBehaviorFactory fills every property, and until then the interface properties are
 * null.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition.FunctionBehavior
{
    public class FunctionBehavior
    {
        public bool IsEnglish { get; private set; }

        public ActivateOptions Options { get; set; }

        public IFunctionModeSelect IFunctionModeSelect { get; set; }

        public IFunctionDriveMonitor IFunctionDriveMonitor { get; set; }

        public IFunctionOfflineMain IFunctionOfflineMain { get; set; }

        public IFunctionDriveOperation IFunctionDriveOperation { get; set; }

        public IFunctionOptionalConfiguration IFunctionOptionalConfiguration { get; set; }

        public FunctionBehavior(bool isEnglish)
        {
            this.IsEnglish = isEnglish;
        }
    }
}
