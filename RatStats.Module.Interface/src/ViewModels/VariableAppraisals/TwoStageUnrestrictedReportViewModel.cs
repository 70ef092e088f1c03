using System.Collections.Generic;
using System.Linq;
using Prism.Regions;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.VariableAppraisal.TwoStageUnrestrictedSupport;

namespace RatStats.Module.Interface.ViewModels.VariableAppraisals
{
    /// <summary>
    /// The report of a two-stage unrestricted appraisal, from the ReportData navigation parameter:
    /// the overall results or one primary unit's, for each group the data file holds.
    /// </summary>
    public class TwoStageUnrestrictedReportViewModel : ReportViewModel
    {
        public TwoStageUnrestrictedReportViewModel(IRegionManager regionManager)
            : base(regionManager, "VariableAppraisals.TwoStageUnrestrictedView", "VariableAppraisals.TwoStageUnrestrictedReportView")
        {
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (navigationContext.Parameters != null && navigationContext.Parameters["ReportData"] != null)
            {
                Report = (TwoStageUnrestricted)navigationContext.Parameters["ReportData"];
                TextFileOutput = Report.TextFileOutput;
                TextFileOutputPath = Report.TextFileOutputPath;
                PrimaryUnitIDs = Report.MyPrimaryUnits.Select(u => "Primary unit " + u.ID).ToList();
                _SelectedPrimaryUnitIndex = 0;
                SelectionType = PrimaryUnitSelectionType.Overall;
                OnPropertyChanged(null);
            }
        }

        public TwoStageUnrestricted Report { get; private set; } = new TwoStageUnrestricted();

        public string LogDate { get { return "Date: " + Report.LogTime.ToShortDateString(); } }
        public string LogTime { get { return "Time: " + Report.LogTime.ToShortTimeString(); } }

        public List<string> PrimaryUnitIDs { get; private set; } = new List<string>();

        PrimaryUnitSelectionType _SelectionType;
        /// <summary>Overall, or the primary unit chosen in the list.</summary>
        public PrimaryUnitSelectionType SelectionType
        {
            get { return _SelectionType; }
            set
            {
                SetProperty(ref _SelectionType, value);
                OnPropertyChanged("Groups");
            }
        }

        int _SelectedPrimaryUnitIndex;
        public int SelectedPrimaryUnitIndex
        {
            get { return _SelectedPrimaryUnitIndex; }
            set
            {
                SetProperty(ref _SelectedPrimaryUnitIndex, value);
                OnPropertyChanged("Groups");
            }
        }

        /// <summary>
        /// One row for each group the data file holds (a pair of columns gives all three), with
        /// its mean, standard deviation, point estimate, standard error and limits.
        /// </summary>
        public List<object> Groups
        {
            get
            {
                bool unit = SelectionType == PrimaryUnitSelectionType.Select && SelectedPrimaryUnitIndex >= 0 && SelectedPrimaryUnitIndex < Report.MyPrimaryUnits.Count;
                PrimaryUnit selected = unit ? Report.MyPrimaryUnits[SelectedPrimaryUnitIndex] : null;
                bool[] shown = GroupsShown(Report.SelectedDataFileFormat);
                var rows = new List<object>();
                if (shown[0])
                {
                    rows.Add(Row("EXAMINED", unit ? selected.ExaminedGroup : Report.OverallExaminedGroup, unit));
                }
                if (shown[1])
                {
                    rows.Add(Row("AUDITED", unit ? selected.AuditedGroup : Report.OverallAuditedGroup, unit));
                }
                if (shown[2])
                {
                    rows.Add(Row("DIFFERENCE", unit ? selected.DifferenceGroup : Report.OverallDifferenceGroup, unit));
                }
                return rows;
            }
        }

        /// <summary>Which of the examined, audited and difference groups a data format holds: all three for a pair of columns.</summary>
        public static bool[] GroupsShown(DataFileFormatType format)
        {
            bool pair = format == DataFileFormatType.ExaminedAudited || format == DataFileFormatType.ExaminedDifference || format == DataFileFormatType.AuditedDifference;
            return new[] { pair || format == DataFileFormatType.Examined, pair || format == DataFileFormatType.Audited, pair || format == DataFileFormatType.Difference };
        }

        /// <summary>A group's row; the overall row shows, as the text report, the universe total and its standard error.</summary>
        object Row(string name, GroupData group, bool unit)
        {
            return new
            {
                Group = name, Mean = group.Group_Mean, StandardDeviation = group.Group_StandardDeviation, PointEstimate = unit ? group.Group_PointEstimate : group.Group_TEMEST,
                StandardError = unit ? group.Group_StandardError : Report.SecondaryUnitsInUniverse * group.Group_StandardError,
                Lower80 = group.EightyPercent_Confidence.LowerLimit, Upper80 = group.EightyPercent_Confidence.UpperLimit,
                Lower90 = group.NinetyPercent_Confidence.LowerLimit, Upper90 = group.NinetyPercent_Confidence.UpperLimit,
                Lower95 = group.NinetyFivePercent_Confidence.LowerLimit, Upper95 = group.NinetyFivePercent_Confidence.UpperLimit,
            };
        }
    }
}
