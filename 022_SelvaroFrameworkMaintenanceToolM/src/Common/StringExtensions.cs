/*
 * Converts a hex string to bytes, two digits per byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common
{
    public static class StringExtensions
    {
        public static byte[] To16Bytes(this string val)
        {
            var result = new List<byte>();
            for (int i = 0; i < val.Length / 2; i++)
            {
                // "0AFF" gives 0x0A, 0xFF; an odd last digit is ignored and non-hex text throws
                // FormatException.
                result.Add(Convert.ToByte(val.Substring(i * 2, 2), 16));
            }
            return result.ToArray();
        }

    }
}
