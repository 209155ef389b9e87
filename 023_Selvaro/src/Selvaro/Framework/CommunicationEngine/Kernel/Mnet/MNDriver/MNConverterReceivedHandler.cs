namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary>
    /// MNConverterReceivedԂn
    /// </summary>
    /// <param name="sender">MIڃCxg</param>
    /// <param name="e">f[^</param>
    public delegate void MNConverterReceivedHandler(object sender, MNConverterReceivedArgs e);
}
