using System;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// One error transmit frame row. The unit key and the two versions come from LumpDbModel and,
    /// together with the frame number, locate the row.
    /// </summary>
    public class ErrTxFrameModel : LumpDbModel
    {
        /// <summary>uNoÎsàÀsàprÌöÔÌ^M tFrameI[_[ÌÔÆ¯¶</summary>
        public Int16 TxFrameNo;

        /// <summary>uNoÔÌ^M f[^I[_[ÆÌâst³</summary>
        public Int16 TxDataNo;

        /// <summary>uNoÔ pFm`Ì^M R}h ZbgpH[}bgÉÏ··é</summary>
        public string TxCommand;

        /// <summary>uNoÔÌ^M f[^Ì·³ </summary>
        public Int16 DataLength;

        /// <summary>uNoÔ pF[e[uffobN^CveÉæé^Mp[hÌ`</summary>
        public Int16 TxFrameCnt;

        /// <summary>uNoÔÌÁZsÈOÉóMµ½±Æ Áµ½¼nÉ°¸Ä°ÌÌêáp·éè·é ±±ÅÍóM¨îñg</summary>
        public Int16 BaseTxFrameCnt;

        /// <summary>uNoÔÌæsp[hu_PQTbZ[WÆÉîñð¦·¸Ì </summary>
        public string StartAddr;

        /// <summary>uNoÔÌ^MR}hüûÌf[^ «ô±Ý ©¼êpÄ°¸Ä°ÌF[^Æg</summary>
        public string TxFrame;

        /// <summary>îñðXV µ½úÔ</summary>
        public DateTime Updated;
    }
}
