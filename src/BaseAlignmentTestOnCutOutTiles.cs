/*
 * Base fixture that cuts a real test image into a grid of overlapping, deliberately displaced
 * tiles and checks that an aligner recovers each tile's position relative to its neighbours.
 * Before every test, SetUp resets service logging and rebuilds everything in a fixed order: it
 * loads and recodes the image, configures the chopper, chops the image and builds a TileSet, then
 * creates the aligner and gives it the tile set, an empty registration collection and an image
 * provider. Subclasses supply the image name, grid size, overlaps and per-tile offsets. The two
 * tests walk the grid and compare each registration with the known cut positions.
 */
using Rendario.Applications.Perseus.ServiceLogger;
using Rendario.Common.Cache;
using Rendario.Imaging;
using Rendario.Imaging.IO;
using Rendario.Stitching.Algorithms.Common;
using Rendario.Stitching.Algorithms.NUnit.Helper;
using Rendario.Stitching.Algorithms.NUnit.TestHelper;
using Rendario.Stitching.Utility;
using NUnit.Framework;
using System.Drawing;
using System.IO;
using Rendario.Stitching.Types;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    public abstract class BaseAlignmentTestOnCutOutTiles
    {
        protected ITileSetAligner aligner;
        /// <summary>
        /// Chopped tiles indexed [row, column]; each Location is the true cut rectangle in the
        /// source image and serves as ground truth.
        /// </summary>
        protected ImageChopper.Tile[,] tiles;
        /// <summary>
        /// The TileSet handed to the aligner; its Tile objects carry only row, column, size and a
        /// placeholder name, while the pixels come through TileImageProvider.
        /// </summary>
        protected TileSet tileSet;
        protected ImageChopper imageChopper;

        protected abstract string SourceImageFileName { get; }
        protected abstract int Columns { get; }
        protected abstract int Rows { get; }
        protected abstract double OverlapHorizontal { get; }
        protected abstract double OverlapVertical { get; }
        /// <summary>
        /// One displacement per tile, shaped Rows by Columns in every fixture shown.
        /// </summary>
        protected abstract Point[,] Offsets { get; }

        protected virtual ITileSetAligner CreateTileSetAligner()
        {
            return AlignmentSettings.GetAligner();
        }

        protected RawImage SourceImage { get; set; }
        /// <summary>
        /// The blur and noise settings are copied into the chopper during SetUp, so a subclass must
        /// set them before SetUp runs, for example in its constructor; left unset they are 0 and
        /// false.
        /// </summary>
        protected double BlurSigma { get; set; }
        protected double NoiseSigma { get; set; } 
        protected bool EnableBlur { get; set; } 
        protected bool EnableNoise { get; set; }

        /// <summary>
        /// Maximum allowed difference between expected and registered position: 0.5 by default,
        /// while null switches to the exact comparison overload.
        /// </summary>
        protected float? Tollerance { get; set; }


        protected BaseAlignmentTestOnCutOutTiles()
        {
            Tollerance = 0.5f;
        }

        /// <summary>
        /// Runs before each test, so TestHorizontal and TestVertical each get a fresh image, fresh
        /// tiles and an empty registration collection.
        /// </summary>
        [SetUp]
        public void SetUp()
        {
            ServiceLogging.Reset();
            InitTest();
        }

        [TearDown]
        public void TearDown()
        {

        }

        /// <summary>
        /// Each step uses state from the one before: the chopper needs SourceImage, chopping needs
        /// the chopper, and the aligner needs tileSet and tiles, so an override must keep this
        /// order.
        /// </summary>
        public virtual void InitTest()
        {
            InitSourceImage();
            InitImageChopper();
            InitTileSetWithChoppedImages();
            InitAligner();
        }

        private void InitSourceImage()
        {
            var path = Path.Combine(GetImageFolder(), SourceImageFileName);
            // Images are looked up in a TestImages folder under the current working directory; a
            // missing file fails setup with the full path as the message.
            if (!File.Exists(path)) throw new FileNotFoundException(path);

            // The loaded image is disposed when the method exits; SourceImage keeps the value
            // Recode returns.
            using var loadedImage = ImageFileReader.Load(path);
            SourceImage = ConvertTo8BitGrayscale(loadedImage);
        }

        private RawImage ConvertTo8BitGrayscale(RawImage loadedImage)
        {
            var ripl = new Imaging.RIPL();
            // Recodes to 8 bits as unsigned integers, so images loaded in different formats reach
            // the chopper with one encoding.
            return ripl.Conversions.Recode(loadedImage, 8, RawImage.Encoding.UnsignedInteger);
        }

        private string GetImageFolder()
        {
            var currentDirectory = Directory.GetCurrentDirectory();
            var imageFolder = Path.Combine(currentDirectory, "TestImages");
            return imageFolder;
        }

        private void InitTileSetWithChoppedImages()
        {
            tiles = imageChopper.ChopImage(Columns, Rows, Offsets);

            // The nominal tile size for the whole set is taken from the top-left tile's cut
            // rectangle.
            tileSet = new TileSet(Rows, Columns, OverlapHorizontal, OverlapVertical, tiles[0, 0].Location.Size);
            for (int y = 0; y < Rows; y++)
            {
                for (int x = 0; x < Columns; x++)
                {
                    // Tile takes the row first, matching the [y, x] indexing used for tiles and by
                    // the image provider.
                    tileSet.Tiles.Add(new Tile(y, x, tiles[y, x].Image.Descriptor.Size, "dummy_" + y + "-" + x, tileSet));
                }
            }
        }

        private void InitImageChopper()
        {
            imageChopper = new ImageChopper(SourceImage, OverlapHorizontal, OverlapVertical);
            imageChopper.Blur = BlurSigma;
            imageChopper.EnableBlurring = EnableBlur;
            imageChopper.Noise = NoiseSigma;
            imageChopper.EnableNoise = EnableNoise;
        }

        private void InitAligner()
        {
            aligner = CreateTileSetAligner();
            aligner.TileSet = tileSet;
            aligner.TileRegistrations = new TileRegistrationCollection();
            // Serves the chopped images in memory, looked up by row and column.
            aligner.TileImageProvider = new TileImageProvider(tiles);
        }

        [Test]
        public void TestHorizontal()
        {
            using (SimpleProfiler.ProfileThis("Testing horizontal registration on all tiles."))
            {
                for (int row = 0; row < Rows; row++)
                {
                    for (int col = 0; col < Columns; col++)
                    {
                        // Registers each tile against its left and right neighbours where they
                        // exist, so every horizontal pair is checked from both sides; on a 2x2
                        // grid this makes four registrations.
                        if (col > 0) TestTileRegistration(tileSet.Tiles[row, col], tileSet.Tiles[row, col - 1]);
                        if ((col + 1) < Columns) TestTileRegistration(tileSet.Tiles[row, col], tileSet.Tiles[row, col + 1]);
                    }
                }
            }
        }

        [Test]
        public void TestVertical()
        {
            using (SimpleProfiler.ProfileThis("Testing vertical registration on all tiles."))
            {
                for (int row = 0; row < Rows; row++)
                {
                    for (int col = 0; col < Columns; col++)
                    {
                        // Same walk as TestHorizontal but against the tiles above and below, so
                        // each vertical pair is checked from both sides.
                        if (row > 0) TestTileRegistration(tileSet.Tiles[row, col], tileSet.Tiles[row - 1, col]);
                        if ((row + 1) < Rows) TestTileRegistration(tileSet.Tiles[row, col], tileSet.Tiles[row + 1, col]);
                    }
                }
            }
        }

        protected void TestTileRegistration(Tile tileToRegister, Tile neighborTile)
        {
            // The expected shift is the tile's true location relative to the neighbour's, computed
            // from the chopper's cut rectangles.
            var positionToNeighbor = tileToRegister.GetPositioningOfNeighbor(neighborTile);
            var relativePosition = GetRelativePosition(neighborTile, tileToRegister);

            aligner.RegisterTile(tileToRegister, positionToNeighbor);
            // Looked up with the neighbour first, the same order used for the expected value, so
            // both describe the tile relative to that neighbour.
            var registration = aligner.TileRegistrations.GetRegistration(neighborTile, tileToRegister);

            if (Tollerance != null)
            {
                SpecialAssert.AreEqual(relativePosition, registration.RelativePosition, Tollerance.Value );
            }
            else
            {
                SpecialAssert.AreEqual(relativePosition, registration.RelativePosition);
            }
        }

        protected Point GetRelativePosition(Tile referenceTile, Tile tile)
        {
            // Reads locations from the chopper's tiles, not from the TileSet, so the expected
            // value does not depend on the aligner.
            var referenceLocation = tiles[referenceTile.Row, referenceTile.Column].Location.Location;
            var tileLocation = tiles[tile.Row, tile.Column].Location.Location;

            return PointMath.Subtract(tileLocation, referenceLocation);
        }

        /// <summary>
        /// Hands chopped images to the aligner by Tile.Row and Tile.Column, so those must lie
        /// inside the chopped grid.
        /// </summary>
        private class TileImageProvider : ITileImageFactory
        {
            private ImageChopper.Tile[,] tiles;
            private SharedDisposable<RawImage>[,] imageReferences;

            public TileImageProvider(ImageChopper.Tile[,] tiles)
            {
                this.tiles = tiles;

                imageReferences = new SharedDisposable<RawImage>[tiles.GetLength(0), tiles.GetLength(1)];
                for (int row = 0; row < tiles.GetLength(0); row++)
                {
                    for (int col = 0; col < tiles.GetLength(1); col++)
                    {
                        // Each image is wrapped once here, and later requests share that wrapper.
                        imageReferences[row, col] = new SharedDisposable<RawImage>(tiles[row, col].Image);
                    }
                }
            }

            public Reference<RawImage> GetImage(Tile tile)
            {
                // Returns a new reference from AddReference on the shared wrapper of that tile.
                return imageReferences[tile.Row, tile.Column].AddReference();
            }

            public Size GetImageSize(Tile tile)
            {
                // Reads the size from the shared resource without adding a reference.
                return imageReferences[tile.Row, tile.Column].Resource.Descriptor.Size;
            }
        }

    }


    /// <summary>
    /// Fixed 2x2 grid with 10 percent overlap in both directions; concrete subclasses add only the
    /// image name.
    /// </summary>
    [TestFixture]
    public abstract class BaseAlignmentTestOnCutOutTiles_2x2_2k : BaseAlignmentTestOnCutOutTiles
    {
        protected override int Columns { get { return 2; } }

        protected override int Rows { get { return 2; } }
        protected override double OverlapHorizontal { get { return 0.1; } }
        protected override double OverlapVertical { get { return 0.1; } }
        protected override Point[,] Offsets
        {
            get
            {
                // Offsets indexed [row, column] reach up to 40 units, larger than those in the 4x4
                // fixture.
                return new[,]
                {
                    { new Point(40, 11),   new Point(-20, 30), } ,
                    { new Point(22, -12),  new Point(-26, -4), }
                };
            }
        }
    }

    /// <summary>
    /// 4x4 grid with 10 percent overlap and mostly small offsets; subclasses may still override the
    /// overlaps.
    /// </summary>
    [TestFixture]
    public abstract class BaseAlignmentTestOnCutOutTiles_4x4_1k : BaseAlignmentTestOnCutOutTiles
    {
        protected override int Columns { get { return 4; } }
        protected override int Rows { get { return 4; } }
        protected override double OverlapHorizontal { get { return 0.1; } }
        protected override double OverlapVertical { get { return 0.1; ; } }

        protected override Point[,] Offsets
        {
            get
            {
                return new[,]
                {
                    { new Point(20, 11),    new Point(-10, 30),     new Point(13, 4),    new Point(-1, 0) } ,
                    { new Point(1, 2),      new Point(-1, -5),      new Point(0, 4),     new Point(0, -6) } ,
                    { new Point(6, -14),    new Point(0, 0),        new Point(3, 4),     new Point(-8, 2) } ,
                    { new Point(12, -12),   new Point(0, -4),       new Point(4, -11),    new Point(0, 0)}
                };
            }
        }


    }
}
