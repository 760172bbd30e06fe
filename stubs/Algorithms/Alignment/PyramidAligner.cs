// Stands in for the maker's aligners (Rendario.Stitching.Algorithms.Alignment), which no registry
// serves.
using Rendario.Stitching.Algorithms.ShiftDetection;

namespace Rendario.Stitching.Algorithms.Alignment
{
    /// <summary>
    /// Registers a tile from the whole nominal overlap with its neighbour, through a pyramid
    /// shift detector.
    /// </summary>
    public class PyramidAligner : OverlapAligner
    {
        public PyramidAligner() : base(new PyramidShiftDetector())
        {
        }
    }
}
