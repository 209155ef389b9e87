using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// Table definitions looked up by name. The original set is not in the checkout; it holds
    /// the definitions of the tables the library creates itself, written from their readers and
    /// writers. An unknown name gives null, as a resource lookup does.
    /// </summary>
    internal static class SqlResourceManager
    {
        /// <summary>
        /// Keys come from other members; if two give the same name, the initializer's Add throws
        /// and the class fails to load. Every statement uses IF NOT EXISTS, so an existing table
        /// with other columns is left as it is.
        /// </summary>
        private static readonly Dictionary<string, string> Sql = new Dictionary<string, string>
        {
            { MtNetLibrary.Read.MON_DSP_MSTR(), "CREATE TABLE IF NOT EXISTS BRALEFEN_U4_MON_DSP_MASTER (UnitKey TEXT, SWVer1 TEXT, SWVer2 TEXT, TableNo INTEGER, ItemNo INTEGER, Item TEXT, TxName TEXT, RxPos1 INTEGER, RxPos2 INTEGER, DatLen INTEGER, TrsPtn INTEGER, DspTblNo INTEGER, DspResX INTEGER, DspResY INTEGER, TrDspY INTEGER, TrDspX INTEGER, Updated TEXT, GrdNo INTEGER)" },
            { MtNetLibrary.Read.ERR_TXFM(), "CREATE TABLE IF NOT EXISTS BRALEFEN_U4_ERR_TXFRM (UnitKey TEXT, SWVer1 TEXT, SWVer2 TEXT, TxFrmNo INTEGER, TxDatNo INTEGER, TxCmd TEXT, DataLen INTEGER, TxFrmCnt INTEGER, BTxFrmCnt INTEGER, StrtAddr TEXT, TxFrm TEXT, Updated TEXT)" },
            { MNStorageModelManager.TableName_MonTxRxFrame, "CREATE TABLE IF NOT EXISTS BRALEFEN_U4_MON_TXRX_FRAME (UnitKey TEXT, SWVer1 TEXT, SWVer2 TEXT, No INTEGER, TxFrame TEXT, RxFrame TEXT, Updated TEXT, PRIMARY KEY (UnitKey, SWVer1, SWVer2, No))" },
            { AbsDatabase<OperationLogModel>.TableName, "CREATE TABLE IF NOT EXISTS OperationLogModel (Date TEXT, Code INTEGER, UnitAdrs INTEGER, AttributeCode INTEGER, AttributeName TEXT, Request TEXT, Responses TEXT, Comment TEXT)" },
            { "BRALEFEN_U4_ERR_DSP_MASTER", "CREATE TABLE IF NOT EXISTS BRALEFEN_U4_ERR_DSP_MASTER (UnitKey TEXT, SWVer1 TEXT, SWVer2 TEXT, TableNo INTEGER, ItemNo INTEGER, Item TEXT, RxPos1 INTEGER, RxPos2 INTEGER, DatLen INTEGER, TrsPtn INTEGER, DspTblNo INTEGER, DispPosY INTEGER, ConversionTbl INTEGER, Updated TEXT)" },
            { BralefenStr.GetCreateTableForTbStartupCount, "CREATE TABLE IF NOT EXISTS `StartupCountInfo` (RequestID TEXT, UnitAdr INTEGER, UnitAtr INTEGER, Count1 INTEGER, Count2 INTEGER, Count3 INTEGER, Count4 INTEGER, Count5 INTEGER, Reserved1 TEXT, Reserved2 TEXT, Reserved3 TEXT, MonitorDate TEXT, Comment TEXT)" },
            { Resource.Resource.SQLID_CREATETABLE_CHILLERCOMPMONITOR, "CREATE TABLE IF NOT EXISTS ChillerCompMonitor (RequestID TEXT, UnitAdr INTEGER, UnitAtr INTEGER, No1CompOperatingTime TEXT, No1CompStartupCount TEXT, No2CompOperatingTime TEXT, No2CompStartupCount TEXT, No3CompOperatingTime TEXT, No3CompStartupCount TEXT, No4CompOperatingTime TEXT, No4CompStartupCount TEXT, No5CompOperatingTime TEXT, No5CompStartupCount TEXT, MonitorDate TEXT, Comment TEXT)" },
        };

        /// <summary>
        /// Callers must handle a null result.
        /// </summary>
        internal static string GetString(string name)
        {
            // The null check is needed because a Dictionary lookup throws on a null key; null and
            // unknown names both give null.
            return name != null && Sql.TryGetValue(name, out string sql) ? sql : null;
        }
    }
}
