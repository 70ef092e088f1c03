/*
 * Shows the results of a two-stage appraisal on a report screen. OnNavigatedTo receives a finished
 * RHCTwoStage object under the "ReportData" key, copies its header figures into bindable
 * properties, and uses the data file format to choose which of the Examined, Audited and
 * Difference tabs are visible. The tab visibilities must be set before any display call, because
 * DisplayOverall and DisplaySpecificPrimaryUnit fill only the groups whose tab is visible.
 * Switching UserPrimaryUnitSelectionType runs one of the two display methods, and changing
 * UserSelectedPrimaryUnitIndex refreshes the unit view while Select is active. Three commands
 * navigate home, navigate back to the input view, or open the text output file.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.VariableAppraisal.RHCTwoStageSupport;
using System.Windows.Input;
using System.IO;
using System.Diagnostics;



using System.Data;


using RatStats.Module.Infastructure;


namespace RatStats.Module.Interface.ViewModels.VariableAppraisals
{
    /// <summary>
    /// Bindable view model for the report view. As an INavigationAware target, it gets its data
    /// only through OnNavigatedTo, and every displayed value comes from the RD object that call
    /// stores.
    /// </summary>
    public class RHCTwoStageReportViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Region manager injected by the constructor. GoHome and GoBack use it to swap the view
        /// shown in "PrimaryPageRegion".
        /// </summary>
        private readonly IRegionManager MyRegionManager;


        /// <summary>
        /// Copied from the report in OnNavigatedTo and only shown. The ViewTextCommand handler
        /// checks TextFileOutputPath, not this flag.
        /// </summary>
        private bool _TextFileOutput;
        private bool _ExcelFileOutput;

        #region Variables

        #region OverallVariables
        /// <summary>
        /// Set once per report in OnNavigatedTo, from the summed units in group and from the count
        /// of primary units in the report.
        /// </summary>
        private decimal _PrimaryUnitsInUniverse ;
        private decimal _PrimaryUnitsInSample ;
        /// <summary>
        /// This field and the next sit among the overall values, but DisplaySpecificPrimaryUnit
        /// rewrites them from the selected primary unit.
        /// </summary>
        private decimal _PrimaryUnitSecondarySample;
        private decimal _ExaminedSecondaryUniverseSize;
        /// <summary>
        /// Totals for the whole report, written once in OnNavigatedTo. Changing the unit selection
        /// does not alter them.
        /// </summary>
        private decimal _Overall_SecondaryUniverse ;
        private decimal _Overall_SampleSize;
        private decimal _Overall_PrimaryUnitSize ;
        private decimal _Overall_GroupSize ;
        private decimal _Overall_SumOfExaminedValues ;
        private decimal _Overall_SumOfAuditedValues ;
        private decimal _Overall_SumOfDifferenceValues ;
        #endregion OverallVariables

        #region SpecificUnitVariables
        /// <summary>
        /// Figures for the selected primary unit, rewritten by each call to
        /// DisplaySpecificPrimaryUnit. When the index is -1 they keep their previous values.
        /// </summary>
        private decimal _PrimaryUnit_SecondaryUniverse ;
        private decimal _PrimaryUnit_UnitsInGroup ;
        private decimal _PrimaryUnit_SampleSize ;
        private decimal _PrimaryUnit_PrimaryUnitSize ;
        private decimal _PrimaryUnit_GroupSize ;
        private decimal _PrimaryUnit_SumOfExaminedValues ;
        private decimal _PrimaryUnit_SumOfAuditedValues ;
        private decimal _PrimaryUnit_SumOfDifferenceValues ;
        #endregion SpecificUnitVariables

        #region ExaminedVariables
        /// <summary>
        /// Whole-report Examined statistics. DisplayOverall writes them only while the Examined tab
        /// is visible.
        /// </summary>
        private decimal _ExaminedOverall_TotalVariance;
        private decimal _ExaminedOverall_StandardError;
        private decimal _ExaminedOverall_PointEstimate;
        #endregion ExaminedVariables

        #region AuditedData
        /// <summary>
        /// Whole-report Audited statistics. DisplayOverall writes them only while the Audited tab
        /// is visible.
        /// </summary>
        private decimal _AuditedOverall_TotalVariance;
        private decimal _AuditedOverall_StandardError;
        private decimal _AuditedOverall_PointEstimate;
        #endregion AuditedData

        #region DifferenceVariables
        /// <summary>
        /// Whole-report Difference statistics. DisplayOverall writes them only while the Difference
        /// tab is visible.
        /// </summary>
        private decimal _DifferenceOverall_TotalVariance;
        private decimal _DifferenceOverall_StandardError;
        private decimal _DifferenceOverall_PointEstimate;

        #endregion Differencevariables

        #region SecondaryUniverseVariables
        /// <summary>
        /// Secondary universe size of the selected unit, copied once per visible tab. The Examined
        /// copy is declared with the overall fields above.
        /// </summary>
        private decimal _AuditedSecondaryUniverseSize;
        private decimal _DifferenceSecondaryUniverseSize;

        #endregion SecondaryUniverseVariables


        /// <summary>
        /// Report being shown. A fresh instance exists before any navigation, and OnNavigatedTo
        /// replaces it with the object passed under "ReportData". Both display methods read only
        /// from this object.
        /// </summary>
        RHCTwoStage RD = new RHCTwoStage();
        public int _NumberOfPrimaryUnits;
        /// <summary>
        /// Built in OnNavigatedTo in the same order as RD.MyPrimaryUnits, so a list position is
        /// also the index DisplaySpecificPrimaryUnit uses.
        /// </summary>
        private List<string> _PrimaryUnitIDs = new List<string>();
        /// <summary>
        /// -1 means no unit is chosen. DisplaySpecificPrimaryUnit returns without doing anything
        /// for this value and throws for any other index outside the unit list.
        /// </summary>
        private int _UserSelectedPrimaryUnitIndex = -1;
        

         #endregion Variables

        
        
        /// <summary>
        /// Filled from the selected unit's difference group on every DisplaySpecificPrimaryUnit
        /// call, whichever tabs are visible.
        /// </summary>
        private int _NonZeroDifferences;
        private decimal _SumOfExaminedValues;
        private decimal _SumOfAuditedValues;
        private decimal _SumOfDifferenceValues;

        /// <summary>
        /// Tab to select. OnNavigatedTo sets 0 for Examined, 1 for Audited, 2 for Difference, and 0
        /// when all three tabs are shown.
        /// </summary>
        private int _SelectedTabIndex;
        /// <summary>
        /// These three visibilities also decide which groups the display methods fill. A collapsed
        /// tab's properties keep whatever they last held.
        /// </summary>
        private ControlVisibility _ExaminedTabVisibility ;
        private ControlVisibility _AuditedTabVisibility ;
        private ControlVisibility _DifferenceTabVisibility ;
        

        /// <summary>
        /// Overall or Select. Setting the property runs DisplayOverall or
        /// DisplaySpecificPrimaryUnit.
        /// </summary>
        private PrimaryUnitSelectionType _UserPrimaryUnitSelectionType;
        private DataFileFormatType _SelectedDataFileFormatType;



        /// <summary>
        /// OnNavigatedTo stores these with their "Date: " and "Time: " labels already included.
        /// </summary>
        private string _LogDate = "";
        private string _LogTime = "";
        private string _AuditReviewTitle = "";
        private string _DataFileInputPath = "";
        private string _PrimaryFileInputPath = "";
        /// <summary>
        /// Path that ViewTextCommand opens. The handler does nothing when no file exists there,
        /// which includes the empty starting value.
        /// </summary>
        private string _TextFileOutputPath = "";
        private string _PrimaryUnitID = "";


        /// <summary>
        /// Examined per-group values. DisplaySpecificPrimaryUnit writes the mean, total variance,
        /// point estimate and non-zero count for the selected unit. DisplayOverall writes the
        /// confidence-interval fields below from the whole-report group.
        /// </summary>
        private decimal _ExaminedGroupData_Mean = 0;
        private decimal _ExaminedGroupData_TotalVariance = 0;
        private decimal _ExaminedGroupData_StdDeviation = 0;
        private decimal _ExaminedGroupData_Kurtosis = 0;
        private decimal _ExaminedGroupData_StdErrorMean = 0;
        private decimal _ExaminedGroupData_StdErrorTotal = 0;
        private decimal _ExaminedGroupData_PointEst = 0;
        private int _ExaminedGroupData_NonZeroItems = 0;

        private decimal _ExaminedGroupData_EightyPercent_CI_LowerLimit = 0;
        private decimal _ExaminedGroupData_NinetyPercent_CI_LowerLimit = 0;
        private decimal _ExaminedGroupData_NinetyFivePercent_CI_LowerLimit = 0;

        private decimal _ExaminedGroupData_EightyPercent_CI_UpperLimit = 0;
        private decimal _ExaminedGroupData_NinetyPercent_CI_UpperLimit = 0;
        private decimal _ExaminedGroupData_NinetyFivePercent_CI_UpperLimit = 0;

        private decimal _ExaminedGroupData_EightyPercent_CI_PercisionAmount = 0;
        private decimal _ExaminedGroupData_NinetyPercent_CI_PercisionAmount = 0;
        private decimal _ExaminedGroupData_NinetyFivePercent_CI_PercisionAmount = 0;

        private decimal _ExaminedGroupData_EightyPercent_CI_PercisionPercent = 0;
        private decimal _ExaminedGroupData_NinetyPercent_CI_PercisionPercent = 0;
        private decimal _ExaminedGroupData_NinetyFivePercent_CI_PercisionPercent = 0;

        private decimal _ExaminedGroupData_EightyPercent_CI_TValueUsed = 0;
        private decimal _ExaminedGroupData_NinetyPercent_CI_TValueUsed = 0;
        private decimal _ExaminedGroupData_NinetyFivePercent_CI_TValueUsed = 0;

        /// <summary>
        /// Audited counterpart of the Examined group values. It is filled by the same two methods
        /// under the same tab-visibility rule.
        /// </summary>
        private decimal _AuditedGroupData_Mean = 0;
        private decimal _AuditedGroupData_TotalVariance = 0;
        private decimal _AuditedGroupData_StdDeviation = 0;
        private decimal _AuditedGroupData_Kurtosis = 0;
        private decimal _AuditedGroupData_StdErrorMean = 0;
        private decimal _AuditedGroupData_StdErrorTotal = 0;
        private decimal _AuditedGroupData_PointEst = 0;
        private int _AuditedGroupData_NonZeroItems = 0;

        private decimal _AuditedGroupData_EightyPercent_CI_LowerLimit = 0;
        private decimal _AuditedGroupData_NinetyPercent_CI_LowerLimit = 0;
        private decimal _AuditedGroupData_NinetyFivePercent_CI_LowerLimit = 0;

        private decimal _AuditedGroupData_EightyPercent_CI_UpperLimit = 0;
        private decimal _AuditedGroupData_NinetyPercent_CI_UpperLimit = 0;
        private decimal _AuditedGroupData_NinetyFivePercent_CI_UpperLimit = 0;

        private decimal _AuditedGroupData_EightyPercent_CI_PercisionAmount = 0;
        private decimal _AuditedGroupData_NinetyPercent_CI_PercisionAmount = 0;
        private decimal _AuditedGroupData_NinetyFivePercent_CI_PercisionAmount = 0;

        private decimal _AuditedGroupData_EightyPercent_CI_PercisionPercent = 0;
        private decimal _AuditedGroupData_NinetyPercent_CI_PercisionPercent = 0;
        private decimal _AuditedGroupData_NinetyFivePercent_CI_PercisionPercent = 0;

        private decimal _AuditedGroupData_EightyPercent_CI_TValueUsed = 0;
        private decimal _AuditedGroupData_NinetyPercent_CI_TValueUsed = 0;
        private decimal _AuditedGroupData_NinetyFivePercent_CI_TValueUsed = 0;


        /// <summary>
        /// Difference counterpart of the Examined group values. It is filled by the same two
        /// methods under the same tab-visibility rule.
        /// </summary>
        private decimal _DifferenceGroupData_Mean = 0;
        private decimal _DifferenceGroupData_TotalVariance = 0;
        private decimal _DifferenceGroupData_StdDeviation = 0;
        private decimal _DifferenceGroupData_Kurtosis = 0;
        private decimal _DifferenceGroupData_StdErrorMean = 0;
        private decimal _DifferenceGroupData_StdErrorTotal = 0;
        private decimal _DifferenceGroupData_PointEst = 0;
        private int _DifferenceGroupData_NonZeroItems = 0;

        private decimal _DifferenceGroupData_EightyPercent_CI_LowerLimit = 0;
        private decimal _DifferenceGroupData_NinetyPercent_CI_LowerLimit = 0;
        private decimal _DifferenceGroupData_NinetyFivePercent_CI_LowerLimit = 0;

        private decimal _DifferenceGroupData_EightyPercent_CI_UpperLimit = 0;
        private decimal _DifferenceGroupData_NinetyPercent_CI_UpperLimit = 0;
        private decimal _DifferenceGroupData_NinetyFivePercent_CI_UpperLimit = 0;

        private decimal _DifferenceGroupData_EightyPercent_CI_PercisionAmount = 0;
        private decimal _DifferenceGroupData_NinetyPercent_CI_PercisionAmount = 0;
        private decimal _DifferenceGroupData_NinetyFivePercent_CI_PercisionAmount = 0;

        private decimal _DifferenceGroupData_EightyPercent_CI_PercisionPercent = 0;
        private decimal _DifferenceGroupData_NinetyPercent_CI_PercisionPercent = 0;
        private decimal _DifferenceGroupData_NinetyFivePercent_CI_PercisionPercent = 0;

        private decimal _DifferenceGroupData_EightyPercent_CI_TValueUsed = 0;
        private decimal _DifferenceGroupData_NinetyPercent_CI_TValueUsed = 0;
        private decimal _DifferenceGroupData_NinetyFivePercent_CI_TValueUsed = 0;




        // Constructor & Methods
		
        public RHCTwoStageReportViewModel(IRegionManager regionManager)
        {
            // The region manager must be stored before any command can run, because the home and
            // back handlers navigate through it.
            MyRegionManager = regionManager;
            
     

           
            // Each command takes an untyped argument from the view, and none of the handlers reads
            // it.
            GoHomeCommand = new DelegateCommand<object>(OnGoHomeCommand);
            GoBackCommand = new DelegateCommand<object>(OnGoBackCommand);
            ViewTextCommand = new DelegateCommand<object>(OnViewTextCommand);
            

        }


        public ICommand GoHomeCommand { get; private set; }
        /// <summary>
        /// Replaces the content of "PrimaryPageRegion" with the home view. No parameters are
        /// passed.
        /// </summary>
        private void OnGoHomeCommand(object arg)
        {
    

            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");

        }


        public ICommand GoBackCommand { get; private set; }
        private void OnGoBackCommand(object arg)
        {
            // Tells the input view which view it was reached from.
            NavigationParameters navigationParameters = new NavigationParameters();


            navigationParameters.Add("SourceViewName", "VariableAppraisals.RHCTwoStageReportView");
            // The parameters are joined to the view name by string concatenation. Prism's
            // NavigationParameters turns into a query string, so the target receives roughly
            // "VariableAppraisals.RHCTwoStageView?SourceViewName=VariableAppraisals.RHCTwoStageReportView".
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "VariableAppraisals.RHCTwoStageView" + navigationParameters);


        }


        /// <summary>
        /// Returning true makes Prism reuse this same instance for every navigation to the report
        /// view. Values from an earlier report stay in place unless OnNavigatedTo or a display
        /// method overwrites them.
        /// </summary>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;

        }

        /// <summary>
        /// Nothing is cleared on leaving the view, so the last report's values remain until the
        /// next OnNavigatedTo.
        /// </summary>
        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {



        }

        /// <summary>
        /// Loads a new report. The order matters: header values first, then tab visibilities, then
        /// the unit list, and last the selection. The display methods triggered at the end read the
        /// visibilities and the index set before them.
        /// </summary>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Navigations without a "ReportData" parameter leave every property as it was.
            if ((null != navigationContext.Parameters) && (null != navigationContext.Parameters["ReportData"]))
            {
                



                // A direct cast, so a value of any other type under this key throws
                // InvalidCastException.
                RD = (RHCTwoStage)navigationContext.Parameters["ReportData"];


                AuditReviewTitle = RD.AuditReviewName;

                DataFileInputPath = RD.DataFileInputPath;
                PrimaryFileInputPath = RD.PrimaryFileInputPath;
                TextFileOutput = RD.TextFileOutput;
                TextFileOutputPath = RD.TextFileOutputPath;



                // The inline comments mark these as whole-report values. They are not changed when
                // a single unit is chosen.
                PrimaryUnitsInUniverse = RD.SumUnitsInGroup; // for the "Overall" group
                // The integer count is converted to decimal. For example, a report with 4 primary
                // units shows 4.
                PrimaryUnitsInSample = RD.MyPrimaryUnits.Count;   // for the "Overall" group

                // Sums kept by the report object, copied once and shown unchanged whatever unit is
                // selected.
                Overall_SecondaryUniverse = RD.SumSecondaryUniverse;
                Overall_SampleSize = RD.SumSecondarySample;
                Overall_PrimaryUnitSize = RD.SumPrimaryUnitSize;
                Overall_GroupSize = RD.SumGroupSize;
                // Group sums for the whole dataset, taken from RD.MyDataset rather than from any
                // one primary unit.
                Overall_SumOfExaminedValues = RD.MyDataset.ExaminedGroup.Group_Sum;
                Overall_SumOfDifferenceValues = RD.MyDataset.DifferenceGroup.Group_Sum;
                Overall_SumOfAuditedValues = RD.MyDataset.AuditedGroup.Group_Sum;


                // All tabs start collapsed so that a tab left visible by a previous report on this
                // reused instance does not stay shown.
                ExaminedTabVisibility = ControlVisibility.Collapsed ;
                AuditedTabVisibility = ControlVisibility.Collapsed ;
                DifferenceTabVisibility = ControlVisibility.Collapsed ;

                // ToShortDateString and ToShortTimeString use the current culture, so the format
                // depends on the machine's settings.
                LogDate = "Date: " + RD.LogTime.ToShortDateString();
                LogTime = "Time: " + RD.LogTime.ToShortTimeString();


                

                // Chooses the tab to open and the tab to show. For example, Audited gives
                // SelectedTabIndex 1 and makes only the Audited tab visible.
                switch (RD.SelectedDataFileFormatType)
                {
                    // Only the Examined statistics will be filled by the display methods.
                    case DataFileFormatType.Examined:

                        SelectedTabIndex = 0;                       
                        ExaminedTabVisibility = ControlVisibility.Visible;
                        break;

                    // Only the Audited statistics will be filled. The tab index is 1 even though
                    // it is the only visible tab.
                    case DataFileFormatType.Audited:

                        SelectedTabIndex = 1;
                        AuditedTabVisibility = ControlVisibility.Visible ;
                        break;


                    // Only the Difference statistics will be filled, and the selected tab index is
                    // 2.
                    case DataFileFormatType.Difference:

                       

                        SelectedTabIndex = 2;
                        DifferenceTabVisibility = ControlVisibility.Visible ;
                        break;

                    // Any other format shows all three tabs and opens the first. Both display
                    // methods then fill all three groups.
                    default:
                        SelectedTabIndex = 0;
                        ExaminedTabVisibility = ControlVisibility.Visible;
                        AuditedTabVisibility = ControlVisibility.Visible ;
                        DifferenceTabVisibility = ControlVisibility.Visible ;
                        break;
                }




                // Collects unit IDs in report order, so that position i in the list matches
                // RD.MyPrimaryUnits[i].
                List<string> Temp = new List<string>();
                foreach (RHCTwoStagePrimaryUnit tempPrimaryUnit in RD.MyPrimaryUnits)
                {

                    Temp.Add(tempPrimaryUnit.UnitID);
                }



                // The property is given a whole new list, so bound views see the change through
                // SetProperty.
                PrimaryUnitIDs = Temp;




                // With at least one unit, the first unit is shown. With none, the whole-report
                // view is shown instead.
                if (_PrimaryUnitIDs.Count > 0)
                {
                    // The index must be set before the selection type, or
                    // DisplaySpecificPrimaryUnit would see -1 and return early. If the reused
                    // instance was already in Select mode, this line alone refreshes the display.
                    UserSelectedPrimaryUnitIndex = 0;               
                    // This runs DisplaySpecificPrimaryUnit for unit 0 even if Select was already
                    // the value, because the setter does not check SetProperty's result. In this
                    // branch DisplayOverall is not called, so the overall statistics load only
                    // when the user switches to Overall.
                    UserPrimaryUnitSelectionType = PrimaryUnitSelectionType.Select;
                }

                else
                {
                    // Runs DisplayOverall, which fills the confidence intervals for the visible
                    // tabs.
                    UserPrimaryUnitSelectionType = PrimaryUnitSelectionType.Overall;
                    


                }




                // Set last, from the list just built, so it always matches PrimaryUnitIDs.
                NumberOfPrimaryUnits = _PrimaryUnitIDs.Count ;




            }


        }




        /// <summary>
        /// Unit IDs for the selector, in the same order as RD.MyPrimaryUnits.
        /// </summary>
        public System.Collections.Generic.List<string> PrimaryUnitIDs
        {

            get { return _PrimaryUnitIDs; }
            set
            {
                SetProperty(ref _PrimaryUnitIDs, value);
            }
        }



        public ICommand ViewTextCommand { get; private set; }
        /// <summary>
        /// Checks that the file exists first, so a report run without text output leaves the
        /// command with no effect.
        /// </summary>
        private void OnViewTextCommand(object arg)
        {


            if (File.Exists(TextFileOutputPath))
            {
                // Hands the path to Process.Start. What opens the file depends on how
                // Process.Start treats a non-executable path on the runtime in use.
                Process.Start(TextFileOutputPath);
            }

        }


        #region Properties
        /// <summary>
        /// Position in PrimaryUnitIDs and RD.MyPrimaryUnits. -1 means nothing is selected.
        /// </summary>
        public int UserSelectedPrimaryUnitIndex
        {
            get
            {
                return _UserSelectedPrimaryUnitIndex;

            }
            set
            {
                // The value is stored before the display runs, because DisplaySpecificPrimaryUnit
                // reads the field, not a parameter.
                SetProperty(ref _UserSelectedPrimaryUnitIndex, value);

                // In Overall mode the new index is only stored. Switching back to Select later
                // displays it through the selection-type setter.
                if (_UserPrimaryUnitSelectionType == PrimaryUnitSelectionType.Select)
                {
                    DisplaySpecificPrimaryUnit();
                }



            }

        }


       



        /// <summary>
        /// Already carries the "Date: " label from OnNavigatedTo.
        /// </summary>
        public string LogDate
        {
            get { return _LogDate; }
            set
            {
                SetProperty(ref _LogDate, value);
            }
        }

        public string LogTime
        {
            get { return _LogTime; }
            set
            {
                SetProperty(ref _LogTime, value);
            }

            
        }


        /// <summary>
        /// Name of the audit review, copied from the report.
        /// </summary>
        public string AuditReviewTitle
        {
            get { return _AuditReviewTitle; }
            set
            {
                SetProperty(ref _AuditReviewTitle, value);
            }
        }

        /// <summary>
        /// Input file paths, copied from the report for display only.
        /// </summary>
        public string DataFileInputPath
        {
            get { return _DataFileInputPath; }
            set
            {
                SetProperty(ref _DataFileInputPath, value);
            }
        }


        public string PrimaryFileInputPath
        {
            get { return _PrimaryFileInputPath; }
            set
            {
                SetProperty(ref _PrimaryFileInputPath, value);
            }
        }


        /// <summary>
        /// Flag copied from the report. ViewTextCommand goes by the path, not this flag.
        /// </summary>
        public bool TextFileOutput
        {
            get { return _TextFileOutput; }
            set
            {
                SetProperty(ref _TextFileOutput, value);
            }
        }


        /// <summary>
        /// Path opened by ViewTextCommand, copied from the report.
        /// </summary>
        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            set
            {
                SetProperty(ref _TextFileOutputPath, value);
            }
        }

         public bool ExcelFileOutput
        {
            get { return _ExcelFileOutput; }
            set
            {
                SetProperty(ref _ExcelFileOutput, value);
            }
        }




         /// <summary>
         /// Set from RD.SumUnitsInGroup in OnNavigatedTo.
         /// </summary>
         public decimal PrimaryUnitsInUniverse
         {
             get { return _PrimaryUnitsInUniverse; }
             set
             {
                 SetProperty(ref _PrimaryUnitsInUniverse, value);
             }
         }


         /// <summary>
         /// Number of entries in RD.MyPrimaryUnits, converted to decimal.
         /// </summary>
         public decimal PrimaryUnitsInSample
         {
             get { return _PrimaryUnitsInSample; }
             set
             {
                 SetProperty(ref _PrimaryUnitsInSample, value);
             }
         }

         /// <summary>
         /// Secondary sample of the selected unit. DisplaySpecificPrimaryUnit writes the same value
         /// to PrimaryUnit_SampleSize.
         /// </summary>
         public decimal PrimaryUnitSecondarySample
         {
             get { return _PrimaryUnitSecondarySample; }
             set
             {
                 SetProperty(ref _PrimaryUnitSecondarySample, value);
             }
         }

        

        


        #region OverallProperties

         /// <summary>
         /// Secondary universe of the selected unit, filled only while the Examined tab is visible.
         /// </summary>
         public decimal ExaminedSecondaryUniverseSize
         {
             get { return _ExaminedSecondaryUniverseSize; }
             set
             {
                 SetProperty(ref _ExaminedSecondaryUniverseSize, value);
             }
         }


         /// <summary>
         /// Whole-report secondary universe, from RD.SumSecondaryUniverse.
         /// </summary>
         public decimal Overall_SecondaryUniverse
        {
            get { return _Overall_SecondaryUniverse; }
            set
            {
                SetProperty(ref _Overall_SecondaryUniverse, value);
            }
        }



         /// <summary>
         /// Whole-report secondary sample total, from RD.SumSecondarySample.
         /// </summary>
         public decimal Overall_SampleSize
         {
             get { return _Overall_SampleSize; }
             set
             {
                 SetProperty(ref _Overall_SampleSize, value);
             }
         }


        /// <summary>
        /// Whole-report primary unit size, from RD.SumPrimaryUnitSize.
        /// </summary>
        public decimal Overall_PrimaryUnitSize
        {
            get { return _Overall_PrimaryUnitSize; }
            set
            {
                SetProperty(ref _Overall_PrimaryUnitSize, value);
            }
        }


        /// <summary>
        /// Whole-report group size, from RD.SumGroupSize.
        /// </summary>
        public decimal Overall_GroupSize
        {
            get { return _Overall_GroupSize; }
            set
            {
                SetProperty(ref _Overall_GroupSize, value);
            }
        }


        /// <summary>
        /// Dataset-wide sums of examined, audited and difference values, from the Group_Sum of each
        /// RD.MyDataset group.
        /// </summary>
        public decimal Overall_SumOfExaminedValues
        {
            get { return _Overall_SumOfExaminedValues; }
            set
            {
                SetProperty(ref _Overall_SumOfExaminedValues, value);
            }
        }


        public decimal Overall_SumOfAuditedValues
        {
            get { return _Overall_SumOfAuditedValues; }
            set
            {
                SetProperty(ref _Overall_SumOfAuditedValues, value);
            }
        }



        public decimal Overall_SumOfDifferenceValues
        {
            get { return _Overall_SumOfDifferenceValues; }
            set
            {
                SetProperty(ref _Overall_SumOfDifferenceValues, value);
            }
        }

        #endregion OverallProperties


        #region SpecificUnitProperties
        /// <summary>
        /// Per-unit figures copied from RD.MyPrimaryUnits at the selected index.
        /// </summary>
        public decimal PrimaryUnit_SecondaryUniverse
        {
            get { return _PrimaryUnit_SecondaryUniverse; }
            set
            {
                SetProperty(ref _PrimaryUnit_SecondaryUniverse, value);
            }
        }

        public decimal PrimaryUnit_UnitsInGroup
        {
            get { return _PrimaryUnit_UnitsInGroup; }
            set
            {
                SetProperty(ref _PrimaryUnit_UnitsInGroup, value);
            }
        }

        /// <summary>
        /// Holds the same SecondarySample value as PrimaryUnitSecondarySample.
        /// </summary>
        public decimal PrimaryUnit_SampleSize
        {
            get { return _PrimaryUnit_SampleSize; }
            set
            {
                SetProperty(ref _PrimaryUnit_SampleSize, value);
            }
        }

        public decimal PrimaryUnit_PrimaryUnitSize
        {
            get { return _PrimaryUnit_PrimaryUnitSize; }
            set
            {
                SetProperty(ref _PrimaryUnit_PrimaryUnitSize, value);
            }
        }

        public decimal PrimaryUnit_GroupSize
        {
            get { return _PrimaryUnit_GroupSize; }
            set
            {
                SetProperty(ref _PrimaryUnit_GroupSize, value);
            }
        }

        /// <summary>
        /// Per-unit group sums, written for all three groups whichever tabs are visible.
        /// </summary>
        public decimal PrimaryUnit_SumOfExaminedValues
        {
            get { return _PrimaryUnit_SumOfExaminedValues; }
            set
            {
                SetProperty(ref _PrimaryUnit_SumOfExaminedValues, value);
            }
        }

        public decimal PrimaryUnit_SumOfAuditedValues
        {
            get { return _PrimaryUnit_SumOfAuditedValues; }
            set
            {
                SetProperty(ref _PrimaryUnit_SumOfAuditedValues, value);
            }
        }

        public decimal PrimaryUnit_SumOfDifferenceValues
        {
            get { return _PrimaryUnit_SumOfDifferenceValues; }
            set
            {
                SetProperty(ref _PrimaryUnit_SumOfDifferenceValues, value);
            }
        }

        #endregion SpecificUnitProperties


        #region ExaminedProperties
        
        /// <summary>
        /// Written by DisplayOverall from RD.OverallExaminedGroup, and only while the Examined tab
        /// is visible.
        /// </summary>
        public decimal ExaminedOverall_TotalVariance
        {
            get { return _ExaminedOverall_TotalVariance; }
            set
            {
                SetProperty(ref _ExaminedOverall_TotalVariance, value);
            }
        }

        public decimal ExaminedOverall_StandardError
        {
            get { return _ExaminedOverall_StandardError; }
            set
            {
                SetProperty(ref _ExaminedOverall_StandardError, value);
            }
        }

        public decimal ExaminedOverall_PointEstimate
        {
            get { return _ExaminedOverall_PointEstimate; }
            set
            {
                SetProperty(ref _ExaminedOverall_PointEstimate, value);
            }
        }

        #endregion  ExaminedProperties


        #region AuditedProperties

        
        /// <summary>
        /// Written by DisplayOverall from RD.OverallAuditedGroup, and only while the Audited tab is
        /// visible.
        /// </summary>
        public decimal AuditedOverall_TotalVariance
        {
            get { return _AuditedOverall_TotalVariance; }
            set
            {
                SetProperty(ref _AuditedOverall_TotalVariance, value);
            }
        }

        public decimal AuditedOverall_StandardError
        {
            get { return _AuditedOverall_StandardError; }
            set
            {
                SetProperty(ref _AuditedOverall_StandardError, value);
            }
        }

        public decimal AuditedOverall_PointEstimate
        {
            get { return _AuditedOverall_PointEstimate; }
            set
            {
                SetProperty(ref _AuditedOverall_PointEstimate, value);
            }
        }

        #endregion  AuditedProperties


        #region DifferenceProperties

        /// <summary>
        /// Written by DisplayOverall from RD.OverallDifferenceGroup, and only while the Difference
        /// tab is visible.
        /// </summary>
        public decimal DifferenceOverall_TotalVariance
        {
            get { return _DifferenceOverall_TotalVariance; }
            set
            {
                SetProperty(ref _DifferenceOverall_TotalVariance, value);
            }
        }

        public decimal DifferenceOverall_StandardError
        {
            get { return _DifferenceOverall_StandardError; }
            set
            {
                SetProperty(ref _DifferenceOverall_StandardError, value);
            }
        }

        public decimal DifferenceOverall_PointEstimate
        {
            get { return _DifferenceOverall_PointEstimate; }
            set
            {
                SetProperty(ref _DifferenceOverall_PointEstimate, value);
            }
        }

        #endregion  DifferenceProperties




        #region SecondaryUniverseProperties

        
        /// <summary>
        /// Both are copied from the selected unit's SecondaryUniverse, each only while its own tab
        /// is visible.
        /// </summary>
        public decimal AuditedSecondaryUniverseSize
        {
            get { return _AuditedSecondaryUniverseSize; }
            set
            {
                SetProperty(ref _AuditedSecondaryUniverseSize, value);
            }
        }

        public decimal DifferenceSecondaryUniverseSize
        {
            get { return _DifferenceSecondaryUniverseSize; }
            set
            {
                SetProperty(ref _DifferenceSecondaryUniverseSize, value);
            }
        }

        #endregion  SecondaryUniverseProperties



        /// <summary>
        /// Set at the end of OnNavigatedTo from the unit ID list.
        /// </summary>
        public int NumberOfPrimaryUnits
        {
            get { return _NumberOfPrimaryUnits ; }
            set
            {
                SetProperty(ref _NumberOfPrimaryUnits, value);
            }
        }

        /// <summary>
        /// Non-zero count of the selected unit's difference group.
        /// </summary>
        public int NonZeroDifferences
        {
            get { return _NonZeroDifferences; }
            set
            {
                SetProperty(ref _NonZeroDifferences, value);
            }
        }



        public decimal SumOfExaminedValues
        {
            get { return _SumOfExaminedValues; }
            set
            {
                SetProperty(ref _SumOfExaminedValues, value);
            }

        }



        public decimal SumOfAuditedValues
        {
            get { return _SumOfAuditedValues; }
            set
            {
                SetProperty(ref _SumOfAuditedValues, value);
            }

        }

        public decimal SumOfDifferenceValues
        {
            get { return _SumOfDifferenceValues; }
            set
            {
                SetProperty(ref _SumOfDifferenceValues, value);
            }
        }



        /// <summary>
        /// 0, 1 or 2, as chosen by the format switch in OnNavigatedTo.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return _SelectedTabIndex; }
            set
            {
                SetProperty(ref _SelectedTabIndex, value);
            }
        }



        /// <summary>
        /// Besides showing or hiding the tab, each visibility decides whether the display methods
        /// fill that group.
        /// </summary>
        public ControlVisibility ExaminedTabVisibility
        {
            get { return _ExaminedTabVisibility; }
            set
            {
                SetProperty(ref _ExaminedTabVisibility, value);
            }
            
        }



        public ControlVisibility AuditedTabVisibility
        {
            get { return _AuditedTabVisibility; }
            set
            {
                SetProperty(ref _AuditedTabVisibility, value);
            }
            
        }

        public ControlVisibility DifferenceTabVisibility
        {
            get { return _DifferenceTabVisibility; }
            set
            {
                SetProperty(ref _DifferenceTabVisibility, value);
            }

        }



        /// <summary>
        /// Setting this property always runs a display method, even when the value does not change,
        /// because SetProperty's result is ignored.
        /// </summary>
        public PrimaryUnitSelectionType UserPrimaryUnitSelectionType
        {
            get { return _UserPrimaryUnitSelectionType; }
            set
            {
                SetProperty(ref _UserPrimaryUnitSelectionType, value);

                
                // Overall refreshes the whole-report statistics and confidence intervals.
                if (value == PrimaryUnitSelectionType.Overall)
                {                   
                    DisplayOverall();                   
                }

                else if (value == PrimaryUnitSelectionType.Select)
                {                  
                    // Select refreshes the unit figures at the stored index. At -1 nothing is
                    // shown.
                    DisplaySpecificPrimaryUnit();
                    
                }

            }

        }


        /// <summary>
        /// ID of the unit currently shown, taken from RD.MyPrimaryUnits at the selected index.
        /// </summary>
        public string PrimaryUnitID
        {
            get { return _PrimaryUnitID; }
            set
            {
                SetProperty(ref _PrimaryUnitID, value);
            }
        }


        #region Visibility

        public DataFileFormatType SelectedDataFileFormatType
        {
            get { return _SelectedDataFileFormatType; }
            set
            {
                SetProperty(ref _SelectedDataFileFormatType, value);

            }

        }


        
        #endregion Visibility


        /// <summary>
        /// Mean of the selected unit's examined group, filled by DisplaySpecificPrimaryUnit.
        /// </summary>
        public decimal ExaminedGroupData_Mean
        {
            get { return _ExaminedGroupData_Mean; }
            set
            {
                SetProperty(ref _ExaminedGroupData_Mean, value);
            }
        }


        /// <summary>
        /// Filled from the unit's OverallClusterVariance, not from a separate variance value.
        /// </summary>
        public decimal ExaminedGroupData_TotalVariance
        {
            get { return _ExaminedGroupData_TotalVariance; }
            set
            {
                SetProperty(ref _ExaminedGroupData_TotalVariance, value);
            }
        }


        public decimal ExaminedGroupData_StdDeviation
        {
            get { return _ExaminedGroupData_StdDeviation; }
            set
            {
                SetProperty(ref _ExaminedGroupData_StdDeviation, value);
            }
        }


        public decimal ExaminedGroupData_Kurtosis
        {
            get { return _ExaminedGroupData_Kurtosis; }
            set
            {
                SetProperty(ref _ExaminedGroupData_Kurtosis, value);
            }
        }


        public decimal ExaminedGroupData_StdErrorMean
        {
            get { return _ExaminedGroupData_StdErrorMean; }
            set
            {
                SetProperty(ref _ExaminedGroupData_StdErrorMean, value);
            }
        }

        public decimal ExaminedGroupData_StdErrorTotal
        {
            get { return _ExaminedGroupData_StdErrorTotal; }
            set
            {
                SetProperty(ref _ExaminedGroupData_StdErrorTotal, value);
            }
        }

        /// <summary>
        /// Point estimate of the selected unit's examined group.
        /// </summary>
        public decimal ExaminedGroupData_PointEst
        {
            get { return _ExaminedGroupData_PointEst; }
            set
            {
                SetProperty(ref _ExaminedGroupData_PointEst, value);
            }
        }

        /// <summary>
        /// Non-zero item count of the selected unit's examined group.
        /// </summary>
        public int ExaminedGroupData_NonZeroItems
        {
            get { return _ExaminedGroupData_NonZeroItems; }
            set
            {
                SetProperty(ref _ExaminedGroupData_NonZeroItems, value);
            }
        }



        /// <summary>
        /// Confidence limits of the whole-report examined group. DisplayOverall writes them, and
        /// unit selection does not change them.
        /// </summary>
        public decimal ExaminedGroupData_EightyPercent_CI_LowerLimit
        {
            get { return _ExaminedGroupData_EightyPercent_CI_LowerLimit; }
            set
            {
                SetProperty(ref _ExaminedGroupData_EightyPercent_CI_LowerLimit, value);
            }
        }


        public decimal ExaminedGroupData_NinetyPercent_CI_LowerLimit
        {
            get { return _ExaminedGroupData_NinetyPercent_CI_LowerLimit; }
            set
            {
                SetProperty(ref _ExaminedGroupData_NinetyPercent_CI_LowerLimit, value);
            }
        }

        public decimal ExaminedGroupData_NinetyFivePercent_CI_LowerLimit
        {
            get { return _ExaminedGroupData_NinetyFivePercent_CI_LowerLimit; }
            set
            {
                SetProperty(ref _ExaminedGroupData_NinetyFivePercent_CI_LowerLimit, value);
            }
        }



        public decimal ExaminedGroupData_EightyPercent_CI_UpperLimit
        {
            get { return _ExaminedGroupData_EightyPercent_CI_UpperLimit; }
            set
            {
                SetProperty(ref _ExaminedGroupData_EightyPercent_CI_UpperLimit, value);
            }
        }

        public decimal ExaminedGroupData_NinetyPercent_CI_UpperLimit
        {
            get { return _ExaminedGroupData_NinetyPercent_CI_UpperLimit; }
            set
            {
                SetProperty(ref _ExaminedGroupData_NinetyPercent_CI_UpperLimit, value);
            }
        }

        public decimal ExaminedGroupData_NinetyFivePercent_CI_UpperLimit
        {
            get { return _ExaminedGroupData_NinetyFivePercent_CI_UpperLimit; }
            set
            {
                SetProperty(ref _ExaminedGroupData_NinetyFivePercent_CI_UpperLimit, value);
            }
        }


        

        /// <summary>
        /// Precision amounts are copied unchanged from each confidence object.
        /// </summary>
        public decimal ExaminedGroupData_EightyPercent_CI_PercisionAmount
        {
            get { return _ExaminedGroupData_EightyPercent_CI_PercisionAmount; }
            set
            {
                SetProperty(ref _ExaminedGroupData_EightyPercent_CI_PercisionAmount, value);
            }
        }

        public decimal ExaminedGroupData_NinetyPercent_CI_PercisionAmount
        {
            get { return _ExaminedGroupData_NinetyPercent_CI_PercisionAmount; }
            set
            {
                SetProperty(ref _ExaminedGroupData_NinetyPercent_CI_PercisionAmount, value);
            }
        }

        public decimal ExaminedGroupData_NinetyFivePercent_CI_PercisionAmount
        {
            get { return _ExaminedGroupData_NinetyFivePercent_CI_PercisionAmount; }
            set
            {
                SetProperty(ref _ExaminedGroupData_NinetyFivePercent_CI_PercisionAmount, value);
            }
        }



        /// <summary>
        /// Stored already multiplied by 100 by DisplayOverall.
        /// </summary>
        public decimal ExaminedGroupData_EightyPercent_CI_PercisionPercent
        {
            get { return _ExaminedGroupData_EightyPercent_CI_PercisionPercent; }
            set
            {
                SetProperty(ref _ExaminedGroupData_EightyPercent_CI_PercisionPercent, value);
            }
        }


        public decimal ExaminedGroupData_NinetyPercent_CI_PercisionPercent
        {
            get { return _ExaminedGroupData_NinetyPercent_CI_PercisionPercent; }
            set
            {
                SetProperty(ref _ExaminedGroupData_NinetyPercent_CI_PercisionPercent, value);
            }
        }

        public decimal ExaminedGroupData_NinetyFivePercent_CI_PercisionPercent
        {
            get { return _ExaminedGroupData_NinetyFivePercent_CI_PercisionPercent; }
            set
            {
                SetProperty(ref _ExaminedGroupData_NinetyFivePercent_CI_PercisionPercent, value);
            }
        }



        /// <summary>
        /// Receives RD.ZVAL80, RD.ZVAL90 or RD.ZVAL95. The same values also go to the Audited and
        /// Difference groups.
        /// </summary>
        public decimal ExaminedGroupData_EightyPercent_CI_TValueUsed
        {
            get { return _ExaminedGroupData_EightyPercent_CI_TValueUsed; }
            set
            {
                SetProperty(ref _ExaminedGroupData_EightyPercent_CI_TValueUsed, value);
            }
        }


        public decimal ExaminedGroupData_NinetyPercent_CI_TValueUsed
        {
            get { return _ExaminedGroupData_NinetyPercent_CI_TValueUsed; }
            set
            {
                SetProperty(ref _ExaminedGroupData_NinetyPercent_CI_TValueUsed, value);
            }
        }

        public decimal ExaminedGroupData_NinetyFivePercent_CI_TValueUsed
        {
            get { return _ExaminedGroupData_NinetyFivePercent_CI_TValueUsed; }
            set
            {
                SetProperty(ref _ExaminedGroupData_NinetyFivePercent_CI_TValueUsed, value);
            }
        }





        /// <summary>
        /// Audited group values for the selected unit, filled while the Audited tab is visible.
        /// </summary>
        public decimal AuditedGroupData_Mean
        {
            get { return _AuditedGroupData_Mean; }
            set
            {
                SetProperty(ref _AuditedGroupData_Mean, value);
            }
        }


        public decimal AuditedGroupData_TotalVariance
        {
            get { return _AuditedGroupData_TotalVariance; }
            set
            {
                SetProperty(ref _AuditedGroupData_TotalVariance, value);
            }
        }


        public decimal AuditedGroupData_StdDeviation
        {
            get { return _AuditedGroupData_StdDeviation; }
            set
            {
                SetProperty(ref _AuditedGroupData_StdDeviation, value);
            }
        }


        public decimal AuditedGroupData_Kurtosis
        {
            get { return _AuditedGroupData_Kurtosis; }
            set
            {
                SetProperty(ref _AuditedGroupData_Kurtosis, value);
            }
        }


        public decimal AuditedGroupData_StdErrorMean
        {
            get { return _AuditedGroupData_StdErrorMean; }
            set
            {
                SetProperty(ref _AuditedGroupData_StdErrorMean, value);
            }
        }

        public decimal AuditedGroupData_StdErrorTotal
        {
            get { return _AuditedGroupData_StdErrorTotal; }
            set
            {
                SetProperty(ref _AuditedGroupData_StdErrorTotal, value);
            }
        }


        public decimal AuditedGroupData_PointEst
        {
            get { return _AuditedGroupData_PointEst; }
            set
            {
                SetProperty(ref _AuditedGroupData_PointEst, value);
            }
        }

        public int AuditedGroupData_NonZeroItems
        {
            get { return _AuditedGroupData_NonZeroItems; }
            set
            {
                SetProperty(ref _AuditedGroupData_NonZeroItems, value);
            }
        }

        /// <summary>
        /// Whole-report audited confidence limits, written by DisplayOverall.
        /// </summary>
        public decimal AuditedGroupData_EightyPercent_CI_LowerLimit
        {
            get { return _AuditedGroupData_EightyPercent_CI_LowerLimit; }
            set
            {
                SetProperty(ref _AuditedGroupData_EightyPercent_CI_LowerLimit, value);
            }
        }


        public decimal AuditedGroupData_NinetyPercent_CI_LowerLimit
        {
            get { return _AuditedGroupData_NinetyPercent_CI_LowerLimit; }
            set
            {
                SetProperty(ref _AuditedGroupData_NinetyPercent_CI_LowerLimit, value);
            }
        }

        public decimal AuditedGroupData_NinetyFivePercent_CI_LowerLimit
        {
            get { return _AuditedGroupData_NinetyFivePercent_CI_LowerLimit; }
            set
            {
                SetProperty(ref _AuditedGroupData_NinetyFivePercent_CI_LowerLimit, value);
            }
        }


        public decimal AuditedGroupData_EightyPercent_CI_UpperLimit
        {
            get { return _AuditedGroupData_EightyPercent_CI_UpperLimit; }
            set
            {
                SetProperty(ref _AuditedGroupData_EightyPercent_CI_UpperLimit, value);
            }
        }

        public decimal AuditedGroupData_NinetyPercent_CI_UpperLimit
        {
            get { return _AuditedGroupData_NinetyPercent_CI_UpperLimit; }
            set
            {
                SetProperty(ref _AuditedGroupData_NinetyPercent_CI_UpperLimit, value);
            }
        }

        public decimal AuditedGroupData_NinetyFivePercent_CI_UpperLimit
        {
            get { return _AuditedGroupData_NinetyFivePercent_CI_UpperLimit; }
            set
            {
                SetProperty(ref _AuditedGroupData_NinetyFivePercent_CI_UpperLimit, value);
            }
        }




        public decimal AuditedGroupData_EightyPercent_CI_PercisionAmount
        {
            get { return _AuditedGroupData_EightyPercent_CI_PercisionAmount; }
            set
            {
                SetProperty(ref _AuditedGroupData_EightyPercent_CI_PercisionAmount, value);
            }
        }

        public decimal AuditedGroupData_NinetyPercent_CI_PercisionAmount
        {
            get { return _AuditedGroupData_NinetyPercent_CI_PercisionAmount; }
            set
            {
                SetProperty(ref _AuditedGroupData_NinetyPercent_CI_PercisionAmount, value);
            }
        }

        public decimal AuditedGroupData_NinetyFivePercent_CI_PercisionAmount
        {
            get { return _AuditedGroupData_NinetyFivePercent_CI_PercisionAmount; }
            set
            {
                SetProperty(ref _AuditedGroupData_NinetyFivePercent_CI_PercisionAmount, value);
            }
        }


        /// <summary>
        /// Stored already multiplied by 100 by DisplayOverall.
        /// </summary>
        public decimal AuditedGroupData_EightyPercent_CI_PercisionPercent
        {
            get { return _AuditedGroupData_EightyPercent_CI_PercisionPercent; }
            set
            {
                SetProperty(ref _AuditedGroupData_EightyPercent_CI_PercisionPercent, value);
            }
        }


        public decimal AuditedGroupData_NinetyPercent_CI_PercisionPercent
        {
            get { return _AuditedGroupData_NinetyPercent_CI_PercisionPercent; }
            set
            {
                SetProperty(ref _AuditedGroupData_NinetyPercent_CI_PercisionPercent, value);
            }
        }

        public decimal AuditedGroupData_NinetyFivePercent_CI_PercisionPercent
        {
            get { return _AuditedGroupData_NinetyFivePercent_CI_PercisionPercent; }
            set
            {
                SetProperty(ref _AuditedGroupData_NinetyFivePercent_CI_PercisionPercent, value);
            }
        }

        

        public decimal AuditedGroupData_EightyPercent_CI_TValueUsed
        {
            get { return _AuditedGroupData_EightyPercent_CI_TValueUsed; }
            set
            {
                SetProperty(ref _AuditedGroupData_EightyPercent_CI_TValueUsed, value);
            }
        }


        public decimal AuditedGroupData_NinetyPercent_CI_TValueUsed
        {
            get { return _AuditedGroupData_NinetyPercent_CI_TValueUsed; }
            set
            {
                SetProperty(ref _AuditedGroupData_NinetyPercent_CI_TValueUsed, value);
            }
        }

        public decimal AuditedGroupData_NinetyFivePercent_CI_TValueUsed
        {
            get { return _AuditedGroupData_NinetyFivePercent_CI_TValueUsed; }
            set
            {
                SetProperty(ref _AuditedGroupData_NinetyFivePercent_CI_TValueUsed, value);
            }
        }









        /// <summary>
        /// Difference group values for the selected unit, filled while the Difference tab is
        /// visible.
        /// </summary>
        public decimal DifferenceGroupData_Mean
        {
            get { return _DifferenceGroupData_Mean; }
            set
            {
                SetProperty(ref _DifferenceGroupData_Mean, value);
            }
        }


        public decimal DifferenceGroupData_TotalVariance
        {
            get { return _DifferenceGroupData_TotalVariance; }
            set
            {
                SetProperty(ref _DifferenceGroupData_TotalVariance, value);
            }
        }


        public decimal DifferenceGroupData_StdDeviation
        {
            get { return _DifferenceGroupData_StdDeviation; }
            set
            {
                SetProperty(ref _DifferenceGroupData_StdDeviation, value);
            }
        }


        public decimal DifferenceGroupData_Kurtosis
        {
            get { return _DifferenceGroupData_Kurtosis; }
            set
            {
                SetProperty(ref _DifferenceGroupData_Kurtosis, value);
            }
        }


        public decimal DifferenceGroupData_StdErrorMean
        {
            get { return _DifferenceGroupData_StdErrorMean; }
            set
            {
                SetProperty(ref _DifferenceGroupData_StdErrorMean, value);
            }
        }

        public decimal DifferenceGroupData_StdErrorTotal
        {
            get { return _DifferenceGroupData_StdErrorTotal; }
            set
            {
                SetProperty(ref _DifferenceGroupData_StdErrorTotal, value);
            }
        }


        public decimal DifferenceGroupData_PointEst
        {
            get { return _DifferenceGroupData_PointEst; }
            set
            {
                SetProperty(ref _DifferenceGroupData_PointEst, value);
            }
        }

        /// <summary>
        /// Holds the same value as NonZeroDifferences when the Difference tab is visible.
        /// </summary>
        public int DifferenceGroupData_NonZeroItems
        {
            get { return _DifferenceGroupData_NonZeroItems; }
            set
            {
                SetProperty(ref _DifferenceGroupData_NonZeroItems, value);
            }
        }

        /// <summary>
        /// Whole-report difference confidence limits, written by DisplayOverall.
        /// </summary>
        public decimal DifferenceGroupData_EightyPercent_CI_LowerLimit
        {
            get { return _DifferenceGroupData_EightyPercent_CI_LowerLimit; }
            set
            {
                SetProperty(ref _DifferenceGroupData_EightyPercent_CI_LowerLimit, value);
            }
        }


        public decimal DifferenceGroupData_NinetyPercent_CI_LowerLimit
        {
            get { return _DifferenceGroupData_NinetyPercent_CI_LowerLimit; }
            set
            {
                SetProperty(ref _DifferenceGroupData_NinetyPercent_CI_LowerLimit, value);
            }
        }

        public decimal DifferenceGroupData_NinetyFivePercent_CI_LowerLimit
        {
            get { return _DifferenceGroupData_NinetyFivePercent_CI_LowerLimit; }
            set
            {
                SetProperty(ref _DifferenceGroupData_NinetyFivePercent_CI_LowerLimit, value);
            }
        }


        public decimal DifferenceGroupData_EightyPercent_CI_UpperLimit
        {
            get { return _DifferenceGroupData_EightyPercent_CI_UpperLimit; }
            set
            {
                SetProperty(ref _DifferenceGroupData_EightyPercent_CI_UpperLimit, value);
            }
        }

        public decimal DifferenceGroupData_NinetyPercent_CI_UpperLimit
        {
            get { return _DifferenceGroupData_NinetyPercent_CI_UpperLimit; }
            set
            {
                SetProperty(ref _DifferenceGroupData_NinetyPercent_CI_UpperLimit, value);
            }
        }

        public decimal DifferenceGroupData_NinetyFivePercent_CI_UpperLimit
        {
            get { return _DifferenceGroupData_NinetyFivePercent_CI_UpperLimit; }
            set
            {
                SetProperty(ref _DifferenceGroupData_NinetyFivePercent_CI_UpperLimit, value);
            }
        }




        public decimal DifferenceGroupData_EightyPercent_CI_PercisionAmount
        {
            get { return _DifferenceGroupData_EightyPercent_CI_PercisionAmount; }
            set
            {
                SetProperty(ref _DifferenceGroupData_EightyPercent_CI_PercisionAmount, value);
            }
        }

        public decimal DifferenceGroupData_NinetyPercent_CI_PercisionAmount
        {
            get { return _DifferenceGroupData_NinetyPercent_CI_PercisionAmount; }
            set
            {
                SetProperty(ref _DifferenceGroupData_NinetyPercent_CI_PercisionAmount, value);
            }
        }

        public decimal DifferenceGroupData_NinetyFivePercent_CI_PercisionAmount
        {
            get { return _DifferenceGroupData_NinetyFivePercent_CI_PercisionAmount; }
            set
            {
                SetProperty(ref _DifferenceGroupData_NinetyFivePercent_CI_PercisionAmount, value);
            }
        }



        /// <summary>
        /// Stored already multiplied by 100 by DisplayOverall.
        /// </summary>
        public decimal DifferenceGroupData_EightyPercent_CI_PercisionPercent
        {
            get { return _DifferenceGroupData_EightyPercent_CI_PercisionPercent; }
            set
            {
                SetProperty(ref _DifferenceGroupData_EightyPercent_CI_PercisionPercent, value);
            }
        }


        public decimal DifferenceGroupData_NinetyPercent_CI_PercisionPercent
        {
            get { return _DifferenceGroupData_NinetyPercent_CI_PercisionPercent; }
            set
            {
                SetProperty(ref _DifferenceGroupData_NinetyPercent_CI_PercisionPercent, value);
            }
        }

        public decimal DifferenceGroupData_NinetyFivePercent_CI_PercisionPercent
        {
            get { return _DifferenceGroupData_NinetyFivePercent_CI_PercisionPercent; }
            set
            {
                SetProperty(ref _DifferenceGroupData_NinetyFivePercent_CI_PercisionPercent, value);
            }
        }

        

        public decimal DifferenceGroupData_EightyPercent_CI_TValueUsed
        {
            get { return _DifferenceGroupData_EightyPercent_CI_TValueUsed; }
            set
            {
                SetProperty(ref _DifferenceGroupData_EightyPercent_CI_TValueUsed, value);
            }
        }


        public decimal DifferenceGroupData_NinetyPercent_CI_TValueUsed
        {
            get { return _DifferenceGroupData_NinetyPercent_CI_TValueUsed; }
            set
            {
                SetProperty(ref _DifferenceGroupData_NinetyPercent_CI_TValueUsed, value);
            }
        }

        public decimal DifferenceGroupData_NinetyFivePercent_CI_TValueUsed
        {
            get { return _DifferenceGroupData_NinetyFivePercent_CI_TValueUsed; }
            set
            {
                SetProperty(ref _DifferenceGroupData_NinetyFivePercent_CI_TValueUsed, value);
            }
        }
        #endregion Properties
        

        /// <summary>
        /// Copies whole-report statistics and three confidence intervals for each visible group. A
        /// hidden group is skipped, so its properties keep earlier values. It relies on
        /// OnNavigatedTo having set the tab visibilities and RD first.
        /// </summary>
        public void DisplayOverall()
        {
                      
            //group

            if (ExaminedTabVisibility == ControlVisibility.Visible )
            {
                // Variance, standard error and point estimate of the whole examined group, as
                // computed by the report object.
                ExaminedOverall_TotalVariance = RD.OverallExaminedGroup.OverallClusterVariance;
                ExaminedOverall_StandardError = RD.OverallExaminedGroup.StandardError;
                ExaminedOverall_PointEstimate = RD.OverallExaminedGroup.Group_PointEstimate;


                // The 80, 90 and 95 percent intervals follow the same pattern: lower and upper
                // limit, precision amount, and precision percent.
                ExaminedGroupData_EightyPercent_CI_LowerLimit = RD.OverallExaminedGroup.EightyPercent_Confidence.LowerLimit;
                ExaminedGroupData_EightyPercent_CI_UpperLimit = RD.OverallExaminedGroup.EightyPercent_Confidence.UpperLimit;
                ExaminedGroupData_EightyPercent_CI_PercisionAmount = RD.OverallExaminedGroup.EightyPercent_Confidence.PrecisionAmount ;
                // The shown precision percent is 100 times the stored value. For example, a stored
                // 0.0523 shows as 5.23.
                ExaminedGroupData_EightyPercent_CI_PercisionPercent = RD.OverallExaminedGroup.EightyPercent_Confidence.PrecisionPercent *100;
                // The T value shown is the report's ZVAL80 value, whichever group is displayed.
                ExaminedGroupData_EightyPercent_CI_TValueUsed = RD.ZVAL80;

                ExaminedGroupData_NinetyPercent_CI_LowerLimit = RD.OverallExaminedGroup.NinetyPercent_Confidence.LowerLimit;
                ExaminedGroupData_NinetyPercent_CI_UpperLimit = RD.OverallExaminedGroup.NinetyPercent_Confidence.UpperLimit;
                ExaminedGroupData_NinetyPercent_CI_PercisionAmount = RD.OverallExaminedGroup.NinetyPercent_Confidence.PrecisionAmount ;
                ExaminedGroupData_NinetyPercent_CI_PercisionPercent = RD.OverallExaminedGroup.NinetyPercent_Confidence.PrecisionPercent*100 ;
                ExaminedGroupData_NinetyPercent_CI_TValueUsed = RD.ZVAL90;

                ExaminedGroupData_NinetyFivePercent_CI_LowerLimit = RD.OverallExaminedGroup.NinetyFivePercent_Confidence.LowerLimit;
                ExaminedGroupData_NinetyFivePercent_CI_UpperLimit = RD.OverallExaminedGroup.NinetyFivePercent_Confidence.UpperLimit;
                ExaminedGroupData_NinetyFivePercent_CI_PercisionAmount = RD.OverallExaminedGroup.NinetyFivePercent_Confidence.PrecisionAmount ;
                ExaminedGroupData_NinetyFivePercent_CI_PercisionPercent = RD.OverallExaminedGroup.NinetyFivePercent_Confidence.PrecisionPercent*100;
                ExaminedGroupData_NinetyFivePercent_CI_TValueUsed = RD.ZVAL95;

            }



            


            // Same steps for the audited group, using RD.OverallAuditedGroup.
            if (AuditedTabVisibility == ControlVisibility.Visible )
            {
                AuditedOverall_TotalVariance = RD.OverallAuditedGroup.OverallClusterVariance ;
                AuditedOverall_StandardError = RD.OverallAuditedGroup.StandardError;
                AuditedOverall_PointEstimate = RD.OverallAuditedGroup.Group_PointEstimate ;

                AuditedGroupData_EightyPercent_CI_LowerLimit = RD.OverallAuditedGroup.EightyPercent_Confidence.LowerLimit;
                AuditedGroupData_EightyPercent_CI_UpperLimit = RD.OverallAuditedGroup.EightyPercent_Confidence.UpperLimit;
                AuditedGroupData_EightyPercent_CI_PercisionAmount = RD.OverallAuditedGroup.EightyPercent_Confidence.PrecisionAmount ;
                // Scaled by 100 as in the examined block.
                AuditedGroupData_EightyPercent_CI_PercisionPercent = RD.OverallAuditedGroup.EightyPercent_Confidence.PrecisionPercent *100;
                AuditedGroupData_EightyPercent_CI_TValueUsed = RD.ZVAL80;

                AuditedGroupData_NinetyPercent_CI_LowerLimit = RD.OverallAuditedGroup.NinetyPercent_Confidence.LowerLimit;
                AuditedGroupData_NinetyPercent_CI_UpperLimit = RD.OverallAuditedGroup.NinetyPercent_Confidence.UpperLimit;
                AuditedGroupData_NinetyPercent_CI_PercisionAmount = RD.OverallAuditedGroup.NinetyPercent_Confidence.PrecisionAmount;
                AuditedGroupData_NinetyPercent_CI_PercisionPercent = RD.OverallAuditedGroup.NinetyPercent_Confidence.PrecisionPercent *100;
                AuditedGroupData_NinetyPercent_CI_TValueUsed = RD.ZVAL90;

                AuditedGroupData_NinetyFivePercent_CI_LowerLimit =RD.OverallAuditedGroup.NinetyFivePercent_Confidence.LowerLimit ;
                AuditedGroupData_NinetyFivePercent_CI_UpperLimit = RD.OverallAuditedGroup.NinetyFivePercent_Confidence.UpperLimit;
                AuditedGroupData_NinetyFivePercent_CI_PercisionAmount = RD.OverallAuditedGroup.NinetyFivePercent_Confidence.PrecisionAmount;
                AuditedGroupData_NinetyFivePercent_CI_PercisionPercent = RD.OverallAuditedGroup.NinetyFivePercent_Confidence.PrecisionPercent *100;
                AuditedGroupData_NinetyFivePercent_CI_TValueUsed = RD.ZVAL95;


            }


            

            
            // Same steps for the difference group, using RD.OverallDifferenceGroup.
            if (DifferenceTabVisibility == ControlVisibility.Visible )
            {
                DifferenceOverall_TotalVariance = RD.OverallDifferenceGroup.OverallClusterVariance ;
                DifferenceOverall_StandardError = RD.OverallDifferenceGroup.StandardError;
                DifferenceOverall_PointEstimate = RD.OverallDifferenceGroup.Group_PointEstimate ;

                DifferenceGroupData_EightyPercent_CI_LowerLimit = RD.OverallDifferenceGroup.EightyPercent_Confidence.LowerLimit;
                DifferenceGroupData_EightyPercent_CI_UpperLimit = RD.OverallDifferenceGroup.EightyPercent_Confidence.UpperLimit;
                DifferenceGroupData_EightyPercent_CI_PercisionAmount = RD.OverallDifferenceGroup.EightyPercent_Confidence.PrecisionAmount;
                // Scaled by 100 as in the other two blocks.
                DifferenceGroupData_EightyPercent_CI_PercisionPercent = RD.OverallDifferenceGroup.EightyPercent_Confidence.PrecisionPercent *100 ;
                DifferenceGroupData_EightyPercent_CI_TValueUsed = RD.ZVAL80;

                DifferenceGroupData_NinetyPercent_CI_LowerLimit = RD.OverallDifferenceGroup.NinetyPercent_Confidence.LowerLimit;
                DifferenceGroupData_NinetyPercent_CI_UpperLimit = RD.OverallDifferenceGroup.NinetyPercent_Confidence.UpperLimit;
                DifferenceGroupData_NinetyPercent_CI_PercisionAmount = RD.OverallDifferenceGroup.NinetyPercent_Confidence.PrecisionAmount;
                DifferenceGroupData_NinetyPercent_CI_PercisionPercent = RD.OverallDifferenceGroup.NinetyPercent_Confidence.PrecisionPercent *100;
                DifferenceGroupData_NinetyPercent_CI_TValueUsed = RD.ZVAL90;

                DifferenceGroupData_NinetyFivePercent_CI_LowerLimit = RD.OverallDifferenceGroup.NinetyFivePercent_Confidence.LowerLimit;
                DifferenceGroupData_NinetyFivePercent_CI_UpperLimit = RD.OverallDifferenceGroup.NinetyFivePercent_Confidence.UpperLimit;
                DifferenceGroupData_NinetyFivePercent_CI_PercisionAmount = RD.OverallDifferenceGroup.NinetyFivePercent_Confidence.PrecisionAmount;
                DifferenceGroupData_NinetyFivePercent_CI_PercisionPercent = RD.OverallDifferenceGroup.NinetyFivePercent_Confidence.PrecisionPercent *100;
                DifferenceGroupData_NinetyFivePercent_CI_TValueUsed = RD.ZVAL95;


                
            }




        }



        /// <summary>
        /// Copies the figures of RD.MyPrimaryUnits at _UserSelectedPrimaryUnitIndex. It is called
        /// from both the index setter and the selection-type setter. Confidence-interval properties
        /// are not touched here, so they keep whatever DisplayOverall last wrote.
        /// </summary>
        public void DisplaySpecificPrimaryUnit()
        {




            // -1 means nothing is selected, for example before the first report arrives, so it
            // returns without a change.
            if (_UserSelectedPrimaryUnitIndex == -1)
            {
                return;
            }

            // Valid indexes are 0 to Count-1. With 3 units, index 3 or -2 throws, while -1 is
            // handled by the earlier return.
            if ((_UserSelectedPrimaryUnitIndex<0) || (_UserSelectedPrimaryUnitIndex>=RD.MyPrimaryUnits.Count ))
            {
                throw new System.Exception("Primary Unit Index out of range");
                
                
            }


            // Each property below indexes the list again with the same field, so all values come
            // from one unit.
            PrimaryUnitID = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].UnitID;

            // SecondarySample goes into both PrimaryUnitSecondarySample and
            // PrimaryUnit_SampleSize.
            PrimaryUnitSecondarySample = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].SecondarySample;
            PrimaryUnit_GroupSize  = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].GroupSize;
            PrimaryUnit_PrimaryUnitSize = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].PrimaryUnitSize;
            PrimaryUnit_SampleSize = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].SecondarySample;
            PrimaryUnit_SecondaryUniverse = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].SecondaryUniverse;
            PrimaryUnit_UnitsInGroup = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].UnitsInGroup;
            // Sums for all three groups are copied whatever the tab visibility.
            PrimaryUnit_SumOfAuditedValues  = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].AuditedGroup.Group_Sum;
            PrimaryUnit_SumOfDifferenceValues = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].DifferenceGroup.Group_Sum;
            PrimaryUnit_SumOfExaminedValues =RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].ExaminedGroup.Group_Sum;





            // Taken from the difference group even when the Difference tab is hidden.
            NonZeroDifferences = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].DifferenceGroup.Group_NonZero;


            

            // Examined per-unit figures. The total variance comes from the unit's
            // OverallClusterVariance.
            if (ExaminedTabVisibility == ControlVisibility.Visible)
            {
                ExaminedSecondaryUniverseSize = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].SecondaryUniverse;
                ExaminedGroupData_NonZeroItems  = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].ExaminedGroup.Group_NonZero;
                ExaminedGroupData_Mean = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].ExaminedGroup.Group_Mean;
                ExaminedGroupData_TotalVariance = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].ExaminedGroup.OverallClusterVariance;
                ExaminedGroupData_PointEst = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].ExaminedGroup.Group_PointEstimate;


            }



            // Audited per-unit figures, filled only while the Audited tab is visible.
            if (AuditedTabVisibility == ControlVisibility.Visible)
            {
                AuditedSecondaryUniverseSize = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].SecondaryUniverse;
                AuditedGroupData_NonZeroItems = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].AuditedGroup.Group_NonZero;
                AuditedGroupData_Mean = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].AuditedGroup.Group_Mean;
                AuditedGroupData_TotalVariance = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].AuditedGroup.OverallClusterVariance;
                AuditedGroupData_PointEst = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].AuditedGroup.Group_PointEstimate;
            }


            // Difference per-unit figures, filled only while the Difference tab is visible.
            if (DifferenceTabVisibility == ControlVisibility.Visible)
            {
                DifferenceSecondaryUniverseSize = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].SecondaryUniverse;
                DifferenceGroupData_NonZeroItems = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].DifferenceGroup.Group_NonZero;
                DifferenceGroupData_Mean = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].DifferenceGroup.Group_Mean;
                DifferenceGroupData_TotalVariance = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].DifferenceGroup.OverallClusterVariance;
                DifferenceGroupData_PointEst = RD.MyPrimaryUnits[_UserSelectedPrimaryUnitIndex].DifferenceGroup.Group_PointEstimate;
            }

            
            
        }


       




    }
}
