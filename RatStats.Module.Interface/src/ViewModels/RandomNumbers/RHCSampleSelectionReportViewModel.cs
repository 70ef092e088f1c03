/*
 * A view model that shows a report of previously computed results. When navigated to with a
 * "ReportData" parameter, it copies that object's group list, unit counts, seeds, input path,
 * output flags and paths, and log timestamp into bindable properties. Its commands navigate to the
 * home view, navigate back to the selection view, or open one of the output files. The open
 * commands use the paths set in OnNavigatedTo; until then the paths are empty, File.Exists returns
 * false, and the commands do nothing.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure.Enums;
using System.Collections.Generic;

namespace RatStats.Module.Interface.ViewModels.RandomNumbers
{
    using RatStats.Module.Infastructure;
    using static RatStats.Module.Infastructure.RHCSampleSelection;
    using System.Diagnostics;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Windows;
    using System.Windows.Input;

    public class RHCSampleSelectionReportViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Prism region manager that the home and back commands use to swap the view shown in
        /// "PrimaryPageRegion".
        /// </summary>
        readonly IRegionManager MyRegionManager;

        public RHCSampleSelectionReportViewModel(IRegionManager regionManager)
        {
            this.MyRegionManager = regionManager;

            // Each command ignores its object argument; the handlers read only this instance's
            // state.
            GoHomeCommand = new DelegateCommand<object>(OnGoHomeCommand);
            GoBackCommand = new DelegateCommand<object>(OnGoBackCommand);
            ViewCompleteTextCommand = new DelegateCommand<object>(OnViewCompleteTextCommand);
            ViewSummaryTextCommand = new DelegateCommand<object>(OnViewSummaryTextCommand);
            ViewSummaryExcelCommand = new DelegateCommand<object>(OnViewSummaryExcelCommand);
        }

        public ICommand GoHomeCommand { get; private set; }
        void OnGoHomeCommand(object arg)
        {
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }

        public ICommand GoBackCommand { get; private set; }
        void OnGoBackCommand(object arg)
        {
            NavigationParameters nps = new NavigationParameters();
            // The back navigation carries this view's name under the key "SourceViewName".
            nps.Add("SourceViewName", "RandomNumbers.RHCSampleSelectionReportView");

            // The parameters are interpolated into the navigation target, so their query-string
            // text is appended to the view name, which gives a URI like
            // "RandomNumbers.RHCSampleSelectionView?SourceViewName=RandomNumbers.RHCSampleSelectionReportView".
            MyRegionManager.RequestNavigate("PrimaryPageRegion", $"RandomNumbers.RHCSampleSelectionView{nps}");
        }

        public ICommand ViewCompleteTextCommand { get; private set; }
        void OnViewCompleteTextCommand(object arg)
        {
            // A missing file, or an empty path before any report data has arrived, makes this
            // command a silent no-op rather than an error.
            if (File.Exists(this.CompleteTextFileOutputPath))
            {
                // The path itself goes to Process.Start, so the system decides which program opens
                // the file.
                System.Diagnostics.Process.Start(this.CompleteTextFileOutputPath);
            }
        }

        public ICommand ViewSummaryTextCommand { get; private set; }
        void OnViewSummaryTextCommand(object arg)
        {
            // Same existence guard as the complete-text command, applied to the summary text path.
            if (File.Exists(this.SummaryTextFileOutputPath))
            {
                System.Diagnostics.Process.Start(this.SummaryTextFileOutputPath);
            }
        }

        public ICommand ViewSummaryExcelCommand { get; private set; }
        void OnViewSummaryExcelCommand(object arg)
        {
            if (File.Exists(this.SummaryExcelFileOutputPath))
            {
                ProcessStartInfo start = new ProcessStartInfo();
                // The path is wrapped in quotes so a path containing spaces reaches Excel as one
                // argument; Excel's /r switch opens the workbook read-only.
                start.Arguments = $"/r \"{this.SummaryExcelFileOutputPath}\"";
                // Excel is started by executable name, so the system must be able to resolve
                // "EXCEL.EXE" for this to work.
                start.FileName = "EXCEL.EXE";
                System.Diagnostics.Process.Start(start);
            }
        }

        /// <summary>
        /// Holds the most recent report data; each navigation that supplies a "ReportData"
        /// parameter replaces it.
        /// </summary>
        ReportData RD = new ReportData();
        

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation to the view, so
        /// OnNavigatedTo refreshes the existing bindings.
        /// </summary>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Without a "ReportData" parameter, every property keeps its earlier value, or its
            // default on the first visit.
            if ((navigationContext.Parameters != null) && (navigationContext.Parameters["ReportData"] != null))
            {
                this.RD =  (ReportData)navigationContext.Parameters["ReportData"];

               // Copying into a new list gives the binding its own list instance, and the new
               // reference makes SetProperty raise a change notification.
               this.ReportGroupData = new List<ReportGroup>(this.RD.SelectedPrimaryUnitsByGroup);

                this.PrimaryUnitsInPopulation = (this.RD.PrimaryUnitsInPopulation == null ? null : RD.PrimaryUnitsInPopulation);
                this.NumberOfUnits = this.RD.NumberOfUnits;
                this.SampleUnitType = this.RD.SampleUnitType;
                this.SeedNumberOne = this.RD.FirstSeed;
                this.SeedNumberTwo = this.RD.SecondSeed;
                this.DataFileInputPath = this.RD.DataFileInputPath;

                this.CompleteTextFileOutput = this.RD.CompleteOutputTextFileOutput;
                this.CompleteTextFileOutputPath = this.RD.CompleteOutputTextFileOutputPath;

                this.SummaryTextFileOutput = this.RD.SummaryOutputTextFileOutput;
                this.SummaryTextFileOutputPath = this.RD.SummaryOutputTextFileOutputPath;

                this.SummaryExcelFileOutput = this.RD.SummaryExcelFileOutput;
                this.SummaryExcelFileOutputPath = this.RD.SummaryExcelFileOutputPath;

                // Both labels come from the same LogTime value and are formatted with the current
                // culture's short date and short time patterns.
                this.LogDate = "Date: " + this.RD.LogTime.ToShortDateString();
                this.LogTime = "Time: " + this.RD.LogTime.ToShortTimeString();
            }
        }

        /// <summary>
        /// Group rows bound by the view; SetProperty raises PropertyChanged only when the assigned
        /// value differs from the stored one.
        /// </summary>
        List<ReportGroup> _ReportGroupData = new List<ReportGroup>();
        public List<ReportGroup> ReportGroupData
        {
            get { return _ReportGroupData; }
            set
            {
                SetProperty(ref _ReportGroupData, value);
            }
        }

        string _LogDate = "";
        public string LogDate
        {
            get { return _LogDate; }
            set { SetProperty(ref _LogDate, value); }
        }

        string _LogTime = "";
        public string LogTime
        {
            get { return _LogTime; }
            set { SetProperty(ref _LogTime, value); }
        }

        /// <summary>
        /// Nullable, so the report can show no value when the data did not include one.
        /// </summary>
        double? _PrimaryUnitsInPopulation;
        public double? PrimaryUnitsInPopulation
        {
            get { return _PrimaryUnitsInPopulation; }
            set
            {
                SetProperty(ref _PrimaryUnitsInPopulation, value);
            }
        }

        int? _NumberOfUnits;
        public int? NumberOfUnits
        {
            get { return _NumberOfUnits; }
            set
            {
                SetProperty(ref _NumberOfUnits, value);
            }
        }

        RHCSampleUnitType _SampleUnitType;
        public RHCSampleUnitType SampleUnitType
        {
            get { return _SampleUnitType; }
            set { SetProperty(ref _SampleUnitType, value); }
        }

        double? _SeedNumberOne;
        public double? SeedNumberOne
        {
            get { return _SeedNumberOne; }
            set
            {
                SetProperty(ref _SeedNumberOne, value);
            }
        }

        double? _SeedNumberTwo;
        public double? SeedNumberTwo
        {
            get { return _SeedNumberTwo; }
            set
            {
                SetProperty(ref _SeedNumberTwo, value);
            }
        }

        string _DataFileInputPath = "";
        public string DataFileInputPath
        {
            get { return _DataFileInputPath; }
            set { SetProperty(ref _DataFileInputPath, value); }
        }

        /// <summary>
        /// This flag and the others like it mirror the report data's output flags, while the open
        /// commands check only whether a file exists at the matching path.
        /// </summary>
        bool _CompleteTextFileOutput = false;
        public bool CompleteTextFileOutput
        {
            get { return _CompleteTextFileOutput; }
            set { SetProperty(ref _CompleteTextFileOutput, value); }
        }

        string _CompleteTextFileOutputPath = "";
        public string CompleteTextFileOutputPath
        {
            get { return _CompleteTextFileOutputPath; }
            set { SetProperty(ref _CompleteTextFileOutputPath, value); }
        }

        bool _SummaryTextFileOutput = false;
        public bool SummaryTextFileOutput
        {
            get { return _SummaryTextFileOutput; }
            set { SetProperty(ref _SummaryTextFileOutput, value); }
        }

        string _SummaryTextFileOutputPath = "";
        public string SummaryTextFileOutputPath
        {
            get { return _SummaryTextFileOutputPath; }
            set { SetProperty(ref _SummaryTextFileOutputPath, value); }
        }

        bool _SummaryExcelFileOutput = false;
        public bool SummaryExcelFileOutput
        {
            get { return _SummaryExcelFileOutput; }
            set { SetProperty(ref _SummaryExcelFileOutput, value); }
        }

        string _SummaryExcelFileOutputPath = "";
        public string SummaryExcelFileOutputPath
        {
            get { return _SummaryExcelFileOutputPath; }
            set { SetProperty(ref _SummaryExcelFileOutputPath, value); }
        }

    }
}
