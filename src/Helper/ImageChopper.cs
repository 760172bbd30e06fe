using Rendario.Imaging;
using System;
using System.Drawing;

namespace Rendario.Stitching.Algorithms.NUnit.Helper
{
    /// <summary>
    /// Cuts a source image into a grid of overlapping tiles of one size, each moved from its grid
    /// position by a known offset, and optionally blurs them and adds noise.
    /// </summary>
    public class ImageChopper
    {
        /// <summary>
        /// A cut tile: its area in the source and a copy of that area.
        /// </summary>
        public class Tile
        {
            public Rectangle Location { get; set; }
            public RawImage Image { get; set; }
        }

        private readonly RawImage source;
        private readonly double overlapHorizontal;
        private readonly double overlapVertical;
        // A fixed seed keeps runs repeatable; every tile still draws noise of its own.
        private readonly Random random = new Random(1);

        public ImageChopper(RawImage source, double overlapHorizontal, double overlapVertical)
        {
            this.source = source;
            this.overlapHorizontal = overlapHorizontal;
            this.overlapVertical = overlapVertical;
        }

        /// <summary>
        /// Sigma of the Gaussian blur in pixels.
        /// </summary>
        public double Blur { get; set; }
        public bool EnableBlurring { get; set; }

        /// <summary>
        /// Sigma of the Gaussian noise in grey levels.
        /// </summary>
        public double Noise { get; set; }
        public bool EnableNoise { get; set; }

        /// <summary>
        /// Returns the tiles as [row, column]. The grid keeps a margin of the largest offset, so
        /// that every moved tile stays inside the source.
        /// </summary>
        public Tile[,] ChopImage(int columns, int rows, Point[,] offsets)
        {
            var margin = 0;
            foreach (var offset in offsets)
            {
                margin = Math.Max(margin, Math.Max(Math.Abs(offset.X), Math.Abs(offset.Y)));
            }
            var sourceSize = source.Descriptor.Size;
            var width = (int)((sourceSize.Width - 2 * margin) / (columns - (columns - 1) * overlapHorizontal));
            var height = (int)((sourceSize.Height - 2 * margin) / (rows - (rows - 1) * overlapVertical));
            var stepX = width - (int)Math.Round(width * overlapHorizontal);
            var stepY = height - (int)Math.Round(height * overlapVertical);

            var tiles = new Tile[rows, columns];
            for (int row = 0; row < rows; row++)
            {
                for (int column = 0; column < columns; column++)
                {
                    var location = new Rectangle(margin + column * stepX + offsets[row, column].X, margin + row * stepY + offsets[row, column].Y, width, height);
                    tiles[row, column] = new Tile { Location = location, Image = Degrade(source.Copy(location)) };
                }
            }
            return tiles;
        }

        private RawImage Degrade(RawImage image)
        {
            if (EnableBlurring)
            {
                image = new RIPL().Filters.GaussianBlur(image, Blur);
            }
            if (EnableNoise)
            {
                var maximum = image.Descriptor.MaximumValue;
                for (int i = 0; i < image.Pixels.Length; i++)
                {
                    // Box-Muller: a standard normal value from two uniform ones.
                    var gaussian = Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
                    image.Pixels[i] = (ushort)Math.Clamp(Math.Round(image.Pixels[i] + Noise * gaussian), 0, maximum);
                }
            }
            return image;
        }
    }
}
