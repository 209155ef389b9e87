namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http {
    /// <summary>
    /// The delegate that handles the HTTP file list response event.
    /// </summary>
    /// <param name="sender">The HTTP client containing the event.</param>
    /// <param name="e">The instance containing the event data.</param>
    public delegate void ReceiveHttpFileListEventHandler(object sender, ReceiveHttpFileListEventArgs e);
}
