/*
 * Chooses and configures the tile-set aligner that the real-data alignment tests use. The static,
 * settable AlignerType selects one aligner kind. GetAligner switches on it and calls a matching
 * factory, which builds a fresh aligner and adjusts its shift detector. Because AlignerType is
 * static, setting it affects every fixture that later asks for an aligner, until it is changed
 * again.
 */
using Rendario.Stitching.Algorithms.Alignment;
using Rendario.Stitching.Algorithms.ShiftDetection;
using System;
using System.Drawing;
using Rendario.Stitching.Types;

namespace Rendario.Stitching.Algorithms.NUnit.RealData
{
    public class AlignmentSettings
    {
        public enum SupportedAligner
        {
            FullBorderOverlap,
            PyramidAligner,
            ControlPoints,
            ControlPointsOptimized
        };
        /// <summary>
        /// Never assigned, so it holds the enum's default value 0, which is FullBorderOverlap, the
        /// first member.
        /// </summary>
        public static readonly SupportedAligner DefaultAligner;

        /// <summary>
        /// Read on every GetAligner call, so a change applies to aligners created afterwards and
        /// not to ones already built.
        /// </summary>
        public static SupportedAligner AlignerType { get; set; }

        static AlignmentSettings()
        {
            AlignerType = DefaultAligner;
        }

        public static ITileSetAligner GetAligner()
        {
            ITileSetAligner aligner = null;

            switch (AlignerType)
            {
                case SupportedAligner.FullBorderOverlap:
                    aligner = CreateBorderOverlapAligner();
                    break;
                case SupportedAligner.ControlPoints:
                    aligner = CreateControlPointAligner();
                    break;
                case SupportedAligner.ControlPointsOptimized:
                    aligner = CreateControlPointAlignerTweaked();
                    break;
                case SupportedAligner.PyramidAligner:
                    aligner = CreatePyramidAligner();
                    break;
                default:
                    // Reached only for values outside the four named members, such as an integer
                    // cast to SupportedAligner.
                    throw new NotSupportedException("Unsupported aligner type");
            }

            return aligner;
        }

        private static ITileSetAligner CreateBorderOverlapAligner()
        {
            var aligner = new BorderOverlapAligner();
            // The as-cast yields null for any other detector type, so the next line needs the
            // border overlap aligner's shift detector to be an FftShiftDetector.
            var detector = aligner.ShiftDetector as FftShiftDetector;
            detector.NumberOfCandidatesToEvaluate = 3;
            return aligner;
        }

        private static ITileSetAligner CreatePyramidAligner()
        {
            // Both casts below require the shift detector to be a PyramidShiftDetector.
            // Rectangle(-30, -30, 60, 60) spans -30 to 30 on each axis, which limits the search to
            // that window around zero.
            var aligner = new PyramidAligner();
            ((PyramidShiftDetector)aligner.ShiftDetector).SearchMode = PyramidShiftDetector.SearchSpecifier.RangeSpecified;
            ((PyramidShiftDetector)aligner.ShiftDetector).SearchRange = new Rectangle(-30, -30, 60, 60);
            return aligner;
        }

        private static ITileSetAligner CreateControlPointAligner()
        {
            return new ControlPointAligner();
        }

        /// <summary>
        /// Uses a single control point with a 0.4 minimum valid ratio, no blur and no FFT-friendly
        /// sizing. It sets the detector to intersection wrap-around protection, improved scoring,
        /// cross-correlation and ten candidates.
        /// </summary>
        private static ITileSetAligner CreateControlPointAlignerConfiguredAsFullBorder()
        {
            var aligner = new ControlPointAligner();
            aligner.GaussianBlurEnabled = false;
            aligner.NumberOfControlPoints = 1;
            aligner.MinimumValidPointRatio = 0.4;
            aligner.ForceSquareShapedSubAreas = false;
            aligner.OptimizeForFft = false;

            var detector = aligner.ShiftDetector as FftShiftDetector;
            detector.WrapAroundProtection = FftShiftDetector.WrapAroundProtectionType.Intersection;
            detector.EnableScoreCalculation = true;
            detector.ScoringMethod = ScoringMethod.Improved;
            detector.CorrelationMetrics = FftShiftDetector.CorrelationMetricsType.CrossCorrelation;
            detector.NumberOfCandidatesToEvaluate = 10;
            detector.EnableNoiseSuppression = false;

            return aligner;
        }

        /// <summary>
        /// Compared with the single-point variant above, it uses five control points with a 0.5
        /// minimum valid ratio. It leaves scoring, correlation metric and candidate count at
        /// whatever the detector already has.
        /// </summary>
        private static ITileSetAligner CreateControlPointAlignerTweaked()
        {
            //
            // Creates an aligner which is nearly identical to the FullBorderAligner, 
            // but takes a roundabout path, and uses the control point aligner.
            //
            var aligner = new ControlPointAligner();
            aligner.GaussianBlurEnabled = false;
            aligner.NumberOfControlPoints = 5;
            aligner.MinimumValidPointRatio = 0.5;
            aligner.ForceSquareShapedSubAreas = false;
            aligner.OptimizeForFft = false;

            var detector = aligner.ShiftDetector as FftShiftDetector;
            detector.WrapAroundProtection = FftShiftDetector.WrapAroundProtectionType.Intersection;
            detector.EnableNoiseSuppression = false;

            return aligner;
        }
    }
}
