namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// BC-SVのモデル
    /// </summary>
    public class DriveOperationBcSvModel
    {
        /// <summary>
        /// Must match the sizes DriveOperationBc uses for encoding: 16 ABC bits and 5 M bits.
        /// </summary>
        private const int SV_MAX = 16;  // BCのSVの最大
        private const int SVM_MAX = 5;  // BCのSVMの最大

        /// <summary>
        /// 送信、読み込みのアドレス
        /// </summary>
        public int ToAddress;

        /// <summary>
        /// SV送信用のFIXフラグ
        /// </summary>
        public Flag svSendFlag;

        /// <summary>
        /// 監視成功かどうか
        /// </summary>
        public bool IsMonitorSuccsess;

        /// <summary>
        /// ASVの値格納用
        /// </summary>
        public SvValue[] svAValue = new SvValue[SV_MAX];
        /// <summary>
        /// BSVの値格納用
        /// </summary>
        public SvValue[] svBValue = new SvValue[SV_MAX];
        /// <summary>
        /// CSVの値格納用
        /// </summary>
        public SvValue[] svCValue = new SvValue[SV_MAX];
        /// <summary>
        /// MSVの値格納用
        /// </summary>
        public SvValue[] svMValue = new SvValue[SVM_MAX];
        /// <summary>
        /// SVのフラグ格納用
        /// </summary>
        public Flag[] svABCFlag = new Flag[SV_MAX];
        /// <summary>
        /// MSVのフラグ格納用
        /// </summary>
        public Flag[] svMFlag = new Flag[SVM_MAX];

        /// <summary>
        /// 操作するSV_MAX＋SVM＿MAX分の列挙型
        /// </summary>
        public enum SvValue
        {
            /// <summary>
            /// SV ON
            /// </summary>
            ON = 1,
            /// <summary>
            /// SV OFF
            /// </summary>
            OFF = 0
        }


        /// <summary>
        /// 操作するSV_MAX＋SVM＿MAX分の列挙型
        /// </summary>
        public enum Flag
        {
            /// <summary>
            /// 固定した
            /// </summary>
            Fixed = 1,
            /// <summary>
            /// 未固定状態
            /// </summary>
            UnFix = 0
        }

        /// <summary>
        /// FIXされたSVがあるかどうか
        /// </summary>
        /// <returns></returns>
        public bool HasFixedSv()
        {
            return HasSvWithFlag(Flag.Fixed);
        }

        /// <summary>
        /// 未FIXのSVがあるかどうか
        /// </summary>
        /// <returns></returns>
        public bool HasUnfixSv()
        {
            return HasSvWithFlag(Flag.UnFix);
        }

        /// <summary>
        /// Scans all 21 flags, ABC and M together; true if any one of them matches. The loop does
        /// not stop early, which changes nothing except cost.
        /// </summary>
        private bool HasSvWithFlag(Flag a)
        {
            bool ret = false;

            for (int i = 0; i < SV_MAX; i++)
            {
                if (svABCFlag[i] == a)
                {
                    ret = true;
                }
            }
            for (int i = 0; i < SVM_MAX; i++)
            {
                if (svMFlag[i] == a)
                {
                    ret = true;
                }
            }

            return ret;
        }
    }
}
