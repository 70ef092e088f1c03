/*
 * Runs a stratified variable appraisal on top of the unrestricted screen's data-file reading and
 * checks, adding a required strata file of universe and sample sizes. Process splits the data
 * file's items among the strata in file order and passes the item lists, IDs and universe sizes to
 * StratifiedVariableAppraisal.Calculate. It then writes the text report if asked and sends the
 * result as ReportData to the stratified report. Back from that report keeps the fields, because
 * the inherited OnNavigatedTo compares against the overridden ReportViewName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.Reports.VariableAppraisals;
using RatStats.Module.Infastructure.VariableAppraisal.TwoStageUnrestrictedSupport;

namespace RatStats.Module.Interface.ViewModels.VariableAppraisals
{
    /// <summary>
    /// Stratified variable appraisal: the unrestricted screen's data file, and a strata file of
    /// universe and sample sizes per stratum (read as the two-stage screen reads its frame file);
    /// each stratum takes the next sample-size items of the data file, in order.
    /// </summary>
    public class StratifiedViewModel : UnrestrictedViewModel
    {
        public StratifiedViewModel(IRegionManager regionManager) : base(regionManager)
        {
        }

        /// <summary>
        /// Process navigates to this view, and the inherited OnNavigatedTo keeps the fields only
        /// when arriving from it.
        /// </summary>
        protected override string ReportViewName
        {
            get { return "VariableAppraisals.StratifiedReportView"; }
        }

        /// <summary>
        /// This replaces the base checks, so no universe size is asked for; universe sizes come
        /// from the strata file.
        /// </summary>
        protected override void AddChecks(List<ReadyToProceedError> errors)
        {
            AddDataFileChecks(errors);
            if (UniverseFileInputPath.Length == 0 || UniverseFileSelectedFileType == SupportedFileType.NoneSelected)
            {
                errors.Add(new ReadyToProceedError("UniverseFileInputPathTextBox", "You must select a strata file"));
            }
        }

        /// <summary>Computes the strata and the overall figures, writes the text report when asked and shows the report.</summary>
        public new void Process()
        {
            List<double[]> items = ReadItems();
            // Any file type other than Excel goes to the text reader.
            UniverseData strata = UniverseFileSelectedFileType == SupportedFileType.Excel ? ProcessUniverseExcelFile() : ProcessUniverseTextFile();
            // GetRange below throws if a stratum runs past the end, so the total is checked first.
            // Fewer items than the data file holds is allowed: sample sizes 10 and 15 against 30
            // items use items 0 to 24 and ignore the last five.
            if (strata.DataRows.Sum(s => s.SampleSize) > items.Count)
            {
                throw new Exception("The strata file's sample sizes add up to more than the data file's items.");
            }
            var appraisal = new StratifiedVariableAppraisal
            {
                AuditReviewName = AuditReviewTitle,
                DataFileInputFileName = DataFileInputPath,
                SelectedDataFileFormat = SelectedDataFileFormatType,
                TwoSidedConfidenceLevelPercent = TwoSidedConfidenceLevelPercent,
                LogTime = DateTime.Now,
                TextFileOutput = TextFileOutput,
                TextFileOutputPath = TextFileOutput ? TextFileOutputPath : ""
            };
            // next is the running offset into items; each stratum takes the following SampleSize
            // items and moves it on.
            int next = 0;
            var itemsByStratum = new List<IList<double[]>>();
            foreach (UniverseDataRow stratum in strata.DataRows)
            {
                itemsByStratum.Add(items.GetRange(next, stratum.SampleSize));
                next += stratum.SampleSize;
            }
            // The IDs are 1-based positions in the strata file (first row "1"), not values read
            // from it. The three lists line up by index.
            appraisal.Calculate(strata.DataRows.Select((s, h) => (h + 1).ToString()).ToList(), strata.DataRows.Select(s => (long)s.UniverseSize).ToList(), itemsByStratum);

            if (appraisal.TextFileOutput)
            {
                // The file is written before navigating, so a write failure throws out of Process
                // and ViewSupport shows its message instead of the report.
                File.WriteAllText(appraisal.TextFileOutputPath, new Stratified_TXT(appraisal).TransformText());
            }
            var parameters = new NavigationParameters();
            parameters.Add("ReportData", appraisal);
            RegionManager.RequestNavigate("PrimaryPageRegion", ReportViewName, parameters);
        }
    }
}
