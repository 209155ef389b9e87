/*
 * Mail region flag; Foreign skips encoded-word and attachment-name encoding in XmlSmtp.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.G50Mail
{
    public enum AreaType
    {
        None = -1,
        Domestic = 0,
        Foreign = 1,
        MaxCnt
    }
}
