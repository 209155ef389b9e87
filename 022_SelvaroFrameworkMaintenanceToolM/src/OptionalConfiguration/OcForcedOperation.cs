/*
 * Sends three kinds of request to the unit at a given address through the shared
 * MainteToolNetLibrary: a monitor that reports a unit number, a forced-rotation setting and an
 * initialize-mode setting. Each method builds one request with MnetCommandsGenerator, sends it
 * with a single MonManager.Polling call and returns what MnetCommandsAnalyzer makes of the reply.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration
{
    public class OcForcedOperation
    {
        #region v

        private MainteToolNetLibrary MTNetPack { get; set; }

        #endregion

        #region pubN\bh
        /// <summary>
        /// RXgN^
        /// </summary>
        public OcForcedOperation(MainteToolNetLibrary mtNetPack)
        {
            MTNetPack = mtNetPack;
        }

        /// <summary>
        /// Bit flags: Completed is 0, meaning no failure bits set, and failure bits combine, e.g.
        /// ForcedRotationNoResponse | InitializeModeNotSupported is 0x14, so test single bits with
        /// a mask or HasFlag.
        /// </summary>
        [Flags]
        public enum EOcForcedOperationSendErrorResponse
        {
            Completed = 0x0000,

            ForcedRotationNotCompleted  = 0x0001,

            ForcedRotationNotSupported  = 0x0002,

            ForcedRotationNoResponse    = 0x0004,

            InitializeModeNotCompleted  = 0x0008,

            InitializeModeNotSupported  = 0x0010,

            InitializeModeNoResponse    = 0x0020
        }
        #endregion

        #region pubNbh
        /// <param name="address"></param>
        /// <param name="unitNumber"></param>
        /// <returns></returns>
        public bool SendMonitor(int address, out int unitNumber)
        {
            // ő‘ŽčR}hđĚŹ€b‚·
            string sendCommand = MnetCommandsGenerator.OperationStatusOCMonReq(address).RequestCommand;
            // R}hđ‘M‚·
            string rcvCommand = this.MTNetPack.MonManager.Polling(sendCommand, address);
            // ő‘ŽčR}hđđ‚·
            MnetCommandAnalyzerResult result = MnetCommandsAnalyzer.OCMonReqRes(rcvCommand, out unitNumber);
            // True only when the reply parses OK; unitNumber is whatever the analyzer wrote, so it
            // is meaningful only after true.
            if (result == MnetCommandAnalyzerResult.OK)
            {
                return true;
            }

            return false;
        }

        public EOcForcedOperationSendErrorResponse SendForcedRotationSetting(int address, int unitNumber)
        {
            // ő‘ŽčR}hđĚŹ€b‚·
            string sendCommand = MnetCommandsGenerator.SetForcedRotation(address, unitNumber).RequestCommand;
            // R}hđ‘M‚·
            string rcvCommand = this.MTNetPack.MonManager.Polling(sendCommand, address);
            // ő‘ŽčR}hđđ‚·
            EOcForcedOperationSendErrorResponse ret
                = MnetCommandsAnalyzer.ForcedRotationSetRes(rcvCommand);

            // The analyzer's flag value is returned unchanged; a result equal to Completed has no
            // failure bits.
            return ret;
        }


        public EOcForcedOperationSendErrorResponse SendInitailizeModeSetting(int address)
        {
            // ő‘ŽčR}hđĚŹ€b‚·
            string sendCommand = MnetCommandsGenerator.SetInitailizeMode(address).RequestCommand;

            // R}hđ‘M‚·
            string rcvCommand = this.MTNetPack.MonManager.Polling(sendCommand, address);

            // ő‘ŽčR}hđđ‚·
            EOcForcedOperationSendErrorResponse ret
                = MnetCommandsAnalyzer.InitailizeModeSetRes(rcvCommand);

            // Unlike SendForcedRotationSetting, the request carries only the address and no unit
            // number; the analyzer's flags are returned unchanged.
            return ret;
        }
        #endregion
    }
}
