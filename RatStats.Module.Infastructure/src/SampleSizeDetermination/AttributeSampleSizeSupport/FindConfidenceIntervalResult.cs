/*
 * Carries an attribute sample size together with its interval's upper and lower bounds and a
 * difference.
 */
namespace RatStats.Module.Infastructure.SampleSizeDetermination.AttributeSampleSizeSupport
{
    public class FindConfidenceIntervalResult
    {
        public decimal AttrSampleSize;
        public decimal Upper;
        public decimal Lower;
        public decimal difference;
    }
}
