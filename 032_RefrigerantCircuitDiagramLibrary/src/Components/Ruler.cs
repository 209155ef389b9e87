/*
 * Snaps points to a square grid and angles to fixed steps, using the coarse step (7.5 units, 45
 * degrees) when Util.IsRulerUsed is true and the fine step (0.5 units, 1 degree) otherwise.
 */
using System;
using System.Windows;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    public static class Ruler
    {
        public const double MIN = 0.5;
        public const double RUELR = 7.5;
        public const double ANGLERULER = 45;

        public static Point RulePointIfNeeded(Point pt)
        {
            if (Util.IsRulerUsed())
            {
                return rulePoint(pt, RUELR);
            }
            else
            {
                return rulePoint(pt, MIN);
            }
        }

        public static Point rulePoint(Point pt, double ruler)
        {
            var mod_x = pt.X % ruler;
            var mod_y = pt.Y % ruler;

            // Each coordinate is rounded to the nearest multiple of ruler, with ties going down;
            // e.g. ruler 7.5: X 10 gives mod 2.5 and d 5, so 7.5, while X 12 gives mod 4.5 and d
            // 3, so 15.
            var d_x = ruler - mod_x;
            var d_y = ruler - mod_y;

            double x = pt.X - mod_x;
            double y = pt.Y - mod_y;
            if (Math.Abs(mod_x) > Math.Abs(d_x))
                x = pt.X + d_x;
            if (Math.Abs(mod_y) > Math.Abs(d_y))
                y = pt.Y + d_y;

            return new Point(x, y);
        }

        public static double RuleAngle(double angle)
        {
            if (Util.IsRulerUsed())
            {
                return r_angleraw(angle, ANGLERULER);
            }
            else
            {
                return r_angleraw(angle, 1);
            }
        }

        private static double r_angleraw(double a, double b)
        {
            // Shifting by 180 makes angles from -180 upward non-negative before %; e.g. a 30, b
            // 45: 210, m1 30, m2 15, rounds up to 225, returns 45; ties round up.
            double result = a + 180;
            double m1 = result % b; // modulo
            double m2 = b - m1;        // diff

            if (Math.Abs(m1) < Math.Abs(m2))
            {
                result = result - m1;
            }
            else
            {
                result = result + m2;
            }
            result = result - 180;
            return result;
        }
    }
}
