using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// How the tool reaches a G50 controller (LAN, VPN, dial-up or mail), kept in OperateMode and
    /// handed on to G50FamilyParam. The checkout lacks this class; the members are those its callers
    /// set and read, with the types of the G50FamilyParam members they are copied to.
    /// </summary>
    public class G50Infomation
    {
        public G50ConnectMode G50Connect { get; set; }
        public string G50IPAddress { get; set; }
        public int PortNo { get; set; }
        public string VPNIPAddress { get; set; }
        public string DialupEntryName { get; set; }
        public string DialupUserName { get; set; }
        public string DialupPassword { get; set; }
        public string SmtpServer { get; set; }
        public string SmtpFromName { get; set; }
        public string SmtpFromAddress { get; set; }
        public string SmtpToAddress { get; set; }
        public string PopServer { get; set; }
        public string PopUser { get; set; }
        public string PopPassword { get; set; }
        public int IntervalSec { get; set; }
        public bool IsNLC { get; set; }
        public bool IsNoXmlMnet { get; set; }
    }
}
