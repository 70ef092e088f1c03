/*
 * Finds upper and lower limits on how many items in a finite universe carry an attribute, given
 * that NItems of SampleSize sampled items had it, and returns the gap between them as a percent of
 * the universe. CalculatePrecision drives the work through shared fields: each phase sets K and
 * calls SUMHYP, which reads K and NItems to get the hypergeometric chance of seeing at most NItems
 * hits. Each limit is bracketed by a coarse scan away from a normal-approximation start and then
 * back toward it, then narrowed by bisection. The lower phases run after the upper ones, with
 * NItems lowered by one.
 */
using System;

namespace RatStats.Module.Infastructure.SampleSizeDetermination.AttributeSampleSizeSupport
{
    public class ConfidenceIntervaPrecision
    {

        int Iter = 0;
        long NumberItems = 0;
        long NItems = 0;
        /// <summary>
        /// Max and Min rescale the running product in SUMHYP; the exponent ND2 counts each factor
        /// of 1e12 removed.
        /// </summary>
        double Max = 0;
        double Min = 0;
        double Ratio = 0;
        double RatioVal = 0;
        double ZValue = 0;
        double Tail = 0;
        double Phat = 0;
        double Term = 0;
        double SSUM = 0;
        double SSUM1 = 0;
        long Kold = 0;
        /// <summary>
        /// KTop and KBOT bracket a limit during bisection and end one apart.
        /// </summary>
        long KTop = 0;
        long KBOT = 0;
        /// <summary>
        /// Candidate count of items in the universe; every phase sets it before calling SUMHYP.
        /// </summary>
        long K = 0;
        long Kst = 0;
        long KAdd = 0;
        double CUMPROBY = 0;
        double KUPPER = 0;
        double KLOWER = 0;
        /// <summary>
        /// ZValue multiplies the standard error when placing start points; Tail is the probability
        /// each search compares against.
        /// </summary>
        public ConfidenceIntervaPrecision(double ZValue, double Tail) 
        {
            this.ZValue = ZValue;
            this.Tail = Tail;
        }

        /// <summary>The lower bound on the universe's item count found by the last CalculatePrecision.</summary>
        public double LowerLimit
        {
            get { return KLOWER; }
        }

        /// <summary>The upper bound on the universe's item count found by the last CalculatePrecision.</summary>
        public double UpperLimit
        {
            get { return KUPPER; }
        }

        /// <summary>
        /// Returns (KUPPER - KLOWER) / UniverseSize * 100 and leaves both limits in fields for the
        /// properties.
        /// </summary>
        public decimal CalculatePrecision(double UniverseSize, double SampleSize, double NItems)
        {
            Boolean FinalLowerFlag = true;
            Max = 1e12;
            Min = 1 / Max;
            // The field copies hold the count truncated to a whole number, and are reset here
            // because FindLower decrements NItems.
            this.NumberItems = (long)NItems;
            this.NItems = NumberItems;
            Ratio = NItems / SampleSize;
            RatioVal = Ratio;
            // NItems here is the parameter, not the field, so Phat keeps any fraction.
            Phat = NItems / SampleSize;
            // Variance of the estimated total with a finite-population factor; for U=1000, n=100,
            // 5 hits it is about 431.8, so the standard error is about 20.8.
            Term = Phat * (1 - Phat) * UniverseSize * (UniverseSize - SampleSize) / (SampleSize - 1);

            Kold = 0;
            this.Iter = 1;


            // With every sampled item a hit the upper limit is the whole universe, and only the
            // lower search runs.
            if (NumberItems == SampleSize)
            {
                //Upper Limit
                KUPPER = UniverseSize;
            }
            else
            {

                // Normal-approximation start; with z=1.645 the example gives round(50 + 34.2) =
                // 84.
                Kst = Convert.ToInt64(Math.Round(UniverseSize * Phat + ZValue * Math.Sqrt(Term)));
                if (Kst > .95 * UniverseSize)
                {
                    Kst = (long)UniverseSize;
                }

                //Upper Limit 
                for (int i = 1; i <= 11; i++)
                {
                    // Steps K from Kst toward the universe size in tenths of the gap; Kst=84,
                    // U=1000 gives 84, 176, 267 and so on up to 1000.
                    KAdd = Convert.ToInt64(Math.Round((UniverseSize - Kst) * .1 * (i - 1)));
                    //      1996 Change - Add If Biased estimate    1120
                    if (this.NItems == 0.0 || this.NItems == SampleSize)
                        KAdd = Convert.ToInt64(Math.Round(UniverseSize * .1 * (i - 1)));
                    K = Kst + KAdd;
                    if (K > UniverseSize)
                        K = (long)UniverseSize;
                    // SUMHYP reads K and the NItems field, not its arguments, for those values.
                    CUMPROBY = SUMHYP((long)UniverseSize, (long)SampleSize);
                    if (CUMPROBY < .00001)
                    {
                        CUMPROBY = 0;
                    }
                    SSUM = CUMPROBY - Tail;

                    // Stops at the first K whose cumulative chance is below Tail; otherwise K ends
                    // at the universe size, which becomes KTop.
                    if (SSUM < 0)
                        break;

                }

                FindBottomUpper((long)UniverseSize, (long)SampleSize);



                if (CloseInUpper((long)UniverseSize, (long)SampleSize) == false)
                {
                    throw new Exception("Too many calculation loops");
                }

                // Returns false when there were no hits, which skips the lower search because the
                // lower limit is already zero.
                FinalLowerFlag = FinalUpper((long)UniverseSize, (long)SampleSize);

            }



            if (FinalLowerFlag == true)
            {
                FindLower((long)UniverseSize, (long)SampleSize);

                FindBottomLower((long)UniverseSize, (long)SampleSize);

                if (CloseInLower((long)UniverseSize, (long)SampleSize) == false)
                {
                    throw new Exception("Too many calculation loops");
                }

                FinalLower((long)SampleSize);

            }


            // For U=1000, KLOWER=20 and KUPPER=90 this gives 2, and the result is 9 - 2 = 7.
            decimal lowerConfidenceLevel = (decimal)(KLOWER / UniverseSize) * 100;

            decimal precision = ((decimal)(KUPPER / UniverseSize) * 100) - lowerConfidenceLevel;

            return precision;

        }


        /// <summary>
        /// Returns P(X &lt;= NItems) for a hypergeometric draw of SampleSize from UniverseSize
        /// holding K items, building the first term and then each next term by ratio.
        /// </summary>
        private double SUMHYP(long UniverseSize, long SampleSize)
        {
            //%   HYPERGEOMETRIC PROBABILITY COMPUTING ROUTINE

            double p, x, As, y, ND, s, GG, Total, Tailp;
            long ND2 = 0;


            ND = UniverseSize - K;
            // x is the fewest hits possible, since at most ND non-items can be drawn; seeing fewer
            // than x has zero chance.
            x = SampleSize - ND;

            if (NItems < x)
            {
                return 0;
            }
            if (x < 0)
            {
                x = 0;
            }

            s = 1;


            if (x > 0)
            {
                for (int i = 0; i < SampleSize; i++)
                {
                    if (i < x)
                    {
                        s = s * (K - i) / (UniverseSize - i);
                    }
                    else
                    {
                        s = s * (i + 1) / (UniverseSize - i);
                    }
                    if (s < Min)
                    {
                        // Rescaling keeps s inside [1e-12, 1e12); ND2 records the power of Max to
                        // restore.
                        s = s * Max;
                        ND2--;
                    }
                    if (s >= Max)
                    {
                        s = s * Min;
                        ND2++;
                    }
                }
            }
            else
            {
                for (int i = 0; i < SampleSize; i++)
                {
                    s = s * (ND - i) / (UniverseSize - i);
                    if (s < Min)
                    {
                        s = s * Max;
                        ND2--;
                    }
                }
            }

            // A starting term with ND2 of -2 or less is too small to matter and is counted as
            // zero.
            if (ND2 < -1)
            {
                Total = 0;
            }
            else
            {
                Total = s * Math.Pow(Max, ND2);
            }


            if (x > 0)
            {
                Tailp = K - x;
                p = ND + x;
                As = SampleSize - x;
                y = NItems - x;
            }
            else
            {
                Tailp = K;
                p = ND;
                As = SampleSize;
                y = NItems;
            }

            for (int i = 1; i <= y; i++)
            {
                // Ratio of successive hypergeometric terms, P(k+1)/P(k) =
                // (K-k)(n-k)/((k+1)(ND-n+k+1)), with k = x + i - 1.
                s = s * (Tailp - i + 1) * (As - i + 1);
                s = s / ((i + x) * (p - SampleSize + i));

                if (s > Max)
                {
                    s = s / Max;
                    ND2 = ND2 + 1;
                }
                // Only terms near ordinary magnitude are added; far smaller ones are dropped from
                // the sum.
                if (Math.Abs(ND2) < 2)
                {
                    Total = Total + s * Math.Pow(Max, ND2);
                }
            }

            return Total;


        }

        private void FindBottomUpper(long UniverseSize, long SampleSize)
        {
            // The K left by the upward scan becomes the top of the bracket.
            KTop = K;

            Kst = Convert.ToInt64(Math.Round(UniverseSize * Phat + ZValue * Math.Sqrt(Term)));
            if (Kst > .95 * UniverseSize)
            {
                Kst = UniverseSize;
            }
            long KSubtract;


            for (int i = 1; i <= 11; i++)
            {
                // Steps down from Kst toward U*Phat; Kst=84 and U*Phat=50 give 84, 81, 77 and so
                // on to 50.
                KSubtract = Convert.ToInt64(Math.Round((Kst - UniverseSize * Phat) * .1 * (i - 1)));


                K = Kst - KSubtract;


                CUMPROBY = SUMHYP(UniverseSize, SampleSize);
                if (CUMPROBY < .00001)
                {
                    CUMPROBY = 0;
                }

                SSUM = CUMPROBY - Tail;




                if (SSUM > 0)
                {
                    // KBOT is set only when some step finds a cumulative chance above Tail.
                    KBOT = K;
                    Kold = K;
                    break;
                }
            }
        }

        private Boolean CloseInUpper(long UniverseSize, long SampleSize)
        {
            this.Iter = 1;
            while (true)
            {
                if (KTop - KBOT == 1)
                {
                    return true;
                }
                // Midpoint bisection, for example KBOT=80 and KTop=92 test 86; KBOT stays above
                // Tail and KTop at or below it.
                K = KBOT + (KTop - KBOT) / 2;


                CUMPROBY = SUMHYP(UniverseSize, SampleSize);

                SSUM = CUMPROBY - Tail;

                if (SSUM <= 0)
                {
                    KTop = K;
                }
                else
                {
                    KBOT = K;
                }
                this.Iter = this.Iter + 1;
                // More than 100 halvings returns false, and the caller throws.
                if (this.Iter > 100)
                {
                    return false;
                }

                Kold = K;
            }
        }

        private Boolean FinalUpper(long UniverseSize, long SampleSize)
        {
            if (NItems == 0)
            {
                //' POINT ESTIMATE IT ZERO
                KUPPER = KBOT;
                KLOWER = 0;
                return false;

            }

            KUPPER = KBOT;

            // No more than U - n + hits items can exist, since n - hits sampled items lack the
            // attribute; 1000, 100 and 5 cap at 905.
            if (KUPPER > UniverseSize - SampleSize + NItems)
            {
                KUPPER = UniverseSize - SampleSize + NItems;
            }

            return true;
        }


        private void FindLower(long UniverseSize, long SampleSize)
        {
            // Lowering the count makes SUMHYP give P(X < observed hits), so 1 - that value is the
            // chance of at least the observed hits.
            NItems = NItems - 1;

            this.Iter = 1;

            Kst = Convert.ToInt64(Math.Round(UniverseSize * Phat - ZValue * Math.Sqrt(Term)));
            // The start cannot be below the lowered hit count.
            if (Kst < NItems)
            {
                Kst = NItems;
            }
            K = Kst;

            //Lower Limit 
            for (int i = 1; i <= 11; i++)
            {
                // Steps K up from Kst toward U*Phat until the chance of at least the observed hits
                // exceeds Tail.
                KAdd = Convert.ToInt64(Math.Round((UniverseSize * Phat - Kst) * .1 * (i - 1)));

                if (NItems == 0 || NItems == SampleSize)
                    KAdd = Convert.ToInt64(Math.Round(UniverseSize * .1 * (i - 1)));
                K = Kst + KAdd;
                if (K > UniverseSize)
                    K = UniverseSize;

                CUMPROBY = SUMHYP(UniverseSize, SampleSize);
                if (CUMPROBY < .00001)
                {
                    CUMPROBY = 0;
                }
                SSUM1 = 1 - CUMPROBY - Tail;

                if (SSUM1 > 0)
                    break;
               
            }
        }

        private void FindBottomLower(long Universe, long SampleSize)
        {
            KTop = K;

            Kst = Convert.ToInt64(Math.Round(Universe * Phat - ZValue * Math.Sqrt(Term)));
            if (Kst < 0)
            {
                Kst = 0;
            }
            K = Kst;
            long KSubtract;
            for (int i = 1; i <= 11; i++)
            {
                //Redo loop for Lower Confidence Level
                KSubtract = Convert.ToInt64(Math.Round(Kst * .1 * (i - 1)));
                K = Kst - KSubtract;
                if (K < 0)
                {
                    this.K = 0;
                }

                CUMPROBY = SUMHYP(Universe, SampleSize);
                if (CUMPROBY < 0.00001)
                {
                    CUMPROBY = 0f;
                }

                SSUM1 = 1 - CUMPROBY - Tail;
                if (SSUM1 < 0)
                {

                    KBOT = K;
                    break;
                }
            }
        }

        private Boolean CloseInLower(long UniverseSize, long SampleSize)
        {
            this.Iter = 1;
            while (true)
            {
                if (KTop - KBOT == 1)
                {
                    break;
                }
                K = KBOT + (KTop - KBOT) / 2;


                CUMPROBY = SUMHYP(UniverseSize, SampleSize);

                if (CUMPROBY < .00001)
                {
                    CUMPROBY = 0;
                }

                SSUM1 = 1 - CUMPROBY - Tail;

                // Here KBOT keeps the side at or below Tail and KTop the side above it, so KTop
                // ends as the smallest such count.
                if (SSUM1 <= 0)
                {
                    KBOT = K;
                }
                else
                {
                    KTop = K;
                }
                this.Iter = this.Iter + 1;
                if (this.Iter > 100)
                {
                    return false;
                   
                }

                Kold = K;
            }

            return true;
        }

        /// <summary>
        /// KLOWER is the bisection's KTop; NItems at this point is one less than the observed hits.
        /// </summary>
        private void FinalLower(long SampleSize)
        {
            //; Check Cases

            if (NItems == SampleSize)
            {
                //   ' Point est
                KLOWER = KTop;
                return;
            }
            KLOWER = KTop;
            // The lower limit cannot fall below the lowered hit count.
            if (KLOWER < NItems)
            {
                KLOWER = NItems;
            }
        }

        


    }
}
