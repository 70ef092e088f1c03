using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Reports.SampleSizeDetermination;
using RatStats.Module.Infastructure.SampleSizeDetermination.AttributeSampleSizeSupport;

namespace RatStats.Module.Interface.ViewModels.SampleSizeDetermination
{
    /// <summary>
    /// Attribute sample size: for each chosen confidence level, the smallest sample whose exact
    /// interval, at the anticipated rate of occurrence, is no wider than the desired precision
    /// range. Rates and ranges are percents. The view asks for the output path; this class holds
    /// no WPF type.
    /// </summary>
    public class AttributeSampleSizeViewModel : InputViewModel
    {

        public AttributeSampleSizeViewModel(IRegionManager regionManager)
            : base(regionManager, "SampleSizeDetermination.AttributeSampleSizeReportView")
        {
        }

        public override void ResetFields()
        {
            UniverseSize = 0;
            AnticipatedRateOfOccurrence = 0;
            DesiredPrecisionRange = 0;
            IncludeConfidenceLevel_80 = false;
            IncludeConfidenceLevel_90 = false;
            IncludeConfidenceLevel_95 = false;
            IncludeConfidenceLevel_99 = false;
            IncludeConfidenceLevel_Custom = false;
            ConfidenceLevel_Custom = 0;
            TextFileOutput = false;
            TextFileOutputPath = "";
            ClearErrors();
        }

        long _UniverseSize;
        public long UniverseSize { get { return _UniverseSize; } set { SetProperty(ref _UniverseSize, value); } }

        decimal _AnticipatedRateOfOccurrence;
        public decimal AnticipatedRateOfOccurrence { get { return _AnticipatedRateOfOccurrence; } set { SetProperty(ref _AnticipatedRateOfOccurrence, value); } }

        decimal _DesiredPrecisionRange;
        public decimal DesiredPrecisionRange { get { return _DesiredPrecisionRange; } set { SetProperty(ref _DesiredPrecisionRange, value); } }

        bool _IncludeConfidenceLevel_80;
        public bool IncludeConfidenceLevel_80 { get { return _IncludeConfidenceLevel_80; } set { SetProperty(ref _IncludeConfidenceLevel_80, value); } }

        bool _IncludeConfidenceLevel_90;
        public bool IncludeConfidenceLevel_90 { get { return _IncludeConfidenceLevel_90; } set { SetProperty(ref _IncludeConfidenceLevel_90, value); } }

        bool _IncludeConfidenceLevel_95;
        public bool IncludeConfidenceLevel_95 { get { return _IncludeConfidenceLevel_95; } set { SetProperty(ref _IncludeConfidenceLevel_95, value); } }

        bool _IncludeConfidenceLevel_99;
        public bool IncludeConfidenceLevel_99 { get { return _IncludeConfidenceLevel_99; } set { SetProperty(ref _IncludeConfidenceLevel_99, value); } }

        bool _IncludeConfidenceLevel_Custom;
        public bool IncludeConfidenceLevel_Custom { get { return _IncludeConfidenceLevel_Custom; } set { SetProperty(ref _IncludeConfidenceLevel_Custom, value); } }

        int _ConfidenceLevel_Custom;
        public int ConfidenceLevel_Custom { get { return _ConfidenceLevel_Custom; } set { SetProperty(ref _ConfidenceLevel_Custom, value); } }

        /// <summary>The BindingNames are those the view outlines.</summary>
        public bool ReadyToProceed()
        {
            _Errors = new List<ReadyToProceedError>();
            if (UniverseSize < 2)
            {
                _Errors.Add(new ReadyToProceedError("UniverseSize", "The universe size must be greater than one"));
            }
            if (AnticipatedRateOfOccurrence <= 0 || AnticipatedRateOfOccurrence >= 100)
            {
                _Errors.Add(new ReadyToProceedError("AnticipatedRateOfOccurrence", "The anticipated rate of occurrence must be a percent greater than 0 and less than 100"));
            }
            if (DesiredPrecisionRange <= 0 || DesiredPrecisionRange >= 100)
            {
                _Errors.Add(new ReadyToProceedError("DesiredPrecisionRange", "The desired precision range must be a percent greater than 0 and less than 100"));
            }
            if (!IncludeConfidenceLevel_80 && !IncludeConfidenceLevel_90 && !IncludeConfidenceLevel_95 && !IncludeConfidenceLevel_99 && !IncludeConfidenceLevel_Custom)
            {
                _Errors.Add(new ReadyToProceedError("ConfidenceLevelMissing", "You must select at least one confidence level option"));
            }
            if (IncludeConfidenceLevel_Custom && (ConfidenceLevel_Custom <= 0 || ConfidenceLevel_Custom >= 100))
            {
                _Errors.Add(new ReadyToProceedError("ConfidenceLevel_Custom", "The custom confidence level must be a positive number less than 100"));
            }
            return ShowErrors();
        }

        /// <summary>
        /// Finds the size for each chosen level, writes the text report when asked and shows the
        /// report. ReadyToProceed must have returned true.
        /// </summary>
        public void Process()
        {
            var RD = new AttributeSampleSize
            {
                UniverseSize = UniverseSize,
                AnticipatedRateOfOccurrence = AnticipatedRateOfOccurrence,
                DesiredPrecisionRange = DesiredPrecisionRange,
                LogTime = DateTime.Now,
                IncludeConfidenceLevel_80 = IncludeConfidenceLevel_80,
                IncludeConfidenceLevel_90 = IncludeConfidenceLevel_90,
                IncludeConfidenceLevel_95 = IncludeConfidenceLevel_95,
                IncludeConfidenceLevel_99 = IncludeConfidenceLevel_99,
                IncludeConfidenceLevel_Custom = IncludeConfidenceLevel_Custom,
                ConfidenceLevel_Custom = ConfidenceLevel_Custom,
                TextFileOutput = TextFileOutput,
                TextFileOutputPath = TextFileOutput ? TextFileOutputPath : ""
            };
            string text;
            RD.SampleSize_CL80 = SampleSize(RD, IncludeConfidenceLevel_80, 80, RD.ZVAL80, out text);
            RD.SampleSize_CL80_TEXT = text;
            RD.SampleSize_CL90 = SampleSize(RD, IncludeConfidenceLevel_90, 90, RD.ZVAL90, out text);
            RD.SampleSize_CL90_TEXT = text;
            RD.SampleSize_CL95 = SampleSize(RD, IncludeConfidenceLevel_95, 95, RD.ZVAL95, out text);
            RD.SampleSize_CL95_TEXT = text;
            RD.SampleSize_CL99 = SampleSize(RD, IncludeConfidenceLevel_99, 99, RD.ZVAL99, out text);
            RD.SampleSize_CL99_TEXT = text;
            if (IncludeConfidenceLevel_Custom)
            {
                RD.ZVALCUSTOM = (decimal)new Chart().DataManipulator.Statistics.InverseNormalDistribution(1 - (1 - ConfidenceLevel_Custom / 100.0) / 2);
            }
            RD.SampleSize_CLCUSTOM = SampleSize(RD, IncludeConfidenceLevel_Custom, ConfidenceLevel_Custom, RD.ZVALCUSTOM, out text);
            RD.SampleSize_CLCUSTOM_TEXT = text;

            if (RD.TextFileOutput)
            {
                File.WriteAllText(RD.TextFileOutputPath, new AttributeSampleSize_TXT(RD).TransformText());
            }

            ShowReport(RD);
        }

        /// <summary>
        /// The size for one level, 0 when it is not chosen, with its text: "n0" from 30 up,
        /// "n0 (*)" below 30, which also turns on the report's note.
        /// </summary>
        long SampleSize(AttributeSampleSize RD, bool include, double level, decimal z, out string text)
        {
            text = "";
            if (!include)
            {
                return 0;
            }
            long size = (long)FindSampleSize(level, (double)z).AttrSampleSize;
            text = size >= 30 ? string.Format("{0:n0}", size) : string.Format("{0:n0} (*)", size);
            RD.ShowNoteWarning |= size < 30;
            return size;
        }

        /// <summary>
        /// The smallest size that meets the range. A bisection between a size whose interval is
        /// too wide (a sample of one is taken as one) and one that is narrow enough (the whole
        /// universe) ends at a size that meets it while the size below does not. The width is not
        /// monotone in the size: it falls while the number found, round(n × rate), stays and jumps
        /// where that number steps, so a smaller size can meet the range too, and the sizes below
        /// are looked at as well.
        /// </summary>
        public FindConfidenceIntervalResult FindSampleSize(double level, double z)
        {
            long tooWide = 1, narrowEnough = UniverseSize;
            while (narrowEnough - tooWide > 1)
            {
                long size = tooWide + (narrowEnough - tooWide) / 2;
                if (Interval(size, level, z).difference <= DesiredPrecisionRange)
                {
                    narrowEnough = size;
                }
                else
                {
                    tooWide = size;
                }
            }
            // Below it, the width follows a trend that rises as the size falls, but one item of
            // the rarer kind less found (of interest, or not, whichever the rate makes fewer) can
            // narrow it by a jump, and each limit moves in steps of one item. Sizes are looked at
            // downwards until the width is above the range by more than these.
            bool fewFound = AnticipatedRateOfOccurrence < 50;
            long smallest = narrowEnough;
            for (long size = narrowEnough - 1; size >= 2; size--)
            {
                double found = Found(size);
                decimal width = Interval(size, found, level, z).difference;
                if (width <= DesiredPrecisionRange)
                {
                    smallest = size;
                    continue;
                }
                decimal allowance = 200m / UniverseSize;
                if (fewFound ? found > 0 : found < size)
                {
                    allowance += Math.Abs(width - Interval(size, fewFound ? found - 1 : found + 1, level, z).difference);
                }
                if (width > DesiredPrecisionRange + allowance)
                {
                    break;
                }
            }
            return Interval(smallest, level, z);
        }

        /// <summary>The number of items of interest a sample of this size is expected to find: round(n × rate).</summary>
        double Found(long size)
        {
            return Math.Round(size * (double)AnticipatedRateOfOccurrence / 100, MidpointRounding.AwayFromZero);
        }

        /// <summary>The exact interval, in items, and its full width in percent of the universe, at round(n × rate) items found.</summary>
        public FindConfidenceIntervalResult Interval(long size, double level, double z)
        {
            return Interval(size, Found(size), level, z);
        }

        FindConfidenceIntervalResult Interval(long size, double items, double level, double z)
        {
            var search = new ConfidenceIntervaPrecision(z, (1 - level / 100) / 2);
            decimal width = search.CalculatePrecision(UniverseSize, size, items);
            return new FindConfidenceIntervalResult { AttrSampleSize = size, Upper = (decimal)search.UpperLimit, Lower = (decimal)search.LowerLimit, difference = width };
        }
    }
}
