/*
 * Writes the variable sample size report from a probe sample: the heading, the universe size with
 * its estimated mean and standard deviation, then the sample size grid.
 */
using RatStats.Module.Infastructure.SampleSizeDetermination.VariableUsingProbeSampleSupport;

namespace RatStats.Module.Infastructure.Reports.SampleSizeDetermination
{
    /// <summary>The variable sample sizes from a probe sample as text: the universe estimates and the grid of sizes.</summary>
    public class VariableUsingProbeSample_TXT : TextTemplateBase
    {
        private readonly VariableUsingProbeSample m_RD;

        public VariableUsingProbeSample_TXT(VariableUsingProbeSample RD)
        {
            m_RD = RD;
        }

        public virtual string TransformText()
        {
            WriteHeader(m_RD.LogTime, "VARIABLE SAMPLE SIZE - PROBE SAMPLE", "");
            Write("     UNIVERSE SIZE: " + m_RD.UniverseSize.ToString("#,##0") + "\r\n");
            Write("     ESTIMATED MEAN: " + m_RD.UniverseMean.ToString("#,##0.00") + "\r\n");
            Write("     ESTIMATED STANDARD DEVIATION: " + m_RD.UniverseStandardDeviation.ToString("#,##0.00") + "\r\n\r\n");
            // The grid text comes from SampleSizeGridText for this report's data and follows the
            // estimates.
            Write(SampleSizeGridText.Text(m_RD));
            return GenerationEnvironment.ToString();
        }
    }
}
