/*
 * Working copy of one data row for a simulation run; ErrorAmount is reset to Amount, zeroed or
 * kept on each run.
 */
namespace RatStats.Module.Infastructure.SampleSizeDetermination.FrameDistributionSupport
{
    public class FrameDistributionSampler
    {
        public int Value { get; set; }
        public bool Used { get; set; }
        public decimal Amount { get; set; }
        public decimal ErrorAmount { get; set; }
        public int RowNumber { get; set; }
    }
}
