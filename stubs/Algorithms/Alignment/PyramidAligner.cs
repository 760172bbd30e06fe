// Stands in for the maker's aligners (Rendario.Stitching.Algorithms.Alignment), which no registry
// serves.
using Rendario.Stitching.Algorithms.ShiftDetection;

namespace Rendario.Stitching.Algorithms.Alignment
{
    public class PyramidAligner : OverlapAligner
    {
        public PyramidAligner() : base(new PyramidShiftDetector())
        {
        }
    }
}
