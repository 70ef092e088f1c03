/*
 * Exercises the random number screens: single-stage picks, two-set multistep pairs, and RHC group
 * selection. Each view model gets a fixed seed, so a repeated run must return the same draw. The
 * report is read back from the last recorded navigation through Report. Assertions check that
 * draws are distinct, sorted and in range, and that spares are numbered after the picks. The text,
 * CSV and Excel outputs are then read back to confirm each number is written in its expected
 * layout and place.
 */
using System;
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.Reports.RandomNumber;
using RatStats.Module.Interface.ViewModels.RandomNumbers;
using Xunit;

namespace RatStats.Tests
{
    public class RandomNumberTests
    {
        /// <summary>
        /// A GUID name keeps output files from separate calls and runs from overwriting each other.
        /// </summary>
        static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>
        /// Asserts the navigation target first, so a wrong or missing navigation fails clearly
        /// instead of as a bad cast.
        /// </summary>
        static T Report<T>(RecordingRegionManager regions, string view)
        {
            var request = regions.Requests.Last();
            Assert.Equal(view, request.Target);
            return (T)request.Parameters["ReportData"];
        }

        /// <summary>
        /// Seed 12345 and text output are always set, including for the rejection theory, which
        /// passes spares = 0.
        /// </summary>
        static SingleStageViewModel SingleStage(RecordingRegionManager regions, double low, double high, int count, int spares)
        {
            return new SingleStageViewModel(regions)
            {
                SelectedSeedGenerationType = SeedGenerationType.Seed,
                UserProvidedSeed = 12345,
                FrameLow = low,
                FrameHigh = high,
                SequentialNumberCount = count,
                SparesNumberCount = spares,
                TextFileOutput = true,
                TextFileOutputPath = TempFile(".txt"),
            };
        }

        [Fact]
        public void SingleStageDrawsDistinctSortedPicksAndSparesAndWritesEachOutput()
        {
            var regions = new RecordingRegionManager();
            // The frame 101..200 holds 100 numbers, enough for 10 picks plus 3 spares.
            var viewModel = SingleStage(regions, 101, 200, 10, 3);
            viewModel.CSVFileOutput = true;
            viewModel.CSVFileOutputPath = TempFile(".csv");
            viewModel.ExcelFileOutput = true;
            viewModel.ExcelFileOutputPath = TempFile(".xlsx");
            Assert.True(viewModel.ReadyToProceed());
            viewModel.Process();
            var report = Report<RandomSample.SingleStageReportData>(regions, "RandomNumbers.SingleStageReportView");

            var picks = report.Numbers.Select(n => n.Number).ToList();
            Assert.Equal(10, picks.Count);
            Assert.Equal(picks.OrderBy(n => n), picks);
            // Spares continue the selection order after the 10 picks, so they are numbered 11 to
            // 13.
            Assert.Equal(new[] { 11, 12, 13 }, report.Spares.Select(s => s.SelectionOrder));
            var all = picks.Concat(report.Spares.Select(s => s.Number)).ToList();
            // 13 distinct values mean picks and spares are drawn together without repeats.
            Assert.Equal(13, all.Distinct().Count());
            Assert.All(all, n => Assert.InRange(n, 101, 200));

            // The same seed gives the same numbers.
            viewModel.Process();
            Assert.Equal(all, Report<RandomSample.SingleStageReportData>(regions, "RandomNumbers.SingleStageReportView").Numbers.Select(n => n.Number)
                .Concat(report.Spares.Select(s => s.Number)));

            string text = File.ReadAllText(viewModel.TextFileOutputPath), csv = File.ReadAllText(viewModel.CSVFileOutputPath);
            Assert.Contains("SEED NUMBER: 12345", text);
            // In the text report, each number is right-aligned to width 10 and ends with CRLF.
            Assert.All(all, n => Assert.Contains(n.ToString().PadLeft(10) + "\r\n", text));
            // Each CSV row is "order,number" between CRLFs.
            Assert.All(report.Numbers, n => Assert.Contains("\r\n" + n.SelectionOrder + "," + n.Number + "\r\n", csv));
            using (var stream = File.OpenRead(viewModel.ExcelFileOutputPath))
            {
                var book = new XSSFWorkbook(stream);
                // Sheet index 1 holds the picks from zero-based row 6 in column 1. Sheet index 0
                // holds the spares from row 1.
                Assert.Equal(picks, Enumerable.Range(6, 10).Select(r => (int)book.GetSheetAt(1).GetRow(r).GetCell(1).NumericCellValue));
                Assert.Equal(report.Spares[0].Number, (int)book.GetSheetAt(0).GetRow(1).GetCell(1).NumericCellValue);
            }
        }

        [Theory]
        [InlineData(200, 101, 10, "FrameHighTextBox", "may not be less than the low one")]
        [InlineData(0, 0, 1, "FrameHighTextBox", "cannot both be zero")]
        [InlineData(1, 10, 11, "FrameHighTextBox", "frame size is less than the requested number")]
        [InlineData(1, 10, 0, "SparesTextBox", "must be greater than zero")]
        public void SingleStageRejectsAFrameThatCannotHoldTheNumbers(double low, double high, int count, string control, string message)
        {
            // Frame 1..10 holds 10 numbers, so a request for 11 fails. Each case names the control
            // and a fragment of its message.
            var viewModel = SingleStage(new RecordingRegionManager(), low, high, count, 0);
            Assert.False(viewModel.ReadyToProceed());
            Assert.Contains(viewModel.ErrorsWithText, e => e.BindingName == control && e.ErrorContent.Contains(message));
        }

        /// <summary>
        /// Frames of 5 first values (1..5) and 4 second values (10..13) give 20 possible pairs,
        /// which the FrameSize check at 471 confirms.
        /// </summary>
        static MultiStepViewModel MultiStep(RecordingRegionManager regions, int count, int spares)
        {
            return new MultiStepViewModel(regions)
            {
                SelectedSeedGenerationType = SeedGenerationType.Seed,
                UserProvidedSeed = 777,
                SelectedMultiStepType = MultiStepRandomNumberType.TwoSet,
                SequentialNumberCount = count,
                SparesNumberCount = spares,
                FirstSetSamplingFrameLow = 1,
                FirstSetSamplingFrameHigh = 5,
                SecondSetSamplingFrameLow = 10,
                SecondSetSamplingFrameHigh = 13,
            };
        }

        [Fact]
        public void MultiStepDrawsDistinctSortedPairsAndWritesTextCsvAndExcel()
        {
            var regions = new RecordingRegionManager();
            var viewModel = MultiStep(regions, 8, 0);
            viewModel.ExcelFileOutputPath = TempFile(".xlsx");
            // CalculateSeeds draws the pairs and navigates to the multistep report.
            viewModel.CalculateSeeds();
            var report = Report<MultiStepRandomSample.ReportData>(regions, "RandomNumbers.MultiStepReportView");

            var pairs = report.SetOfTwoNumbers;
            Assert.Equal(8, pairs.Count);
            // Encodes each pair as first × 100 + second; since second numbers stay below 100, each
            // code is unique to its pair.
            Assert.Equal(8, pairs.Select(p => p.FirstNumber * 100 + p.SecondNumber).Distinct().Count());
            // Pairs are ordered by first number, then by second.
            Assert.Equal(pairs.OrderBy(p => p.FirstNumber).ThenBy(p => p.SecondNumber), pairs);
            Assert.All(pairs, p => { Assert.InRange(p.FirstNumber, 1, 5); Assert.InRange(p.SecondNumber, 10, 13); });
            Assert.Equal(20, report.FrameSize);

            // With the same seed 777, adding 3 spares leaves the selection orders of the 8 picks
            // unchanged, and the spares take orders 9 to 11.
            viewModel.SparesNumberCount = 3;
            viewModel.CalculateSeeds();
            var withSpares = Report<MultiStepRandomSample.ReportData>(regions, "RandomNumbers.MultiStepReportView");
            Assert.Equal(pairs.Select(p => p.SelectionOrder), withSpares.SetOfTwoNumbers.Select(p => p.SelectionOrder));
            Assert.Equal(new[] { 9, 10, 11 }, withSpares.SetOfTwoSpares.Select(p => p.SelectionOrder));

            string text = new MultiStep_TXT(withSpares).TransformText(), csv = new MultiStep_CSV(withSpares).TransformText();
            // Text spare lines put the order in width 15, then each number in width 10.
            Assert.All(withSpares.SetOfTwoSpares, s => Assert.Contains(s.SelectionOrder.ToString().PadLeft(15) + s.FirstNumber.ToString().PadLeft(10) + s.SecondNumber.ToString().PadLeft(10), text));
            Assert.All(pairs, p => Assert.Contains("\r\n" + p.SelectionOrder + "," + p.FirstNumber + "," + p.SecondNumber + "\r\n", csv));

            // No spares: sheet 1 keeps only its heading, sheet 2 still gets the picks.
            viewModel.ExportToExcel(report);
            using (var stream = File.OpenRead(viewModel.ExcelFileOutputPath))
            {
                var book = new XSSFWorkbook(stream);
                Assert.Null(book.GetSheetAt(0).GetRow(1));
                Assert.Equal(pairs.Select(p => (double)p.SecondNumber), Enumerable.Range(6, 8).Select(r => book.GetSheetAt(1).GetRow(r).GetCell(2).NumericCellValue));
            }
        }

        [Fact]
        public void MultiStepRejectsMoreNumbersThanTheFramesHold()
        {
            // 20 picks plus 1 spare exceed the 20 pairs the frames can hold.
            var viewModel = MultiStep(new RecordingRegionManager(), 20, 1);
            Assert.False(viewModel.ReadyToProceed());
            Assert.Contains(viewModel.ErrorsWithText, e => e.ErrorContent.Contains("frame size is less than the requested number"));
        }

        [Fact]
        public void RhcSelectsOneUnitInEachGroupFromATextDataFile()
        {
            string data = TempFile(".csv");
            // Ten units U1..U10 follow the header row, with universe i × 10 and size i.
            File.WriteAllLines(data, new[] { "ID,UNIVERSE,SIZE" }.Concat(Enumerable.Range(1, 10).Select(i => "U" + i + "," + (i * 10) + "," + i)));
            var regions = new RecordingRegionManager();
            // The two user seeds make the grouping and the selection repeatable.
            var viewModel = new RHCSampleSelectionViewModel(regions)
            {
                DataFileInputPath = data,
                DataFileSelectedFileType = SupportedFileType.CSV,
                DataFileHasHeaders = true,
                NumberOfUnits = 3,
                SampleUnitType = RHCSampleUnitType.TwoStage,
                UserSelectedSeedOptionIndex = RHCUserSeedSelectionType.UserDefinedSeedOneAndSeedTwo,
                UserProvidedSeedOne = 123,
                UserProvidedSeedTwo = 456,
            };
            viewModel.Process();
            var report = Report<RHCSampleSelection.ReportData>(regions, "RandomNumbers.RHCSampleSelectionReportView");

            // Ten units split into 3 groups sized 3, 3 and 4. The sizes are sorted because the
            // test does not assert group order.
            Assert.Equal(new[] { 3, 3, 4 }, report.PrimaryGroups.Select(g => g.PrimaryGroupDataRows.Count).OrderBy(n => n));
            // Every unit lands in exactly one group; none is dropped or duplicated.
            Assert.Equal(Enumerable.Range(1, 10).Select(i => "U" + i).OrderBy(s => s), report.PrimaryGroups.SelectMany(g => g.PrimaryGroupDataRows).Select(r => r.PrimaryUnitIdentification).OrderBy(s => s));
            // Each group has exactly one row marked Selected.
            Assert.All(report.PrimaryGroups, g => Assert.Single(g.PrimaryGroupDataRows, r => r.Selected));
            Assert.Equal(3, report.SelectedPrimaryUnitsByGroup.Count);

            string summary = new RHCSampleSelectionSummary_TXT(report).TransformText(), complete = new RHCSampleSelectionComplete_TXT(report).TransformText();
            // The summary lists each selected ID after a space, padded to 20 characters, and names
            // the data file.
            Assert.All(report.SelectedPrimaryUnitsByGroup, g => Assert.Contains(" " + g.PrimaryUnit.PrimaryUnitIdentification.PadRight(20), summary));
            Assert.Contains(Path.GetFileName(data), summary);
            Assert.All(report.SelectedPrimaryUnitsByGroup, g => Assert.Contains(" * " + g.PrimaryUnit.PrimaryUnitIdentification.PadRight(20), complete));
            // The complete report marks selected rows with " * ", so exactly 3 lines begin " * U".
            Assert.Equal(3, complete.Split('\n').Count(l => l.StartsWith(" * U")));

            viewModel.SummaryExcelFileOutputPath = TempFile(".xlsx");
            viewModel.ExportToExcel(report);
            using (var stream = File.OpenRead(viewModel.SummaryExcelFileOutputPath))
            {
                var sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                Assert.Equal("PRIMARY UNIT ID", sheet.GetRow(0).GetCell(0).StringCellValue);
                // Summary sheet rows 1..3 hold the selected IDs in the same order as
                // SelectedPrimaryUnitsByGroup.
                Assert.Equal(report.SelectedPrimaryUnitsByGroup.Select(g => g.PrimaryUnit.PrimaryUnitIdentification), Enumerable.Range(1, 3).Select(r => sheet.GetRow(r).GetCell(0).StringCellValue));
            }
        }
    }
}
