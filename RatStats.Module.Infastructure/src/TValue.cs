/*
 * Finds the Student t value whose cumulative probability matches a two-sided confidence level, by
 * bisection over t between 0 and 4. CalculateT sets the instance fields that Findcumprob reads
 * (degrees of freedom, A, B, PI, the term count). It then moves tval and calls Findcumprob, which
 * returns the t distribution's cumulative probability at tval from a series. Each call rewrites
 * every working field.
 */
namespace RatStats.Module.Infastructure
{
    using System;

    public class TValue
    {
        private readonly double[] C = new double[1000];
        private int NumTerms;
        private int nterms;
        private int DegreesOfFreedom;
        private double tval;
        private double tvallast;
        private double lowval;
        private double highval;
        private double c0;
        private double TEMP;
        private double TEMPVAL;
        private double front;
        private double PI;
        private double logold;
        private double log1;
        private double log2;
        private double log3;
        private double log4;
        private double A;
        private double B;
        private double cumprob;
        private double lowprob;
        private double highprob;
        private double probval;
        private double newprob;
        private double diff;
        private double eps;

        public double? CalculateT(double confidenceinterval, int Degrees)
        {
            try
            {
                NumTerms = 100;
                lowval = 0;
                highval = 4;
                PI = 4 * Math.Atan(1);
                eps = 0.00000000000001;
                DegreesOfFreedom = Degrees;
                B = DegreesOfFreedom / 2.0;
                A = 0.5;
                // This is the target cumulative probability: a confidence level of 95 gives 95/200
                // + 0.5 = 0.975.
                cumprob = (confidenceinterval / 200) + 0.5;

                tval = lowval;
                probval = Findcumprob();
                lowprob = probval;
                tval = highval;
                probval = Findcumprob();
                highprob = probval;
                int i;
                for (i = 1; (i < 1000); i += 1)
                {
                    tvallast = tval;
                    tval = (lowval + highval) / 2.0;
                    probval = Findcumprob();
                    newprob = probval;
                    // The cumulative probability rises with t, so a midpoint below the target
                    // becomes the new lower bound; otherwise it becomes the new upper bound.
                    if (probval < cumprob)
                    {
                        lowval = tval;
                    }
                    else
                    {
                        highval = tval;
                    }
                    // The loop stops once two successive midpoints differ by at most 1e-14. The
                    // first pass compares 2 with the upper bound 4, and halving a width of 4
                    // reaches that limit in about 50 passes.
                    diff = Math.Abs(tval - tvallast);
                    diff = diff - eps;
                    if (diff <= 0)
                    {
                        break;
                    }
                }
                // The counter reaches 1000 only when the loop ends without the convergence break,
                // and that case yields null.
                if (i == 1000)
                {
                    return null;
                }
                else
                {
                    return tval;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private double Findcumprob()
        {
            double p = Math.Pow(tval, 2) / (Math.Pow(tval, 2) + DegreesOfFreedom);
            if (DegreesOfFreedom == 2)
            {
                c0 = 1;
            }
            else if (DegreesOfFreedom == 3)
            {
                c0 = 4 / PI;
            }
            else if (((DegreesOfFreedom / 2) * 2) == DegreesOfFreedom)
            {
                // For even df above 2, c0 is the product of (2i+1)/(2i) for i up to df/2 − 1, e.g.
                // df = 6 gives 3/2 × 5/4 = 15/8.
                c0 = 1;
                nterms = (DegreesOfFreedom / 2) - 1;
                for (int i = 1; (i <= nterms); i += 1)
                {
                    TEMP = (2 * i) + 1;
                    c0 = c0 * TEMP / (TEMP - 1);
                }
            }
            else
            {
                // Odd df: c0 is 2/pi for df=1; above 3 it starts at 4/pi and multiplies (2i+2)/(2i+1),
                // e.g. df=7 gives 4/pi*4/3*6/5.
                c0 = (DegreesOfFreedom == 1) ? 2 / PI : 4 / PI;
                // df = 1 gives −1 terms and df = 3 is handled above, so this loop multiplies only
                // for df of 5 or more.
                nterms = ((DegreesOfFreedom - 1) / 2) - 1;
                for (int i = 1; (i <= nterms); i += 1)
                {
                    TEMP = (2 * i) + 2;
                    c0 = c0 * TEMP / (TEMP - 1);
                }
            }
            front = Math.Pow(1 - p, B) * Math.Pow(p, A);
            TEMPVAL = c0;
            C[0] = c0;
            logold = Math.Log(C[0]);
            // The series is skipped at p = 0 (t = 0), where Math.Log(p) would be negative
            // infinity, so the result there is 0.5.
            if ((p == 0))
            {
                TEMPVAL = 0;
            }
            else
            {
                // This adds 100 series terms. Each coefficient is the previous one times
                // (i−1+A+B)/(i+A), kept as a logarithm in logold, and term i adds that coefficient
                // times p^i.
                for (int i = 1; (i <= NumTerms); i += 1)
                {
                    log1 = Math.Log(((i - 1) + A + B) / (i + A));
                    log2 = logold;
                    log3 = Math.Log(p);
                    log4 = log1 + log2 + (i * Math.Log(p));
                    logold = log1 + log2;
                    TEMPVAL += Math.Exp(log4);
                }
            }
            // front × series is a two-sided probability; 0.5 × (value + 1) maps it to the
            // cumulative probability.
            return 0.5 * ((front * TEMPVAL) + 1);
        }
    }
}
