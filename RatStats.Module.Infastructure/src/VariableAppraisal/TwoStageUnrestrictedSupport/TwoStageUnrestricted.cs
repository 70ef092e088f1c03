/*
 * Computes two-stage cluster estimates for examined, audited and difference values. Callers fill
 * MyPrimaryUnits with units and their rows and set the universe counts, then call
 * CalculateOverallGroupStats. The method adds each unit's rows into that unit's three groups and
 * has the unit derive its own statistics. It then combines the units into overall totals, means,
 * variances, standard errors, projected totals and 80, 90 and 95 percent limits. The three groups
 * share formulas and differ only in their guards. The worked numbers below follow one example:
 * five units sampled, 20 primary and 400 secondary units in the universe.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RatStats.Module.Infastructure.Enums;

namespace RatStats.Module.Infastructure.VariableAppraisal.TwoStageUnrestrictedSupport
{
    public class TwoStageUnrestricted
    {
        public String AuditReviewName { get; set; }
        public String DataFileInputPath = "";
        public String DataFileInputFileName
        {
            get { return Path.GetFileName(DataFileInputPath); }
        }
        public String UniverseFileInputPath = "";

        public DataFileFormatType SelectedDataFileFormat;

        public int NumberOfPrimaryUnitsInSample { get; set; }
        public int NumberOfPrimaryUnitsInUniverse { get; set; }
        public SecondaryUnitsInUniverseType SelectedSecondaryUnitsInUniverse { get; set; }
        /// <summary>
        /// Defaults to 1, which leaves the means and half-widths below unscaled by secondary units
        /// until a caller sets the real count.
        /// </summary>
        public double SecondaryUnitsInUniverse = 1;

        public bool TextFileOutput;
        public String TextFileOutputPath;
        public DateTime LogTime;

        public SampleData MySampleData { get; set; }
        public UniverseData MyUniverseData { get; set; }
        /// <summary>
        /// Every overall figure comes from this list; the method divides by its count and by the
        /// count minus one, so at least two units are needed for finite between-cluster variances.
        /// </summary>
        public List<PrimaryUnit> MyPrimaryUnits = new List<PrimaryUnit>();

        public int OverallSampleSize { get; set; }
        /// <summary>
        /// Secondary units per primary unit in the universe, written by the method; 400 over 20
        /// gives 20.
        /// </summary>
        public double AverageCluster { get; set; } // Average Cluster
        /// <summary>
        /// The overall groups are created once with the object and written in place; a field behind
        /// a guard that is skipped keeps its value from before.
        /// </summary>
        public GroupData OverallExaminedGroup = new GroupData();
        public GroupData OverallAuditedGroup = new GroupData();
        public GroupData OverallDifferenceGroup = new GroupData();

        public double OverallPointEstimate { get; set; }

        /// <summary>
        /// Two-sided standard normal critical values for 80, 90 and 95 percent; each multiplies the
        /// standard error into a half-width.
        /// </summary>
        public double ZVAL80 { get; set; } = 1.281551565545;
        public double ZVAL90 { get; set; } = 1.644853626951;
        public double ZVAL95 { get; set; } = 1.95996398454;

        /// <summary>
        /// Rows are added onto whatever the unit groups already hold, so those groups must start at
        /// zero; calling this again on the same units counts every row a second time.
        /// </summary>
        public void CalculateOverallGroupStats()
        {
            // First Loop Through Gets Base Statistics From Within Cluster Units
            foreach (var p in MyPrimaryUnits)
            {
                // The unit's sums must be complete before CalculateGroupStats runs, which is why
                // that call follows this loop rather than sitting inside it.
                foreach (var u in p.DataRows)
                {
                    // Calculate Overall (Across Cluster Units) Examined Statistics          
                    p.ExaminedGroup.Group_Sum += u.ExaminedValue;
                    p.ExaminedGroup.Group_Sqr += Math.Pow(u.ExaminedValue, 2);
                    // Math.Pow with a whole exponent keeps the sign for odd powers, so a value of
                    // -2 adds -8 here and 16 to Group_Quad.
                    p.ExaminedGroup.Group_Cube += Math.Pow(u.ExaminedValue, 3);
                    p.ExaminedGroup.Group_Quad += Math.Pow(u.ExaminedValue, 4);

                    // Calculate Overall Audited Statistics
                    p.AuditedGroup.Group_Sum += u.AuditedValue;
                    p.AuditedGroup.Group_Sqr += Math.Pow(u.AuditedValue, 2);
                    p.AuditedGroup.Group_Cube += Math.Pow(u.AuditedValue, 3);
                    p.AuditedGroup.Group_Quad += Math.Pow(u.AuditedValue, 4);

                    // Calculate Overall Difference Statistics
                    p.DifferenceGroup.Group_Sum += u.DifferenceValue;
                    p.DifferenceGroup.Group_Sqr += Math.Pow(u.DifferenceValue, 2);
                    p.DifferenceGroup.Group_Cube += Math.Pow(u.DifferenceValue, 3);
                    p.DifferenceGroup.Group_Quad += Math.Pow(u.DifferenceValue, 4);
                }

                // Calculate Overall (Across Cluster Units) Stats That Rely On The Base Statistics
                p.CalculateGroupStats();
            }

            // Prepare To Calculate OverAll Statisitcs that rely on base statistics across cluster units
            OverallSampleSize = (int) MyPrimaryUnits.Sum(d => d.SampleSize);
            // Each unit adds WithinClusterVarianceTermOne times its group's within-cluster
            // variance over its own sample size; a term of 160 with a variance of 50 and 10 rows
            // adds 160 times 5, or 800, and five such units give 4000.
            OverallExaminedGroup.Group_WithinClusterVariance = MyPrimaryUnits.Sum(d => d.WithinClusterVarianceTermOne * (d.ExaminedGroup.Group_WithinClusterVariance / d.SampleSize));
            OverallAuditedGroup.Group_WithinClusterVariance = MyPrimaryUnits.Sum(d => d.WithinClusterVarianceTermOne * (d.AuditedGroup.Group_WithinClusterVariance / d.SampleSize));
            OverallDifferenceGroup.Group_WithinClusterVariance = MyPrimaryUnits.Sum(d => d.WithinClusterVarianceTermOne * (d.DifferenceGroup.Group_WithinClusterVariance / d.SampleSize));

            // The overall total is the plain sum of unit totals; the example units 80, 90, 100,
            // 110 and 120 give 500.
            OverallExaminedGroup.Group_PointEstimate = MyPrimaryUnits.Sum(d => d.ExaminedGroup.Group_PointEstimate);
            OverallAuditedGroup.Group_PointEstimate = MyPrimaryUnits.Sum(d => d.AuditedGroup.Group_PointEstimate);
            OverallDifferenceGroup.Group_PointEstimate = MyPrimaryUnits.Sum(d => d.DifferenceGroup.Group_PointEstimate);

            // A zero total skips the mean, which then keeps its earlier value. Otherwise the mean
            // is the total times N over n times M, in floating point because M is double: 500
            // times 20 over 2000 is 500 times 0.01, or 5.
            if (OverallExaminedGroup.Group_PointEstimate != 0)
                OverallExaminedGroup.Group_Mean = OverallExaminedGroup.Group_PointEstimate * (NumberOfPrimaryUnitsInUniverse / (MyPrimaryUnits.Count * SecondaryUnitsInUniverse));

            if (OverallAuditedGroup.Group_PointEstimate != 0)
                OverallAuditedGroup.Group_Mean = OverallAuditedGroup.Group_PointEstimate * (NumberOfPrimaryUnitsInUniverse / (MyPrimaryUnits.Count * SecondaryUnitsInUniverse));

            if (OverallDifferenceGroup.Group_PointEstimate != 0)
                OverallDifferenceGroup.Group_Mean = OverallDifferenceGroup.Group_PointEstimate * (NumberOfPrimaryUnitsInUniverse / (MyPrimaryUnits.Count * SecondaryUnitsInUniverse));

            // Calculate Overall (Across Cluster Units) Statistics
            AverageCluster = SecondaryUnitsInUniverse / NumberOfPrimaryUnitsInUniverse;

            // Sum of squared unit totals; the guard below skips only an all-zero case, leaving the
            // variance at its earlier value.
            OverallExaminedGroup.Group_PointEstimateSqr = MyPrimaryUnits.Sum(d => d.ExaminedGroup.Group_PointEstimate * d.ExaminedGroup.Group_PointEstimate);
            if (OverallExaminedGroup.Group_PointEstimateSqr > 0)
            {
                // Previous and Current expand the sum of squared deviations as the sum of squares,
                // minus 2c times the total, plus n times c squared. Here c is AverageCluster times
                // Group_Mean, which equals the total over n when the mean was set in this call.
                // Example: c = 20 times 5 = 100, so (51000 - 100000 + 50000) / 4 = 250, matching
                // deviations of -20, -10, 0, 10 and 20.
                double Previous = 2 * AverageCluster * OverallExaminedGroup.Group_Mean * OverallExaminedGroup.Group_PointEstimate;
                double Current = MyPrimaryUnits.Count * (AverageCluster * OverallExaminedGroup.Group_Mean) * (AverageCluster * OverallExaminedGroup.Group_Mean);
                // With a single unit the divisor n - 1 is zero, and double division then gives NaN
                // or infinity instead of throwing.
                OverallExaminedGroup.Group_BetweenClusterVariance = (OverallExaminedGroup.Group_PointEstimateSqr - Previous + Current) / (MyPrimaryUnits.Count - 1);
            }


            OverallAuditedGroup.Group_PointEstimateSqr = MyPrimaryUnits.Sum(d => d.AuditedGroup.Group_PointEstimate * d.AuditedGroup.Group_PointEstimate);
            if (OverallAuditedGroup.Group_PointEstimateSqr > 0)
            {
                double Previous = 2 * AverageCluster * OverallAuditedGroup.Group_Mean * OverallAuditedGroup.Group_PointEstimate;
                double Current = MyPrimaryUnits.Count * (AverageCluster * OverallAuditedGroup.Group_Mean) * (AverageCluster * OverallAuditedGroup.Group_Mean);
                OverallAuditedGroup.Group_BetweenClusterVariance = (OverallAuditedGroup.Group_PointEstimateSqr - Previous + Current) / (MyPrimaryUnits.Count - 1);
            }


            // Difference totals can be negative, but squaring keeps this sum non-negative, so the
            // guard again skips only when every unit total is zero.
            OverallDifferenceGroup.Group_PointEstimateSqr = MyPrimaryUnits.Sum(d => d.DifferenceGroup.Group_PointEstimate * d.DifferenceGroup.Group_PointEstimate);
            if (OverallDifferenceGroup.Group_PointEstimateSqr > 0)
            {
                double Previous = 2 * AverageCluster * OverallDifferenceGroup.Group_Mean * OverallDifferenceGroup.Group_PointEstimate;
                double Current = MyPrimaryUnits.Count * (AverageCluster * OverallDifferenceGroup.Group_Mean) * (AverageCluster * OverallDifferenceGroup.Group_Mean);
                OverallDifferenceGroup.Group_BetweenClusterVariance = (OverallDifferenceGroup.Group_PointEstimateSqr - Previous + Current) / (MyPrimaryUnits.Count - 1);
            }


            // The variance and limits are computed only for a positive total, or a nonzero one for
            // the difference group. Otherwise these fields keep their earlier values, which are
            // zero on a new object. Because the difference block tests != 0, a negative
            // difference total still gets its limits.
            if (OverallExaminedGroup.Group_PointEstimate > 0)
            {
                // Finite population correction (N - n) / N, cast to double so 15 over 20 gives
                // 0.75 rather than integer 0.
                double Ex = (NumberOfPrimaryUnitsInUniverse - MyPrimaryUnits.Count) / (double)NumberOfPrimaryUnitsInUniverse;
                // Between-cluster share: 250 over 5 times 20 squared is 0.125, and Hold becomes
                // 0.75 times 0.125 = 0.09375.
                double Ey = OverallExaminedGroup.Group_BetweenClusterVariance / (MyPrimaryUnits.Count * AverageCluster * AverageCluster);
                double Hold = Ex * Ey;
                // Within-cluster share: the overall within variance of 4000 gives 4000 over 20
                // times 5 times 400, or 0.1.
                double Ez = OverallExaminedGroup.Group_WithinClusterVariance / (NumberOfPrimaryUnitsInUniverse * MyPrimaryUnits.Count * AverageCluster * AverageCluster);
                // Only this examined block stores the z values in T_Value; the audited and
                // difference blocks leave their T_Value fields as they were.
                OverallExaminedGroup.EightyPercent_Confidence.T_Value = ZVAL80;
                OverallExaminedGroup.NinetyPercent_Confidence.T_Value = ZVAL90;
                OverallExaminedGroup.NinetyFivePercent_Confidence.T_Value = ZVAL95;
                // 0.09375 + 0.1 = 0.19375, so the standard error is about 0.4402.
                OverallExaminedGroup.Group_OVRVAR = Hold + Ez;
                OverallExaminedGroup.Group_StandardError = Math.Sqrt(OverallExaminedGroup.Group_OVRVAR);
                // Each half-width is standard error times z times M, moving from the
                // per-secondary-unit scale to totals: 0.4402 times 1.2816 times 400 is about
                // 225.6.
                OverallExaminedGroup.Group_OASE80 = OverallExaminedGroup.Group_StandardError * ZVAL80 * SecondaryUnitsInUniverse;
                OverallExaminedGroup.Group_OASE90 = OverallExaminedGroup.Group_StandardError * ZVAL90 * SecondaryUnitsInUniverse;
                OverallExaminedGroup.Group_OASE95 = OverallExaminedGroup.Group_StandardError * ZVAL95 * SecondaryUnitsInUniverse;
                // Projects the sample total to the universe by N over n: 500 times 20 over 5 is
                // 2000. The double cast stops a ratio such as 20 over 6 from truncating to 3.
                OverallExaminedGroup.Group_TEMEST = OverallExaminedGroup.Group_PointEstimate * (NumberOfPrimaryUnitsInUniverse / (double)MyPrimaryUnits.Count);

            }

            // Same steps as the examined block, applied to audited values and guarded by a
            // positive total.
            if (OverallAuditedGroup.Group_PointEstimate > 0)
            {
                double Ex = (NumberOfPrimaryUnitsInUniverse - MyPrimaryUnits.Count) / (double)NumberOfPrimaryUnitsInUniverse;
                double Ey = OverallAuditedGroup.Group_BetweenClusterVariance / (MyPrimaryUnits.Count * AverageCluster * AverageCluster);
                double Hold = Ex * Ey;
                double Ez = OverallAuditedGroup.Group_WithinClusterVariance / (NumberOfPrimaryUnitsInUniverse * MyPrimaryUnits.Count * AverageCluster * AverageCluster);

                OverallAuditedGroup.Group_OVRVAR = Hold + Ez;
                OverallAuditedGroup.Group_StandardError = Math.Sqrt(OverallAuditedGroup.Group_OVRVAR);
                OverallAuditedGroup.Group_OASE80 = OverallAuditedGroup.Group_StandardError * ZVAL80 * SecondaryUnitsInUniverse;
                OverallAuditedGroup.Group_OASE90 = OverallAuditedGroup.Group_StandardError * ZVAL90 * SecondaryUnitsInUniverse;
                OverallAuditedGroup.Group_OASE95 = OverallAuditedGroup.Group_StandardError * ZVAL95 * SecondaryUnitsInUniverse;
                OverallAuditedGroup.Group_TEMEST = OverallAuditedGroup.Group_PointEstimate * (NumberOfPrimaryUnitsInUniverse / (double)MyPrimaryUnits.Count);

            }

            if (OverallDifferenceGroup.Group_PointEstimate != 0)
            {
                // Same steps as the examined block, for difference values.
                double Ex = (NumberOfPrimaryUnitsInUniverse - MyPrimaryUnits.Count) / (double)NumberOfPrimaryUnitsInUniverse;
                double Ey = OverallDifferenceGroup.Group_BetweenClusterVariance / (MyPrimaryUnits.Count * AverageCluster * AverageCluster);
                double Hold = Ex * Ey;
                double Ez = OverallDifferenceGroup.Group_WithinClusterVariance / (NumberOfPrimaryUnitsInUniverse * MyPrimaryUnits.Count * AverageCluster * AverageCluster);

                OverallDifferenceGroup.Group_OVRVAR = Hold + Ez;
                OverallDifferenceGroup.Group_StandardError = Math.Sqrt(OverallDifferenceGroup.Group_OVRVAR);
                OverallDifferenceGroup.Group_OASE80 = OverallDifferenceGroup.Group_StandardError * ZVAL80 * SecondaryUnitsInUniverse;
                OverallDifferenceGroup.Group_OASE90 = OverallDifferenceGroup.Group_StandardError * ZVAL90 * SecondaryUnitsInUniverse;
                OverallDifferenceGroup.Group_OASE95 = OverallDifferenceGroup.Group_StandardError * ZVAL95 * SecondaryUnitsInUniverse;
                OverallDifferenceGroup.Group_TEMEST = OverallDifferenceGroup.Group_PointEstimate * (NumberOfPrimaryUnitsInUniverse / (double)MyPrimaryUnits.Count);

            }



            // ************ Begin Calculate 80 Percent Confidence Limits ************
            OverallExaminedGroup.EightyPercent_Confidence.LowerLimit = OverallExaminedGroup.Group_TEMEST - OverallExaminedGroup.Group_OASE80;
            OverallExaminedGroup.EightyPercent_Confidence.UpperLimit = OverallExaminedGroup.Group_TEMEST + OverallExaminedGroup.Group_OASE80;
            // The precision amount is the half-width itself, in total units.
            OverallExaminedGroup.EightyPercent_Confidence.PrecisionAmount = OverallExaminedGroup.Group_OASE80;
            // The percent is a fraction, OASE over TEMEST, e.g. 225.6 over 2000 is about 0.113; a
            // mean of zero or below sets it to 0 instead.
            if (OverallExaminedGroup.Group_Mean > 0)
            {
                OverallExaminedGroup.EightyPercent_Confidence.PrecisionPercent = OverallExaminedGroup.Group_OASE80 / OverallExaminedGroup.Group_TEMEST;
            }
            else
            {
                OverallExaminedGroup.EightyPercent_Confidence.PrecisionPercent = 0;
            }
            // ************ End Calculate 80 Percent Confidence Limits ************

            // ************ Begin Calculate 90 Percent Confidence Limits ************
            OverallExaminedGroup.NinetyPercent_Confidence.LowerLimit = OverallExaminedGroup.Group_TEMEST - OverallExaminedGroup.Group_OASE90;
            // At 90 percent z is 1.6449, so the example half-width is about 289.6 and the limits
            // about 1710.4 and 2289.6.
            OverallExaminedGroup.NinetyPercent_Confidence.UpperLimit = OverallExaminedGroup.Group_TEMEST + OverallExaminedGroup.Group_OASE90;
            OverallExaminedGroup.NinetyPercent_Confidence.PrecisionAmount = OverallExaminedGroup.Group_OASE90;
            if (OverallExaminedGroup.Group_Mean > 0)
            {
                OverallExaminedGroup.NinetyPercent_Confidence.PrecisionPercent = OverallExaminedGroup.Group_OASE90 / OverallExaminedGroup.Group_TEMEST;
            }
            else
            {
                OverallExaminedGroup.NinetyPercent_Confidence.PrecisionPercent = 0;
            }
            // ************ End Calculate 90 Percent Confidence Limits ************

            // ************ Begin Calculate 95 Percent Confidence Limits ************
            OverallExaminedGroup.NinetyFivePercent_Confidence.LowerLimit = OverallExaminedGroup.Group_TEMEST - OverallExaminedGroup.Group_OASE95;
            // At 95 percent z is 1.96, giving a half-width of about 345.1.
            OverallExaminedGroup.NinetyFivePercent_Confidence.UpperLimit = OverallExaminedGroup.Group_TEMEST + OverallExaminedGroup.Group_OASE95;
            OverallExaminedGroup.NinetyFivePercent_Confidence.PrecisionAmount = OverallExaminedGroup.Group_OASE95;
            if (OverallExaminedGroup.Group_Mean > 0)
            {
                OverallExaminedGroup.NinetyFivePercent_Confidence.PrecisionPercent = OverallExaminedGroup.Group_OASE95 / OverallExaminedGroup.Group_TEMEST;
            }
            else
            {
                OverallExaminedGroup.NinetyFivePercent_Confidence.PrecisionPercent = 0;
            }
            // ************ End Calculate 95 Percent Confidence Limits ************




            // ************ Begin Calculate 80 Percent Confidence Limits ************
            OverallAuditedGroup.EightyPercent_Confidence.LowerLimit = OverallAuditedGroup.Group_TEMEST - OverallAuditedGroup.Group_OASE80;
            OverallAuditedGroup.EightyPercent_Confidence.UpperLimit = OverallAuditedGroup.Group_TEMEST + OverallAuditedGroup.Group_OASE80;
            OverallAuditedGroup.EightyPercent_Confidence.PrecisionAmount = OverallAuditedGroup.Group_OASE80;
            if (OverallAuditedGroup.Group_Mean > 0)
            {
                OverallAuditedGroup.EightyPercent_Confidence.PrecisionPercent = OverallAuditedGroup.Group_OASE80 / OverallAuditedGroup.Group_TEMEST;
            }
            else
            {
                OverallAuditedGroup.EightyPercent_Confidence.PrecisionPercent = 0;
            }
            // ************ End Calculate 80 Percent Confidence Limits ************

            // ************ Begin Calculate 90 Percent Confidence Limits ************
            OverallAuditedGroup.NinetyPercent_Confidence.LowerLimit = OverallAuditedGroup.Group_TEMEST - OverallAuditedGroup.Group_OASE90;
            OverallAuditedGroup.NinetyPercent_Confidence.UpperLimit = OverallAuditedGroup.Group_TEMEST + OverallAuditedGroup.Group_OASE90;
            OverallAuditedGroup.NinetyPercent_Confidence.PrecisionAmount = OverallAuditedGroup.Group_OASE90;
            if (OverallAuditedGroup.Group_Mean > 0)
            {
                OverallAuditedGroup.NinetyPercent_Confidence.PrecisionPercent = OverallAuditedGroup.Group_OASE90 / OverallAuditedGroup.Group_TEMEST;
            }
            else
            {
                OverallAuditedGroup.NinetyPercent_Confidence.PrecisionPercent = 0;
            }
            // ************ End Calculate 90 Percent Confidence Limits ************

            // ************ Begin Calculate 95 Percent Confidence Limits ************
            OverallAuditedGroup.NinetyFivePercent_Confidence.LowerLimit = OverallAuditedGroup.Group_TEMEST - OverallAuditedGroup.Group_OASE95;
            OverallAuditedGroup.NinetyFivePercent_Confidence.UpperLimit = OverallAuditedGroup.Group_TEMEST + OverallAuditedGroup.Group_OASE95;
            OverallAuditedGroup.NinetyFivePercent_Confidence.PrecisionAmount = OverallAuditedGroup.Group_OASE95;
            if (OverallAuditedGroup.Group_Mean > 0)
            {
                OverallAuditedGroup.NinetyFivePercent_Confidence.PrecisionPercent = OverallAuditedGroup.Group_OASE95 / OverallAuditedGroup.Group_TEMEST;
            }
            else
            {
                OverallAuditedGroup.NinetyFivePercent_Confidence.PrecisionPercent = 0;
            }
            // ************ End Calculate 95 Percent Confidence Limits ************


            // ************ Begin Calculate 80 Percent Confidence Limits ************
            OverallDifferenceGroup.EightyPercent_Confidence.LowerLimit = OverallDifferenceGroup.Group_TEMEST - OverallDifferenceGroup.Group_OASE80;
            OverallDifferenceGroup.EightyPercent_Confidence.UpperLimit = OverallDifferenceGroup.Group_TEMEST + OverallDifferenceGroup.Group_OASE80;
            OverallDifferenceGroup.EightyPercent_Confidence.PrecisionAmount = OverallDifferenceGroup.Group_OASE80;
            if (OverallDifferenceGroup.Group_Mean > 0)
            {
                OverallDifferenceGroup.EightyPercent_Confidence.PrecisionPercent = OverallDifferenceGroup.Group_OASE80 / OverallDifferenceGroup.Group_TEMEST;
            }
            else
            {
                OverallDifferenceGroup.EightyPercent_Confidence.PrecisionPercent = 0;
            }
            // ************ End Calculate 80 Percent Confidence Limits ************

            // ************ Begin Calculate 90 Percent Confidence Limits ************
            OverallDifferenceGroup.NinetyPercent_Confidence.LowerLimit = OverallDifferenceGroup.Group_TEMEST - OverallDifferenceGroup.Group_OASE90;
            OverallDifferenceGroup.NinetyPercent_Confidence.UpperLimit = OverallDifferenceGroup.Group_TEMEST + OverallDifferenceGroup.Group_OASE90;
            OverallDifferenceGroup.NinetyPercent_Confidence.PrecisionAmount = OverallDifferenceGroup.Group_OASE90;
            if (OverallDifferenceGroup.Group_Mean > 0)
            {
                OverallDifferenceGroup.NinetyPercent_Confidence.PrecisionPercent = OverallDifferenceGroup.Group_OASE90 / OverallDifferenceGroup.Group_TEMEST;
            }
            else
            {
                OverallDifferenceGroup.NinetyPercent_Confidence.PrecisionPercent = 0;
            }
            // ************ End Calculate 90 Percent Confidence Limits ************

            // ************ Begin Calculate 95 Percent Confidence Limits ************
            OverallDifferenceGroup.NinetyFivePercent_Confidence.LowerLimit = OverallDifferenceGroup.Group_TEMEST - OverallDifferenceGroup.Group_OASE95;
            OverallDifferenceGroup.NinetyFivePercent_Confidence.UpperLimit = OverallDifferenceGroup.Group_TEMEST + OverallDifferenceGroup.Group_OASE95;
            OverallDifferenceGroup.NinetyFivePercent_Confidence.PrecisionAmount = OverallDifferenceGroup.Group_OASE95;
            if (OverallDifferenceGroup.Group_Mean > 0)
            {
                OverallDifferenceGroup.NinetyFivePercent_Confidence.PrecisionPercent = OverallDifferenceGroup.Group_OASE95 / OverallDifferenceGroup.Group_TEMEST;
            }
            else
            {
                OverallDifferenceGroup.NinetyFivePercent_Confidence.PrecisionPercent = 0;
            }
            // ************ End Calculate 95 Percent Confidence Limits ************
        }
    }
}
