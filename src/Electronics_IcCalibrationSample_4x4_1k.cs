/*
 * Runs the 4x4 cut-out alignment tests on the IC calibration image with 15 percent overlap in both
 * directions instead of 10 percent.
 */
using NUnit.Framework;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class Electronics_IcCalibrationSample_4x4_1k : BaseAlignmentTestOnCutOutTiles_4x4_1k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_NE_IcCalPart.jpg"; }
        }

        protected override double OverlapHorizontal { get { return 0.15; } }
        protected override double OverlapVertical { get { return 0.15; } } 
    }
}
