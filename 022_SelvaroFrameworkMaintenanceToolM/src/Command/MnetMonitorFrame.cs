/*
 * Pairs one request frame shown on the monitor with the response frames collected for it and its
 * acknowledgement state.
 */
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// Monitor画面のコマンド状態
    /// </summary>
    public class MnetMonitorFrame
    {
        public MnetCommandFrame Request { get; private set; }

        public List<MnetCommandFrame> Responses { get; set; }

        public AckState State { get; set; }

        public MnetMonitorFrame(MnetCommandFrame request) 
        {
            this.Request = request;
            this.Responses = new List<MnetCommandFrame>();
            // State is Error until a caller sets it.
            this.State = AckState.Error;
        }
    }
}
