/*
 * Checks sample size determination for attribute, probe-sample and estimated-error-rate designs.
 * The attribute case is verified independently: Cdf sums hypergeometric terms, and Width rebuilds
 * the exact two-sided interval for the chosen size and for every smaller one. The probe-sample
 * case reads the same values from a text file and then, doubled, from an Excel sheet to estimate
 * mean and standard deviation before sizing a cell. ProbeSize recomputes those variable sizes, and
 * the estimated-error-rate case reuses it. Rejection theories assert the binding name validation
 * reports.
 */
using System;
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using RatStats.Module.Infastructure.Reports.SampleSizeDetermination;
using RatStats.Module.Infastructure.SampleSizeDetermination.AttributeSampleSizeSupport;
using RatStats.Module.Infastructure.SampleSizeDetermination.VariableUsingEstimatedErrorRateSupport;
using RatStats.Module.Infastructure.SampleSizeDetermination.VariableUsingProbeSampleSupport;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;
using Xunit;

namespace RatStats.Tests
{
    public class SampleSizeTests
    {
        static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        static T Report<T>(RecordingRegionManager regions, string view)
        {
            // Checks the target view before casting "ReportData" to the expected report type.
            Assert.Equal(view, regions.Requests.Last().Target);
            return (T)regions.Requests.Last().Parameters["ReportData"];
        }

        /// <summary>P(X &lt;= k) for a sample of n from N items of which K are of interest.</summary>
        static double Cdf(int N, int n, int K, int k)
        {
            // Summing logarithms keeps factorials such as 2500! from overflowing a double.
            Func<int, double> logFactorial = m => Enumerable.Range(1, m).Sum(i => Math.Log(i));
            Func<int, int, double> logChoose = (a, b) => logFactorial(a) - logFactorial(b) - logFactorial(a - b);
            // Sums i from max(0, n − (N − K)) to min(k, K); a negative count is clamped to an
            // empty range, which sums to 0. For example, N = 20, n = 5, K = 18, k = 3 leaves only
            // i = 3.
            return Enumerable.Range(Math.Max(0, n - (N - K)), Math.Max(0, Math.Min(k, K) - Math.Max(0, n - (N - K)) + 1))
                .Sum(i => Math.Exp(logChoose(K, i) + logChoose(N - K, n - i) - logChoose(N, n)));
        }

        /// <summary>The exact two-sided interval's width in percent of N, with round(n × rate) found.</summary>
        static double Width(int N, int n, double ratePercent, double tail)
        {
            // Midpoints round up: n = 20 at 2.5 % is 0.5 found, which becomes 1.
            int k = (int)Math.Round(n * ratePercent / 100, MidpointRounding.AwayFromZero);
            // The upper limit is the largest K with P(X ≤ k | K) above the tail, capped at N − n +
            // k, the most items of interest that fit the sample result.
            int upper = Math.Min(Enumerable.Range(0, N + 1).Last(K => Cdf(N, n, K, k) > tail), N - n + k);
            // The lower limit is the least K with P(X ≥ k | K) above the tail, and never below k.
            // When k = 0 the first K, 0, is taken.
            int lower = Math.Max(Enumerable.Range(0, N + 1).First(K => k == 0 || 1 - Cdf(N, n, K, k - 1) > tail), k);
            // For example, N = 20, n = 5, k = 3 with tail 0.05 gives limits 5..18, a width of 65
            // %.
            return (upper - lower) * 100.0 / N;
        }

        [Fact]
        public void AttributeSampleSizeIsTheSmallestSizeWhoseExactIntervalMeetsTheRange()
        {
            // The width rises and falls with round(n × 2.5 %): 402 meets 3 %, 405 does not and 406
            // does again. The size is 402, and no size below it meets the range.
            var regions = new RecordingRegionManager();
            // Only the 95 % level is chosen, so the other level columns stay empty.
            var viewModel = new AttributeSampleSizeViewModel(regions)
            {
                UniverseSize = 2500, AnticipatedRateOfOccurrence = 2.5m, DesiredPrecisionRange = 3,
                IncludeConfidenceLevel_95 = true, TextFileOutput = true, TextFileOutputPath = TempFile(".txt"),
            };
            Assert.True(viewModel.ReadyToProceed());
            viewModel.Process();
            var report = Report<AttributeSampleSize>(regions, "SampleSizeDetermination.AttributeSampleSizeReportView");

            int n = (int)report.SampleSize_CL95;
            Assert.Equal(402, n);
            // The local helper confirms independently that 402's interval is at most 3 % wide.
            Assert.True(Width(2500, n, 2.5, 0.025) <= 3);
            // Range(2, n − 2) covers sizes 2 to 401, and each must miss the 3 % range.
            Assert.All(Enumerable.Range(2, n - 2), m => Assert.True(viewModel.Interval(m, 95, 1.95996398454).difference > 3));
            // 405 misses again above 402, so the width is not monotone in n.
            Assert.True(viewModel.Interval(405, 95, 1.95996398454).difference > 3);
            Assert.Equal("402", report.SampleSize_CL95_TEXT);
            Assert.Equal("", report.SampleSize_CL80_TEXT);
            // The text row shows the level label, then the size right-aligned in 14 characters.
            Assert.Contains("             95%" + "402".PadLeft(14), File.ReadAllText(viewModel.TextFileOutputPath));
        }

        [Theory]
        [InlineData(0, 5, false, 0, "AnticipatedRateOfOccurrence")]
        [InlineData(100, 5, true, 90, "AnticipatedRateOfOccurrence")]
        [InlineData(5, 0, true, 90, "DesiredPrecisionRange")]
        [InlineData(5, 5, false, 0, "ConfidenceLevelMissing")]
        [InlineData(5, 5, true, 100, "ConfidenceLevel_Custom")]
        public void AttributeSampleSizeRejectsInputsWithNoAnswer(decimal rate, decimal range, bool custom, int customLevel, string bindingName)
        {
            // Cases are: rate 0, rate 100, range 0, no level chosen, and a custom level of 100.
            // Two of the binding names are not property names.
            var viewModel = new AttributeSampleSizeViewModel(new RecordingRegionManager())
            {
                UniverseSize = 1000, AnticipatedRateOfOccurrence = rate, DesiredPrecisionRange = range,
                IncludeConfidenceLevel_Custom = custom, ConfidenceLevel_Custom = customLevel,
            };
            Assert.False(viewModel.ReadyToProceed());
            Assert.Contains(viewModel.Errors, e => e.BindingName == bindingName);
        }

        /// <summary>The probe-sample size at one cell, worked out from n0 = (zσ/(Pμ))², n = n0 N/(n0 + N), rounded.</summary>
        static int ProbeSize(double N, double mean, double sd, double z, double precision)
        {
            // Example: N = 5000, mean 110, sd 60.553, z 1.96, precision 0.10. Then z × sd / 11 ≈
            // 10.789, n0 ≈ 116.41, and n = 116.41 × 5000 / 5116.41 ≈ 113.76, which rounds to 114.
            double n0 = Math.Pow(z * sd / (precision * mean), 2);
            return (int)Math.Round(n0 * N / (n0 + N));
        }

        [Fact]
        public void ProbeSampleEstimatesFromTextAndExcelFilesAndSizesEachCell()
        {
            // Values 10, 20, ..., 100: mean 55, sample standard deviation sqrt(9166.67/9) = 30.2765.
            var values = Enumerable.Range(1, 10).Select(i => 10.0 * i).ToList();
            string text = TempFile(".txt");
            // The header line is skipped because DataFileHasHeaders is set.
            File.WriteAllLines(text, new[] { "AMOUNT" }.Concat(values.Select(v => v.ToString())));
            var regions = new RecordingRegionManager();
            var viewModel = new VariableUsingProbeSampleViewModel(regions) { DataFileInputPath = text, DataFileSelectedFileType = SupportedFileType.Text, DataFileHasHeaders = true };
            viewModel.ProcessDataTextFile();
            Assert.Equal(55, viewModel.UniverseMean, 9);
            Assert.Equal(30.276503540974915, viewModel.UniverseStandardDeviation, 9);

            string excel = TempFile(".xlsx");
            var book = new XSSFWorkbook();
            var sheet = book.CreateSheet("Probe");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("AMOUNT");
            for (int i = 0; i < values.Count; i++)
            {
                // Doubling every value doubles both the mean, to 110, and the standard deviation,
                // to 60.553.
                sheet.CreateRow(i + 1).CreateCell(0).SetCellValue(values[i] * 2);
            }
            using (var stream = File.Create(excel))
            {
                book.Write(stream);
            }
            viewModel.DataFileInputPath = excel;
            viewModel.DataFileSelectedFileType = SupportedFileType.Excel;
            viewModel.DataFileLoadExcelSheets();
            // Loading selects the workbook's only sheet by name.
            Assert.Equal("Probe", viewModel.SelectedDataSpreadsheet);
            // A2 skips the heading written in A1.
            viewModel.DataFirstCell = "A2";
            viewModel.ProcessExcelFile();
            Assert.Equal(110, viewModel.UniverseMean, 9);
            Assert.Equal(60.55300708194983, viewModel.UniverseStandardDeviation, 9);

            // Sizing uses the Excel estimates, since they were the last data loaded.
            viewModel.UniverseSize = 5000;
            viewModel.IncludeConfidenceLevel_95 = true;
            viewModel.IncludePrecision_10 = true;
            Assert.True(viewModel.ReadyToProceed());
            viewModel.Process();
            var report = Report<VariableUsingProbeSample>(regions, "SampleSizeDetermination.VariableUsingProbeSampleReportView");
            Assert.Equal(ProbeSize(5000, 110, 60.55300708194983, 1.95996398454, 0.10), report.CL95_SP10);
            Assert.Equal(114, report.CL95_SP10);
            Assert.Equal("114", report.CL95_SP10_TEXT);
            // The other levels and precisions are chosen from the start; 10 % is the fourth column.
            string reportText = new VariableUsingProbeSample_TXT(report).TransformText();
            Assert.Contains("ESTIMATED MEAN: 110.00", reportText);
            // The label takes 13 characters and each column 14, so the fourth column starts at 13
            // + 3 × 14 = 55.
            Assert.Equal("114", reportText.Split('\n').Single(l => l.StartsWith("       95%")).Substring(13 + 3 * 14, 14).Trim());
        }

        [Fact]
        public void EstimatedErrorRateEstimatesTheErrorsAndSizesEachCell()
        {
            // p = 0.1, μ = 100,000 / 1,000 = 100, σ = 50: errors have mean 10 and standard
            // deviation sqrt(0.1 (2500 + 10000) - 0.01 * 10000) = sqrt(1150).
            var regions = new RecordingRegionManager();
            var viewModel = new VariableUsingEstimatedErrorRateViewModel(regions)
            {
                UniverseSize = 1000, AnticipatedErrorRate = 10, TotalAmount = 100000, StandardDeviation = 50,
                IncludeConfidenceLevel_90 = true, IncludeConfidenceLevel_Custom = true, ConfidenceLevel_Custom = 85,
                IncludePrecision_10 = true, IncludePrecision_Custom = true, Precision_Custom = 90,
                TextFileOutput = true, TextFileOutputPath = TempFile(".txt"),
            };
            Assert.True(viewModel.ReadyToProceed());
            viewModel.Process();
            var report = Report<VariableUsingEstimatedErrorRate>(regions, "SampleSizeDetermination.VariableUsingEstimatedErrorRateReportView");

            // The mean of errors is p × μ = 0.1 × 100 = 10. The SD is sqrt(0.1 × (2500 + 10000) −
            // 0.01 × 10000) = sqrt(1150) ≈ 33.91.
            Assert.Equal(10, report.EstimatedMean, 9);
            Assert.Equal(Math.Sqrt(1150), report.EstimatedStandardDeviation, 9);
            // z = 1.645, so 1.645 × 33.91 / (0.10 × 10) ≈ 55.78, n0 ≈ 3111, and n = 3111 × 1000 /
            // 4111 ≈ 757.
            Assert.Equal(757, report.CL90_SP10);
            Assert.Equal(ProbeSize(1000, 10, Math.Sqrt(1150), 1.4395314709384563, 0.90), report.CLCUSTOM_SPCUSTOM);
            // At 85 %/90 %, n0 = (1.4395 × 33.91 / 9)² ≈ 29.4, so n ≈ 28.6, which rounds to 29.
            // Its text carries "(*)" and ShowNoteWarning is set.
            Assert.Equal("29 (*)", report.CLCUSTOM_SPCUSTOM_TEXT);
            Assert.True(report.ShowNoteWarning);
            Assert.Equal("", report.CL80_SP10_TEXT);
            string text = File.ReadAllText(viewModel.TextFileOutputPath);
            Assert.Contains("ESTIMATED STANDARD DEVIATION OF ERRORS: 33.91", text);
            // The 85 %/10 % cell: n0 ≈ 2383 gives 2383 × 1000 / 3383 ≈ 704.
            Assert.Contains("       85%              704        29 (*)", text);
        }

        [Theory]
        [InlineData(0, 40, "AnticipatedErrorRate")]
        [InlineData(100, 40, "AnticipatedErrorRate")]
        [InlineData(10, 100, "PrecisionMissing")]
        public void EstimatedErrorRateRejectsRatesAndPrecisionsOutOfRange(double rate, double customPrecision, string bindingName)
        {
            // Rates of 0 and 100 are rejected; a custom precision of 100 is reported under
            // PrecisionMissing.
            var viewModel = new VariableUsingEstimatedErrorRateViewModel(new RecordingRegionManager())
            {
                UniverseSize = 1000, AnticipatedErrorRate = rate, TotalAmount = 1000, StandardDeviation = 1,
                IncludeConfidenceLevel_80 = true, IncludePrecision_Custom = true, Precision_Custom = customPrecision,
            };
            Assert.False(viewModel.ReadyToProceed());
            Assert.Contains(viewModel.Errors, e => e.BindingName == bindingName);
        }
    }
}
