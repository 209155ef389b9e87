/*
 * Holds the startup flags that every edition's function objects read. IsDevelop and IsNLC come
 * from the command line, where each argument is upper-cased and compared as a whole string with
 * tv.exv() and tv.exw(). The factory may later force IsNLC on and set BrinobexFuncMode, which
 * otherwise stays 0.
 */
using System;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition.FunctionBehavior
{
    public class ActivateOptions
    {
        public bool IsDevelop { get; private set; }

        public bool IsNLC { get; private set; }

        public int BrinobexFuncMode { get; private set; }

        public ActivateOptions(string[] cmdLineArgs)
        {
            // A null argument array throws here. The first element from
            // Environment.GetCommandLineArgs is the program path, which takes part in the
            // comparison like any other argument.
            var opts = cmdLineArgs.Select(x => x.ToUpper()).ToArray();
            
            this.IsDevelop = opts.Contains(Selvaro.Framework.CommunicationEngine.Mnet.tv.exv());
            this.IsNLC = opts.Contains(Selvaro.Framework.CommunicationEngine.Mnet.tv.exw());
        }

        public void SetIsNLC(bool isNLC)
        {
            this.IsNLC = isNLC;
        }

        public void SetBrinobexFuncMode(int funcMode)
        {
            this.BrinobexFuncMode = funcMode;
        }
    }
}
