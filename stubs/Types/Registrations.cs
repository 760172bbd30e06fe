// Stands in for the maker's stitching types (Rendario.Stitching.Types), which no registry serves.
using System.Collections.Generic;
using System.Drawing;
using Rendario.Stitching.Algorithms.Common;

namespace Rendario.Stitching.Types
{
    /// <summary>
    /// Where a tile lies against its reference tile: the tile's origin less the reference's.
    /// </summary>
    public class TileRegistration
    {
        public TileRegistration(Tile reference, Tile tile, PointF relativePosition, double? score)
        {
            Reference = reference;
            Tile = tile;
            RelativePosition = relativePosition;
            Score = score;
        }

        public Tile Reference { get; }
        public Tile Tile { get; }
        public PointF RelativePosition { get; }

        /// <summary>
        /// The shift detector's score, when it calculates one.
        /// </summary>
        public double? Score { get; }
    }

    public class TileRegistrationCollection
    {
        private readonly List<TileRegistration> registrations = new List<TileRegistration>();

        public void Add(TileRegistration registration)
        {
            registrations.Add(registration);
        }

        /// <summary>
        /// The newest registration of the tile against the reference, or null.
        /// </summary>
        public TileRegistration GetRegistration(Tile reference, Tile tile)
        {
            return registrations.FindLast(r => r.Reference == reference && r.Tile == tile);
        }
    }

    /// <summary>
    /// Registers the tiles of a set against their neighbours.
    /// </summary>
    public interface ITileSetAligner
    {
        TileSet TileSet { get; set; }
        TileRegistrationCollection TileRegistrations { get; set; }
        ITileImageFactory TileImageProvider { get; set; }

        /// <summary>
        /// Adds the registration of the tile against its neighbour on the given side.
        /// </summary>
        void RegisterTile(Tile tile, TilePositioning positionOfNeighbor);
    }
}
