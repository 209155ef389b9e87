namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Table names, SQL and parameter names of the monitor display master and error transmit
    /// frame tables (MonDspMaster, ErrTxFrame). Not in the checkout; the table names are the ones
    /// their callers name in comments, the statements are written from the callers: columns in
    /// the order the readers take them, values bound by the parameter names below, the delete
    /// statements matching the versions with LIKE since the callers append LkSgn3 to them.
    /// </summary>
    internal static class Read
    {
        /// <summary>
        /// This name is repeated as a literal in the statements below, so a rename has to change
        /// them too.
        /// </summary>
        internal static string MON_DSP_MSTR() => "BRALEFEN_U4_MON_DSP_MASTER";
        /// <summary>
        /// This name is also repeated in the ErrTxFrame statements, which must be changed with it.
        /// </summary>
        internal static string ERR_TXFM() => "BRALEFEN_U4_ERR_TXFRM";
        /// <summary>
        /// Appended to a version before the delete, so "2.1" becomes "2.1%" and matches every
        /// version starting with "2.1".
        /// </summary>
        internal static string LkSgn3() => "%";
        /// <summary>
        /// There are eighteen columns and eighteen placeholders in the same order. A column added
        /// to one list must be added to the other and to the readers' position mapping.
        /// </summary>
        internal static string MonDspMaster_InsertQry() => "INSERT INTO BRALEFEN_U4_MON_DSP_MASTER (UnitKey, SWVer1, SWVer2, TableNo, ItemNo, Item, TxName, RxPos1, RxPos2, DatLen, TrsPtn, DspTblNo, DspResX, DspResY, TrDspY, TrDspX, Updated, GrdNo) VALUES (@UnitKey, @SWVer1, @SWVer2, @TableNo, @ItemNo, @Item, @TxName, @RxPos1, @RxPos2, @DatLen, @TrsPtn, @DspTblNo, @DspResX, @DspResY, @TrDspY, @TrDspX, @Updated, @GrdNo)";
        internal static string MonDspMaster_SelectQry() => "SELECT UnitKey, SWVer1, SWVer2, TableNo, ItemNo, Item, TxName, RxPos1, RxPos2, DatLen, TrsPtn, DspTblNo, DspResX, DspResY, TrDspY, TrDspX, Updated, GrdNo FROM BRALEFEN_U4_MON_DSP_MASTER WHERE UnitKey = @UnitKey AND SWVer1 = @SWVer1 AND SWVer2 = @SWVer2 ORDER BY TableNo, ItemNo";
        /// <summary>
        /// This is the same filter and order as MonDspMaster_SelectQry: both versions must match
        /// exactly.
        /// </summary>
        internal static string MonDspMaster_SelectInUnitKeyQry() => "SELECT UnitKey, SWVer1, SWVer2, TableNo, ItemNo, Item, TxName, RxPos1, RxPos2, DatLen, TrsPtn, DspTblNo, DspResX, DspResY, TrDspY, TrDspX, Updated, GrdNo FROM BRALEFEN_U4_MON_DSP_MASTER WHERE UnitKey = @UnitKey AND SWVer1 = @SWVer1 AND SWVer2 = @SWVer2 ORDER BY TableNo, ItemNo";
        /// <summary>
        /// LIKE also treats "_" in a version as a wildcard, so more rows than the exact version can
        /// be deleted.
        /// </summary>
        internal static string MonDspMaster_DeleteQry() => "DELETE FROM BRALEFEN_U4_MON_DSP_MASTER WHERE UnitKey = @UnitKey AND SWVer1 LIKE @SWVer1 AND SWVer2 LIKE @SWVer2";
        internal static string ErrTxFrame_INSrtQry() => "INSERT INTO BRALEFEN_U4_ERR_TXFRM (UnitKey, SWVer1, SWVer2, TxFrmNo, TxDatNo, TxCmd, DataLen, TxFrmCnt, BTxFrmCnt, StrtAddr, TxFrm, Updated) VALUES (@UnitKey, @SWVer1, @SWVer2, @TxFrmNo, @TxDatNo, @TxCmd, @DataLen, @TxFrmCnt, @BTxFrmCnt, @StrtAddr, @TxFrm, @Updated)";
        /// <summary>
        /// Rows come back ordered by frame number and then data number within each frame.
        /// </summary>
        internal static string ErrTxFrame_SltQry() => "SELECT UnitKey, SWVer1, SWVer2, TxFrmNo, TxDatNo, TxCmd, DataLen, TxFrmCnt, BTxFrmCnt, StrtAddr, TxFrm, Updated FROM BRALEFEN_U4_ERR_TXFRM WHERE UnitKey = @UnitKey AND SWVer1 = @SWVer1 AND SWVer2 = @SWVer2 ORDER BY TxFrmNo, TxDatNo";
        /// <summary>
        /// This has the same text as ErrTxFrame_SltQry, and changing one does not change the other.
        /// </summary>
        internal static string ErrTxFrame_SltQryInU() => "SELECT UnitKey, SWVer1, SWVer2, TxFrmNo, TxDatNo, TxCmd, DataLen, TxFrmCnt, BTxFrmCnt, StrtAddr, TxFrm, Updated FROM BRALEFEN_U4_ERR_TXFRM WHERE UnitKey = @UnitKey AND SWVer1 = @SWVer1 AND SWVer2 = @SWVer2 ORDER BY TxFrmNo, TxDatNo";
        internal static string ErrTxFrame_DelQry() => "DELETE FROM BRALEFEN_U4_ERR_TXFRM WHERE UnitKey = @UnitKey AND SWVer1 LIKE @SWVer1 AND SWVer2 LIKE @SWVer2";
        internal static string UnitKey() => "@UnitKey";
        internal static string SWVer1() => "@SWVer1";
        internal static string SWVer2() => "@SWVer2";
        internal static string TableNo() => "@TableNo";
        internal static string ItemNo() => "@ItemNo";
        internal static string Item() => "@Item";
        internal static string TxName() => "@TxName";
        internal static string RxPos1() => "@RxPos1";
        internal static string RxPos2() => "@RxPos2";
        internal static string DatLen() => "@DatLen";
        internal static string TrsPtn() => "@TrsPtn";
        internal static string DspTblNo() => "@DspTblNo";
        internal static string DspResX() => "@DspResX";
        internal static string DspResY() => "@DspResY";
        internal static string TrDspY() => "@TrDspY";
        internal static string TrDspX() => "@TrDspX";
        internal static string Updated() => "@Updated";
        internal static string GrdNo() => "@GrdNo";
        internal static string TxFrmNo() => "@TxFrmNo";
        internal static string TxDatNo() => "@TxDatNo";
        internal static string TxCmd() => "@TxCmd";
        internal static string DataLen() => "@DataLen";
        internal static string TxFrmCnt() => "@TxFrmCnt";
        internal static string BTxFrmCnt() => "@BTxFrmCnt";
        internal static string StrtAddr() => "@StrtAddr";
        internal static string TxFrm() => "@TxFrm";
    }
}
