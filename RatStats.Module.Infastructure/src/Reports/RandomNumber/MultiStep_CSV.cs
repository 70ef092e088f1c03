using static RatStats.Module.Infastructure.MultiStepRandomSample;

namespace RatStats.Module.Infastructure.Reports.RandomNumber
{
    /// <summary>
    /// The multi-step random numbers as comma-separated values: the run's details, then the
    /// ordered picks and the spares in draw order, one set a line.
    /// </summary>
    public class MultiStep_CSV : TextTemplateBase
    {
        private readonly ReportData m_RD;

        public MultiStep_CSV(ReportData RD)
        {
            m_RD = RD;
        }

        public virtual string TransformText()
        {
            Write("AUDIT/REVIEW," + RandomNumberTables.Quote(m_RD.AuditTitle) + "\r\n");
            Write("DATE," + m_RD.LogTime.ToShortDateString() + ",TIME," + m_RD.LogTime.ToShortTimeString() + "\r\n");
            Write("SEED NUMBER," + m_RD.SeedNumber.ToString("0") + "\r\nFRAME SIZE," + m_RD.FrameSize + "\r\n");
            Write(RandomNumberTables.Csv("RANDOM NUMBERS IN ORDER", MultiStep_TXT.Headings(m_RD), MultiStep_TXT.Sets(m_RD, false)));
            Write(RandomNumberTables.Csv("SPARES IN DRAW ORDER", MultiStep_TXT.Headings(m_RD), MultiStep_TXT.Sets(m_RD, true)));
            return GenerationEnvironment.ToString();
        }
    }
}
