/*
 * Shows the results of a stratified multistage variable appraisal that arrive through Prism
 * navigation. When the view is navigated to with a "ReportData" parameter, OnNavigatedTo copies
 * values from the report object into bindable properties, and each property raises change
 * notification through SetProperty. Those values are the title, the file paths, the strata rows,
 * the log timestamp, the overall estimate and standard error, and z-value, precision and limit
 * figures for the 80%, 90%, 95% and custom confidence levels. Three commands let the user open the
 * text output file, go to the home page, or go back to the input view while passing this view's
 * name as the source.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.VariableAppraisal.StratifiedMultistageSupport;

namespace RatStats.Module.Interface.ViewModels.VariableAppraisals
{
    /// <summary>
    /// Implementing INavigationAware makes Prism call OnNavigatedTo with the parameters of each
    /// navigation request that lands on this view.
    /// </summary>
    public class StratifiedMultistageReportViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Set once in the constructor. Both navigation commands use it to change the content of
        /// "PrimaryPageRegion".
        /// </summary>
        IRegionManager MyRegionManager;

        #region Data

        /// <summary>
        /// Holds the report from the last navigation that carried "ReportData". It starts as an
        /// empty instance so the field is not null before then, and each later navigation replaces
        /// it rather than updating it.
        /// </summary>
        RatStats.Module.Infastructure.VariableAppraisal.StratifiedMultistageSupport.StratifiedMultistage RD = new RatStats.Module.Infastructure.VariableAppraisal.StratifiedMultistageSupport.StratifiedMultistage();

        List<StratumData> _MyStrataData = new List<StratumData>();

        /// <summary>
        /// Strata rows for the report grid. OnNavigatedTo always assigns a new list, so SetProperty
        /// sees a new reference and notifies the view.
        /// </summary>
        public List<StratumData> MyStrataData
        {
            get
            {
                return _MyStrataData;
            }
            set
            {
                SetProperty(ref _MyStrataData, value);
            }
        }

        /// <summary>
        /// Starts at 2 until a report arrives. OnNavigatedTo then sets it to the number of strata
        /// copied from the report.
        /// </summary>
        int _NumberOfStrata = 2;

        public int NumberOfStrata
        {
            get
            {
                return _NumberOfStrata;
            }
            set
            {
                SetProperty(ref _NumberOfStrata, value);
            }
        }

        /// <summary>
        /// Starts at EightyPercent and is replaced by the level stored in the report. OnNavigatedTo
        /// checks it to decide whether to build CustomLimitLabel.
        /// </summary>
        ConfidenceLevelType _SelectedConfidenceLevelType = ConfidenceLevelType.EightyPercent;

        public ConfidenceLevelType SelectedConfidenceLevelType
        {
            get
            {
                return _SelectedConfidenceLevelType;
            }
            set
            {
                SetProperty(ref _SelectedConfidenceLevelType, value);
            }
        }

        /// <summary>
        /// Stays empty unless the report's selected level is OtherPercent. If a later report uses
        /// another level, the text from the earlier report is kept.
        /// </summary>
        string _CustomLimitLabel = "";

        public string CustomLimitLabel
        {
            get
            {
                return _CustomLimitLabel;
            }
            set
            {
                SetProperty(ref _CustomLimitLabel, value);
            }
        }

        double _CustomConfidenceLevel = 80;

        public double CustomConfidenceLevel
        {
            get
            {
                return _CustomConfidenceLevel;
            }
            set
            {
                // Besides its own notification, the setter raises change notices for
                // "CIPrecentDesc" and "OverallCIPrecentDesc", so bindings to those names refresh
                // whenever the custom level changes.
                SetProperty(ref _CustomConfidenceLevel, value);
                OnPropertyChanged("CIPrecentDesc");
                OnPropertyChanged("OverallCIPrecentDesc");
            }
        }

        //OverallPointEstimate

        double? _OverallPointEstimate;
                
        /// <summary>
        /// Nullable so the view can show a blank before a report is loaded. Its sign in the report
        /// also decides whether any precision percent is shown.
        /// </summary>
        public double? OverallPointEstimate
        {
            get
            {
                return _OverallPointEstimate;
            }
            set
            {
                SetProperty(ref _OverallPointEstimate, value);
            }
        }

        double? _OverallStandardError;

        public double? OverallStandardError
        {
            get
            {
                return _OverallStandardError;
            }
            set
            {
                SetProperty(ref _OverallStandardError, value);
            }
        }

        //EightyPercent_CI_ZValue

        double? _EightyPercent_CI_ZValue;

        /// <summary>
        /// The five 80% properties (z-value, precision amount, precision percent, upper limit and
        /// lower limit) start as null and are filled from RD.EightyPercent_Confidence. The 90%, 95%
        /// and custom groups below follow the same pattern with their own report objects.
        /// </summary>
        public double? EightyPercent_CI_ZValue
        {
            get
            {
                return _EightyPercent_CI_ZValue;
            }
            set
            {
                SetProperty(ref _EightyPercent_CI_ZValue, value);
            }
        }

        //EightyPercent_CI_PrecisionAmount

        double? _EightyPercent_CI_PrecisionAmount;

        public double? EightyPercent_CI_PrecisionAmount
        {
            get
            {
                return _EightyPercent_CI_PrecisionAmount;
            }
            set
            {
                SetProperty(ref _EightyPercent_CI_PrecisionAmount, value);
            }
        }

        //EightyPercent_CI_PrecisionPercent

        double? _EightyPercent_CI_PrecisionPercent;

        /// <summary>
        /// Holds a percentage: 100 times the report's precision fraction. It is null when the
        /// overall point estimate is not greater than zero.
        /// </summary>
        public double?  EightyPercent_CI_PrecisionPercent
        {
            get
            {
                return _EightyPercent_CI_PrecisionPercent;
            }
            set
            {
                SetProperty(ref _EightyPercent_CI_PrecisionPercent, value);
            }
        }

        //EightyPercent_CI_UpperLimit

        double?  _EightyPercent_CI_UpperLimit;

        public double? EightyPercent_CI_UpperLimit
        {
            get
            {
                return _EightyPercent_CI_UpperLimit;
            }
            set
            {
                SetProperty(ref _EightyPercent_CI_UpperLimit, value);
            }
        }

        //EightyPercent_CI_LowerLimit

        double? _EightyPercent_CI_LowerLimit;

        public double? EightyPercent_CI_LowerLimit
        {
            get
            {
                return _EightyPercent_CI_LowerLimit;
            }
            set
            {
                SetProperty(ref _EightyPercent_CI_LowerLimit, value);
            }
        }

        //NinetyPercent_CI_ZValue

        double? _NinetyPercent_CI_ZValue;

        public double? NinetyPercent_CI_ZValue
        {
            get
            {
                return _NinetyPercent_CI_ZValue;
            }
            set
            {
                SetProperty(ref _NinetyPercent_CI_ZValue, value);
            }
        }

        //NinetyPercent_CI_PrecisionAmount

        double? _NinetyPercent_CI_PrecisionAmount;

        public double?  NinetyPercent_CI_PrecisionAmount
        {
            get
            {
                return _NinetyPercent_CI_PrecisionAmount;
            }
            set
            {
                SetProperty(ref _NinetyPercent_CI_PrecisionAmount, value);
            }
        }

        //NinetyPercent_CI_PrecisionPercent

        double? _NinetyPercent_CI_PrecisionPercent;

        public double? NinetyPercent_CI_PrecisionPercent
        {
            get
            {
                return _NinetyPercent_CI_PrecisionPercent;
            }
            set
            {
                SetProperty(ref _NinetyPercent_CI_PrecisionPercent, value);
            }
        }

        //NinetyPercent_CI_UpperLimit

        double? _NinetyPercent_CI_UpperLimit;

        public double? NinetyPercent_CI_UpperLimit
        {
            get
            {
                return _NinetyPercent_CI_UpperLimit;
            }
            set
            {
                SetProperty(ref _NinetyPercent_CI_UpperLimit, value);
            }
        }

        //NinetyPercent_CI_LowerLimit

        double? _NinetyPercent_CI_LowerLimit;

        public double? NinetyPercent_CI_LowerLimit
        {
            get
            {
                return _NinetyPercent_CI_LowerLimit;
            }
            set
            {
                SetProperty(ref _NinetyPercent_CI_LowerLimit, value);
            }
        }

        //NinetyFivePercent_CI_ZValue

        double? _NinetyFivePercent_CI_ZValue;

        public double? NinetyFivePercent_CI_ZValue
        {
            get
            {
                return _NinetyFivePercent_CI_ZValue;
            }
            set
            {
                SetProperty(ref _NinetyFivePercent_CI_ZValue, value);
            }
        }

        //NinetyFivePercent_CI_PrecisionAmount

        double? _NinetyFivePercent_CI_PrecisionAmount;

        public double? NinetyFivePercent_CI_PrecisionAmount
        {
            get
            {
                return _NinetyFivePercent_CI_PrecisionAmount;
            }
            set
            {
                SetProperty(ref _NinetyFivePercent_CI_PrecisionAmount, value);
            }
        }

        //NinetyFivePercent_CI_PrecisionPercent

        double? _NinetyFivePercent_CI_PrecisionPercent;

        public double?  NinetyFivePercent_CI_PrecisionPercent
        {
            get
            {
                return _NinetyFivePercent_CI_PrecisionPercent;
            }
            set
            {
                SetProperty(ref _NinetyFivePercent_CI_PrecisionPercent, value);
            }
        }

        //NinetyFivePercent_CI_UpperLimit

        double? _NinetyFivePercent_CI_UpperLimit;

        public double? NinetyFivePercent_CI_UpperLimit
        {
            get
            {
                return _NinetyFivePercent_CI_UpperLimit;
            }
            set
            {
                SetProperty(ref _NinetyFivePercent_CI_UpperLimit, value);
            }
        }

        //NinetyFivePercent_CI_LowerLimit

        double? _NinetyFivePercent_CI_LowerLimit;

        public double? NinetyFivePercent_CI_LowerLimit
        {
            get
            {
                return _NinetyFivePercent_CI_LowerLimit;
            }
            set
            {
                SetProperty(ref _NinetyFivePercent_CI_LowerLimit, value);
            }
        }

        //CustomPercent_CI_ZValue

        double? _CustomPercent_CI_ZValue;

        /// <summary>
        /// The custom group is always filled from RD.CustomPercent_Confidence, whatever level was
        /// selected. Its label is only set for OtherPercent.
        /// </summary>
        public double?  CustomPercent_CI_ZValue
        {
            get
            {
                return _CustomPercent_CI_ZValue;
            }
            set
            {
                SetProperty(ref _CustomPercent_CI_ZValue, value);
            }
        }

        //CustomPercent_CI_PrecisionAmount

        double? _CustomPercent_CI_PrecisionAmount;

        public double?  CustomPercent_CI_PrecisionAmount
        {
            get
            {
                return _CustomPercent_CI_PrecisionAmount;
            }
            set
            {
                SetProperty(ref _CustomPercent_CI_PrecisionAmount, value);
            }
        }

        //CustomPercent_CI_PrecisionPercent

        double? _CustomPercent_CI_PrecisionPercent;

        public double?  CustomPercent_CI_PrecisionPercent
        {
            get
            {
                return _CustomPercent_CI_PrecisionPercent;
            }
            set
            {
                SetProperty(ref _CustomPercent_CI_PrecisionPercent, value);
            }
        }

        //CustomPercent_CI_UpperLimit

        double? _CustomPercent_CI_UpperLimit;

        public double? CustomPercent_CI_UpperLimit
        {
            get
            {
                return _CustomPercent_CI_UpperLimit;
            }
            set
            {
                SetProperty(ref _CustomPercent_CI_UpperLimit, value);
            }
        }

        //CustomPercent_CI_LowerLimit

        double? _CustomPercent_CI_LowerLimit;

        public double? CustomPercent_CI_LowerLimit
        {
            get
            {
                return _CustomPercent_CI_LowerLimit;
            }
            set
            {
                SetProperty(ref _CustomPercent_CI_LowerLimit, value);
            }
        }

        /// <summary>
        /// Copied from the report's TextFileOutput flag, so the view can reflect whether a text
        /// output file was requested.
        /// </summary>
        bool _TextFileOutput;

        public bool TextFileOutput
        {
            get
            {
                return _TextFileOutput;
            }
            set
            {
                SetProperty(ref _TextFileOutput, value);
            }
        }

        /// <summary>
        /// Filled from the report. OnViewTextCommand also uses it to find the file to open.
        /// </summary>
        string _TextFileOutputPath = "";

        public string TextFileOutputPath
        {
            get
            {
                return _TextFileOutputPath;
            }
            set
            {
                SetProperty(ref _TextFileOutputPath, value);
            }
        }

        /// <summary>
        /// Filled from RD.DataFileInputPath, not from this class's DataFileInputPath property.
        /// </summary>
        string _TextFileInputPath = "";

        public string TextFileInputPath
        {
            get
            {
                return _TextFileInputPath;
            }
            set
            {
                SetProperty(ref _TextFileInputPath, value);
            }
        }

        public ICommand ViewTextCommand { get; private set; }

        private void OnViewTextCommand(object arg)
        {
            // If the path is empty or the file does not exist, nothing happens, so the command can
            // be invoked before a report is loaded.
            if (File.Exists(TextFileOutputPath) == true)
            {
                // Passing a file path to Process.Start opens the file with the application the
                // operating system associates with its type, rather than running it.
                Process.Start(TextFileOutputPath);
            }
        }

        string _LogDate = "";

        /// <summary>
        /// Holds the display text, including the "Date: " prefix. The short date format follows the
        /// current culture.
        /// </summary>
        public string LogDate
        {
            get
            {
                return _LogDate;
            }
            set
            {
                SetProperty(ref _LogDate, value);
            }
        }

        string _LogTime = "";

        public string LogTime
        {
            get
            {
                return _LogTime;
            }
            set
            {
                SetProperty(ref _LogTime, value);
            }
        }

        string _AuditReviewTitle = "";

        public string AuditReviewTitle
        {
            get
            {
                return _AuditReviewTitle;
            }
            set
            {
                SetProperty(ref _AuditReviewTitle, value);
            }
        }

        string _DataFileInputPath = "";

        public string DataFileInputPath
        {
            get
            {
                return _DataFileInputPath;
            }
            set
            {
                SetProperty(ref _DataFileInputPath, value);
            }
        }

        #endregion

        /// <summary>
        /// Prism supplies the region manager. Each command is created without a can-execute check,
        /// so the bound buttons are always enabled.
        /// </summary>
        public StratifiedMultistageReportViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;

            GoHomeCommand = new DelegateCommand<object>(OnGoHomeCommand);
            GoBackCommand = new DelegateCommand<object>(OnGoBackCommand);
            ViewTextCommand = new DelegateCommand<object>(OnViewTextCommand);
        }

        public ICommand GoHomeCommand { get; private set; }

        private void OnGoHomeCommand(object arg)
        {
            // Replaces the content of PrimaryPageRegion with the view registered as
            // "HomePageView".
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }

        public ICommand GoBackCommand { get; private set; }

        private void OnGoBackCommand(object arg)
        {
            // Tells the target view which view it came from, so it can tell a return from the
            // report apart from a fresh start.
            NavigationParameters np = new NavigationParameters();
            np.Add("SourceViewName", "VariableAppraisals.StratifiedMultistageReportView");
            // The parameters are concatenated onto the view name. They therefore travel as part of
            // the navigation target string, not as a separate parameters argument.
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "VariableAppraisals.StratifiedMultistageView" + np);
        }
        
        /// <summary>
        /// Always returning true makes Prism reuse an existing instance of this view for every
        /// request. OnNavigatedTo then runs again on the same object, which still holds the values
        /// from the previous report.
        /// </summary>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Nothing is reset on leaving, so report values stay in place until the next navigation
        /// brings a new report.
        /// </summary>
        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Copies the report into the bindable properties in a fixed order. The strata and selected
        /// level come first, then the timestamp, the four confidence groups and the overall
        /// figures, and finally the custom level label and value.
        /// </summary>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Without a "ReportData" parameter, for example on a return from another view, every
            // property keeps its previous value.
            if (navigationContext.Parameters != null && navigationContext.Parameters["ReportData"] != null)
            {
                // The parameter is cast directly. A value of any other type throws
                // InvalidCastException here, before any property is changed.
                RD = (StratifiedMultistage)navigationContext.Parameters["ReportData"];

                AuditReviewTitle = RD.AuditReviewName;

                TextFileInputPath = RD.DataFileInputPath;

                TextFileOutputPath = RD.TextFileOutputPath;

                TextFileOutput = RD.TextFileOutput;

                // Empties the list that was shown before it is replaced, so anything still holding
                // the old reference sees no stale rows.
                if (MyStrataData != null)
                {
                    MyStrataData.Clear();
                }

                // Copies the report's strata into a new list, so adding or removing items in
                // RD.MyStrata later does not change what the view shows.
                MyStrataData = new List<StratumData>(RD.MyStrata);

                // With 3 strata in the report this becomes 3, replacing the default of 2.
                NumberOfStrata = MyStrataData.Count;

                SelectedConfidenceLevelType = RD.UserSelectedConfidenceLevelType;

                // Both strings come from the same RD.LogTime value, one formatted as a short date
                // and one as a short time.
                LogDate = "Date: " + RD.LogTime.ToShortDateString();
                LogTime = "Time: " + RD.LogTime.ToShortTimeString();

                EightyPercent_CI_PrecisionAmount = RD.EightyPercent_Confidence.PrecisionAmount;
                // The report's precision fraction is scaled to a percent: 0.0523 becomes 5.23.
                // When the overall point estimate is zero or negative, null is stored instead and
                // the cell shows blank. The 90%, 95% and custom groups below apply the same check.
                EightyPercent_CI_PrecisionPercent = (RD.OverallPointEstimate > 0) ? RD.EightyPercent_Confidence.PrecisionPercent * 100 : null;
                EightyPercent_CI_UpperLimit = RD.EightyPercent_Confidence.UpperLimit;
                EightyPercent_CI_LowerLimit = RD.EightyPercent_Confidence.LowerLimit;
                EightyPercent_CI_ZValue = RD.EightyPercent_Confidence.Z_Value;

                NinetyPercent_CI_PrecisionAmount = RD.NinetyPercent_Confidence.PrecisionAmount;
                NinetyPercent_CI_PrecisionPercent = (RD.OverallPointEstimate > 0) ? RD.NinetyPercent_Confidence.PrecisionPercent * 100 : null;
                NinetyPercent_CI_UpperLimit = RD.NinetyPercent_Confidence.UpperLimit;
                NinetyPercent_CI_LowerLimit = RD.NinetyPercent_Confidence.LowerLimit;
                NinetyPercent_CI_ZValue = RD.NinetyPercent_Confidence.Z_Value;

                NinetyFivePercent_CI_PrecisionAmount = RD.NinetyFivePercent_Confidence.PrecisionAmount;
                NinetyFivePercent_CI_PrecisionPercent = (RD.OverallPointEstimate > 0) ? RD.NinetyFivePercent_Confidence.PrecisionPercent * 100 : null;
                NinetyFivePercent_CI_UpperLimit = RD.NinetyFivePercent_Confidence.UpperLimit;
                NinetyFivePercent_CI_LowerLimit = RD.NinetyFivePercent_Confidence.LowerLimit;
                NinetyFivePercent_CI_ZValue = RD.NinetyFivePercent_Confidence.Z_Value;

                CustomPercent_CI_PrecisionAmount = RD.CustomPercent_Confidence.PrecisionAmount;
                CustomPercent_CI_PrecisionPercent = (RD.OverallPointEstimate > 0) ? RD.CustomPercent_Confidence.PrecisionPercent * 100 : null;
                CustomPercent_CI_UpperLimit = RD.CustomPercent_Confidence.UpperLimit;
                CustomPercent_CI_LowerLimit = RD.CustomPercent_Confidence.LowerLimit;
                CustomPercent_CI_ZValue = RD.CustomPercent_Confidence.Z_Value;

                // These gates read RD.OverallPointEstimate, not this property. Assigning the
                // overall figures after the confidence groups therefore does not affect the
                // precision checks.
                OverallStandardError = RD.OverallStandardError;
                OverallPointEstimate = RD.OverallPointEstimate;

                // Reads the backing field that was set from the report a few steps earlier, so the
                // check applies to the level chosen for this report.
                if (_SelectedConfidenceLevelType == ConfidenceLevelType.OtherPercent)
                {
                    // Rounds the custom level to two decimals for display; for example, 87.456
                    // gives "87.46% Confidence Level". Math.Round with no mode rounds midpoints to
                    // even.
                    CustomLimitLabel = string.Format("{0}% Confidence Level", Math.Round(RD.CustomConfidenceLevel, 2));
                }

                // Set last. Its setter also raises the two description notifications, so text that
                // depends on the custom level is refreshed after everything else in the report has
                // been loaded.
                CustomConfidenceLevel = RD.CustomConfidenceLevel;
            }
        }

    }
}
