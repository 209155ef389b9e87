/*
 * Holds a pipe point's coordinates and radius; Point returns a new Point built from X and Y on
 * each read.
 */
using System.Windows;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    public class PipePoint
    {
        /// <summary>
        /// Mutable; the Point-only constructor reads it when called, so a change affects only
        /// points created afterwards.
        /// </summary>
        public static double R_default = 7.5;
        public PipePoint() { }
        public PipePoint(double x, double y, double r)
        {
            X = x;
            Y = y;
            Radius = r;
        }
        public PipePoint(Point p, double r) : this(p.X, p.Y, r) { }
        public PipePoint(Point p) : this(p, R_default) { }
        public double X { get; set; }
        public double Y { get; set; }
        public double Radius { get; set; }
        public Point Point => new Point(X, Y);
    }
}
