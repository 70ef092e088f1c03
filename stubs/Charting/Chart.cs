// Stand-in for System.Windows.Forms.DataVisualization.Charting.Chart: only
// new Chart().DataManipulator.Statistics.InverseNormalDistribution(p), the inverse of the standard
// normal distribution, computed with MathNet.Numerics.
using MathNet.Numerics.Distributions;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart
    {
        public DataManipulator DataManipulator { get; } = new DataManipulator();
    }

    public class DataManipulator
    {
        public StatisticFormula Statistics { get; } = new StatisticFormula();
    }

    public class StatisticFormula
    {
        public double InverseNormalDistribution(double probability)
        {
            return Normal.InvCDF(0, 1, probability);
        }
    }
}
