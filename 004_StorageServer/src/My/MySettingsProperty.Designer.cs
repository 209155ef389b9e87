using StorageServer.My;

namespace StorageServer.My
{
    [global::Microsoft.VisualBasic.CompilerServices.StandardModule()]
    [global::Microsoft.VisualBasic.HideModuleName()]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sealed class MySettingsProperty
    {
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
        internal static global::StorageServer.My.MySettings Settings
        {
            get
            {
                return global::StorageServer.My.MySettings.Default;
            }
        }
    }
}
