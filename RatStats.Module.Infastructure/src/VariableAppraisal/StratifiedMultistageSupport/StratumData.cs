/*
 * Stores one stratum's index, point estimate and standard error in private fields behind plain
 * properties. The parameterless constructor leaves all three at zero, and the other constructor
 * sets only the index.
 */
namespace RatStats.Module.Infastructure.VariableAppraisal.StratifiedMultistageSupport
{
    using System;

    public class StratumData
    {
        private int _Index;
        private double _PointEstimate;
        private double _StandardError;

        public StratumData()
        {
            
        }

        public StratumData(int Index)
        {
            // Goes through the property setter, which only assigns the backing field.
            this.Index = Index;
        }

        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        public double PointEstimate
        {
            get { return _PointEstimate; }
            set { _PointEstimate = value; }
        }

        public double StandardError
        {
            get { return _StandardError; }
            set { _StandardError = value; }
        }
    }
}
