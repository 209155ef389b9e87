/*
 * Maps code strings found in command responses to drive state, drive mode and control mode enum
 * values. Each table lists, per enum value, the strings that mean it; callers look a string up
 * with ToValue, or test it first with ContainKey so ToValue does not throw.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// コマンド応答値とEnumの変換クラス
    /// </summary>
    public static class CommandValueConverter
    {
        /// <summary>
        /// Public writable static fields built once in the static constructor; replacing or editing
        /// one changes lookups for every caller.
        /// </summary>
        public static Table<eDriveState> DriveStateConvTable;
        public static Table<eDriveMode> DriveModeConvTable;
        public static Table<eControlMode> ControlModeConvTable;

        /// <summary>
        /// 静的コンストラクタ
        /// </summary>
        static CommandValueConverter()
        {
            DriveStateConvTable = new Table<eDriveState>()
            {
                { new[] { tv.cxm(), tv.cxn() }, eDriveState.Off },
                { new[] { tv.cxo(), tv.cxp() }, eDriveState.On },
                { new[] { tv.cxq(), tv.cxr() }, eDriveState.TestRun },
                { new[] { tv.cxs(), tv.cxt() }, eDriveState.ForceOn },
                { new[] { tv.cxu(), tv.cxv() }, eDriveState.ForceOff },
            };

            DriveModeConvTable = new Table<eDriveMode>()
            {
                { new[] { tv.cxw(), tv.cxx() }, eDriveMode.Fan },
                { new[] { tv.cxy(), tv.cxz() }, eDriveMode.Heat },
                { new[] { tv.cya(), tv.cyb() }, eDriveMode.Cool },
                { new[] { tv.cyc(), tv.cyd() }, eDriveMode.Dry },
                { new[] { tv.cye(), tv.cyf() }, eDriveMode.Vent },
                { new[] { tv.cyg(), tv.cyh() }, eDriveMode.Auto },
                { new[] { tv.cyi(), tv.cyj() }, eDriveMode.AutoCool },
                { new[] { tv.cyk(), tv.cyl() }, eDriveMode.AutoHeat },
            };

            // Time accepts three codes where the others accept two, and Oil_RL and Oil_RL2 share
            // the code from tv.cze().
            ControlModeConvTable = new Table<eControlMode>()
            {
                { new[] { tv.cym(), tv.cyn() }, eControlMode.Stop },
                { new[] { tv.cyo(), tv.cyp() }, eControlMode.ErrorStop },
                { new[] { tv.cyq(), tv.cyr(), tv.cys() }, eControlMode.Time },
                { new[] { tv.cyt(), tv.cyu() }, eControlMode.SigmaQj },
                { new[] { tv.cyv(), tv.cyw() }, eControlMode.Defrost },
                { new[] { tv.cyx(), tv.cyy() }, eControlMode.ThermoOff },
                { new[] { tv.cyz(), tv.cza() }, eControlMode.ThermoOn },
                { new[] { tv.czb(), tv.czc() }, eControlMode.Oil_RH },
                { new[] { tv.czd(), tv.cze() }, eControlMode.Oil_RL },
                { new[] { tv.czf(), tv.cze() }, eControlMode.Oil_RL2 },
                { new[] { tv.czg(), tv.czh() }, eControlMode.UnifOil },
                { new[] { tv.czi(), tv.czj() }, eControlMode.Initial },
                { new[] { tv.czk(), tv.czl() }, eControlMode.InitialOperation },
                { new[] { tv.czm(), tv.czn() }, eControlMode.RefRec },
                { new[] { tv.czo(), tv.czp() }, eControlMode.CRefRec },
                { new[] { tv.czq(), tv.czr() }, eControlMode.HRefRec },
                { new[] { tv.czs(), tv.czt() }, eControlMode.PipeCleaning },
                { new[] { tv.czu(), tv.czv() }, eControlMode.RefLeakDetec },
            };
        }

        /// <summary>
        /// レスポンスコマンド値とEnum値の互換表
        /// </summary>
        /// <typeparam name="T">Enum</typeparam>
        public class Table<T> : Dictionary<string[], T>
        {
            /// <summary>
            /// Dictionary lookups compare array keys by reference, so this scans every entry and
            /// checks whether its array holds the string; the first hit in enumeration order wins,
            /// which decides the shared Oil_RL/Oil_RL2 code. With no hit, First throws
            /// InvalidOperationException.
            /// </summary>
            public T ToValue(string str)
            {
                return this.First(i => i.Key.Contains(str)).Value;
            }
            /// <summary>
            /// Uses the same scan as ToValue, so true here means ToValue will not throw for that
            /// string.
            /// </summary>
            public bool ContainKey(string key)
            {
                return this.Any(i => i.Key.Contains(key));
            }
        }
    }
}
