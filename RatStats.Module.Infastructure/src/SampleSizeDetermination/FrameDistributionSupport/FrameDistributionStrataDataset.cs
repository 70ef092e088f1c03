/*
 * Input data for the frame distribution simulation: a dataset holds all rows, each with row
 * number, amount, stratum label and sample size, and a stratum groups the rows sharing a label
 * with the counts and finite factor the simulation reads. Both list fields start empty rather than
 * null.
 */
using System;
using System.Collections.Generic;

namespace RatStats.Module.Infastructure.SampleSizeDetermination.FrameDistributionSupport
{
    public class FrameDistributionStrata
    {
        public int StrataNumber { get; set; }
        public decimal Amount { get; set; }
        public string StrataLabel { get; set; }
        public decimal OverallFrameCount { get; set; }
        public decimal TotalSampleSize { get; set; }
        public decimal? FiniteHelp { get; set; }
        public decimal ZVAL { get; set; }
        public decimal SampleSize { get; set; }
        public List<FrameDistributionDataRow> DataRows = new List<FrameDistributionDataRow>();
    }

    public class FrameDistributionDataset
    {
        public string DataFilePath { get; set; }
        public List<FrameDistributionDataRow> DataRows = new List<FrameDistributionDataRow>();
    }

    public class FrameDistributionDataRow : IComparable<FrameDistributionDataRow>
    {
        public int RowNumber { get; set; }
        public decimal Amount { get; set; }
        public string Label { get; set; }
        public int StrataNumber { get; set; }
        public decimal FrameCount { get; set; }
        public decimal SampleSize { get; set; }
        /// <summary>
        /// Written by the simulation on each sampled row, so it holds the value from the last run
        /// sampled.
        /// </summary>
        public decimal ErrorAmount { get; set; }

        /// <summary>
        ///     Used for Default sorting support in the OrderBy(). 
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(FrameDistributionDataRow other)
        {
            // Orders rows by Amount alone; passing null throws, since other.Amount is read.
            return Amount.CompareTo(other.Amount);
        }
    }
}
