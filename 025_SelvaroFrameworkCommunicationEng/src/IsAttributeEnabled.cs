/*
 * Delegate taking an enum value; XmlBase calls it to ask whether an attribute is enabled.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
	public delegate bool IsAttributeEnabled(System.Enum i);
}
