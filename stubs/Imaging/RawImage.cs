// Stands in for the maker's imaging library (Rendario.Imaging), which no registry serves.
using System;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;

namespace Rendario.Imaging
{
    /// <summary>
    /// A grey image: one unsigned value per pixel, row by row, of the depth that its descriptor
    /// gives.
    /// </summary>
    public class RawImage : IDisposable
    {
        public enum Encoding
        {
            UnsignedInteger
        }

        public RawImage(ImageDescriptor descriptor)
        {
            Descriptor = descriptor;
            Pixels = new ushort[descriptor.Size.Width * descriptor.Size.Height];
        }

        public ImageDescriptor Descriptor { get; }

        /// <summary>
        /// Row by row; null once the image is disposed.
        /// </summary>
        public ushort[] Pixels { get; private set; }

        /// <summary>
        /// A new image holding a copy of the given area, which must lie inside this image.
        /// </summary>
        public RawImage Copy(Rectangle area)
        {
            var copy = new RawImage(new ImageDescriptor(area.Size, Descriptor.BitsPerPixel, Descriptor.Encoding));
            for (int y = 0; y < area.Height; y++)
            {
                Array.Copy(Pixels, (area.Y + y) * Descriptor.Size.Width + area.X, copy.Pixels, y * area.Width, area.Width);
            }
            return copy;
        }

        public void Dispose()
        {
            Pixels = null;
        }

        /// <summary>
        /// The pixels as 16-bit grey, scaled from this image's range to the full 16-bit range.
        /// </summary>
        internal Image<L16> ToL16()
        {
            var wide = new RIPL().Conversions.Recode(this, 16, Descriptor.Encoding);
            var data = new L16[wide.Pixels.Length];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = new L16(wide.Pixels[i]);
            }
            return SixLabors.ImageSharp.Image.LoadPixelData<L16>(data, Descriptor.Size.Width, Descriptor.Size.Height);
        }

        /// <summary>
        /// An image of the given depth from 16-bit grey pixels, scaled down from the full 16-bit
        /// range.
        /// </summary>
        internal static RawImage FromL16(Image<L16> image, int bitsPerPixel)
        {
            var wide = new RawImage(new ImageDescriptor(new Size(image.Width, image.Height), 16, Encoding.UnsignedInteger));
            var data = new L16[wide.Pixels.Length];
            image.CopyPixelDataTo(data);
            for (int i = 0; i < data.Length; i++)
            {
                wide.Pixels[i] = data[i].PackedValue;
            }
            return new RIPL().Conversions.Recode(wide, bitsPerPixel, Encoding.UnsignedInteger);
        }
    }

    /// <summary>
    /// Size, depth and encoding of a RawImage.
    /// </summary>
    public class ImageDescriptor
    {
        public ImageDescriptor(Size size, int bitsPerPixel, RawImage.Encoding encoding)
        {
            Size = size;
            BitsPerPixel = bitsPerPixel;
            Encoding = encoding;
        }

        public Size Size { get; }
        public int BitsPerPixel { get; }
        public RawImage.Encoding Encoding { get; }

        /// <summary>
        /// The largest value that a pixel of this depth holds.
        /// </summary>
        public int MaximumValue
        {
            get { return (1 << BitsPerPixel) - 1; }
        }
    }
}
