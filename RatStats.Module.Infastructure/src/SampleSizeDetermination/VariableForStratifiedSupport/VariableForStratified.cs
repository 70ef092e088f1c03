/*
 * Holds the whole state of a stratified variable sample-size run: output options, which confidence
 * levels and precisions to include, the total-sample-size choice, z values, universe totals and
 * intermediate sums, the list of strata, overall ConfidenceLimit results per level and three
 * warning flags.
 */
using RatStats.Module.Infastructure.Enums;
using System;
using System.Collections.Generic;

namespace RatStats.Module.Infastructure.SampleSizeDetermination.VariableForStratifiedSupport
{
    public class VariableForStratified
    {
        public System.DateTime LogTime;
        public String TextFileOutputPath;
        public bool TextFileOutput;

        public bool IncludeConfidenceLevel_80;
        public bool IncludeConfidenceLevel_90;
        public bool IncludeConfidenceLevel_95;
        public bool IncludeConfidenceLevel_99;

        public bool IncludePrecision_1;
        public bool IncludePrecision_2;
        public bool IncludePrecision_5;
        public bool IncludePrecision_10;
        public bool IncludePrecision_15;
        public bool IncludePrecision_Custom;

        public SampleSizeStratifedTotalSampleType TotalSampleSizeKnown;



        /// <summary>
        /// Starts as an empty string rather than null, so it can be read before any input without a
        /// null check.
        /// </summary>
        public String Precision_Custom_Text = "";


        /// <summary>
        /// These are two-sided standard normal z values at five decimals. For example, 95 percent
        /// leaves 2.5 percent in each tail, giving 1.95996. They are settable, so a caller can
        /// replace them.
        /// </summary>
        public decimal ZVAL80 { get; set; } = 1.28155M;
        public decimal ZVAL90 { get; set; } = 1.64485M;
        public decimal ZVAL95 { get; set; } = 1.95996M;
        public decimal ZVAL99 { get; set; } = 2.57583M;

        /// <summary>
        /// Only the five overall ConfidenceLimit objects are built here; Strata stays null until a
        /// caller assigns a list.
        /// </summary>
        public VariableForStratified()
        {
            OverallConfidenceLimit_EightyPercent = new ConfidenceLimit();
            OverallConfidenceLimit_NinetyPercent = new ConfidenceLimit();
            OverallConfidenceLimit_NinetyFivePercent = new ConfidenceLimit();
            OverallConfidenceLimit_NinetyNinePercent = new ConfidenceLimit();
            OverallConfidenceLimit_CustomPercent = new ConfidenceLimit();
        }
        public decimal TotalMean { get; set; }
        public decimal TotalStdDeviation { get; set; }
        public decimal TotalUniverse { get; set; }
        public decimal SUMPRODUCT { get; set; }
        public decimal STRTOTAL { get; set; }
        public decimal SUMONE { get; set; }
        public decimal SUMTWO { get; set; }
        public decimal SUMTHREE { get; set; }
        public decimal ESTMEAN { get; set; }
        public decimal ESTSTDDEV { get; set; }
        public List<Stratum> Strata { get; set; }

        public ConfidenceLimit OverallConfidenceLimit_EightyPercent { get; set; }
        public ConfidenceLimit OverallConfidenceLimit_NinetyPercent { get; set; }
        public ConfidenceLimit OverallConfidenceLimit_NinetyFivePercent { get; set; }
        public ConfidenceLimit OverallConfidenceLimit_NinetyNinePercent { get; set; }
        public ConfidenceLimit OverallConfidenceLimit_CustomPercent { get; set; }

        public decimal TotalSampleSize { get; set; }
        public long ActualTotalSampleSize { get; set; }
        /// <summary>
        /// Unlike the four fixed z values, this has no default and is zero until set.
        /// </summary>
        public decimal ZVALCUSTOM { get; set; }

        /// <summary>
        /// The three warning flags start false, the bool default.
        /// </summary>
        public bool SampleSizeUnderThirtyWarning { get; set; }

        public bool SampleSizeGreaterThanUniverseWarning { get; set; }

        public bool SampleSizeRoundingWarning { get; set; }
    }
}
