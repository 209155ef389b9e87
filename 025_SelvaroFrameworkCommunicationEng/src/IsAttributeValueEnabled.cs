/*
 * Delegate taking an enum value and an XmlValue passed by reference, so the callee can change the
 * value.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
	public delegate bool IsAttributeValueEnabled(System.Enum i, ref XmlValue value);
}
