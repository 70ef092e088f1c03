/*
 * Writes an AttributeSampleSize result as text. It gives the universe size, then the anticipated
 * rate and desired precision as percents. One row follows for each confidence level whose include
 * flag is set, and the small-sample footnote appears when ShowNoteWarning is set.
 */
using System.Linq;
using RatStats.Module.Infastructure.SampleSizeDetermination.AttributeSampleSizeSupport;

namespace RatStats.Module.Infastructure.Reports.SampleSizeDetermination
{
    /// <summary>The attribute sample sizes as text: the inputs and the size for each chosen confidence level.</summary>
    public class AttributeSampleSize_TXT : TextTemplateBase
    {
        private readonly AttributeSampleSize m_RD;

        public AttributeSampleSize_TXT(AttributeSampleSize RD)
        {
            m_RD = RD;
        }

        public virtual string TransformText()
        {
            WriteHeader(m_RD.LogTime, "ATTRIBUTE SAMPLE SIZE", "");
            Write("     UNIVERSE SIZE: " + m_RD.UniverseSize.ToString("#,##0") + "\r\n");
            Write("     ANTICIPATED RATE OF OCCURRENCE: " + m_RD.AnticipatedRateOfOccurrence.ToString("0.##") + "%\r\n");
            Write("     DESIRED PRECISION RANGE: " + m_RD.DesiredPrecisionRange.ToString("0.##") + "%\r\n\r\n");
            Write("CONFIDENCE LEVEL   SAMPLE SIZE\r\n");
            // Rows come in a fixed order: 80, 90, 95, 99, then custom. The custom row's label is
            // ConfidenceLevel_Custom in its default format. Each size is already text, so it
            // prints as given.
            var rows = new[]
            {
                new { Include = m_RD.IncludeConfidenceLevel_80, Level = "80", Size = m_RD.SampleSize_CL80_TEXT },
                new { Include = m_RD.IncludeConfidenceLevel_90, Level = "90", Size = m_RD.SampleSize_CL90_TEXT },
                new { Include = m_RD.IncludeConfidenceLevel_95, Level = "95", Size = m_RD.SampleSize_CL95_TEXT },
                new { Include = m_RD.IncludeConfidenceLevel_99, Level = "99", Size = m_RD.SampleSize_CL99_TEXT },
                new { Include = m_RD.IncludeConfidenceLevel_Custom, Level = m_RD.ConfidenceLevel_Custom.ToString(), Size = m_RD.SampleSize_CLCUSTOM_TEXT },
            };
            foreach (var row in rows.Where(r => r.Include))
            {
                // The level is padded to 16 and the size to 14. A null size text would fail here,
                // so every included level needs its text set.
                Write((row.Level + "%").PadLeft(16) + row.Size.PadLeft(14) + "\r\n");
            }
            if (m_RD.ShowNoteWarning)
            {
                Write("\r\n(*) A sample size below 30 is not advised.\r\n");
            }
            return GenerationEnvironment.ToString();
        }
    }
}
