/*
 * Loads a frame distribution data file, previews it, and runs the calculation on it with a seed.
 * The user picks a text, dat, csv or Excel file, and the first rows are shown as a preview table
 * (or one preview per worksheet for Excel). Process then creates a new FrameDistribution, parses
 * the whole file on a worker task into a FrameDistributionDataset, and runs Calculate on another
 * task. While that runs, a timer copies the object's completed-stage count into a percentage. The
 * parse methods store their dataset only when FD exists, so they are meant to run after Process
 * has created it. ReadyToProceed requires an Excel report path, which SaveReportAsCommand
 * supplies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.FileIO;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.SampleSizeDetermination.FrameDistributionSupport;
using static RatStats.Module.Infastructure.Utility;
using DataTable = System.Data.DataTable;

namespace RatStats.Module.Interface.ViewModels.SampleSizeDetermination
{
    /// <summary>
    /// Prism view model: each public setter goes through SetProperty, which raises change
    /// notification for the bound view.
    /// </summary>
    public class FrameDistributionViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Used only by GoHome to switch the primary region back to the home page.
        /// </summary>
        private readonly IRegionManager MyRegionManager;
        private bool _TextFileOutput;
        private List<ReadyToProceedError> _Errors = new List<ReadyToProceedError>();
        private bool _ViewReportEnabled;
        /// <summary>
        /// Created anew at the start of each Process call. The parse methods assign its Dataset,
        /// and the timer handler reads its TaskStagesCompleted while Calculate runs.
        /// </summary>
        private FrameDistribution FD;

        /// <summary>
        /// Copied from FD.TaskStagesCompleted by the timer and reset to 0 when a run succeeds.
        /// </summary>
        private int _TasksProcessed;
        /// <summary>
        /// The divisor that turns TasksProcessed into CompletionPercent.
        /// </summary>
        private int _TotalTasks = 107;
        private bool _SpinnerOn;
        private bool _DataFileHasHeaders;
        private string _TextFileOutputPath = "";
        private DataTable _TextDataPreview;
        private SupportedFileType _DataFileSelectedFileType;
        private bool _Data_File_Text_Options_Visible;
        private bool _Data_File_Excel_Options_Visible;
        private SeedGenerationType _SelectedSeedGenerationType = SeedGenerationType.GenerateSeed;
        private double? _UserProvidedSeed;
        private ExcelPreview _SelectedDataSpreadsheet;
        private List<ExcelPreview> _DataFileSpreadsheets = new List<ExcelPreview>();
        private bool _DataFileHasLabels;
        private bool _ViewIsEnabled = true;
        private string _CompletionPercent = "0%";
        /// <summary>
        /// The 1-based filter index of the open dialog, kept between picks so the dialog reopens on
        /// the last filter used; 1 is the text file entry.
        /// </summary>
        private int PrevDataFilterIndex = 1;
        private string _ExcelFileOutputPath = "";
        private string _DataFileInputPath = "";
        private string _AmountCell = "";
        private string _LabelCell = "";
        private string _FrameCountCell = "";
        private string _SampleSizeCell = "";
        private string _TotalRunTime = "";

        /// <summary>
        /// Only these three actions are commands; Process, ReadyToProceed and GoHome are public
        /// methods called directly.
        /// </summary>
        public FrameDistributionViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;

            SelectDataFileCommand = new DelegateCommand<object>(OnSelectDataFileCommand);
            ViewReportCommand = new DelegateCommand<object>(OnViewReportCommand);
            SaveReportAsCommand = new DelegateCommand<object>(OnSaveReportAsCommand);

        }

        /// <summary>
        /// Returning true lets Prism reuse this one instance for every navigation to the view,
        /// which is why OnNavigatedTo decides whether to clear it.
        /// </summary>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Coming back from the report view keeps the inputs and the finished run. Any other
            // arrival, including one with no parameters, clears the form.
            if (navigationContext.Parameters != null && navigationContext.Parameters["SourceViewName"] != null)
            {
                if (navigationContext.Parameters["SourceViewName"].ToString() ==
                    "SampleSizeDetermination.FrameDistributionReportView")
                {
                    return;
                }
            }

            ResetFields();
        }


        /// <summary>
        ///     Reset all fields on View
        /// </summary>
        public void ResetFields()
        {
            // Going through the property also clears UserProvidedSeed and refreshes
            // UserProvidedSeedEnabled.
            SelectedSeedGenerationType = SeedGenerationType.GenerateSeed;
            UserProvidedSeed = null;
            TextFileOutputPath = "";
            TextFileOutput = false;
            ViewReportEnabled = false;
            ViewIsEnabled = true;
            CompletionPercent = "0%";
            TasksProcessed = 0;
            TotalRunTime = "";

            ExcelFileOutputPath = "";
            DataFileInputPath = "";
            DataFileHasHeaders = false;
            DataFileHasLabels = false;
            // Setting Unknown through the property already hides both option panels; the next two
            // lines set the same values directly.
            DataFileSelectedFileType = SupportedFileType.Unknown;
            Data_File_Text_Options_Visible = false;
            Data_File_Excel_Options_Visible = false;
            SelectedDataSpreadsheet = null;
            DataFileSpreadsheets = new List<ExcelPreview>();
            PrevDataFilterIndex = 1;
            AmountCell = "";
            LabelCell = "";
            FrameCountCell = "";
            SampleSizeCell = "";

            Errors = new List<ReadyToProceedError>();

            // must do this to clear out error summary listbox (error has been removed from list but needs UI refreshed)
            OnPropertyChanged(() => ErrorsWithText);
        }

        /// <summary>
        /// Clears the form before leaving, so no file path or result is kept in this reused
        /// instance.
        /// </summary>
        public void GoHome()
        {
            ResetFields();
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }

        public List<ReadyToProceedError> Errors
        {
            get { return _Errors; }
            set { SetProperty(ref _Errors, value); }
        }

        /// <summary>
        /// Built fresh on each read from the errors whose text is non-empty, so the view sees
        /// changes only when OnPropertyChanged is raised for it by name.
        /// </summary>
        public List<ReadyToProceedError> ErrorsWithText
        {
            get { return _Errors.Where(e => e.ErrorContent.Length > 0).ToList(); }
        }

        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            set { SetProperty(ref _TextFileOutputPath, value); }
        }

        public bool TextFileOutput
        {
            get { return _TextFileOutput; }
            // Turning the option on asks for a target file first. If the dialog is cancelled, the
            // method returns before SetProperty, so the flag stays false and the checkbox unticks.
            // Any other assignment, including turning it off, clears the path.
            set
            {
                if (!_TextFileOutput && value)
                {
                    var saveFileDialog1 = new Microsoft.Win32.SaveFileDialog();

                    saveFileDialog1.DefaultExt = ".txt";
                    saveFileDialog1.AddExtension = true;
                    saveFileDialog1.Filter = "Text File (.txt)|*.txt";
                    if (saveFileDialog1.ShowDialog() == true)
                    {
                        TextFileOutputPath = saveFileDialog1.FileName;
                    }
                    else
                    {
                        TextFileOutputPath = "";
                        return;
                    }
                }
                else
                {
                    TextFileOutputPath = "";
                }

                SetProperty(ref _TextFileOutput, value);
            }
        }

        public bool ViewReportEnabled
        {
            get { return _ViewReportEnabled; }
            set { SetProperty(ref _ViewReportEnabled, value); }
        }

        public bool ViewIsEnabled
        {
            get { return _ViewIsEnabled; }
            set { SetProperty(ref _ViewIsEnabled, value); }
        }

        public string CompletionPercent
        {
            get { return _CompletionPercent; }
            set { SetProperty(ref _CompletionPercent, value); }
        }

        public int TasksProcessed
        {
            get { return _TasksProcessed; }
            set { SetProperty(ref _TasksProcessed, value); }
        }

        public int TotalTasks
        {
            get { return _TotalTasks; }
            set { SetProperty(ref _TotalTasks, value); }
        }

        public bool SpinnerOn
        {
            get { return _SpinnerOn; }
            set { SetProperty(ref _SpinnerOn, value); }
        }
        /// <summary>
        /// Runs on a thread-pool thread each time the timer fires. Casting to decimal avoids
        /// integer division, which would read 0 until the run ended. Example: 53 stages of 107
        /// gives 0.495, which "P0" with the invariant culture rounds and formats as "50 %".
        /// </summary>
        private void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            TasksProcessed = FD.TaskStagesCompleted;
            CompletionPercent =
                (TasksProcessed / (decimal) TotalTasks).ToString("P0", CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Rebuilds the error list from scratch, so earlier errors never linger. The only check is
        /// that a report path was chosen. The field is assigned directly, so both notifications are
        /// raised by hand afterwards.
        /// </summary>
        public bool ReadyToProceed()
        {
            _Errors = new List<ReadyToProceedError>();
            bool ReadyToProceed = true;

            if (ExcelFileOutputPath == "")
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("ReportOutput", "You must provide an Excel report file to save output to."));
            }

            OnPropertyChanged(() => Errors);
            OnPropertyChanged(() => ErrorsWithText);


            return ReadyToProceed;
        }

        public string ExcelFileOutputPath
        {
            get { return _ExcelFileOutputPath; }
            set { SetProperty(ref _ExcelFileOutputPath, value); }
        }

        public ICommand ViewReportCommand { get; private set; }

        private void OnViewReportCommand(object arg)
        {
            // Nothing happens when the report file is absent, for example before any run has
            // written it.
            if (File.Exists(_ExcelFileOutputPath))
            {
                System.Diagnostics.Process.Start(_ExcelFileOutputPath);
            }
        }

        public ICommand SaveReportAsCommand { get; private set; }

        private void OnSaveReportAsCommand(object arg)
        {
            var saveFileDialog1 = new Microsoft.Win32.SaveFileDialog();

            saveFileDialog1.DefaultExt = ".xlsx";
            saveFileDialog1.AddExtension = true;
            saveFileDialog1.Filter = "Excel (.xlsx) |*.xlsx";
            // Cancelling clears the path, so the next ReadyToProceed call reports the missing
            // report file.
            if (saveFileDialog1.ShowDialog() == true)
            {
                ExcelFileOutputPath = saveFileDialog1.FileName;
            }
            else
            {
                ExcelFileOutputPath = "";
            }
        }


        /// <summary>
        /// Returns 1 when the calculation finishes and 0 when no dataset was parsed, for example
        /// when the file type is Unknown. Any failure is shown in a message box and then rethrown
        /// with the same message. The outer finally re-enables the view and stops the spinner on
        /// every path, including early return and failure.
        /// </summary>
        public async Task<int> Process()
        {
            try
            {
                try
                {
                    DateTime StartTime = DateTime.Now;

                    ViewIsEnabled = false;
                    ViewReportEnabled = false;
                    SpinnerOn = true;

                    // Must exist before the parse step, because both parse methods skip storing
                    // their dataset when FD is null.
                    FD = new FrameDistribution();

                    // The file type set when the file was picked chooses the parser. Text, dat and
                    // csv share one parser, which varies its delimiters by type.
                    if (DataFileSelectedFileType == SupportedFileType.Text ||
                        DataFileSelectedFileType == SupportedFileType.Dat ||
                        DataFileSelectedFileType == SupportedFileType.Csv)
                    {
                        // Parsing runs off the UI thread; any parse exception surfaces at this
                        // await and reaches the catch below.
                        await Task.Run(() => ProcessDataTextFile());
                    }
                    else if (DataFileSelectedFileType == SupportedFileType.Excel)
                    {
                        await Task.Run(() => ProcessDataExcelFile());
                    }

                    // Reached for an Unknown file type, since neither parser ran and Dataset was
                    // never set.
                    if (FD.Dataset == null)
                    {
                        return 0;
                    }


                    List<Task<int>> TList = new List<Task<int>>();

                    double Seed = 0.0;
                    if (SelectedSeedGenerationType == SeedGenerationType.UserProvidedSeed)
                    {
                        // With the user-seed option chosen but no value entered, this cast of a
                        // null double? throws InvalidOperationException, which the catch below
                        // shows to the user.
                        Seed = (double) UserProvidedSeed;
                    }
                    else
                    {
                        // Keeps the low 16 bits of the current tick count, giving a seed from 0 to
                        // 65535. Example: ticks ending in hex 1A2B3 give 0xA2B3, which is 41651.
                        Seed = (DateTime.Now.Ticks & 0xFFFF);
                    }

                    // Assigned before Calculate starts, so the run sees the chosen report path.
                    FD.ExcelReportPath = ExcelFileOutputPath;

                    // The calculation runs on the thread pool; its int result is not read here.
                    Task<int> t1 = Task.Run(() => FD.Calculate(Seed));
                    TList.Add(t1);


                    // Polls progress every 5000 ms. The first update comes after five seconds, so
                    // a shorter run never moves the percentage. Elapsed fires on thread-pool
                    // threads, so OnTimedEvent sets bound properties off the UI thread.
                    System.Timers.Timer aTimer = new System.Timers.Timer();
                    aTimer.Elapsed += OnTimedEvent;
                    aTimer.Interval = 5000;
                    aTimer.Enabled = true;

                    // Waits on a list that holds the single calculation task.
                    var all = Task.WhenAll(TList);

                    try
                    {
                        // Any exception from the calculation task is passed on to the caller. The
                        // finally block still stops the timer and records the run time.
                        await all;
                    }
                    finally
                    {
                        aTimer.Enabled = false;

                        TimeSpan RunTime = DateTime.Now.Subtract(StartTime);
                        // Fields are joined without padding, so 1 minute 5 seconds shows as
                        // "0:1:5". Hours is the 0–23 part of the span, so whole days are not
                        // shown.
                        TotalRunTime = RunTime.Hours + ":" + RunTime.Minutes + ":" + RunTime.Seconds;
                    }

                    // Only reached on success. It enables the report button and resets the
                    // progress display for the next run.
                    ViewReportEnabled = true;
                    ViewIsEnabled = true;
                    SpinnerOn = false;
                    TasksProcessed = 0;
                    CompletionPercent = "0%";

                    return 1;
                }
                catch (Exception e)
                {
                    // The message box is shown here, on the awaiting context, before the exception
                    // goes on to the caller with the same message.
                    System.Windows.MessageBox.Show(e.Message, "Data Processing Error");
                    throw new Exception(e.Message);
                }
            }
            finally
            {
                // Repeats the re-enable for the early return and failure paths, which skip the
                // lines after the await.
                ViewIsEnabled = true;
                SpinnerOn = false;
            }
        }

        public bool DataFileHasHeaders
        {
            get { return _DataFileHasHeaders; }
            set { SetProperty(ref _DataFileHasHeaders, value); }
        }

        public DataTable TextDataPreview
        {
            get { return _TextDataPreview; }
            set { SetProperty(ref _TextDataPreview, value); }
        }

        public string TotalRunTime
        {
            get { return _TotalRunTime; }
            set { SetProperty(ref _TotalRunTime, value); }
        }

        /// <summary>
        /// Fills TextDataPreview with at most the first five parsed lines. Columns are named by
        /// position from the field count of the first line, not from any header in the file. The
        /// counter i is used both as the row label and as the stop condition.
        /// </summary>
        private void PreviewTextDataFile()
        {
            TextFieldParser parser = new TextFieldParser(_DataFileInputPath);
            parser.TextFieldType = FieldType.Delimited;

            if (DataFileSelectedFileType == SupportedFileType.Csv)
            {
                parser.Delimiters = new string[] { "," };
            }
            else
            {
                parser.Delimiters = new string[] { " ", "\t" };
            }
            string[] fields;
            DataTable dt = new DataTable();
            // Holds each row's 1-based line position, so data values start at column index 1.
            dt.Columns.Add("Row #");
            bool FirstRow = true;

            int i = 1;
            while (i <= 5 && !parser.EndOfData)
            {
                try
                {
                    parser.TrimWhiteSpace = true;
                    fields = parser.ReadFields();
                    fields = DataFileSelectedFileType == SupportedFileType.Csv ? fields : fields.Where(a => a != "").ToArray();

                    // Example: a first line with four fields gives DOLLAR AMOUNT, STRATA LABEL,
                    // FRAME COUNT and SAMPLE SIZE. A fifth field and any later ones each get a
                    // column named OTHER.
                    if (FirstRow)
                    {
                        for (int x = 0; x < fields.Length; x++)
                        {
                            switch (x)
                            {
                                case 0:
                                    dt.Columns.Add("DOLLAR AMOUNT");
                                    break;
                                case 1:
                                    dt.Columns.Add("STRATA LABEL");
                                    break;
                                case 2:
                                    dt.Columns.Add("FRAME COUNT");
                                    break;
                                case 3:
                                    dt.Columns.Add("SAMPLE SIZE");
                                    break;
                                default:
                                    dt.Columns.Add("OTHER");
                                    break;
                            }
                        }

                        FirstRow = false;
                    }

                    // Lines whose fields are all empty add no row, but i still advances, so they
                    // count toward the five-line limit.
                    if (fields.Any(a => a != ""))
                    {
                        DataRow row = dt.NewRow();
                        row[0] = i;

                        for (int j = 1; j <= fields.Length; j++)
                        {
                            // Field j-1 goes to column j because column 0 is the row label.
                            row[j] = fields[j - 1].ToString();
                        }

                        dt.Rows.Add(row);
                    }

                    i++;
                }
                catch (FormatException)
                {
                    throw new Exception("Invalid Number in Row " + i +
                                        " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (IndexOutOfRangeException)
                {
                    throw new Exception("Missing Data in Row " + i +
                                        " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
            }
            // Assigning a new table replaces the grid contents and notifies the view.
            TextDataPreview = dt;
        }

      /// <summary>
      /// Holds what ProcessTestFile reads: the main rows, the error-rate rows, and the totals it
      /// derives from them.
      /// </summary>
      public class FrameDistributionDatasetTest
        {

            public FrameDistributionDatasetTest()
            {
                DataRows = new List<FrameDistributionTestDatasetRow>();
                ErrorRateDataRows = new List<FrameDistributionTestDatasetErrorRateRow>();

            }

            public List<FrameDistributionTestDatasetRow> DataRows { get; set; }

            public List<FrameDistributionTestDatasetErrorRateRow> ErrorRateDataRows { get; set; }

            public decimal OverallFrameCount { get; set; }

            /// <summary>
            /// Set by ProcessTestFile as N·(N−n)/n from OverallFrameCount and SampleSize.
            /// </summary>
            public decimal? FiniteHelp { get; set; }

            public decimal SampleSize { get; set; }

        }

        /// <summary>
        /// One line of the test input. Fields 0 to 4 and field 7 of the line fill these properties.
        /// </summary>
        public class FrameDistributionTestDatasetRow
        {


            public int RowNumber { get; set; }

            public decimal Dollar { get; set; }

            public int StratumNumber { get; set; }

            public int TotalFrameCount { get; set; }
            public int SampleSize { get; set; }

            public decimal ErrorAmount { get; set; }


        }

        /// <summary>
        /// One line of the error-rate input: a row number and a dollar value.
        /// </summary>
        public class FrameDistributionTestDatasetErrorRateRow
        {

            public int RowNumber { get; set; }

            public decimal Dollar { get; set; }

        }


        

        /// <summary>
        /// Reads the selected file into test rows, then a second CSV into error-rate rows. Each
        /// block runs inside its own try with an empty catch, so a parse failure ends that block's
        /// reading, keeps the rows added so far, and lets the method go on. It then derives totals
        /// and variance figures from the error amounts of the test rows.
        /// </summary>
        public void ProcessTestFile()
        {
            FrameDistributionDatasetTest ds = new FrameDistributionDatasetTest();
            try
            {
                TextFieldParser parser = new TextFieldParser(_DataFileInputPath);
                parser.TextFieldType = FieldType.Delimited;

                if (DataFileSelectedFileType == SupportedFileType.Csv)
                {
                    parser.Delimiters = new string[] { "," };
                }
                else
                {
                    parser.Delimiters = new string[] { " ", "\t" };
                }
                string[] fields;

                int i = 1;
                while (!parser.EndOfData)
                {
                    try
                    {
                        parser.TrimWhiteSpace = true;
                        fields = parser.ReadFields();
                        // Unlike ProcessDataTextFile, empty fields are dropped here for CSV too,
                        // so an empty CSV value shifts later values left by one position.
                        fields = fields.Where(a => a != "").ToArray();


                        if (!(i == 1 && _DataFileHasHeaders))
                        {
                            // Although the check asks for one field, reading continues through
                            // field index 7. A line with fewer than eight non-empty fields
                            // therefore raises IndexOutOfRangeException and the Missing Data
                            // message.
                            if (fields.Length >= 1)
                            {
                                FrameDistributionTestDatasetRow row = new FrameDistributionTestDatasetRow();

                                string s1 = fields[0];
                                row.RowNumber = int.Parse(s1);

                                string s2 = fields[1];
                                // A bare "$-" has no digits and would fail decimal.Parse, so it is
                                // rewritten to "$0" and read as zero.
                                if (s2 == "$-")
                                    s2 = "$0";
                                // NumberStyles.Any accepts the current culture's currency symbol,
                                // group separators and parentheses for negatives. Under a dollar
                                // culture, "$1,234.50" reads as 1234.50.
                                row.Dollar = decimal.Parse(s2, NumberStyles.Any);

                                string s3 = fields[2];
                                row.StratumNumber = int.Parse(s3);

                                string s4 = fields[3];
                                row.TotalFrameCount = int.Parse(s4);

                                string s5 = fields[4];
                                row.SampleSize = int.Parse(s5);

                                string s8 = fields[7];
                                row.ErrorAmount = decimal.Parse(s8, NumberStyles.Any);

                                ds.DataRows.Add(row);

                            }
                        }

                        i++;
                    }
                    catch (FormatException)
                    {
                        throw new Exception("Invalid Number in Row " + i +
                                            " of the data file. Correct the issue and try processing the data file again.");
                    }
                    catch (IndexOutOfRangeException)
                    {
                        throw new Exception("Missing Data in Row " + i +
                                            " of the data file. Correct the issue and try processing the data file again.");
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);
                    }
                }

            }
            catch (Exception e)
            {

            }

            try
            {
                TextFieldParser parser = new TextFieldParser(@"D:\Projects\RATSTATS_DATAFILES\Frame Distribution\Input\DEMO3_ERRORRATES.csv");
                parser.TextFieldType = FieldType.Delimited;

                if (DataFileSelectedFileType == SupportedFileType.Csv)
                {
                    parser.Delimiters = new string[] { "," };
                }
                else
                {
                    parser.Delimiters = new string[] { " ", "\t" };
                }
                string[] fields;

                int i = 1;
                while (!parser.EndOfData)
                {
                    try
                    {
                        parser.TrimWhiteSpace = true;
                        fields = parser.ReadFields();
                        fields = fields.Where(a => a != "").ToArray();


                        if (!(i == 1 && _DataFileHasHeaders))
                        {
                            if (fields.Length >= 1)
                            {
                                FrameDistributionTestDatasetErrorRateRow row = new FrameDistributionTestDatasetErrorRateRow();

                                string s1 = fields[0];
                                row.RowNumber = int.Parse(s1);

                                string s2 = fields[1];
                                if (s2 == "$-")
                                    s2 = "$0";
                                row.Dollar = decimal.Parse(s2, NumberStyles.Any);

                                ds.ErrorRateDataRows.Add(row);

                            }
                        }

                        i++;
                    }
                    catch (FormatException)
                    {
                        throw new Exception("Invalid Number in Row " + i +
                                            " of the data file. Correct the issue and try processing the data file again.");
                    }
                    catch (IndexOutOfRangeException)
                    {
                        throw new Exception("Missing Data in Row " + i +
                                            " of the data file. Correct the issue and try processing the data file again.");
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);
                    }
                }

            }
            catch (Exception e)
            {

            }

            // Frame count and sample size come from the first test row only. An empty row list
            // throws ArgumentOutOfRangeException here.
            ds.OverallFrameCount = ds.DataRows[0].TotalFrameCount;
            ds.SampleSize = ds.DataRows[0].SampleSize;

            // Example: N = 1000 and n = 50 give 1000 · 950 · 0.02 = 19000. A sample size of 0
            // throws DivideByZeroException, since decimal division does not produce infinity.
            ds.FiniteHelp = ds.OverallFrameCount * (ds.OverallFrameCount - ds.SampleSize) * (1 / ds.SampleSize);

            List<decimal> xList = new List<decimal>();

            // Builds 101 steps from 0.00 to 1.00 in hundredths.
            for (int x = 0; x <= 100; x++)
            {
                xList.Add((((decimal)x) / 100));
            }

            List<decimal> yMinusyMeanSquaredList = new List<decimal>();
            decimal ySum = ds.DataRows.Sum(d => d.ErrorAmount);
            // The error sum is divided by the row count minus one. Example: error amounts 2, 4 and
            // 6 give 12 / 2 = 6.
            decimal yMean = ySum / (ds.DataRows.Count - 1);
            foreach (var y in ds.DataRows.Select(d => d.ErrorAmount).ToList())
            {
                var val = y - yMean;
                yMinusyMeanSquaredList.Add(val * val);
            }
            // Squared deviations from that mean, summed and divided by count minus one. Continuing
            // the example: −4, −2 and 0 square to 16, 4 and 0, so the sum is 20 and the result is
            // 10.
            decimal sSquared = yMinusyMeanSquaredList.Sum() / (yMinusyMeanSquaredList.Count - 1);

            decimal yMinusyMeanSum = ds.DataRows.Sum(d => d.ErrorAmount);
            decimal sSquaredAndUPrimeSum = 0;
            decimal sSquaredAndUPrimeSum2 = 0;
            // Continuing the examples: 19000 · 10 + 6 · 1000 = 196000.
            decimal SampleSizeEstimate = ds.FiniteHelp.Value * sSquared +
                                         (yMean * ds.OverallFrameCount);

        }

        /// <summary>
        /// Parses every line of a text, dat or csv file into a FrameDistributionDataset. By
        /// position, the fields are dollar amount, strata label, frame count and sample size;
        /// fields past the fourth are ignored. Any parse error stops the read and is rethrown with
        /// a message naming the line.
        /// </summary>
        public void ProcessDataTextFile()
        {
            FrameDistributionDataset ds = new FrameDistributionDataset();
            TextFieldParser parser = new TextFieldParser(_DataFileInputPath);
            parser.TextFieldType = FieldType.Delimited;

            if (DataFileSelectedFileType == SupportedFileType.Csv)
            {
                parser.Delimiters = new string[]{","};
            }
            else
            {
                parser.Delimiters = new string[] { " ", "\t" };
            }
            string[] fields;

            int i = 1;
            while (!parser.EndOfData)
            {
                try
                {
                    parser.TrimWhiteSpace = true;
                    fields = parser.ReadFields();
                    // Empty fields are dropped from space or tab delimited lines. This lets runs
                    // of spaces or tabs act as one separator. A CSV keeps its empty values, so
                    // later values stay in their columns.
                    fields = DataFileSelectedFileType == SupportedFileType.Csv ? fields : fields.Where(a => a != "").ToArray();


                    // Only the first line is treated as a header, and only when the user ticked
                    // the headers option. Lines with no non-empty fields are skipped but still counted
                    // in i.
                    if (!(i == 1 && _DataFileHasHeaders))
                    {
                        if (fields.Any(a => a != ""))
                        {
                            FrameDistributionDataRow row = new FrameDistributionDataRow();
                            // Numbering starts after the header when there is one, so with headers
                            // on, the second line of the file becomes row 1.
                            row.RowNumber = _DataFileHasHeaders ? i - 1 : i;
                            // The stratum number is the row number, so each data line is its own
                            // stratum.
                            row.StrataNumber = row.RowNumber;

                            string s1 = fields[0];
                            if (s1 == "$-")
                                s1 = "$0";
                            row.Amount = decimal.Parse(s1, NumberStyles.Any);


                            // The label is kept as text and never parsed.
                            string s2 = fields[1];
                            row.Label = s2;

                            string s3 = fields[2];
                            if (s3 == "$-")
                                s3 = "$0";
                            row.FrameCount = decimal.Parse(s3, NumberStyles.Any);

                            string s4 = fields[3];
                            if (s4 == "$-")
                                s4 = "$0";
                            row.SampleSize = decimal.Parse(s4, NumberStyles.Any);

                            ds.DataRows.Add(row);
                        }

                    }

                    i++;
                }
                catch (FormatException)
                {
                    // Here i counts the lines the parser has returned, header included, so the
                    // message points at the line's place in the file rather than the data row
                    // number.
                    throw new Exception("Invalid Number in Row " + i +
                                        " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (IndexOutOfRangeException)
                {
                    // Raised when a line has fewer than four fields after empty ones are dropped,
                    // for example a line with only an amount and a label.
                    throw new Exception("Missing Data in Row " + i +
                                        " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
            }

            // The dataset reaches the calculation only when Process has already created FD;
            // otherwise the parsed rows are discarded.
            if (FD != null)
                FD.Dataset = ds;
        }

        /// <summary>
        /// Test and process the selected Excel file.
        /// </summary>
        public void ProcessDataExcelFile()
        {
            Workbook wb = null;
            Worksheet xlWorksheet = null;
            Microsoft.Office.Interop.Excel.Range xlRange = null;
            Microsoft.Office.Interop.Excel.Range xlAmountColumn = null;
            Microsoft.Office.Interop.Excel.Range xlLabelColumn = null;
            Microsoft.Office.Interop.Excel.Range xlFrameCountColumn = null;
            Microsoft.Office.Interop.Excel.Range xlSampleSizeColumn = null;
            int i = 1;

            try
            {
                FrameDistributionDataset ds = new FrameDistributionDataset();

                // Opens the workbook read-only through the shared Excel application, with link
                // updating turned off (UpdateLinks 0).
                wb = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, 0, true);

                // Needs a worksheet selected from the preview list; with none selected this
                // throws, and the general catch rethrows the message.
                xlWorksheet = wb.Sheets[SelectedDataSpreadsheet.WorksheetName];

                xlWorksheet.Select();
                xlRange = xlWorksheet.UsedRange;

                int rowCount = xlWorksheet.UsedRange.Rows.Count;
                int colCount = xlWorksheet.UsedRange.Columns.Count;

                object[,] DataRange = null;


                // A used range of one cell is treated as an empty sheet.
                if (rowCount == 1 && colCount == 1)
                {
                    throw new Exception("Spreadsheet does not have enough rows of data");
                }
                else
                {
                    // Value2 of a multi-cell range is a 1-based two-dimensional array of raw cell
                    // values, indexed [row, column] relative to the used range.
                    DataRange = xlRange.Value2;
                    // The user-typed addresses matter only for their column; any row part is
                    // ignored.
                    xlAmountColumn = xlWorksheet.Range[AmountCell];
                    xlLabelColumn = xlWorksheet.Range[LabelCell];
                    xlFrameCountColumn = xlWorksheet.Range[FrameCountCell];
                    xlSampleSizeColumn = xlWorksheet.Range[SampleSizeCell];

                    int totalRows = xlRange.Rows.Count;

                    // These are sheet column numbers converted to indexes into the used-range
                    // array, counted from the used range's first column.
                    int AmountColumnIndex = xlAmountColumn.Column - xlRange.Column + 1;
                    // Example: a used range starting in column B (2) with the amount in column D
                    // (4) gives index 4 − 2 + 1 = 3.
                    int LabelColumnIndex = xlLabelColumn.Column - xlRange.Column + 1;
                    int FrameCountColumnIndex = xlFrameCountColumn.Column - xlRange.Column + 1;
                    int SampleSizeColumnIndex = xlSampleSizeColumn.Column - xlRange.Column + 1;

                    // Every row of the used range is parsed as data. Row numbers start at 1 from
                    // the top of the used range, and i is left on the failing row for the messages
                    // below.
                    for (i = 1; i <= totalRows; i++)
                    {
                        FrameDistributionDataRow row = new FrameDistributionDataRow();

                        row.RowNumber = i;

                        row.Amount = decimal.Parse(DataRange[i, AmountColumnIndex].ToString(), NumberStyles.Any);
                        row.Label = DataRange[i, LabelColumnIndex].ToString();
                        row.FrameCount = decimal.Parse(DataRange[i, FrameCountColumnIndex].ToString(), NumberStyles.Any);
                        row.SampleSize = decimal.Parse(DataRange[i, SampleSizeColumnIndex].ToString(), NumberStyles.Any);

                        ds.DataRows.Add(row);

                    }

                    if (FD != null)
                        FD.Dataset = ds;
                }
            }
            catch (FormatException)
            {
                throw new Exception("Invalid Number in Row " + i +
                                    " of the data file. Correct the issue and try processing the data file again.");
            }
            catch (IndexOutOfRangeException)
            {
                throw new Exception("Missing Data in Row " + i +
                                    " of the data file. Correct the issue and try processing the data file again.");
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                // The workbook is closed before the COM references are released, and each release
                // is skipped for a null or non-COM object. The shared Excel application itself is
                // left running.
                if (wb != null) { wb.Close(); }

                if (xlRange != null) { if (Marshal.IsComObject(xlRange)) Marshal.ReleaseComObject(xlRange); }
                if (xlAmountColumn != null) { if (Marshal.IsComObject(xlAmountColumn)) Marshal.ReleaseComObject(xlAmountColumn); }
                if (xlLabelColumn != null) { if (Marshal.IsComObject(xlLabelColumn)) Marshal.ReleaseComObject(xlLabelColumn); }
                if (xlFrameCountColumn != null) { if (Marshal.IsComObject(xlFrameCountColumn)) Marshal.ReleaseComObject(xlFrameCountColumn); }
                if (xlSampleSizeColumn != null) { if (Marshal.IsComObject(xlSampleSizeColumn)) Marshal.ReleaseComObject(xlSampleSizeColumn); }
                if (xlWorksheet != null) { if (Marshal.IsComObject(xlWorksheet)) Marshal.ReleaseComObject(xlWorksheet); }
                if (wb != null) { if (Marshal.IsComObject(wb)) Marshal.ReleaseComObject(wb); }
            }
        }

        public ICommand SelectDataFileCommand { get; private set; }

        /// <summary>
        /// Picks the data file. The extension, not the chosen filter, sets the file type, and the
        /// file type decides which preview runs.
        /// </summary>
        private void OnSelectDataFileCommand(object arg)
        {
            try
            {
                var openFileDialog1 = new Microsoft.Win32.OpenFileDialog();

                openFileDialog1.DefaultExt = "txt";
                openFileDialog1.AddExtension = true;
                openFileDialog1.FilterIndex = PrevDataFilterIndex;
                openFileDialog1.Filter =
                    "Text File (.txt)|*.txt|Dat File (*.dat)|*.dat|Comma Delimited (.csv)|*.csv|Excel (.xlsx) |*.xlsx|Excel 97-2003 (.xls) |*.xls";
                if (openFileDialog1.ShowDialog() == true)
                {
                    PrevDataFilterIndex = openFileDialog1.FilterIndex;
                    DataFileInputPath = openFileDialog1.FileName;

                    // The extension match ignores letter case, so ".TXT" is read as ".txt".
                    switch (Path.GetExtension(DataFileInputPath).ToLowerInvariant())
                    {
                        case ".txt":
                            DataFileSelectedFileType = SupportedFileType.Text;
                            PreviewTextDataFile();
                            break;
                        case ".dat":
                            DataFileSelectedFileType = SupportedFileType.Dat;
                            PreviewTextDataFile();
                            break;
                        case ".csv":
                            DataFileSelectedFileType = SupportedFileType.Csv;
                            PreviewTextDataFile();
                            break;
                        case ".xlsx":
                            DataFileSelectedFileType = SupportedFileType.Excel;
                            // The wait cursor covers the slow workbook load. If the load throws,
                            // the catch below restores the normal cursor.
                            System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
                            DataFileLoadExcelSheets();
                            System.Windows.Input.Mouse.OverrideCursor = null;
                            break;
                        case ".xls":
                            DataFileSelectedFileType = SupportedFileType.Excel;
                            System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
                            DataFileLoadExcelSheets();
                            System.Windows.Input.Mouse.OverrideCursor = null;
                            break;
                        default:
                            // An unsupported extension hides both option panels, and a later
                            // Process call returns 0.
                            DataFileSelectedFileType = SupportedFileType.Unknown;
                            break;
                    }
                }
                else
                {
                    // Cancelling clears any earlier selection instead of keeping it.
                    DataFileInputPath = "";
                    DataFileSelectedFileType = SupportedFileType.Unknown;
                }
            }
            catch (Exception e)
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show(e.Message, "Error");

            }

        }

        public string DataFileInputPath
        {
            get { return _DataFileInputPath; }
            set { SetProperty(ref _DataFileInputPath, value); }
        }

        public SupportedFileType DataFileSelectedFileType
        {
            get { return _DataFileSelectedFileType; }
            set
            {
                SetProperty(ref _DataFileSelectedFileType, value);

                // The file type alone decides which option panel is shown; Unknown hides both.
                switch (value)
                {
                    case SupportedFileType.Text:
                    case SupportedFileType.Dat:
                    case SupportedFileType.Csv:
                        Data_File_Text_Options_Visible = true;
                        Data_File_Excel_Options_Visible = false;
                        break;
                    case SupportedFileType.Excel:
                        Data_File_Text_Options_Visible = false;
                        Data_File_Excel_Options_Visible = true;
                        break;
                    default:
                        Data_File_Text_Options_Visible = false;
                        Data_File_Excel_Options_Visible = false;
                        break;
                }
            }
        }

        public bool Data_File_Text_Options_Visible
        {
            get { return _Data_File_Text_Options_Visible; }
            set { SetProperty(ref _Data_File_Text_Options_Visible, value); }
        }

        public bool Data_File_Excel_Options_Visible
        {
            get { return _Data_File_Excel_Options_Visible; }
            set { SetProperty(ref _Data_File_Excel_Options_Visible, value); }
        }

        public SeedGenerationType SelectedSeedGenerationType
        {
            get { return _SelectedSeedGenerationType; }
            set
            {
                SetProperty(ref _SelectedSeedGenerationType, value);

                // Switching back to a generated seed discards a typed seed, so a stale value
                // cannot reappear later.
                if (_SelectedSeedGenerationType == SeedGenerationType.GenerateSeed)
                {
                    UserProvidedSeed = null;
                }

                OnPropertyChanged(() => UserProvidedSeedEnabled);
            }
        }

        /// <summary>
        /// Computed from the seed type and refreshed by that property's setter, not stored.
        /// </summary>
        public bool UserProvidedSeedEnabled
        {
            get
            {
                if (SelectedSeedGenerationType == SeedGenerationType.UserProvidedSeed)
                {
                    return true;
                }

                return false;
            }
        }

        public double? UserProvidedSeed
        {
            get { return _UserProvidedSeed; }
            set { SetProperty(ref _UserProvidedSeed, value); }
        }


        public ExcelPreview SelectedDataSpreadsheet
        {
            get { return _SelectedDataSpreadsheet; }
            set { SetProperty(ref _SelectedDataSpreadsheet, value); }
        }

        public List<ExcelPreview> DataFileSpreadsheets
        {
            get { return _DataFileSpreadsheets; }
            set { SetProperty(ref _DataFileSpreadsheets, value); }
        }

        public bool DataFileHasLabels
        {
            get { return _DataFileHasLabels; }
            set { SetProperty(ref _DataFileHasLabels, value); }
        }


        public string AmountCell
        {
            get { return _AmountCell; }
            set { SetProperty(ref _AmountCell, value); }
        }

        public string LabelCell
        {
            get { return _LabelCell; }
            set { SetProperty(ref _LabelCell, value); }
        }

        public string FrameCountCell
        {
            get { return _FrameCountCell; }
            set { SetProperty(ref _FrameCountCell, value); }
        }

        public string SampleSizeCell
        {
            get { return _SampleSizeCell; }
            set { SetProperty(ref _SampleSizeCell, value); }
        }

        /// <summary>
        /// Load the worksheets of the selected Excel file, each with a preview of its first rows, and select the first one.
        /// </summary>
        public void DataFileLoadExcelSheets()
        {

            // Opens the workbook read-only, the same way ProcessDataExcelFile does.
            Workbook wb = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, 0, true);

            List<ExcelPreview> ExcelSheets = new List<ExcelPreview>();

            foreach (Worksheet ws in wb.Worksheets)
            {
                // The preview shows at most the first four rows of each sheet.
                int rowcount = ws.UsedRange.Rows.Count;
                if (rowcount > 4)
                {
                    rowcount = 4;
                }

                int colcount = ws.UsedRange.Columns.Count;

                ExcelPreview ep = new ExcelPreview();
                ep.WorksheetName = ws.Name;

                DataTable dt = new DataTable();
                dt.TableName = ws.Name;
                dt.Columns.Add("Row #");

                // One-cell sheets are treated as empty and are left out of the list, so they
                // cannot be selected.
                if (!(rowcount == 1 && colcount == 1))
                {
                    // The preview range starts at cell A1 and spans the used range's row and
                    // column counts.
                    ep.RowData = ws.Range[ws.Cells[1, 1], ws.Cells[rowcount, colcount]].Value2;

                    for (int j = 1; j <= colcount; j++)
                    {
                        // A whole-column address reads like "$A:$A"; the regex's second group
                        // takes the letters before the colon. Example: column 28 gives "$AB:$AB",
                        // so the grid column is named "AB".
                        string strADdress = ws.Columns[j, Type.Missing].Address;

                        // the column letter of an address such as $A:$A
                        Regex regexObj = new Regex(@"(\$)(\w*):");

                        if (regexObj.IsMatch(strADdress))
                        {
                            Match mtch = regexObj.Match(strADdress);
                            dt.Columns.Add(mtch.Groups[2].Value);
                        }
                    }


                    for (int row = 1; row <= rowcount; row++)
                    {
                        DataRow dr = dt.NewRow();
                        dr[0] = row;

                        for (int col = 1; col <= colcount; col++)
                        {
                            if (ep.RowData[row, col] != null)
                            {
                                // Empty cells come back as null and are shown as empty text.
                                dr[col] = ep.RowData[row, col].ToString();
                            }
                            else
                            {
                                dr[col] = "";
                            }
                        }

                        dt.Rows.Add(dr);
                    }

                    ep.DataPreview = dt;
                    ExcelSheets.Add(ep);
                }


            }
            // Replacing the list notifies the view's sheet list.
            DataFileSpreadsheets = ExcelSheets;

            if (_DataFileSpreadsheets.Count > 0)
            {
                // Preselects the first sheet so that ProcessDataExcelFile has a worksheet name
                // even if the user picks none.
                this.SelectedDataSpreadsheet = _DataFileSpreadsheets[0];
            }
            wb.Close();

        }


    }
}
