/*
 * Tests the variable appraisal screens end to end: each test writes its input to temporary files,
 * sets a view model's properties, calls Process, and checks the report object that Process hands
 * to navigation. The RecordingRegionManager passed to each view model keeps the navigation
 * requests, and Report reads the last one, so Process must run before Report is called. Several
 * tests then give that report to the matching report view model, or render its text report, to
 * check the figures shown on screen against the printed ones. TwoStage builds the shared CSV setup
 * for the two-stage unrestricted tests, which then override single properties before calling
 * Process.
 */
using System;
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using Prism.Regions;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.Reports.VariableAppraisals;
using RatStats.Module.Infastructure.VariableAppraisal.RHCTwoStageSupport;
using RatStats.Module.Infastructure.VariableAppraisal.StratifiedClusterSupport;
using RatStats.Module.Infastructure.VariableAppraisal.StratifiedMultistageSupport;
using RatStats.Module.Infastructure.VariableAppraisal.TwoStageUnrestrictedSupport;
using RatStats.Module.Interface.ViewModels.VariableAppraisals;
using Xunit;

namespace RatStats.Tests
{
    public class VariableAppraisalTests
    {
        /// <summary>
        /// Writes the lines to a new file in the temp directory, named with a GUID in "N" format
        /// (32 hex digits, no hyphens) so parallel tests never collide. With no lines it makes an
        /// empty file, whose path later serves as an output target to be overwritten.
        /// </summary>
        static string TempFile(string extension, params string[] lines)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// Checks that the last navigation request went to the named view, then casts its
        /// "ReportData" parameter to the expected report type. Last throws if Process never
        /// navigated, and a wrong type fails the cast.
        /// </summary>
        static T Report<T>(RecordingRegionManager regions, string view)
        {
            Assert.Equal(view, regions.Requests.Last().Target);
            return (T)regions.Requests.Last().Parameters["ReportData"];
        }

        /// <summary>
        /// Data values are read from column 1, and the second value of a pair from column 2. Frame
        /// rows are "id,size,sample", so column 2 is a unit's secondary-unit count and column 3 its
        /// sample size. Every test built here samples 2 primary units out of 5, and secondary units
        /// default to AllOne until a test changes them.
        /// </summary>
        static TwoStageUnrestrictedViewModel TwoStage(RecordingRegionManager regions, DataFileFormatType format, string[] data, params string[] frame)
        {
            return new TwoStageUnrestrictedViewModel(regions)
            {
                DataFileInputPath = TempFile(".csv", data), DataFileSelectedFileType = SupportedFileType.Csv, SelectedDataFileFormatType = format,
                DataFirstColumn = 1, DataSecondColumn = 2,
                UniverseFileInputPath = TempFile(".csv", frame), UniverseFileSelectedFileType = SupportedFileType.Csv,
                UniverseSizeColumn = 2, SampleSizeColumn = 3,
                NumberOfPrimaryUnitsInSample = 2, NumberOfPrimaryUnitsInUniverse = 5,
                SelectedSecondaryUnitsInUniverseType = SecondaryUnitsInUniverseType.AllOne,
            };
        }

        [Fact]
        public void TwoStageUnrestrictedEstimatesEachPrimaryUnitAndTheirSum()
        {
            // Unit 1: 10 secondary units, 3 sampled (10, 20, 30): mean 20, estimate 200, standard
            // deviation 10, standard error 10/√3·√(7/10). Unit 2: 20 units, 2 sampled (5, 15):
            // mean 10, estimate 200.
            var regions = new RecordingRegionManager();
            // Of 100 secondary units, so the overall row is the universe total 400·5/2 and its
            // standard error is scaled to the total, as the text report prints them.
            var viewModel = TwoStage(regions, DataFileFormatType.ExaminedAmt, new[] { "10", "20", "30", "5", "15" }, "1,10,3", "2,20,2");
            // Switching to Known with a count of 100 is what scales the overall row to the
            // universe, as the test's opening comment describes.
            viewModel.SelectedSecondaryUnitsInUniverseType = SecondaryUnitsInUniverseType.Known;
            viewModel.NumberOfSecondaryUnitsInUniverse = 100;
            viewModel.Process();
            var report = Report<TwoStageUnrestricted>(regions, "VariableAppraisals.TwoStageUnrestrictedReportView");

            // Each unit's estimate is its secondary-unit count times its sample mean: 10·20 = 200
            // and 20·10 = 200.
            Assert.Equal(new[] { 200.0, 200.0 }, report.MyPrimaryUnits.Select(u => u.ExaminedGroup.Group_PointEstimate));
            Assert.Equal(10, report.MyPrimaryUnits[0].ExaminedGroup.Group_StandardDeviation, 9);
            // The standard error is s/√n times the finite population factor √(1−n/N):
            // 10/√3·√(1−3/10).
            Assert.Equal(10 / Math.Sqrt(3) * Math.Sqrt(0.7), report.MyPrimaryUnits[0].ExaminedGroup.Group_StandardError, 9);
            Assert.Equal(400, report.OverallExaminedGroup.Group_PointEstimate, 9);
            string text = new TwoStageUnrestricted_TXT(report).TransformText();
            Assert.Contains("       200", text);

            var reportViewModel = new TwoStageUnrestrictedReportViewModel(regions);
            reportViewModel.OnNavigatedTo(new NavigationContext(new NavigationParameters { { "ReportData", report } }));
            // Reads a property by name through reflection, because the row types of the report
            // view model are not named in this test. A misspelled name makes GetProperty return
            // null and the call throw.
            Func<object, string, object> field = (row, name) => row.GetType().GetProperty(name).GetValue(row);
            // In the default selection Groups holds exactly one row, the overall one.
            var overall = Assert.Single(reportViewModel.Groups);
            // "1,000" is the universe total 400·5/2 in the "#,##0" style.
            string shown = Screen.Shown(overall, "VariableAppraisals/TwoStageUnrestrictedReportView", "PointEstimate");
            Assert.Equal("1,000", shown);
            // The text report's overall line prints the secondary-unit count right-aligned in 59
            // characters, followed by the same point estimate the screen shows, right-aligned in
            // 16.
            Assert.Contains("100".PadLeft(59) + shown.PadLeft(16), text);
            Assert.Contains("STANDARD ERROR" + ((double)field(overall, "StandardError")).ToString("#,##0").PadLeft(65), text);
            // The screen's overall standard error equals the report's value multiplied by the 100
            // secondary units.
            Assert.Equal(report.OverallExaminedGroup.Group_StandardError * 100, (double)field(overall, "StandardError"), 9);
            // With Select mode and index 1, Groups[0] describes the second unit, whose sample (5,
            // 15) has mean 10.
            reportViewModel.SelectionType = PrimaryUnitSelectionType.Select;
            reportViewModel.SelectedPrimaryUnitIndex = 1;
            Assert.Equal(10.0, field(reportViewModel.Groups[0], "Mean"));
        }

        [Fact]
        public void TwoStageUnrestrictedReadsEachPairFormatsColumns()
        {
            // Examined 10 and audited 8 with "examined and difference" (the second column is the
            // audited amount on this screen), and with "examined and audited" (its second column
            // is the difference): both give a difference of 2 and an audited value of 8.
            foreach (var format in new[] { DataFileFormatType.ExaminedDifference, DataFileFormatType.ExaminedAudited })
            {
                // The second column is chosen so both formats describe the same pair: audited 8
                // for ExaminedDifference, difference 2 for ExaminedAudited. Each frame unit
                // samples 2 rows, so the four data rows are used up exactly.
                string second = format == DataFileFormatType.ExaminedDifference ? "8" : "2";
                var regions = new RecordingRegionManager();
                TwoStage(regions, format, new[] { "10," + second, "10," + second, "10," + second, "10," + second }, "1,10,2", "2,10,2").Process();
                var row = Report<TwoStageUnrestricted>(regions, "VariableAppraisals.TwoStageUnrestrictedReportView").MyPrimaryUnits[0].DataRows[0];
                Assert.Equal(new[] { 10.0, 8, 2 }, new[] { row.ExaminedValue, row.AuditedValue, row.DifferenceValue });
            }
        }

        [Fact]
        public void TwoStageUnrestrictedReadsCsvColumnsPastAnEmptyCell()
        {
            // Column B is left empty in both files, so the values stand in the columns chosen.
            var regions = new RecordingRegionManager();
            // The data's amounts and the frame's sizes sit in column C, and the frame's sample
            // sizes in column D. The trailing 1s in the data are never read. Unit 1 takes (10,
            // 20), mean 15, so 10·15 = 150; unit 2 takes (5, 15), mean 10, so 20·10 = 200.
            var viewModel = TwoStage(regions, DataFileFormatType.ExaminedAmt, new[] { "a,,10,1", "b,,20,1", "c,,5,1", "d,,15,1" }, "1,,10,2", "2,,20,2");
            viewModel.DataFirstColumn = 3;
            viewModel.UniverseSizeColumn = 3;
            viewModel.SampleSizeColumn = 4;
            viewModel.Process();
            var report = Report<TwoStageUnrestricted>(regions, "VariableAppraisals.TwoStageUnrestrictedReportView");
            Assert.Equal(new[] { 150.0, 200.0 }, report.MyPrimaryUnits.Select(u => u.ExaminedGroup.Group_PointEstimate));
        }

        [Fact]
        public void TwoStageUnrestrictedReadsExcelSheetsWhoseColumnAIsEmpty()
        {
            // Both sheets leave column A empty and have a heading in row 1: data IDs in B and
            // amounts in C, frame IDs in B, frame sizes in C and sample sizes in D.
            Func<string, object[][], string> workbook = (name, rows) =>
            {
                // An empty temp file supplies a unique .xlsx path, which File.Create below
                // overwrites with the workbook.
                string path = TempFile(".xlsx");
                var book = new XSSFWorkbook();
                var sheet = book.CreateSheet(name);
                for (int r = 0; r < rows.Length; r++)
                {
                    var row = sheet.CreateRow(r);
                    for (int c = 0; c < rows[r].Length; c++)
                    {
                        if (rows[r][c] is string text) row.CreateCell(c + 1).SetCellValue(text);
                        else row.CreateCell(c + 1).SetCellValue(Convert.ToDouble(rows[r][c]));
                    }
                }
                using (var stream = File.Create(path)) book.Write(stream);
                return path;
            };
            var regions = new RecordingRegionManager();
            // The empty CSVs are replaced by workbooks below.
            var viewModel = TwoStage(regions, DataFileFormatType.ExaminedAmt, new string[0]);
            viewModel.DataFileInputPath = workbook("Claims", new[] { new object[] { "ID", "Paid" }, new object[] { "a", 10 }, new object[] { "b", 20 },
                new object[] { "c", 30 }, new object[] { "d", 5 }, new object[] { "e", 15 } });
            viewModel.DataFileSelectedFileType = SupportedFileType.Excel;
            // The sheets are loaded once the path and file type are set, and before a first cell
            // is chosen. C2 skips the heading row and points at the Paid column.
            viewModel.DataFileLoadExcelSheets();
            viewModel.DataFirstCell = "C2";
            // Frame sizes 10 and 20 with samples 3 and 2 give the same figures as the first test:
            // 200 and 200.
            viewModel.UniverseFileInputPath = workbook("Frame", new[] { new object[] { "Unit", "Frame", "Sample" }, new object[] { 1, 10, 3 }, new object[] { 2, 20, 2 } });
            viewModel.UniverseFileSelectedFileType = SupportedFileType.Excel;
            viewModel.UniverseFileLoadExcelSheets();
            viewModel.UniverseSizeCell = "C2";
            viewModel.SampleSizeCell = "D2";
            viewModel.Process();
            var report = Report<TwoStageUnrestricted>(regions, "VariableAppraisals.TwoStageUnrestrictedReportView");
            Assert.Equal(new[] { 200.0, 200.0 }, report.MyPrimaryUnits.Select(u => u.ExaminedGroup.Group_PointEstimate));
        }

        [Fact]
        public void TwoStageUnrestrictedRejectsASampleLargerThanItsUnitOrData()
        {
            // In the first setup unit 1 asks for 3 samples from only 2 secondary units. In the
            // second, the frame needs 3 + 2 = 5 data values but the file holds only 3. ThrowsAny
            // accepts any exception type.
            var larger = TwoStage(new RecordingRegionManager(), DataFileFormatType.ExaminedAmt, new[] { "1", "2", "3" }, "1,2,3", "2,2,1");
            Assert.ThrowsAny<Exception>(() => larger.Process());
            var shortData = TwoStage(new RecordingRegionManager(), DataFileFormatType.ExaminedAmt, new[] { "1", "2", "3" }, "1,10,3", "2,10,2");
            Assert.ThrowsAny<Exception>(() => shortData.Process());
        }

        [Fact]
        public void TwoStageUnrestrictedGivesUnderstatementsTheirSpreadAndLimits()
        {
            // Audited above examined: unit 1's differences -2 and +2 cancel, with standard deviation
            // √8; unit 2's are -3 and -1, so the projected difference is negative and has limits.
            var regions = new RecordingRegionManager();
            // With ExaminedDifference the second column is the audited amount, so the differences
            // are 10−12 = −2, 10−8 = 2, 10−13 = −3 and 10−11 = −1.
            TwoStage(regions, DataFileFormatType.ExaminedDifference, new[] { "10,12", "10,8", "10,13", "10,11" }, "1,10,2", "2,10,2").Process();
            var report = Report<TwoStageUnrestricted>(regions, "VariableAppraisals.TwoStageUnrestrictedReportView");
            Assert.Equal(Math.Sqrt(8), report.MyPrimaryUnits[0].DifferenceGroup.Group_StandardDeviation, 9);
            var difference = report.OverallDifferenceGroup;
            // The test checks only the sign of the estimate and that the 95% limits surround it,
            // not their values.
            Assert.True(difference.Group_TEMEST < 0);
            Assert.True(difference.NinetyFivePercent_Confidence.LowerLimit < difference.Group_TEMEST && difference.Group_TEMEST < difference.NinetyFivePercent_Confidence.UpperLimit);
        }

        [Fact]
        public void RhcTwoStageWeightsEachUnitByItsGroup()
        {
            // Unit A: 10 secondary units, sample 2 (5, 7), size 4 in a group of size 10: 10/4·6·10 = 150.
            // Unit B: 20 secondary units, sample 3 (1, 2, 3), size 5 in a group of 10: 10/5·2·20 = 80.
            var regions = new RecordingRegionManager();
            // Primary-unit rows are space-separated: identifier, secondary units, sample size,
            // then the size and group size used in the test's opening comment, then one further
            // field. Data values are used up in order: the first two go to A, the next three to B.
            var viewModel = new RHCTwoStageViewModel(regions)
            {
                DataFileInputPath = TempFile(".txt", "5", "7", "1", "2", "3"), DataFileSelectedFileType = SupportedFileType.TXT,
                SelectedDataFileFormatType = DataFileFormatType.EXAMINED_ONLY, DataFirstColumn = 1,
                PrimaryUnitFileInputPath = TempFile(".txt", "A 10 2 4 10 3", "B 20 3 5 10 2"), PrimaryUnitFileSelectedFileType = SupportedFileType.TXT,
                NumberOfPrimaryUnitsInSample = 2,
            };
            viewModel.Process();
            var report = Report<RHCTwoStage>(regions, "VariableAppraisals.RHCTwoStageReportView");
            // Rounding to 6 decimal places lets exact decimals such as 150 match, even if the
            // division leaves digits past that.
            Assert.Equal(new[] { 150m, 80m }, report.MyPrimaryUnits.Select(u => decimal.Round(u.ExaminedGroup.Group_PointEstimate, 6)));
            Assert.Equal(230m, decimal.Round(report.OverallExaminedGroup.Group_PointEstimate, 6));
            string text = new RHCTwoStage_TXT(report).TransformText();
            Assert.Contains("230", text);

            // The screen shows the first unit, then in Overall mode the overall figures the text report prints.
            var reportViewModel = new RHCTwoStageReportViewModel(regions);
            reportViewModel.OnNavigatedTo(new NavigationContext(new NavigationParameters { { "ReportData", report } }));
            const string view = "VariableAppraisals/RHCTwoStageReportView";
            // Before any selection change, the screen shows the first unit: 10/4·6·10 = 150.
            Assert.Equal("Point estimate: 150", Screen.Shown(reportViewModel, view, "ExaminedGroupData_PointEst"));
            reportViewModel.UserPrimaryUnitSelectionType = PrimaryUnitSelectionType.Overall;
            Assert.Equal("Point estimate: 230", Screen.Shown(reportViewModel, view, "ExaminedOverall_PointEstimate"));
            string standardError = report.OverallExaminedGroup.StandardError.ToString("#,##0");
            // A nonzero standard error keeps the following text and screen comparisons from
            // passing on an empty figure.
            Assert.NotEqual("0", standardError);
            // In the text report the formatted standard error is right-aligned in 57 characters
            // after the label.
            Assert.Contains("STANDARD ERROR" + standardError.PadLeft(57), text);
            Assert.Equal("Std. error: " + standardError, Screen.Shown(reportViewModel, view, "ExaminedOverall_StandardError"));
            // The precision percent shown for the first unit must appear in the text report
            // followed by "%".
            Assert.Contains(Screen.Shown(reportViewModel, view, "ExaminedGroupData_NinetyFivePercent_CI_PercisionPercent") + "%", text);
        }

        [Fact]
        public void RhcTwoStageReadsACsvColumnPastAnEmptyCell()
        {
            // The units above, their values in column C of a CSV whose column B is empty.
            var regions = new RecordingRegionManager();
            new RHCTwoStageViewModel(regions)
            {
                // Column D's 9s are never read, because only column 3 is chosen. The results are
                // the same 150 and 80 as in the text-file test.
                DataFileInputPath = TempFile(".csv", "v,,5,9", "w,,7,9", "x,,1,9", "y,,2,9", "z,,3,9"), DataFileSelectedFileType = SupportedFileType.CSV,
                SelectedDataFileFormatType = DataFileFormatType.EXAMINED_ONLY, DataFirstColumn = 3,
                PrimaryUnitFileInputPath = TempFile(".txt", "A 10 2 4 10 3", "B 20 3 5 10 2"), PrimaryUnitFileSelectedFileType = SupportedFileType.TXT,
                NumberOfPrimaryUnitsInSample = 2,
            }.Process();
            var report = Report<RHCTwoStage>(regions, "VariableAppraisals.RHCTwoStageReportView");
            Assert.Equal(new[] { 150m, 80m }, report.MyPrimaryUnits.Select(u => decimal.Round(u.ExaminedGroup.Group_PointEstimate, 6)));
        }

        [Fact]
        public void StratifiedClusterEstimatesStrataWritesExcelAndShowsAStratum()
        {
            // S1: 100 clusters, 2 sampled (50, 70): 100/2·120 = 6,000, variance 100²·98/200·200.
            // S2: 50 clusters, 2 sampled (20, 30): 50/2·50 = 1,250, variance 50²·48/100·50.
            var regions = new RecordingRegionManager();
            // A stratum line gives the identifier, the number of clusters in the stratum and the
            // number sampled. The cluster lines that follow carry the cluster's value last (50,
            // 70, then 20, 30).
            var viewModel = new StratifiedClusterViewModel(regions)
            {
                NumberOfStrata = 2, DataFileSelectedFileType = SupportedFileType.Text,
                DataFileInputPath = TempFile(".txt", "S1 100 2", "C1 10 50", "C2 12 70", "S2 50 2", "C3 5 20", "C4 6 30"),
            };
            viewModel.Process();
            var report = Report<StratifiedCluster>(regions, "VariableAppraisals.StratifiedClusterReportView");
            // The Excel output as Process writes it when asked (its check box opens a dialog).
            report.ExcelFileOutputPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            viewModel.ExportToExcel(report);

            Assert.Equal(new[] { 6000.0, 1250 }, report.MyStrata.Select(s => s.PointEstimate));
            Assert.Equal(7250, report.OverallPointEstimate, 9);
            // The stratum variances add: N²·(1−n/N)·s²/n gives 100²·0.98·200/2 = 980,000 and
            // 50²·0.96·50/2 = 60,000.
            Assert.Equal(Math.Sqrt(980000 + 60000), report.OverallStandardError, 6);
            using (var stream = File.OpenRead(report.ExcelFileOutputPath))
            {
                var sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                // S2 is in row index 2, and the OVERALL row follows directly after the last
                // stratum, with the point estimate in column index 6.
                Assert.Equal("S2", sheet.GetRow(2).GetCell(0).StringCellValue);
                Assert.Equal("OVERALL", sheet.GetRow(3).GetCell(0).StringCellValue);
                Assert.Equal(7250, sheet.GetRow(3).GetCell(6).NumericCellValue, 9);
            }

            var reportViewModel = new StratifiedClusterReportViewModel(regions);
            reportViewModel.OnNavigatedTo(new NavigationContext(new NavigationParameters { { "ReportData", report } }));
            // Index 1 selects the second stratum. Switching to OverallCalc then clears the
            // selection to null.
            reportViewModel.UserSelectedStratumIndex = 1;
            Assert.Equal("S2", reportViewModel.SelectedStratum.Identification);
            reportViewModel.UserStratumSelectionType = StratumSelectionType.OverallCalc;
            Assert.Null(reportViewModel.SelectedStratum);
        }

        [Fact]
        public void StratifiedClusterGivesAStratumOfOneClusterNoVariance()
        {
            // S2 has one sampled cluster, so only S1's variance 100²·98/200·200 is left.
            var regions = new RecordingRegionManager();
            // S2 now gives 50/1·20 = 1,000, so the total is 6,000 + 1,000 = 7,000, and its single
            // cluster has no sample variance to add.
            new StratifiedClusterViewModel(regions)
            {
                NumberOfStrata = 2, DataFileSelectedFileType = SupportedFileType.Text,
                DataFileInputPath = TempFile(".txt", "S1 100 2", "C1 10 50", "C2 12 70", "S2 50 1", "C3 5 20"),
            }.Process();
            var report = Report<StratifiedCluster>(regions, "VariableAppraisals.StratifiedClusterReportView");
            Assert.Equal(7000, report.OverallPointEstimate, 9);
            Assert.Equal(Math.Sqrt(980000), report.OverallStandardError, 6);
        }

        [Fact]
        public void StratifiedMultistageCombinesTheStrata()
        {
            // Point estimates 1,000 and 3,000 with standard errors 30 and 40: 4,000 ± z·50.
            string strata = TempFile(".txt", "1000 30", "3000 40");
            var regions = new RecordingRegionManager();
            // A custom level of 99% adds a third interval, with z ≈ 2.5758, beside the 95% one,
            // where z ≈ 1.96.
            var viewModel = new StratifiedMultistageViewModel(regions) { SelectedConfidenceLevelType = ConfidenceLevelType.Custom, CustomConfidenceLevel = 99 };
            viewModel.LoadStrataData(strata);
            // LoadStrataData sets NumberOfStrata from the number of rows read.
            Assert.Equal(2, viewModel.NumberOfStrata);
            // With text output turned on, Process writes the report to this path, which the test
            // reads back after Process.
            viewModel.TextFileOutput = true;
            viewModel.TextFileOutputPath = TempFile(".txt");
            Assert.True(viewModel.ReadyToProceed());
            viewModel.Process();
            var report = Report<StratifiedMultistage>(regions, "VariableAppraisals.StratifiedMultistageReportView");

            Assert.Equal(4000, report.OverallPointEstimate, 9);
            Assert.Equal(50, report.OverallStandardError, 9);
            Assert.Equal(4000 - 1.95996398454 * 50, report.NinetyFivePercent_Confidence.LowerLimit, 6);
            // Precision is z·standard error/estimate: 2.5758·50/4000 ≈ 0.0322, which the screen
            // shows as "3.22%".
            Assert.Equal(2.5758293035489 * 50 / 4000, report.CustomPercent_Confidence.PrecisionPercent.Value, 6);
            string text = File.ReadAllText(viewModel.TextFileOutputPath);
            Assert.Contains("4,000", text);

            var reportViewModel = new StratifiedMultistageReportViewModel(regions);
            reportViewModel.OnNavigatedTo(new NavigationContext(new NavigationParameters { { "ReportData", report } }));
            string shown = Screen.Shown(reportViewModel, "VariableAppraisals/StratifiedMultistageReportView", "CustomPercent_CI_PrecisionPercent");
            Assert.Equal("3.22%", shown);
            Assert.Contains(shown, text);
        }

        [Fact]
        public void StratifiedMultistageRejectsAStrataRowMissingAField()
        {
            var viewModel = new StratifiedMultistageViewModel(new RecordingRegionManager());
            // The second row lacks its standard error. Assert.Throws demands exactly
            // System.Exception, not a subclass, and the message numbers rows from 1.
            var error = Assert.Throws<Exception>(() => viewModel.LoadStrataData(TempFile(".txt", "1000 30", "3000")));
            Assert.Contains("Missing Data in Row 2", error.Message);
        }
    }
}
