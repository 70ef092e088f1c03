/*
 * A Prism view model for a sample-size report page. It receives a finished report object through
 * navigation and exposes its values as bindable properties. OnNavigatedTo is the only place data
 * arrives: it copies universe figures, text-output settings and the row and column flags, then
 * fills the cells of each confidence-level row whose flag is set. The custom-precision cell in
 * each row is filled only when that column's flag is also set. Three commands navigate home,
 * navigate back to the input view, or open the generated text file.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure.SampleSizeDetermination.VariableUsingProbeSampleSupport;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;

namespace RatStats.Module.Interface.ViewModels.SampleSizeDetermination
{
    /// <summary>
    /// Implements INavigationAware, so Prism calls IsNavigationTarget, OnNavigatedTo and
    /// OnNavigatedFrom on this instance during region navigation.
    /// </summary>
    public class VariableUsingProbeSampleReportViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Set once in the constructor and used by both navigation commands to change the content
        /// of "PrimaryPageRegion".
        /// </summary>
        private readonly IRegionManager MyRegionManager;

        /// <summary>
        /// Starts as an empty instance and is replaced by the navigation parameter in
        /// OnNavigatedTo. It is read only there, so values shown on the page come from copies, not
        /// live bindings to this object.
        /// </summary>
        private VariableUsingProbeSample RD = new VariableUsingProbeSample();

        /// <summary>
        /// Copied from the report on navigation. Nothing in this class reads it afterwards, so it
        /// exists for the view to bind to.
        /// </summary>
        private bool _ShowNoteWarning;

        /// <summary>
        /// Row flags default to true, so before any report arrives every confidence-level row
        /// counts as included. Each flag is overwritten only when a "ReportData" parameter is
        /// present.
        /// </summary>
        private bool _IncludeConfidenceLevel_80 = true;
        private bool _IncludeConfidenceLevel_90 = true;
        private bool _IncludeConfidenceLevel_95 = true;
        private bool _IncludeConfidenceLevel_99 = true;
        private bool _IncludeConfidenceLevel_Custom = true;

        /// <summary>
        /// Column flags also default to true. IncludePrecision_Custom matters beyond display,
        /// because OnNavigatedTo reads it to decide whether any row's custom-precision cell is
        /// copied.
        /// </summary>
        private bool _IncludePrecision_1 = true;
        private bool _IncludePrecision_2 = true;
        private bool _IncludePrecision_5 = true;
        private bool _IncludePrecision_10 = true;
        private bool _IncludePrecision_15 = true;
        private bool _IncludePrecision_25 = true;
        private bool _IncludePrecision_Custom = true;

        /// <summary>
        /// Held as double, matching the report's values. They are copied straight across with no
        /// range checks or rounding.
        /// </summary>
        private double _UniverseSize;
        private double _UniverseMean;
        private double _UniverseStandardDeviation;

        /// <summary>
        /// Both come from the report. The path is the only one of the two that the view-text
        /// command consults.
        /// </summary>
        private bool _TextFileOutput;
        private string _TextFileOutputPath = "";

        /// <summary>
        /// Cell text starts empty. Cells are assigned only when their row (and, for the custom
        /// column, that column) is included. Excluded cells therefore keep whatever they held
        /// before: empty on first use, or an earlier report's text if this same instance is
        /// navigated to again.
        /// </summary>
        private string _CL80_SP_1_TEXT = "";
        private string _CL80_SP_2_TEXT = "";
        private string _CL80_SP_5_TEXT = "";
        private string _CL80_SP_10_TEXT = "";
        private string _CL80_SP_15_TEXT = "";
        private string _CL80_SP_25_TEXT = "";
        private string _CL80_SP_CUSTOM_TEXT = "";

        private string _CL90_SP_1_TEXT = "";
        private string _CL90_SP_2_TEXT = "";
        private string _CL90_SP_5_TEXT = "";
        private string _CL90_SP_10_TEXT = "";
        private string _CL90_SP_15_TEXT = "";
        private string _CL90_SP_25_TEXT = "";
        private string _CL90_SP_CUSTOM_TEXT = "";

        private string _CL95_SP_1_TEXT = "";
        private string _CL95_SP_2_TEXT = "";
        private string _CL95_SP_5_TEXT = "";
        private string _CL95_SP_10_TEXT = "";
        private string _CL95_SP_15_TEXT = "";
        private string _CL95_SP_25_TEXT = "";
        private string _CL95_SP_CUSTOM_TEXT = "";

        private string _CL99_SP_1_TEXT = "";
        private string _CL99_SP_2_TEXT = "";
        private string _CL99_SP_5_TEXT = "";
        private string _CL99_SP_10_TEXT = "";
        private string _CL99_SP_15_TEXT = "";
        private string _CL99_SP_25_TEXT = "";
        private string _CL99_SP_CUSTOM_TEXT = "";

        /// <summary>
        /// "?%" is the header text until OnNavigatedTo replaces it. That happens only when the
        /// matching custom flag is set, so an excluded custom row or column keeps this placeholder.
        /// </summary>
        private string _SPCUSTOM_HEADER = "?%";
        private string _CLCUSTOM_HEADER = "?%";

        /// <summary>
        /// Cells for the custom confidence-level row, filled under the same rules as the fixed
        /// rows.
        /// </summary>
        private string _CLCUSTOM_SP_1_TEXT = "";
        private string _CLCUSTOM_SP_2_TEXT = "";
        private string _CLCUSTOM_SP_5_TEXT = "";
        private string _CLCUSTOM_SP_10_TEXT = "";
        private string _CLCUSTOM_SP_15_TEXT = "";
        private string _CLCUSTOM_SP_25_TEXT = "";
        private string _CLCUSTOM_SP_CUSTOM_TEXT = "";

        /// <summary>
        /// The commands are created here as DelegateCommand&lt;object&gt; with no can-execute
        /// check, so they are always enabled. Their argument is ignored by every handler.
        /// </summary>
        public VariableUsingProbeSampleReportViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;

            GoHomeCommand = new DelegateCommand<object>(OnGoHomeCommand);
            GoBackCommand = new DelegateCommand<object>(OnGoBackCommand);
            ViewTextCommand = new DelegateCommand<object>(OnViewTextCommand);
        }

        public ICommand GoHomeCommand { get; private set; }
        /// <summary>
        /// Navigates to the home view in the primary region without any parameters.
        /// </summary>
        private void OnGoHomeCommand(object arg)
        {
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }


        public ICommand GoBackCommand { get; private set; }
        /// <summary>
        /// Returns to the input view, passing along which view the user is coming from.
        /// </summary>
        private void OnGoBackCommand(object arg)
        {
            var navigationParameters = new NavigationParameters();
            // Tells the input view that it is being reached from this report. This lets it treat
            // the visit as a return rather than a fresh start.
            navigationParameters.Add("SourceViewName", "SampleSizeDetermination.VariableUsingProbeSampleReportView");

            // The parameters are concatenated into the target string instead of being passed as a
            // separate argument. They therefore reach the target only through the string form of
            // NavigationParameters.
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "SampleSizeDetermination.VariableUsingProbeSampleView" + navigationParameters);
        }

        /// <summary>
        /// Returning true makes Prism reuse an existing instance of this view model for every
        /// navigation to its view. OnNavigatedTo then runs again on the same object, which is why
        /// leftover cell values from an earlier visit can persist.
        /// </summary>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Nothing is saved or cleared on leaving, so all properties keep their values until the
        /// next OnNavigatedTo overwrites them.
        /// </summary>
        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        /// <summary>
        /// Like every property below, the setter uses SetProperty. Change notification is raised
        /// only when the new value differs from the stored one.
        /// </summary>
        public bool ShowNoteWarning
        {
            get { return _ShowNoteWarning; }
            set { SetProperty(ref _ShowNoteWarning, value); }
        }

        public bool IncludeConfidenceLevel_80
        {
            get { return _IncludeConfidenceLevel_80; }
            set { SetProperty(ref _IncludeConfidenceLevel_80, value); }
        }

        public bool IncludeConfidenceLevel_90
        {
            get { return _IncludeConfidenceLevel_90; }
            set { SetProperty(ref _IncludeConfidenceLevel_90, value); }
        }

        public bool IncludeConfidenceLevel_95
        {
            get { return _IncludeConfidenceLevel_95; }
            set { SetProperty(ref _IncludeConfidenceLevel_95, value); }
        }

        public bool IncludeConfidenceLevel_99
        {
            get { return _IncludeConfidenceLevel_99; }
            set { SetProperty(ref _IncludeConfidenceLevel_99, value); }
        }

        public bool IncludeConfidenceLevel_Custom
        {
            get { return _IncludeConfidenceLevel_Custom; }
            set { SetProperty(ref _IncludeConfidenceLevel_Custom, value); }
        }

        public bool IncludePrecision_1
        {
            get { return _IncludePrecision_1; }
            set { SetProperty(ref _IncludePrecision_1, value); }
        }

        public bool IncludePrecision_2
        {
            get { return _IncludePrecision_2; }
            set { SetProperty(ref _IncludePrecision_2, value); }
        }

        public bool IncludePrecision_5
        {
            get { return _IncludePrecision_5; }
            set { SetProperty(ref _IncludePrecision_5, value); }
        }

        public bool IncludePrecision_10
        {
            get { return _IncludePrecision_10; }
            set { SetProperty(ref _IncludePrecision_10, value); }
        }

        public bool IncludePrecision_15
        {
            get { return _IncludePrecision_15; }
            set { SetProperty(ref _IncludePrecision_15, value); }
        }

        public bool IncludePrecision_25
        {
            get { return _IncludePrecision_25; }
            set { SetProperty(ref _IncludePrecision_25, value); }
        }

        public bool IncludePrecision_Custom
        {
            get { return _IncludePrecision_Custom; }
            set { SetProperty(ref _IncludePrecision_Custom, value); }
        }


        /// <summary>
        /// Universe statistics for display. They are set from the report in the order mean,
        /// standard deviation, size.
        /// </summary>
        public double UniverseSize
        {
            get { return _UniverseSize; }
            set { SetProperty(ref _UniverseSize, value); }
        }

        public double UniverseMean
        {
            get { return _UniverseMean; }
            set { SetProperty(ref _UniverseMean, value); }
        }

        public double UniverseStandardDeviation
        {
            get { return _UniverseStandardDeviation; }
            set { SetProperty(ref _UniverseStandardDeviation, value); }
        }


        /// <summary>
        /// The loading path. If there are no parameters, or no "ReportData" entry, the method
        /// returns without changing anything, so the page keeps its defaults or the previous
        /// report.
        /// </summary>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (navigationContext.Parameters != null)
            {
                if (navigationContext.Parameters["ReportData"] != null)
                {
                    // A direct cast, so a "ReportData" value of any other type throws
                    // InvalidCastException here, before any property is changed.
                    RD = (VariableUsingProbeSample)navigationContext.Parameters["ReportData"];

                    TextFileOutputPath = RD.TextFileOutputPath;
                    TextFileOutput = RD.TextFileOutput;
                    ShowNoteWarning = RD.ShowNoteWarning;

                    UniverseMean = RD.UniverseMean;
                    UniverseStandardDeviation = RD.UniverseStandardDeviation;
                    UniverseSize = RD.UniverseSize;

                    // The 80% row flag and all precision flags are assigned before any row block
                    // runs. Each block tests IncludePrecision_Custom, so setting that flag later
                    // would let the custom cells follow the previous report's setting. The 90, 95,
                    // 99 and custom row flags are each assigned just before their own block.
                    IncludeConfidenceLevel_80 = RD.IncludeConfidenceLevel_80;
                    IncludePrecision_Custom = RD.IncludePrecision_Custom;
                    IncludePrecision_1 = RD.IncludePrecision_1;
                    IncludePrecision_2 = RD.IncludePrecision_2;
                    IncludePrecision_5 = RD.IncludePrecision_5;
                    IncludePrecision_10 = RD.IncludePrecision_10;
                    IncludePrecision_15 = RD.IncludePrecision_15;
                    IncludePrecision_25 = RD.IncludePrecision_25;

                    // Example: with the 80% flag true and the custom-precision flag false, the six
                    // fixed cells for 80% are copied and CL80_SP_CUSTOM_TEXT is left as it was.
                    if (IncludeConfidenceLevel_80)
                    {
                        // The report's property names have no underscore between SP and the number
                        // (SP1, SP25, SPCUSTOM), while this class's names do. Both sides must be
                        // matched when adding a column.
                        CL80_SP_1_TEXT = RD.CL80_SP1_TEXT;
                        CL80_SP_2_TEXT = RD.CL80_SP2_TEXT;
                        CL80_SP_5_TEXT = RD.CL80_SP5_TEXT;
                        CL80_SP_10_TEXT = RD.CL80_SP10_TEXT;
                        CL80_SP_15_TEXT = RD.CL80_SP15_TEXT;
                        CL80_SP_25_TEXT = RD.CL80_SP25_TEXT;
                      
                        // Nested inside the row check, so a custom-precision cell is copied only
                        // when both its row and the custom column are included.
                        if (IncludePrecision_Custom)
                        {
                            CL80_SP_CUSTOM_TEXT = RD.CL80_SPCUSTOM_TEXT;
                        }
                    }

                    // The 90% row follows the same pattern: flag first, then six fixed cells, then
                    // the custom cell only under IncludePrecision_Custom.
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

                    // The 95% row follows the same pattern as 80% and 90%.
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

                    // The 99% row follows the same pattern. It is the last of the fixed confidence
                    // levels.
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

                    // The custom confidence-level row is loaded just like the fixed rows. Only its
                    // header, set below, depends on a numeric value from the report.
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

                    // The "n2" format gives two decimals with group separators from the current
                    // culture. For example, a ConfidenceLevel_Custom of 97.5 becomes "97.50%" in
                    // an English culture.
                    if (IncludeConfidenceLevel_Custom)
                    {
                        CLCUSTOM_HEADER = $"{RD.ConfidenceLevel_Custom:n2}%";
                    }

                    // Formatted the same way: a Precision_Custom of 3 gives "3.00%". When the flag
                    // is false, the header keeps its previous text.
                    if (IncludePrecision_Custom)
                    {
                        SPCUSTOM_HEADER = $"{RD.Precision_Custom:n2}%";
                    }
                }
            }
        }


        /// <summary>
        /// Opens the report's text output with whatever Process.Start does for a plain file path.
        /// </summary>
        public ICommand ViewTextCommand { get; private set; }
        private void OnViewTextCommand(object arg)
        {
            // File.Exists returns false for an empty, null or missing path, so without a written
            // file the command silently does nothing.
            if (File.Exists(TextFileOutputPath))
            {
                Process.Start(TextFileOutputPath);
            }
        }

        /// <summary>
        /// Copied from the report. The view-text command does not check it, only whether the file
        /// at the path exists.
        /// </summary>
        public bool TextFileOutput
        {
            get { return _TextFileOutput; }
            set { SetProperty(ref _TextFileOutput, value); }
        }

        /// <summary>
        /// Initialised to an empty string, so the command's existence check fails until a report
        /// supplies a real path.
        /// </summary>
        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            set { SetProperty(ref _TextFileOutputPath, value); }
        }

        /// <summary>
        /// The 80% row cells, one property per precision column, each assigned only while
        /// IncludeConfidenceLevel_80 is true.
        /// </summary>
        public string CL80_SP_1_TEXT
        {
            get { return _CL80_SP_1_TEXT; }
            set { SetProperty(ref _CL80_SP_1_TEXT, value); }
        }

        public string CL80_SP_2_TEXT
        {
            get { return _CL80_SP_2_TEXT; }
            set { SetProperty(ref _CL80_SP_2_TEXT, value); }
        }

        public string CL80_SP_5_TEXT
        {
            get { return _CL80_SP_5_TEXT; }
            set { SetProperty(ref _CL80_SP_5_TEXT, value); }
        }

        public string CL80_SP_10_TEXT
        {
            get { return _CL80_SP_10_TEXT; }
            set { SetProperty(ref _CL80_SP_10_TEXT, value); }
        }

        public string CL80_SP_15_TEXT
        {
            get { return _CL80_SP_15_TEXT; }
            set { SetProperty(ref _CL80_SP_15_TEXT, value); }
        }

        public string CL80_SP_25_TEXT
        {
            get { return _CL80_SP_25_TEXT; }
            set { SetProperty(ref _CL80_SP_25_TEXT, value); }
        }

        public string CL80_SP_CUSTOM_TEXT
        {
            get { return _CL80_SP_CUSTOM_TEXT; }
            set { SetProperty(ref _CL80_SP_CUSTOM_TEXT, value); }
        }

        /// <summary>
        /// The 90% row cells, each assigned only while IncludeConfidenceLevel_90 is true.
        /// </summary>
        public string CL90_SP_1_TEXT
        {
            get { return _CL90_SP_1_TEXT; }
            set { SetProperty(ref _CL90_SP_1_TEXT, value); }
        }

        public string CL90_SP_2_TEXT
        {
            get { return _CL90_SP_2_TEXT; }
            set { SetProperty(ref _CL90_SP_2_TEXT, value); }
        }

        public string CL90_SP_5_TEXT
        {
            get { return _CL90_SP_5_TEXT; }
            set { SetProperty(ref _CL90_SP_5_TEXT, value); }
        }

        public string CL90_SP_10_TEXT
        {
            get { return _CL90_SP_10_TEXT; }
            set { SetProperty(ref _CL90_SP_10_TEXT, value); }
        }

        public string CL90_SP_15_TEXT
        {
            get { return _CL90_SP_15_TEXT; }
            set { SetProperty(ref _CL90_SP_15_TEXT, value); }
        }

        public string CL90_SP_25_TEXT
        {
            get { return _CL90_SP_25_TEXT; }
            set { SetProperty(ref _CL90_SP_25_TEXT, value); }
        }

        public string CL90_SP_CUSTOM_TEXT
        {
            get { return _CL90_SP_CUSTOM_TEXT; }
            set { SetProperty(ref _CL90_SP_CUSTOM_TEXT, value); }
        }

        /// <summary>
        /// The 95% row cells, each assigned only while IncludeConfidenceLevel_95 is true.
        /// </summary>
        public string CL95_SP_1_TEXT
        {
            get { return _CL95_SP_1_TEXT; }
            set { SetProperty(ref _CL95_SP_1_TEXT, value); }
        }

        public string CL95_SP_2_TEXT
        {
            get { return _CL95_SP_2_TEXT; }
            set { SetProperty(ref _CL95_SP_2_TEXT, value); }
        }

        public string CL95_SP_5_TEXT
        {
            get { return _CL95_SP_5_TEXT; }
            set { SetProperty(ref _CL95_SP_5_TEXT, value); }
        }

        public string CL95_SP_10_TEXT
        {
            get { return _CL95_SP_10_TEXT; }
            set { SetProperty(ref _CL95_SP_10_TEXT, value); }
        }

        public string CL95_SP_15_TEXT
        {
            get { return _CL95_SP_15_TEXT; }
            set { SetProperty(ref _CL95_SP_15_TEXT, value); }
        }

        public string CL95_SP_25_TEXT
        {
            get { return _CL95_SP_25_TEXT; }
            set { SetProperty(ref _CL95_SP_25_TEXT, value); }
        }

        public string CL95_SP_CUSTOM_TEXT
        {
            get { return _CL95_SP_CUSTOM_TEXT; }
            set { SetProperty(ref _CL95_SP_CUSTOM_TEXT, value); }
        }

        /// <summary>
        /// The 99% row cells, each assigned only while IncludeConfidenceLevel_99 is true.
        /// </summary>
        public string CL99_SP_1_TEXT
        {
            get { return _CL99_SP_1_TEXT; }
            set { SetProperty(ref _CL99_SP_1_TEXT, value); }
        }

        public string CL99_SP_2_TEXT
        {
            get { return _CL99_SP_2_TEXT; }
            set { SetProperty(ref _CL99_SP_2_TEXT, value); }
        }

        public string CL99_SP_5_TEXT
        {
            get { return _CL99_SP_5_TEXT; }
            set { SetProperty(ref _CL99_SP_5_TEXT, value); }
        }

        public string CL99_SP_10_TEXT
        {
            get { return _CL99_SP_10_TEXT; }
            set { SetProperty(ref _CL99_SP_10_TEXT, value); }
        }

        public string CL99_SP_15_TEXT
        {
            get { return _CL99_SP_15_TEXT; }
            set { SetProperty(ref _CL99_SP_15_TEXT, value); }
        }

        public string CL99_SP_25_TEXT
        {
            get { return _CL99_SP_25_TEXT; }
            set { SetProperty(ref _CL99_SP_25_TEXT, value); }
        }

        public string CL99_SP_CUSTOM_TEXT
        {
            get { return _CL99_SP_CUSTOM_TEXT; }
            set { SetProperty(ref _CL99_SP_CUSTOM_TEXT, value); }
        }


        /// <summary>
        /// Column header for the custom precision, either "?%" or the formatted Precision_Custom
        /// value.
        /// </summary>
        public string SPCUSTOM_HEADER
        {
            get { return _SPCUSTOM_HEADER; }
            set { SetProperty(ref _SPCUSTOM_HEADER, value); }
        }

        /// <summary>
        /// Row header for the custom confidence level, either "?%" or the formatted
        /// ConfidenceLevel_Custom value.
        /// </summary>
        public string CLCUSTOM_HEADER
        {
            get { return _CLCUSTOM_HEADER; }
            set { SetProperty(ref _CLCUSTOM_HEADER, value); }
        }

        /// <summary>
        /// The custom row cells, each assigned only while IncludeConfidenceLevel_Custom is true.
        /// </summary>
        public string CLCUSTOM_SP_1_TEXT
        {
            get { return _CLCUSTOM_SP_1_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_1_TEXT, value); }
        }

        public string CLCUSTOM_SP_2_TEXT
        {
            get { return _CLCUSTOM_SP_2_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_2_TEXT, value); }
        }

        public string CLCUSTOM_SP_5_TEXT
        {
            get { return _CLCUSTOM_SP_5_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_5_TEXT, value); }
        }

        public string CLCUSTOM_SP_10_TEXT
        {
            get { return _CLCUSTOM_SP_10_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_10_TEXT, value); }
        }

        public string CLCUSTOM_SP_15_TEXT
        {
            get { return _CLCUSTOM_SP_15_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_15_TEXT, value); }
        }

        public string CLCUSTOM_SP_25_TEXT
        {
            get { return _CLCUSTOM_SP_25_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_25_TEXT, value); }
        }

        /// <summary>
        /// The one cell at the intersection of the custom row and the custom column. It needs both
        /// custom flags to be set before it is copied.
        /// </summary>
        public string CLCUSTOM_SP_CUSTOM_TEXT
        {
            get { return _CLCUSTOM_SP_CUSTOM_TEXT; }
            set { SetProperty(ref _CLCUSTOM_SP_CUSTOM_TEXT, value); }
        }


    }
}
