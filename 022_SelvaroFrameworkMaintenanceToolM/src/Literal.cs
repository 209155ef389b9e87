// The hyphen and the number prefix that MNetInterlockOperationModel writes and parses with.
// The checkout lacks this class; the twin InterlockOperationModel reads the same texts from hidden
// tv accessors, so they are declared here without text (null: the prefix then adds nothing).
namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    public static class Literal
    {
        public static readonly string Hyphen;
        public static readonly string Decimal;
    }
}
