using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics.Distributions;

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

        /// <summary>
        /// The empirical-likelihood interval for θ = Σ W_h·mean_h (one sample with weight 1 gives
        /// the mean): the values of θ where −2 log R(θ) reaches the chi-square (1 df) quantile at
        /// the two-sided level. R(θ) is profiled over the stratum means: with one multiplier ν,
        /// stratum h takes λ_h = −ν·W_h / (2·n_h) and the mean μ_h where Σ d/(1 + λ_h·d) = 0
        /// (d = x − μ_h), ν being chosen so that Σ W_h·μ_h = θ; then −2 log R = Σ 2·Σ log(1 + λ_h·d).
        /// Limits and point estimate are on the mean scale.
        /// </summary>
        public static EmpiricalLikelihoodConfidenceInterval Calculate(IList<double[]> samples, IList<double> weights, decimal twoSidedConfidenceLevelPercent)
        {
            var result = new EmpiricalLikelihoodConfidenceInterval { TwoSidedConfidenceLevelPercent = twoSidedConfidenceLevelPercent };
            if (samples.Any(x => x.Length == 0) || samples.All(x => x.Max() == x.Min()))
            {
                result.ErrorMessage = "An empirical likelihood interval needs a sample of two or more values that are not all equal.";
                return result;
            }
            double z = Normal.InvCDF(0, 1, 1 - (1 - (double)twoSidedConfidenceLevelPercent / 100) / 2);
            double target = z * z;
            double estimate = samples.Select((x, h) => weights[h] * x.Average()).Sum();
            double lowest = samples.Select((x, h) => weights[h] * x.Min()).Sum();
            double highest = samples.Select((x, h) => weights[h] * x.Max()).Sum();

            double lower = Bisect(lowest, estimate, theta => Statistic(samples, weights, theta) > target);
            double upper = Bisect(estimate, highest, theta => Statistic(samples, weights, theta) < target);
            result.LowerChiSquareTarget = result.UpperChiSquareTarget = (decimal)target;
            result.LowerLimit = (decimal)lower;
            result.UpperLimit = (decimal)upper;
            result.PointEstimate = (decimal)estimate;
            result.ELlower = (decimal)Statistic(samples, weights, lower);
            result.ELupper = (decimal)Statistic(samples, weights, upper);
            result.Success = true;
            return result;
        }

        /// <summary>The point between a and b where "before" stops holding, "before" holding at a.</summary>
        private static double Bisect(double a, double b, Func<double, bool> before)
        {
            for (int i = 0; i < 200 && a < b; i++)
            {
                double middle = (a + b) / 2;
                if (middle <= a || middle >= b)
                {
                    break;
                }
                if (before(middle))
                {
                    a = middle;
                }
                else
                {
                    b = middle;
                }
            }
            return (a + b) / 2;
        }

        /// <summary>−2 log R(θ), profiled over the stratum means.</summary>
        private static double Statistic(IList<double[]> samples, IList<double> weights, double theta)
        {
            Func<double, double> thetaOf = nu => samples.Select((x, h) => weights[h] * Mean(x, -nu * weights[h] / (2 * x.Length))).Sum();
            double estimate = thetaOf(0);
            double step = theta < estimate ? -1 : 1, nu = step;
            while (Math.Abs(nu) < 1e300 && (step < 0 ? thetaOf(nu) > theta : thetaOf(nu) < theta))
            {
                nu *= 2;
            }
            double found = Bisect(Math.Min(0, nu), Math.Max(0, nu), v => thetaOf(v) < theta);
            double statistic = 0;
            for (int h = 0; h < samples.Count; h++)
            {
                double lambda = -found * weights[h] / (2 * samples[h].Length);
                double mu = Mean(samples[h], lambda);
                statistic += 2 * samples[h].Sum(v => Math.Log(1 + lambda * (v - mu)));
            }
            return statistic;
        }

        /// <summary>
        /// The μ where Σ (x − μ)/(1 + λ(x − μ)) = 0 with every 1 + λ(x − μ) positive; the mean for
        /// λ = 0, and the one value of a sample whose values are all equal.
        /// </summary>
        private static double Mean(double[] x, double lambda)
        {
            double min = x.Min(), max = x.Max();
            if (lambda == 0 || min == max)
            {
                return lambda == 0 ? x.Average() : min;
            }
            double lo = lambda < 0 ? Math.Max(min, max + 1 / lambda) : min;
            double hi = lambda > 0 ? Math.Min(max, min + 1 / lambda) : max;
            return Bisect(lo, hi, mu => x.Sum(v => (v - mu) / (1 + lambda * (v - mu))) > 0);
        }
    }
}
