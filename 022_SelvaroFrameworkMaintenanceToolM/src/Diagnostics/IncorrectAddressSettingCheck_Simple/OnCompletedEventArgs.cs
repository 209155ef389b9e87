/*
 * Carries an IascStatusInfo to completion event handlers; the constructor stores the given status
 * without a null check, so Status may be null.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IncorrectAddressSettingCheck_Simple
{
    public class OnCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// 引数つきコンストラクタ
        /// </summary>
        public OnCompletedEventArgs(IascStatusInfo status)
        {
            this.Status = status;
        }

        public IascStatusInfo Status { get; set; }
    }
}
