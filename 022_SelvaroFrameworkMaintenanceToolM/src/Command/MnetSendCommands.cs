using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
	/// <summary>
	/// 送信コマンド一覧を保持するクラス
	/// </summary>
	static class MnetSendCommands
	{

		// -----------------------------------------------------------------------------------------

		/// <summary>
		/// 強制復帰スイッチ設定
		/// </summary>
		public static readonly string ForcedRotationSet = ReqSendCmdCode.forced_rotation_set;

		/// <summary>
		/// IC機器機能設定
		/// </summary>
		public static readonly string IndoorUnitFunctionSet = ReqSendCmdCode.indoor_unit_function_set;

		/// <summary>
		/// ロジック番変更
		/// </summary>
		public static readonly string ConnectionInfoChangeSet = ReqSendCmdCode.connection_info_change_set;



		/// <summary>
		/// インターロック運転モード設定
		/// </summary>
		public static readonly string InterlockOperationModeSet = ReqSendCmdCode.interlock_operation_mode_set;

		/// <summary>
		/// インターロック間隔設定
		/// </summary>
		public static readonly string InterlockIntervalSet = ReqSendCmdCode.interlock_interval_set;

		/// <summary>
		/// インターロックM-NET運転指令設定
		/// </summary>
		public static readonly string InterlockMNetOperationSet = ReqSendCmdCode.interlock_m_net_operation_set;

		/// <summary>
		/// インターロック運転指令設定
		/// </summary>
		public static readonly string InterlockOperationCmdSet = ReqSendCmdCode.interlock_operation_cmd_set;

		/// <summary>
		/// インターロック異常通報設定
		/// </summary>
		public static readonly string InterlockErrorReportSettingSet = ReqSendCmdCode.interlock_error_report_setting_set;

		/// <summary>
		/// インターロック接点運転設定
		/// </summary>
		public static readonly string InterlockContactOperationSet = ReqSendCmdCode.interlock_contact_operation_set;

		/// <summary>
		/// 旧機種計測Mc入出力区分設定
		/// </summary>
		public static readonly string OldMcIOClassificationSet = ReqSendCmdCode.old_mc_io_classification_set;

		/// <summary>
		/// 旧機種計測Mc時間帯設定設定
		/// </summary>
		public static readonly string OldMeasMcTimeZoneSettingSet = ReqSendCmdCode.old_meas_mc_time_zone_setting_set;


		/// <summary>
		/// IC機器機能設定要求
		/// </summary>
		public static readonly string SetICFunctionItemSettingReq = ReqSendCmdCode.indoor_unit_function_set;

		/// <summary>
		/// 給排・熱交ユニット機能モード設定
		/// </summary>
		public static readonly string AHCSetupFunctionModeSetting = ReqSendCmdCode.ahc_setup_function_mode_setting_set;

		/// <summary>
		/// 給排・熱交ユニット機種設定
		/// </summary>
		public static readonly string AHCKishuSetting = ReqSendCmdCode.ahc_kishu_setting_set;

		/// <summary>
		/// 給排・熱交ユニット名称設定1
		/// </summary>
		public static readonly string AHCNameSetting1 = ReqSendCmdCode.ahc_name_setting1_set;

		/// <summary>
		/// 給排・熱交ユニット名称設定2
		/// </summary>
		public static readonly string AHCNameSetting2 = ReqSendCmdCode.ahc_name_setting2_set;

		/// <summary>
		/// 給排・熱交ユニット名称設定3
		/// </summary>
		public static readonly string AHCNameSetting3 = ReqSendCmdCode.ahc_name_setting3_set;

		/// <summary>
		/// 給排・熱交ユニット名称設定4
		/// </summary>
		public static readonly string AHCNameSetting4 = ReqSendCmdCode.ahc_name_setting4_set;

		/// <summary>
		/// 給排・熱交ユニット機能モードリモートIO割付変更設定
		/// </summary>
		public static readonly string AHCRemoteIOChangeSetting = ReqSendCmdCode.ahc_remote_io_change_setting_set;

		/// <summary>
		/// 給排・熱交ユニット機能モードリモートIO割付詳細設定
		/// </summary>
		public static readonly string AHCRemoteIODetailSetting = ReqSendCmdCode.ahc_remote_io_detail_setting_set;

		/// <summary>
		/// 給排・熱交ユニット機能モードリモートIOモニタモード設定
		/// </summary>
		public static readonly string AHCRemoteIOMonitorModeSetting = ReqSendCmdCode.ahc_remote_io_monitor_mode_setting_set;

		/// <summary>
		/// 給排・熱交ユニット機能モードFXポート変更設定
		/// </summary>
		public static readonly string AHCFXPortChange = ReqSendCmdCode.ahc_fx_port_change_set;

		/// <summary>
		/// 給排・熱交ユニット機能モードFXポート詳細設定
		/// </summary>
		public static readonly string AHCFXDetailSetting = ReqSendCmdCode.ahc_fx_detail_setting_set;

		/// <summary>
		/// 給排・熱交ユニット機能モードFX端子測定レンジ設定
		/// </summary>
		public static readonly string AHCFXRangeSetting = ReqSendCmdCode.ahc_fx_range_setting_set;




		/// <summary>
		/// 温度設定
		/// </summary>
		public static readonly string TempSettingSet = ReqSendCmdCode.temp_setting_set;




		/// <summary>
		/// 環境計測機CH1、3 測定レンジ設定
		/// </summary>
		public static readonly string EnvMcCh1MeasurementRangeSet = ReqSendCmdCode.env_mc_ch1_measurement_range_set;

		/// <summary>
		/// 環境計測機CH2 測定レンジ設定
		/// </summary>
		public static readonly string EnvMcCh2MeasurementRangeSet = ReqSendCmdCode.env_mc_ch2_measurement_range_set;

		/// <summary>
		/// 環境計測機CH1、3 上限アラームレベル設定設定
		/// </summary>
		public static readonly string EnvMcCh1UpperAlarmLevelSettingSet = ReqSendCmdCode.env_mc_ch1_upper_alarm_level_setting_set;

		/// <summary>
		/// 環境計測機CH1、3 下限アラームレベル設定設定
		/// </summary>
		public static readonly string EnvMcCh1LowerAlarmLevelSettingSet = ReqSendCmdCode.env_mc_ch1_lower_alarm_level_setting_set;

		/// <summary>
		/// 環境計測機CH2 上限アラームレベル設定設定
		/// </summary>
		public static readonly string EnvMcCh2UpperAlarmLevelSettingSet = ReqSendCmdCode.env_mc_ch2_upper_alarm_level_setting_set;

		/// <summary>
		/// 環境計測機CH2 下限アラームレベル設定設定
		/// </summary>
		public static readonly string EnvMcCh2LowerAlarmLevelSettingSet = ReqSendCmdCode.env_mc_ch2_lower_alarm_level_setting_set;


		/// <summary>
		/// 旧機種環境計測機インターロック解除条件設定設定
		/// </summary>
		public static readonly string OldEnvMcInterlockSettingSet = ReqSendCmdCode.old_env_mc_interlock_setting_set;

		/// <summary>
		/// 運転モード設定
		/// </summary>
		public static readonly string ModeTempSettingSet = ReqSendCmdCode.operation_mode_setting_set;

		/// <summary>
		/// デジタル入出力設定
		/// </summary>
		public static readonly string DigitalSettingSet = ReqSendCmdCode.digital_setting_set;

		/// <summary>
		/// アドレス・パラメータ設定
		/// </summary>
		public static readonly string ParameterSettingSet = ReqSendCmdCode.parameter_setting_set;




		/// <summary>
		/// 日時設定
		/// </summary>
		public static readonly string DateTimeSet = ReqSendCmdCode.datetime_set;



		/// <summary>
		/// 運転操作設定
		/// </summary>
		public static readonly string DriveOpeSet = ReqSendCmdCode.drive_ope_set;

		/// <summary>
		/// 運転モード設定
		/// </summary>
		public static readonly string DriveModeSet = ReqSendCmdCode.temp_setting_set;

		/// <summary>
		/// 風速設定
		/// </summary>
		public static readonly string FanSet = ReqSendCmdCode.temp_setting_set;

		/// <summary>
		/// ダンパ制御設定
		/// </summary>
		public static readonly string DamperSet = ReqSendCmdCode.temp_setting_set;

		/// <summary>
		/// 加湿有無設定
		/// </summary>
		public static readonly string HumidifierSet = ReqSendCmdCode.temp_setting_set;

		/// <summary>
		/// 給気外気冷房設定
		/// </summary>
		public static readonly string AcOperationSet = ReqSendCmdCode.temp_setting_set;

		/// <summary>
		/// 機器能力低減設定
		/// </summary>
		public static readonly string CapacitySaveSet = ReqSendCmdCode.temp_setting_set;

		/// <summary>
		/// 機器初期化設定
		/// </summary>
		public static readonly string InitailizeModeSet = ReqSendCmdCode.temp_setting_set;

		/// <summary>
		/// 給水系統運転設定
		/// </summary>
		public static readonly string WaterSupplySysOpeSet = ReqSendCmdCode.temp_setting_set;

		/// <summary>
		/// 落差補正設定
		/// </summary>
		public static readonly string HeightDiffSet = ReqSendCmdCode.temp_setting_set;

		/// <summary>
		/// 省エネ動作設定
		/// </summary>
		public static readonly string PowerSavingStateSet = ReqSendCmdCode.temp_setting_set;

		/// <summary>
		/// 連系機器制御設定
		/// </summary>
		public static readonly string AirInterlockingDeviceControl = ReqSendCmdCode.drive_ope_set;

		/// <summary>
		/// 運転禁止設定
		/// </summary>
		public static readonly string OperationProhibition = ReqSendCmdCode.temp_setting_set;

		/// <summary>
		/// ソフト省エネルギーレベル設定
		/// </summary>
		public static readonly string SoftPowerSaveLevelSet = ReqSendCmdCode.temp_setting_set;

		/// <summary>
		/// DOAS空調機連系制御設定
		/// </summary>
		public static readonly string DOASInterlockControlSet = ReqSendCmdCode.temp_setting_set;


		/// <summary>
		/// 運転禁止設定（全熱交換器用スーパーリモコン専用）
		/// </summary>
		public static readonly string OperationProhibitionSet = ReqSendCmdCode.operation_prohibition_set;

		/// <summary>
		/// 再起動指令要求
		/// </summary>
		public static readonly string RebootCommandReq = ReqSendCmdCode.reboot_command_req;



		/// <summary>
		/// BCレベル設定
		/// </summary>
		public static readonly string BcLevSet = ReqSendCmdCode.bc_lev_set;

		/// <summary>
		/// BC_SV設定
		/// </summary>
		public static readonly string BcSvSet = ReqSendCmdCode.bc_sv_set;

		/// <summary>
		/// VAV風量制御設定
		/// </summary>
		public static readonly string VavControlSet = ReqSendCmdCode.vav_control_set;

		/// <summary>
		/// ICレベル設定
		/// </summary>
		public static readonly string IcLevSet = ReqSendCmdCode.bc_lev_set;

		/// <summary>
		/// OC運転設定
		/// </summary>
		public static readonly string OcOperationControl = ReqSendCmdCode.oc_operation_control_set;

		/// <summary>
		/// DC手動運転設定
		/// </summary>
		public static readonly string DcOutputOperation = ReqSendCmdCode.drive_mode_set;

		/// <summary>
		/// CP周波数設定
		/// </summary>
		public static readonly string CompFrequencySet = ReqSendCmdCode.comp_frequency_set;

		/// <summary>
		/// OCレベル設定
		/// </summary>
		public static readonly string OcLevSet = ReqSendCmdCode.bc_lev_set;

		/// <summary>
		/// SVレベル設定
		/// </summary>
		public static readonly string SvLevLevelSet = ReqSendCmdCode.bc_lev_set;

		/// <summary>
		/// FAN動作設定
		/// </summary>
		public static readonly string FanOutputControlSet = ReqSendCmdCode.fan_output_control_set;

		/// <summary>
		/// 給気損失該当レベル固定設定
		/// </summary>
		public static readonly string WindLevelFixSet = ReqSendCmdCode.wind_level_fix_set;

		/// <summary>
		/// 目標低圧飽和温度設定
		/// </summary>
		public static readonly string TargetSHSCSet = ReqSendCmdCode.target_shsc_set;

		/// <summary>
		/// 減圧度設定
		/// </summary>
		public static readonly string ValveSet = ReqSendCmdCode.valve_set;

		/// <summary>
		/// 膨張弁開度設定
		/// </summary>
		public static readonly string ValveOpenSet = ReqSendCmdCode.valve_open_set;

		/// <summary>
		/// ユニットエア抜き制御要求
		/// </summary>
		public static readonly string AirVentCtrlReq = ReqSendCmdCode.air_ventilation_control_set;


		/// <summary>
		/// 起動回数設定設定
		/// </summary>
		public static readonly string StartupCountSet = ReqSendCmdCode.startup_count_set;

		/// <summary>
		/// 旧機種計測Mc瞬時熱量設定設定
		/// </summary>
		public static readonly string OldMeasMcPhotocalorieSet = ReqSendCmdCode.old_meas_mc_photocalorie_setting_set;

		/// <summary>
		/// 限界アラーム履歴クリア設定
		/// </summary>
		public static readonly string LimitAlarmHistoryClear = ReqSendCmdCode.limit_alarm_history_clear_set;

		/// <summary>
		/// インターロック履歴リセット設定
		/// </summary>
		public static readonly string InterlockHistoryReset = ReqSendCmdCode.interlock_history_reset_set;

		/// <summary>
		/// 運転時間積算設定
		/// </summary>
		public static readonly string OperationTimeSet = ReqSendCmdCode.operation_time_set;

		/// <summary>
		/// 運転時間リセット
		/// </summary>
		public static readonly string OperationTimeReset = ReqSendCmdCode.operation_time_set;

		/// <summary>
		/// ユニットID情報書込設定
		/// </summary>
		public static readonly string UnitIdInfoWriteSet = ReqSendCmdCode.unit_id_info_write_set;

		/// <summary>
		/// 機種名情報書込設定
		/// </summary>
		public static readonly string UnitTypeNameWriteSet = ReqSendCmdCode.unit_type_name_write_set;

		/// <summary>
		/// 形名情報書込設定
		/// </summary>
		public static readonly string SerialNumberWriteSet = ReqSendCmdCode.serial_number_write_set;

		/// <summary>
		/// 履歴クリア
		/// </summary>
		public static readonly string ErrorHistoryClear = ReqSendCmdCode.error_history_clear_set;

		/// <summary>
		/// M2オペレーション監視要求
		/// </summary>
		public static readonly string VersionMon = ReqSendCmdCode.version_mon;

		/// <summary>
		/// M3オペレーション監視要求
		/// </summary>
		public static readonly string M3OperationMon = ReqSendCmdCode.m3_operation_mon;

		/// <summary>
		/// バージョン監視要求
		/// </summary>
		public static readonly string VersionMonMemory = ReqSendCmdCode.version_mon_memory;

		/// <summary>
		/// ディップSW-IC監視要求
		/// </summary>
		public static readonly string DipSWMonMemory = ReqSendCmdCode.dip_sw_mon_memory;

		/// <summary>
		/// 新ディップSW-IC監視要求
		/// </summary>
		public static readonly string NewDipSWMonMemory = ReqSendCmdCode.new_dip_sw_mon_memory;

		/// <summary>
		/// ディップSW-IC監視要求
		/// </summary>
		public static readonly string DipSWICMon = ReqSendCmdCode.switch_mon;

		/// <summary>
		/// ディップSW_BCBS監視要求
		/// </summary>
		public static readonly string DipSWBCBSMon = ReqSendCmdCode.switch_mon;

		/// <summary>
		/// ディップSW_AUBU監視要求
		/// </summary>
		public static readonly string DipSWAUBUMon = ReqSendCmdCode.switch_mon;

		/// <summary>
		/// FCU-SW監視要求
		/// </summary>
		public static readonly string FcuSWMon = ReqSendCmdCode.fcu_sw_mon;

		/// <summary>
		/// フィルターリセット設定
		/// </summary>
		public static readonly string FilterResetSet = ReqSendCmdCode.filter_reset_set;

		/// <summary>
		/// 水熱ユニットリセット設定
		/// </summary>
		public static readonly string WaterResetSet = ReqSendCmdCode.water_reset_set;

		/// <summary>
		/// M3セルフチェック設定
		/// </summary>
		public static readonly string SelfCheckM3Set = ReqSendCmdCode.self_check_m3_set;

		/// <summary>
		/// メモリ監視要求
		/// </summary>
		public static readonly string MemoryMon = ReqSendCmdCode.m3_operation_mon;

		/// <summary>
		/// G-50紐付け異常試験制御設定
		/// </summary>
		public static readonly string G50ErrorReportTest = ReqSendCmdCode.g50_error_report_test_set;

		/// <summary>
		/// マイコンリセット設定
		/// </summary>
		public static readonly string ResetAbnormality = ReqSendCmdCode.reset_ctrl_control_set;

		/// <summary>
		/// 紐付け情報書き込み設置
		/// </summary>
		public static readonly string ContactAssignmentSet = ReqSendCmdCode.connection_info_write_set;

		/// <summary>
		/// 異常リセット要求
		/// </summary>
		public static readonly string ErrorCodeNotify = ReqSendCmdCode.error_code_notify;



		/// <summary>
		/// 接続情報取得
		/// </summary>
		public static readonly string ConnectInfoMon = ReqSendCmdCode.connect_info_mon;

		/// <summary>
		/// グループ番号取得
		/// </summary>
		public static readonly string GroupMon = ReqSendCmdCode.group_mon;

		/// <summary>
		/// ユニット情報取得
		/// </summary>
		public static readonly string UnitAtrMon = ReqSendCmdCode.unit_atr_mon;

		/// <summary>
		/// 機器能力取得
		/// </summary>
		public static readonly string CapacityMon = ReqSendCmdCode.capacity_mon;

		/// <summary>
		/// ユニット分岐数取得
		/// </summary>
		public static readonly string BunkiMon = ReqSendCmdCode.bunki_mon;

		/// <summary>
		/// 機器機能取得
		/// </summary>
		public static readonly string ICFunctionMon = ReqSendCmdCode.ic_function_mon;

		/// <summary>
		/// 能力取得（外気清浄機器）
		/// </summary>
		public static readonly string LcCapacityMon = ReqSendCmdCode.lc_capacity_mon;




		/// <summary>
		/// IC機器機能監視要求
		/// </summary>
		public static readonly string IndoorUnitFunctionMon = ReqSendCmdCode.indoor_unit_function_mon;

		/// <summary>
		/// 省エネが機器機能として設定されているか監視要求
		/// </summary>
		public static readonly string IsSupportedPowerSaveMon = ReqSendCmdCode.unit_atr_mon;

		/// <summary>
		/// インターロック運転モード取得
		/// </summary>
		public static readonly string InterlockOperationModeMon = ReqSendCmdCode.interlock_operation_mode_mon;

		/// <summary>
		/// インターロック間隔取得
		/// </summary>
		public static readonly string InterlockIntervalMon = ReqSendCmdCode.interlock_interval_mon;

		/// <summary>
		/// インターロックM-NET運転取得
		/// </summary>
		public static readonly string InterlockMNetOperationMon = ReqSendCmdCode.interlock_m_net_operation_mon;

		/// <summary>
		/// インターロック運転指令取得
		/// </summary>
		public static readonly string InterlockOperationCmdMon = ReqSendCmdCode.interlock_operation_cmd_mon;

		/// <summary>
		/// インターロック異常通報状態取得
		/// </summary>
		public static readonly string InterlockErrorReportSettingMon = ReqSendCmdCode.interlock_error_report_setting_mon;

		/// <summary>
		/// インターロック接点運転取得
		/// </summary>
		public static readonly string InterlockContactOperationMon = ReqSendCmdCode.interlock_contact_operation_mon;

		/// <summary>
		/// 旧機種計測Mc入出力区分取得
		/// </summary>
		public static readonly string OldMcIOClassificationMon = ReqSendCmdCode.old_mc_io_classification_mon;

		/// <summary>
		/// 旧機種計測Mc時間帯設定取得
		/// </summary>
		public static readonly string OldMeasMcTimeZoneSettingMon = ReqSendCmdCode.old_meas_mc_time_zone_setting_mon;


		/// <summary>
		/// IC機器機能要求
		/// </summary>
		public static readonly string SetICFunctionItemMonitorReq = ReqSendCmdCode.indoor_unit_function_mon;

		/// <summary>
		/// 制御機能取得
		/// </summary>
		public static readonly string ControllerFunctionMon = ReqSendCmdCode.controller_function_mon;

		/// <summary>
		/// グループ機能取得
		/// </summary>
		public static readonly string GroupFunctionMon = ReqSendCmdCode.group_function_mon;

		/// <summary>
		/// 温度範囲取得
		/// </summary>
		public static readonly string ICTempRangeMon = ReqSendCmdCode.ic_temp_range_mon;

		/// <summary>
		/// 給排・熱交ユニット機能モード設定取得
		/// </summary>
		public static readonly string AHCSetupFunctionModeSettingMon = ReqSendCmdCode.ahc_setup_function_mode_setting_mon;

		/// <summary>
		/// 給排・熱交ユニット機種取得
		/// </summary>
		public static readonly string AHCKishiSettingMon = ReqSendCmdCode.ahc_kishu_setting_mon;

		/// <summary>
		/// 給排・熱交ユニット名称設定1取得
		/// </summary>
		public static readonly string AHCNameSetting1Mon = ReqSendCmdCode.ahc_name_setting1_mon;

		/// <summary>
		/// 機種名称設定2取得
		/// </summary>
		public static readonly string AHCNameSetting2Mon = ReqSendCmdCode.ahc_name_setting2_mon;

		/// <summary>
		/// 機種名称設定3取得
		/// </summary>
		public static readonly string AHCNameSetting3Mon = ReqSendCmdCode.ahc_name_setting3_mon;

		/// <summary>
		/// 機種名称設定4取得
		/// </summary>
		public static readonly string AHCNameSetting4Mon = ReqSendCmdCode.ahc_name_setting4_mon;

		/// <summary>
		/// 給排・熱交ユニット設定リモートIO割付変更設定取得
		/// </summary>
		public static readonly string AHCRemoteIOChangeSettingMon = ReqSendCmdCode.ahc_remote_io_change_setting_mon;

		/// <summary>
		/// 給排・熱交ユニット設定リモートIO割付詳細設定取得
		/// </summary>
		public static readonly string AHCRemoteIODetailSettingMon = ReqSendCmdCode.ahc_remote_io_detail_setting_mon;

		/// <summary>
		/// 需給PCB用デジタルアドレス設定取得
		/// </summary>
		public static readonly string DemandIFAddressSettingMon = ReqSendCmdCode.demand_if_address_setting_set; // コードは 0x0059 で正しいが demand_if_address_setting_mon という名称のコマンドがないため demand_if_address_setting_set を使用!!

		/// <summary>
		/// 給排・熱交ユニット設定リモートIO割付設定状態取得
		/// </summary>
		public static readonly string AHCRemoteIOSettingStatusMon = ReqSendCmdCode.ahc_remote_io_setting_status_mon;

		/// <summary>
		/// 給排・熱交ユニット設定割付変更設定取得
		/// </summary>
		public static readonly string AHCIOChangeSettingMon = ReqSendCmdCode.ahc_io_change_setting_mon;

		/// <summary>
		/// 給排・熱交ユニット設定割付詳細設定取得
		/// </summary>
		public static readonly string AHCIODetailSettingMon = ReqSendCmdCode.ahc_io_detail_setting_mon;

		/// <summary>
		/// 給排・熱交ユニット設定FX端子測定レンジ設定取得
		/// </summary>
		public static readonly string AHCFXRangeSettingMon = ReqSendCmdCode.ahc_fx_range_setting_mon;

		/// <summary>
		/// チラー機能取得
		/// </summary>
		public static readonly string ChillerFunctionMon = ReqSendCmdCode.chiller_function_mon;

		/// <summary>
		/// 空調換気装置機能取得
		/// </summary>
		public static readonly string VentilationUnitFunctionMon = ReqSendCmdCode.ventilation_unit_function_mon;

		/// <summary>
		/// 機器機能識別取得
		/// </summary>
		public static readonly string FunctionIdentificationMon = ReqSendCmdCode.function_identification_mon;

		/// <summary>
		/// 室温取得
		/// </summary>
		public static readonly string TempObjMon = ReqSendCmdCode.temp_obj_mon;



		/// <summary>
		/// 環境計測機CH1、3 測定レンジ取得
		/// </summary>
		public static readonly string EnvMcCh1MeasurementRangeMon = ReqSendCmdCode.env_mc_ch1_measurement_range_mon;

		/// <summary>
		/// 環境計測機CH2 測定レンジ取得
		/// </summary>
		public static readonly string EnvMcCh2MeasurementRangeMon = ReqSendCmdCode.env_mc_ch2_measurement_range_mon;

		/// <summary>
		/// 環境計測機CH1、3 上限アラームレベル設定取得
		/// </summary>
		public static readonly string EnvMcCh1UpperAlarmLevelSettingMon = ReqSendCmdCode.env_mc_ch1_upper_alarm_level_setting_mon;

		/// <summary>
		/// 環境計測機CH1、3 下限アラームレベル設定取得
		/// </summary>
		public static readonly string EnvMcCh1LowerAlarmLevelSettingMon = ReqSendCmdCode.env_mc_ch1_lower_alarm_level_setting_mon;

		/// <summary>
		/// 環境計測機CH2 上限アラームレベル設定取得
		/// </summary>
		public static readonly string EnvMcCh2UpperAlarmLevelSettingMon = ReqSendCmdCode.env_mc_ch2_upper_alarm_level_setting_mon;

		/// <summary>
		/// 環境計測機CH2 下限アラームレベル設定取得
		/// </summary>
		public static readonly string EnvMcCh2LowerAlarmLevelSettingMon = ReqSendCmdCode.env_mc_ch2_lower_alarm_level_setting_mon;


		/// <summary>
		/// インターロック測定機インターロック入力レンジ取得
		/// </summary>
		public static readonly string InterlockMeasurementRangeMon = ReqSendCmdCode.env_mc_ch1_measurement_range_mon; // MC-90以降の取得する・送信するコマンドと違う

		/// <summary>
		/// インターロック測定機センサ接点モード警告上限レベル取得
		/// </summary>
		public static readonly string InterlockSensorAlarmUpperLevelMon = ReqSendCmdCode.env_mc_ch1_upper_alarm_level_setting_mon; // MC-90以降の取得する・送信するコマンドと違う

		/// <summary>
		/// インターロック測定機センサ接点モード警告下限レベル取得
		/// </summary>
		public static readonly string InterlockSensorAlarmLowerLevelMon = ReqSendCmdCode.env_mc_ch1_lower_alarm_level_setting_mon; // MC-90以降の取得する・送信するコマンドと違う

		/// <summary>
		/// 旧機種環境計測機インターロック設定取得
		/// </summary>
		public static readonly string OldEnvMcInterlockSettingMon = ReqSendCmdCode.old_env_mc_interlock_setting_mon;

		/// <summary>
		/// 運転モード取得監視要求
		/// </summary>
		public static readonly string ModeTempObjMon = ReqSendCmdCode.opeMode_mon;

		/// <summary>
		/// デジタル入出力取得
		/// </summary>
		public static readonly string DigitalSettingMon = ReqSendCmdCode.digital_setting_mon;

		/// <summary>
		/// 需給PCB用デジタル入出力取得
		/// </summary>
		public static readonly string DemandIFSettingMon = ReqSendCmdCode.demand_if_setting_mon;

		/// <summary>
		/// アドレス・パラ取得
		/// </summary>
		public static readonly string ParameterMonReq = ReqSendCmdCode.parameter_mon;




		/// <summary>
		/// 時刻取得
		/// </summary>
		public static readonly string ClockMon = ReqSendCmdCode.clock_mon;

		/// <summary>
		/// 運転操作取得
		/// </summary>
		public static readonly string OperationMon = ReqSendCmdCode.ope_mon;

		/// <summary>
		/// 運転モード取得
		/// </summary>
		public static readonly string ModeMon = ReqSendCmdCode.mode_mon;

		/// <summary>
		/// 加湿有無取得
		/// </summary>
		public static readonly string HumidOpeMon = ReqSendCmdCode.humid_ope_mon;

		/// <summary>
		/// 風速出力取得
		/// </summary>
		public static readonly string WindValueMon = ReqSendCmdCode.wind_value_mon;

		/// <summary>
		/// ダンパ制御取得
		/// </summary>
		public static readonly string DumperOpeMon = ReqSendCmdCode.dumper_ope_mon;

		/// <summary>
		/// 給気外気冷房取得
		/// </summary>
		public static readonly string AirOpareteMon = ReqSendCmdCode.air_operate_mon;

		/// <summary>
		/// 落差補正取得
		/// </summary>
		public static readonly string HeightDiffMon = ReqSendCmdCode.height_diff_mon;

		/// <summary>
		/// 省エネ動作取得
		/// </summary>
		public static readonly string PowerSavingStateMon = ReqSendCmdCode.power_saving_state_mon;

		/// <summary>
		/// 運転禁止取得
		/// </summary>
		public static readonly string OperationProhibitionMon = ReqSendCmdCode.operation_prohibition_mon;

		/// <summary>
		/// 給水系統運転取得
		/// </summary>
		public static readonly string WaterSupplySysOpeMon = ReqSendCmdCode.water_supply_sys_ope_mon;

		/// <summary>
		/// 運転情報取得
		/// </summary>
		public static readonly string AirOperationStatusMon = ReqSendCmdCode.ope_mon; // IC機器運転状態情報要求（0x0100）で送信していたが、IC機器機能モードで古い機種だとエラーが発生してしまうため接続している機種のユニットSWを確認してIC運転取得or運転情報取得の処理を共通化

		/// <summary>
		/// ソフト省エネルギーレベル取得
		/// </summary>
		public static readonly string SoftPowerSaveLevelMon = ReqSendCmdCode.soft_power_save_level_mon;

		/// <summary>
		/// DOAS空調機連系制御取得
		/// </summary>
		public static readonly string DOASInterlockControlMon = ReqSendCmdCode.doas_interlock_control_mon;

		/// <summary>
		/// 運転禁止取得
		/// </summary>
		public static readonly string OperationProhibitionMonitor = ReqSendCmdCode.operation_prohibition_mon;

		/// <summary>
		/// ICレベル取得
		/// </summary>
		public static readonly string IcLevMon = ReqSendCmdCode.bc_lev_mon;

		/// <summary>
		/// ユニット減圧度取得
		/// </summary>
		public static readonly string ValvOpenMon = ReqSendCmdCode.valve_open_mon;

		/// <summary>
		/// BC_SV取得
		/// </summary>
		public static readonly string BcSvMon = ReqSendCmdCode.bc_sv_mon;

		/// <summary>
		/// BCレベル取得
		/// </summary>
		public static readonly string BcLevMon = ReqSendCmdCode.bc_lev_mon;

		/// <summary>
		/// LC運転取得
		/// </summary>
		public static readonly string LcOperationMon = ReqSendCmdCode.lc_operation_mon;

		/// <summary>
		/// OCレベル取得
		/// </summary>
		public static readonly string OcLevMon = ReqSendCmdCode.bc_lev_mon;

		/// <summary>
		/// SVレベル取得
		/// </summary>
		public static readonly string SvLevLevelMon = ReqSendCmdCode.bc_lev_mon;

		/// <summary>
		/// 電力データ監視要求
		/// </summary>
		public static readonly string PowerStatusMon = ReqSendCmdCode.power_status_mon;

		/// <summary>
		/// DC入力取得
		/// </summary>
		public static readonly string DcInputOperationMon = ReqSendCmdCode.input_operation_mon;

		/// <summary>
		/// (旧機種)環境計測機汎用出力取得
		/// </summary>
		public static readonly string OldEnvMcGeneralPurposeOutputMon = ReqSendCmdCode.old_env_mc_general_purpose_output_mon;

		/// <summary>
		/// 汎用入力取得
		/// </summary>
		public static readonly string GeneralPurposeInputMon = ReqSendCmdCode.general_purpose_input_mon;

		/// <summary>
		/// DC手動運転取得
		/// </summary>
		public static readonly string DcOutputOperationMon = ReqSendCmdCode.output_operation_mon;

		/// <summary>
		/// 給排・熱交ユニット入力ポート情報取得
		/// </summary>
		public static readonly string AHCInputPortStatusMon = ReqSendCmdCode.ahc_input_port_status_mon;

		/// <summary>
		/// 給排・熱交ユニット出力ポート情報取得
		/// </summary>
		public static readonly string AHCOutputPortStatusMon = ReqSendCmdCode.ahc_output_port_status_mon;

		/// <summary>
		/// 圧縮機周波数情報取得
		/// </summary>
		public static readonly string CompFrequencyStatusMon = ReqSendCmdCode.comp_frequency_status_mon;

		/// <summary>
		/// 膨張弁開度情報取得
		/// </summary>
		public static readonly string ValveMon = ReqSendCmdCode.valve_mon;

		/// <summary>
		/// 武視状態
		/// </summary>
		public static readonly string OperationStatusMon = ReqSendCmdCode.operation_status_mon;

		/// <summary>
		/// 給気温度情報取得
		/// </summary>
		public static readonly string TempAirMon = ReqSendCmdCode.temp_air_mon;

		/// <summary>
		/// 圧縮機起動回数取得
		/// </summary>
		public static readonly string CompTotalCountMon = ReqSendCmdCode.comp_total_count_mon;

		/// <summary>
		/// 状態情報取得
		/// </summary>
		public static readonly string OperationStatusMon1 = ReqSendCmdCode.operation_status_mon;

		/// <summary>
		/// 圧縮機運転時間取得
		/// </summary>
		public static readonly string DcOperationTimeMon = ReqSendCmdCode.dc_operation_time_mon;

		/// <summary>
		/// 計測値監視
		/// </summary>
		public static readonly string EnvMcMeasuredValueMon = ReqSendCmdCode.env_mc_measured_value_mon;

		/// <summary>
		/// 旧機種計測Mc惣時熱量取得
		/// </summary>
		public static readonly string OldMeasMcPhotocalorieMon = ReqSendCmdCode.old_meas_mc_photocalorie_setting_mon;

		/// <summary>
		/// (旧機種)環境計測機計測値取得
		/// </summary>
		public static readonly string OldEnvMcMeasurementMon = ReqSendCmdCode.old_env_mc_measurement_mon;

		/// <summary>
		/// 限界異常履歴取得
		/// </summary>
		public static readonly string LimitAlarmHistoryMon = ReqSendCmdCode.limit_alarm_history_mon;

		/// <summary>
		/// インターロック履歴取得
		/// </summary>
		public static readonly string InterlockHistoryMon = ReqSendCmdCode.interlock_history_mon;

		/// <summary>
		/// 給排・熱交ユニット機能環境計測機計測値設定取得
		/// </summary>
		public static readonly string AHCEnvironmentalMeasurementMon = ReqSendCmdCode.old_env_mc_measurement_mon;  // MC-90以前のコマンド。

		/// <summary>
		/// 出力値情報取得
		/// </summary>
		public static readonly string AHCOutputAnalogStatusMon = ReqSendCmdCode.ahc_output_analog_status_mon;

		/// <summary>
		/// リモートIO詳細情報取得
		/// </summary>
		public static readonly string AHCRemoteIOStatusMon = ReqSendCmdCode.ahc_remote_io_status_mon;

		/// <summary>
		/// 運転情報取得
		/// </summary>
		public static readonly string DUOperationStatusMon = ReqSendCmdCode.du_operation_status_mon;

		/// <summary>
		/// SC取得
		/// </summary>
		public static readonly string SubCoolMon = ReqSendCmdCode.subcool_mon;

		/// <summary>
		/// 部屋温度取得
		/// </summary>
		public static readonly string RegionTempMon = ReqSendCmdCode.region_temp_mon;

		/// <summary>
		/// 機種名称情報読出
		/// </summary>
		public static readonly string UnitTypeNameMon = ReqSendCmdCode.unit_type_name_mon;

		/// <summary>
		/// 形名情報読出
		/// </summary>
		public static readonly string SerialNumberMon = ReqSendCmdCode.serial_number_mon;

		/// <summary>
		/// ユニットID情報読込
		/// </summary>
		public static readonly string UnitIdInfoWriteMon = ReqSendCmdCode.unit_id_info_read_set;

		/// <summary>
		/// ソフトバージョン情報読込
		/// </summary>
		public static readonly string SwVerisonMon = ReqSendCmdCode.sw_version_mon;

		/// <summary>
		/// 履歴読み出し
		/// </summary>
		public static readonly string ErrorHistoryMon = ReqSendCmdCode.error_history_mon;

		/// <summary>
		/// 巡回対象コマンド要求
		/// </summary>
		public static readonly string MtCommandMon = ReqSendCmdCode.mt_command_mon;

		/// <summary>
		/// 履歴読み出し（CH情報）
		/// </summary>
		public static readonly string ErrorHistoryMonCH = ReqSendCmdCode.error_history_mon_ch;

		/// <summary>
		/// 履歴読み出し（発生時刻）
		/// </summary>
		public static readonly string ErrorHistoryMonTime = ReqSendCmdCode.error_history_mon_ch;

		/// <summary>
		/// SWインフォメーション取得
		/// </summary>
		public static readonly string SwitchMon = ReqSendCmdCode.switch_mon;

		/// <summary>
		/// ディップSWインフォメーション1取得
		/// </summary>
		public static readonly string DipSwitch1Mon = ReqSendCmdCode.dip_switch_mon1;

		/// <summary>
		/// ディップSWインフォメーション2取得
		/// </summary>
		public static readonly string DipSwitch2Mon = ReqSendCmdCode.dip_switch_mon2;

		/// <summary>
		/// ディップSWインフォメーションAF取得
		/// </summary>
		public static readonly string DipSwitchAFMon = ReqSendCmdCode.dip_switch_af_mon;

		/// <summary>
		/// 運転状態（OC）取得
		/// </summary>
		public static readonly string OperationStatusOCMon = ReqSendCmdCode.operation_status_oc_mon;

		/// <summary>
		/// 経過時間取得
		/// </summary>
		public static readonly string CompTimeMon = ReqSendCmdCode.comp_time_mon;

		/// <summary>
		/// 機種ID取得
		/// </summary>
		public static readonly string KisyuIdMon = ReqSendCmdCode.kisyu_id_mon;

		/// <summary>
		/// ひかえめ対応か
		/// </summary>
		public static readonly string JudgeTrafficReductionCommandSupportedMon = ReqSendCmdCode.kisyu_id_mon; // 機器機能取得（0x0118）ではなく、機種ID取得（0x0160、旧マルチは0x0161）を使用するので、コードの混同防止のために他と違うコードを指定

		/// <summary>
		/// MT機器機能識別監視
		/// </summary>
		public static readonly string MtFunctionIdentifyMon = ReqSendCmdCode.kisyu_id_mon; // 機器機能取得（0x0118）ではなく、機種ID取得（0x0160、旧マルチは0x0161）を使用するので、コードの混同防止のために他と違うコードを指定

		/// <summary>
		/// まとめて監視想定かどうか
		/// </summary>
		public static readonly string JudgeLumpMonEnabledMon = ReqSendCmdCode.kisyu_id_mon; // 機器機能取得（0x0118）ではなく、機種ID取得（0x0160、旧マルチは0x0161）を使用するので、コードの混同防止のために他と違うコードを指定

		/// <summary>
		/// コマンド種別識別取得
		/// </summary>
		public static readonly string CommandTypeMon = ReqSendCmdCode.command_type_identification_mon;

		/// <summary>
		/// 機種識別取得
		/// </summary>
		public static readonly string UnitTypeMon = ReqSendCmdCode.unit_type_identification_mon;

		/// <summary>
		/// 新機種判定情報
		/// </summary>
		public static readonly string IsNewICMon = ReqSendCmdCode.kisyu_id_mon; // IC機器機能（0x0118）では判定できないので、機種ID取得（0x0160、旧マルチは0x0161）を使用するので、コードの混同防止のために他と違うコードを指定

		/// <summary>
		/// エアコン接続機種情報収集リプライ対応判定監視
		/// </summary>
		public static readonly string AirMultiKisyuInfoMon = ReqSendCmdCode.kisyu_id_mon;

		/// <summary>
		/// 目標温度取得
		/// </summary>
		public static readonly string TargetTempMonReq = ReqSendCmdCode.dip_switch_mon1;

		/// <summary>
		/// デバッグデータ
		/// </summary>
		public static readonly string DebugDataMon = ReqSendCmdCode.debug_data_mon;


		/// <summary>
		/// SLMA冷媒種別取得
		/// </summary>
		public static readonly string SlimAReibaiTypeMon = ReqSendCmdCode.slima_reibai_type_mon;


		/// <summary>
		/// SLMAユニット異常履歴読出し
		/// </summary>
		public static readonly string SlimAErrorHistoryMon = ReqSendCmdCode.error_history_mon_ch; // 採番されているコードは 0x0161 だが、履歴読み取りコマンドで使用しているものと同じコードを指定する

		/// <summary>
		/// DIP SWH-b インフォメーション取得
		/// </summary>
		public static readonly string DipSWHBMon = ReqSendCmdCode.switch_mon;

		/// <summary>
		/// VAV風量設定情報取得
		/// </summary>
		public static readonly string VavWindMon = ReqSendCmdCode.operation_status_oc_mon;

		/// <summary>
		/// SHm運転情報取得
		/// </summary>
		public static readonly string SHmMon = ReqSendCmdCode.shm_mon;

		/// <summary>
		/// TEM運転情報取得
		/// </summary>
		public static readonly string TemMon = ReqSendCmdCode.tem_mon;
		

		/// <summary>
		/// M4セルフチェック設定
		/// </summary>
		public static readonly string SelfCheckM4Set = ReqSendCmdCode.mt_command_mon;


		/// <summary>
		/// 冷媒分岐運転監視
		/// </summary>
		public static readonly string FuFunctionSettingMon = ReqSendCmdCode.dip_switch_mon1;


		/// <summary>
		/// 機種接続情報監視1
		/// </summary>
		public static readonly string EcConnectInfo1Mon = ReqSendCmdCode.ec_connectinfo1_mon;

		/// <summary>
		/// 機種接続情報監視2
		/// </summary>
		public static readonly string EcConnectInfo2Mon = ReqSendCmdCode.ec_connectinfo2_mon;

		/// <summary>
		/// 室外機、室内機異常情報監視1
		/// </summary>
		public static readonly string Joui1Mon = ReqSendCmdCode.joui1_mon;

		/// <summary>
		/// 室外機、室内機異常情報監視2
		/// </summary>
		public static readonly string Joui2Mon = ReqSendCmdCode.joui2_mon;

		/// <summary>
		/// 室外機、室内機異常情報監視3
		/// </summary>
		public static readonly string Joui3Mon = ReqSendCmdCode.joui3_mon;

		/// <summary>
		/// 室外機、室内機異常情報監視4
		/// </summary>
		public static readonly string Joui4Mon = ReqSendCmdCode.joui4_mon;

		/// <summary>
		/// 室外機、室内機異常情報監視5
		/// </summary>
		public static readonly string Joui5Mon = ReqSendCmdCode.joui5_mon;

		/// <summary>
		/// 異常コード情報監視
		/// </summary>
		public static readonly string AbnormalityCodeMon = ReqSendCmdCode.error_history_mon;

		/// <summary>
		/// M3_海外専用品情報監視
		/// </summary>
		public static readonly string HardWareMon = ReqSendCmdCode.hard_ware_mon;

		/// <summary>
		/// 紐付け情報監視
		/// </summary>
		public static readonly string ContactAssignmentMon = ReqSendCmdCode.debug_data_mon;

		/// <summary>
		/// ディップスイッチ情報監視
		/// </summary>
		public static readonly string DipSwitchMon = ReqSendCmdCode.dip_switch_mon;

		/// <summary>
		/// PT-100上下限Alarm検出監視状態(bit4)
		/// </summary>
		public static readonly string Pt100DetectionMon = ReqSendCmdCode.pt100_detection_mon;

		/// <summary>
		/// 主要機器風圧情報監視
		/// </summary>
		public static readonly string MBWindValueMon = ReqSendCmdCode.mb_wind_value_mon;

		/// <summary>
		/// DIF M2 OperationStatus 00h Mon
		/// </summary>
		public static readonly string DIFVerisonMon = ReqSendCmdCode.ec_connectinfo2_mon;


		/// <summary>
		/// 運転まとめ監視
		/// </summary>
		public static readonly string OperationLumpMonitor = ReqSendCmdCode.operation_lump_mon;

		/// <summary>
		/// 機種機能識別監視
		/// </summary>
		public static readonly string FunctionIdentifyMonitor = ReqSendCmdCode.kisyu_id_mon; // 機器機能取得（0x0118）ではなく、機種ID取得（0x0160、旧マルチは0x0161）を使用するので、コードの混同防止のために他と違うコードを指定

		/// <summary>
		/// 運転情報ダウンロードファイル監視
		/// </summary>
		public static readonly string OperationDataDownloadNotification = ReqSendCmdCode.operation_data_download_notification;

		/// <summary>
		/// 監視対象コマンドリスト監視
		/// </summary>
		public static readonly string MonitorTargetCommandMonitor = ReqSendCmdCode.mt_command_mon;

		/// <summary>
		/// データ識別子監視
		/// </summary>
		public static readonly string DataIdentificationMonitor = ReqSendCmdCode.mt_command_mon;

		/// <summary>
		/// 吐出・凝縮器側温度安全制御情報取得
		/// </summary>
		public static readonly string OperationDataDateTimeMonitor = ReqSendCmdCode.risk_input_mon;

		/// <summary>
		/// 運転情報Monitor
		/// </summary>
		public static readonly string OperationDataMonitor = ReqSendCmdCode.mt_command_mon;

		/// <summary>
		/// 異常データ集計群設定要求
		/// </summary>
		public static readonly string PreErrDataGroupSettingReq = ReqSendCmdCode.pre_err_data_group_setting_req;

		/// <summary>
		/// 異常データ集計群クリア要求
		/// </summary>
		public static readonly string PreErrDataGroupClearReq = ReqSendCmdCode.pre_err_data_group_setting_req;

		/// <summary>
		/// MaintenanceCommand00
		/// </summary>
		public static readonly string MaintenanceCommand00 = ReqSendCmdCode.maintenance_command00;



		/// <summary>
		/// マイコンリセット制御設定
		/// </summary>
		public static readonly string BralefenCommand81 = ReqSendCmdCode.shm_mon;

		/// <summary>
		/// システム制御種別設定
		/// </summary>
		public static readonly string BralefenCommand94 = ReqSendCmdCode.system_control_type_set;

		/// <summary>
		/// ユニット切替装置動作指令設定
		/// </summary>
		public static readonly string BralefenCommand95 = ReqSendCmdCode.unit_switching_operation_set;

		/// <summary>
		/// ユニット切替装置自動タイマ設定
		/// </summary>
		public static readonly string BralefenCommand96 = ReqSendCmdCode.unit_switching_automatic_timer_set;



		/// <summary>
		/// 計測単位設定情報取得
		/// </summary>
		public static readonly string MeasureUnitSetMon = ReqSendCmdCode.measure_unit_set_mon;

		/// <summary>
		/// 測定履歴取得
		/// </summary>
		public static readonly string MeasureHistoryMon = ReqSendCmdCode.measure_history_mon;

		/// <summary>
		/// 計測Mc属性設定情報取得
		/// </summary>
		public static readonly string MeasMcAttrSettingMon = ReqSendCmdCode.meas_mc_attr_setting_mon;

		/// <summary>
		/// 計測Mc測定履歴間隔設定取得
		/// </summary>
		public static readonly string MeasMcHistoryIntervalSettingMon = ReqSendCmdCode.meas_mc_history_interval_setting_mon;

		/// <summary>
		/// 計測Mc測定値集計日設定取得
		/// </summary>
		public static readonly string MeasMcAdjustmentDaySettingMon = ReqSendCmdCode.meas_mc_adjustment_day_setting_mon;

		/// <summary>
		/// 計測Mc測定値取得
		/// </summary>
		public static readonly string MeasMcMeasuredValueMon = ReqSendCmdCode.meas_mc_measured_value_mon;

		/// <summary>
		/// 計測Mc測定パルス値取得
		/// </summary>
		public static readonly string MeasMcPulseValueMon = ReqSendCmdCode.meas_mc_pulse_value_mon;

		/// <summary>
		/// 計測Mc CH1積算値1-3取得
		/// </summary>
		public static readonly string MeasMcCh1Core1to3ValueMon = ReqSendCmdCode.meas_mc_ch1_core1to3_value_mon;

		/// <summary>
		/// 計測Mc CH1積算値4-5取得
		/// </summary>
		public static readonly string MeasMcCh1Core4to5ValueMon = ReqSendCmdCode.meas_mc_ch1_core4to5_value_mon;

		/// <summary>
		/// 計測Mc CH2積算値1-3取得
		/// </summary>
		public static readonly string MeasMcCh2Core1to3ValueMon = ReqSendCmdCode.meas_mc_ch2_core1to3_value_mon;

		/// <summary>
		/// 計測Mc CH2積算値4-5取得
		/// </summary>
		public static readonly string MeasMcCh2Core4to5ValueMon = ReqSendCmdCode.meas_mc_ch2_core4to5_value_mon;

		/// <summary>
		/// 計測Mc CH3積算値1-3取得
		/// </summary>
		public static readonly string MeasMcCh3Core1to3ValueMon = ReqSendCmdCode.meas_mc_ch3_core1to3_value_mon;

		/// <summary>
		/// 計測Mc CH3積算値4-5取得
		/// </summary>
		public static readonly string MeasMcCh3Core4to5ValueMon = ReqSendCmdCode.meas_mc_ch3_core4to5_value_mon;

		/// <summary>
		/// 計測Mc CH4積算値1-3取得
		/// </summary>
		public static readonly string MeasMcCh4Core1to3ValueMon = ReqSendCmdCode.meas_mc_ch4_core1to3_value_mon;

		/// <summary>
		/// 計測Mc CH4積算値4-5取得
		/// </summary>
		public static readonly string MeasMcCh4Core4to5ValueMon = ReqSendCmdCode.meas_mc_ch4_core4to5_value_mon;

		/// <summary>
		/// 電力量履歴集計取得
		/// </summary>
		public static readonly string PowerHistoryMon = ReqSendCmdCode.power_history_mon;

		/// <summary>
		/// パルス数履歴集計取得
		/// </summary>
		public static readonly string PulseUnitHistoryMon = ReqSendCmdCode.pulse_unit_history_mon;

		/// <summary>
		/// 計測Mc計測期間の夜間用電力量取得
		/// </summary>
		public static readonly string MeasMcChargeTimeZoneMon = ReqSendCmdCode.meas_mc_charge_time_zone_mon;


		// -----------------------------------------------------------------------------------------

		// Operands and a request these callers name that the table above lacks (values chosen:
		// not in the checkout; the operands are echoed in the reply).

		/// <summary>
		/// 冷媒系統温度監視要求
		/// </summary>
		public static readonly string RefSysTempMon = ReqSendCmdCode.ref_sys_temp_mon;

		/// <summary>
		/// 運転情報のデータ群 (OP2 of the operation-data reply)
		/// </summary>
		public static readonly string OperationDataDataGroupCommand = "01";

		/// <summary>
		/// 運転情報監視の点検コマンド (after MtCommandMon)
		/// </summary>
		public static readonly string OperationDataOperationDataMonitorCommand = "21";

		/// <summary>
		/// HBCサービスのデバッグデータ (after DebugDataMon)
		/// </summary>
		public static readonly string DebugDataHBCServiceCommand = "01";

		/// <summary>
		/// 冷房設定 (logged by MainteToolNetLibrary's operation log)
		/// </summary>
		public static readonly string CoolSet = ReqSendCmdCode.cool_set;

		/// <summary>
		/// 暖房設定 (logged by MainteToolNetLibrary's operation log)
		/// </summary>
		public static readonly string HeatSet = ReqSendCmdCode.heat_set;

		/// <summary>
		/// 機器制限設定
		/// </summary>
		public static readonly string UnitLimitedSet = ReqSendCmdCode.unit_limited_set;

		/// <summary>
		/// 圧縮機時間条件設定
		/// </summary>
		public static readonly string CompTimeCondSet = ReqSendCmdCode.comp_time_cond_set;

		/// <summary>
		/// 通常状態変化要求 (answered by MnetRecieveCommands.BralefenNormalStatusChangeRes)
		/// </summary>
		public static readonly string BralefenNormalStatusChangeReq = ReqSendCmdCode.bralefen_normal_status_change_req;

		/// <summary>
		/// ダミー (PreErrorDataMonitor's retry command when the frame is too short to rebuild)
		/// </summary>
		public static readonly string Dummy = ReqSendCmdCode.dummy;

	} // クラスの終わり

} // 名前空間の終わり
