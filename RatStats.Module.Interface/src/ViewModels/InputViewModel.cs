using System.Collections.Generic;
using System.Linq;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;

namespace RatStats.Module.Interface.ViewModels
{
    /// <summary>
    /// What the newer input screens share: coming back from their report keeps the fields and any
    /// other arrival clears them, Home, the text report's choice and path, the errors of the last
    /// check, and opening the report screen.
    /// </summary>
    public abstract class InputViewModel : BindableBase, INavigationAware
    {
        protected readonly IRegionManager MyRegionManager;
        private readonly string ReportViewName;
        protected List<ReadyToProceedError> _Errors = new List<ReadyToProceedError>();

        protected InputViewModel(IRegionManager regionManager, string reportViewName)
        {
            MyRegionManager = regionManager;
            ReportViewName = reportViewName;
        }

        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (navigationContext.Parameters == null || navigationContext.Parameters["SourceViewName"] == null
                || navigationContext.Parameters["SourceViewName"].ToString() != ReportViewName)
            {
                ResetFields();
            }
        }

        public abstract void ResetFields();

        public void GoHome()
        {
            ResetFields();
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }

        /// <summary>Opens the report screen on the job's report data.</summary>
        protected void ShowReport(object reportData)
        {
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("ReportData", reportData);
            MyRegionManager.RequestNavigate("PrimaryPageRegion", ReportViewName, parameters);
        }

        bool _TextFileOutput;
        public bool TextFileOutput { get { return _TextFileOutput; } set { SetProperty(ref _TextFileOutput, value); } }

        string _TextFileOutputPath = "";
        public string TextFileOutputPath { get { return _TextFileOutputPath; } set { SetProperty(ref _TextFileOutputPath, value); } }

        public List<ReadyToProceedError> Errors { get { return _Errors; } set { SetProperty(ref _Errors, value); } }

        /// <summary>Entries with an empty text only outline a second control, so they are not listed.</summary>
        public List<ReadyToProceedError> ErrorsWithText
        {
            get { return _Errors.Where(e => e.ErrorContent.Length > 0).ToList(); }
        }

        protected void ClearErrors()
        {
            Errors = new List<ReadyToProceedError>();
            OnPropertyChanged("ErrorsWithText");
        }

        /// <summary>Shows the errors just found in _Errors; true when there are none.</summary>
        protected bool ShowErrors()
        {
            OnPropertyChanged("Errors");
            OnPropertyChanged("ErrorsWithText");
            return _Errors.Count == 0;
        }
    }
}
