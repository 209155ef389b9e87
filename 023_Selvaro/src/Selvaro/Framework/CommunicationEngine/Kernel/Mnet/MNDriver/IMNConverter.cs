namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary> @</summary>
    /// <remarks>
    /// MNConverter̐ݒA[񋟂s
    /// </remarks>
    public interface IMNConverter
    {
        /// <summary>
        /// ŋ[@ENDf[^
        /// </summary>
        event MNConverterReceivedHandler OnMNConverterReceived;

        /// <summary>
        /// SETRv
        /// </summary>
        /// <remarks>
        /// MNConverter̐ݒƂGRo[^ʐMݒ莩̐ݒ
        /// s
        /// </remarks>
        event MNConverterResetHandler OnMNConverterReset;

        /// <summary>
        /// GRU
        /// </summary>
        int SelfMnetAddress
        {
            // SelfMnetAddress can be set directly here, and FixSelfMnetAddress also takes an
            // address, so both paths write the same own-address value.
            get;
            // The setter changes only the stored address; SetSelfAddress is the call that applies
            // the own address to the converter.
            set;
        }

        /// <summary>
        /// MNConverterNڑɂ郂[h
        /// </summary>
        MNModeType MNMode
        {
            // MNMode is read-only, so callers observe the mode chosen at connection and cannot
            // switch it through this contract.
            get;
        }

        /// <summary>
        /// MNConverter @ǂ
        /// (DRR}MN500‚MNConverter@͂MN)
        /// </summary>
        bool IsConvertIFBoard
        {
            // IsConvertIFBoard is read-only and reports the kind of board the converter talks
            // through.
            get;
        }

        /// <summary>RV</summary>
        void Connect();

        /// <summary> </summary>
        /// <remarks>
        /// PCANC⎞MNConverter֌ڑʐM
        /// AdMtQƂނɂꍇ́AdMtQă|[ƒʐMƂ܂B
        /// AFR[hEFRNg[hŒٓAPCna[hEFMNd͔pꂽ悤ŁA
        /// s֎~ƑS֔s΍B
        /// </remarks>
        void Initialize();

        /// <summary>ؒfB</summary>
        void Disconnect();

        /// <summary> </summary>
        /// <remarks>
        /// Ԃؒfo^̃n
        /// hs܂B
        /// </remarks>
        void Refresh();

        /// <summary>
        /// PXRA OPEN?
        /// </summary>
        /// <returns>PXR:T. RAdrFR:Movment</returns>
        bool IsConnect();

        /// <summary> GR@(}֎~}cG) </summary>
        /// <param name="selfAdr">GR</param>
        /// <remarks>	e	`	YŹA͍ۂɂ̂ŁA炳Ȃ悤B</remarks>
        void FixSelfMnetAddress(int selfAdr);

        /// <summary> @EGRݒ</summary>
        /// <remarks>@EGRMN݌ɐݒ肷</remarks>
        void SetSelfAddress();

        /// <summary>CyipܑB </summary>
        /// <param name="command">wߕ</param>
        void SendCommand(string command);
    }
}
