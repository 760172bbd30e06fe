// Stands in for the maker's shift detection (Rendario.Stitching.Algorithms.ShiftDetection), which
// no registry serves.
using System;
using System.Drawing;
using System.Numerics;
using MathNet.Numerics.IntegralTransforms;
using Rendario.Imaging;

namespace Rendario.Stitching.Algorithms.ShiftDetection
{
    /// <summary>
    /// Finds the shift from the peaks of the FFT correlation of the two areas.
    /// </summary>
    public class FftShiftDetector : ShiftDetector
    {
        /// <summary>
        /// Readings that share less than this part of the area are left out.
        /// </summary>
        private const double MinimumSharedFraction = 0.1;

        public enum WrapAroundProtectionType
        {
            /// <summary>
            /// A peak reads as the shift within plus or minus half the size.
            /// </summary>
            None,
            /// <summary>
            /// Every reading of a peak is scored by the correlation of the pixels that the areas
            /// share at that shift.
            /// </summary>
            Intersection
        }

        public enum CorrelationMetricsType
        {
            PhaseCorrelation,
            CrossCorrelation
        }

        /// <summary>
        /// How many of the highest correlation peaks are considered.
        /// </summary>
        public int NumberOfCandidatesToEvaluate { get; set; } = 1;
        public WrapAroundProtectionType WrapAroundProtection { get; set; } = WrapAroundProtectionType.Intersection;

        /// <summary>
        /// Drops the highest frequencies of the cross-power spectrum before the inverse transform.
        /// </summary>
        public bool EnableNoiseSuppression { get; set; } = true;
        public CorrelationMetricsType CorrelationMetrics { get; set; } = CorrelationMetricsType.PhaseCorrelation;
        public bool EnableScoreCalculation { get; set; }
        public ScoringMethod ScoringMethod { get; set; }

        public override Point DetectShift(RawImage first, RawImage second, out double? score)
        {
            var firstValues = ToArray(first);
            var secondValues = ToArray(second);
            var height = firstValues.GetLength(0);
            var width = firstValues.GetLength(1);

            var firstSpectrum = Transform(firstValues);
            var crossPower = Transform(secondValues);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    var cross = crossPower[y][x] * Complex.Conjugate(firstSpectrum[y][x]);
                    if (CorrelationMetrics == CorrelationMetricsType.PhaseCorrelation)
                    {
                        cross = cross.Magnitude > 0 ? cross / cross.Magnitude : Complex.Zero;
                    }
                    if (EnableNoiseSuppression && (IsHighFrequency(x, width) || IsHighFrequency(y, height)))
                    {
                        cross = Complex.Zero;
                    }
                    crossPower[y][x] = cross;
                }
            }
            Transform(crossPower, true);

            var surface = new double[height, width];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    surface[y, x] = crossPower[y][x].Real;
                }
            }

            var bestShift = Point.Empty;
            var bestCorrelation = double.NegativeInfinity;
            var bestPeak = 0.0;
            for (int candidate = 0; candidate < NumberOfCandidatesToEvaluate; candidate++)
            {
                var peak = TakeHighestPeak(surface, out var peakValue);
                foreach (var shiftY in Readings(peak.Y, height))
                {
                    foreach (var shiftX in Readings(peak.X, width))
                    {
                        if (SharedFraction(firstValues, shiftX, shiftY) < MinimumSharedFraction) continue;
                        var correlation = Correlate(firstValues, secondValues, shiftX, shiftY);
                        if (correlation > bestCorrelation)
                        {
                            bestCorrelation = correlation;
                            bestShift = new Point(shiftX, shiftY);
                            bestPeak = peakValue;
                        }
                    }
                }
            }

            score = null;
            if (EnableScoreCalculation)
            {
                score = ScoringMethod == ScoringMethod.Standard ? bestPeak : bestCorrelation;
            }
            return bestShift;
        }

        /// <summary>
        /// The shifts that a peak at the given position of a cyclic axis stands for.
        /// </summary>
        private int[] Readings(int position, int size)
        {
            if (WrapAroundProtection == WrapAroundProtectionType.None)
            {
                return new[] { position > size / 2 ? position - size : position };
            }
            return new[] { position, position - size };
        }

        /// <summary>
        /// The position of the highest value; it and its neighbours within two pixels are then
        /// taken out, so that the next call finds the next peak.
        /// </summary>
        private static Point TakeHighestPeak(double[,] surface, out double value)
        {
            var height = surface.GetLength(0);
            var width = surface.GetLength(1);
            var peak = Point.Empty;
            value = double.NegativeInfinity;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if (surface[y, x] > value)
                    {
                        value = surface[y, x];
                        peak = new Point(x, y);
                    }
                }
            }
            for (int dy = -2; dy <= 2; dy++)
            {
                for (int dx = -2; dx <= 2; dx++)
                {
                    surface[(peak.Y + dy + height) % height, (peak.X + dx + width) % width] = double.NegativeInfinity;
                }
            }
            return peak;
        }

        /// <summary>
        /// Whether the frequency of the given index lies in the top quarter of the axis's band.
        /// </summary>
        private static bool IsHighFrequency(int index, int size)
        {
            return Math.Min(index, size - index) > 3 * size / 8;
        }

        /// <summary>
        /// The 2D spectrum, as rows, of the values less their mean.
        /// </summary>
        private static Complex[][] Transform(double[,] values)
        {
            var height = values.GetLength(0);
            var width = values.GetLength(1);
            var mean = 0.0;
            foreach (var value in values) mean += value / values.Length;
            var rows = new Complex[height][];
            for (int y = 0; y < height; y++)
            {
                rows[y] = new Complex[width];
                for (int x = 0; x < width; x++)
                {
                    rows[y][x] = values[y, x] - mean;
                }
            }
            Transform(rows, false);
            return rows;
        }

        /// <summary>
        /// Transforms the rows, then the columns, in place.
        /// </summary>
        private static void Transform(Complex[][] rows, bool inverse)
        {
            foreach (var row in rows)
            {
                Transform(row, inverse);
            }
            var column = new Complex[rows.Length];
            for (int x = 0; x < rows[0].Length; x++)
            {
                for (int y = 0; y < rows.Length; y++) column[y] = rows[y][x];
                Transform(column, inverse);
                for (int y = 0; y < rows.Length; y++) rows[y][x] = column[y];
            }
        }

        private static void Transform(Complex[] samples, bool inverse)
        {
            if (inverse)
            {
                Fourier.Inverse(samples, FourierOptions.Matlab);
            }
            else
            {
                Fourier.Forward(samples, FourierOptions.Matlab);
            }
        }
    }
}
