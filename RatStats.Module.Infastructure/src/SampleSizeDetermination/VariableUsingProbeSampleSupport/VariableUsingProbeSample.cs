/*
 * Holds inputs, options and results for a variable sample-size run that starts from a universe
 * size, mean and standard deviation. It carries z values, which of five confidence levels and
 * seven precisions to include, a grid of integer sample sizes with matching text, and text-file
 * output settings. Members are plain public fields or auto-properties, so a new instance holds
 * zeros, false flags and null strings, apart from the four preset z values.
 */
using System;

namespace RatStats.Module.Infastructure.SampleSizeDetermination.VariableUsingProbeSampleSupport
{
    public class VariableUsingProbeSample
    {
        public double UniverseSize;
        public double UniverseMean;
        public double UniverseStandardDeviation;
        public DateTime LogTime;
        /// <summary>
        /// Default z values for two-sided 80, 90, 95 and 99 percent confidence, as doubles to
        /// twelve decimals; 80 percent leaves 10 percent per tail, giving 1.281551565545.
        /// </summary>
        public double ZVAL80 { get; set; } = 1.281551565545;
        public double ZVAL90 { get; set; } = 1.644853626951;
        public double ZVAL95 { get; set; } = 1.95996398454;
        public double ZVAL99 { get; set; } = 2.575829303549;
        /// <summary>
        /// Starts at zero and is not linked here to ConfidenceLevel_Custom; nothing in this class
        /// computes one from the other.
        /// </summary>
        public double ZVALCUSTOM { get; set; }
        public bool IncludeConfidenceLevel_80;
        public bool IncludeConfidenceLevel_90;
        public bool IncludeConfidenceLevel_95;
        public bool IncludeConfidenceLevel_99;
        public bool IncludeConfidenceLevel_Custom;
        public double ConfidenceLevel_Custom;

        /// <summary>
        /// Cells follow CL level then SP precision: levels 80, 90, 95, 99 and custom, and
        /// precisions 1, 2, 5, 10, 15, 25 and custom, 35 integers in all; each integer defaults to
        /// zero.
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
        /// There is one text cell per integer cell, with the same name plus _TEXT, and each is null
        /// until assigned.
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
        /// One flag per SP column, seven in all; Precision_Custom is the value behind the custom
        /// column.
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
