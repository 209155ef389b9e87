namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// 応答コマンド一覧 (HD+CM of the replies the analyzers expect, and a few operand codes and formats).
    /// The product's codes are not in the checkout. Each reply code is its request code
    /// (ReqSendCmdCode) + 0x80, the rule Import/RMIFileAnalysis applies when it rebuilds a request
    /// from a received frame; requests that share a code share their reply.
    /// </summary>
    internal static class MnetRecieveCommands
    {
        /// <summary>reply to MnetSendCommands.AHCEnvironmentalMeasurementMon (request code + 0x80)</summary>
        public const string AHCEnvironmentalMeasurementMon = "0298";
        /// <summary>reply to MnetSendCommands.AHCFXDetailSetting (request code + 0x80)</summary>
        public const string AHCFXDetailSetting = "0195";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string AHCFXDetailSettingMon = "01E7";
        /// <summary>reply to MnetSendCommands.AHCFXPortChange (request code + 0x80)</summary>
        public const string AHCFXPortChange = "0194";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string AHCFXPortChangeMon = "01E6";
        /// <summary>reply to MnetSendCommands.AHCFXRangeSetting (request code + 0x80)</summary>
        public const string AHCFXRangeSetting = "0196";
        /// <summary>reply to MnetSendCommands.AHCFXRangeSettingMon (request code + 0x80)</summary>
        public const string AHCFXRangeSettingMon = "01E8";
        /// <summary>reply to MnetSendCommands.AHCInputPortStatusMon (request code + 0x80)</summary>
        public const string AHCInputPortStatusMon = "028E";
        /// <summary>reply to MnetSendCommands.AHCKishiSettingMon (request code + 0x80)</summary>
        public const string AHCKishiSettingMon = "01DD";
        /// <summary>reply to MnetSendCommands.AHCKishuSetting (request code + 0x80)</summary>
        public const string AHCKishuSetting = "018C";
        /// <summary>reply to MnetSendCommands.AHCNameSetting1 (request code + 0x80)</summary>
        public const string AHCNameSetting1 = "018D";
        /// <summary>reply to MnetSendCommands.AHCNameSetting1Mon (request code + 0x80)</summary>
        public const string AHCNameSetting1Mon = "01DE";
        /// <summary>reply to MnetSendCommands.AHCNameSetting2 (request code + 0x80)</summary>
        public const string AHCNameSetting2 = "018E";
        /// <summary>reply to MnetSendCommands.AHCNameSetting2Mon (request code + 0x80)</summary>
        public const string AHCNameSetting2Mon = "01DF";
        /// <summary>reply to MnetSendCommands.AHCNameSetting3 (request code + 0x80)</summary>
        public const string AHCNameSetting3 = "018F";
        /// <summary>reply to MnetSendCommands.AHCNameSetting3Mon (request code + 0x80)</summary>
        public const string AHCNameSetting3Mon = "01E0";
        /// <summary>reply to MnetSendCommands.AHCNameSetting4 (request code + 0x80)</summary>
        public const string AHCNameSetting4 = "0190";
        /// <summary>reply to MnetSendCommands.AHCNameSetting4Mon (request code + 0x80)</summary>
        public const string AHCNameSetting4Mon = "01E1";
        /// <summary>reply to MnetSendCommands.AHCOutputAnalogStatusMon (request code + 0x80)</summary>
        public const string AHCOutputAnalogStatusMon = "029B";
        /// <summary>reply to MnetSendCommands.AHCOutputPortStatusMon (request code + 0x80)</summary>
        public const string AHCOutputPortStatusMon = "028F";
        /// <summary>reply to MnetSendCommands.AHCRemoteIOChangeSetting (request code + 0x80)</summary>
        public const string AHCRemoteIOChangeSetting = "0191";
        /// <summary>reply to MnetSendCommands.AHCRemoteIOChangeSettingMon (request code + 0x80)</summary>
        public const string AHCRemoteIOChangeSettingMon = "01E2";
        /// <summary>reply to MnetSendCommands.AHCRemoteIODetailSetting (request code + 0x80)</summary>
        public const string AHCRemoteIODetailSetting = "0192";
        /// <summary>reply to MnetSendCommands.AHCRemoteIODetailSettingMon (request code + 0x80)</summary>
        public const string AHCRemoteIODetailSettingMon = "01E3";
        /// <summary>reply to MnetSendCommands.AHCRemoteIOMonitorModeSetting (request code + 0x80)</summary>
        public const string AHCRemoteIOMonitorModeSetting = "0193";
        /// <summary>reply to MnetSendCommands.AHCRemoteIOSettingStatusMon (request code + 0x80)</summary>
        public const string AHCRemoteIOSettingStatusMonRes = "01E5";
        /// <summary>reply to MnetSendCommands.AHCRemoteIOStatusMon (request code + 0x80)</summary>
        public const string AHCRemoteIOStatusMon = "029C";
        /// <summary>reply to MnetSendCommands.AHCSetupFunctionModeSetting (request code + 0x80)</summary>
        public const string AHCSetupFunctionModeSetting = "018B";
        /// <summary>reply to MnetSendCommands.AHCSetupFunctionModeSettingMon (request code + 0x80)</summary>
        public const string AHCSetupFunctionModeSettingMon = "01DC";
        /// <summary>reply to MnetSendCommands.AirInterlockingDeviceControl (request code + 0x80)</summary>
        public const string AirInterlockingDeviceControl = "01A3";
        /// <summary>reply to MnetSendCommands.AirOperationStatusMon (request code + 0x80)</summary>
        public const string AirOperationStatusMon = "01F9";
        /// <summary>reply to MnetSendCommands.BcLevSet (request code + 0x80)</summary>
        public const string BcLevSet = "01A6";
        /// <summary>reply to MnetSendCommands.BcSvSet (request code + 0x80)</summary>
        public const string BcSvSet = "01A7";
        /// <summary>Conversion.Val format of one hex operand (callers: string.Format(BitFormat, OPn))</summary>
        public const string BitFormat = "&H{0}";
        /// <summary>reply code of its own (value chosen, distinct from the others)</summary>
        public const string BralefenCommand80Res = "02D8";
        /// <summary>reply to MnetSendCommands.BralefenCommand94 (request code + 0x80)</summary>
        public const string BralefenCommand94Res = "02C3";
        /// <summary>reply to MnetSendCommands.BralefenCommand95 (request code + 0x80)</summary>
        public const string BralefenCommand95Res = "02C4";
        /// <summary>reply to MnetSendCommands.BralefenCommand96 (request code + 0x80)</summary>
        public const string BralefenCommand96Res = "02C5";
        /// <summary>reply code of its own (value chosen, distinct from the others)</summary>
        public const string BralefenNormalStatusChangeRes = "02D9";
        /// <summary>error code written when a status reply holds none (value chosen)</summary>
        public const string BralefenNormalStatusEmptyData = "0000";
        /// <summary>reply code of its own (value chosen, distinct from the others)</summary>
        public const string BralefenNormalStatusMonRes = "02DA";
        /// <summary>reply code of its own (value chosen, distinct from the others)</summary>
        public const string BralefenNormalStatusRes = "02DB";
        /// <summary>reply to MnetSendCommands.BunkiMon (request code + 0x80)</summary>
        public const string BunkiMonRes = "01CD";
        /// <summary>reply to MnetSendCommands.CapacityMon (request code + 0x80)</summary>
        public const string CapacityMonRes = "01CC";
        /// <summary>reply to MnetSendCommands.CapacitySaveSet (request code + 0x80)</summary>
        public const string CapacitySaveSet = "0197";
        /// <summary>reply to MnetSendCommands.ChillerFunctionMon (request code + 0x80)</summary>
        public const string ChillerFunctionMonRes = "01E9";
        /// <summary>reply to MnetSendCommands.ClockMon (request code + 0x80)</summary>
        public const string ClockMon = "01F8";
        /// <summary>reply to MnetSendCommands.CommandTypeMon (request code + 0x80)</summary>
        public const string CommandTypeMon = "02AD";
        /// <summary>reply to MnetSendCommands.CommandTypeMon (request code + 0x80)</summary>
        public const string CommandTypeMonRes = "02AD";
        /// <summary>reply to MnetSendCommands.CompTotalCountMon (request code + 0x80)</summary>
        public const string CompTotalCountMonRes = "0294";
        /// <summary>reply to MnetSendCommands.ConnectInfoMon (request code + 0x80)</summary>
        public const string ConnectInfoMonRes = "01C9";
        /// <summary>reply to MnetSendCommands.ConnectionInfoChangeSet (request code + 0x80)</summary>
        public const string ConnectionInfoChangeSet = "0182";
        /// <summary>reply to MnetSendCommands.ContactAssignmentMon (request code + 0x80)</summary>
        public const string ContactAssignmentMon = "02AF";
        /// <summary>reply to MnetSendCommands.ContactAssignmentSet (request code + 0x80)</summary>
        public const string ContactAssignmentSet = "01C7";
        /// <summary>reply to MnetSendCommands.ControllerFunctionMon (request code + 0x80)</summary>
        public const string ControllerFunctionMonRes = "01D9";
        /// <summary>reply to MnetSendCommands.DOASInterlockControlMon (request code + 0x80)</summary>
        public const string DOASInterlockControlMonRes = "0284";
        /// <summary>reply to MnetSendCommands.DOASInterlockControlSet (request code + 0x80)</summary>
        public const string DOASInterlockControlSetRes = "0197";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string DOASLevMonRes = "0285";
        /// <summary>reply to MnetSendCommands.DUOperationStatusMon (request code + 0x80)</summary>
        public const string DUOperationStatusMon = "029D";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string DamperMonRes = "01FD";
        /// <summary>reply to MnetSendCommands.DamperSet (request code + 0x80)</summary>
        public const string DamperSetRes = "0197";
        /// <summary>reply to MnetSendCommands.DataIdentificationMonitor (request code + 0x80)</summary>
        public const string DataIdentificationMonitorRes = "02A5";
        /// <summary>reply to MnetSendCommands.DateTimeSet (request code + 0x80)</summary>
        public const string DateTimeSet = "01A2";
        /// <summary>reply to MnetSendCommands.DcInputOperationMon (request code + 0x80)</summary>
        public const string DcInputOperationMon = "028A";
        /// <summary>reply to MnetSendCommands.DcOperationTimeMon (request code + 0x80)</summary>
        public const string DcOperationTimeMon = "0295";
        /// <summary>reply to MnetSendCommands.DcOutputOperation (request code + 0x80)</summary>
        public const string DcOutputOperation = "01AA";
        /// <summary>reply to MnetSendCommands.DcOutputOperationMon (request code + 0x80)</summary>
        public const string DcOutputOperationMon = "028D";
        /// <summary>reply to MnetSendCommands.DebugDataMon (request code + 0x80)</summary>
        public const string DebugDataMon = "02AF";
        /// <summary>reply to MnetSendCommands.DemandIFAddressSettingMon (request code + 0x80)</summary>
        public const string DemandIFAddressSettingMonRes = "01E4";
        /// <summary>reply to MnetSendCommands.DemandIFSettingMon (request code + 0x80)</summary>
        public const string DemandIFSettingMonRes = "01F6";
        /// <summary>reply to MnetSendCommands.DigitalSettingMon (request code + 0x80)</summary>
        public const string DigitalSettingMonResponse = "01F5";
        /// <summary>reply to MnetSendCommands.DigitalSettingSet (request code + 0x80)</summary>
        public const string DigitalSettingSetResponse = "01A0";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string DipSwitchBCBSMonRes = "01C0";
        /// <summary>reply to MnetSendCommands.DipSwitchMon (request code + 0x80)</summary>
        public const string DipSwitchMon = "02BB";
        /// <summary>reply to MnetSendCommands.DriveModeSet (request code + 0x80)</summary>
        public const string DriveModeSetRes = "0197";
        /// <summary>reply to MnetSendCommands.DriveOpeSet (request code + 0x80)</summary>
        public const string DriveOpeSetRes = "01A3";
        /// <summary>reply to MnetSendCommands.EcConnectInfo1Mon (request code + 0x80)</summary>
        public const string EcConnectInfo1Mon = "02B3";
        /// <summary>reply to MnetSendCommands.EcConnectInfo2Mon (request code + 0x80)</summary>
        public const string EcConnectInfo2Mon = "02B4";
        /// <summary>reply to MnetSendCommands.EnvMcCh1LowerAlarmLevelSettingMon (request code + 0x80)</summary>
        public const string EnvMcCh1LowerAlarmLevelSettingMon = "01F0";
        /// <summary>reply to MnetSendCommands.EnvMcCh1LowerAlarmLevelSettingSet (request code + 0x80)</summary>
        public const string EnvMcCh1LowerAlarmLevelSettingSet = "019B";
        /// <summary>reply to MnetSendCommands.EnvMcCh1MeasurementRangeMon (request code + 0x80)</summary>
        public const string EnvMcCh1MeasurementRangeMon = "01ED";
        /// <summary>reply to MnetSendCommands.EnvMcCh1MeasurementRangeSet (request code + 0x80)</summary>
        public const string EnvMcCh1MeasurementRangeSet = "0198";
        /// <summary>reply to MnetSendCommands.EnvMcCh1UpperAlarmLevelSettingMon (request code + 0x80)</summary>
        public const string EnvMcCh1UpperAlarmLevelSettingMon = "01EF";
        /// <summary>reply to MnetSendCommands.EnvMcCh1UpperAlarmLevelSettingSet (request code + 0x80)</summary>
        public const string EnvMcCh1UpperAlarmLevelSettingSet = "019A";
        /// <summary>reply to MnetSendCommands.EnvMcCh2LowerAlarmLevelSettingMon (request code + 0x80)</summary>
        public const string EnvMcCh2LowerAlarmLevelSettingMon = "01F2";
        /// <summary>reply to MnetSendCommands.EnvMcCh2LowerAlarmLevelSettingSet (request code + 0x80)</summary>
        public const string EnvMcCh2LowerAlarmLevelSettingSet = "019D";
        /// <summary>reply to MnetSendCommands.EnvMcCh2MeasurementRangeMon (request code + 0x80)</summary>
        public const string EnvMcCh2MeasurementRangeMon = "01EE";
        /// <summary>reply to MnetSendCommands.EnvMcCh2MeasurementRangeSet (request code + 0x80)</summary>
        public const string EnvMcCh2MeasurementRangeSet = "0199";
        /// <summary>reply to MnetSendCommands.EnvMcCh2UpperAlarmLevelSettingMon (request code + 0x80)</summary>
        public const string EnvMcCh2UpperAlarmLevelSettingMon = "01F1";
        /// <summary>reply to MnetSendCommands.EnvMcCh2UpperAlarmLevelSettingSet (request code + 0x80)</summary>
        public const string EnvMcCh2UpperAlarmLevelSettingSet = "019C";
        /// <summary>reply to MnetSendCommands.EnvMcMeasuredValueMon (request code + 0x80)</summary>
        public const string EnvMcMeasuredValueMon = "0296";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string ErrorHistory = "02A4";
        /// <summary>reply to MnetSendCommands.ErrorHistoryMon (request code + 0x80)</summary>
        public const string ErrorHistoryMon = "02A4";
        /// <summary>OP6+OP7 code of abnormal output 1 (value chosen: not in the checkout)</summary>
        public const string ErrorHistoryMonError1 = "0001";
        /// <summary>OP6+OP7 code of abnormal output 2 (value chosen: not in the checkout)</summary>
        public const string ErrorHistoryMonError2 = "0002";
        /// <summary>OP6+OP7 code compared beside the two above (value chosen: not in the checkout)</summary>
        public const string ErrorHistoryMonNoError = "0000";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string FUSwitchMon = "01C0";
        /// <summary>reply to MnetSendCommands.FanOutputControlSet (request code + 0x80)</summary>
        public const string FanOutputControlRes = "01AC";
        /// <summary>reply to MnetSendCommands.FanSet (request code + 0x80)</summary>
        public const string FanSetRes = "0197";
        /// <summary>reply to MnetSendCommands.ForcedRotationSet (request code + 0x80)</summary>
        public const string ForcedRotationSet = "0180";
        /// <summary>reply to MnetSendCommands.FuFunctionSettingMon (request code + 0x80)</summary>
        public const string FuFunctionSettingMon = "02A7";
        /// <summary>reply to MnetSendCommands.FunctionIdentificationMon (request code + 0x80)</summary>
        public const string FunctionIdentificationMonRes = "01EB";
        /// <summary>reply to MnetSendCommands.FunctionIdentifyMonitor (request code + 0x80)</summary>
        public const string FunctionIdentifyMonitorRes = "02AC";
        /// <summary>reply to MnetSendCommands.GeneralPurposeInputMon (request code + 0x80)</summary>
        public const string GeneralPurposeInputMon = "028C";
        /// <summary>reply to MnetSendCommands.GroupFunctionMon (request code + 0x80)</summary>
        public const string GroupFunctionMonRes = "01DA";
        /// <summary>reply to MnetSendCommands.GroupMon (request code + 0x80)</summary>
        public const string GroupMon = "01CA";
        /// <summary>reply to MnetSendCommands.GroupMon (request code + 0x80)</summary>
        public const string GroupMonRes = "01CA";
        /// <summary>reply to MnetSendCommands.HardWareMon (request code + 0x80)</summary>
        public const string HardWareMon = "02BA";
        /// <summary>reply to MnetSendCommands.HeightDiffMon (request code + 0x80)</summary>
        public const string HeightDiffMon = "01FF";
        /// <summary>reply to MnetSendCommands.HeightDiffSet (request code + 0x80)</summary>
        public const string HeightDiffSet = "0197";
        /// <summary>Conversion.Val format of two hex operands joined (caller: string.Format(HexFormat, OP6, OP7))</summary>
        public const string HexFormat = "&H{0}{1}";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string HumidifierMonRes = "01FB";
        /// <summary>reply to MnetSendCommands.HumidifierSet (request code + 0x80)</summary>
        public const string HumidifierSetRes = "0197";
        /// <summary>reply to MnetSendCommands.ICFunctionMon (request code + 0x80)</summary>
        public const string ICFunctionMon = "01CE";
        /// <summary>reply to MnetSendCommands.ICTempRangeMon (request code + 0x80)</summary>
        public const string ICTempRangeMonRes = "01DB";
        /// <summary>reply to MnetSendCommands.IcLevSet (request code + 0x80)</summary>
        public const string IcLevSet = "01A6";
        /// <summary>reply to MnetSendCommands.IndoorUnitFunctionMon (request code + 0x80)</summary>
        public const string IndoorUnitFunctionMon = "01D0";
        /// <summary>reply to MnetSendCommands.IndoorUnitFunctionSet (request code + 0x80)</summary>
        public const string IndoorUnitFunctionSet = "0181";
        /// <summary>reply to MnetSendCommands.InitailizeModeSet (request code + 0x80)</summary>
        public const string InitailizeModeSet = "0197";
        /// <summary>reply to MnetSendCommands.InterlockContactOperationMon (request code + 0x80)</summary>
        public const string InterlockContactOperationMon = "01D6";
        /// <summary>reply to MnetSendCommands.InterlockContactOperationSet (request code + 0x80)</summary>
        public const string InterlockContactOperationSet = "0188";
        /// <summary>reply to MnetSendCommands.InterlockErrorReportSettingMon (request code + 0x80)</summary>
        public const string InterlockErrorReportSettingMon = "01D5";
        /// <summary>reply to MnetSendCommands.InterlockErrorReportSettingSet (request code + 0x80)</summary>
        public const string InterlockErrorReportSettingSet = "0187";
        /// <summary>reply to MnetSendCommands.InterlockHistoryMon (request code + 0x80)</summary>
        public const string InterlockHistoryMon = "029A";
        /// <summary>reply to MnetSendCommands.InterlockHistoryReset (request code + 0x80)</summary>
        public const string InterlockHistoryReset = "01B5";
        /// <summary>reply to MnetSendCommands.InterlockIntervalMon (request code + 0x80)</summary>
        public const string InterlockIntervalMon = "01D2";
        /// <summary>reply to MnetSendCommands.InterlockIntervalSet (request code + 0x80)</summary>
        public const string InterlockIntervalSet = "0184";
        /// <summary>reply to MnetSendCommands.InterlockMNetOperationMon (request code + 0x80)</summary>
        public const string InterlockMNetOperationMon = "01D3";
        /// <summary>reply to MnetSendCommands.InterlockMNetOperationSet (request code + 0x80)</summary>
        public const string InterlockMNetOperationSet = "0185";
        /// <summary>reply to MnetSendCommands.InterlockOperationCmdMon (request code + 0x80)</summary>
        public const string InterlockOperationCmdMon = "01D4";
        /// <summary>reply to MnetSendCommands.InterlockOperationCmdSet (request code + 0x80)</summary>
        public const string InterlockOperationCmdSet = "0186";
        /// <summary>reply to MnetSendCommands.InterlockOperationModeMon (request code + 0x80)</summary>
        public const string InterlockOperationModeMon = "01D1";
        /// <summary>reply to MnetSendCommands.InterlockOperationModeSet (request code + 0x80)</summary>
        public const string InterlockOperationModeSet = "0183";
        /// <summary>reply to MnetSendCommands.IsSupportedPowerSaveMon (request code + 0x80)</summary>
        public const string IsSupportedPowerSaveMon = "01CB";
        /// <summary>reply to MnetSendCommands.Joui1Mon (request code + 0x80)</summary>
        public const string Joui1Mon = "02B5";
        /// <summary>reply to MnetSendCommands.Joui2Mon (request code + 0x80)</summary>
        public const string Joui2Mon = "02B6";
        /// <summary>reply to MnetSendCommands.Joui3Mon (request code + 0x80)</summary>
        public const string Joui3Mon = "02B7";
        /// <summary>reply to MnetSendCommands.Joui4Mon (request code + 0x80)</summary>
        public const string Joui4Mon = "02B8";
        /// <summary>reply to MnetSendCommands.Joui5Mon (request code + 0x80)</summary>
        public const string Joui5Mon = "02B9";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string LCSwitchMon = "01C0";
        /// <summary>reply to MnetSendCommands.LimitAlarmHistoryClear (request code + 0x80)</summary>
        public const string LimitAlarmHistoryClear = "01B4";
        /// <summary>reply to MnetSendCommands.LimitAlarmHistoryMon (request code + 0x80)</summary>
        public const string LimitAlarmHistoryMon = "0299";
        /// <summary>reply to MnetSendCommands.M3OperationMon (request code + 0x80)</summary>
        public const string M3OperationMon = "01BC";
        /// <summary>reply to MnetSendCommands.MaintenanceCommand00 (request code + 0x80)</summary>
        public const string MaintenanceCommand00Res = "02C2";
        /// <summary>reply to MnetSendCommands.MeasMcAttrSettingMon (request code + 0x80)</summary>
        public const string MeasMcAttrSettingMon = "02C8";
        /// <summary>reply to MnetSendCommands.MeasMcCh1Core1to3ValueMon (request code + 0x80)</summary>
        public const string MeasMcCh1Core1to3ValueMon = "02CD";
        /// <summary>reply to MnetSendCommands.MeasMcCh1Core4to5ValueMon (request code + 0x80)</summary>
        public const string MeasMcCh1Core4to5ValueMon = "02CE";
        /// <summary>reply to MnetSendCommands.MeasMcCh2Core1to3ValueMon (request code + 0x80)</summary>
        public const string MeasMcCh2Core1to3ValueMon = "02CF";
        /// <summary>reply to MnetSendCommands.MeasMcCh2Core4to5ValueMon (request code + 0x80)</summary>
        public const string MeasMcCh2Core4to5ValueMon = "02D0";
        /// <summary>reply to MnetSendCommands.MeasMcCh3Core1to3ValueMon (request code + 0x80)</summary>
        public const string MeasMcCh3Core1to3ValueMon = "02D1";
        /// <summary>reply to MnetSendCommands.MeasMcCh3Core4to5ValueMon (request code + 0x80)</summary>
        public const string MeasMcCh3Core4to5ValueMon = "02D2";
        /// <summary>reply to MnetSendCommands.MeasMcCh4Core1to3ValueMon (request code + 0x80)</summary>
        public const string MeasMcCh4Core1to3ValueMon = "02D3";
        /// <summary>reply to MnetSendCommands.MeasMcCh4Core4to5ValueMon (request code + 0x80)</summary>
        public const string MeasMcCh4Core4to5ValueMon = "02D4";
        /// <summary>reply to MnetSendCommands.MeasMcChargeTimeZoneMon (request code + 0x80)</summary>
        public const string MeasMcChargeTimeZoneMon = "02D7";
        /// <summary>reply to MnetSendCommands.MeasMcHistoryIntervalSettingMon (request code + 0x80)</summary>
        public const string MeasMcHistoryIntervalSettingMon = "02C9";
        /// <summary>reply to MnetSendCommands.MeasMcMeasuredValueMon (request code + 0x80)</summary>
        public const string MeasMcMeasuredValueMon = "02CB";
        /// <summary>reply to MnetSendCommands.MeasMcPulseValueMon (request code + 0x80)</summary>
        public const string MeasMcPulseValueMon = "02CC";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string MeasMcSettlementDaySettingMon = "02CA";
        /// <summary>reply to MnetSendCommands.MeasureHistoryMon (request code + 0x80)</summary>
        public const string MeasureHistoryMon = "02C7";
        /// <summary>reply to MnetSendCommands.MeasureUnitSetMon (request code + 0x80)</summary>
        public const string MeasureUnitSetMon = "02C6";
        /// <summary>reply to MnetSendCommands.MemoryMon (request code + 0x80)</summary>
        public const string MemoryMon = "01BC";
        /// <summary>OP2 of a reply that refuses the command (value chosen: not in the checkout)</summary>
        public const string MnetCommand_NG = "FF";
        /// <summary>reply to MnetSendCommands.ModeMon (request code + 0x80)</summary>
        public const string ModeMonRes = "01FA";
        /// <summary>reply to MnetSendCommands.ModeTempObjMon (request code + 0x80)</summary>
        public const string ModeTempObjMonRes = "01F4";
        /// <summary>reply to MnetSendCommands.MonitorTargetCommandMonitor (request code + 0x80)</summary>
        public const string MonitorTargetCommandMonitorRes = "02A5";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string MtCommandCompMonitorMon = "02A5";
        /// <summary>OP1 of the reply to MtCommandMon + "1A" (MaintenanceCommand20Req), echoed</summary>
        public const string MtCommandGroupOP1 = "1A";
        /// <summary>reply to MnetSendCommands.MtCommandMon (request code + 0x80)</summary>
        public const string MtCommandMon = "02A5";
        /// <summary>OP1 of the reply to MtCommandMon + "11" (MaintenanceCommand01Req), echoed</summary>
        public const string MtCommandMonOP1 = "11";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string NewMemoryMon = "01BF";
        /// <summary>reply to MnetSendCommands.OcLevMon (request code + 0x80)</summary>
        public const string OcLevMon = "0285";
        /// <summary>reply to MnetSendCommands.OcLevSet (request code + 0x80)</summary>
        public const string OcLevSet = "01A6";
        /// <summary>reply to MnetSendCommands.OcOperationControl (request code + 0x80)</summary>
        public const string OcOperationControl = "01A9";
        /// <summary>reply to MnetSendCommands.OldEnvMcGeneralPurposeOutputMon (request code + 0x80)</summary>
        public const string OldEnvMcGeneralPurposeOutputMon = "028B";
        /// <summary>reply to MnetSendCommands.OldEnvMcInterlockSettingMon (request code + 0x80)</summary>
        public const string OldEnvMcInterlockSettingMon = "01F3";
        /// <summary>reply to MnetSendCommands.OldEnvMcInterlockSettingSet (request code + 0x80)</summary>
        public const string OldEnvMcInterlockSettingSet = "019E";
        /// <summary>reply to MnetSendCommands.OldEnvMcMeasurementMon (request code + 0x80)</summary>
        public const string OldEnvMcMeasurementMon = "0298";
        /// <summary>reply to MnetSendCommands.OldMcIOClassificationMon (request code + 0x80)</summary>
        public const string OldMcIOClassificationMon = "01D7";
        /// <summary>reply to MnetSendCommands.OldMcIOClassificationSet (request code + 0x80)</summary>
        public const string OldMcIOClassificationSet = "0189";
        /// <summary>reply to MnetSendCommands.OldMeasMcPhotocalorieMon (request code + 0x80)</summary>
        public const string OldMeasMcPhotocalorieMon = "0297";
        /// <summary>reply to MnetSendCommands.OldMeasMcPhotocalorieSet (request code + 0x80)</summary>
        public const string OldMeasMcPhotocalorieSet = "01B3";
        /// <summary>reply to MnetSendCommands.OldMeasMcTimeZoneSettingMon (request code + 0x80)</summary>
        public const string OldMeasMcTimeZoneSettingMon = "01D8";
        /// <summary>reply to MnetSendCommands.OldMeasMcTimeZoneSettingSet (request code + 0x80)</summary>
        public const string OldMeasMcTimeZoneSettingSet = "018A";
        /// <summary>reply to MnetSendCommands.OperationDataDateTimeMonitor (request code + 0x80)</summary>
        public const string OperationDataDateTimeMonitorRes = "02C0";
        /// <summary>reply to MnetSendCommands.OperationDataDownloadNotification (request code + 0x80)</summary>
        public const string OperationDataDownloadNotificationRes = "02BF";
        /// <summary>reply to MnetSendCommands.OperationDataMonitor (request code + 0x80)</summary>
        public const string OperationDataMonitorRes = "02A5";
        /// <summary>reply to MnetSendCommands.OperationLumpMonitor (request code + 0x80)</summary>
        public const string OperationLumpMonitorRes = "02BE";
        /// <summary>reply to MnetSendCommands.OperationMon (request code + 0x80)</summary>
        public const string OperationMon = "01F9";
        /// <summary>reply to MnetSendCommands.OperationProhibition (request code + 0x80)</summary>
        public const string OperationProhibition = "0197";
        /// <summary>reply to MnetSendCommands.OperationProhibitionMon (request code + 0x80)</summary>
        public const string OperationProhibitionMon = "0281";
        /// <summary>reply to MnetSendCommands.OperationProhibitionMon (request code + 0x80)</summary>
        public const string OperationProhibitionMonRes = "0281";
        /// <summary>reply to MnetSendCommands.OperationProhibitionSet (request code + 0x80)</summary>
        public const string OperationProhibitionSetRes = "01A4";
        /// <summary>reply to MnetSendCommands.OperationStatusMon (request code + 0x80)</summary>
        public const string OperationStatusMon = "0292";
        /// <summary>reply to MnetSendCommands.OperationTimeReset (request code + 0x80)</summary>
        public const string OperationTimeReset = "01B6";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string ParameterSettingMonResponse = "01F7";
        /// <summary>reply to MnetSendCommands.ParameterSettingSet (request code + 0x80)</summary>
        public const string ParameterSettingSetResponse = "01A1";
        /// <summary>reply to MnetSendCommands.PowerHistoryMon (request code + 0x80)</summary>
        public const string PowerHistoryMon = "02D5";
        /// <summary>reply to MnetSendCommands.PowerSavingStateMon (request code + 0x80)</summary>
        public const string PowerSavingStateMon = "0280";
        /// <summary>reply to MnetSendCommands.PowerSavingStateSet (request code + 0x80)</summary>
        public const string PowerSavingStateSet = "0197";
        /// <summary>reply to MnetSendCommands.PowerStatusMon (request code + 0x80)</summary>
        public const string PowerStatusMonRes = "0289";
        /// <summary>reply to MnetSendCommands.PreErrDataGroupClearReq (request code + 0x80)</summary>
        public const string PreErrDataGroupClearRes = "02C1";
        /// <summary>reply to MnetSendCommands.PreErrDataGroupSettingReq (request code + 0x80)</summary>
        public const string PreErrDataGroupSettingRes = "02C1";
        /// <summary>reply to MnetSendCommands.Pt100DetectionMon (request code + 0x80)</summary>
        public const string Pt100DetectionMon = "02BC";
        /// <summary>reply to MnetSendCommands.PulseUnitHistoryMon (request code + 0x80)</summary>
        public const string PulseUnitHistoryMon = "02D6";
        /// <summary>reply to MnetSendCommands.RebootCommandReq (request code + 0x80)</summary>
        public const string RebootCommandRes = "01A5";
        /// <summary>reply to MnetSendCommands.RegionTempMon (request code + 0x80)</summary>
        public const string RegionTempMon = "029F";
        /// <summary>reply to MnetSendCommands.ResetAbnormality (request code + 0x80)</summary>
        public const string ResetAbnormality = "01C6";
        /// <summary>reply to MnetSendCommands.SHmMon (request code + 0x80)</summary>
        public const string SHmMon = "02B1";
        /// <summary>reply to MnetSendCommands.SelfCheckM4Set (request code + 0x80)</summary>
        public const string SelfCheckM4Set = "02A5";
        /// <summary>reply to MnetSendCommands.SerialNumberMon (request code + 0x80)</summary>
        public const string SerialNumberMonRes = "02A1";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string SerialNumberWriteMonRes = "02A1";
        /// <summary>reply to MnetSendCommands.SetICFunctionItemMonitorReq (request code + 0x80)</summary>
        public const string SetICFunctionItemMonitorRes = "01D0";
        /// <summary>reply to MnetSendCommands.SetICFunctionItemSettingReq (request code + 0x80)</summary>
        public const string SetICFunctionItemSettingRes = "0181";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string SetModeTempSetRes = "019F";
        /// <summary>operand appended to SetICFunctionItemMonitorReq to ask for the dead-band item (value chosen)</summary>
        public const string SetTempDeadBandMonRes = "01";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string SetTempSetRes = "0197";
        /// <summary>reply to MnetSendCommands.SoftPowerSaveLevelMon (request code + 0x80)</summary>
        public const string SoftPowerSaveLevelMonRes = "0283";
        /// <summary>reply to MnetSendCommands.SoftPowerSaveLevelSet (request code + 0x80)</summary>
        public const string SoftPowerSaveLevelSetRes = "0197";
        /// <summary>reply to MnetSendCommands.StartupCountSet (request code + 0x80)</summary>
        public const string StartupCountSetRes = "01B2";
        /// <summary>reply to MnetSendCommands.SubCoolMon (request code + 0x80)</summary>
        public const string SubCoolMon = "029E";
        /// <summary>reply to MnetSendCommands.SvLevLevelMon (request code + 0x80)</summary>
        public const string SvLevLevelMon = "0285";
        /// <summary>reply to MnetSendCommands.SwVerisonMon (request code + 0x80)</summary>
        public const string SwVerisonMon = "02A3";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string SwitchInputMon = "01C0";
        /// <summary>reply to MnetSendCommands.TargetSHSCSet (request code + 0x80)</summary>
        public const string TargetSHSCSetRes = "01AE";
        /// <summary>reply to MnetSendCommands.TemMon (request code + 0x80)</summary>
        public const string TemMon = "02B2";
        /// <summary>reply to MnetSendCommands.TempObjMon (request code + 0x80)</summary>
        public const string TempObjMonRes = "01EC";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string TypeMonRes = "02AC";
        /// <summary>reply to MnetSendCommands.UnitAtrMon (request code + 0x80)</summary>
        public const string UnitAtrMon = "01CB";
        /// <summary>reply to MnetSendCommands.UnitIdInfoWriteMon (request code + 0x80)</summary>
        public const string UnitIdInfoWriteMonRes = "02A2";
        /// <summary>reply to MnetSendCommands.UnitIdInfoWriteSet (request code + 0x80)</summary>
        public const string UnitIdInfoWriteRes = "01B7";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string UnitTypeInfMonRes = "02A2";
        /// <summary>reply to MnetSendCommands.UnitTypeMon (request code + 0x80)</summary>
        public const string UnitTypeMonRes = "02AE";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string UnitTypeNameWriteMonRes = "02A0";
        /// <summary>reply to MnetSendCommands.ValveMon (request code + 0x80)</summary>
        public const string ValveMon = "0291";
        /// <summary>reply code (request code + 0x80), paired by its caller</summary>
        public const string ValveOpenMon = "0286";
        /// <summary>reply to MnetSendCommands.ValveSet (request code + 0x80)</summary>
        public const string ValveSetRes = "01AF";
        /// <summary>reply to MnetSendCommands.VentilationUnitFunctionMon (request code + 0x80)</summary>
        public const string VentilationUnitFunctionMonRes = "01EA";
        /// <summary>reply to MnetSendCommands.WaterSupplySysOpeMon (request code + 0x80)</summary>
        public const string WaterSupplySysOpeMonRes = "0282";
        /// <summary>reply to MnetSendCommands.WindLevelFixSet (request code + 0x80)</summary>
        public const string WindLevelFixSetRes = "01AD";
        /// <summary>reply to MnetSendCommands.WindValueMon (request code + 0x80)</summary>
        public const string WindValueMon = "01FC";

        /// <summary>the answer MainteToolNetLibrary registers for the attribute monitor when it answers for the units itself (value chosen)</summary>
        public const string ACK = "00";

        /// <summary>入出力区分 (OP2 of the old measuring-controller I/O classification reply; values chosen)</summary>
        public static class IOClassificationCode
        {
            public const string NotUse = "00";
            public const string APulse = "01";
            public const string CPulse = "02";
        }

        /// <summary>Operand codes compared with an operand's text (callers use OpCode.CC34.ToString(); value chosen)</summary>
        public static class OpCode
        {
            public const string CC34 = "34";
        }
    }
}
