/*
 * Exception that carries only a message and adds nothing to Exception itself.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class PreErrorException : Exception
    {
        public PreErrorException(string message)
            : base(message)
        { }
    }
}
