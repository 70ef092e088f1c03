/*
 * Collects the settings for a two-stage unrestricted variable appraisal, checks them, reads a
 * sample data file and a frame description file, and passes the combined result to a report view.
 * The extension of each file picked in an open-file dialog sets that file's type, and the type
 * decides which option panels are visible. Excel workbooks are opened read-only through the shared
 * Excel application. ReadyToProceed fills the Errors list the view shows; Process, which repeats
 * none of those checks, parses both files, slices the data rows into one primary unit per frame
 * row, optionally writes a text report and navigates on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using Prism.Regions;
using Prism.Mvvm;
using Prism.Commands;
using System.IO;
using System.Data;
using RatStats.Module.Infastructure.Reports.VariableAppraisals;
using RatStats.Module.Infastructure.VariableAppraisal.TwoStageUnrestrictedSupport;
using System.Windows;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Input;


namespace RatStats.Module.Interface.ViewModels.VariableAppraisals
{
    /// <summary>
    /// Bound to a page view through Prism. BindableBase raises change notifications through
    /// SetProperty, and INavigationAware lets the region manager call OnNavigatedTo and
    /// OnNavigatedFrom when the page is shown or left. Field values live on this instance, so they
    /// survive between visits unless ResetFields clears them.
    /// </summary>
    public class TwoStageUnrestrictedViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Region manager used for both outgoing navigations: to the home page and to the report
        /// view.
        /// </summary>
        private readonly IRegionManager MyRegionManager;
        /// <summary>
        /// Result object built afresh by each Process call; it carries the sample data, frame data,
        /// primary units and settings to the report view.
        /// </summary>
        private TwoStageUnrestricted TSUD;

        /// <summary>
        /// Only wires the two file-picking commands; every other property starts from its field
        /// initializer until ResetFields runs on navigation.
        /// </summary>
        public TwoStageUnrestrictedViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;

            // DelegateCommand<Object> accepts the view's command parameter; both handlers ignore
            // it.
            SelectDataFileCommand = new DelegateCommand<Object>(this.OnSelectDataFileCommand);
            SelectUniverseFileCommand = new DelegateCommand<Object>(this.OnSelectUniverseFileCommand);
        }

        /// <summary>
        /// Returning true tells Prism it may reuse this view model instance for any navigation
        /// request to the page, which is what lets entered values persist across visits.
        /// </summary>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        #region Navigated From

        /// <summary>
        /// Nothing is saved on leaving; the state stays in the properties until the next
        /// OnNavigatedTo decides whether to clear it.
        /// </summary>
        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        #endregion

        #region Navigate To

        /// <summary>
        /// An arrival whose SourceViewName parameter equals the report view's name is treated as a
        /// return from that report, so the entered settings are kept for adjusting and rerunning.
        /// Any other arrival, including one without that parameter, starts from a cleared form.
        /// </summary>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (navigationContext.Parameters != null
                && navigationContext.Parameters["SourceViewName"] != null
                && navigationContext.Parameters["SourceViewName"].ToString() == "VariableAppraisals.TwoStageUnrestrictedReportView")
            {
                return;
            }

            ResetFields();
        }

        /// <summary>
        /// Restores every input to its default. The order matters for the format labels: setting
        /// SelectedDataFileFormatType to NoneSelected hits the setter's default branch, which
        /// leaves the label texts untouched, so the later lines clear them explicitly. Setting both
        /// file types to NoneSelected also hides all four option panels through their setters.
        /// </summary>
        public void ResetFields()
        {
            SelectedUniverseSpreadsheet = "";
            SelectedDataSpreadsheet = "";
            UniverseFileSpreadsheets = new List<string>();
            DataFileSpreadsheets = new List<string>();
            AuditReviewTitle = "";

            // Zero counts fail ReadyToProceed, so a freshly reset form cannot be processed until
            // the user enters positive values.
            NumberOfPrimaryUnitsInSample = 0;
            NumberOfPrimaryUnitsInUniverse = 0;
            SelectedDataFileFormatType = DataFileFormatType.NoneSelected;
            DataFileSelectedFileType = SupportedFileType.NoneSelected;
            UniverseFileSelectedFileType = SupportedFileType.NoneSelected;
            SecondDataCellVisible = false;
            DataFirstCellText = "";
            DataSecondCellText = "";
            DataFirstFieldText = "";
            DataSecondFieldText = "";
            DataFileInputPath = "";
            UniverseFileInputPath = "";
            // Both header flags default to off, so the first line of a text file is read as data
            // unless the user turns the flag on.
            DataFileHasHeaders = false;
            UniverseFileHasHeaders = false;
            DataFirstCell = "";
            DataSecondCell = "";
            // Text column numbers are 1-based positions in a row. The defaults 2 and 3 differ, so
            // the frame column check in ReadyToProceed passes until the user changes one of them.
            UniverseSizeColumn = 2;
            SampleSizeColumn = 3;
            Excel_UniverseSpreadsheet = "";
            UniverseSizeCell = "";
            SampleSizeCell = "";
            // Defaults 1 and 2 differ, so the same-column check for two-column text formats passes
            // until the user changes one of them.
            DataFirstColumn = 1;
            DataSecondColumn = 2;
            TextFileOutputPath = "";
            // Assigning false goes through the setter's else branch, which also clears
            // TextFileOutputPath, so no save dialog opens here.
            TextFileOutput = false;
            // AllOne makes Process store one secondary unit per primary unit and ignore
            // NumberOfSecondaryUnitsInUniverse.
            SelectedSecondaryUnitsInUniverseType = SecondaryUnitsInUniverseType.AllOne;
            NumberOfSecondaryUnitsInUniverse = 0;
            // Assigned through the property so bound views refresh. ErrorsWithText is computed and
            // has no setter, so the line below announces it by name.
            Errors = new List<ReadyToProceedError>();

            OnPropertyChanged("ErrorsWithText");
        }

        #endregion

        #region Select Data File

        /// <summary>
        /// Clears the form, then asks the region manager to show HomePageView in the primary
        /// region.
        /// </summary>
        public void GoHome()
        {
            ResetFields();
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }

        /// <summary>
        /// Select Data File Commands
        /// </summary>
        public ICommand SelectDataFileCommand { get; private set; }

        /// <summary>
        /// 1-based index into the dialog's filter list. It is updated after each accepted pick, so
        /// the next dialog opens on the same file type. It starts on the first entry, the text file
        /// filter.
        /// </summary>
        int PrevDataFilterIndex = 1;
        /// <summary>
        /// The file type comes from the chosen file's extension, not from the filter that was
        /// selected. An unknown extension leaves the type NoneSelected with both option panels
        /// hidden. Picking an Excel file opens it at once to fill the sheet list. Cancelling clears
        /// both the path and the type.
        /// </summary>
        private void OnSelectDataFileCommand(object arg)
        {
            Microsoft.Win32.OpenFileDialog op = new Microsoft.Win32.OpenFileDialog();
            op.DefaultExt = "txt";
            op.AddExtension = true;
            op.FilterIndex = PrevDataFilterIndex;
            // Filter entries are numbered from 1 in the order listed: text, dat, csv, xlsx, xls.
            // PrevDataFilterIndex selects among them.
            op.Filter = "Text File (.txt)|*.txt|Dat File (*.dat)|*.dat|Comma Delimited (.csv)|*.csv|Excel (.xlsx) |*.xlsx|Excel 97-2003 (.xls) |*.xls";

            // Show open file dialog box
            bool? result = op.ShowDialog();

            // Process open file dialog box results 
            if (result == true)
            {
                // Only updated on an accepted pick; a cancelled dialog keeps the previous filter
                // choice.
                PrevDataFilterIndex = op.FilterIndex;
                DataFileInputPath = op.FileName;
                // ToLowerInvariant makes the match case-insensitive, so FILE.CSV and file.csv both
                // map to Csv.
                switch (Path.GetExtension(DataFileInputPath).ToLowerInvariant())
                {
                    case ".txt":
                        DataFileSelectedFileType = SupportedFileType.Txt;
                        break;
                    case ".dat":
                        DataFileSelectedFileType = SupportedFileType.Dat;
                        break;
                    case ".csv":
                        DataFileSelectedFileType = SupportedFileType.Csv;
                        break;
                    case ".xlsx":
                    case ".xls":
                        DataFileSelectedFileType = SupportedFileType.Excel;
                        // Runs after the path has been stored, because DataFileLoadExcelSheets
                        // opens the workbook from _DataFileInputPath.
                        DataFileLoadExcelSheets();
                        break;
                    default:
                        DataFileSelectedFileType = SupportedFileType.NoneSelected;
                        break;
                }
            }
            else
            {
                DataFileInputPath = "";
                DataFileSelectedFileType = SupportedFileType.NoneSelected;
            }
        }

        /// <summary>
        /// Sheet name used to index the frame workbook's sheets in ReadyToProceed and in
        /// ProcessUniverseExcelFile. The empty string is its reset value.
        /// </summary>
        private string _SelectedUniverseSpreadsheet = "";
        public string SelectedUniverseSpreadsheet
        {
            get { return _SelectedUniverseSpreadsheet; }
            set { SetProperty(ref _SelectedUniverseSpreadsheet, value); }
        }

        private string _SelectedDataSpreadsheet = "";
        public string SelectedDataSpreadsheet
        {
            get { return _SelectedDataSpreadsheet; }
            set { SetProperty(ref _SelectedDataSpreadsheet, value); }
        }

        /// <summary>
        /// Opens the data workbook read-only (the third Open argument), collects the worksheet
        /// names in workbook order, preselects the first and closes the workbook. The list is
        /// replaced with a new object, so SetProperty sees a change and the bound list refreshes.
        /// </summary>
        public void DataFileLoadExcelSheets()
        {
            Workbook wb = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            var MySheets = new List<string>();
            foreach (Worksheet ws in wb.Worksheets)
            {
                MySheets.Add(ws.Name);
            }
            DataFileSpreadsheets = MySheets;

            // The first sheet is preselected so processing has a sheet name without any further
            // choice by the user.
            if (_DataFileSpreadsheets.Count > 0)
            {
                SelectedDataSpreadsheet = _DataFileSpreadsheets[0];
            }
            wb.Close();
        }

        /// <summary>
        /// Same steps as DataFileLoadExcelSheets, applied to the frame workbook; it fills
        /// UniverseFileSpreadsheets and SelectedUniverseSpreadsheet.
        /// </summary>
        public void UniverseFileLoadExcelSheets()
        {
            Workbook wb = ExcelAppInterface.excelApp.Workbooks.Open(_UniverseFileInputPath, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            var MySheets = new List<string>();
            foreach (Worksheet ws in wb.Worksheets)
            {
                MySheets.Add(ws.Name);
            }
            UniverseFileSpreadsheets = MySheets;

            if (_UniverseFileSpreadsheets.Count > 0)
            {
                SelectedUniverseSpreadsheet = _UniverseFileSpreadsheets[0];
            }
            wb.Close();
        }

        /// <summary>
        /// Lists are swapped whole rather than edited in place. SetProperty compares list
        /// references, so only a new list raises the change the view needs.
        /// </summary>
        private List<string> _UniverseFileSpreadsheets = new List<string>();
        public List<string> UniverseFileSpreadsheets
        {
            get { return _UniverseFileSpreadsheets; }
            set { SetProperty(ref _UniverseFileSpreadsheets, value); }
        }
        private List<string> _DataFileSpreadsheets = new List<string>();
        public List<string> DataFileSpreadsheets
        {
            get { return _DataFileSpreadsheets; }
            set { SetProperty(ref _DataFileSpreadsheets, value); }
        }

        /// <summary>
        /// Select Universe File Commands
        /// </summary>
        public ICommand SelectUniverseFileCommand { get; private set; }

        /// <summary>
        /// Mirrors OnSelectDataFileCommand for the frame description file, except that the filter
        /// choice is not remembered and the default extension differs.
        /// </summary>
        private void OnSelectUniverseFileCommand(object arg)
        {
            Microsoft.Win32.OpenFileDialog op = new Microsoft.Win32.OpenFileDialog();
            op.DefaultExt = ".csv";
            op.AddExtension = true;
            op.Filter = "Text File (.txt)|*.txt|Dat File (*.dat)|*.dat|Comma Delimited (.csv)|*.csv|Excel (.xlsx) |*.xlsx|Excel 97-2003 (.xls) |*.xls";

            // Show open file dialog box
            bool? result = op.ShowDialog();

            // Process open file dialog box results 
            if (result == true)
            {
                // Stored before the switch because UniverseFileLoadExcelSheets opens the workbook
                // from _UniverseFileInputPath.
                UniverseFileInputPath = op.FileName;
                switch (Path.GetExtension(UniverseFileInputPath).ToLowerInvariant())
                {
                    case ".txt":
                        UniverseFileSelectedFileType = SupportedFileType.Txt;
                        break;
                    case ".dat":
                        UniverseFileSelectedFileType = SupportedFileType.Dat;
                        break;
                    case ".csv":
                        UniverseFileSelectedFileType = SupportedFileType.Csv;
                        break;
                    case ".xlsx":
                    case ".xls":
                        UniverseFileSelectedFileType = SupportedFileType.Excel;
                        UniverseFileLoadExcelSheets();
                        break;
                    default:
                        UniverseFileSelectedFileType = SupportedFileType.NoneSelected;
                        break;
                }
            }
            else
            {
                // Cancelling clears any previously chosen frame file.
                UniverseFileInputPath = "";
                UniverseFileSelectedFileType = SupportedFileType.NoneSelected;
            }
        }
        #endregion

        #region Ready to Proceed Validation
        /// <summary>
        /// Rebuilt by each ReadyToProceed call. An entry with empty text only marks a companion
        /// field as in error next to a field that carries the message.
        /// </summary>
        private List<ReadyToProceedError> _Errors = new List<ReadyToProceedError>();
        public List<ReadyToProceedError> Errors
        {
            get { return _Errors; }
            set { SetProperty(ref _Errors, value); }
        }

        /// <summary>
        /// Errors without the empty-text companion entries, so each problem is listed once.
        /// Example: equal first and second text columns add a message for DataFirstColumnTextBox
        /// and an empty entry for DataSecondColumnTextBox, and only the first appears here. Being
        /// computed, it raises no change of its own, so callers notify it by name.
        /// </summary>
        public List<ReadyToProceedError> ErrorsWithText
        {
            get { return _Errors.Where(e => e.ErrorContent.Length > 0).ToList(); }
        }

        private string _AuditReviewTitle = "";
        public string AuditReviewTitle
        {
            get { return _AuditReviewTitle; }
            set { SetProperty(ref _AuditReviewTitle, value); }
        }

        /// <summary>
        /// Setting the type also decides which option panel the view shows: Txt, Dat and Csv share
        /// the text options, Excel has its own, and any other value hides both. The switch runs
        /// even when the value has not changed.
        /// </summary>
        private SupportedFileType _DataFileSelectedFileType;
        public SupportedFileType DataFileSelectedFileType
        {
            get { return _DataFileSelectedFileType; }
            set
            {
                // The type is stored before the panel flags change, so a view reacting to either
                // notification already sees the new type.
                SetProperty(ref _DataFileSelectedFileType, value);
                switch (value)
                {
                    case SupportedFileType.Txt:
                    case SupportedFileType.Dat:
                    case SupportedFileType.Csv:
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

        /// <summary>
        /// Same visibility rules as DataFileSelectedFileType, applied to the frame file's panels.
        /// </summary>
        private SupportedFileType _UniverseFileSelectedFileType;
        public SupportedFileType UniverseFileSelectedFileType
        {
            get { return _UniverseFileSelectedFileType; }
            set
            {
                SetProperty(ref _UniverseFileSelectedFileType, value);
                switch (value)
                {
                    case SupportedFileType.Txt:
                    case SupportedFileType.Dat:
                    case SupportedFileType.Csv:
                        Universe_File_Text_Options_Visible = true;
                        Universe_File_Excel_Options_Visible = false;
                        break;
                    case SupportedFileType.Excel:
                        Universe_File_Text_Options_Visible = false;
                        Universe_File_Excel_Options_Visible = true;
                        break;
                    default:
                        Universe_File_Text_Options_Visible = false;
                        Universe_File_Excel_Options_Visible = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Must be positive and no greater than NumberOfPrimaryUnitsInUniverse for ReadyToProceed
        /// to pass; Process copies it unchanged onto the result.
        /// </summary>
        private int _NumberOfPrimaryUnitsInSample;
        public int NumberOfPrimaryUnitsInSample
        {
            get { return _NumberOfPrimaryUnitsInSample; }
            set { SetProperty(ref _NumberOfPrimaryUnitsInSample, value); }
        }

        private int _NumberOfPrimaryUnitsInUniverse;
        public int NumberOfPrimaryUnitsInUniverse
        {
            get { return _NumberOfPrimaryUnitsInUniverse; }
            set { SetProperty(ref _NumberOfPrimaryUnitsInUniverse, value); }
        }

        /// <summary>
        /// Read by Process only when SelectedSecondaryUnitsInUniverseType is not AllOne;
        /// ReadyToProceed does not check it.
        /// </summary>
        private int _NumberOfSecondaryUnitsInUniverse;
        public int NumberOfSecondaryUnitsInUniverse
        {
            get { return _NumberOfSecondaryUnitsInUniverse; }
            set { SetProperty(ref _NumberOfSecondaryUnitsInUniverse, value); }
        }

        private SecondaryUnitsInUniverseType _SelectedSecondaryUnitsInUniverseType;
        public SecondaryUnitsInUniverseType SelectedSecondaryUnitsInUniverseType
        {
            get { return _SelectedSecondaryUnitsInUniverseType; }
            set { SetProperty(ref _SelectedSecondaryUnitsInUniverseType, value); }
        }

        /// <summary>
        /// Setting the format relabels the first input and, where one is used, the second to match
        /// what the readers take from each position. ExaminedDifference reads examined then
        /// audited, ExaminedAudited reads examined then difference, and AuditedDifference reads
        /// audited then difference. Single-value formats hide the second input. NoneSelected
        /// changes no label, which is why ResetFields clears the labels itself.
        /// </summary>
        private DataFileFormatType _SelectedDataFileFormatType;
        public DataFileFormatType SelectedDataFileFormatType
        {
            get { return _SelectedDataFileFormatType; }
            set
            {
                SetProperty(ref _SelectedDataFileFormatType, value);
                switch (value)
                {
                    case DataFileFormatType.ExaminedAmt:
                        DataFirstCellText = "Examined Cell";
                        DataFirstFieldText = "Examined Column #";
                        SecondDataCellVisible = false;
                        break;
                    case DataFileFormatType.AuditedAmt:
                        DataFirstCellText = "Audited Cell";
                        DataFirstFieldText = "Audited Column #";
                        SecondDataCellVisible = false;
                        break;
                    case DataFileFormatType.DifferenceAmt:
                        DataFirstCellText = "Difference Cell";
                        DataFirstFieldText = "Difference Column #";
                        SecondDataCellVisible = false;
                        break;
                    case DataFileFormatType.ExaminedDifference:
                        DataFirstCellText = "Examined Cell";
                        DataSecondCellText = "Audited Cell";
                        DataFirstFieldText = "Examined Column #";
                        DataSecondFieldText = "Audited Column #";
                        SecondDataCellVisible = true;
                        break;
                    case DataFileFormatType.ExaminedAudited:
                        DataFirstCellText = "Examined Cell";
                        DataSecondCellText = "Difference Cell";
                        DataFirstFieldText = "Examined Column #";
                        DataSecondFieldText = "Difference Column #";
                        SecondDataCellVisible = true;
                        break;
                    case DataFileFormatType.AuditedDifference:
                        DataFirstCellText = "Audited Cell";
                        DataSecondCellText = "Difference Cell";
                        DataFirstFieldText = "Audited Column #";
                        DataSecondFieldText = "Difference Column #";
                        SecondDataCellVisible = true;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// These four panel flags are set only from the two file type setters; the view binds them
        /// to show or hide the option panels.
        /// </summary>
        private bool _Data_File_Text_Options_Visible = false;
        public bool Data_File_Text_Options_Visible
        {
            get { return _Data_File_Text_Options_Visible; }
            set { SetProperty(ref _Data_File_Text_Options_Visible, value); }
        }

        private bool _Data_File_Excel_Options_Visible = false;
        public bool Data_File_Excel_Options_Visible
        {
            get { return _Data_File_Excel_Options_Visible; }
            set { SetProperty(ref _Data_File_Excel_Options_Visible, value); }
        }

        private bool _Universe_File_Text_Options_Visible = false;
        public bool Universe_File_Text_Options_Visible
        {
            get { return _Universe_File_Text_Options_Visible; }
            set { SetProperty(ref _Universe_File_Text_Options_Visible, value); }
        }

        private bool _Universe_File_Excel_Options_Visible = false;
        public bool Universe_File_Excel_Options_Visible
        {
            get { return _Universe_File_Excel_Options_Visible; }
            set { SetProperty(ref _Universe_File_Excel_Options_Visible, value); }
        }

        /// <summary>
        /// Set true by the three two-column formats and false by the single-value ones.
        /// ReadyToProceed and the Excel reader use it to decide whether a second column or cell
        /// exists.
        /// </summary>
        private bool _SecondDataCellVisible = false;
        public bool SecondDataCellVisible
        {
            get { return _SecondDataCellVisible; }
            set { SetProperty(ref _SecondDataCellVisible, value); }
        }

        private string _DataFirstCellText = "";
        public string DataFirstCellText
        {
            get { return _DataFirstCellText; }
            set { SetProperty(ref _DataFirstCellText, value); }
        }

        private string _DataFirstFieldText = "";
        public string DataFirstFieldText
        {
            get { return _DataFirstFieldText; }
            set { SetProperty(ref _DataFirstFieldText, value); }
        }

        private string _DataSecondFieldText = "";
        public string DataSecondFieldText
        {
            get { return _DataSecondFieldText; }
            set { SetProperty(ref _DataSecondFieldText, value); }
        }

        private string _DataSecondCellText = "";
        public string DataSecondCellText
        {
            get { return _DataSecondCellText; }
            set { SetProperty(ref _DataSecondCellText, value); }
        }

        /// <summary>
        /// Set from the open dialog and cleared on cancel. ReadyToProceed reports an empty path as
        /// no data file chosen.
        /// </summary>
        private string _DataFileInputPath = "";
        public string DataFileInputPath
        {
            get { return _DataFileInputPath; }
            set { SetProperty(ref _DataFileInputPath, value); }
        }

        private string _UniverseFileInputPath = "";
        public string UniverseFileInputPath
        {
            get { return _UniverseFileInputPath; }
            set { SetProperty(ref _UniverseFileInputPath, value); }
        }

        /// <summary>
        /// Applies to text files only: when true, the first line is skipped. The Excel readers
        /// ignore it and start at the chosen cell's row.
        /// </summary>
        private bool _DataFileHasHeaders = false;
        public bool DataFileHasHeaders
        {
            get { return _DataFileHasHeaders; }
            set { SetProperty(ref _DataFileHasHeaders, value); }
        }

        private bool _UniverseFileHasHeaders = false;
        public bool UniverseFileHasHeaders
        {
            get { return _UniverseFileHasHeaders; }
            set { SetProperty(ref _UniverseFileHasHeaders, value); }
        }

        /// <summary>
        /// Excel address typed by the user, such as B2. ReadyToProceed checks that it resolves and
        /// lies inside the used range; its row becomes the first data row read.
        /// </summary>
        private string _DataFirstCell = "";
        public string DataFirstCell
        {
            get { return _DataFirstCell; }
            set { SetProperty(ref _DataFirstCell, value); }
        }

        private string _DataSecondCell = "";
        public string DataSecondCell
        {
            get { return _DataSecondCell; }
            set { SetProperty(ref _DataSecondCell, value); }
        }

        private string _Excel_UniverseSpreadsheet = "";
        public string Excel_UniverseSpreadsheet
        {
            get { return _Excel_UniverseSpreadsheet; }
            set { SetProperty(ref _Excel_UniverseSpreadsheet, value); }
        }

        private int _DataFirstColumn = 1;
        public int DataFirstColumn
        {
            get { return _DataFirstColumn; }
            set { SetProperty(ref _DataFirstColumn, value); }
        }

        private int _DataSecondColumn = 2;
        public int DataSecondColumn
        {
            get { return _DataSecondColumn; }
            set { SetProperty(ref _DataSecondColumn, value); }
        }

        /// <summary>
        /// 1-based column position in each frame text row, counted after empty fields have been
        /// dropped for space or tab files.
        /// </summary>
        private int _UniverseSizeColumn = 2;
        public int UniverseSizeColumn
        {
            get { return _UniverseSizeColumn; }
            set { SetProperty(ref _UniverseSizeColumn, value); }
        }

        /// <summary>
        /// Excel address of the first frame-size value; rows are read downward from here.
        /// SampleSizeCell must be on the same row, because only its column is used.
        /// </summary>
        private string _UniverseSizeCell = "";
        public string UniverseSizeCell
        {
            get { return _UniverseSizeCell; }
            set { SetProperty(ref _UniverseSizeCell, value); }
        }

        private string _SampleSizeCell = "";
        public string SampleSizeCell
        {
            get { return _SampleSizeCell; }
            set { SetProperty(ref _SampleSizeCell, value); }
        }

        private int _SampleSizeColumn = 3;
        public int SampleSizeColumn
        {
            get { return _SampleSizeColumn; }
            set { SetProperty(ref _SampleSizeColumn, value); }
        }

        private string _TextFileOutputPath = "";
        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            set { SetProperty(ref _TextFileOutputPath, value); }
        }

        /// <summary>
        /// Turning the flag on first asks for an output path with a save dialog. Cancelling returns
        /// before SetProperty, so the flag stays off and the path is empty. Any other assignment,
        /// including turning the flag off, clears the path and then stores the value.
        /// </summary>
        private bool _TextFileOutput;
        public bool TextFileOutput
        {
            get { return _TextFileOutput; }
            set
            {
                if (!_TextFileOutput && value)
                {
                    Microsoft.Win32.SaveFileDialog op = new Microsoft.Win32.SaveFileDialog();
                    op.DefaultExt = ".txt";
                    op.AddExtension = true;
                    op.Filter = "Text File (.txt)|*.txt";
                    // Show save file dialog box
                    bool? result = op.ShowDialog();

                    // Process save file dialog box results 
                    if (result == true)
                    {
                        TextFileOutputPath = op.FileName;
                    }
                    else
                    {
                        TextFileOutputPath = "";
                        return;
                    }
                }
                else
                {
                    TextFileOutputPath = "";
                }
                SetProperty(ref _TextFileOutput, value);
            }
        }

        /// <summary>
        /// Runs every check and collects all failures instead of stopping at the first, so the user
        /// sees every problem at once; it returns true only when none was found. Excel options are
        /// checked against the real workbook, which is opened and closed here and again later by
        /// the readers.
        /// </summary>
        public bool ReadyToProceed()
        {
            // The backing field is replaced without a notification, so a view still shows the old
            // entries until the two notifications at the end.
            _Errors = new List<ReadyToProceedError>();

            var ReturnVal = true;

            // Check Number of Primary Units In Sample
            if (_NumberOfPrimaryUnitsInSample <= 0)
            {
                ReturnVal = false;
                _Errors.Add(new ReadyToProceedError("NumberOfPrimaryUnitsInSample", "The number of primary units in sample must be greater than zero"));
            }

            // Check Number of Primary Units In frame
            if (_NumberOfPrimaryUnitsInUniverse <= 0)
            {
                ReturnVal = false;
                _Errors.Add(new ReadyToProceedError("NumberOfPrimaryUnitsInUniverse", "The number of primary units in frame must be greater than zero"));
            }

            // Example: 5 sampled primary units out of a frame of 4 add this error. When both
            // counts are zero, the two checks above fire but this one does not, since 0 is not
            // greater than 0.
            if (_NumberOfPrimaryUnitsInSample > _NumberOfPrimaryUnitsInUniverse)
            {
                ReturnVal = false;
                _Errors.Add(new ReadyToProceedError("NumberOfPrimaryUnitsInSample", "The number of primary units in sample must be less than or equal to the number of primary units in the frame"));
            }

            // Check Data Options
            if (DataFileSelectedFileType == SupportedFileType.Txt
                || DataFileSelectedFileType == SupportedFileType.Dat
                || DataFileSelectedFileType == SupportedFileType.Csv)
            {
                // Only the two-column text formats can clash. The switch picks the message naming
                // the two roles, and an empty companion entry marks the second column box as well.
                if (SecondDataCellVisible && _DataFirstColumn == _DataSecondColumn)
                {
                    switch (SelectedDataFileFormatType)
                    {
                        case DataFileFormatType.ExaminedDifference:
                            _Errors.Add(new ReadyToProceedError("DataFirstColumnTextBox", "The Examined Cell and Audited Cell cannot be the same column."));
                            _Errors.Add(new ReadyToProceedError("DataSecondColumnTextBox", ""));
                            break;
                        case DataFileFormatType.AuditedDifference:
                            _Errors.Add(new ReadyToProceedError("DataFirstColumnTextBox", "The Audited Cell and Difference Cell cannot be the same column."));
                            _Errors.Add(new ReadyToProceedError("DataSecondColumnTextBox", ""));
                            break;
                        case DataFileFormatType.ExaminedAudited:
                            _Errors.Add(new ReadyToProceedError("DataFirstColumnTextBox", "The Examined Cell and Difference Cell cannot be the same column."));
                            _Errors.Add(new ReadyToProceedError("DataSecondColumnTextBox", ""));
                            break;
                    }
                    ReturnVal = false;
                }
            }

            // Excel specific data options
            if (DataFileSelectedFileType == SupportedFileType.Excel)
            {
                // The chosen sheet is looked up by name in the data workbook. The used range's
                // columns are the region that a chosen cell must overlap.
                Workbook wb = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                Worksheet ws = wb.Worksheets[_SelectedDataSpreadsheet];
                Range MyUsedRows = ws.UsedRange.Columns;

                Range MyDataRange1 = null;
                Range MyDataRange2 = null;
                int DataCellRow1 = -1;
                int DataCellRow2 = -1;
                bool DataCellOk = false;

                // Check that the value is a valid cell and inside the used range
                try
                {
                    // An address Excel cannot resolve makes ws.Range throw, and the catch turns
                    // that into an Invalid message. A resolvable address outside the used range
                    // gives a null intersection instead, reported as not within the data.
                    MyDataRange1 = ws.Range[_DataFirstCell, Type.Missing];
                    if (MyUsedRows.Application.Intersect(MyUsedRows, MyDataRange1, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing) == null)
                    {
                        switch (SelectedDataFileFormatType)
                        {
                            case DataFileFormatType.ExaminedAmt:
                            case DataFileFormatType.ExaminedDifference:
                            case DataFileFormatType.ExaminedAudited:
                                _Errors.Add(new ReadyToProceedError("DataFirstCell", "Examined Cell is not within the range of data in spreadsheet"));
                                break;
                            case DataFileFormatType.AuditedAmt:
                            case DataFileFormatType.AuditedDifference:
                                _Errors.Add(new ReadyToProceedError("DataFirstCell", "Audited Cell is not within the range of data in spreadsheet"));
                                break;
                            case DataFileFormatType.DifferenceAmt:
                                _Errors.Add(new ReadyToProceedError("DataFirstCell", "Difference Cell is not within the range of data in spreadsheet"));
                                break;
                        }
                        ReturnVal = false;
                    }

                    // Reached for any resolvable address, even one outside the used range, so the
                    // same-row check below runs whenever the first address resolved.
                    DataCellOk = true;
                    DataCellRow1 = MyDataRange1.Row;
                }
                catch (Exception)
                {
                    // The message names the role the first cell plays in the chosen format.
                    switch (SelectedDataFileFormatType)
                    {
                        case DataFileFormatType.ExaminedAmt:
                        case DataFileFormatType.ExaminedDifference:
                        case DataFileFormatType.ExaminedAudited:
                            _Errors.Add(new ReadyToProceedError("DataFirstCell", "Invalid Examined Cell"));
                            break;
                        case DataFileFormatType.AuditedAmt:
                        case DataFileFormatType.AuditedDifference:
                            _Errors.Add(new ReadyToProceedError("DataFirstCell", "Invalid Audited Cell"));
                            break;
                        case DataFileFormatType.DifferenceAmt:
                            _Errors.Add(new ReadyToProceedError("DataFirstCell", "Invalid Difference Cell"));
                            break;
                    }
                    ReturnVal = false;
                }

                // The second cell gets the same two checks, then it must differ from the first and
                // share its row. The reader uses only the first cell's row and takes the second
                // value from that same row.
                if (SecondDataCellVisible)
                {
                    // Check that the value is a valid cell and inside the used range
                    try
                    {
                        // Not reached for single-value formats, so their second cell text is never
                        // checked.
                        MyDataRange2 = ws.Range[_DataSecondCell, Type.Missing];
                        if (MyUsedRows.Application.Intersect(MyUsedRows, MyDataRange2, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing) == null)
                        {
                            switch (SelectedDataFileFormatType)
                            {
                                case DataFileFormatType.ExaminedDifference:
                                    _Errors.Add(new ReadyToProceedError("DataSecondCell", "Audited Cell is not within the range of data in spreadsheet"));
                                    break;
                                case DataFileFormatType.ExaminedAudited:
                                case DataFileFormatType.AuditedDifference:
                                    _Errors.Add(new ReadyToProceedError("DataSecondCell", "Difference Cell is not within the range of data in spreadsheet"));
                                    break;
                            }
                            ReturnVal = false;
                        }

                        DataCellRow2 = MyDataRange2.Row;

                        // Compares the address strings as typed, so B2 and b2 count as different
                        // here. A non-null MyDataRange1 means the first address resolved.
                        if (MyDataRange1 != null && _DataFirstCell == _DataSecondCell)
                        {
                            switch (SelectedDataFileFormatType)
                            {
                                case DataFileFormatType.ExaminedDifference:
                                    _Errors.Add(new ReadyToProceedError("DataFirstCell", "The Examined Cell and Audited Cell cannot be the same cell."));
                                    _Errors.Add(new ReadyToProceedError("DataSecondCell", ""));
                                    break;
                                case DataFileFormatType.AuditedDifference:
                                    _Errors.Add(new ReadyToProceedError("DataFirstCell", "The Audited Cell and Difference Cell cannot be the same cell."));
                                    break;
                                case DataFileFormatType.ExaminedAudited:
                                    _Errors.Add(new ReadyToProceedError("DataFirstCell", "The Examined Cell and Difference Cell cannot be the same cell."));
                                    break;
                            }
                            ReturnVal = false;
                        }

                        // Example: a first cell B2 and a second cell C3 give rows 2 and 3, which
                        // adds the same-row error.
                        if (DataCellOk && (DataCellRow1 != DataCellRow2))
                        {
                            switch (SelectedDataFileFormatType)
                            {
                                case DataFileFormatType.ExaminedDifference:
                                    _Errors.Add(new ReadyToProceedError("DataFirstCell", "The Examined Cell and Audited Cell must be on the same row."));
                                    _Errors.Add(new ReadyToProceedError("DataSecondCell", ""));
                                    break;
                                case DataFileFormatType.AuditedDifference:
                                    _Errors.Add(new ReadyToProceedError("DataFirstCell", "The Audited Cell and Difference Cell must be on the same row."));
                                    _Errors.Add(new ReadyToProceedError("DataSecondCell", ""));
                                    break;
                                case DataFileFormatType.ExaminedAudited:
                                    _Errors.Add(new ReadyToProceedError("DataFirstCell", "The Examined Cell and Difference Cell must be on the same row."));
                                    _Errors.Add(new ReadyToProceedError("DataSecondCell", ""));
                                    break;
                            }
                            ReturnVal = false;
                        }
                    }
                    catch (Exception)
                    {
                        switch (SelectedDataFileFormatType)
                        {
                            case DataFileFormatType.ExaminedDifference:
                                _Errors.Add(new ReadyToProceedError("DataSecondCell", "Invalid Audited Cell"));
                                break;
                            case DataFileFormatType.ExaminedAudited:
                            case DataFileFormatType.AuditedDifference:
                                _Errors.Add(new ReadyToProceedError("DataSecondCell", "Invalid Difference Cell"));
                                break;
                        }
                        ReturnVal = false;
                    }
                }

                // The data workbook is closed before the frame checks open their own workbook.
                ws = null;
                wb.Close();
            }

            // Check Universe Options
            if (UniverseFileSelectedFileType == SupportedFileType.Txt
                || UniverseFileSelectedFileType == SupportedFileType.Dat
                || UniverseFileSelectedFileType == SupportedFileType.Csv)
            {
                // Text frame files take the frame size and the sample size from two columns of
                // each row, so the same number for both is rejected. An empty companion entry
                // marks the sample size box.
                if (UniverseSizeColumn == SampleSizeColumn)
                {
                    _Errors.Add(new ReadyToProceedError("UniverseSizeColumnTextBox", "The frame column cannot be the same as the sample sizes columns."));
                    _Errors.Add(new ReadyToProceedError("SampleSizeColumnTextBox", ""));
                    ReturnVal = false;
                }
            }


            // Excel specific universe options
            if (UniverseFileSelectedFileType == SupportedFileType.Excel)
            {
                // Same checks as for the Excel data cells: the address resolves, lies inside the
                // used range, differs from the other cell and shares its row. The reader takes
                // every value from rows counted off the frame-size cell, so the sample-size cell's
                // own row is never used.
                Workbook wb = ExcelAppInterface.excelApp.Workbooks.Open(_UniverseFileInputPath, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                Worksheet ws = wb.Worksheets[_SelectedUniverseSpreadsheet];
                Range MyUsedRows = ws.UsedRange.Columns;
                Range MyUniverseSizeRange = null;
                Range MySampleSizeRange = null;
                int UniverseCellRow = -1;
                int SampleCellRow = -1;
                bool UniverseCellOk = false;

                // Check that the value is a valid cell and inside the used range
                try
                {
                    MyUniverseSizeRange = ws.Range[_UniverseSizeCell, Type.Missing];
                    if (MyUsedRows.Application.Intersect(MyUsedRows, MyUniverseSizeRange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing) == null)
                    {
                        _Errors.Add(new ReadyToProceedError("UniverseSizeCell", "Frame Size Cell is not within the range of data in spreadsheet"));
                        ReturnVal = false;
                    }

                    // Set for any resolvable address, so the same-row test runs even when the cell
                    // lies outside the used range.
                    UniverseCellOk = true;
                    UniverseCellRow = MyUniverseSizeRange.Row;
                }
                catch (Exception)
                {
                    _Errors.Add(new ReadyToProceedError("UniverseSizeCell", "Invalid Frame Size Cell"));
                    ReturnVal = false;
                }
                // Check that the value is a valid cell and inside the used range
                try
                {
                    MySampleSizeRange = ws.Range[_SampleSizeCell, Type.Missing];
                    if (MyUsedRows.Application.Intersect(MyUsedRows, MySampleSizeRange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing) == null)
                    {
                        _Errors.Add(new ReadyToProceedError("SampleSizeCell", "Sample Size Cell is not within the range of data in spreadsheet"));
                        ReturnVal = false;
                    }

                    SampleCellRow = MySampleSizeRange.Row;

                    // The comparison is on the typed address strings; a non-null
                    // MyUniverseSizeRange means the frame-size address resolved.
                    if (MyUniverseSizeRange != null && _UniverseSizeCell == _SampleSizeCell)
                    {
                        _Errors.Add(new ReadyToProceedError("UniverseSizeCell", "The Frame Size Cell and Sample Size Cell cannot be the same cell."));
                        _Errors.Add(new ReadyToProceedError("SampleSizeCell", ""));
                        ReturnVal = false;
                    }

                    if (UniverseCellOk && UniverseCellRow != SampleCellRow)
                    {
                        _Errors.Add(new ReadyToProceedError("UniverseSizeCell", "The Frame Size Cell and Sample Size Cell must be on the same row."));
                        _Errors.Add(new ReadyToProceedError("SampleSizeCell", ""));
                        ReturnVal = false;
                    }
                }
                catch (Exception)
                {
                    _Errors.Add(new ReadyToProceedError("SampleSizeCell", "Invalid Sample Size Cell"));
                    ReturnVal = false;
                }

                ws = null;
                wb.Close();
            }

            // Check Type Selections
            if (SelectedDataFileFormatType == DataFileFormatType.NoneSelected)
            {
                ReturnVal = false;
                _Errors.Add(new ReadyToProceedError("SelectedDataFileFormatType", "You must select a data file format."));
            }

            if (DataFileInputPath.Length == 0)
            {
                ReturnVal = false;
                _Errors.Add(new ReadyToProceedError("DataFileInputPath", "You must select a data file."));
            }

            if (UniverseFileInputPath.Length == 0)
            {
                ReturnVal = false;
                _Errors.Add(new ReadyToProceedError("UniverseFileInputPath", "You must select a Frame data file."));
            }

            // Errors was changed through its backing field, so both the list and its filtered view
            // are announced by name here.
            this.OnPropertyChanged("Errors");
            this.OnPropertyChanged("ErrorsWithText");

            return ReturnVal;
        }
        #endregion

        #region Process Methods
        /// <summary>
        /// Reads a space/tab or comma delimited data file line by line into SampleData. Each
        /// accepted line becomes a SampleDataRow, and its values are added to the running power
        /// sums of their groups. Only the format's source columns are parsed; in two-column formats
        /// the third value is derived from the other two. Any parse problem aborts the whole read
        /// with a message naming the line.
        /// </summary>
        public SampleData ProcessDataTextFile()
        {
            SampleData SampleData = new SampleData();

            Microsoft.VisualBasic.FileIO.TextFieldParser MyDataParser = new Microsoft.VisualBasic.FileIO.TextFieldParser(_DataFileInputPath);
            // Csv splits on commas only. Txt and Dat split on single spaces and tabs, and the
            // empty fields that runs of blanks produce are removed below.
            MyDataParser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;

            if (DataFileSelectedFileType == SupportedFileType.Csv)
            {
                MyDataParser.Delimiters = new string[] { "," };
            }
            else
            {
                MyDataParser.Delimiters = new string[] { " ", "\t" };
            }

            string[] MyDataRow;

            // Counts the lines read, header included, so error messages quote that count. After
            // the loop it also gives the sample size.
            var LineNumber = 1;
            while (!MyDataParser.EndOfData)
            {
                try
                {
                    // Processing row
                    MyDataParser.TrimWhiteSpace = true;
                    MyDataRow = MyDataParser.ReadFields();
                    // With space or tab delimiters, empty fields are dropped, as runs of spaces would
                    // otherwise create empty fields and shift the column positions. A CSV keeps
                    // its empty cells, so its column numbers count every cell.
                    MyDataRow = DataFileSelectedFileType == SupportedFileType.Csv ? MyDataRow : MyDataRow.Where(a => a != "").ToArray();

                    // Skips only the first line, and only when the file is marked as having
                    // headers.
                    if (LineNumber > 1 || !_DataFileHasHeaders)
                    {
                        var MyNewItem = new SampleDataRow();
                        MyNewItem.LineNumber = LineNumber;

                        string TempVal;

                        switch (SelectedDataFileFormatType)
                        {
                            case DataFileFormatType.ExaminedAmt:

                                // Column numbers are 1-based. A column beyond the row's field
                                // count throws IndexOutOfRangeException, which is reported as
                                // missing data.
                                TempVal = MyDataRow[DataFirstColumn - 1];
                                // A dollar sign followed by a lone dash is rewritten to a zero
                                // amount so that it parses. NumberStyles.Any accepts currency
                                // symbols, thousands separators, parentheses and signs under the
                                // current culture, so for example $1,250.00 reads as 1250.
                                if (TempVal == "$-")
                                    TempVal = "$0";

                                MyNewItem.ExaminedValue = double.Parse(TempVal, System.Globalization.NumberStyles.Any);

                                // Each group keeps the sum of its values, of their squares, cubes
                                // and fourth powers, and a count of non-zero values. Example:
                                // values 2 and -3 give Sum -1, Sqr 13, Cube -19, Quad 97 and
                                // NonZero 2.
                                SampleData.ExaminedGroup.Group_Sum += MyNewItem.ExaminedValue;
                                SampleData.ExaminedGroup.Group_Sqr += Math.Pow(MyNewItem.ExaminedValue, 2);
                                SampleData.ExaminedGroup.Group_Cube += Math.Pow(MyNewItem.ExaminedValue, 3);
                                SampleData.ExaminedGroup.Group_Quad += Math.Pow(MyNewItem.ExaminedValue, 4);
                                if (MyNewItem.ExaminedValue != 0) { SampleData.ExaminedGroup.Group_NonZero++; }
                                break;
                            case DataFileFormatType.AuditedAmt:

                                TempVal = MyDataRow[DataFirstColumn - 1];
                                if (TempVal == "$-")
                                    TempVal = "$0";

                                MyNewItem.AuditedValue = double.Parse(TempVal, System.Globalization.NumberStyles.Any);

                                SampleData.AuditedGroup.Group_Sum += MyNewItem.AuditedValue;
                                SampleData.AuditedGroup.Group_Sqr += Math.Pow(MyNewItem.AuditedValue, 2);
                                SampleData.AuditedGroup.Group_Cube += Math.Pow(MyNewItem.AuditedValue, 3);
                                SampleData.AuditedGroup.Group_Quad += Math.Pow(MyNewItem.AuditedValue, 4);
                                if (MyNewItem.AuditedValue != 0) { SampleData.AuditedGroup.Group_NonZero++; }
                                break;
                            case DataFileFormatType.DifferenceAmt:

                                TempVal = MyDataRow[DataFirstColumn - 1];
                                if (TempVal == "$-")
                                    TempVal = "$0";

                                MyNewItem.DifferenceValue = double.Parse(TempVal, System.Globalization.NumberStyles.Any);

                                SampleData.DifferenceGroup.Group_Sum += MyNewItem.DifferenceValue;
                                SampleData.DifferenceGroup.Group_Sqr += Math.Pow(MyNewItem.DifferenceValue, 2);
                                SampleData.DifferenceGroup.Group_Cube += Math.Pow(MyNewItem.DifferenceValue, 3);
                                SampleData.DifferenceGroup.Group_Quad += Math.Pow(MyNewItem.DifferenceValue, 4);
                                if (MyNewItem.DifferenceValue != 0) { SampleData.DifferenceGroup.Group_NonZero++; }
                                break;

                            // Examined comes from the first column and audited from the second.
                            // Difference is derived as examined minus audited, so 120 and 100 give
                            // 20, and all three groups are updated.
                            case DataFileFormatType.ExaminedDifference:

                                TempVal = MyDataRow[DataFirstColumn - 1];
                                if (TempVal == "$-")
                                    TempVal = "$0";

                                MyNewItem.ExaminedValue = double.Parse(TempVal, System.Globalization.NumberStyles.Any);

                                SampleData.ExaminedGroup.Group_Sum += MyNewItem.ExaminedValue;
                                SampleData.ExaminedGroup.Group_Sqr += Math.Pow(MyNewItem.ExaminedValue, 2);
                                SampleData.ExaminedGroup.Group_Cube += Math.Pow(MyNewItem.ExaminedValue, 3);
                                SampleData.ExaminedGroup.Group_Quad += Math.Pow(MyNewItem.ExaminedValue, 4);
                                if (MyNewItem.ExaminedValue != 0) { SampleData.ExaminedGroup.Group_NonZero++; }

                                TempVal = MyDataRow[DataSecondColumn - 1];
                                if (TempVal == "$-")
                                    TempVal = "$0";

                                MyNewItem.AuditedValue = double.Parse(TempVal, System.Globalization.NumberStyles.Any);

                                SampleData.AuditedGroup.Group_Sum += MyNewItem.AuditedValue;
                                SampleData.AuditedGroup.Group_Sqr += Math.Pow(MyNewItem.AuditedValue, 2);
                                SampleData.AuditedGroup.Group_Cube += Math.Pow(MyNewItem.AuditedValue, 3);
                                SampleData.AuditedGroup.Group_Quad += Math.Pow(MyNewItem.AuditedValue, 4);
                                if (MyNewItem.AuditedValue != 0) { SampleData.AuditedGroup.Group_NonZero++; }

                                MyNewItem.DifferenceValue = (MyNewItem.ExaminedValue - MyNewItem.AuditedValue);

                                SampleData.DifferenceGroup.Group_Sum += MyNewItem.DifferenceValue;
                                SampleData.DifferenceGroup.Group_Sqr += Math.Pow(MyNewItem.DifferenceValue, 2);
                                SampleData.DifferenceGroup.Group_Cube += Math.Pow(MyNewItem.DifferenceValue, 3);
                                SampleData.DifferenceGroup.Group_Quad += Math.Pow(MyNewItem.DifferenceValue, 4);
                                if (MyNewItem.DifferenceValue != 0) { SampleData.DifferenceGroup.Group_NonZero++; }
                                break;
                            // Examined comes from the first column and difference from the second.
                            // Audited is derived as examined minus difference, so 120 and 20 give
                            // 100.
                            case DataFileFormatType.ExaminedAudited:

                                TempVal = MyDataRow[DataFirstColumn - 1];
                                if (TempVal == "$-")
                                    TempVal = "$0";

                                MyNewItem.ExaminedValue = double.Parse(TempVal, System.Globalization.NumberStyles.Any);

                                SampleData.ExaminedGroup.Group_Sum += MyNewItem.ExaminedValue;
                                SampleData.ExaminedGroup.Group_Sqr += Math.Pow(MyNewItem.ExaminedValue, 2);
                                SampleData.ExaminedGroup.Group_Cube += Math.Pow(MyNewItem.ExaminedValue, 3);
                                SampleData.ExaminedGroup.Group_Quad += Math.Pow(MyNewItem.ExaminedValue, 4);
                                if (MyNewItem.ExaminedValue != 0) { SampleData.ExaminedGroup.Group_NonZero++; }

                                TempVal = MyDataRow[DataSecondColumn - 1];
                                if (TempVal == "$-")
                                    TempVal = "$0";

                                MyNewItem.DifferenceValue = double.Parse(TempVal, System.Globalization.NumberStyles.Any);

                                SampleData.DifferenceGroup.Group_Sum += MyNewItem.DifferenceValue;
                                SampleData.DifferenceGroup.Group_Sqr += Math.Pow(MyNewItem.DifferenceValue, 2);
                                SampleData.DifferenceGroup.Group_Cube += Math.Pow(MyNewItem.DifferenceValue, 3);
                                SampleData.DifferenceGroup.Group_Quad += Math.Pow(MyNewItem.DifferenceValue, 4);
                                if (MyNewItem.DifferenceValue != 0) { SampleData.DifferenceGroup.Group_NonZero++; }

                                MyNewItem.AuditedValue = (MyNewItem.ExaminedValue - MyNewItem.DifferenceValue);

                                SampleData.AuditedGroup.Group_Sum += MyNewItem.AuditedValue;
                                SampleData.AuditedGroup.Group_Sqr += Math.Pow(MyNewItem.AuditedValue, 2);
                                SampleData.AuditedGroup.Group_Cube += Math.Pow(MyNewItem.AuditedValue, 3);
                                SampleData.AuditedGroup.Group_Quad += Math.Pow(MyNewItem.AuditedValue, 4);
                                if (MyNewItem.AuditedValue != 0) { SampleData.AuditedGroup.Group_NonZero++; }
                                break;
                            // Audited comes from the first column and difference from the second.
                            // Examined is rebuilt as audited plus difference, so 100 and 20 give
                            // 120.
                            case DataFileFormatType.AuditedDifference:

                                TempVal = MyDataRow[DataFirstColumn - 1];
                                if (TempVal == "$-")
                                    TempVal = "$0";

                                MyNewItem.AuditedValue = double.Parse(TempVal, System.Globalization.NumberStyles.Any);

                                SampleData.AuditedGroup.Group_Sum += MyNewItem.AuditedValue;
                                SampleData.AuditedGroup.Group_Sqr += Math.Pow(MyNewItem.AuditedValue, 2);
                                SampleData.AuditedGroup.Group_Cube += Math.Pow(MyNewItem.AuditedValue, 3);
                                SampleData.AuditedGroup.Group_Quad += Math.Pow(MyNewItem.AuditedValue, 4);
                                if (MyNewItem.AuditedValue != 0) { SampleData.AuditedGroup.Group_NonZero++; }

                                TempVal = MyDataRow[DataSecondColumn - 1];
                                if (TempVal == "$-")
                                    TempVal = "$0";

                                MyNewItem.DifferenceValue = double.Parse(TempVal, System.Globalization.NumberStyles.Any);

                                SampleData.DifferenceGroup.Group_Sum += MyNewItem.DifferenceValue;
                                SampleData.DifferenceGroup.Group_Sqr += Math.Pow(MyNewItem.DifferenceValue, 2);
                                SampleData.DifferenceGroup.Group_Cube += Math.Pow(MyNewItem.DifferenceValue, 3);
                                SampleData.DifferenceGroup.Group_Quad += Math.Pow(MyNewItem.DifferenceValue, 4);
                                if (MyNewItem.DifferenceValue != 0) { SampleData.DifferenceGroup.Group_NonZero++; }

                                MyNewItem.ExaminedValue = (MyNewItem.AuditedValue + MyNewItem.DifferenceValue);

                                SampleData.ExaminedGroup.Group_Sum += MyNewItem.ExaminedValue;
                                SampleData.ExaminedGroup.Group_Sqr += Math.Pow(MyNewItem.ExaminedValue, 2);
                                SampleData.ExaminedGroup.Group_Cube += Math.Pow(MyNewItem.ExaminedValue, 3);
                                SampleData.ExaminedGroup.Group_Quad += Math.Pow(MyNewItem.ExaminedValue, 4);
                                if (MyNewItem.ExaminedValue != 0) { SampleData.ExaminedGroup.Group_NonZero++; }
                                break;
                        }

                        // Rows are kept in file order. Process later slices this list by position
                        // into primary units, so the order carries meaning.
                        SampleData.DataRows.Add(MyNewItem);
                    }
                    LineNumber++;
                }
                catch (FormatException)
                {
                    // Failures are rethrown as plain exceptions with a message for the user.
                    // Invalid numbers and missing columns name the line, and any other failure
                    // keeps only its own message.
                    throw new Exception("Invalid Number in Row " + LineNumber + " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (IndexOutOfRangeException)
                {
                    throw new Exception("Missing Data in Row " + LineNumber + " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            // The sample size is the number of data lines. LineNumber ends one past the last line
            // read, so 1 is subtracted, or 2 when a header line was skipped. Example: a header
            // plus 4 data lines leave LineNumber at 6 and SampleSize at 4.
            if (!_DataFileHasHeaders)
            {
                SampleData.SampleSize = LineNumber - 1;
            }
            else
            {
                SampleData.SampleSize = LineNumber - 2;
            }

            // The limit is checked after the whole file has been read, so an oversized file is
            // fully parsed before it is rejected.
            if (SampleData.SampleSize > 10000)
            {
                throw new Exception("Sample sizes in excess of 10,000 are not allowed.");
            }

            return SampleData;
        }

        /// <summary>
        /// Reads the chosen sheet's used range in one call as an object array, then walks down from
        /// the first chosen cell's row. Reading stops at the used range's last row or at the first
        /// row whose needed cell is empty, so a blank row ends the sample. The headers flag plays
        /// no part, and rows above the first cell are not read.
        /// </summary>
        public SampleData ProcessDataExcelFile()
        {
            var MyRetVal = new SampleData();

            Workbook wb = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            // Indexed by the sheet name selected when the workbook's sheets were listed.
            Worksheet ws = wb.Sheets[SelectedDataSpreadsheet];
            ws.Select();
            Range MyDataRange1 = ws.Range[DataFirstCell, Type.Missing];
            // The second cell is resolved only for two-column formats; otherwise
            // MyDataColumnIndex2 stays 0, and only the two-column cases below index it.
            Range MyDataRange2 = SecondDataCellVisible ? ws.Range[DataSecondCell, Type.Missing] : null;
            Range MyUsedRows = ws.UsedRange;
            // The used range's Value comes back as a 1-based two-dimensional array indexed by row
            // and column, relative to the range's top-left cell.
            object[,] MyDataArray = (object[,])MyUsedRows.Value[XlRangeValueDataType.xlRangeValueDefault];
            // The chosen cells' columns, counted from the used range's first column.
            int MyDataColumnIndex1 = MyDataRange1.Column - MyUsedRows.Column + 1;
            // Example: with the used range starting in column B (2) and the second cell in column
            // D (4), the index is 4 - 2 + 1 = 3.
            int MyDataColumnIndex2 = SecondDataCellVisible ? MyDataRange2.Column - MyUsedRows.Column + 1 : 0;

            // Counts the rows accepted so far. It becomes the sample size and is the row number
            // quoted in error messages, so those numbers count from the first data row, not from
            // the sheet's first row.
            var MyCurrentRow = 0;
            // Set when a needed cell in the current row is empty; that row is then dropped and
            // reading ends.
            bool NullData = false;
            try
            {
                // Reading starts at the row of the chosen first cell and runs to the used range's
                // row count. Rows, like columns, are counted from the used range's first cell.
                for (int MyRow = MyDataRange1.Row - MyUsedRows.Row + 1; MyRow <= MyUsedRows.Rows.Count; MyRow++)
                {
                    var MyNewItem = new SampleDataRow();
                    switch (SelectedDataFileFormatType)
                    {
                        case DataFileFormatType.ExaminedAmt:
                            // Single-value formats need only the first column, and an empty cell
                            // there ends the read.
                            if (MyDataArray[MyRow, MyDataColumnIndex1] == null)
                            {
                                NullData = true;
                            }
                            else
                            {
                                // Each cell value is turned into text and parsed, so numeric and
                                // text cells go through the same parser. Text that is not a number
                                // throws FormatException.
                                MyNewItem.ExaminedValue = double.Parse(MyDataArray[MyRow, MyDataColumnIndex1].ToString(), System.Globalization.NumberStyles.Any);

                                MyRetVal.ExaminedGroup.Group_Sum += MyNewItem.ExaminedValue;
                                MyRetVal.ExaminedGroup.Group_Sqr += Math.Pow(MyNewItem.ExaminedValue, 2);
                                MyRetVal.ExaminedGroup.Group_Cube += Math.Pow(MyNewItem.ExaminedValue, 3);
                                MyRetVal.ExaminedGroup.Group_Quad += Math.Pow(MyNewItem.ExaminedValue, 4);
                                if (MyNewItem.ExaminedValue != 0) { MyRetVal.ExaminedGroup.Group_NonZero++; }
                            }
                            break;
                        case DataFileFormatType.AuditedAmt:
                            if (MyDataArray[MyRow, MyDataColumnIndex1] == null)
                            {
                                NullData = true;
                            }
                            else
                            {
                                MyNewItem.AuditedValue = double.Parse(MyDataArray[MyRow, MyDataColumnIndex1].ToString(), System.Globalization.NumberStyles.Any);

                                MyRetVal.AuditedGroup.Group_Sum += MyNewItem.AuditedValue;
                                MyRetVal.AuditedGroup.Group_Sqr += Math.Pow(MyNewItem.AuditedValue, 2);
                                MyRetVal.AuditedGroup.Group_Cube += Math.Pow(MyNewItem.AuditedValue, 3);
                                MyRetVal.AuditedGroup.Group_Quad += Math.Pow(MyNewItem.AuditedValue, 4);
                                if (MyNewItem.AuditedValue != 0) { MyRetVal.AuditedGroup.Group_NonZero++; }
                            }
                            break;
                        case DataFileFormatType.DifferenceAmt:
                            if (MyDataArray[MyRow, MyDataColumnIndex1] == null)
                            {
                                NullData = true;
                            }
                            else
                            {
                                MyNewItem.DifferenceValue = double.Parse(MyDataArray[MyRow, MyDataColumnIndex1].ToString(), System.Globalization.NumberStyles.Any);

                                MyRetVal.DifferenceGroup.Group_Sum += MyNewItem.DifferenceValue;
                                MyRetVal.DifferenceGroup.Group_Sqr += Math.Pow(MyNewItem.DifferenceValue, 2);
                                MyRetVal.DifferenceGroup.Group_Cube += Math.Pow(MyNewItem.DifferenceValue, 3);
                                MyRetVal.DifferenceGroup.Group_Quad += Math.Pow(MyNewItem.DifferenceValue, 4);
                                if (MyNewItem.DifferenceValue != 0) { MyRetVal.DifferenceGroup.Group_NonZero++; }
                            }
                            break;
                        case DataFileFormatType.ExaminedDifference:
                            // Both columns must be filled; an empty cell in either ends the read
                            // at this row.
                            if (MyDataArray[MyRow, MyDataColumnIndex1] == null || MyDataArray[MyRow, MyDataColumnIndex2] == null)
                            {
                                NullData = true;
                            }
                            else
                            {
                                MyNewItem.ExaminedValue = double.Parse(MyDataArray[MyRow, MyDataColumnIndex1].ToString(), System.Globalization.NumberStyles.Any);

                                MyRetVal.ExaminedGroup.Group_Sum += MyNewItem.ExaminedValue;
                                MyRetVal.ExaminedGroup.Group_Sqr += Math.Pow(MyNewItem.ExaminedValue, 2);
                                MyRetVal.ExaminedGroup.Group_Cube += Math.Pow(MyNewItem.ExaminedValue, 3);
                                MyRetVal.ExaminedGroup.Group_Quad += Math.Pow(MyNewItem.ExaminedValue, 4);
                                if (MyNewItem.ExaminedValue != 0) { MyRetVal.ExaminedGroup.Group_NonZero++; }

                                MyNewItem.AuditedValue = double.Parse(MyDataArray[MyRow, MyDataColumnIndex2].ToString(), System.Globalization.NumberStyles.Any);

                                MyRetVal.AuditedGroup.Group_Sum += MyNewItem.AuditedValue;
                                MyRetVal.AuditedGroup.Group_Sqr += Math.Pow(MyNewItem.AuditedValue, 2);
                                MyRetVal.AuditedGroup.Group_Cube += Math.Pow(MyNewItem.AuditedValue, 3);
                                MyRetVal.AuditedGroup.Group_Quad += Math.Pow(MyNewItem.AuditedValue, 4);
                                if (MyNewItem.AuditedValue != 0) { MyRetVal.AuditedGroup.Group_NonZero++; }

                                MyNewItem.DifferenceValue = (MyNewItem.ExaminedValue - MyNewItem.AuditedValue);

                                MyRetVal.DifferenceGroup.Group_Sum += MyNewItem.DifferenceValue;
                                MyRetVal.DifferenceGroup.Group_Sqr += Math.Pow(MyNewItem.DifferenceValue, 2);
                                MyRetVal.DifferenceGroup.Group_Cube += Math.Pow(MyNewItem.DifferenceValue, 3);
                                MyRetVal.DifferenceGroup.Group_Quad += Math.Pow(MyNewItem.DifferenceValue, 4);
                                if (MyNewItem.DifferenceValue != 0) { MyRetVal.DifferenceGroup.Group_NonZero++; }
                            }
                            break;
                        case DataFileFormatType.ExaminedAudited:
                            if (MyDataArray[MyRow, MyDataColumnIndex1] == null || MyDataArray[MyRow, MyDataColumnIndex2] == null)
                            {
                                NullData = true;
                            }
                            else
                            {
                                MyNewItem.ExaminedValue = double.Parse(MyDataArray[MyRow, MyDataColumnIndex1].ToString(), System.Globalization.NumberStyles.Any);

                                MyRetVal.ExaminedGroup.Group_Sum += MyNewItem.ExaminedValue;
                                MyRetVal.ExaminedGroup.Group_Sqr += Math.Pow(MyNewItem.ExaminedValue, 2);
                                MyRetVal.ExaminedGroup.Group_Cube += Math.Pow(MyNewItem.ExaminedValue, 3);
                                MyRetVal.ExaminedGroup.Group_Quad += Math.Pow(MyNewItem.ExaminedValue, 4);
                                if (MyNewItem.ExaminedValue != 0) { MyRetVal.ExaminedGroup.Group_NonZero++; }

                                MyNewItem.DifferenceValue = double.Parse(MyDataArray[MyRow, MyDataColumnIndex2].ToString(), System.Globalization.NumberStyles.Any);

                                MyRetVal.DifferenceGroup.Group_Sum += MyNewItem.DifferenceValue;
                                MyRetVal.DifferenceGroup.Group_Sqr += Math.Pow(MyNewItem.DifferenceValue, 2);
                                MyRetVal.DifferenceGroup.Group_Cube += Math.Pow(MyNewItem.DifferenceValue, 3);
                                MyRetVal.DifferenceGroup.Group_Quad += Math.Pow(MyNewItem.DifferenceValue, 4);
                                if (MyNewItem.DifferenceValue != 0) { MyRetVal.DifferenceGroup.Group_NonZero++; }

                                MyNewItem.AuditedValue = (MyNewItem.ExaminedValue - MyNewItem.DifferenceValue);

                                MyRetVal.AuditedGroup.Group_Sum += MyNewItem.AuditedValue;
                                MyRetVal.AuditedGroup.Group_Sqr += Math.Pow(MyNewItem.AuditedValue, 2);
                                MyRetVal.AuditedGroup.Group_Cube += Math.Pow(MyNewItem.AuditedValue, 3);
                                MyRetVal.AuditedGroup.Group_Quad += Math.Pow(MyNewItem.AuditedValue, 4);
                                if (MyNewItem.AuditedValue != 0) { MyRetVal.AuditedGroup.Group_NonZero++; }
                            }
                            break;
                        case DataFileFormatType.AuditedDifference:
                            if (MyDataArray[MyRow, MyDataColumnIndex1] == null || MyDataArray[MyRow, MyDataColumnIndex2] == null)
                            {
                                NullData = true;
                            }
                            else
                            {
                                MyNewItem.AuditedValue = double.Parse(MyDataArray[MyRow, MyDataColumnIndex1].ToString(), System.Globalization.NumberStyles.Any);

                                MyRetVal.AuditedGroup.Group_Sum += MyNewItem.AuditedValue;
                                MyRetVal.AuditedGroup.Group_Sqr += Math.Pow(MyNewItem.AuditedValue, 2);
                                MyRetVal.AuditedGroup.Group_Cube += Math.Pow(MyNewItem.AuditedValue, 3);
                                MyRetVal.AuditedGroup.Group_Quad += Math.Pow(MyNewItem.AuditedValue, 4);
                                if (MyNewItem.AuditedValue != 0) { MyRetVal.AuditedGroup.Group_NonZero++; }

                                MyNewItem.DifferenceValue = double.Parse(MyDataArray[MyRow, MyDataColumnIndex2].ToString(), System.Globalization.NumberStyles.Any);

                                MyRetVal.DifferenceGroup.Group_Sum += MyNewItem.DifferenceValue;
                                MyRetVal.DifferenceGroup.Group_Sqr += Math.Pow(MyNewItem.DifferenceValue, 2);
                                MyRetVal.DifferenceGroup.Group_Cube += Math.Pow(MyNewItem.DifferenceValue, 3);
                                MyRetVal.DifferenceGroup.Group_Quad += Math.Pow(MyNewItem.DifferenceValue, 4);
                                if (MyNewItem.DifferenceValue != 0) { MyRetVal.DifferenceGroup.Group_NonZero++; }

                                MyNewItem.ExaminedValue = (MyNewItem.AuditedValue + MyNewItem.DifferenceValue);

                                MyRetVal.ExaminedGroup.Group_Sum += MyNewItem.ExaminedValue;
                                MyRetVal.ExaminedGroup.Group_Sqr += Math.Pow(MyNewItem.ExaminedValue, 2);
                                MyRetVal.ExaminedGroup.Group_Cube += Math.Pow(MyNewItem.ExaminedValue, 3);
                                MyRetVal.ExaminedGroup.Group_Quad += Math.Pow(MyNewItem.ExaminedValue, 4);
                                if (MyNewItem.ExaminedValue != 0) { MyRetVal.ExaminedGroup.Group_NonZero++; }
                            }
                            break;
                    }
                    // The flagged row is neither added nor counted.
                    if (NullData)
                    { break; }
                    MyRetVal.DataRows.Add(MyNewItem);
                    MyCurrentRow++;
                }
            }
            catch (FormatException)
            {
                // The row number quoted is the count of rows accepted before the failing one, not
                // a sheet row.
                throw new Exception("Invalid Number in Row " + MyCurrentRow + " of the data file. Correct the issue and try processing the data file again.");
            }
            catch (IndexOutOfRangeException)
            {
                throw new Exception("Missing Data in Row " + MyCurrentRow + " of the data file. Correct the issue and try processing the data file again.");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                // Closes the workbook whether reading succeeded or threw.
                wb.Close();
            }

            // The sample size is the number of rows read before the first empty needed cell or the
            // end of the used range.
            MyRetVal.SampleSize = MyCurrentRow;

            if (MyRetVal.SampleSize > 10000)
            {
                throw new Exception("Sample sizes in excess of 10,000 are not allowed.");
            }

            return MyRetVal;
        }

        /// <summary>
        /// Reads the frame description from the Excel sheet. Each row from the frame-size cell's
        /// row downward gives one primary unit's frame size and sample size, taken from the columns
        /// of the two chosen cells. Reading stops at the end of the used range or at the first
        /// empty frame-size cell. Afterwards every row must have a positive sample size, a positive
        /// frame size, and a frame size at least as large as its sample size.
        /// </summary>
        public UniverseData ProcessUniverseExcelFile()
        {
            UniverseData UD = new UniverseData();

            Workbook wb = ExcelAppInterface.excelApp.Workbooks.Open(_UniverseFileInputPath, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            Worksheet ws = wb.Sheets[SelectedUniverseSpreadsheet];
            ws.Select();
            Range MyUniverseSizeRange = ws.Range[UniverseSizeCell, Type.Missing];
            Range MySampleSizeRange = ws.Range[SampleSizeCell, Type.Missing];
            Range MyUsedRows = ws.UsedRange;
            object[,] MyDataArray = (object[,])MyUsedRows.Value[XlRangeValueDataType.xlRangeValueDefault];
            var MyTotalRows = MyUsedRows.Rows.Count;
            // Column indexes are relative to the used range, as in ProcessDataExcelFile. The
            // sample-size cell's row is not used, which is why ReadyToProceed requires both cells
            // to be on the same row.
            int MyUniverseSizeColumnIndex = MyUniverseSizeRange.Column - MyUsedRows.Column + 1;
            int MySampleSizeColumnIndex = MySampleSizeRange.Column - MyUsedRows.Column + 1;

            // Process the data
            int MyCurrentRow = 0;
            try
            {
                // Starts at the frame-size cell's row relative to the used range; the loop index
                // and the array rows share that 1-based numbering.
                for (int MyRow = MyUniverseSizeRange.Row - MyUsedRows.Row + 1; MyRow <= MyTotalRows; MyRow++)
                {
                    var MyNewItem = new UniverseDataRow();
                    // Only an empty frame-size cell ends the read; the sample-size column is
                    // parsed on every row that passes this test.
                    if (MyDataArray[MyRow, MyUniverseSizeColumnIndex] == null)
                        break;

                    // Both sizes are whole numbers parsed from the cell text with
                    // NumberStyles.Any.
                    MyNewItem.UniverseSize = int.Parse(MyDataArray[MyRow, MyUniverseSizeColumnIndex].ToString(), System.Globalization.NumberStyles.Any);
                    MyNewItem.SampleSize = int.Parse(MyDataArray[MyRow, MySampleSizeColumnIndex].ToString(), System.Globalization.NumberStyles.Any);

                    // Running totals over all frame rows, kept on the result next to the rows
                    // themselves.
                    UD.OverallUniverseSize += MyNewItem.UniverseSize;
                    UD.OverallSampleSize += MyNewItem.SampleSize;
                    UD.DataRows.Add(MyNewItem);
                    MyCurrentRow++;
                }
            }
            catch (FormatException)
            {
                throw new Exception("Invalid Number in Row " + MyCurrentRow + " of the frame description file. Correct the issue and try processing the frame description file again.");
            }
            catch (IndexOutOfRangeException)
            {
                throw new Exception("Missing Data in Row " + MyCurrentRow + " of the frame description file. Correct the issue and try processing the frame description file again.");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                wb.Close();
            }

            // These checks run after the workbook is closed and reject the whole frame if any row
            // fails. Example: a row with frame size 10 and sample size 12 fails the third check.
            if (UD.DataRows.Where(a => a.SampleSize <= 0).Count() > 0)
            {
                throw new Exception("Frame description file contains a row with a sample size less than or equal to zero.");
            }

            if (UD.DataRows.Where(a => a.UniverseSize <= 0).Count() > 0)
            {
                throw new Exception("Frame description file contains a row with a frame size less than or equal to zero.");
            }

            if (UD.DataRows.Where(a => a.UniverseSize < a.SampleSize).Count() > 0)
            {
                throw new Exception("Frame description file contains a row with a frame size less than the sample size.");
            }

            return UD;
        }

        /// <summary>
        /// Text counterpart of ProcessUniverseExcelFile. It splits each line as the data reader
        /// does, skips the first line when the frame file has headers, parses the 1-based
        /// frame-size and sample-size columns, and applies the same three row checks afterwards.
        /// </summary>
        public UniverseData ProcessUniverseTextFile()
        {
            UniverseData UD = new UniverseData();

            Microsoft.VisualBasic.FileIO.TextFieldParser MyUniverseParser = new Microsoft.VisualBasic.FileIO.TextFieldParser(UniverseFileInputPath);
            MyUniverseParser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;

            if (UniverseFileSelectedFileType == SupportedFileType.Csv)
            {
                MyUniverseParser.Delimiters = new string[] { "," };
            }
            else
            {
                MyUniverseParser.Delimiters = new string[] { " ", "\t" };
            }

            string[] MyUniverseRow;
            var LineNumber = 1;
            while (!MyUniverseParser.EndOfData)
            {
                try
                {
                    // Processing row
                    MyUniverseParser.TrimWhiteSpace = true;
                    MyUniverseRow = MyUniverseParser.ReadFields();
                    MyUniverseRow = UniverseFileSelectedFileType == SupportedFileType.Csv ? MyUniverseRow : MyUniverseRow.Where(a => a != "").ToArray();

                    // Any failure in a row is caught by the outer handler and replaced by its
                    // single generic message about column selections. That includes a column past
                    // the row's end and the invalid-number exception built here.
                    try
                    {
                        if (LineNumber > 1 || !_UniverseFileHasHeaders)
                        {
                            var MyNewItem = new UniverseDataRow();
                            MyNewItem.UniverseSize = int.Parse(MyUniverseRow[UniverseSizeColumn - 1], System.Globalization.NumberStyles.Any);
                            MyNewItem.SampleSize = int.Parse(MyUniverseRow[SampleSizeColumn - 1], System.Globalization.NumberStyles.Any);
                            UD.OverallUniverseSize += MyNewItem.UniverseSize;
                            UD.OverallSampleSize += MyNewItem.SampleSize;
                            UD.DataRows.Add(MyNewItem);
                        }
                    }
                    catch (FormatException)
                    {
                        throw new Exception("Invalid Number in Row " + LineNumber);
                    }
                }
                catch (Exception)
                {
                    throw new Exception("Error reading data from frame description file. Verify your column selections are correct.");
                }

                // Counts every line read, header included. Unlike in the data reader, no size is
                // derived from it, because the totals are summed from the rows themselves.
                LineNumber++;

            }

            if (UD.DataRows.Where(a => a.SampleSize <= 0).Count() > 0)
            {
                throw new Exception("Frame description file contains a row with a sample size less than or equal to zero.");
            }

            if (UD.DataRows.Where(a => a.UniverseSize <= 0).Count() > 0)
            {
                throw new Exception("Frame description file contains a row with a frame size less than or equal to zero.");
            }

            if (UD.DataRows.Where(a => a.UniverseSize < a.SampleSize).Count() > 0)
            {
                throw new Exception("Frame description file contains a row with a frame size less than the sample size.");
            }

            return UD;
        }

        /// <summary>
        /// Builds a fresh result in a fixed order: sample data, settings, frame data, primary
        /// units, overall statistics, an optional text report, and finally navigation to the report
        /// view. Errors from the readers propagate out of this method unchanged. The slicing step
        /// expects the data rows to follow the frame rows' order, with each primary unit's sampled
        /// items listed together.
        /// </summary>
        public void Process()
        {
            TSUD = new TwoStageUnrestricted();

            // The data file type decides which reader runs; each reader returns a complete
            // SampleData.
            if (DataFileSelectedFileType == SupportedFileType.Txt
                || DataFileSelectedFileType == SupportedFileType.Dat
                || DataFileSelectedFileType == SupportedFileType.Csv)
            {
                TSUD.MySampleData = ProcessDataTextFile();
            }
            else if (DataFileSelectedFileType == SupportedFileType.Excel)
            {
                TSUD.MySampleData = ProcessDataExcelFile();
            }

            // Settings are copied onto the result, which is all the report view receives.
            TSUD.AuditReviewName = _AuditReviewTitle;
            TSUD.SelectedDataFileFormat = SelectedDataFileFormatType;
            TSUD.NumberOfPrimaryUnitsInUniverse = NumberOfPrimaryUnitsInUniverse;
            TSUD.NumberOfPrimaryUnitsInSample = NumberOfPrimaryUnitsInSample;
            TSUD.TextFileOutput = _TextFileOutput;
            TSUD.TextFileOutputPath = _TextFileOutputPath;
            TSUD.DataFileInputPath = _DataFileInputPath;
            TSUD.UniverseFileInputPath = _UniverseFileInputPath;
            // Time stamp taken when processing runs, after the sample data has been read.
            TSUD.LogTime = DateTime.Now;
            TSUD.SelectedSecondaryUnitsInUniverse = SelectedSecondaryUnitsInUniverseType;
            // AllOne stores one secondary unit; any other choice passes
            // NumberOfSecondaryUnitsInUniverse through as entered.
            if (SelectedSecondaryUnitsInUniverseType == SecondaryUnitsInUniverseType.AllOne)
            {
                TSUD.SecondaryUnitsInUniverse = 1;
            }
            else
            {
                TSUD.SecondaryUnitsInUniverse = NumberOfSecondaryUnitsInUniverse;
            }

            // The frame file type chooses its reader in the same way; both readers apply the same
            // three row checks before returning.
            if (UniverseFileSelectedFileType == SupportedFileType.Txt
                || UniverseFileSelectedFileType == SupportedFileType.Dat
                || UniverseFileSelectedFileType == SupportedFileType.Csv)
            {
                TSUD.MyUniverseData = ProcessUniverseTextFile();
            }
            else if (UniverseFileSelectedFileType == SupportedFileType.Excel)
            {
                TSUD.MyUniverseData = ProcessUniverseExcelFile();
            }

            // Index of the next unassigned data row, advanced by each frame row's sample size.
            var SampleRowIndex = 0;
            var MyPrimaryUnitsCounter = 1;
            // One primary unit per frame row, in frame file order.
            foreach (var MyUDRow in TSUD.MyUniverseData.DataRows)
            {
                var MyNewItem = new PrimaryUnit();
                MyNewItem.UniverseSize = MyUDRow.UniverseSize;
                MyNewItem.SampleSize = MyUDRow.SampleSize;
                // Each primary unit takes the next SampleSize data rows in order. Example: frame
                // sample sizes 3 and 2 give unit 1 rows 0 to 2 and unit 2 rows 3 and 4. GetRange
                // throws if the data rows run out before the frame's sample sizes are covered.
                MyNewItem.DataRows = TSUD.MySampleData.DataRows.GetRange(SampleRowIndex, MyUDRow.SampleSize);
                SampleRowIndex += MyUDRow.SampleSize;
                // IDs run from 1 in frame file order.
                MyNewItem.ID = MyPrimaryUnitsCounter;
                // Per-unit statistics are computed as each unit is built, before the overall
                // statistics further down.
                MyNewItem.CalculateGroupStats();

                TSUD.MyPrimaryUnits.Add(MyNewItem);
                MyPrimaryUnitsCounter++;
            }

            // Called only after every primary unit has been added.
            TSUD.CalculateOverallGroupStats();

            // The output flags are set again here from the property values. A report is written
            // only when output was turned on, and File.WriteAllText replaces any file already at
            // the path.
            if (TextFileOutput)
            {
                TSUD.TextFileOutput = true;
                TSUD.TextFileOutputPath = TextFileOutputPath;
                // The report text is built from the finished result, after the statistics calls
                // above.
                var ReportText = new TwoStageUnrestricted_TXT(TSUD).TransformText();
                File.WriteAllText(TextFileOutputPath, ReportText);
            }
            else
            {
                TSUD.TextFileOutput = false;
                TSUD.TextFileOutputPath = "";
            }

            // The result is passed as the ReportData parameter. A later return to this page that
            // names the report view as SourceViewName keeps these settings.
            var navigationParameters = new NavigationParameters();
            navigationParameters.Add("ReportData", TSUD);
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "VariableAppraisals.TwoStageUnrestrictedReportView", navigationParameters);
        }
        #endregion
    }
}
