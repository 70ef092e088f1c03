/*
 * Shows a finished attribute sample size report. When the view is navigated to, it copies the
 * inputs, the per-confidence-level sample sizes and their text forms out of an AttributeSampleSize
 * object passed as the "ReportData" navigation parameter into bindable properties. Commands return
 * to the home view, go back to the input view tagged with this view as the source, or open the
 * generated text file. Nothing is calculated here. Until OnNavigatedTo receives report data, every
 * property holds only its field default.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure.SampleSizeDetermination.AttributeSampleSizeSupport;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;

namespace RatStats.Module.Interface.ViewModels.SampleSizeDetermination
{
    public class AttributeSampleSizeReportViewModel : BindableBase, INavigationAware
    {
        #region private members

        /// <summary>
        /// Used for all three navigations. The region and view names passed to it must match names
        /// registered elsewhere, or navigation finds no target.
        /// </summary>
        private readonly IRegionManager MyRegionManager;
        /// <summary>
        /// Starts as a fresh instance and is replaced by the navigation parameter in OnNavigatedTo,
        /// which is the only place it is read.
        /// </summary>
        AttributeSampleSize RD = new AttributeSampleSize();

        private bool _TextFileOutput;
        private string _TextFileOutputPath = "";
        private bool _ShowNoteWarning;
        private long _UniverseSize;
        private decimal _AnticipatedRateOfOccurrence;
        private decimal _DesiredPrecisionRange;

        /// <summary>
        /// All five include flags default to true, so before any report data arrives every
        /// confidence-level column counts as included.
        /// </summary>
        private bool _IncludeConfidenceLevel_80 = true;
        private bool _IncludeConfidenceLevel_90 = true;
        private bool _IncludeConfidenceLevel_95 = true;
        private bool _IncludeConfidenceLevel_99 = true;
        private bool _IncludeConfidenceLevel_Custom = true;
        /// <summary>
        /// A placeholder header that stays until a report with the custom level included is
        /// received.
        /// </summary>
        private string _CLCUSTOM_HEADER = "?%";
        /// <summary>
        /// Numeric sample size for each confidence level, paired with a text form below. Both are
        /// copied as given; the text is never derived from the number here.
        /// </summary>
        private long _SampleSize_CL80;
        private long _SampleSize_CL90;
        private long _SampleSize_CL95;
        private long _SampleSize_CL99;
        private long _SampleSize_CLCUSTOM;
        private string _SampleSize_CL80_TEXT;
        private string _SampleSize_CL90_TEXT;
        private string _SampleSize_CL95_TEXT;
        private string _SampleSize_CL99_TEXT;
        private string _SampleSize_CLCUSTOM_TEXT;

        #endregion

        #region constructor

        public AttributeSampleSizeReportViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;
            // The command argument is accepted but ignored by all three handlers.
            GoHomeCommand = new DelegateCommand<object>(OnGoHomeCommand);
            GoBackCommand = new DelegateCommand<object>(OnGoBackCommand);
            ViewTextCommand = new DelegateCommand<object>(OnViewTextCommand);

        }
        #endregion

        #region commands

        public ICommand GoHomeCommand { get; private set; }

        private void OnGoHomeCommand(object arg)
        {
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }

        public ICommand GoBackCommand { get; private set; }

        private void OnGoBackCommand(object arg)
        {
            // The parameter names this view as the source, so the input view can tell it is being
            // reached from the report.
            NavigationParameters NAV_PARAMETERS = new NavigationParameters();
            NAV_PARAMETERS.Add("SourceViewName", @"SampleSizeDetermination.AttributeSampleSizeReportView");
            // The parameters' string form is appended to the view name, so they travel as a query
            // string on the target instead of as a separate argument.
            MyRegionManager.RequestNavigate("PrimaryPageRegion", @"SampleSizeDetermination.AttributeSampleSizeView" + NAV_PARAMETERS);
        }

        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse an existing instance for this view. Each new report
            // then overwrites the previous values instead of starting from a new instance.
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // If the parameters are missing or lack "ReportData", nothing changes and the
            // properties keep earlier values. A value of another type makes the cast throw
            // InvalidCastException.
            if (navigationContext.Parameters != null)
                if (navigationContext.Parameters["ReportData"] != null)
                {

                    RD = (AttributeSampleSize)navigationContext.Parameters["ReportData"];

                    // Each assignment goes through a property setter, so bound controls are
                    // notified one value at a time as the copy proceeds.
                    TextFileOutputPath = RD.TextFileOutputPath;
                    TextFileOutput = RD.TextFileOutput;
                    ShowNoteWarning = RD.ShowNoteWarning;

                    AnticipatedRateOfOccurrence = RD.AnticipatedRateOfOccurrence;
                    UniverseSize = RD.UniverseSize;
                    DesiredPrecisionRange = RD.DesiredPrecisionRange;

                    IncludeConfidenceLevel_80 = RD.IncludeConfidenceLevel_80;
                    SampleSize_CL80 = RD.SampleSize_CL80;
                    SampleSize_CL80_TEXT = RD.SampleSize_CL80_TEXT;

                    IncludeConfidenceLevel_90 = RD.IncludeConfidenceLevel_90;
                    SampleSize_CL90 = RD.SampleSize_CL90;
                    SampleSize_CL90_TEXT = RD.SampleSize_CL90_TEXT;

                    IncludeConfidenceLevel_95 = RD.IncludeConfidenceLevel_95;
                    SampleSize_CL95 = RD.SampleSize_CL95;
                    SampleSize_CL95_TEXT = RD.SampleSize_CL95_TEXT;

                    IncludeConfidenceLevel_99 = RD.IncludeConfidenceLevel_99;
                    SampleSize_CL99 = RD.SampleSize_CL99;
                    SampleSize_CL99_TEXT = RD.SampleSize_CL99_TEXT;

                    IncludeConfidenceLevel_Custom = RD.IncludeConfidenceLevel_Custom;
                    SampleSize_CLCUSTOM = RD.SampleSize_CLCUSTOM;
                    SampleSize_CLCUSTOM_TEXT = RD.SampleSize_CLCUSTOM_TEXT;
                    // The header is rewritten only when the custom level is included. Otherwise it
                    // keeps "?%" on a first visit, or the last custom header on reuse. For
                    // example, a custom level of 85.4 formats with "{0:n0}%" to "85%".
                    if (IncludeConfidenceLevel_Custom)
                    {
                        CLCUSTOM_HEADER = string.Format("{0:n0}%", RD.ConfidenceLevel_Custom);
                    }
                }
        }

        public ICommand ViewTextCommand { get; private set; }

        private void OnViewTextCommand(object arg)
        {
            // A missing file, or the default empty path, is skipped silently. Process.Start given
            // a document path relies on the shell to open it with its associated program.
            if (File.Exists(TextFileOutputPath))
            {
                Process.Start(TextFileOutputPath);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Every property below uses SetProperty, which stores the value and raises PropertyChanged
        /// only when it differs from the current one.
        /// </summary>
        public bool TextFileOutput
        {
            get { return _TextFileOutput; }
            set { SetProperty(ref _TextFileOutput, value); }
        }

        /// <summary>
        /// Defaults to an empty string, so File.Exists returns false until a report supplies a
        /// path.
        /// </summary>
        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            set { SetProperty(ref _TextFileOutputPath, value); }
        }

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
        /// <summary>
        /// Universe size, anticipated rate and precision range are shown as received from the
        /// report; no range checks are applied here.
        /// </summary>
        public long UniverseSize
        {
            get { return _UniverseSize; }
            set { SetProperty(ref _UniverseSize, value); }
        }
        public decimal AnticipatedRateOfOccurrence
        {
            get { return _AnticipatedRateOfOccurrence; }
            set { SetProperty(ref _AnticipatedRateOfOccurrence, value); }
        }
        public decimal DesiredPrecisionRange
        {
            get { return _DesiredPrecisionRange; }
            set { SetProperty(ref _DesiredPrecisionRange, value); }
        }
        public long SampleSize_CL80
        {
            get { return _SampleSize_CL80; }
            set { SetProperty(ref _SampleSize_CL80, value); }
        }
        public long SampleSize_CL90
        {
            get { return _SampleSize_CL90; }
            set { SetProperty(ref _SampleSize_CL90, value); }
        }
        public long SampleSize_CL95
        {
            get { return _SampleSize_CL95; }
            set { SetProperty(ref _SampleSize_CL95, value); }
        }
        public long SampleSize_CL99
        {
            get { return _SampleSize_CL99; }
            set { SetProperty(ref _SampleSize_CL99, value); }
        }
        public long SampleSize_CLCUSTOM
        {
            get { return _SampleSize_CLCUSTOM; }
            set { SetProperty(ref _SampleSize_CLCUSTOM, value); }
        }
        /// <summary>
        /// The display text for each level is bound separately from the numeric value, so the two
        /// can differ if the report sets them differently.
        /// </summary>
        public string SampleSize_CL80_TEXT
        {
            get { return _SampleSize_CL80_TEXT; }
            set { SetProperty(ref _SampleSize_CL80_TEXT, value); }
        }
        public string SampleSize_CL90_TEXT
        {
            get { return _SampleSize_CL90_TEXT; }
            set { SetProperty(ref _SampleSize_CL90_TEXT, value); }
        }
        public string SampleSize_CL95_TEXT
        {
            get { return _SampleSize_CL95_TEXT; }
            set { SetProperty(ref _SampleSize_CL95_TEXT, value); }
        }
        public string SampleSize_CL99_TEXT
        {
            get { return _SampleSize_CL99_TEXT; }
            set { SetProperty(ref _SampleSize_CL99_TEXT, value); }
        }
        public string SampleSize_CLCUSTOM_TEXT
        {
            get { return _SampleSize_CLCUSTOM_TEXT; }
            set { SetProperty(ref _SampleSize_CLCUSTOM_TEXT, value); }
        }
        /// <summary>
        /// Column header for the custom confidence level: either "?%" or the formatted level set in
        /// OnNavigatedTo.
        /// </summary>
        public string CLCUSTOM_HEADER
        {
            get { return _CLCUSTOM_HEADER; }
            set { SetProperty(ref _CLCUSTOM_HEADER, value); }
        }
        #endregion
    }
}
