// Stands in for the maker's image file reader (Rendario.Imaging.IO), which no registry serves.
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Rendario.Imaging.IO
{
    public static class ImageFileReader
    {
        /// <summary>
        /// Decodes an image file: 16-bit grey files give a 16-bit image, all others an 8-bit grey
        /// one (colour by luminance).
        /// </summary>
        public static RawImage Load(string path)
        {
            var bitsPerPixel = Image.Identify(path).PixelType.BitsPerPixel == 16 ? 16 : 8;
            using (var image = Image.Load<L16>(path))
            {
                return RawImage.FromL16(image, bitsPerPixel);
            }
        }
    }
}
