/*
 * Writes the stratified attribute appraisal from a StratifiedAttributeAppraisal.ReportData as
 * fixed-width text. TransformText writes the header, one row per stratum, the overall counts,
 * projection and standard error, then one limits row per level. WriteLimits lays out each limits
 * row, and Number pads each value to its column, leaving blanks where a limit has no value. When
 * the user chose Custom, the custom level adds a column to every stratum row and a fourth limits
 * row.
 */
using RatStats.Module.Infastructure.Enums;
using static RatStats.Module.Infastructure.StratifiedAttributeAppraisal;

namespace RatStats.Module.Infastructure.Reports.AttributeAppraisals
{
    /// <summary>
    /// The stratified attribute appraisal as text: each stratum's counts, error ratio, projection,
    /// standard error and precisions, then the overall projection, standard error and limits.
    /// </summary>
    public class Stratified_TXT : TextTemplateBase
    {
        private readonly ReportData m_RD;

        public Stratified_TXT(ReportData RD)
        {
            m_RD = RD;
        }

        public virtual string TransformText()
        {
            WriteHeader(m_RD.LogTime, "STRATIFIED ATTRIBUTE APPRAISAL", m_RD.AuditTitle);
            Write("     DATA FILE USED: " + m_RD.TextFileInputFileName + "\r\n\r\n");
            // Decided once so that the stratum heading, each stratum row and the limits table all
            // agree on whether the custom level appears. For example, a custom level of 85 gives
            // the heading "80/90/95/85".
            bool custom = m_RD.UserSelectedConfidenceLevelType == ConfidenceLevelType.Custom;
            Write("STRATUM  UNIVERSE    SAMPLE  OF INTEREST  ERROR RATIO %   PROJECTED   STD ERROR %   PRECISION % 80/90/95" + (custom ? "/" + m_RD.CustomConfidenceLevel : "") + "\r\n");
            foreach (StratumData stratum in m_RD.StrataData)
            {
                // Widths 7, 10, 10, 13, 15, 12 and 14 line values up under the heading.
                // StandardError is multiplied by 100 to print as a percent, so 0.0123 shows as
                // 1.23.
                Write(stratum.Index.ToString().PadLeft(7) + stratum.UniverseSize.ToString("#,##0").PadLeft(10) + stratum.SampleSize.ToString("#,##0").PadLeft(10)
                    + stratum.NumberOfInterest.ToString("#,##0").PadLeft(13) + stratum.ErrorRatioPercent.ToString("0.00").PadLeft(15)
                    + stratum.ProjectedItemsInError.ToString("#,##0").PadLeft(12) + (stratum.StandardError * 100).ToString("0.00").PadLeft(14)
                    + "   " + stratum.Precision_80PercentCL.ToString("0.00") + " / " + stratum.Precision_90PercentCL.ToString("0.00") + " / " + stratum.Precision_95PercentCL.ToString("0.00")
                    + (custom ? " / " + stratum.Precision_CustomPercentCL.ToString("0.00") : "") + "\r\n");
            }
            Write("\r\nOVERALL: STRATA " + m_RD.StrataSize + "   UNIVERSE " + m_RD.UniverseSize.ToString("#,##0") + "   SAMPLE " + m_RD.SampleSize.ToString("#,##0")
                + "   OF INTEREST " + m_RD.ItemsOfInterest.ToString("#,##0") + "\r\n");
            Write("PROJECTED QUANTITY: " + m_RD.CI_ProjectedQuantity.ToString("#,##0") + "   PERCENT: " + m_RD.CI_Percent.ToString("0.00") + "%\r\n");
            Write("STANDARD ERROR QUANTITY: " + m_RD.SE_ProjectedQuantity.ToString("#,##0") + "   PERCENT: " + m_RD.SE_Percent.ToString("0.00") + "%\r\n\r\n");
            Write("CONFIDENCE   LOWER LIMIT   UPPER LIMIT   LOWER %   UPPER %   PRECISION %\r\n");
            WriteLimits("80%", m_RD.EightyPercent_ConfidenceInterval, m_RD.Precision_80PercentCL);
            WriteLimits("90%", m_RD.NinetyPercent_ConfidenceInterval, m_RD.Precision_90PercentCL);
            WriteLimits("95%", m_RD.NinetyFivePercent_ConfidenceInterval, m_RD.Precision_95PercentCL);
            if (custom)
            {
                WriteLimits(m_RD.CustomConfidenceLevel + "%", m_RD.CustomPercent_ConfidenceInterval, m_RD.Precision_CustomPercentCL);
            }
            return GenerationEnvironment.ToString();
        }

        private void WriteLimits(string level, ConfidenceInterval interval, double precision)
        {
            // The level is padded to 10 and each limit to the width of its column, with precision
            // last at 14.
            Write(level.PadLeft(10) + Number(interval.LowerLimitQuantity, "#,##0", 14) + Number(interval.UpperLimitQuantity, "#,##0", 14)
                + Number(interval.LowerLimitPercent, "0.00", 10) + Number(interval.UpperLimitPercent, "0.00", 10) + precision.ToString("0.00").PadLeft(14) + "\r\n");
        }

        /// <summary>A limit, or blanks where it was not computed.</summary>
        internal static string Number(double? value, string format, int width)
        {
            // A null limit still fills its width with spaces, which keeps later columns aligned.
            // For example, null at width 14 gives 14 blanks, and 1234.5 with "#,##0" gives "1,235"
            // padded to 14.
            return (value.HasValue ? value.Value.ToString(format) : "").PadLeft(width);
        }
    }
}
