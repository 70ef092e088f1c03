/*
 * Builds the report data for a variable sample size worked out from an estimated error rate:
 * ReadyToProceed checks the form, then Process estimates the errors' mean and standard deviation
 * and fills a grid of sample sizes, one cell for each confidence level and precision. Cells are
 * read and written by name through reflection, so names built from SampleSizeGridText must match
 * the public fields of VariableUsingEstimatedErrorRate. Process expects ReadyToProceed to have
 * returned true first, because it divides by UniverseSize and relies on at least one level and one
 * precision being chosen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Reports.SampleSizeDetermination;
using RatStats.Module.Infastructure.SampleSizeDetermination.VariableUsingEstimatedErrorRateSupport;

namespace RatStats.Module.Interface.ViewModels.SampleSizeDetermination
{
    /// <summary>
    /// Variable sample size from an estimated error rate: the probe-sample screen's grid of sizes,
    /// with the mean and standard deviation of the errors estimated from the universe's total and
    /// standard deviation and the anticipated error rate (percent). The view asks for the output
    /// path; this class holds no WPF type.
    /// </summary>
    public class VariableUsingEstimatedErrorRateViewModel : InputViewModel
    {

        public VariableUsingEstimatedErrorRateViewModel(IRegionManager regionManager)
            : base(regionManager, "SampleSizeDetermination.VariableUsingEstimatedErrorRateReportView")
        {
        }

        /// <summary>
        /// Puts every input back to zero, false or empty and clears the outlined errors, leaving a
        /// blank form.
        /// </summary>
        public override void ResetFields()
        {
            UniverseSize = 0;
            AnticipatedErrorRate = 0;
            TotalAmount = 0;
            StandardDeviation = 0;
            // Each flag is cleared through its own setter, so each bound check box gets its own
            // change notice.
            IncludeConfidenceLevel_80 = IncludeConfidenceLevel_90 = IncludeConfidenceLevel_95 = IncludeConfidenceLevel_99 = IncludeConfidenceLevel_Custom = false;
            ConfidenceLevel_Custom = 0;
            IncludePrecision_1 = IncludePrecision_2 = IncludePrecision_5 = IncludePrecision_10 = IncludePrecision_15 = IncludePrecision_25 = IncludePrecision_Custom = false;
            Precision_Custom = 0;
            TextFileOutput = false;
            TextFileOutputPath = "";
            ClearErrors();
        }

        /// <summary>
        /// Unlike the attribute screen, the frame size is a double, so a fractional size passes the
        /// check below.
        /// </summary>
        double _UniverseSize;
        public double UniverseSize { get { return _UniverseSize; } set { SetProperty(ref _UniverseSize, value); } }

        double _AnticipatedErrorRate;
        public double AnticipatedErrorRate { get { return _AnticipatedErrorRate; } set { SetProperty(ref _AnticipatedErrorRate, value); } }

        double _TotalAmount;
        public double TotalAmount { get { return _TotalAmount; } set { SetProperty(ref _TotalAmount, value); } }

        double _StandardDeviation;
        public double StandardDeviation { get { return _StandardDeviation; } set { SetProperty(ref _StandardDeviation, value); } }

        bool _IncludeConfidenceLevel_80, _IncludeConfidenceLevel_90, _IncludeConfidenceLevel_95, _IncludeConfidenceLevel_99, _IncludeConfidenceLevel_Custom;
        public bool IncludeConfidenceLevel_80 { get { return _IncludeConfidenceLevel_80; } set { SetProperty(ref _IncludeConfidenceLevel_80, value); } }
        public bool IncludeConfidenceLevel_90 { get { return _IncludeConfidenceLevel_90; } set { SetProperty(ref _IncludeConfidenceLevel_90, value); } }
        public bool IncludeConfidenceLevel_95 { get { return _IncludeConfidenceLevel_95; } set { SetProperty(ref _IncludeConfidenceLevel_95, value); } }
        public bool IncludeConfidenceLevel_99 { get { return _IncludeConfidenceLevel_99; } set { SetProperty(ref _IncludeConfidenceLevel_99, value); } }
        public bool IncludeConfidenceLevel_Custom { get { return _IncludeConfidenceLevel_Custom; } set { SetProperty(ref _IncludeConfidenceLevel_Custom, value); } }

        double _ConfidenceLevel_Custom;
        public double ConfidenceLevel_Custom { get { return _ConfidenceLevel_Custom; } set { SetProperty(ref _ConfidenceLevel_Custom, value); } }

        bool _IncludePrecision_1, _IncludePrecision_2, _IncludePrecision_5, _IncludePrecision_10, _IncludePrecision_15, _IncludePrecision_25, _IncludePrecision_Custom;
        public bool IncludePrecision_1 { get { return _IncludePrecision_1; } set { SetProperty(ref _IncludePrecision_1, value); } }
        public bool IncludePrecision_2 { get { return _IncludePrecision_2; } set { SetProperty(ref _IncludePrecision_2, value); } }
        public bool IncludePrecision_5 { get { return _IncludePrecision_5; } set { SetProperty(ref _IncludePrecision_5, value); } }
        public bool IncludePrecision_10 { get { return _IncludePrecision_10; } set { SetProperty(ref _IncludePrecision_10, value); } }
        public bool IncludePrecision_15 { get { return _IncludePrecision_15; } set { SetProperty(ref _IncludePrecision_15, value); } }
        public bool IncludePrecision_25 { get { return _IncludePrecision_25; } set { SetProperty(ref _IncludePrecision_25, value); } }
        public bool IncludePrecision_Custom { get { return _IncludePrecision_Custom; } set { SetProperty(ref _IncludePrecision_Custom, value); } }

        double _Precision_Custom;
        public double Precision_Custom { get { return _Precision_Custom; } set { SetProperty(ref _Precision_Custom, value); } }

        /// <summary>The BindingNames are those the view outlines; a custom value out of range marks its group.</summary>
        public bool ReadyToProceed()
        {
            _Errors = new List<ReadyToProceedError>();
            if (UniverseSize <= 0)
            {
                _Errors.Add(new ReadyToProceedError("UniverseSize", "The frame size must be a postive number"));
            }
            if (AnticipatedErrorRate <= 0 || AnticipatedErrorRate >= 100)
            {
                _Errors.Add(new ReadyToProceedError("AnticipatedErrorRate", "The anticipated error rate must be a percent greater than 0 and less than 100"));
            }
            if (TotalAmount <= 0)
            {
                _Errors.Add(new ReadyToProceedError("TotalAmount", "The total amount must be a postive number"));
            }
            // A zero standard deviation is allowed; the estimated error deviation still stays
            // positive because p is below 1.
            if (StandardDeviation < 0)
            {
                _Errors.Add(new ReadyToProceedError("StandardDeviation", "The standard deviation may not be negative"));
            }
            if (!IncludeConfidenceLevel_80 && !IncludeConfidenceLevel_90 && !IncludeConfidenceLevel_95 && !IncludeConfidenceLevel_99 && !IncludeConfidenceLevel_Custom)
            {
                _Errors.Add(new ReadyToProceedError("ConfidenceLevelMissing", "You must select at least one confidence level option"));
            }
            else if (IncludeConfidenceLevel_Custom && (ConfidenceLevel_Custom <= 0 || ConfidenceLevel_Custom >= 100))
            {
                _Errors.Add(new ReadyToProceedError("ConfidenceLevelMissing", "The custom confidence level must be a positive number less than 100"));
            }
            if (!IncludePrecision_1 && !IncludePrecision_2 && !IncludePrecision_5 && !IncludePrecision_10 && !IncludePrecision_15 && !IncludePrecision_25 && !IncludePrecision_Custom)
            {
                _Errors.Add(new ReadyToProceedError("PrecisionMissing", "You must select at least one precision option"));
            }
            else if (IncludePrecision_Custom && (Precision_Custom <= 0 || Precision_Custom >= 100))
            {
                _Errors.Add(new ReadyToProceedError("PrecisionMissing", "The custom precision must be a positive number less than 100"));
            }
            return ShowErrors();
        }

        /// <summary>
        /// Each item holds its amount with chance p and no error otherwise, so with mean
        /// μ = total / universe the errors have mean pμ and variance p(σ² + μ²) − p²μ², the form
        /// StratifiedVariableBoundaryStratum uses. Each cell is then the probe-sample size at that
        /// level and precision. ReadyToProceed must have returned true.
        /// </summary>
        public void Process()
        {
            // The text path is copied only when text output is on, so the report never shows a
            // path that was not written.
            var DS = new VariableUsingEstimatedErrorRate
            {
                LogTime = DateTime.Now,
                UniverseSize = UniverseSize,
                AnticipatedErrorRate = AnticipatedErrorRate,
                TotalAmount = TotalAmount,
                StandardDeviation = StandardDeviation,
                IncludeConfidenceLevel_80 = IncludeConfidenceLevel_80,
                IncludeConfidenceLevel_90 = IncludeConfidenceLevel_90,
                IncludeConfidenceLevel_95 = IncludeConfidenceLevel_95,
                IncludeConfidenceLevel_99 = IncludeConfidenceLevel_99,
                IncludeConfidenceLevel_Custom = IncludeConfidenceLevel_Custom,
                ConfidenceLevel_Custom = ConfidenceLevel_Custom,
                IncludePrecision_1 = IncludePrecision_1,
                IncludePrecision_2 = IncludePrecision_2,
                IncludePrecision_5 = IncludePrecision_5,
                IncludePrecision_10 = IncludePrecision_10,
                IncludePrecision_15 = IncludePrecision_15,
                IncludePrecision_25 = IncludePrecision_25,
                IncludePrecision_Custom = IncludePrecision_Custom,
                Precision_Custom = Precision_Custom,
                TextFileOutput = TextFileOutput,
                TextFileOutputPath = TextFileOutput ? TextFileOutputPath : ""
            };
            // Example: 1,000 items totalling 100,000 with σ = 50 and a 10 percent rate give μ =
            // 100, an estimated mean of 10 and a deviation of √(0.1 × 12,500 − 0.01 × 10,000) =
            // √1,150 ≈ 33.91.
            double p = AnticipatedErrorRate / 100, mean = TotalAmount / UniverseSize;
            DS.EstimatedMean = p * mean;
            DS.EstimatedStandardDeviation = Math.Sqrt(p * (StandardDeviation * StandardDeviation + mean * mean) - p * p * mean * mean);
            if (IncludeConfidenceLevel_Custom)
            {
                // Two-sided z for the custom level: 95 gives InverseNormalDistribution(0.975),
                // about 1.96. ConfidenceLevel_Custom is a double, so the division by 100 is not
                // integer division.
                DS.ZVALCUSTOM = new Chart().DataManipulator.Statistics.InverseNormalDistribution(1 - (1 - ConfidenceLevel_Custom / 100) / 2);
            }

            // Index l pairs zValues[l] with SampleSizeGridText.Levels[l], and index c pairs
            // precisions[c] with SampleSizeGridText.Precisions[c], so both arrays must keep the
            // same order as those lists. ZVALCUSTOM may be unset here, but its cells are skipped
            // when the custom level is off.
            var zValues = new[] { DS.ZVAL80, DS.ZVAL90, DS.ZVAL95, DS.ZVAL99, DS.ZVALCUSTOM };
            // Precision_Custom makes this a double array, so precisions[c] / 100 below is a
            // fraction and not integer division.
            var precisions = new[] { 1, 2, 5, 10, 15, 25, Precision_Custom };
            for (int l = 0; l < zValues.Length; l++)
            {
                string level = SampleSizeGridText.Levels[l];
                // Reads the level's include flag from DS by its built name; the named member must
                // exist and hold a bool.
                bool includeLevel = (bool)SampleSizeGridText.Field(DS, "IncludeConfidenceLevel_" + SampleSizeGridText.FlagName(level));
                for (int c = 0; c < precisions.Length; c++)
                {
                    string precision = SampleSizeGridText.Precisions[c];
                    bool include = includeLevel && (bool)SampleSizeGridText.Field(DS, "IncludePrecision_" + SampleSizeGridText.FlagName(precision));
                    // A cell is computed only when both its level and its precision are chosen.
                    if (!include)
                    {
                        // A skipped cell gets empty text, and its number keeps whatever the report
                        // object holds by default.
                        SetField(DS, "CL" + level + "_SP" + precision + "_TEXT", "");
                        continue;
                    }
                    // The probe-sample screen's formula and display rule.
                    double result = Math.Pow(precisions[c] / 100 * DS.EstimatedMean * UniverseSize / (DS.EstimatedStandardDeviation * zValues[l]), 2);
                    // Adds 0.5 before the cast, so positive sizes round half up. Continuing the
                    // example at 10 percent precision with z = 1.645: result = (0.1 × 10 × 1,000 /
                    // (33.91 × 1.645))² ≈ 321.4, and 1,000 / (0.3214 + 1) + 0.5 ≈ 757.3 gives 757.
                    int size = (int)(UniverseSize / (result / UniverseSize + 1) + 0.5);
                    SetField(DS, "CL" + level + "_SP" + precision, size);
                    // Sizes of 30 and up print plainly, sizes from 1 to 29 get "(*)", and anything
                    // below 1 prints "---". All of these below 30, including 0, turn on the
                    // report's note.
                    SetField(DS, "CL" + level + "_SP" + precision + "_TEXT", size >= 30 ? string.Format("{0:n0}", size) : size >= 1 ? string.Format("{0:n0} (*)", size) : "---");
                    DS.ShowNoteWarning |= size < 30;
                }
            }

            // The text report is built from the same filled DS, so it must be written after the
            // grid loop.
            if (DS.TextFileOutput)
            {
                File.WriteAllText(DS.TextFileOutputPath, new VariableUsingEstimatedErrorRate_TXT(DS).TransformText());
            }

            ShowReport(DS);
        }

        /// <summary>
        /// Type.GetField with no flags finds only public fields, so each built name must be a
        /// public field of the report type. An unknown name returns null and the SetValue call then
        /// throws. The value's type must also fit the field, for example an int size for each "_SP"
        /// number field.
        /// </summary>
        static void SetField(object data, string name, object value)
        {
            data.GetType().GetField(name).SetValue(data, value);
        }
    }
}
