/*
 * Backs a report page for a sample-size result that another page computes and passes in as a
 * VariableUsingEstimatedErrorRate object under the "ReportData" navigation parameter. On arrival,
 * OnNavigatedTo copies that object's input values, display flags and preformatted cell texts into
 * bindable properties, which lay out a grid of confidence levels (80, 90, 95, 99, custom) by
 * precisions (1, 2, 5, 10, 15, 25, custom). The object it receives is the only source of report
 * data, and nothing here recomputes a value. Three commands let the user go home, go back to the
 * input page, or open the text file the report was written to.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Input;
using RatStats.Module.Infastructure.SampleSizeDetermination.VariableUsingEstimatedErrorRateSupport;

namespace RatStats.Module.Interface.ViewModels.SampleSizeDetermination
{
    /// <summary>
    /// Prism view model for the report view; BindableBase.SetProperty raises change notifications
    /// only when a value actually changes, so re-assigning an equal value leaves the bound view
    /// untouched.
    /// </summary>
    public class VariableUsingEstimatedErrorRateReportViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Held for the life of the view model and used by both navigation commands to swap the
        /// view shown in "PrimaryPageRegion".
        /// </summary>
        private readonly IRegionManager MyRegionManager;




        /// <summary>
        /// The region manager comes from Prism's container; the commands are created once here and
        /// never replaced, so bindings made at view load stay valid.
        /// </summary>
        public VariableUsingEstimatedErrorRateReportViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;

            // No can-execute predicate is supplied, so every command stays enabled; the Object
            // argument each handler receives is ignored.
            GoHomeCommand = new DelegateCommand<Object>(OnGoHomeCommand);
            GoBackCommand = new DelegateCommand<Object>(OnGoBackCommand);
            ViewTextCommand = new DelegateCommand<Object>(OnViewTextCommand);
        }

        #region NavigationCommands

        public ICommand GoHomeCommand { get; private set; }

        /// <summary>
        /// Replaces the current page in the primary region with the home page; no report state is
        /// cleared here, so the values stay on this instance.
        /// </summary>
        private void OnGoHomeCommand(Object arg)
        {
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }


        public ICommand GoBackCommand { get; private set; }

        private void OnGoBackCommand(Object arg)
        {
            // Tells the input page which view it came from, so that page can react to a return
            // from the report, for example by restoring its fields.
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("SourceViewName", "SampleSizeDetermination.VariableUsingEstimatedErrorRateReportView");

            // The parameters are joined to the target view name as a string rather than passed as
            // a separate argument, so they reach the target only through Prism's string form of
            // NavigationParameters appended to the URI.
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "SampleSizeDetermination.VariableUsingEstimatedErrorRateView" + parameters);
        }


        /// <summary>
        /// Returning true makes Prism reuse this existing instance for every navigation to the
        /// report view, so fields keep their values between visits until OnNavigatedTo overwrites
        /// them.
        /// </summary>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {

            return true;
        }

        /// <summary>
        /// Leaving the page saves and resets nothing; all state stays on the instance for the next
        /// visit.
        /// </summary>
        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        #endregion







        #region DisplayElements
        /// <summary>
        /// Copied from the report object on arrival; the view uses it to decide whether to show a
        /// note next to the results.
        /// </summary>
        private bool _ShowNoteWarning;

        public bool ShowNoteWarning
        {
            get { return _ShowNoteWarning; }
            set { SetProperty(ref _ShowNoteWarning, value); }
        }

        //CI 80
        private bool _IncludeConfidenceLevel_80 = true;

        /// <summary>
        /// Each include flag starts true and is overwritten from the report object in
        /// OnNavigatedTo; when it is false there, that row's cell texts are not copied.
        /// </summary>
        public bool IncludeConfidenceLevel_80
        {
            get { return _IncludeConfidenceLevel_80; }
            set
            {
                SetProperty(ref _IncludeConfidenceLevel_80, value);
            }
        }

        //CI 90
        private bool _IncludeConfidenceLevel_90 = true;

        public bool IncludeConfidenceLevel_90
        {
            get { return _IncludeConfidenceLevel_90; }
            set
            {
                SetProperty(ref _IncludeConfidenceLevel_90, value);
            }
        }

        //CI 95
        private bool _IncludeConfidenceLevel_95 = true;

        public bool IncludeConfidenceLevel_95
        {
            get { return _IncludeConfidenceLevel_95; }
            set
            {
                SetProperty(ref _IncludeConfidenceLevel_95, value);
            }
        }

        //CI 99
        private bool _IncludeConfidenceLevel_99 = true;

        public bool IncludeConfidenceLevel_99
        {
            get { return _IncludeConfidenceLevel_99; }
            set
            {
                SetProperty(ref _IncludeConfidenceLevel_99, value);
            }
        }

        //CI Custom
        private bool _IncludeConfidenceLevel_Custom = true;

        public bool IncludeConfidenceLevel_Custom
        {
            get { return _IncludeConfidenceLevel_Custom; }
            set
            {
                SetProperty(ref _IncludeConfidenceLevel_Custom, value);
            }
        }
        //SP1
        private bool _IncludePrecision_1 = true;

        /// <summary>
        /// Fixed-precision flags are copied for the view to use but do not decide here which texts
        /// are copied; only the custom-precision flag gates a cell.
        /// </summary>
        public bool IncludePrecision_1
        {
            get { return _IncludePrecision_1; }
            set
            {
                SetProperty(ref _IncludePrecision_1, value);
            }
        }
        //SP2
        private bool _IncludePrecision_2 = true;

        public bool IncludePrecision_2
        {
            get { return _IncludePrecision_2; }
            set
            {
                SetProperty(ref _IncludePrecision_2, value);
            }
        }
        //SP5
        private bool _IncludePrecision_5 = true;

        public bool IncludePrecision_5
        {
            get { return _IncludePrecision_5; }
            set
            {
                SetProperty(ref _IncludePrecision_5, value);
            }
        }
        //SP10
        private bool _IncludePrecision_10 = true;

        public bool IncludePrecision_10
        {
            get { return _IncludePrecision_10; }
            set
            {
                SetProperty(ref _IncludePrecision_10, value);
            }
        }
        //SP15
        private bool _IncludePrecision_15 = true;

        public bool IncludePrecision_15
        {
            get { return _IncludePrecision_15; }
            set
            {
                SetProperty(ref _IncludePrecision_15, value);
            }
        }
        //SP25
        private bool _IncludePrecision_25 = true;

        public bool IncludePrecision_25
        {
            get { return _IncludePrecision_25; }
            set
            {
                SetProperty(ref _IncludePrecision_25, value);
            }
        }
        //SP Custom
        private bool _IncludePrecision_Custom = true;

        /// <summary>
        /// When true on arrival, the custom-precision cell of every included row is copied and the
        /// column header is rebuilt from the custom precision value.
        /// </summary>
        public bool IncludePrecision_Custom
        {
            get { return _IncludePrecision_Custom; }
            set
            {
                SetProperty(ref _IncludePrecision_Custom, value);
            }
        }
        #endregion

        #region BoundProperty

        /// <summary>
        /// Input values echoed on the report; they are copied as doubles and shown as received,
        /// with no formatting or checks applied here.
        /// </summary>
        private double _UniverseSize;
        public double UniverseSize
        {
            get { return _UniverseSize; }
            set { SetProperty(ref _UniverseSize, value); }
        }

        private double _AnticipatedErrorRate;
        public double AnticipatedErrorRate
        {
            get { return _AnticipatedErrorRate; }
            set { SetProperty(ref _AnticipatedErrorRate, value); }
        }


        private double _TotalAmount;
        public double TotalAmount
        {
            get { return _TotalAmount; }
            set { SetProperty(ref _TotalAmount, value); }
        }


        //Standard Deviation
        private double _StandardDeviation;
        public double StandardDeviation
        {
            get { return _StandardDeviation; }
            set { SetProperty(ref _StandardDeviation, value); }
        }

        /// <summary>
        /// Estimated mean and estimated standard deviation are taken straight from the report
        /// object; none of these values is computed here.
        /// </summary>
        private double _EstimatedStandardDeviation;
        public double EstimatedStandardDeviation
        {
            get { return _EstimatedStandardDeviation; }
            set { SetProperty(ref _EstimatedStandardDeviation, value); }
        }


        private double _EstimatedMean;

        public double EstimatedMean
        {
            get { return _EstimatedMean; }
            set { SetProperty(ref _EstimatedMean, value); }
        }

        #endregion

        /// <summary>
        /// Starts as an empty instance so the field is never null before the first navigation, then
        /// is replaced by the object passed in.
        /// </summary>
        VariableUsingEstimatedErrorRate RD = new VariableUsingEstimatedErrorRate();

        /// <summary>
        /// Runs on each arrival at the report page; with no parameters or no "ReportData" entry it
        /// returns without touching any property, so a reused instance keeps the previous report.
        /// </summary>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (navigationContext.Parameters != null)
            {
                if (navigationContext.Parameters["ReportData"] != null)
                {

                    // A direct cast: a "ReportData" value of any other type throws
                    // InvalidCastException instead of being skipped.
                    RD = ((VariableUsingEstimatedErrorRate)navigationContext.Parameters["ReportData"]);
                    TextFileOutputPath = RD.TextFileOutputPath;
                    TextFileOutput = RD.TextFileOutput;
                    ShowNoteWarning = RD.ShowNoteWarning;





                    // Scalar inputs are copied first, then the flags, then the cell texts, so each
                    // flag tested below already holds the incoming report's value.
                    AnticipatedErrorRate = RD.AnticipatedErrorRate;
                    UniverseSize = RD.UniverseSize;
                    TotalAmount = RD.TotalAmount;
                    StandardDeviation = RD.StandardDeviation;
                    UniverseSize = RD.UniverseSize;
                    EstimatedStandardDeviation = RD.EstimatedStandardDeviation;
                    EstimatedMean = RD.EstimatedMean;
                    IncludeConfidenceLevel_80 = RD.IncludeConfidenceLevel_80;
                    // The custom-precision flag is set before any row block because every row,
                    // from 80 through custom, checks it to decide whether to copy its last cell.
                    IncludePrecision_Custom = RD.IncludePrecision_Custom;
                    IncludePrecision_1 = RD.IncludePrecision_1;
                    IncludePrecision_2 = RD.IncludePrecision_2;
                    IncludePrecision_5 = RD.IncludePrecision_5;
                    IncludePrecision_10 = RD.IncludePrecision_10;
                    IncludePrecision_15 = RD.IncludePrecision_15;
                    IncludePrecision_25 = RD.IncludePrecision_25;
                    // A row whose flag is false is skipped entirely, so its texts keep what they
                    // held before: empty strings on first use, or the previous report's texts when
                    // the instance is reused.
                    if (IncludeConfidenceLevel_80)
                    {
                        CL80_SP_1_TEXT = RD.CL80_SP1_TEXT;
                        CL80_SP_2_TEXT = RD.CL80_SP2_TEXT;
                        CL80_SP_5_TEXT = RD.CL80_SP5_TEXT;
                        CL80_SP_10_TEXT = RD.CL80_SP10_TEXT;
                        CL80_SP_15_TEXT = RD.CL80_SP15_TEXT;
                        CL80_SP_25_TEXT = RD.CL80_SP25_TEXT;
                        // Example: with IncludeConfidenceLevel_80 true and IncludePrecision_Custom
                        // false, the six fixed cells of the 80 row are copied and
                        // CL80_SP_CUSTOM_TEXT keeps its earlier value.
                        if (IncludePrecision_Custom)
                        {
                            CL80_SP_CUSTOM_TEXT = RD.CL80_SPCUSTOM_TEXT;
                        }

                    }
                    // The 90, 95, 99 and custom rows repeat the 80 pattern, except that each flag
                    // is assigned directly before the block that tests it.
                    IncludeConfidenceLevel_90 = RD.IncludeConfidenceLevel_90;
                    if (IncludeConfidenceLevel_90)
                    {
                        CL90_SP_1_TEXT = RD.CL90_SP1_TEXT;
                        CL90_SP_2_TEXT = RD.CL90_SP2_TEXT;
                        CL90_SP_5_TEXT = RD.CL90_SP5_TEXT;
                        CL90_SP_10_TEXT = RD.CL90_SP10_TEXT;
                        CL90_SP_15_TEXT = RD.CL90_SP15_TEXT;
                        CL90_SP_25_TEXT = RD.CL90_SP25_TEXT;
                        if (IncludePrecision_Custom)
                        {
                            CL90_SP_CUSTOM_TEXT = RD.CL90_SPCUSTOM_TEXT;
                        }

                    }
                    IncludeConfidenceLevel_95 = RD.IncludeConfidenceLevel_95;
                    if (IncludeConfidenceLevel_95)
                    {
                        CL95_SP_1_TEXT = RD.CL95_SP1_TEXT;
                        CL95_SP_2_TEXT = RD.CL95_SP2_TEXT;
                        CL95_SP_5_TEXT = RD.CL95_SP5_TEXT;
                        CL95_SP_10_TEXT = RD.CL95_SP10_TEXT;
                        CL95_SP_15_TEXT = RD.CL95_SP15_TEXT;
                        CL95_SP_25_TEXT = RD.CL95_SP25_TEXT;
                        if (IncludePrecision_Custom)
                        {
                            CL95_SP_CUSTOM_TEXT = RD.CL95_SPCUSTOM_TEXT;
                        }

                    }

                    IncludeConfidenceLevel_99 = RD.IncludeConfidenceLevel_99;
                    if (IncludeConfidenceLevel_99)
                    {
                        CL99_SP_1_TEXT = RD.CL99_SP1_TEXT;
                        CL99_SP_2_TEXT = RD.CL99_SP2_TEXT;
                        CL99_SP_5_TEXT = RD.CL99_SP5_TEXT;
                        CL99_SP_10_TEXT = RD.CL99_SP10_TEXT;
                        CL99_SP_15_TEXT = RD.CL99_SP15_TEXT;
                        CL99_SP_25_TEXT = RD.CL99_SP25_TEXT;
                        if (IncludePrecision_Custom)
                        {
                            CL99_SP_CUSTOM_TEXT = RD.CL99_SPCUSTOM_TEXT;
                        }

                    }

                    // The custom confidence row follows the same rules and also holds the
                    // custom-precision corner cell, copied only when both custom flags are true.
                    IncludeConfidenceLevel_Custom = RD.IncludeConfidenceLevel_Custom;
                    if (IncludeConfidenceLevel_Custom)
                    {
                        CLCUSTOM_SP_1_TEXT = RD.CLCUSTOM_SP1_TEXT;
                        CLCUSTOM_SP_2_TEXT = RD.CLCUSTOM_SP2_TEXT;
                        CLCUSTOM_SP_5_TEXT = RD.CLCUSTOM_SP5_TEXT;
                        CLCUSTOM_SP_10_TEXT = RD.CLCUSTOM_SP10_TEXT;
                        CLCUSTOM_SP_15_TEXT = RD.CLCUSTOM_SP15_TEXT;
                        CLCUSTOM_SP_25_TEXT = RD.CLCUSTOM_SP25_TEXT;
                        if (IncludePrecision_Custom)
                        {
                            CLCUSTOM_SP_CUSTOM_TEXT = RD.CLCUSTOM_SPCUSTOM_TEXT;
                        }

                    }

                    // Headers are rebuilt only for custom values that are included; otherwise they
                    // keep their current text, "?%" on first use.
                    if (IncludeConfidenceLevel_Custom)
                    {
                        // The "n2" format gives two decimals with culture group separators, then a
                        // literal percent sign; for example 92.5 becomes "92.50%" in an en-US
                        // culture.
                        CLCUSTOM_HEADER = string.Format("{0:n2}%", RD.ConfidenceLevel_Custom);
                    }

                    if (IncludePrecision_Custom)
                    {
                        // Same formatting for the precision column header; a custom precision of
                        // 7.25 is shown as "7.25%".
                        SPCUSTOM_HEADER = string.Format("{0:n2}%", RD.Precision_Custom);
                    }
                }
            }
        }



        #region ViewFileCommands
        public ICommand ViewTextCommand { get; private set; }

        /// <summary>
        /// Opens the report's text file only if it exists on disk; File.Exists returns false for
        /// the default empty path, so before any report arrives the command does nothing.
        /// </summary>
        private void OnViewTextCommand(Object arg)
        {
            if (File.Exists(TextFileOutputPath))
            {
                // Hands the path to Process.Start; any exception it raises is not caught here and
                // reaches the command's caller.
                Process.Start(TextFileOutputPath);
            }
        }

        /// <summary>
        /// Copied from the report object; the view can use it to decide whether to offer the
        /// text-file command. The command itself checks only that the file exists.
        /// </summary>
        private bool _TextFileOutput;
        public bool TextFileOutput
        {
            get { return _TextFileOutput; }
            set { SetProperty(ref _TextFileOutput, value); }
        }
        /// <summary>
        /// Starts empty and is set only from the report object; it is the path the view-text
        /// command opens.
        /// </summary>
        private string _TextFileOutputPath = "";
        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            set { SetProperty(ref _TextFileOutputPath, value); }
        }

        #endregion


        #region DontShowFlags
        /// <summary>
        /// Each cell text is a preformatted string from the report object, shown as is; the name
        /// gives the confidence level and then the precision, and the text starts empty.
        /// </summary>
        private string _CL80_SP_1_TEXT = "";
        public string CL80_SP_1_TEXT
        {
            get { return _CL80_SP_1_TEXT; }
            set { SetProperty(ref _CL80_SP_1_TEXT, value); }
        }
        private string _CL80_SP_2_TEXT = "";
        public string CL80_SP_2_TEXT
        {
            get { return _CL80_SP_2_TEXT; }
            set { SetProperty(ref _CL80_SP_2_TEXT, value); }
        }
        private string _CL80_SP_5_TEXT = "";
        public string CL80_SP_5_TEXT
        {
            get { return _CL80_SP_5_TEXT; }
            set { SetProperty(ref _CL80_SP_5_TEXT, value); }
        }
        private string _CL80_SP_10_TEXT = "";
        public string CL80_SP_10_TEXT
        {
            get { return _CL80_SP_10_TEXT; }
            set { SetProperty(ref _CL80_SP_10_TEXT, value); }
        }
        private string _CL80_SP_15_TEXT = "";
        public string CL80_SP_15_TEXT
        {
            get { return _CL80_SP_15_TEXT; }
            set { SetProperty(ref _CL80_SP_15_TEXT, value); }
        }
        private string _CL80_SP_25_TEXT = "";
        public string CL80_SP_25_TEXT
        {
            get { return _CL80_SP_25_TEXT; }
            set { SetProperty(ref _CL80_SP_25_TEXT, value); }
        }
        private string _CL80_SP_CUSTOM_TEXT = "";
        public string CL80_SP_CUSTOM_TEXT
        {
            get { return _CL80_SP_CUSTOM_TEXT; }
            set { SetProperty(ref _CL80_SP_CUSTOM_TEXT, value); }
        }


        /// <summary>
        /// 90 confidence row, filled only when IncludeConfidenceLevel_90 is true on arrival.
        /// </summary>
        private string _CL90_SP_1_TEXT = "";
        public string CL90_SP_1_TEXT
        {
            get { return _CL90_SP_1_TEXT; }
            set { SetProperty(ref _CL90_SP_1_TEXT, value); }
        }
        private string _CL90_SP_2_TEXT = "";
        public string CL90_SP_2_TEXT
        {
            get { return _CL90_SP_2_TEXT; }
            set { SetProperty(ref _CL90_SP_2_TEXT, value); }
        }
        private string _CL90_SP_5_TEXT = "";
        public string CL90_SP_5_TEXT
        {
            get { return _CL90_SP_5_TEXT; }
            set { SetProperty(ref _CL90_SP_5_TEXT, value); }
        }
        private string _CL90_SP_10_TEXT = "";
        public string CL90_SP_10_TEXT
        {
            get { return _CL90_SP_10_TEXT; }
            set { SetProperty(ref _CL90_SP_10_TEXT, value); }
        }
        private string _CL90_SP_15_TEXT = "";
        public string CL90_SP_15_TEXT
        {
            get { return _CL90_SP_15_TEXT; }
            set { SetProperty(ref _CL90_SP_15_TEXT, value); }
        }
        private string _CL90_SP_25_TEXT = "";
        public string CL90_SP_25_TEXT
        {
            get { return _CL90_SP_25_TEXT; }
            set { SetProperty(ref _CL90_SP_25_TEXT, value); }
        }
        private string _CL90_SP_CUSTOM_TEXT = "";
        public string CL90_SP_CUSTOM_TEXT
        {
            get { return _CL90_SP_CUSTOM_TEXT; }
            set { SetProperty(ref _CL90_SP_CUSTOM_TEXT, value); }
        }

        /// <summary>
        /// 95 confidence row, filled under the same rule with IncludeConfidenceLevel_95.
        /// </summary>
        private string _CL95_SP_1_TEXT = "";
        public string CL95_SP_1_TEXT
        {
            get { return _CL95_SP_1_TEXT; }
            set { SetProperty(ref _CL95_SP_1_TEXT, value); }
        }
        private string _CL95_SP_2_TEXT = "";
        public string CL95_SP_2_TEXT
        {
            get { return _CL95_SP_2_TEXT; }
            set { SetProperty(ref _CL95_SP_2_TEXT, value); }
        }
        private string _CL95_SP_5_TEXT = "";
        public string CL95_SP_5_TEXT
        {
            get { return _CL95_SP_5_TEXT; }
            set { SetProperty(ref _CL95_SP_5_TEXT, value); }
        }
        private string _CL95_SP_10_TEXT = "";
        public string CL95_SP_10_TEXT
        {
            get { return _CL95_SP_10_TEXT; }
            set { SetProperty(ref _CL95_SP_10_TEXT, value); }
        }
        private string _CL95_SP_15_TEXT = "";
        public string CL95_SP_15_TEXT
        {
            get { return _CL95_SP_15_TEXT; }
            set { SetProperty(ref _CL95_SP_15_TEXT, value); }
        }
        private string _CL95_SP_25_TEXT = "";
        public string CL95_SP_25_TEXT
        {
            get { return _CL95_SP_25_TEXT; }
            set { SetProperty(ref _CL95_SP_25_TEXT, value); }
        }
        private string _CL95_SP_CUSTOM_TEXT = "";
        public string CL95_SP_CUSTOM_TEXT
        {
            get { return _CL95_SP_CUSTOM_TEXT; }
            set { SetProperty(ref _CL95_SP_CUSTOM_TEXT, value); }
        }


        /// <summary>
        /// 99 confidence row, filled under the same rule with IncludeConfidenceLevel_99.
        /// </summary>
        private string _CL99_SP_1_TEXT = "";
        public string CL99_SP_1_TEXT
        {
            get { return _CL99_SP_1_TEXT; }
            set { SetProperty(ref _CL99_SP_1_TEXT, value); }
        }
        private string _CL99_SP_2_TEXT = "";
        public string CL99_SP_2_TEXT
        {
            get { return _CL99_SP_2_TEXT; }
            set { SetProperty(ref _CL99_SP_2_TEXT, value); }
        }
        private string _CL99_SP_5_TEXT = "";
        public string CL99_SP_5_TEXT
        {
            get { return _CL99_SP_5_TEXT; }
            set { SetProperty(ref _CL99_SP_5_TEXT, value); }
        }
        private string _CL99_SP_10_TEXT = "";
        public string CL99_SP_10_TEXT
        {
            get { return _CL99_SP_10_TEXT; }
            set { SetProperty(ref _CL99_SP_10_TEXT, value); }
        }
        private string _CL99_SP_15_TEXT = "";
        public string CL99_SP_15_TEXT
        {
            get { return _CL99_SP_15_TEXT; }
            set { SetProperty(ref _CL99_SP_15_TEXT, value); }
        }
        private string _CL99_SP_25_TEXT = "";
        public string CL99_SP_25_TEXT
        {
            get { return _CL99_SP_25_TEXT; }
            set { SetProperty(ref _CL99_SP_25_TEXT, value); }
        }
        private string _CL99_SP_CUSTOM_TEXT = "";
        public string CL99_SP_CUSTOM_TEXT
        {
            get { return _CL99_SP_CUSTOM_TEXT; }
            set { SetProperty(ref _CL99_SP_CUSTOM_TEXT, value); }
        }


        /// <summary>
        /// Column header for the custom precision; "?%" stays until a report arrives with
        /// IncludePrecision_Custom true.
        /// </summary>
        private string _SPCUSTOM_HEADER = "?%";
        public string SPCUSTOM_HEADER
        {
            get { return _SPCUSTOM_HEADER; }
            set { SetProperty(ref _SPCUSTOM_HEADER, value); }
        }


        /// <summary>
        /// Row header for the custom confidence level; "?%" stays until a report arrives with
        /// IncludeConfidenceLevel_Custom true.
        /// </summary>
        private string _CLCUSTOM_HEADER = "?%";
        public string CLCUSTOM_HEADER
        {
            get { return _CLCUSTOM_HEADER; }
            set { SetProperty(ref _CLCUSTOM_HEADER, value); }
        }
        /// <summary>
        /// Custom confidence row, filled only when IncludeConfidenceLevel_Custom is true on
        /// arrival.
        /// </summary>
        private string _CLCUSTOM_SP_1_TEXT = "";
        public string CLCUSTOM_SP_1_TEXT
        {
            get { return _CLCUSTOM_SP_1_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_1_TEXT, value); }
        }

        private string _CLCUSTOM_SP_2_TEXT = "";
        public string CLCUSTOM_SP_2_TEXT
        {
            get { return _CLCUSTOM_SP_2_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_2_TEXT, value); }
        }
        private string _CLCUSTOM_SP_5_TEXT = "";
        public string CLCUSTOM_SP_5_TEXT
        {
            get { return _CLCUSTOM_SP_5_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_5_TEXT, value); }
        }

        private string _CLCUSTOM_SP_10_TEXT = "";
        public string CLCUSTOM_SP_10_TEXT
        {
            get { return _CLCUSTOM_SP_10_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_10_TEXT, value); }
        }
        private string _CLCUSTOM_SP_15_TEXT = "";
        public string CLCUSTOM_SP_15_TEXT
        {
            get { return _CLCUSTOM_SP_15_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_15_TEXT, value); }
        }

        private string _CLCUSTOM_SP_25_TEXT = "";
        public string CLCUSTOM_SP_25_TEXT
        {
            get { return _CLCUSTOM_SP_25_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_25_TEXT, value); }
        }
        /// <summary>
        /// Corner cell where the custom level meets the custom precision; it is copied only when
        /// both custom flags are true, and otherwise keeps its earlier text.
        /// </summary>
        private string _CLCUSTOM_SP_CUSTOM_TEXT = "";
        public string CLCUSTOM_SP_CUSTOM_TEXT
        {
            get { return _CLCUSTOM_SP_CUSTOM_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_CUSTOM_TEXT, value); }
        }
        #endregion

    }


}
