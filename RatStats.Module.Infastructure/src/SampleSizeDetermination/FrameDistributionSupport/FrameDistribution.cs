/*
 * Simulates, with a seeded random sequence, how a bound set z standard errors below a stratified
 * estimate compares with the true total when only a chosen share of rows keep their amount, and
 * writes the results to an Excel template. Calculate groups Dataset.DataRows into strata by label,
 * then for each error rate from MinErrorRate to MaxErrorRate percent runs 50000 samples, storing
 * in PlotHelp and DiffHelp how often the bound exceeds the total and the average gap between them.
 * A second pass rescales stratum sample sizes by six multipliers and repeats at ten-percent steps,
 * then ExportToExcel writes everything. Dataset and ExcelReportPath must be set first.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Excel = Microsoft.Office.Interop.Excel;

#endregion

    namespace RatStats.Module.Infastructure.SampleSizeDetermination.FrameDistributionSupport
    {
        public class FrameDistribution
        {
            /// <summary>
            /// Progress counter raised once per error rate in the first pass and once per
            /// multiplier in the second, 107 with the default 0 to 100 range; Interlocked lets
            /// another thread read it while Calculate runs, and nothing here resets it between
            /// calls.
            /// </summary>
            public int TaskStagesCompleted;

            /// <summary>
            /// The default range covers every whole percent from 0 to 100, giving 101 error rates
            /// in the first pass of Calculate.
            /// </summary>
            public FrameDistribution()
            {
                Strata = new List<FrameDistributionStrata>();
                MinErrorRate = 0;
                MaxErrorRate = 100;
                ErrorRates = new List<decimal>();
            }

            public List<FrameDistributionStrata> Strata { get; set; }

            public FrameDistributionDataset Dataset { get; set; }

            /// <summary>
            /// Set by Calculate to the seed that drove the random sequence, so the export can write
            /// it into the report.
            /// </summary>
            public double Seed { get; private set; }

            public int MinErrorRate { get; set; }

            public int MaxErrorRate { get; set; }

            /// <summary>
            /// Calculate first fills this with the whole-percent rates of the first pass, then
            /// replaces it with the ten-percent steps of the second pass, which is what it holds
            /// afterwards.
            /// </summary>
            public List<decimal> ErrorRates { get; private set; }

            /// <summary>
            /// One entry per first-pass error rate, in the same order: the share of the 50000 runs
            /// where the computed bound exceeded the true total.
            /// </summary>
            public List<decimal> PlotHelp { get; private set; }

            /// <summary>
            /// One entry per first-pass error rate: the true total minus the bound, averaged over
            /// all runs.
            /// </summary>
            public List<decimal> DiffHelp { get; private set; }

            public string ExcelReportPath { get; set; }


            /// <summary>
            /// Sheet 1 gets one minus each PlotHelp share in column B from row 2 and the seed in
            /// C2, sheet 2 gets one minus each coverage share with one column per multiplier, and
            /// sheet 3 gets the sample size totals and three mean-margin columns in millions. The
            /// six columns are hard-coded, so CoverageList must keep six entries.
            /// </summary>
            private void ExportToExcel(List<decimal> PlotHelp, List<decimal> DiffHelp, decimal[,] MeanLowerLimit, decimal[,] CoverageLowerLimit, List<decimal> SampleSizeTotals)
            {
                // The template is opened read-only and the filled copy is written to
                // ExcelReportPath by SaveAs, so the template file itself is not overwritten.
                Excel.Workbook reportTemplate =
                    ExcelAppInterface.excelApp.Workbooks.Open(
                        AppDomain.CurrentDomain.BaseDirectory + "\\Templates\\FrameDistributionTemplate.xlsx", ReadOnly: true);

                try
                {
                    Excel.Worksheet outSheet = reportTemplate.Worksheets[1];
                    for (var i = 0; i < PlotHelp.Count; i++)
                        outSheet.Cells[i + 2, "B"] = 1 - PlotHelp[i];
                    outSheet.Cells[2, "C"] = Seed.ToString();
                    outSheet = reportTemplate.Worksheets[2];
                    var outColumn = new[] {"B", "C", "D", "E", "F", "G"};
                    // Each header names the summed sample size of one multiplier, in CoverageList
                    // order.
                    outSheet.Cells[1, "B"] = "Sample Size of " + SampleSizeTotals[0];
                    outSheet.Cells[1, "C"] = "Sample Size of " + SampleSizeTotals[1];
                    outSheet.Cells[1, "D"] = "Sample Size of " + SampleSizeTotals[2];
                    outSheet.Cells[1, "E"] = "Sample Size of " + SampleSizeTotals[3];
                    outSheet.Cells[1, "F"] = "Sample Size of " + SampleSizeTotals[4];
                    outSheet.Cells[1, "G"] = "Sample Size of " + SampleSizeTotals[5];
                    // Cell at row j+2 and column i holds second-pass error rate j under multiplier
                    // i.
                    for (var i = 0; i < 6; i++)
                        for (var j = 0; j < CoverageLowerLimit.GetLength(1); j++)
                            outSheet.Cells[j + 2, outColumn[i]] = 1 - CoverageLowerLimit[i, j];
                    outSheet = reportTemplate.Worksheets[3];
                    outSheet.Cells[2, "A"] = SampleSizeTotals[0];
                    outSheet.Cells[3, "A"] = SampleSizeTotals[1];
                    outSheet.Cells[4, "A"] = SampleSizeTotals[2];
                    outSheet.Cells[5, "A"] = SampleSizeTotals[3];
                    outSheet.Cells[6, "A"] = SampleSizeTotals[4];
                    outSheet.Cells[7, "A"] = SampleSizeTotals[5];
                    for (var i = 0; i < 6; i++)
                    {
                        // Columns 0, 4 and 8 are the 10, 50 and 90 percent rates when MaxErrorRate
                        // is 100; a MaxErrorRate below 90 leaves fewer than nine columns and index
                        // 8 throws.
                        outSheet.Cells[i + 2, "B"] = MeanLowerLimit[i, 0] / 1000000;
                        outSheet.Cells[i + 2, "C"] = MeanLowerLimit[i, 4] / 1000000;
                        outSheet.Cells[i + 2, "D"] = MeanLowerLimit[i, 8] / 1000000;
                    }

                    // Selecting the first sheet makes the saved file open on it; the save goes
                    // through ActiveWorkbook, the template just opened.
                    Worksheet firstWorksheet = (Worksheet) ExcelAppInterface.excelApp.ActiveWorkbook.Sheets[1];
                    firstWorksheet.Select();
                    ExcelAppInterface.excelApp.ActiveWorkbook.SaveAs(ExcelReportPath, XlFileFormat.xlOpenXMLWorkbook);
                }
                finally
                {
                    // Closes the opened workbook whether filling or saving succeeded or threw.
                    reportTemplate.Close();
                }
            }


            /// <summary>
            /// Returns 1 once the report is written; any failure, such as an empty stratum sample
            /// or a short error-rate range, surfaces as an exception instead.
            /// </summary>
            public int Calculate(double Seed)
            {
                this.Seed = Seed;
                
                // Strata is rebuilt on every call, so strata set from outside are discarded.
                Strata = new List<FrameDistributionStrata>();
                // Number of simulated samples per error rate, used in both passes.
                var TotalRuns = 50000;

                // One stratum per distinct label, with rows matched by exact string equality.
                var StratumLabels = Dataset.DataRows.Select(d => d.Label).Distinct().ToList();
                var StratumCount = StratumLabels.Count;

                // Total number of rows across all strata, used as the population size when
                // choosing how many rows keep their amount.
                var MaxRowNumber = Dataset.DataRows.Count();
                for (var i = 0; i < StratumCount; i++)
                {
                    var Stratum = new FrameDistributionStrata();
                    Stratum.StrataNumber = i + 1;
                    Stratum.StrataLabel = StratumLabels[i];
                    Stratum.DataRows = Dataset.DataRows.Where(d => d.Label == StratumLabels[i]).ToList();
                    Stratum.OverallFrameCount = Stratum.DataRows.Count;
                    // The stratum's sample size is taken from its first row only; the other rows'
                    // values count only in TotalSampleSize.
                    Stratum.SampleSize = Stratum.DataRows.FirstOrDefault().SampleSize;
                    Stratum.TotalSampleSize = Stratum.DataRows.Sum(d => d.SampleSize);
                    try
                    {
                        // Finite population factor N*(N-n)/n for the stratum variance, e.g. N=100
                        // and n=20 give 100*80/20 = 400. A zero sample size throws
                        // DivideByZeroException and a result past decimal range throws
                        // OverflowException; either leaves it null so the stratum adds no
                        // variance.
                        Stratum.FiniteHelp = Stratum.OverallFrameCount *
                                             (Stratum.OverallFrameCount - Stratum.SampleSize) *
                                             (1M / Stratum.SampleSize);
                    }
                    catch (OverflowException)
                    {
                        Stratum.FiniteHelp = null;
                    }
                    catch (DivideByZeroException)
                    {
                        Stratum.FiniteHelp = null;
                    }

                    Strata.Add(Stratum);
                }

                this.ErrorRates = new List<decimal>();
                this.PlotHelp = new List<decimal>();
                this.DiffHelp = new List<decimal>();
                // Inclusive range, so 0 to 100 yields 101 rates from 0.00 to 1.00.
                for (var i = MinErrorRate; i <= MaxErrorRate; i++)
                    this.ErrorRates.Add((decimal) i / 100);

                decimal ZVAL;
                // With several strata the fixed normal value is used; with one stratum Excel's
                // two-tailed TInv at 0.1 with n-1 degrees of freedom gives the t value for the
                // same 5 percent upper tail, negated to match. Being negative, ZVAL later
                // subtracts the margin from the estimate.
                if (StratumCount > 1)
                {
                    ZVAL = -1.64485362695147M;
                }
                else
                {
                    ZVAL = (decimal) ExcelAppInterface.excelApp.WorksheetFunction.TInv(.1d, (double) Strata[0].SampleSize - 1) *
                           -1;
                }

                // Rnd with a negative argument followed by Randomize with the seed makes the
                // sequence repeat for the same seed; both passes draw from this one sequence, so a
                // change in how many numbers the first pass uses shifts the second pass's results.
                VBMath.Rnd(-1.0f);
                VBMath.Randomize(Seed);

                var ErrorRatesCount = 0;
                foreach (var errorRate in this.ErrorRates)
                {
                    var er = (double) errorRate;
                    Interlocked.Increment(ref TaskStagesCompleted);
                    ErrorRatesCount++;
                    // Fresh copies of every row, so the shuffles below reorder and zero these
                    // copies and not Dataset.DataRows.
                    var RecordSampler = Dataset.DataRows.Select(x => new FrameDistributionSampler
                    {
                        Value = 0,
                        Amount = x.Amount,
                        ErrorAmount = x.Amount,
                        RowNumber = x.RowNumber,
                        Used = false
                    }).ToArray();

                    var ErrorDol = Math.Round(er * MaxRowNumber);
                    // Rows zeroed on each run; the rest keep their amount. With 200 rows at rate
                    // 0.10, round(20) = 20 rows keep their amount and 180 are zeroed; rate 0
                    // zeroes all rows, rate 1 none.
                    var ErrorPop = MaxRowNumber - (int) Math.Round(er * MaxRowNumber);
                    var OutcomeCounts = 0;

                    decimal DiffTotal = 0;

                    // Each run draws a new set of kept rows and a new sample in every stratum, all
                    // from the same random sequence.
                    for (var TotalRunsCount = 1; TotalRunsCount <= TotalRuns; TotalRunsCount++)
                    {
                        //reset Error amounts
                        foreach (var RecordRecord in RecordSampler)
                        {
                            // Undoes the previous run's zeroing before new rows are chosen.
                            RecordRecord.ErrorAmount = RecordRecord.Amount;
                        }

                        //Randomly mix Rows
                        for (var j = RecordSampler.Length - 1; j >= 1; j--)
                        {
                            // Fisher-Yates shuffle driven by Rnd, which returns values in [0,1),
                            // so the index stays between 0 and j.
                            var RandomLocation = (int) (VBMath.Rnd() * (j + 1));
                            var TempSwap = RecordSampler[RandomLocation];
                            RecordSampler[RandomLocation] = RecordSampler[j];
                            RecordSampler[j] = TempSwap;
                        }

                        //Set a pre-determined number of rows to $0.00 as an estimated error rate
                        for (var j = 0; j < ErrorPop; j++)
                        {
                            // After the shuffle the first ErrorPop slots hold a random set of
                            // rows, so which rows are zeroed changes every run while their count
                            // stays fixed.
                            RecordSampler[j].ErrorAmount = 0;
                        }

                        decimal PopEst = 0, VarianceSum = 0;
                        for (var i = 0; i < Strata.Count; i++)
                        {
                            //Extract rows by stratum
                            var StratumDatarows = Strata[i].DataRows.ToArray();

                            //Rerandom the stratum
                            for (var j = StratumDatarows.Length - 1; j >= 1; j--)
                            {
                                // Shuffles a copy of the stratum's row list so the first
                                // SampleSize entries taken next form a new random sample without
                                // replacement; Take returns at most the stratum's row count.
                                var RandomLocation = (int) (VBMath.Rnd() * (j + 1));
                                var TempSwap = StratumDatarows[RandomLocation];
                                StratumDatarows[RandomLocation] = StratumDatarows[j];
                                StratumDatarows[j] = TempSwap;
                            }

                            //Pull the sample size
                            var StrataSDs = StratumDatarows.Take((int) Strata[i].SampleSize).ToArray();

                            //Link the sampling data from the RecordSampler to the Stratum Datarows
                            foreach (var d in StrataSDs)
                            {
                                // Looks up each sampled row's value for this run in RecordSampler
                                // by row number, a linear scan per row that yields 0 if no copy
                                // matches, and writes it onto the shared row object, so
                                // Dataset.DataRows keep the last run's values afterwards.
                                d.ErrorAmount =
                                    RecordSampler.Where(sw => sw.RowNumber == d.RowNumber)
                                        .Select(sw => sw.ErrorAmount)
                                        .FirstOrDefault();
                            }


                            //Calculate Stratum Sample Variance and Expand to the total
                            var sumList = new List<decimal>();
                            // A stratum sample of 0 rows divides by zero and throws; a sample of
                            // 1 row adds no variance.
                            var Mean = StrataSDs.Sum(d => d.ErrorAmount)/StrataSDs.Length;

                            foreach (var d in StrataSDs.Select(d => d.ErrorAmount).ToList())
                            {
                                var Tdiff = d - Mean;
                                sumList.Add(Tdiff*Tdiff);
                            }

                            // Sample variance with an n-1 divisor; a one-row sample gets 0.
                            var SampleVariance = StrataSDs.Length > 1 ? sumList.Sum()/(StrataSDs.Length - 1) : 0;
                            // Variance enters only with at least two sampled rows and a known
                            // FiniteHelp, so a stratum whose factor failed adds its mean but no
                            // spread.
                            if (StrataSDs.Length > 1 && Strata[i].FiniteHelp.HasValue)
                            {
                                VarianceSum += (decimal) Strata[i].FiniteHelp*SampleVariance;
                            }

                            // Stratum mean times stratum row count expands the sample to an
                            // estimated stratum total, and PopEst sums these over strata.
                            PopEst += Mean*Strata[i].OverallFrameCount;
                        }

                        // ZVAL is negative, so this is the estimate minus z standard errors:
                        // PopEst 1000, VarianceSum 400 and ZVAL -1.64485 give 1000 - 20*1.64485 =
                        // 967.1.
                        var U95 = PopEst + (decimal) Math.Sqrt((double) VarianceSum)*ZVAL;
                        // True total of this run, summed over all rows after zeroing.
                        var PopVal = RecordSampler.Sum(d => d.ErrorAmount);

                        // Only a strictly greater bound counts here; the second pass counts ties
                        // as well.
                        if (U95 > PopVal)
                        {
                            OutcomeCounts++;
                        }
                        // Accumulates true total minus bound, which is negative for runs where the
                        // bound lies above the total.
                        DiffTotal = DiffTotal + (PopVal - U95);
                    }


                    // Share of runs where the bound exceeded the true total, e.g. 47500 of 50000
                    // gives 0.95.
                    this.PlotHelp.Add((decimal) OutcomeCounts/TotalRuns);
                    this.DiffHelp.Add((DiffTotal)/TotalRuns);

                }
                

                // The second pass uses 10, 20 and so on up to MaxErrorRate percent, ignoring
                // MinErrorRate; the default gives ten rates, and ExportToExcel needs at least
                // nine.
                this.ErrorRates = new List<decimal>();
                for (var i = 10; i <= MaxErrorRate; i += 10)
                    this.ErrorRates.Add((decimal) i / 100);

                // Multipliers applied to each stratum's base sample size.
                var CoverageList = new List<decimal> {0.2M, 0.8M, 1M, 2M, 4M, 5M};
                // Rows are multipliers and columns error rates; each cell collects a sum over runs
                // and is divided by TotalRuns afterwards.
                var CoverageErrors = new decimal[CoverageList.Count, this.ErrorRates.Count];
                decimal[,] MeanErrors = new decimal[CoverageList.Count, this.ErrorRates.Count];

                List<decimal> SampleSizeTotals = new List<decimal>();
                var CoverageCount = 0;
                foreach (var coverage in CoverageList)
                {
                    Interlocked.Increment(ref TaskStagesCompleted);
                    decimal TempTotalSampleSize = 0;
                    foreach (var stratum in this.Strata)
                    {
                        // The smaller of the stratum's row count and 2, the least size a rescaled
                        // sample may take.
                        var MIN = stratum.OverallFrameCount < 2 ? stratum.OverallFrameCount : 2;
                        // The base size comes again from the stratum's first row, not from the
                        // stratum's SampleSize, which this loop overwrites.
                        var SS = Math.Floor(stratum.DataRows.FirstOrDefault().SampleSize*coverage);

                        var SAMPLE_SIZE = SS < stratum.OverallFrameCount ? SS : stratum.OverallFrameCount;
                        // Result is floor(base*multiplier), capped at the row count and raised to
                        // at least min(N,2): base 30 with N=100 gives 6 at 0.2 and 150 capped to
                        // 100 at 5; base 5 at 0.2 gives 1, raised to 2.
                        var MIN2 = MIN > SAMPLE_SIZE ? MIN : SAMPLE_SIZE;

                        // Overwrites the stratum's sample size, so after Calculate each stratum
                        // holds the size for the last multiplier.
                        stratum.SampleSize = MIN2;
                        TempTotalSampleSize += MIN2;
                        // Recomputed without the earlier catch; MIN2 is at least 1 because every
                        // stratum has a row, so the division never sees zero.
                        stratum.FiniteHelp = stratum.OverallFrameCount * (stratum.OverallFrameCount - MIN2) *
                                             (1M/MIN2);
                    }

                    if (Strata.Count > 1)
                    {
                        ZVAL = -1.64485362695147M;
                    }
                    else
                    {
                        // For one stratum the t value now takes the rescaled total sample size
                        // minus one as its degrees of freedom.
                        ZVAL = (decimal) ExcelAppInterface.excelApp.WorksheetFunction.TInv(.1d,
                            (double) TempTotalSampleSize - 1) * -1;
                    }


                    for (var er = 0; er < this.ErrorRates.Count; er++)
                    {
                        var RecordSampler = Dataset.DataRows.Select(x => new FrameDistributionSampler
                        {
                            Value = 0,
                            Amount = x.Amount,
                            ErrorAmount = x.Amount,
                            RowNumber = x.RowNumber,
                            Used = false
                        }).ToArray();

                        var ErrorDol = Math.Round(this.ErrorRates[er]*MaxRowNumber);
                        var ErrorPop = MaxRowNumber - (int) Math.Round(this.ErrorRates[er]*MaxRowNumber);

                        for (var rc = 1; rc <= TotalRuns; rc++)
                        {

                            foreach (var RecordRecord in RecordSampler)
                            {
                                RecordRecord.ErrorAmount = RecordRecord.Amount;
                            }
                            for (var j = RecordSampler.Length - 1; j >= 1; j--)
                            {
                                var RandomLocation = (int) (VBMath.Rnd() * (j + 1));
                                var TempSwap = RecordSampler[RandomLocation];
                                RecordSampler[RandomLocation] = RecordSampler[j];
                                RecordSampler[j] = TempSwap;
                            }


                            for (var j = 0; j < ErrorPop; j++)
                            {
                                RecordSampler[j].ErrorAmount = 0;
                            }

                            var ErrorIdentified =
                                RecordSampler.Where(d => d.ErrorAmount == 0)
                                    .Count();

                            decimal PopEst = 0, VarianceSum = 0;
                            for (var i = 0; i < Strata.Count; i++)
                            {
                                //Extract rows by stratum
                                var StratumDatarows = Strata[i].DataRows.ToArray();

                                //Rerandom the stratum
                                for (var j = StratumDatarows.Length - 1; j >= 1; j--)
                                {
                                    var RandomLocation = (int)(VBMath.Rnd() * (j + 1));
                                    var TempSwap = StratumDatarows[RandomLocation];
                                    StratumDatarows[RandomLocation] = StratumDatarows[j];
                                    StratumDatarows[j] = TempSwap;
                                }

                                //Pull the sample size
                                var StrataSDs = StratumDatarows.Take((int)Strata[i].SampleSize).ToArray();

                                //Link the sampling data from the RecordSampler to the Stratum Datarows
                                foreach (var d in StrataSDs)
                                {
                                    d.ErrorAmount =
                                        RecordSampler.Where(sw => sw.RowNumber == d.RowNumber)
                                            .Select(sw => sw.ErrorAmount)
                                            .FirstOrDefault();
                                }


                                //Calculate Stratum Sample Variance and Expand to the total
                                var sumList = new List<decimal>();
                                var Mean = StrataSDs.Sum(d => d.ErrorAmount) / StrataSDs.Length;

                                foreach (var d in StrataSDs.Select(d => d.ErrorAmount).ToList())
                                {
                                    var Tdiff = d - Mean;
                                    sumList.Add(Tdiff * Tdiff);
                                }

                                var SampleVariance = StrataSDs.Length > 1 ? sumList.Sum() / (StrataSDs.Length - 1) : 0;
                                if (StrataSDs.Length > 1 && Strata[i].FiniteHelp.HasValue)
                                {
                                    VarianceSum += (decimal)Strata[i].FiniteHelp * SampleVariance;
                                }

                                PopEst += Mean * Strata[i].OverallFrameCount;
                            }

                            var U95 = PopEst + (decimal)Math.Sqrt((double)VarianceSum) * ZVAL;

                        
                            // PopEst - U95 equals the square root of VarianceSum times the
                            // absolute z value, so this collects the margin below the estimate,
                            // independent of the true total.
                            MeanErrors[CoverageCount, er] += (PopEst - U95);

                            var V = RecordSampler.Where(s => s.ErrorAmount != 0).ToList();
                            var PopVal = RecordSampler.Sum(d => d.ErrorAmount);


                            // Ties count as covered here, unlike the strict test of the first
                            // pass.
                            if (U95 >= PopVal)
                            {
                                CoverageErrors[CoverageCount, er] += 1;
                            }
                        }
                        // Turns the run count and the summed margin into per-run averages.
                        CoverageErrors[CoverageCount, er] = CoverageErrors[CoverageCount, er]/TotalRuns;
                        MeanErrors[CoverageCount, er] = MeanErrors[CoverageCount, er] / TotalRuns;
                    }


                    // Sum of the rescaled stratum sizes; the report uses it as the header and row
                    // label for this multiplier.
                    SampleSizeTotals.Add(TempTotalSampleSize);
                    CoverageCount++;
                }

                // The export reads PlotHelp, DiffHelp, both tables and the totals, and goes
                // through the shared Excel instance.
                ExportToExcel(this.PlotHelp, this.DiffHelp, MeanErrors, CoverageErrors, SampleSizeTotals);
                return 1;
            }
        }
    }
