/*
 * Writes the stratified variable sample size report for an unknown total: a grid of overall sizes,
 * then the same grid for each stratum under its statistics. Every grid has one row per chosen
 * confidence level and one column per chosen precision, both taken from the known-total report's
 * helpers, so the two reports list the options in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RatStats.Module.Infastructure.SampleSizeDetermination.VariableForStratifiedSupport;

namespace RatStats.Module.Infastructure.Reports.SampleSizeDetermination
{
    /// <summary>
    /// Stratified variable sample sizes when the total is not known: the overall sizes by chosen
    /// confidence level and precision, then each stratum's. Cells of levels that were not chosen
    /// are null and print blank.
    /// </summary>
    public class VariableForStratifiedUnknown_TXT : TextTemplateBase
    {
        private readonly VariableForStratified m_RD;

        public VariableForStratifiedUnknown_TXT(VariableForStratified RD)
        {
            m_RD = RD;
        }

        public virtual string TransformText()
        {
            WriteHeader(m_RD.LogTime, "STRATIFIED VARIABLE SAMPLE SIZE", "");
            Write("     STRATA: " + m_RD.Strata.Count + "   UNIVERSE: " + m_RD.TotalUniverse.ToString("#,##0") + "\r\n\r\nOVERALL SAMPLE SIZES\r\n");
            WriteGrid(level => level.Item2(m_RD));
            foreach (Stratum stratum in m_RD.Strata)
            {
                Write("\r\nSTRATUM " + stratum.Index + " " + stratum.Name + "   MEAN " + stratum.EstimatedMean.ToString("#,##0.00")
                    + "   STD. DEV. " + stratum.EstimatedStandardDeviation.ToString("#,##0.00") + "   UNIVERSE " + stratum.EstimatedUniverseSize.ToString("#,##0") + "\r\n");
                // Item3 reads this stratum's limit, where the overall grid's Item2 reads the
                // report-wide one.
                WriteGrid(level => level.Item3(stratum));
            }
            Write("\r\n(*) below 30   (#) the whole stratum\r\n");
            return GenerationEnvironment.ToString();
        }

        private void WriteGrid(Func<Tuple<string, Func<VariableForStratified, ConfidenceLimit>, Func<Stratum, ConfidenceLimit>>, ConfidenceLimit> limitOf)
        {
            var precisions = VariableForStratifiedKnown_TXT.Precisions(m_RD);
            // Headings are padded to 14 columns like the cells, so a custom precision named "3%"
            // heads its column as "3% PREC.".
            Write("CONFIDENCE" + string.Concat(precisions.Select(p => (p.Item1 + " PREC.").PadLeft(14))) + "\r\n");
            foreach (var level in VariableForStratifiedKnown_TXT.Levels(m_RD))
            {
                ConfidenceLimit limit = limitOf(level);
                // Each cell is that precision's size text from the row's limit; a null text prints
                // as 14 blank columns.
                Write(level.Item1.PadLeft(10) + string.Concat(precisions.Select(p => (p.Item2(limit).STRSAMPLESIZETEXT ?? "").PadLeft(14))) + "\r\n");
            }
        }
    }
}
