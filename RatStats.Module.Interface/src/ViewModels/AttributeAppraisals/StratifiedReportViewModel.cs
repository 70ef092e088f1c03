/*
 * Shows the results of a stratified attribute appraisal that another view has already computed.
 * Prism navigation delivers a ReportData object to OnNavigatedTo, which copies each value into a
 * bindable property. Each property setter goes through SetProperty, so the bound view refreshes as
 * the values arrive. Until such a navigation happens, every displayed value keeps its default of
 * zero, null or empty string. The three commands go to the home view, go back to the stratified
 * input view, or open the report's text output file.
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
using static RatStats.Module.Infastructure.StratifiedAttributeAppraisal;

namespace RatStats.Module.Interface.ViewModels.AttributeAppraisals
{
    
    /// <summary>
    /// BindableBase supplies SetProperty and OnPropertyChanged, which raise the change
    /// notifications the view binds to. INavigationAware makes Prism call IsNavigationTarget,
    /// OnNavigatedFrom and OnNavigatedTo on this instance when it is navigated to or away from.
    /// </summary>
    public class StratifiedReportViewModel : BindableBase, INavigationAware
    {
        private readonly IRegionManager MyRegionManager;
        /// <summary>
        /// Starts as an empty ReportData so the field is never null before the first navigation;
        /// OnNavigatedTo replaces it with the object passed in the navigation parameters.
        /// </summary>
        private ReportData RD = new ReportData();


        

        private double _UniverseSize = 0;
        private int _StrataSize = 0;
        private double _SampleSize = 0;
        private double _CI_ProjectedQuantity = 0;
        private double _CI_Percent = 0;

        /// <summary>
        /// Starts as an empty list, not null, so the Clear call in OnNavigatedTo is safe on the
        /// first navigation.
        /// </summary>
        private List<StratumData> _StrataData = new List<StratumData>();

        /// <summary>
        /// These limits are nullable, so they read as null until OnNavigatedTo copies them;
        /// ReportData can also hand over null for any of them.
        /// </summary>
        private double? _EightyPercent_CI_LowerLimitQuantity = null;
        private double? _EightyPercent_CI_LowerLimitPercent = null;
        private double? _EightyPercent_CI_UpperLimitQuantity = null;
        private double? _EightyPercent_CI_UpperLimitPercent = null;
        private double? _NinetyPercent_CI_LowerLimitQuantity = null;
        private double? _NinetyPercent_CI_LowerLimitPercent = null;
        private double? _NinetyPercent_CI_UpperLimitQuantity = null;
        private double? _NinetyPercent_CI_UpperLimitPercent = null;
        private double? _NinetyFivePercent_CI_LowerLimitQuantity = null;
        private double? _NinetyFivePercent_CI_LowerLimitPercent = null;
        private double? _NinetyFivePercent_CI_UpperLimitQuantity = null;
        private double? _NinetyFivePercent_CI_UpperLimitPercent = null;
        private double? _CustomPercent_CI_LowerLimitQuantity = null;
        private double? _CustomPercent_CI_LowerLimitPercent = null;
        private double? _CustomPercent_CI_UpperLimitQuantity = null;
        private double? _CustomPercent_CI_UpperLimitPercent = null;


        /// <summary>
        /// Stays null until a report is loaded, like the interval limits.
        /// </summary>
        private double? _Precision_80PercentCL = null;
        private double? _Precision_90PercentCL = null;
        private double? _Precision_95PercentCL = null;
        private double? _Precision_CustomPercentCL = null;


        private string _AuditReviewTitle = "";
        private string _LogDate = "";
        private string _LogTime = "";

        private bool _TextFileOutput = false;

        private string _TextFileOutputPath = "";

        /// <summary>
        /// Only written when the report's confidence level type is Custom; otherwise it keeps
        /// whatever text it had before.
        /// </summary>
        private string _CustomLimitLabel = "";
        /// <summary>
        /// This default of 80.0 pairs with the Eighty default on the next line until a report
        /// supplies real values.
        /// </summary>
        private double _CustomConfidenceLevel = 80.0;
        private ConfidenceLevelType _UserSelectedConfidenceLevelType = ConfidenceLevelType.Eighty;


        public StratifiedReportViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;
            // All three commands take an object argument that their handlers ignore.
            GoHomeCommand = new DelegateCommand<object>(OnGoHomeCommand);
            GoBackCommand = new DelegateCommand<object>(OnGoBackCommand);
            this.ViewTextCommand = new DelegateCommand<object>(OnViewTextCommand);
        }

        public ICommand GoHomeCommand {get; private set;}
        private void OnGoHomeCommand(object arg)
        {
            // Region and view names are matched as plain strings, so renaming the region or the
            // registered view breaks this call without any compile error.
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }

        public ICommand GoBackCommand { get; private set; }
        private void OnGoBackCommand(object arg)
        {
            NavigationParameters Parameters = new NavigationParameters();
            // SourceViewName lets the target view tell that it is being re-entered from the report
            // rather than opened fresh.
            Parameters.Add("SourceViewName", "AttributeAppraisals.StratifiedReportView");
            // The parameters object is concatenated onto the view name as text, not passed as a
            // separate navigation argument.
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "AttributeAppraisals.StratifiedView" + Parameters);
        }


        //This command opens the text file, assuming that this file exists.
        public ICommand ViewTextCommand { get; private set; }
        /// <summary>
        /// Opens the file at TextFileOutputPath; this depends only on the path, not on the
        /// TextFileOutput flag.
        /// </summary>
        private void OnViewTextCommand(object arg)
        {
            // File.Exists returns false for a null, empty or missing path, so those cases do
            // nothing instead of making Process.Start throw.
            if (File.Exists(TextFileOutputPath))
            {
                // Starts a process for the output path; the output file itself is written
                // elsewhere, not here.
                System.Diagnostics.Process.Start(TextFileOutputPath);
            }
        }






        

        

        #region "Navigation Members"
      /// <summary>
      /// Returning true tells Prism to reuse this same instance on every navigation to the view.
      /// OnNavigatedTo therefore overwrites the previous report's values each time, rather than
      /// starting from a fresh object.
      /// </summary>
      public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }
      public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
            //nothing to do here! Just a reminder that this method needs to be here
        }
      /// <summary>
      /// If the parameters carry no ReportData, nothing is changed and the last report loaded stays
      /// on screen.
      /// </summary>
      public virtual void OnNavigatedTo(NavigationContext navigationContext)
      {
          if (navigationContext.Parameters != null && navigationContext.Parameters["ReportData"] != null)
          {
              //RD is the data container object that we are passing between the ReportView and the ReportViewModel.
              //It is a wrapper of many values that are needed for populating the views UI and it's data grid
              RD = (ReportData)navigationContext.Parameters["ReportData"];

              //save the audit report title
              this.AuditReviewTitle = RD.AuditTitle;

              //update the UI container properties
              UniverseSize = RD.UniverseSize;
              // SetProperty raises PropertyChanged only when the new value differs from the stored
              // one, so reloading an identical report changes nothing in the view.
              SampleSize = RD.SampleSize;
              StrataSize = RD.StrataSize;
              CI_ProjectedQuantity = RD.CI_ProjectedQuantity;
              CI_Percent = RD.CI_Percent;


              // The path is copied whether or not text output was requested; ViewTextCommand later
              // checks only that the file exists.
              TextFileOutputPath = RD.TextFileOutputPath;
              TextFileOutput = RD.TextFileOutput;

              // Precision values are copied as they come from ReportData, including null.
              Precision_80PercentCL = RD.Precision_80PercentCL;
              Precision_90PercentCL = RD.Precision_90PercentCL;
              Precision_95PercentCL = RD.Precision_95PercentCL;
              Precision_CustomPercentCL = RD.Precision_CustomPercentCL;

              // Empties the previous copy before it is replaced. That list was this view model's
              // own copy, so an earlier ReportData's list is not affected.
              if (StrataData != null)
              {
                  StrataData.Clear();
              }
              // Copying into a new list keeps the grid's rows separate from RD.StrataData.
              // Assigning a new reference also raises PropertyChanged, so the grid rebinds. A null
              // RD.StrataData makes the List constructor throw ArgumentNullException.
              StrataData = new List<StratumData>(RD.StrataData); //cant get two-way data binding to work, so just replace this list entirely
              // This must come before the Custom check below, because that check reads the backing
              // field this setter writes.
              UserSelectedConfidenceLevelType = RD.UserSelectedConfidenceLevelType;
              // Both strings use the current culture's short formats, with a "Date: " or "Time: "
              // prefix added here.
              this.LogDate = "Date: " + RD.LogTime.ToShortDateString();
              this.LogTime = "Time: " + RD.LogTime.ToShortTimeString();

              //set the confidence interval values
              EightyPercent_CI_LowerLimitQuantity = RD.EightyPercent_ConfidenceInterval.LowerLimitQuantity;
              // Each of the four confidence interval objects on RD is dereferenced, so a null
              // interval object throws NullReferenceException here.
              EightyPercent_CI_LowerLimitPercent = RD.EightyPercent_ConfidenceInterval.LowerLimitPercent;
              EightyPercent_CI_UpperLimitQuantity = RD.EightyPercent_ConfidenceInterval.UpperLimitQuantity;
              EightyPercent_CI_UpperLimitPercent = RD.EightyPercent_ConfidenceInterval.UpperLimitPercent;
              NinetyPercent_CI_LowerLimitQuantity = RD.NinetyPercent_ConfidenceInterval.LowerLimitQuantity;
              NinetyPercent_CI_LowerLimitPercent = RD.NinetyPercent_ConfidenceInterval.LowerLimitPercent;
              NinetyPercent_CI_UpperLimitQuantity = RD.NinetyPercent_ConfidenceInterval.UpperLimitQuantity;
              NinetyPercent_CI_UpperLimitPercent = RD.NinetyPercent_ConfidenceInterval.UpperLimitPercent;
              NinetyFivePercent_CI_LowerLimitQuantity = RD.NinetyFivePercent_ConfidenceInterval.LowerLimitQuantity;
              NinetyFivePercent_CI_LowerLimitPercent = RD.NinetyFivePercent_ConfidenceInterval.LowerLimitPercent;
              NinetyFivePercent_CI_UpperLimitQuantity = RD.NinetyFivePercent_ConfidenceInterval.UpperLimitQuantity;
              NinetyFivePercent_CI_UpperLimitPercent = RD.NinetyFivePercent_ConfidenceInterval.UpperLimitPercent;

              // The custom interval is copied even when the selected type is not Custom.
              CustomPercent_CI_LowerLimitQuantity = RD.CustomPercent_ConfidenceInterval.LowerLimitQuantity;
              CustomPercent_CI_LowerLimitPercent = RD.CustomPercent_ConfidenceInterval.LowerLimitPercent;
              CustomPercent_CI_UpperLimitQuantity = RD.CustomPercent_ConfidenceInterval.UpperLimitQuantity;
              CustomPercent_CI_UpperLimitPercent = RD.CustomPercent_ConfidenceInterval.UpperLimitPercent;

              //set the user option confidence interval label (a little convoluted, but labels in data grid on view don't use converters)
              if (_UserSelectedConfidenceLevelType == ConfidenceLevelType.Custom)
              {
                  // Math.Round keeps at most two decimals and drops trailing zeros. A level of
                  // 87.456 gives "87.46% Confidence Level", and 87.5 gives "87.5% Confidence
                  // Level", unlike the two-decimal CIPrecentDesc.
                  CustomLimitLabel = string.Format("{0}% Confidence Level", Math.Round(RD.CustomConfidenceLevel,2));
              }
              // Set for every confidence level type; the setter also refreshes the two description
              // strings that depend on it.
              CustomConfidenceLevel = RD.CustomConfidenceLevel;
              

          }
         
      }

        #endregion

        #region "Properties"


        //This list represents the strata data records that will show in the view datagrid
        //When the user runs the report successfully, the StrataData list is just set to a copy of the RD.StrataData list (RD has its own list 
        //containing the report data).  
        public List<StratumData> StrataData
        {
            get { return _StrataData; }
            // The view sees a change only when a different list reference is assigned, which is
            // why OnNavigatedTo builds a new list instead of refilling this one.
            set { SetProperty(ref _StrataData, value); }
        }

        //This title is the Report Title entered by the user 
        public string AuditReviewTitle
        {
            get { return _AuditReviewTitle; }
            // Copied from RD.AuditTitle, with no formatting applied here.
            set { SetProperty(ref _AuditReviewTitle, value); }
        }


        //This LogDate is the date that this report was generated, as a short date
        public string LogDate
        {
            get { return _LogDate; }
            set
            {
                // Holds the already prefixed text built in OnNavigatedTo, not a raw date.
                SetProperty(ref _LogDate, value);
            }
        }

        //This LogTime is the time that this report was generated, as a short time
        public string LogTime
        {
            get { return _LogTime; }
            set { SetProperty(ref _LogTime, value); }
        }



        //This Universe Size is the size of the population from the report data
        public double UniverseSize
        {
            get { return _UniverseSize; }
            // A double, although it is shown as a count of population items.
            set { SetProperty(ref _UniverseSize, value); }
        }

        //This Stratum Size are the number of strata entered by the user. 
        public int StrataSize
        {
            get { return _StrataSize; }
            // The only integer among the size properties.
            set { SetProperty(ref _StrataSize, value); }
        }

        //This Sample Size is the sample size from the report data
        public double SampleSize
        {
            get { return _SampleSize; }
            set { SetProperty(ref _SampleSize, value); }
        }



        /// <summary>
        /// Copied straight from the report data; no calculation happens in this class.
        /// </summary>
        public double CI_ProjectedQuantity
        {
            get { return _CI_ProjectedQuantity; }
            set { SetProperty(ref _CI_ProjectedQuantity, value); }
        }


        public double CI_Percent
        {
            get { return _CI_Percent; }
            set { SetProperty(ref _CI_Percent, value); }
        }



        //Confidence Interval Properties:


        //######################################    The 80% Confidence Interval      ############################################
        #region "80% Confidence Interval"
        public double? EightyPercent_CI_LowerLimitQuantity
        {
            // Each interval property below follows the same pattern: a nullable backing field,
            // written through SetProperty so the grid cell refreshes.
            get { return _EightyPercent_CI_LowerLimitQuantity; }
            set { SetProperty(ref _EightyPercent_CI_LowerLimitQuantity, value); }
        }

        public double? EightyPercent_CI_LowerLimitPercent
        {
            get { return _EightyPercent_CI_LowerLimitPercent; }
            set { SetProperty(ref _EightyPercent_CI_LowerLimitPercent, value); }
        }

        public double? EightyPercent_CI_UpperLimitQuantity
        {
            get { return _EightyPercent_CI_UpperLimitQuantity; }
            set { SetProperty(ref _EightyPercent_CI_UpperLimitQuantity, value); }
        }

        public double? EightyPercent_CI_UpperLimitPercent
        {
            get { return _EightyPercent_CI_UpperLimitPercent; }
            set { SetProperty(ref _EightyPercent_CI_UpperLimitPercent, value); }
        }
        #endregion
        //######################################    The 90% Confidence Interval      ############################################
        #region "90% Confidence Interval"
        public double? NinetyPercent_CI_LowerLimitQuantity
        {
            get { return _NinetyPercent_CI_LowerLimitQuantity; }
            set { SetProperty(ref _NinetyPercent_CI_LowerLimitQuantity, value); }
        }

        public double? NinetyPercent_CI_LowerLimitPercent
        {
            get { return _NinetyPercent_CI_LowerLimitPercent; }
            set { SetProperty(ref _NinetyPercent_CI_LowerLimitPercent, value); }
        }

        public double? NinetyPercent_CI_UpperLimitQuantity
        {
            get { return _NinetyPercent_CI_UpperLimitQuantity; }
            set { SetProperty(ref _NinetyPercent_CI_UpperLimitQuantity, value); }
        }

        public double? NinetyPercent_CI_UpperLimitPercent
        {
            get { return _NinetyPercent_CI_UpperLimitPercent; }
            set { SetProperty(ref _NinetyPercent_CI_UpperLimitPercent, value); }
        }
        #endregion
        //######################################    The 95% Confidence Interval      ############################################
        #region "95% Confidence Interval"
        public double? NinetyFivePercent_CI_LowerLimitQuantity
        {
            get { return _NinetyFivePercent_CI_LowerLimitQuantity; }
            set { SetProperty(ref _NinetyFivePercent_CI_LowerLimitQuantity, value); }
        }

        public double? NinetyFivePercent_CI_LowerLimitPercent
        {
            get { return _NinetyFivePercent_CI_LowerLimitPercent; }
            set { SetProperty(ref _NinetyFivePercent_CI_LowerLimitPercent, value); }
        }

        public double? NinetyFivePercent_CI_UpperLimitQuantity
        {
            get { return _NinetyFivePercent_CI_UpperLimitQuantity; }
            set { SetProperty(ref _NinetyFivePercent_CI_UpperLimitQuantity, value); }
        }

        public double? NinetyFivePercent_CI_UpperLimitPercent
        {
            get { return _NinetyFivePercent_CI_UpperLimitPercent; }
            set { SetProperty(ref _NinetyFivePercent_CI_UpperLimitPercent, value); }
        }
        #endregion
        //##################################    The User Selected Confidence Interval       ###########################################
        #region "User Selected Confidence Interval"

        public double? CustomPercent_CI_LowerLimitQuantity
        {
            // Filled from RD.CustomPercent_ConfidenceInterval whatever level type was selected, so
            // the view decides whether to show them.
            get { return _CustomPercent_CI_LowerLimitQuantity; }
            set { SetProperty(ref _CustomPercent_CI_LowerLimitQuantity, value); }
        }

        public double? CustomPercent_CI_LowerLimitPercent
        {
            get { return _CustomPercent_CI_LowerLimitPercent; }
            set { SetProperty(ref _CustomPercent_CI_LowerLimitPercent, value); }
        }

        public double? CustomPercent_CI_UpperLimitQuantity
        {
            get { return _CustomPercent_CI_UpperLimitQuantity; }
            set { SetProperty(ref _CustomPercent_CI_UpperLimitQuantity, value); }
        }

        public double? CustomPercent_CI_UpperLimitPercent
        {
            get { return _CustomPercent_CI_UpperLimitPercent; }
            set { SetProperty(ref _CustomPercent_CI_UpperLimitPercent, value); }
        }

        #endregion

        //######################################    The precision values for the overall estimate       ################################
        #region "The precision values for the overall estimate"

        //The precision of the overall estimate at the 80% confidence level
        public Double? Precision_80PercentCL
        {
            // Like the interval limits, the precision values are nullable and stay null until a
            // report supplies them.
            get { return _Precision_80PercentCL; }
            set { this.SetProperty(ref _Precision_80PercentCL, value); }
        }

        //The precision of the overall estimate at the 90% confidence level
        public Double? Precision_90PercentCL
        {
            get { return _Precision_90PercentCL; }
            set { this.SetProperty(ref _Precision_90PercentCL, value); }
        }

        //The precision of the overall estimate at the 95% confidence level
        public Double? Precision_95PercentCL
        {
            get { return _Precision_95PercentCL; }
            set { this.SetProperty(ref _Precision_95PercentCL, value); }
        }

       
        //The precision of the overall estimate at the user selected confidence level
        public Double? Precision_CustomPercentCL
        {
            get { return _Precision_CustomPercentCL; }
            // Comes from RD.Precision_CustomPercentCL; the matching heading text comes from
            // OverallCIPrecentDesc.
            set { this.SetProperty(ref _Precision_CustomPercentCL, value); }
        }


        #endregion

        public bool TextFileOutput
        {
            get { return _TextFileOutput; }
            // Copied from the report data; within this class nothing else reads it.
            set { this.SetProperty(ref _TextFileOutput, value); }
        }

        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            // Read by OnViewTextCommand, which opens the file only if it exists at this path.
            set { this.SetProperty(ref _TextFileOutputPath, value); }
        }

        public string CustomLimitLabel
        {
            get { return _CustomLimitLabel; }
            set { this.SetProperty(ref _CustomLimitLabel, value); }
        }


        public double CustomConfidenceLevel
        {
            get { return _CustomConfidenceLevel; }
            set
            {
                // SetProperty notifies only on an actual change, but the two notifications below
                // are raised on every set, even when the value is the same.
                SetProperty(ref _CustomConfidenceLevel, value);

                //these two labels need to be updated with the appropriate % label that the confidence level percentage has changed to
                OnPropertyChanged("CIPrecentDesc");  
                OnPropertyChanged("OverallCIPrecentDesc"); 
            }
        }

        public string CIPrecentDesc
        {
            get
            {
                // The n2 format always shows two decimals and uses the current culture's
                // separators; a level of 87.5 gives "87.50% Confidence Level".
                return $"{CustomConfidenceLevel:n2}% Confidence Level";
            }
            
        }
        public string OverallCIPrecentDesc
        {
            // Computed on every read from CustomConfidenceLevel; a level of 90 gives "Overall
            // Precision at 90.00%".
            get { return "Overall Precision at " + $"{CustomConfidenceLevel:n2}%"; }
        }

        public ConfidenceLevelType UserSelectedConfidenceLevelType
        {
            get { return _UserSelectedConfidenceLevelType; }
            // OnNavigatedTo sets this before it decides whether to build CustomLimitLabel.
            set { SetProperty(ref _UserSelectedConfidenceLevelType, value); }
        }



        #endregion
       
        
    }
}
