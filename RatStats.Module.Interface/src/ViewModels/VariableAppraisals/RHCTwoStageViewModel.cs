using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.VariableAppraisal.RHCTwoStageSupport;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace RatStats.Module.Interface.ViewModels.VariableAppraisals
{
    public class RHCTwoStageViewModel : BindableBase, INavigationAware
    {
        public RHCTwoStageViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;

            SelectDataFileCommand = new DelegateCommand<object>(OnSelectDataFileCommand);
            SelectPrimaryUnitFileCommand = new DelegateCommand<object>(OnSelectPrimaryUnitFileCommand);
        }

        private readonly IRegionManager MyRegionManager;

        private int _NumberOfPrimaryUnitsInSample;
        private SupportedFileType _DataFileSelectedFileType;
        private SupportedFileType _PrimaryUnitFileSelectedFileType;
        private DataFileFormatType _SelectedDataFileFormatType;
        private bool _Data_File_Text_Options_Visible;
        private bool _Data_File_Excel_Options_Visible;
        private bool _PrimaryUnit_File_Text_Options_Visible;
        private bool _PrimaryUnit_File_Excel_Options_Visible;
        private bool _SecondDataCellVisible;
        private bool _DataFileHasHeaders;
        private bool _PrimaryUnitFileHasHeaders;
        private bool _SystemAssignedStratumCounter;
        private bool _TextFileOutput;
        private bool _ExcelFileOutput;

        private RHCTwoStage DS = new RHCTwoStage();
        private int PrevDataFilterIndex = 1;

        private string _SelectedPrimaryUnitSpreadsheet = "";
        private string _SelectedDataSpreadsheet = "";

        private List<string> _PrimaryUnitFileSpreadsheets = new List<string>();
        private List<string> _DataFileSpreadsheets = new List<string>();
        private List<ReadyToProceedError> _Errors = new List<ReadyToProceedError>();

        private string _AuditReviewTitle = "";

        private string _DataFirstCellText = "";
        private string _DataFirstFieldText = "";
        private string _DataSecondFieldText = "";
        private string _DataSecondCellText = "";
        private string _DataFileInputPath = "";
        private string _PrimaryUnitFileInputPath = "";
        private string _DataFirstCell = "";
        private string _DataSecondCell = "";

        // Text Input Field Variables
        private int _PrimaryUnitIDColumn = 1;

        private int _SecondaryUniverseColumn = 2;
        private int _SecondarySampleColumn = 2;
        private int _PrimaryUnitSizeColumn = 4;
        private int _GroupSizeColumn = 5;
        private int _UnitsInGroupColumn = 6;

        // Excel Input Field Varibles
        private string _Excel_PrimaryUnitSpreadsheet = "";

        private string _PrimaryUnitIDCell = "A1";
        private string _SecondaryUniverseCell = "B1";
        private string _SecondarySampleCell = "C1";
        private string _PrimaryUnitSizeCell = "D1";
        private string _GroupSizeCell = "E1";
        private string _UnitsInGroupCell = "F1";
        private int _DataFirstColumn = 1;
        private int _DataSecondColumn = 2;

        private string _TextFileOutputPath = "";
        private string _ExcelFileOutputPath = "";

        public ICommand SelectDataFileCommand { get; private set; }
        public ICommand SelectPrimaryUnitFileCommand { get; private set; }

        public virtual Boolean IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Returning from the report view keeps the entered settings; navigating here from
            // anywhere else clears the form.
            if (navigationContext.Parameters != null && navigationContext.Parameters["SourceViewName"] != null &&
                navigationContext.Parameters["SourceViewName"].ToString() ==
                "VariableAppraisals.RHCTwoStageReportView")
            {
                return;
            }

            this.ResetFields();
        }

        public void ResetFields()
        {
            // Overall
            SelectedPrimaryUnitSpreadsheet = "";
            SelectedDataSpreadsheet = "";

            this.PrimaryUnitFileSpreadsheets = new List<string>();
            this.DataFileSpreadsheets = new List<string>();

            AuditReviewTitle = "";

            // The sample count is reset to 2, the smallest value that ReadyToProceed accepts.
            NumberOfPrimaryUnitsInSample = 2;

            DataFileSelectedFileType = SupportedFileType.SELECT;
            PrimaryUnitFileSelectedFileType = SupportedFileType.SELECT;
            SelectedDataFileFormatType = DataFileFormatType.SELECT;
            SecondDataCellVisible = false;

            // Text Fields
            DataFirstCellText = "";
            DataSecondCellText = "";
            DataFirstFieldText = "";
            DataSecondFieldText = "";
            DataFileInputPath = "";
            PrimaryUnitFileInputPath = "";
            DataFileHasHeaders = false;
            PrimaryUnitFileHasHeaders = false;
            DataFirstCell = "";
            DataSecondCell = "";
            SystemAssignedStratumCounter = false;

            // Text Input Field Variables
            PrimaryUnitIDColumn = 1;
            SecondaryUniverseColumn = 2;
            // This reset default is 3, but the field's initial value is 2. The two differ until
            // the first reset.
            SecondarySampleColumn = 3;
            PrimaryUnitSizeColumn = 4;
            GroupSizeColumn = 5;
            UnitsInGroupColumn = 6;

            // Excel Input Field Varibles
            Excel_PrimaryUnitSpreadsheet = "";
            PrimaryUnitIDCell = "A1";
            SecondaryUniverseCell = "B1";
            SecondarySampleCell = "C1";
            PrimaryUnitSizeCell = "D1";
            GroupSizeCell = "E1";
            UnitsInGroupCell = "F1";
            DataFirstColumn = 1;
            DataSecondColumn = 2;

            TextFileOutputPath = "";
            TextFileOutput = false;

            ExcelFileOutputPath = "";
            ExcelFileOutput = false;

            Errors = new List<ReadyToProceedError>();
            OnPropertyChanged("ErrorsWithText");
        }

        public void GoHome()
        {
            this.ResetFields();
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }

        void OnSelectDataFileCommand(object arg)
        {
            OpenFileDialog open = new Microsoft.Win32.OpenFileDialog();
            open.DefaultExt = "txt";
            open.AddExtension = true;
            // The data-file dialog reopens on the last file-type filter used. The primary-unit
            // dialog always starts on the first filter.
            open.FilterIndex = PrevDataFilterIndex;
            open.Filter = "Text File (.txt)|*.txt|Dat File (*.dat)|*.dat|Comma Delimited (.csv)|*.csv|Excel (.xlsx) |*.xlsx|Excel 97-2003 (.xls) |*.xls";

            if (open.ShowDialog() == true)
            {
                PrevDataFilterIndex = open.FilterIndex;

                DataFileInputPath = open.FileName;

                // The file type comes only from the extension, whatever its letter case.
                switch (Path.GetExtension(DataFileInputPath).ToLowerInvariant())
                {
                    case ".txt":
                        DataFileSelectedFileType = SupportedFileType.TXT;
                        break;
                    case ".dat":
                        DataFileSelectedFileType = SupportedFileType.DAT;
                        break;
                    case ".csv":
                        DataFileSelectedFileType = SupportedFileType.CSV;
                        break;
                    case ".xlsx":
                    case ".xls":
                        DataFileSelectedFileType = SupportedFileType.EXCEL;
                        DataFileLoadExcelSheets();
                        break;
                    default:
                        DataFileSelectedFileType = SupportedFileType.SELECT;
                        break;
                }
            }
            else
            {
                DataFileInputPath = "";
                DataFileSelectedFileType = SupportedFileType.SELECT;
            }
        }

        public string SelectedPrimaryUnitSpreadsheet
        {
            get { return _SelectedPrimaryUnitSpreadsheet; }
            set { SetProperty(ref _SelectedPrimaryUnitSpreadsheet, value); }
        }

        public string SelectedDataSpreadsheet
        {
            get { return _SelectedDataSpreadsheet; }
            set { SetProperty(ref _SelectedDataSpreadsheet, value); }
        }

        public void DataFileLoadExcelSheets()
        {
            // The workbook is opened read-only so its sheet names can be listed, and it is closed
            // before the method returns.
            Workbook workbook = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, null, true);

            var strSheets = new List<string>();
            foreach (Worksheet wkSheet in workbook.Worksheets)
            {
                strSheets.Add(wkSheet.Name);
            }

            DataFileSpreadsheets = strSheets;
            if (_DataFileSpreadsheets.Count > 0)
            {
                SelectedDataSpreadsheet = _DataFileSpreadsheets[0];
            }

            workbook.Close();
        }

        public void PrimaryUnitFileLoadExcelSheets()
        {
            Workbook workbook = ExcelAppInterface.excelApp.Workbooks.Open(_PrimaryUnitFileInputPath, null, true);

            var strSheets = new List<string>();
            foreach (Worksheet wkSheet in workbook.Worksheets)
            {
                // Sheets whose used range is a single cell are left out, which includes an empty
                // sheet. The data-file list keeps every sheet.
                if (wkSheet.UsedRange.Rows.Count != 1 || wkSheet.UsedRange.Columns.Count != 1)
                {
                    strSheets.Add(wkSheet.Name);
                }
            }

            PrimaryUnitFileSpreadsheets = strSheets;
            if (_PrimaryUnitFileSpreadsheets.Count > 0)
            {
                SelectedPrimaryUnitSpreadsheet = _PrimaryUnitFileSpreadsheets[0];
            }

            workbook.Close();
        }


        public List<String> PrimaryUnitFileSpreadsheets
        {
            get { return _PrimaryUnitFileSpreadsheets; }
            set { SetProperty(ref _PrimaryUnitFileSpreadsheets, value); }
        }

        public List<String> DataFileSpreadsheets
        {
            get { return _DataFileSpreadsheets; }
            set { SetProperty(ref _DataFileSpreadsheets, value); }
        }

        void OnSelectPrimaryUnitFileCommand(object arg)
        {
            OpenFileDialog open = new Microsoft.Win32.OpenFileDialog();
            open.DefaultExt = ".csv";
            open.AddExtension = true;
            open.Filter = "Text File (.txt)|*.txt|Dat File (*.dat)|*.dat|Comma Delimited (.csv)|*.csv|Excel (.xlsx) |*.xlsx|Excel 97-2003 (.xls) |*.xls";

            if (open.ShowDialog() == true)
            {
                PrimaryUnitFileInputPath = open.FileName;

                switch (Path.GetExtension(PrimaryUnitFileInputPath).ToLowerInvariant())
                {
                    case ".txt":
                        PrimaryUnitFileSelectedFileType = SupportedFileType.TXT;
                        break;
                    case ".dat":
                        PrimaryUnitFileSelectedFileType = SupportedFileType.DAT;
                        break;
                    case ".csv":
                        PrimaryUnitFileSelectedFileType = SupportedFileType.CSV;
                        break;
                    case ".xlsx":
                    case ".xls":
                        PrimaryUnitFileSelectedFileType = SupportedFileType.EXCEL;
                        PrimaryUnitFileLoadExcelSheets();
                        break;
                    default:
                        PrimaryUnitFileSelectedFileType = SupportedFileType.SELECT;
                        break;
                }
            }
            else
            {
                // Cancelling clears the path but keeps the previous file type. ReadyToProceed
                // still fails because the path is empty.
                PrimaryUnitFileInputPath = "";
            }
        }


        #region "Error Handling Fields"

        public List<ReadyToProceedError> Errors
        {
            get { return _Errors; }
            set { SetProperty(ref _Errors, value); }
        }

        public List<ReadyToProceedError> ErrorsWithText
        {
            // Errors with empty text only flag a control and are hidden from the message list.
            get { return _Errors.Where(e => e.ErrorContent.Length > 0).ToList(); }
        }

        #endregion

        #region "Setting Fields"

        public string AuditReviewTitle
        {
            get { return _AuditReviewTitle; }
            set { SetProperty(ref _AuditReviewTitle, value); }
        }

        // Fields
        public int NumberOfPrimaryUnitsInSample
        {
            get { return _NumberOfPrimaryUnitsInSample; }
            set { SetProperty(ref _NumberOfPrimaryUnitsInSample, value); }
        }

        public SupportedFileType DataFileSelectedFileType
        {
            get { return _DataFileSelectedFileType; }
            set
            {
                SetProperty(ref _DataFileSelectedFileType, value);
                switch (value)
                {
                    case SupportedFileType.TXT:
                    case SupportedFileType.DAT:
                    case SupportedFileType.CSV:
                        Data_File_Text_Options_Visible = true;
                        Data_File_Excel_Options_Visible = false;
                        break;
                    case SupportedFileType.EXCEL:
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

        public SupportedFileType PrimaryUnitFileSelectedFileType
        {
            get { return _PrimaryUnitFileSelectedFileType; }
            set
            {
                SetProperty(ref _PrimaryUnitFileSelectedFileType, value);
                switch (value)
                {
                    case SupportedFileType.TXT:
                    case SupportedFileType.DAT:
                    case SupportedFileType.CSV:
                        PrimaryUnit_File_Text_Options_Visible = true;
                        PrimaryUnit_File_Excel_Options_Visible = false;
                        break;
                    case SupportedFileType.EXCEL:
                        PrimaryUnit_File_Text_Options_Visible = false;
                        PrimaryUnit_File_Excel_Options_Visible = true;
                        break;
                    default:
                        PrimaryUnit_File_Text_Options_Visible = false;
                        PrimaryUnit_File_Excel_Options_Visible = false;
                        break;
                }
            }
        }

        public DataFileFormatType SelectedDataFileFormatType
        {
            get { return _SelectedDataFileFormatType; }
            set
            {
                SetProperty(ref _SelectedDataFileFormatType, value);
                switch (value)
                {
                    case DataFileFormatType.EXAMINED_ONLY:
                        DataFirstCellText = "Examined Cell";
                        DataFirstFieldText = "Examined Column #";
                        SecondDataCellVisible = false;
                        break;
                    case DataFileFormatType.AUDITED_ONLY:
                        DataFirstCellText = "Audited Cell";
                        DataFirstFieldText = "Audited Column #";
                        SecondDataCellVisible = false;
                        break;
                    case DataFileFormatType.DIFFERENCE_ONLY:
                        DataFirstCellText = "Difference Cell";
                        DataFirstFieldText = "Difference Column #";
                        SecondDataCellVisible = false;
                        break;
                    case DataFileFormatType.EXAMINED_AUDITED:
                        DataFirstCellText = "Examined Cell";
                        DataSecondCellText = "Audited Cell";
                        DataFirstFieldText = "Examined Column #";
                        DataSecondFieldText = "Audited Column #";
                        SecondDataCellVisible = true;
                        break;
                    case DataFileFormatType.EXAMINED_DIFFERENCE:
                        DataFirstCellText = "Examined Cell";
                        DataSecondCellText = "Difference Cell";
                        DataFirstFieldText = "Examined Column #";
                        DataSecondFieldText = "Difference Column #";
                        SecondDataCellVisible = true;
                        break;
                    case DataFileFormatType.AUDITED_DIFFERENCE:
                        DataFirstCellText = "Audited Cell";
                        DataSecondCellText = "Difference Cell";
                        DataFirstFieldText = "Audited Column #";
                        DataSecondFieldText = "Difference Column #";
                        SecondDataCellVisible = true;
                        break;
                }
            }
        }

        public bool Data_File_Text_Options_Visible
        {
            get { return _Data_File_Text_Options_Visible; }
            set { SetProperty(ref _Data_File_Text_Options_Visible, value); }
        }

        public bool Data_File_Excel_Options_Visible
        {
            get { return _Data_File_Excel_Options_Visible; }
            set { SetProperty(ref _Data_File_Excel_Options_Visible, value); }
        }

        public bool PrimaryUnit_File_Text_Options_Visible
        {
            get { return _PrimaryUnit_File_Text_Options_Visible; }
            set { SetProperty(ref _PrimaryUnit_File_Text_Options_Visible, value); }
        }

        public bool PrimaryUnit_File_Excel_Options_Visible
        {
            get { return _PrimaryUnit_File_Excel_Options_Visible; }
            set { SetProperty(ref _PrimaryUnit_File_Excel_Options_Visible, value); }
        }

        public bool SecondDataCellVisible
        {
            get { return _SecondDataCellVisible; }
            set { SetProperty(ref _SecondDataCellVisible, value); }
        }

        public string DataFirstCellText
        {
            get { return _DataFirstCellText; }
            set { SetProperty(ref _DataFirstCellText, value); }
        }

        public string DataFirstFieldText
        {
            get { return _DataFirstFieldText; }
            set { SetProperty(ref _DataFirstFieldText, value); }
        }

        public string DataSecondFieldText
        {
            get { return _DataSecondFieldText; }
            set { SetProperty(ref _DataSecondFieldText, value); }
        }

        public string DataSecondCellText
        {
            get { return _DataSecondCellText; }
            set { SetProperty(ref _DataSecondCellText, value); }
        }

        public string DataFileInputPath
        {
            get { return _DataFileInputPath; }
            set { SetProperty(ref _DataFileInputPath, value); }
        }

        public string PrimaryUnitFileInputPath
        {
            get { return _PrimaryUnitFileInputPath; }
            set { SetProperty(ref _PrimaryUnitFileInputPath, value); }
        }


        // Text Fields
        public bool DataFileHasHeaders
        {
            get { return _DataFileHasHeaders; }
            set { SetProperty(ref _DataFileHasHeaders, value); }
        }

        public bool PrimaryUnitFileHasHeaders
        {
            get { return _PrimaryUnitFileHasHeaders; }
            set { SetProperty(ref _PrimaryUnitFileHasHeaders, value); }
        }

        public string DataFirstCell
        {
            get { return _DataFirstCell; }
            set { SetProperty(ref _DataFirstCell, value); }
        }

        public string DataSecondCell
        {
            get { return _DataSecondCell; }
            set { SetProperty(ref _DataSecondCell, value); }
        }

        public bool SystemAssignedStratumCounter
        {
            get { return _SystemAssignedStratumCounter; }
            set { SetProperty(ref _SystemAssignedStratumCounter, value); }
        }

        // Text Input Field Variables
        public int PrimaryUnitIDColumn
        {
            get { return _PrimaryUnitIDColumn; }
            set { SetProperty(ref _PrimaryUnitIDColumn, value); }
        }

        public int SecondaryUniverseColumn
        {
            get { return _SecondaryUniverseColumn; }
            set { SetProperty(ref _SecondaryUniverseColumn, value); }
        }

        public int SecondarySampleColumn
        {
            get { return _SecondarySampleColumn; }
            set { SetProperty(ref _SecondarySampleColumn, value); }
        }

        public int PrimaryUnitSizeColumn
        {
            get { return _PrimaryUnitSizeColumn; }
            set { SetProperty(ref _PrimaryUnitSizeColumn, value); }
        }

        public int GroupSizeColumn
        {
            get { return _GroupSizeColumn; }
            set { SetProperty(ref _GroupSizeColumn, value); }
        }

        public int UnitsInGroupColumn
        {
            get { return _UnitsInGroupColumn; }
            set { SetProperty(ref _UnitsInGroupColumn, value); }
        }

        // Excel Input Field Varibles
        public string Excel_PrimaryUnitSpreadsheet
        {
            get { return _Excel_PrimaryUnitSpreadsheet; }
            set { SetProperty(ref _Excel_PrimaryUnitSpreadsheet, value); }
        }

        public string PrimaryUnitIDCell
        {
            get { return _PrimaryUnitIDCell; }
            set { SetProperty(ref _PrimaryUnitIDCell, value); }
        }

        public string SecondaryUniverseCell
        {
            get { return _SecondaryUniverseCell; }
            set { SetProperty(ref _SecondaryUniverseCell, value); }
        }

        public string SecondarySampleCell
        {
            get { return _SecondarySampleCell; }
            set { SetProperty(ref _SecondarySampleCell, value); }
        }

        public string PrimaryUnitSizeCell
        {
            get { return _PrimaryUnitSizeCell; }
            set { SetProperty(ref _PrimaryUnitSizeCell, value); }
        }

        public string GroupSizeCell
        {
            get { return _GroupSizeCell; }
            set { SetProperty(ref _GroupSizeCell, value); }
        }

        public string UnitsInGroupCell
        {
            get { return _UnitsInGroupCell; }
            set { SetProperty(ref _UnitsInGroupCell, value); }
        }

        public int DataFirstColumn
        {
            get { return _DataFirstColumn; }
            set { SetProperty(ref _DataFirstColumn, value); }
        }

        public int DataSecondColumn
        {
            get { return _DataSecondColumn; }
            set { SetProperty(ref _DataSecondColumn, value); }
        }

        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            set { SetProperty(ref _TextFileOutputPath, value); }
        }

        public bool TextFileOutput
        {
            get { return _TextFileOutput; }
            set
            {
                // Turning output on opens a save dialog. If the dialog is cancelled, the setter
                // returns before SetProperty, so the flag stays off. Turning output off clears the
                // path.
                if (_TextFileOutput == false && value == true)
                {
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.DefaultExt = ".txt";
                    sfd.AddExtension = true;
                    sfd.Filter = "Text File (.txt)|*.txt";
                    if (sfd.ShowDialog() == true)
                    {
                        TextFileOutputPath = sfd.FileName;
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

        public string ExcelFileOutputPath
        {
            get { return _ExcelFileOutputPath; }
            set { SetProperty(ref _ExcelFileOutputPath, value); }
        }

        public bool ExcelFileOutput
        {
            get { return _ExcelFileOutput; }
            set
            {
                if (_ExcelFileOutput == false && value == true)
                {
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.DefaultExt = ".xlsx";
                    sfd.AddExtension = true;
                    sfd.Filter = "Excel (.xlsx) |*.xlsx|Excel 97-2003 (.xls) |*.xls";
                    if (sfd.ShowDialog() == true)
                    {
                        ExcelFileOutputPath = sfd.FileName;
                    }
                    else
                    {
                        ExcelFileOutputPath = "";
                        return;
                    }
                }
                else
                {
                    ExcelFileOutputPath = "";
                }
                SetProperty(ref _ExcelFileOutput, value);
            }
        }

        #endregion

        #region "Read to Proceed/ Process Methods"

        public bool ReadyToProceed()
        {
            _Errors = new List<ReadyToProceedError>();
            bool returnValue = true;

            // The sample must have between 2 and 3000 primary units. A value of 3000 itself
            // passes.
            if (NumberOfPrimaryUnitsInSample <= 1)
            {
                _Errors.Add(new ReadyToProceedError("NumberOfPrimaryUnitsInSampleTextBox",
                    "The number of primary units must be a postive number with a minimum value of two."));
                returnValue = false;
            }
            if (NumberOfPrimaryUnitsInSample > 3000)
            {
                _Errors.Add(new ReadyToProceedError("NumberOfPrimaryUnitsInSampleTextBox",
                    "The number of primary units must be less than 3000."));
                returnValue = false;
            }

            if (SelectedDataFileFormatType == DataFileFormatType.SELECT)
            {
                _Errors.Add(new ReadyToProceedError("DataFileFormatBorder", "You must select a data file format type."));
                returnValue = false;
            }

            // A path with an unrecognised extension leaves the file type as SELECT, so it fails
            // here even though a path is set.
            if (DataFileSelectedFileType == SupportedFileType.SELECT || _DataFileInputPath.Length == 0)
            {
                _Errors.Add(new ReadyToProceedError("DataFileBorder", "You must select a data file."));
                returnValue = false;
            }

            if (PrimaryUnitFileSelectedFileType == SupportedFileType.SELECT || _PrimaryUnitFileInputPath.Length == 0)
            {
                _Errors.Add(new ReadyToProceedError("PrimaryUnitFileBorder", "You must select a primay unit data file."));
                returnValue = false;
            }

            if (PrimaryUnitFileSelectedFileType == SupportedFileType.EXCEL)
            {
                if (_SelectedPrimaryUnitSpreadsheet == null || _SelectedPrimaryUnitSpreadsheet == "")
                {
                    _Errors.Add(new ReadyToProceedError("PrimaryUnitCombo", "You must select a frame spreadsheet"));
                    returnValue = false;
                }
            }

            /*  Check to make sure that the data columns for the text files are not the same */
            if (DataFileSelectedFileType == SupportedFileType.TXT ||
                DataFileSelectedFileType == SupportedFileType.DAT ||
                DataFileSelectedFileType == SupportedFileType.CSV)
            {
                // Only the two-value formats are checked for a repeated column number. The column
                // numbers are 1-based and are used as fields[n − 1].
                if (SecondDataCellVisible)
                {
                    if (_DataFirstColumn == _DataSecondColumn)
                    {
                        switch (SelectedDataFileFormatType)
                        {
                            case DataFileFormatType.EXAMINED_AUDITED:
                                _Errors.Add(new ReadyToProceedError("DataFirstColumnTextBox",
                                    "The Examined Cell and Audited Cell cannot be the same column."));
                                // An empty-text error flags the second control without adding a
                                // second message; ErrorsWithText filters it out of the message
                                // list.
                                _Errors.Add(new ReadyToProceedError("DataSecondColumnTextBox", ""));
                                break;
                            case DataFileFormatType.AUDITED_DIFFERENCE:
                                _Errors.Add(new ReadyToProceedError("DataFirstColumnTextBox",
                                    "The Audited Cell and Difference Cell cannot be the same column."));
                                _Errors.Add(new ReadyToProceedError("DataSecondColumnTextBox", ""));
                                break;
                            case DataFileFormatType.EXAMINED_DIFFERENCE:
                                _Errors.Add(new ReadyToProceedError("DataFirstColumnTextBox",
                                    "The Examined Cell and Difference Cell cannot be the same column."));
                                _Errors.Add(new ReadyToProceedError("DataSecondColumnTextBox", ""));
                                break;
                        }
                        returnValue = false;
                    }
                }
            }

            /* Check to make sure the Excel Sheet cells are within the range and the same or on the same row */
            if (DataFileSelectedFileType == SupportedFileType.EXCEL)
            {
                // The data workbook is opened read-only just to check the chosen cells. A sheet
                // name that does not exist throws here and is not caught.
                Workbook workbook = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, null, true);
                Worksheet wkSheet = workbook.Worksheets[_SelectedDataSpreadsheet];
                Range wkUsedCol = wkSheet.UsedRange.Columns;
                Range FirstRange = null;
                Range SecondRange = null;
                int FirstRangeRow = -1;
                int SecondRangeRow = -1;
                Boolean FirstRangeValid = false;

                try
                {
                    FirstRange = wkSheet.Range[_DataFirstCell, System.Type.Missing];
                    // Intersect returns null when the cell lies outside the sheet's used columns,
                    // so the cell is reported as outside the data.
                    if (ExcelAppInterface.excelApp.Intersect(wkUsedCol, FirstRange) == null)
                    {
                        switch (SelectedDataFileFormatType)
                        {
                            case DataFileFormatType.EXAMINED_ONLY:
                            case DataFileFormatType.EXAMINED_AUDITED:
                            case DataFileFormatType.EXAMINED_DIFFERENCE:
                                _Errors.Add(new ReadyToProceedError("DataFirstCell",
                                    "Examined Cell is not within the range of data in spreadsheet"));
                                break;
                            case DataFileFormatType.AUDITED_ONLY:
                            case DataFileFormatType.AUDITED_DIFFERENCE:
                                _Errors.Add(new ReadyToProceedError("DataFirstCell",
                                    "Audited Cell is not within the range of data in spreadsheet"));
                                break;
                            case DataFileFormatType.DIFFERENCE_ONLY:
                                _Errors.Add(new ReadyToProceedError("DataFirstCell",
                                    "Difference Cell is not within the range of data in spreadsheet"));
                                break;
                        }
                        returnValue = false;
                    }
                    // FirstRangeValid is set even when the cell is outside the used range, because
                    // it records only that the address could be parsed. The same-row check depends
                    // on this.
                    FirstRangeValid = true;
                    FirstRangeRow = FirstRange.Row;
                }
                catch (Exception)
                {
                    switch (SelectedDataFileFormatType)
                    {
                        case DataFileFormatType.EXAMINED_ONLY:
                        case DataFileFormatType.EXAMINED_AUDITED:
                        case DataFileFormatType.EXAMINED_DIFFERENCE:
                            _Errors.Add(new ReadyToProceedError("DataFirstCell", "Invalid Examined Cell"));
                            break;
                        case DataFileFormatType.AUDITED_ONLY:
                        case DataFileFormatType.AUDITED_DIFFERENCE:
                            _Errors.Add(new ReadyToProceedError("DataFirstCell", "Invalid Audited Cell"));
                            break;
                        case DataFileFormatType.DIFFERENCE_ONLY:
                            _Errors.Add(new ReadyToProceedError("DataFirstCell", "Invalid Difference Cell"));
                            break;
                    }
                    returnValue = false;
                }

                if (SecondDataCellVisible)
                {
                    try
                    {
                        SecondRange = wkSheet.Range[_DataSecondCell, System.Type.Missing];
                        if (ExcelAppInterface.excelApp.Intersect(wkUsedCol, SecondRange) == null)
                        {
                            switch (SelectedDataFileFormatType)
                            {
                                case DataFileFormatType.EXAMINED_AUDITED:
                                    _Errors.Add(new ReadyToProceedError("DataSecondCell",
                                        "Audited Cell is not within the range of data in spreadsheet"));
                                    break;
                                case DataFileFormatType.EXAMINED_DIFFERENCE:
                                case DataFileFormatType.AUDITED_DIFFERENCE:
                                    _Errors.Add(new ReadyToProceedError("DataSecondCell",
                                        "Difference Cell is not within the range of data in spreadsheet"));
                                    break;
                            }
                            returnValue = false;
                        }
                        SecondRangeRow = SecondRange.Row;

                        // The comparison between the two cells runs only when the first address
                        // parsed; otherwise the first cell has already been reported as invalid.
                        if (FirstRange != null)
                        {
                            // Cells are compared as address strings, so "A1" and "a1" count as
                            // different even though they refer to the same cell.
                            if (_DataFirstCell == _DataSecondCell)
                            {
                                switch (SelectedDataFileFormatType)
                                {
                                    case DataFileFormatType.EXAMINED_AUDITED:
                                        _Errors.Add(new ReadyToProceedError("DataFirstCell",
                                            "The Examined Cell and Audited Cell cannot be the same cell."));
                                        _Errors.Add(new ReadyToProceedError("DataSecondCell", ""));
                                        break;
                                    case DataFileFormatType.AUDITED_DIFFERENCE:
                                        _Errors.Add(new ReadyToProceedError("DataFirstCell",
                                            "The Audited Cell and Difference Cell cannot be the same cell."));
                                        break;
                                    case DataFileFormatType.EXAMINED_DIFFERENCE:
                                        _Errors.Add(new ReadyToProceedError("DataFirstCell",
                                            "The Examined Cell and Difference Cell cannot be the same cell."));
                                        break;
                                }
                                returnValue = false;
                            }

                            // The two data cells must be on the same starting row, because the
                            // reader takes both values from each row index.
                            if (FirstRangeValid && FirstRangeRow != SecondRangeRow)
                            {
                                switch (SelectedDataFileFormatType)
                                {
                                    case DataFileFormatType.EXAMINED_AUDITED:
                                        _Errors.Add(new ReadyToProceedError("DataFirstCell",
                                            "The Examined Cell and Audited Cell must be on the same row."));
                                        _Errors.Add(new ReadyToProceedError("DataSecondCell", ""));
                                        break;
                                    case DataFileFormatType.AUDITED_DIFFERENCE:
                                        _Errors.Add(new ReadyToProceedError("DataFirstCell",
                                            "The Audited Cell and Difference Cell must be on the same row."));
                                        _Errors.Add(new ReadyToProceedError("DataSecondCell", ""));
                                        break;
                                    case DataFileFormatType.EXAMINED_DIFFERENCE:
                                        _Errors.Add(new ReadyToProceedError("DataFirstCell",
                                            "The Examined Cell and Difference Cell must be on the same row."));
                                        _Errors.Add(new ReadyToProceedError("DataSecondCell", ""));
                                        break;
                                }
                                returnValue = false;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        switch (SelectedDataFileFormatType)
                        {
                            case DataFileFormatType.EXAMINED_AUDITED:
                                _Errors.Add(new ReadyToProceedError("DataSecondCell", "Invalid Audited Cell"));
                                break;
                            case DataFileFormatType.EXAMINED_DIFFERENCE:
                            case DataFileFormatType.AUDITED_DIFFERENCE:
                                _Errors.Add(new ReadyToProceedError("DataSecondCell", "Invalid Difference Cell"));
                                break;
                        }
                        returnValue = false;
                    }
                }
                wkSheet = null;
                workbook.Close();
            }

            // The _Errors field is replaced directly without going through the setter, so change
            // notification is raised by hand for both error lists.
            OnPropertyChanged("Errors");
            OnPropertyChanged("ErrorsWithText");

            return returnValue;
        }

        public void Process()
        {
            // The data file must be read before the primary-unit file, because the text
            // primary-unit reader checks its totals against DS.MyDataset.DataRows.
            if (DataFileSelectedFileType == SupportedFileType.TXT ||
                DataFileSelectedFileType == SupportedFileType.DAT ||
                DataFileSelectedFileType == SupportedFileType.CSV)
            {
                ProcessDataTextFile();
            }
            else if (DataFileSelectedFileType == SupportedFileType.EXCEL)
            {
                ProcessDataExcelFile();
            }

            DS.AuditReviewName = _AuditReviewTitle;
            DS.SelectedDataFileFormatType = this._SelectedDataFileFormatType;
            DS.TextFileOutput = this._TextFileOutput;
            DS.TextFileOutputPath = this._TextFileOutputPath;
            DS.DataFileInputPath = this._DataFileInputPath;
            DS.PrimaryFileInputPath = this.PrimaryUnitFileInputPath;
            DS.LogTime = DateTime.Now;

            if (PrimaryUnitFileSelectedFileType == SupportedFileType.TXT ||
                PrimaryUnitFileSelectedFileType == SupportedFileType.DAT ||
                PrimaryUnitFileSelectedFileType == SupportedFileType.CSV)
            {
                ProcessPrimaryUnitTextFile();
            }
            else if (PrimaryUnitFileSelectedFileType == SupportedFileType.EXCEL)
            {
                ProcessPrimaryUnitExcelFile();
            }

            // These checks run again after the readers' own validation. The length checks on the
            // unit ID exist only here.
            if (DS.MyPrimaryUnits.Where(pu => pu.UnitID.Length == 0).Count() > 0)
            {
                throw new Exception("In the Primary Unit File, a value is missing for the Unit ID.");
            }

            if (DS.MyPrimaryUnits.Where(pu => pu.UnitID.Length > 30).Count() > 0)
            {
                throw new Exception("In the Primary Unit File, the Unit ID maximum length is 30 characters including spaces.");
            }

            if (DS.MyPrimaryUnits.Where(pu => pu.SecondaryUniverse <= 0).Count() > 0)
            {
                throw new Exception(
                    "In the Primary Unit File, the number of secondary units in the frame must be a positive number.");
            }

            if (DS.MyPrimaryUnits.Where(pu => pu.SecondarySample <= 0).Count() > 0)
            {
                throw new Exception(
                    "In the Primary Unit File, the number of secondary units in the sample must be a positive number.");
            }

            // A unit cannot sample more secondary units than its frame contains. For example, a
            // frame of 50 with a sample of 60 is rejected.
            if ((DS.MyPrimaryUnits.Where(pu => pu.SecondarySample > pu.SecondaryUniverse)).Count() > 0)
            {
                throw new Exception(
                    "In the Primary Unit File, the number of secondary units is larger than the number of secondary units in the frame.");
            }

            if ((DS.MyPrimaryUnits.Where(pu => pu.PrimaryUnitSize <= 0)).Count() > 0)
            {
                throw new Exception(
                    "In the Primary Unit File, the primary unit size must be a positive number.");
            }

            if ((DS.MyPrimaryUnits.Where(pu => pu.GroupSize <= 0)).Count() > 0)
            {
                throw new Exception(
                    "In the Primary Unit File, the group size must be a positive number.");
            }

            if ((DS.MyPrimaryUnits.Where(pu => pu.UnitsInGroup <= 0)).Count() > 0)
            {
                throw new Exception(
                    "In the Primary Unit File, the number of primary units in a group must be a positive number.");
            }

            int counter = 0;
            foreach (RHCTwoStagePrimaryUnit pu in DS.MyPrimaryUnits)
            {
                // Data rows are assigned to primary units in file order: each unit takes the next
                // SecondarySample rows. With sample sizes 3 and 2, unit one gets rows 0–2 and unit
                // two gets rows 3–4. GetRange throws ArgumentException if the data file has fewer
                // rows than the sizes add up to.
                pu.DataRows = DS.MyDataset.DataRows.GetRange(counter, pu.SecondarySample);
                pu.CalculatePrimaryUnit();
                counter = counter + pu.SecondarySample;
            }

            // The overall figures are calculated only after every unit's CalculatePrimaryUnit has
            // run.
            DS.CalculateOverallDataset();

            #region "Output to text file"

            if (this.TextFileOutput)
            {
                RatStats.Module.Infastructure.Reports.VariableAppraisals.RHCTwoStage_TXT report =
                    new RatStats.Module.Infastructure.Reports.VariableAppraisals.RHCTwoStage_TXT(DS);
                string textReport = report.TransformText();

                // The text report is written before navigation, so a failure while writing stops
                // the results page from opening.
                File.WriteAllText(this.TextFileOutputPath, textReport);
            }

            #endregion

            // The calculated dataset goes to the report view. Coming back from that view keeps the
            // form's fields, as handled in OnNavigatedTo.
            var parameters = new NavigationParameters {{"ReportData", DS}};
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "VariableAppraisals.RHCTwoStageReportView", parameters);
        }

        /// <summary>
        /// Read and process data file as a delimited text file
        /// </summary>
        public void ProcessDataTextFile()
        {
            DS.MyDataset = new RHCTwoStageDataSet();
            using (TextFieldParser parser = new TextFieldParser(_DataFileInputPath))
            {

            parser.TextFieldType = FieldType.Delimited;
            if (DataFileSelectedFileType == SupportedFileType.CSV)
            {
                parser.Delimiters = new string[] {","};
            }
            else
            {
                parser.Delimiters = new string[] {" ", "\t"};
            }

            string[] fields;
            int row = 1;

            while (!parser.EndOfData)
            {
                try
                {
                    parser.TrimWhiteSpace = true;
                    fields = parser.ReadFields();
                    // Empty fields are dropped after trimming, so a run of spaces or tabs acts as
                    // one delimiter. A CSV keeps its empty cells, so its columns stay in place.
                    fields = DataFileSelectedFileType == SupportedFileType.CSV ? fields : fields.Where(a => a != "").ToArray();
                    // Only the first physical row is treated as the header, and only when
                    // DataFileHasHeaders is set. The row counter still counts the header, so error
                    // messages give file row numbers.
                    if (row > 1 || !_DataFileHasHeaders)
                    {
                        String value;

                        RatStats.Module.Infastructure.VariableAppraisal.RHCTwoStageSupport.RHCTwoStageDataRow t =
                            new RatStats.Module.Infastructure.VariableAppraisal.RHCTwoStageSupport.RHCTwoStageDataRow();

                        switch (SelectedDataFileFormatType)
                        {
                            case DataFileFormatType.EXAMINED_ONLY:
                                value = fields[DataFirstColumn - 1];
                                // A cell containing "$-" is read as zero because Decimal.Parse
                                // cannot parse it. NumberStyles.Any accepts currency symbols,
                                // thousands separators, parentheses and exponents, all under the
                                // current culture.
                                if (value == "$-")
                                {
                                    value = "$0";
                                }
                                t.ExaminedValue = Decimal.Parse(value, NumberStyles.Any);
                                // For each group, Group_Sum, Group_Sqr (the sum of squares) and
                                // Group_NonZero build up running totals row by row. A zero value
                                // adds to the row count but not to Group_NonZero.
                                DS.MyDataset.ExaminedGroup.Group_Sum = DS.MyDataset.ExaminedGroup.Group_Sum +
                                                                       t.ExaminedValue;
                                DS.MyDataset.ExaminedGroup.Group_Sqr = DS.MyDataset.ExaminedGroup.Group_Sqr +
                                                                       (t.ExaminedValue * t.ExaminedValue);
                                if (t.ExaminedValue != 0)
                                    DS.MyDataset.ExaminedGroup.Group_NonZero =
                                        DS.MyDataset.ExaminedGroup.Group_NonZero + 1;
                                break;
                            case DataFileFormatType.AUDITED_ONLY:
                                value = fields[DataFirstColumn - 1];
                                if (value == "$-")
                                {
                                    value = "$0";
                                }
                                t.AuditedValue = Decimal.Parse(value, NumberStyles.Any);
                                DS.MyDataset.AuditedGroup.Group_Sum = DS.MyDataset.AuditedGroup.Group_Sum +
                                                                      t.AuditedValue;
                                DS.MyDataset.AuditedGroup.Group_Sqr = DS.MyDataset.AuditedGroup.Group_Sqr +
                                                                      (t.AuditedValue * t.AuditedValue);
                                if (t.AuditedValue != 0)
                                    DS.MyDataset.AuditedGroup.Group_NonZero = DS.MyDataset.AuditedGroup.Group_NonZero + 1;
                                break;
                            case DataFileFormatType.DIFFERENCE_ONLY:
                                value = fields[DataFirstColumn - 1];
                                if (value == "$-")
                                {
                                    value = "$0";
                                }
                                t.DifferenceValue = Decimal.Parse(value, NumberStyles.Any);
                                DS.MyDataset.DifferenceGroup.Group_Sum = DS.MyDataset.DifferenceGroup.Group_Sum +
                                                                         t.DifferenceValue;
                                DS.MyDataset.DifferenceGroup.Group_Sqr = DS.MyDataset.DifferenceGroup.Group_Sqr +
                                                                         (t.DifferenceValue * t.DifferenceValue);
                                if (t.DifferenceValue != 0)
                                    DS.MyDataset.DifferenceGroup.Group_NonZero =
                                        DS.MyDataset.DifferenceGroup.Group_NonZero + 1;
                                break;
                            case DataFileFormatType.EXAMINED_AUDITED:
                                value = fields[DataFirstColumn - 1];
                                if (value == "$-")
                                {
                                    value = "$0";
                                }
                                t.ExaminedValue = Decimal.Parse(value, NumberStyles.Any);
                                DS.MyDataset.ExaminedGroup.Group_Sum = DS.MyDataset.ExaminedGroup.Group_Sum +
                                                                       t.ExaminedValue;
                                DS.MyDataset.ExaminedGroup.Group_Sqr = DS.MyDataset.ExaminedGroup.Group_Sqr +
                                                                       (t.ExaminedValue * t.ExaminedValue);
                                if (t.ExaminedValue != 0)
                                    DS.MyDataset.ExaminedGroup.Group_NonZero =
                                        DS.MyDataset.ExaminedGroup.Group_NonZero + 1;

                                value = fields[DataSecondColumn - 1];
                                if (value == "$-")
                                {
                                    value = "$0";
                                }
                                t.AuditedValue = Decimal.Parse(value, NumberStyles.Any);
                                DS.MyDataset.AuditedGroup.Group_Sum = DS.MyDataset.AuditedGroup.Group_Sum +
                                                                      t.AuditedValue;
                                DS.MyDataset.AuditedGroup.Group_Sqr = DS.MyDataset.AuditedGroup.Group_Sqr +
                                                                      (t.AuditedValue * t.AuditedValue);
                                if (t.AuditedValue != 0)
                                    DS.MyDataset.AuditedGroup.Group_NonZero = DS.MyDataset.AuditedGroup.Group_NonZero + 1;

                                // The third value comes from the two that were read: difference =
                                // examined − audited. For example, examined 120.00 and audited
                                // 100.00 give a difference of 20.00. The derived value is added to
                                // its group's totals like a value read from the file.
                                t.DifferenceValue = t.ExaminedValue - t.AuditedValue;
                                DS.MyDataset.DifferenceGroup.Group_Sum = DS.MyDataset.DifferenceGroup.Group_Sum +
                                                                         t.DifferenceValue;
                                DS.MyDataset.DifferenceGroup.Group_Sqr = DS.MyDataset.DifferenceGroup.Group_Sqr +
                                                                         (t.DifferenceValue * t.DifferenceValue);
                                if (t.DifferenceValue != 0)
                                    DS.MyDataset.DifferenceGroup.Group_NonZero =
                                        DS.MyDataset.DifferenceGroup.Group_NonZero + 1;


                                break;
                            case DataFileFormatType.EXAMINED_DIFFERENCE:
                                value = fields[DataFirstColumn - 1];
                                if (value == "$-")
                                {
                                    value = "$0";
                                }
                                t.ExaminedValue = Decimal.Parse(value, NumberStyles.Any);
                                DS.MyDataset.ExaminedGroup.Group_Sum = DS.MyDataset.ExaminedGroup.Group_Sum +
                                                                       t.ExaminedValue;
                                DS.MyDataset.ExaminedGroup.Group_Sqr = DS.MyDataset.ExaminedGroup.Group_Sqr +
                                                                       (t.ExaminedValue * t.ExaminedValue);
                                if (t.ExaminedValue != 0)
                                    DS.MyDataset.ExaminedGroup.Group_NonZero =
                                        DS.MyDataset.ExaminedGroup.Group_NonZero + 1;

                                value = fields[DataSecondColumn - 1];
                                if (value == "$-")
                                {
                                    value = "$0";
                                }
                                t.DifferenceValue = Decimal.Parse(value, NumberStyles.Any);
                                DS.MyDataset.DifferenceGroup.Group_Sum = DS.MyDataset.DifferenceGroup.Group_Sum +
                                                                         t.DifferenceValue;
                                DS.MyDataset.DifferenceGroup.Group_Sqr = DS.MyDataset.DifferenceGroup.Group_Sqr +
                                                                         (t.DifferenceValue * t.DifferenceValue);
                                if (t.DifferenceValue != 0)
                                    DS.MyDataset.DifferenceGroup.Group_NonZero =
                                        DS.MyDataset.DifferenceGroup.Group_NonZero + 1;

                                // This rearranges the same identity: audited = examined −
                                // difference. Examined 120 with difference 20 gives audited 100.
                                t.AuditedValue = t.ExaminedValue - t.DifferenceValue;
                                DS.MyDataset.AuditedGroup.Group_Sum = DS.MyDataset.AuditedGroup.Group_Sum +
                                                                      t.AuditedValue;
                                DS.MyDataset.AuditedGroup.Group_Sqr = DS.MyDataset.AuditedGroup.Group_Sqr +
                                                                      (t.AuditedValue * t.AuditedValue);
                                if (t.AuditedValue != 0)
                                    DS.MyDataset.AuditedGroup.Group_NonZero = DS.MyDataset.AuditedGroup.Group_NonZero + 1;

                                break;
                            case DataFileFormatType.AUDITED_DIFFERENCE:
                                value = fields[DataFirstColumn - 1];
                                if (value == "$-")
                                {
                                    value = "$0";
                                }
                                t.AuditedValue = Decimal.Parse(value, NumberStyles.Any);
                                DS.MyDataset.AuditedGroup.Group_Sum = DS.MyDataset.AuditedGroup.Group_Sum +
                                                                      t.AuditedValue;
                                DS.MyDataset.AuditedGroup.Group_Sqr = DS.MyDataset.AuditedGroup.Group_Sqr +
                                                                      (t.AuditedValue * t.AuditedValue);
                                if (t.AuditedValue != 0)
                                    DS.MyDataset.AuditedGroup.Group_NonZero = DS.MyDataset.AuditedGroup.Group_NonZero + 1;

                                value = fields[DataSecondColumn - 1];
                                if (value == "$-")
                                {
                                    value = "$0";
                                }
                                t.DifferenceValue = Decimal.Parse(value, NumberStyles.Any);
                                DS.MyDataset.DifferenceGroup.Group_Sum = DS.MyDataset.DifferenceGroup.Group_Sum +
                                                                         t.DifferenceValue;
                                DS.MyDataset.DifferenceGroup.Group_Sqr = DS.MyDataset.DifferenceGroup.Group_Sqr +
                                                                         (t.DifferenceValue * t.DifferenceValue);
                                if (t.DifferenceValue != 0)
                                    DS.MyDataset.DifferenceGroup.Group_NonZero =
                                        DS.MyDataset.DifferenceGroup.Group_NonZero + 1;

                                // Here examined = audited + difference, so audited 100 with
                                // difference 20 gives examined 120.
                                t.ExaminedValue = t.AuditedValue + t.DifferenceValue;
                                DS.MyDataset.ExaminedGroup.Group_Sum = DS.MyDataset.ExaminedGroup.Group_Sum +
                                                                       t.ExaminedValue;
                                DS.MyDataset.ExaminedGroup.Group_Sqr = DS.MyDataset.ExaminedGroup.Group_Sqr +
                                                                       (t.ExaminedValue * t.ExaminedValue);
                                if (t.ExaminedValue != 0)
                                    DS.MyDataset.ExaminedGroup.Group_NonZero =
                                        DS.MyDataset.ExaminedGroup.Group_NonZero + 1;

                                break;
                        }
                        DS.MyDataset.DataRows.Add(t);
                    }
                    row++;
                }
                catch (FormatException)
                {
                    throw new Exception("Invalid Number in Row " + row +
                                        " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (System.IndexOutOfRangeException)
                {
                    throw new Exception("Missing Data in Row " + row +
                                        " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
            }
            }

            // The 10,000-row limit is checked only after the whole file has been read. An
            // oversized file is fully parsed before it is rejected.
            if (DS.MyDataset.DataRows.Count > 10000)
            {
                throw new Exception("Sample sizes in excess of 10,000 are not allowed.");
            }
        }

        /// <summary>
        /// Read and process data file as an Excel spreadsheet
        /// </summary>
        public void ProcessDataExcelFile()
        {
            DS.MyDataset = new RHCTwoStageDataSet();
            Workbook workbook = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, null, true);
            Worksheet wkSheet = workbook.Sheets[SelectedDataSpreadsheet];
            wkSheet.Select();

            Range rngFirst = wkSheet.Range[_DataFirstCell, System.Type.Missing];
            Range rngSecond = SecondDataCellVisible
                ? wkSheet.Range[_DataSecondCell, System.Type.Missing]
                : null;
            Range usedRange = wkSheet.Range["A1", wkSheet.UsedRange.Cells[wkSheet.UsedRange.Rows.Count, wkSheet.UsedRange.Columns.Count]];
            object[,] data = usedRange.Value;

            int counter = 0;
            Boolean error = false;

            // The loop starts at the first chosen cell's row number and runs to the last used
            // row. The data array is read from A1 to the used range's bottom-right corner, so
            // the cell addresses match sheet addresses.
            for (int row = rngFirst.Row; row <= usedRange.Rows.Count; row++)
            {
                try
                {
                    RHCTwoStageDataRow dr = new RHCTwoStageDataRow();

                    switch (SelectedDataFileFormatType)
                    {
                        case DataFileFormatType.EXAMINED_ONLY:
                            // A blank cell ends the data. The loop stops at the first row with an
                            // empty required cell and keeps the rows read before it. This is how
                            // the end of a shorter data block is found.
                            if (data[row, rngFirst.Column] == null)
                            {
                                error = true;
                                break;
                            }

                            dr.ExaminedValue = Decimal.Parse(data[row, rngFirst.Column].ToString(), NumberStyles.Any);
                            DS.MyDataset.ExaminedGroup.Group_Sum = DS.MyDataset.ExaminedGroup.Group_Sum +
                                                                   dr.ExaminedValue;
                            DS.MyDataset.ExaminedGroup.Group_Sqr = DS.MyDataset.ExaminedGroup.Group_Sqr +
                                                                   (dr.ExaminedValue * dr.ExaminedValue);
                            if (dr.ExaminedValue != 0)
                                DS.MyDataset.ExaminedGroup.Group_NonZero = DS.MyDataset.ExaminedGroup.Group_NonZero + 1;
                            break;
                        case DataFileFormatType.AUDITED_ONLY:
                            if (data[row, rngFirst.Column] == null)
                            {
                                error = true;
                                break;
                            }

                            dr.AuditedValue = Decimal.Parse(data[row, rngFirst.Column].ToString(), NumberStyles.Any);
                            DS.MyDataset.AuditedGroup.Group_Sum = DS.MyDataset.AuditedGroup.Group_Sum + dr.AuditedValue;
                            DS.MyDataset.AuditedGroup.Group_Sqr = DS.MyDataset.AuditedGroup.Group_Sqr +
                                                                  (dr.AuditedValue * dr.AuditedValue);
                            if (dr.AuditedValue != 0)
                                DS.MyDataset.AuditedGroup.Group_NonZero = DS.MyDataset.AuditedGroup.Group_NonZero + 1;

                            break;
                        case DataFileFormatType.DIFFERENCE_ONLY:
                            if (data[row, rngFirst.Column] == null)
                            {
                                error = true;
                                break;
                            }

                            dr.DifferenceValue = Decimal.Parse(data[row, rngFirst.Column].ToString(), NumberStyles.Any);
                            DS.MyDataset.DifferenceGroup.Group_Sum = DS.MyDataset.DifferenceGroup.Group_Sum +
                                                                     dr.DifferenceValue;
                            DS.MyDataset.DifferenceGroup.Group_Sqr = DS.MyDataset.DifferenceGroup.Group_Sqr +
                                                                     (dr.DifferenceValue * dr.DifferenceValue);
                            if (dr.DifferenceValue != 0)
                                DS.MyDataset.DifferenceGroup.Group_NonZero =
                                    DS.MyDataset.DifferenceGroup.Group_NonZero + 1;

                            break;
                        case DataFileFormatType.EXAMINED_AUDITED:
                            // The two-value formats need both cells on the row. rngSecond is
                            // non-null here because SecondDataCellVisible is true for exactly
                            // these three formats.
                            if (data[row, rngFirst.Column] == null || data[row, rngSecond.Column] == null)
                            {
                                error = true;
                                break;
                            }
                            dr.ExaminedValue = Decimal.Parse(data[row, rngFirst.Column].ToString(), NumberStyles.Any);
                            DS.MyDataset.ExaminedGroup.Group_Sum = DS.MyDataset.ExaminedGroup.Group_Sum +
                                                                   dr.ExaminedValue;
                            DS.MyDataset.ExaminedGroup.Group_Sqr = DS.MyDataset.ExaminedGroup.Group_Sqr +
                                                                   (dr.ExaminedValue * dr.ExaminedValue);
                            if (dr.ExaminedValue != 0)
                                DS.MyDataset.ExaminedGroup.Group_NonZero = DS.MyDataset.ExaminedGroup.Group_NonZero + 1;

                            dr.AuditedValue = Decimal.Parse(data[row, rngSecond.Column].ToString(), NumberStyles.Any);
                            DS.MyDataset.AuditedGroup.Group_Sum = DS.MyDataset.AuditedGroup.Group_Sum + dr.AuditedValue;
                            DS.MyDataset.AuditedGroup.Group_Sqr = DS.MyDataset.AuditedGroup.Group_Sqr +
                                                                  (dr.AuditedValue * dr.AuditedValue);
                            if (dr.AuditedValue != 0)
                                DS.MyDataset.AuditedGroup.Group_NonZero = DS.MyDataset.AuditedGroup.Group_NonZero + 1;

                            dr.DifferenceValue = dr.ExaminedValue - dr.AuditedValue;
                            DS.MyDataset.DifferenceGroup.Group_Sum = DS.MyDataset.DifferenceGroup.Group_Sum +
                                                                     dr.DifferenceValue;
                            DS.MyDataset.DifferenceGroup.Group_Sqr = DS.MyDataset.DifferenceGroup.Group_Sqr +
                                                                     (dr.DifferenceValue * dr.DifferenceValue);
                            if (dr.DifferenceValue != 0)
                                DS.MyDataset.DifferenceGroup.Group_NonZero =
                                    DS.MyDataset.DifferenceGroup.Group_NonZero + 1;

                            break;
                        case DataFileFormatType.EXAMINED_DIFFERENCE:
                            if (data[row, rngFirst.Column] == null || data[row, rngSecond.Column] == null)
                            {
                                error = true;
                                break;
                            }

                            dr.ExaminedValue = Decimal.Parse(data[row, rngFirst.Column].ToString(), NumberStyles.Any);
                            DS.MyDataset.ExaminedGroup.Group_Sum = DS.MyDataset.ExaminedGroup.Group_Sum +
                                                                   dr.ExaminedValue;
                            DS.MyDataset.ExaminedGroup.Group_Sqr = DS.MyDataset.ExaminedGroup.Group_Sqr +
                                                                   (dr.ExaminedValue * dr.ExaminedValue);
                            if (dr.ExaminedValue != 0)
                                DS.MyDataset.ExaminedGroup.Group_NonZero = DS.MyDataset.ExaminedGroup.Group_NonZero + 1;

                            dr.DifferenceValue = Decimal.Parse(data[row, rngSecond.Column].ToString(), NumberStyles.Any);
                            DS.MyDataset.DifferenceGroup.Group_Sum = DS.MyDataset.DifferenceGroup.Group_Sum +
                                                                     dr.DifferenceValue;
                            DS.MyDataset.DifferenceGroup.Group_Sqr = DS.MyDataset.DifferenceGroup.Group_Sqr +
                                                                     (dr.DifferenceValue * dr.DifferenceValue);
                            if (dr.DifferenceValue != 0)
                                DS.MyDataset.DifferenceGroup.Group_NonZero =
                                    DS.MyDataset.DifferenceGroup.Group_NonZero + 1;

                            dr.AuditedValue = dr.ExaminedValue - dr.DifferenceValue;
                            DS.MyDataset.AuditedGroup.Group_Sum = DS.MyDataset.AuditedGroup.Group_Sum + dr.AuditedValue;
                            DS.MyDataset.AuditedGroup.Group_Sqr = DS.MyDataset.AuditedGroup.Group_Sqr +
                                                                  (dr.AuditedValue * dr.AuditedValue);
                            if (dr.AuditedValue != 0)
                                DS.MyDataset.AuditedGroup.Group_NonZero = DS.MyDataset.AuditedGroup.Group_NonZero + 1;


                            break;
                        case DataFileFormatType.AUDITED_DIFFERENCE:
                            if (data[row, rngFirst.Column] == null || data[row, rngSecond.Column] == null)
                            {
                                error = true;
                                break;
                            }

                            dr.AuditedValue = Decimal.Parse(data[row, rngFirst.Column].ToString(), NumberStyles.Any);
                            DS.MyDataset.AuditedGroup.Group_Sum = DS.MyDataset.AuditedGroup.Group_Sum + dr.AuditedValue;
                            DS.MyDataset.AuditedGroup.Group_Sqr = DS.MyDataset.AuditedGroup.Group_Sqr +
                                                                  (dr.AuditedValue * dr.AuditedValue);
                            if (dr.AuditedValue != 0)
                                DS.MyDataset.AuditedGroup.Group_NonZero = DS.MyDataset.AuditedGroup.Group_NonZero + 1;

                            dr.DifferenceValue = Decimal.Parse(data[row, rngSecond.Column].ToString(), NumberStyles.Any);
                            DS.MyDataset.DifferenceGroup.Group_Sum = DS.MyDataset.DifferenceGroup.Group_Sum +
                                                                     dr.DifferenceValue;
                            DS.MyDataset.DifferenceGroup.Group_Sqr = DS.MyDataset.DifferenceGroup.Group_Sqr +
                                                                     (dr.DifferenceValue * dr.DifferenceValue);
                            if (dr.DifferenceValue != 0)
                                DS.MyDataset.DifferenceGroup.Group_NonZero =
                                    DS.MyDataset.DifferenceGroup.Group_NonZero + 1;

                            dr.ExaminedValue = dr.AuditedValue + dr.DifferenceValue;
                            DS.MyDataset.ExaminedGroup.Group_Sum = DS.MyDataset.ExaminedGroup.Group_Sum +
                                                                   dr.ExaminedValue;
                            DS.MyDataset.ExaminedGroup.Group_Sqr = DS.MyDataset.ExaminedGroup.Group_Sqr +
                                                                   (dr.ExaminedValue * dr.ExaminedValue);
                            if (dr.ExaminedValue != 0)
                                DS.MyDataset.ExaminedGroup.Group_NonZero = DS.MyDataset.ExaminedGroup.Group_NonZero + 1;

                            break;
                    }
                    // The error flag set inside the switch is tested here, because a break inside
                    // a switch leaves only the switch and not the loop.
                    if (error)
                    {
                        break;
                    }

                    DS.MyDataset.DataRows.Add(dr);
                }
                catch (FormatException)
                {
                    workbook.Close();
                    throw new Exception("Invalid Number in Row " + row +
                                        " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (System.IndexOutOfRangeException)
                {
                    workbook.Close();
                    throw new Exception("Missing Data in Row " + row +
                                        " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (Exception e)
                {
                    workbook.Close();
                    throw new Exception(e.Message);
                }
                counter++;
            }
            if (DS.MyDataset.DataRows.Count > 10000)
            {
                throw new Exception("Sample sizes in excess of 10,000 are not allowed.");
            }

            workbook.Close();
        }

        public void ProcessPrimaryUnitExcelFile()
        {
            Workbook workbook = ExcelAppInterface.excelApp.Workbooks.Open(_PrimaryUnitFileInputPath, null, true);
            Worksheet wkSheet = workbook.Sheets[SelectedPrimaryUnitSpreadsheet];
            wkSheet.Select();

            Range rngIDCell = wkSheet.Range[PrimaryUnitIDCell, System.Type.Missing];
            Range rngSecUCell = wkSheet.Range[SecondaryUniverseCell, System.Type.Missing];
            Range rngSecSCell = wkSheet.Range[SecondarySampleCell, System.Type.Missing];
            Range rngPUSizeCell = wkSheet.Range[PrimaryUnitSizeCell, System.Type.Missing];
            Range rngGSizeCell = wkSheet.Range[GroupSizeCell, System.Type.Missing];
            Range rngUIGroupCell = wkSheet.Range[UnitsInGroupCell, System.Type.Missing];
            Range usedRange = wkSheet.Range["A1", wkSheet.UsedRange.Cells[wkSheet.UsedRange.Rows.Count, wkSheet.UsedRange.Columns.Count]];

            object[,] data = usedRange.Value;

            int PUCounter = 0;

            DS.MyPrimaryUnits = new List<RatStats.Module.Infastructure.VariableAppraisal.RHCTwoStageSupport.RHCTwoStagePrimaryUnit>();
            for (int row = rngIDCell.Row; row <= usedRange.Rows.Count; row++)
            {
                try
                {
                    // Rows after the requested number of primary units are not read. The counter
                    // goes up only after a unit is added successfully.
                    if (PUCounter >= this.NumberOfPrimaryUnitsInSample)
                        break;

                    RHCTwoStagePrimaryUnit pu = new RHCTwoStagePrimaryUnit();
                    // The unit ID cell has no null check, unlike the numeric cells.
                    pu.UnitID = data[row, rngIDCell.Column].ToString();

                    if (data[row, rngSecUCell.Column] == null || data[row, rngSecSCell.Column] == null ||
                        data[row, rngPUSizeCell.Column] == null || data[row, rngGSizeCell.Column] == null ||
                        data[row, rngUIGroupCell.Column] == null)
                    {
                        workbook.Close();

                        throw new Exception("Primary Units file is missing a number in row " + row);
                    }

                    // SecondarySample is parsed as Int32 because it is later used as a
                    // List.GetRange count. The other counts are parsed as Int64.
                    pu.SecondaryUniverse = Int64.Parse(data[row, rngSecUCell.Column].ToString(), NumberStyles.Any);
                    pu.SecondarySample = Int32.Parse(data[row, rngSecSCell.Column].ToString(), NumberStyles.Any);
                    pu.PrimaryUnitSize = Int64.Parse(data[row, rngPUSizeCell.Column].ToString(), NumberStyles.Any);
                    pu.GroupSize = Int64.Parse(data[row, rngGSizeCell.Column].ToString(), NumberStyles.Any);
                    pu.UnitsInGroup = Int64.Parse(data[row, rngUIGroupCell.Column].ToString(), NumberStyles.Any);

                    DS.MyPrimaryUnits.Add(pu);
                }
                catch (FormatException)
                {
                    workbook.Close();
                    throw new Exception("PrimaryUnit file has an invalid number in row " + row);
                }
                PUCounter++;
            }
            workbook.Close();

            // This check comes after the workbook has been closed. A used range that ends before
            // enough units are read is reported here.
            if (PUCounter < _NumberOfPrimaryUnitsInSample)
            {
                throw new Exception(
                    "The number of primary units in your input file is less than that specified in the Number of Primary Units in the Sample entry.");
            }

            if ((DS.MyPrimaryUnits.Where(a => a.SecondaryUniverse <= 0)).Count() > 0)
            {
                throw new Exception(
                    "Primary Unit file contains a row with a secondary units in frame value less than or equal to zero.");
            }
            if ((DS.MyPrimaryUnits.Where(a => a.SecondarySample <= 0)).Count() > 0)
            {
                throw new Exception(
                    "Primary Unit file contains a row with a secondary units in sample value less than or equal to zero.");
            }
            if ((DS.MyPrimaryUnits.Where(a => a.SecondarySample > a.SecondaryUniverse)).Count() > 0)
            {
                throw new Exception(
                    "Primary Unit file contains a row with secondary units in sample greater than the number of secondary units in the frame");
            }
            if ((DS.MyPrimaryUnits.Where(a => a.PrimaryUnitSize <= 0)).Count() > 0)
            {
                throw new Exception(
                    "Primary Unit file contains a row with a primary unit size value less than or equal to zero.");
            }
            if ((DS.MyPrimaryUnits.Where(a => a.GroupSize <= 0)).Count() > 0)
            {
                throw new Exception(
                    "Primary Unit file contains a row with a group size value less than or equal to zero.");
            }
            if ((DS.MyPrimaryUnits.Where(a => a.UnitsInGroup <= 0)).Count() > 0)
            {
                throw new Exception(
                    "Primary Unit file contains a row with a units in group value less than or equal to zero.");
            }

            int counter = 0;
            foreach (RHCTwoStagePrimaryUnit pu in DS.MyPrimaryUnits)
            {
                // This assigns the same slices that Process assigns again later. For an Excel
                // primary-unit file, this is the first place a too-short data file fails, and the
                // error is an ArgumentException from GetRange rather than a message the user can
                // act on.
                pu.DataRows = DS.MyDataset.DataRows.GetRange(counter, pu.SecondarySample);
                counter = counter + pu.SecondarySample;
            }
        }

        private void ProcessPrimaryUnitTextFile()
        {
            using (TextFieldParser parser = new TextFieldParser(this.PrimaryUnitFileInputPath))
            {

            parser.TextFieldType = FieldType.Delimited;
            if (PrimaryUnitFileSelectedFileType == SupportedFileType.CSV)
            {
                parser.Delimiters = new string[] {","};
            }
            else
            {
                parser.Delimiters = new string[] {" ", "\t"};
            }

            string[] fields;
            int row = 1;
            int PUCounter = 0;

            DS.MyPrimaryUnits = new List<RHCTwoStagePrimaryUnit>();
            // Reading stops once NumberOfPrimaryUnitsInSample units have been read, so any rows
            // after that are ignored. A header row is skipped but is not counted as a unit.
            while (!parser.EndOfData && PUCounter < _NumberOfPrimaryUnitsInSample)
            {
                try
                {
                    parser.TrimWhiteSpace = true;
                    fields = parser.ReadFields();
                    fields = fields.Where(a => a != "").ToArray();

                    try
                    {
                        if (row > 1 || !_PrimaryUnitFileHasHeaders)
                        {
                            int numberOfFields = fields.Count();
                            // Five numeric fields plus at least one ID field means a row needs at
                            // least six fields. A shorter row is thrown as
                            // IndexOutOfRangeException, and the outer catch turns it into the
                            // generic column-selection message.
                            if (numberOfFields < 6)
                            {
                                throw new IndexOutOfRangeException();
                            }

                            RatStats.Module.Infastructure.VariableAppraisal.RHCTwoStageSupport.RHCTwoStagePrimaryUnit pu =
                                new RatStats.Module.Infastructure.VariableAppraisal.RHCTwoStageSupport.RHCTwoStagePrimaryUnit();

                            // The last five fields are always the numeric columns, and every field
                            // before them is joined back with single spaces to form the unit ID.
                            // This lets an ID contain spaces when the delimiter is a space or tab.
                            // For example, "North Side 100 10 5 2 3" gives the ID "North Side".
                            // The configured column-number properties are not used here.
                            pu.UnitID = String.Join(" ", fields.Take(numberOfFields - 5));
                            pu.SecondaryUniverse = Int64.Parse(fields[numberOfFields - 5], NumberStyles.Any);
                            pu.SecondarySample = Int32.Parse(fields[numberOfFields - 4], NumberStyles.Any);
                            pu.PrimaryUnitSize = Int64.Parse(fields[numberOfFields - 3], NumberStyles.Any);
                            pu.GroupSize = Int64.Parse(fields[numberOfFields - 2], NumberStyles.Any);
                            pu.UnitsInGroup = Int64.Parse(fields[numberOfFields - 1], NumberStyles.Any);

                            DS.MyPrimaryUnits.Add(pu);

                            PUCounter++;
                        }
                    }
                    catch (FormatException)
                    {
                        throw new Exception("Invalid Number in Row " + row);
                    }
                }
                catch (Exception)
                {
                    throw new Exception(
                        "Error reading data from primary unit file. Verify your column selections are correct.");
                }

                row++;
            }

            if (PUCounter < _NumberOfPrimaryUnitsInSample)
            {
                throw new Exception(
                    "The number of primary units in your input file is less than that specified in the Number of Primary Units in the Sample entry.");
            }
            }

            if ((DS.MyPrimaryUnits.Where(a => a.SecondaryUniverse <= 0)).Count() > 0)
            {
                throw new Exception(
                    "Primary Unit file contains a row with a secondary units in frame value less than or equal to zero.");
            }
            if ((DS.MyPrimaryUnits.Where(a => a.SecondarySample <= 0)).Count() > 0)
            {
                throw new Exception(
                    "Primary Unit file contains a row with a secondary units in sample value less than or equal to zero.");
            }
            if ((DS.MyPrimaryUnits.Where(a => a.SecondarySample > a.SecondaryUniverse)).Count() > 0)
            {
                throw new Exception(
                    "Primary Unit file contains a row with secondary units in sample greater than the number of secondary units in the frame");
            }
            if ((DS.MyPrimaryUnits.Where(a => a.PrimaryUnitSize <= 0)).Count() > 0)
            {
                throw new Exception(
                    "Primary Unit file contains a row with a primary unit size value less than or equal to zero.");
            }
            if ((DS.MyPrimaryUnits.Where(a => a.GroupSize <= 0)).Count() > 0)
            {
                throw new Exception(
                    "Primary Unit file contains a row with a group size value less than or equal to zero.");
            }
            if ((DS.MyPrimaryUnits.Where(a => a.UnitsInGroup <= 0)).Count() > 0)
            {
                throw new Exception(
                    "Primary Unit file contains a row with a units in group value less than or equal to zero.");
            }

            // For text primary-unit files, this compares the total of the secondary sample sizes
            // with the data row count. Running it before Process slices the rows turns a short
            // data file into a readable error. Extra data rows beyond the total are allowed and
            // are never assigned to any unit.
            int sum = DS.MyPrimaryUnits.Select(pu => pu.SecondarySample).Sum();
            if (DS.MyDataset.DataRows.Count < sum)
            {
                throw new Exception(String.Format("Primary Unit file's total secondary sample unit count ({0}) exceeds the number of records ({1}) in the data file.", sum, DS.MyDataset.DataRows.Count));
            }
        }

        #endregion
    }
}
