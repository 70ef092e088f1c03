/*
 * Holds what the single-stage and multi-step report screens display, and adds opening the CSV and
 * Excel outputs to the base class's text one. A subclass reads its report data on arrival and
 * hands it to Show, which sets every displayed property in one pass. The view commands then read
 * the stored paths, so an output whose path is blank, or whose file has since gone, opens nothing.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using Prism.Commands;
using Prism.Regions;

namespace RatStats.Module.Interface.ViewModels.RandomNumbers
{
    /// <summary>
    /// What the single-stage and multi-step reports share: the run's details, the ordered picks and
    /// the spares, Home, Back to the input screen, and opening the text, CSV and Excel outputs that
    /// exist on disk.
    /// </summary>
    public abstract class RandomNumberReportViewModel : ReportViewModel
    {
        /// <summary>
        /// The input view name is where Back returns. The report view name goes along with it, so
        /// the input screen keeps its fields. The base class keeps both names.
        /// </summary>
        protected RandomNumberReportViewModel(IRegionManager regionManager, string inputViewName, string reportViewName)
            : base(regionManager, inputViewName, reportViewName)
        {
            // Open does nothing when the file does not exist, so a run without CSV output, whose
            // path is blank, opens nothing.
            ViewCSVCommand = new DelegateCommand<object>(arg => Open(CSVFileOutputPath));
            ViewExcelCommand = new DelegateCommand<object>(OnViewExcelCommand);
        }

        public ICommand ViewCSVCommand { get; private set; }
        public ICommand ViewExcelCommand { get; private set; }

        void OnViewExcelCommand(object arg)
        {
            if (File.Exists(ExcelFileOutputPath))
            {
                // The file goes to Excel itself with the /r switch, which opens it read-only.
                // Open, by contrast, hands a file to whatever program its file type is associated
                // with.
                Process.Start(new ProcessStartInfo { FileName = "EXCEL.EXE", Arguments = $"/r \"{ExcelFileOutputPath}\"" });
            }
        }

        /// <summary>Shows one run: its details, its numbers and where its outputs were written.</summary>
        protected void Show(string auditTitle, double seedNumber, double frameSize, int total, DateTime logTime, DataTable numbers, DataTable spares,
            bool textFileOutput, string textFileOutputPath, bool csvFileOutput, string csvFileOutputPath, bool excelFileOutput, string excelFileOutputPath)
        {
            AuditTitle = auditTitle;
            SeedNumber = seedNumber;
            FrameSize = frameSize;
            Total = total;
            // The date and time are split into two labelled strings, both using the current
            // culture's short patterns.
            LogDate = "Date: " + logTime.ToShortDateString();
            LogTime = "Time: " + logTime.ToShortTimeString();
            Numbers = numbers;
            Spares = spares;
            // The text output pair lives on the base class, where View Text reads it.
            TextFileOutput = textFileOutput;
            TextFileOutputPath = textFileOutputPath;
            CSVFileOutput = csvFileOutput;
            CSVFileOutputPath = csvFileOutputPath;
            ExcelFileOutput = excelFileOutput;
            ExcelFileOutputPath = excelFileOutputPath;
        }

        string _AuditTitle;
        public string AuditTitle { get { return _AuditTitle; } set { SetProperty(ref _AuditTitle, value); } }

        double _SeedNumber;
        public double SeedNumber { get { return _SeedNumber; } set { SetProperty(ref _SeedNumber, value); } }

        double _FrameSize;
        public double FrameSize { get { return _FrameSize; } set { SetProperty(ref _FrameSize, value); } }

        int _Total;
        public int Total { get { return _Total; } set { SetProperty(ref _Total, value); } }

        string _LogDate;
        public string LogDate { get { return _LogDate; } set { SetProperty(ref _LogDate, value); } }

        string _LogTime;
        public string LogTime { get { return _LogTime; } set { SetProperty(ref _LogTime, value); } }

        DataTable _Numbers;
        public DataTable Numbers { get { return _Numbers; } set { SetProperty(ref _Numbers, value); } }

        DataTable _Spares;
        public DataTable Spares { get { return _Spares; } set { SetProperty(ref _Spares, value); } }

        bool _CSVFileOutput;
        public bool CSVFileOutput { get { return _CSVFileOutput; } set { SetProperty(ref _CSVFileOutput, value); } }

        string _CSVFileOutputPath;
        public string CSVFileOutputPath { get { return _CSVFileOutputPath; } set { SetProperty(ref _CSVFileOutputPath, value); } }

        bool _ExcelFileOutput;
        public bool ExcelFileOutput { get { return _ExcelFileOutput; } set { SetProperty(ref _ExcelFileOutput, value); } }

        string _ExcelFileOutputPath;
        public string ExcelFileOutputPath { get { return _ExcelFileOutputPath; } set { SetProperty(ref _ExcelFileOutputPath, value); } }
    }
}
