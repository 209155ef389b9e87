/*
 * Keeps on/off state for sixteen SV entries and for each SVM kind, and converts between that state
 * and Mnet command text. FromResCommand builds a fresh instance and fills only the A/B/C flags of
 * each SV from bits of a response's OP bytes. ToSetCommand and ToResetCommand go the other way:
 * they pack the Enabled flags (and, for set, A/B/C) into a 13-byte block that
 * MnetCommandsGenerator.BcSvSet turns into a SessionInfo.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// BC/SV状態
    /// </summary>
    public class BcSvStates
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BcSvStates()
        {
            // Keys 1 to 16 each get their own SvState, numbered to match the key, disabled and
            // with A, B and C clear.
            SVStates = new Dictionary<int, SvState>();

            foreach (var i in Enumerable.Range(1, 16))
            {
                SVStates[i] = new SvState(i);
            }
            // Key 0 is an alias, not a seventeenth entry: it holds the same object as key 16, so
            // SVStates[0].A = true also makes SVStates[16].A true, while SVStates.Count is 17.
            SVStates[0] = SVStates[16];

            SVMStates = new Dictionary<SvmState.SvmKind, SvmState>();
            // One SvmState per SvmKind member, five in all.
            foreach (var kind in Enum.GetValues(typeof(SvmState.SvmKind)).OfType<SvmState.SvmKind>())
            {
                SVMStates[kind] = new SvmState(kind);
            }
        }

        /// <summary>
        /// 1-16のSV状態
        /// </summary>
        public IDictionary<int, SvState> SVStates { get; private set; }

        /// <summary>
        /// SVM状態
        /// </summary>
        public Dictionary<SvmState.SvmKind, SvmState> SVMStates { get; private set; }

        /// <summary>
        /// コマンド応答から変換
        /// </summary>
        /// <param name="rspCmd">応答</param>
        /// <returns></returns>
        public static BcSvStates FromResCommand(string rspCmd)
        {
            var cmd = new MnetCommand(rspCmd);
            // A new instance starts with every SV disabled and closed, and only A, B and C are
            // overwritten below, so Enabled and IsFix are always false in the result.
            var o = new BcSvStates();

            for (var i = 0; i <= 7; i++)
            {
                // OP bytes 2, 3 and 4 carry A, B and C for SV8 down to SV1: bit 0 goes to SV8 and
                // bit 7 to SV1.
                var no = 8 - i;
                o.SVStates[no].A = cmd.OP.GetBit(opNo: 2, bitNo: i) != 0;
                o.SVStates[no].B = cmd.OP.GetBit(opNo: 3, bitNo: i) != 0;
                o.SVStates[no].C = cmd.OP.GetBit(opNo: 4, bitNo: i) != 0;

                // OP bytes 6, 7 and 8 carry SV16 down to SV11. For i = 0 and 1 the number would be
                // 18 and 17, so the guard skips bits 0 and 1; i = 2 gives SV16 and i = 7 gives
                // SV11.
                no = 18 - i;
                if (no <= 16)
                {
                    o.SVStates[no].A = cmd.OP.GetBit(opNo: 6, bitNo: i) != 0;
                    o.SVStates[no].B = cmd.OP.GetBit(opNo: 7, bitNo: i) != 0;
                    o.SVStates[no].C = cmd.OP.GetBit(opNo: 8, bitNo: i) != 0;
                }
            }

            // SV9 and SV10 get no bits in the loop; they come from OP byte 5, bits 2 to 4 for SV10
            // as C, B, A and bits 5 to 7 for SV9 as C, B, A. Bits 0 and 1 of byte 5 are not read.
            o.SVStates[10].C = cmd.OP.GetBit(opNo: 5, bitNo: 2) != 0;
            o.SVStates[10].B = cmd.OP.GetBit(opNo: 5, bitNo: 3) != 0;
            o.SVStates[10].A = cmd.OP.GetBit(opNo: 5, bitNo: 4) != 0;
            o.SVStates[9].C = cmd.OP.GetBit(opNo: 5, bitNo: 5) != 0;
            o.SVStates[9].B = cmd.OP.GetBit(opNo: 5, bitNo: 6) != 0;
            o.SVStates[9].A = cmd.OP.GetBit(opNo: 5, bitNo: 7) != 0;
            return o;
        }

        /// <summary>
        /// Conver to BC/SV set command
        /// </summary>
        /// <param name="address">address</param>
        /// <returns>BC/SV set command</returns>
        public SessionInfo ToSetCommand(int address)
        {
            // Index 0 is never filled and is dropped by Skip(1), so bytes 1 to 13 form the
            // payload; bytes 1 to 3 are a fixed lead-in whose third byte is 0x01 here and 0x80 for
            // the reset command.
            var data = new byte[14];
            data[1] = (byte)0x00;
            data[2] = (byte)0x05;
            data[3] = (byte)0x01;

            // Each byte holds one flag for eight SVs, with bit i set through va only when the flag
            // is true. The first byte of a pair covers SV9 to SV16 and the second SV1 to SV8,
            // lowest number at bit 0: only SV3 enabled gives data[5] = 1 << 2 = 0x04.
            // FromResCommand reads its bytes with SV8 at bit 0 instead.
            for (var i = 0; i <= 7; i++) { data[4] |= va(this.SVStates[i + 9].Enabled, i); }
            for (var i = 0; i <= 7; i++) { data[5] |= va(this.SVStates[i + 1].Enabled, i); }
            data[6] = (byte)0x00;
            // Bytes 7 to 12 repeat the same high-group then low-group layout for A, B and C in
            // turn; bytes 6 and 13 stay zero.
            for (var i = 0; i <= 7; i++) { data[7] |= va(this.SVStates[i + 9].A, i); }
            for (var i = 0; i <= 7; i++) { data[8] |= va(this.SVStates[i + 1].A, i); }
            for (var i = 0; i <= 7; i++) { data[9] |= va(this.SVStates[i + 9].B, i); }
            for (var i = 0; i <= 7; i++) { data[10] |= va(this.SVStates[i + 1].B, i); }
            for (var i = 0; i <= 7; i++) { data[11] |= va(this.SVStates[i + 9].C, i); }
            for (var i = 0; i <= 7; i++) { data[12] |= va(this.SVStates[i + 1].C, i); }
            data[13] = (byte)0x00;

            // Each of the 13 bytes is rendered by ToString with the format from tv.csp() and the
            // pieces are joined with no separator; BcSvSet combines this text with the address.
            var command = string.Join("", data.Skip(1).Select(i => i.ToString(tv.csp())).ToArray());
            return MnetCommandsGenerator.BcSvSet(address, command);
        }

        /// <summary>
        /// Convert reset command
        /// </summary>
        /// <param name="address">address</param>
        /// <returns>Reset command</returns>
        public SessionInfo ToResetCommand(int address)
        {
            // Same layout as the set command, but only the lead-in and the two Enabled bytes are
            // filled; bytes 6 to 13 stay zero, so no A, B or C flags are sent.
            var data = new byte[14];
            data[1] = (byte)0x00;
            data[2] = (byte)0x05;
            data[3] = (byte)0x80;

            for (var i = 0; i <= 7; i++) { data[4] |= va(this.SVStates[i + 9].Enabled, i); }
            for (var i = 0; i <= 7; i++) { data[5] |= va(this.SVStates[i + 1].Enabled, i); }

            var command = string.Join("", data.Skip(1).Select(i => i.ToString(tv.csp())).ToArray());
            return MnetCommandsGenerator.BcSvSet(address, command);
        }

        /// <summary>
        /// 8 -> 1<<8, 3 -> 1<<3
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private byte va(bool a, int b) => (byte)((a ? 1 : 0) << b);

        /// <summary>
        /// SV状態
        /// </summary>
        public class SvState
        {
            /// <summary>
            /// SV No (Read Only)
            /// </summary>
            public int SVNo { get; private set; }

            /// <summary>
            /// A
            /// </summary>
            public bool A { get; set; }

            /// <summary>
            /// B
            /// </summary>
            public bool B { get; set; }

            /// <summary>
            /// C
            /// </summary>
            public bool C { get; set; }

            /// <summary>
            /// Enabled
            /// </summary>
            public bool Enabled { get; set; }

            /// <summary>
            /// IsFix
            /// </summary>
            public bool IsFix { get; set; }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="no"></param>
            public SvState(int no)
            {
                this.SVNo = no;
                this.Enabled = false;

                // Every SV begins closed, the all-clear state; IsFix stays false.
                this.SetCloseState();
            }

            /// <summary>
            /// Cool状態にする
            /// </summary>
            public void SetCoolState()
            {
                // Cool means A and C set with B clear; heat differs only in A being clear.
                this.A = true;
                this.B = false;
                this.C = true;
            }

            /// <summary>
            /// Heat状態にする
            /// </summary>
            public void SetHeatState()
            {
                this.A = false;
                this.B = false;
                this.C = true;
            }

            /// <summary>
            /// Close状態にする
            /// </summary>
            public void SetCloseState()
            {
                this.A = false;
                this.B = false;
                this.C = false;
            }
        }

        /// <summary>
        /// SVM状態
        /// </summary>
        public class SvmState
        {
            /// <summary>
            /// SVM Kind
            /// </summary>
            public enum SvmKind
            {
                /// <summary>SVM 1</summary>
                _1 = 0,
                /// <summary>SVM 1b</summary>
                _1b,
                /// <summary>SVM 2</summary>
                _2,
                /// <summary>SVM 2b</summary>
                _2b,
                /// <summary>SVM 2/1S4A</summary>
                _21S4A,
            };

            /// <summary>
            /// SVM Kind
            /// </summary>
            public SvmKind Kind { get; set; }

            /// <summary>
            /// ON/OFF
            /// </summary>
            public bool Value { get; set; }

            /// <summary>
            /// Enabled
            /// </summary>
            public bool Enabled { get; set; }

            /// <summary>
            /// IsFix
            /// </summary>
            public bool IsFix { get; set; }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="kind">kind</param>
            public SvmState(SvmKind kind)
            {
                // Only Kind is set; Value, Enabled and IsFix start false.
                this.Kind = kind;
            }
        }
    }
}
