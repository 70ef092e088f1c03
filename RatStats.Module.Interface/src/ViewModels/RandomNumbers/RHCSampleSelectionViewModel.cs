/*
 * Backs a WPF page that reads primary units from a text, CSV or Excel file, splits them into a
 * user-chosen number of random groups and picks one unit per group with probability proportional
 * to its size. The user fills the bound input properties, picks a data file through
 * SelectDataFileCommand and turns on output files through toggles that open save dialogs.
 * ReadyToProceed checks these values and fills Errors; Process relies on those checks, for example
 * by casting NumberOfUnits without a null test. Process loads the rows into a fresh
 * RHCSampleSelection, shuffles them with a seeded three-part generator, forms the groups, draws
 * within each group using a second seed and stores the results in the shared ReportData. It then
 * writes the chosen outputs and navigates to the report view; coming back from that view keeps the
 * entered values, while any other arrival resets them.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.Reports.RandomNumber;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Input;

namespace RatStats.Module.Interface.ViewModels.RandomNumbers
{
    public class RHCSampleSelectionViewModel : BindableBase, INavigationAware
    {
        private readonly IRegionManager MyRegionManager;

        /// <summary>
        /// Holds the rows and groups of the current run; each file reader replaces it with a new
        /// instance, so rows never carry over between runs.
        /// </summary>
        private RHCSampleSelection MySampleSelection;

        public RHCSampleSelectionViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;
            // Only the data-file browse action is a command; the output toggles act through their
            // property setters instead.
            SelectDataFileCommand = new DelegateCommand<object>(OnSelectDataFileCommand);
        }

        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Returning from the report view keeps every entered value so the user can rerun with
            // small changes; any other arrival, including one with no parameters, clears the form.
            if (navigationContext.Parameters != null &&
                navigationContext.Parameters["SourceViewName"] != null &&
                navigationContext.Parameters["SourceViewName"].ToString() == "RandomNumbers.RHCSampleSelectionReportView")
                return;
            ResetFields();
        }

        /**********************************************
        * Input Properties
        *********************************************/

        private RHCSampleSelection.ReportData RD = new RHCSampleSelection.ReportData();
        
        /// <summary>
        /// Number of groups to form, and so the number of units drawn; ReadyToProceed requires at
        /// least 1 and Process divides the row count by it.
        /// </summary>
        private int? _NumberOfUnits;
        public int? NumberOfUnits
        {
            get { return _NumberOfUnits; }
            set { SetProperty(ref _NumberOfUnits, value); }
        }

        /// <summary>
        /// ReadyToProceed replaces the backing field directly, so it raises the Errors and
        /// ErrorsWithText notifications itself.
        /// </summary>
        private List<ReadyToProceedError> _Errors = new List<ReadyToProceedError>();
        public List<ReadyToProceedError> Errors
        {
            get { return _Errors; }
            set { SetProperty(ref _Errors, value); }
        }
        public List<ReadyToProceedError> ErrorsWithText
        {
            get
            {
                // Computed on every read, so it is only refreshed by the manual ErrorsWithText
                // notifications; entries with empty ErrorContent are left out.
                return _Errors.Where(e => e.ErrorContent.Length > 0).ToList();
            }
        }

        public IEnumerable<RHCSampleUnitType> RHCSampleUnitTypeValues
        {
            get
            {
                return Enum.GetValues(typeof(RHCSampleUnitType)).Cast<RHCSampleUnitType>();
            }
        }
        /// <summary>
        /// Only OneStage changes output: it relabels the Excel header row in ExportToExcel. The
        /// value is also copied into the report data.
        /// </summary>
        private RHCSampleUnitType _SampleUnitType;
        public RHCSampleUnitType SampleUnitType
        {
            get { return _SampleUnitType; }
            set { SetProperty(ref _SampleUnitType, value); }
        }

        /// <summary>
        /// Used only when the seed option names Seed One; Process truncates it toward zero with an
        /// int cast, so 12.9 acts as 12.
        /// </summary>
        private double? _UserProvidedSeedOne;
        public double? UserProvidedSeedOne
        {
            get { return _UserProvidedSeedOne; }
            set { SetProperty(ref _UserProvidedSeedOne, value); }
        }

        private double? _UserProvidedSeedTwo;
        public double? UserProvidedSeedTwo
        {
            get { return _UserProvidedSeedTwo; }
            set { SetProperty(ref _UserProvidedSeedTwo, value); }
        }

        public IEnumerable<RHCUserSeedSelectionType> RHCUserSeedSelectionTypeValues
        {
            get
            {
                return Enum.GetValues(typeof(RHCUserSeedSelectionType)).Cast<RHCUserSeedSelectionType>();
            }
        }
        /// <summary>
        /// Decides which seeds come from the user; any seed the option does not name is taken from
        /// the system clock in Process.
        /// </summary>
        private RHCUserSeedSelectionType _UserSelectedSeedOptionIndex;
        public RHCUserSeedSelectionType UserSelectedSeedOptionIndex
        {
            get { return _UserSelectedSeedOptionIndex; }
            set { SetProperty(ref _UserSelectedSeedOptionIndex, value); }
        }

        /// <summary>
        /// When true, the first worksheet row or the first text record is skipped as a header.
        /// </summary>
        private bool _DataFileHasHeaders;
        public bool DataFileHasHeaders
        {
            get { return _DataFileHasHeaders; }
            set { SetProperty(ref _DataFileHasHeaders, value); }
        }

        private string _DataFileInputPath = "";
        public string DataFileInputPath
        {
            get { return _DataFileInputPath; }
            set { SetProperty(ref _DataFileInputPath, value); }
        }

        /// <summary>
        /// Chooses the reader in Process: TXT, DAT and CSV go to ProcessDataTextFile, XLS covers
        /// both Excel extensions, and UnsupportedFileType runs no reader.
        /// </summary>
        private SupportedFileType _DataFileSelectedFileType;
        public SupportedFileType DataFileSelectedFileType
        {
            get { return _DataFileSelectedFileType; }
            set
            {
                SetProperty(ref _DataFileSelectedFileType, value);
            }
        }

        /// <summary>
        /// One-based filter index of the open dialog, kept so the next dialog opens on the filter
        /// used last; ResetFields puts it back to the text filter.
        /// </summary>
        private int PrevDataFilterIndex = 1;

        /// <summary>
        /// Reads columns 1 to 3 of the first worksheet's used range as unit ID, second stage
        /// universe and unit size, adding one row per worksheet row to a new RHCSampleSelection.
        /// </summary>
        public void ProcessDataExcelFile()
        {
            MySampleSelection = new RHCSampleSelection();
            // Uses the shared Excel instance from ExcelAppInterface and opens the file read-only
            // so the input is never changed.
            Workbook workbook = ExcelAppInterface.excelApp.Workbooks.Open(_DataFileInputPath, ReadOnly: true);
            Worksheet worksheet = workbook.Worksheets[1];
            Range rng = worksheet.UsedRange;

            try
            {
                int rowCount = 0;

                rowCount = rng.Rows.Count;
                int colCount = rng.Columns.Count;

                // One call copies the whole range into a one-based array, avoiding a call into
                // Excel for each cell; the indexes below start at 1.
                object[,] valueArray = (object[,])rng.get_Value(XlRangeValueDataType.xlRangeValueDefault);

                // Starting at row 2 skips the header row when DataFileHasHeaders is set.
                for (int row = _DataFileHasHeaders ? 2 : 1; row <= rowCount; row++)
                {

                    try
                    {
                            RHCPrimaryDataRow NewRow = new RHCPrimaryDataRow();
                            NewRow.PrimaryUnitIdentification = valueArray[row, 1].ToString();
                            // NumberStyles.Any accepts currency symbols, thousands separators and
                            // parentheses under the current culture, so cell text such as $1,200
                            // parses as 1200.
                            NewRow.SecondStageUniverse = double.Parse(valueArray[row, 2].ToString(), NumberStyles.Any);
                            NewRow.PrimaryUnitSize = double.Parse(valueArray[row, 3].ToString(), NumberStyles.Any);
                            MySampleSelection.PrimaryDataRows.Add(NewRow);
                    }
                    catch (FormatException)
                    {
                        // The row number counts any header row, so it is the row's position within
                        // the used range.
                        throw new Exception("Invalid Number in Row " + row + " of the data file. Correct the issue and try processing the data file again.");
                    }
                }
            }
            finally
            {
                // The workbook is closed and each COM wrapper released even when a row fails, so
                // the shared Excel instance is not left holding the input file.
                workbook.Close();
                if (rng != null) if (Marshal.IsComObject(rng)) Marshal.ReleaseComObject(rng);
                if (worksheet != null) if (Marshal.IsComObject(worksheet)) Marshal.ReleaseComObject(worksheet);
                if (workbook != null) if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);
            }
        }

        /// <summary>
        /// Reads a delimited file where the last field is the unit size, the one before it the
        /// second stage universe and all earlier fields the unit ID, adding one row per record to a
        /// new RHCSampleSelection.
        /// </summary>
        public void ProcessDataTextFile()
        {
            MySampleSelection = new RHCSampleSelection();
            TextFieldParser MyReader = new TextFieldParser(_DataFileInputPath);
            MyReader.TextFieldType = FieldType.Delimited;
            if (DataFileSelectedFileType == SupportedFileType.CSV)
            {
                // CSV splits on commas only; TXT and DAT split on spaces and tabs.
                MyReader.Delimiters = new string[] { "," };
            }
            else
            {
                MyReader.Delimiters = new string[] { " ", "\t" };
            }

            string[] currentRow = null;
            // One-based record number, header included, used both to spot the header and to name
            // the failing row in messages.
            int Count = 1;
            while (!MyReader.EndOfData)
            {
                try
                {
                    MyReader.TrimWhiteSpace = true;
                    currentRow = MyReader.ReadFields();
                    // Dropping empty fields lets a run of spaces or tabs act as one separator, so
                    // column-aligned text files parse.
                    currentRow = currentRow.Where(a => a != "").ToArray();
                    //Skip the header line
                    if (Count > 1 || !_DataFileHasHeaders)
                    {
                        int Size = currentRow.Count();
                        // Fewer than three fields means the record lacks an ID, universe or size;
                        // the exception is turned into a Missing Data message below.
                        if (Size < 3) throw new IndexOutOfRangeException();
                        
                        RHCPrimaryDataRow NewRow = new RHCPrimaryDataRow();
                        
                        // Reading from the end lets IDs contain separators: the space-delimited
                        // record Unit A 5 100 gives size 100, universe 5 and ID Unit A.
                        string PrimaryUnitSizeString = currentRow[Size - 1];
                        // $- is the dash accounting formats show for zero, so it is read as $0
                        // before parsing.
                        if (PrimaryUnitSizeString == "$-") PrimaryUnitSizeString = "$0";
                        NewRow.PrimaryUnitSize = double.Parse(PrimaryUnitSizeString, NumberStyles.Any);

                        string SecondStageUniverseString = currentRow[Size - 2];
                        if (SecondStageUniverseString == "$-") SecondStageUniverseString = "$0";
                        NewRow.SecondStageUniverse = double.Parse(SecondStageUniverseString , NumberStyles.Any);

                        // ID fields are rejoined with single spaces, so a run of several
                        // separators inside an ID becomes one space.
                        NewRow.PrimaryUnitIdentification = string.Join(" ", currentRow.Take(Size - 2));

                        MySampleSelection.PrimaryDataRows.Add(NewRow);
                    }
                    Count++;
                }
                catch (FormatException)
                {
                    throw new Exception("Invalid Number in Row " + Count + " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (IndexOutOfRangeException)
                {
                    throw new Exception("Missing Data in Row " + Count + " of the data file. Correct the issue and try processing the data file again.");
                }
                catch (Exception ex)
                {
                    // Any other failure is rethrown with its message only, dropping the original
                    // exception type and stack.
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets the input file type from the file extension, ignoring letter case.
        /// Cancelling the dialog clears the path and marks the type as unsupported.
        /// </summary>
        private void OnSelectDataFileCommand(object arg)
        {
            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.DefaultExt = "txt";
            ofd.AddExtension = true;
            ofd.FilterIndex = PrevDataFilterIndex;
            ofd.Filter = "Text File (.txt)|*.txt|Dat File (*.dat)|*.dat|Comma Delimited (.csv)|*.csv|Excel (.xlsx) |*.xlsx|Excel 97-2003 (.xls) |*.xls";

            if (ofd.ShowDialog() == true)
            {
                PrevDataFilterIndex = ofd.FilterIndex;
                DataFileInputPath = ofd.FileName;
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
                    // Both Excel extensions map to XLS because ProcessDataExcelFile reads either
                    // through Excel.
                    case ".xlsx":
                    case ".xls":
                        DataFileSelectedFileType = SupportedFileType.XLS;
                        break;
                    default:
                        DataFileSelectedFileType = SupportedFileType.UnsupportedFileType;
                        break;
                }
            }
            else
            {
                DataFileInputPath = "";
                DataFileSelectedFileType = SupportedFileType.UnsupportedFileType;
            }
        }

        /// <summary>
        /// Bound to the browse control; the command argument is ignored.
        /// </summary>
        public ICommand SelectDataFileCommand { get; private set; }

        /**********************************************
        * Output Options Properties
        *********************************************/

        private string _CompleteOutputTextFileOutputPath = "";
        public string CompleteOutputTextFileOutputPath
        {
            get { return _CompleteOutputTextFileOutputPath; }
            set
            {
                SetProperty(ref _CompleteOutputTextFileOutputPath, value);
            }
        }
        private bool _CompleteOutputTextFileOutput;
        /// <summary>
        /// Turning the option on opens a save dialog, and turning it off clears the path. The
        /// setter acts on the current state rather than the value passed, so any assignment while
        /// off opens the dialog.
        /// </summary>
        public bool CompleteOutputTextFileOutput
        {
            get { return _CompleteOutputTextFileOutput; }
            set
            {
                if (_CompleteOutputTextFileOutput == false)
                {
                    Microsoft.Win32.SaveFileDialog ofd = new Microsoft.Win32.SaveFileDialog();
                    ofd.DefaultExt = ".txt";
                    ofd.AddExtension = true;
                    ofd.Filter = "Text File (*.txt)|*.txt";
                    if (ofd.ShowDialog() == true)
                    {
                        CompleteOutputTextFileOutputPath = ofd.FileName;
                    }
                    else
                    {
                        CompleteOutputTextFileOutputPath = "";
                        // Returning before SetProperty keeps the flag off after a cancelled
                        // dialog, so an enabled output always has a chosen path.
                        return;
                    }
                }
                else
                {
                    CompleteOutputTextFileOutputPath = "";
                }

                SetProperty(ref _CompleteOutputTextFileOutput, value);
            }
        }

        private string _SummaryOutputTextFileOutputPath = "";
        public string SummaryOutputTextFileOutputPath
        {
            get { return _SummaryOutputTextFileOutputPath; }
            set
            {
                SetProperty(ref _SummaryOutputTextFileOutputPath, value);
            }
        }

        private bool _SummaryOutputTextFileOutput;
        /// <summary>
        /// Same dialog-driven toggle as CompleteOutputTextFileOutput, for the summary text file.
        /// </summary>
        public bool SummaryOutputTextFileOutput
        {
            get { return _SummaryOutputTextFileOutput; }
            set
            {
                if (_SummaryOutputTextFileOutput == false)
                {
                    Microsoft.Win32.SaveFileDialog ofd = new Microsoft.Win32.SaveFileDialog();
                    ofd.DefaultExt = ".txt";
                    ofd.AddExtension = true;
                    ofd.Filter = "Text File (*.txt)|*.txt";
                    if (ofd.ShowDialog() == true)
                    {
                        SummaryOutputTextFileOutputPath = ofd.FileName;
                    }
                    else
                    {
                        SummaryOutputTextFileOutputPath = "";
                        return;
                    }
                }
                else
                {
                    SummaryOutputTextFileOutputPath = "";
                }

                SetProperty(ref _SummaryOutputTextFileOutput, value);
            }
        }

        private string _SummaryExcelFileOutputPath = "";
        public string SummaryExcelFileOutputPath
        {
            get { return _SummaryExcelFileOutputPath; }
            set
            {
                SetProperty(ref _SummaryExcelFileOutputPath, value);
            }
        }
        private bool _SummaryExcelFileOutput;
        /// <summary>
        /// Same toggle pattern for the Excel summary; the extension picked here decides the save
        /// format in ExportToExcel.
        /// </summary>
        public bool SummaryExcelFileOutput
        {
            get { return _SummaryExcelFileOutput; }
            set
            {
                if (_SummaryExcelFileOutput == false)
                {
                    Microsoft.Win32.SaveFileDialog ofd = new Microsoft.Win32.SaveFileDialog();
                    ofd.DefaultExt = ".xlsx";
                    ofd.AddExtension = true;
                    ofd.Filter = "Excel (.xlsx) |*.xlsx| Excel 97-2003 (.xls) |*.xls";
                    if (ofd.ShowDialog() == true)
                    {
                        SummaryExcelFileOutputPath = ofd.FileName;
                    }
                    else
                    {
                        SummaryExcelFileOutputPath = "";
                        return;
                    }
                }
                else
                {
                    SummaryExcelFileOutputPath = "";
                }

                SetProperty(ref _SummaryExcelFileOutput, value);
            }
        }

        /**********************************************
        * Proceed Functionality
        *********************************************/
        public void Process()
        {

            // Rows are loaded first; everything after this depends on
            // MySampleSelection.PrimaryDataRows being filled.
            if (DataFileSelectedFileType == SupportedFileType.TXT || DataFileSelectedFileType == SupportedFileType.DAT || DataFileSelectedFileType == SupportedFileType.CSV)
                ProcessDataTextFile();
            else if (DataFileSelectedFileType == SupportedFileType.XLS)
                ProcessDataExcelFile();

            int low = 1;
            // For N rows high = 2N − 1 + 1 = 2N, so each shuffle draw lands in 1..2N; 10 rows give
            // draws from 1 to 20.
            int high = (2 * (MySampleSelection.PrimaryDataRows.Count)) - low + 1;
            // Shuffle tables: NumberOfChunksFound counts entries per bucket (1 to 40),
            // SortedChunks keeps bucket b in column 2b−1 (draw values, ascending) and column 2b
            // (acceptance numbers), and SortedU receives the final order from index 1.
            int[] SortedU = new int[100000];
            int[] NumberOfChunksFound = new int[80];
            int[,] SortedChunks = new int[3000, 1000];
            int NextChunk = 0;
            int SerialChunk = 0;
            int Counter = 0;
            double Seed;
            double SeedTwo;
            // Options naming Seed One use the user value truncated to a whole number; otherwise
            // the low 16 bits of the clock ticks give a seed from 0 to 65535.
            if (UserSelectedSeedOptionIndex == RHCUserSeedSelectionType.UserDefinedSeedOne || UserSelectedSeedOptionIndex == RHCUserSeedSelectionType.UserDefinedSeedOneAndSeedTwo)
            {
                Seed = (int)UserProvidedSeedOne;
            }
            else
            {
                Seed = DateTime.Now.Ticks & 0xFFFF;
            }
            // Keeps at most two decimals; the seed is whole here, so 1234 becomes 123400 and then
            // 1234 again.
            Seed = ((int)(100 * Seed)) / 100d;
            // Rnd(-1) followed by Randomize(Seed) makes the VB generator's sequence depend only on
            // Seed, so the same seed, data file and group count reproduce the same sample.
            VBMath.Rnd(-1f);
            VBMath.Randomize(Seed);
            int S1 = 0;
            int S2 = 0;
            int S3 = 0;
            // Start values must be above 0 and below their moduli; Rnd is in [0,1), so the cast
            // gives 1 to 30269 and the loop rejects 30269, leaving 1 to 30268. The next two loops
            // do the same for 30307 and 30323.
            do
            {
                S1 = (int)(VBMath.Rnd() * 30269 + 1);
            } while (S1 <= 0 || S1 >= 30269);
            do
            {
                S2 = (int)(VBMath.Rnd() * 30307 + 1);
            } while (S2 <= 0 ||  S2 >= 30307);
            do
            {
                S3 = (int)(VBMath.Rnd() * 30323 + 1);
            } while (S3 <= 0 ||  S3 >= 30323);
            int N1 = S1;
            int N2 = S2;
            int N3 = S3;

            for (int FirstIndex = 1; FirstIndex <= MySampleSelection.PrimaryDataRows.Count; FirstIndex++)
            {

                int TempQ;
                int TempW;

                // Computes N1 = 171·N1 mod 30269 without overflow by splitting on q = 177 and r =
                // 2, since 30269 = 171·177 + 2 (Schrage's method); a result that is not positive
                // is brought back into range by adding the modulus.
                TempQ = N1 / 177;
                TempW = N1 - 177 * TempQ;
                N1 = 171 * TempW - 2 * TempQ;

                if (N1 <= 0)
                    N1 += 30269;

                // Same step for the second stream: 30307 = 172·176 + 35.
                TempQ = N2 / 176;
                TempW = N2 - 176 * TempQ;
                N2 = 172 * TempW - 35 * TempQ;

                if (N2 <= 0)
                    N2 += 30307;

                // Same step for the third stream: 30323 = 170·178 + 63.
                TempQ = N3 / 178;
                TempW = N3 - 178 * TempQ;
                N3 = 170 * TempW - 63 * TempQ;

                if (N3 <= 0)
                    N3 += 30323;

                double UnitSum = ((double)N1) / 30269 + ((double)N2) / 30307 + ((double)N3) / 30323;
                // The fractional part of the three scaled states is a uniform value in [0,1), as
                // in the Wichmann–Hill generator; with 5 rows high is 10, and a sum of 1.734 gives
                // (int)(0.734·10) + 1 = 8.
                int CurrentUnit = (int)((UnitSum - (int)UnitSum) * high) + low;

                int TemporaryValue = CurrentUnit - low + 1;
                int Counter2;

                // Puts the draw in the first of 40 equal slices of 1..high that holds it; with
                // high = 6, draw 2 goes to bucket 14 because 6·13/40 = 1.95 < 2 ≤ 6·14/40 = 2.1.
                for (Counter2 = 1; Counter2 <= 40; Counter2++)
                    if (TemporaryValue <= high * (((double)Counter2) / 40))
                        break;

                // Column holding this bucket's sorted draw values; the next column holds their
                // acceptance numbers.
                int IncrementThreshold = Counter2 * 2 - 1;
                int Position = 1;
                bool Found = false;
                bool Duplicate = false;
                // Linear search for the first stored value above the draw; if none is larger,
                // Position ends at count + 1 and the draw is appended.
                for (Position = 1; Position <= NumberOfChunksFound[Counter2]; Position++)
                {
                    if (CurrentUnit < SortedChunks[Position, IncrementThreshold])
                    {
                        Found = true;
                        break;
                    }
                    else if (CurrentUnit == SortedChunks[Position, IncrementThreshold])
                    {
                        Duplicate = true;
                        break;
                    }
                }

                // A draw already in the bucket is discarded and FirstIndex is stepped back, so the
                // loop runs until N distinct draws are stored.
                if (Duplicate)
                {
                    FirstIndex--;
                    continue;
                }

                if (Found == true)
                {
                    int t;
                    // Shifts both columns down one row, from the end, to open a slot at Position
                    // and keep the bucket sorted.
                    for (t = NumberOfChunksFound[Counter2] + 1; t >= Position + 1; t--)
                    {
                        SortedChunks[t, IncrementThreshold] = SortedChunks[t - 1, IncrementThreshold];
                        SortedChunks[t, IncrementThreshold + 1] = SortedChunks[t - 1, IncrementThreshold + 1];
                    }
                }
                SortedChunks[Position, IncrementThreshold] = CurrentUnit;
                NextChunk = NextChunk + CurrentUnit;
                Counter++;
                // Accepted draws are numbered 1 to N in order of acceptance; this number, not the
                // draw value, is what reaches SortedU.
                SortedChunks[Position, IncrementThreshold + 1] = Counter;
                NumberOfChunksFound[Counter2] = NumberOfChunksFound[Counter2] + 1;
            }
            int j, k;

            // Reading buckets 1 to 40 top-down visits the draws in ascending value while column 2j
            // supplies their acceptance numbers, so SortedU[1..N] is a random permutation of row
            // numbers 1 to N. Accepted draws 5, 2, 6 (numbers 1, 2, 3) give SortedU = 2, 1, 3.
            for (j = 1; j <= 40; j++)
            {
                for (k = 1; k <= NumberOfChunksFound[j]; k++)
                {
                    int Size = j * 2;
                    SerialChunk++;
                    SortedU[SerialChunk] = SortedChunks[k, Size];
                }
            }

            // T holds each group's unit count, NumberOfUnitTimesValue each group's total
            // PrimaryUnitSize and UV the row number and size of each shuffled unit, all indexed
            // from 1.
            int[] T = new int[3000];
            double[] NumberOfUnitTimesValue = new double[3000];
            double[,] UV = new double[100000, 2];

            int TotalNumberOfUnits = (int)NumberOfUnits;
            // Splits N rows into n groups whose sizes differ by at most one: the first n·(q+1) − N
            // groups get q = N div n units, the rest q + 1. With N = 10 and n = 3, groups 1 and 2
            // get 3 units and group 3 gets 4; with N = 9 all get 3.
            int NumberOfUnitsInEachGroup = TotalNumberOfUnits != 0 ? (MySampleSelection.PrimaryDataRows.Count) / TotalNumberOfUnits : 0;
            int NoOfUnitsWithAdditionalUnits = TotalNumberOfUnits != 0 ? TotalNumberOfUnits  * (NumberOfUnitsInEachGroup + 1) - MySampleSelection.PrimaryDataRows.Count : 0;
            int I = 0;
            int L = 0;
            VBMath.Rnd(-1f);
            int TempS;
            // Groups take consecutive SortedU entries, so membership follows the shuffled order;
            // SortedU holds one-based row numbers, hence L − 1.
            for (TempS = 1; TempS <= NoOfUnitsWithAdditionalUnits; TempS++)
            {
                T[TempS] = NumberOfUnitsInEachGroup;
                for (k = 1; k <= NumberOfUnitsInEachGroup; k++)
                {
                    I = I + 1;
                    L = SortedU[I];
                    UV[I, 0] = L;
                    UV[I, 1] = MySampleSelection.PrimaryDataRows[L - 1].PrimaryUnitSize;
                    NumberOfUnitTimesValue[TempS] = NumberOfUnitTimesValue[TempS] + UV[I, 1];
                }
            }
            // Runs only when some groups take q + 1 units, that is when N is not a multiple of n.
            if (TotalNumberOfUnits > NoOfUnitsWithAdditionalUnits)
            {
                for (j = NoOfUnitsWithAdditionalUnits + 1; j <= TotalNumberOfUnits; j++)
                {
                    T[j] = NumberOfUnitsInEachGroup + 1;
                    for (k = 1; k <= NumberOfUnitsInEachGroup + 1; k++)
                    {
                        I = I + 1;
                        L = SortedU[I];
                        UV[I, 0] = L;
                        UV[I, 1] = MySampleSelection.PrimaryDataRows[L - 1].PrimaryUnitSize;
                        NumberOfUnitTimesValue[j] = NumberOfUnitTimesValue[j] + UV[I, 1];
                    }
                }
            }
            // Seed two follows the same rules as seed one; the one-second Sleep makes its clock
            // reading come at least a second after the first seed's.
            if (UserSelectedSeedOptionIndex == RHCUserSeedSelectionType.UserDefinedSeedTwo || UserSelectedSeedOptionIndex == RHCUserSeedSelectionType.UserDefinedSeedOneAndSeedTwo)
            {
                SeedTwo = (int)UserProvidedSeedTwo;
            }
            else
            {
                Thread.Sleep(1000);
                SeedTwo = DateTime.Now.Ticks & 0xFFFF;
            }
            // Same reset-then-Randomize step as for the first seed, so the group draws depend only
            // on SeedTwo.
            VBMath.Rnd(-1f);
            SeedTwo = ((int)(100 * SeedTwo)) / 100d;
            VBMath.Randomize(SeedTwo);

            // L1 and L2 mark the first and last SortedU positions of the current group; L1
            // advances by the group's size after each group.
            int L1 = 1;
            for (int j2 = 1; j2 <= TotalNumberOfUnits; j2++)
            {
                RHCPrimaryGroup MyRHCPrimaryGroup = new RHCPrimaryGroup();
                MyRHCPrimaryGroup.GroupNumber = j2;

                int L2 = L1 + T[j2] - 1;
                // A uniform point in [0, group total) picks a unit with probability proportional
                // to its size; with sizes 10, 30 and 60 and a point of 35, running totals are 10
                // then 40, so the second unit is chosen.
                double RandomNumber = VBMath.Rnd() * NumberOfUnitTimesValue[j2];
                double RunningTotal = 0;

                bool PrimaryUnitSelectedInGroup = false;
                for (k = L1; k <= L2; k++)
                {
                    int RowNumber = SortedU[k];
                    RHCPrimaryGroupDataRow NewRHCPrimaryGroupDataRow = new RHCPrimaryGroupDataRow(MySampleSelection.PrimaryDataRows[RowNumber - 1]);
                    
                    RunningTotal = RunningTotal + NewRHCPrimaryGroupDataRow.PrimaryUnitSize;
                    // Only the first unit whose running total reaches the point is marked, so a
                    // group never has two selections; if every size in a group is 0 the point is 0
                    // and the first unit is chosen.
                    if (RandomNumber > RunningTotal || PrimaryUnitSelectedInGroup == true)
                    {
                        NewRHCPrimaryGroupDataRow.Selected = false;
                    }
                    else
                    {
                        NewRHCPrimaryGroupDataRow.Selected = true;
                        PrimaryUnitSelectedInGroup = true;
                    }
                    MyRHCPrimaryGroup.PrimaryGroupDataRows.Add(NewRHCPrimaryGroupDataRow);
                }
                L1 = L1 + T[j2];
                MySampleSelection.PrimaryGroups.Add(MyRHCPrimaryGroup);
            }
            /*  END OF THE SAMPLE SELECTION PART OF THE CODE   */

            //Set Report Data for output into .txt files and display in WPF Page
            RD.LogTime = DateTime.Now;
            // One unit is drawn per group, so the group count is reported as units sampled. RD is
            // the same instance across runs and each run overwrites the fields set here.
            RD.PrimaryUnitsSampled = MySampleSelection.PrimaryGroups.Count;
            RD.PrimaryUnitsInPopulation = MySampleSelection.PrimaryDataRows.Count;
            RD.DataFileInputPath = DataFileInputPath;
            RD.NumberOfUnits = NumberOfUnits;
            RD.SampleUnitType = SampleUnitType;

            RD.CompleteOutputTextFileOutputPath = CompleteOutputTextFileOutputPath;
            RD.CompleteOutputTextFileOutput = CompleteOutputTextFileOutput;
            RD.SummaryOutputTextFileOutput = SummaryOutputTextFileOutput;
            RD.SummaryOutputTextFileOutputPath = SummaryOutputTextFileOutputPath;
            RD.SummaryExcelFileOutput = SummaryExcelFileOutput;
            RD.SummaryExcelFileOutputPath = SummaryExcelFileOutputPath;

            RD.FirstSeed = Seed;
            RD.SecondSeed = SeedTwo;

            // Flattens the groups into one report entry per selected unit, carrying its group
            // number, the group's total size and its unit count for the summary outputs and
            // ExportToExcel.
            RD.SelectedPrimaryUnitsByGroup = MySampleSelection.PrimaryGroups.SelectMany(l => l.PrimaryGroupDataRows, (PrimaryGroup, GroupDataRow) => new { PrimaryGroup, GroupDataRow })
                              .Where(helper => helper.GroupDataRow.Selected == true)
                              .Select(helper => new RHCSampleSelection.ReportGroup
                              {
                                  GroupID = helper.PrimaryGroup.GroupNumber,
                                  PrimaryUnit = helper.GroupDataRow,
                                  GroupSize = helper.PrimaryGroup.PrimaryGroupDataRows.Sum(x => x.PrimaryUnitSize),
                                  UnitsInGroup = helper.PrimaryGroup.PrimaryGroupDataRows.Count
                              }
                ).ToList<RHCSampleSelection.ReportGroup>();

            RD.PrimaryGroups = MySampleSelection.PrimaryGroups;

            // Text reports are rendered from RD by the report template classes and written to the
            // paths chosen in the save dialogs, replacing any existing file.
            if (CompleteOutputTextFileOutput)
            {
                var CompleteOutputTextFile = new RHCSampleSelectionComplete_TXT(RD);
                string CompleteOutputTextFileText = CompleteOutputTextFile.TransformText();
                System.IO.File.WriteAllText(CompleteOutputTextFileOutputPath, CompleteOutputTextFileText);
            }

            if (SummaryOutputTextFileOutput)
            {
                var SummaryOutputTextFile = new RHCSampleSelectionSummary_TXT(RD);
                string SummaryOutputTextFileText = SummaryOutputTextFile.TransformText();
                System.IO.File.WriteAllText(SummaryOutputTextFileOutputPath, SummaryOutputTextFileText);
            }

            if (SummaryExcelFileOutput)
            {
                try
                {
                    ExportToExcel(RD);
                }
                catch(Exception ex)
                {
                    // Excel failures are wrapped with a general message and the cause kept as the
                    // inner exception; text files written above stay written.
                    throw new Exception("Export to Excel Error", innerException: ex);
                }
               
            }

            // The report view receives RD under the key ReportData; navigating back from it skips
            // ResetFields in OnNavigatedTo.
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("ReportData", RD);
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "RandomNumbers.RHCSampleSelectionReportView", parameters);
        }

        /// <summary>
        /// Rebuilds the error list from scratch and returns false if any check fails; each failing
        /// check adds its own entry, so several messages can show at once.
        /// </summary>
        public bool ReadyToProceed()
        {
            _Errors = new List<ReadyToProceedError>();
            bool result = true;
            if (NumberOfUnits == null || NumberOfUnits < 1)
            {
                result = false;
                _Errors.Add(new ReadyToProceedError("NumberOfUnits", "The number of sample units must be positive"));
            }

            if (UserSelectedSeedOptionIndex == RHCUserSeedSelectionType.UserDefinedSeedOne)
            {
                if (UserProvidedSeedOne == null)
                {
                    result = false;
                    _Errors.Add(new ReadyToProceedError("UserProvidedSeed", "You must provide a value for Seed One."));
                }
            }
            if (UserSelectedSeedOptionIndex == RHCUserSeedSelectionType.UserDefinedSeedTwo)
            {
                if (UserProvidedSeedTwo == null)
                {
                    result = false;
                    _Errors.Add(new ReadyToProceedError("UserProvidedSeed", "You must provide a value for Seed Two."));
                }
            }
            if (UserSelectedSeedOptionIndex == RHCUserSeedSelectionType.UserDefinedSeedOneAndSeedTwo)
            {
                if (UserProvidedSeedOne == null || UserProvidedSeedTwo == null)
                {
                    result = false;
                    _Errors.Add(new ReadyToProceedError("UserProvidedSeed", "You must provide a value for Seed One and Seed Two."));
                }
            }

            // Keeps either text output from replacing the input file, and the two text outputs
            // from sharing a path, before Process writes them.
            if (CompleteOutputTextFileOutput && CompleteOutputTextFileOutputPath == DataFileInputPath)
            {
                result = false;
                _Errors.Add(new ReadyToProceedError("CompleteOutputPathTextBox", "The Complete output text file cannot overwrite the Data input file."));
            }
            if (SummaryOutputTextFileOutput && SummaryOutputTextFileOutputPath == DataFileInputPath)
            {
                result = false;
                _Errors.Add(new ReadyToProceedError("SummaryOutputPathTextBox", "The Summary output text file cannot overwrite the Data input file."));
            }
            if (CompleteOutputTextFileOutput && SummaryOutputTextFileOutput && CompleteOutputTextFileOutputPath == SummaryOutputTextFileOutputPath)
            {
                result = false;
                _Errors.Add(new ReadyToProceedError("SummaryOutputPathTextBox", "The Summary output text file cannot overwrite the Complete output text file."));
            }

            // An empty path and a cancelled dialog, which sets UnsupportedFileType, both count as
            // no data file.
            if (DataFileSelectedFileType == SupportedFileType.UnsupportedFileType || DataFileInputPath == "")
            {
                result = false;
                _Errors.Add(new ReadyToProceedError("DataFileInputPath", "You must select a data file"));
            }            
            // At least one summary output is required; the complete text output alone is not
            // enough.
            if (SummaryExcelFileOutput == false && SummaryOutputTextFileOutput == false)
            {
                result = false;
                _Errors.Add(new ReadyToProceedError("SummaryOutput", "You must select either a Text or Excel Summary Output File "));
            }
            // _Errors was written directly, so both notifications are raised here for the bound
            // error display.
            OnPropertyChanged("Errors");
            OnPropertyChanged("ErrorsWithText");
            return result;
        }

        /// <summary>
        /// Fills the bundled template workbook with one row per selected unit and saves it under
        /// SummaryExcelFileOutputPath; the template is opened read-only and saved only under the
        /// new name.
        /// </summary>
        public void ExportToExcel(RHCSampleSelection.ReportData RD)
        {
            Workbook workbook = ExcelAppInterface.excelApp.Workbooks.Open(AppDomain.CurrentDomain.BaseDirectory + "\\Templates\\RHCSampleSelection.xlsx", ReadOnly: true);

            try
            {
                Worksheet worksheet = workbook.Worksheets[1];

                // For one-stage samples the first three header cells get secondary-unit labels;
                // other types keep the template headers.
                if (SampleUnitType == RHCSampleUnitType.OneStage)
                {

                    Range TopLeft = worksheet.Cells[1, 1];
                    Range BottomRight = worksheet.Cells[1, 3];

                    Range Cell = worksheet.Range[TopLeft, BottomRight];
                    Cell.Value2 = new object[,] { { "SECONDARY UNIT ID" , "3rd STAGE FRAME" , "SECONDARY UNIT SIZE" } };
                }

                Range TopLeft1 = worksheet.Cells[2, 1];
                Range BottomRight1 = worksheet.Cells[1 + RD.SelectedPrimaryUnitsByGroup.Count, 5];

                Range Cell1 = worksheet.Range[TopLeft1, BottomRight1];
                // Filling an array and assigning it once to the range writes all rows in one Excel
                // call; data starts at row 2 below the header and spans five columns.
                object[,] Values = new object[RD.SelectedPrimaryUnitsByGroup.Count, 5];

                for (int i = 0; i < RD.SelectedPrimaryUnitsByGroup.Count; i++)
                {
                    Values[i, 0] = RD.SelectedPrimaryUnitsByGroup[i].PrimaryUnit.PrimaryUnitIdentification;
                    Values[i, 1] = RD.SelectedPrimaryUnitsByGroup[i].PrimaryUnit.SecondStageUniverse;
                    Values[i, 2] = RD.SelectedPrimaryUnitsByGroup[i].PrimaryUnit.PrimaryUnitSize;
                    Values[i, 3] = RD.SelectedPrimaryUnitsByGroup[i].GroupSize;
                    Values[i, 4] = RD.SelectedPrimaryUnitsByGroup[i].UnitsInGroup;
                }
                Cell1.Value2 = Values;

                // An exact .xls extension saves in the Excel 97–2003 format and anything else as
                // .xlsx; the comparison is case-sensitive.
                if (Path.GetExtension(RD.SummaryExcelFileOutputPath) == ".xls")
                {
                    workbook.Application.ActiveWorkbook.SaveAs(SummaryExcelFileOutputPath, XlFileFormat.xlWorkbookNormal);
                }
                else
                {
                    workbook.Application.ActiveWorkbook.SaveAs(SummaryExcelFileOutputPath, XlFileFormat.xlOpenXMLWorkbook);

                }
            }
            finally
            {
                // The workbook is closed even when saving fails, so the template is not left open
                // in the shared Excel instance.
                workbook.Close();
            }


        }

        public void LoadInputData()
        {
        }

        public double GetRandomNumberInRange(double minNumber, double maxNumber)
        {
            Random random = new Random();
            // Creates a new Random on each call and scales NextDouble into [min, max); min 2 and
            // max 5 give 2 + 3·NextDouble().
            return random.NextDouble() * (maxNumber - minNumber) + minNumber;
        }

        /// <summary>
        /// Resets the window to its original layout with no selections
        /// </summary>
        public void ResetFields()
        {
            

            NumberOfUnits = null;
            SampleUnitType = RHCSampleUnitType.Unset;
            DataFileHasHeaders = false;
            UserSelectedSeedOptionIndex = RHCUserSeedSelectionType.Unset;
            UserProvidedSeedOne = null;
            UserProvidedSeedTwo = null;
            DataFileInputPath = "";
            DataFileSelectedFileType = SupportedFileType.UnsupportedFileType;
            PrevDataFilterIndex = 1;

            // Each toggle is cleared only when on, because assigning to one while it is off opens
            // its save dialog.
            if (CompleteOutputTextFileOutput == true)
                CompleteOutputTextFileOutput = false;
            if (SummaryOutputTextFileOutput == true)
                SummaryOutputTextFileOutput = false;
            if (SummaryExcelFileOutput == true)
                SummaryExcelFileOutput = false;

            // Assigning through the property notifies Errors; ErrorsWithText is computed and needs
            // its own notification.
            Errors = new List<ReadyToProceedError>();
            OnPropertyChanged("ErrorsWithText");
        }

        public void GoHome()
        {
            // Clears the form first and then shows the home page in the main region.
            ResetFields();
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }

        public double FirstSeed { get; set; }
        public double SecondSeed { get; set; }
    }
}
