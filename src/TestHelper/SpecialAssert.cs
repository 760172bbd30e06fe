using NUnit.Framework;
using System;
using System.Drawing;

namespace Rendario.Stitching.Algorithms.NUnit.TestHelper
{
    /// <summary>
    /// Compares an expected pixel position with a measured one.
    /// </summary>
    public static class SpecialAssert
    {
        /// <summary>
        /// Fails unless each axis of actual lies within tolerance of expected.
        /// </summary>
        public static void AreEqual(Point expected, PointF actual, float tolerance)
        {
            // Written as "not within" so that NaN fails too.
            if (!(Math.Abs(actual.X - expected.X) <= tolerance && Math.Abs(actual.Y - expected.Y) <= tolerance))
            {
                Assert.Fail($"Expected {expected} within {tolerance}, but was {actual}.");
            }
        }

        /// <summary>
        /// Fails unless actual is exactly expected.
        /// </summary>
        public static void AreEqual(Point expected, PointF actual)
        {
            AreEqual(expected, actual, 0f);
        }
    }
}
