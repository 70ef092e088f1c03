/*
 * Writes the RHC selection summary from RHCSampleSelection.ReportData as text. It gives the data
 * file, unit type, counts and seeds. Then comes one row per entry of SelectedPrimaryUnitsByGroup:
 * the group, its chosen primary unit, that unit's second-stage frame and size, and the group's
 * size and unit count.
 */
using static RatStats.Module.Infastructure.RHCSampleSelection;

namespace RatStats.Module.Infastructure.Reports.RandomNumber
{
    /// <summary>
    /// The RHC sample selection in short: the input file, the counts and seeds, and the unit
    /// selected in each group.
    /// </summary>
    public class RHCSampleSelectionSummary_TXT : TextTemplateBase
    {
        private readonly ReportData m_RD;

        public RHCSampleSelectionSummary_TXT(ReportData RD)
        {
            m_RD = RD;
        }

        public virtual string TransformText()
        {
            WriteHeader(m_RD.LogTime, "RHC SAMPLE SELECTION - SUMMARY", "");
            Write("     DATA FILE USED: " + m_RD.DataFileInputFileName + "\r\n");
            Write("     SAMPLE UNIT TYPE: " + m_RD.SampleUnitType + "\r\n");
            Write("     PRIMARY UNITS IN POPULATION: " + m_RD.PrimaryUnitsInPopulation + "\r\n");
            Write("     PRIMARY UNITS SAMPLED: " + m_RD.PrimaryUnitsSampled + "\r\n");
            Write("     FIRST SEED: " + m_RD.FirstSeed + "   SECOND SEED: " + m_RD.SecondSeed + "\r\n\r\n");
            // Heading widths 6, 2, 20, 16, 14, 14 and 16 match the rows below, so the columns line
            // up as long as each id fits in 20 characters.
            Write("GROUP".PadLeft(6) + "  " + "UNIT ID".PadRight(20) + "2ND STAGE FRAME".PadLeft(16) + "UNIT SIZE".PadLeft(14) + "GROUP SIZE".PadLeft(14) + "UNITS IN GROUP".PadLeft(16) + "\r\n");
            foreach (ReportGroup group in m_RD.SelectedPrimaryUnitsByGroup)
            {
                // Sizes print with up to two decimals, and the unit count prints as a plain
                // integer.
                Write(group.GroupID.ToString().PadLeft(6) + "  " + group.PrimaryUnit.PrimaryUnitIdentification.PadRight(20)
                    + group.PrimaryUnit.SecondStageUniverse.ToString("#,##0").PadLeft(16) + group.PrimaryUnit.PrimaryUnitSize.ToString("#,##0.##").PadLeft(14)
                    + group.GroupSize.ToString("#,##0.##").PadLeft(14) + group.UnitsInGroup.ToString().PadLeft(16) + "\r\n");
            }
            return GenerationEnvironment.ToString();
        }
    }
}
