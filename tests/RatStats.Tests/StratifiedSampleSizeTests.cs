/*
 * Drives the stratified sample-size and boundary screens' view models as a user would, then checks
 * their results against values worked by hand. Each sample-size case runs Process and takes the
 * report from the last navigation request that RecordingRegionManager recorded under "ReportData".
 * It then checks the per-stratum cells, the text report and the report screen. The boundary cases
 * build a 60-row frame of squared amounts and call the stratify method that matches the chosen
 * optimization type, as the screen's own Process does. The last two cases check that the boundary
 * screen rejects an out-of-range seed and that the frame distribution screen rejects a short row
 * in a text frame file.
 */
using System;
using System.IO;
using System.Linq;
using Prism.Regions;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.Reports.SampleSizeDetermination;
using RatStats.Module.Infastructure.SampleSizeDetermination.StratifiedVariableBoundarySupport;
using RatStats.Module.Infastructure.SampleSizeDetermination.VariableForStratifiedSupport;
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;
using Xunit;

namespace RatStats.Tests
{
    public class StratifiedSampleSizeTests
    {
        /// <summary>
        /// Each strata tuple gives one stratum's estimated mean, standard deviation and universe
        /// size. The method returns the report that Process hands to navigation, so callers can
        /// inspect every cell.
        /// </summary>
        static VariableForStratified Stratified(SampleSizeStratifedTotalSampleType total, params (decimal Mean, decimal Sd, decimal N)[] strata)
        {
            var regions = new RecordingRegionManager();
            var viewModel = new VariableForStratifiedViewModel(regions);
            // The loop indexes Strata straight after this line, so the count must be set first for
            // the rows to exist.
            viewModel.NumberOfStrata = strata.Length;
            for (int i = 0; i < strata.Length; i++)
            {
                var s = viewModel.Strata[i];
                s.Name = "S" + (i + 1); s.EstimatedMean = strata[i].Mean; s.EstimatedStandardDeviation = strata[i].Sd; s.EstimatedUniverseSize = strata[i].N;
            }
            // Clears the 80, 90 and 99 % levels and the preset precisions so that the grid keeps
            // 95 %, the 10 % column and a custom 7 % column.
            viewModel.IncludeConfidenceLevel_80 = viewModel.IncludeConfidenceLevel_90 = viewModel.IncludeConfidenceLevel_99 = false;
            viewModel.IncludePrecision_1 = viewModel.IncludePrecision_2 = viewModel.IncludePrecision_5 = viewModel.IncludePrecision_15 = false;
            viewModel.IncludePrecision_Custom = true;
            viewModel.Precision_Custom = 7;
            viewModel.TotalSampleSizeKnown = total;
            // Only the known-total cases allocate this 100. The unknown-total case works out its
            // own n, which is 70.66 in the first test.
            viewModel.TotalSampleSize = 100;
            // Asserting readiness first makes a validation failure show up here rather than as a
            // missing navigation below.
            Assert.True(viewModel.ReadyToProceed());
            viewModel.Process();
            // The target is checked before the cast, so a navigation to another view fails with a
            // clear message.
            Assert.Equal("SampleSizeDetermination.VariableForStratifiedReportView", regions.Requests.Last().Target);
            return (VariableForStratified)regions.Requests.Last().Parameters["ReportData"];
        }

        [Fact]
        public void UnknownTotalGivesNeymanSizesAndCapsAStratumAtItsUniverse()
        {
            // 95 %, 10 % of the mean: n = (Σ W S)² / ((0.1 · mean / z)² + Σ W S² / N) = 70.66,
            // shared by N_h S_h: 39.25 and 31.40, rounded up.
            var report = Stratified(SampleSizeStratifedTotalSampleType.SampleSizeUnknown, (100, 50, 1000), (500, 200, 200));
            // N_h·S_h is 1000·50 = 50,000 and 200·200 = 40,000. So 70.66·5/9 = 39.25 rounds up to
            // 40, and 70.66·4/9 = 31.40 rounds up to 32.
            Assert.Equal(new[] { "40", "32" }, report.Strata.Select(s => s.ConfidenceLimit_NinetyFivePercent.Precision_TenPercent.STRSAMPLESIZETEXT));
            // The 80 % level was cleared above, so its cells stay null.
            Assert.Null(report.Strata[0].ConfidenceLimit_EightyPercent.Precision_TenPercent.STRSAMPLESIZETEXT);
            string text = new VariableForStratifiedUnknown_TXT(report).TransformText();
            // The text report's 95 % row shows the allocated total 40 + 32 = 72, right-aligned in
            // a 14-character column.
            Assert.Contains("       95%" + "72".PadLeft(14), text);
            // The heading row pairs the 10 % column with the custom column, whose label comes from
            // Precision_Custom = 7.
            Assert.Contains("10% PREC." + "7% PREC.".PadLeft(14), text);

            // A stratum of 20 whose share (31.6) is larger than it is taken whole.
            var capped = Stratified(SampleSizeStratifedTotalSampleType.SampleSizeUnknown, (100, 50, 1000), (500, 2000, 20));
            string cappedText = capped.Strata[1].ConfidenceLimit_NinetyFivePercent.Precision_TenPercent.STRSAMPLESIZETEXT;
            // A capped cell shows the stratum's universe size followed by a # marker.
            Assert.Contains("#", cappedText);
            Assert.StartsWith("20", cappedText);
        }

        [Fact]
        public void KnownTotalIsAllocatedByNeymanAndItsPrecisionReported()
        {
            var report = Stratified(SampleSizeStratifedTotalSampleType.SampleSizeKnown, (100, 50, 1000), (500, 200, 200));
            // Shares of 100 by N_h S_h (50,000 and 40,000): 55.6 and 44.4, each rounded up.
            long[] n = report.Strata.Select(s => s.SampleSize).ToArray();
            // 100·5/9 = 55.6 rounds up to 56, and 100·4/9 = 44.4 rounds up to 45.
            Assert.Equal(new long[] { 56, 45 }, n);
            // Rounding both shares up pushes the allocated total one past the requested 100, and
            // the report flags this.
            Assert.Equal(101, report.ActualTotalSampleSize);
            Assert.True(report.SampleSizeRoundingWarning);
            // The precision reached at 95 %: z · sqrt(Σ W² S² / n (1 - n / N)) / mean.
            double se = Math.Sqrt(Math.Pow(1000 / 1200.0, 2) * 2500 / n[0] * (1 - n[0] / 1000.0) + Math.Pow(200 / 1200.0, 2) * 40000 / n[1] * (1 - n[1] / 200.0));
            // 1.95996398454 is the two-sided 95 % normal quantile. The mean is (100·1000 +
            // 500·200)/1200 = 200,000/1200.
            Assert.Equal(1.95996398454 * se / (200000 / 1200.0), (double)report.OverallConfidenceLimit_NinetyFivePercent.Precision_Percent, 4);
            string text = new VariableForStratifiedKnown_TXT(report).TransformText();
            Assert.Contains("REQUESTED SAMPLE SIZE: 100   ALLOCATED: 101", text);
            // The report screen shows the same precision as the text, and the custom column's heading.
            var reportViewModel = new VariableForStratifiedReportViewModel(new RecordingRegionManager());
            // The report screen is given the same "ReportData" parameter that the sample-size
            // screen navigated with.
            reportViewModel.OnNavigatedTo(new NavigationContext(new NavigationParameters { { "ReportData", report } }));
            string view = "SampleSizeDetermination/VariableForStratifiedReportView";
            // Screen.Shown applies the view's StringFormat to the bound property, so this checks
            // that the screen and the text print the same characters, padded to 21.
            Assert.Contains("       95%" + Screen.Shown(reportViewModel, view, "TOTAL_CL95_SAMPLE_PRECISION").PadLeft(21), text);
            // The custom column heading follows Precision_Custom = 7.
            Assert.Equal("7%", Screen.Shown(reportViewModel, view, "SPCUSTOM_HEADER"));
        }

        [Fact]
        public void KnownTotalLargerThanEveryStratumTakesEachWhole()
        {
            // Shares of 100 by N_h S_h (1,000 and 2,000): 34 and 67, more than 20 and 40.
            var report = Stratified(SampleSizeStratifedTotalSampleType.SampleSizeKnown, (100, 50, 20), (500, 50, 40));
            // N_h·S_h is 20·50 = 1000 and 40·50 = 2000. The shares 33.3 and 66.7 round up to 34
            // and 67, which exceed 20 and 40, so each stratum is capped at its frame.
            Assert.Equal(new long[] { 20, 40 }, report.Strata.Select(s => s.SampleSize));
            // With every stratum taken whole, each 1 − n/N term is zero, so the reported precision
            // is 0.
            Assert.Equal(0, report.OverallConfidenceLimit_NinetyFivePercent.Precision_Percent);
        }
    }
}

namespace RatStats.Tests
{
    public class StratifiedBoundaryTests
    {
        /// <summary>
        /// Amounts are i²·10 for i from 1 to 60, so they run from 10 to 36,000, strictly increasing
        /// and skewed toward the top. A null seed leaves the randomizer unseeded.
        /// </summary>
        static StratifiedVariableBoundary Boundary(StratifiedVariableBoundaryOptimizationType type, double? seed)
        {
            var data = new StratifiedVariableBoundaryDataset();
            for (int i = 1; i <= 60; i++)
            {
                data.DataRows.Add(new StratifiedVariableBoundaryDataRow { Amount = i * i * 10m });
            }
            // As the screen's Process sets it up.
            var boundary = new StratifiedVariableBoundary
            {
                DS = data, RandomizerSeed = seed, UserRequestedStrataCount = 3, UserRequestedSampleSize = 30,
                UserRequestedErrorRate = 0.05m, UserRequestedOptimizationType = type,
            };
            // Equal allocation goes through the attribute-estimate path, and every other type goes
            // through the variable-estimate path.
            if (type == StratifiedVariableBoundaryOptimizationType.EQUAL_ALLOCATION)
            {
                boundary.StratifyForAttributeEstimate();
            }
            else
            {
                boundary.StratifyForVariableEstimate();
            }
            return boundary;
        }

        [Fact]
        public void EqualAllocationSplitsTheSortedFrameIntoEqualCounts()
        {
            var boundary = Boundary(StratifiedVariableBoundaryOptimizationType.EQUAL_ALLOCATION, null);
            // 60 rows fall into three strata of 20 each, and the sample of 30 is split 10 per
            // stratum.
            Assert.Equal(new long[] { 20, 20, 20 }, boundary.Strata.Select(s => s.FrameCount));
            Assert.Equal(new[] { 10, 10, 10 }, boundary.Strata.Select(s => s.SampleSize));
            // In sorted order the 20th amount is 20²·10 = 4,000 and the 40th is 40²·10 = 16,000.
            // The top stratum's bound is not checked.
            Assert.Equal(new[] { 4000m, 16000m }, boundary.Strata.Take(2).Select(s => s.MaximumBounds));
        }

        [Fact]
        public void StrataByLabelAreBoundedByTheSmallestAndLargestAmounts()
        {
            var data = new StratifiedVariableBoundaryDataset();
            // The labels are interleaved and unsorted, so the bounds cannot simply come from the
            // first and last rows.
            foreach (var row in new[] { (50m, "A"), (10m, "B"), (90m, "A"), (30m, "B") })
            {
                data.DataRows.Add(new StratifiedVariableBoundaryDataRow { Amount = row.Item1, Label = row.Item2 });
            }
            var boundary = new StratifiedVariableBoundary
            {
                DS = data, UserRequestedSampleSize = 2, UserRequestedErrorRate = 0.05m,
                UserRequestedOptimizationType = StratifiedVariableBoundaryOptimizationType.STRATA_PER_LABEL,
            };
            boundary.StratifyByLabel();
            // The overall bounds span both labels, from the smallest amount 10 to the largest 90.
            Assert.Equal(new[] { 10m, 90m }, new[] { boundary.OverallMinimalBounds, boundary.OverallMaximumBounds });
        }

        [Fact]
        public void VariableEstimateSearchAcceptsStepsAndRepeatsForTheSameSeed()
        {
            // The two runs use the same seed, so the search must repeat its result exactly.
            var first = Boundary(StratifiedVariableBoundaryOptimizationType.C_ESTIMATE, 4242);
            var again = Boundary(StratifiedVariableBoundaryOptimizationType.C_ESTIMATE, 4242);
            var attributeAndVariable = Boundary(StratifiedVariableBoundaryOptimizationType.B_ESTIMATE, 4242);
            Assert.Equal(first.Strata.Select(s => s.MaximumBounds), again.Strata.Select(s => s.MaximumBounds));
            // Every one of the 60 rows ends up in some stratum.
            Assert.Equal(60, first.Strata.Sum(s => s.FrameCount));
            // From the same random start, the two aims accept different steps; a search that
            // accepted none would end where it began for both.
            Assert.NotEqual(first.Strata.Select(s => s.MaximumBounds), attributeAndVariable.Strata.Select(s => s.MaximumBounds));
        }

        [Fact]
        public void BoundaryScreenRejectsASeedOutOfRange()
        {
            // The seed 2e15 is twice the 10^15 that the error message names.
            var viewModel = new StratifiedVariableBoundaryViewModel(new RecordingRegionManager())
            {
                UserRequestedOptimizationType = StratifiedVariableBoundaryOptimizationType.B_ESTIMATE,
                SelectedSeedGenerationType = SeedGenerationType.USERPROVIDE,
                UserProvidedSeed = 2e15,
                DataFileInputPath = "frame.txt",
            };
            Assert.False(viewModel.ReadyToProceed());
            // The error must be attached to the seed text box's binding name for the screen to
            // show it there.
            Assert.Contains(viewModel.Errors, e => e.BindingName == "UserSeedTextBox" && e.ErrorContent.Contains("10^15"));
        }

        [Fact]
        public void FrameDistributionRejectsADataRowMissingAField()
        {
            // A GUID file name keeps runs from colliding. Row 2 has three fields where the others
            // have four.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(path, new[] { "100 A 5 2", "200 A 5", "300 A 5 2" });
            var viewModel = new FrameDistributionViewModel(new RecordingRegionManager()) { DataFileInputPath = path, DataFileSelectedFileType = SupportedFileType.Text };
            // Assert.Throws needs the exact type Exception, not a subclass.
            var error = Assert.Throws<Exception>(() => viewModel.ProcessDataTextFile());
            Assert.Contains("Missing Data in Row 2", error.Message);
        }
    }
}
