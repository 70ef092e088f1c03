/*
 * Writes RandomSample.SingleStageReportData as CSV: the quoted audit title, date, time, seed and
 * frame bounds. The picks and the spares follow as blocks with SELECTION ORDER and VALUE columns,
 * built by SingleStage_TXT.Rows.
 */
using static RatStats.Module.Infastructure.RandomSample;

namespace RatStats.Module.Infastructure.Reports.RandomNumber
{
    /// <summary>The single-stage random numbers as comma-separated values.</summary>
    public class SingleStage_CSV : TextTemplateBase
    {
        private readonly SingleStageReportData m_RD;

        public SingleStage_CSV(SingleStageReportData RD)
        {
            m_RD = RD;
        }

        public virtual string TransformText()
        {
            Write("AUDIT/REVIEW," + RandomNumberTables.Quote(m_RD.AuditTitle) + "\r\n");
            Write("DATE," + m_RD.LogTime.ToShortDateString() + ",TIME," + m_RD.LogTime.ToShortTimeString() + "\r\n");
            // Frame bounds use the default double format here, while the text report rounds them
            // with "0".
            Write("SEED NUMBER," + m_RD.SeedNumber.ToString("0") + "\r\nFRAME LOW," + m_RD.FrameLow + "\r\nFRAME HIGH," + m_RD.FrameHigh + "\r\n");
            Write(RandomNumberTables.Csv("RANDOM NUMBERS IN ORDER", new[] { "VALUE" }, SingleStage_TXT.Rows(m_RD.Numbers)));
            Write(RandomNumberTables.Csv("SPARES IN DRAW ORDER", new[] { "VALUE" }, SingleStage_TXT.Rows(m_RD.Spares)));
            return GenerationEnvironment.ToString();
        }
    }
}
