/*
 * Runs the shared 4x4 cut-out tile alignment tests on the UHR tinballs image.
 */
using NUnit.Framework;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class General_TinballsUHR_4x4_1k : BaseAlignmentTestOnCutOutTiles_4x4_1k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_Tinballs_uhr.jpg"; }
        }
    }
}
