/*
 * Holds one stratum of a stratified variable sample-size run: its name, estimated mean, standard
 * deviation and universe size, several derived decimals, its sample size as a number and as text,
 * and one ConfidenceLimit for each of the 80, 90, 95, 99 percent and custom levels.
 */
using System;

namespace RatStats.Module.Infastructure.SampleSizeDetermination.VariableForStratifiedSupport
{
    public class Stratum
    {
        public Stratum(int Index)
        {
            // Stored as given, with no range or uniqueness check.
            this.Index = Index;
            // Building all five levels here also builds their Precision objects, so the whole
            // result grid exists before any value is filled in.
            ConfidenceLimit_EightyPercent = new ConfidenceLimit();
            ConfidenceLimit_NinetyPercent = new ConfidenceLimit();
            ConfidenceLimit_NinetyFivePercent = new ConfidenceLimit();
            ConfidenceLimit_NinetyNinePercent = new ConfidenceLimit();
            ConfidenceLimit_CustomPercent = new ConfidenceLimit();
        }
        public int Index { get; set; }
        public String Name { get; set; }
        public decimal EstimatedMean { get; set; }
        public decimal EstimatedStandardDeviation { get; set; }
        public decimal EstimatedUniverseSize { get; set; }
        public decimal EPS { get; set; }
        public decimal STRRATIO { get; set; }
        public decimal RatioOrginal { get; set; }
        public decimal MaxSW { get; set; }
        public string SampleSize_Text { get; set; }
        public long SampleSize { get; set; }
        public decimal SampleSizeRatio { get; set; }
        public ConfidenceLimit ConfidenceLimit_EightyPercent { get; set; }
        public ConfidenceLimit ConfidenceLimit_NinetyPercent { get; set; }
        public ConfidenceLimit ConfidenceLimit_NinetyFivePercent { get; set; }
        public ConfidenceLimit ConfidenceLimit_NinetyNinePercent { get; set; }
        public ConfidenceLimit ConfidenceLimit_CustomPercent { get; set; }
    }
}
