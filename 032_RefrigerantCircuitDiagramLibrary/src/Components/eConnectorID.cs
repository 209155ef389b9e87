namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// コネクターIDを示す列挙型
    /// </summary>
    public enum eConnectorID
	{
        /// <summary>
        /// OCOS→BC OCOS→BS低圧側配管種別Low
        /// </summary>
        OCOS_BC_Low,

        /// <summary>
        /// OCOS→BC OCOS→BS低圧側配管種別High
        /// </summary>
        OCOS_BC_High,

        /// <summary>
        /// OCOS→IC OCOS→IC液配管
        /// </summary>
        OCOS_IC_Liq,

        /// <summary>
        /// OCOS→IC OCOS→IC「高圧ガス」配管
        /// </summary>
        OCOS_IC_Gas,

        /// <summary>
        /// BC&BS低圧側配管種別Low
        /// </summary>
        BCBS_Low,

        /// <summary>
        /// BC&BS低圧側配管種別High
        /// </summary>
        BCBS_High,

        /// <summary>
        /// BC&BS低圧側配管種別Middle
        /// </summary>
        BCBS_Middle,

        /// <summary>
        /// BC&BS→IC Low
        /// </summary>
        BCBS_IC_Low,

        /// <summary>
        /// BC&BS→IC High
        /// </summary>
        BCBS_IC_High,

        /// <summary>
        /// BC&BS→IC Middle_A
        /// </summary>
        BCBS_IC_Middle_A,

        /// <summary>
        /// BC&BS→IC Middle_B
        /// </summary>
        BCBS_IC_Middle_B,

        /// <summary>
        /// HU→IC 水
        /// </summary>
        HU_IC_Water_supply,

        /// <summary>
        /// HU→IC 水
        /// </summary>
        HU_IC_Water_return,

        /// <summary>
        /// HB&HS→IC 温水・温水
        /// </summary>
        HBHS_IC_Water_heat_supply,

        /// <summary>
        /// HB&HS→IC 温水・温水
        /// </summary>
        HBHS_IC_Water_heat_return,

        /// <summary>
        /// HB&HS→IC 冷水・冷水
        /// </summary>
        HBHS_IC_Water_cool_supply,

        /// <summary>
        /// HB&HS→IC 冷水・冷水
        /// </summary>
        HBHS_IC_Water_cool_return,

        /// <summary>
        /// HB&HS→HS 温水・温水
        /// </summary>
        HB_HS_Water_heat_supply,

        /// <summary>
        /// HB&HS→HS 温水・温水
        /// </summary>
        HB_HS_Water_heat_return,

        /// <summary>
        /// HB&HS→HS 冷水・冷水
        /// </summary>
        HB_HS_Water_cool_supply,

        /// <summary>
        /// HB&HS→HS 冷水・冷水
        /// </summary>
        HB_HS_Water_cool_return,

        /// <summary>
        /// HB&HS→HB 水・水
        /// </summary>
        HB_HB_Water,

        /// <summary>
        /// 室外ユニット(ビル)追加 20140814
        /// switch文のcase"OCOSref_IC_Liq":用の列挙子(cs)
        /// </summary>
        OCOSref_IC_Liq,

        /// <summary>
        /// 室外ユニット(ビル)追加 20140814
        /// switch文のcase"OCOSref_IC_Gas":用の列挙子（cs)
        /// </summary>
        OCOSref_IC_Gas,

        /// <summary>
        /// チャージ ベスタ冷媒機器追加判断用
        /// </summary>
        CH_CL,


    }
}
