/*
 * Bundles the requested sample size, the universe size and the list of amount rows into one input.
 */
using System.Collections.Generic;

namespace RatStats.Module.Infastructure.SampleSizeDetermination.StratifiedVariableBoundarySupport
{
    public class StratifiedVariableBoundaryDataset
    {
		public int SampleSize { get; set; }
		public long UniverseSize { get; set; }
		public List<StratifiedVariableBoundaryDataRow> DataRows = new List<StratifiedVariableBoundaryDataRow>();
	}
}
