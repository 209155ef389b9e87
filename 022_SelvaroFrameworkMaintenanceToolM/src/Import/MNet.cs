namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// File terms of the import (text encoding, archive extensions as Path.GetExtension gives them
    /// upper-cased, search patterns). The checkout lacks this class; the values follow the member names.
    /// </summary>
    internal static class MNet
    {
        internal const string CMN_SJIS = "shift_jis";
        internal const string CMN_WILD_CARD = "*";
        internal const string CMN_EXT_MTPZ = ".MTPZ";
        internal const string CMN_EXT_MS4ZIP = ".MS4ZIP";
        internal const string CMN_EXT_RMBZIP = ".RMBZIP";
        internal const string CMN_EXT_IN_MS4ZIP = "*.ms4zip";
    }
}
