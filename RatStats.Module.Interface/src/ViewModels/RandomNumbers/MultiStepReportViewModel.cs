/*
 * Shows a finished multi-step run. The report data passed in navigation is turned into a picks
 * table and a spares table with the same headings, and both go to the shared report display
 * together with the run's details and output paths.
 */
using Prism.Regions;
using RatStats.Module.Infastructure.Reports.RandomNumber;
using static RatStats.Module.Infastructure.MultiStepRandomSample;

namespace RatStats.Module.Interface.ViewModels.RandomNumbers
{
    /// <summary>The report of a multi-step run, from the ReportData navigation parameter.</summary>
    public class MultiStepReportViewModel : RandomNumberReportViewModel
    {
        public MultiStepReportViewModel(IRegionManager regionManager)
            : base(regionManager, "RandomNumbers.MultiStepView", "RandomNumbers.MultiStepReportView")
        {
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Without ReportData, the screen keeps what it last showed.
            if (navigationContext.Parameters != null && navigationContext.Parameters["ReportData"] != null)
            {
                ReportData RD = (ReportData)navigationContext.Parameters["ReportData"];
                // Passing false builds the picks table and passing true builds the spares table,
                // matching their places in Show's arguments.
                Show(RD.AuditTitle, RD.SeedNumber, RD.FrameSize, RD.Total, RD.LogTime,
                    RandomNumberTables.Table(MultiStep_TXT.Headings(RD), MultiStep_TXT.Sets(RD, false)),
                    RandomNumberTables.Table(MultiStep_TXT.Headings(RD), MultiStep_TXT.Sets(RD, true)),
                    RD.TextFileOutput, RD.TextFileOutputPath, RD.CSVFileOutput, RD.CSVFileOutputPath, RD.ExcelFileOutput, RD.ExcelFileOutputPath);
            }
        }
    }
}
