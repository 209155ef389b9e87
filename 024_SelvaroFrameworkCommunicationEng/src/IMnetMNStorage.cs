namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
    /// <summary>
    /// Receives the M-NET frames a converter connection hands on for storage (MNConverterParam.MnetMNStorage).
    /// </summary>
    public interface IMnetMNStorage
    {
        void SetReceiveCommandData(MnetRecvCommandData recvData);
    }
}
