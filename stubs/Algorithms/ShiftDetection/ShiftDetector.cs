// Stands in for the maker's shift detection (Rendario.Stitching.Algorithms.ShiftDetection), which
// no registry serves.
using System;
using System.Drawing;
using Rendario.Imaging;

namespace Rendario.Stitching.Algorithms.ShiftDetection
{
    public enum ScoringMethod
    {
        /// <summary>
        /// The height of the correlation peak.
        /// </summary>
        Standard,
        /// <summary>
        /// The normalized cross-correlation of the pixels that both areas share.
        /// </summary>
        Improved
    }

    /// <summary>
    /// Finds the shift between two areas of one size: the shift s for which second(p) shows what
    /// first(p - s) shows.
    /// </summary>
    public abstract class ShiftDetector
    {
        public abstract Point DetectShift(RawImage first, RawImage second, out double? score);

        /// <summary>
        /// The pixels as [y, x].
        /// </summary>
        protected static double[,] ToArray(RawImage image)
        {
            var size = image.Descriptor.Size;
            var values = new double[size.Height, size.Width];
            for (int y = 0; y < size.Height; y++)
            {
                for (int x = 0; x < size.Width; x++)
                {
                    values[y, x] = image.Pixels[y * size.Width + x];
                }
            }
            return values;
        }

        /// <summary>
        /// The part of the area that both arrays share at the given shift, from 0 to 1.
        /// </summary>
        protected static double SharedFraction(double[,] first, int shiftX, int shiftY)
        {
            var height = first.GetLength(0);
            var width = first.GetLength(1);
            return Math.Max(0, width - Math.Abs(shiftX)) * (double)Math.Max(0, height - Math.Abs(shiftY)) / (width * height);
        }

        /// <summary>
        /// The normalized cross-correlation of the pixels that both arrays share when the second
        /// is shifted by (shiftX, shiftY) against the first; 0 where they share none or either is
        /// flat.
        /// </summary>
        protected static double Correlate(double[,] first, double[,] second, int shiftX, int shiftY)
        {
            var height = first.GetLength(0);
            var width = first.GetLength(1);
            double count = 0, sumFirst = 0, sumSecond = 0, sumFirstSquared = 0, sumSecondSquared = 0, sumProducts = 0;
            for (int y = Math.Max(0, shiftY); y < Math.Min(height, height + shiftY); y++)
            {
                for (int x = Math.Max(0, shiftX); x < Math.Min(width, width + shiftX); x++)
                {
                    var a = first[y - shiftY, x - shiftX];
                    var b = second[y, x];
                    count++;
                    sumFirst += a;
                    sumSecond += b;
                    sumFirstSquared += a * a;
                    sumSecondSquared += b * b;
                    sumProducts += a * b;
                }
            }
            if (count == 0) return 0;
            var variances = (sumFirstSquared - sumFirst * sumFirst / count) * (sumSecondSquared - sumSecond * sumSecond / count);
            return variances > 0 ? (sumProducts - sumFirst * sumSecond / count) / Math.Sqrt(variances) : 0;
        }
    }
}
