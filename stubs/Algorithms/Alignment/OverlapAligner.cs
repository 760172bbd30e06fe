// Stands in for the maker's aligners (Rendario.Stitching.Algorithms.Alignment), which no registry
// serves.
using System;
using System.Drawing;
using Rendario.Imaging;
using Rendario.Stitching.Algorithms.Common;
using Rendario.Stitching.Algorithms.ShiftDetection;
using Rendario.Stitching.Types;

namespace Rendario.Stitching.Algorithms.Alignment
{
    /// <summary>
    /// What the aligners share: each registers a tile against a neighbour from the nominal
    /// overlap of the two, the strips that the tile set's overlap fractions give.
    /// </summary>
    public abstract class OverlapAligner : ITileSetAligner
    {
        protected OverlapAligner(ShiftDetector shiftDetector)
        {
            ShiftDetector = shiftDetector;
        }

        public ShiftDetector ShiftDetector { get; set; }
        public TileSet TileSet { get; set; }
        public TileRegistrationCollection TileRegistrations { get; set; }
        public ITileImageFactory TileImageProvider { get; set; }

        public void RegisterTile(Tile tile, TilePositioning positionOfNeighbor)
        {
            var neighbor = TileSet.Tiles[
                tile.Row + (positionOfNeighbor == TilePositioning.Bottom ? 1 : positionOfNeighbor == TilePositioning.Top ? -1 : 0),
                tile.Column + (positionOfNeighbor == TilePositioning.Right ? 1 : positionOfNeighbor == TilePositioning.Left ? -1 : 0)];

            // The tile's strip towards the neighbour and the neighbour's strip towards the tile.
            var size = TileImageProvider.GetImageSize(tile);
            var horizontal = positionOfNeighbor == TilePositioning.Left || positionOfNeighbor == TilePositioning.Right;
            var depthX = (int)Math.Round(size.Width * TileSet.OverlapHorizontal);
            var depthY = (int)Math.Round(size.Height * TileSet.OverlapVertical);
            var stripSize = horizontal ? new Size(depthX, size.Height) : new Size(size.Width, depthY);
            var farSide = horizontal ? new Point(size.Width - depthX, 0) : new Point(0, size.Height - depthY);
            var neighborFollows = positionOfNeighbor == TilePositioning.Right || positionOfNeighbor == TilePositioning.Bottom;
            var tileArea = new Rectangle(neighborFollows ? farSide : Point.Empty, stripSize);
            var neighborArea = new Rectangle(neighborFollows ? Point.Empty : farSide, stripSize);

            using (var tileImage = TileImageProvider.GetImage(tile))
            using (var neighborImage = TileImageProvider.GetImage(neighbor))
            {
                var shift = DetectShift(tileImage.Resource, tileArea, neighborImage.Resource, neighborArea, out var score);
                if (shift == null) return;
                // The tile's origin less the neighbour's: the nominal offset plus the detected shift.
                var relativePosition = new PointF(neighborArea.X - tileArea.X + shift.Value.X, neighborArea.Y - tileArea.Y + shift.Value.Y);
                TileRegistrations.Add(new TileRegistration(neighbor, tile, relativePosition, score));
            }
        }

        /// <summary>
        /// The shift of the neighbour's area against the tile's, or null when none is found.
        /// </summary>
        protected virtual Point? DetectShift(RawImage tileImage, Rectangle tileArea, RawImage neighborImage, Rectangle neighborArea, out double? score)
        {
            using (var first = tileImage.Copy(tileArea))
            using (var second = neighborImage.Copy(neighborArea))
            {
                return ShiftDetector.DetectShift(first, second, out score);
            }
        }
    }
}
