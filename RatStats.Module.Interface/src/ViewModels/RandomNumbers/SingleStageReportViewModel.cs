/*
 * Shows a finished single-stage run. The picks and the spares in the report data each become a
 * one-column VALUE table, and both go to the shared report display together with the run's details
 * and output paths.
 */
using Prism.Regions;
using RatStats.Module.Infastructure.Reports.RandomNumber;
using static RatStats.Module.Infastructure.RandomSample;

namespace RatStats.Module.Interface.ViewModels.RandomNumbers
{
    /// <summary>The report of a single-stage run, from the ReportData navigation parameter.</summary>
    public class SingleStageReportViewModel : RandomNumberReportViewModel
    {
        /// <summary>
        /// Back returns to the single-stage input screen. That screen keeps its fields because this
        /// screen's name arrives there as SourceViewName.
        /// </summary>
        public SingleStageReportViewModel(IRegionManager regionManager)
            : base(regionManager, "RandomNumbers.SingleStageView", "RandomNumbers.SingleStageReportView")
        {
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Without ReportData, nothing on the screen changes.
            if (navigationContext.Parameters != null && navigationContext.Parameters["ReportData"] != null)
            {
                SingleStageReportData RD = (SingleStageReportData)navigationContext.Parameters["ReportData"];
                Show(RD.AuditTitle, RD.SeedNumber, RD.FrameSize, RD.Total, RD.LogTime,
                    RandomNumberTables.Table(new[] { "VALUE" }, SingleStage_TXT.Rows(RD.Numbers)),
                    RandomNumberTables.Table(new[] { "VALUE" }, SingleStage_TXT.Rows(RD.Spares)),
                    RD.TextFileOutput, RD.TextFileOutputPath, RD.CSVFileOutput, RD.CSVFileOutputPath, RD.ExcelFileOutput, RD.ExcelFileOutputPath);
            }
        }
    }
}
