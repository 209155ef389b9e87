namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Messages of the diagnoses and monitor texts, looked up by key. The checkout lacks their text
    /// (no resource behind the keys): each key holds its own name, as the other missing texts do.
    /// </summary>
    public sealed class MessageManager
    {
        public static MessageManager Instance { get; } = new MessageManager();

        public MessageResource Resource { get; } = new MessageResource();

        private MessageManager()
        {
        }

        public string this[string key]
        {
            get { return key; }
        }

        public sealed class MessageResource
        {
            public MessageStrings strings { get; } = new MessageStrings();
        }

        public sealed class MessageStrings
        {
            public string str_Frame_tei { get { return nameof(str_Frame_tei); } }
        }
    }
}
