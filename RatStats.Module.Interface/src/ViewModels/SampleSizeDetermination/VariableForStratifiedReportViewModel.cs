/*
 * Prism view model behind the report page of a stratified, variable-based sample-size calculation.
 * It shows results that another step has already computed and does no statistics of its own.
 * OnNavigatedTo takes a VariableForStratified object from the "ReportData" navigation parameter
 * and keeps it in RD. It copies the overall figures, warning flags, include flags and the
 * confidence-by-precision sample-size texts into bindable properties. It then fills the stratum
 * name list and selects index 0, whose setter calls DisplaySpecificStratum to copy that stratum's
 * figures out of RD. Because both paths read RD, RD must be replaced before the index is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure.Constants.Regions;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.SampleSizeDetermination.VariableForStratifiedSupport;

namespace RatStats.Module.Interface.ViewModels.SampleSizeDetermination
{
    /// <summary>
    /// Mostly a flat set of change-notifying properties, one per cell of the report grid. Three
    /// commands leave the page or open the text output. The class works through Prism navigation
    /// callbacks rather than constructor data, so nothing is shown until OnNavigatedTo receives a
    /// report.
    /// </summary>
    public class VariableForStratifiedReportViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Used only to request navigation to other views in the primary page region. It is
        /// supplied once through the constructor.
        /// </summary>
        private readonly IRegionManager MyRegionManager;
        /// <summary>
        /// Holds the report currently shown. It starts as an empty instance so the field is not
        /// null before the first navigation arrives. OnNavigatedTo replaces it, and
        /// DisplaySpecificStratum reads from whatever instance it holds at the time.
        /// </summary>
        private VariableForStratified RD = new VariableForStratified();

        /// <summary>
        /// Mirror the report's text-output settings; the path is what the view-text command tries
        /// to open.
        /// </summary>
        private bool _TextFileOutput;
        private string _TextFileOutputPath = "";
        /// <summary>
        /// A value of -1 means no stratum is selected; DisplaySpecificStratum returns immediately
        /// for it. Any other value is a zero-based position in RD.Strata.
        /// </summary>
        private int _UserSelectedStratumIndex = -1;

        /// <summary>
        /// Warning flags and the actual total are copied as-is from the report during navigation,
        /// so the page can show notices without recomputing anything.
        /// </summary>
        private bool _SampleSizeUnderThirtyWarning;
        private bool _SampleSizeGreaterThanUniverseWarning;
        private bool _SampleSizeRoundingWarning;
        private long _ActualTotalSampleSize;

        /// <summary>
        /// StratumIDs is rebuilt from RD.Strata on each navigation, so position i in it matches
        /// RD.Strata[i]. This holds even when names repeat, because selection works by index and
        /// not by name.
        /// </summary>
        private List<Stratum> _Strata = new List<Stratum>();
        private List<string> _StratumIDs = new List<string>();
        
        /// <summary>
        /// Default to true so every confidence row is shown until a report supplies its own
        /// choices.
        /// </summary>
        private bool _IncludeConfidenceLevel_80 = true;
        private bool _IncludeConfidenceLevel_90 = true;
        private bool _IncludeConfidenceLevel_95 = true;
        private bool _IncludeConfidenceLevel_99 = true;

        /// <summary>
        /// Same default-true rule for the precision columns, including the custom one.
        /// </summary>
        private bool _IncludePrecision_1 = true;
        private bool _IncludePrecision_2 = true;
        private bool _IncludePrecision_5 = true;
        private bool _IncludePrecision_10 = true;
        private bool _IncludePrecision_15 = true;
        private bool _IncludePrecision_Custom = true;

        /// <summary>
        /// Overall inputs for all strata combined, filled from the report during navigation.
        /// </summary>
        private SampleSizeStratifedTotalSampleType _TotalSampleSizeKnown;
        private int _NumberOfStrata;
        private decimal _Total_Mean;
        private decimal _Total_StdDeviation;
        private decimal _Total_Universe;

        /// <summary>
        /// Backing values for the currently selected stratum. DisplaySpecificStratum overwrites
        /// them each time the selection is applied.
        /// </summary>
        private int _Selected_Stratum_NBR;
        private string _Selected_Stratum_Name;
        private decimal _Selected_Stratum_Mean;
        private decimal _Selected_Stratum_StdDeviation;
        private decimal _Selected_Stratum_Universe;
        private decimal _Selected_Stratum_Ratio;
        private decimal _Selected_Stratum_SampleSizeRatio;
        private string _Selected_Stratum_SampleSize;

        /// <summary>
        /// Copied from RD.TotalSampleSize when a report arrives.
        /// </summary>
        private decimal _Total_SampleSize;

        /// <summary>
        /// Per-stratum grid cells, named by confidence level and precision column. They start empty
        /// so the grid is blank until a stratum is displayed.
        /// </summary>
        private string _CL80_SP_1_TEXT = "";
        private string _CL80_SP_2_TEXT = "";
        private string _CL80_SP_5_TEXT = "";
        private string _CL80_SP_10_TEXT = "";
        private string _CL80_SP_15_TEXT = "";
        private string _CL80_SP_CUSTOM_TEXT = "";
        private string _CL90_SP_1_TEXT = "";
        private string _CL90_SP_2_TEXT = "";
        private string _CL90_SP_5_TEXT = "";
        private string _CL90_SP_10_TEXT = "";
        private string _CL90_SP_15_TEXT = "";
        private string _CL90_SP_CUSTOM_TEXT = "";
        private string _CL95_SP_1_TEXT = "";
        private string _CL95_SP_2_TEXT = "";
        private string _CL95_SP_5_TEXT = "";
        private string _CL95_SP_10_TEXT = "";
        private string _CL95_SP_15_TEXT = "";
        private string _CL95_SP_CUSTOM_TEXT = "";
        private string _CL99_SP_1_TEXT = "";
        private string _CL99_SP_2_TEXT = "";
        private string _CL99_SP_5_TEXT = "";
        private string _CL99_SP_10_TEXT = "";
        private string _CL99_SP_15_TEXT = "";
        private string _CL99_SP_CUSTOM_TEXT = "";

        /// <summary>
        /// Overall precision for each confidence level, taken from the report's Precision_Percent
        /// for that level.
        /// </summary>
        private decimal _TOTAL_CL80_SAMPLE_PRECISION;
        private decimal _TOTAL_CL90_SAMPLE_PRECISION;
        private decimal _TOTAL_CL95_SAMPLE_PRECISION;
        private decimal _TOTAL_CL99_SAMPLE_PRECISION;
        /// <summary>
        /// Overall grid cells for all strata together. They are set once per navigation and, unlike
        /// the per-stratum cells, do not change when the selected stratum changes.
        /// </summary>
        private string _TOTAL_CL80_SP_1_TEXT = "";
        private string _TOTAL_CL80_SP_2_TEXT = "";
        private string _TOTAL_CL80_SP_5_TEXT = "";
        private string _TOTAL_CL80_SP_10_TEXT = "";
        private string _TOTAL_CL80_SP_15_TEXT = "";
        private string _TOTAL_CL80_SP_CUSTOM_TEXT = "";
        private string _TOTAL_CL90_SP_1_TEXT = "";
        private string _TOTAL_CL90_SP_2_TEXT = "";
        private string _TOTAL_CL90_SP_5_TEXT = "";
        private string _TOTAL_CL90_SP_10_TEXT = "";
        private string _TOTAL_CL90_SP_15_TEXT = "";
        private string _TOTAL_CL90_SP_CUSTOM_TEXT = "";
        private string _TOTAL_CL95_SP_1_TEXT = "";
        private string _TOTAL_CL95_SP_2_TEXT = "";
        private string _TOTAL_CL95_SP_5_TEXT = "";
        private string _TOTAL_CL95_SP_10_TEXT = "";
        private string _TOTAL_CL95_SP_15_TEXT = "";
        private string _TOTAL_CL95_SP_CUSTOM_TEXT = "";
        private string _TOTAL_CL99_SP_1_TEXT = "";
        private string _TOTAL_CL99_SP_2_TEXT = "";
        private string _TOTAL_CL99_SP_5_TEXT = "";
        private string _TOTAL_CL99_SP_10_TEXT = "";
        private string _TOTAL_CL99_SP_15_TEXT = "";
        private string _TOTAL_CL99_SP_CUSTOM_TEXT = "";
        /// <summary>
        /// The custom-precision column heading shows "?%" until a report supplies its own text in
        /// OnNavigatedTo.
        /// </summary>
        private string _SPCUSTOM_HEADER = "?%";

        /// <summary>
        /// Custom-confidence header and its row of cells keep their initial values unless they are
        /// assigned through the properties below.
        /// </summary>
        private string _CLCUSTOM_HEADER = "?%";
        private string _CLCUSTOM_SP_1_TEXT = "";
        private string _CLCUSTOM_SP_2_TEXT = "";
        private string _CLCUSTOM_SP_5_TEXT = "";
        private string _CLCUSTOM_SP_10_TEXT = "";
        private string _CLCUSTOM_SP_15_TEXT = "";
        private string _CLCUSTOM_SP_25_TEXT = "";
        private string _CLCUSTOM_SP_CUSTOM_TEXT = "";

        /// <summary>
        /// Commands are created here so the view can bind to them right away. All report data
        /// arrives later, through OnNavigatedTo.
        /// </summary>
        public VariableForStratifiedReportViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;

            GoHomeCommand = new DelegateCommand<object>(OnGoHomeCommand);
            GoBackCommand = new DelegateCommand<object>(OnGoBackCommand);
            ViewTextCommand = new DelegateCommand<object>(OnViewTextCommand);
        }

        public ICommand GoHomeCommand { get; private set; }
        /// <summary>
        /// Navigates by view name only and passes no parameters, so the home page gets no report
        /// data.
        /// </summary>
        private void OnGoHomeCommand(object arg)
        {
            MyRegionManager.RequestNavigate(RegionNames.PrimaryPageRegion, "HomePageView");
        }

        public ICommand GoBackCommand { get; private set; }
        private void OnGoBackCommand(object arg)
        {
            // The SourceViewName entry tells the input view which page sent it back.
            NavigationParameters goBackParameters = new NavigationParameters();
            goBackParameters.Add("SourceViewName", "SampleSizeDetermination.VariableForStratifiedReportView");
            // Concatenation turns the parameters into text through their ToString. Prism renders
            // that as a query string appended to the view name, so the marker reaches the target
            // inside the navigation URI.
            MyRegionManager.RequestNavigate(RegionNames.PrimaryPageRegion, "SampleSizeDetermination.VariableForStratifiedView" + goBackParameters);
        }

        /// <summary>
        /// Returning true lets Prism reuse this same instance for every navigation to the view.
        /// Values from an earlier report therefore persist in every property until OnNavigatedTo
        /// overwrites them.
        /// </summary>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
            //DoNothing
        }

        /// <summary>
        /// Copies a freshly computed report into the bindable properties. Order matters here: RD is
        /// replaced first and the stratum index is set last. That way, when the index setter
        /// triggers DisplaySpecificStratum, it reads strata from the new report rather than the old
        /// one.
        /// </summary>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Navigation without report data, such as arriving from the home page, changes
            // nothing, and the previous report stays on screen.
            if (navigationContext.Parameters != null && navigationContext.Parameters["ReportData"] != null)
            {
                // The cast throws InvalidCastException if the entry holds any other type, so
                // callers must pass a VariableForStratified under this key.
                RD = (VariableForStratified)navigationContext.Parameters["ReportData"];

                IncludeConfidenceLevel_80 = RD.IncludeConfidenceLevel_80;
                IncludeConfidenceLevel_90 = RD.IncludeConfidenceLevel_90;
                IncludeConfidenceLevel_95 = RD.IncludeConfidenceLevel_95;
                IncludeConfidenceLevel_99 = RD.IncludeConfidenceLevel_99;

                IncludePrecision_1 = RD.IncludePrecision_1;
                IncludePrecision_2 = RD.IncludePrecision_2;
                IncludePrecision_5 = RD.IncludePrecision_5;
                IncludePrecision_10 = RD.IncludePrecision_10;
                IncludePrecision_15 = RD.IncludePrecision_15;
                IncludePrecision_Custom = RD.IncludePrecision_Custom;

                // These are copied from the report, so the view-text command opens whatever path
                // the calculation step recorded.
                TextFileOutputPath = RD.TextFileOutputPath;
                TextFileOutput = RD.TextFileOutput;

                // NumberOfStrata comes from the report's strata count; it is not recalculated from
                // StratumIDs.
                NumberOfStrata = RD.Strata.Count;
                Total_Mean = RD.TotalMean;
                Total_StdDeviation = RD.TotalStdDeviation;
                Total_Universe = RD.TotalUniverse;
                TotalSampleSizeKnown = RD.TotalSampleSizeKnown;
                SampleSizeRoundingWarning = RD.SampleSizeRoundingWarning;
                SampleSizeGreaterThanUniverseWarning = RD.SampleSizeGreaterThanUniverseWarning;
                SampleSizeUnderThirtyWarning = RD.SampleSizeUnderThirtyWarning;
                ActualTotalSampleSize = RD.ActualTotalSampleSize;

                // Overall 80% confidence row, one text per precision column. The same pattern
                // repeats below for 90%, 95% and 99%.
                TOTAL_CL80_SP_1_TEXT = RD.OverallConfidenceLimit_EightyPercent.Precision_OnePercent.STRSAMPLESIZETEXT;
                TOTAL_CL80_SP_2_TEXT = RD.OverallConfidenceLimit_EightyPercent.Precision_TwoPercent.STRSAMPLESIZETEXT;
                TOTAL_CL80_SP_5_TEXT = RD.OverallConfidenceLimit_EightyPercent.Precision_FivePercent.STRSAMPLESIZETEXT;
                TOTAL_CL80_SP_10_TEXT = RD.OverallConfidenceLimit_EightyPercent.Precision_TenPercent.STRSAMPLESIZETEXT;
                TOTAL_CL80_SP_15_TEXT = RD.OverallConfidenceLimit_EightyPercent.Precision_FifteenPercent.STRSAMPLESIZETEXT;
                TOTAL_CL80_SP_CUSTOM_TEXT = RD.OverallConfidenceLimit_EightyPercent.Precision_CustomPercent.STRSAMPLESIZETEXT;

                TOTAL_CL90_SP_1_TEXT = RD.OverallConfidenceLimit_NinetyPercent.Precision_OnePercent.STRSAMPLESIZETEXT;
                TOTAL_CL90_SP_2_TEXT = RD.OverallConfidenceLimit_NinetyPercent.Precision_TwoPercent.STRSAMPLESIZETEXT;
                TOTAL_CL90_SP_5_TEXT = RD.OverallConfidenceLimit_NinetyPercent.Precision_FivePercent.STRSAMPLESIZETEXT;
                TOTAL_CL90_SP_10_TEXT = RD.OverallConfidenceLimit_NinetyPercent.Precision_TenPercent.STRSAMPLESIZETEXT;
                TOTAL_CL90_SP_15_TEXT = RD.OverallConfidenceLimit_NinetyPercent.Precision_FifteenPercent.STRSAMPLESIZETEXT;
                TOTAL_CL90_SP_CUSTOM_TEXT = RD.OverallConfidenceLimit_NinetyPercent.Precision_CustomPercent.STRSAMPLESIZETEXT;

                TOTAL_CL95_SP_1_TEXT = RD.OverallConfidenceLimit_NinetyFivePercent.Precision_OnePercent.STRSAMPLESIZETEXT;
                TOTAL_CL95_SP_2_TEXT = RD.OverallConfidenceLimit_NinetyFivePercent.Precision_TwoPercent.STRSAMPLESIZETEXT;
                TOTAL_CL95_SP_5_TEXT = RD.OverallConfidenceLimit_NinetyFivePercent.Precision_FivePercent.STRSAMPLESIZETEXT;
                TOTAL_CL95_SP_10_TEXT = RD.OverallConfidenceLimit_NinetyFivePercent.Precision_TenPercent.STRSAMPLESIZETEXT;
                TOTAL_CL95_SP_15_TEXT = RD.OverallConfidenceLimit_NinetyFivePercent.Precision_FifteenPercent.STRSAMPLESIZETEXT;
                TOTAL_CL95_SP_CUSTOM_TEXT = RD.OverallConfidenceLimit_NinetyFivePercent.Precision_CustomPercent.STRSAMPLESIZETEXT;

                TOTAL_CL99_SP_1_TEXT = RD.OverallConfidenceLimit_NinetyNinePercent.Precision_OnePercent.STRSAMPLESIZETEXT;
                TOTAL_CL99_SP_2_TEXT = RD.OverallConfidenceLimit_NinetyNinePercent.Precision_TwoPercent.STRSAMPLESIZETEXT;
                TOTAL_CL99_SP_5_TEXT = RD.OverallConfidenceLimit_NinetyNinePercent.Precision_FivePercent.STRSAMPLESIZETEXT;
                TOTAL_CL99_SP_10_TEXT = RD.OverallConfidenceLimit_NinetyNinePercent.Precision_TenPercent.STRSAMPLESIZETEXT;
                TOTAL_CL99_SP_15_TEXT = RD.OverallConfidenceLimit_NinetyNinePercent.Precision_FifteenPercent.STRSAMPLESIZETEXT;
                TOTAL_CL99_SP_CUSTOM_TEXT = RD.OverallConfidenceLimit_NinetyNinePercent.Precision_CustomPercent.STRSAMPLESIZETEXT;

                // Heading for the custom precision column. It replaces the "?%" default.
                SPCUSTOM_HEADER = RD.Precision_Custom_Text;

                // Precision percent for each confidence level of the overall result.
                TOTAL_CL80_SAMPLE_PRECISION = RD.OverallConfidenceLimit_EightyPercent.Precision_Percent;
                TOTAL_CL90_SAMPLE_PRECISION = RD.OverallConfidenceLimit_NinetyPercent.Precision_Percent;
                TOTAL_CL95_SAMPLE_PRECISION = RD.OverallConfidenceLimit_NinetyFivePercent.Precision_Percent;
                TOTAL_CL99_SAMPLE_PRECISION = RD.OverallConfidenceLimit_NinetyNinePercent.Precision_Percent;

                Total_SampleSize = RD.TotalSampleSize;

                //clear and then fill StratumIDs
                var StrataNames = new List<string>();
                // Names are added in RD.Strata order, so the combo box index equals the index
                // DisplaySpecificStratum later uses into RD.Strata.
                foreach (Stratum S in RD.Strata)
                {
                    StrataNames.Add(S.Name);
                }
                // A new list replaces the old one instead of being changed in place. SetProperty
                // compares references, so this raises one change notification and the view rebinds
                // once. For example, two strata named "A" and "B" give a new two-item list and a
                // single refresh.
                StratumIDs = StrataNames; //don't alert UI until we're done with the collection

                // With no strata nothing is selected, the index keeps its earlier value, and the
                // per-stratum properties keep whatever they last showed.
                if (_StratumIDs.Count > 0)
                {
                    //force it to load the first element.
                    UserSelectedStratumIndex = 0;
                }
            }
        }

        /// <summary>
        /// Strata is a separate list from RD.Strata; DisplaySpecificStratum reads RD directly, not
        /// this property.
        /// </summary>
        public List<Stratum> Strata { get { return _Strata; } set { SetProperty(ref _Strata, value); } }
        public List<string> StratumIDs { get { return _StratumIDs; } set { SetProperty(ref _StratumIDs, value); } }

        #region "UI Bindings"
        public ICommand ViewTextCommand { get; private set; }
        private void OnViewTextCommand(object arg)
        {
            // File.Exists returns false for a null, empty or missing path, so the command quietly
            // does nothing when no text file was written or the file has since gone.
            if (File.Exists(TextFileOutputPath))
            {
                Process.Start(TextFileOutputPath);
            }
        }

        public bool TextFileOutput { get { return _TextFileOutput; } set { SetProperty(ref _TextFileOutput, value); } }
        public string TextFileOutputPath { get { return _TextFileOutputPath; } set { SetProperty(ref _TextFileOutputPath, value); } }

        /// <summary>
        /// Bound to the stratum selector. Every assignment re-applies the selection, whether or not
        /// the value changed.
        /// </summary>
        public int UserSelectedStratumIndex
        {
            get
            {
                return _UserSelectedStratumIndex;
            }
            set
            {
                //DisplaySpecificStratum() is supposed to happen conditional on the value being different.
                //to kick this off for the INITIAL combobox selecting, we have to let it run on index 0 /even if it doesn't change
                SetProperty(ref _UserSelectedStratumIndex, value);
                // This runs after SetProperty because DisplaySpecificStratum reads the backing
                // field, not the incoming value. Setting 0 again on a later navigation, when the
                // index was already 0, raises no change notification, but it still refreshes the
                // stratum from the new RD.
                DisplaySpecificStratum();
            }
        }

        /// <summary>
        /// Bound directly to warning indicators on the report page. They change only when a new
        /// report arrives.
        /// </summary>
        public bool SampleSizeUnderThirtyWarning { get { return _SampleSizeUnderThirtyWarning; } set { SetProperty(ref _SampleSizeUnderThirtyWarning, value); } }
        public bool SampleSizeGreaterThanUniverseWarning { get { return _SampleSizeGreaterThanUniverseWarning; } set { SetProperty(ref _SampleSizeGreaterThanUniverseWarning, value); } }
        public bool SampleSizeRoundingWarning { get { return _SampleSizeRoundingWarning; } set { SetProperty(ref _SampleSizeRoundingWarning, value); } }
        public long ActualTotalSampleSize { get { return _ActualTotalSampleSize; } set { SetProperty(ref _ActualTotalSampleSize, value); } }

        //INDIVIDUAL STRATUM ITEMS
        public void DisplaySpecificStratum()
        {
            if (_UserSelectedStratumIndex == -1) { return; }
            // The -1 sentinel has already been handled above, so this catches only other negative
            // values and positions past the end of RD.Strata.
            if (_UserSelectedStratumIndex < 0 || _UserSelectedStratumIndex >= RD.Strata.Count)
            {
                throw new Exception("Statum Index out of range");
            }
            // Stratum numbers shown to users start at 1; index 0 is shown as stratum 1.
            Selected_Stratum_NBR = _UserSelectedStratumIndex + 1;
            Selected_Stratum_Name = RD.Strata[_UserSelectedStratumIndex].Name;
            Selected_Stratum_Mean = RD.Strata[_UserSelectedStratumIndex].EstimatedMean;
            Selected_Stratum_StdDeviation = RD.Strata[_UserSelectedStratumIndex].EstimatedStandardDeviation;
            Selected_Stratum_Universe = RD.Strata[_UserSelectedStratumIndex].EstimatedUniverseSize;
            // The two ratio values are copied separately; nothing here computes either one from
            // the mean, deviation or universe size.
            Selected_Stratum_SampleSizeRatio = RD.Strata[_UserSelectedStratumIndex].SampleSizeRatio;
            Selected_Stratum_Ratio = RD.Strata[_UserSelectedStratumIndex].STRRATIO;
            Selected_Stratum_SampleSize = RD.Strata[_UserSelectedStratumIndex].SampleSize_Text;

            // The grid of the selected stratum follows, in the same order as the overall grid in
            // OnNavigatedTo: rows 80, 90, 95, 99 and columns 1, 2, 5, 10, 15 and custom.
            CL80_SP_1_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_EightyPercent.Precision_OnePercent.STRSAMPLESIZETEXT;
            CL80_SP_2_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_EightyPercent.Precision_TwoPercent.STRSAMPLESIZETEXT;
            CL80_SP_5_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_EightyPercent.Precision_FivePercent.STRSAMPLESIZETEXT;
            CL80_SP_10_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_EightyPercent.Precision_TenPercent.STRSAMPLESIZETEXT;
            CL80_SP_15_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_EightyPercent.Precision_FifteenPercent.STRSAMPLESIZETEXT;
            CL80_SP_CUSTOM_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_EightyPercent.Precision_CustomPercent.STRSAMPLESIZETEXT;

            CL90_SP_1_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyPercent.Precision_OnePercent.STRSAMPLESIZETEXT;
            CL90_SP_2_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyPercent.Precision_TwoPercent.STRSAMPLESIZETEXT;
            CL90_SP_5_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyPercent.Precision_FivePercent.STRSAMPLESIZETEXT;
            CL90_SP_10_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyPercent.Precision_TenPercent.STRSAMPLESIZETEXT;
            CL90_SP_15_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyPercent.Precision_FifteenPercent.STRSAMPLESIZETEXT;
            CL90_SP_CUSTOM_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyPercent.Precision_CustomPercent.STRSAMPLESIZETEXT;

            CL95_SP_1_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyFivePercent.Precision_OnePercent.STRSAMPLESIZETEXT;
            CL95_SP_2_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyFivePercent.Precision_TwoPercent.STRSAMPLESIZETEXT;
            CL95_SP_5_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyFivePercent.Precision_FivePercent.STRSAMPLESIZETEXT;
            CL95_SP_10_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyFivePercent.Precision_TenPercent.STRSAMPLESIZETEXT;
            CL95_SP_15_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyFivePercent.Precision_FifteenPercent.STRSAMPLESIZETEXT;
            CL95_SP_CUSTOM_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyFivePercent.Precision_CustomPercent.STRSAMPLESIZETEXT;

            CL99_SP_1_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyNinePercent.Precision_OnePercent.STRSAMPLESIZETEXT;
            CL99_SP_2_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyNinePercent.Precision_TwoPercent.STRSAMPLESIZETEXT;
            CL99_SP_5_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyNinePercent.Precision_FivePercent.STRSAMPLESIZETEXT;
            CL99_SP_10_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyNinePercent.Precision_TenPercent.STRSAMPLESIZETEXT;
            CL99_SP_15_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyNinePercent.Precision_FifteenPercent.STRSAMPLESIZETEXT;
            CL99_SP_CUSTOM_TEXT = RD.Strata[_UserSelectedStratumIndex].ConfidenceLimit_NinetyNinePercent.Precision_CustomPercent.STRSAMPLESIZETEXT;

        }

        /// <summary>
        /// Whether each confidence row is shown. Set from the report, so the page mirrors what the
        /// user chose on the input view.
        /// </summary>
        public bool IncludeConfidenceLevel_80 { get { return _IncludeConfidenceLevel_80; } set { SetProperty(ref _IncludeConfidenceLevel_80, value); } }
        public bool IncludeConfidenceLevel_90 { get { return _IncludeConfidenceLevel_90; } set { SetProperty(ref _IncludeConfidenceLevel_90, value); } }
        public bool IncludeConfidenceLevel_95 { get { return _IncludeConfidenceLevel_95; } set { SetProperty(ref _IncludeConfidenceLevel_95, value); } }
        public bool IncludeConfidenceLevel_99 { get { return _IncludeConfidenceLevel_99; } set { SetProperty(ref _IncludeConfidenceLevel_99, value); } }

        /// <summary>
        /// Whether each precision column is shown, including the custom column headed by
        /// SPCUSTOM_HEADER.
        /// </summary>
        public bool IncludePrecision_1 { get { return _IncludePrecision_1; } set { SetProperty(ref _IncludePrecision_1, value); } }
        public bool IncludePrecision_2 { get { return _IncludePrecision_2; } set { SetProperty(ref _IncludePrecision_2, value); } }
        public bool IncludePrecision_5 { get { return _IncludePrecision_5; } set { SetProperty(ref _IncludePrecision_5, value); } }
        public bool IncludePrecision_10 { get { return _IncludePrecision_10; } set { SetProperty(ref _IncludePrecision_10, value); } }
        public bool IncludePrecision_15 { get { return _IncludePrecision_15; } set { SetProperty(ref _IncludePrecision_15, value); } }
        public bool IncludePrecision_Custom { get { return _IncludePrecision_Custom; } set { SetProperty(ref _IncludePrecision_Custom, value); } }

        #region OVERALL

        /// <summary>
        /// Overall summary values. They are set only in OnNavigatedTo and stay the same while the
        /// user switches strata.
        /// </summary>
        public SampleSizeStratifedTotalSampleType TotalSampleSizeKnown { get { return _TotalSampleSizeKnown; } set { SetProperty(ref _TotalSampleSizeKnown, value); } }
        public int NumberOfStrata { get { return _NumberOfStrata; } set { SetProperty(ref _NumberOfStrata, value); } }
        public decimal Total_Mean { get { return _Total_Mean; } set { SetProperty(ref _Total_Mean, value); } }
        public decimal Total_StdDeviation { get { return _Total_StdDeviation; } set { SetProperty(ref _Total_StdDeviation, value); } }
        public decimal Total_Universe { get { return _Total_Universe; } set { SetProperty(ref _Total_Universe, value); } }

        //INDIVIDUAL STRATUM
        public int Selected_Stratum_NBR { get { return _Selected_Stratum_NBR; } set { SetProperty(ref _Selected_Stratum_NBR, value); } }
        /// <summary>
        /// Selected-stratum values, rewritten as a group by DisplaySpecificStratum whenever the
        /// selection is applied.
        /// </summary>
        public string Selected_Stratum_Name { get { return _Selected_Stratum_Name; } set { SetProperty(ref _Selected_Stratum_Name, value); } }
        public decimal Selected_Stratum_Mean { get { return _Selected_Stratum_Mean; } set { SetProperty(ref _Selected_Stratum_Mean, value); } }
        public decimal Selected_Stratum_StdDeviation { get { return _Selected_Stratum_StdDeviation; } set { SetProperty(ref _Selected_Stratum_StdDeviation, value); } }
        public decimal Selected_Stratum_Universe { get { return _Selected_Stratum_Universe; } set { SetProperty(ref _Selected_Stratum_Universe, value); } }
        public decimal Selected_Stratum_Ratio { get { return _Selected_Stratum_Ratio; } set { SetProperty(ref _Selected_Stratum_Ratio, value); } }
        public decimal Selected_Stratum_SampleSizeRatio { get { return _Selected_Stratum_SampleSizeRatio; } set { SetProperty(ref _Selected_Stratum_SampleSizeRatio, value); } }
        public string Selected_Stratum_SampleSize { get { return _Selected_Stratum_SampleSize; } set { SetProperty(ref _Selected_Stratum_SampleSize, value); } }

        /// <summary>
        /// Report-wide total, independent of the selected stratum.
        /// </summary>
        public decimal Total_SampleSize { get { return _Total_SampleSize; } set { SetProperty(ref _Total_SampleSize, value); } }

        /// <summary>
        /// Per-stratum 80% confidence row. These and the rows below change each time a different
        /// stratum is selected.
        /// </summary>
        public string CL80_SP_1_TEXT { get { return _CL80_SP_1_TEXT; } set { SetProperty(ref _CL80_SP_1_TEXT, value); } }
        public string CL80_SP_2_TEXT { get { return _CL80_SP_2_TEXT; } set { SetProperty(ref _CL80_SP_2_TEXT, value); } }
        public string CL80_SP_5_TEXT { get { return _CL80_SP_5_TEXT; } set { SetProperty(ref _CL80_SP_5_TEXT, value); } }
        public string CL80_SP_10_TEXT { get { return _CL80_SP_10_TEXT; } set { SetProperty(ref _CL80_SP_10_TEXT, value); } }
        public string CL80_SP_15_TEXT { get { return _CL80_SP_15_TEXT; } set { SetProperty(ref _CL80_SP_15_TEXT, value); } }
        public string CL80_SP_CUSTOM_TEXT { get { return _CL80_SP_CUSTOM_TEXT; } set { SetProperty(ref _CL80_SP_CUSTOM_TEXT, value); } }

        public string CL90_SP_1_TEXT { get { return _CL90_SP_1_TEXT; } set { SetProperty(ref _CL90_SP_1_TEXT, value); } }
        public string CL90_SP_2_TEXT { get { return _CL90_SP_2_TEXT; } set { SetProperty(ref _CL90_SP_2_TEXT, value); } }
        public string CL90_SP_5_TEXT { get { return _CL90_SP_5_TEXT; } set { SetProperty(ref _CL90_SP_5_TEXT, value); } }
        public string CL90_SP_10_TEXT { get { return _CL90_SP_10_TEXT; } set { SetProperty(ref _CL90_SP_10_TEXT, value); } }
        public string CL90_SP_15_TEXT { get { return _CL90_SP_15_TEXT; } set { SetProperty(ref _CL90_SP_15_TEXT, value); } }
        public string CL90_SP_CUSTOM_TEXT { get { return _CL90_SP_CUSTOM_TEXT; } set { SetProperty(ref _CL90_SP_CUSTOM_TEXT, value); } }

        public string CL95_SP_1_TEXT { get { return _CL95_SP_1_TEXT; } set { SetProperty(ref _CL95_SP_1_TEXT, value); } }
        public string CL95_SP_2_TEXT { get { return _CL95_SP_2_TEXT; } set { SetProperty(ref _CL95_SP_2_TEXT, value); } }
        public string CL95_SP_5_TEXT { get { return _CL95_SP_5_TEXT; } set { SetProperty(ref _CL95_SP_5_TEXT, value); } }
        public string CL95_SP_10_TEXT { get { return _CL95_SP_10_TEXT; } set { SetProperty(ref _CL95_SP_10_TEXT, value); } }
        public string CL95_SP_15_TEXT { get { return _CL95_SP_15_TEXT; } set { SetProperty(ref _CL95_SP_15_TEXT, value); } }
        public string CL95_SP_CUSTOM_TEXT { get { return _CL95_SP_CUSTOM_TEXT; } set { SetProperty(ref _CL95_SP_CUSTOM_TEXT, value); } }

        public string CL99_SP_1_TEXT { get { return _CL99_SP_1_TEXT; } set { SetProperty(ref _CL99_SP_1_TEXT, value); } }
        public string CL99_SP_2_TEXT { get { return _CL99_SP_2_TEXT; } set { SetProperty(ref _CL99_SP_2_TEXT, value); } }
        public string CL99_SP_5_TEXT { get { return _CL99_SP_5_TEXT; } set { SetProperty(ref _CL99_SP_5_TEXT, value); } }
        public string CL99_SP_10_TEXT { get { return _CL99_SP_10_TEXT; } set { SetProperty(ref _CL99_SP_10_TEXT, value); } }
        public string CL99_SP_15_TEXT { get { return _CL99_SP_15_TEXT; } set { SetProperty(ref _CL99_SP_15_TEXT, value); } }
        public string CL99_SP_CUSTOM_TEXT { get { return _CL99_SP_CUSTOM_TEXT; } set { SetProperty(ref _CL99_SP_CUSTOM_TEXT, value); } }

        /// <summary>
        /// Overall 80% block: the precision figure plus one text per precision column. The 90%, 95%
        /// and 99% blocks below follow the same shape.
        /// </summary>
        public decimal TOTAL_CL80_SAMPLE_PRECISION { get { return _TOTAL_CL80_SAMPLE_PRECISION; } set { SetProperty(ref _TOTAL_CL80_SAMPLE_PRECISION, value); } }

        public string TOTAL_CL80_SP_1_TEXT { get { return _TOTAL_CL80_SP_1_TEXT; } set { SetProperty(ref _TOTAL_CL80_SP_1_TEXT, value); } }
        public string TOTAL_CL80_SP_2_TEXT { get { return _TOTAL_CL80_SP_2_TEXT; } set { SetProperty(ref _TOTAL_CL80_SP_2_TEXT, value); } }
        public string TOTAL_CL80_SP_5_TEXT { get { return _TOTAL_CL80_SP_5_TEXT; } set { SetProperty(ref _TOTAL_CL80_SP_5_TEXT, value); } }
        public string TOTAL_CL80_SP_10_TEXT { get { return _TOTAL_CL80_SP_10_TEXT; } set { SetProperty(ref _TOTAL_CL80_SP_10_TEXT, value); } }
        public string TOTAL_CL80_SP_15_TEXT { get { return _TOTAL_CL80_SP_15_TEXT; } set { SetProperty(ref _TOTAL_CL80_SP_15_TEXT, value); } }
        public string TOTAL_CL80_SP_CUSTOM_TEXT { get { return _TOTAL_CL80_SP_CUSTOM_TEXT; } set { SetProperty(ref _TOTAL_CL80_SP_CUSTOM_TEXT, value); } }

        public decimal TOTAL_CL90_SAMPLE_PRECISION { get { return _TOTAL_CL90_SAMPLE_PRECISION; } set { SetProperty(ref _TOTAL_CL90_SAMPLE_PRECISION, value); } }
        public string TOTAL_CL90_SP_1_TEXT { get { return _TOTAL_CL90_SP_1_TEXT; } set { SetProperty(ref _TOTAL_CL90_SP_1_TEXT, value); } }
        public string TOTAL_CL90_SP_2_TEXT { get { return _TOTAL_CL90_SP_2_TEXT; } set { SetProperty(ref _TOTAL_CL90_SP_2_TEXT, value); } }
        public string TOTAL_CL90_SP_5_TEXT { get { return _TOTAL_CL90_SP_5_TEXT; } set { SetProperty(ref _TOTAL_CL90_SP_5_TEXT, value); } }
        public string TOTAL_CL90_SP_10_TEXT { get { return _TOTAL_CL90_SP_10_TEXT; } set { SetProperty(ref _TOTAL_CL90_SP_10_TEXT, value); } }
        public string TOTAL_CL90_SP_15_TEXT { get { return _TOTAL_CL90_SP_15_TEXT; } set { SetProperty(ref _TOTAL_CL90_SP_15_TEXT, value); } }
        public string TOTAL_CL90_SP_CUSTOM_TEXT { get { return _TOTAL_CL90_SP_CUSTOM_TEXT; } set { SetProperty(ref _TOTAL_CL90_SP_CUSTOM_TEXT, value); } }

        public decimal TOTAL_CL95_SAMPLE_PRECISION { get { return _TOTAL_CL95_SAMPLE_PRECISION; } set { SetProperty(ref _TOTAL_CL95_SAMPLE_PRECISION, value); } }
        public string TOTAL_CL95_SP_1_TEXT { get { return _TOTAL_CL95_SP_1_TEXT; } set { SetProperty(ref _TOTAL_CL95_SP_1_TEXT, value); } }
        public string TOTAL_CL95_SP_2_TEXT { get { return _TOTAL_CL95_SP_2_TEXT; } set { SetProperty(ref _TOTAL_CL95_SP_2_TEXT, value); } }
        public string TOTAL_CL95_SP_5_TEXT { get { return _TOTAL_CL95_SP_5_TEXT; } set { SetProperty(ref _TOTAL_CL95_SP_5_TEXT, value); } }
        public string TOTAL_CL95_SP_10_TEXT { get { return _TOTAL_CL95_SP_10_TEXT; } set { SetProperty(ref _TOTAL_CL95_SP_10_TEXT, value); } }
        public string TOTAL_CL95_SP_15_TEXT { get { return _TOTAL_CL95_SP_15_TEXT; } set { SetProperty(ref _TOTAL_CL95_SP_15_TEXT, value); } }
        public string TOTAL_CL95_SP_CUSTOM_TEXT { get { return _TOTAL_CL95_SP_CUSTOM_TEXT; } set { SetProperty(ref _TOTAL_CL95_SP_CUSTOM_TEXT, value); } }

        public decimal TOTAL_CL99_SAMPLE_PRECISION { get { return _TOTAL_CL99_SAMPLE_PRECISION; } set { SetProperty(ref _TOTAL_CL99_SAMPLE_PRECISION, value); } }
        public string TOTAL_CL99_SP_1_TEXT { get { return _TOTAL_CL99_SP_1_TEXT; } set { SetProperty(ref _TOTAL_CL99_SP_1_TEXT, value); } }
        public string TOTAL_CL99_SP_2_TEXT { get { return _TOTAL_CL99_SP_2_TEXT; } set { SetProperty(ref _TOTAL_CL99_SP_2_TEXT, value); } }
        public string TOTAL_CL99_SP_5_TEXT { get { return _TOTAL_CL99_SP_5_TEXT; } set { SetProperty(ref _TOTAL_CL99_SP_5_TEXT, value); } }
        public string TOTAL_CL99_SP_10_TEXT { get { return _TOTAL_CL99_SP_10_TEXT; } set { SetProperty(ref _TOTAL_CL99_SP_10_TEXT, value); } }
        public string TOTAL_CL99_SP_15_TEXT { get { return _TOTAL_CL99_SP_15_TEXT; } set { SetProperty(ref _TOTAL_CL99_SP_15_TEXT, value); } }
        public string TOTAL_CL99_SP_CUSTOM_TEXT { get { return _TOTAL_CL99_SP_CUSTOM_TEXT; } set { SetProperty(ref _TOTAL_CL99_SP_CUSTOM_TEXT, value); } }

        /// <summary>
        /// Heading text for the custom precision column, shared by the per-stratum grid and the
        /// overall grid.
        /// </summary>
        public string SPCUSTOM_HEADER { get { return _SPCUSTOM_HEADER; } set { SetProperty(ref _SPCUSTOM_HEADER, value); } }

        /// <summary>
        /// Custom-confidence header and its row of cells. Each shows the initial value of its
        /// backing field, "?%" or an empty string, until something assigns it.
        /// </summary>
        public string CLCUSTOM_HEADER { get { return _CLCUSTOM_HEADER; } set { SetProperty(ref _CLCUSTOM_HEADER, value); } }
        public string CLCUSTOM_SP_1_TEXT { get { return _CLCUSTOM_SP_1_TEXT; } set { SetProperty(ref _CLCUSTOM_SP_1_TEXT, value); } }
        public string CLCUSTOM_SP_2_TEXT { get { return _CLCUSTOM_SP_2_TEXT; } set { SetProperty(ref _CLCUSTOM_SP_2_TEXT, value); } }
        public string CLCUSTOM_SP_5_TEXT { get { return _CLCUSTOM_SP_5_TEXT; } set { SetProperty(ref _CLCUSTOM_SP_5_TEXT, value); } }
        public string CLCUSTOM_SP_10_TEXT { get { return _CLCUSTOM_SP_10_TEXT; } set { SetProperty(ref _CLCUSTOM_SP_10_TEXT, value); } }
        public string CLCUSTOM_SP_15_TEXT { get { return _CLCUSTOM_SP_15_TEXT; } set { SetProperty(ref _CLCUSTOM_SP_15_TEXT, value); } }
        public string CLCUSTOM_SP_25_TEXT { get { return _CLCUSTOM_SP_25_TEXT; } set { SetProperty(ref _CLCUSTOM_SP_25_TEXT, value); } }
        public string CLCUSTOM_SP_CUSTOM_TEXT { get { return _CLCUSTOM_SP_CUSTOM_TEXT; } set { SetProperty(ref _CLCUSTOM_SP_CUSTOM_TEXT, value); } }
        #endregion

        #endregion
    }
}
