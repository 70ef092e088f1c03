using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;


using RatStats.Module.Infastructure;

using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;
using RatStats.Module.Infastructure.Enums;


namespace RatStats.Module.Infastructure
{
    #region Math Namespace

    /// <summary>
    /// Produces seeded random numbers for multi-part selections and holds their report data.
    /// </summary>
    public class MultiStepRandomSample
    {
        #region Structures

        /// <summary>
        /// TrackingSeed carries the generator state into the next call; ResultSeed is the scaled
        /// draw.
        /// </summary>
        public class RatStatSeed
        {
            public Int64 TrackingSeed;
            public double ExcelOutput;
            public double ResultSeed;
        }

        /// <summary>
        /// SelectionOrder keeps the draw order, since the numbers themselves may be sorted or
        /// repeated.
        /// </summary>
        public class RatStatSetOfTwoRandomNumber
        {
            public RatStatSetOfTwoRandomNumber(int SelectionOrder, int FirstNumber, int SecondNumber)
            {
                this.SelectionOrder = SelectionOrder;
                this.FirstNumber = FirstNumber;
                this.SecondNumber = SecondNumber;
            }

            public int SelectionOrder;
            public int FirstNumber;
            public int SecondNumber;
        }

        public class RatStatSetOfThreeRandomNumber
        {
            public RatStatSetOfThreeRandomNumber(int SelectionOrder, int FirstNumber, int SecondNumber,int ThirdNumber)
            {
                this.SelectionOrder = SelectionOrder;
                this.FirstNumber = FirstNumber;
                this.SecondNumber = SecondNumber;
                this.ThirdNumber = ThirdNumber;
            }

            public int SelectionOrder;
            public int FirstNumber;
            public int SecondNumber;
            public int ThirdNumber;
        }

        public class RatStatSetOfFourRandomNumber
        {
            public RatStatSetOfFourRandomNumber(int SelectionOrder, int FirstNumber, int SecondNumber, int ThirdNumber, int FourthNumber)
            {
                this.SelectionOrder = SelectionOrder;
                this.FirstNumber = FirstNumber;
                this.SecondNumber = SecondNumber;
                this.ThirdNumber = ThirdNumber;
                this.FourthNumber = FourthNumber;
            }

            public int SelectionOrder;
            public int FirstNumber;
            public int SecondNumber;
            public int ThirdNumber;
            public int FourthNumber;
        }


        /// <summary>
        /// Only the pair of lists that matches MSType is expected to be filled; the other lists
        /// stay empty.
        /// </summary>
        public class ReportData
        {
            public string AuditTitle;
            public double SeedNumber;
            public double FrameSize;
            public DateTime LogTime;
            public int Total;
            public Enums.MultiStepRandomNumberType MSType = Enums.MultiStepRandomNumberType.SetOfTwo;

            public List<RatStatSetOfTwoRandomNumber> SetOfTwoNumbers = new List<RatStatSetOfTwoRandomNumber>();
            public List<RatStatSetOfTwoRandomNumber> SetOfTwoSpares = new List<RatStatSetOfTwoRandomNumber>();

            public List<RatStatSetOfThreeRandomNumber> SetOfThreeNumbers = new List<RatStatSetOfThreeRandomNumber>();
            public List<RatStatSetOfThreeRandomNumber> SetOfThreeSpares = new List<RatStatSetOfThreeRandomNumber>();

            public List<RatStatSetOfFourRandomNumber> SetOfFourNumbers = new List<RatStatSetOfFourRandomNumber>();
            public List<RatStatSetOfFourRandomNumber> SetOfFourSpares = new List<RatStatSetOfFourRandomNumber>();

            public bool TextFileOutput;
            public string TextFileOutputPath;
            public bool CSVFileOutput;
            public bool ExcelFileOutput;
            public string CSVFileOutputPath;
            public string ExcelFileOutputPath;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Each pass is a linear congruential step modulo 2^24, and the state is mapped into the
        /// range 1 up to just under multiplier+1. Draws at or above multiplier are rejected and
        /// redrawn, so results lie in [1, multiplier). Example: with multiplier 10 and new state
        /// 8388608, the draw is 10 × 0.5 + 1 = 6. A multiplier of 1 or less can never be accepted,
        /// so the loop never ends.
        /// </summary>
        public static RatStatSeed CalculateSeed(Int64 TrackingSeed, double multiplier)
        {
            RatStatSeed MyReturn = new RatStatSeed();
            do
            {
                // The product can reach about 1.9e16 before the modulus, which still fits in Int64
                // for states below 2^24. A negative starting seed keeps a negative remainder.
                TrackingSeed = (((TrackingSeed * 1140671485L) + 12820163L) % 16777216L);
                MyReturn.ResultSeed = ((multiplier * (TrackingSeed / 16777216.0)) + 1.0);
            }
            while (MyReturn.ResultSeed >= multiplier);
            // The final state is returned so the next call continues the same sequence.
            MyReturn.TrackingSeed = TrackingSeed;
            return MyReturn;
        }
        #endregion

    }
    #endregion
}
