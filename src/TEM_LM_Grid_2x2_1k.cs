/*
 * Runs the shared 2x2 cut-out alignment tests, using that base's grid, overlap and offsets, on a
 * TEM LM grid image.
 */
using NUnit.Framework;
using Rendario.Stitching.Types;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class TEM_LM_Grid_2x2_1k : BaseAlignmentTestOnCutOutTiles_2x2_2k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_TEM_LM_Grid_2K.tif"; }
        }
    }
}
