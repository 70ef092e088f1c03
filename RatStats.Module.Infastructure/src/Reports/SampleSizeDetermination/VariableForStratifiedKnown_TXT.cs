/*
 * Writes the stratified variable sample size report for a known total as fixed-width text: the
 * common heading, the requested and allocated totals, one row per stratum, then the achieved
 * precision at each chosen confidence level, and a note when rounding made the allocation miss the
 * request. Levels and Precisions pick the chosen options in a fixed order. They pair each option
 * with a delegate that reads its cell, so this report and the unknown-total report walk the same
 * options without testing flags themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RatStats.Module.Infastructure.SampleSizeDetermination.VariableForStratifiedSupport;

namespace RatStats.Module.Infastructure.Reports.SampleSizeDetermination
{
    /// <summary>
    /// Stratified variable sample sizes when the total is known: its allocation to the strata and
    /// the precision it reaches at each chosen confidence level.
    /// </summary>
    public class VariableForStratifiedKnown_TXT : TextTemplateBase
    {
        private readonly VariableForStratified m_RD;

        public VariableForStratifiedKnown_TXT(VariableForStratified RD)
        {
            m_RD = RD;
        }

        /// <summary>
        /// Appends to the base's builder and returns all of it, so a second call on the same
        /// instance returns the report twice.
        /// </summary>
        public virtual string TransformText()
        {
            WriteHeader(m_RD.LogTime, "STRATIFIED VARIABLE SAMPLE SIZE", "");
            Write("     REQUESTED SAMPLE SIZE: " + m_RD.TotalSampleSize.ToString("#,##0") + "   ALLOCATED: " + m_RD.ActualTotalSampleSize.ToString("#,##0") + "\r\n");
            Write("     UNIVERSE: " + m_RD.TotalUniverse.ToString("#,##0") + "   MEAN: " + m_RD.TotalMean.ToString("#,##0.00") + "   STD. DEV.: " + m_RD.TotalStdDeviation.ToString("#,##0.00") + "\r\n\r\n");
            Write("STRATUM  NAME                      MEAN     STD. DEV.      UNIVERSE   SAMPLE SIZE   SHARE\r\n");
            foreach (Stratum stratum in m_RD.Strata)
            {
                // A null name or size text prints as blank padding. The share is a fraction, so
                // 0.25 prints as "25.00%", right-aligned in 8 columns.
                Write(stratum.Index.ToString().PadLeft(7) + "  " + (stratum.Name ?? "").PadRight(16) + stratum.EstimatedMean.ToString("#,##0.00").PadLeft(14)
                    + stratum.EstimatedStandardDeviation.ToString("#,##0.00").PadLeft(14) + stratum.EstimatedUniverseSize.ToString("#,##0").PadLeft(14)
                    + (stratum.SampleSize_Text ?? "").PadLeft(14) + (stratum.SampleSizeRatio * 100).ToString("0.00").PadLeft(8) + "%\r\n");
            }
            Write("\r\nCONFIDENCE   ACHIEVED PRECISION\r\n");
            foreach (var level in Levels(m_RD))
            {
                // Item2 reads the report-wide limit of this level. Its Precision_Percent is a
                // fraction, so 0.0312 prints as "3.12%", right-aligned in 21 columns.
                Write(level.Item1.PadLeft(10) + ((level.Item2(m_RD).Precision_Percent * 100).ToString("0.00") + "%").PadLeft(21) + "\r\n");
            }
            if (m_RD.SampleSizeRoundingWarning)
            {
                Write("\r\nThe allocated sizes are rounded and do not add up to the requested sample size.\r\n");
            }
            return GenerationEnvironment.ToString();
        }

        /// <summary>The chosen confidence levels: each one's name and its limits in the report and in a stratum.</summary>
        internal static List<Tuple<string, Func<VariableForStratified, ConfidenceLimit>, Func<Stratum, ConfidenceLimit>>> Levels(VariableForStratified RD)
        {
            var levels = new List<Tuple<string, Func<VariableForStratified, ConfidenceLimit>, Func<Stratum, ConfidenceLimit>>>();
            // Adds an entry only when its flag is set, so the list keeps the order 80, 90, 95, 99
            // and skips unchosen levels; with only 90 and 95 chosen it holds two entries.
            Action<bool, string, Func<VariableForStratified, ConfidenceLimit>, Func<Stratum, ConfidenceLimit>> add = (include, name, overall, stratum) => { if (include) levels.Add(Tuple.Create(name, overall, stratum)); };
            add(RD.IncludeConfidenceLevel_80, "80%", d => d.OverallConfidenceLimit_EightyPercent, s => s.ConfidenceLimit_EightyPercent);
            add(RD.IncludeConfidenceLevel_90, "90%", d => d.OverallConfidenceLimit_NinetyPercent, s => s.ConfidenceLimit_NinetyPercent);
            add(RD.IncludeConfidenceLevel_95, "95%", d => d.OverallConfidenceLimit_NinetyFivePercent, s => s.ConfidenceLimit_NinetyFivePercent);
            add(RD.IncludeConfidenceLevel_99, "99%", d => d.OverallConfidenceLimit_NinetyNinePercent, s => s.ConfidenceLimit_NinetyNinePercent);
            return levels;
        }

        /// <summary>The chosen precisions, each with its name and its cell in a confidence limit.</summary>
        internal static List<Tuple<string, Func<ConfidenceLimit, Precision>>> Precisions(VariableForStratified RD)
        {
            var precisions = new List<Tuple<string, Func<ConfidenceLimit, Precision>>>();
            Action<bool, string, Func<ConfidenceLimit, Precision>> add = (include, name, cell) => { if (include) precisions.Add(Tuple.Create(name, cell)); };
            add(RD.IncludePrecision_1, "1%", l => l.Precision_OnePercent);
            add(RD.IncludePrecision_2, "2%", l => l.Precision_TwoPercent);
            add(RD.IncludePrecision_5, "5%", l => l.Precision_FivePercent);
            add(RD.IncludePrecision_10, "10%", l => l.Precision_TenPercent);
            add(RD.IncludePrecision_15, "15%", l => l.Precision_FifteenPercent);
            // The custom column is named by the user's text, used as it stands.
            add(RD.IncludePrecision_Custom, RD.Precision_Custom_Text, l => l.Precision_CustomPercent);
            return precisions;
        }
    }
}
