/*
 * Builds a stratified multistage appraisal: it holds a list of stratum rows, each with a point
 * estimate and a standard error, edits their count, and saves or loads them as text. Process adds
 * up the estimates and combines the errors as √ΣSE², then fills the confidence limits at 80, 90
 * and 95 percent, plus the custom level when it is chosen. MyStrataDataErrors is a public count of
 * bad rows that ReadyToProceed and SaveStrataData refuse to go past; a successful load resets it
 * to zero.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Win32;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.Reports.VariableAppraisals;
using RatStats.Module.Infastructure.VariableAppraisal.StratifiedMultistageSupport;

namespace RatStats.Module.Interface.ViewModels.VariableAppraisals
{
    /// <summary>
    /// Stratified multistage appraisal: each stratum's point estimate and standard error, typed
    /// in or loaded from a strata file, combine into an overall estimate ΣPE with standard error
    /// √ΣSE² and its limits at 80, 90, 95 percent and a custom level. The strata-file methods
    /// without a path ask for one; the view asks for the text output path.
    /// </summary>
    public class StratifiedMultistageViewModel : InputViewModel
    {
        public int MyStrataDataErrors = 0;

        public StratifiedMultistageViewModel(IRegionManager regionManager)
            : base(regionManager, "VariableAppraisals.StratifiedMultistageReportView")
        {
            // Runs the reset at construction, so a new screen starts with two numbered empty rows.
            ResetFields();
        }

        public override void ResetFields()
        {
            AuditReviewTitle = "";
            TextFileInputPath = "";
            _MyStrataData = new List<StratumData>();
            NumberOfStrata = 2;
            SelectedConfidenceLevelType = ConfidenceLevelType.Default;
            CustomConfidenceLevel = 80;
            TextFileOutput = false;
            TextFileOutputPath = "";
            ClearErrors();
        }

        string _AuditReviewTitle = "";
        public string AuditReviewTitle { get { return _AuditReviewTitle; } set { SetProperty(ref _AuditReviewTitle, value); } }

        string _TextFileInputPath = "";
        public string TextFileInputPath { get { return _TextFileInputPath; } set { SetProperty(ref _TextFileInputPath, value); } }

        List<StratumData> _MyStrataData = new List<StratumData>();
        public List<StratumData> MyStrataData { get { return _MyStrataData; } set { SetProperty(ref _MyStrataData, value); } }

        int _NumberOfStrata;
        /// <summary>Clamped to 2..125; keeps the rows it has and adds or drops rows at the end.</summary>
        public int NumberOfStrata
        {
            get { return _NumberOfStrata; }
            set
            {
                // The sign is dropped first, then the value is clamped: −5 becomes 5, 0 becomes 2
                // and 200 becomes 125.
                SetProperty(ref _NumberOfStrata, Math.Min(125, Math.Max(2, Math.Abs(value))));
                // Rows below the old count are kept as the same objects, and new rows are numbered
                // from their position. Going from 3 to 5 keeps rows 1 to 3 and adds StratumData(4)
                // and StratumData(5). A new list is assigned each time, so the view gets a change
                // notice.
                MyStrataData = Enumerable.Range(0, _NumberOfStrata).Select(i => i < _MyStrataData.Count ? _MyStrataData[i] : new StratumData(i + 1)).ToList();
            }
        }

        ConfidenceLevelType _SelectedConfidenceLevelType;
        public ConfidenceLevelType SelectedConfidenceLevelType { get { return _SelectedConfidenceLevelType; } set { SetProperty(ref _SelectedConfidenceLevelType, value); } }

        double _CustomConfidenceLevel = 80;
        public double CustomConfidenceLevel { get { return _CustomConfidenceLevel; } set { SetProperty(ref _CustomConfidenceLevel, value); } }

        public bool ReadyToProceed()
        {
            _Errors = new List<ReadyToProceedError>();
            if (MyStrataDataErrors > 0)
            {
                _Errors.Add(new ReadyToProceedError("StatumListView", "Strata Data rows have formatting errors that you must correct"));
            }
            // Only negative standard errors are rejected; zero passes.
            if (MyStrataData.Any(s => s.StandardError < 0))
            {
                _Errors.Add(new ReadyToProceedError("StatumListView", "Strata Data rows have formatting errors. Standard error may not be negative"));
            }
            if (SelectedConfidenceLevelType == ConfidenceLevelType.Custom && !(CustomConfidenceLevel > 0 && CustomConfidenceLevel < 100))
            {
                _Errors.Add(new ReadyToProceedError("CustomConfidenceLevel", "The custom confidence level must be greater than 0 and less than 100 percent"));
            }
            // Compares the two path strings exactly as written.
            if (TextFileOutput && TextFileOutputPath == TextFileInputPath)
            {
                _Errors.Add(new ReadyToProceedError("TextOutputCheckBox", "Your text file output would overwrite your strata input file"));
            }
            return ShowErrors();
        }

        /// <summary>Fills the report data, writes the text report when asked and shows the report.</summary>
        public void Process()
        {
            var DS = new StratifiedMultistage
            {
                AuditReviewName = AuditReviewTitle,
                DataFileInputPath = TextFileInputPath,
                NumberOfStrata = MyStrataData.Count,
                MyStrata = MyStrataData.ToList(),
                UserSelectedConfidenceLevelType = SelectedConfidenceLevelType,
                CustomConfidenceLevel = CustomConfidenceLevel,
                TextFileOutput = TextFileOutput,
                TextFileOutputPath = TextFileOutput ? TextFileOutputPath : "",
                LogTime = DateTime.Now
            };
            // Example: estimates 1,000 and 2,000 with errors 30 and 40 give an overall 3,000 with
            // standard error √(900 + 1,600) = 50.
            DS.OverallPointEstimate = MyStrataData.Sum(s => s.PointEstimate);
            DS.OverallStandardError = Math.Sqrt(MyStrataData.Sum(s => s.StandardError * s.StandardError));
            SetLimits(DS, DS.EightyPercent_Confidence, DS.ZVAL80);
            SetLimits(DS, DS.NinetyPercent_Confidence, DS.ZVAL90);
            SetLimits(DS, DS.NinetyFivePercent_Confidence, DS.ZVAL95);
            // The custom limits are filled only for the custom level type; otherwise
            // CustomPercent_Confidence is left as it is.
            if (SelectedConfidenceLevelType == ConfidenceLevelType.Custom)
            {
                SetLimits(DS, DS.CustomPercent_Confidence, new Chart().DataManipulator.Statistics.InverseNormalDistribution(1 - (1 - CustomConfidenceLevel / 100) / 2));
            }

            if (DS.TextFileOutput)
            {
                File.WriteAllText(DS.TextFileOutputPath, new StratifiedMultistage_TXT(DS).TransformText());
            }

            ShowReport(DS);
        }

        /// <summary>The estimate ± z·SE; the precision percent is a fraction of a positive estimate, else empty.</summary>
        static void SetLimits(StratifiedMultistage DS, ConfidenceLimit limit, double z)
        {
            limit.Z_Value = z;
            limit.PrecisionAmount = z * DS.OverallStandardError;
            limit.LowerLimit = DS.OverallPointEstimate - limit.PrecisionAmount;
            limit.UpperLimit = DS.OverallPointEstimate + limit.PrecisionAmount;
            // PrecisionPercent is a fraction, not a percent figure. In the example at z = 1.645 it
            // is 82.25 / 3,000 ≈ 0.0274, with limits 2,917.75 to 3,082.25. When the estimate is
            // zero or negative it is null.
            limit.PrecisionPercent = DS.OverallPointEstimate > 0 ? limit.PrecisionAmount / DS.OverallPointEstimate : null;
        }

        public void SaveStrataData()
        {
            var dialog = new SaveFileDialog { DefaultExt = ".txt", AddExtension = true, Filter = "Text File (*.txt)|*.txt| Dat File (*.dat)|*.dat" };
            // ShowDialog returns a nullable bool, so a cancelled or closed dialog saves nothing.
            if (dialog.ShowDialog() == true)
            {
                SaveStrataData(dialog.FileName);
            }
        }

        /// <summary>One line a stratum: point estimate and standard error.</summary>
        public void SaveStrataData(string path)
        {
            // Throws rather than writing rows that the view has counted as badly formatted.
            if (MyStrataDataErrors > 0)
            {
                throw new Exception("Correct the formatting issues in the strata data before you save.");
            }
            // The "R" format with the invariant culture writes each double so that the
            // double.TryParse in LoadStrataData reads the same value back. The spaces from padding
            // each field to 20 characters are what the loader splits on.
            File.WriteAllLines(path, MyStrataData.Select(s => s.PointEstimate.ToString("R", CultureInfo.InvariantCulture).PadLeft(20) + s.StandardError.ToString("R", CultureInfo.InvariantCulture).PadLeft(20)));
        }

        public void LoadStrataData()
        {
            var dialog = new OpenFileDialog { DefaultExt = ".txt", AddExtension = true, Filter = "Text File (*.txt)|*.txt|Dat File (*.dat)|*.dat" };
            if (dialog.ShowDialog() == true)
            {
                LoadStrataData(dialog.FileName);
            }
        }

        /// <summary>Reads at most 125 strata, a point estimate and a standard error on each line.</summary>
        public void LoadStrataData(string path)
        {
            var strata = new List<StratumData>();
            // Fields are split on spaces and tabs, and the surrounding whitespace is trimmed.
            using (var parser = new TextFieldParser(path) { TextFieldType = FieldType.Delimited, Delimiters = new[] { " ", "\t" }, TrimWhiteSpace = true })
            {
                // Lines after the 125th stratum are ignored, matching the row limit of
                // NumberOfStrata.
                while (!parser.EndOfData && strata.Count < 125)
                {
                    // Runs of spaces produce empty fields, which are dropped here. Fields after
                    // the second are ignored.
                    string[] fields = parser.ReadFields().Where(f => f != "").ToArray();
                    int row = strata.Count + 1;
                    double pointEstimate, standardError;
                    if (fields.Length < 2)
                    {
                        // Throws before anything is assigned, so on any bad line the current rows,
                        // error count and input path stay unchanged.
                        throw new Exception("Missing Data in Row " + row + " of the data file. Correct the issue and try processing the data file again.");
                    }
                    // NumberStyles.Any with the invariant culture accepts, for example, "1,234.5",
                    // "(12)" or "1E3", but not a comma used as a decimal point.
                    if (!double.TryParse(fields[0], NumberStyles.Any, CultureInfo.InvariantCulture, out pointEstimate) || !double.TryParse(fields[1], NumberStyles.Any, CultureInfo.InvariantCulture, out standardError))
                    {
                        throw new Exception("Invalid Number in Row " + row + " of the data file. Correct the issue and try processing the data file again.");
                    }
                    strata.Add(new StratumData(row) { PointEstimate = pointEstimate, StandardError = standardError });
                }
            }
            // Freshly parsed rows carry no formatting errors, so the count starts again at zero.
            MyStrataDataErrors = 0;
            MyStrataData = strata;
            // Sets the backing field directly so the setter's clamp and row rebuild do not replace
            // the loaded rows, then raises the change notice by hand. An empty file therefore
            // leaves zero rows and a count of 0.
            _NumberOfStrata = strata.Count;
            OnPropertyChanged("NumberOfStrata");
            TextFileInputPath = path;
        }
    }
}
