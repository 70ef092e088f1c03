/*
 * Generates the random numbers for multi-step random samples and holds what is reported about
 * them. StartingSeed packs bits of a user-supplied double into a 24-bit starting state.
 * CalculateSeed advances that state with a linear congruential step modulo 2^24 and scales it to a
 * value from 1 up to, but not including, a given multiplier. Callers pass the TrackingSeed from
 * each returned RatStatSeed into the next call. The nested classes hold drawn sets of two, three
 * or four numbers with their selection order, and ReportData gathers them, with spares, run
 * details and output choices.
 */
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

    public class MultiStepRandomSample
    {
        #region Structures

        /// <summary>
        /// One draw's result: the advanced state to feed back into CalculateSeed, and the scaled
        /// value.
        /// </summary>
        public class RatStatSeed
        {
            public Int64 TrackingSeed;
            public double ExcelOutput;
            public double ResultSeed;
        }

        /// <summary>
        /// One selected set of two numbers, tagged with its position in the selection order.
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
        /// Sets of each size have their own pair of lists, one for the numbers and one for the
        /// spares; MSType defaults to sets of two.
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
        /// The starting state for CalculateSeed, made from a user seed or a clock value.
        /// </summary>
        public static Int64 StartingSeed(double UserCode)
        {
            // Only the lowest byte of this constant is used, copied below into byte 0 of the
            // result.
            byte[] HardCodedA = BitConverter.GetBytes(3758214); //hardcoded number
            byte[] user = BitConverter.GetBytes(UserCode);

            // These read bytes 6-7 and 4-5 of the double, which on a little-endian machine hold
            // its sign, exponent and highest mantissa bits.
            Int16 Byte1 = BitConverter.ToInt16(user, 6);
            Int16 Byte2 = BitConverter.ToInt16(user, 4);
            // XOR of two Int16 values gives an int; converting it back through ToInt16 keeps only
            // its low 16 bits, which become two bytes.
            byte[] HardcodedB = BitConverter.GetBytes(BitConverter.ToInt16(BitConverter.GetBytes(Byte1 ^ Byte2), 0));
            byte[] BytesOfResult = new byte[4];

            // Result bytes 1-2 take the XOR bits and byte 0 takes the constant's low byte; byte 3
            // stays zero, so the value is never negative and is at most 16777215, inside the range
            // CalculateSeed works modulo.
            Buffer.BlockCopy(HardcodedB, 0, BytesOfResult, 1, 2);
            Buffer.BlockCopy(HardCodedA, 0, BytesOfResult, 0, 1);
            return BitConverter.ToInt32(BytesOfResult, 0);
        }

        public static RatStatSeed CalculateSeed(Int64 TrackingSeed, double multiplier)
        {
            RatStatSeed MyReturn = new RatStatSeed();
            do
            {
                // With a state below 2^24, the product stays below about 2^55, so it fits in Int64
                // before the modulo brings it back under 2^24.
                TrackingSeed = (((TrackingSeed * 1140671485L) + 12820163L) % 16777216L);
                // State divided by 2^24 lies in [0, 1), so ResultSeed lies in [1, multiplier + 1);
                // for example, multiplier 100 and a fraction of 0.5 give 51.
                MyReturn.ResultSeed = ((multiplier * (TrackingSeed / 16777216.0)) + 1.0);
            }
            while (MyReturn.ResultSeed >= multiplier);
            MyReturn.TrackingSeed = TrackingSeed;
            return MyReturn;
        }
        #endregion

    }
    #endregion
}
