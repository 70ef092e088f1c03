/*
 * Writes the unrestricted attribute appraisal from an UnrestrictedAttributeAppraisal.ReportData as
 * text. The report gives the universe, sample and items of interest, then the projected quantity
 * and percent with their standard errors. A limits table follows, with rows for 80, 90 and 95
 * percent and the custom level when it was chosen. Limit cells go through Stratified_TXT.Number,
 * so a side with no value prints as blanks.
 */
using RatStats.Module.Infastructure.Enums;
using static RatStats.Module.Infastructure.UnrestrictedAttributeAppraisal;

namespace RatStats.Module.Infastructure.Reports.AttributeAppraisals
{
    /// <summary>
    /// The unrestricted attribute appraisal as text: the counts, the projection and its standard
    /// error, and the exact limits at each level; a one-sided interval leaves the other side blank.
    /// </summary>
    public class Unrestricted_TXT : TextTemplateBase
    {
        private readonly ReportData m_RD;

        public Unrestricted_TXT(ReportData RD)
        {
            m_RD = RD;
        }

        public virtual string TransformText()
        {
            WriteHeader(m_RD.LogTime, "UNRESTRICTED ATTRIBUTE APPRAISAL", m_RD.AuditTitle);
            Write("     UNIVERSE SIZE: " + m_RD.UniverseSize.ToString("#,##0") + "\r\n");
            Write("     SAMPLE SIZE: " + m_RD.SampleSize.ToString("#,##0") + "\r\n");
            Write("     NUMBER OF ITEMS OF INTEREST: " + m_RD.CI_QuantityIdentified.ToString("#,##0") + "\r\n\r\n");
            Write("PROJECTED QUANTITY: " + m_RD.CI_ProjectedQuantity.ToString("#,##0") + "   PERCENT: " + m_RD.CI_Percent.ToString("0.00") + "%\r\n");
            Write("STANDARD ERROR QUANTITY: " + m_RD.SE_ProjectedQuantity.ToString("#,##0") + "   PERCENT: " + m_RD.SE_Percent.ToString("0.00") + "%\r\n\r\n");
            // Only TwoSided is labelled two-sided. OneSidedUpper and OneSidedLower both print as
            // one-sided, and the null limits decide which side is blank.
            Write((m_RD.UserSelectedConfidenceIntervalType == ConfidenceIntervalType.TwoSided ? "TWO-SIDED" : "ONE-SIDED") + " LIMITS\r\n");
            Write("CONFIDENCE   LOWER LIMIT   UPPER LIMIT   LOWER %   UPPER %\r\n");
            WriteLimits("80%", m_RD.EightyPercent_ConfidenceInterval);
            WriteLimits("90%", m_RD.NinetyPercent_ConfidenceInterval);
            WriteLimits("95%", m_RD.NinetyFivePercent_ConfidenceInterval);
            // The custom row's label is the level the user gave; for example, 85 prints as "85%".
            if (m_RD.UserSelectedConfidenceLevelType == ConfidenceLevelType.Custom)
            {
                WriteLimits(m_RD.CustomConfidenceLevel + "%", m_RD.CustomPercent_ConfidenceInterval);
            }
            return GenerationEnvironment.ToString();
        }

        private void WriteLimits(string level, ConfidenceInterval interval)
        {
            // Uses the same widths as the stratified limits table, but has no precision column.
            Write(level.PadLeft(10) + Stratified_TXT.Number(interval.LowerLimitQuantity, "#,##0", 14) + Stratified_TXT.Number(interval.UpperLimitQuantity, "#,##0", 14)
                + Stratified_TXT.Number(interval.LowerLimitPercent, "0.00", 10) + Stratified_TXT.Number(interval.UpperLimitPercent, "0.00", 10) + "\r\n");
        }
    }
}
