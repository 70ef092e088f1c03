/*
 * Writes the variable sample size report from an estimated error rate: the heading, the universe
 * size, error rate, total amount and standard deviation inputs with the estimated mean and
 * deviation of errors, then the sample size grid.
 */
using RatStats.Module.Infastructure.SampleSizeDetermination.VariableUsingEstimatedErrorRateSupport;

namespace RatStats.Module.Infastructure.Reports.SampleSizeDetermination
{
    /// <summary>The variable sample sizes from an estimated error rate as text: the inputs, the estimates and the grid of sizes.</summary>
    public class VariableUsingEstimatedErrorRate_TXT : TextTemplateBase
    {
        private readonly VariableUsingEstimatedErrorRate m_RD;

        public VariableUsingEstimatedErrorRate_TXT(VariableUsingEstimatedErrorRate RD)
        {
            m_RD = RD;
        }

        public virtual string TransformText()
        {
            WriteHeader(m_RD.LogTime, "VARIABLE SAMPLE SIZE - ESTIMATED ERROR RATE", "");
            Write("     UNIVERSE SIZE: " + m_RD.UniverseSize.ToString("#,##0") + "\r\n");
            // The rate is printed as given with a percent sign, not scaled: 5.5 prints as "5.5%"
            // and 5 as "5%".
            Write("     ANTICIPATED ERROR RATE: " + m_RD.AnticipatedErrorRate.ToString("0.##") + "%\r\n");
            Write("     TOTAL AMOUNT: " + m_RD.TotalAmount.ToString("#,##0.00") + "\r\n");
            Write("     STANDARD DEVIATION: " + m_RD.StandardDeviation.ToString("#,##0.00") + "\r\n");
            Write("     ESTIMATED MEAN OF ERRORS: " + m_RD.EstimatedMean.ToString("#,##0.00") + "\r\n");
            Write("     ESTIMATED STANDARD DEVIATION OF ERRORS: " + m_RD.EstimatedStandardDeviation.ToString("#,##0.00") + "\r\n\r\n");
            // The grid text comes whole from SampleSizeGridText and follows the inputs.
            Write(SampleSizeGridText.Text(m_RD));
            return GenerationEnvironment.ToString();
        }
    }
}
