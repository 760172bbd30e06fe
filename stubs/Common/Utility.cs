// Stands in for the maker's stitching utilities (Rendario.Stitching.Utility), which no registry
// serves.
using System;
using System.Diagnostics;
using System.Drawing;

namespace Rendario.Stitching.Utility
{
    public static class SimpleProfiler
    {
        /// <summary>
        /// Starts timing; disposing the result writes the label and the elapsed time to the
        /// output.
        /// </summary>
        public static IDisposable ProfileThis(string label)
        {
            return new Profile(label);
        }

        private class Profile : IDisposable
        {
            private readonly string label;
            private readonly Stopwatch stopwatch = Stopwatch.StartNew();

            public Profile(string label)
            {
                this.label = label;
            }

            public void Dispose()
            {
                Console.WriteLine(label + " " + stopwatch.ElapsedMilliseconds + " ms");
            }
        }
    }

    public static class PointMath
    {
        public static Point Subtract(Point a, Point b)
        {
            return new Point(a.X - b.X, a.Y - b.Y);
        }
    }
}
