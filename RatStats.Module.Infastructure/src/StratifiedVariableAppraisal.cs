/*
 * Computes a stratified variable appraisal from raw items. Calculate builds one dataset per
 * stratum with the per-group statistics, then Overall combines the strata for each of the
 * examined, audited and difference groups. The per-stratum standard error is on the mean scale, so
 * Overall weights it by the stratum's universe size before pooling, and its limits use the fixed z
 * values rather than Student's t. TwoSidedConfidenceLevelPercent must be set before Calculate,
 * because it is copied into each stratum and passed to every empirical-likelihood interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RatStats.Module.Infastructure.Enums;

namespace RatStats.Module.Infastructure
{
    /// <summary>One stratum of a stratified variable appraisal: its sizes and the statistics of each group.</summary>
    public class StratifiedVariableAppraisalDataset : VariableAppraisalDataSet
    {
        public string StratumID;
        public long UniverseSize;
        public int SampleSize;
        public decimal TwoSidedConfidenceLevelPercent;
        public UnrestrictedVariableAppraisalGroupData ExaminedGroup = new UnrestrictedVariableAppraisalGroupData();
        public UnrestrictedVariableAppraisalGroupData AuditedGroup = new UnrestrictedVariableAppraisalGroupData();
        public UnrestrictedVariableAppraisalGroupData DifferenceGroup = new UnrestrictedVariableAppraisalGroupData();
    }

    /// <summary>
    /// A stratified variable appraisal: the strata, and for each group the overall estimate ΣN_h·mean_h,
    /// its standard error √Σ(N_h·SE_h)², the 80/90/95 % normal limits on the total scale, and an
    /// empirical-likelihood interval for the stratified mean.
    /// </summary>
    public class StratifiedVariableAppraisal
    {
        public DateTime LogTime;
        public string AuditReviewName;
        public string DataFileInputFileName;
        public DataFileFormatType SelectedDataFileFormat;
        public bool TextFileOutput;
        public string TextFileOutputPath;
        public List<StratifiedVariableAppraisalDataset> Strata = new List<StratifiedVariableAppraisalDataset>();
        public int OverallSampleSize;
        public long OverallUniverseSize;
        public decimal TwoSidedConfidenceLevelPercent;
        /// <summary>
        /// Two-sided standard normal quantiles for 80, 90 and 95 % confidence.
        /// </summary>
        public double ZVAL80 = 1.281551565545;
        public double ZVAL90 = 1.644853626951;
        public double ZVAL95 = 1.95996398454;
        public UnrestrictedVariableAppraisalGroupData OverallExaminedGroup = new UnrestrictedVariableAppraisalGroupData();
        public UnrestrictedVariableAppraisalGroupData OverallAuditedGroup = new UnrestrictedVariableAppraisalGroupData();
        public UnrestrictedVariableAppraisalGroupData OverallDifferenceGroup = new UnrestrictedVariableAppraisalGroupData();

        /// <summary>
        /// Computes each stratum from its sampled items (examined, audited, difference for each)
        /// and universe size, then the overall figures.
        /// </summary>
        public void Calculate(IList<string> stratumIDs, IList<long> universeSizes, IList<IList<double[]>> itemsByStratum)
        {
            // stratumIDs and universeSizes are read at the same index h, so they need at least as
            // many entries as itemsByStratum. Each item's columns 0, 1 and 2 are its examined,
            // audited and difference values.
            for (int h = 0; h < itemsByStratum.Count; h++)
            {
                var items = itemsByStratum[h];
                // Strata is appended to, not cleared, so the overall sums cover every stratum
                // added to this instance.
                Strata.Add(new StratifiedVariableAppraisalDataset
                {
                    StratumID = stratumIDs[h],
                    UniverseSize = universeSizes[h],
                    SampleSize = items.Count,
                    TwoSidedConfidenceLevelPercent = TwoSidedConfidenceLevelPercent,
                    ExaminedGroup = VariableAppraisalDataSet.CalculateGroup(items.Select(i => i[0]).ToList(), universeSizes[h], TwoSidedConfidenceLevelPercent),
                    AuditedGroup = VariableAppraisalDataSet.CalculateGroup(items.Select(i => i[1]).ToList(), universeSizes[h], TwoSidedConfidenceLevelPercent),
                    DifferenceGroup = VariableAppraisalDataSet.CalculateGroup(items.Select(i => i[2]).ToList(), universeSizes[h], TwoSidedConfidenceLevelPercent),
                });
            }
            OverallSampleSize = Strata.Sum(s => s.SampleSize);
            OverallUniverseSize = Strata.Sum(s => s.UniverseSize);
            OverallExaminedGroup = Overall(s => s.ExaminedGroup, itemsByStratum, 0);
            OverallAuditedGroup = Overall(s => s.AuditedGroup, itemsByStratum, 1);
            OverallDifferenceGroup = Overall(s => s.DifferenceGroup, itemsByStratum, 2);
        }

        private UnrestrictedVariableAppraisalGroupData Overall(Func<StratifiedVariableAppraisalDataset, UnrestrictedVariableAppraisalGroupData> groupOf, IList<IList<double[]>> itemsByStratum, int column)
        {
            // Multiplying SE_h by N_h puts it on the total scale before the squares are added.
            // With N 100 and 300, means 5 and 2, and SEs 0.5 and 0.2, the estimate is 500 + 600 =
            // 1100 and the error √(50² + 60²) ≈ 78.10.
            var overall = new UnrestrictedVariableAppraisalGroupData
            {
                Group_Sum = Strata.Sum(s => groupOf(s).Group_Sum),
                Group_NonZero = Strata.Sum(s => groupOf(s).Group_NonZero),
                Group_PointEstimate = Strata.Sum(s => groupOf(s).Group_PointEstimate),
                Group_StandardError = Math.Sqrt(Strata.Sum(s => Math.Pow(groupOf(s).Group_StandardError * s.UniverseSize, 2))),
            };
            // The division is in doubles, so a zero total universe gives NaN or infinity instead
            // of throwing. In the example the mean is 1100 / 400 = 2.75.
            overall.Group_Mean = overall.Group_PointEstimate / OverallUniverseSize;
            var levels = new[] { Tuple.Create(overall.EightyPercent_Confidence, ZVAL80), Tuple.Create(overall.NinetyPercent_Confidence, ZVAL90), Tuple.Create(overall.NinetyFivePercent_Confidence, ZVAL95) };
            foreach (var level in levels)
            {
                // The tuples hold the overall group's own limit objects, so the loop fills them in
                // place. At 95 % the example gives 1.96 × 78.10 ≈ 153.08, limits 946.92 to
                // 1253.08, and a precision of 153.08 / 1100 ≈ 0.139.
                level.Item1.T_Value = level.Item2;
                level.Item1.PrecisionAmount = level.Item2 * overall.Group_StandardError;
                level.Item1.LowerLimit = overall.Group_PointEstimate - level.Item1.PrecisionAmount;
                level.Item1.UpperLimit = overall.Group_PointEstimate + level.Item1.PrecisionAmount;
                // An estimate of 0 gives a precision percent of 0 instead of dividing by zero.
                level.Item1.PrecisionPercent = overall.Group_PointEstimate != 0 ? level.Item1.PrecisionAmount / overall.Group_PointEstimate : 0;
            }
            // Built from this group's raw column in each stratum, weighted by N_h / N. These
            // weights sum to 1 because OverallUniverseSize was summed from the same strata.
            overall.EmpiricalLikelihood_Confidence = EmpiricalLikelihoodConfidenceInterval.Calculate(
                itemsByStratum.Select(items => items.Select(i => i[column]).ToArray()).ToList(),
                Strata.Select(s => (double)s.UniverseSize / OverallUniverseSize).ToList(), TwoSidedConfidenceLevelPercent);
            return overall;
        }
    }
}
