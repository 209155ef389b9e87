/*
 * Abstract factory whose subclasses supply an IMnetMail instance.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
    public abstract class MnetMailFactory
    {
        public abstract IMnetMail CreateMnetMail();
    }
}
