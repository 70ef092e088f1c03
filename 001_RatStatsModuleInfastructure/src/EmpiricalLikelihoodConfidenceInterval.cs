namespace RatStats.Module.Infastructure
{
    /// <summary>
    /// Result of an empirical likelihood interval. When Success is false, ErrorMessage explains why
    /// and the limits should not be used.
    /// </summary>
    public class EmpiricalLikelihoodConfidenceInterval
    {
        public bool Success { get; set; }
        public decimal TwoSidedConfidenceLevelPercent { get; set; }
        public string ErrorMessage { get; set; }
        public decimal ELlower { get; set; }
        public decimal LowerLimit { get; set; }
        public decimal ELupper { get; set; }
        public decimal UpperLimit { get; set; }
        /// <summary>
        /// These are the chi-square targets used to locate the lower and upper limits.
        /// </summary>
        public decimal LowerChiSquareTarget { get; set; }
        public decimal UpperChiSquareTarget { get; set; }
        public decimal PointEstimate { get; set; }
    }
}
