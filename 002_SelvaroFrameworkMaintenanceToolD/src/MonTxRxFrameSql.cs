namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// Table name, SQL and parameter names of the monitor transmit/receive frame table
    /// (MonTxRxFrame). Not in the checkout; written from the caller: a row is keyed by unit key,
    /// the two versions and the frame number (Set replaces a row saved again), columns come back
    /// in the order the reader takes them, and the delete matches the versions with LIKE since the
    /// caller appends "%" to them.
    /// </summary>
    internal static class MNStorageModelManager
    {
        internal const string TableName_MonTxRxFrame = "BRALEFEN_U4_MON_TXRX_FRAME";
    }

    internal static class SQLBase
    {
        internal const string UPSERT1_MonTxRxFrame = "INSERT OR REPLACE INTO BRALEFEN_U4_MON_TXRX_FRAME (UnitKey, SWVer1, SWVer2, No, TxFrame, RxFrame, Updated) VALUES (@UnitKey, @SWVer1, @SWVer2, @No, @TxFrame, @RxFrame, @Updated)";
        internal const string SELECT1_MonTxRxFrame = "SELECT UnitKey, SWVer1, SWVer2, No, TxFrame, RxFrame, Updated FROM BRALEFEN_U4_MON_TXRX_FRAME WHERE UnitKey = @UnitKey AND SWVer1 = @SWVer1 AND SWVer2 = @SWVer2 ORDER BY No";
        internal const string DELETE1_MonTxRxFrame = "DELETE FROM BRALEFEN_U4_MON_TXRX_FRAME WHERE UnitKey = @UnitKey AND SWVer1 LIKE @SWVer1 AND SWVer2 LIKE @SWVer2";
        internal const string SELECT1_MonitorInfoJoin = "SELECT UnitKey, SWVer1, SWVer2, No, TxFrame, RxFrame, Updated FROM BRALEFEN_U4_MON_TXRX_FRAME WHERE UnitKey = @UnitKey AND SWVer1 = @SWVer1 AND SWVer2 = @SWVer2 ORDER BY No";
    }

    internal static class HM1_MonTxRxFrame
    {
        internal const string UnitKey = "@UnitKey";
        internal const string SWVer1 = "@SWVer1";
        internal const string SWVer2 = "@SWVer2";
        internal const string No = "@No";
        internal const string TxFrame = "@TxFrame";
        internal const string RxFrame = "@RxFrame";
        internal const string Updated = "@Updated";
    }
}
