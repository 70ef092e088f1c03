/*
 * Computes two-stage cluster sample estimates for examined, audited and difference amounts. Each
 * RHCTwoStagePrimaryUnit runs CalculatePrimaryUnit over its own rows to fill sums, sums of
 * squares, nonzero counts, means and point estimates. RHCTwoStage.CalculateOverallDataset then
 * reads those figures from MyPrimaryUnits, so it must run after every unit has been calculated. It
 * totals the units and computes within-cluster and between-cluster variance per unit and group,
 * writing per-unit and overall results back. From the overall variance it derives standard errors,
 * precision amounts and 80, 90 and 95 percent confidence limits around each overall point
 * estimate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.VariableAppraisal.RHCTwoStageSupport;

namespace RatStats.Module.Infastructure.VariableAppraisal.RHCTwoStageSupport
{
    /// <summary>
    /// Holds the input file settings, the primary units and the overall results. The Sum* totals
    /// and the computed figures in the three Overall*Group objects are rewritten on every
    /// CalculateOverallDataset call.
    /// </summary>
    public class RHCTwoStage
    {
        public bool TextFileOutput;
        public string TextFileOutputPath;
        public DateTime LogTime;
        public DataFileFormatType SelectedDataFileFormatType;

        public String AuditReviewName { get; set; }

        public string DataFileInputPath = "";
        public string PrimaryFileInputPath = "";

        public String DataFileInputFileName
        {
            get
            {
                return Path.GetFileName(this.DataFileInputPath);
            }
        }

        public String PrimaryFileInputFileName
        {
            get
            {
                return Path.GetFileName(this.PrimaryFileInputPath);
            }
        }

        public RHCTwoStageDataSet MyDataset { get; set; }
        /// <summary>
        /// These are the units the overall calculation iterates, and each must already have run
        /// CalculatePrimaryUnit. An empty or single-entry list makes the n1 denominator zero, so
        /// the decimal division throws DivideByZeroException.
        /// </summary>
        public List<RHCTwoStagePrimaryUnit> MyPrimaryUnits { get; set; }

        /// <summary>
        /// These totals over MyPrimaryUnits are set by CalculateOverallDataset. SumGroupSize both
        /// scales and divides the between-cluster terms, so a zero total group size makes that step
        /// throw.
        /// </summary>
        public decimal SumUnitsInGroup { get; set; }
        public decimal SumSecondaryUniverse { get; set; }
        public decimal SumSecondarySample { get; set; }
        public decimal SumPrimaryUnitSize { get; set; }
        /// <summary>
        /// This is the sum of each unit's UnitsInGroup squared, not the square of the sum. Together
        /// with SumUnitsInGroup it forms the n1 factor.
        /// </summary>
        public decimal SqrdUnitsInGroup { get; set; }
        public decimal SumGroupSize { get; set; }

        /// <summary>
        /// These are two-sided standard normal quantiles for 80, 90 and 95 percent confidence.
        /// Every OASE value and precision amount is the standard error times one of them.
        /// </summary>
        public decimal ZVAL80 { get; set; } = 1.281551565545m;
        public decimal ZVAL90 { get; set; } = 1.644853626951m;
        public decimal ZVAL95 { get; set; } = 1.95996398454m;

        /// <summary>
        /// These hold the overall results per amount type. Their sums, nonzero counts and point
        /// estimates are plain totals of the matching per-unit groups.
        /// </summary>
        public RHCTwoStageOverallGroupData OverallExaminedGroup = new RHCTwoStageOverallGroupData();
        public RHCTwoStageOverallGroupData OverallAuditedGroup = new RHCTwoStageOverallGroupData();
        public RHCTwoStageOverallGroupData OverallDifferenceGroup = new RHCTwoStageOverallGroupData();

        /// <summary>
        /// The steps must run in this order: totals first, then within-cluster variance per unit,
        /// then between-cluster variance, and finally the OASE values and limits. The
        /// between-cluster step reads the overall point estimates and adds each unit's within
        /// value.
        /// </summary>
        public void CalculateOverallDataset()
        {
            // Get basic dataset sums individually
            OverallExaminedGroup.Group_Sum = MyPrimaryUnits.Select(pu => pu.ExaminedGroup.Group_Sum).Sum();
            OverallAuditedGroup.Group_Sum = MyPrimaryUnits.Select(pu => pu.AuditedGroup.Group_Sum).Sum();
            OverallDifferenceGroup.Group_Sum = MyPrimaryUnits.Select(pu => pu.DifferenceGroup.Group_Sum).Sum();

            // Get OASE point estimate sums individually
            OverallExaminedGroup.Group_PointEstimate = MyPrimaryUnits.Select(pu => pu.ExaminedGroup.Group_PointEstimate).Sum();
            OverallAuditedGroup.Group_PointEstimate = MyPrimaryUnits.Select(pu => pu.AuditedGroup.Group_PointEstimate).Sum();
            OverallDifferenceGroup.Group_PointEstimate = MyPrimaryUnits.Select(pu => pu.DifferenceGroup.Group_PointEstimate).Sum();

            // Get non-zero data set sums individually
            OverallExaminedGroup.Group_NonZero = MyPrimaryUnits.Select(pu => pu.ExaminedGroup.Group_NonZero).Sum();
            OverallAuditedGroup.Group_NonZero = MyPrimaryUnits.Select(pu => pu.AuditedGroup.Group_NonZero).Sum();
            OverallDifferenceGroup.Group_NonZero = MyPrimaryUnits.Select(pu => pu.DifferenceGroup.Group_NonZero).Sum();

            // get "holistic" sums
            SumUnitsInGroup = MyPrimaryUnits.Select(pu => pu.UnitsInGroup).Sum();
            SumSecondaryUniverse = MyPrimaryUnits.Select(pu => pu.SecondaryUniverse).Sum();
            SumSecondarySample = MyPrimaryUnits.Select(pu => pu.SecondarySample).Sum();
            SumPrimaryUnitSize = MyPrimaryUnits.Select(pu => pu.PrimaryUnitSize).Sum();
            SqrdUnitsInGroup = MyPrimaryUnits.Select(pu => pu.UnitsInGroup * pu.UnitsInGroup).Sum();
            SumGroupSize = MyPrimaryUnits.Select(pu => pu.GroupSize).Sum();

            // initialize RHC Two-Stage global Summation Variables

            // Within the cluster variance
            OverallExaminedGroup.WithinClusterVariance = 0;
            // The overall accumulators are zeroed before the loops add to them, so calling the
            // method again does not stack onto earlier totals.
            OverallAuditedGroup.WithinClusterVariance = 0;
            OverallDifferenceGroup.WithinClusterVariance = 0;

            // Between the clusters variance
            OverallExaminedGroup.BetweenClusterVariance = 0;
            OverallAuditedGroup.BetweenClusterVariance = 0;
            OverallDifferenceGroup.BetweenClusterVariance = 0;

            // 1. Calculate Within Cluster Variance for each group in each primary unit (where SecondarySample > 1)
            foreach (RHCTwoStagePrimaryUnit pu in MyPrimaryUnits)
            {
                // Only units sampling at least two items get a within-cluster term, because the
                // variance divides by SecondarySample - 1. A skipped unit keeps whatever
                // WithinClusterVariance it already held, zero on a new object, and adds nothing to
                // the overall total.
                if (pu.SecondarySample > 1)
                {
                    decimal devSum, varValue;

                    ////////////////////////////////////
                    // 1.a Calculate for Examined Amount
                    if (pu.ExaminedGroup.Group_Sum != 0)
                    {
                        // The sample variance comes from the unit's running sums as (sum of
                        // squares - sum squared / n) / (n - 1). Example: n = 10, sum 50 and sum of
                        // squares 300 give devSum 250 and a variance of 50 / 9, about 5.556.
                        // Examined and audited are skipped when their sum is zero.
                        decimal exSum = pu.ExaminedGroup.Group_Sqr;
                        devSum = pu.ExaminedGroup.Group_Sum * pu.ExaminedGroup.Group_Sum / pu.SecondarySample; // devsum
                        varValue = (exSum - devSum) / (pu.SecondarySample - 1); // variance

                        // The decimal cast keeps N / n out of integer division, so 105 / 10 gives
                        // 10.5 and not 10. Example: N = 100, n = 10 and GroupSize /
                        // PrimaryUnitSize = 0.5 give 10 * 90 * 0.5 = 450, and a variance of 5.556
                        // then yields about 2500. A zero PrimaryUnitSize throws here.
                        decimal firstOne = ((decimal)pu.SecondaryUniverse / pu.SecondarySample) * (pu.SecondaryUniverse - pu.SecondarySample);
                        decimal secondOne = (pu.GroupSize / pu.PrimaryUnitSize);

                        pu.ExaminedGroup.WithinClusterVariance = firstOne * secondOne * varValue; // within cluster variance
                        OverallExaminedGroup.WithinClusterVariance += pu.ExaminedGroup.WithinClusterVariance;  // Save for global sum
                    }

                    ////////////////////////////////////
                    // 1.b Calculate for Audited Amount
                    if (pu.AuditedGroup.Group_Sum != 0)
                    {
                        decimal auSum = pu.AuditedGroup.Group_Sqr;
                        devSum = pu.AuditedGroup.Group_Sum * pu.AuditedGroup.Group_Sum / pu.SecondarySample; // devsum                        
                        varValue = (auSum - devSum) / (pu.SecondarySample - 1); // variance

                        decimal firstOne = ((decimal)pu.SecondaryUniverse / pu.SecondarySample) * (pu.SecondaryUniverse - pu.SecondarySample);
                        decimal secondOne = (pu.GroupSize / pu.PrimaryUnitSize);

                        pu.AuditedGroup.WithinClusterVariance = firstOne * secondOne * varValue; // within cluster variance
                        OverallAuditedGroup.WithinClusterVariance += pu.AuditedGroup.WithinClusterVariance; // Save for global sum
                    }

                    ////////////////////////////////////
                    // 1.c Calculate for Difference Amount
                    if (pu.DifferenceGroup.Group_NonZero > 0)
                    {
                        // The difference group is tested by its nonzero count, not its sum.
                        // Differences that cancel to a zero sum still get a within-cluster term.
                        decimal diSum = pu.DifferenceGroup.Group_Sqr;
                        devSum = pu.DifferenceGroup.Group_Sum * pu.DifferenceGroup.Group_Sum / pu.SecondarySample; // devsum
                        varValue = (diSum - devSum) / (pu.SecondarySample - 1); // variance

                        decimal firstOne = ((decimal)pu.SecondaryUniverse / pu.SecondarySample) * (pu.SecondaryUniverse - pu.SecondarySample);
                        decimal secondOne = (pu.GroupSize / pu.PrimaryUnitSize);

                        pu.DifferenceGroup.WithinClusterVariance = firstOne * secondOne * varValue; // within cluster variance
                        OverallDifferenceGroup.WithinClusterVariance += pu.DifferenceGroup.WithinClusterVariance; // Save for global sum
                    }
                }
            }

            // 2. Calculate Between Cluster Variance for each group
            decimal n1 = (SqrdUnitsInGroup - SumUnitsInGroup) / ((SumUnitsInGroup * SumUnitsInGroup) - SqrdUnitsInGroup);

            // n1, computed just above from x = UnitsInGroup, is (sum of x squared - sum of x) /
            // ((sum of x) squared - sum of x squared). It is shared by every unit's term. Example:
            // units of 2, 3 and 5 give (38 - 10) / (100 - 38) = 28 / 62, about 0.452.
            foreach (RHCTwoStagePrimaryUnit pu in MyPrimaryUnits)
            {
                // between cluster variance for Examined
                decimal n2 = 0;
                decimal pun = 0;
                decimal n3 = 0;
                // Each unit's term is n1 * (GroupSize / SumGroupSize) * (SecondaryUniverse *
                // Group_Mean * SumGroupSize / PrimaryUnitSize - overall point estimate) squared.
                // Example: N = 100, mean 5, SumGroupSize 200 and PrimaryUnitSize 400 give 250.
                // Against an overall estimate of 240 the square is 100, and GroupSize 50 makes 50
                // * 100 / 200 = 25 before n1.
                decimal m2i = (pu.SecondaryUniverse * pu.ExaminedGroup.Group_Mean) * SumGroupSize;
                decimal m2i2 = ((m2i / pu.PrimaryUnitSize) - OverallExaminedGroup.Group_PointEstimate) * ((m2i / pu.PrimaryUnitSize) - OverallExaminedGroup.Group_PointEstimate);
                n2 = pu.GroupSize * m2i2;
                pun = SumGroupSize;
                n3 = n2 / pun;
                decimal bClusterVar = n1 * n3;
                pu.ExaminedGroup.BetweenClusterVariance = bClusterVar;
                // The unit's combined variance uses the within value from step 1, so that loop
                // must finish before this one.
                pu.ExaminedGroup.OverallClusterVariance = pu.ExaminedGroup.WithinClusterVariance + pu.ExaminedGroup.BetweenClusterVariance;
                OverallExaminedGroup.BetweenClusterVariance += bClusterVar;

                // between cluster variance for Audited
                m2i = (pu.SecondaryUniverse * pu.AuditedGroup.Group_Mean) * SumGroupSize;
                m2i2 = ((m2i / pu.PrimaryUnitSize) - OverallAuditedGroup.Group_PointEstimate) * ((m2i / pu.PrimaryUnitSize) - OverallAuditedGroup.Group_PointEstimate);
                n2 = pu.GroupSize * m2i2;
                n3 = n2 / pun;
                bClusterVar = n1 * n3;
                pu.AuditedGroup.BetweenClusterVariance = bClusterVar;
                pu.AuditedGroup.OverallClusterVariance = pu.AuditedGroup.WithinClusterVariance + pu.AuditedGroup.BetweenClusterVariance;
                OverallAuditedGroup.BetweenClusterVariance += bClusterVar;

                // between cluster variance for Difference
                m2i = (pu.SecondaryUniverse * pu.DifferenceGroup.Group_Mean) * SumGroupSize;
                m2i2 = ((m2i / pu.PrimaryUnitSize) - OverallDifferenceGroup.Group_PointEstimate) * ((m2i / pu.PrimaryUnitSize) - OverallDifferenceGroup.Group_PointEstimate);
                n2 = pu.GroupSize * m2i2;
                n3 = n2 / pun;
                bClusterVar = n1 * n3;
                pu.DifferenceGroup.BetweenClusterVariance = bClusterVar;
                OverallDifferenceGroup.BetweenClusterVariance += bClusterVar;

                pu.DifferenceGroup.OverallClusterVariance = pu.DifferenceGroup.WithinClusterVariance + pu.DifferenceGroup.BetweenClusterVariance;

            } // end for each data

            //////////////////////////////////////////////////////////////
            // Get OASE values for the point estimates:

            // EXAMINED
            OverallExaminedGroup.OverallClusterVariance = OverallExaminedGroup.BetweenClusterVariance + OverallExaminedGroup.WithinClusterVariance;
            // The audited and difference blocks below repeat these steps. The overall variance is
            // the between total plus the within total, and StandardError comes from Utility.Sqrt
            // of that sum.
            OverallExaminedGroup.StandardError = Utility.Sqrt(OverallExaminedGroup.OverallClusterVariance);
            OverallExaminedGroup.OASE80 = OverallExaminedGroup.StandardError * ZVAL80;
            OverallExaminedGroup.EightyPercent_Confidence.PrecisionAmount = OverallExaminedGroup.StandardError * ZVAL80;
            // PrecisionPercent is a fraction of the point estimate, not scaled by 100, and is set
            // to 0 when the estimate is 0 to avoid dividing by zero. Example: an OASE80 of 50 on
            // an estimate of 1000 gives 0.05.
            OverallExaminedGroup.EightyPercent_Confidence.PrecisionPercent = (OverallExaminedGroup.Group_PointEstimate != 0) ? OverallExaminedGroup.OASE80 / OverallExaminedGroup.Group_PointEstimate : 0m;
           
            OverallExaminedGroup.OASE90 = OverallExaminedGroup.StandardError * ZVAL90;
            OverallExaminedGroup.NinetyPercent_Confidence.PrecisionAmount = OverallExaminedGroup.StandardError * ZVAL90;
            OverallExaminedGroup.NinetyPercent_Confidence.PrecisionPercent = (OverallExaminedGroup.Group_PointEstimate != 0) ? OverallExaminedGroup.OASE90 / OverallExaminedGroup.Group_PointEstimate : 0m;

            OverallExaminedGroup.OASE95 = OverallExaminedGroup.StandardError * ZVAL95;
            OverallExaminedGroup.NinetyFivePercent_Confidence.PrecisionAmount = OverallExaminedGroup.StandardError * ZVAL95;
            OverallExaminedGroup.NinetyFivePercent_Confidence.PrecisionPercent = (OverallExaminedGroup.Group_PointEstimate != 0) ? OverallExaminedGroup.OASE95 / OverallExaminedGroup.Group_PointEstimate : 0m;

            // The limits sit symmetrically around the point estimate. Example: an estimate of 1000
            // with a standard error of 20 gives OASE95 of about 39.2, so the limits are 960.8 to
            // 1039.2.
            OverallExaminedGroup.EightyPercent_Confidence.LowerLimit = OverallExaminedGroup.Group_PointEstimate - OverallExaminedGroup.OASE80;
            OverallExaminedGroup.EightyPercent_Confidence.UpperLimit = OverallExaminedGroup.Group_PointEstimate + OverallExaminedGroup.OASE80;

            OverallExaminedGroup.NinetyPercent_Confidence.LowerLimit = OverallExaminedGroup.Group_PointEstimate - OverallExaminedGroup.OASE90;
            OverallExaminedGroup.NinetyPercent_Confidence.UpperLimit = OverallExaminedGroup.Group_PointEstimate + OverallExaminedGroup.OASE90;

            OverallExaminedGroup.NinetyFivePercent_Confidence.LowerLimit = OverallExaminedGroup.Group_PointEstimate - OverallExaminedGroup.OASE95;
            OverallExaminedGroup.NinetyFivePercent_Confidence.UpperLimit = OverallExaminedGroup.Group_PointEstimate + OverallExaminedGroup.OASE95;

            // AUDITED
            OverallAuditedGroup.OverallClusterVariance = OverallAuditedGroup.BetweenClusterVariance + OverallAuditedGroup.WithinClusterVariance;
            OverallAuditedGroup.StandardError = Utility.Sqrt(OverallAuditedGroup.OverallClusterVariance);
            OverallAuditedGroup.OASE80 = OverallAuditedGroup.StandardError * ZVAL80;
            OverallAuditedGroup.EightyPercent_Confidence.PrecisionAmount = OverallAuditedGroup.StandardError * ZVAL80;
            OverallAuditedGroup.EightyPercent_Confidence.PrecisionPercent = (OverallAuditedGroup.Group_PointEstimate != 0) ? OverallAuditedGroup.OASE80 / OverallAuditedGroup.Group_PointEstimate : 0m;

            OverallAuditedGroup.OASE90 = OverallAuditedGroup.StandardError * ZVAL90;
            OverallAuditedGroup.NinetyPercent_Confidence.PrecisionAmount = OverallAuditedGroup.StandardError * ZVAL90;
            OverallAuditedGroup.NinetyPercent_Confidence.PrecisionPercent = (OverallAuditedGroup.Group_PointEstimate != 0) ? OverallAuditedGroup.OASE90 / OverallAuditedGroup.Group_PointEstimate : 0m;

            OverallAuditedGroup.OASE95 = OverallAuditedGroup.StandardError * ZVAL95;
            OverallAuditedGroup.NinetyFivePercent_Confidence.PrecisionAmount = OverallAuditedGroup.StandardError * ZVAL95;
            OverallAuditedGroup.NinetyFivePercent_Confidence.PrecisionPercent = (OverallAuditedGroup.Group_PointEstimate != 0) ? OverallAuditedGroup.OASE95 / OverallAuditedGroup.Group_PointEstimate : 0m;

            OverallAuditedGroup.EightyPercent_Confidence.LowerLimit = OverallAuditedGroup.Group_PointEstimate - OverallAuditedGroup.OASE80;
            OverallAuditedGroup.EightyPercent_Confidence.UpperLimit = OverallAuditedGroup.Group_PointEstimate + OverallAuditedGroup.OASE80;

            OverallAuditedGroup.NinetyPercent_Confidence.LowerLimit = OverallAuditedGroup.Group_PointEstimate - OverallAuditedGroup.OASE90;
            OverallAuditedGroup.NinetyPercent_Confidence.UpperLimit = OverallAuditedGroup.Group_PointEstimate + OverallAuditedGroup.OASE90;

            OverallAuditedGroup.NinetyFivePercent_Confidence.LowerLimit = OverallAuditedGroup.Group_PointEstimate - OverallAuditedGroup.OASE95;
            OverallAuditedGroup.NinetyFivePercent_Confidence.UpperLimit = OverallAuditedGroup.Group_PointEstimate + OverallAuditedGroup.OASE95;

            // DIFFERENCE
            OverallDifferenceGroup.OverallClusterVariance = OverallDifferenceGroup.BetweenClusterVariance + OverallDifferenceGroup.WithinClusterVariance;
            OverallDifferenceGroup.StandardError = Utility.Sqrt(OverallDifferenceGroup.OverallClusterVariance);
            OverallDifferenceGroup.OASE80 = OverallDifferenceGroup.StandardError * ZVAL80;
            OverallDifferenceGroup.EightyPercent_Confidence.PrecisionAmount = OverallDifferenceGroup.StandardError * ZVAL80;
            OverallDifferenceGroup.EightyPercent_Confidence.PrecisionPercent = (OverallDifferenceGroup.Group_PointEstimate != 0) ? OverallDifferenceGroup.OASE80 / OverallDifferenceGroup.Group_PointEstimate : 0m;

            OverallDifferenceGroup.OASE90 = OverallDifferenceGroup.StandardError * ZVAL90;
            OverallDifferenceGroup.NinetyPercent_Confidence.PrecisionAmount = OverallDifferenceGroup.StandardError * ZVAL90;
            OverallDifferenceGroup.NinetyPercent_Confidence.PrecisionPercent = (OverallDifferenceGroup.Group_PointEstimate != 0) ? OverallDifferenceGroup.OASE90 / OverallDifferenceGroup.Group_PointEstimate : 0m;

            OverallDifferenceGroup.OASE95 = OverallDifferenceGroup.StandardError * ZVAL95;
            OverallDifferenceGroup.NinetyFivePercent_Confidence.PrecisionAmount = OverallDifferenceGroup.StandardError * ZVAL95;
            OverallDifferenceGroup.NinetyFivePercent_Confidence.PrecisionPercent = (OverallDifferenceGroup.Group_PointEstimate != 0) ? OverallDifferenceGroup.OASE95 / OverallDifferenceGroup.Group_PointEstimate : 0m;

            OverallDifferenceGroup.EightyPercent_Confidence.LowerLimit = OverallDifferenceGroup.Group_PointEstimate - OverallDifferenceGroup.OASE80;
            OverallDifferenceGroup.EightyPercent_Confidence.UpperLimit = OverallDifferenceGroup.Group_PointEstimate + OverallDifferenceGroup.OASE80;

            OverallDifferenceGroup.NinetyPercent_Confidence.LowerLimit = OverallDifferenceGroup.Group_PointEstimate - OverallDifferenceGroup.OASE90;
            OverallDifferenceGroup.NinetyPercent_Confidence.UpperLimit = OverallDifferenceGroup.Group_PointEstimate + OverallDifferenceGroup.OASE90;

            OverallDifferenceGroup.NinetyFivePercent_Confidence.LowerLimit = OverallDifferenceGroup.Group_PointEstimate - OverallDifferenceGroup.OASE95;
            OverallDifferenceGroup.NinetyFivePercent_Confidence.UpperLimit = OverallDifferenceGroup.Group_PointEstimate + OverallDifferenceGroup.OASE95;
        } // end function CalculateOverallDataset
    }

    /// <summary>
    /// Holds one sampled item's examined, audited and difference values. They are stored separately
    /// and nothing here derives one from the others.
    /// </summary>
    public class RHCTwoStageDataRow
    {
        public decimal ExaminedValue { get; set; }
        public decimal AuditedValue { get; set; }
        public decimal DifferenceValue { get; set; }

        public RHCTwoStageDataRow()
        {
        }
    }

    /// <summary>
    /// Holds a flat list of rows with its own three group summaries, apart from the rows kept in
    /// each RHCTwoStagePrimaryUnit.
    /// </summary>
    public class RHCTwoStageDataSet
    {
        public List<RHCTwoStageDataRow> DataRows = new List<RHCTwoStageDataRow>();

        public RHCTwoStageGroupData ExaminedGroup = new RHCTwoStageGroupData();
        public RHCTwoStageGroupData AuditedGroup = new RHCTwoStageGroupData();
        public RHCTwoStageGroupData DifferenceGroup = new RHCTwoStageGroupData();
    }

    /// <summary>
    /// Holds the figures for one amount type. For a unit, sums, squares, nonzero counts, means and
    /// point estimates come from CalculatePrimaryUnit. The variance, standard error, OASE and
    /// confidence fields come from CalculateOverallDataset.
    /// </summary>
    public class RHCTwoStageGroupData
    {
        public decimal Group_Sum { get; set; }
        public decimal Group_Sqr { get; set; }
        public int Group_NonZero { get; set; }
        public decimal Group_Mean { get; set; }
        public decimal Group_PointEstimate { get; set; }
        public decimal WithinClusterVariance { get; set; }
        public decimal BetweenClusterVariance { get; set; }
        public decimal OverallClusterVariance { get; set; }
        public decimal StandardError { get; set; }
        public decimal OASE80 { get; set; }  // Precision Amounts in currency
        public decimal OASE90 { get; set; }
        public decimal OASE95 { get; set; }

        public ConfidenceLimit EightyPercent_Confidence = new ConfidenceLimit();
        public ConfidenceLimit NinetyPercent_Confidence = new ConfidenceLimit();
        public ConfidenceLimit NinetyFivePercent_Confidence = new ConfidenceLimit();
    }

    /// <summary>
    /// SecondaryUniverse (N) and SecondarySample (n) enter the formulas as counts. n, not
    /// DataRows.Count, is the divisor for the mean and the variance.
    /// </summary>
    public class RHCTwoStagePrimaryUnit
    {
        public string UnitID { get; set; }
        public long SecondaryUniverse { get; set; }
        public int SecondarySample { get; set; }
        public decimal PrimaryUnitSize { get; set; }
        public decimal GroupSize { get; set; }
        public long UnitsInGroup { get; set; }
        public decimal Ratio { get; set; }

        public List<RHCTwoStageDataRow> DataRows = new List<RHCTwoStageDataRow>();

        public RHCTwoStageGroupData ExaminedGroup = new RHCTwoStageGroupData();
        public RHCTwoStageGroupData AuditedGroup = new RHCTwoStageGroupData();
        public RHCTwoStageGroupData DifferenceGroup = new RHCTwoStageGroupData();

        /// <summary>
        /// This must run before CalculateOverallDataset and reads only this unit's DataRows and
        /// sizes. A zero PrimaryUnitSize makes the first division throw.
        /// </summary>
        public void CalculatePrimaryUnit()
        {
            Ratio = GroupSize / PrimaryUnitSize;

            // Count nonzero
            ExaminedGroup.Group_NonZero = DataRows.Where(d => d.ExaminedValue != 0).Count();
            AuditedGroup.Group_NonZero = DataRows.Where(d => d.AuditedValue != 0).Count();
            DifferenceGroup.Group_NonZero = DataRows.Where(d => d.DifferenceValue != 0).Count();

            // Sums
            ExaminedGroup.Group_Sum = DataRows.Sum(d => d.ExaminedValue);
            AuditedGroup.Group_Sum = DataRows.Sum(d => d.AuditedValue);
            DifferenceGroup.Group_Sum = DataRows.Sum(d => d.DifferenceValue);

            // Sum of squares
            ExaminedGroup.Group_Sqr = DataRows.Sum(d => d.ExaminedValue * d.ExaminedValue);
            AuditedGroup.Group_Sqr = DataRows.Sum(d => d.AuditedValue * d.AuditedValue);
            DifferenceGroup.Group_Sqr = DataRows.Sum(d => d.DifferenceValue * d.DifferenceValue);

            // Group mean
            decimal i = SecondarySample;

            // The mean divides by SecondarySample rather than the row count, so a sum of 50 with n
            // = 10 gives 5. It is set only when n > 0 and some value is nonzero, so otherwise it
            // keeps its earlier value. Nonzero values that cancel to a zero sum still set it, to
            // 0.
            if (SecondarySample > 0)
            {
                if (ExaminedGroup.Group_NonZero > 0)   // Only if nonzero sum
                    ExaminedGroup.Group_Mean = ExaminedGroup.Group_Sum / i;

                if (AuditedGroup.Group_NonZero > 0)    // Only if nonzero sum
                    AuditedGroup.Group_Mean = AuditedGroup.Group_Sum / i;

                if (DifferenceGroup.Group_NonZero > 0)  // Only if nonzero sum
                    DifferenceGroup.Group_Mean = DifferenceGroup.Group_Sum / i;
            }


            // Calculate the point estimates
            ExaminedGroup.Group_PointEstimate = GroupSize / PrimaryUnitSize * ExaminedGroup.Group_Mean * SecondaryUniverse;
            // Each point estimate is GroupSize / PrimaryUnitSize * mean * SecondaryUniverse, for
            // example 50 / 200 * 5 * 100 = 125. CalculateOverallDataset adds these per-unit values
            // into the overall estimates.
            AuditedGroup.Group_PointEstimate = GroupSize / PrimaryUnitSize * AuditedGroup.Group_Mean * SecondaryUniverse;
            DifferenceGroup.Group_PointEstimate = GroupSize / PrimaryUnitSize * DifferenceGroup.Group_Mean * SecondaryUniverse;

        }
    }

    /// <summary>
    /// Adds sample and universe count fields to the group figures. CalculateOverallDataset sets
    /// only the inherited fields.
    /// </summary>
    public class RHCTwoStageOverallGroupData : RHCTwoStageGroupData
    {
        public decimal PrimaryUnitsInSample { get; set; }
        public decimal PrimaryUnitsInUniverse { get; set; }
        public decimal SecondaryUniverse { get; set; }
        public decimal SampleSize { get; set; }
    }
}
