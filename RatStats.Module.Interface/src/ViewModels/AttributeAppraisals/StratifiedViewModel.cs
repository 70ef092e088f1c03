/*
 * View model for a stratified attribute appraisal screen. It keeps a list of stratum rows, each
 * with a universe size, a sample size and a number of items of interest, and lets the user load or
 * save those rows as whitespace-separated text. Validation fills an error list for the view.
 * Calculate combines the strata into an overall projection, standard error and confidence
 * intervals at 80, 90, 95 percent and a custom level, optionally writes a text report, and
 * navigates to the report view with the results. Arriving from that report view keeps the current
 * inputs; any other arrival resets them.
 */
using Microsoft.Win32;
using Microsoft.VisualBasic.FileIO;
using Prism.Mvvm;
using Prism.Regions;

using RatStats.Module.Interface.Views.AttributeAppraisals;
using RatStats.Module.Infastructure.Reports.AttributeAppraisals;
using static RatStats.Module.Infastructure.StratifiedAttributeAppraisal;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;


namespace RatStats.Module.Interface.ViewModels.AttributeAppraisals
{
    public class StratifiedViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Used by Calculate to open the report view and by GoHome to return to the home page.
        /// </summary>
        private readonly IRegionManager MyRegionManager;
        /// <summary>
        /// Count of formatting problems in the strata rows. SaveStrataData and ReadyToProceed both
        /// read it, and a successful load resets it to zero.
        /// </summary>
        public int MyStrataDataErrors = 0;

        private bool _TextFileOutput = false;
        private string _TextFileInputPath = "";
        private string _TextFileOutputPath = "";

        private List<StratumData> _MyStrataData = new List<StratumData>();
        private double _CustomConfidenceLevel = 80;
        private ConfidenceLevelType _SelectedConfidenceLevelType = ConfidenceLevelType.EightyPercent;
        private List<ReadyToProceedError> _Errors = new List<ReadyToProceedError>();
        private string _AuditReviewTitle = "";

        /// <summary>
        /// Starts at 2 to match the two rows the constructor creates.
        /// </summary>
        private int _NumberOfStrata = 2;

        /// <summary>
        /// Seeds two rows numbered 1 and 2. They are assigned through the property so that change
        /// notification is raised.
        /// </summary>
        public StratifiedViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;
            List<StratumData> myStrataData = new List<StratumData>();
            myStrataData.Add(new StratumData(1));
            myStrataData.Add(new StratumData(2));
            MyStrataData = myStrataData;
        }
        #region "INavigationAware methods"

        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// When the user comes back from the report view, the inputs stay so the run can be
        /// adjusted. Every other arrival, including the first, clears them.
        /// </summary>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            if ((navigationContext.Parameters != null) && (navigationContext.Parameters["SourceViewName"] != null) && (navigationContext.Parameters["SourceViewName"].ToString() == "AttributeAppraisals.StratifiedReportView"))
            {
                //user has clicked back from the report view, so keep the settings that were made before the report was run,
                return;
            }
            ResetFields();
        }

        #endregion "INavigationAware methods"


        /// <summary>
        /// Only a positive MyStrataDataErrors blocks the save. Range problems that ReadyToProceed
        /// records in Errors, such as a zero universe size, do not stop it.
        /// </summary>
        public void SaveStrataData()
        {
            ReadyToProceed();
            if (MyStrataDataErrors > 0)
            {
                throw new Exception("Correct the formatting issues in the strata data before you save.");
            }

            SaveFileDialog myFileDialog = new SaveFileDialog();
            myFileDialog.DefaultExt = ".txt";
            myFileDialog.AddExtension = true;
            myFileDialog.Filter = "Text File (*.txt)|*.txt| Dat File (*.dat)|*.dat";
            if (myFileDialog.ShowDialog() == true)
            {
                using (StreamWriter writer = new StreamWriter(myFileDialog.FileName))
                {
                    foreach (StratumData item in MyStrataData)
                    {
                        // Each number is written with group separators and right-aligned in widths
                        // of 4, 13 and 14. PadLeft never truncates, so 1500, 100, 5 becomes
                        // "1,500" followed by 100 and 5 right-aligned in their widths.
                        // LoadStrataData splits on spaces and parses with NumberStyles.Any, so the
                        // separators read back in the current culture.
                        string line = string.Format("{0:n0}", item.UniverseSize).PadLeft(4) + string.Format("{0:n0}", item.SampleSize).PadLeft(13) + string.Format("{0:n0}", item.NumberOfInterest).PadLeft(14);
                        writer.WriteLine(line);
                    }
                }
            }
        }

        /// <summary>
        /// Reads up to 125 rows of three numbers each into a new list. The current strata are
        /// replaced only if every row read parses; the first bad row aborts the load with a message
        /// naming that row.
        /// </summary>
        public void LoadStrataData()
        {
            OpenFileDialog myFileDialog = new OpenFileDialog();
            myFileDialog.DefaultExt = ".txt";
            myFileDialog.AddExtension = true;
            myFileDialog.Filter = "Text File (*.txt)|*.txt|Dat File (*.dat)|*.dat";

            if (myFileDialog.ShowDialog() == true)
            {
                TextFieldParser parser = new TextFieldParser(myFileDialog.FileName);
                parser.TextFieldType = FieldType.Delimited;
                parser.Delimiters = new string[] { " ", "\t" };


                string[] parsedRow;
                // One-based row number, used both as each row's Index and in error messages. After
                // the loop it is one past the last row added.
                int rowIndex = 1;

                List<StratumData> temp = new List<StratumData>();

                while (!parser.EndOfData)
                {
                    try
                    {
                        //Trim any leading and traling whitespace that might have been in the file
                        parser.TrimWhiteSpace = true;
                        //Read the data fields, ignoring the delimiters
                        parsedRow = parser.ReadFields();
                        parsedRow = parsedRow.Where(a => a != "").ToArray();
                        StratumData newRow = new StratumData();
                        newRow.Index = rowIndex;
                        newRow.UniverseSize = int.Parse(parsedRow[0], NumberStyles.Any);
                        newRow.SampleSize = int.Parse(parsedRow[1], NumberStyles.Any);
                        newRow.NumberOfInterest = int.Parse(parsedRow[2], NumberStyles.Any);
                        temp.Add(newRow);
                        rowIndex += 1;
                        // Stops after 125 rows, which is the same ceiling the NumberOfStrata
                        // setter enforces. Any further lines in the file are ignored.
                        if (rowIndex > 125) { break; }
                    }
                    catch (FormatException)
                    {
                        // int.Parse rejected a field, so the message reports the current row
                        // number.
                        throw (new Exception("Invalid Number in Row " + rowIndex + " of the data file. Correct the issue and try processing the data file again."));
                    }
                    catch (IndexOutOfRangeException)
                    {
                        // The row had fewer than three non-empty fields.
                        throw (new Exception("Missing Data in Row " + rowIndex + " of the data file. Correct the issue and try processing the data file again."));
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is rethrown with only its message kept.
                        throw (new Exception(ex.Message));
                    }
                }
                MyStrataDataErrors = 0;
                MyStrataData = temp;
                // The backing field is set directly so the setter's clamping and rebuilding do not
                // touch the loaded list. For example, 10 rows read leaves rowIndex at 11, giving
                // 10 strata. An empty file gives 0 strata and an empty list, bypassing the
                // setter's minimum of 2.
                _NumberOfStrata = rowIndex - 1;
                OnPropertyChanged("NumberOfStrata");
                TextFileInputPath = myFileDialog.FileName;
                ReadyToProceed();
            }
        }

        /// <summary>
        /// Rebuilds the error list from scratch and returns false if any check fails. Row problems
        /// are gathered into flags, so each kind of row problem adds one message however many rows
        /// show it.
        /// </summary>
        public bool ReadyToProceed()
        {
            _Errors = new List<ReadyToProceedError>();
            bool myResult = true;
            if (MyStrataDataErrors > 0)
            {
                myResult = false;
                _Errors.Add(new ReadyToProceedError("StatumListView", "Strata Data rows have formatting errors that you must correct"));
            }

            // The custom level is range-checked only when the user-defined type is selected.
            if (SelectedConfidenceLevelType == ConfidenceLevelType.UserDefined)
            {
                if (CustomConfidenceLevel < 0 || CustomConfidenceLevel > 100)
                {
                    myResult = false;
                    _Errors.Add(new ReadyToProceedError("CustomConfidenceLevel", "The custom confidence level must be between 0 and 100 percent"));
                }
            }
            bool baseIsLtZero = false;
            bool sampleIsZeroGtBase = false;
            bool interestIs_LtZero_Or_Gt_Sample = false;

            foreach (StratumData row in MyStrataData)
            {
                // Flags a row whose universe size is exactly zero.
                if (row.UniverseSize == 0)
                {
                    baseIsLtZero = true;
                }
                // Flags a row whose sample size is zero or larger than its universe size.
                if ((row.SampleSize > row.UniverseSize) || row.SampleSize == 0)
                {
                    sampleIsZeroGtBase = true;
                }
                // Flags a row whose number of interest exceeds its sample size.
                if (row.SampleSize < row.NumberOfInterest)
                {
                    interestIs_LtZero_Or_Gt_Sample = true;
                }
            }
            if (baseIsLtZero)
            {
                myResult = false;
                _Errors.Add(new ReadyToProceedError("StatumListView", "Strata Data rows have formatting errors. Frame size must be greater than zero"));
            }
            if (sampleIsZeroGtBase)
            {
                myResult = false;
                _Errors.Add(new ReadyToProceedError("StatumListView", "Strata Data rows have formatting errors. Sample size must be greater than zero and less than or equal to the Frame size"));
            }
            if (interestIs_LtZero_Or_Gt_Sample)
            {
                myResult = false;
                _Errors.Add(new ReadyToProceedError("StatumListView", "Strata Data rows have formatting errors. Number of interest must be greater than zero and less than or equal to the Sample size"));
            }
            // _Errors was replaced without going through the Errors setter, so both bound
            // properties are notified here.
            OnPropertyChanged("Errors");
            OnPropertyChanged("ErrorsWithText");
            return myResult;
        }


        /// <summary>
        /// Builds a stratified estimate. Each stratum has weight Wh = Nh/N, and the combined
        /// variance is the sum of Wh² × SEh². For example, universes of 600 and 400 with standard
        /// errors 0.02 and 0.03 give 0.36×0.0004 + 0.16×0.0009 = 0.000288, so seAbsolute is about
        /// 0.01697 and the 80 percent precision is about 1.2816 × 0.01697 ≈ 0.02175.
        /// </summary>
        public void Calculate()
        {
            // Two-sided standard normal critical values for the three fixed confidence levels.
            const double Z80 = 1.281551565545;
            const double Z90 = 1.644853626951;
            const double Z95 = 1.95996398454;

            ReportData myReportData = new ReportData();

            // The totals are held as doubles so the later weight and percent divisions are
            // floating point.
            double baseTot = MyStrataData.Sum(x => x.UniverseSize);
            double sampTot = MyStrataData.Sum(x => x.SampleSize);
            double interestTot = MyStrataData.Sum(x => x.NumberOfInterest);

            double varSumWh_Se_Sqrd = 0;

            Chart myChart = new Chart();
            // An out-of-range custom level is set back to 80 through the property, so the view
            // shows the value actually used.
            if (!(CustomConfidenceLevel >= 0 && CustomConfidenceLevel <= 100))
            {
                CustomConfidenceLevel = 80;
            }
            // Takes the two-sided critical value at 1 − (1 − CL)/2. For CL = 80 this is the
            // inverse normal of 0.9, about 1.2816, which matches Z80. The chart object is created
            // only for its statistics helper.
            double Z = myChart.DataManipulator.Statistics.InverseNormalDistribution(1 - ((1 - (CustomConfidenceLevel / 100)) / 2));

            foreach (StratumData row in MyStrataData)
            {
                // Each row receives the custom Z before its own Calculate runs. Its StandardError
                // and ProjectedItemsInError are read only after that call.
                row.CustomZValue = Z;
                row.Calculate();
                varSumWh_Se_Sqrd += Math.Pow((row.UniverseSize / baseTot), 2) * Math.Pow(row.StandardError, 2);
            }
            // The overall projection is the sum of the per-stratum projections, and the percent is
            // that sum over the total universe size.
            double ciProjectedQ = MyStrataData.Sum(x => x.ProjectedItemsInError);
            double ci_Percent = ciProjectedQ / baseTot;
            double seAbsolute = Math.Sqrt(varSumWh_Se_Sqrd);
            // Precisions are proportions: they are multiplied by 100 for the report's percent
            // fields and by the total universe size for quantities.
            double precision80 = Z80 * seAbsolute;
            double precision90 = Z90 * seAbsolute;
            double precision95 = Z95 * seAbsolute;
            double precisionCustom = Z * seAbsolute;
            myReportData.AuditTitle = AuditReviewTitle;
            myReportData.TextFileInputPath = TextFileInputPath;
            myReportData.StrataData = MyStrataData;
            myReportData.UniverseSize = baseTot;
            myReportData.SampleSize = sampTot;
            myReportData.StrataSize = MyStrataData.Count;
            myReportData.ItemsOfInterest = interestTot;
            myReportData.CI_ProjectedQuantity = ciProjectedQ;
            myReportData.CI_Percent = ci_Percent * 100;
            myReportData.SE_ProjectedQuantity = baseTot * seAbsolute;
            myReportData.SE_Percent = seAbsolute * 100;
            myReportData.LogTime = DateTime.Now;
            myReportData.Precision_80PercentCL = precision80 * 100;
            myReportData.Precision_90PercentCL = precision90 * 100;
            myReportData.Precision_95PercentCL = precision95 * 100;
            myReportData.Precision_CustomPercentCL = precisionCustom * 100;
            myReportData.CustomConfidenceLevel = CustomConfidenceLevel;
            myReportData.UserSelectedConfidenceLevelType = SelectedConfidenceLevelType;

            // Each limit is the projection ± precision × N, and the percent form is that quantity
            // / N × 100. With a projection of 50, N = 1000 and an 80 percent precision of 0.02175,
            // the interval is 28.25 to 71.75, or 2.825% to 7.175%. Nothing clamps the lower limit
            // at zero.
            myReportData.EightyPercent_ConfidenceInterval.LowerLimitQuantity = ciProjectedQ - (precision80 * baseTot);
            myReportData.EightyPercent_ConfidenceInterval.LowerLimitPercent = myReportData.EightyPercent_ConfidenceInterval.LowerLimitQuantity / baseTot * 100;
            myReportData.EightyPercent_ConfidenceInterval.UpperLimitQuantity = ciProjectedQ + (precision80 * baseTot);
            myReportData.EightyPercent_ConfidenceInterval.UpperLimitPercent = myReportData.EightyPercent_ConfidenceInterval.UpperLimitQuantity / baseTot * 100;
            myReportData.NinetyPercent_ConfidenceInterval.LowerLimitQuantity = ciProjectedQ - (precision90 * baseTot);
            myReportData.NinetyPercent_ConfidenceInterval.LowerLimitPercent = myReportData.NinetyPercent_ConfidenceInterval.LowerLimitQuantity / baseTot * 100;
            myReportData.NinetyPercent_ConfidenceInterval.UpperLimitQuantity = ciProjectedQ + (precision90 * baseTot);
            myReportData.NinetyPercent_ConfidenceInterval.UpperLimitPercent = myReportData.NinetyPercent_ConfidenceInterval.UpperLimitQuantity / baseTot * 100;
            myReportData.NinetyFivePercent_ConfidenceInterval.LowerLimitQuantity = ciProjectedQ - (precision95 * baseTot);
            myReportData.NinetyFivePercent_ConfidenceInterval.LowerLimitPercent = myReportData.NinetyFivePercent_ConfidenceInterval.LowerLimitQuantity / baseTot * 100;
            myReportData.NinetyFivePercent_ConfidenceInterval.UpperLimitQuantity = ciProjectedQ + (precision95 * baseTot);
            myReportData.NinetyFivePercent_ConfidenceInterval.UpperLimitPercent = myReportData.NinetyFivePercent_ConfidenceInterval.UpperLimitQuantity / baseTot * 100;
            myReportData.CustomPercent_ConfidenceInterval.LowerLimitQuantity = ciProjectedQ - (precisionCustom * baseTot);
            myReportData.CustomPercent_ConfidenceInterval.LowerLimitPercent = myReportData.CustomPercent_ConfidenceInterval.LowerLimitQuantity / baseTot * 100;
            myReportData.CustomPercent_ConfidenceInterval.UpperLimitQuantity = ciProjectedQ + (precisionCustom * baseTot);
            myReportData.CustomPercent_ConfidenceInterval.UpperLimitPercent = myReportData.CustomPercent_ConfidenceInterval.UpperLimitQuantity / baseTot * 100;

            // The text report is written to the path chosen in the TextFileOutput setter before
            // navigation happens.
            if (TextFileOutput == true)
            {
                myReportData.TextFileOutput = true;
                myReportData.TextFileOutputPath = TextFileOutputPath;
                var myReport = new Stratified_TXT(myReportData);
                string myTxt = myReport.TransformText();
                File.WriteAllText(TextFileOutputPath, myTxt);
            }
            else
            {
                myReportData.TextFileOutput = false;
                myReportData.TextFileOutputPath = "";
            }

            // The report view receives the results through this navigation parameter.
            var myNavParam = new NavigationParameters();
            myNavParam.Add("ReportData", myReportData);
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "AttributeAppraisals.StratifiedReportView", myNavParam);
        }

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
        /// While the flag is false, setting it opens a save dialog. Cancelling leaves the flag
        /// false and clears the path; choosing a file stores the path and then the new value. While
        /// the flag is true, setting it clears the path and stores the new value.
        /// </summary>
        public bool TextFileOutput
        {
            get
            {
                return _TextFileOutput;
            }
            set
            {
                if (_TextFileOutput == false)
                {
                    SaveFileDialog myFileDialog = new SaveFileDialog();
                    myFileDialog.DefaultExt = ".txt";
                    myFileDialog.AddExtension = true;
                    myFileDialog.Filter = "Text File (*.txt)|*.txt";

                    if (myFileDialog.ShowDialog() == true)
                    {
                        TextFileOutputPath = myFileDialog.FileName;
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
        /// Clears the inputs back to their start values; SelectedConfidenceLevelType is not changed
        /// here.
        /// </summary>
        public void ResetFields()
        {
            AuditReviewTitle = "";
            TextFileInputPath = "";
            // The list is emptied before NumberOfStrata is set, so the setter has no rows to keep
            // and creates fresh rows numbered 1 and 2.
            _MyStrataData.Clear();
            NumberOfStrata = 2;
            CustomConfidenceLevel = 80;
            // The backing field is written directly to avoid the setter's file dialog, so the
            // notification is raised by hand.
            _TextFileOutput = false;
            OnPropertyChanged("TextFileOutput");
            TextFileOutputPath = "";
            Errors = new List<ReadyToProceedError>();
            OnPropertyChanged("ErrorsWithText");
        }

        /// <summary>
        /// Inputs are cleared first, so returning to this screen later starts from defaults.
        /// </summary>
        public void GoHome()
        {
            ResetFields();
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }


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

        public double CustomConfidenceLevel
        {
            get
            {
                return _CustomConfidenceLevel;
            }
            set
            {
                SetProperty(ref _CustomConfidenceLevel, value);
            }
        }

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

        public List<ReadyToProceedError> Errors
        {
            get
            {
                return _Errors;
            }
            set
            {
                SetProperty(ref _Errors, value);
            }
        }

        /// <summary>
        /// Exposes only the errors that have non-empty message text.
        /// </summary>
        public List<ReadyToProceedError> ErrorsWithText
        {
            get
            {
                return _Errors.Where(e => e.ErrorContent.Length > 0).ToList();
            }

        }

        public string AuditReviewTitle
        {
            get
            {
                return _AuditReviewTitle;
            }
            set
            {
                SetProperty(ref _AuditReviewTitle, value, "AuditReviewTitle");
            }
        }

        /// <summary>
        /// Takes the absolute value, clamps it to 2 through 125, then rebuilds the list while
        /// keeping existing rows up to the new count. For example, -5 becomes 5; with 3 existing
        /// rows, those stay and rows 4 and 5 are added. A value of 1 becomes 2 and drops any rows
        /// past the second.
        /// </summary>
        public int NumberOfStrata
        {
            get
            {
                return _NumberOfStrata;
            }
            set
            {
                int newValue = Math.Abs(value);
                if (newValue > 125) { newValue = 125; }
                if (newValue < 2) { newValue = 2; }
                SetProperty(ref _NumberOfStrata, newValue);

                List<StratumData> temp = new List<StratumData>();
                for (int i = 0; i < _NumberOfStrata; i++)
                {
                    if (i < _MyStrataData.Count)
                    {
                        temp.Add(_MyStrataData[i]);
                    }
                    else
                    {
                        temp.Add(new StratumData(i + 1));
                    }
                }
                // A new list is assigned every time, so SetProperty sees a different reference and
                // the view refreshes even if the count did not change.
                MyStrataData = temp;

            }
        }

    }

}
