/*
 * Runs the attribute appraisal screens end to end. Each test fills a view model, checks that
 * ReadyToProceed accepts the inputs, calls Calculate, and then pulls the "ReportData" object out
 * of the last navigation that RecordingRegionManager captured. The unrestricted cases compare the
 * projection, the standard error and the exact limits at the 80, 90, 95 and custom levels,
 * including the one-sided and zero- or all-found counts. The stratified case checks the combined
 * estimate, the report view's label and the text report. The rejection cases assert which binding
 * name or message validation raises.
 */
using System;
using System.IO;
using System.Linq;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Interface.ViewModels.AttributeAppraisals;
using Xunit;
using AttributeTxt = RatStats.Module.Infastructure.Reports.AttributeAppraisals;

namespace RatStats.Tests
{
    public class AttributeAppraisalTests
    {
        /// <summary>
        /// Fixes the custom level at 70 %, a tail of 0.15 in the two-sided case, so the fourth
        /// interval in the reports is always the 70 % row. Text output is turned on only when a
        /// path is passed.
        /// </summary>
        static UnrestrictedAttributeAppraisal.ReportData Unrestricted(int universe, int sample, int found, ConfidenceIntervalType interval, string textPath = null)
        {
            var regions = new RecordingRegionManager();
            var viewModel = new UnrestrictedViewModel(regions)
            {
                UniverseSize = universe, SampleSize = sample, NumberOfInterest = found,
                SelectedConfidenceIntervalType = interval,
                SelectedConfidenceLevelType = ConfidenceLevelType.Custom, CustomConfidenceLevel = 70,
                TextFileOutput = textPath != null, TextFileOutputPath = textPath,
            };
            // Validation is asserted before Calculate so that rejected inputs fail here, not later
            // as a missing or stale navigation.
            Assert.True(viewModel.ReadyToProceed());
            viewModel.Calculate();
            // The recorder keeps every request, so the newest entry is the one this Calculate call
            // made.
            Assert.Equal("AttributeAppraisals.UnrestrictedReportView", regions.Requests.Last().Target);
            return (UnrestrictedAttributeAppraisal.ReportData)regions.Requests.Last().Parameters["ReportData"];
        }

        [Fact]
        public void UnrestrictedGivesTheProjectionItsStandardErrorAndTheExactLimits()
        {
            // N = 20, n = 5, 3 found. Summing hypergeometric terms by hand, the largest K with
            // P(X <= 3 | K) above the tail and the least K with P(X >= 3 | K) above it are:
            // tail 0.10 (80 %) 6..17, 0.05 (90 %) 5..18, 0.025 (95 %) 4..18, 0.15 (70 %) 7..16;
            // 18 = N - n + 3 is the most the universe can hold. SE = sqrt(15/20 * 0.6 * 0.4 / 4).
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            // Projected quantity is 20 × 3/5 = 12, or 60 %. SE is sqrt(0.75 × 0.24 / 4) =
            // sqrt(0.045) ≈ 0.2121, which gives 21.21 % and 4.243 items.
            var report = Unrestricted(20, 5, 3, ConfidenceIntervalType.TwoSided, path);

            Assert.Equal(12, report.CI_ProjectedQuantity, 9);
            Assert.Equal(60, report.CI_Percent, 9);
            Assert.Equal(Math.Sqrt(0.045) * 100, report.SE_Percent, 9);
            Assert.Equal(Math.Sqrt(0.045) * 20, report.SE_ProjectedQuantity, 9);
            // The order 80, 90, 95, custom matches the expected limit arrays below, entry by
            // entry.
            var intervals = new[] { report.EightyPercent_ConfidenceInterval, report.NinetyPercent_ConfidenceInterval, report.NinetyFivePercent_ConfidenceInterval, report.CustomPercent_ConfidenceInterval };
            Assert.Equal(new double?[] { 6, 5, 4, 7 }, intervals.Select(i => i.LowerLimitQuantity));
            Assert.Equal(new double?[] { 17, 18, 18, 16 }, intervals.Select(i => i.UpperLimitQuantity));
            // 17 of 20 items is 85 %.
            Assert.Equal(85, report.EightyPercent_ConfidenceInterval.UpperLimitPercent);

            string text = File.ReadAllText(path);
            Assert.Contains("PROJECTED QUANTITY: 12   PERCENT: 60.00%", text);
            // In the custom row, 7 and 16 items are 35.00 % and 80.00 % of the universe of 20.
            Assert.Contains("      70%             7            16     35.00     80.00", text);
        }

        [Fact]
        public void UnrestrictedOneSidedIntervalsAndTheEdgeCounts()
        {
            // A one-sided 90 % interval puts 0.10 in a single tail, so its upper limit equals the
            // two-sided 80 % upper limit of 17, and it has no lower limit.
            var upper = Unrestricted(20, 5, 3, ConfidenceIntervalType.OneSidedUpper).NinetyPercent_ConfidenceInterval;
            Assert.Null(upper.LowerLimitQuantity);
            Assert.Equal(17, upper.UpperLimitQuantity);
            var lower = Unrestricted(20, 5, 3, ConfidenceIntervalType.OneSidedLower).NinetyPercent_ConfidenceInterval;
            Assert.Equal(6, lower.LowerLimitQuantity);
            Assert.Null(lower.UpperLimitPercent);

            // None found: the lower limit is 0; the upper is the largest K with C(20-K,5)/C(20,5) > 0.05.
            var none = Unrestricted(20, 5, 0, ConfidenceIntervalType.TwoSided).NinetyPercent_ConfidenceInterval;
            // With k = 0 the lower bound is 0. The upper bound is 8, because C(12,5)/C(20,5) =
            // 792/15504 ≈ 0.051 > 0.05 while K = 9 gives 462/15504 ≈ 0.030.
            Assert.Equal(0, none.LowerLimitQuantity);
            Assert.Equal(8, none.UpperLimitQuantity);
            // All found: the upper limit is the universe.
            Assert.Equal(20, Unrestricted(20, 5, 5, ConfidenceIntervalType.TwoSided).NinetyFivePercent_ConfidenceInterval.UpperLimitQuantity);
        }

        [Theory]
        [InlineData(10, 11, 0, 80, "SampleSizeTextBox")]
        [InlineData(10, 5, 6, 80, "NumberOfInterestTextBox")]
        [InlineData(10, 5, 1, 100, "CustomConfidenceLevelTextBox")]
        [InlineData(0, 0, 0, 80, "UniverseSizeTextBox")]
        public void UnrestrictedRejectsCountsThatCannotBe(int universe, int sample, int found, double custom, string control)
        {
            // No interval type is set here. The cases are: a sample above the universe, a count
            // found above the sample, a custom level of 100, and a zero universe.
            var viewModel = new UnrestrictedViewModel(new RecordingRegionManager())
            {
                UniverseSize = universe, SampleSize = sample, NumberOfInterest = found,
                SelectedConfidenceLevelType = ConfidenceLevelType.Custom, CustomConfidenceLevel = custom,
            };
            Assert.False(viewModel.ReadyToProceed());
            // Errors are keyed by the binding name of the control that holds the bad value.
            Assert.Contains(viewModel.Errors, e => e.BindingName == control);
        }

        [Fact]
        public void StratifiedCombinesTheStrataAndTheCustomLevelReachesTheReport()
        {
            // Strata (300, 30, 3) and (700, 70, 14): projected 30 + 140; the overall SE is
            // sqrt(0.3^2 SE1^2 + 0.7^2 SE2^2) = 0.0356930 with SE_h = sqrt((N-n)/N p(1-p)/(n-1)).
            var regions = new RecordingRegionManager();
            // The UserDefined level type takes CustomConfidenceLevel, and the report later labels
            // it as 85 %.
            var viewModel = new StratifiedViewModel(regions) { SelectedConfidenceLevelType = ConfidenceLevelType.UserDefined, CustomConfidenceLevel = 85 };
            // Stratum rates are 3/30 = 0.1 and 14/70 = 0.2, so the projection is 300 × 0.1 + 700 ×
            // 0.2 = 170 of 1000 items.
            viewModel.MyStrataData[0].UniverseSize = 300; viewModel.MyStrataData[0].SampleSize = 30; viewModel.MyStrataData[0].NumberOfInterest = 3;
            viewModel.MyStrataData[1].UniverseSize = 700; viewModel.MyStrataData[1].SampleSize = 70; viewModel.MyStrataData[1].NumberOfInterest = 14;
            Assert.True(viewModel.ReadyToProceed());
            viewModel.Calculate();
            var report = (StratifiedAttributeAppraisal.ReportData)regions.Requests.Last().Parameters["ReportData"];

            Assert.Equal(170, report.CI_ProjectedQuantity, 9);
            // SE in items is 1000 × 0.0356930.
            Assert.Equal(35.6930, report.SE_ProjectedQuantity, 3);
            // 170 − 1.2816 × 35.693 ≈ 124.26 for the 80 % lower limit. 170 + 1.4395 × 35.693 ≈
            // 221.38 for the 85 % upper limit.
            Assert.Equal(124.258, report.EightyPercent_ConfidenceInterval.LowerLimitQuantity.Value, 3);
            Assert.Equal(221.381, report.CustomPercent_ConfidenceInterval.UpperLimitQuantity.Value, 3);
            // Stratum 1's SE is sqrt(270/300 × 0.09 / 29) ≈ 0.05285, and × 1.2816 ≈ 6.773 %, so
            // the precision is z × SE_h expressed as a percent.
            Assert.Equal(6.77298, report.StrataData[0].Precision_80PercentCL, 4);

            var reportViewModel = new StratifiedReportViewModel(regions);
            // Passes the report under the same "ReportData" key that Calculate uses when it
            // navigates.
            reportViewModel.OnNavigatedTo(new NavigationContext(new NavigationParameters { { "ReportData", report } }));
            Assert.Equal("85% Confidence Level", reportViewModel.CustomLimitLabel);

            string text = new AttributeTxt.Stratified_TXT(report).TransformText();
            Assert.Contains("PROJECTED QUANTITY: 170   PERCENT: 17.00%", text);
            // The 85 % limits 118.62 and 221.38 appear as whole items, 119 and 221, and as 11.86 %
            // and 22.14 % of 1000.
            Assert.Contains("       85%           119           221     11.86     22.14", text);
        }

        [Fact]
        public void StratifiedRejectsASampleLargerThanItsStratum()
        {
            // Stratified messages are checked by their text through ErrorsWithText rather than by
            // binding name.
            var viewModel = new StratifiedViewModel(new RecordingRegionManager());
            viewModel.MyStrataData[0].UniverseSize = 10; viewModel.MyStrataData[0].SampleSize = 11;
            viewModel.MyStrataData[1].UniverseSize = 10; viewModel.MyStrataData[1].SampleSize = 5; viewModel.MyStrataData[1].NumberOfInterest = 6;
            Assert.False(viewModel.ReadyToProceed());
            Assert.Contains(viewModel.ErrorsWithText, e => e.ErrorContent.Contains("Sample size must be greater than zero and less than or equal to the Frame size"));
            Assert.Contains(viewModel.ErrorsWithText, e => e.ErrorContent.Contains("Number of interest must be greater than zero and less than or equal to the Sample size"));
        }
    }
}
