// Stands in for the maker's aligners (Rendario.Stitching.Algorithms.Alignment), which no registry
// serves.
using Rendario.Stitching.Algorithms.ShiftDetection;

namespace Rendario.Stitching.Algorithms.Alignment
{
    public class ControlPointAligner : OverlapAligner
    {
        public ControlPointAligner() : base(new FftShiftDetector())
        {
        }

        public bool GaussianBlurEnabled { get; set; }
        public int NumberOfControlPoints { get; set; }
        public double MinimumValidPointRatio { get; set; }
        public bool ForceSquareShapedSubAreas { get; set; }
        public bool OptimizeForFft { get; set; }
    }
}
