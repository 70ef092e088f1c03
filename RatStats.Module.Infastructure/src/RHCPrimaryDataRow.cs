/*
 * Plain data rows for primary units. RHCPrimaryDataRow holds an identifier, a size and a
 * second-stage universe. RHCPrimaryGroupDataRow copies those three values from an existing row and
 * adds a Selected flag, and RHCPrimaryGroup collects such rows under a group number.
 */
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;


using Excel = Microsoft.Office.Interop.Excel;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;

namespace RatStats.Module.Infastructure
{
    public class RHCPrimaryDataRow
    {
        /// <summary>
        /// Leaves the identifier null and both sizes at zero until they are set.
        /// </summary>
        public RHCPrimaryDataRow()
        {
        }

        public RHCPrimaryDataRow(string PrimaryUnitIdentification, double PrimaryUnitSize, double SecondStageUniverse)
        {
            this.PrimaryUnitIdentification = PrimaryUnitIdentification;
            this.PrimaryUnitSize = PrimaryUnitSize;
            this.SecondStageUniverse = SecondStageUniverse;
        }

        public string PrimaryUnitIdentification { get; set; }
        public double PrimaryUnitSize { get; set; }
        public double SecondStageUniverse { get; set; }
    }

    public class RHCPrimaryGroupDataRow : RHCPrimaryDataRow
    {
        /// <summary>
        /// Copies the three values, so later changes to this row do not alter PDR; Selected starts
        /// false.
        /// </summary>
        public RHCPrimaryGroupDataRow(RHCPrimaryDataRow PDR)
            : base(PDR.PrimaryUnitIdentification, PDR.PrimaryUnitSize, PDR.SecondStageUniverse)
        { }
        public bool Selected { get; set; }
    }

    public class RHCPrimaryGroup
    {
        public int GroupNumber { get; set; }
        /// <summary>
        /// Starts as an empty list, so rows can be added without a null check.
        /// </summary>
        public List<RHCPrimaryGroupDataRow> PrimaryGroupDataRows = new List<RHCPrimaryGroupDataRow>();
    }
}
