/*
 * Shows a stratified appraisal's report. On arrival it takes the StratifiedVariableAppraisal
 * passed as ReportData, fills the heading from its overall sizes and the list from its strata, and
 * starts on the overall results. Each later change to SelectionType or SelectedStratumIndex
 * rebuilds Groups through Show. Show hands either one stratum's groups or the overall groups to
 * the inherited GroupRows, so both views share one row layout.
 */
using System.Collections.Generic;
using System.Linq;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;

namespace RatStats.Module.Interface.ViewModels.VariableAppraisals
{
    /// <summary>
    /// The report of a stratified variable appraisal, from the ReportData navigation parameter:
    /// the overall results or one stratum's, as the view's radios and list choose.
    /// </summary>
    public class StratifiedReportViewModel : UnrestrictedReportViewModel
    {
        /// <summary>
        /// OnNavigatedTo replaces this with the navigation parameter; until then Show reads this
        /// default instance.
        /// </summary>
        StratifiedVariableAppraisal Report = new StratifiedVariableAppraisal();

        public StratifiedReportViewModel(IRegionManager regionManager)
            : base(regionManager, "VariableAppraisals.StratifiedView", "VariableAppraisals.StratifiedReportView")
        {
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (navigationContext.Parameters != null && navigationContext.Parameters["ReportData"] != null)
            {
                Report = (StratifiedVariableAppraisal)navigationContext.Parameters["ReportData"];
                // Sizes get thousands separators from the current culture, e.g. 12345 shows as
                // "12,345"; only the file name of the data path is shown.
                Heading = new[] { Report.AuditReviewName, System.IO.Path.GetFileName(Report.DataFileInputFileName), "Date: " + Report.LogTime.ToShortDateString(),
                    "Time: " + Report.LogTime.ToShortTimeString(), "Universe size: " + Report.OverallUniverseSize.ToString("#,##0"), "Sample size: " + Report.OverallSampleSize.ToString("#,##0") };
                TextFileOutput = Report.TextFileOutput;
                TextFileOutputPath = Report.TextFileOutputPath;
                // Labels follow the order of Strata, so an index in this list is an index into
                // Report.Strata in Show; a stratum with ID 3 shows as "Stratum 3".
                StratumIDs = Report.Strata.Select(s => "Stratum " + s.StratumID).ToList();
                // The field is set directly so no Show runs with the old SelectionType; the
                // assignment below then runs Show once, giving the overall rows.
                _SelectedStratumIndex = 0;
                SelectionType = StratumSelectionType.OverallCalc;
            }
        }

        List<string> _StratumIDs = new List<string>();
        public List<string> StratumIDs { get { return _StratumIDs; } set { SetProperty(ref _StratumIDs, value); } }

        StratumSelectionType _SelectionType;
        public StratumSelectionType SelectionType
        {
            get { return _SelectionType; }
            set
            {
                SetProperty(ref _SelectionType, value);
                // Show runs after every assignment, even when the value has not changed.
                Show();
            }
        }

        int _SelectedStratumIndex;
        public int SelectedStratumIndex
        {
            get { return _SelectedStratumIndex; }
            set
            {
                SetProperty(ref _SelectedStratumIndex, value);
                Show();
            }
        }

        void Show()
        {
            // An index outside the list, such as -1 when nothing is selected, falls back to the
            // overall figures.
            if (SelectionType == StratumSelectionType.SpecificStratum && SelectedStratumIndex >= 0 && SelectedStratumIndex < Report.Strata.Count)
            {
                var stratum = Report.Strata[SelectedStratumIndex];
                // The stratum's own universe size goes in, so GroupRows scales the likelihood
                // limits to that stratum's total rather than the overall one.
                Groups = GroupRows(Report.SelectedDataFileFormat, stratum.UniverseSize, stratum.ExaminedGroup, stratum.AuditedGroup, stratum.DifferenceGroup);
            }
            else
            {
                Groups = GroupRows(Report.SelectedDataFileFormat, Report.OverallUniverseSize, Report.OverallExaminedGroup, Report.OverallAuditedGroup, Report.OverallDifferenceGroup);
            }
        }
    }
}
