// Stands in for the maker's image processing library (Rendario.Imaging.RIPL), which no registry
// serves.
using System;
using SixLabors.ImageSharp.Processing;

namespace Rendario.Imaging
{
    /// <summary>
    /// Entry point of the image processing operations, grouped by kind.
    /// </summary>
    public class RIPL
    {
        public Conversions Conversions { get; } = new Conversions();
        public Filters Filters { get; } = new Filters();
    }

    public class Conversions
    {
        /// <summary>
        /// A new image of the given depth, its values scaled linearly from the full range of the
        /// source's depth.
        /// </summary>
        public RawImage Recode(RawImage image, int bitsPerPixel, RawImage.Encoding encoding)
        {
            var result = new RawImage(new ImageDescriptor(image.Descriptor.Size, bitsPerPixel, encoding));
            var scale = (double)result.Descriptor.MaximumValue / image.Descriptor.MaximumValue;
            for (int i = 0; i < result.Pixels.Length; i++)
            {
                result.Pixels[i] = (ushort)Math.Round(image.Pixels[i] * scale);
            }
            return result;
        }
    }

    public class Filters
    {
        /// <summary>
        /// A new image, blurred with a Gaussian of the given sigma in pixels.
        /// </summary>
        public RawImage GaussianBlur(RawImage image, double sigma)
        {
            using (var picture = image.ToL16())
            {
                picture.Mutate(context => context.GaussianBlur((float)sigma));
                return RawImage.FromL16(picture, image.Descriptor.BitsPerPixel);
            }
        }
    }
}
