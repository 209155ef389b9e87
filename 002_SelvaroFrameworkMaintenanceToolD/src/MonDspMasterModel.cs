using System;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// One monitor display item row. The key fields come from LumpDbModel, and every numeric field
    /// is a short, so stored values beyond 32767 make Get throw.
    /// </summary>
    public class MonDspMasterModel : LumpDbModel
    {
        /// <summary>oÌeðÓ·©­ '1' ... oP '2' ... oQ 'C' ... ¤Ê</summary>
        public short TableNo;

        /// <summary>e[uÌàÚÔ P`255 ð± [CvÔ»öàÚÔ FFð± CvÀn¶i­gXXXX</summary>
        public short ItemNo;

        /// <summary>àÚ¼ F6̪ºüò ²Æ±Ì·G[CæM1ð´µÇç¯Ä</summary>
        public string Name;

        /// <summary>vg¼ F21̪ºüò Á¸³¹ Ä°¼ðÜÜúÛµÄ</summary>
        public string TrendName;

        /// <summary>óMp[hÌæP¦Ê@P`64</summary>
        public short RxPos1;

        /// <summary>óMp[hÌæQ¦Ê@P`107</summary>
        public short RxPos2;

        /// <summary>f[^  32o¨ 1oe [CväöéÖÌ{êCªßèð¿êI-Cæ ±Ìf[^®ÅCävwÜÅInIOCKÂ½çkºÜèó­éÔ</summary>
        public short DatLen;

        /// <summary>\¦òg½Ì·éæ  0 ... É_¶ æ  æP¶óMáÛÌP}CiXłÍ ðºèðÞµÄu0v½¹é ÓÓÓ¥í¼ô¿èÜ¹ºÖfÍF'F'¦½á</summary>
        public short TrsPtn;

        /// <summary>\¦e[uÌuNÔ@æèdÅ</summary>
        public short DspTblNo;

        /// <summary>GSðì¬·é»Ìæ@EÎßðÂ¾¯½áEÌÝ</summary>
        public short DspResX;

        /// <summary>GSðì¬·é»Ìæ@cÎßðÂ¾¯½áct¿</summary>
        public short DspResY;

        /// <summary>egÀgL¯t¦Ê@oNEbgIn ü¸gLÍ[]Ì½úüåêµíÈ¢ñ ¯Ç­åêµÈç··NÁª¡úµÄûÜé Å¿âðø­Æûöé</summary>
        public short Trend1DspY;

        /// <summary>egÆL¯t¦Ê@»Ý {êCªßèé½»úüAEgÌ½úüãKIêµíÈ¢ mttwtÍégå±±·ÄÔ</summary>
        public short Trend1DspX;

        /// <summary>îñðXV µ½úÔ</summary>
        public DateTime Updated;

        /// <summary>\¦·éO[vÔ</summary>
        public short GridNo;
    }
}
