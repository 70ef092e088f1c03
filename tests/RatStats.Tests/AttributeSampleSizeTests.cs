using RatStats.Module.Infastructure.SampleSizeDetermination.AttributeSampleSizeSupport;
using Xunit;

namespace RatStats.Tests
{
    public class AttributeSampleSizeTests
    {
        [Fact]
        public void AllSampledItemsOfInterestGiveUpperLimitAtUniverseAndExactLowerLimit()
        {
            // N = 20, n = 5, all 5 found, one tail of 5 %: the upper limit is the universe; the
            // lower is the least K with C(K,5)/C(20,5) >= 0.05, i.e. 792/15504 at K = 12 (K = 11
            // gives 462/15504 < 0.05). Width (20 - 12) / 20 = 40 %.
            decimal precision = new ConfidenceIntervaPrecision(1.645, 0.05).CalculatePrecision(20, 5, 5);

            Assert.Equal(40m, precision);
        }
    }
}
