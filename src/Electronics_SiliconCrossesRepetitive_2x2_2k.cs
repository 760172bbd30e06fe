/*
 * Runs the shared 2x2 cut-out tile alignment tests on a repetitive silicon-crosses image.
 */
using NUnit.Framework;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class Electronics_SiliconCrossesRepetitive_2x2_2k : BaseAlignmentTestOnCutOutTiles_2x2_2k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_NE_SiliconCrosses2.jpg"; }
        }
    }
}
