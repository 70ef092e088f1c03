using System;
using System.Collections.Generic;
using System.Linq;
using RatStats.Module.Infastructure.VariableAppraisal.TwoStageUnrestrictedSupport;

namespace RatStats.Module.Infastructure
{
    /// <summary>
    /// A sample of values from a universe: the base of the unrestricted report data and of each
    /// stratum of a stratified appraisal, and the statistics the two reports show for each of the
    /// examined, audited and difference groups.
    /// </summary>
    public class VariableAppraisalDataSet
    {
        /// <summary>
        /// Sum, mean, sample standard deviation, skewness and kurtosis (as Excel's SKEW and KURT
        /// give them; 0 for fewer than 3 and 4 values), the standard error of the mean with the
        /// finite-population correction √((N−n)/N), the point estimate mean × N, and the
        /// 80/90/95 % limits with Student's t for n − 1 degrees of freedom: the precision amount
        /// on the mean scale, the limits on the total scale, the precision percent as a fraction of
        /// the point estimate. The empirical-likelihood interval is at the two-sided level given.
        /// </summary>
        public static UnrestrictedVariableAppraisalGroupData CalculateGroup(IList<double> values, long universeSize, decimal twoSidedConfidenceLevelPercent)
        {
            var group = new UnrestrictedVariableAppraisalGroupData();
            int n = values.Count;
            group.Group_Sum = values.Sum();
            group.Group_NonZero = values.Count(v => v != 0);
            if (n == 0)
            {
                return group;
            }
            double mean = group.Group_Sum / n;
            group.Group_Mean = mean;
            double m2 = values.Sum(v => Math.Pow(v - mean, 2));
            group.Group_StandardDeviation = n > 1 ? Math.Sqrt(m2 / (n - 1)) : 0;
            double s = group.Group_StandardDeviation;
            if (s > 0 && n > 2)
            {
                group.Group_SkewAmt = (double)n / ((n - 1) * (n - 2)) * values.Sum(v => Math.Pow((v - mean) / s, 3));
            }
            if (s > 0 && n > 3)
            {
                group.Group_KurtAmt = (double)n * (n + 1) / ((n - 1.0) * (n - 2) * (n - 3)) * values.Sum(v => Math.Pow((v - mean) / s, 4))
                    - 3.0 * (n - 1) * (n - 1) / ((n - 2.0) * (n - 3));
            }
            group.Group_StandardError = s / Math.Sqrt(n) * Math.Sqrt((universeSize - n) / (double)universeSize);
            group.Group_PointEstimate = mean * universeSize;
            SetLimits(group.EightyPercent_Confidence, group, 80, n, universeSize);
            SetLimits(group.NinetyPercent_Confidence, group, 90, n, universeSize);
            SetLimits(group.NinetyFivePercent_Confidence, group, 95, n, universeSize);
            group.EmpiricalLikelihood_Confidence = EmpiricalLikelihoodConfidenceInterval.Calculate(new[] { values.ToArray() }, new[] { 1.0 }, twoSidedConfidenceLevelPercent);
            return group;
        }

        private static void SetLimits(ConfidenceLimit limit, UnrestrictedVariableAppraisalGroupData group, double level, int n, long universeSize)
        {
            limit.T_Value = n > 1 ? new TValue().CalculateT(level, n - 1).GetValueOrDefault() : 0;
            limit.PrecisionAmount = limit.T_Value * group.Group_StandardError;
            limit.LowerLimit = group.Group_PointEstimate - limit.PrecisionAmount * universeSize;
            limit.UpperLimit = group.Group_PointEstimate + limit.PrecisionAmount * universeSize;
            limit.PrecisionPercent = group.Group_PointEstimate != 0 ? limit.PrecisionAmount * universeSize / group.Group_PointEstimate : 0;
        }
    }

    /// <summary>The statistics of one group (examined, audited or difference) of a sample or of all strata.</summary>
    public class UnrestrictedVariableAppraisalGroupData
    {
        public double Group_Sum;
        public int Group_NonZero;
        public double Group_Mean;
        public double Group_StandardDeviation;
        public double Group_SkewAmt;
        public double Group_KurtAmt;
        public double Group_StandardError;
        public double Group_PointEstimate;
        public ConfidenceLimit EightyPercent_Confidence = new ConfidenceLimit();
        public ConfidenceLimit NinetyPercent_Confidence = new ConfidenceLimit();
        public ConfidenceLimit NinetyFivePercent_Confidence = new ConfidenceLimit();
        public EmpiricalLikelihoodConfidenceInterval EmpiricalLikelihood_Confidence = new EmpiricalLikelihoodConfidenceInterval();
    }
}
