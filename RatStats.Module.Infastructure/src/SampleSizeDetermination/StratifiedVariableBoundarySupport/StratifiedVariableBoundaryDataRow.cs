/*
 * One input record: an amount with its stratum number and label, sorted by amount alone.
 */
using System;

namespace RatStats.Module.Infastructure.SampleSizeDetermination.StratifiedVariableBoundarySupport
{
    public class StratifiedVariableBoundaryDataRow : IComparable<StratifiedVariableBoundaryDataRow>
    {
		public decimal Amount { get; set; }
		public int StrataNumber { get; set; }
		public string Label { get; set; }

		/// <summary>
		/// Other must not be null; rows with equal Amount compare equal whatever their stratum.
		/// </summary>
		public int CompareTo(StratifiedVariableBoundaryDataRow other)
		{
			return Amount.CompareTo(other.Amount);
		}
	}
}
