/*
 * Checks that each listed aligner registers every tile of the artificial bitmap, by driving that
 * fixture's tests by hand, and that an aligner type outside the enum makes GetAligner throw.
 * AlignerType is static, shared state, so each test saves it first and restores it afterwards.
 */
using NUnit.Framework;
using System;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    [TestFixture]
    public class AlignmentSettingsTests
    {
        private AlignmentSettings.SupportedAligner savedAlignerType;

        [SetUp]
        public void SaveAlignerType()
        {
            savedAlignerType = AlignmentSettings.AlignerType;
        }

        [TearDown]
        public void RestoreAlignerType()
        {
            AlignmentSettings.AlignerType = savedAlignerType;
        }

        [TestCase(AlignmentSettings.SupportedAligner.PyramidAligner)]
        [TestCase(AlignmentSettings.SupportedAligner.ControlPoints)]
        [TestCase(AlignmentSettings.SupportedAligner.ControlPointsOptimized)]
        public void Aligner_RegistersEveryTileOfTheArtificialBitmap(AlignmentSettings.SupportedAligner alignerType)
        {
            AlignmentSettings.AlignerType = alignerType;
            var fixture = new General_ArtificialTestBitmap();
            // InitTest loads the test image, so it must run before TestHorizontal and
            // TestVertical.
            fixture.InitTest();
            fixture.TestHorizontal();
            fixture.TestVertical();
        }

        [Test]
        public void GetAligner_TypeOutsideTheEnum_ThrowsNotSupportedException()
        {
            // The cast lets a value that no enum member has reach GetAligner.
            AlignmentSettings.AlignerType = (AlignmentSettings.SupportedAligner)99;
            Assert.Throws<NotSupportedException>(() => AlignmentSettings.GetAligner());
        }
    }
}
