/*
 * Displays the results of a stratified cluster appraisal that another view passes in during Prism
 * navigation. OnNavigatedTo takes a StratifiedCluster from the "ReportData" parameter and keeps it
 * in RD. It copies that object's figures into bindable properties: confidence limits, precision, z
 * values and overall totals. It also builds the stratum ID list and picks the first display mode.
 * Changing the selected index or the selection mode sets SelectedStratum, which is null in overall
 * mode. Commands go home or back to the input view, or open the produced text or Excel file in an
 * outside program.
 */
using Microsoft.Win32;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.VariableAppraisal;
using RatStats.Module.Infastructure.VariableAppraisal.StratifiedClusterSupport;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;


namespace RatStats.Module.Interface.ViewModels.VariableAppraisals
{
    public class StratifiedClusterReportViewModel : BindableBase, INavigationAware
    {
        #region Local Variables

        /// <summary>
        /// Injected by Prism and used for every navigation this view model starts.
        /// </summary>
        readonly IRegionManager MyRegionManager;

        /// <summary>
        /// Holds the report received in the last OnNavigatedTo. DisplaySpecificStratum reads it
        /// later, so it must stay in step with StratumIDs.
        /// </summary>
        StratifiedCluster RD = new StratifiedCluster();
        string _LogDate = "";
        string _LogTime = "";
        string _AuditReviewTitle = "";
        string _DataFileInputPath = "";
        List<string> _StratumIDs = new List<string>();
        /// <summary>
        /// -1 means no stratum is selected. DisplaySpecificStratum's range check treats it as "show
        /// nothing new".
        /// </summary>
        int _UserSelectedStratumIndex = -1;
        int _NumberOfStrata;
        List<Strata> _StrataData = new List<Strata>();
        StratumSelectionType _UserStratumSelectionType;
        /// <summary>
        /// Default until a report is received. OnNavigatedTo overwrites it with the report's own
        /// choice.
        /// </summary>
        ConfidenceLevelType _UserSelectedConfidenceLevelType = ConfidenceLevelType.EightyPercent;
        string _CustomLimitLabel = "";
        double _EightyPercent_CI_LowerLimit;
        double _NinetyPercent_CI_LowerLimit;
        double _NinetyFivePercent_CI_LowerLimit;
        double _CustomPercent_CI_LowerLimit;
        double _EightyPercent_CI_UpperLimit;
        double _NinetyPercent_CI_UpperLimit;
        double _NinetyFivePercent_CI_UpperLimit;
        double _CustomPercent_CI_UpperLimit;
        double _EightyPercent_CI_PrecisionAmount;
        double _NinetyPercent_CI_PrecisionAmount;
        double _NinetyFivePercent_CI_PrecisionAmount;
        double _CustomPercent_CI_PrecisionAmount;
        double _EightyPercent_CI_PrecisionPercent;
        double _NinetyPercent_CI_PrecisionPercent;
        double _NinetyFivePercent_CI_PrecisionPercent;
        double _CustomPercent_CI_PrecisionPercent;
        double _EightyPercent_CI_ZValueUsed;
        double _NinetyPercent_CI_ZValueUsed;
        double _NinetyFivePercent_CI_ZValueUsed;
        double _CustomPercent_CI_ZValueUsed;
        /// <summary>
        /// Default used by CIPrecentDesc and OverallCIPrecentDesc until a report supplies its
        /// custom level.
        /// </summary>
        double _CustomConfidenceLevel = 80.0;
        double _OverallResults_ClustersInUniverse;
        double _OverallResults_ClustersInSample;
        double _OverallResults_OverallTotal;
        double _OverallResults_ItemsReviewed;
        double _OverallResults_PointEstimate;
        double _OverallResults_StandardError;

        /// <summary>
        /// The output flags and paths are copied from the report. The two view commands read the
        /// paths when the user asks to open a file.
        /// </summary>
        bool _TextFileOutput;
        string _TextFileOutputPath = "";
        bool _ExcelFileOutput;
        string _ExcelFileOutputPath = "";


        #endregion

        #region Constructors

        /// <summary>
        /// The commands are created once here, so the bound view always sees the same ICommand
        /// instances.
        /// </summary>
        public StratifiedClusterReportViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;

            GoHomeCommand = new DelegateCommand<object>(OnGoHomeCommand);
            GoBackCommand = new DelegateCommand<object>(OnGoBackCommand);
            ViewTextCommand = new DelegateCommand<object>(OnViewTextCommand);
            ViewExcelCommand = new DelegateCommand<object>(OnViewExcelCommand);

        }

        #endregion


        #region ICommand Implementation

        public ICommand GoHomeCommand { get; private set; }
        private void OnGoHomeCommand(object arg)
        {
            // Goes to the home page without parameters, leaving this instance's report data in
            // place.
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }


        public ICommand GoBackCommand { get; private set; }
        private void OnGoBackCommand(object arg)
        {
            // Tells the target view which view it came from, so it can tell this return apart from
            // a fresh start.
            NavigationParameters np = new NavigationParameters();
            np.Add("SourceViewName", "VariableAppraisals.StratifiedClusterReportView");
            // The parameters are joined onto the view name as a string, so they travel in the
            // navigation URI's query rather than as a separate parameters argument.
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "VariableAppraisals.StratifiedClusterView" + np);
        }



        /// <summary>
        /// Called to determine if this instance can handle the navigation request.
        /// </summary>
        /// <param name="navigationContext">Context of the navigation.</param>
        /// <returns>
        /// True if this instance accepts the navigation request; otherwise, false.
        /// </returns>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse this instance for every navigation to the view.
            // That is why OnNavigatedTo must overwrite all state from the new report.
            return true;
        }

        /// <summary>
        /// Called when the implementer is being navigated away from.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        /// <summary>
        /// Called when the implementer is being navigated to.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Without a "ReportData" parameter nothing changes, and the previous report's values
            // stay on screen.
            if ((navigationContext.Parameters != null) && (navigationContext.Parameters["ReportData"] != null))
            {

                // The direct cast throws if the parameter is not a StratifiedCluster.
                RD = (StratifiedCluster)navigationContext.Parameters["ReportData"];
                AuditReviewTitle = RD.AuditReviewName;

                DataFileInputPath = RD.DataFileInputPath;

                // This is set before the check below, which reads the backing field that the
                // setter has just updated.
                UserSelectedConfidenceLevelType = RD.UserSelectedConfidenceLevelType;
                CustomConfidenceLevel = RD.CustomConfidenceLevel;
                if (_UserSelectedConfidenceLevelType == ConfidenceLevelType.CustomPercent)
                {
                    // The custom level is rounded to two places for the label. For example, 87.456
                    // becomes "87.46% Confidence Level".
                    CustomLimitLabel = string.Format("{0}% Confidence Level", Math.Round(RD.CustomConfidenceLevel, 2));
                }
                TextFileOutput = RD.TextFileOutput;
                TextFileOutputPath = RD.TextFileOutputPath;

                ExcelFileOutput = RD.ExcelFileOutput;
                ExcelFileOutputPath = RD.ExcelFileOutputPath;

                // LogTime is one DateTime split into a date string and a time string. Both use the
                // current culture's short formats.
                LogDate = "Date: " + RD.LogTime.ToShortDateString();
                LogTime = "Time: " + RD.LogTime.ToShortTimeString();

                //Populate the StratumIDs list box on the page
                List<string> TempStrataId = new List<string>();
                // IDs are collected in RD.MyStrata order. As a result, index i in StratumIDs names
                // RD.MyStrata[i], which DisplaySpecificStratum depends on.
                foreach (Strata stratum in RD.MyStrata)
                {
                    TempStrataId.Add(stratum.Identification);
                }
                // A new list is assigned instead of the old one being changed, so SetProperty sees
                // a new reference and the list box is notified.
                StratumIDs = TempStrataId;
                if (_StratumIDs.Count > 0)
                {
                    // The index is set before the mode. If the mode is still SpecificStratum from
                    // an earlier report, this setter already shows stratum 0. The mode setter
                    // below then shows it again, because it always dispatches, even when the value
                    // has not changed.
                    UserSelectedStratumIndex = 0;
                    UserStratumSelectionType = StratumSelectionType.SpecificStratum;
                }
                else
                {
                    // With no strata, overall mode is chosen, which clears SelectedStratum.
                    UserStratumSelectionType = StratumSelectionType.OverallCalc;
                }

                // Taken from the ID list just built, so it always equals RD.MyStrata.Count.
                NumberOfStrata = _StratumIDs.Count;

                if (StrataData != null)
                {
                    // The old list is emptied first, so anything still holding the previous list
                    // sees it cleared rather than keeping stale strata.
                    StrataData.Clear();
                }
                // A new list copies RD.MyStrata's membership. The Strata objects themselves are
                // the same instances RD holds.
                StrataData = new List<Strata>(RD.MyStrata);

                // Each confidence level has its own result object in RD. Lower limit, upper limit
                // and both precision figures are copied out field by field for binding.
                EightyPercent_CI_LowerLimit = RD.EightyPercent_Confidence.LowerLimit;
                NinetyPercent_CI_LowerLimit = RD.NinetyPercent_Confidence.LowerLimit;
                NinetyFivePercent_CI_LowerLimit = RD.NinetyFivePercent_Confidence.LowerLimit;
                CustomPercent_CI_LowerLimit = RD.CustomPercent_Confidence.LowerLimit;


                EightyPercent_CI_UpperLimit = RD.EightyPercent_Confidence.UpperLimit;
                NinetyPercent_CI_UpperLimit = RD.NinetyPercent_Confidence.UpperLimit;
                NinetyFivePercent_CI_UpperLimit = RD.NinetyFivePercent_Confidence.UpperLimit;
                CustomPercent_CI_UpperLimit = RD.CustomPercent_Confidence.UpperLimit;

                EightyPercent_CI_PrecisionAmount = RD.EightyPercent_Confidence.PrecisionAmount;
                NinetyPercent_CI_PrecisionAmount = RD.NinetyPercent_Confidence.PrecisionAmount;
                NinetyFivePercent_CI_PrecisionAmount = RD.NinetyFivePercent_Confidence.PrecisionAmount;
                CustomPercent_CI_PrecisionAmount = RD.CustomPercent_Confidence.PrecisionAmount;

                EightyPercent_CI_PrecisionPercent = RD.EightyPercent_Confidence.PrecisionPercent;
                NinetyPercent_CI_PrecisionPercent = RD.NinetyPercent_Confidence.PrecisionPercent;
                NinetyFivePercent_CI_PrecisionPercent = RD.NinetyFivePercent_Confidence.PrecisionPercent;
                CustomPercent_CI_PrecisionPercent = RD.CustomPercent_Confidence.PrecisionPercent;

                // The three fixed levels take RD's z values. The custom level takes T_Value from
                // its own confidence result instead.
                EightyPercent_CI_ZValueUsed = RD.ZVAL80; ;
                NinetyPercent_CI_ZValueUsed = RD.ZVAL90;
                NinetyFivePercent_CI_ZValueUsed = RD.ZVAL95;
                CustomPercent_CI_ZValueUsed = RD.CustomPercent_Confidence.T_Value;

                // The names differ on purpose to match the report labels. For example, clusters in
                // universe come from StrataTotalSampleUniverse and items reviewed from
                // ClusterUnitTotalSampleUniverse.
                OverallResults_ClustersInUniverse = RD.StrataTotalSampleUniverse;
                OverallResults_ClustersInSample = RD.StrataTotalSampleSize;
                OverallResults_OverallTotal = RD.ClusterUnitTotalSampledValue;
                OverallResults_ItemsReviewed = RD.ClusterUnitTotalSampleUniverse;
                OverallResults_PointEstimate = RD.OverallPointEstimate;
                OverallResults_StandardError = RD.OverallStandardError;
            }

        }



        #endregion

        #region RAT Statistics Properites

        public string LogDate
        {
            get { return _LogDate; }
            set { SetProperty(ref _LogDate, value); }
        }

        public string LogTime
        {
            get { return _LogTime; }
            set { SetProperty(ref _LogTime, value); }
        }

        public string AuditReviewTitle
        {
            get { return _AuditReviewTitle; }
            set { SetProperty(ref _AuditReviewTitle, value); }
        }
        public string DataFileInputPath
        {
            get { return _DataFileInputPath; }
            set { SetProperty(ref _DataFileInputPath, value); }
        }

        public List<string> StratumIDs
        {
            get { return _StratumIDs; }
            set { SetProperty(ref _StratumIDs, value); }
        }

        /// <summary>
        /// The selected index from the stratum list box, where -1 means nothing is selected.
        /// </summary>
        public int UserSelectedStratumIndex
        {
            get { return _UserSelectedStratumIndex; }
            set
            {
                // The display is refreshed after SetProperty on every set, including a set to the
                // same value, but only in specific-stratum mode.
                SetProperty(ref _UserSelectedStratumIndex, value);
                if (_UserStratumSelectionType == StratumSelectionType.SpecificStratum)
                {
                    DisplaySpecificStratum();
                }
            }
        }

        public int NumberOfStrata
        {
            get { return _NumberOfStrata; }
            set { SetProperty(ref _NumberOfStrata, value); }
        }

        public List<Strata> StrataData
        {
            get { return _StrataData; }
            set { SetProperty(ref _StrataData, value); }
        }

        /// <summary>
        /// Switching mode changes SelectedStratum right away: overall clears it, and specific loads
        /// the stratum at the current index.
        /// </summary>
        public StratumSelectionType UserStratumSelectionType
        {
            get { return _UserStratumSelectionType; }
            set
            {
                SetProperty(ref _UserStratumSelectionType, value);

                if (value == StratumSelectionType.OverallCalc)
                {
                    DisplayOverall();
                }
                else if (value == StratumSelectionType.SpecificStratum)
                {
                    DisplaySpecificStratum();
                }
            }
        }

        /// <summary>
        /// The setter only stores the value. Labels that depend on it are set in OnNavigatedTo, not
        /// here.
        /// </summary>
        public ConfidenceLevelType UserSelectedConfidenceLevelType
        {
            get { return _UserSelectedConfidenceLevelType; }
            set
            {
                SetProperty(ref _UserSelectedConfidenceLevelType, value);
            }
        }

        public string CustomLimitLabel
        {
            get { return _CustomLimitLabel; }
            set { SetProperty(ref _CustomLimitLabel, value); }
        }

        public double CustomConfidenceLevel
        {
            get { return _CustomConfidenceLevel; }
            set
            {
                // CIPrecentDesc and OverallCIPrecentDesc are computed from this value and have no
                // setters. They must be announced by hand here, or the view would keep the old
                // text.
                SetProperty(ref _CustomConfidenceLevel, value);
                OnPropertyChanged("CIPrecentDesc");
                OnPropertyChanged("OverallCIPrecentDesc");
            }
        }

        public double EightyPercent_CI_LowerLimit
        {
            get { return _EightyPercent_CI_LowerLimit; }
            set { SetProperty(ref _EightyPercent_CI_LowerLimit, value); }
        }

        public double NinetyPercent_CI_LowerLimit
        {
            get { return _NinetyPercent_CI_LowerLimit; }
            set { SetProperty(ref _NinetyPercent_CI_LowerLimit, value); }
        }

        public double NinetyFivePercent_CI_LowerLimit
        {
            get { return _NinetyFivePercent_CI_LowerLimit; }
            set { SetProperty(ref _NinetyFivePercent_CI_LowerLimit, value); }
        }

        public double CustomPercent_CI_LowerLimit
        {
            get { return _CustomPercent_CI_LowerLimit; }
            set { SetProperty(ref _CustomPercent_CI_LowerLimit, value); }
        }

        public double EightyPercent_CI_UpperLimit
        {
            get { return _EightyPercent_CI_UpperLimit; }
            set { SetProperty(ref _EightyPercent_CI_UpperLimit, value); }
        }

        public double NinetyPercent_CI_UpperLimit
        {
            get { return _NinetyPercent_CI_UpperLimit; }
            set { SetProperty(ref _NinetyPercent_CI_UpperLimit, value); }
        }

        public double NinetyFivePercent_CI_UpperLimit
        {
            get { return _NinetyFivePercent_CI_UpperLimit; }
            set { SetProperty(ref _NinetyFivePercent_CI_UpperLimit, value); }
        }

        public double CustomPercent_CI_UpperLimit
        {
            get { return _CustomPercent_CI_UpperLimit; }
            set { SetProperty(ref _CustomPercent_CI_UpperLimit, value); }
        }

        public double EightyPercent_CI_PrecisionAmount
        {
            get { return _EightyPercent_CI_PrecisionAmount; }
            set { SetProperty(ref _EightyPercent_CI_PrecisionAmount, value); }
        }

        public double NinetyPercent_CI_PrecisionAmount
        {
            get { return _NinetyPercent_CI_PrecisionAmount; }
            set { SetProperty(ref _NinetyPercent_CI_PrecisionAmount, value); }
        }

        public double NinetyFivePercent_CI_PrecisionAmount
        {
            get { return _NinetyFivePercent_CI_PrecisionAmount; }
            set { SetProperty(ref _NinetyFivePercent_CI_PrecisionAmount, value); }
        }

        public double CustomPercent_CI_PrecisionAmount
        {
            get { return _CustomPercent_CI_PrecisionAmount; }
            set { SetProperty(ref _CustomPercent_CI_PrecisionAmount, value); }
        }

        public double EightyPercent_CI_PrecisionPercent
        {
            get { return _EightyPercent_CI_PrecisionPercent; }
            set { SetProperty(ref _EightyPercent_CI_PrecisionPercent, value); }
        }

        public double NinetyPercent_CI_PrecisionPercent
        {
            get { return _NinetyPercent_CI_PrecisionPercent; }
            set { SetProperty(ref _NinetyPercent_CI_PrecisionPercent, value); }
        }

        public double NinetyFivePercent_CI_PrecisionPercent
        {
            get { return _NinetyFivePercent_CI_PrecisionPercent; }
            set { SetProperty(ref _NinetyFivePercent_CI_PrecisionPercent, value); }
        }

        public double CustomPercent_CI_PrecisionPercent
        {
            get { return _CustomPercent_CI_PrecisionPercent; }
            set { SetProperty(ref _CustomPercent_CI_PrecisionPercent, value); }
        }

        public double EightyPercent_CI_ZValueUsed
        {
            get { return _EightyPercent_CI_ZValueUsed; }
            set { SetProperty(ref _EightyPercent_CI_ZValueUsed, value); }
        }

        public double NinetyPercent_CI_ZValueUsed
        {
            get { return _NinetyPercent_CI_ZValueUsed; }
            set { SetProperty(ref _NinetyPercent_CI_ZValueUsed, value); }
        }

        public double NinetyFivePercent_CI_ZValueUsed
        {
            get { return _NinetyFivePercent_CI_ZValueUsed; }
            set { SetProperty(ref _NinetyFivePercent_CI_ZValueUsed, value); }
        }

        public double CustomPercent_CI_ZValueUsed
        {
            get { return _CustomPercent_CI_ZValueUsed; }
            set { SetProperty(ref _CustomPercent_CI_ZValueUsed, value); }
        }




        public double OverallResults_ClustersInUniverse
        {
            get { return _OverallResults_ClustersInUniverse; }
            set { SetProperty(ref _OverallResults_ClustersInUniverse, value); }
        }


        public double OverallResults_ClustersInSample
        {
            get { return _OverallResults_ClustersInSample; }
            set { SetProperty(ref _OverallResults_ClustersInSample, value); }
        }

        public double OverallResults_OverallTotal
        {
            get { return _OverallResults_OverallTotal; }
            set { SetProperty(ref _OverallResults_OverallTotal, value); }
        }

        public double OverallResults_ItemsReviewed
        {
            get { return _OverallResults_ItemsReviewed; }
            set { SetProperty(ref _OverallResults_ItemsReviewed, value); }
        }

        public double OverallResults_PointEstimate
        {
            get { return _OverallResults_PointEstimate; }
            set { SetProperty(ref _OverallResults_PointEstimate, value); }
        }

        public double OverallResults_StandardError
        {
            get { return _OverallResults_StandardError; }
            set { SetProperty(ref _OverallResults_StandardError, value); }
        }


        /// <summary>
        /// The "n2" format gives two decimals with the culture's group separator. For example,
        /// 87.456 becomes "87.46% Confidence Level".
        /// </summary>
        public string CIPrecentDesc
        {
            get { return string.Format("{0:n2}% Confidence Level", CustomConfidenceLevel); }
        }

        public string OverallCIPrecentDesc
        {
            // With a custom level of 90, this gives "Overall Precision at 90.00%".
            get { return "Overall Precision at " + string.Format("{0:n2}%", CustomConfidenceLevel); }
        }


        /// <summary>
        /// Copied from the report. It says whether a text results file was requested.
        /// </summary>
        public bool TextFileOutput
        {
            get { return _TextFileOutput; }
            set { SetProperty(ref _TextFileOutput, value); }
        }

        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            set { SetProperty(ref _TextFileOutputPath, value); }
        }

        /// <summary>
        /// Copied from the report. It says whether an Excel results file was requested.
        /// </summary>
        public bool ExcelFileOutput
        {
            get { return _ExcelFileOutput; }
            set { SetProperty(ref _ExcelFileOutput, value); }
        }

        public string ExcelFileOutputPath
        {
            get { return _ExcelFileOutputPath; }
            set { SetProperty(ref _ExcelFileOutputPath, value); }
        }


        #endregion

        #region Command Implementation

        /// <summary>
        /// Opens the Excel results file, if there is one.
        /// </summary>
        public ICommand ViewExcelCommand { get; private set; }

        /// <summary>
        /// Does nothing when the path is empty or the file does not exist, so a report without
        /// Excel output is harmless.
        /// </summary>
        private void OnViewExcelCommand(object arg)
        {
            //Open Excel and read the results file.
            if (System.IO.File.Exists(ExcelFileOutputPath))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                // Excel is started by its executable name, so the system must be able to find
                // EXCEL.EXE.
                startInfo.FileName = "EXCEL.EXE";
                // The path is quoted so spaces in folder names stay one argument. The "/r" switch
                // asks Excel to open the workbook read-only.
                startInfo.Arguments = "/r " + "\"" + ExcelFileOutputPath + "\"";
                Process.Start(startInfo);
            }
        }

        /// <summary>
        /// Opens the text results file, if it exists.
        /// </summary>
        public ICommand ViewTextCommand { get; private set; }

        private void OnViewTextCommand(object arg)
        {
            //NOTE: We shouldn't have to check for a Text file.  This is just extra insurance.  
            if (System.IO.File.Exists(TextFileOutputPath))
            {
                // The text file's path is given as the file to start, not as an argument to a
                // named program. This differs from the Excel command.
                ProcessStartInfo PSI = new ProcessStartInfo(TextFileOutputPath);
                Process.Start(PSI);
            }
        }
        #endregion

        #region Data Display
        /// <summary>
        /// Overall mode is shown by a null SelectedStratum. The overall figures themselves were
        /// already set in OnNavigatedTo.
        /// </summary>
        public void DisplayOverall()
        {
            SelectedStratum = null;
        }

        /// <summary>
        /// Backing field for SelectedStratum. It starts as null, so overall figures are shown until
        /// a stratum is chosen.
        /// </summary>
        Strata _SelectedStratum;
        /// <summary>The stratum whose figures are shown; null while the overall results are shown.</summary>
        public Strata SelectedStratum
        {
            get { return _SelectedStratum; }
            set { SetProperty(ref _SelectedStratum, value); }
        }

        /// <summary>
        /// Called by both setters above in specific mode.
        /// </summary>
        public void DisplaySpecificStratum()
        {
            // -1 is the combo box's "nothing selected".
            if (_UserSelectedStratumIndex >= 0 && _UserSelectedStratumIndex < RD.MyStrata.Count)
            {
                // This indexes RD.MyStrata, not StrataData. The two hold the same strata in the
                // same order after OnNavigatedTo. An index out of range leaves the previous
                // SelectedStratum in place.
                SelectedStratum = RD.MyStrata[_UserSelectedStratumIndex];
            }
        }

        #endregion

    }
}
