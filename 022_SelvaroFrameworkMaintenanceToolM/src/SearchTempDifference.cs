using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Converts temperatures between Celsius and Fahrenheit using a fixed convert table.
    /// </summary>
    public static class SearchTempDifference
    {
        /// <summary>
        /// Converts the Celsius degree temp to Fahrenheit degree temp. Uses the largest table entry whose Celsius temp does not exceed the given value.
        /// </summary>
        /// <param name="c">Celcius degree temp.</param>
        /// <returns>Fahrenheit degree temp result.</returns>
        public static double ConvertCtoF(double c)
        {
            // The table is held in descending Celsius order, so Find returns the largest entry not
            // above c. For c = 7.9 it returns the 7.5 entry, giving 14. Inputs above 35 always
            // give 63. For inputs below 0, or NaN, nothing matches, and Find returns a default
            // struct whose FTemp is 0.
            return ConvertTable.Find((a) => a.CTemp <= c).FTemp;
        }

        /// <summary>
        /// Converts the fahrenheit degree temp to Celcius degree temp. Uses the table entries whose Fahrenheit temp is nearest to the given value.
        /// </summary>
        /// <param name="f">Farenheit degree temp.</param>
        /// <returns>Celcius degree temp result.</returns>
        public static double ConvertFtoC(double f)
        {
            // The table is never empty, so Min always has a value. The Where below repeats this
            // exact expression, so the == comparison on doubles matches the minimum entries
            // exactly. If f is NaN, every distance is NaN, no entry matches, and the Min in the
            // fallback branch throws InvalidOperationException.
            double min = ConvertTable.Min(a => Math.Abs(a.FTemp - f));

            // Collect all entries with the nearest Fahrenheit temp.
            var wr = ConvertTable.Where(a => Math.Abs(a.FTemp - f) == min).ToArray();

            // Prefer entries whose Celsius temp is a whole degree.
            var wr2 = wr.Where(a => Math.Floor(a.CTemp) == a.CTemp).ToArray();
            // Several Celsius entries can share one Fahrenheit value or tie on distance. For f =
            // 5, the 2.5 and 3 entries both match exactly, and 3 is returned. For f = 4.5, the 2
            // and 2.5/3 entries are all 0.5 away, so whole degrees 2 and 3 remain and 2 is
            // returned.
            if (wr2.Any())
            {
                // Return the lowest whole-degree Celsius temp.
                return wr2.Min(a => a.CTemp);
            }
            else
            {
                // This branch is reached only when every nearest entry is a half degree. For
                // example, f = 1 gives 0.5.
                return wr.Min(a => a.CTemp);
            }
        }

        /// <summary>
        /// Celsius to Fahrenheit convert table list.
        /// </summary>
        private static List<typConvertTable> ConvertTable = new List<typConvertTable>(ConvertTableList());

        /// <summary>
        /// Lists the celsius to Fahrenheit convert table.
        /// </summary>
        /// <returns></returns>
        private static IEnumerable<typConvertTable> ConvertTableList()
        {
            // The descending order produced by Reverse is required by ConvertCtoF's use of Find.
            // ConvertFtoC does not depend on order because it uses Min. Entries are set through
            // initializers, so the constructor's argument order plays no part here.
            return new typConvertTable[]
            {
                new typConvertTable{ CTemp = 0	,FTemp = 0	},
                new typConvertTable{ CTemp = 0.5 , FTemp = 01	},
                new typConvertTable{ CTemp = 1	, FTemp = 2	},
                new typConvertTable{ CTemp = 1.5	, FTemp = 3	},
                new typConvertTable{ CTemp = 2	, FTemp = 4	},
                new typConvertTable{ CTemp = 2.5	, FTemp = 5	},
                new typConvertTable{ CTemp = 3	, FTemp = 5	},
                new typConvertTable{ CTemp = 3.5	, FTemp = 6	},
                new typConvertTable{ CTemp = 4	, FTemp = 7	},
                new typConvertTable{ CTemp = 4.5	, FTemp = 8	},
                new typConvertTable{ CTemp = 5	, FTemp = 9	},
                new typConvertTable{ CTemp = 5.5	, FTemp = 10	},
                new typConvertTable{ CTemp = 6	, FTemp = 11	},
                new typConvertTable{ CTemp = 6.5	, FTemp = 12	},
                new typConvertTable{ CTemp = 7	, FTemp = 13	},
                new typConvertTable{ CTemp = 7.5	, FTemp = 14	},
                new typConvertTable{ CTemp = 8	, FTemp = 14	},
                new typConvertTable{ CTemp = 8.5	, FTemp = 15	},
                new typConvertTable{ CTemp = 9	, FTemp = 16	},
                new typConvertTable{ CTemp = 9.5	, FTemp = 17	},
                new typConvertTable{ CTemp = 10	, FTemp = 18	},
                new typConvertTable{ CTemp = 10.5	, FTemp = 19	},
                new typConvertTable{ CTemp = 11	, FTemp = 20	},
                new typConvertTable{ CTemp = 11.5	, FTemp = 21	},
                new typConvertTable{ CTemp = 12	, FTemp = 22	},
                new typConvertTable{ CTemp = 12.5	, FTemp = 23	},
                new typConvertTable{ CTemp = 13	, FTemp = 23	},
                new typConvertTable{ CTemp = 13.5	, FTemp = 24	},
                new typConvertTable{ CTemp = 14	, FTemp = 25	},
                new typConvertTable{ CTemp = 14.5	, FTemp = 26	},
                new typConvertTable{ CTemp = 15	, FTemp = 27	},
                new typConvertTable{ CTemp = 15.5	, FTemp = 28	},
                new typConvertTable{ CTemp = 16	, FTemp = 29	},
                new typConvertTable{ CTemp = 16.5	, FTemp = 30	},
                new typConvertTable{ CTemp = 17	, FTemp = 31	},
                new typConvertTable{ CTemp = 17.5	, FTemp = 32	},
                new typConvertTable{ CTemp = 18	, FTemp = 32	},
                new typConvertTable{ CTemp = 18.5	, FTemp = 33	},
                new typConvertTable{ CTemp = 19	, FTemp = 34	},
                new typConvertTable{ CTemp = 19.5	, FTemp = 35	},
                new typConvertTable{ CTemp = 20	, FTemp = 36	},
                new typConvertTable{ CTemp = 20.5	, FTemp = 37	},
                new typConvertTable{ CTemp = 21	, FTemp = 38	},
                new typConvertTable{ CTemp = 21.5	, FTemp = 39	},
                new typConvertTable{ CTemp = 22	, FTemp = 40	},
                new typConvertTable{ CTemp = 22.5	, FTemp = 41	},
                new typConvertTable{ CTemp = 23	, FTemp = 41	},
                new typConvertTable{ CTemp = 23.5	, FTemp = 42	},
                new typConvertTable{ CTemp = 24	, FTemp = 43	},
                new typConvertTable{ CTemp = 24.5	, FTemp = 44	},
                new typConvertTable{ CTemp = 25	, FTemp = 45	},
                new typConvertTable{ CTemp = 25.5	, FTemp = 46	},
                new typConvertTable{ CTemp = 26	, FTemp = 47	},
                new typConvertTable{ CTemp = 26.5	, FTemp = 48	},
                new typConvertTable{ CTemp = 27	, FTemp = 49	},
                new typConvertTable{ CTemp = 27.5	, FTemp = 50	},
                new typConvertTable{ CTemp = 28	, FTemp = 50	},
                new typConvertTable{ CTemp = 28.5	, FTemp = 51	},
                new typConvertTable{ CTemp = 29	, FTemp = 52	},
                new typConvertTable{ CTemp = 29.5	, FTemp = 53	},
                new typConvertTable{ CTemp = 30	, FTemp = 54	},
                new typConvertTable{ CTemp = 30.5	, FTemp = 55	},
                new typConvertTable{ CTemp = 31	, FTemp = 56	},
                new typConvertTable{ CTemp = 31.5	, FTemp = 57	},
                new typConvertTable{ CTemp = 32	, FTemp = 58	},
                new typConvertTable{ CTemp = 32.5	, FTemp = 59	},
                new typConvertTable{ CTemp = 33	, FTemp = 59	},
                new typConvertTable{ CTemp = 33.5	, FTemp = 60	},
                new typConvertTable{ CTemp = 34	, FTemp = 61	},
                new typConvertTable{ CTemp = 34.5	, FTemp = 62	},
                new typConvertTable{ CTemp = 35	, FTemp = 63	},
            }.AsEnumerable().Reverse();
        }
    }

    /// <summary>
    /// Temperature convert table.
    /// </summary>
    public struct typConvertTable
    {
        /// <summary>
        /// Gets or sets the C temperature.
        /// </summary>
        public double CTemp { get; set; }

        /// <summary>
        /// Gets or sets the F temperature.
        /// </summary>
        public double FTemp { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="typConvertTable"/> struct.
        /// </summary>
        /// <param name="fTemp">The F temperature.</param>
        /// <param name="cTemp">The C temperature.</param>
        public typConvertTable(double fTemp, double cTemp) : this()
        {
            // The constructor takes Fahrenheit first and Celsius second, the reverse of the
            // property order. Callers must pass (fTemp, cTemp).
            this.CTemp = cTemp;
            this.FTemp = fTemp;
        }
    }
}
