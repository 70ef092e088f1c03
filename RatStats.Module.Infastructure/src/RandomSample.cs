using System;
using System.Collections.Generic;
using System.Linq;

namespace RatStats.Module.Infastructure
{
    /// <summary>
    /// Single-stage random numbers: distinct numbers drawn from one frame, low to high, with the
    /// multi-step seed scheme and generator (MultiStepRandomSample.StartingSeed and CalculateSeed).
    /// Its names differ from MultiStepRandomSample's, since a view model may import both.
    /// </summary>
    public class RandomSample
    {
        public class SingleStageRandomNumber
        {
            public SingleStageRandomNumber(int SelectionOrder, int Number)
            {
                this.SelectionOrder = SelectionOrder;
                this.Number = Number;
            }

            public int SelectionOrder;
            public int Number;
        }

        public class SingleStageReportData
        {
            public string AuditTitle;
            public double SeedNumber;
            public double FrameLow;
            public double FrameHigh;
            public double FrameSize;
            public DateTime LogTime;
            public int Total;
            public List<SingleStageRandomNumber> Numbers = new List<SingleStageRandomNumber>();
            public List<SingleStageRandomNumber> Spares = new List<SingleStageRandomNumber>();
            public bool TextFileOutput;
            public string TextFileOutputPath;
            public bool CSVFileOutput;
            public string CSVFileOutputPath;
            public bool ExcelFileOutput;
            public string ExcelFileOutputPath;
        }

        /// <summary>
        /// Draws NumberOfSeqOrder + NumberOfSpares distinct whole numbers from FrameLow to
        /// FrameHigh. The first NumberOfSeqOrder drawn, sorted, are the picks; the rest are the
        /// spares in draw order. The same seed gives the same numbers. The frame must hold at
        /// least as many numbers as are asked for.
        /// </summary>
        public static SingleStageReportData DrawSingleStage(double SeedNumber, double FrameLow, double FrameHigh, int NumberOfSeqOrder, int NumberOfSpares)
        {
            var RD = new SingleStageReportData
            {
                SeedNumber = SeedNumber,
                FrameLow = FrameLow,
                FrameHigh = FrameHigh,
                FrameSize = FrameHigh - FrameLow + 1,
                Total = NumberOfSeqOrder + NumberOfSpares,
                LogTime = DateTime.Now
            };

            var drawn = new List<SingleStageRandomNumber>();
            var taken = new HashSet<int>();
            Int64 TrackingSeed = MultiStepRandomSample.StartingSeed(SeedNumber);
            while (drawn.Count < RD.Total)
            {
                // CalculateSeed gives a value in [1, FrameSize + 1): its whole part picks one of
                // the FrameSize numbers.
                MultiStepRandomSample.RatStatSeed Draw = MultiStepRandomSample.CalculateSeed(TrackingSeed, RD.FrameSize + 1);
                TrackingSeed = Draw.TrackingSeed;
                int Number = (int)(FrameLow + Math.Floor(Draw.ResultSeed) - 1);
                if (taken.Add(Number))
                {
                    drawn.Add(new SingleStageRandomNumber(drawn.Count + 1, Number));
                }
            }
            RD.Numbers = drawn.Take(NumberOfSeqOrder).OrderBy(n => n.Number).ToList();
            RD.Spares = drawn.Skip(NumberOfSeqOrder).ToList();
            return RD;
        }
    }
}
