/*
 * Shows an unrestricted appraisal's report. OnNavigatedTo reads the ReportData object the input
 * screen sends, sets the heading lines and text-output settings, and builds one row per group
 * through GroupRows. GroupRows is static and protected, so the stratified report builds its
 * overall and per-stratum rows the same way. The view binds to Heading and Groups.
 */
using System.Collections.Generic;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.Reports.VariableAppraisals;

namespace RatStats.Module.Interface.ViewModels.VariableAppraisals
{
    /// <summary>The report of an unrestricted variable appraisal, from the ReportData navigation parameter.</summary>
    public class UnrestrictedReportViewModel : ReportViewModel
    {
        /// <summary>
        /// The public constructor names the unrestricted input and report views; the protected one
        /// lets a subclass pass its own pair.
        /// </summary>
        public UnrestrictedReportViewModel(IRegionManager regionManager)
            : this(regionManager, "VariableAppraisals.UnrestrictedView", "VariableAppraisals.UnrestrictedReportView")
        {
        }

        protected UnrestrictedReportViewModel(IRegionManager regionManager, string inputViewName, string reportViewName)
            : base(regionManager, inputViewName, reportViewName)
        {
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (navigationContext.Parameters != null && navigationContext.Parameters["ReportData"] != null)
            {
                var RD = (UnrestrictedVariableAppraisal.ReportData)navigationContext.Parameters["ReportData"];
                // Sizes get culture thousands separators, e.g. 12345 becomes "12,345".
                Heading = new[] { RD.AuditTitle, RD.DataFileInputFileName, "Date: " + RD.LogTime.ToShortDateString(), "Time: " + RD.LogTime.ToShortTimeString(),
                    "Universe size: " + RD.UniverseSize.ToString("#,##0"), "Sample size: " + RD.SampleSize.ToString("#,##0") };
                TextFileOutput = RD.TextFileOutput;
                TextFileOutputPath = RD.TextFileOutputPath;
                // Groups is set only here in this class; the universe size passed scales the
                // likelihood limits.
                Groups = GroupRows(RD.SelectedDataFileFormatType, RD.UniverseSize, RD.ExaminedGroup, RD.AuditedGroup, RD.DifferenceGroup);
            }
        }

        /// <summary>
        /// One row for each group the data format holds: its statistics, t limits and the
        /// empirical-likelihood limits (blank where none could be found) on the total scale.
        /// </summary>
        protected static List<object> GroupRows(DataFileFormatType format, long universeSize, params UnrestrictedVariableAppraisalGroupData[] groups)
        {
            // A paired format shows all three groups; a single-column format shows only its own.
            bool[] shown = TwoStageUnrestrictedReportViewModel.GroupsShown(format);
            string[] names = { "EXAMINED", "AUDITED", "DIFFERENCE" };
            var rows = new List<object>();
            // g picks both the name and the group, so callers pass exactly three groups in
            // examined, audited, difference order. A group that is not shown is never read.
            for (int g = 0; g < 3; g++)
            {
                if (!shown[g])
                {
                    continue;
                }
                var group = groups[g];
                // The likelihood limits are multiplied by universeSize to put them on the total
                // scale: limits 4.5 and 5.5 with universe 1,000 show as 4,500 and 5,500. When
                // Success is false, both are null and show blank.
                var likelihood = group.EmpiricalLikelihood_Confidence;
                // The view binds to these anonymous property names, so renaming one breaks its
                // binding without a compile error.
                rows.Add(new
                {
                    Group = names[g], Mean = group.Group_Mean, StandardDeviation = group.Group_StandardDeviation, Skewness = group.Group_SkewAmt,
                    Kurtosis = group.Group_KurtAmt, StandardError = group.Group_StandardError, PointEstimate = group.Group_PointEstimate,
                    Lower80 = group.EightyPercent_Confidence.LowerLimit, Upper80 = group.EightyPercent_Confidence.UpperLimit,
                    Lower90 = group.NinetyPercent_Confidence.LowerLimit, Upper90 = group.NinetyPercent_Confidence.UpperLimit,
                    Lower95 = group.NinetyFivePercent_Confidence.LowerLimit, Upper95 = group.NinetyFivePercent_Confidence.UpperLimit,
                    LikelihoodLower = likelihood.Success ? likelihood.LowerLimit * universeSize : (decimal?)null,
                    LikelihoodUpper = likelihood.Success ? likelihood.UpperLimit * universeSize : (decimal?)null,
                });
            }
            return rows;
        }

        /// <summary>
        /// Empty defaults give the bindings values before any navigation.
        /// </summary>
        string[] _Heading = new string[0];
        /// <summary>The title, data file, date, time and sizes.</summary>
        public string[] Heading { get { return _Heading; } set { SetProperty(ref _Heading, value); } }

        List<object> _Groups = new List<object>();
        public List<object> Groups { get { return _Groups; } set { SetProperty(ref _Groups, value); } }
    }
}
