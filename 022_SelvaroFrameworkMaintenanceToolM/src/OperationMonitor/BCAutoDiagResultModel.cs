
/*
 * Holds one automatic BC diagnosis result: the outdoor, branch-switch and indoor addresses, the
 * branch number, the indoor unit's attribute, the subcool judgement value and the diagnosis
 * result. The properties only read and write their backing fields, with no checks or conversion.
 * Any value, including a negative address, is stored as given. A parameterless instance is filled
 * through the full constructor with fixed values.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// BC自動判定結果モデル
    /// </summary>
    public class BCAutoDiagResultModel
    {
        /// <summary>室外アドレス</summary>
        private int _ocAdr;

        /// <summary>系統切替アドレス</summary>
        private int _bcbsAdr;

        /// <summary>系統</summary>
        private int _brunchNo;

        /// <summary>アドレス</summary>
        private int _icAdr;

        /// <summary>属性</summary>
        private AttributeCodes _icAttr;

        /// <summary>サブクール判定値</summary>
        private double _subCoolJudgementValue;

        /// <summary>BC診断結果</summary>
        private BCAutoDiagResult _result;

        /// <summary>室外</summary>
        public int OCAddress
        {
            get
            {
                return this._ocAdr;
            }
            set
            {
                this._ocAdr = value;
            }
        }

        /// <summary>系統切替</summary>
        public int BCBSAddress
        {
            get
            {
                return this._bcbsAdr;
            }
            set
            {
                this._bcbsAdr = value;
            }
        }

        /// <summary>系統</summary>
        public int BrunchNo
        {
            get
            {
                return this._brunchNo;
            }
            set
            {
                this._brunchNo = value;
            }
        }

        /// <summary>アドレス</summary>
        public int ICAddress
        {
            get
            {
                return this._icAdr;
            }
            set
            {
                this._icAdr = value;
            }
        }

        /// <summary>属性</summary>
        public AttributeCodes ICAttribute
        {
            get
            {
                return this._icAttr;
            }
            set
            {
                this._icAttr = value;
            }
        }

        /// <summary>
        /// サブクール判定値 [deg]
        /// </summary>
        public double SubCoolJudgement
        {
            get
            {
                return this._subCoolJudgementValue;
            }
            set
            {
                this._subCoolJudgementValue = value;
            }
        }

        /// <summary>BC診断結果</summary>
        public BCAutoDiagResult Result
        {
            get
            {
                return this._result;
            }
            set
            {
                this._result = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BCAutoDiagResultModel()
            : this(999, 999, 999, 999, AttributeCodes.NONE_UNIT, 999.9, BCAutoDiagResult.CommError)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="ocAddress">室外アドレス</param>
        /// <param name="bcbsAddress">系統切替アドレス</param>
        /// <param name="brunchNo">系統</param>
        /// <param name="icAddress">アドレス</param>
        /// <param name="icAttribute">属性</param>
        /// <param name="subCoolJudgement">サブクール判定値</param>
        /// <param name="result">BC診断結果</param>
        public BCAutoDiagResultModel(int ocAddress, int bcbsAddress, int brunchNo, int icAddress, AttributeCodes icAttribute, double subCoolJudgement, BCAutoDiagResult result)
        {
            // The parameterless constructor passes 999 for every address and the branch number,
            // 999.9 for the subcool value, NONE_UNIT and BCAutoDiagResult.CommError. An instance
            // whose properties are never set therefore reads as a communication-error result for
            // no unit. Field order here matches the parameter order, so swapping two int arguments
            // at a call site silently swaps addresses.
            this._ocAdr = ocAddress;
            this._bcbsAdr = bcbsAddress;
            this._brunchNo = brunchNo;
            this._icAdr = icAddress;
            this._icAttr = icAttribute;
            this._subCoolJudgementValue = subCoolJudgement;
            this._result = result;
        }
    }
}
