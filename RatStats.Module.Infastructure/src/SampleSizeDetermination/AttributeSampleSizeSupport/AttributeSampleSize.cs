/*
 * Holds the inputs and results of one attribute sample size calculation as public fields: universe
 * size, anticipated rate of occurrence, desired precision and the confidence levels to include,
 * then a numeric and a text result per level. The z properties default to the standard normal
 * two-sided critical values for 80, 90, 95 and 99 percent; the custom one stays zero until set.
 */
using System;

namespace RatStats.Module.Infastructure.SampleSizeDetermination.AttributeSampleSizeSupport
{
    public class AttributeSampleSize
    {
        public long UniverseSize;
        public decimal AnticipatedRateOfOccurrence;
        public decimal DesiredPrecisionRange;
        public DateTime LogTime;
        public bool IncludeConfidenceLevel_80;
        public bool IncludeConfidenceLevel_90;
        public bool IncludeConfidenceLevel_95;
        public bool IncludeConfidenceLevel_99;
        public bool IncludeConfidenceLevel_Custom;
        public int ConfidenceLevel_Custom;

        /// <summary>
        /// One result per confidence level, paired with the include flag of the same level above
        /// and the text field below.
        /// </summary>
        public long SampleSize_CL80;
        public long SampleSize_CL90;
        public long SampleSize_CL95;
        public long SampleSize_CL99;
        public long SampleSize_CLCUSTOM;

        public string SampleSize_CL80_TEXT;
        public string SampleSize_CL90_TEXT;
        public string SampleSize_CL95_TEXT;
        public string SampleSize_CL99_TEXT;
        public string SampleSize_CLCUSTOM_TEXT;
        public string TextFileOutputPath;
        public bool TextFileOutput;

        /// <summary>
        ///     This is Yellow Book Info Only
        /// </summary>
        public bool ShowNoteWarning;

        //based on percentages given
        public decimal ZVALCUSTOM { get; set; }

        //based on percentages given
        public decimal ZVAL80 { get; set; } = 1.28155M;

        //based on percentages given
        public decimal ZVAL90 { get; set; } = 1.64485M;

        //based on percentages given
        public decimal ZVAL95 { get; set; } = 1.95996M;

        //based on percentages given
        public decimal ZVAL99 { get; set; } = 2.57583M;
    }
}
