/*
 * Runs the shared 2x2 cut-out tile alignment tests on an MLA shale image.
 */
using NUnit.Framework;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class MLA_Shale_2x2_2k : BaseAlignmentTestOnCutOutTiles_2x2_2k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_MLA_Shale1.jpg"; }
        }

    }
}
