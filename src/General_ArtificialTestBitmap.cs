/*
 * Runs the horizontal and vertical cut-out alignment tests on an artificial bitmap cut into 2 rows
 * of 3 tiles with 10 percent overlap each way. It sets the grid itself instead of using the 2x2 or
 * 4x4 base.
 */
using Rendario.Stitching.Algorithms.Alignment;
using Rendario.Stitching.Algorithms.NUnit.Helper;
using Rendario.Stitching.Algorithms.NUnit.TestHelper;
using Rendario.Stitching.Utility;
using NUnit.Framework;
using System.Drawing;
using Rendario.Stitching.Types;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class General_ArtificialTestBitmap : BaseAlignmentTestOnCutOutTiles
    {
        protected override string SourceImageFileName
        {
            get { return "TstImg_ArtificialBitmap.tif"; }
        }

        protected override int Columns
        {
            get
            {
                return 3;
            }
        }
        protected override int Rows
        {
            get
            {
                return 2;
            }
        }

        protected override double OverlapHorizontal
        {
            get
            {
                return 0.1;
            }
        }

        protected override double OverlapVertical
        {
            get
            {
                return 0.1;
            }
        }

        /// <summary>
        /// One displacement per tile, laid out as 2 rows of 3 to match Rows and Columns and indexed
        /// [row, column] like the chopped tiles.
        /// </summary>
        protected override Point[,] Offsets
        {
            get
            {
                return new[,]{
                    {new Point(5, 10), new Point(0, 0), new Point(-10, 4)},
                    {new Point(0, 0), new Point(6, -2), new Point(-8, -5)}
                };
            }
        }    
    }
}
