// Stands in for the maker's stitching algorithms (Rendario.Stitching.Algorithms.Common), which no
// registry serves.
using System.Drawing;
using Rendario.Common.Cache;
using Rendario.Imaging;
using Rendario.Stitching.Types;

namespace Rendario.Stitching.Algorithms.Common
{
    /// <summary>
    /// Hands the aligners the image of each tile; the caller disposes the returned reference.
    /// </summary>
    public interface ITileImageFactory
    {
        Reference<RawImage> GetImage(Tile tile);
        Size GetImageSize(Tile tile);
    }
}
