/*
 * Runs the shared 2x2 cut-out alignment tests on an IC calibration image; the aligner override
 * only defers to the base, so AlignmentSettings still decides.
 */
using NUnit.Framework;
using Rendario.Stitching.Types;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class Electronics_IcCalibrationSample_2x2_2k : BaseAlignmentTestOnCutOutTiles_2x2_2k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_NE_IcCalPart.jpg"; }
        }

        protected override ITileSetAligner CreateTileSetAligner()
        {
            return base.CreateTileSetAligner();
        }
    }
}
