/*
 * Runs the shared 4x4 cut-out tile alignment tests on a medium-quality cell image.
 */
using NUnit.Framework;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class LifeScience_CellsMediumQuality_4x4_1k : BaseAlignmentTestOnCutOutTiles_4x4_1k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_LS_CellsMediumQuality.jpg"; }
        }
    }
}
