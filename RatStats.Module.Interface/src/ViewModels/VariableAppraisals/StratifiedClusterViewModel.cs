/*
 * Drives a stratified cluster variable appraisal screen: it holds the user's choices (confidence
 * level, input data file, optional text and Excel output paths) and validates them in
 * ReadyToProceed. Process then builds a fresh StratifiedCluster result object, fills its strata
 * from a delimited data file through ProcessDataTextFile, and sums per-stratum estimates and
 * variances into overall figures. It derives precision and limits at three fixed confidence levels
 * and at one custom level. It writes the optional reports and navigates to the report view,
 * passing the result as a parameter. ProcessDataTextFile adds strata straight into the DS field,
 * so it works only after Process has created that object.
 */
using Microsoft.Office.Interop.Excel;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Input;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Win32;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Reports.VariableAppraisals;
using RatStats.Module.Infastructure.VariableAppraisal.StratifiedClusterSupport;
using RatStats.Module.Infastructure.Enums;

namespace RatStats.Module.Interface.ViewModels.VariableAppraisals
{
    /// <summary>
    /// Returning true from IsNavigationTarget lets Prism reuse this same instance, so field values
    /// persist between visits unless OnNavigatedTo clears them.
    /// </summary>
    public class StratifiedClusterViewModel : BindableBase, INavigationAware
    {
        private readonly IRegionManager MyRegionManager;
        /// <summary>
        /// Result object for the current run; Process replaces it on every call, and the report
        /// view receives it through navigation.
        /// </summary>
        private StratifiedCluster DS;

        public StratifiedClusterViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;
            // The command takes an unused argument so it can be bound directly to a button.
            SelectDataFileCommand = new DelegateCommand<object>(OnSelectDataFileCommand);
        }

        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Coming back from the report view keeps the entered settings so the user can adjust
            // and rerun; arriving from anywhere else starts from defaults.
            if (navigationContext.Parameters != null && navigationContext.Parameters["SourceViewName"] != null && navigationContext.Parameters["SourceViewName"].ToString() == "VariableAppraisals.StratifiedClusterReportView")
                return;
            ResetFields();
        }

        public void ResetFields()
        {
            SelectedConfidenceLevelType = ConfidenceLevelType._95_Percent;
            CustomConfidenceLevel = 80;
            TextFileOutput = false;
            TextFileOutputPath = "";
            ExcelFileOutput = false;
            ExcelFileOutputPath = "";
            DataFileInputPath = "";
            Data_File_Excel_Options_Visible = false;
            Data_File_Text_Options_Visible = false;
            DataFileSelectedFileType = SupportedFileType.ChooseAFile;
            NumberOfStrata = 2;
            AuditReviewTitle = "";
            PrevDataFilterIndex = 1;
            SelectedDataSpreadsheet = "";
            // The list is replaced rather than cleared, so the Errors setter raises a change
            // notification.
            Errors = new List<ReadyToProceedError>();
            // ErrorsWithText is computed from _Errors and has no setter, so its change must be
            // raised by hand.
            OnPropertyChanged("ErrorsWithText");
        }

        public void GoHome()
        {
            ResetFields();
            // Fields are cleared first so the next visit to this view starts clean, whatever
            // OnNavigatedTo later decides.
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }

        public ICommand SelectDataFileCommand { get; private set; }

        private void OnSelectDataFileCommand(object arg)
        {
            // The filter offers only delimited text types; FilterIndex reopens the dialog on the
            // type the user last picked.
            var myFileDialog = new OpenFileDialog
            {
                DefaultExt = "txt",
                AddExtension = true,
                FilterIndex = PrevDataFilterIndex,
                Filter = "Text File (.txt)|*.txt|Dat File (*.dat)|*.dat|Comma Delimited (.csv)|*.csv"
            };

            if (myFileDialog.ShowDialog() == true)
            {
                // Remembering the index only on a confirmed choice keeps the previous filter after
                // a cancel.
                PrevDataFilterIndex = myFileDialog.FilterIndex;
                DataFileInputPath = myFileDialog.FileName;
                // The extension comparison ignores letter case, so ".TXT" is treated as ".txt".
                // Any other extension falls through to ChooseAFile and Process then reads no data.
                switch (Path.GetExtension(DataFileInputPath).ToLowerInvariant())
                {
                    case ".txt":
                        DataFileSelectedFileType = SupportedFileType.Text;
                        break;
                    case ".dat":
                        DataFileSelectedFileType = SupportedFileType.Dat;
                        break;
                    case ".csv":
                        DataFileSelectedFileType = SupportedFileType.CSV;
                        break;
                    // Excel names can still be typed into the dialog; they set the type and show
                    // the Excel options, but Process reads only the delimited types.
                    case ".xlsx":
                    case ".xls":
                        DataFileSelectedFileType = SupportedFileType.Excel;
                        break;
                    default:
                        DataFileSelectedFileType = SupportedFileType.ChooseAFile;
                        break;
                }
            }
            else
            {
                // Cancelling clears both the path and the type, which also hides both option
                // panels through the type setter.
                DataFileInputPath = "";
                DataFileSelectedFileType = SupportedFileType.ChooseAFile;
            }
        }

        private int PrevDataFilterIndex = 1;

        private string _SelectedDataSpreadsheet = "";

        public string SelectedDataSpreadsheet
        {
            get { return _SelectedDataSpreadsheet; }
            set { SetProperty(ref _SelectedDataSpreadsheet, value); }
        }

        private List<ReadyToProceedError> _Errors = new List<ReadyToProceedError>();

        public List<ReadyToProceedError> Errors
        {
            get { return _Errors; }
            set { SetProperty(ref _Errors, value); }
        }

        /// <summary>
        /// Only errors with non-empty content are shown; the result is a new list on every read.
        /// </summary>
        public List<ReadyToProceedError> ErrorsWithText
        {
            get { return _Errors.Where(e => e.ErrorContent.Length > 0).ToList(); }
        }

        private string _AuditReviewTitle = "";

        public string AuditReviewTitle
        {
            get { return _AuditReviewTitle; }
            set { SetProperty(ref _AuditReviewTitle, value); }
        }

        private StratifiedClusterOutputType _SelectedStratifiedClusterOutputType;

        public StratifiedClusterOutputType SelectedStratifiedClusterOutputType
        {
            get { return _SelectedStratifiedClusterOutputType; }
            set { SetProperty(ref _SelectedStratifiedClusterOutputType, value); }
        }

        private int _NumberOfStrata;

        public int NumberOfStrata
        {
            get { return _NumberOfStrata; }
            set { SetProperty(ref _NumberOfStrata, value); }
        }

        private SupportedFileType _DataFileSelectedFileType;

        /// <summary>
        /// Setting the type also drives panel visibility: text, dat and csv show the text options,
        /// Excel shows the Excel options, and any other value hides both.
        /// </summary>
        public SupportedFileType DataFileSelectedFileType
        {
            get { return _DataFileSelectedFileType; }
            set
            {
                SetProperty(ref _DataFileSelectedFileType, value);
                switch (value)
                {
                    case SupportedFileType.Text:
                    case SupportedFileType.Dat:
                    case SupportedFileType.CSV:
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

        private bool _Data_File_Text_Options_Visible;

        public bool Data_File_Text_Options_Visible
        {
            get { return _Data_File_Text_Options_Visible; }
            set { SetProperty(ref _Data_File_Text_Options_Visible, value); }
        }

        private bool _Data_File_Excel_Options_Visible;

        public bool Data_File_Excel_Options_Visible
        {
            get { return _Data_File_Excel_Options_Visible; }
            set { SetProperty(ref _Data_File_Excel_Options_Visible, value); }
        }

        private string _DataFileInputPath = "";

        public string DataFileInputPath
        {
            get { return _DataFileInputPath; }
            set { SetProperty(ref _DataFileInputPath, value); }
        }

        private string _ExcelFileOutputPath = "";

        public string ExcelFileOutputPath
        {
            get { return _ExcelFileOutputPath; }
            set { SetProperty(ref _ExcelFileOutputPath, value); }
        }

        private bool _ExcelFileOutput = false;

        public bool ExcelFileOutput
        {
            get { return _ExcelFileOutput; }
            set
            {
                // Turning the flag on first asks for a save location; if the dialog is cancelled
                // the method returns before SetProperty, so the flag stays off and no path is
                // kept.
                if (!_ExcelFileOutput && value)
                {
                    var myFileDialog = new SaveFileDialog
                    {
                        DefaultExt = ".xlsx",
                        AddExtension = true,
                        Filter = "Excel (.xlsx) |*.xlsx|Excel 97-2003 (.xls) |*.xls"
                    };

                    if (myFileDialog.ShowDialog() == true)
                    {
                        ExcelFileOutputPath = myFileDialog.FileName;
                    }
                    else
                    {
                        ExcelFileOutputPath = "";
                        return;
                    }
                }
                else
                {
                    // Turning the flag off clears any stored save path.
                    ExcelFileOutputPath = "";
                }

                // The path is assigned before the flag changes, so anything reacting to the flag
                // already sees the chosen path.
                SetProperty(ref _ExcelFileOutput, value);
            }
        }

        private string _TextFileOutputPath = "";

        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            set { SetProperty(ref _TextFileOutputPath, value); }
        }

        private bool _TextFileOutput = false;

        public bool TextFileOutput
        {
            get { return _TextFileOutput; }
            set
            {
                // Same pattern as ExcelFileOutput: cancelling the save dialog leaves the flag off,
                // and turning it off clears the path.
                if (!_TextFileOutput && value)
                {
                    var myFileDialog = new SaveFileDialog
                    {
                        DefaultExt = ".txt",
                        AddExtension = true,
                        Filter = "Text File (.txt)|*.txt"
                    };

                    if (myFileDialog.ShowDialog() == true)
                    {
                        TextFileOutputPath = myFileDialog.FileName;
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

        /// <summary>
        /// Percentage from 0 to 100; Process replaces an out-of-range value with 80 before using
        /// it.
        /// </summary>
        private double _CustomConfidenceLevel = 80;

        public double CustomConfidenceLevel
        {
            get { return _CustomConfidenceLevel; }
            set { SetProperty(ref _CustomConfidenceLevel, value); }
        }

        private ConfidenceLevelType _SelectedConfidenceLevelType = ConfidenceLevelType._95_Percent;

        public ConfidenceLevelType SelectedConfidenceLevelType
        {
            get { return _SelectedConfidenceLevelType; }
            set { SetProperty(ref _SelectedConfidenceLevelType, value); }
        }

        /// <summary>
        /// Builds the full result: parses the data file, totals the strata, computes confidence
        /// intervals, writes any requested files, then opens the report view. Exceptions from
        /// parsing or file writing propagate, and navigation is then skipped.
        /// </summary>
        public void Process()
        {
            DS = new StratifiedCluster();

            // Only the delimited text types are parsed; for any other type no rows are read before
            // the totals below are taken.
            if (DataFileSelectedFileType == SupportedFileType.Text || DataFileSelectedFileType == SupportedFileType.Dat ||
                DataFileSelectedFileType == SupportedFileType.CSV)
            {
                ProcessDataTextFile();
            }

            DS.AuditReviewName = _AuditReviewTitle;
            DS.SelectedOutputType = SelectedStratifiedClusterOutputType;

            // Using the Excel column names: strata totals are clusters in universe and clusters
            // sampled, while the cluster-unit totals are items reviewed and sampled value.
            DS.StrataTotalSampleUniverse = DS.MyStrata.Select(s => s.SampleUniverse).Sum();
            DS.StrataTotalSampleSize = DS.MyStrata.Select(s => s.SampleSize).Sum();

            DS.ClusterUnitTotalSampleUniverse = DS.MyStrata.Select(s => s.TotalSampleUniverse).Sum();
            DS.ClusterUnitTotalSampledValue = DS.MyStrata.Select(s => s.TotalSampledValue).Sum();

            // Strata are treated as independent, so point estimates and variances add; for
            // example, stratum variances of 11200 and 4800 give 16000 and an overall standard
            // error of about 126.5.
            DS.OverallPointEstimate = DS.MyStrata.Select(s => s.PointEstimate).Sum();
            DS.OverallVariance = DS.MyStrata.Select(s => s.Variance).Sum();
            DS.OverallStandardError = Math.Sqrt(DS.OverallVariance);

            // Each fixed level uses the same steps: a z-value from DS times the overall standard
            // error gives the precision amount, and the limits are the point estimate minus and
            // plus that amount.
            DS.EightyPercent_Confidence.PrecisionAmount = DS.ZVAL80 * DS.OverallStandardError;
            // PrecisionPercent is stored as a fraction, not multiplied by 100: an amount of 50
            // against an estimate of 1000 gives 0.05. A zero or negative estimate yields 0 instead
            // of dividing.
            DS.EightyPercent_Confidence.PrecisionPercent = DS.OverallPointEstimate > 0
                ? DS.EightyPercent_Confidence.PrecisionAmount / DS.OverallPointEstimate
                : 0;
            DS.EightyPercent_Confidence.LowerLimit =
                DS.OverallPointEstimate - DS.EightyPercent_Confidence.PrecisionAmount;
            DS.EightyPercent_Confidence.UpperLimit =
                DS.OverallPointEstimate + DS.EightyPercent_Confidence.PrecisionAmount;

            DS.NinetyPercent_Confidence.PrecisionAmount = DS.ZVAL90 * DS.OverallStandardError;
            DS.NinetyPercent_Confidence.PrecisionPercent = DS.OverallPointEstimate > 0
                ? DS.NinetyPercent_Confidence.PrecisionAmount / DS.OverallPointEstimate
                : 0;
            DS.NinetyPercent_Confidence.LowerLimit =
                DS.OverallPointEstimate - DS.NinetyPercent_Confidence.PrecisionAmount;
            DS.NinetyPercent_Confidence.UpperLimit =
                DS.OverallPointEstimate + DS.NinetyPercent_Confidence.PrecisionAmount;

            DS.NinetyFivePercent_Confidence.PrecisionAmount = DS.ZVAL95 * DS.OverallStandardError;
            DS.NinetyFivePercent_Confidence.PrecisionPercent = DS.OverallPointEstimate > 0
                ? DS.NinetyFivePercent_Confidence.PrecisionAmount / DS.OverallPointEstimate
                : 0;
            DS.NinetyFivePercent_Confidence.LowerLimit =
                DS.OverallPointEstimate - DS.NinetyFivePercent_Confidence.PrecisionAmount;
            DS.NinetyFivePercent_Confidence.UpperLimit =
                DS.OverallPointEstimate + DS.NinetyFivePercent_Confidence.PrecisionAmount;

            // The chart is never displayed; it is created only to reach the inverse normal
            // function in its statistics helper.
            var myChart = new Chart();

            // The negated comparisons also catch NaN, which fails both tests and is reset to 80.
            if (!(CustomConfidenceLevel >= 0.0) || !(CustomConfidenceLevel <= 100.0))
            {
                CustomConfidenceLevel = 80;
            }

            // A two-sided level c leaves (1 - c/100)/2 in each tail, so the quantile is taken at 1
            // minus that: for 80 this is 0.9, giving about 1.2816, and for 95 it is 0.975, giving
            // about 1.96.
            double t_value =
                myChart.DataManipulator.Statistics.InverseNormalDistribution(1.0 -
                                                                             (1.0 - CustomConfidenceLevel / 100.0) / 2.0);

            DS.CustomPercent_Confidence.PrecisionAmount = t_value * DS.OverallStandardError;
            DS.CustomPercent_Confidence.PrecisionPercent = DS.OverallPointEstimate > 0
                ? DS.CustomPercent_Confidence.PrecisionAmount / DS.OverallPointEstimate
                : 0;

            DS.CustomPercent_Confidence.LowerLimit =
                DS.OverallPointEstimate - DS.CustomPercent_Confidence.PrecisionAmount;
            DS.CustomPercent_Confidence.UpperLimit =
                DS.OverallPointEstimate + DS.CustomPercent_Confidence.PrecisionAmount;
            // Only the custom level records its multiplier, since the fixed levels take theirs
            // from DS.
            DS.CustomPercent_Confidence.T_Value = t_value;

            // The chosen level and the output settings are copied into DS so the text report and
            // the report view can show them.
            DS.CustomConfidenceLevel = CustomConfidenceLevel;
            DS.UserSelectedConfidenceLevelType = SelectedConfidenceLevelType;

            DS.TextFileOutput = _TextFileOutput;
            DS.TextFileOutputPath = _TextFileOutputPath;
            DS.ExcelFileOutput = ExcelFileOutput;
            DS.ExcelFileOutputPath = ExcelFileOutputPath;

            DS.DataFileInputPath = _DataFileInputPath;
            // Local time of the run, carried with the result.
            DS.LogTime = DateTime.Now;

            // The text report is written before the Excel workbook; if writing it throws, neither
            // the workbook nor the navigation happens.
            if (TextFileOutput)
            {
                var TF_Report = new StratifiedCluster_TXT(DS).TransformText();
                File.WriteAllText(TextFileOutputPath, TF_Report);
            }
            if (ExcelFileOutput)
            {
                ExportToExcel(DS);
            }

            // The result object travels to the report view under the "ReportData" key.
            NavigationParameters navParams = new NavigationParameters();
            navParams.Add("ReportData", DS);
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "VariableAppraisals.StratifiedClusterReportView",
                navParams);
        }

        /// <summary>
        /// Writes the results workbook: a header row, a row per stratum and the overall row. The
        /// ".xls" extension saves the older format.
        /// </summary>
        public void ExportToExcel(StratifiedCluster DS)
        {
            // Worksheet and cell indices in Excel interop are 1-based, hence [1] and c + 1 below.
            Workbook book = ExcelAppInterface.excelApp.Workbooks.Add();
            try
            {
                Worksheet sheet = book.Worksheets[1];
                object[] header = { "STRATUM", "CLUSTERS IN UNIVERSE", "CLUSTERS SAMPLED", "ITEMS REVIEWED", "SAMPLED VALUE", "MEAN", "POINT ESTIMATE", "STANDARD ERROR" };
                for (int c = 0; c < header.Length; c++)
                {
                    sheet.Cells[1, c + 1] = header[c];
                }
                // Strata rows start right under the header, in the order the strata appeared in
                // the data file.
                int row = 2;
                foreach (Strata stratum in DS.MyStrata)
                {
                    object[] values = { stratum.Identification, stratum.SampleUniverse, stratum.SampleSize, stratum.TotalSampleUniverse, stratum.TotalSampledValue, stratum.Mean, stratum.PointEstimate, stratum.StandardError };
                    for (int c = 0; c < values.Length; c++)
                    {
                        sheet.Cells[row, c + 1] = values[c];
                    }
                    row++;
                }
                // The null leaves the MEAN cell of the overall row empty, since no overall mean is
                // computed.
                object[] overall = { "OVERALL", DS.StrataTotalSampleUniverse, DS.StrataTotalSampleSize, DS.ClusterUnitTotalSampleUniverse, DS.ClusterUnitTotalSampledValue, null, DS.OverallPointEstimate, DS.OverallStandardError };
                for (int c = 0; c < overall.Length; c++)
                {
                    sheet.Cells[row, c + 1] = overall[c];
                }
                // Only a lowercase ".xls" extension selects the older format; every other
                // extension saves as an .xlsx workbook.
                book.SaveAs(DS.ExcelFileOutputPath, Path.GetExtension(DS.ExcelFileOutputPath) == ".xls" ? XlFileFormat.xlWorkbookNormal : XlFileFormat.xlOpenXMLWorkbook);
            }
            finally
            {
                // Closing in finally releases the workbook even when filling or saving fails.
                book.Close();
            }
        }

        /// <summary>
        /// Reads the data file as alternating blocks: a stratum header row giving the stratum name,
        /// clusters in universe and clusters sampled, followed by exactly that many cluster rows
        /// giving the cluster name, items reviewed and sampled value. In each row the last two
        /// fields are the numbers and the earlier fields are joined with single spaces to form the
        /// name.
        /// </summary>
        public void ProcessDataTextFile()
        {
            var MyParser = new TextFieldParser(_DataFileInputPath) { TextFieldType = FieldType.Delimited };

            if (DataFileSelectedFileType == SupportedFileType.CSV)
            {
                MyParser.Delimiters = new string[] { "," };
            }
            else
            {
                // Text and dat files split on spaces and tabs, so a name such as "North Region"
                // spreads over several fields and is rejoined below.
                MyParser.Delimiters = new string[] { " ", "\t" };
            }

            string[] currentRow;

            // Counts the cluster rows still expected for the current stratum; it must reach zero
            // for the stratum to be finished.
            double numberOfStrataRow = 0;
            // rowNumber counts the rows read, 1-based, and is used in error messages and line
            // numbers.
            int rowNumber = 1;
            // Starts true because the first row of the file must be a stratum header.
            bool processingStrataHeader = true;

            Strata MyStrata = new Strata();

            while (!MyParser.EndOfData)
            {
                try
                {
                    MyParser.TrimWhiteSpace = true;
                    currentRow = MyParser.ReadFields();
                    // Dropping empty fields collapses runs of delimiters, so several spaces act as
                    // one; an empty CSV cell is dropped too, shifting which values count as the
                    // last two.
                    currentRow = currentRow.Where(a => a != "").ToArray();

                    if (processingStrataHeader)
                    {
                        // A row needs at least a name and two numbers; fewer fields raise
                        // IndexOutOfRangeException, reported below as missing data.
                        int numberOfCells = currentRow.Count();
                        if (numberOfCells < 3)
                        {
                            throw new IndexOutOfRangeException();
                        }

                        MyStrata = new Strata();

                        string cellContent = currentRow[numberOfCells - 1];
                        // The text "$-" is read as zero before parsing.
                        if (cellContent == "$-")
                            cellContent = "$0";
                        // NumberStyles.Any with the current culture accepts currency symbols,
                        // thousands separators and parentheses, so "$1,250.00" parses as 1250.
                        MyStrata.SampleSize = double.Parse(cellContent, System.Globalization.NumberStyles.Any);

                        // Exactly 10,000 is still allowed; only larger sample sizes are rejected.
                        if (MyStrata.SampleSize > 10000)
                        {
                            throw new Exception("Cluster sizes in excess of 10,000 are not allowed.");
                        }

                        // The stratum's sample size sets how many cluster rows the next blocks
                        // must supply.
                        numberOfStrataRow = MyStrata.SampleSize;

                        // The second-to-last field is the number of clusters in the stratum's
                        // universe.
                        cellContent = currentRow[numberOfCells - 2];
                        if (cellContent == "$-")
                            cellContent = "$0";
                        MyStrata.SampleUniverse = double.Parse(cellContent, System.Globalization.NumberStyles.Any);

                        // Example: the header "Stratum A 100 4" gives the name "Stratum A",
                        // universe 100 and sample size 4.
                        MyStrata.Identification =
                            String.Join(" ", currentRow.Take(numberOfCells - 2).ToArray());

                        MyStrata.LineNumber = rowNumber;

                        // The following rows are cluster rows until the counter reaches zero.
                        processingStrataHeader = false;
                    }
                    else
                    {
                        int numberOfCells = currentRow.Count();
                        if (numberOfCells < 3)
                        {
                            throw new IndexOutOfRangeException();
                        }

                        // The counter goes down before parsing, so a row that then fails to parse
                        // still aborts the whole read through the catch blocks.
                        numberOfStrataRow--;

                        SampleDataRow MyDataRow = new SampleDataRow();
                        MyDataRow.LineNumber = rowNumber;

                        string cellContent = currentRow[numberOfCells - 1];
                        if (cellContent == "$-")
                            cellContent = "$0";
                        MyDataRow.SampledValue = double.Parse(cellContent, System.Globalization.NumberStyles.Any);

                        cellContent = currentRow[numberOfCells - 2];
                        if (cellContent == "$-")
                            cellContent = "$0";
                        // For a cluster row the second-to-last field is its item count, summed
                        // below into items reviewed.
                        MyDataRow.SampleUniverse = double.Parse(cellContent, System.Globalization.NumberStyles.Any);

                        MyDataRow.Identification =
                            String.Join(" ", currentRow.Take(numberOfCells - 2).ToArray());
                        MyDataRow.LineNumber = rowNumber;

                        // Cluster rows belong to the stratum whose header came last.
                        MyStrata.DataRows.Add(MyDataRow);

                        // Still in while loop, check if last data row for strata

                        if (numberOfStrataRow == 0)
                        {
                            // Worked example: header "A 100 4" followed by four clusters with
                            // sampled values 1, 2, 3 and 6 gives a total sampled value of 12.
                            MyStrata.TotalSampleUniverse =
                                MyStrata.DataRows.Select(d => d.SampleUniverse).Sum();
                            MyStrata.TotalSampledValue =
                                MyStrata.DataRows.Select(d => d.SampledValue).Sum();
                            // The mean is per sampled cluster, dividing by the header's sample
                            // size; the example gives 12 / 4 = 3.
                            MyStrata.Mean = MyStrata.TotalSampledValue / MyStrata.SampleSize;
                            // The per-cluster mean is scaled up to the whole universe: 100 / 4 *
                            // 12 = 300 in the example.
                            MyStrata.PointEstimate =
                                MyStrata.SampleUniverse / MyStrata.SampleSize *
                                MyStrata.TotalSampledValue;

                            // Sum of squared differences between each cluster's sampled value and
                            // the stratum mean; it feeds the sample variance below.
                            var Variance_Part2 = MyStrata.DataRows
                                .Select(d => (d.SampledValue - MyStrata.Mean) *
                                             (d.SampledValue - MyStrata.Mean)).Sum();

                            // The variance is N² * (N - n) / (N * n) * s², where s² is the sample
                            // variance with n - 1 in the denominator. Using the example above, the
                            // mean is 3, the squared deviations sum to 14 and s² = 14 / 3 ≈ 4.667.
                            // The factor is 10000 * 96 / 400 = 2400, so the variance ≈ 11200 and
                            // the standard error ≈ 105.8. A sample size of 1 has no spread to
                            // measure, and a sample size equal to the universe gives zero variance.
                            MyStrata.Variance = MyStrata.SampleUniverse * MyStrata.SampleUniverse *
                                                ((MyStrata.SampleUniverse - MyStrata.SampleSize) /
                                                 (MyStrata.SampleUniverse * MyStrata.SampleSize)) *
                                                (MyStrata.SampleSize > 1 ? Variance_Part2 / (MyStrata.SampleSize - 1) : 0);
                            // The standard error is stored per stratum, but the overall figure in
                            // Process comes from summing variances, not standard errors.
                            MyStrata.StandardError = Math.Sqrt(MyStrata.Variance);

                            // A stratum is added only once its last cluster row is read, so a
                            // stratum cut short is never added.
                            DS.MyStrata.Add(MyStrata);
                            // The next row must start a new stratum.
                            processingStrataHeader = true;
                        }
                    }

                    // Advances only after a row is processed, so the catch blocks report the
                    // number of the row that failed.
                    rowNumber++;
                }
                catch (System.FormatException)
                {
                    // Raised when a number field cannot be parsed, including text in a numeric
                    // column.
                    throw new System.Exception(
                        $"Invalid Number in Row {rowNumber} of the data file. Correct the issue and try processing the data file again.");
                }
                catch (IndexOutOfRangeException)
                {
                    // Raised when a row has fewer than three fields.
                    throw new System.Exception(
                        $"Missing Data in Row {rowNumber} of the data file. Correct the issue and try processing the data file again.");
                }
                catch (Exception e)
                {
                    // Any other error, such as the 10,000 cluster limit, is rethrown with its
                    // message as text.
                    throw new System.Exception(e.Message);
                }
            }

            // Reaching the end with rows still expected means the last stratum was cut short: a
            // header of sample size 4 followed by only 3 rows leaves 1 here and raises this error.
            if (numberOfStrataRow != 0)
            {
                throw new System.Exception(
                    $"Missing the remaining cluster data past Row {rowNumber} of the data file. Correct the issue and try processing the data file again.");
            }
        }

        /// <summary>
        /// Runs every check instead of stopping at the first failure, so the user sees all problems
        /// at once; returns true only when none failed.
        /// </summary>
        public bool ReadyToProceed()
        {
            // The backing field is replaced directly, bypassing SetProperty, which is why both
            // notifications are raised at the end.
            _Errors = new List<ReadyToProceedError>();
            bool F = true;

            // Strata count must be within 2 to 50; only the entered number is checked, not the
            // count read from the file.
            if (_NumberOfStrata < 2)
            {
                F = false;
                _Errors.Add(new ReadyToProceedError("NumberOfStrata",
                    "Number of Strata must be at least two."));
            }

            if (_NumberOfStrata > 50)
            {
                F = false;
                _Errors.Add(new ReadyToProceedError("NumberOfStrata",
                    "Number of Strata cannot exceed fifty."));
            }

            // An empty path means no file was chosen or the file dialog was cancelled.
            if (DataFileInputPath.Length == 0)
            {
                F = false;
                _Errors.Add(new ReadyToProceedError("DataFileInputPath",
                    "You must select a data file."));
            }

            // The exact string comparison stops the text report from overwriting the data file it
            // was read from.
            if (TextFileOutput && TextFileOutputPath == DataFileInputPath)
            {
                F = false;
                _Errors.Add(new ReadyToProceedError("DataFileInputPath",
                    "Data file input would be overwritten by the text output"));
            }

            OnPropertyChanged("Errors");
            OnPropertyChanged("ErrorsWithText");
            // F becomes false as soon as any check fails and never returns to true.
            return F;
        }
    }
}
