/*
 * Carries an IascStatusInfo to progress event handlers.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IncorrectAddressSettingCheck_Simple
{
    /// <summary>
    /// 進捗状況通達用EventArgs
    /// </summary>
    public class OnProgressEventArgs : EventArgs
    {
        /// <summary>
        /// 引数つきコンストラクタ
        /// </summary>
        public OnProgressEventArgs(IascStatusInfo status) 
        {
            this.Status = status;
        }

        /// <summary>
        /// Has a public setter, so handlers can replace the value after construction; a null given
        /// to the constructor is kept as is.
        /// </summary>
        public IascStatusInfo Status { get; set; }
    }
}
