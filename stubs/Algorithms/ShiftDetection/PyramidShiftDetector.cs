// Stands in for the maker's shift detection (Rendario.Stitching.Algorithms.ShiftDetection), which
// no registry serves.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rendario.Imaging;

namespace Rendario.Stitching.Algorithms.ShiftDetection
{
    /// <summary>
    /// Searches the shift by normalized cross-correlation on a pyramid of both areas: fully at the
    /// coarsest level, then refined by one pixel each way at every finer level.
    /// </summary>
    public class PyramidShiftDetector : ShiftDetector
    {
        /// <summary>
        /// Areas are halved while their short side is at least this long.
        /// </summary>
        private const int CoarsestShortSide = 32;

        public enum SearchSpecifier
        {
            /// <summary>
            /// Every shift that leaves at least a quarter of the area overlapping.
            /// </summary>
            Full,
            /// <summary>
            /// The shifts inside SearchRange.
            /// </summary>
            RangeSpecified
        }

        public SearchSpecifier SearchMode { get; set; }

        /// <summary>
        /// The shifts searched with RangeSpecified, in pixels of the coarsest level.
        /// </summary>
        public Rectangle SearchRange { get; set; }

        public override Point DetectShift(RawImage first, RawImage second, out double? score)
        {
            var firstLevels = new List<double[,]> { ToArray(first) };
            var secondLevels = new List<double[,]> { ToArray(second) };
            while (Math.Min(firstLevels[^1].GetLength(0), firstLevels[^1].GetLength(1)) >= CoarsestShortSide)
            {
                firstLevels.Add(Halve(firstLevels[^1]));
                secondLevels.Add(Halve(secondLevels[^1]));
            }

            var coarsest = firstLevels[^1];
            var height = coarsest.GetLength(0);
            var width = coarsest.GetLength(1);
            var shifts = Enumerable.Range(1 - height, 2 * height - 1)
                .SelectMany(y => Enumerable.Range(1 - width, 2 * width - 1).Select(x => new Point(x, y)))
                .Where(s => SearchMode == SearchSpecifier.RangeSpecified ? SearchRange.Contains(s) : SharedFraction(coarsest, s.X, s.Y) >= 0.25);
            var shift = BestShift(coarsest, secondLevels[^1], shifts);

            for (int level = firstLevels.Count - 2; level >= 0; level--)
            {
                var doubled = new Point(2 * shift.X, 2 * shift.Y);
                var refinements = Enumerable.Range(-1, 3).SelectMany(y => Enumerable.Range(-1, 3).Select(x => new Point(doubled.X + x, doubled.Y + y)));
                shift = BestShift(firstLevels[level], secondLevels[level], refinements);
            }

            score = null;
            return shift;
        }

        private static Point BestShift(double[,] first, double[,] second, IEnumerable<Point> shifts)
        {
            var best = Point.Empty;
            var bestCorrelation = double.NegativeInfinity;
            foreach (var shift in shifts)
            {
                var correlation = Correlate(first, second, shift.X, shift.Y);
                if (correlation > bestCorrelation)
                {
                    bestCorrelation = correlation;
                    best = shift;
                }
            }
            return best;
        }

        /// <summary>
        /// Half the size, each value the mean of a 2 x 2 block.
        /// </summary>
        private static double[,] Halve(double[,] values)
        {
            var halved = new double[values.GetLength(0) / 2, values.GetLength(1) / 2];
            for (int y = 0; y < halved.GetLength(0); y++)
            {
                for (int x = 0; x < halved.GetLength(1); x++)
                {
                    halved[y, x] = (values[2 * y, 2 * x] + values[2 * y, 2 * x + 1] + values[2 * y + 1, 2 * x] + values[2 * y + 1, 2 * x + 1]) / 4;
                }
            }
            return halved;
        }
    }
}
