/*
 * Runs the shared 4x4 cut-out tile alignment tests on an MLA shale image.
 */
using NUnit.Framework;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class MLA_Shale_4x4_1k : BaseAlignmentTestOnCutOutTiles_4x4_1k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_MLA_Shale1.jpg"; }
        }

    }
}
