using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.Reports.AttributeAppraisals;
using RatStats.Module.Infastructure.SampleSizeDetermination.AttributeSampleSizeSupport;
using static RatStats.Module.Infastructure.UnrestrictedAttributeAppraisal;

namespace RatStats.Module.Interface.ViewModels.AttributeAppraisals
{
    /// <summary>
    /// Unrestricted attribute appraisal: from a universe, a sample and the items of interest found
    /// in it, the projected quantity, its standard error and the exact (hypergeometric) limits at
    /// 80, 90, 95 percent and a custom level, two-sided or one-sided. The view asks for the output
    /// path; this class holds no WPF type.
    /// </summary>
    public class UnrestrictedViewModel : InputViewModel
    {

        public UnrestrictedViewModel(IRegionManager regionManager)
            : base(regionManager, "AttributeAppraisals.UnrestrictedReportView")
        {
        }

        public override void ResetFields()
        {
            AuditReviewTitle = "";
            UniverseSize = 0;
            SampleSize = 0;
            NumberOfInterest = 0;
            SelectedConfidenceLevelType = ConfidenceLevelType.Default;
            CustomConfidenceLevel = 80;
            SelectedConfidenceIntervalType = ConfidenceIntervalType.TwoSided;
            TextFileOutput = false;
            TextFileOutputPath = "";
            ClearErrors();
        }

        string _AuditReviewTitle = "";
        public string AuditReviewTitle { get { return _AuditReviewTitle; } set { SetProperty(ref _AuditReviewTitle, value); } }

        int _UniverseSize;
        public int UniverseSize { get { return _UniverseSize; } set { SetProperty(ref _UniverseSize, value); } }

        int _SampleSize;
        public int SampleSize { get { return _SampleSize; } set { SetProperty(ref _SampleSize, value); } }

        int _NumberOfInterest;
        public int NumberOfInterest { get { return _NumberOfInterest; } set { SetProperty(ref _NumberOfInterest, value); } }

        ConfidenceLevelType _SelectedConfidenceLevelType = ConfidenceLevelType.Default;
        public ConfidenceLevelType SelectedConfidenceLevelType { get { return _SelectedConfidenceLevelType; } set { SetProperty(ref _SelectedConfidenceLevelType, value); } }

        double _CustomConfidenceLevel = 80;
        public double CustomConfidenceLevel { get { return _CustomConfidenceLevel; } set { SetProperty(ref _CustomConfidenceLevel, value); } }

        ConfidenceIntervalType _SelectedConfidenceIntervalType = ConfidenceIntervalType.TwoSided;
        public ConfidenceIntervalType SelectedConfidenceIntervalType { get { return _SelectedConfidenceIntervalType; } set { SetProperty(ref _SelectedConfidenceIntervalType, value); } }

        /// <summary>Each error's BindingName is the name of the control it marks.</summary>
        public bool ReadyToProceed()
        {
            _Errors = new List<ReadyToProceedError>();
            if (UniverseSize <= 0)
            {
                _Errors.Add(new ReadyToProceedError("UniverseSizeTextBox", "The universe size must be greater than zero"));
            }
            if (SampleSize <= 0 || SampleSize > UniverseSize)
            {
                _Errors.Add(new ReadyToProceedError("SampleSizeTextBox", "The sample size must be greater than zero and no larger than the universe size"));
            }
            if (NumberOfInterest < 0 || NumberOfInterest > SampleSize)
            {
                _Errors.Add(new ReadyToProceedError("NumberOfInterestTextBox", "The number of items of interest must be zero or more and no larger than the sample size"));
            }
            // The exact search needs a tail probability strictly between 0 and 1.
            if (SelectedConfidenceLevelType == ConfidenceLevelType.Custom && !(CustomConfidenceLevel > 0 && CustomConfidenceLevel < 100))
            {
                _Errors.Add(new ReadyToProceedError("CustomConfidenceLevelTextBox", "The custom confidence level must be greater than 0 and less than 100 percent"));
            }
            return ShowErrors();
        }

        /// <summary>
        /// Fills the report data, writes the text report when asked and shows the report.
        /// ReadyToProceed must have returned true.
        /// </summary>
        public void Calculate()
        {
            ReportData myReportData = new ReportData
            {
                AuditTitle = AuditReviewTitle,
                UniverseSize = UniverseSize,
                SampleSize = SampleSize,
                CI_QuantityIdentified = NumberOfInterest,
                CustomConfidenceLevel = CustomConfidenceLevel,
                UserSelectedConfidenceLevelType = SelectedConfidenceLevelType,
                UserSelectedConfidenceIntervalType = SelectedConfidenceIntervalType,
                LogTime = DateTime.Now
            };

            // The projection and its finite-population standard error are those of a stratified
            // appraisal's single stratum.
            var stratum = new StratifiedAttributeAppraisal.StratumData { UniverseSize = UniverseSize, SampleSize = SampleSize, NumberOfInterest = NumberOfInterest };
            stratum.Calculate();
            myReportData.CI_ProjectedQuantity = stratum.ProjectedItemsInError;
            myReportData.CI_Percent = stratum.ErrorRatioPercent;
            myReportData.SE_ProjectedQuantity = stratum.StandardError * UniverseSize;
            myReportData.SE_Percent = stratum.StandardError * 100;

            myReportData.EightyPercent_ConfidenceInterval = Limits(80);
            myReportData.NinetyPercent_ConfidenceInterval = Limits(90);
            myReportData.NinetyFivePercent_ConfidenceInterval = Limits(95);
            if (SelectedConfidenceLevelType == ConfidenceLevelType.Custom)
            {
                myReportData.CustomPercent_ConfidenceInterval = Limits(CustomConfidenceLevel);
            }

            myReportData.TextFileOutput = TextFileOutput;
            myReportData.TextFileOutputPath = TextFileOutput ? TextFileOutputPath : "";
            if (TextFileOutput)
            {
                File.WriteAllText(TextFileOutputPath, new Unrestricted_TXT(myReportData).TransformText());
            }

            ShowReport(myReportData);
        }

        /// <summary>
        /// The exact limits on the universe's items of interest at one level: a two-sided interval
        /// leaves half the excluded probability in each tail, a one-sided one all of it in its
        /// tail and its other side empty.
        /// </summary>
        ConfidenceInterval Limits(double level)
        {
            double tail = (1 - level / 100) / (SelectedConfidenceIntervalType == ConfidenceIntervalType.TwoSided ? 2 : 1);
            double z = new Chart().DataManipulator.Statistics.InverseNormalDistribution(1 - tail);
            var search = new ConfidenceIntervaPrecision(z, tail);
            search.CalculatePrecision(UniverseSize, SampleSize, NumberOfInterest);

            var interval = new ConfidenceInterval();
            if (SelectedConfidenceIntervalType != ConfidenceIntervalType.OneSidedUpper)
            {
                interval.LowerLimitQuantity = search.LowerLimit;
                interval.LowerLimitPercent = search.LowerLimit / UniverseSize * 100;
            }
            if (SelectedConfidenceIntervalType != ConfidenceIntervalType.OneSidedLower)
            {
                interval.UpperLimitQuantity = search.UpperLimit;
                interval.UpperLimitPercent = search.UpperLimit / UniverseSize * 100;
            }
            return interval;
        }
    }
}
