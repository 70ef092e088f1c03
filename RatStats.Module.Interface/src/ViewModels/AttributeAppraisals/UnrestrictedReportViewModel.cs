/*
 * Turns a navigation's ReportData parameter into the bindings of the unrestricted attribute
 * appraisal report: the report object, pass-through properties reading its fields, and a list of
 * limit rows. Report is set before Limits is built from it, and each raises its own change.
 */
using System.Collections.Generic;
using Prism.Regions;
using RatStats.Module.Infastructure.Enums;
using static RatStats.Module.Infastructure.UnrestrictedAttributeAppraisal;

namespace RatStats.Module.Interface.ViewModels.AttributeAppraisals
{
    /// <summary>The report of an unrestricted attribute appraisal, from the ReportData navigation parameter.</summary>
    public class UnrestrictedReportViewModel : ReportViewModel
    {
        /// <summary>
        /// Passes two keys that InterfaceModule.Views maps to this area's input and report screens.
        /// </summary>
        public UnrestrictedReportViewModel(IRegionManager regionManager)
            : base(regionManager, "AttributeAppraisals.UnrestrictedView", "AttributeAppraisals.UnrestrictedReportView")
        {
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Without a ReportData parameter the view keeps the empty default report and no limit
            // rows. A parameter of another type makes the cast throw InvalidCastException.
            if (navigationContext.Parameters != null && navigationContext.Parameters["ReportData"] != null)
            {
                Report = (ReportData)navigationContext.Parameters["ReportData"];
                TextFileOutput = Report.TextFileOutput;
                TextFileOutputPath = Report.TextFileOutputPath;
                var limits = new List<object> { Row("80%", Report.EightyPercent_ConfidenceInterval), Row("90%", Report.NinetyPercent_ConfidenceInterval), Row("95%", Report.NinetyFivePercent_ConfidenceInterval) };
                // The custom row is added only for a custom level, after the three fixed rows. It
                // is labelled by its value, so 85 gives "85%".
                if (Report.UserSelectedConfidenceLevelType == ConfidenceLevelType.Custom)
                {
                    limits.Add(Row(Report.CustomConfidenceLevel + "%", Report.CustomPercent_ConfidenceInterval));
                }
                Limits = limits;
            }
        }

        static object Row(string level, ConfidenceInterval interval)
        {
            // An anonymous type: the row's property names come from the interval's member names,
            // and bindings must use those names.
            return new { Level = level, interval.LowerLimitQuantity, interval.UpperLimitQuantity, interval.LowerLimitPercent, interval.UpperLimitPercent };
        }

        ReportData _Report = new ReportData();
        /// <summary>The report data; its fields are shown through the properties below.</summary>
        public ReportData Report
        {
            get { return _Report; }
            set
            {
                SetProperty(ref _Report, value);
                // A null property name tells listeners that every property changed, which
                // refreshes the getters below that read Report.
                OnPropertyChanged(null);
            }
        }

        public string AuditTitle { get { return Report.AuditTitle; } }
        /// <summary>
        /// Dates and times use the current culture's short formats.
        /// </summary>
        public string LogDate { get { return "Date: " + Report.LogTime.ToShortDateString(); } }
        public string LogTime { get { return "Time: " + Report.LogTime.ToShortTimeString(); } }
        public int UniverseSize { get { return Report.UniverseSize; } }
        public int SampleSize { get { return Report.SampleSize; } }
        public int ItemsOfInterest { get { return Report.CI_QuantityIdentified; } }
        public double ProjectedQuantity { get { return Report.CI_ProjectedQuantity; } }
        public double ProjectedPercent { get { return Report.CI_Percent; } }
        public double StandardErrorQuantity { get { return Report.SE_ProjectedQuantity; } }
        public double StandardErrorPercent { get { return Report.SE_Percent; } }
        public ConfidenceIntervalType IntervalType { get { return Report.UserSelectedConfidenceIntervalType; } }

        List<object> _Limits = new List<object>();
        /// <summary>One row per level: its name and its lower and upper limits, in items and in percent.</summary>
        public List<object> Limits { get { return _Limits; } set { SetProperty(ref _Limits, value); } }
    }
}
