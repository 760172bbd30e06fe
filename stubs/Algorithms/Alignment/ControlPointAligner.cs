// Stands in for the maker's aligners (Rendario.Stitching.Algorithms.Alignment), which no registry
// serves.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rendario.Applications.Perseus.ServiceLogger;
using Rendario.Imaging;
using Rendario.Stitching.Algorithms.ShiftDetection;

namespace Rendario.Stitching.Algorithms.Alignment
{
    /// <summary>
    /// Registers a tile from sub-areas (control points) spread evenly along the nominal overlap
    /// with its neighbour: the median of the shifts of the points that agree with the others.
    /// </summary>
    public class ControlPointAligner : OverlapAligner
    {
        private const double BlurSigma = 1;

        public ControlPointAligner() : base(new FftShiftDetector())
        {
        }

        public bool GaussianBlurEnabled { get; set; }
        public int NumberOfControlPoints { get; set; } = 3;

        /// <summary>
        /// The part of the points that must agree for a registration to be added.
        /// </summary>
        public double MinimumValidPointRatio { get; set; } = 0.5;

        /// <summary>
        /// Square sub-areas with the overlap's depth as side, instead of the depth by an equal
        /// share of the overlap's length.
        /// </summary>
        public bool ForceSquareShapedSubAreas { get; set; }

        /// <summary>
        /// Grows each side of the sub-areas to the next power of two, into the tile.
        /// </summary>
        public bool OptimizeForFft { get; set; } = true;

        protected override Point? DetectShift(RawImage tileImage, Rectangle tileArea, RawImage neighborImage, Rectangle neighborArea, out double? score)
        {
            // The strips of a left or right neighbour span the tile's height and have their depth
            // along x; the sub-areas are laid out across (depth) and along (length) the border.
            var imageSize = tileImage.Descriptor.Size;
            var horizontal = tileArea.Height == imageSize.Height;
            var imageDepth = horizontal ? imageSize.Width : imageSize.Height;
            var length = horizontal ? imageSize.Height : imageSize.Width;
            var share = length / NumberOfControlPoints;
            var across = horizontal ? tileArea.Width : tileArea.Height;
            var along = ForceSquareShapedSubAreas ? across : share;
            if (OptimizeForFft)
            {
                across = Math.Min(NextPowerOfTwo(across), imageDepth);
                along = Math.Min(NextPowerOfTwo(along), length);
            }

            var shifts = new List<Point>();
            var scores = new List<double?>();
            for (int point = 0; point < NumberOfControlPoints; point++)
            {
                var alongStart = Math.Clamp(point * share + (share - along) / 2, 0, length - along);
                var tileSubArea = SubArea(tileArea, horizontal, imageDepth, across, alongStart, along);
                var neighborSubArea = SubArea(neighborArea, horizontal, imageDepth, across, alongStart, along);
                var shift = ShiftDetector.DetectShift(Prepare(tileImage.Copy(tileSubArea)), Prepare(neighborImage.Copy(neighborSubArea)), out var pointScore);
                // The same shift measured from the strips' origins, as RegisterTile takes it.
                shifts.Add(new Point(
                    shift.X + neighborSubArea.X - tileSubArea.X - (neighborArea.X - tileArea.X),
                    shift.Y + neighborSubArea.Y - tileSubArea.Y - (neighborArea.Y - tileArea.Y)));
                scores.Add(pointScore);
            }

            // A point is valid when it agrees within a pixel with the median of all points.
            var median = new Point(Median(shifts.Select(s => s.X)), Median(shifts.Select(s => s.Y)));
            var valid = Enumerable.Range(0, shifts.Count)
                .Where(i => Math.Abs(shifts[i].X - median.X) <= 1 && Math.Abs(shifts[i].Y - median.Y) <= 1)
                .ToList();
            score = valid.Select(i => scores[i]).Average();
            if ((double)valid.Count / shifts.Count < MinimumValidPointRatio)
            {
                ServiceLogging.Warn($"Only {valid.Count} of {shifts.Count} control points agree; the tile is not registered.");
                return null;
            }
            return new Point(Median(valid.Select(i => shifts[i].X)), Median(valid.Select(i => shifts[i].Y)));
        }

        /// <summary>
        /// A sub-area of a strip: a strip at the tile's near edge keeps that edge, one at the far
        /// edge keeps the far edge, so that a grown sub-area grows into the tile.
        /// </summary>
        private static Rectangle SubArea(Rectangle strip, bool horizontal, int imageDepth, int across, int alongStart, int along)
        {
            var acrossStart = (horizontal ? strip.X : strip.Y) == 0 ? 0 : imageDepth - across;
            return horizontal ? new Rectangle(acrossStart, alongStart, across, along) : new Rectangle(alongStart, acrossStart, along, across);
        }

        private RawImage Prepare(RawImage subArea)
        {
            return GaussianBlurEnabled ? new RIPL().Filters.GaussianBlur(subArea, BlurSigma) : subArea;
        }

        private static int NextPowerOfTwo(int value)
        {
            var power = 1;
            while (power < value) power *= 2;
            return power;
        }

        private static int Median(IEnumerable<int> values)
        {
            var sorted = values.OrderBy(v => v).ToList();
            return sorted[sorted.Count / 2];
        }
    }
}
