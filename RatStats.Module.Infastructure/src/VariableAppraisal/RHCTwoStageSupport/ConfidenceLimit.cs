/*
 * Holds one confidence interval as decimal values: lower and upper limits, precision amount and
 * percent, and z multiplier.
 */
namespace RatStats.Module.Infastructure.VariableAppraisal.RHCTwoStageSupport
{
    public class ConfidenceLimit
    {
        public decimal LowerLimit { get; set; }
        public decimal UpperLimit { get; set; }
        public decimal PrecisionAmount { get; set; }
        public decimal PrecisionPercent { get; set; }
        public decimal Z_Value { get; set; }
    }
}
