using System;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary> MNConverterǂ </summary>
    /// <param name = "sender">MIڃCxg</param>
    /// <param name = "e">ʒl</param>
    public delegate void MNConverterResetHandler(object sender, EventArgs e);
}
