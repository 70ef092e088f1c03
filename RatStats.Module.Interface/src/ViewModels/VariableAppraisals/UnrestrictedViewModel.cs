/*
 * Drives the unrestricted variable appraisal input screen, reusing the two-stage screen's file
 * fields and readers. ReadyToProceed collects errors through the overridable AddChecks and
 * publishes them for the view to outline. Process then reads the data file's items, computes the
 * examined, audited and difference groups, writes the text report if asked and navigates to
 * ReportViewName. The stratified screen reuses AddDataFileChecks, ReadItems, RegionManager and the
 * confidence level, and overrides AddChecks and ReportViewName.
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
    /// Unrestricted variable appraisal: one sample from a universe of known size, its data file
    /// read as the two-stage screen reads its own (the same formats, columns or cells, sheet),
    /// and for each group the statistics, t limits and an empirical-likelihood interval at the
    /// chosen two-sided level.
    /// </summary>
    public class UnrestrictedViewModel : TwoStageUnrestrictedViewModel
    {
        /// <summary>
        /// This is kept for Process, and for subclasses that navigate to their own report.
        /// </summary>
        protected readonly IRegionManager RegionManager;

        public UnrestrictedViewModel(IRegionManager regionManager) : base(regionManager)
        {
            RegionManager = regionManager;
        }

        /// <summary>The report this screen's Back comes from; arriving from it keeps the fields.</summary>
        protected virtual string ReportViewName
        {
            get { return "VariableAppraisals.UnrestrictedReportView"; }
        }

        /// <summary>
        /// Fields reset on every arrival except a return from the report named by ReportViewName,
        /// so Back from the report keeps the entries. An arrival without parameters also resets.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (navigationContext.Parameters == null || navigationContext.Parameters["SourceViewName"] == null
                || navigationContext.Parameters["SourceViewName"].ToString() != ReportViewName)
            {
                ResetFields();
                UniverseSize = 0;
                // This repeats the field's initial value, so a reset restores the default level.
                TwoSidedConfidenceLevelPercent = 90;
            }
        }

        long _UniverseSize;
        public long UniverseSize { get { return _UniverseSize; } set { SetProperty(ref _UniverseSize, value); } }

        decimal _TwoSidedConfidenceLevelPercent = 90;
        public decimal TwoSidedConfidenceLevelPercent { get { return _TwoSidedConfidenceLevelPercent; } set { SetProperty(ref _TwoSidedConfidenceLevelPercent, value); } }

        /// <summary>The universe size and the data file's checks.</summary>
        public new bool ReadyToProceed()
        {
            var errors = new List<ReadyToProceedError>();
            // AddChecks is virtual, so a subclass's checks run here in place of these.
            AddChecks(errors);
            Errors = errors;
            // Raised by name so bindings on ErrorsWithText refresh after Errors is replaced.
            OnPropertyChanged("ErrorsWithText");
            // Returns true only when no check added an error; ViewSupport then runs Process.
            return errors.Count == 0;
        }

        protected virtual void AddChecks(List<ReadyToProceedError> errors)
        {
            // Zero or a negative value is rejected here. Whether the universe is larger than the
            // sample is checked only in Process, once the file is read.
            if (UniverseSize <= 0)
            {
                errors.Add(new ReadyToProceedError("UniverseSizeTextBox", "The universe size must be greater than zero"));
            }
            AddDataFileChecks(errors);
        }

        protected void AddDataFileChecks(List<ReadyToProceedError> errors)
        {
            if (SelectedDataFileFormatType == DataFileFormatType.NoneSelected)
            {
                errors.Add(new ReadyToProceedError("DataFileFormatBorder", "You must select a data file format"));
            }
            if (DataFileInputPath.Length == 0 || DataFileSelectedFileType == SupportedFileType.NoneSelected)
            {
                errors.Add(new ReadyToProceedError("DataFileInputPathTextBox", "You must select a data file"));
            }
            // The negated range makes both ends fail: 0 and 100 are rejected, 99.5 passes.
            if (!(TwoSidedConfidenceLevelPercent > 0 && TwoSidedConfidenceLevelPercent < 100))
            {
                errors.Add(new ReadyToProceedError("ConfidenceLevelTextBox", "The confidence level must be greater than 0 and less than 100 percent"));
            }
        }

        /// <summary>The data file's items, each as {examined, audited, difference}.</summary>
        protected List<double[]> ReadItems()
        {
            // Any file type other than Excel goes to the text reader.
            SampleData data = DataFileSelectedFileType == SupportedFileType.Excel ? ProcessDataExcelFile() : ProcessDataTextFile();
            // Each row becomes a three-element array in the fixed order examined, audited,
            // difference. Process and the stratified screen index it as 0, 1 and 2.
            return data.DataRows.Select(r => new[] { r.ExaminedValue, r.AuditedValue, r.DifferenceValue }).ToList();
        }

        /// <summary>Computes the appraisal, writes the text report when asked and shows the report.</summary>
        public new void Process()
        {
            List<double[]> items = ReadItems();
            // An equal count passes: 500 items with universe 500 is accepted, 501 throws, and
            // ViewSupport shows the message.
            if (items.Count > UniverseSize)
            {
                throw new Exception("The data file holds more items than the universe.");
            }
            // Only the MyReportData of the new appraisal object is filled and passed on.
            var RD = new UnrestrictedVariableAppraisal().MyReportData;
            RD.AuditTitle = AuditReviewTitle;
            RD.DataFileInputPath = DataFileInputPath;
            RD.UniverseSize = UniverseSize;
            RD.SampleSize = items.Count;
            RD.TwoSidedConfidenceLevelPercent = TwoSidedConfidenceLevelPercent;
            RD.SelectedDataFileFormatType = SelectedDataFileFormatType;
            RD.LogTime = DateTime.Now;
            // All three groups are computed whatever the format, each with the same universe size
            // and level; the report then hides groups the format does not hold.
            RD.ExaminedGroup = VariableAppraisalDataSet.CalculateGroup(items.Select(i => i[0]).ToList(), UniverseSize, TwoSidedConfidenceLevelPercent);
            RD.AuditedGroup = VariableAppraisalDataSet.CalculateGroup(items.Select(i => i[1]).ToList(), UniverseSize, TwoSidedConfidenceLevelPercent);
            RD.DifferenceGroup = VariableAppraisalDataSet.CalculateGroup(items.Select(i => i[2]).ToList(), UniverseSize, TwoSidedConfidenceLevelPercent);
            RD.TextFileOutput = TextFileOutput;
            // The path is blanked when output is off, so a stale path from the field is not
            // carried into the report data.
            RD.TextFileOutputPath = TextFileOutput ? TextFileOutputPath : "";
            if (RD.TextFileOutput)
            {
                // The file is written before navigating, so a write failure stops Process and the
                // report is not shown.
                File.WriteAllText(RD.TextFileOutputPath, new Unrestricted_TXT(RD).TransformText());
            }
            var parameters = new NavigationParameters();
            parameters.Add("ReportData", RD);
            // The report view model reads the "ReportData" key, so the two names must match.
            RegionManager.RequestNavigate("PrimaryPageRegion", ReportViewName, parameters);
        }
    }
}
