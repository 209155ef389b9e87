namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary>
    /// CommPortReceivedԂn
    /// </summary>
    /// <param name="sender">MIڃCxg</param>
    /// <param name="e">f[^</param>
    public delegate void CommPortReceivedHandler(object sender, CommPortReceivedArgs e);
}
