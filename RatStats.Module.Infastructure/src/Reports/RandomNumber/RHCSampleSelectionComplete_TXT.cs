/*
 * Writes every RHC group from RHCSampleSelection.ReportData as text, with one row per primary unit
 * and an asterisk on the unit marked Selected. A legend for the mark follows the groups.
 */
using static RatStats.Module.Infastructure.RHCSampleSelection;

namespace RatStats.Module.Infastructure.Reports.RandomNumber
{
    /// <summary>
    /// The RHC sample selection in full: every group with each of its primary units, the selected
    /// one marked with an asterisk.
    /// </summary>
    public class RHCSampleSelectionComplete_TXT : TextTemplateBase
    {
        private readonly ReportData m_RD;

        public RHCSampleSelectionComplete_TXT(ReportData RD)
        {
            m_RD = RD;
        }

        public virtual string TransformText()
        {
            WriteHeader(m_RD.LogTime, "RHC SAMPLE SELECTION - COMPLETE", "");
            Write("     DATA FILE USED: " + m_RD.DataFileInputFileName + "\r\n");
            // The group count printed here is PrimaryUnitsSampled.
            Write("     PRIMARY UNITS IN POPULATION: " + m_RD.PrimaryUnitsInPopulation + "   GROUPS: " + m_RD.PrimaryUnitsSampled + "\r\n");
            Write("     FIRST SEED: " + m_RD.FirstSeed + "   SECOND SEED: " + m_RD.SecondSeed + "\r\n");
            foreach (RHCPrimaryGroup group in m_RD.PrimaryGroups)
            {
                Write("\r\nGROUP " + group.GroupNumber + "\r\n");
                foreach (RHCPrimaryGroupDataRow row in group.PrimaryGroupDataRows)
                {
                    // The three-character marker, or three spaces, keeps the ids aligned. Ids are
                    // padded to 20 but not cut, so a longer id shifts the later columns.
                    // "#,##0.##" shows up to two decimals, e.g. 1234.5 as "1,234.5".
                    Write((row.Selected ? " * " : "   ") + row.PrimaryUnitIdentification.PadRight(20)
                        + row.SecondStageUniverse.ToString("#,##0").PadLeft(16) + row.PrimaryUnitSize.ToString("#,##0.##").PadLeft(14) + "\r\n");
                }
            }
            Write("\r\n * SELECTED PRIMARY UNIT\r\n");
            return GenerationEnvironment.ToString();
        }
    }
}
