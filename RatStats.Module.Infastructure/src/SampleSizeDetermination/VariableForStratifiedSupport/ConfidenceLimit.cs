/*
 * Plain data for one confidence level's results: a ConfidenceLimit holds its include flag, its z
 * value, a precision percent and one Precision per precision column (one, two, five, ten, fifteen
 * and custom percent). Each Precision holds a sample size as numbers and as text, plus two warning
 * flags.
 */
namespace RatStats.Module.Infastructure.SampleSizeDetermination.VariableForStratifiedSupport
{
    public class ConfidenceLimit
    {
        public ConfidenceLimit()
        {
            Include = Include;
            // Every Precision is created up front, so any column can be read right after
            // construction without a null check.
            Precision_OnePercent = new Precision();
            Precision_TwoPercent = new Precision();
            Precision_FivePercent = new Precision();
            Precision_TenPercent = new Precision();
            Precision_FifteenPercent = new Precision();
            Precision_CustomPercent = new Precision();
        }
        public bool Include { get; set; }
        public decimal Precision_Percent { get; set; }
        public Precision Precision_OnePercent { get; set; }
        public Precision Precision_TwoPercent { get; set; }
        public Precision Precision_FivePercent { get; set; }
        public Precision Precision_TenPercent { get; set; }
        public Precision Precision_FifteenPercent { get; set; }
        public Precision Precision_CustomPercent { get; set; }
        public decimal Z_Value { get; set; }
    }

    public class Precision
    {
        public Precision()
        {
            STRSAMPSIZE = -99;
            DisplayUnderThirtyWarning = false;
            DisplayGreaterThanUniverseWarning = false;
        }
        public decimal STRSAMPSIZE { get; set; }
        public decimal SAMPSIZE { get; set; }
        public string STRSAMPLESIZETEXT { get; set; }
        public bool DisplayUnderThirtyWarning { get; set; }
        public bool DisplayGreaterThanUniverseWarning { get; set; }
    }
}
