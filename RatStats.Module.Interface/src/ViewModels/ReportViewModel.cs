using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;

namespace RatStats.Module.Interface.ViewModels
{
    /// <summary>
    /// What the newer report screens share: Home, Back to the input screen, and View Text, which
    /// opens the text report where it was written.
    /// </summary>
    public abstract class ReportViewModel : BindableBase, INavigationAware
    {
        protected readonly IRegionManager MyRegionManager;
        readonly string InputViewName;
        readonly string ReportViewName;

        protected ReportViewModel(IRegionManager regionManager, string inputViewName, string reportViewName)
        {
            MyRegionManager = regionManager;
            InputViewName = inputViewName;
            ReportViewName = reportViewName;
            GoHomeCommand = new DelegateCommand<object>(arg => MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView"));
            GoBackCommand = new DelegateCommand<object>(OnGoBackCommand);
            ViewTextCommand = new DelegateCommand<object>(arg => Open(TextFileOutputPath));
        }

        public ICommand GoHomeCommand { get; private set; }
        public ICommand GoBackCommand { get; private set; }
        public ICommand ViewTextCommand { get; private set; }

        void OnGoBackCommand(object arg)
        {
            // SourceViewName tells the input screen to keep its fields.
            NavigationParameters nps = new NavigationParameters();
            nps.Add("SourceViewName", ReportViewName);
            MyRegionManager.RequestNavigate("PrimaryPageRegion", InputViewName + nps);
        }

        /// <summary>Opens a written output with the program its file type is associated with; nothing when it is missing.</summary>
        protected static void Open(string path)
        {
            if (File.Exists(path))
            {
                Process.Start(path);
            }
        }

        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public abstract void OnNavigatedTo(NavigationContext navigationContext);

        bool _TextFileOutput;
        public bool TextFileOutput { get { return _TextFileOutput; } set { SetProperty(ref _TextFileOutput, value); } }

        string _TextFileOutputPath;
        public string TextFileOutputPath { get { return _TextFileOutputPath; } set { SetProperty(ref _TextFileOutputPath, value); } }
    }
}
