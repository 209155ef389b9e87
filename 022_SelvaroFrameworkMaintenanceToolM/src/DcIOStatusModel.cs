/*
 * Plain data holders for DC unit status: a container of three lists, plus per-channel models for
 * output run state, input run and abnormal state, and output and input operation times. The string
 * methods turn each enum into a localized resource text for display. None and any value outside
 * the declared members both give an empty string, so a blank cell means no state was reported.
 */
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Dc出入力ステータスデータ保持クラス
    /// </summary>
    public class DcIOStatusModel
    {
        public List<DcOperationOutputStatusModel> OutputStatus = new List<DcOperationOutputStatusModel>();
        public List<DcOperationInputStatusModel> InputStatus = new List<DcOperationInputStatusModel>();
        public List<DcOperationTimeModel> OperationTime = new List<DcOperationTimeModel>();

    }

    public class DcOperationOutputStatusModel
    {
        public enum OutputStatus { None, Stop, Run };
        public OutputStatus State;

        /// <summary>
        /// Stop and Run share the IOStatus_Stop and IOStatus_Run resources with the input model, so
        /// output and input columns show the same wording.
        /// </summary>
        public string OutputStateToString()
        {
            switch (State)
            {
                case OutputStatus.None:
                    return "";
                case OutputStatus.Stop:
                    return Properties.Resources.IOStatus_Stop;
                case OutputStatus.Run:
                    return Properties.Resources.IOStatus_Run;
                default:
                    return "";
            }
        }

    }

    public class DcOperationInputStatusModel
    {
        public enum InputStatus { None, Stop, Run};
        public InputStatus InputState;

        public enum AbnormalStatus { None, Normal, Abnormal };
        public AbnormalStatus AbnormalState;

        public string IntputStateToString()
        {
            switch (InputState)
            {
                case InputStatus.None:
                    return "";
                case InputStatus.Stop:
                    return Properties.Resources.IOStatus_Stop;
                case InputStatus.Run:
                    return Properties.Resources.IOStatus_Run;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Normal and Abnormal map to their own IOStatus_Normal and IOStatus_Abnormal resources,
        /// separate from the run-state texts.
        /// </summary>
        public string AbnormalStateToString()
        {
            switch (AbnormalState)
            {
                case AbnormalStatus.None:
                    return "";
                case AbnormalStatus.Normal:
                    return Properties.Resources.IOStatus_Normal;
                case AbnormalStatus.Abnormal:
                    return Properties.Resources.IOStatus_Abnormal;
                default:
                    return "";
            }
        }
    }

    public class DcOperationTimeModel
    {
        /// <summary>
        /// TimeCategory is not stored in the model; DcInputOutputStatusMonitor passes it to the
        /// request generator to choose which of the two int fields a poll fills.
        /// </summary>
        public enum TimeCategory { OutputTime, InputTime }
        public int OutputTime;
        public int InputTime;
    }
}
