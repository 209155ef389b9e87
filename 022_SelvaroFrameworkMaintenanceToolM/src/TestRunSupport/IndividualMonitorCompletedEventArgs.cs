/*
 * Event arguments that carry one UnitAttribute through a settable property.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestRunSupport
{
    public class IndividualMonitorCompletedEventArgs : EventArgs
    {
        public UnitAttribute UnitAttr { get; set; }
    }
}
