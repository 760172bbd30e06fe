/*
 * Runs the 4x4 cut-out alignment tests on a graphite image with 20 percent horizontal and 15
 * percent vertical overlap instead of 10 percent.
 */
using NUnit.Framework;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class MaterialScience_Graphite_4x4_1k : BaseAlignmentTestOnCutOutTiles_4x4_1k
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_MaterialScience_Graphite1.jpg"; }
        }

        protected override double OverlapHorizontal { get { return 0.2; } }
        protected override double OverlapVertical { get { return 0.15; } } 
    }
}
