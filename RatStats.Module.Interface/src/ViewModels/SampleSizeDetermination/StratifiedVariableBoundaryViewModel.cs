/*
 * Backs a WPF screen that collects a data file and stratification settings, validates them, runs
 * one stratification job in the background and then navigates to a report. A chosen file is typed
 * by its extension, and for workbooks each sheet is previewed through Excel interop.
 * ReadyToProceed fills the error lists the view binds to; Process does no validation of its own
 * and assumes a usable path, sheet and cell addresses. Process reads the file into DS, copies the
 * settings into a new SDS, starts the matching Stratify method, polls SDS progress with a timer
 * and hands SDS to the report view.
 */
using Microsoft.VisualBasic.FileIO;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.SampleSizeDetermination.StratifiedVariableBoundarySupport;
using static RatStats.Module.Infastructure.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;

namespace RatStats.Module.Interface.ViewModels.SampleSizeDetermination
{
    /// <summary>
    /// Implements INavigationAware so Prism reports each arrival at the view; inputs persist across
    /// visits because IsNavigationTarget lets the same instance be reused.
    /// </summary>
    public class StratifiedVariableBoundaryViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Region manager used for every navigation out of this screen: back home and forward to
        /// the report view.
        /// </summary>
        private readonly IRegionManager MyRegionManager;

        /// <summary>
        /// Parsed input rows. Each read of the data file replaces this with a new dataset, and
        /// Process hands it to SDS.
        /// </summary>
        private StratifiedVariableBoundaryDataset DS;
        /// <summary>
        /// Engine for the current run, created anew in Process. The progress timer reads its stage
        /// counter, so it is assigned before the timer starts.
        /// </summary>
        private StratifiedVariableBoundary SDS;

        public StratifiedVariableBoundaryViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;
            // Only the file picker is exposed as a command here; ReadyToProceed, Process and
            // GoHome are public methods.
            SelectDataFileCommand = new DelegateCommand<object>(OnSelectDataFileCommand);
        }
        #region Navigation

        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance for every navigation to the view, so
            // field values survive until ResetFields clears them.
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Coming back from the report view keeps the user's inputs. Any other arrival,
            // including one with no parameters, resets them to defaults.
            if (navigationContext.Parameters != null && navigationContext.Parameters["SourceViewName"] != null && navigationContext.Parameters["SourceViewName"].ToString()== "SampleSizeDetermination.StratifiedVariableBoundaryReportView")
            {

            }
            else
            {
                ResetFields();
            }

            
        }

        /// <summary>
        /// Restores the defaults the screen starts with. Setting the seed type to No already clears
        /// the seed through its setter. The optimization type, header and label flags, cell
        /// addresses, selected file type and selected sheet are left as they are.
        /// </summary>
        public void ResetFields()
        {
            DataFileSpreadsheets = new List<ExcelPreview>();
            TextFileOutputPath = "";
            // Going through the setter with false takes the branch that clears the output path and
            // never opens the save dialog.
            TextFileOutput = false;
            SelectedSeedGenerationType = SeedGenerationType.No;
            UserProvidedSeed = null;
            UserRequestedStrataCount = 1;
            UserRequestedSampleSize = 1;
            UserRequestedErrorRate = 0.05m;
            DataFileInputPath = "";
            Errors = new List<ReadyToProceedError>();
            // ErrorsWithText is computed from _Errors and has no setter, so it is refreshed by
            // name.
            OnPropertyChanged("ErrorsWithText");
        }

        public void GoHome()
        {
            ResetFields();
            // Clears the inputs before leaving so that a later visit starts from defaults even
            // though this instance is reused.
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }



        #endregion Navigation

        #region Backing Fields

        /// <summary>
        /// Validation problems, each tied to the name of the control it belongs to. ReadyToProceed
        /// replaces the list on every call.
        /// </summary>
        public List<ReadyToProceedError> Errors
        {
            get { return _Errors; }
            set { SetProperty(ref _Errors, value); }
        }
        private List<ReadyToProceedError> _Errors = new List<ReadyToProceedError>();

        public List<ReadyToProceedError> ErrorsWithText
        {
            // Keeps only entries that carry message text. Entries with empty text name an extra
            // control for an error whose message is already held by another entry, such as
            // YesSeedRadio beside NoSeedRadio.
            get { return _Errors.Where(e => e.ErrorContent.Length > 0).ToList(); }
        }

        /// <summary>
        /// Filled only by the save dialog in TextFileOutput, and cleared whenever that option is
        /// set any way other than off-to-on.
        /// </summary>
        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            set { SetProperty(ref _TextFileOutputPath, value); }
        }
        private string _TextFileOutputPath = "";

        public int UserRequestedStrataCount
        {
            get { return _UserRequestedStrataCount; }
            set { SetProperty(ref _UserRequestedStrataCount, value); }
        }
        private int _UserRequestedStrataCount = 1;

        public int UserRequestedSampleSize
        {
            get { return _UserRequestedSampleSize; }
            set { SetProperty(ref _UserRequestedSampleSize, value); }
        }
        private int _UserRequestedSampleSize = 1;

        public DateTime RunTime
        {
            get { return _RunTime; }
            set { SetProperty(ref _RunTime, value); }
        }
        private DateTime _RunTime;

        public bool TextFileOutput
        {
            get { return _TextFileOutput; }
            set
            {
                // Turning the option on from off asks for a file first. If the dialog is
                // cancelled, the method returns before SetProperty, so the flag stays false and no
                // change is raised. Any other assignment, including turning it off, clears the
                // path.
                if (!_TextFileOutput && value)
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();

                    saveFileDialog.DefaultExt = ".txt";
                    saveFileDialog.AddExtension = true;
                    saveFileDialog.Filter = "Text File (.txt)|*.txt";

                    // ShowDialog returns a nullable bool, and only true means a file was chosen,
                    // so both null and false count as a cancel.
                    Nullable<bool> result = saveFileDialog.ShowDialog();
                    if (result == true)
                    {
                        TextFileOutputPath = saveFileDialog.FileName;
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
        private bool _TextFileOutput;
        private StratifiedVariableBoundaryOptimizationType _UserRequestedOptimizationType = StratifiedVariableBoundaryOptimizationType.EQUAL_ALLOCATION;
        public StratifiedVariableBoundaryOptimizationType UserRequestedOptimizationType
        {
            get { return _UserRequestedOptimizationType; }
            set
            {
                // Only B and C estimates get a RandomizerSeed in Process, so choosing either of
                // them raises the seed flag and every other type clears it.
                SetProperty(ref _UserRequestedOptimizationType, value);
                if (_UserRequestedOptimizationType == StratifiedVariableBoundaryOptimizationType.B_ESTIMATE || _UserRequestedOptimizationType == StratifiedVariableBoundaryOptimizationType.C_ESTIMATE)
                {
                    EstimateTypeNeedsSeed = true;
                }
                else
                {
                    EstimateTypeNeedsSeed = false;

                }
            }
        }

        private bool _ViewIsEnabled = true;
        public bool ViewIsEnabled
        {
            get { return _ViewIsEnabled; }
            set { SetProperty(ref _ViewIsEnabled, value); }
        }


        private string _CompletionPercent = "0%";
        public string CompletionPercent
        {
            get { return _CompletionPercent; }
            set { SetProperty(ref _CompletionPercent, value); }
        }

        private int _TasksProcessed;
        public int TasksProcessed
        {
            get { return _TasksProcessed; }
            set { SetProperty(ref _TasksProcessed, value); }
        }

        /// <summary>
        /// Denominator for the progress percentage shown while a run is in progress.
        /// </summary>
        private int _TotalTasks = 2000;
        public int TotalTasks
        {
            get { return _TotalTasks; }
            set { SetProperty(ref _TotalTasks, value); }
        }

        private bool _SpinnerOn;
        public bool SpinnerOn
        {
            get { return _SpinnerOn; }
            set { SetProperty(ref _SpinnerOn, value); }
        }

        /// <summary>
        /// Runs on a thread-pool thread every 5000 ms while Process awaits the job. It copies the
        /// engine's stage counter and formats it as a whole percent using the invariant culture.
        /// Example: 500 stages out of 2000 gives 0.25, which is shown as 25 %.
        /// </summary>
        private void OnTimedEvent(Object sender, ElapsedEventArgs e)
        {
            TasksProcessed = SDS.TaskStagesCompleted;
            CompletionPercent = (TasksProcessed / (decimal)TotalTasks).ToString("P0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Address of the first amount cell, such as B2, as typed by the user. For workbook input
        /// it fixes both the amount column and the first data row.
        /// </summary>
        private string _AmountCell = "";
        public string AmountCell
        {
            get { return _AmountCell; }
            set { SetProperty(ref _AmountCell, value); }
        }
        /// <summary>
        /// Address of a label cell, read only when DataFileHasLabels is set. It must be on the
        /// amount cell's row, and only its column is used when reading.
        /// </summary>
        private string _LabelCell = "";
        public string LabelCell
        {
            get { return _LabelCell; }
            set { SetProperty(ref _LabelCell, value); }
        }
        #endregion Backing Fields

        #region New

        /// <summary>
        /// Validates the inputs and returns true only if no check failed. Every check runs rather
        /// than stopping at the first, so each failing control gets an entry. Entries go into the
        /// backing field, which raises no notification, and both lists are announced together at
        /// the end. For workbooks the file is opened read-only so the cell addresses can be checked
        /// against the sheet's used range.
        /// </summary>
        public bool ReadyToProceed()
        {
            _Errors = new List<ReadyToProceedError>();

            bool returnVal = true;

            if (UserRequestedOptimizationType == StratifiedVariableBoundaryOptimizationType.B_ESTIMATE ||
                UserRequestedOptimizationType == StratifiedVariableBoundaryOptimizationType.C_ESTIMATE)
            {
                // For B and C estimates, CREATE is refused: the user must choose either No or a
                // provided seed.
                if (SelectedSeedGenerationType == SeedGenerationType.CREATE)
                {
                    returnVal = false;
                    _Errors.Add(new ReadyToProceedError("NoSeedRadio", "You must select either Yes or No for seed selection"));
                    _Errors.Add(new ReadyToProceedError("YesSeedRadio", ""));
                }

                if (SelectedSeedGenerationType == SeedGenerationType.USERPROVIDE)
                {
                    // Nullable<double>.ToString gives an empty string when there is no value, so
                    // this catches a provided-seed choice with nothing entered.
                    if (UserProvidedSeed.ToString().Length == 0)
                    {
                        returnVal = false;
                        _Errors.Add(new ReadyToProceedError("UserSeedTextBox", "You must provide a seed number."));
                    }
                }

                // A null seed compares false here, so only an entered seed above 10^15 fails this
                // check.
                if (UserProvidedSeed > Math.Pow(10, 15))
                {
                    returnVal = false;
                    _Errors.Add(new ReadyToProceedError("UserSeedTextBox", "Provided seed number must be less than 10^15."));
                }

            }

            if (DataFileInputPath == "")
            {
                returnVal = false;
                _Errors.Add(new ReadyToProceedError("DataFileInputPath", "You must specify a Data input file."));
            }
            // Both .xlsx and .xls files are typed XLSX, so both are checked through Excel interop
            // here.
            if (DataFileSelectedFileType == SupportedFileType.XLSX)
            {
                if (_SelectedDataSpreadsheet == null)
                {
                    _Errors.Add(new ReadyToProceedError("SelectSpreadsheetCombo", "You must select a spreadsheet"));
                    returnVal = false;
                }
                else
                {
                    // The third argument opens the workbook read-only; it is closed at the end of
                    // this block.
                    Microsoft.Office.Interop.Excel.Workbook wb = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, null, true);
                    Microsoft.Office.Interop.Excel.Worksheet ws = wb.Worksheets[_SelectedDataSpreadsheet.WorksheetName];
                    Microsoft.Office.Interop.Excel.Range usedRange = ws.UsedRange.Columns;
                    Microsoft.Office.Interop.Excel.Range MyAmountRange = null;
                    Microsoft.Office.Interop.Excel.Range MyLabelRange = null;
                    int AmountRow = -1, LabelRow = -1;
                    bool MyAmountRangeHasValidRow = false;

                    try
                    {
                        // An address that cannot be parsed makes Range throw, and the catch
                        // reports it with the same message as a cell outside the data. Intersect
                        // returns null when the cell lies outside the used range. The row is still
                        // recorded in that case, so the same-row check below can run.
                        MyAmountRange = ws.Range[_AmountCell];
                        if (usedRange.Application.Intersect(usedRange, MyAmountRange) == null)
                        {
                            _Errors.Add(new ReadyToProceedError("AmountCell", "Amount Cell is not within the range of data in spreadsheet"));
                            returnVal = false;
                        }
                        MyAmountRangeHasValidRow = true;
                        AmountRow = MyAmountRange.Row;
                    }
                    catch (Exception)
                    {
                        _Errors.Add(new ReadyToProceedError("AmountCell", "Amount Cell is not within the range of data in spreadsheet"));
                        returnVal = false;
                    }
                    // Label checks run only when labels are on. Example: an amount cell of B2 with
                    // a label cell of C2 passes; C3 fails the same-row rule; B2 fails as the same
                    // cell.
                    if (DataFileHasLabels)
                    {
                        try
                        {
                            MyLabelRange = ws.Range[_LabelCell];
                            if (usedRange.Application.Intersect(usedRange, MyLabelRange) == null)
                            {
                                _Errors.Add(new ReadyToProceedError("LabelCell", "Stata Label Cell is not within the range of data in spreadsheet"));
                                returnVal = false;
                            }
                            LabelRow = MyLabelRange.Row;
                            if (MyLabelRange != null && _AmountCell == _LabelCell)
                            {
                                _Errors.Add(new ReadyToProceedError("AmountCell", "The Amount Cell and Strata Label Cell cannot be the same cell."));
                                returnVal = false;
                            }
                            // Skipped when the amount address itself failed to parse, because
                            // AmountRow is still -1 in that case.
                            if (MyAmountRangeHasValidRow == true && AmountRow != LabelRow)
                            {
                                _Errors.Add(new ReadyToProceedError("AmountCell", "The Amount Cell and Strata Label Cell must be on the same row."));
                                _Errors.Add(new ReadyToProceedError("LabelCell", ""));
                                returnVal = false;
                            }
                        }
                        catch (Exception)
                        {
                            _Errors.Add(new ReadyToProceedError("LabelCell", "Invalid Strata Label Cell"));
                            returnVal = false;
                        }
                    }
                    ws = null;
                    wb.Close();
                }
            }

            OnPropertyChanged("Errors");
            OnPropertyChanged("ErrorsWithText");
            return returnVal;
        }

        #endregion New

        #region Process
        /// <summary>
        /// Runs one stratification and returns 1 once navigation to the report has been requested.
        /// The data file is read synchronously before the first await, and then the chosen Stratify
        /// method runs on the thread pool while the view is disabled. Any failure is shown in a
        /// message box and rethrown as a new exception carrying only its message. The finally block
        /// re-enables the view on both paths.
        /// </summary>
        public async Task<int> Process()
        {
            try
            {
                ViewIsEnabled = false;
                SpinnerOn = true;

                // For UNSUPPORTED neither reader runs, and DS is left as it was.
                if (DataFileSelectedFileType == SupportedFileType.TXT || DataFileSelectedFileType == SupportedFileType.DAT || DataFileSelectedFileType == SupportedFileType.CSV)
                {
                    ProcessDataTextFile();
                }
                else if (DataFileSelectedFileType == SupportedFileType.XLSX)
                {
                    ProcessDataExcelFile();
                }

                List<Task<int>> MyTaskList = new List<Task<int>>();
                // A fresh engine for each run, so counters and results from an earlier run are not
                // carried over.
                SDS = new StratifiedVariableBoundary();

                if (_UserRequestedOptimizationType == StratifiedVariableBoundaryOptimizationType.B_ESTIMATE ||
                    _UserRequestedOptimizationType == StratifiedVariableBoundaryOptimizationType.C_ESTIMATE)
                {
                    if (SelectedSeedGenerationType == SeedGenerationType.USERPROVIDE)
                    {
                        SDS.RandomizerSeed = (Double)UserProvidedSeed;
                    }
                    else
                    {
                        // Masking the clock ticks to their low 16 bits gives a seed from 0 to
                        // 65535 that changes from run to run.
                        SDS.RandomizerSeed = DateTime.Now.Ticks & 65535;
                    }
                }
                else
                {
                    SDS.RandomizerSeed = null;
                }

                SDS.DS = DS;
                SDS.UserRequestedStrataCount = _UserRequestedStrataCount;
                SDS.UserRequestedSampleSize = _UserRequestedSampleSize;
                SDS.UserRequestedErrorRate = _UserRequestedErrorRate;
                SDS.UserRequestedOptimizationType = _UserRequestedOptimizationType;

                SDS.StartTime = System.DateTime.Now;

                // Exactly one task is started. Equal allocation runs the attribute method, B and C
                // share the variable method, and strata-per-label runs the label method. For any
                // other value nothing starts, the list stays empty and WhenAll completes at once.
                switch (_UserRequestedOptimizationType)
                {
                    case StratifiedVariableBoundaryOptimizationType.EQUAL_ALLOCATION:
                        Task<int> A = System.Threading.Tasks.Task.Run(() => SDS.StratifyForAttributeEstimate());
                        MyTaskList.Add(A);
                        break;
                    case StratifiedVariableBoundaryOptimizationType.B_ESTIMATE:
                    case StratifiedVariableBoundaryOptimizationType.C_ESTIMATE:
                        Task<int> BC = System.Threading.Tasks.Task.Run(() => SDS.StratifyForVariableEstimate());
                        MyTaskList.Add(BC);
                        break;
                    case StratifiedVariableBoundaryOptimizationType.STRATA_PER_LABEL:
                        Task<int> M = System.Threading.Tasks.Task.Run(() => SDS.StratifyByLabel());
                        MyTaskList.Add(M);
                        break;

                    default:
                        break;
                }

                // Polls progress every 5000 ms on a thread-pool thread. It is disabled in the
                // finally block, so it also stops when the job throws.
                var aTimer = new System.Timers.Timer();
                aTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
                aTimer.Interval = 5000;
                aTimer.Enabled = true;


                try
                {
                    // An exception from the task is rethrown here and reaches the outer catch.
                    await Task.WhenAll(MyTaskList);
                }
                finally
                {
                    aTimer.Enabled = false;
                }
                SDS.EndTime = DateTime.Now;
                ViewIsEnabled = true;
                SpinnerOn = false;
                // The stage counter is cleared before SDS is handed to the report.
                SDS.TaskStagesCompleted = 0;
                NavigationParameters np = new NavigationParameters();
                // The report view receives the engine under ReportData; SourceViewName names this
                // view.
                np.Add("ReportData", SDS);
                np.Add("SourceViewName", "SampleSizeDetermination.StratifiedVariableBoundaryView");

                MyRegionManager.RequestNavigate("PrimaryPageRegion", "SampleSizeDetermination.StratifiedVariableBoundaryReportView", np);

                // The progress display is reset after navigation so that a later run starts at 0%.
                TasksProcessed = 0;
                CompletionPercent = "0%";
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Data Processing Error");
                // The caller of Process still sees the failure after the user has been shown the
                // message.
                throw new Exception(ex.Message);
            }
            finally
            {
                ViewIsEnabled = true;
                SpinnerOn = false;

            }
        }
        #endregion Process

        #region Data File

        public decimal UserRequestedErrorRate
        {
            get { return _UserRequestedErrorRate; }
            set { SetProperty(ref _UserRequestedErrorRate, value); }
        }
        private decimal _UserRequestedErrorRate = 0.05m;
        /// <summary>
        /// One-based filter index for the open dialog, remembered so the next pick opens on the
        /// last used file type; 1 is the text filter.
        /// </summary>
        private int PrevDataFilterIndex = 1;

        public string DataFileInputPath
        {
            get { return _DataFileInputPath; }
            set { SetProperty(ref _DataFileInputPath, value); }
        }
        private string _DataFileInputPath = "";

        /// <summary>
        /// Skips the first record of text files only. Workbook reads start at the amount cell
        /// instead.
        /// </summary>
        public bool DataFileHasHeaders
        {
            get { return _DataFileHasHeaders; }
            set { SetProperty(ref _DataFileHasHeaders, value); }
        }
        private bool _DataFileHasHeaders;

        /// <summary>
        /// Reads a text, dat or csv file into a new DS, taking the first non-empty field as the
        /// amount and the second, if present, as the label. Commas split csv files; spaces and tabs
        /// split the others. Empty fields are dropped, so a run of separators collapses: 100
        /// followed by three spaces and Alpha yields the fields 100 and Alpha. Errors are rethrown
        /// with the record number.
        /// </summary>
        public void ProcessDataTextFile()
        {
            DS = new StratifiedVariableBoundaryDataset();

            TextFieldParser MyParser = new TextFieldParser(_DataFileInputPath);
            MyParser.TextFieldType = FieldType.Delimited;
            if (DataFileSelectedFileType == SupportedFileType.CSV)
            {
                MyParser.Delimiters = new[] { "," };
            }
            else
            {
                MyParser.Delimiters = new[] { " ", "\t" };
            }


            string[] currentRow;
            // Counts records from 1. When DataFileHasHeaders is set, record 1 is the header, and
            // error messages name the record that failed.
            int rowCount = 1;
            while (!MyParser.EndOfData)
            {
                try
                {
                    MyParser.TrimWhiteSpace = true;
                    currentRow = MyParser.ReadFields();
                    currentRow = currentRow.Where(a => a != "").ToArray();

                    if (rowCount > 1 || DataFileHasHeaders == false)
                    {
                        // A record whose fields were all empty is skipped but still counted.
                        if (currentRow.Length >= 1)
                        {
                            StratifiedVariableBoundaryDataRow dr = new StratifiedVariableBoundaryDataRow();
                            var amountColumn = currentRow[0];
                            // A value of just "$-" is read as zero.
                            if (amountColumn == "$-") amountColumn = "$0";
                            // NumberStyles.Any with the current culture accepts currency symbols,
                            // group separators, parentheses and exponents, so $1,234.50 parses as
                            // 1234.50 under a US-style culture.
                            dr.Amount = decimal.Parse(amountColumn, NumberStyles.Any);
                            string lb = "";
                            // A record with only one field gets no label.
                            if (currentRow.Length >= 2)
                            {
                                lb = currentRow[1];
                                dr.Label = lb;
                            }
                            DS.DataRows.Add(dr);
                        }
                    }
                    rowCount += 1;
                }
                catch (FormatException ex)
                {
                    throw new Exception("Invalid Number in Row " + rowCount + " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (IndexOutOfRangeException ex)
                {
                    throw new Exception("Missing Data in Row " + rowCount + " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (Exception ex)
                {
                    // Any other failure, such as an amount too large for decimal, is rethrown
                    // carrying only its message.
                    throw new Exception(ex.Message);
                }

            }
        }

        /// <summary>
        /// Reads amounts, and labels when enabled, from the selected sheet into a new DS. Reading
        /// starts at the amount cell's row and runs to the last row of the used range. Values come
        /// from one bulk read of the used range rather than cell by cell. The finally block closes
        /// the workbook and releases each COM object held here, whether or not reading succeeded.
        /// </summary>
        public void ProcessDataExcelFile()
        {
            int RowIndex = 1;
            Microsoft.Office.Interop.Excel.Workbook OriginWorkbook = null;
            Microsoft.Office.Interop.Excel.Worksheet OriginWorkSheet = null;
            Microsoft.Office.Interop.Excel.Range WorksheetRange = null;
            Microsoft.Office.Interop.Excel.Range MyAmountRange = null;
            Microsoft.Office.Interop.Excel.Range MyLabelRange = null;

            try
            {
                DS = new StratifiedVariableBoundaryDataset();

                OriginWorkbook = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, null, true);
                OriginWorkSheet = OriginWorkbook.Sheets[SelectedDataSpreadsheet.WorksheetName];
                OriginWorkSheet.Select();

                WorksheetRange = OriginWorkSheet.UsedRange;

                int WorksheetLastRow = OriginWorkSheet.UsedRange.Rows.Count;
                int WorksheetLastColumn = OriginWorkSheet.UsedRange.Columns.Count;
                object[,] ValueArray = null;

                // A single-cell used range is refused; its Value would be a single value rather
                // than an array, and the cast below would fail.
                if (WorksheetLastRow == 1 && WorksheetLastColumn == 1)
                {
                    throw new Exception("Spreadsheet does not have enough rows of data");
                }
                else
                {
                    // The array from Value is 1-based in both dimensions and starts at the first
                    // cell of the used range, so sheet positions are offset to match it below.
                    ValueArray = (object[,])(WorksheetRange.Value[Microsoft.Office.Interop.Excel.XlRangeValueDataType.xlRangeValueDefault]);
                }

                MyAmountRange = OriginWorkSheet.Range[AmountCell];
                MyLabelRange = (DataFileHasLabels == true) ? OriginWorkSheet.Range[LabelCell] : null;

                int LastRow = WorksheetRange.Rows.Count;
                // Example: a used range of B2:D50 with an amount cell of C5 gives FirstRow 4 and
                // AmountColumn 2, which is C5 in the array. LastRow is 49, the array's last row,
                // which is sheet row 50.
                int FirstRow = MyAmountRange.Row - WorksheetRange.Row + 1;
                int AmountColumn = MyAmountRange.Column - WorksheetRange.Column + 1;
                // -1 marks that there is no label column; it is only read in the labelled loop.
                int LabelColumn = (DataFileHasLabels == true) ? MyLabelRange.Column - WorksheetRange.Column + 1 : -1;

                if (DataFileHasLabels == false)
                {
                    // Rows are read from the amount cell's row to the end of the used range. A
                    // non-numeric cell raises FormatException, and an empty cell makes ToString
                    // fail, which the general catch reports.
                    for (RowIndex = FirstRow; RowIndex <= LastRow; RowIndex++)
                    {
                        StratifiedVariableBoundaryDataRow dr = new StratifiedVariableBoundaryDataRow();

                        dr.Amount = decimal.Parse(ValueArray[RowIndex, AmountColumn].ToString(), NumberStyles.Any);

                        DS.DataRows.Add(dr);
                    }
                }
                else
                {
                    for (RowIndex = FirstRow; RowIndex <= LastRow; RowIndex++)
                    {
                        StratifiedVariableBoundaryDataRow dr = new StratifiedVariableBoundaryDataRow();

                        dr.Amount = decimal.Parse(ValueArray[RowIndex, AmountColumn].ToString(), NumberStyles.Any);
                        // An empty label cell makes ToString fail, and the general catch reports
                        // it. Only the label cell's column is used, not its row.
                        dr.Label = ValueArray[RowIndex, LabelColumn].ToString();

                        DS.DataRows.Add(dr);
                    }
                }



                return;
            }
            catch (FormatException ex)
            {
                // RowIndex is the position in the used-range array, which equals the sheet row
                // only when the used range starts on row 1. An amount cell above or left of the
                // used range gives an index below 1 and ends in the Missing Data message.
                throw new Exception("Invalid Number in Row " + RowIndex + " of the data file. Correct the issue and try processing the data file again.");
            }
            catch (IndexOutOfRangeException ex)
            {
                throw new Exception("Missing Data in Row " + RowIndex + " of the data file. Correct the issue and try processing the data file again.");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                // The workbook is closed first; then the ranges and the sheet are released before
                // the workbook object itself.
                if (OriginWorkbook != null)
                {
                    OriginWorkbook.Close();
                }

                if (WorksheetRange != null)
                {
                    if (Marshal.IsComObject(WorksheetRange)) Marshal.ReleaseComObject(WorksheetRange);
                }
                if (MyAmountRange != null)
                {
                    if (Marshal.IsComObject(MyAmountRange)) Marshal.ReleaseComObject(MyAmountRange);
                }
                if (MyLabelRange != null)
                {
                    if (Marshal.IsComObject(MyLabelRange)) Marshal.ReleaseComObject(MyLabelRange);
                }
                if (OriginWorkSheet != null)
                {
                    if (Marshal.IsComObject(OriginWorkSheet)) Marshal.ReleaseComObject(OriginWorkSheet);
                }
                if (OriginWorkbook != null)
                {
                    if (Marshal.IsComObject(OriginWorkbook)) Marshal.ReleaseComObject(OriginWorkbook);
                }
            }


        }

        public ICommand SelectDataFileCommand { get; private set; }
        /// <summary>
        /// Opens a file picker, stores the path and types the file by its extension,
        /// case-insensitively. For workbooks it loads sheet previews under a wait cursor.
        /// Cancelling clears the path and type, which also hides both option panels through the
        /// type setter. Errors are shown rather than thrown. The catch clears the wait cursor,
        /// which an exception during sheet loading would otherwise leave set.
        /// </summary>
        void OnSelectDataFileCommand(object arg)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.DefaultExt = "txt";
                openFileDialog.AddExtension = true;
                openFileDialog.FilterIndex = PrevDataFilterIndex;
                openFileDialog.Filter = "Text File (.txt)|*.txt|Dat File (*.dat)|*.dat|Comma Delimited (.csv)|*.csv|Excel (.xlsx) |*.xlsx|Excel 97-2003 (.xls) |*.xls";

                Nullable<bool> result = openFileDialog.ShowDialog();
                if (result == true)
                {
                    PrevDataFilterIndex = openFileDialog.FilterIndex;
                    DataFileInputPath = openFileDialog.FileName;
                    switch (Path.GetExtension(DataFileInputPath).ToLowerInvariant())
                    {
                        case ".txt":
                            DataFileSelectedFileType = SupportedFileType.TXT;
                            break;
                        case ".dat":
                            DataFileSelectedFileType = SupportedFileType.DAT;
                            break;
                        case ".csv":
                            DataFileSelectedFileType = SupportedFileType.CSV;
                            break;
                        case ".xlsx":
                        // .xls is typed as XLSX, so both go through the same interop path.
                        case ".xls":
                            DataFileSelectedFileType = SupportedFileType.XLSX;
                            Mouse.OverrideCursor = Cursors.Wait;
                            DataFileLoadExcelSheets();
                            Mouse.OverrideCursor = null;
                            break;
                        default:
                            DataFileSelectedFileType = SupportedFileType.UNSUPPORTED;
                            break;
                    }
                }
                else
                {
                    DataFileInputPath = "";
                    DataFileSelectedFileType = SupportedFileType.UNSUPPORTED;
                }
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show(ex.Message, "Error");
            }
        }

        private SupportedFileType _DataFileSelectedFileType = SupportedFileType.UNSUPPORTED;
        public SupportedFileType DataFileSelectedFileType
        {
            get { return _DataFileSelectedFileType; }
            set
            {
                // Setting the type also switches which option panel is visible: text options for
                // TXT, DAT and CSV, Excel options for XLSX, and neither otherwise.
                SetProperty(ref _DataFileSelectedFileType, value);

                switch (value)
                {
                    case SupportedFileType.TXT:
                    case SupportedFileType.DAT:
                    case SupportedFileType.CSV:
                        Data_File_Text_Options_Visible = true;
                        Data_File_Excel_Options_Visible = false;
                        break;
                    case SupportedFileType.XLSX:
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

        private bool _Data_File_Text_Options_Visible = false;
        public bool Data_File_Text_Options_Visible
        {
            get { return _Data_File_Text_Options_Visible; }
            set { SetProperty(ref _Data_File_Text_Options_Visible, value); }
        }

        private bool _Data_File_Excel_Options_Visible = false;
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
                // Choosing No clears any entered seed. UserProvidedSeedEnabled is computed from
                // this value, so it is announced by name on every change.
                SetProperty(ref _SelectedSeedGenerationType, value);
                if (_SelectedSeedGenerationType == SeedGenerationType.No)
                {
                    UserProvidedSeed = null;
                }
                OnPropertyChanged("UserProvidedSeedEnabled");
            }
        }
        private SeedGenerationType _SelectedSeedGenerationType = SeedGenerationType.No;

        public bool UserProvidedSeedEnabled
        {
            get
            {
                if (SelectedSeedGenerationType == SeedGenerationType.USERPROVIDE)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Null means no seed was entered. Process casts it to double only for a provided seed with
        /// a B or C estimate.
        /// </summary>
        public Nullable<double> UserProvidedSeed
        {
            get { return _UserProvidedSeed; }
            set { SetProperty(ref _UserProvidedSeed, value); }
        }
        private Nullable<double> _UserProvidedSeed;

        /// <summary>
        /// Sheet chosen for workbook input. Its WorksheetName is used to look the sheet up again
        /// when validating and reading.
        /// </summary>
        public ExcelPreview SelectedDataSpreadsheet
        {
            get { return _SelectedDataSpreadsheet; }
            set { SetProperty(ref _SelectedDataSpreadsheet, value); }
        }
        private ExcelPreview _SelectedDataSpreadsheet;

        /// <summary>
        /// Set only by the optimization type setter, and true for B and C estimates.
        /// </summary>
        public bool EstimateTypeNeedsSeed
        {
            get { return _EstimateTypeNeedsSeed; }
            set { SetProperty(ref _EstimateTypeNeedsSeed, value); }
        }
        private bool _EstimateTypeNeedsSeed;

        /// <summary>
        /// Previews of the sheets whose used range spans more than one cell. The list is refilled
        /// each time a workbook is picked.
        /// </summary>
        public List<ExcelPreview> DataFileSpreadsheets
        {
            get { return _DataFileSpreadsheets; }
            set { SetProperty(ref _DataFileSpreadsheets, value); }
        }

        private List<ExcelPreview> _DataFileSpreadsheets = new List<ExcelPreview>();

        public bool DataFileHasLabels
        {
            get { return _DataFileHasLabels; }
            set { SetProperty(ref _DataFileHasLabels, value); }
        }
        private bool _DataFileHasLabels;

        //
        // This Function reads the passed excel file to see if there is more
        // than one sheet in it, if there is more than one work sheet (tab) then
        // it will be displayed as options to the user to select, so both the 
        // actual values and an array containing the titles of the tabs is populated
        //
        public void DataFileLoadExcelSheets()
        {
            // Opens the workbook read-only and builds a preview of every sheet whose used range is
            // larger than one cell, then selects the first such sheet. Each preview holds the raw
            // values and a DataTable of strings for display, limited to at most four rows. A
            // one-cell used range is skipped because Value2 of a single cell is not an array.
            Microsoft.Office.Interop.Excel.Workbook workBook = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, null, true);

            List<ExcelPreview> allSpreadSheets = new List<ExcelPreview>();

            foreach (Microsoft.Office.Interop.Excel.Worksheet worksheet in workBook.Worksheets)
            {
                int LastRow = worksheet.UsedRange.Rows.Count;
                if (LastRow > 4)
                {
                    LastRow = 4;
                }
                int LastColumn = worksheet.UsedRange.Columns.Count;


                ExcelPreview ep = new ExcelPreview();
                ep.WorksheetName = worksheet.Name;

                DataTable dt = new DataTable();
                dt.TableName = worksheet.Name;

                if (LastRow != 1 || LastColumn != 1)
                {
                    // The preview range always starts at A1, not at the used range's first cell,
                    // and spans as many rows and columns as the used range counts.
                    ep.RowData = (object[,])(worksheet.Range[worksheet.Cells[1, 1], worksheet.Cells[LastRow, LastColumn]].Cells.Value2);

                    for (int i = 1; i <= LastColumn; i++)
                    {
                        // Columns[i].Address is an absolute whole-column address such as $A:$A.
                        // The regex takes the letters between the first $ and the colon, so A
                        // becomes the DataTable column name.
                        string a = worksheet.Columns[i].Address;
                        Regex reg = new Regex(@"(\$)(\w*):");
                        if (reg.IsMatch(a))
                        {
                            Match m = reg.Match(a);
                            dt.Columns.Add(m.Groups[2].Value);
                        }
                    }
                    for (int row = 1; row <= LastRow; row++)
                    {
                        var dr = dt.NewRow();
                        for (int col = 1; col <= LastColumn; col++)
                        {
                            // Empty cells come back as null and are shown as an empty string.
                            if (ep.RowData[row, col] != null)
                            {
                                dr[col - 1] = ep.RowData[row, col].ToString();
                            }
                            else
                            {
                                dr[col - 1] = "";
                            }
                        }
                        dt.Rows.Add(dr);
                    }
                    ep.DataPreview = dt;
                    allSpreadSheets.Add(ep);
                }
            }

            DataFileSpreadsheets = allSpreadSheets;
            // If no sheet qualifies, the list is empty and the previous selection is kept.
            if (_DataFileSpreadsheets.Count > 0)
                SelectedDataSpreadsheet = _DataFileSpreadsheets[0];

            workBook.Close();
        }

        #endregion Data File
    }
}
