/*
 * Runs the shared 2x2 cut-out tile alignment tests on a TEM SA cells image.
 */
using NUnit.Framework;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class TEM_SA_LifeScience_Cells_2x2_2k : BaseAlignmentTestOnCutOutTiles_2x2_2k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_TEM_SA_LS_Cells.tif"; }
        }
    }
}
