// Stands in for the maker's shift detection (Rendario.Stitching.Algorithms.ShiftDetection), which
// no registry serves.
using System;
using System.Drawing;
using Rendario.Imaging;

namespace Rendario.Stitching.Algorithms.ShiftDetection
{
    public class PyramidShiftDetector : ShiftDetector
    {
        public enum SearchSpecifier
        {
            Full,
            RangeSpecified
        }

        public SearchSpecifier SearchMode { get; set; }
        public Rectangle SearchRange { get; set; }

        public override Point DetectShift(RawImage first, RawImage second, out double? score)
        {
            throw new NotImplementedException();
        }
    }
}
