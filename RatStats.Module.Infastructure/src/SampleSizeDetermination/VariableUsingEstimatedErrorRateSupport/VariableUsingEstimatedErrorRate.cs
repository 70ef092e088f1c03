/*
 * Holds inputs, options and results for a variable sample-size run based on an anticipated error
 * rate. It carries universe size, error rate, total amount and standard deviations, z values,
 * which of five confidence levels and seven precisions to include, a grid of sample sizes with
 * matching text, and text-file output settings. Every member is a public field or auto-property,
 * so a new instance has zeros, false flags and null strings, except for the four preset z values.
 */
using System;

namespace RatStats.Module.Infastructure.SampleSizeDetermination.VariableUsingEstimatedErrorRateSupport
{
    public class VariableUsingEstimatedErrorRate
    {
        public double UniverseSize;
        public double AnticipatedErrorRate;
        public double TotalAmount;
        public double StandardDeviation;
        public double EstimatedStandardDeviation;
        public double EstimatedMean;
        public DateTime LogTime;
        /// <summary>
        /// Two-sided standard normal z values carried to twelve decimals as doubles; 95 percent
        /// gives 1.95996398454, against 1.95996 in the decimal stratified class.
        /// </summary>
        public double ZVAL80 { get; set; } = 1.281551565545;
        public double ZVAL90 { get; set; } = 1.644853626951;
        public double ZVAL95 { get; set; } = 1.95996398454;
        public double ZVAL99 { get; set; } = 2.575829303549;
        /// <summary>
        /// Has no default, so it is zero until set, and nothing here derives it from
        /// ConfidenceLevel_Custom.
        /// </summary>
        public double ZVALCUSTOM { get; set; }
        public bool IncludeConfidenceLevel_80;
        public bool IncludeConfidenceLevel_90;
        public bool IncludeConfidenceLevel_95;
        public bool IncludeConfidenceLevel_99;
        public bool IncludeConfidenceLevel_Custom;
        public double ConfidenceLevel_Custom;

        /// <summary>
        /// Result grid named CL plus the confidence level, then SP plus the precision: five levels
        /// (80, 90, 95, 99, custom) times seven precisions (1, 2, 5, 10, 15, 25, custom) gives 35
        /// integers, each with a same-named _TEXT string below.
        /// </summary>
        public int CL80_SP1;
        public int CL80_SP2;
        public int CL80_SP5;
        public int CL80_SP10;
        public int CL80_SP15;
        public int CL80_SP25;
        public int CL80_SPCUSTOM;
        public int CL90_SP1;
        public int CL90_SP2;
        public int CL90_SP5;
        public int CL90_SP10;
        public int CL90_SP15;
        public int CL90_SP25;
        public int CL90_SPCUSTOM;
        public int CL95_SP1;
        public int CL95_SP2;
        public int CL95_SP5;
        public int CL95_SP10;
        public int CL95_SP15;
        public int CL95_SP25;
        public int CL95_SPCUSTOM;
        public int CL99_SP1;
        public int CL99_SP2;
        public int CL99_SP5;
        public int CL99_SP10;
        public int CL99_SP15;
        public int CL99_SP25;
        public int CL99_SPCUSTOM;
        public int CLCUSTOM_SP1;
        public int CLCUSTOM_SP2;
        public int CLCUSTOM_SP5;
        public int CLCUSTOM_SP10;
        public int CLCUSTOM_SP15;
        public int CLCUSTOM_SP25;
        public int CLCUSTOM_SPCUSTOM;

        /// <summary>
        /// Text twins of the integer grid, one per cell; they start null until filled.
        /// </summary>
        public string CL80_SP1_TEXT;
        public string CL80_SP2_TEXT;
        public string CL80_SP5_TEXT;
        public string CL80_SP10_TEXT;
        public string CL80_SP15_TEXT;
        public string CL80_SP25_TEXT;
        public string CL80_SPCUSTOM_TEXT;
        public string CL90_SP1_TEXT;
        public string CL90_SP2_TEXT;
        public string CL90_SP5_TEXT;
        public string CL90_SP10_TEXT;
        public string CL90_SP15_TEXT;
        public string CL90_SP25_TEXT;
        public string CL90_SPCUSTOM_TEXT;
        public string CL95_SP1_TEXT;
        public string CL95_SP2_TEXT;
        public string CL95_SP5_TEXT;
        public string CL95_SP10_TEXT;
        public string CL95_SP15_TEXT;
        public string CL95_SP25_TEXT;
        public string CL95_SPCUSTOM_TEXT;
        public string CL99_SP1_TEXT;
        public string CL99_SP2_TEXT;
        public string CL99_SP5_TEXT;
        public string CL99_SP10_TEXT;
        public string CL99_SP15_TEXT;
        public string CL99_SP25_TEXT;
        public string CL99_SPCUSTOM_TEXT;
        public string CLCUSTOM_SP1_TEXT;
        public string CLCUSTOM_SP2_TEXT;
        public string CLCUSTOM_SP5_TEXT;
        public string CLCUSTOM_SP10_TEXT;
        public string CLCUSTOM_SP15_TEXT;
        public string CLCUSTOM_SP25_TEXT;
        public string CLCUSTOM_SPCUSTOM_TEXT;

        /// <summary>
        /// The seven precision flags match the seven SP columns of the grid; Precision_Custom holds
        /// the value for the custom column.
        /// </summary>
        public bool IncludePrecision_1;
        public bool IncludePrecision_2;
        public bool IncludePrecision_5;
        public bool IncludePrecision_10;
        public bool IncludePrecision_15;
        public bool IncludePrecision_25;
        public bool IncludePrecision_Custom;
        public double Precision_Custom;

        public string TextFileOutputPath;
        public bool TextFileOutput;
        public bool ShowNoteWarning;
    }
}
