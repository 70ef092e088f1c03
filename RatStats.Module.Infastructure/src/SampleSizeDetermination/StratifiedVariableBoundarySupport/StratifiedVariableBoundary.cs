/*
 * Divides a dataset's rows into strata, allocates a total sample size among the strata, and
 * computes per-stratum and overall precision figures. Strata can come from row labels, from
 * equal-width slices of the sorted rows, or from a random search over contiguous boundaries in the
 * sorted rows that minimizes an objective picked by the optimization type. Sample sizes come from
 * that search, from a share of rows, or from the Neyman or proportional allocation. Every
 * stratification path and both allocations end in Calculate. The search keeps its state in the
 * Simulation_ members and in stratum fields, and reports progress through an atomically
 * incremented counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RatStats.Module.Infastructure.Enums;
using Microsoft.VisualBasic;

namespace RatStats.Module.Infastructure.SampleSizeDetermination.StratifiedVariableBoundarySupport
{
	/// <summary>
	/// Mutable holder for inputs, strata, search state and results; ProportionalAllocation reads
	/// OverallFrameCount, which only a prior Calculate sets.
	/// </summary>
	public class StratifiedVariableBoundary
	{
		//user entered values
		public DateTime RecordLogTime { get; set; }
		/// <summary>
		/// StratifyByLabel and StratifyForVariableEstimate replace this list, while
		/// StratifyForAttributeEstimate appends to whatever it already holds.
		/// </summary>
		public List<StratifiedVariableBoundaryStratum> Strata = new List<StratifiedVariableBoundaryStratum>();
		/// <summary>
		/// Label stratification overwrites this with the number of distinct labels.
		/// </summary>
		public int UserRequestedStrataCount { get; set; }
		public int UserRequestedSampleSize { get; set; }
		public StratifiedVariableBoundaryOptimizationType UserRequestedOptimizationType { get; set; }
		/// <summary>
		/// Used as a proportion p: as p(1 − p) in the standard errors, and as the weight on amounts
		/// in the search's spread formula.
		/// </summary>
		public decimal UserRequestedErrorRate { get; set; }
		public decimal StrataWidth { get; set; }

		//calculated values
		public int OverallFrameCount { get; set; }
		public decimal OverallFrameTotal { get; set; }
		public decimal OverallFrameVariance { get; set; }

		public decimal OverallMinimalBounds { get; set; }
		public decimal OverallMaximumBounds { get; set; }
		/// <summary>
		/// Sum of the stratum sample sizes, set by CalculateOverallValues.
		/// </summary>
		public long OverallSampleSize { get; set; }

		//page 3 values
		public decimal OverallAdjustedMean { get; set; }
		public decimal OverallAdjustedVariance { get; set; }
		public decimal? OverallActualEstimateVarianceCorrected { get; set; }
		public decimal? ActualCountStandardError { get; set; }
		public decimal? ActualDollarStandardError { get; set; }
		public decimal? DollarUnitDollarStandardError { get; set; }
		public decimal? SimpleRandomSampleCountStandardError { get; set; }
		public decimal? SimpleRandomSampleDollarStandardError { get; set; }
		public decimal PossiblePointEstimate { get; set; }
		public decimal? PossibleLowerLimit { get; set; }
		public decimal? LowerLowerLimit { get; set; }
		public decimal? SRS_VariableEstimate { get; set; }
		public decimal? SRS_AttributeEstimate { get; set; }
		public decimal? DUS_VariableEstimate { get; set; }

		//undocumented VBA values
		public decimal Simulation_AllCount { get; set; }
		public decimal Simulation_CurrValue { get; set; }
		public decimal Simulation_OldValue { get; set; }
		public decimal Simulation_ExpectedErrorAmount { get; set; }
		public decimal Simulation_FailCount { get; set; }
		public decimal Simulation_UniMean { get; set; }
		/// <summary>
		/// Half-width of a random cutoff move; starts at the row count and is adapted from the
		/// failure rate.
		/// </summary>
		public long Simulation_JStep { get; set; }
		public int Simulation_UniCount { get; set; }
		/// <summary>
		/// Search columns below this propose whole new random layouts; from this column on, single
		/// cutoffs are nudged.
		/// </summary>
		public int Simulation_RMax { get { return 1000; } }
		/// <summary>
		/// A field rather than a property so Interlocked.Increment can take it by ref; it grows by
		/// one per search column, 2000 per run.
		/// </summary>
		public int TaskStagesCompleted;
		public double? RandomizerSeed { get; set; }
		/// <summary>
		/// Per stratum, true once its sample size was capped at its row count; capped strata are
		/// left out when the remaining sample is split.
		/// </summary>
		public List<Boolean> Simulation_FixCheck { get; set; }
		/// <summary>
		/// Holds k+1 one-based row positions; stratum i covers rows cutoffs[i-1] to cutoffs[i]-1,
		/// so [1,4,7,11] gives counts 3, 3 and 4.
		/// </summary>
		public List<long> Simulation_cutoffs { get; set; }
		/// <summary>
		/// Layout of the best accepted candidate; a failed candidate is reset to these positions.
		/// </summary>
		public List<long> Simulation_cutoffsold { get; set; }
		public List<decimal> Simulation_StrataSampleSize { get; set; }
		public List<decimal> Simulation_StrataSampleSizeOld { get; set; }


		public DateTime StartTime { get; set; }
		public DateTime EndTime { get; set; }

		public StratifiedVariableBoundaryDataset DS { get; set; }

		/// <summary>
		/// Splits the requested sample in proportion to each stratum's OptimumAllocationHelp, then
		/// hands out the shortfall by largest fractional remainder.
		/// </summary>
		public void NeymanAllocation()
		{
			decimal helpSum = Strata.Sum(s => s.OptimumAllocationHelp);
			
			foreach (StratifiedVariableBoundaryStratum s in Strata)
			{
				// Decimal.ToInt32 truncates: helps 1, 2, 3 with sample 10 give 1.67→1, 3.33→3,
				// 5→5, with remainders .67, .33 and 0.
				s.SampleSize = Decimal.ToInt32(((s.OptimumAllocationHelp / helpSum) * UserRequestedSampleSize));
				s.Neyman_SampleSizeRemainder = ((s.OptimumAllocationHelp / helpSum) * UserRequestedSampleSize) - s.SampleSize;
			}

			// Continuing the example, the sum is 9, so the stratum with remainder .67 gets one
			// more, reaching 10; strata with zero remainder are never picked, so the loop can end
			// short of the request.
			while (Strata.Sum(s => s.SampleSize) < UserRequestedSampleSize)
			{
				StratifiedVariableBoundaryStratum currentStratum = Strata.Where(s => s.Neyman_SampleSizeRemainder != 0).OrderByDescending(s => s.Neyman_SampleSizeRemainder).FirstOrDefault();

				if (currentStratum == null){break;}

				if (currentStratum.SampleSize < currentStratum.FrameCount)
				{
					currentStratum.SampleSize++;
				}
				
				// The remainder is cleared even when the stratum is full, so the next pass moves
				// on to another stratum instead of picking it again.
				currentStratum.Neyman_SampleSizeRemainder = 0;
			}

			foreach (StratifiedVariableBoundaryStratum s in Strata)
			{
				// Caps any stratum whose share exceeded its row count; rows freed this way are not
				// handed to other strata.
				if (s.SampleSize > s.FrameCount) { s.SampleSize = (int)s.FrameCount; }
			}

			Calculate();
		}
		/// <summary>
		/// Shares follow row counts: 50, 30 and 20 of 100 rows with sample 15 give 7, 4 and 3, and
		/// the tie between the .5 remainders goes to the earlier stratum, since OrderByDescending
		/// keeps list order, making it 8.
		/// </summary>
		public void ProportionalAllocation()
		{
			foreach (StratifiedVariableBoundaryStratum s in Strata)
			{
				s.SampleSize = Decimal.ToInt32(((Decimal)s.FrameCount / OverallFrameCount) * UserRequestedSampleSize);
				s.Neyman_SampleSizeRemainder = (((Decimal)s.FrameCount / OverallFrameCount) * UserRequestedSampleSize) - s.SampleSize;
			}

			while (Strata.Sum(s => s.SampleSize) < UserRequestedSampleSize)
			{
				// As in the Neyman loop, zero remainders are filtered out, so the loop ends once
				// no nonzero remainder is left.
				StratifiedVariableBoundaryStratum currentStratum = Strata.Where(s => s.Neyman_SampleSizeRemainder != 0).OrderByDescending(s => s.Neyman_SampleSizeRemainder).FirstOrDefault();

				if (currentStratum == null) { break; }

				if (currentStratum.SampleSize < currentStratum.FrameCount)
				{
					currentStratum.SampleSize++;
				}

				currentStratum.Neyman_SampleSizeRemainder = 0;
			}

			Calculate();
		}

		/// <summary>
		/// Makes one stratum per distinct label, each with every row carrying that label, and
		/// returns 1.
		/// </summary>
		public int StratifyByLabel()
		{
			Simulation_UniMean = DS.DataRows.Average(d => d.Amount) * UserRequestedErrorRate;
			Strata = new List<StratifiedVariableBoundaryStratum>();
			Simulation_UniCount = DS.DataRows.Count;

			List<string> StratumLabels = DS.DataRows.Select(d => d.Label).Distinct().ToList();
			UserRequestedStrataCount = StratumLabels.Count;

			for (int i = 0; i < UserRequestedStrataCount; i++)
			{
				StratifiedVariableBoundaryStratum S = new StratifiedVariableBoundaryStratum();

				S.StratumNumber = i+1;
				S.StratumLabel = StratumLabels[i];
				// ToList runs inside the iteration, so the lambda reads the current i before the
				// loop moves on.
				S.DataRows = DS.DataRows.Where(d => d.Label == StratumLabels[i]).ToList();

				S.FrameCount = S.DataRows.Count;
				S.AdjustedErrorRate = UserRequestedErrorRate;

				Strata.Add(S);
			}

			Calculate();

			return 1;
		}
		/// <summary>
		/// Searches for stratum boundaries over the sorted rows: random layouts first, then local
		/// moves, keeping a candidate only when the objective from TakeAStep strictly drops. Strata
		/// are then cut from the best layout and given its sample sizes.
		/// </summary>
		public int StratifyForVariableEstimate()
		{
			// Strata are contiguous slices of this order, and CreateDistinctCutoff compares
			// neighbouring rows in it.
			DS.DataRows.Sort();
			//STRATIFY_FOR_VARIABLE_ESTIMATE
			Simulation_UniMean = DS.DataRows.Average(d => d.Amount) * UserRequestedErrorRate;
			Strata = new List<StratifiedVariableBoundaryStratum>();

			// Rnd with a negative argument followed by Randomize with a seed makes the VB
			// generator repeat its sequence for equal seeds; RandomizerSeed must be set, or the
			// cast throws.
			VBMath.Rnd(-1);
			VBMath.Randomize((double)RandomizerSeed);


			Simulation_UniCount = DS.DataRows.Count;
			Simulation_cutoffs = new List<long>();
			Simulation_JStep = Simulation_UniCount;

			Simulation_cutoffs = StratifyForVariableEstimate_ProposeInitialCutOff();
			Simulation_cutoffsold = Simulation_cutoffs;

			//CREATING_STRATA
			for (int i = 0; i < UserRequestedStrataCount; i++)
			{
				StratifiedVariableBoundaryStratum S = new StratifiedVariableBoundaryStratum();
				S.StratumNumber = -1;
				S.FrameCount = 0;
				Strata.Add(S);
			}

			//SETTING_COUNTERS
			for (int i = 1; i <= UserRequestedStrataCount; i++)
			{
				Strata[i - 1].Simulation_StratCount = Simulation_cutoffs[i] - Simulation_cutoffs[i - 1];

				// Stops at the first stratum under 2 rows, leaving later counts as they were.
				if (Strata[i - 1].Simulation_StratCount < 2)
				{
					break;
				}
			}
			for (int i = 0; i < Strata.Count; i++)
			{
				Strata[i].Simulation_StratCountOld = Strata[i].Simulation_StratCount;
			}

			//SIMULATION_SETTINGS
			Simulation_AllCount = 0;
			Simulation_FailCount = 0;
			
			for (int i = 0; i < Strata.Count; i++)
			{
				Strata[i].Simulation_StratCountOld = Strata[i].Simulation_StratCount;
			}

			Simulation_FixCheck = new List<bool>();

			for (int i = 0; i < UserRequestedStrataCount; i++) { Simulation_FixCheck.Add(false); }

			for (int i = 0; i < Strata.Count; i++)
			{
				// Starts from an even split, for example 100 over 3 strata gives 33.33 each.
				Strata[i].Simulation_SampleSize = UserRequestedSampleSize / (decimal)UserRequestedStrataCount;
			}

			// Caps strata at their row count and returns what is left to share; up to two rounds
			// re-split that remainder among uncapped strata.
			decimal Sim_Fix = StratifyForVariableEstimate_FixSampleSize();

			for (int i = 0; i < 2; i++)
			{
				if (Sim_Fix > 1)
				{
					StratifyForVariableEstimate_AllocHelp(Sim_Fix);
					Sim_Fix = StratifyForVariableEstimate_FixSampleSize();
				}
			}

			StratifyForVariableEstimate_RoundSampleSize();

			for (int i = 0; i < Strata.Count; i++)
			{
				Strata[i].Simulation_StratCountOld = Strata[i].Simulation_StratCount;

			}

			// Baseline objective that the first candidate must beat strictly.
			Simulation_OldValue = StratifyForVariableEstimate_TakeAStep();

			long Sim_RSteps = 1000;
			// 2000 columns; each column tries one candidate per interior cutoff.
			for (long Col = 1; Col <= Sim_RSteps * 2; Col++)
			{
				Interlocked.Increment(ref TaskStagesCompleted);

				// After column 1000 and more than 20 trials, the step width adapts: 5 failures in
				// 25 trials (.2) widens 100 to 175, while a rate above .8 shrinks 100 to 61.
				if (Simulation_AllCount > 20 && Col >= Sim_RSteps)
				{
					if (Simulation_FailCount / Simulation_AllCount < .4m)
					{
						Simulation_JStep = (long)(Simulation_JStep * 1.75);
					}
					else if (Simulation_FailCount / Simulation_AllCount > .8m)
					{
						Simulation_JStep = (long)(Simulation_JStep * .6) + 1;
					}

					if (Simulation_JStep > Simulation_UniCount) { Simulation_JStep = Simulation_UniCount; }

					// A step below 3 is reset to the full row count rather than kept tiny.
					if (Simulation_JStep < 3) { Simulation_JStep = Simulation_UniCount; }

					Simulation_AllCount = 0;
					Simulation_FailCount = 0;
				}

				for (int i = 1; i < UserRequestedStrataCount; i++)
				{
					// Before RMax every trial redraws all cutoffs; afterwards only cutoff i moves,
					// relative to the accepted layout.
					if (Col < Simulation_RMax)
					{
						Simulation_cutoffs = StratifyForVariableEstimate_ProposeInitialCutOff();
					}
					else
					{
						Simulation_cutoffs[i] = Simulation_cutoffsold[i] + StratifyForVariableEstimate_ProposeCuttOffStep(Simulation_cutoffsold[i - 1], Simulation_cutoffsold[i], Simulation_cutoffsold[i + 1]);
					}

					//Sorting already done

					StratifyForVariableEstimate_CreateDistinctCutoff();

					// Runs after ties are pushed past boundaries, so the counts it checks match
					// the final cutoff positions.
					StratifyForVariableEstimate_ResolveStepFull();
				}
			}

			int Simulation_Ender = 0;

			// Slices the sorted rows in order by the final counts, which equal the best accepted
			// counts because failed trials restore them.
			for (int i = 0; i < UserRequestedStrataCount; i++)
			{
				Strata[i].StratumNumber = (i + 1);
				Strata[i].AdjustedErrorRate = UserRequestedErrorRate;
				Strata[i].FrameCount = (long)Strata[i].Simulation_StratCount;
				Strata[i].DataRows = DS.DataRows.GetRange(Simulation_Ender, (int)Strata[i].FrameCount);
				Simulation_Ender += (int)Strata[i].FrameCount;
				// Takes the sample sizes saved when the best layout was accepted.
				Strata[i].SampleSize = (int)Strata[i].Simulation_SampleSizeOld;
			}

			Calculate();

			return 1;
		}
		/// <summary>
		/// Exchange sort of positions 1 to k-1 only, leaving the fixed first and last cutoffs in
		/// place.
		/// </summary>
		private void StratifyForVariableEstimate_Sorter(ref List<long> ListToBeStorted)
		{

			for (int i = 1; i < UserRequestedStrataCount; i++)
			{
				for (int j = i + 1; j < UserRequestedStrataCount; j++)
				{
					if (ListToBeStorted[i] > ListToBeStorted[j])
					{
						long dumb = ListToBeStorted[i];
						ListToBeStorted[i] = ListToBeStorted[j];
						ListToBeStorted[j] = dumb;
					}
				}
			}
		}
		/// <summary>
		/// Floors the fractional sample sizes and hands the shortfall out one unit at a time by
		/// largest remainder.
		/// </summary>
		private void StratifyForVariableEstimate_RoundSampleSize()
		{
			for (int i = 0; i < Strata.Count; i++)
			{
				Strata[i].Simulation_SampleSizeRemainder = Strata[i].Simulation_SampleSize - Math.Floor(Strata[i].Simulation_SampleSize);
			}
			for (int i = 0; i < Strata.Count; i++)
			{
				Strata[i].Simulation_SampleSize = Math.Floor(Strata[i].Simulation_SampleSize);
			}

			// Each pass adds one, so the loop always ends; 33.33 ×3 for 100 floors to 99, and the
			// equal remainders send the extra unit to the first stratum, giving 34, 33, 33.
			while (Strata.Sum(s => Math.Floor(s.Simulation_SampleSize)) < UserRequestedSampleSize)
			{
				//get the strata where the remainder is the highest
				StratifiedVariableBoundaryStratum LargeStratum = Strata.OrderByDescending(s => s.Simulation_SampleSizeRemainder).FirstOrDefault();
				if (LargeStratum == null){break;}

				//increment the sample size for this stratum and zero out the remainder
				LargeStratum.Simulation_SampleSize++;
				LargeStratum.Simulation_SampleSizeRemainder = 0;				
			}
		}
		/// <summary>
		/// Recomputes every count from the cutoffs and returns false if any stratum has fewer than
		/// 2 rows, without stopping early.
		/// </summary>
		private bool StratifyForVariableEstimate_UpdateStrataCounts()
		{

			bool returnValue = true;
			for (int i = 1; i <= UserRequestedStrataCount; i++)
			{
				Strata[i - 1].Simulation_StratCount = Simulation_cutoffs[i] - Simulation_cutoffs[i - 1];

				if (Strata[i - 1].Simulation_StratCount < 2)
				{
					returnValue = false;
				}

			}

			return returnValue;

		}
		/// <summary>
		/// Clears all caps, splits the whole sample evenly, then runs up to two cap-and-resplit
		/// rounds before rounding.
		/// </summary>
		private void StratifyForVariableEstimate_AssignSampleSize()
		{

			for (int i = 0; i < Simulation_FixCheck.Count; i++)
			{
				Simulation_FixCheck[i] = false;
			}

			StratifyForVariableEstimate_AllocHelp(UserRequestedSampleSize);
			decimal Sim_Fix = StratifyForVariableEstimate_FixSampleSize();

			if (Sim_Fix > 1)
			{
				//Sim_Fix is not an int
				StratifyForVariableEstimate_AllocHelp(Sim_Fix);
				Sim_Fix = StratifyForVariableEstimate_FixSampleSize();
			}

			if (Sim_Fix > 1)
			{
				StratifyForVariableEstimate_AllocHelp(Sim_Fix);
				Sim_Fix = StratifyForVariableEstimate_FixSampleSize();
			}

			StratifyForVariableEstimate_RoundSampleSize();

		}
		/// <summary>
		/// Gives each uncapped stratum an equal share of SampleSize; capped strata keep their
		/// values.
		/// </summary>
		private void StratifyForVariableEstimate_AllocHelp(decimal SampleSize)
		{
			decimal AllocHelp = Simulation_FixCheck.Where(fc => !fc).Count();
			for (int i = 0; i < UserRequestedStrataCount; i++)
			{
				if (!Simulation_FixCheck[i])
				{
					Strata[i].Simulation_SampleSize = SampleSize / AllocHelp;
				}
			}
		}

		/// <summary>
		/// Evaluates the current cutoffs; a layout with a stratum under 2 rows or no strict
		/// improvement counts as a failure and is rolled back.
		/// </summary>
		private void StratifyForVariableEstimate_ResolveStepFull()
		{
			bool Simulation_Fail = true;
			if (StratifyForVariableEstimate_UpdateStrataCounts())
			{
				StratifyForVariableEstimate_AssignSampleSize();
				Simulation_CurrValue = StratifyForVariableEstimate_TakeAStep();
				// Strictly lower only, so an equal value is treated as a failure.
				if (Simulation_CurrValue < Simulation_OldValue)
				{
					for (int i = 1; i <= UserRequestedStrataCount; i++)
					{
						Simulation_cutoffsold[i] = Simulation_cutoffs[i];
						Strata[i - 1].Simulation_StratCountOld = Strata[i - 1].Simulation_StratCount;
						Strata[i - 1].Simulation_SampleSizeOld = Strata[i - 1].Simulation_SampleSize;
					}
					Simulation_OldValue = Simulation_CurrValue;
					Simulation_Fail = false;
				}
			}
			if (Simulation_Fail)
			{
				Simulation_FailCount++;
				for (int i = 1; i <= UserRequestedStrataCount; i++)
				{
					Simulation_cutoffs[i] = Simulation_cutoffsold[i];
					Strata[i - 1].Simulation_StratCount = Strata[i - 1].Simulation_StratCountOld;
				}
			}
			Simulation_AllCount++;
		}
		/// <summary>
		/// Over one-based rows LowerBound..UpperBound, returns sqrt(p·mean(x²) − p²·mean(x)²), the
		/// spread of an amount that counts with chance p.
		/// </summary>
		private decimal StratifyForVariableEstimate_StandDevCalcAlt(long LowerBound, long UpperBound)
		{
			decimal ValueSquareSum = 0;
			decimal ValueSum = 0;
			for (int i = (int)LowerBound; i <= UpperBound; i++)
			{
				ValueSquareSum += DS.DataRows[i - 1].Amount * DS.DataRows[i - 1].Amount;
				ValueSum += DS.DataRows[i - 1].Amount;
			}
			// Amounts 2 and 4 with p = .5 give .5·10 − .25·9 = 2.75, so about 1.658.
			decimal ValueToReturn = (decimal)Math.Sqrt((double)(UserRequestedErrorRate * (1m / (UpperBound - LowerBound + 1)) * ValueSquareSum - UserRequestedErrorRate * UserRequestedErrorRate * (1m / (UpperBound - LowerBound + 1) * ValueSum * (1m / (UpperBound - LowerBound + 1) * ValueSum))));
			return ValueToReturn;
		}
		/// <summary>
		/// Mean of the one-based inclusive range; the list is only read.
		/// </summary>
		private decimal StratifyForVariableEstimate_AverageCalc(ref List<decimal> RefArray, long LowerBound, long UpperBound)
		{
			decimal ReturnAv = 0;
			for (int i = (int)LowerBound; i <= (int)UpperBound; i++)
			{
				ReturnAv += RefArray[i - 1];
			}

			ReturnAv /= (UpperBound - LowerBound + 1);
			return ReturnAv;
		}
		/// <summary>
		/// Population standard deviation over the same one-based range, dividing by the count.
		/// </summary>
		private decimal StratifyForVariableEstimate_StandDevCalc(ref List<decimal> RefArray, long LowerBound, long UpperBound)
		{
			decimal SumOfDifferences = 0;
			decimal AvOfWhole = StratifyForVariableEstimate_AverageCalc(ref RefArray, LowerBound, UpperBound);
			for (int i = (int)LowerBound; i <= UpperBound; i++)
			{
				SumOfDifferences += (RefArray[i - 1] - AvOfWhole) * (RefArray[i - 1] - AvOfWhole);
			}
			SumOfDifferences /= UpperBound - LowerBound + 1;
			return (decimal)(Math.Sqrt((double)SumOfDifferences));
		}

		/// <summary>
		/// Objective of the search; for any other optimization type it returns -1 for every layout,
		/// so no candidate beats the baseline.
		/// </summary>
		private decimal StratifyForVariableEstimate_TakeAStep()
		{
			if (UserRequestedOptimizationType == StratifiedVariableBoundaryOptimizationType.Variable)
			{
				return StratifyForVariableEstimate_CalculateStepValueFixedCV();
			}
			else if (UserRequestedOptimizationType == StratifiedVariableBoundaryOptimizationType.Attribute_Variable)
			{
				return StratifyForVariableEstimate_CalculateStepValueAttVar();
			}
			return -1;
		}

		/// <summary>
		/// Blends two allocation shares per stratum, row weight times spread and row weight alone,
		/// each scaled to sum to 1, and returns how unevenly the averaged shares are spread.
		/// </summary>
		private decimal StratifyForVariableEstimate_CalculateStepValueAttVar()
		{
			List<decimal> RefArrayCombined = new List<decimal>();
			List<decimal> RefArray1 = new List<decimal>();
			List<decimal> RefArray2 = new List<decimal>();
			for (int i = 1; i <= UserRequestedStrataCount; i++)
			{
				decimal Helper = Strata[i - 1].Simulation_StratCount / Simulation_UniCount;
				decimal Helper2 = StratifyForVariableEstimate_StandDevCalcAlt(Simulation_cutoffs[i - 1], Simulation_cutoffs[i] - 1) * Helper;
				RefArray1.Add(Helper2);
				RefArray2.Add(Helper);
			}
			decimal Denom1 = RefArray1.Sum();
			decimal Denom2 = RefArray2.Sum();
			for (int i = 0; i < UserRequestedStrataCount; i++)
			{
				RefArray1[i] /= Denom1;
				RefArray2[i] /= Denom2;
				RefArrayCombined.Add((RefArray1[i] + RefArray2[i]) / 2);
			}
			// Equal combined shares, such as .5 and .5, give 0.
			return StratifyForVariableEstimate_StandDevCalc(ref RefArrayCombined, 1, UserRequestedStrataCount);
		}

		/// <summary>
		/// Variance of a stratified mean: sum of (W·S)²/n minus sum of W·S²/N, where W is the
		/// stratum's share of rows and S its spread.
		/// </summary>
		private decimal StratifyForVariableEstimate_CalculateStepValueFixedCV()
		{
			decimal CalcValue1 = 0;
			decimal CalcValue2 = 0;

			for (int i = 1; i <= UserRequestedStrataCount; i++)
			{
				decimal PreCalc = (Strata[i - 1].Simulation_StratCount / Simulation_UniCount);
				decimal PreCalc2 = StratifyForVariableEstimate_StandDevCalcAlt(Simulation_cutoffs[i - 1], Simulation_cutoffs[i] - 1);
				// The cast truncates the fractional sample size before dividing.
				CalcValue1 += PreCalc * PreCalc2 * (PreCalc * PreCalc2) / ((long)Strata[i - 1].Simulation_SampleSize);
				CalcValue2 += PreCalc * (PreCalc2 * PreCalc2);
			}
			CalcValue2 /= Simulation_UniCount;
			return CalcValue1 - CalcValue2;
		}

		/// <summary>
		/// Caps any stratum whose sample reaches its row count and marks it fixed, then returns the
		/// requested total minus those capped sizes.
		/// </summary>
		private decimal StratifyForVariableEstimate_FixSampleSize()
		{
			decimal FixedVal = UserRequestedSampleSize;
			for (int i = 0; i < UserRequestedStrataCount; i++)
			{
				if (Strata[i].Simulation_SampleSize >= Strata[i].Simulation_StratCount)
				{
					Strata[i].Simulation_SampleSize = Strata[i].Simulation_StratCount;
					FixedVal -= Strata[i].Simulation_SampleSize;
					Simulation_FixCheck[i] = true;
				}
				// Raises small samples to 2; this is not subtracted from the returned remainder.
				if (Strata[i].Simulation_SampleSize <= 2)
				{
					Strata[i].Simulation_SampleSize = 2;
				}
			}
			return FixedVal;
		}

		#region "Helpers moved in"

		/// <summary>
		/// Draws k-1 random interior positions, sorts them, then spaces them so each stratum keeps
		/// at least 2 rows.
		/// </summary>
		public List<long> StratifyForVariableEstimate_ProposeInitialCutOff()
		{
			List<long> Cutoffs = new List<long>();
			Cutoffs.Add(1);
			for (int i = 1; i < UserRequestedStrataCount; i++)
			{
				double RandomVar = VBMath.Rnd();
				// Rnd is below 1, so the value falls in 0 to UniCount-1.
				Cutoffs.Add((int)(RandomVar * Simulation_UniCount));
			}
			Cutoffs.Add(Simulation_UniCount + 1);
			StratifyForVariableEstimate_Sorter(ref Cutoffs);

			for (int i = 1; i < UserRequestedStrataCount; i++)
			{
				// If too few rows remain after this cutoff for 2 rows per later stratum, it is
				// pulled back to 2 after its predecessor.
				if (Simulation_UniCount - Cutoffs[i] < (UserRequestedStrataCount - i) * 2)
				{
					Cutoffs[i] = Cutoffs[i - 1] + 2;
				}
				if (Cutoffs[i] - Cutoffs[i - 1] < 2)
				{
					Cutoffs[i] = Cutoffs[i - 1] + 2;
				}
			}
			return Cutoffs;
		}
		/// <summary>
		/// Returns an offset for Mid that keeps it at least 2 rows from both neighbours.
		/// </summary>
		public long StratifyForVariableEstimate_ProposeCuttOffStep(long Low, long Mid, long Up)
		{
			long Range = Up - Low;
			long ReturnVal;
			// With Low 10, Mid 20, Up 40 and step 5 the offset is drawn from -5 to 4; with step
			// 20, twice the step exceeds 30, so a position 10–39 is drawn and clamped to 12–38.
			if (Simulation_JStep * 2 > Range)
			{
				ReturnVal = (long)(VBMath.Rnd() * Range) + Low - Mid;
			}
			else
			{
				ReturnVal = (long)(VBMath.Rnd() * Simulation_JStep * 2) - Simulation_JStep;
			}
			if (ReturnVal + Mid > Up - 2)
			{
				ReturnVal = Up - 2 - Mid;
			}
			if (ReturnVal + Mid < Low + 2)
			{
				ReturnVal = Low + 2 - Mid;
			}
			return ReturnVal;
		}
		/// <summary>
		/// Moves each interior cutoff forward while the row at it has the same amount as the row
		/// before, so equal amounts are not split across strata.
		/// </summary>
		private void StratifyForVariableEstimate_CreateDistinctCutoff()
		{
			for (int i = 1; i < UserRequestedStrataCount; i++)
			{
				bool Looper = true;
				while (Looper)
				{
					Looper = false;
					// Rows 5–7 all at 100 with cutoff 6 move it to 8 if row 8 differs and stays
					// below the next cutoff.
					if (Simulation_cutoffs[i] + 1 < Simulation_cutoffs[i + 1] && DS.DataRows[(int)Simulation_cutoffs[i] - 1].Amount == DS.DataRows[(int)Simulation_cutoffs[i] - 2].Amount)
					{
						Looper = true;
						Simulation_cutoffs[i]++;
					}
				}
			}
		}
		/// <summary>
		/// Slices the sorted rows into strata of about Count/k rows each and gives each a row-count
		/// share of the sample.
		/// </summary>
		public int StratifyForAttributeEstimate()
		{
			DS.DataRows.Sort();

			StrataWidth = (decimal)(DS.DataRows.Count) / UserRequestedStrataCount;
			int Index;
			int RecordedStrataNum = 1;
			StratifiedVariableBoundaryStratum CurrentStratum = new StratifiedVariableBoundaryStratum();
			CurrentStratum.StratumNumber = 1;
			CurrentStratum.AdjustedErrorRate = UserRequestedErrorRate;

			for (int i = 0; i < DS.DataRows.Count; i++)
			{
				// With 10 rows and 3 strata the width is 3.33, so rows 1–3 fall in stratum 1, rows
				// 4–6 in 2 and rows 7–10 in 3.
				Index = (Decimal.ToInt32((i + 1) / StrataWidth)) + 1;

				// An exact quotient would land one past its stratum; with 4 rows and width 2, row
				// 2 gives 1 and is kept in stratum 1.
				if (((i + 1) / StrataWidth) - Index == -1) { Index--; }

				// The bound keeps rounding at the end from opening a stratum beyond the requested
				// count.
				if (Index != RecordedStrataNum && Index <= UserRequestedStrataCount)
				{
					// Integer arithmetic floors the share: 100·3/10 gives 30.
					CurrentStratum.SampleSize = (UserRequestedSampleSize * CurrentStratum.DataRows.Count / DS.DataRows.Count);
					Strata.Add(CurrentStratum);
					CurrentStratum = new StratifiedVariableBoundaryStratum();
					CurrentStratum.StratumNumber = Index;
					CurrentStratum.AdjustedErrorRate = UserRequestedErrorRate;					
					RecordedStrataNum = Index;
				}
				DS.DataRows[i].StrataNumber = CurrentStratum.StratumNumber;
				CurrentStratum.DataRows.Add(DS.DataRows[i]);
			}
			CurrentStratum.SampleSize= (UserRequestedSampleSize * CurrentStratum.DataRows.Count/ DS.DataRows.Count);
			Strata.Add(CurrentStratum);

			Calculate();

			return 1;
		}		

		/// <summary>
		/// Stratum values come first because the overall and third-sheet figures sum them.
		/// </summary>
		public void Calculate()
		{
			//Calculate for all strata
			for (int i = 0; i < Strata.Count; i++)
			{
				//page 2
				Strata[i].CalculateValues();
			}
			CalculateOverallValues();
			CalculateSheetThree();
		}

		private void CalculateOverallValues()
		{
			OverallFrameCount = DS.DataRows.Count;
			OverallFrameTotal = DS.DataRows.Sum(d => d.Amount);
			// Bounds are the smallest and largest amounts, whatever the row order.
			OverallMinimalBounds = DS.DataRows.Min(d => d.Amount);
			OverallMaximumBounds = DS.DataRows.Max(d => d.Amount);
			List<decimal> differenceAmounts = new List<decimal>();
			decimal mean = DS.DataRows.Average(d => d.Amount);

			foreach (decimal d in DS.DataRows.Select(d => d.Amount).ToList())
			{
				decimal difference = d - mean;
				differenceAmounts.Add(difference * difference);
			}
			// Population variance, dividing by N: amounts 2 and 4 give 1.
			OverallFrameVariance = differenceAmounts.Average();
			OverallSampleSize = Strata.Sum(s => s.SampleSize);
		}

		/// <summary>
		/// Combines stratum results into standard errors, limits and equivalent sample sizes; a
		/// failed square root or a zero sample size yields null instead of an exception.
		/// </summary>
		private void CalculateSheetThree()
		{
			OverallAdjustedMean = Strata.Sum(s => s.RunningAdjustedMean) / OverallFrameCount;
			// Sum skips null entries, so nulls are checked separately below.
			OverallActualEstimateVarianceCorrected = Strata.Sum(s => s.ActualEstimateVarianceCorrected);

			if (Strata.Count(s => s.ActualEstimateVarianceCorrected == null) > 0)
			{
				ActualDollarStandardError = null;
			}
			else
			{
				try
				{
					// A negative sum makes Sqrt return NaN, and casting NaN to decimal throws
					// OverflowException, caught here.
					ActualDollarStandardError = (decimal?)Math.Sqrt((double)(Strata.Sum(s => s.ActualEstimateVarianceCorrected)).Value);
				}
				catch (OverflowException)
				{
					ActualDollarStandardError = null;
				}
			}

			if (Strata.Count(s => s.ActualCountVarHelp == null) > 0)
			{
				ActualCountStandardError = null;
			}
			else
			{
				try
				{
					ActualCountStandardError = (decimal?)Math.Sqrt((double)(Strata.Sum(s => s.ActualCountVarHelp)).Value);
				}
				catch (OverflowException)
				{
					ActualCountStandardError = null;
				}
			}
			try
			{
				// Decimal division by a zero OverallSampleSize throws DivideByZeroException, which
				// is caught.
				DollarUnitDollarStandardError = (decimal?)Math.Sqrt((double)(OverallFrameTotal * OverallFrameTotal * UserRequestedErrorRate * (1m - UserRequestedErrorRate) / OverallSampleSize));
			}
			catch (OverflowException)
			{
				DollarUnitDollarStandardError = null;
			}
			catch (DivideByZeroException)
			{
				DollarUnitDollarStandardError = null;
			}

			try
			{
				// N 1000, n 100, p .1 gives sqrt(.9·.09/100) ≈ .0285, times 1000 ≈ 28.46.
				SimpleRandomSampleCountStandardError = (decimal?)Math.Sqrt((double)((decimal)(OverallFrameCount - OverallSampleSize) / OverallFrameCount * UserRequestedErrorRate * (1m - UserRequestedErrorRate) / OverallSampleSize)) * OverallFrameCount;
			}
			catch (OverflowException)
			{
				SimpleRandomSampleCountStandardError = null;
			}
			catch (DivideByZeroException)
			{
				SimpleRandomSampleCountStandardError = null;
			}

			for (int i = 0; i < Strata.Count; i++)
			{
				Strata[i].CalculateSheetThree(OverallSampleSize, OverallFrameCount, OverallAdjustedMean, OverallActualEstimateVarianceCorrected, ActualDollarStandardError);
			}

			// Summed only after the per-stratum third-sheet pass above.
			OverallAdjustedVariance = Strata.Sum(s => s.RunningVariance) / OverallFrameCount;

			try
			{
				SimpleRandomSampleDollarStandardError = (decimal?)Math.Sqrt((double)((OverallFrameCount * (decimal)(OverallFrameCount - OverallSampleSize)) * OverallAdjustedVariance) / OverallSampleSize);
			}
			catch (OverflowException)
			{
				SimpleRandomSampleDollarStandardError = null;
			}
			catch (DivideByZeroException)
			{
				SimpleRandomSampleDollarStandardError = null;
			}

			PossiblePointEstimate = OverallFrameCount * OverallAdjustedMean;

			// Nullable arithmetic makes the limit null when the dollar standard error is null.
			PossibleLowerLimit = PossiblePointEstimate - (ActualDollarStandardError * 1.645m);

			LowerLowerLimit = PossibleLowerLimit - (ActualDollarStandardError * 1.645m);

			// A null error still passes this test, since null != 0 is true, and the result is then
			// null.
			if (ActualDollarStandardError != 0)
			{
				// Scales the sample size by the squared ratio of standard errors, so a
				// random-sample error twice the stratified one gives four times the size.
				SRS_VariableEstimate = OverallSampleSize * (SimpleRandomSampleDollarStandardError * SimpleRandomSampleDollarStandardError) / (ActualDollarStandardError * ActualDollarStandardError);
			}
			else
			{
				SRS_VariableEstimate = null;
			}

			if (ActualCountStandardError != 0)
			{
				SRS_AttributeEstimate = OverallSampleSize * (SimpleRandomSampleCountStandardError * SimpleRandomSampleCountStandardError) / (ActualCountStandardError * ActualCountStandardError);
			}
			else
			{
				SRS_AttributeEstimate = null;
			}

			if (ActualDollarStandardError != 0)
			{
				DUS_VariableEstimate = OverallSampleSize * (DollarUnitDollarStandardError * DollarUnitDollarStandardError) / (ActualDollarStandardError * ActualDollarStandardError);
			}
			else
			{
				DUS_VariableEstimate = null;
			}
		}

		#endregion
	}
}
