/*
 * Runs the shared 2x2 cut-out tile alignment tests on the high-resolution tinballs image.
 */
using NUnit.Framework;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class General_TinballsHR_2x2_2k : BaseAlignmentTestOnCutOutTiles_2x2_2k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_Tinballs_hr.jpg"; }
        }
    }
}
