namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition.FunctionBehavior
{
    // What each edition's function classes answer. Declared nowhere in the checkout; the members
    // are those callers use through FunctionBehavior (the classes in IFunctionModeSelect.cs
    // implement them).

    /// <summary>Edition choices of the mode-select screen.</summary>
    public interface IFunctionModeSelect
    {
        /// <summary>Name of the file that holds the trial-period limit date.</summary>
        string GetLimitDateFileName();
    }

    /// <summary>Edition choices of the drive monitor.</summary>
    public interface IFunctionDriveMonitor
    {
        int GetOperationalMode();

        bool CanEstimateSpurtTemperature();
    }

    /// <summary>Edition choices of the offline main screen.</summary>
    public interface IFunctionOfflineMain
    {
        int GetTextConvertMode();
    }

    /// <summary>Edition choices of drive operation (nothing is called through it).</summary>
    public interface IFunctionDriveOperation
    {
    }

    /// <summary>Edition choices of optional configuration (nothing is called through it).</summary>
    public interface IFunctionOptionalConfiguration
    {
    }
}
