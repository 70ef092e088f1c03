/*
 * Backs the report page for a stratified variable boundary sample-size result. OnNavigatedTo
 * receives a calculated StratifiedVariableBoundary, stores it in SDS and copies its per-stratum
 * figures and estimates into a DataTable and bindable properties. Editing a stratum's sample size
 * or error rate, or confirming a Neyman or proportional allocation, recalculates SDS and rebuilds
 * that display. Users can copy the current result into an in-memory list of snapshots and view a
 * chosen one on a second tab. Either the live result or the selected snapshot can be written into
 * an Excel template through COM interop. Every path except navigation and reset reads SDS, so a
 * result must arrive through navigation first.
 */
using Microsoft.Win32;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Excel = Microsoft.Office.Interop.Excel;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.SampleSizeDetermination.StratifiedVariableBoundarySupport;

namespace RatStats.Module.Interface.ViewModels.SampleSizeDetermination
{
    /// <summary>
    /// Prism view model for the report view. State lives in fields and notifying properties, so it
    /// lasts as long as Prism keeps reusing this instance.
    /// </summary>
    public class StratifiedVariableBoundaryReportViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Used only to request navigation inside "PrimaryPageRegion", either back to the boundary
        /// input view or to the home page.
        /// </summary>
        private readonly IRegionManager MyRegionManager;

        private StratifiedVariableBoundaryDataset DS;
        /// <summary>
        /// The live result shown on the first tab. It is null until OnNavigatedTo receives
        /// ReportData, and it is replaced, not merged, on each such arrival. Edits, allocations,
        /// snapshots and the tab-0 export all read or change this one object.
        /// </summary>
        private StratifiedVariableBoundary SDS;
        /// <summary>
        /// Carries the allocation choice from the Neyman or proportional command to the proceed
        /// command, which is the only place it is read.
        /// </summary>
        private AllocationCalculationType ACT;

        public StratifiedVariableBoundaryReportViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;

            // Built without a can-execute delegate, so Prism treats each command as always
            // executable; the view model never disables any of them.
            NeymanAllocationCommand = new DelegateCommand<object>(OnNeymanAllocationCommand);
            ProportionalAllocationCommand = new DelegateCommand<object>(OnProportionalAllocationCommand);

            AllocationProceedCommand = new DelegateCommand<object>(OnAllocationProceedCommand);
            AllocationCancelCommand = new DelegateCommand<object>(OnAllocationCancelCommand);

            AddResultRecordCommand = new DelegateCommand<object>(OnAddResultRecordCommand);

            GoBackCommand = new DelegateCommand<object>(OnGoBackCommand);
            GoHomeCommand = new DelegateCommand<object>(OnGoHomeCommand);
            SaveReportCommand = new DelegateCommand<object>(OnSaveReportCommand);
        }
        #region INavigationAware Members

        /// <summary>
        /// Gets a value indicating whether the specified <see cref="NavigationContext"/> is the target.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <returns>
        ///   <see langword="true" /> if [is navigation target] [the specified navigation context]; otherwise, <see langword="false" />.
        /// </returns>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this existing instance on every navigation to the
            // view. Snapshots, the selected record and other fields therefore survive between
            // visits unless ResetFields clears them.
            return true;
        }

        /// <summary>
        /// Called when the implementer is no longer the navigation target.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Called when the [navigated to].
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Chooses what to do from the "SourceViewName" parameter. If it names this report
            // view, nothing changes. If it names the input view and carries ReportData, a new
            // result is loaded. Anything else, including no parameters, resets the page.
            string SourceViewName = "";
            if (navigationContext.Parameters != null && navigationContext.Parameters["SourceViewName"] != null)
            {
                SourceViewName = navigationContext.Parameters["SourceViewName"].ToString();
                if (SourceViewName == "SampleSizeDetermination.StratifiedVariableBoundaryReportView")
                {
                    // Leaves the current result, snapshots and selection exactly as they were.
                    return;
                }
                else if (SourceViewName == "SampleSizeDetermination.StratifiedVariableBoundaryView" && navigationContext.Parameters["ReportData"] != null)
                {
                    // The cast throws if ReportData is not a StratifiedVariableBoundary. The
                    // snapshot list is not cleared here, so records saved from an earlier result
                    // stay available on the second tab.
                    SDS = (StratifiedVariableBoundary)navigationContext.Parameters["ReportData"];
                    // The requested sample size is copied into the bindable property so the
                    // allocation panel starts from the result's own value.
                    // OnAllocationProceedCommand writes it back into SDS.
                    UserRequestedSampleSize = SDS.UserRequestedSampleSize;
                    RandomizerSeed = SDS.RandomizerSeed;

                    DisplayData();
                    // The "mm\\:ss" format shows only the minutes and seconds parts of the span.
                    // For example, a 75-second run displays as 01:15.
                    TimeSpan SpanTime = (SDS.EndTime - SDS.StartTime);
                    RunTime = SpanTime.ToString("mm\\:ss");
                }
                else
                {
                    // Reached when the source is another view or ReportData is missing. Snapshots,
                    // selection and errors are cleared, but SDS and the live display keep their
                    // previous values.
                    ResetFields();
                }
            }
            else
            {
                ResetFields();
            }
        }
        #endregion

        /// <summary>
        /// Holds the most recent "Report #n added at time" message. The same text becomes the combo
        /// entry for that snapshot.
        /// </summary>
        private string _AddReportStatus = "";
        public string AddReportStatus
        {
            get { return _AddReportStatus; }
            set
            {
                SetProperty(ref _AddReportStatus, value);
            }
        }

        /// <summary>
        /// 0 is the live-result tab and 1 is the snapshot tab. OnSaveReportCommand uses this index
        /// to decide which result to export; any other value exports nothing.
        /// </summary>
        private int _SelectedTabIndex;
        public int SelectedTabIndex
        {
            get { return _SelectedTabIndex; }
            set
            {
                SetProperty(ref _SelectedTabIndex, value);
            }
        }

        /// <summary>
        /// Kept parallel to SDS_Records: entry i is the label for record i. The two are only added
        /// to together and cleared together.
        /// </summary>
        private ObservableCollection<string> _SDS_Records_Combo_Items = new ObservableCollection<string>();
        public ObservableCollection<string> SDS_Records_Combo_Items
        {
            get { return _SDS_Records_Combo_Items; }
            set
            {
                SetProperty(ref _SDS_Records_Combo_Items, value);
            }
        }

        /// <summary>
        /// Snapshots made by OnAddResultRecordCommand. Each is an independent copy, so later edits
        /// to SDS do not change them.
        /// </summary>
        private List<StratifiedVariableBoundary> _SDS_Records = new List<StratifiedVariableBoundary>();
        public List<StratifiedVariableBoundary> SDS_Records
        {
            get { return _SDS_Records; }
            set
            {
                SetProperty(ref _SDS_Records, value);
            }
        }

        /// <summary>
        /// -1 means no snapshot is selected. Any other value must be a valid position in
        /// SDS_Records.
        /// </summary>
        private int _SelectedBoundaryRecordIndex = -1;
        public int SelectedBoundaryRecordIndex
        {
            get { return _SelectedBoundaryRecordIndex; }
            set
            {
                SetProperty(ref _SelectedBoundaryRecordIndex, value);
                // Runs after every assignment, even when the value is unchanged, so setting the
                // same index again rebuilds the snapshot table.
                DisplayRecordData();
            }
        }

        #region User Control
        private int _UserRequestedSampleSize;
        public int UserRequestedSampleSize
        {
            get { return _UserRequestedSampleSize; }
            set
            {
                SetProperty(ref _UserRequestedSampleSize, value);
            }
        }
        /// <summary>
        /// Finds the first stratum whose StratumNumber matches, sets its sample size, recalculates
        /// the whole result and redisplays it. An unknown stratum number does nothing at all.
        /// </summary>
        public void UpdateSampleSize(int StratumNumber, int SampleSize)
        {
            StratifiedVariableBoundaryStratum Stratum = SDS.Strata.Where(s =>s.StratumNumber == StratumNumber).FirstOrDefault();
            if (Stratum != null)
            {
                Stratum.SampleSize = SampleSize;
                SDS.Calculate();
                DisplayData();
            }
        }
        /// <summary>
        /// Same lookup and rebuild as UpdateSampleSize, but the new value goes into
        /// AdjustedErrorRate before SDS.Calculate runs.
        /// </summary>
        public void UpdateErrorRate(int StratumNumber, decimal ErrorRate)
        {
            StratifiedVariableBoundaryStratum Stratum = SDS.Strata.Where(s => s.StratumNumber == StratumNumber).FirstOrDefault();
            if (Stratum != null)
            {
                Stratum.AdjustedErrorRate = ErrorRate;
                SDS.Calculate();
                DisplayData();
            }
        }
        #endregion

        #region Data
        /// <summary>
        /// A fresh DataTable is built on every call and assigned to DataPreview. Replacing the
        /// instance raises the change notification that makes a bound grid refresh. The column
        /// order here is the order the r[0] to r[8] assignments below rely on.
        /// </summary>
        public void DisplayData()
        {
            DataTable DataPreviewTable = new DataTable();
            DataPreviewTable.TableName = "Frame Data";
            DataPreviewTable.Columns.Add("StrataNumber", typeof(int));
            DataPreviewTable.Columns.Add("FrameCount", typeof(decimal));
            DataPreviewTable.Columns.Add("FrameDollarTotal", typeof(decimal));
            DataPreviewTable.Columns.Add("SampleSize", typeof(int));
            DataPreviewTable.Columns.Add("FrameVariance", typeof(decimal));
            DataPreviewTable.Columns.Add("PossibleErrorRate", typeof(decimal));
            DataPreviewTable.Columns.Add("ValueOfOneMoreSample", typeof(decimal));
            DataPreviewTable.Columns.Add("MinimumBounds", typeof(decimal));
            DataPreviewTable.Columns.Add("MaximumBounds", typeof(decimal));

            for (int i = 0; i < SDS.Strata.Count; i++)
            {
                DataRow r = DataPreviewTable.NewRow();
                // The first column is the row position plus one, not the stratum's own
                // StratumNumber; the Excel export writes StratumNumber instead.
                r[0] = i + 1;
                r[1] = SDS.Strata[i].FrameCount;
                r[2] = SDS.Strata[i].FrameTotal;
                r[3] = SDS.Strata[i].SampleSize;
                r[4] = SDS.Strata[i].FrameVariance;
                r[5] = SDS.Strata[i].AdjustedErrorRate;
                // DataRow cells use DBNull.Value, not null, to mark a missing value. A stratum
                // without a one-more-sample figure therefore shows an empty cell.
                if (SDS.Strata[i].OneSampleAddedHelpB == null)
                {
                    r[6] = DBNull.Value;
                }
                else
                {
                    r[6] = SDS.Strata[i].OneSampleAddedHelpB;
                }
                r[7] = SDS.Strata[i].MinimalBounds;
                r[8] = SDS.Strata[i].MaximumBounds;
                DataPreviewTable.Rows.Add(r);
            }
            DataPreview = DataPreviewTable;

            // The six headline estimates are copied on each redisplay so they follow every
            // recalculation. The randomizer seed is set only in OnNavigatedTo.
            PossiblePointEstimate = SDS.PossiblePointEstimate;
            PossibleLowerLimit = SDS.PossibleLowerLimit;
            LowerLowerLimit = SDS.LowerLowerLimit;
            SRS_VariableEstimate = SDS.SRS_VariableEstimate;
            SRS_AttributeEstimate = SDS.SRS_AttributeEstimate;
            DUS_VariableEstimate = SDS.DUS_VariableEstimate;
        }
        private DataTable _DataPreview;
        public DataTable DataPreview
        {
            get { return _DataPreview; }
            set
            {
                SetProperty(ref _DataPreview, value);
            }
        }

        /// <summary>
        /// Rebuilds the snapshot tab from SDS_Records at SelectedBoundaryRecordIndex, using the
        /// same nine-column layout as DisplayData. With no selection (-1) it returns at once and
        /// leaves the previous snapshot table in place.
        /// </summary>
        public void DisplayRecordData()
        {
            if (SelectedBoundaryRecordIndex == -1)
            {
                return;
            }
            if (DataRecordPreview != null)
            {
                // Empties the rows of the table that is about to be replaced, so the old instance
                // no longer holds rows once the new one is assigned.
                DataRecordPreview.Clear();
            }
            DataTable DataPreviewTable = new DataTable();
            DataPreviewTable.TableName = "Frame Data";
            DataPreviewTable.Columns.Add("StrataNumber", typeof(int));
            DataPreviewTable.Columns.Add("FrameCount", typeof(decimal));
            DataPreviewTable.Columns.Add("FrameDollarTotal", typeof(decimal));
            DataPreviewTable.Columns.Add("SampleSize", typeof(int));
            DataPreviewTable.Columns.Add("FrameVariance", typeof(decimal));
            DataPreviewTable.Columns.Add("PossibleErrorRate", typeof(decimal));
            DataPreviewTable.Columns.Add("ValueOfOneMoreSample", typeof(decimal));
            DataPreviewTable.Columns.Add("MinimumBounds", typeof(decimal));
            DataPreviewTable.Columns.Add("MaximumBounds", typeof(decimal));

            // This indexes SDS_Records directly, so the index must stay within the list.
            // ResetFields clears the list and resets SelectedBoundaryRecordIndex to -1.
            StratifiedVariableBoundary Boundary= SDS_Records[SelectedBoundaryRecordIndex];
            for (int i = 0; i < Boundary.Strata.Count; i++)
            {
                DataRow r = DataPreviewTable.NewRow();
                r[0] = i + 1;
                r[1] = Boundary.Strata[i].FrameCount;
                // The total, variance and one-more-sample values are rounded to at most two
                // decimals before storing. For example, 1234.567 becomes 1234.57 and 1200 becomes
                // 1200.
                r[2] = Boundary.Strata[i].FrameTotal.ToString("0.##");
                r[3] = Boundary.Strata[i].SampleSize;
                r[4] = Boundary.Strata[i].FrameVariance.ToString("0.##");
                r[5] = Boundary.Strata[i].AdjustedErrorRate;
                if (Boundary.Strata[i].OneSampleAddedHelpB == null)
                {
                    r[6] = DBNull.Value;
                }
                else
                {
                    r[6] = Boundary.Strata[i].OneSampleAddedHelpB.Value.ToString("0.##");
                }
                r[7] = Boundary.Strata[i].MinimalBounds;
                r[8] = Boundary.Strata[i].MaximumBounds;
                DataPreviewTable.Rows.Add(r);
            }
            DataRecordPreview = DataPreviewTable;

            DataRecordPossiblePointEstimate = Boundary.PossiblePointEstimate;
            DataRecordPossibleLowerLimit = Boundary.PossibleLowerLimit;
            DataRecordLowerLowerLimit = Boundary.LowerLowerLimit;
            DataRecordSRS_VariableEstimate = Boundary.SRS_VariableEstimate;
            DataRecordSRS_AttributeEstimate = Boundary.SRS_AttributeEstimate;
            DataRecordDUS_VariableEstimate = Boundary.DUS_VariableEstimate;
            // Unlike DisplayData, this also copies the seed, because each snapshot keeps the seed
            // of the run it was taken from.
            DataRecordRandomizerSeed = Boundary.RandomizerSeed;
        }
        private DataTable _DataRecordPreview;
        public DataTable DataRecordPreview
        {
            get { return _DataRecordPreview; }
            set
            {
                SetProperty(ref _DataRecordPreview, value);
            }
        }

        /// <summary>
        /// Clears snapshots and selection before leaving, so the next visit starts with an empty
        /// record list.
        /// </summary>
        public void GoHome()
        {
            ResetFields();
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }
        /// <summary>
        /// Clears only the snapshot side, the tab choice and the errors. SDS, DataPreview, the live
        /// estimates and RunTime keep their values until a new result is loaded.
        /// </summary>
        public void ResetFields()
        {
            // The saved snapshots, the combo items and the selected index are cleared together.
            SDS_Records.Clear();
            // Setting -1 goes through the setter, which calls DisplayRecordData; that call returns
            // immediately because nothing is selected.
            SelectedBoundaryRecordIndex = -1;
            SDS_Records_Combo_Items.Clear();
            SelectedTabIndex = 0;
            // ErrorsWithText is computed and has no setter, so its change notification has to be
            // raised by hand after Errors is replaced.
            Errors = new List<ReadyToProceedError>();
            OnPropertyChanged(() => ErrorsWithText);
        }

        #endregion

        #region Estimations
        /// <summary>
        /// Headline estimates for the live result, refreshed by DisplayData. The nullable ones can
        /// be absent; the export then leaves their template cells untouched.
        /// </summary>
        private decimal _PossiblePointEstimate;
        public decimal PossiblePointEstimate
        {
            get { return _PossiblePointEstimate; }
            set
            {
                SetProperty(ref _PossiblePointEstimate, value);
            }
        }

        private decimal? _PossibleLowerLimit;
        public decimal? PossibleLowerLimit
        {
            get { return _PossibleLowerLimit; }
            set
            {
                SetProperty(ref _PossibleLowerLimit, value);
            }
        }

        private decimal? _LowerLowerLimit;
        public decimal? LowerLowerLimit
        {
            get { return _LowerLowerLimit; }
            set
            {
                SetProperty(ref _LowerLowerLimit, value);
            }
        }

        private decimal? _SRS_VariableEstimate;
        public decimal? SRS_VariableEstimate
        {
            get { return _SRS_VariableEstimate; }
            set
            {
                SetProperty(ref _SRS_VariableEstimate, value);
            }
        }

        private decimal? _SRS_AttributeEstimate;
        public decimal? SRS_AttributeEstimate
        {
            get { return _SRS_AttributeEstimate; }
            set
            {
                SetProperty(ref _SRS_AttributeEstimate, value);
            }
        }

        private decimal? _DUS_VariableEstimate;
        public decimal? DUS_VariableEstimate
        {
            get { return _DUS_VariableEstimate; }
            set
            {
                SetProperty(ref _DUS_VariableEstimate, value);
            }
        }
        #endregion

        #region Estimations: With Selection
        /// <summary>
        /// Snapshot counterparts of the live estimates. They are filled only by DisplayRecordData
        /// from the selected record.
        /// </summary>
        private decimal _DataRecordPossiblePointEstimate;
        public decimal DataRecordPossiblePointEstimate
        {
            get { return _DataRecordPossiblePointEstimate; }
            set
            {
                SetProperty(ref _DataRecordPossiblePointEstimate, value);
            }
        }

        private decimal? _DataRecordPossibleLowerLimit;
        public decimal? DataRecordPossibleLowerLimit
        {
            get { return _DataRecordPossibleLowerLimit; }
            set
            {
                SetProperty(ref _DataRecordPossibleLowerLimit, value);
            }
        }

        private decimal? _DataRecordLowerLowerLimit;
        public decimal? DataRecordLowerLowerLimit
        {
            get { return _DataRecordLowerLowerLimit; }
            set
            {
                SetProperty(ref _DataRecordLowerLowerLimit, value);
            }
        }

        private decimal? _DataRecordSRS_VariableEstimate;
        public decimal? DataRecordSRS_VariableEstimate
        {
            get { return _DataRecordSRS_VariableEstimate; }
            set
            {
                SetProperty(ref _DataRecordSRS_VariableEstimate, value);
            }
        }

        private decimal? _DataRecordSRS_AttributeEstimate;
        public decimal? DataRecordSRS_AttributeEstimate
        {
            get { return _DataRecordSRS_AttributeEstimate; }
            set
            {
                SetProperty(ref _DataRecordSRS_AttributeEstimate, value);
            }
        }

        private decimal? _DataRecordDUS_VariableEstimate;
        public decimal? DataRecordDUS_VariableEstimate
        {
            get { return _DataRecordDUS_VariableEstimate; }
            set
            {
                SetProperty(ref _DataRecordDUS_VariableEstimate, value);
            }
        }
        #endregion

        #region Info
        /// <summary>
        /// Elapsed time of the calculation as "mm:ss", set in OnNavigatedTo from SDS.StartTime and
        /// SDS.EndTime.
        /// </summary>
        private string _RunTime;
        public string RunTime
        {
            get { return _RunTime; }
            set
            {
                SetProperty(ref _RunTime, value);
            }
        }

        /// <summary>
        /// Seed of the live result, copied on navigation. Sheet 1 of the export writes the value
        /// from SDS rather than this property.
        /// </summary>
        private double? _RandomizerSeed;
        public double? RandomizerSeed
        {
            get { return _RandomizerSeed; }
            set
            {
                SetProperty(ref _RandomizerSeed, value);
            }
        }

        private double? _DataRecordRandomizerSeed;
        public double? DataRecordRandomizerSeed
        {
            get { return _DataRecordRandomizerSeed; }
            set
            {
                SetProperty(ref _DataRecordRandomizerSeed, value);
            }
        }
        #endregion

        #region Messsages
        /// <summary>
        /// Within this class Errors is only replaced with an empty list, in ResetFields.
        /// </summary>
        private List<ReadyToProceedError> _Errors = new List<ReadyToProceedError>();
        public List<ReadyToProceedError> Errors
        {
            get { return _Errors; }
            set
            {
                SetProperty(ref _Errors, value);
            }
        }
        public List<ReadyToProceedError> ErrorsWithText
        {
            // Keeps only the errors whose ErrorContent is not empty, and builds a new list on each
            // read.
            get { return _Errors.Where(e => e.ErrorContent.Length > 0).ToList(); }
        }
        #endregion        

        #region Allocation
        /// <summary>
        /// True while the allocation options panel is open. The proceed and cancel commands both
        /// set it back to false.
        /// </summary>
        private bool _LockControl;
        public bool LockControl
        {
            get { return _LockControl; }
            set
            {
                SetProperty(ref _LockControl, value);
            }
        }

        /// <summary>
        /// Shown by either allocation command and hidden by proceed or cancel. Nothing is
        /// recalculated until proceed runs.
        /// </summary>
        private bool _ShowAllocationOptions;
        public bool ShowAllocationOptions
        {
            get { return _ShowAllocationOptions; }
            set
            {
                SetProperty(ref _ShowAllocationOptions, value);
            }
        }
        #endregion

        #region NavigationCommands
        /// <summary>
        /// Gets the GoBack command.
        /// </summary>
        /// <value>The GoBack command.</value>
        public ICommand GoBackCommand { get; private set; }

        /// <summary>
        /// Raises the <seealso cref="GoBackCommand" /> event.
        /// </summary>
        /// <param name="arg">The arg.</param>
        private void OnGoBackCommand(object arg)
        {
            // Resets the tab so the page opens on the live result next time. The request passes
            // this view's own name as the source.
            SelectedTabIndex = 0;
            NavigationParameters Params = new NavigationParameters();
            Params.Add("SourceViewName", "SampleSizeDetermination.StratifiedVariableBoundaryReportView");
            // NavigationParameters.ToString renders the parameters as a query string, which is
            // appended to the target view name.
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "SampleSizeDetermination.StratifiedVariableBoundaryView" + Params.ToString());
        }

        /// <summary>
        /// Gets the <seealso cref="SaveReportCommand" /> command.
        /// </summary>
        /// <value>The Save Report command.</value>
        public ICommand SaveReportCommand { get; private set; }

        /// <summary>
        /// Raises the <seealso cref="SaveReportCommand" /> event.
        /// </summary>
        /// <param name="arg">The <seealso cref="SaveReportCommand" /> argument.</param>
        private void OnSaveReportCommand(object arg)
        {
            // Only an explicit true result from the dialog continues; cancelling or closing the
            // dialog returns without starting Excel.
            SaveFileDialog SFD = new SaveFileDialog();
            SFD.DefaultExt = ".xlsx";
            SFD.AddExtension = true;
            SFD.Filter = "Excel (.xlsx) |*.xlsx";

            bool? SaveResult = SFD.ShowDialog();
            if (SaveResult == true)
            {
                // Save Excel Workbook
                Excel.Application XL_Template = new Excel.Application();
                string SaveLocation = SFD.FileName;
                Excel.Workbook XL_Workbook;
                Excel.Worksheet XL_Worksheet;
                Excel.Range XL_Range;

                // The template's first sheet receives the headline estimates in row 2, columns A
                // to G. Its second sheet receives one row per stratum starting at row 2.
                XL_Workbook = XL_Template.Workbooks.Open(
                    AppDomain.CurrentDomain.BaseDirectory + "\\Templates\\StratifiedVariableBoundaryTemplate.xlsx");

                // Tab 0 exports the live SDS result.
                if (SelectedTabIndex == 0)
                {
                    // Selecting the sheet and reading ActiveSheet back makes the sheet being
                    // filled the active one.
                    XL_Worksheet = XL_Template.ActiveWorkbook.Sheets[1];
                    XL_Worksheet.Select(Missing.Value);
                    XL_Worksheet = (Excel.Worksheet)XL_Template.ActiveSheet;
                    // Each estimate is written as a string rounded to at most two decimals. Null
                    // estimates are skipped and leave the template cell as it is.
                    XL_Worksheet.Cells[2, "A"] = SDS.PossiblePointEstimate.ToString("0.##");
                    
                    if (SDS.PossibleLowerLimit.HasValue)
                    {
                        XL_Worksheet.Cells[2, "B"] = SDS.PossibleLowerLimit.Value.ToString("0.##");
                    }
                    if (SDS.LowerLowerLimit.HasValue)
                    {
                        XL_Worksheet.Cells[2, "C"] = SDS.LowerLowerLimit.Value.ToString("0.##");
                    }
                    if (SDS.SRS_VariableEstimate.HasValue)
                    {
                        XL_Worksheet.Cells[2, "D"] = SDS.SRS_VariableEstimate.Value.ToString("0.##");
                    }
                    if (SDS.SRS_AttributeEstimate.HasValue)
                    {
                        XL_Worksheet.Cells[2, "E"] = SDS.SRS_AttributeEstimate.Value.ToString("0.##");
                    }
                    if (SDS.DUS_VariableEstimate.HasValue)
                    {
                        XL_Worksheet.Cells[2, "F"] = SDS.DUS_VariableEstimate.Value.ToString("0.##");
                    }
                    XL_Worksheet.Cells[2, "G"] = SDS.RandomizerSeed;

                    XL_Worksheet = XL_Template.ActiveWorkbook.Sheets[2];
                    XL_Worksheet.Select(Missing.Value);
                    XL_Worksheet = (Excel.Worksheet)XL_Template.ActiveSheet;
                    // The target range starts at row 2 and spans one row per stratum across nine
                    // columns. With 3 strata it covers A2 to I4.
                    XL_Range = XL_Worksheet.Range[XL_Worksheet.Cells[2, 1],
                        XL_Worksheet.Cells[2 + SDS.Strata.Count - 1, 9]];
                    // The rows are filled into a 2D array and written in one Value assignment, not
                    // cell by cell.
                    object[,] SaveData = new object[SDS.Strata.Count, 9];
                    for (int i = 0; i < SDS.Strata.Count; i++)
                    {
                        SaveData[i, 0] = SDS.Strata[i].StratumNumber;
                        SaveData[i, 1] = SDS.Strata[i].FrameCount;
                        SaveData[i, 2] = SDS.Strata[i].FrameTotal.ToString("0.##");
                        SaveData[i, 3] = SDS.Strata[i].SampleSize;
                        SaveData[i, 4] = SDS.Strata[i].FrameVariance.ToString("0.##");
                        SaveData[i, 5] = SDS.Strata[i].AdjustedErrorRate;
                        // When there is no one-more-sample value the array element stays null, so
                        // that cell is written empty.
                        if (SDS.Strata[i].OneSampleAddedHelpB != null)
                        {
                            SaveData[i, 6] = SDS.Strata[i].OneSampleAddedHelpB.Value.ToString("0.##");
                        }
                        SaveData[i, 7] = SDS.Strata[i].MinimalBounds;
                        SaveData[i, 8] = SDS.Strata[i].MaximumBounds;
                    }
                    XL_Range.Value = SaveData;
                }
                else if (SelectedTabIndex == 1)
                {
                    // With no snapshot selected, Excel is closed and its COM objects released
                    // before returning, and no file is saved.
                    if (SelectedBoundaryRecordIndex == -1)
                    {
                        XL_Workbook.Close();
                        if (Marshal.IsComObject(XL_Workbook)) Marshal.ReleaseComObject(XL_Workbook);
                        XL_Template.Quit();
                        if (Marshal.IsComObject(XL_Template)) Marshal.ReleaseComObject(XL_Template);
                        XL_Template = null;
                        return;
                    }
                    // Tab 1 exports the selected snapshot, using the same sheet layout as the live
                    // export.
                    StratifiedVariableBoundary Record = SDS_Records[SelectedBoundaryRecordIndex];

                    XL_Worksheet = XL_Template.ActiveWorkbook.Sheets[1];
                    XL_Worksheet.Select(Missing.Value);
                    XL_Worksheet = (Excel.Worksheet)XL_Template.ActiveSheet;
                    XL_Worksheet.Cells[2, "A"] = Record.PossiblePointEstimate;
                    if (Record.PossibleLowerLimit.HasValue)
                    {
                        XL_Worksheet.Cells[2, "B"] = Record.PossibleLowerLimit.Value.ToString("0.##");
                    }
                    if (Record.LowerLowerLimit.HasValue)
                    {
                        XL_Worksheet.Cells[2, "C"] = Record.LowerLowerLimit.Value.ToString("0.##");
                    }
                    if (Record.SRS_VariableEstimate.HasValue)
                    {
                        XL_Worksheet.Cells[2, "D"] = Record.SRS_VariableEstimate.Value.ToString("0.##");
                    }
                    if (Record.SRS_AttributeEstimate.HasValue)
                    {
                        XL_Worksheet.Cells[2, "E"] = Record.SRS_AttributeEstimate.Value.ToString("0.##");
                    }
                    if (Record.DUS_VariableEstimate.HasValue)
                    {
                        XL_Worksheet.Cells[2, "F"] = Record.DUS_VariableEstimate.Value.ToString("0.##");
                    }
                    XL_Worksheet.Cells[2, "G"] = Record.RandomizerSeed;

                    XL_Worksheet = XL_Template.ActiveWorkbook.Sheets[2];
                    XL_Worksheet.Select(Missing.Value);
                    XL_Worksheet = (Excel.Worksheet)XL_Template.ActiveSheet;
                    XL_Range = XL_Worksheet.Range[XL_Worksheet.Cells[2, 1],
                        XL_Worksheet.Cells[2 + Record.Strata.Count - 1, 9]];
                    object[,] SaveData = new object[Record.Strata.Count, 9];
                    for (int i = 0; i < Record.Strata.Count; i++)
                    {
                        SaveData[i, 0] = Record.Strata[i].StratumNumber;
                        SaveData[i, 1] = Record.Strata[i].FrameCount;
                        SaveData[i, 2] = Record.Strata[i].FrameTotal.ToString("0.##");
                        SaveData[i, 3] = Record.Strata[i].SampleSize;
                        SaveData[i, 4] = Record.Strata[i].FrameVariance.ToString("0.##");
                        SaveData[i, 5] = Record.Strata[i].AdjustedErrorRate;
                        if (Record.Strata[i].OneSampleAddedHelpB != null)
                        {
                            SaveData[i, 6] = Record.Strata[i].OneSampleAddedHelpB.Value.ToString("0.##");
                        }
                        SaveData[i, 7] = Record.Strata[i].MinimalBounds;
                        SaveData[i, 8] = Record.Strata[i].MaximumBounds;
                    }
                    XL_Range.Value = SaveData;
                }

                // Any other tab index skips both branches and saves the template unchanged.
                try
                {
                    // The comparison is case-sensitive. Only a path ending exactly in ".xls" is
                    // saved in the older binary format; every other name is saved as an Open XML
                    // workbook.
                    if (System.IO.Path.GetExtension(SaveLocation) == ".xls")
                    {
                        XL_Workbook.SaveAs(SaveLocation, Excel.XlFileFormat.xlWorkbookNormal, Missing.Value, Missing.Value,
                            Missing.Value, Missing.Value, Excel.XlSaveAsAccessMode.xlNoChange,
                            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                    }
                    else
                    {
                        XL_Workbook.SaveAs(SaveLocation, Excel.XlFileFormat.xlOpenXMLWorkbook, Missing.Value, Missing.Value,
                            Missing.Value, Missing.Value, Excel.XlSaveAsAccessMode.xlNoChange,
                            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                    }
                }
                catch (Exception ex)
                {
                    // The failure is rethrown with the same message, and the finally block still
                    // closes Excel first.
                    throw new Exception(ex.Message, ex);
                }
                finally
                {
                    // The workbook is closed whether or not SaveAs succeeded, then the Excel
                    // application is quit and its COM references are released.
                    XL_Workbook.Close();
                    if (Marshal.IsComObject(XL_Workbook)) Marshal.ReleaseComObject(XL_Workbook);
                    XL_Template.Quit();
                    if (Marshal.IsComObject(XL_Template)) Marshal.ReleaseComObject(XL_Template);
                    XL_Template = null;
                }
            }
        }


        #region GoHomeCommand
        /// <summary>
        /// Gets the GoHome command.
        /// </summary>
        /// <value>The GoHome command.</value>
        public ICommand GoHomeCommand { get; private set; }

        /// <summary>
        /// Raises the GoHomeCommand event.
        /// </summary>
        /// <param name="arg">The arg.</param>
        private void OnGoHomeCommand(object arg)
        {
            ResetFields();
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }
        #endregion
        #endregion

        #region Ratio Estimator Allocation
        /// <summary>
        /// Gets the <seealso cref="NeymanAllocationCommand"/> command.
        /// </summary>
        /// <value>The Neyman Allocation command.</value>
        public ICommand NeymanAllocationCommand { get; private set; }

        /// <summary>
        /// Raises the <seealso cref="NeymanAllocationCommand"/> event.
        /// </summary>
        /// <param name="arg">The <seealso cref="NeymanAllocationCommand"/> argument.</param>
        private void OnNeymanAllocationCommand(object arg)
        {
            // Only opens the options panel and records the choice; the allocation itself runs in
            // OnAllocationProceedCommand.
            LockControl = true;
            ShowAllocationOptions = true;

            ACT = AllocationCalculationType.Neyman;
        }

        /// <summary>
        /// Gets the <seealso cref="ProportionalAllocationCommand"/> command.
        /// </summary>
        /// <value>The Proportional Allocation command.</value>
        public ICommand ProportionalAllocationCommand { get; private set; }
        /// <summary>
        /// Raises the <seealso cref="ProportionalAllocationCommand" /> event.
        /// </summary>
        /// <param name="arg">The <seealso cref="ProportionalAllocationCommand" /> argument.</param>
        private void OnProportionalAllocationCommand(object arg)
        {
            LockControl = true;
            ShowAllocationOptions = true;

            // Records proportional allocation, spelled as the enum member is, for the proceed
            // command to run.
            ACT = AllocationCalculationType.Propotional;
        }

        /// <summary>
        /// Gets the <seealso cref="AllocationProceedCommand" /> command.
        /// </summary>
        /// <value>The Allocation Proceed command.</value>
        public ICommand AllocationProceedCommand { get; private set; }
        /// <summary>
        /// Raises the <seealso cref="AllocationProceedCommand"/> event.
        /// </summary>
        /// <param name="arg">The <seealso cref="AllocationProceedCommand" /> argument.</param>
        private void OnAllocationProceedCommand(object arg)
        {
            ShowAllocationOptions = false;
            LockControl = false;
            // The possibly edited requested size is written into SDS before the allocation, so the
            // allocation uses the user's current value.
            SDS.UserRequestedSampleSize = _UserRequestedSampleSize;
            if (ACT == AllocationCalculationType.Neyman)
            {
                SDS.NeymanAllocation();
            }
            else if (ACT == AllocationCalculationType.Propotional)
            {
                SDS.ProportionalAllocation();
            }
            else
            {
                // If no allocation was chosen the display is not rebuilt, although the requested
                // size has already been copied into SDS.
                return;
            }
            DisplayData();
        }

        /// <summary>
        /// Gets the <seealso cref="AllocationCancelCommand" /> command.
        /// </summary>
        /// <value>The Allocation Cancel command.</value>
        public ICommand AllocationCancelCommand { get; private set; }
        /// <summary>
        /// Raises the <seealso cref="AllocationCancelCommand"/> event.
        /// </summary>
        /// <param name="arg">The <seealso cref="AllocationCancelCommand" /> argument.</param>
        private void OnAllocationCancelCommand(object arg)
        {
            // Closes the panel without recalculating. ACT keeps its last value.
            ShowAllocationOptions = false;
            LockControl = false;
        }
        #endregion

        #region Logging
        /// <summary>
        /// Gets the <seealso cref="AddResultRecordCommand" /> command.
        /// </summary>
        /// <value>The Add Result Record command.</value>
        public ICommand AddResultRecordCommand { get; private set; }

        /// <summary>
        /// Raises the <seealso cref="AddResultRecordCommand" /> event.
        /// </summary>
        /// <param name="arg">The <seealso cref="AddResultRecordCommand" /> argument.</param>
        private void OnAddResultRecordCommand(object arg)
        {
            // Builds an independent copy of the live result field by field, including new stratum
            // objects. Later edits or allocations on SDS therefore leave the snapshot unchanged.
            StratifiedVariableBoundary Record = new StratifiedVariableBoundary();
            Record.PossiblePointEstimate = SDS.PossiblePointEstimate;
            Record.PossibleLowerLimit = SDS.PossibleLowerLimit;
            Record.LowerLowerLimit = SDS.LowerLowerLimit;
            Record.SRS_VariableEstimate = SDS.SRS_VariableEstimate;
            Record.SRS_AttributeEstimate = SDS.SRS_AttributeEstimate;
            Record.DUS_VariableEstimate = SDS.DUS_VariableEstimate;
            Record.RandomizerSeed = SDS.RandomizerSeed;
            foreach (var item in SDS.Strata)
            {
                StratifiedVariableBoundaryStratum stratum = new StratifiedVariableBoundaryStratum();
                stratum.StratumNumber = item.StratumNumber;
                stratum.FrameCount = item.FrameCount;
                stratum.FrameTotal = item.FrameTotal;
                stratum.SampleSize = item.SampleSize;
                stratum.FrameVariance = item.FrameVariance;
                stratum.AdjustedErrorRate = item.AdjustedErrorRate;
                stratum.OneSampleAddedHelpB = item.OneSampleAddedHelpB;
                stratum.MinimalBounds = item.MinimalBounds;
                stratum.MaximumBounds = item.MaximumBounds;

                Record.Strata.Add(stratum);
            }
            // The capture time feeds the combo label below.
            Record.RecordLogTime = DateTime.Now;
            // Add
            SDS_Records.Add(Record);
            // The number is the list count after adding, so the first snapshot is "Report #1". The
            // time uses the current culture's short time format.
            AddReportStatus = string.Format("Report #{0} added at {1}", SDS_Records.Count,
                Record.RecordLogTime.ToShortTimeString());
            // The label is added at the same position as the record, which keeps the combo index
            // valid as an index into SDS_Records.
            SDS_Records_Combo_Items.Add(AddReportStatus);
            // Change Selection
            if (_SelectedBoundaryRecordIndex == -1 && SDS_Records_Combo_Items.Count > 0)
            {
                // Only the first snapshot is selected automatically, and that selection fills the
                // snapshot tab through the setter. Later snapshots leave the current selection as
                // it is.
                SelectedBoundaryRecordIndex = 0;
            }
        }
        #endregion
    }
}
