// Enums that files all over 022 use and that no file declares. Members are the names the callers
// use. Where a value is cast to or from a number (eDriveMode, eDriveState, eControlMode from frame
// fields), nothing in the checkout tells the codes: the values follow declaration order, one
// choice consistent with every caller.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>Result of analysing a reply frame.</summary>
    public enum MnetCommandAnalyzerResult
    {
        OK,
        Succeeded,
        NG_NoAnswer,
        NG_BadAnswer,
    }

    /// <summary>Display depth of an individual monitor.</summary>
    public enum IndividualMonitorMode
    {
        Normal,
        Simple,
        Detail,
    }

    /// <summary>What an environment measurement channel measures.</summary>
    public enum EnvMcMeasurementCategory
    {
        None,
        Temperature,
        Humidity,
    }

    /// <summary>Result of a download or output job.</summary>
    public enum eResult
    {
        OK,
        Normal,
        CommError,
        FileEmpty,
        Unsupported,
    }

    /// <summary>Operation mode of an indoor unit.</summary>
    public enum eDriveMode
    {
        Cool,
        Dry,
        Fan,
        Heat,
        Auto,
        AutoCool,
        AutoHeat,
        Vent,
    }

    /// <summary>Run state of an indoor unit.</summary>
    public enum eDriveState
    {
        Off,
        On,
        TestRun,
        ForceOff,
        ForceOn,
    }

    /// <summary>Control mode reported by an outdoor unit.</summary>
    public enum eControlMode
    {
        Stop,
        ThermoOff,
        ThermoOn,
        Initial,
        InitialOperation,
        Ordinary,
        Defrost,
        ErrorStop,
        Oil_RH,
        Oil_RL,
        Oil_RL2,
        UnifOil,
        RefRec,
        CRefRec,
        HRefRec,
        RefLeakDetec,
        PipeCleaning,
        SigmaQj,
        Time,
    }
}

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics
{
    /// <summary>Progress and outcome of a diagnosis run.</summary>
    /// <remarks>
    /// diagStatus tests State as bit flags: every state that shares a bit with
    /// CtrlModeStablizedWaiting_2 is waiting, every state that shares a bit with
    /// AbortedCleaningMode is stopped. So the waiting states carry 0x20 and the aborted states 0x40;
    /// the other values are plain numbers below 0x20.
    /// </remarks>
    public enum eState
    {
        None = 0,
        Waiting = 1,
        Grouping = 2,
        MultiSystemGrouping = 3,
        OnProgress = 4,
        Completed = 5,
        Finished_OK = 6,
        Finished_NG = 7,
        Disabled = 8,
        Error = 9,
        NoTargetOC = 10,
        BcIsNotTarget = 11,
        CantStartOperationMonitor = 12,
        DriveStateSaveFailure = 13,
        CtrlModeStablizedWaiting_2 = 0x20,
        CtrlModeStablizedWaiting_1 = 0x21,
        CtrlModeStablizedWaiting_Only = 0x22,
        StablizedWaiting_1 = 0x23,
        StablizedWaiting_2 = 0x24,
        StablizedWaiting_Only = 0x25,
        AbortedCleaningMode = 0x40,
        AbortedUndefined = 0x41,
        AbortedComErr = 0x42,
        AbortedStopMode = 0x43,
        AbortedThermoOffMode = 0x44,
        AbortedDefrostMode = 0x45,
        AbortedInitialMode = 0x46,
        AbortedLeakDetectionMode = 0x47,
        AbortedAbnomalStopMode = 0x48,
    }
}

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration
{
    /// <summary>Kind of control board whose DIP switches are read or set.</summary>
    public enum BoardKind
    {
        Invalid,
        IndoorUnit,
        IndoorUnit8Pole,
        IndoorUnitDOAS,
        BCBS,
        HBC,
        BU,
        FU,
        AU,
        LC,
        CH11,
        HY_M01,
        Hydro_MAIN,
        MAIN02,
        MAIN04S,
        MAIN05,
        MAIN06,
        MAIN07,
        MAIN08,
        MAIN09,
        MAIN10,
        MAIN12,
        MAIN12_CH,
        MAIN2,
        MAIN2A,
        MAIN2AF,
        MAIN2AR3,
        MAIN2F,
        MAIN2R3,
        MB2,
        MB2A,
        // Boards MnetCommandsAnalyzer.DipSwitch1MonRes reads the switches of.
        MPRotation,
        MPRotationEnhance,
        MPRotationCO2,
        MPRotationPump,
        EXVmtn,
        MMInverter,
        MMInverterPac,
        espEXV,
        espEXV2,
    }
}
