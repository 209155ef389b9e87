namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC.AHCStatusMonitor
{
    /// <summary>
    /// アナログ出力値 (one output of the AHC analog output status reply)
    /// </summary>
    public class AHCOutputAnalogStatusValueModel
    {
        public int Value { get; private set; }

        public AHCOutputAnalogStatusValueModel(int value)
        {
            this.Value = value;
        }
    }
}
