// Declared nowhere in the checkout; the CD/CE/CG/CH unit classes and AHCMonitor take labels from it. The label
// texts are not in the checkout: HYPHEN is the hyphen its name says; as with
// Properties/Resources, every other label is its own key name.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class MessageLibrary
    {
        public enum MessageKey
        {
            HYPHEN,
            CABINET_STRING,
            CHYUNIT_BIWA_INITIAL_STRING,
            CHYUNIT_CHILLERLONASI_STRING,
            CHYUNIT_YOTEI_STRING,
            // AHCMonitor's labels for no attribute, an unused and an unknown function code.
            AttributeNone,
            CONST_NOT_USE,
            CONST_NOT_FOUND,
        }

        public static string GetLabel(MessageKey key) => key == MessageKey.HYPHEN ? "-" : key.ToString();
    }
}
