/*
 * Defines the data shapes used by the two-stage unrestricted appraisal. SampleDataRow carries one
 * sampled item's examined, audited and difference values. GroupData holds power sums and derived
 * statistics for one of those value kinds, with three confidence-limit records. SampleData and
 * UniverseData group rows and totals. All members are storage with no logic.
 */
namespace RatStats.Module.Infastructure.VariableAppraisal.TwoStageUnrestrictedSupport
{
    using System.Collections.Generic;

    public class ConfidenceLimit
    {
        public double LowerLimit { get; set; }
        public double UpperLimit { get; set; }
        public double PrecisionAmount { get; set; }
        public double PrecisionPercent { get; set; }
        public double T_Value { get; set; }
    }

    public class GroupData
    {
        /// <summary>
        /// Running sums of values and of their squares, cubes and fourth powers, with Group_Cube
        /// and Group_Quad declared lower down; they start at zero and are only added to by the
        /// caller.
        /// </summary>
        public double Group_Sum { get; set; }
        public double Group_Mean { get; set; }
        public double Group_Sqr { get; set; }
        public double Group_PointEstimate { get; set; }
        public double Group_PointEstimateSqr { get; set; }
        public double Group_WithinClusterVariance { get; set; }
        public double Group_BetweenClusterVariance { get; set; }
        public double Group_OVRVAR { get; set; }
        public double Group_OASE80 { get; set; }
        public double Group_OASE90 { get; set; }
        public double Group_OASE95 { get; set; }
        /// <summary>
        /// Projected universe total: the sample total scaled by primary units in the universe over
        /// primary units sampled.
        /// </summary>
        public double Group_TEMEST { get; set; }
        public double Group_Cube { get; set; }
        public double Group_Quad { get; set; }
        public int Group_NonZero { get; set; }
        public double Group_AvgMean { get; set; }
        public double Group_StandardDeviation { get; set; }
        public double Group_StandardError { get; set; }
        public double Group_SkewAmt { get; set; }
        public double Group_KurtAmt { get; set; }

        /// <summary>
        /// Each group owns its three limit records, created with the group, so they exist on a new
        /// object before any calculation.
        /// </summary>
        public ConfidenceLimit EightyPercent_Confidence = new ConfidenceLimit();
        public ConfidenceLimit NinetyPercent_Confidence = new ConfidenceLimit();
        public ConfidenceLimit NinetyFivePercent_Confidence = new ConfidenceLimit();
    }

    public class SampleData
    {
        public int SampleSize { get; set; }
        public List<SampleDataRow> DataRows = new List<SampleDataRow>();
        public GroupData ExaminedGroup = new GroupData();
        public GroupData AuditedGroup = new GroupData();
        public GroupData DifferenceGroup = new GroupData();
    }
    public class UniverseData
    {
        public int OverallUniverseSize;
        public int OverallSampleSize;
        public List<UniverseDataRow> DataRows = new List<UniverseDataRow>();
    }

    public class SampleDataRow
    {
        public int LineNumber { get; set; }
        public double ExaminedValue { get; set; }
        public double AuditedValue { get; set; }
        public double DifferenceValue { get; set; }
    }
    public class UniverseDataRow
    {
        public int LineNumber { get; set; }
        public int UniverseSize { get; set; }
        public int SampleSize { get; set; }
    }
}
