/*
 * Attribute appraisal for stratified samples. StratumData takes a stratum's universe size, sample
 * size and count of items of interest, each rounded to a non-negative whole number. Its Calculate
 * method derives the error ratio, the projected count, a standard error with a finite population
 * correction, and the precision at 80, 90, 95 percent and a custom z. The getters only return
 * stored values, so Calculate must run after the inputs and CustomZValue are set, and again after
 * any of them change. ReportData holds the overall figures, four confidence intervals and the list
 * of strata.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.IO;

using Microsoft.Office.Interop.Excel;

using RatStats.Module.Infastructure;

using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;
using RatStats.Module.Infastructure.Enums;

namespace RatStats.Module.Infastructure
{
    public class StratifiedAttributeAppraisal
    {

        #region Structure
        public class ReportData
        {
            public string AuditTitle;
            
            public string TextFileInputPath;
            public string TextFileInputFileName {
                get { return System.IO.Path.GetFileName(TextFileInputPath); } }
            public int StrataSize;
            public double UniverseSize;
            public double SampleSize;
            public double ItemsOfInterest;
            public double CI_ProjectedQuantity;
            public double CI_Percent;
            public double SE_ProjectedQuantity;
            public double SE_Percent;
            public double CustomConfidenceLevel;
            public double Precision_80PercentCL;
            public double Precision_90PercentCL;
            public double Precision_95PercentCL;
            public double Precision_CustomPercentCL;

            /// <summary>
            /// Each interval's limits are nullable and stay null until filled.
            /// </summary>
            public ConfidenceInterval EightyPercent_ConfidenceInterval = new ConfidenceInterval();
            public ConfidenceInterval NinetyPercent_ConfidenceInterval = new ConfidenceInterval();
            public ConfidenceInterval NinetyFivePercent_ConfidenceInterval = new ConfidenceInterval();
            public ConfidenceInterval CustomPercent_ConfidenceInterval = new ConfidenceInterval();
            
            public List<StratumData> StrataData = new List<StratumData>();

            /// <summary>
            /// Starts at Default until the user picks a level.
            /// </summary>
            public Enums.ConfidenceLevelType UserSelectedConfidenceLevelType = Enums.ConfidenceLevelType.Default;
            public bool TextFileOutput;
            public string TextFileOutputPath;

            public DateTime LogTime;
        }

        public class ConfidenceInterval
        {
            public double? LowerLimitQuantity;
            public double? LowerLimitPercent;
            public double? UpperLimitQuantity;
            public double? UpperLimitPercent;
        }

        public class StratumData
        {
            public StratumData()
            { 
            }

            public StratumData(int Index)
            {
                this.Index = Index;
            }

            private Int32 _Index;
            public Int32 Index
            {
                get { return _Index; }
                set { _Index = value; }
            }

            /// <summary>
            /// Two-sided standard normal quantiles for 80, 90 and 95 percent confidence.
            /// </summary>
            private static double ZVAL80 = 1.281551565545;
            private static double ZVAL90 = 1.644853626951;
            private static double ZVAL95 = 1.95996398454;

            private double _UniverseSize;
            private double _SampleSize;
            private double _NumberOfInterest;
            private double _ProjectedItemsInError;
            private double _ErrorRatio;
            private double _StandardError;

            public double UniverseSize
            {
                get { return _UniverseSize; }
                // Rounds, then takes the absolute value, so -3.6 is stored as 4; Math.Round rounds
                // halves to even, so 2.5 becomes 2.
                set { _UniverseSize = Math.Abs(Math.Round(value)); }
            }

            public double SampleSize
            {
                get { return _SampleSize; }
                set { _SampleSize = Math.Abs(Math.Round(value)); }
            }

            public double NumberOfInterest
            {
                get { return _NumberOfInterest; }
                set { _NumberOfInterest = (Math.Abs(Math.Round(value))); }
            }

            public double ProjectedItemsInError
            {
                get { return _ProjectedItemsInError; }
            }

            public double ErrorRatio
            {
                get { return _ErrorRatio; }
            }

            public double ErrorRatioPercent
            {
                get { return (_ErrorRatio * 100); }
            }

            public double StandardError
            {
                get { return _StandardError; }
            }

            /// <summary>
            /// Defaults to 0, which makes the custom precision 0 unless a z value is set before
            /// Calculate.
            /// </summary>
            private double _CustomZValue;
            public double CustomZValue
            {
                get { return _CustomZValue; }
                set { _CustomZValue = value; }
            }

            private double _Precision_80PercentCL;
            public double Precision_80PercentCL
            {
                get { return _Precision_80PercentCL; }
            }

            private double _Precision_90PercentCL;
            public double Precision_90PercentCL
            {
                get { return _Precision_90PercentCL; }
            }

            private double _Precision_95PercentCL;
            public double Precision_95PercentCL
            {
                get { return _Precision_95PercentCL; }
            }

            private double _Precision_CustomPercentCL;
            public double Precision_CustomPercentCL
            {
                get { return _Precision_CustomPercentCL; }
            }

            public void Calculate()
            {
                // Division is in double, so a sample size of 0 gives NaN, or infinity when items
                // of interest are non-zero, and this spreads to every later result.
                _ErrorRatio = _NumberOfInterest / _SampleSize;
                _ProjectedItemsInError = _ErrorRatio * _UniverseSize;

                // Finite population correction (N − n) / N; it is 0 when the whole universe is
                // sampled, which makes the standard error 0.
                double FPCbyN = (_UniverseSize - _SampleSize) / _UniverseSize;

                double P = (_NumberOfInterest / _SampleSize);
                // Divides P(1 − P) by n − 1, except that a sample of one uses divisor 1 so it
                // never divides by zero. Example: N = 1000, n = 100, 5 of interest gives P = 0.05,
                // FPC = 0.9, quotient ≈ 0.00047980, and standard error ≈ 0.02078.
                double QuotientForSaveSEP = (_SampleSize > 1) ? (P * (1 - P)) / (_SampleSize - 1) : (P * (1 - P));
                _StandardError = Math.Sqrt(FPCbyN * (QuotientForSaveSEP));

                // The standard error is of a proportion, so multiplying by 100 gives percentage
                // points; in the example, the 95 percent precision is 1.95996 × 0.02078 × 100 ≈
                // 4.07.
                _Precision_80PercentCL = (ZVAL80 * _StandardError) * 100;
                _Precision_90PercentCL = (ZVAL90 * _StandardError) * 100;
                _Precision_95PercentCL = (ZVAL95 * _StandardError) * 100;
                _Precision_CustomPercentCL = (CustomZValue * _StandardError) * 100;
            }
        }
        #endregion
    }
}
