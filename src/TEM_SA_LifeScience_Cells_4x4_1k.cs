/*
 * Runs the shared 4x4 cut-out tile alignment tests on a TEM SA cells image.
 */
using NUnit.Framework;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class TEM_SA_LifeScience_Cells_4x4_1k : BaseAlignmentTestOnCutOutTiles_4x4_1k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_TEM_SA_LS_Cells.tif"; }
        }
    }
}
