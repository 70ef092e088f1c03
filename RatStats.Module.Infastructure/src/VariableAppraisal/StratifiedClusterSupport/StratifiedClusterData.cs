/*
 * Defines the record types for stratified cluster data. Each Strata keeps its own totals,
 * estimates and list of SampleDataRow entries, and ConfidenceLimit stores one interval with a
 * T_Value multiplier. All members are plain properties and lists, with no calculations.
 */
using System;
using System.Collections.Generic;

namespace RatStats.Module.Infastructure.VariableAppraisal.StratifiedClusterSupport
{
    public class ConfidenceLimit
    {
        public double LowerLimit { get; set; }
        public double UpperLimit { get; set; }
        public double PrecisionAmount { get; set; }
        public double PrecisionPercent { get; set; }
        public double T_Value { get; set; }
    }

    public class Strata
    {
        public int LineNumber { get; set; }

        public String Identification { get; set; }
        public double SampleUniverse { get; set; }
        public double SampleSize { get; set; }

        public double TotalSampleUniverse { get; set; }
        public double TotalSampledValue { get; set; }

        public double PointEstimate { get; set; }
        public double Mean { get; set; }
        public double Variance { get; set; }
        public double StandardError { get; set; }

        /// <summary>
        /// Created empty with each Strata, so rows can be added at once without a null check.
        /// </summary>
        public List<SampleDataRow> DataRows = new List<SampleDataRow>();
    }

    public class SampleDataRow
    {
        public int LineNumber { get; set; }

        public String Identification { get; set; }
        public double SampleUniverse { get; set; }
        public double SampledValue { get; set; }
    }
}
