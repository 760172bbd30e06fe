// Stands in for the maker's aligners (Rendario.Stitching.Algorithms.Alignment), which no registry
// serves.
using Rendario.Stitching.Algorithms.ShiftDetection;

namespace Rendario.Stitching.Algorithms.Alignment
{
    /// <summary>
    /// Registers a tile from the whole nominal overlap with its neighbour, through an FFT shift
    /// detector.
    /// </summary>
    public class BorderOverlapAligner : OverlapAligner
    {
        public BorderOverlapAligner() : base(new FftShiftDetector())
        {
        }
    }
}
