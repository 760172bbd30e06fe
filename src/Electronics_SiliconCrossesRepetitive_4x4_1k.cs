/*
 * Runs the shared 4x4 cut-out tile alignment tests on a repetitive silicon-crosses image.
 */
using NUnit.Framework;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class Electronics_SiliconCrossesRepetitive_4x4_1k : BaseAlignmentTestOnCutOutTiles_4x4_1k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_NE_SiliconCrosses2.jpg"; }
        }
    }
}
