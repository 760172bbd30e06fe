// Stands in for the maker's stitching types (Rendario.Stitching.Types), which no registry serves.
using System.Drawing;

namespace Rendario.Stitching.Types
{
    /// <summary>
    /// On which side of a tile its neighbour lies.
    /// </summary>
    public enum TilePositioning
    {
        Left,
        Right,
        Top,
        Bottom
    }

    /// <summary>
    /// A grid of tiles of one size that overlap their neighbours by the given fractions.
    /// </summary>
    public class TileSet
    {
        public TileSet(int rows, int columns, double overlapHorizontal, double overlapVertical, Size tileSize)
        {
            OverlapHorizontal = overlapHorizontal;
            OverlapVertical = overlapVertical;
            Tiles = new TileCollection(rows, columns);
        }

        public double OverlapHorizontal { get; }
        public double OverlapVertical { get; }
        public TileCollection Tiles { get; }
    }

    /// <summary>
    /// The tiles of a set, found by [row, column].
    /// </summary>
    public class TileCollection
    {
        private readonly Tile[,] tiles;

        public TileCollection(int rows, int columns)
        {
            tiles = new Tile[rows, columns];
        }

        public Tile this[int row, int column]
        {
            get { return tiles[row, column]; }
        }

        public void Add(Tile tile)
        {
            tiles[tile.Row, tile.Column] = tile;
        }
    }

    public class Tile
    {
        public Tile(int row, int column, Size size, string name, TileSet tileSet)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; }
        public int Column { get; }

        /// <summary>
        /// On which side of this tile the given neighbour lies.
        /// </summary>
        public TilePositioning GetPositioningOfNeighbor(Tile neighbor)
        {
            if (neighbor.Column > Column) return TilePositioning.Right;
            if (neighbor.Column < Column) return TilePositioning.Left;
            return neighbor.Row > Row ? TilePositioning.Bottom : TilePositioning.Top;
        }
    }
}
