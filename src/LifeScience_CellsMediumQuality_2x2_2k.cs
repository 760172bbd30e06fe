/*
 * Runs the shared 2x2 cut-out tile alignment tests on a medium-quality cell image.
 */
using NUnit.Framework;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class LifeScience_CellsMediumQuality_2x2_2k : BaseAlignmentTestOnCutOutTiles_2x2_2k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_LS_CellsMediumQuality.jpg"; }
        }
    }
}
