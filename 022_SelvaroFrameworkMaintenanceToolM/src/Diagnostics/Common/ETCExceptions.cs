/*
 * Exception types for user cancellation, a communication error at a unit address, a single-unit
 * setting on a unit that needs multi-system grouping, and a failed drive data save.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.Common
{
    /// <summary>
    /// ユーザーキャンセル例外
    /// </summary>
    public class UserCancelException : Exception
    {
        /// <summary>
        /// Thrown by AbsProcessBase.checkAbortion once the cancel flag is set.
        /// </summary>
        public UserCancelException()
            : base()
        {
        }
    }

    /// <summary>
    /// 通信エラー発生例外
    /// </summary>
    public class CommErrorException : Exception
    {
        /// <summary>
        /// Unit address the error refers to; only the constructor sets it.
        /// </summary>
        public int Address { get; private set; }
        public CommErrorException(int address)
            : base()
        {
            Address = address;
        }
    }

    /// <summary>
    /// マルチシステムグルーピングすべきユニットで単独設定が行われた際の例外
    /// </summary>
    public class MultiSystemGroupingAllUnitException : Exception
    {
        public MultiSystemGroupingAllUnitException()
            : base()
        { }
    }

    /// <summary>
    /// 駆動データ保存失敗例外
    /// </summary>
    public class DriveDataSaveFailureException : Exception
    {
        public DriveDataSaveFailureException()
            : base()
        { }
    }

}
