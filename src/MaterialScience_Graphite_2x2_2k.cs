/*
 * Runs the shared 2x2 cut-out tile alignment tests on a graphite material image.
 */
using NUnit.Framework;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class MaterialScience_Graphite_2x2_2k : BaseAlignmentTestOnCutOutTiles_2x2_2k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_MaterialScience_Graphite1.jpg"; }
        }
    }
}
