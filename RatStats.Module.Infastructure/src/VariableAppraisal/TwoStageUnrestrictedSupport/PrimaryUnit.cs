/*
 * Computes sample statistics for one primary unit of a two-stage sample from its rows.
 * CalculateGroupStats reads DataRows, SampleSize and UniverseSize, which must be set first. It
 * fills the examined, audited and difference GroupData with nonzero counts, sums, sums of squares,
 * means, point estimates, variances, standard deviations and standard errors, and it sets the
 * unit's correction factor and degrees of freedom. Means and variances divide by SampleSize, not
 * by the number of rows.
 */
namespace RatStats.Module.Infastructure.VariableAppraisal.TwoStageUnrestrictedSupport
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class PrimaryUnit
    {
        public int ID { get; set; }
        public double UniverseSize { get; set; }
        public double SampleSize { get; set; }
        public double CorrectionFactor { get; set; }
        public int DegreesOfFreedom { get; set; }
        public double WithinClusterVarianceTermOne { get; set; }

        public double SecondaryUnitsInUniverse { get; set; }
        /// <summary>
        /// These are the input rows; the three groups below are outputs filled by
        /// CalculateGroupStats.
        /// </summary>
        public List<SampleDataRow> DataRows = new List<SampleDataRow>();
        public GroupData ExaminedGroup = new GroupData();
        public GroupData AuditedGroup = new GroupData();
        public GroupData DifferenceGroup = new GroupData();

        public void CalculateGroupStats()
        {

            var _sampleSize = (double)this.SampleSize;
            this.ExaminedGroup.Group_NonZero = this.DataRows.Where(d => d.ExaminedValue != 0).Count();
            this.AuditedGroup.Group_NonZero = this.DataRows.Where(d => d.AuditedValue != 0).Count();
            this.DifferenceGroup.Group_NonZero = this.DataRows.Where(d => d.DifferenceValue != 0).Count();

            this.ExaminedGroup.Group_Sum = this.DataRows.Sum(d => d.ExaminedValue);
            this.AuditedGroup.Group_Sum = this.DataRows.Sum(d => d.AuditedValue);
            this.DifferenceGroup.Group_Sum = this.DataRows.Sum(d => d.DifferenceValue);

            this.ExaminedGroup.Group_Sqr = this.DataRows.Sum(d => d.ExaminedValue * d.ExaminedValue);
            this.AuditedGroup.Group_Sqr = this.DataRows.Sum(d => d.AuditedValue * d.AuditedValue);
            this.DifferenceGroup.Group_Sqr = this.DataRows.Sum(d => d.DifferenceValue * d.DifferenceValue);

            // A mean is set only for a positive sample size and a group with a nonzero value;
            // otherwise it keeps its earlier value.
            if (this.SampleSize > 0)
            {
                if (ExaminedGroup.Group_NonZero > 0)
                    this.ExaminedGroup.Group_Mean = this.ExaminedGroup.Group_Sum / _sampleSize;
                if (AuditedGroup.Group_NonZero > 0)
                    this.AuditedGroup.Group_Mean = this.AuditedGroup.Group_Sum / _sampleSize;
                if (DifferenceGroup.Group_NonZero > 0)
                    this.DifferenceGroup.Group_Mean = this.DifferenceGroup.Group_Sum / _sampleSize;
            }

            // The point estimate is mean times universe size, e.g. 12.5 × 400 = 5000.
            this.ExaminedGroup.Group_PointEstimate = this.ExaminedGroup.Group_Mean * this.UniverseSize;
            this.AuditedGroup.Group_PointEstimate = this.AuditedGroup.Group_Mean * this.UniverseSize;
            this.DifferenceGroup.Group_PointEstimate = this.DifferenceGroup.Group_Mean * this.UniverseSize;

            // This is the finite population correction sqrt((N − n)/N), e.g. N = 100 and n = 36
            // give 0.8. For N of 1 or less it keeps its earlier value.
            if (this.UniverseSize > 1)
                this.CorrectionFactor = Math.Sqrt((this.UniverseSize - _sampleSize) / this.UniverseSize);

            // The cast truncates a fractional sample size.
            this.DegreesOfFreedom = (int)this.SampleSize - 1;

            if (this.SampleSize > 1)
            {
                // This equals N × (N − n), e.g. 100 × 64 = 6400 for N = 100 and n = 36.
                this.WithinClusterVarianceTermOne = this.UniverseSize * this.UniverseSize * ((this.UniverseSize - this.SampleSize) / this.UniverseSize);

                // This is the computational variance (Σx² − (Σx)²/n)/(n − 1); values 2, 4, 6 give
                // (56 − 48)/2 = 4. Magnitudes under 0.00001, including small negative results from
                // rounding, are forced to 0.
                this.ExaminedGroup.Group_WithinClusterVariance = (this.ExaminedGroup.Group_Sqr - this.ExaminedGroup.Group_Sum * this.ExaminedGroup.Group_Sum / this.SampleSize) / this.DegreesOfFreedom;
                if (Math.Abs(this.ExaminedGroup.Group_WithinClusterVariance) < 0.00001)
                    this.ExaminedGroup.Group_WithinClusterVariance = 0;
                this.AuditedGroup.Group_WithinClusterVariance = (this.AuditedGroup.Group_Sqr - this.AuditedGroup.Group_Sum * this.AuditedGroup.Group_Sum / this.SampleSize) / this.DegreesOfFreedom;
                if (Math.Abs(this.AuditedGroup.Group_WithinClusterVariance) < 0.00001)
                    this.AuditedGroup.Group_WithinClusterVariance = 0;
                this.DifferenceGroup.Group_WithinClusterVariance = (this.DifferenceGroup.Group_Sqr - this.DifferenceGroup.Group_Sum * this.DifferenceGroup.Group_Sum / this.SampleSize) / this.DegreesOfFreedom;
                if (Math.Abs(this.DifferenceGroup.Group_WithinClusterVariance) < 0.00001)
                    this.DifferenceGroup.Group_WithinClusterVariance = 0;

                // Examined and audited deviations are computed only for a nonzero sum, and the
                // difference deviation only for a nonzero count; a skipped group keeps its earlier
                // value.
                if (this.ExaminedGroup.Group_Sum != 0)
                {
                    var _temp1 = Math.Pow(this.ExaminedGroup.Group_Sum, 2) / _sampleSize;


                    // When (Σx)²/n is not below Σx², as with identical values, the deviation is
                    // set to 0 instead of taking the square root of zero or of a negative rounding
                    // result.
                    if (_temp1 < this.ExaminedGroup.Group_Sqr)
                        this.ExaminedGroup.Group_StandardDeviation = Math.Sqrt((this.ExaminedGroup.Group_Sqr - _temp1) / this.DegreesOfFreedom);
                    else
                        this.ExaminedGroup.Group_StandardDeviation = 0;
                }
                if (this.AuditedGroup.Group_Sum != 0)
                {
                    var _temp2 = Math.Pow(this.AuditedGroup.Group_Sum, 2) / _sampleSize;

                    if (_temp2 < this.AuditedGroup.Group_Sqr)
                        this.AuditedGroup.Group_StandardDeviation = Math.Sqrt((this.AuditedGroup.Group_Sqr - _temp2) / this.DegreesOfFreedom);
                    else
                        this.AuditedGroup.Group_StandardDeviation = 0;
                }
                if (this.DifferenceGroup.Group_NonZero > 0)
                {
                    var _temp3 = Math.Pow(this.DifferenceGroup.Group_Sum, 2) / _sampleSize;

                    if (_temp3 < this.DifferenceGroup.Group_Sqr)
                        this.DifferenceGroup.Group_StandardDeviation = Math.Sqrt((this.DifferenceGroup.Group_Sqr - _temp3) / this.DegreesOfFreedom);
                    else
                        this.DifferenceGroup.Group_StandardDeviation = 0;
                }

                // The standard error is deviation / sqrt(n) × correction factor, e.g. 4 / 6 × 0.8
                // ≈ 0.533 for n = 36. A zero deviation leaves it at its earlier value.
                if (this.ExaminedGroup.Group_StandardDeviation != 0)
                    this.ExaminedGroup.Group_StandardError = this.ExaminedGroup.Group_StandardDeviation / Math.Sqrt(_sampleSize) * this.CorrectionFactor;
                if (this.AuditedGroup.Group_StandardDeviation != 0)
                    this.AuditedGroup.Group_StandardError = this.AuditedGroup.Group_StandardDeviation / Math.Sqrt(_sampleSize) * this.CorrectionFactor;
                if (this.DifferenceGroup.Group_StandardDeviation != 0)
                    this.DifferenceGroup.Group_StandardError = this.DifferenceGroup.Group_StandardDeviation / Math.Sqrt(_sampleSize) * this.CorrectionFactor;
            }
        }

    }
}
