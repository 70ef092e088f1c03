using System;
using System.IO;
using System.Linq;
using System.Reflection;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using RatStats.Module.Infastructure.SampleSizeDetermination.FrameDistributionSupport;
using RatStats.Module.Infastructure.SampleSizeDetermination.StratifiedVariableBoundarySupport;
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;
using Xunit;

namespace RatStats.Tests
{
    public class ExcelTests
    {
        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void FrameDistributionWritesItsThreeSheetsFromTheTemplate()
        {
            // One stratum of 11 equal amounts, sample size 10, at a 90 % error rate: one row is
            // error-free. A sample of 10 misses it with chance 1/11 and then covers the population;
            // otherwise it does not. The gap PopEst - U95 is t * sqrt(1.1 * SV): 0 when the clean
            // row is missed, sqrt(1.1 * 0.1) when it is sampled (nine millions and a zero vary by
            // 0.1 around their mean), so its mean is t * 10/11 * sqrt(0.11) = t * 0.301511
            // million, t = TInv(0.1, 9) = 1.8331. With the sample size doubled or more the frame
            // is a census and the gap is 0.
            var fd = new FrameDistribution { MinErrorRate = 90, MaxErrorRate = 90, ExcelReportPath = TempFile(".xlsx") };
            fd.Dataset = new FrameDistributionDataset();
            for (int i = 1; i <= 11; i++)
            {
                fd.Dataset.DataRows.Add(new FrameDistributionDataRow { RowNumber = i, Amount = 1000000, Label = "A", FrameCount = 11, SampleSize = 10 });
            }

            Assert.Equal(1, fd.Calculate(12345));

            IWorkbook book;
            using (var stream = File.OpenRead(fd.ExcelReportPath))
            {
                book = new XSSFWorkbook(stream);
            }
            Assert.Equal(3, book.NumberOfSheets);
            ISheet rates = book.GetSheetAt(0), coverage = book.GetSheetAt(1), means = book.GetSheetAt(2);
            Assert.Equal(10.0 / 11, rates.GetRow(1).GetCell(1).NumericCellValue, 2);
            Assert.Equal("12345", rates.GetRow(1).GetCell(2).StringCellValue);
            Assert.Equal("Sample Size of 2", coverage.GetRow(0).GetCell(1).StringCellValue);
            Assert.Equal(new[] { 2.0, 8, 10, 11, 11, 11 }, Enumerable.Range(1, 6).Select(r => means.GetRow(r).GetCell(0).NumericCellValue));
            Assert.Equal(1.8331 * 0.301511, means.GetRow(3).GetCell(3).NumericCellValue, 2);
            Assert.Equal(0.0, means.GetRow(6).GetCell(3).NumericCellValue);
        }

        [Fact]
        public void FrameDistributionScreenPreviewsTheSheetsOfAnXlsxDataFile()
        {
            string path = TempFile(".xlsx");
            var book = new XSSFWorkbook();
            book.CreateSheet("Empty");
            ISheet data = book.CreateSheet("Frame");
            for (int r = 0; r < 6; r++)
            {
                IRow row = data.CreateRow(r);
                row.CreateCell(0).SetCellValue(10.5 * (r + 1));
                row.CreateCell(1).SetCellValue("S" + r);
            }
            using (var stream = File.Create(path))
            {
                book.Write(stream);
            }

            var viewModel = new FrameDistributionViewModel(new RecordingRegionManager()) { DataFileInputPath = path };
            viewModel.DataFileLoadExcelSheets();

            // The one-cell sheet is left out; the preview holds four rows with column letters.
            var preview = Assert.Single(viewModel.DataFileSpreadsheets);
            Assert.Equal("Frame", preview.WorksheetName);
            Assert.Same(preview, viewModel.SelectedDataSpreadsheet);
            Assert.Equal(new[] { "Row #", "A", "B" }, preview.DataPreview.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(4, preview.DataPreview.Rows.Count);
            Assert.Equal("42", preview.DataPreview.Rows[3][1]);
            Assert.Equal("S3", preview.DataPreview.Rows[3][2]);
        }

        [Fact]
        public void FrameDistributionSamplesAStratumOfOneRowWhole()
        {
            // A stratum of one row, sampled whole, adds no variance in either phase.
            var fd = new FrameDistribution { MinErrorRate = 90, MaxErrorRate = 90, ExcelReportPath = TempFile(".xlsx") };
            fd.Dataset = new FrameDistributionDataset();
            fd.Dataset.DataRows.Add(new FrameDistributionDataRow { RowNumber = 1, Amount = 500, Label = "B", FrameCount = 1, SampleSize = 1 });
            for (int i = 2; i <= 3; i++)
            {
                fd.Dataset.DataRows.Add(new FrameDistributionDataRow { RowNumber = i, Amount = 100 * i, Label = "A", FrameCount = 2, SampleSize = 2 });
            }
            Assert.Equal(1, fd.Calculate(12345));
        }

        [Fact]
        public void BoundaryScreenReadsAnExcelSheetFromTheAmountCellDown()
        {
            // A heading above the amounts, which start at A2.
            string path = TempFile(".xlsx");
            var book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Frame");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("Amount");
            for (int r = 1; r <= 6; r++)
            {
                sheet.CreateRow(r).CreateCell(0).SetCellValue(100 * r);
            }
            using (var stream = File.Create(path))
            {
                book.Write(stream);
            }

            var viewModel = new StratifiedVariableBoundaryViewModel(new RecordingRegionManager()) { DataFileInputPath = path, AmountCell = "A2" };
            viewModel.DataFileLoadExcelSheets();
            viewModel.ProcessDataExcelFile();
            var data = (StratifiedVariableBoundaryDataset)typeof(StratifiedVariableBoundaryViewModel).GetField("DS", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewModel);
            Assert.Equal(new[] { 100m, 200, 300, 400, 500, 600 }, data.DataRows.Select(r => r.Amount));
        }
    }
}
