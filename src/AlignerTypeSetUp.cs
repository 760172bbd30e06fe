using NUnit.Framework;
using System;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    /// <summary>
    /// Sets AlignmentSettings.AlignerType from the run parameter AlignerType, when given, before
    /// any fixture of the namespace runs.
    /// </summary>
    [SetUpFixture]
    public class AlignerTypeSetUp
    {
        [OneTimeSetUp]
        public void SetAlignerType()
        {
            var alignerType = TestContext.Parameters["AlignerType"];
            if (alignerType != null)
            {
                AlignmentSettings.AlignerType = Enum.Parse<AlignmentSettings.SupportedAligner>(alignerType);
            }
        }
    }
}
