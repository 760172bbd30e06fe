using NUnit.Framework;
using System.IO;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    /// <summary>
    /// The artificial bitmap's grid with every tile blurred and given noise of its own.
    /// </summary>
    [TestFixture]
    public class General_ArtificialTestBitmap_BlurredAndNoisy : General_ArtificialTestBitmap
    {
        public General_ArtificialTestBitmap_BlurredAndNoisy()
        {
            EnableBlur = true;
            BlurSigma = 1;
            EnableNoise = true;
            NoiseSigma = 2;
        }
    }

    /// <summary>
    /// The artificial bitmap's grid, compared without tolerance.
    /// </summary>
    [TestFixture]
    public class General_ArtificialTestBitmap_Exact : General_ArtificialTestBitmap
    {
        public General_ArtificialTestBitmap_Exact()
        {
            Tollerance = null;
        }
    }

    [TestFixture]
    public class MissingSourceImageTest
    {
        [Test]
        public void InitTest_ImageMissing_ThrowsWithFullPath()
        {
            // From a directory without TestImages, the fixture's image is missing.
            var workingDirectory = Directory.GetCurrentDirectory();
            var emptyDirectory = Directory.CreateTempSubdirectory().FullName;
            try
            {
                Directory.SetCurrentDirectory(emptyDirectory);
                var exception = Assert.Throws<FileNotFoundException>(() => new General_ArtificialTestBitmap().InitTest());
                Assert.That(exception.Message, Is.EqualTo(Path.Combine(emptyDirectory, "TestImages", "TstImg_ArtificialBitmap.tif")));
            }
            finally
            {
                Directory.SetCurrentDirectory(workingDirectory);
                Directory.Delete(emptyDirectory);
            }
        }
    }
}
