/*
 * Adds a reverse lookup to Dictionary that finds a key from its value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common
{
    public static class BralefenCommonExMethods
    {
        /// <summary>
        /// ValueからRefを逆引きする.
        /// </summary>
        /// <typeparam name="T1">Refの型</typeparam>
        /// <typeparam name="T2">Valueの型</typeparam>
        /// <param name="dict"></param>
        /// <param name="value">Valueの値</param>
        /// <returns></returns>
        public static T1 ReverseLookup<T1, T2>(this Dictionary<T1, T2> dict, T2 value)
        {
            // Scans pairs in enumeration order and returns the first match; with no match it
            // returns default(T1), such as null or 0.
            return dict.FirstOrDefault(pair => pair.Value.Equals(value)).Key;
        }
    }
}
