namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
    /// <summary>
    /// Receives the mail text a G50 connection hands on for storage (G50FamilyParam.MnetMailStorage).
    /// </summary>
    public interface IMnetMailStorage
    {
        void SetReceiveMailData(string recvMailData);
    }
}
