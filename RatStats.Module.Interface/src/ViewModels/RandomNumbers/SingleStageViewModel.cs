/*
 * Collects the inputs for one frame of random numbers, checks them and produces the run.
 * ReadyToProceed fills the shared error list and must pass before Process runs. Process draws the
 * picks and spares, writes each chosen output in turn, and then navigates to the report with the
 * run's data. ResetFields clears everything, setting the seed choice back to no selection, on
 * every arrival except a return from this screen's report. ExportToExcel and WriteNumbers fill the
 * Excel output from a template kept under the program's base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.Reports.RandomNumber;
using static RatStats.Module.Infastructure.RandomSample;

namespace RatStats.Module.Interface.ViewModels.RandomNumbers
{
    /// <summary>
    /// Single-stage random numbers: sequential numbers and spares from one frame, low to high,
    /// seeded by the user or the clock, written as text, CSV or Excel. The view asks for the output
    /// paths; this class holds no WPF type.
    /// </summary>
    public class SingleStageViewModel : InputViewModel
    {

        /// <summary>
        /// The report view name is both where ShowReport navigates and the SourceViewName that, on
        /// the way back, keeps the fields.
        /// </summary>
        public SingleStageViewModel(IRegionManager regionManager)
            : base(regionManager, "RandomNumbers.SingleStageReportView")
        {
        }

        public override void ResetFields()
        {
            SelectedSeedGenerationType = SeedGenerationType.NoSelect;
            UserProvidedSeed = null;
            AuditReviewTitle = "";
            SequentialNumberCount = 0;
            SparesNumberCount = 0;
            FrameLow = 0;
            FrameHigh = 0;
            TextFileOutput = false;
            TextFileOutputPath = "";
            CSVFileOutput = false;
            CSVFileOutputPath = "";
            ExcelFileOutput = false;
            ExcelFileOutputPath = "";
            ClearErrors();
        }

        SeedGenerationType _SelectedSeedGenerationType;
        public SeedGenerationType SelectedSeedGenerationType
        {
            get { return _SelectedSeedGenerationType; }
            set
            {
                SetProperty(ref _SelectedSeedGenerationType, value);
                // Choosing no seed drops any typed seed, so a seed entered before switching is not
                // kept. UserProvidedSeedEnabled is raised on every change because it depends on
                // this choice.
                if (value == SeedGenerationType.NoSeed)
                {
                    UserProvidedSeed = null;
                }
                OnPropertyChanged("UserProvidedSeedEnabled");
            }
        }

        /// <summary>
        /// Only the Seed choice enables the seed box.
        /// </summary>
        public bool UserProvidedSeedEnabled
        {
            get { return SelectedSeedGenerationType == SeedGenerationType.Seed; }
        }

        /// <summary>
        /// Null stands for no seed. ReadyToProceed rejects null only when Seed is chosen.
        /// </summary>
        double? _UserProvidedSeed;
        public double? UserProvidedSeed { get { return _UserProvidedSeed; } set { SetProperty(ref _UserProvidedSeed, value); } }

        string _AuditReviewTitle = "";
        public string AuditReviewTitle { get { return _AuditReviewTitle; } set { SetProperty(ref _AuditReviewTitle, value); } }

        int _SequentialNumberCount;
        public int SequentialNumberCount { get { return _SequentialNumberCount; } set { SetProperty(ref _SequentialNumberCount, value); } }

        int _SparesNumberCount;
        public int SparesNumberCount { get { return _SparesNumberCount; } set { SetProperty(ref _SparesNumberCount, value); } }

        double _FrameLow;
        public double FrameLow { get { return _FrameLow; } set { SetProperty(ref _FrameLow, value); } }

        double _FrameHigh;
        public double FrameHigh { get { return _FrameHigh; } set { SetProperty(ref _FrameHigh, value); } }

        bool _CSVFileOutput;
        public bool CSVFileOutput { get { return _CSVFileOutput; } set { SetProperty(ref _CSVFileOutput, value); } }

        string _CSVFileOutputPath = "";
        public string CSVFileOutputPath { get { return _CSVFileOutputPath; } set { SetProperty(ref _CSVFileOutputPath, value); } }

        bool _ExcelFileOutput;
        public bool ExcelFileOutput { get { return _ExcelFileOutput; } set { SetProperty(ref _ExcelFileOutput, value); } }

        string _ExcelFileOutputPath = "";
        public string ExcelFileOutputPath { get { return _ExcelFileOutputPath; } set { SetProperty(ref _ExcelFileOutputPath, value); } }

        /// <summary>
        /// The multi-step screen's rules for one frame. Each error's BindingName is the name of
        /// the control it marks; an empty text only marks a second control.
        /// </summary>
        public bool ReadyToProceed()
        {
            _Errors = new List<ReadyToProceedError>();
            // NoSelect marks both radio buttons. The second gets an empty text, so it is outlined
            // but not listed.
            if (SelectedSeedGenerationType == SeedGenerationType.NoSelect)
            {
                _Errors.Add(new ReadyToProceedError("NoSeedRadio", "You must select either Yes or No for seed selection"));
                _Errors.Add(new ReadyToProceedError("YesSeedRadio", ""));
            }
            else if (SelectedSeedGenerationType == SeedGenerationType.Seed && UserProvidedSeed == null)
            {
                _Errors.Add(new ReadyToProceedError("UserSeedTextBox", "You must provide a seed number."));
            }
            // A null seed makes this comparison false, so only a typed seed above 10^15 is
            // flagged.
            if (UserProvidedSeed > Math.Pow(10, 15))
            {
                _Errors.Add(new ReadyToProceedError("UserSeedTextBox", "Provided seed number must be less than 10^15."));
            }
            if (SequentialNumberCount < 0)
            {
                _Errors.Add(new ReadyToProceedError("SequentialOrderTextBox", "Sequential number count cannot be less than 0."));
            }
            if (SparesNumberCount < 0)
            {
                _Errors.Add(new ReadyToProceedError("SparesTextBox", "Spare number count cannot be less than 0."));
            }
            // The sum is checked apart from the sign checks. For example, 5 picks and 9,996 spares
            // total 10,001 and fail, while 10,000 in any split passes.
            if (SparesNumberCount + SequentialNumberCount == 0)
            {
                _Errors.Add(new ReadyToProceedError("SparesTextBox", "Total number of Sequential and Spare numbers must be greater than zero"));
                _Errors.Add(new ReadyToProceedError("SequentialOrderTextBox", ""));
            }
            else if (SparesNumberCount + SequentialNumberCount > 10000)
            {
                _Errors.Add(new ReadyToProceedError("SparesTextBox", "Total number of Sequential and Spare numbers may not exceed 10,000"));
                _Errors.Add(new ReadyToProceedError("SequentialOrderTextBox", ""));
            }
            // Only the first frame rule that fails is reported. The negative check comes first, so
            // the later rules see non-negative bounds, and the zero-sum branch therefore catches
            // only the case where low and high are both zero.
            if (FrameLow < 0 || FrameHigh < 0)
            {
                _Errors.Add(new ReadyToProceedError("FrameLowTextBox", "The sampling frame numbers may not be less than 0."));
                _Errors.Add(new ReadyToProceedError("FrameHighTextBox", ""));
            }
            else if (FrameHigh < FrameLow)
            {
                _Errors.Add(new ReadyToProceedError("FrameHighTextBox", "The high sampling frame number may not be less than the low one."));
                _Errors.Add(new ReadyToProceedError("FrameLowTextBox", ""));
            }
            else if (FrameHigh + FrameLow == 0)
            {
                _Errors.Add(new ReadyToProceedError("FrameHighTextBox", "The high and low sampling frame numbers cannot both be zero."));
                _Errors.Add(new ReadyToProceedError("FrameLowTextBox", ""));
            }
            else if (FrameHigh - FrameLow + 1 < SparesNumberCount + SequentialNumberCount)
            {
                // The frame holds high minus low plus one values. A frame of 1 to 10 holds 10, so
                // 8 picks and 3 spares (11 in all) fail, while 8 picks and 2 spares pass.
                _Errors.Add(new ReadyToProceedError("FrameHighTextBox", "The sampling frame size is less than the requested number of random numbers and spares."));
                _Errors.Add(new ReadyToProceedError("FrameLowTextBox", ""));
            }
            // At least one output must be chosen. All three boxes are marked, but only the first
            // carries text.
            if (!TextFileOutput && !CSVFileOutput && !ExcelFileOutput)
            {
                _Errors.Add(new ReadyToProceedError("TextOutputCheckBox", "You must select a File Output Option"));
                _Errors.Add(new ReadyToProceedError("CSVOutputCheckBox", ""));
                _Errors.Add(new ReadyToProceedError("ExcelOutputCheckBox", ""));
            }
            return ShowErrors();
        }

        /// <summary>
        /// Draws the numbers, writes each chosen output and shows the report. ReadyToProceed must
        /// have returned true.
        /// </summary>
        public void Process()
        {
            // A seed from the clock keeps its low 16 bits, as on the multi-step screen.
            double SeedNumber = SelectedSeedGenerationType == SeedGenerationType.Seed
                ? (double)UserProvidedSeed
                : DateTime.Now.Ticks & 0xFFFF;
            // DrawSingleStage needs only the seed, the frame and the counts. The title and output
            // choices are added to its result afterwards.
            SingleStageReportData RD = DrawSingleStage(SeedNumber, FrameLow, FrameHigh, SequentialNumberCount, SparesNumberCount);
            RD.AuditTitle = AuditReviewTitle;
            RD.TextFileOutput = TextFileOutput;
            // A path is kept only when its output is chosen. The report screen opens a file only
            // when it exists, so it has nothing to open for the outputs that were not chosen.
            RD.TextFileOutputPath = TextFileOutput ? TextFileOutputPath : "";
            RD.CSVFileOutput = CSVFileOutput;
            RD.CSVFileOutputPath = CSVFileOutput ? CSVFileOutputPath : "";
            RD.ExcelFileOutput = ExcelFileOutput;
            RD.ExcelFileOutputPath = ExcelFileOutput ? ExcelFileOutputPath : "";

            // Outputs are written in the order text, CSV, then Excel. A failure in one leaves the
            // later ones unwritten and the report unshown.
            if (RD.TextFileOutput)
            {
                File.WriteAllText(RD.TextFileOutputPath, new SingleStage_TXT(RD).TransformText());
            }
            if (RD.CSVFileOutput)
            {
                File.WriteAllText(RD.CSVFileOutputPath, new SingleStage_CSV(RD).TransformText());
            }
            if (RD.ExcelFileOutput)
            {
                try
                {
                    ExportToExcel(RD);
                }
                catch (Exception E)
                {
                    // The Excel failure is rethrown under a general message, with the original
                    // exception kept as the inner one.
                    throw new Exception("Export to Excel Error", E);
                }
            }

            ShowReport(RD);
        }

        /// <summary>
        /// Fills a copy of the template: the spares on sheet 1 from row 2, the ordered picks on
        /// sheet 2 from row 7 with the run's details above them. ".xls" saves the older format.
        /// </summary>
        public void ExportToExcel(SingleStageReportData RD)
        {
            // The template is opened read-only, so SaveAs writes a new file and leaves the
            // template unchanged.
            Workbook book = ExcelAppInterface.excelApp.Workbooks.Open(AppDomain.CurrentDomain.BaseDirectory + "\\Templates\\SingleStageRandomNumberTemplate.xlsx", null, true);
            try
            {
                // For example, 3 spares fill rows 2 to 4 of sheet 1.
                WriteNumbers(book.Worksheets[1], 2, RD.Spares);
                Worksheet picks = book.Worksheets[2];
                picks.Cells[4, "B"] = RD.LogTime.ToShortDateString();
                picks.Cells[4, "D"] = RD.LogTime.ToShortTimeString();
                picks.Cells[5, "B"] = RD.AuditTitle;
                // Row 7 holds the seed and the frame bounds in columns C to E. It also holds the
                // first pick in columns A and B, because the picks start on that row.
                picks.Cells[7, "C"] = RD.SeedNumber;
                picks.Cells[7, "D"] = RD.FrameLow;
                picks.Cells[7, "E"] = RD.FrameHigh;
                WriteNumbers(picks, 7, RD.Numbers);
                // Only an exact lowercase ".xls" extension selects the older format. Any other
                // extension, ".XLS" included, is saved as an Open XML workbook.
                book.SaveAs(RD.ExcelFileOutputPath, Path.GetExtension(RD.ExcelFileOutputPath) == ".xls" ? XlFileFormat.xlWorkbookNormal : XlFileFormat.xlOpenXMLWorkbook);
            }
            finally
            {
                // The workbook is closed even when filling or saving fails, so it does not stay
                // open in the Excel instance.
                book.Close();
            }
        }

        /// <summary>
        /// Writes one row per entry from firstRow downward, with the selection order in column 1
        /// and the number in column 2. An empty list writes nothing.
        /// </summary>
        static void WriteNumbers(Worksheet sheet, int firstRow, List<SingleStageRandomNumber> numbers)
        {
            for (int i = 0; i < numbers.Count; i++)
            {
                sheet.Cells[firstRow + i, 1] = numbers[i].SelectionOrder;
                sheet.Cells[firstRow + i, 2] = numbers[i].Number;
            }
        }
    }
}
