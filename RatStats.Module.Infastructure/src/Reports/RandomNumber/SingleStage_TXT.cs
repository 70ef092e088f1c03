/*
 * Writes RandomSample.SingleStageReportData as text: the seed, frame bounds and size, the total
 * drawn, then tables of the picks and the spares. Rows turns either list into rows that
 * RandomNumberTables and SingleStage_CSV both use.
 */
using System.Collections.Generic;
using System.Linq;
using static RatStats.Module.Infastructure.RandomSample;

namespace RatStats.Module.Infastructure.Reports.RandomNumber
{
    /// <summary>The single-stage random numbers as text: the seed and frame, the ordered picks, then the spares in draw order.</summary>
    public class SingleStage_TXT : TextTemplateBase
    {
        private readonly SingleStageReportData m_RD;

        public SingleStage_TXT(SingleStageReportData RD)
        {
            m_RD = RD;
        }

        public virtual string TransformText()
        {
            WriteHeader(m_RD.LogTime, "SINGLE STAGE RANDOM NUMBERS", m_RD.AuditTitle);
            Write("     SEED NUMBER: " + m_RD.SeedNumber.ToString("0") + "\r\n");
            // The "0" format rounds the bounds to whole numbers.
            Write("     FRAME: " + m_RD.FrameLow.ToString("0") + " TO " + m_RD.FrameHigh.ToString("0") + "   FRAME SIZE: " + m_RD.FrameSize.ToString("#,##0") + "\r\n");
            Write("     TOTAL NUMBERS GENERATED: " + m_RD.Total.ToString("#,##0") + "\r\n");
            Write("\r\nRANDOM NUMBERS IN ORDER\r\n" + RandomNumberTables.Text(new[] { "VALUE" }, Rows(m_RD.Numbers)));
            Write("\r\nSPARES IN DRAW ORDER\r\n" + RandomNumberTables.Text(new[] { "VALUE" }, Rows(m_RD.Spares)));
            return GenerationEnvironment.ToString();
        }

        public static List<int[]> Rows(List<SingleStageRandomNumber> numbers)
        {
            // SelectionOrder is the draw position. RandomSample sorts the picks by number, so
            // their orders can appear out of sequence, e.g. 2, 1, 3.
            return numbers.Select(n => new[] { n.SelectionOrder, n.Number }).ToList();
        }
    }
}
