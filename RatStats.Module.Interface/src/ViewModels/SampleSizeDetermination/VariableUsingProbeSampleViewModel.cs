/*
 * Turns a frame size, mean and standard deviation into a table of recommended sample sizes, one
 * cell for each pair of confidence level (80, 90, 95, 99 or custom percent) and precision (1, 2,
 * 5, 10, 15, 25 or custom percent). The mean and standard deviation can be typed in or computed
 * from a probe data file. OnSelectDataFileCommand picks the file and its type, then
 * ProcessDataTextFile or ProcessExcelFile reads one column of numbers and writes UniverseMean and
 * UniverseStandardDeviation back through the bound properties. ReadyToProceed fills Errors.
 * Process copies every setting into a new VariableUsingProbeSample, computes each cell, optionally
 * writes a text report and navigates to the report view with that object.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Reports.SampleSizeDetermination;
using RatStats.Module.Infastructure.SampleSizeDetermination.VariableUsingProbeSampleSupport;
using RatStats.Module.Infastructure.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.VisualBasic.FileIO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Office.Interop.Excel;
using System.Reflection;

namespace RatStats.Module.Interface.ViewModels.SampleSizeDetermination
{
    /// <summary>
    /// Prism view model: setters raise change notifications through SetProperty, and
    /// INavigationAware lets the region manager tell it when its view is shown or left. Process
    /// reads the backing fields directly rather than the properties, so a value written only to a
    /// field reaches the results but raises no notification to the view.
    /// </summary>
    public class VariableUsingProbeSampleViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Region manager from the constructor; both navigations in this class go through it into
        /// PrimaryPageRegion.
        /// </summary>
        readonly IRegionManager MyRegionManager;
        
        /// <summary>
        /// Result object built fresh by each Process call, filled with inputs, Z values and
        /// computed cells, then passed to the report view as the ReportData navigation parameter.
        /// </summary>
        private VariableUsingProbeSample DS;
        //get the Data File Selected File Type Enum
        SupportedFileType _DataFileSelectedFileType;
        /// <summary>
        /// Setting the type also chooses which option panel the view shows: the delimited-text
        /// panel for Text, DAT and Comma, the Excel panel for Excel, and neither for NotSelected or
        /// any other value. ProcessDataTextFile reads the type again to choose its delimiters.
        /// </summary>
        public SupportedFileType DataFileSelectedFileType
        {
            get { return _DataFileSelectedFileType; }
            set
            {
                // The new type is stored and announced before the visibility flags change, so a
                // listener on either flag already sees the new type.
                SetProperty(ref _DataFileSelectedFileType, value);
                switch (value)
                {
                    case SupportedFileType.Text:
                    case SupportedFileType.DAT:
                    case SupportedFileType.Comma:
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

        //whether the Data File Text Options view is visible
        private bool _Data_File_Text_Options_Visible;
        /// <summary>
        /// Bound visibility of the delimited-file options; in this class it is set only by the
        /// DataFileSelectedFileType setter.
        /// </summary>
        public bool Data_File_Text_Options_Visible
        {
            get { return _Data_File_Text_Options_Visible; }
            set { SetProperty(ref _Data_File_Text_Options_Visible, value); }
        }

        //whether the Probe Excel File Options view is visible
        private bool _Data_File_Excel_Options_Visible;
        /// <summary>
        /// Bound visibility of the Excel sheet and start-cell options; also driven only by the
        /// DataFileSelectedFileType setter.
        /// </summary>
        public bool Data_File_Excel_Options_Visible
        {
            get { return _Data_File_Excel_Options_Visible; }
            set { SetProperty(ref _Data_File_Excel_Options_Visible, value); }
        }

        #region Data File Delimited and Excel File Options
        
        //process the text file structure
        public ICommand ProcessTextDataFileCommand { get; private set; }
        /// <summary>
        /// Parses the chosen delimited file at once; a bad row leaves as an exception whose message
        /// names the record, and the mean and standard deviation are then left as they were.
        /// </summary>
        private void OnProcessTextDataFileCommand(object arg)
        {
            ProcessDataTextFile();
        }

        //to determine if the buisness code is being processed
        private bool _IsBusy;
        public bool IsBusy
        //to help prevent the user from clicking things when the viewmodel is doing work
        {
            get { return _IsBusy; }
            set {SetProperty(ref _IsBusy, value); }
        }
        #endregion Data File Delimited and Excel File Options

        #region Select Data File
        //remember the previously selected filter index
        int PrevDataFilterIndex = 1;

        //select the data file
        public ICommand SelectDataFileCommand { get; private set; }
        /// <summary>
        /// Shows an open dialog and, on OK, stores the path and derives the file type from the
        /// extension, not from the chosen filter. Cancel clears both the path and the type, which
        /// also hides both option panels.
        /// </summary>
        private void OnSelectDataFileCommand(object arg)
        {
            //show the open file dialog
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = "txt";
            ofd.AddExtension = true;
            // FilterIndex is 1-based, so the initial value 1 selects the first filter, Text File;
            // later dialogs reopen on whichever filter the user last confirmed.
            ofd.FilterIndex = this.PrevDataFilterIndex;
            // Five filters in the order Text, Dat, Comma, Excel .xlsx, Excel .xls; the remembered
            // index refers to this order, so reordering the string changes which filter a stored
            // index selects.
            ofd.Filter = "Text File (.txt)|*.txt|Dat File (*.dat)|*.dat|Comma Delimited (.csv)|*.csv|Excel (.xlsx) |*.xlsx|Excel 97-2003 (.xls) |*.xls";
            if (ofd.ShowDialog() == true)
            {
                // Saved only on OK, so cancelling keeps the filter of the last successful pick.
                this.PrevDataFilterIndex = ofd.FilterIndex;
                DataFileInputPath = ofd.FileName;
                //set the file type based on the input file's extension
                switch (Path.GetExtension(DataFileInputPath).ToLowerInvariant())
                {
                    case ".txt":
                        DataFileSelectedFileType = SupportedFileType.Text;
                        break;
                    case ".dat":
                        DataFileSelectedFileType = SupportedFileType.DAT;
                        break;
                    case ".csv":
                        DataFileSelectedFileType = SupportedFileType.Comma;
                        break;
                    case ".xlsx":
                    case ".xls":
                        DataFileSelectedFileType = SupportedFileType.Excel;
                        // Excel files have their sheet list loaded right away, so the sheet picker
                        // is filled and its first sheet selected before the user processes the
                        // file.
                        DataFileLoadExcelSheets();
                        break;
                    default:
                        DataFileSelectedFileType = SupportedFileType.NotSelected;
                        break;
                }
            }
            else
            {
                // An empty path and NotSelected together put the form back to the no-file state.
                DataFileInputPath = "";
                DataFileSelectedFileType = SupportedFileType.NotSelected;
            }

        }

        //load the sheets of an excel file
        public void DataFileLoadExcelSheets()
        {
            // Opens the workbook at the current path read-only (third argument) through the Excel
            // application object held by ExcelAppInterface, copies the sheet names in workbook
            // order, preselects the first and closes it. ProcessExcelFile reopens the same path
            // later and looks up the selected name. A failing Open throws out of this method, and
            // nothing here catches it.
            Microsoft.Office.Interop.Excel.Workbook ExcelWorkbook = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, Missing.Value, true);
            // Assigning a new list through the property raises a change notification so a bound
            // picker redraws; a List<string> raises none when items are added to it.
            DataFileSpreadsheets = (from Worksheet item in ExcelWorkbook.Worksheets select item.Name).ToList();
            // Only set when at least one name was read; otherwise the earlier selection stays.
            if (_DataFileSpreadsheets.Count > 0) { SelectedDataSpreadsheet = _DataFileSpreadsheets[0]; }
            // Reached only when the lines above succeed.
            ExcelWorkbook.Close();
        }

        //the selected spreadsheet
        string _SelectedDataSpreadsheet = "";
        /// <summary>
        /// Sheet name that ProcessExcelFile looks up in the workbook's Sheets collection; it is
        /// expected to be one of DataFileSpreadsheets.
        /// </summary>
        public string SelectedDataSpreadsheet
        {
            get { return _SelectedDataSpreadsheet; }
            set { SetProperty(ref _SelectedDataSpreadsheet, value); }
        }

        //the data file spreadsheets
        private List<string> _DataFileSpreadsheets = new List<string>();
        public List<string> DataFileSpreadsheets
        {
            get { return _DataFileSpreadsheets; }
            set
            {
                SetProperty(ref _DataFileSpreadsheets, value);
            }
        }
        #endregion Select Data File

        #region Universe Data Sample Entry
        //the universe frame size
        private double _UniverseSize;
        /// <summary>
        /// Frame size N used in every sample-size formula; ReadyToProceed requires it above zero.
        /// It is a double, so a fractional value is not rejected here.
        /// </summary>
        public double UniverseSize
        {
            get { return _UniverseSize; }
            set { SetProperty(ref _UniverseSize, value); }
        }
        //the universe frame mean value
        private double _UniverseMean;
        /// <summary>
        /// Mean of the frame, typed in or set by the file parsers. A mean of zero makes the squared
        /// term in Process zero, so every cell becomes the rounded frame size: with N = 1000 each
        /// cell is 1000.
        /// </summary>
        public double UniverseMean { get { return _UniverseMean; } set { SetProperty(ref _UniverseMean, value); } }

        //the standard deviation of the sample
        private double _UniverseStandardDeviation;
        /// <summary>
        /// Divisor term in every sample-size formula; ReadyToProceed requires it above zero. The
        /// parsers set it only when the data has at least two values, otherwise the earlier value
        /// stays.
        /// </summary>
        public double UniverseStandardDeviation
        {
            get { return _UniverseStandardDeviation; }
            set { SetProperty(ref _UniverseStandardDeviation, value); }
        }
        #endregion Universe Data Sample Entry

        #region Probe Confidence Level options
        //get and set this unit to 80%
        private bool _IncludeConfidenceLevel_80 = true;
        /// <summary>
        /// The four fixed confidence levels start included and the custom one excluded;
        /// ReadyToProceed requires at least one of the five to be on.
        /// </summary>
        public bool IncludeConfidenceLevel_80
        {
            get { return _IncludeConfidenceLevel_80; }
            set { SetProperty(ref _IncludeConfidenceLevel_80, value); }
        }
        //get and set his unit to 90%
        private bool _IncludeConfidenceLevel_90 = true;
        public bool IncludeConfidenceLevel_90
        {
            get { return _IncludeConfidenceLevel_90; }
            set { SetProperty(ref _IncludeConfidenceLevel_90, value); }
        }
        //get and set this unit to 95%
        private bool _IncludeConfidenceLevel_95 = true;
        public bool IncludeConfidenceLevel_95
        {
            get { return _IncludeConfidenceLevel_95; }
            set { SetProperty(ref _IncludeConfidenceLevel_95, value); }
        }
        //get and set this unit to 99%
        private bool _IncludeConfidenceLevel_99 = true;
        public bool IncludeConfidenceLevel_99
        {
            get { return _IncludeConfidenceLevel_99; }
            set { SetProperty(ref _IncludeConfidenceLevel_99, value); }
        }

        //whether to use a custom confidence level
        private bool _IncludeConfidenceLevel_Custom = false;
        public bool IncludeConfidenceLevel_Custom
        {
            get { return _IncludeConfidenceLevel_Custom; }
            set { SetProperty(ref _IncludeConfidenceLevel_Custom, value); }
        }
        //get and set this units custom confidence level
        private double _ConfindenceLevel_Custom = 80;
        /// <summary>
        /// Custom confidence level as a percent. The setter rounds to two decimals before storing,
        /// so 95.456 becomes 95.46. ReadyToProceed accepts it only strictly between 0 and 100 when
        /// it is included, and Process turns it into a two-sided Z value.
        /// </summary>
        public double ConfidenceLevel_Custom
        {
            get { return _ConfindenceLevel_Custom; }
            set { SetProperty(ref _ConfindenceLevel_Custom, Math.Round(value,2)); }
        }
        #endregion Probe Confidence Level options

        #region Probe Precision options
        //to include 1% precision
        private bool _IncludePrecision_1 = true;
        /// <summary>
        /// Six fixed precision percentages start included and the custom one excluded;
        /// ReadyToProceed demands at least one of the seven.
        /// </summary>
        public bool IncludePrecision_1
        {
            get { return _IncludePrecision_1; }
            set
            {
                SetProperty(ref _IncludePrecision_1, value);
            }
        }

        //to include 2% precision
        private bool _IncludePrecision_2 = true;
        public bool IncludePrecision_2
        {
            get { return _IncludePrecision_2; }
            set { SetProperty(ref _IncludePrecision_2, value); }
        }

        //to include 5% precision
        private bool _IncludePrecision_5 = true;
        public bool IncludePrecision_5
        {
            get { return _IncludePrecision_5; }
            set { SetProperty(ref _IncludePrecision_5, value); }
        }
        //to include 10% precision
        private bool _IncludePrecision_10 = true;
        public bool IncludePrecision_10
        {
            get { return _IncludePrecision_10; }
            set { SetProperty(ref _IncludePrecision_10, value); }
        }

        //to include 15% precision
        private bool _IncludePrecision_15 = true;
        public bool IncludePrecision_15
        {
            get { return _IncludePrecision_15; }
            set { SetProperty(ref _IncludePrecision_15, value); }
        }
        //to include 25% precision
        private bool _IncludePrecision_25 = true;
        public bool IncludePrecision_25
        {
            get { return _IncludePrecision_25; }
            set { SetProperty(ref _IncludePrecision_25, value); }
        }
        //get and set whether to use a custom precision calculation
        private bool _IncludePrecision_Custom = false;
        /// <summary>
        /// When off, Process skips every custom-precision cell, so those fields of the report
        /// object are not assigned by this class.
        /// </summary>
        public bool IncludePrecision_Custom
        {
            get { return _IncludePrecision_Custom; }
            set { SetProperty(ref _IncludePrecision_Custom, value); }
        }
        //get and set the custom precision
        private double _Precision_Custom = 1;
        /// <summary>
        /// Custom precision as a percent; Process divides it by 100, so 3 becomes a factor of 0.03.
        /// The setter stores it as entered, without rounding.
        /// </summary>
        public double Precision_Custom
        {
            get { return _Precision_Custom; }
            set { SetProperty(ref _Precision_Custom, value); }
        }
        //hold the errors that are the result of an unsuccessful "ReadyToProceed" check
        List<ReadyToProceedError> _Errors = new List<ReadyToProceedError>();
        /// <summary>
        /// ReadyToProceed replaces this list by writing the field directly, then raises the
        /// notifications itself.
        /// </summary>
        public List<ReadyToProceedError> Errors { get { return _Errors; } set { SetProperty(ref _Errors, value); } }
        /// <summary>
        /// Subset of Errors whose ErrorContent is non-empty, rebuilt on each read; a bound view
        /// refreshes it only when a notification for this name is raised, as ReadyToProceed and
        /// ResetFields do.
        /// </summary>
        public List<ReadyToProceedError> ErrorsWithText
        {
            get
            {
                return _Errors.Where(e => e.ErrorContent.Length > 0).ToList();
            }
        }
        #endregion Probe Precision options

        #region Excel Range
        string _DataFirstCell = "";
        /// <summary>
        /// Excel start cell in A1 notation such as B2; ProcessExcelFile reads downwards from it in
        /// that single column.
        /// </summary>
        public string DataFirstCell
        {
            get { return _DataFirstCell; }
            set { SetProperty(ref _DataFirstCell, value); }
        }
        #endregion Excel Range

        #region Input File Path
        string _DataFileInputPath = "";
        /// <summary>
        /// Path of the probe data file, read by both parsers and by the sheet loader;
        /// ReadyToProceed also compares it with the text output path.
        /// </summary>
        public string DataFileInputPath
        {
            get { return _DataFileInputPath; }
            set { SetProperty(ref _DataFileInputPath, value); }
        }
        #endregion Input File Path

        #region Output Options
        //the file path for text file output
        string _TextFileOutputPath = "";
        /// <summary>
        /// Destination of the text report; filled by the save dialog when TextFileOutput is
        /// switched on, and written by Process.
        /// </summary>
        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            set { SetProperty(ref _TextFileOutputPath, value); }
        }
        //whether to generate a text output file based on the ouput of the program
        private bool _TextFileOutput;
        /// <summary>
        /// Switching this on from off opens a save dialog first, and only a confirmed path lets the
        /// flag become true. Cancelling clears the path and returns before SetProperty, so the
        /// stored flag stays false. Any other assignment, switching off included, clears the path
        /// and then stores the value.
        /// </summary>
        public bool TextFileOutput
        {
            get
            {
                return _TextFileOutput;
            }
            set
            {
                // The non-short-circuit & on two bools gives the same result as &&; the dialog
                // opens only for an off-to-on change.
                if (!_TextFileOutput & value)
                {
                    //if the output file is turned on then show the file dialog
                    SaveFileDialog dlgSave = new SaveFileDialog();
                    dlgSave.DefaultExt = ".txt";
                    dlgSave.AddExtension = true;
                    dlgSave.Filter = "Text File (.txt)|*.txt";
                    if (dlgSave.ShowDialog() == true)
                    {
                        TextFileOutputPath = dlgSave.FileName;
                    }
                    else
                    {
                        //if the output file dialog was cancelled set the "TextFileOutputPath" back
                        TextFileOutputPath = "";
                        return;//return so that "TextFileOutput" does not get incremented
                    }
                }
                else { TextFileOutputPath = ""; }

                // Reached only after a confirmed dialog or on the non-dialog branch.
                SetProperty(ref _TextFileOutput, value);
            }
        }
        #endregion Output Options

        #region Navigation
        /// <summary>
        /// Wires both commands; every other field keeps its declared default until OnNavigatedTo or
        /// ResetFields runs.
        /// </summary>
        public VariableUsingProbeSampleViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;
            //initialize commands
            SelectDataFileCommand = new DelegateCommand<object>(OnSelectDataFileCommand);
            ProcessTextDataFileCommand = new DelegateCommand<object>(OnProcessTextDataFileCommand);
        }

        /// <summary>
        /// Returning true lets Prism reuse this existing instance whenever the view is requested,
        /// which is what allows OnNavigatedTo to keep values entered before a trip to the report
        /// view.
        /// </summary>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
            //do nothing
        }

        /// <summary>
        /// An arrival whose SourceViewName parameter names the report view keeps the form as it
        /// was, so the user can change inputs and run again. Any other arrival, including one
        /// without parameters, resets every field.
        /// </summary>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            //keep the entered values when returning from the report view
            if (navigationContext.Parameters != null && navigationContext.Parameters["SourceViewName"] != null &&
                navigationContext.Parameters["SourceViewName"].ToString() == "SampleSizeDetermination.VariableUsingProbeSampleReportView")
            {
                return;
            }

            ResetFields();
        }

        //reset the fields in the form
        public void ResetFields()
        {
            //Data file excel selection
            SelectedDataSpreadsheet = "";
            // Resets every input to its declared default through the properties, so each change
            // notifies the view. Resetting the file type to NotSelected hides both option panels,
            // and setting TextFileOutput to false clears the output path through its setter
            // without opening a dialog.
            DataFileSpreadsheets = new List<string>();

            DataFileSelectedFileType = SupportedFileType.NotSelected;
            DataFileInputPath = "";
            DataFileHasHeaders = false;
            DataFirstCell = "";

            UniverseSize = 0;
            UniverseMean = 0;
            UniverseStandardDeviation = 0;

            TextFileOutputPath = "";
            TextFileOutput = false;

            IncludeConfidenceLevel_80 = true;
            IncludeConfidenceLevel_90 = true;
            IncludeConfidenceLevel_95 = true;
            IncludeConfidenceLevel_99 = true;
            IncludeConfidenceLevel_Custom = false;
            // 80 matches the field initializer; the rounding setter leaves it unchanged.
            ConfidenceLevel_Custom = 80;

            IncludePrecision_1 = true;
            IncludePrecision_2 = true;
            IncludePrecision_5 = true;
            IncludePrecision_10 = true;
            IncludePrecision_15 = true;
            IncludePrecision_25 = true;
            IncludePrecision_Custom = false;
            Precision_Custom = 1;

            // The Errors notification comes from SetProperty; ErrorsWithText is computed, so it
            // needs the explicit notification that follows.
            Errors = new List<ReadyToProceedError>();
            OnPropertyChanged("ErrorsWithText");//signal the textblock that holds the errors to change and rebind to the Errors property
        }
        //go to home "splash page" and resets all fields
        public void GoHome()
        {
            // Clears the form before navigating to HomePageView in PrimaryPageRegion, so a later
            // visit starts blank.
            ResetFields();
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }
        #endregion Navigation

        #region Input File specific functions
        /// <summary>
        /// Read only by the text parser: when true, the first record of the file is skipped. Excel
        /// input ignores it and starts at DataFirstCell.
        /// </summary>
        public bool DataFileHasHeaders
        {
            get { return _DataFileHasHeaders; }
            set
            {
                SetProperty(ref _DataFileHasHeaders, value);
            }
        }
        #endregion Input File specific function


        bool _DataFileHasHeaders = false;

        #region Ready To Proceed
        //check if the form is ready to proceed
        public bool ReadyToProceed()
        {
            // Starts each call with a fresh error list and runs every check instead of stopping at
            // the first failure, so all problems are listed at once; returns false if any check
            // failed. It checks the frame size, the standard deviation, the output path, the
            // custom confidence range, and that at least one confidence level and one precision
            // are chosen.
            _Errors = new List<ReadyToProceedError>();

            bool ReadyVal = true;//remember if there are any errors

            //check if the universe size is valid
            if (UniverseSize <= 0)
            {
                // Zero counts as invalid because the frame size divides inside the formula in
                // Process.
                ReadyVal = false;
                _Errors.Add(new ReadyToProceedError("UniverseSize", "The frame size must be a postive number"));
            }
            //check if the data file's standard deviaton is valid
            if (UniverseStandardDeviation <= 0)
            {
                // Zero counts as invalid because the standard deviation multiplies the Z value in
                // the divisor of the formula in Process.
                ReadyVal = false;
                _Errors.Add(new ReadyToProceedError("UniverseStandardDeviation", "The estimated frame standard deviation must be a postive number"));
            }

            //check if there is a data file output
            if (TextFileOutput && TextFileOutputPath == DataFileInputPath)
            {
                // Only checked when text output is on; the two paths count as the same file when
                // the strings are equal.
                ReadyVal = false;
                _Errors.Add(new ReadyToProceedError("DataFileInputPath", "Probe data file would be overwritten by the text output"));
            }

            //check if any of the confidence level options were included
            if (_IncludeConfidenceLevel_80 == false && _IncludeConfidenceLevel_90 == false && _IncludeConfidenceLevel_95 == false && _IncludeConfidenceLevel_99 == false && _IncludeConfidenceLevel_Custom == false)
            {
                // With all five confidence flags off, no cell of the report would carry text.
                ReadyVal = false;
                _Errors.Add(new ReadyToProceedError("ConfidenceLevelMissing", "You must select at least one confidence level option"));
            }

            //check if the custom confidence level option is included
            if (_IncludeConfidenceLevel_Custom == true)
            {
                
                // Both bounds are exclusive: 0 and 100 are rejected, 99.99 passes. The check runs
                // only when the custom level is included.
                if (ConfidenceLevel_Custom <= 0 || ConfidenceLevel_Custom >= 100)
                {
                    ReadyVal = false;
                    _Errors.Add(new ReadyToProceedError("ConfidenceLevel_Custom", "The custom confidence level must be a positive number less than 100"));
                }
            }

            //check if any of the precision level options were included
            if (_IncludePrecision_1 == false && _IncludePrecision_10 == false && _IncludePrecision_15 == false && _IncludePrecision_2 == false && _IncludePrecision_5 == false && _IncludePrecision_25 == false && _IncludePrecision_Custom == false)
            {
                // Same at-least-one rule for the seven precision flags.
                ReadyVal = false;
                _Errors.Add(new ReadyToProceedError("PrecisionMissing", "You must select at least one precision option"));
            }


            // Needed because the list was replaced through the field, which raises no notification
            // by itself.
            OnPropertyChanged("Errors");//signal the textblock that holds the errors to change and rebind to the Errors property
            OnPropertyChanged("ErrorsWithText");

            return ReadyVal;
        }
        #endregion Ready To Proceed
        
        #region Process:

        /// <summary>
        /// Builds a fresh result object from the current inputs, computes a sample size for every
        /// pair of confidence level and precision, renders the optional text report, then navigates
        /// to the report view. ReadyToProceed rejects a size or standard deviation of zero or less;
        /// Process performs no such check itself.
        /// </summary>
        public void Process()
        {
            //create a new diagnostic session object
            DS = new VariableUsingProbeSample();

            //set the log time
            DS.LogTime = DateTime.Now;

            //get the universe estimates
            DS.UniverseSize = _UniverseSize;
            DS.UniverseMean = _UniverseMean;

            //get the file name
            DS.TextFileOutput = _TextFileOutput;
            DS.TextFileOutputPath = _TextFileOutputPath;

            //get the universe estimates
            DS.UniverseStandardDeviation = _UniverseStandardDeviation;           

            //get the confidence level options from the viewmodel
            DS.IncludeConfidenceLevel_80 = _IncludeConfidenceLevel_80;
            DS.IncludeConfidenceLevel_90 = _IncludeConfidenceLevel_90;
            DS.IncludeConfidenceLevel_95 = _IncludeConfidenceLevel_95;
            DS.IncludeConfidenceLevel_99 = _IncludeConfidenceLevel_99;
            DS.IncludeConfidenceLevel_Custom = _IncludeConfidenceLevel_Custom;

            //get the custom confidence level
            if (_ConfindenceLevel_Custom < 0 || _ConfindenceLevel_Custom > 100) { _ConfindenceLevel_Custom = 80; }
            // A custom level below 0 or above 100 has just been reset to 80 in the backing field
            // only, so the view raises no notification and keeps showing the old number; 0 and 100
            // themselves pass through unchanged.
            DS.ConfidenceLevel_Custom = _ConfindenceLevel_Custom;

            //calculate the Z-value for the set CL
            //holder chart object to calculate the z-score
            System.Windows.Forms.DataVisualization.Charting.Chart C = new System.Windows.Forms.DataVisualization.Charting.Chart();
            // Two-sided Z value for the custom level: the tail area 1 − CL/100 is halved and
            // InverseNormalDistribution returns the standard normal quantile of the remaining
            // probability. For CL = 95: 1 − 0.05/2 = 0.975, giving about 1.96; for the default 80:
            // 0.9, giving about 1.2816. The Chart is created only to reach this statistics helper,
            // and the value is computed even when the custom level is excluded.
            DS.ZVALCUSTOM = C.DataManipulator.Statistics.InverseNormalDistribution(1 - ((1 - _ConfindenceLevel_Custom / 100) / 2));
            C = null;


            //get the precision options from the viewmodel
            DS.IncludePrecision_1 = _IncludePrecision_1;
            DS.IncludePrecision_2 = _IncludePrecision_2;
            DS.IncludePrecision_5 = _IncludePrecision_5;
            DS.IncludePrecision_10 = _IncludePrecision_10;
            DS.IncludePrecision_15 = _IncludePrecision_15;
            DS.IncludePrecision_25 = _IncludePrecision_25;
            DS.IncludePrecision_Custom = _IncludePrecision_Custom;

            //get the custom precision level
            DS.Precision_Custom = _Precision_Custom;

            //calculate recommended sample sizes for all confidence levels being processed

            //calculate confidence level = 80% SAMPLE SIZE(Precision 1%)
            double result = Math.Pow(.01 * UniverseMean * UniverseSize  / (UniverseStandardDeviation * DS.ZVAL80), 2);
            // result is (precision × mean × N / (SD × Z))², and the size is N / (result / N + 1),
            // rounded half up by adding 0.5 before the int cast. Example with N = 1000, mean =
            // 100, SD = 50 and Z = 2 at 1 %: 1000 / 100 = 10, squared 100, divided by N 0.1, plus
            // 1 is 1.1, 1000 / 1.1 = 909.09, plus 0.5 truncates to 909. Every cell is computed
            // whether or not it is included.
            DS.CL80_SP1 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            // Report text: empty when this level or precision is excluded, the count with group
            // separators when it is 30 or more (1234 shows as "1,234" under an English culture),
            // the count followed by " (*)" for 1 to 29, and "---" when rounding gave 0 or less.
            DS.CL80_SP1_TEXT = (_IncludeConfidenceLevel_80 && _IncludePrecision_1) ? (DS.CL80_SP1 >= 30) ? String.Format("{0:n0}", DS.CL80_SP1) : (DS.CL80_SP1 >= 1) ? String.Format("{0:n0} (*)", DS.CL80_SP1) : "---" : "";
            // Any included cell below 30, one shown as "---" included, turns the note warning on;
            // no line in Process sets it back to false, so a single small cell sets it for the
            // whole report.
            if (DS.CL80_SP1 < 30 && _IncludePrecision_1 == true && _IncludeConfidenceLevel_80 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 80% SAMPLE SIZE(Precision 2%)
            result = Math.Pow(.02 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL80), 2);
            // Only the precision factor changes between cells of a row. With the Z = 2 example at
            // 2 %: 2000 / 100 = 20, squared 400, / 1000 = 0.4, 1000 / 1.4 = 714.29, rounded 714.
            DS.CL80_SP2 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL80_SP2_TEXT = (_IncludeConfidenceLevel_80 && _IncludePrecision_2) ? (DS.CL80_SP2 >= 30) ? String.Format("{0:n0}", DS.CL80_SP2) : (DS.CL80_SP2 >= 1) ? String.Format("{0:n0} (*)", DS.CL80_SP2) : "---" : "";
            if (DS.CL80_SP2 < 30 && _IncludePrecision_2 == true && _IncludeConfidenceLevel_80 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 80% SAMPLE SIZE(Precision 5%)
            result = Math.Pow(.05 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL80), 2);
            // Doubling the precision multiplies result by four, so the size falls. With the Z = 2
            // example at 5 %: 50² / 1000 = 2.5, 1000 / 3.5 = 285.71, rounded 286.
            DS.CL80_SP5 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL80_SP5_TEXT = (_IncludeConfidenceLevel_80 && _IncludePrecision_5) ? (DS.CL80_SP5 >= 30) ? String.Format("{0:n0}", DS.CL80_SP5) : (DS.CL80_SP5 >= 1) ? String.Format("{0:n0} (*)", DS.CL80_SP5) : "---" : "";
            if (DS.CL80_SP5 < 30 && _IncludePrecision_5 == true && _IncludeConfidenceLevel_80 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 80% SAMPLE SIZE(Precision 10%)
            result = Math.Pow(.10 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL80), 2);
            // With the Z = 2 example at 10 %: 100² / 1000 = 10, 1000 / 11 = 90.91, rounded 91.
            DS.CL80_SP10 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL80_SP10_TEXT = (_IncludeConfidenceLevel_80 && _IncludePrecision_10) ? (DS.CL80_SP10 >= 30) ? String.Format("{0:n0}", DS.CL80_SP10) : (DS.CL80_SP10 >= 1) ? String.Format("{0:n0} (*)", DS.CL80_SP10) : "---" : "";
            if (DS.CL80_SP10 < 30 && _IncludePrecision_10 == true && _IncludeConfidenceLevel_80 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 80% SAMPLE SIZE(Precision 15%)
            result = Math.Pow(.15 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL80), 2);
            // At 15 % the same inputs give 150² / 1000 = 22.5, 1000 / 23.5 = 42.55, rounded 43,
            // still at least 30 and so shown without the asterisk.
            DS.CL80_SP15 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL80_SP15_TEXT = (_IncludeConfidenceLevel_80 && _IncludePrecision_15) ? (DS.CL80_SP15 >= 30) ? String.Format("{0:n0}", DS.CL80_SP15) : (DS.CL80_SP15 >= 1) ? String.Format("{0:n0} (*)", DS.CL80_SP15) : "---" : "";
            if (DS.CL80_SP15 < 30 && _IncludePrecision_15 == true && _IncludeConfidenceLevel_80 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 80% SAMPLE SIZE(Precision 25%)
            result = Math.Pow(.25 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL80), 2);
            // At 25 % the size often falls below 30: with the Z = 2 example 250² / 1000 = 62.5,
            // 1000 / 63.5 = 15.75, rounded 16, shown as "16 (*)" and turning the note warning on.
            DS.CL80_SP25 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL80_SP25_TEXT = (_IncludeConfidenceLevel_80 && _IncludePrecision_25) ? (DS.CL80_SP25 >= 30) ? String.Format("{0:n0}", DS.CL80_SP25) : (DS.CL80_SP25 >= 1) ? String.Format("{0:n0} (*)", DS.CL80_SP25) : "---" : "";
            if (DS.CL80_SP25 < 30 && _IncludePrecision_25 == true && _IncludeConfidenceLevel_80 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 80% SAMPLE SIZE(Precision CUSTOM)
            if (_IncludePrecision_Custom == true)
            {
                // Custom precision is a percent, so it is divided by 100 to match the fixed
                // factors; Precision_Custom = 3 gives 0.03. This block runs only when custom
                // precision is included.
                result = Math.Pow(_Precision_Custom / 100 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL80), 2);
                DS.CL80_SPCUSTOM = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
                // The precision flag is already known to be true inside this block, so the text
                // depends only on the confidence flag.
                DS.CL80_SPCUSTOM_TEXT = (_IncludeConfidenceLevel_80) ? (DS.CL80_SPCUSTOM >= 30) ? String.Format("{0:n0}", DS.CL80_SPCUSTOM) : (DS.CL80_SPCUSTOM >= 1) ? String.Format("{0:n0} (*)", DS.CL80_SPCUSTOM) : "---" : "";
                if (DS.CL80_SPCUSTOM < 30 && _IncludePrecision_Custom == true && _IncludeConfidenceLevel_80 == true) { DS.ShowNoteWarning = true; }
            }

            //calculate confidence level = 90% SAMPLE SIZE(Precision 1%)
            result = Math.Pow(.01 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL90), 2);
            // Each row differs from the others only in the Z value read from the result object;
            // with fixed inputs a larger Z makes result smaller and therefore the size larger.
            DS.CL90_SP1 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL90_SP1_TEXT = (_IncludeConfidenceLevel_90 && _IncludePrecision_1) ? (DS.CL90_SP1 >= 30) ? String.Format("{0:n0}", DS.CL90_SP1) : (DS.CL90_SP1 >= 1) ? String.Format("{0:n0} (*)", DS.CL90_SP1) : "---" : "";
            if (DS.CL90_SP1 < 30 && _IncludePrecision_1 == true && _IncludeConfidenceLevel_90 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 90% SAMPLE SIZE(Precision 2%)
            result = Math.Pow(.02 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL90), 2);
            // The 90 % row's text and warning rules are the same as the 80 % row's, keyed on
            // IncludeConfidenceLevel_90.
            DS.CL90_SP2 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL90_SP2_TEXT = (_IncludeConfidenceLevel_90 && _IncludePrecision_2) ? (DS.CL90_SP2 >= 30) ? String.Format("{0:n0}", DS.CL90_SP2) : (DS.CL90_SP2 >= 1) ? String.Format("{0:n0} (*)", DS.CL90_SP2) : "---" : "";
            if (DS.CL90_SP2 < 30 && _IncludePrecision_2 == true && _IncludeConfidenceLevel_90 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 90% SAMPLE SIZE(Precision 5%)
            result = Math.Pow(.05 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL90), 2);
            DS.CL90_SP5 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL90_SP5_TEXT = (_IncludeConfidenceLevel_90 && _IncludePrecision_5) ? (DS.CL90_SP5 >= 30) ? String.Format("{0:n0}", DS.CL90_SP5) : (DS.CL90_SP5 >= 1) ? String.Format("{0:n0} (*)", DS.CL90_SP5) : "---" : "";
            if (DS.CL90_SP5 < 30 && _IncludePrecision_5 == true && _IncludeConfidenceLevel_90 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 90% SAMPLE SIZE(Precision 10%)
            result = Math.Pow(.10 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL90), 2);
            // As in every row, the numeric cell is stored even when the 90 % level or 10 %
            // precision is excluded; only its text is left empty.
            DS.CL90_SP10 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL90_SP10_TEXT = (_IncludeConfidenceLevel_90 && _IncludePrecision_10) ? (DS.CL90_SP10 >= 30) ? String.Format("{0:n0}", DS.CL90_SP10) : (DS.CL90_SP10 >= 1) ? String.Format("{0:n0} (*)", DS.CL90_SP10) : "---" : "";
            if (DS.CL90_SP10 < 30 && _IncludePrecision_10 == true && _IncludeConfidenceLevel_90 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 90% SAMPLE SIZE(Precision 15%)
            result = Math.Pow(.15 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL90), 2);
            DS.CL90_SP15 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL90_SP15_TEXT = (_IncludeConfidenceLevel_90 && _IncludePrecision_15) ? (DS.CL90_SP15 >= 30) ? String.Format("{0:n0}", DS.CL90_SP15) : (DS.CL90_SP15 >= 1) ? String.Format("{0:n0} (*)", DS.CL90_SP15) : "---" : "";
            if (DS.CL90_SP15 < 30 && _IncludePrecision_15 == true && _IncludeConfidenceLevel_90 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 90% SAMPLE SIZE(Precision 25%)
            result = Math.Pow(.25 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL90), 2);
            // Cells near 30 may move across the asterisk threshold when the Z value changes from
            // row to row.
            DS.CL90_SP25 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL90_SP25_TEXT = (_IncludeConfidenceLevel_90 && _IncludePrecision_25) ? (DS.CL90_SP25 >= 30) ? String.Format("{0:n0}", DS.CL90_SP25) : (DS.CL90_SP25 >= 1) ? String.Format("{0:n0} (*)", DS.CL90_SP25) : "---" : "";
            if (DS.CL90_SP25 < 30 && _IncludePrecision_25 == true && _IncludeConfidenceLevel_90 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 90% SAMPLE SIZE(Precision CUSTOM)
            if (_IncludePrecision_Custom == true)
            {
                // Custom precision at 90 %, computed only when custom precision is included.
                result = Math.Pow(_Precision_Custom / 100 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL90), 2);
                DS.CL90_SPCUSTOM = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
                DS.CL90_SPCUSTOM_TEXT = (_IncludeConfidenceLevel_90) ? (DS.CL90_SPCUSTOM >= 30) ? String.Format("{0:n0}", DS.CL90_SPCUSTOM) : (DS.CL90_SPCUSTOM >= 1) ? String.Format("{0:n0} (*)", DS.CL90_SPCUSTOM) : "---" : "";
                if (DS.CL90_SPCUSTOM < 30 && _IncludePrecision_Custom == true && _IncludeConfidenceLevel_90 == true) { DS.ShowNoteWarning = true; }
            }

            //calculate confidence level = 95% SAMPLE SIZE(Precision 1%)
            result = Math.Pow(.01 * UniverseMean * UniverseSize  / (UniverseStandardDeviation * DS.ZVAL95), 2);
            // The 95 % row repeats the same formula with ZVAL95 and IncludeConfidenceLevel_95
            // deciding text and warning.
            DS.CL95_SP1 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL95_SP1_TEXT = (_IncludeConfidenceLevel_95 && _IncludePrecision_1) ? (DS.CL95_SP1 >= 30) ? String.Format("{0:n0}", DS.CL95_SP1) : (DS.CL95_SP1 >= 1) ? String.Format("{0:n0} (*)", DS.CL95_SP1) : "---" : "";
            if (DS.CL95_SP1 < 30 && _IncludePrecision_1 == true && _IncludeConfidenceLevel_95 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 95% SAMPLE SIZE(Precision 2%)
            result = Math.Pow(.02 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL95), 2);
            DS.CL95_SP2 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL95_SP2_TEXT = (_IncludeConfidenceLevel_95 && _IncludePrecision_2) ? (DS.CL95_SP2 >= 30) ? String.Format("{0:n0}", DS.CL95_SP2) : (DS.CL95_SP2 >= 1) ? String.Format("{0:n0} (*)", DS.CL95_SP2) : "---" : "";
            if (DS.CL95_SP2 < 30 && _IncludePrecision_2 == true && _IncludeConfidenceLevel_95 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 95% SAMPLE SIZE(Precision 5%)
            result = Math.Pow(.05 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL95), 2);
            // The half-up rounding applies to every cell: a raw size of 29.5 becomes 30 and is
            // shown without the asterisk, while 29.49 becomes 29 and gets it.
            DS.CL95_SP5 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL95_SP5_TEXT = (_IncludeConfidenceLevel_95 && _IncludePrecision_5) ? (DS.CL95_SP5 >= 30) ? String.Format("{0:n0}", DS.CL95_SP5) : (DS.CL95_SP5 >= 1) ? String.Format("{0:n0} (*)", DS.CL95_SP5) : "---" : "";
            if (DS.CL95_SP5 < 30 && _IncludePrecision_5 == true && _IncludeConfidenceLevel_95 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 95% SAMPLE SIZE(Precision 10%)
            result = Math.Pow(.10 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL95), 2);
            DS.CL95_SP10 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL95_SP10_TEXT = (_IncludeConfidenceLevel_95 && _IncludePrecision_10) ? (DS.CL95_SP10 >= 30) ? String.Format("{0:n0}", DS.CL95_SP10) : (DS.CL95_SP10 >= 1) ? String.Format("{0:n0} (*)", DS.CL95_SP10) : "---" : "";
            if (DS.CL95_SP10 < 30 && _IncludePrecision_10 == true && _IncludeConfidenceLevel_95 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 95% SAMPLE SIZE(Precision 15%)
            result = Math.Pow(.15 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL95), 2);
            DS.CL95_SP15 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL95_SP15_TEXT = (_IncludeConfidenceLevel_95 && _IncludePrecision_15) ? (DS.CL95_SP15 >= 30) ? String.Format("{0:n0}", DS.CL95_SP15) : (DS.CL95_SP15 >= 1) ? String.Format("{0:n0} (*)", DS.CL95_SP15) : "---" : "";
            if (DS.CL95_SP15 < 30 && _IncludePrecision_15 == true && _IncludeConfidenceLevel_95 == true) { DS.ShowNoteWarning = true; }


            //calculate confidence level = 95% SAMPLE SIZE(Precision 25%)
            result = Math.Pow(.25 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL95), 2);
            // A cell that rounds to 0 or less shows "---" and still turns the note warning on when
            // included.
            DS.CL95_SP25 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL95_SP25_TEXT = (_IncludeConfidenceLevel_95 && _IncludePrecision_25) ? (DS.CL95_SP25 >= 30) ? String.Format("{0:n0}", DS.CL95_SP25) : (DS.CL95_SP25 >= 1) ? String.Format("{0:n0} (*)", DS.CL95_SP25) : "---" : "";
            if (DS.CL95_SP25 < 30 && _IncludePrecision_25 == true && _IncludeConfidenceLevel_95 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 95% SAMPLE SIZE(Precision CUSTOM)
            if (_IncludePrecision_Custom == true)
            {
                // Custom precision at 95 %, with the same division by 100 as the other custom
                // cells.
                result = Math.Pow(_Precision_Custom / 100 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL95), 2);
                DS.CL95_SPCUSTOM = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
                DS.CL95_SPCUSTOM_TEXT = (_IncludeConfidenceLevel_95) ? (DS.CL95_SPCUSTOM >= 30) ? String.Format("{0:n0}", DS.CL95_SPCUSTOM) : (DS.CL95_SPCUSTOM >= 1) ? String.Format("{0:n0} (*)", DS.CL95_SPCUSTOM) : "---" : "";
                if (DS.CL95_SPCUSTOM < 30 && _IncludePrecision_Custom == true && _IncludeConfidenceLevel_95 == true) { DS.ShowNoteWarning = true; }
            }

            //calculate confidence level = 99% SAMPLE SIZE(Precision 1%)
            result = Math.Pow(.01 * UniverseMean * UniverseSize  / (UniverseStandardDeviation * DS.ZVAL99), 2);
            // The 99 % row repeats the formula with ZVAL99; its text and warning depend on
            // IncludeConfidenceLevel_99.
            DS.CL99_SP1 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL99_SP1_TEXT = (_IncludeConfidenceLevel_99 && _IncludePrecision_1) ? (DS.CL99_SP1 >= 30) ? String.Format("{0:n0}", DS.CL99_SP1) : (DS.CL99_SP1 >= 1) ? String.Format("{0:n0} (*)", DS.CL99_SP1) : "---" : "";
            if (DS.CL99_SP1 < 30 && _IncludePrecision_1 == true && _IncludeConfidenceLevel_99 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 99% SAMPLE SIZE(Precision 2%)
            result = Math.Pow(.02 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL99), 2);
            DS.CL99_SP2 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL99_SP2_TEXT = (_IncludeConfidenceLevel_99 && _IncludePrecision_2) ? (DS.CL99_SP2 >= 30) ? String.Format("{0:n0}", DS.CL99_SP2) : (DS.CL99_SP2 >= 1) ? String.Format("{0:n0} (*)", DS.CL99_SP2) : "---" : "";
            if (DS.CL99_SP2 < 30 && _IncludePrecision_2 == true && _IncludeConfidenceLevel_99 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 99% SAMPLE SIZE(Precision 5%)
            result = Math.Pow(.05 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL99), 2);
            DS.CL99_SP5 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL99_SP5_TEXT = (_IncludeConfidenceLevel_99 && _IncludePrecision_5) ? (DS.CL99_SP5 >= 30) ? String.Format("{0:n0}", DS.CL99_SP5) : (DS.CL99_SP5 >= 1) ? String.Format("{0:n0} (*)", DS.CL99_SP5) : "---" : "";
            if (DS.CL99_SP5 < 30 && _IncludePrecision_5 == true && _IncludeConfidenceLevel_99 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 99% SAMPLE SIZE(Precision 10%)
            result = Math.Pow(.10 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL99), 2);
            // The result can never exceed the rounded frame size, because N is divided by a number
            // of at least 1.
            DS.CL99_SP10 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL99_SP10_TEXT = (_IncludeConfidenceLevel_99 && _IncludePrecision_10) ? (DS.CL99_SP10 >= 30) ? String.Format("{0:n0}", DS.CL99_SP10) : (DS.CL99_SP10 >= 1) ? String.Format("{0:n0} (*)", DS.CL99_SP10) : "---" : "";
            if (DS.CL99_SP10 < 30 && _IncludePrecision_10 == true && _IncludeConfidenceLevel_99 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 99% SAMPLE SIZE(Precision 15%)
            result = Math.Pow(.15 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL99), 2);
            DS.CL99_SP15 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL99_SP15_TEXT = (_IncludeConfidenceLevel_99 && _IncludePrecision_15) ? (DS.CL99_SP15 >= 30) ? String.Format("{0:n0}", DS.CL99_SP15) : (DS.CL99_SP15 >= 1) ? String.Format("{0:n0} (*)", DS.CL99_SP15) : "---" : "";
            if (DS.CL99_SP15 < 30 && _IncludePrecision_15 == true && _IncludeConfidenceLevel_99 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 99% SAMPLE SIZE(Precision 25%)
            result = Math.Pow(.25 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL99), 2);
            DS.CL99_SP25 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CL99_SP25_TEXT = (_IncludeConfidenceLevel_99 && _IncludePrecision_25) ? (DS.CL99_SP25 >= 30) ? String.Format("{0:n0}", DS.CL99_SP25) : (DS.CL99_SP25 >= 1) ? String.Format("{0:n0} (*)", DS.CL99_SP25) : "---" : "";
            if (DS.CL99_SP25 < 30 && _IncludePrecision_25 == true && _IncludeConfidenceLevel_99 == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = 99% SAMPLE SIZE(Precision CUSTOM)
            if (_IncludePrecision_Custom)
            {
                // Custom precision at 99 %; this block tests the flag directly rather than
                // comparing it with true, with the same effect.
                result = Math.Pow(_Precision_Custom / 100 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVAL99), 2);
                DS.CL99_SPCUSTOM = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
                DS.CL99_SPCUSTOM_TEXT = (_IncludeConfidenceLevel_99) ? (DS.CL99_SPCUSTOM >= 30) ? String.Format("{0:n0}", DS.CL99_SPCUSTOM) : (DS.CL99_SPCUSTOM >= 1) ? String.Format("{0:n0} (*)", DS.CL99_SPCUSTOM) : "---" : "";
                if (DS.CL99_SPCUSTOM < 30 && _IncludePrecision_Custom == true && _IncludeConfidenceLevel_99 == true) { DS.ShowNoteWarning = true; }
            }

            //calculate confidence level = CUSTOM% SAMPLE SIZE(Precision 1%)
            result = Math.Pow(.01 * UniverseMean * UniverseSize  / (UniverseStandardDeviation * DS.ZVALCUSTOM), 2);
            // The custom confidence row uses ZVALCUSTOM from the custom level and is computed even
            // when that level is excluded, leaving its text empty then.
            DS.CLCUSTOM_SP1 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CLCUSTOM_SP1_TEXT = (_IncludeConfidenceLevel_Custom && _IncludePrecision_1) ? (DS.CLCUSTOM_SP1 >= 30) ? String.Format("{0:n0}", DS.CLCUSTOM_SP1) : (DS.CLCUSTOM_SP1 >= 1) ? String.Format("{0:n0} (*)", DS.CLCUSTOM_SP1) : "---" : "";
            if (DS.CLCUSTOM_SP1 < 30 && _IncludePrecision_1 == true && _IncludeConfidenceLevel_Custom == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = CUSTOM% SAMPLE SIZE(Precision 2%)
            result = Math.Pow(.02 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVALCUSTOM), 2);
            DS.CLCUSTOM_SP2 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CLCUSTOM_SP2_TEXT = (_IncludeConfidenceLevel_Custom && _IncludePrecision_2) ? (DS.CLCUSTOM_SP2 >= 30) ? String.Format("{0:n0}", DS.CLCUSTOM_SP2) : (DS.CLCUSTOM_SP2 >= 1) ? String.Format("{0:n0} (*)", DS.CLCUSTOM_SP2) : "---" : "";
            if (DS.CLCUSTOM_SP2 < 30 && _IncludePrecision_2 == true && _IncludeConfidenceLevel_Custom == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level=CUSTOM% SAMPLE SIZE(Precision 5%)
            result = Math.Pow(.05 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVALCUSTOM), 2);
            DS.CLCUSTOM_SP5 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CLCUSTOM_SP5_TEXT = (_IncludeConfidenceLevel_Custom && _IncludePrecision_5) ? (DS.CLCUSTOM_SP5 >= 30) ? String.Format("{0:n0}", DS.CLCUSTOM_SP5) : (DS.CLCUSTOM_SP5 >= 1) ? String.Format("{0:n0} (*)", DS.CLCUSTOM_SP5) : "---" : "";
            if (DS.CLCUSTOM_SP5 < 30 && _IncludePrecision_5 == true && _IncludeConfidenceLevel_Custom == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = CUSTOM% SAMPLE SIZE(Precision 10%)
            result = Math.Pow(.10 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVALCUSTOM), 2);
            // With a custom level of 95 (Z ≈ 1.96), N = 1000, mean = 100 and SD = 50 at 10 %:
            // 10000 / 98 = 102.04, squared 10412.3, / 1000 = 10.41, 1000 / 11.41 = 87.62, rounded
            // 88.
            DS.CLCUSTOM_SP10 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CLCUSTOM_SP10_TEXT = (_IncludeConfidenceLevel_Custom && _IncludePrecision_10) ? (DS.CLCUSTOM_SP10 >= 30) ? String.Format("{0:n0}", DS.CLCUSTOM_SP10) : (DS.CLCUSTOM_SP10 >= 1) ? String.Format("{0:n0} (*)", DS.CLCUSTOM_SP10) : "---" : "";
            if (DS.CLCUSTOM_SP10 < 30 && _IncludePrecision_10 == true && _IncludeConfidenceLevel_Custom == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = CUSTOM% SAMPLE SIZE(Precision 15%)
            result = Math.Pow(.15 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVALCUSTOM), 2);
            DS.CLCUSTOM_SP15 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CLCUSTOM_SP15_TEXT = (_IncludeConfidenceLevel_Custom && _IncludePrecision_15) ? (DS.CLCUSTOM_SP15 >= 30) ? String.Format("{0:n0}", DS.CLCUSTOM_SP15) : (DS.CLCUSTOM_SP15 >= 1) ? String.Format("{0:n0} (*)", DS.CLCUSTOM_SP15) : "---" : "";
            if (DS.CLCUSTOM_SP15 < 30 && _IncludePrecision_15 == true && _IncludeConfidenceLevel_Custom == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = CUSTOM% SAMPLE SIZE(Precision 25%)
            result = Math.Pow(.25 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVALCUSTOM), 2);
            // At 25 % with those same inputs: 25000 / 98 = 255.10, squared 65077, / 1000 = 65.08,
            // 1000 / 66.08 = 15.13, rounded 15, shown as "15 (*)".
            DS.CLCUSTOM_SP25 = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
            DS.CLCUSTOM_SP25_TEXT = (_IncludeConfidenceLevel_Custom && _IncludePrecision_25) ? (DS.CLCUSTOM_SP25 >= 30) ? String.Format("{0:n0}", DS.CLCUSTOM_SP25) : (DS.CLCUSTOM_SP25 >= 1) ? String.Format("{0:n0} (*)", DS.CLCUSTOM_SP25) : "---" : "";
            if (DS.CLCUSTOM_SP25 < 30 && _IncludePrecision_25 == true && _IncludeConfidenceLevel_Custom == true) { DS.ShowNoteWarning = true; }

            //calculate confidence level = CUSTOM% SAMPLE SIZE(Precision CUSTOM)
            if (_IncludePrecision_Custom == true)
            {
                // Both custom values feed the formula here; the cell exists only when custom
                // precision is on and has text only when the custom level is also on.
                result = Math.Pow(_Precision_Custom / 100 * UniverseMean * UniverseSize / (UniverseStandardDeviation * DS.ZVALCUSTOM), 2);
                DS.CLCUSTOM_SPCUSTOM = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
                DS.CLCUSTOM_SPCUSTOM_TEXT = (_IncludeConfidenceLevel_Custom) ? (DS.CLCUSTOM_SPCUSTOM >= 30) ? String.Format("{0:n0}", DS.CLCUSTOM_SPCUSTOM) : (DS.CLCUSTOM_SPCUSTOM >= 1) ? String.Format("{0:n0} (*)", DS.CLCUSTOM_SPCUSTOM) : "---" : "";
                if (DS.CLCUSTOM_SPCUSTOM < 30 && _IncludePrecision_Custom == true && _IncludeConfidenceLevel_Custom == true) { DS.ShowNoteWarning = true; }
            }


            //create the file output "report"
            if (TextFileOutput)
            {
                VariableUsingProbeSample_TXT txt;
                
                    // The template object is built from the fully filled result object, so it has
                    // to come after every cell above has been computed.
                    txt = new VariableUsingProbeSample_TXT(DS);

                // TransformText renders the report as one string; File.WriteAllText then creates
                // or replaces the file at TextFileOutputPath, and an I/O failure propagates before
                // the navigation below runs.
                string output = txt.TransformText();

                //write the output to the desired file
                File.WriteAllText(TextFileOutputPath, output);

            }


                //navigate to the report 
                NavigationParameters parameters = new NavigationParameters();
            // The report view receives the same object, numeric cells and text included, under the
            // ReportData key.
            parameters.Add("ReportData", DS);

            // Replaces this form in PrimaryPageRegion; a later return from the report view that
            // passes its name as SourceViewName lets OnNavigatedTo keep the inputs.
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "SampleSizeDetermination.VariableUsingProbeSampleReportView", parameters);

        }
        #endregion Process




        #region DataFileStructure text manipulation function
        //process a text data file
        public void ProcessDataTextFile()
        {
            // Reads the first non-empty field of each record of the delimited file at the current
            // path as a number, skipping the first record when DataFileHasHeaders is set. It then
            // stores the mean and the standard deviation, using a count − 1 divisor, through the
            // bound properties. Any bad record aborts the whole read with an exception naming that
            // record, and the form's values stay as they were.
            List<double> data = new List<double>();
            //setup a parser to read the text file
            TextFieldParser TFP = new TextFieldParser(_DataFileInputPath);
            TFP.TextFieldType = FieldType.Delimited;

            //set different delimiters for the data file type
            if (DataFileSelectedFileType == SupportedFileType.Comma)
            {
                // Comma files split on commas only; Text and DAT files split on spaces and tabs,
                // so several spaces between columns produce empty fields, which are removed below.
                TFP.Delimiters = new string[] { "," };
            }
            else
            {
                TFP.Delimiters = new string[] { " ", "\t" };
            }

            // Counts records read, header included and starting at 1, so error messages number
            // records as they appear in the file.
            int CurrentRows = 1;

            string[] curRow;

            while (!TFP.EndOfData)
            {
                try
                {
                    // With trimming on, a field holding only spaces comes back empty and is
                    // dropped with the other empty fields.
                    TFP.TrimWhiteSpace = true;

                    curRow = TFP.ReadFields();

                    //remove the empty values in the current row
                    curRow = (from string a in curRow where a != "" select a).ToArray();

                    // Skips only record 1 and only when DataFileHasHeaders is true; every other
                    // record must yield a number, and any fields after the first non-empty one are
                    // ignored.
                    if (CurrentRows > 1 || _DataFileHasHeaders == false)
                    {
                        if (curRow.Count() == 0)
                        {
                            // A record with no non-empty field becomes the
                            // IndexOutOfRangeException handled below, which gives the Missing Data
                            // message for that record.
                            throw new IndexOutOfRangeException();
                        }
                        //try and convert the text to double
                        string thisVal = curRow[0];
                        // An accounting-style "$-" entry is read as zero. Parsing uses
                        // NumberStyles.Any under the current culture, so its currency symbol,
                        // group separators, parentheses for negatives and exponents are accepted;
                        // under an English culture "(1,200.50)" reads as -1200.5.
                        if (thisVal == "$-") { thisVal = "$0"; }
                        //add the double to the data list
                        data.Add(double.Parse(thisVal, System.Globalization.NumberStyles.Any));
                        
                    }


                    // Advanced only after a record has been fully handled, so when an exception is
                    // thrown it still holds the failing record's number.
                    CurrentRows++;
                }
                catch (FormatException)
                {

                    // Thrown from inside a handler, so the sibling catch (Exception) does not
                    // catch it again. Any other failure, such as a malformed record reported by
                    // the parser, is rethrown there as a plain Exception that keeps only its
                    // message.
                    throw new Exception("Invalid Number in Row " + CurrentRows + " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (IndexOutOfRangeException)
                {

                    throw new Exception("Missing Data in Row " + CurrentRows + " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (Exception ex)
                { throw new Exception(ex.Message); }
            }

            // Average throws InvalidOperationException when no value was read, for example for a
            // file holding only a header.
            double UM = data.Average();
            UniverseMean = UM;

            // A single value gives a mean but leaves the standard deviation at its previous value.
            // Example: values 2, 4 and 6 give mean 4, squared deviations 4 + 0 + 4 = 8, divided by
            // 3 − 1 gives 4, square root 2.
            if (data.Count > 1)
            {
                //sum the squared differences 
                double SumOfSquares = data.Sum(d => Math.Pow(d - UM, 2));

                //produce the stanrd deviation of the population
                UniverseStandardDeviation = Math.Sqrt(SumOfSquares / (data.Count() - 1));
            }
        }

        #endregion DataFileStructure text manipulation function



        #region DataFileStructure excel file manipulation function
        //process the excel file that is in the data file
        public void ProcessExcelFile()
        {
            //open the excel workbook
            Microsoft.Office.Interop.Excel.Workbook EW = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, Missing.Value, true);

            //select the sheet to edit
            Worksheet WS = EW.Sheets[SelectedDataSpreadsheet];
            // Reads numbers down the column of DataFirstCell on SelectedDataSpreadsheet of the
            // workbook opened read-only above, stopping at the first empty cell or the last used
            // row, then sets UniverseMean and UniverseStandardDeviation the same way the text
            // parser does. Each error path inside the loop and the start-cell checks closes the
            // workbook before throwing, and more than 500,000 values are rejected after reading.
            WS.Select(Missing.Value);
            Range firstCell;
            //process the excel data file between the selected ranges
            try
            {
                // get_Range throws for text that is not a cell address, such as an empty string;
                // the workbook is closed and the message asks for A1-style input.
                firstCell = WS.get_Range(DataFirstCell, Missing.Value);
            }
            catch (Exception)
            {
                //close the excel document
                EW.Close(Missing.Value, Missing.Value, Missing.Value);
                throw new Exception("Invalid Probe Sample Data Cell provided. Must be formatted like 'A1','B2', etc.");
            }

            //check if the WS has any values in rows after beginrow
            Range usedRange = WS.UsedRange;

            // Compares the sheet row of the start cell with the last sheet row of the used range.
            // A start below that row stops before any values are read.
            if (firstCell.Row > usedRange.Row + usedRange.Rows.Count - 1)
            {
                //close the excel document
                EW.Close(Missing.Value, Missing.Value, Missing.Value);
                // Example: a used range starting at row 3 with 10 rows ends at row 12, so a start
                // cell of A15 lands here.
                throw new Exception("Selected starting cell is beyond the range of the data in the spreadsheet");
            }

            //turn all of the used range into a 2d array of its default values
            object[,] RangeAsArray = (object[,])usedRange.get_Value(Microsoft.Office.Interop.Excel.XlRangeValueDataType.xlRangeValueDefault);
            // get_Value on the used range returns a 1-based array whose [1,1] is the used range's
            // top-left cell, so sheet coordinates are shifted by the used range's origin. n counts
            // the values added and feeds the 500,000 limit.
            int n = 0;

            List<double> data = new List<double>();
            // Example: a used range starting at B3 with a start cell of C5 reads array element [5
            // − 3 + 1, 3 − 2 + 1] = [3, 2] first. A start cell above or left of the used range
            // gives an index below 1, which surfaces as the Missing Data message.
            for (int row = firstCell.Row; row <= usedRange.Row + usedRange.Rows.Count - 1; row++)
            {
                try
                {
                    //To stop excel from reading further rows if further rows are empty
                    if (RangeAsArray[row - usedRange.Row + 1, firstCell.Column - usedRange.Column + 1] == null) { break; }

                    //try and convert the text to double
                    string thisVal = RangeAsArray[row - usedRange.Row + 1, firstCell.Column - usedRange.Column + 1].ToString();
                    // The empty-cell check before this line ends the column at its first gap, so
                    // values below a gap are ignored; an empty start cell leaves the list empty
                    // and Average below then throws. As in the text parser, "$-" counts as zero
                    // and NumberStyles.Any parsing follows the current culture.
                    if (thisVal == "$-") { thisVal = "$0"; }
                    data.Add(double.Parse(thisVal, System.Globalization.NumberStyles.Any));
                }

                catch (FormatException)
                {
                    //close the excel document
                    EW.Close(Missing.Value, Missing.Value, Missing.Value);
                    // Here the row in the message is the sheet's own row number, not a count of
                    // values read.
                    throw new Exception("Invalid Number in Row " + row + " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (IndexOutOfRangeException)
                {
                    //close the excel document
                    EW.Close(Missing.Value, Missing.Value, Missing.Value);
                    throw new Exception("Missing Data in Row " + row + " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (Exception ex)
                {
                    //close the excel document
                    EW.Close(Missing.Value, Missing.Value, Missing.Value);
                    throw new Exception(ex.Message);
                }

                // Counts only values that parsed; the break above leaves the loop before this
                // increment.
                n++;
            }

            //close the excel document
            EW.Close(Missing.Value, Missing.Value, Missing.Value);

            // Checked after the workbook is closed and after every row was read, so an oversized
            // column is read in full before it is rejected.
            if (n > 500000)
            {
                throw new Exception("Sample sizes in excess of 500,000 are not allowed.");
            }

            // Same mean and count − 1 standard deviation as the text path; fewer than two values
            // leave the standard deviation unchanged.
            double UM = data.Average();
            UniverseMean = UM;

            if (data.Count > 1)
            {
                //sum the squared differences 
                double SumOfSquares = data.Sum(d => Math.Pow(d - UM, 2));

                //produce the stanrd deviation of the population
                UniverseStandardDeviation = Math.Sqrt(SumOfSquares / (data.Count() - 1));
            }
        }

        #endregion DataFileStructure excel file manipulation function
    }
}
