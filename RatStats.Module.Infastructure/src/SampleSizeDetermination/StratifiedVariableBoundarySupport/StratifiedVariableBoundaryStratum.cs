/*
 * Computes per-stratum statistics from the amounts in DataRows and keeps them in settable
 * properties. CalculateValues must run first, filling count, total, bounds, variance and the terms
 * scaled by AdjustedErrorRate and SampleSize. CalculateSheetThree then combines those with overall
 * figures to get the proportional sample, a running variance term and the effect of one more
 * sample.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RatStats.Module.Infastructure.SampleSizeDetermination.StratifiedVariableBoundarySupport
{
    public class StratifiedVariableBoundaryStratum
    {
		public int StratumNumber { get; set; }
		public string StratumLabel { get; set; }
		public int SampleSize { get; set; }
		public decimal Neyman_SampleSizeRemainder { get; set; }
		public List<StratifiedVariableBoundaryDataRow> DataRows = new List<StratifiedVariableBoundaryDataRow>();
		public long FrameCount { get; set; }
		public decimal FrameTotal { get; set; }
		public decimal FrameVariance { get; set; }
		public decimal MinimalBounds { get; set; }
		public decimal MaximumBounds { get; set; }
		public decimal AdjustedErrorRate { get; set; }
		public decimal ErrorRate { get; set; }
		public decimal PropotionalSample { get; set; }
		public decimal? ActualCountVarHelp { get; set; }
		public decimal ActualDollarVariance { get; set; }
		public decimal? ActualEstimateVarianceCorrected { get; set; }
		public decimal PossibleErrorCount { get; set; }
		public decimal RunningVariance { get; set; }
		public decimal RunningAdjustedMean { get; set; }
		public decimal? OneSampleAddedHelpA { get; set; }
		public decimal? OneSampleAddedHelpB { get; set; }
		public decimal OptimumAllocationHelp { get; set; }
		public decimal Simulation_StratCount { get; set; }
		public decimal Simulation_StratCountOld { get; set; }
		public decimal Simulation_SampleSize { get; set; }
		public decimal Simulation_SampleSizeOld { get; set; }
		public decimal Simulation_SampleSizeRemainder { get; set; }

		/// <summary>
		/// Reads FrameCount, FrameTotal and the variances that CalculateValues sets;
		/// OverallFrameCount must be non-zero.
		/// </summary>
		public void CalculateSheetThree(long OverallSampleSize, long OverallFrameCount, decimal OverallAdjustedMean, decimal? OverallActualEstimateVarianceCorrected, decimal? ActualDollarStandardError)
		{
			// Sample share in proportion to frame size, e.g. 100 * 250 / 1000 = 25; the product is
			// taken in long first.
			PropotionalSample = (decimal)(OverallSampleSize * FrameCount) / OverallFrameCount;
			RunningVariance = ((ActualDollarVariance * FrameCount) + (((AdjustedErrorRate * FrameTotal) / FrameCount - OverallAdjustedMean) * ((AdjustedErrorRate * FrameTotal) / FrameCount - OverallAdjustedMean) * FrameCount));
			// Null when either corrected variance is null, as happens when SampleSize was zero.
			var varHelp = OverallActualEstimateVarianceCorrected  - ActualEstimateVarianceCorrected;
			var denHelp = (FrameCount * (FrameCount - (SampleSize + 1)) * ActualDollarVariance) / (SampleSize + 1);
			OneSampleAddedHelpA = varHelp + denHelp;

			var test = OneSampleAddedHelpA;

			if (test == null)
			{
				test = null;
				OneSampleAddedHelpB = test;
				return;
			}

			test = OneSampleAddedHelpA;
			var comparisonExpr = default(decimal);
			// Positive A with a standard error gives 1.645 * (error - sqrt(A)), e.g. 1.645 * (10 -
			// 8) = 3.29 for A = 64. With no standard error the result is null. Zero or negative A
			// gives zero and skips the square root.
			if ((test.GetValueOrDefault() > comparisonExpr) && test.HasValue)
			{
				if (ActualDollarStandardError != null)
				{
					double check1 = 1.645;
					var check2 = (double)ActualDollarStandardError.Value;
					test = OneSampleAddedHelpA;
					OneSampleAddedHelpB = (decimal)(check1 * (check2 - Math.Sqrt((double)test.Value)));
				}
				else
				{
					test = null;
					OneSampleAddedHelpB = test;
				}
			}
			else
			{
				var defaultt = default(decimal);
				OneSampleAddedHelpB = defaultt;
			}

		}
		public void CalculateValues()
		{
			// DataRows must be non-empty: First throws otherwise, and the divisions by FrameCount
			// need it. The bounds come from the first and last rows, so they are the minimum and
			// maximum only when the rows are sorted by Amount.
			FrameCount = DataRows.Count;
			FrameTotal = DataRows.Sum(d => d.Amount);
			MinimalBounds = DataRows.First().Amount;
			MaximumBounds = DataRows.Last().Amount;
			FrameVariance = VarianceP(DataRows.Select(d => d.Amount));
			RunningAdjustedMean = AdjustedErrorRate * FrameTotal;

			//actual count var help
			if (SampleSize != 0)
			{
				// Uses the form N(N - n)p(1 - p)/n and is left null when SampleSize is zero.
				ActualCountVarHelp = (FrameCount * (FrameCount - SampleSize) * AdjustedErrorRate) * (decimal.One - AdjustedErrorRate) / SampleSize;
			}
			else
			{
				ActualCountVarHelp = null;
			}

			// Computed as p(σ² + μ²) - p²μ², e.g. p = 0.1, σ² = 4, μ = 10 gives 10.4 - 1 = 9.4.
			ActualDollarVariance = AdjustedErrorRate * ((FrameVariance + (FrameTotal / FrameCount) * (FrameTotal / FrameCount)))
				- ((FrameTotal / FrameCount) * (FrameTotal / FrameCount)) * (AdjustedErrorRate * AdjustedErrorRate);

			if (SampleSize != 0)
			{
				ActualEstimateVarianceCorrected = (FrameCount * (FrameCount - SampleSize) * ActualDollarVariance) / SampleSize;
			}
			else
			{
				ActualEstimateVarianceCorrected = null;
			}


			PossibleErrorCount = AdjustedErrorRate * FrameCount;
			OptimumAllocationHelp = (decimal)(FrameCount * Math.Sqrt((double)ActualDollarVariance));
		}
		private double Variance(IEnumerable<double> source)
		{
			double avg = source.Average();
			return source.Aggregate(0.0, (total, next) => total += Math.Pow(next - avg, 2)) / (source.Count() - 1);
		}
		/// <summary>
		/// Population variance: the squared deviations are summed in double and divided by the
		/// count. For example {2, 4} has mean 3 and gives 2 / 2 = 1.
		/// </summary>
		private decimal VarianceP(IEnumerable<decimal> source)
		{
			decimal avg = source.Average();
			return (decimal)source.Aggregate(0.0, (total, next) => total += Math.Pow((double)(next - avg), 2)) / source.Count();
		}
	}
}
