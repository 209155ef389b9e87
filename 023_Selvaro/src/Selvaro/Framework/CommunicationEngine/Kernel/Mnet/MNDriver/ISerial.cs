namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary>[RʐMݒ[J쐬^ʐMڑ] </summary>
    /// <remarks>
    /// [RʐMݒ[J쐬^ʐMڑ]
    /// </remarks>
    public interface ISerial
    {
        /// <summary>
        /// [弫΂RvZX̃V|Cg (מrA䌾ɌʐMԈ\}邱)
        /// p¬̏ꍇRIɔr΂
        /// </summary>
        event CommPortReceivedHandler OnCommPortReceived;

        /// <summary>[ |[g</summary>
        void PortOpen();

        /// <summary>[ |[g</summary>
        void PortClose();

        /// <summary>[ |[gXV</summary> 
        void PortRefresh();

        /// <summary>PortSerialǂ</summary>
        bool IsOpen();

        /// <summary>
        /// MŐڂ֑EventNAbvs
        /// </summary>
        void ClearReceiveEvent();

        /// <summary>CyipܑB </summary>
        /// <param name="command">ܑwߕ</param> 
        void SendCommand(string command);
    }
}
