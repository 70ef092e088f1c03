/*
 * Tests the variable appraisal screens by writing sample values to temporary CSV files and setting
 * up each view model as a user would. Each case runs Process and reads the report from the last
 * recorded navigation. The unrestricted case checks the moments, standard error, t limits and
 * empirical likelihood interval against figures worked out independently, and then checks the text
 * report. The stratified helper pairs the data file with a universe file that gives each stratum's
 * universe size and sample size. The stratified cases check the combined estimate, the written
 * text file and the report screen, and reject strata that ask for more samples than the data file
 * holds.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using Prism.Regions;
using RatStats.Module.Infastructure.Reports.VariableAppraisals;
using RatStats.Module.Interface.ViewModels.VariableAppraisals;
using Xunit;

namespace RatStats.Tests
{
    public class VariableAppraisalStatisticsTests
    {
        /// <summary>
        /// A GUID name gives each call its own file, so tests never share one.
        /// </summary>
        static string TempFile(string extension, params string[] lines)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// These ten values sum to 172, giving the mean of 17.2 used throughout.
        /// </summary>
        static readonly string[] Values = { "12", "15", "9", "22", "18", "30", "11", "14", "25", "16" };

        [Fact]
        public void UnrestrictedGivesMomentsTLimitsAndTheEmpiricalLikelihoodInterval()
        {
            // Worked out independently: mean 17.2, SD 6.646637, skewness 0.807582 and kurtosis
            // −0.096866 (the bias-corrected sample forms), SE 6.646637/√10·√(990/1000), t(0.95, 9)
            // = 1.833113; the EL interval for the mean at 90 % is [14.284167, 20.825929], where
            // −2 log R reaches χ²₁(0.90) = 2.705543.
            var regions = new RecordingRegionManager();
            var viewModel = new UnrestrictedViewModel(regions)
            {
                UniverseSize = 1000, TwoSidedConfidenceLevelPercent = 90, SelectedDataFileFormatType = DataFileFormatType.Examined,
                DataFileInputPath = TempFile(".csv", Values), DataFileSelectedFileType = SupportedFileType.Csv, DataFirstColumn = 1,
            };
            Assert.True(viewModel.ReadyToProceed());
            viewModel.Process();
            Assert.Equal("VariableAppraisals.UnrestrictedReportView", regions.Requests.Last().Target);
            var report = (UnrestrictedVariableAppraisal.ReportData)regions.Requests.Last().Parameters["ReportData"];
            var group = report.ExaminedGroup;

            // The mean is checked to nine places and the other moments to six.
            Assert.Equal(17.2, group.Group_Mean, 9);
            Assert.Equal(6.646636576, group.Group_StandardDeviation, 6);
            Assert.Equal(0.807582328, group.Group_SkewAmt, 6);
            Assert.Equal(-0.096865868, group.Group_KurtAmt, 6);
            // 6.646637/√10 = 2.10183, and multiplying by √0.99 = 0.99499 gives 2.09132.
            Assert.Equal(2.091315376, group.Group_StandardError, 6);
            // The point estimate is the mean times the universe size: 17.2·1000.
            Assert.Equal(17200, group.Group_PointEstimate, 6);
            Assert.Equal(1.8331129, group.NinetyPercent_Confidence.T_Value, 4);
            // 17,200 − 1.8331129·2,091.315 ≈ 13,366.4. The limits use the standard error scaled up
            // by the universe of 1000.
            Assert.Equal(13366.38, group.NinetyPercent_Confidence.LowerLimit, 0);
            Assert.Equal(21033.62, group.NinetyPercent_Confidence.UpperLimit, 0);

            var likelihood = group.EmpiricalLikelihood_Confidence;
            Assert.True(likelihood.Success);
            Assert.Equal(14.284167, (double)likelihood.LowerLimit, 4);
            Assert.Equal(20.825929, (double)likelihood.UpperLimit, 4);
            Assert.Equal(2.705543, (double)likelihood.LowerChiSquareTarget, 5);
            // At each limit the likelihood statistic equals its χ² target, which shows the search
            // ended on the boundary.
            Assert.Equal((double)likelihood.LowerChiSquareTarget, (double)likelihood.ELlower, 5);
            Assert.Equal((double)likelihood.UpperChiSquareTarget, (double)likelihood.ELupper, 5);

            string text = new Unrestricted_TXT(report).TransformText();
            // The text report prints the point estimate with a thousands separator.
            Assert.Contains("17,200", text);
            Assert.Contains("14,284.17", text);
        }

        [Fact]
        public void UnrestrictedSampleOfTwoTakesTheTOfOneDegreeOfFreedom()
        {
            // t(0.90, 1) = tan(0.4π) = 3.077684.
            var regions = new RecordingRegionManager();
            var viewModel = new UnrestrictedViewModel(regions)
            {
                UniverseSize = 1000, TwoSidedConfidenceLevelPercent = 90, SelectedDataFileFormatType = DataFileFormatType.Examined,
                DataFileInputPath = TempFile(".csv", "12", "15"), DataFileSelectedFileType = SupportedFileType.Csv, DataFirstColumn = 1,
            };
            viewModel.Process();
            var report = (UnrestrictedVariableAppraisal.ReportData)regions.Requests.Last().Parameters["ReportData"];
            // Two values leave one degree of freedom. The 80 % two-sided level uses the 0.90
            // quantile, tan(0.4π).
            Assert.Equal(3.077684, report.ExaminedGroup.EightyPercent_Confidence.T_Value, 3);
        }

        [Fact]
        public void EmpiricalLikelihoodNeedsTwoValuesThatDiffer()
        {
            // Neither a single value nor three equal values can support an interval, so both
            // report failure.
            Assert.False(EmpiricalLikelihoodConfidenceInterval.Calculate(new[] { new[] { 5.0 } }, new[] { 1.0 }, 90).Success);
            var equal = EmpiricalLikelihoodConfidenceInterval.Calculate(new[] { new[] { 5.0, 5, 5 } }, new[] { 1.0 }, 90);
            Assert.False(equal.Success);
            Assert.False(string.IsNullOrEmpty(equal.ErrorMessage));
        }

        /// <summary>
        /// Each universe row reads stratum, universe size and sample size, taken from columns 2 and
        /// 3.
        /// </summary>
        static StratifiedViewModel Stratified(RecordingRegionManager regions, params string[] strata)
        {
            return new StratifiedViewModel(regions)
            {
                TwoSidedConfidenceLevelPercent = 90, SelectedDataFileFormatType = DataFileFormatType.Examined,
                DataFileInputPath = TempFile(".csv", Values), DataFileSelectedFileType = SupportedFileType.Csv, DataFirstColumn = 1,
                UniverseFileInputPath = TempFile(".csv", strata), UniverseFileSelectedFileType = SupportedFileType.Csv, UniverseSizeColumn = 2, SampleSizeColumn = 3,
            };
        }

        [Fact]
        public void StratifiedCombinesTheStrataAndBracketsTheStratifiedMean()
        {
            // Stratum 1: the first 4 values (mean 14.5) of 400; stratum 2: the other 6 (mean 19)
            // of 600. Overall 400·14.5 + 600·19 = 17,200 with SE √Σ(N_h·SE_h)².
            var regions = new RecordingRegionManager();
            // The sample sizes 4 + 6 use up all ten values.
            var viewModel = Stratified(regions, "1,400,4", "2,600,6");
            // A text report asked for, as the save dialog that TextFileOutput opens leaves it.
            typeof(TwoStageUnrestrictedViewModel).GetField("_TextFileOutput", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(viewModel, true);
            viewModel.TextFileOutputPath = TempFile(".txt");
            Assert.True(viewModel.ReadyToProceed());
            viewModel.Process();
            Assert.Equal("VariableAppraisals.StratifiedReportView", regions.Requests.Last().Target);
            var report = (StratifiedVariableAppraisal)regions.Requests.Last().Parameters["ReportData"];

            Assert.Equal(new[] { 14.5, 19 }, report.Strata.Select(s => s.ExaminedGroup.Group_Mean));
            Assert.Equal(17200, report.OverallExaminedGroup.Group_PointEstimate, 6);
            // The overall standard error is the root of the summed squares of each stratum's
            // standard error times its universe size.
            double expectedSe = Math.Sqrt(report.Strata.Sum(s => Math.Pow(s.ExaminedGroup.Group_StandardError * s.UniverseSize, 2)));
            Assert.Equal(expectedSe, report.OverallExaminedGroup.Group_StandardError, 9);
            // 1.644853626951 is the normal 0.95 quantile, so the overall 90 % limit uses z rather
            // than t.
            Assert.Equal(17200 - 1.644853626951 * expectedSe, report.OverallExaminedGroup.NinetyPercent_Confidence.LowerLimit, 6);

            var likelihood = report.OverallExaminedGroup.EmpiricalLikelihood_Confidence;
            Assert.True(likelihood.Success);
            // The likelihood interval works on the mean scale, 17.2, not on the total of 17,200.
            Assert.Equal(17.2, (double)likelihood.PointEstimate, 9);
            // The lowest possible weighted mean is 0.4·9 + 0.6·11 = 10.2, from each stratum's
            // smallest value. The highest is 0.4·22 + 0.6·30 = 26.8.
            Assert.InRange((double)likelihood.LowerLimit, 0.4 * 9 + 0.6 * 11, 17.2);
            Assert.InRange((double)likelihood.UpperLimit, 17.2, 0.4 * 22 + 0.6 * 30);
            Assert.Equal((double)likelihood.LowerChiSquareTarget, (double)likelihood.ELlower, 5);
            Assert.Equal((double)likelihood.UpperChiSquareTarget, (double)likelihood.ELupper, 5);
            string text = File.ReadAllText(viewModel.TextFileOutputPath);
            Assert.Contains("17,200.00", text);

            // The report screen's overall row and its View Text, which opens the written file.
            var reportViewModel = new StratifiedReportViewModel(regions);
            reportViewModel.OnNavigatedTo(new NavigationContext(new NavigationParameters { { "ReportData", report } }));
            // The report screen takes the text-output flag and path from the report, so View Text
            // can open the file already written.
            Assert.True(reportViewModel.TextFileOutput);
            Assert.Equal(viewModel.TextFileOutputPath, reportViewModel.TextFileOutputPath);
            // The view's StringFormat for StandardError, padded to 35, must match the text file's
            // STANDARD ERROR line.
            Assert.Contains("STANDARD ERROR" + Screen.Shown(reportViewModel.Groups[0], "VariableAppraisals/StratifiedReportView", "StandardError").PadLeft(35), text);
        }

        [Fact]
        public void StratifiedRejectsStrataWhoseSamplesExceedTheData()
        {
            // The samples of 6 and 6 need 12 values, but the data file holds only 10.
            var error = Assert.Throws<Exception>(() => Stratified(new RecordingRegionManager(), "1,400,6", "2,600,6").Process());
            Assert.Contains("more than the data file", error.Message);
        }
    }
}
