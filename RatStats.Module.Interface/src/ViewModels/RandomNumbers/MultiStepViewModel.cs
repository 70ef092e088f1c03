/*
 * Collects the settings for a multi-step random number draw, checks them, draws unique tuples of
 * two, three or four whole numbers (each member from its own inclusive range) and writes the
 * results to text, CSV and Excel files before opening a report view. The bound properties hold the
 * form state, and the output check boxes open a save dialog when switched on, so a checked box
 * always carries a chosen path. CalculateSeeds reads those properties and turns the user's seed or
 * the clock into three generator seeds. It calls the Calculate*Sets method that matches the chosen
 * set count, splits the draws into sequential numbers and spares inside a ReportData, and passes
 * that object to the file writers and then to navigation. CalculateSeeds relies on ReadyToProceed
 * having passed first: a present seed when one is required, and a frame large enough for the
 * request. Navigating back from the report view keeps the form as it was, while any other arrival
 * resets it.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using static RatStats.Module.Infastructure.MultiStepRandomSample;
using static RatStats.Module.Infastructure.RandomSample;
using RatStats.Module.Infastructure.Reports.RandomNumber;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Controls;

namespace RatStats.Module.Interface.ViewModels.RandomNumbers
{
    /// <summary>
    /// View model for the multi-step random number page; Prism calls the INavigationAware members
    /// on it, and it raises change notifications through BindableBase.SetProperty and
    /// OnPropertyChanged.
    /// </summary>
    public class MultiStepViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Region manager supplied by the constructor; it is used to go to the home page and to the
        /// report view, always in the "PrimaryPageRegion" region.
        /// </summary>
        IRegionManager MyRegionManager;

        public MultiStepViewModel(IRegionManager regionManager)
        {
            MyRegionManager = regionManager;
        }
        #region Navigation
        /// <summary>
        /// Returning true makes Prism reuse this existing instance whenever its view is navigated
        /// to, which is why the form values can survive a trip to the report view and back.
        /// </summary>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Nothing is cleared on leaving, so the entered values stay in this instance until
        /// OnNavigatedTo or GoHome decides to reset them.
        /// </summary>
        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Decides whether the form keeps its values: a return from the multi-step report view
        /// keeps them, and every other arrival, including one with no parameters, starts from a
        /// blank form.
        /// </summary>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The null checks come first so that a navigation with no parameters, or without a
            // SourceViewName entry, falls through to the reset instead of throwing.
            if (navigationContext.Parameters != null && navigationContext.Parameters["SourceViewName"] != null && navigationContext.Parameters["SourceViewName"].ToString() == "RandomNumbers.MultiStepReportView")
            {
                return;
            }
            else
            {
                // Any source other than the report view gets a fresh form.
                ResetFields();
            }
        }
        /// <summary>
        /// Puts every input back to its starting value and clears the output choices and the
        /// validation markers; it is called on arrival from other views and before going home.
        /// </summary>
        public void ResetFields()
        {
            // NoSelect forces the user to pick Yes or No again, and the setter also raises
            // UserProvidedSeedEnabled so the seed box goes back to disabled.
            SelectedSeedGenerationType = SeedGenerationType.NoSelect;
            SelectedMultiStepType = MultiStepRandomNumberType.TwoSet;
            UserProvidedSeed = null;
            AuditReviewTitle = "";
            SequentialNumberCount = 0;
            SparesNumberCount = 0;
            FirstSetSamplingFrameLow = 0.0;
            FirstSetSamplingFrameHigh = 0.0;
            SecondSetSamplingFrameLow = 0.0;
            SecondSetSamplingFrameHigh = 0.0;
            ThirdSetSamplingFrameLow = 0.0;
            ThirdSetSamplingFrameHigh = 0.0;
            FourthSetSamplingFrameLow = 0.0;
            FourthSetSamplingFrameHigh = 0.0;
            // The output setters act on the current value rather than on the assigned one, so
            // setting an unchecked box to false would open a save dialog; the guard only clears
            // boxes that are checked, and their setters then empty the paths.
            if (TextFileOutput)
                TextFileOutput = false;
            if (CSVFileOutput)
                CSVFileOutput = false;
            if (ExcelFileOutput)
                ExcelFileOutput = false;
            // Assigning through the Errors property raises its change notification; ErrorsWithText
            // has no setter, so it is raised by hand.
            Errors = new List<ReadyToProceedError>();
            OnPropertyChanged("ErrorsWithText");
        }
        /// <summary>
        /// Clears the form first, so the next visit from home starts blank even though this
        /// instance is reused.
        /// </summary>
        public void GoHome()
        {
            ResetFields();
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }
        #endregion
        #region Fields

        private SeedGenerationType _SelectedSeedGenerationType;

        /// <summary>
        /// Seed mode drives whether the seed box is editable; choosing NoSeed also discards any
        /// seed already typed, so a stale value cannot later trip the size check in ReadyToProceed.
        /// </summary>
        public SeedGenerationType SelectedSeedGenerationType
        {
            get { return _SelectedSeedGenerationType; }
            set 
            { 
                SetProperty(ref _SelectedSeedGenerationType, value); 
                if(_SelectedSeedGenerationType == SeedGenerationType.NoSeed)
                {
                    UserProvidedSeed = null;
                }
                // UserProvidedSeedEnabled is computed from this property, so the view only
                // re-reads it when told here.
                OnPropertyChanged("UserProvidedSeedEnabled");
            }
        }

        /// <summary>
        /// True only in Seed mode; NoSelect and NoSeed both leave the seed box disabled.
        /// </summary>
        public bool UserProvidedSeedEnabled
        {
            get {
                if (SelectedSeedGenerationType == SeedGenerationType.Seed)
                {
                    return true;
                }
                return false; }
        }

        /// <summary>
        /// Nullable so that an empty box can be told apart from a seed of zero; ReadyToProceed
        /// rejects null only when Seed mode is chosen.
        /// </summary>
        private double? _UserProvidedSeed;

        public double? UserProvidedSeed
        {
            get { return _UserProvidedSeed; }
            set { SetProperty(ref _UserProvidedSeed, value); }
        }

        private string _AuditReviewTitle = "";

        public string AuditReviewTitle
        {
            get { return _AuditReviewTitle; }
            set { SetProperty(ref _AuditReviewTitle, value); }
        }
        /// <summary>
        /// The number of sequential random numbers to be returned.
        /// </summary>
        private int _SequentialNumberCount;
        /// <summary>
        /// ReadyToProceed requires this to be 0 or more and, together with SparesNumberCount,
        /// between 1 and 10,000. CalculateSeeds takes this many of the first draws as the
        /// sequential set.
        /// </summary>
        public int SequentialNumberCount
        {
            get { return _SequentialNumberCount; }
            set { SetProperty(ref _SequentialNumberCount, value); }
        }

        private int _SparesNumberCount;

        /// <summary>
        /// Number of extra draws after the sequential ones. They are drawn from the same sequence,
        /// so changing the sequential count changes which tuples become spares.
        /// </summary>
        public int SparesNumberCount
        {
            get { return _SparesNumberCount; }
            set { SetProperty(ref _SparesNumberCount, value); }
        }
        /// <summary>
        /// Number of distinct tuples the chosen ranges can produce: the product of each range's
        /// inclusive size (high − low + 1) over the sets in use. It is a double so large products
        /// do not overflow an int.
        /// </summary>
        private double OverallFrameSize
        {
            get
            {
                switch (_SelectedMultiStepType)
                {
                    case MultiStepRandomNumberType.TwoSet:
                        // Example: first set 1 to 10 and second set 1 to 5 give 10 × 5 = 50
                        // possible pairs, so a request of 60 numbers fails the size check in
                        // ReadyToProceed.
                        return (FirstSetSamplingFrameHigh - FirstSetSamplingFrameLow + 1) * (SecondSetSamplingFrameHigh - SecondSetSamplingFrameLow + 1);
                    case MultiStepRandomNumberType.ThreeSet:
                        return (FirstSetSamplingFrameHigh - FirstSetSamplingFrameLow + 1) * (SecondSetSamplingFrameHigh - SecondSetSamplingFrameLow + 1) * (ThirdSetSamplingFrameHigh - ThirdSetSamplingFrameLow + 1);
                    case MultiStepRandomNumberType.FourSet:
                        return (FirstSetSamplingFrameHigh - FirstSetSamplingFrameLow + 1) * (SecondSetSamplingFrameHigh - SecondSetSamplingFrameLow + 1) * (ThirdSetSamplingFrameHigh - ThirdSetSamplingFrameLow + 1) * (FourthSetSamplingFrameHigh - FourthSetSamplingFrameLow + 1);
                    default:
                        // Reached only for a type outside the three handled here; a frame of 0
                        // then fails the size check whenever any numbers are requested.
                        return 0;
                }
                
            }
        }
        /// <summary>
        /// Starts at TwoSet, matching what ResetFields sets, so the third and fourth ranges are
        /// ignored until the user picks more sets.
        /// </summary>
        private MultiStepRandomNumberType _SelectedMultiStepType = MultiStepRandomNumberType.TwoSet;

        /// <summary>
        /// Changing the set count raises no other notifications; OverallFrameSize is recomputed
        /// when it is read, and that happens during validation.
        /// </summary>
        public MultiStepRandomNumberType SelectedMultiStepType
        {
            get { return _SelectedMultiStepType; }
            set { SetProperty(ref _SelectedMultiStepType, value); }
        }

        /// <summary>
        /// Range bounds are doubles but are treated as whole numbers: both ends are inclusive, and
        /// the drawn values are cast to int after the low bound is added.
        /// </summary>
        private double _FirstSetSamplingFrameLow;

        public double FirstSetSamplingFrameLow
        {
            get { return _FirstSetSamplingFrameLow; }
            set { SetProperty(ref _FirstSetSamplingFrameLow, value); }
        }
        private double _FirstSetSamplingFrameHigh;

        public double FirstSetSamplingFrameHigh
        {
            get { return _FirstSetSamplingFrameHigh; }
            set { SetProperty(ref _FirstSetSamplingFrameHigh, value); }
        }
        private double _SecondSetSamplingFrameLow;

        public double SecondSetSamplingFrameLow
        {
            get { return _SecondSetSamplingFrameLow; }
            set { SetProperty(ref _SecondSetSamplingFrameLow, value); }
        }
        private double _SecondSetSamplingFrameHigh;

        public double SecondSetSamplingFrameHigh
        {
            get { return _SecondSetSamplingFrameHigh; }
            set { SetProperty(ref _SecondSetSamplingFrameHigh, value); }
        }
        private double _ThirdSetSamplingFrameLow;

        public double ThirdSetSamplingFrameLow
        {
            get { return _ThirdSetSamplingFrameLow; }
            set { SetProperty(ref _ThirdSetSamplingFrameLow, value); }
        }
        private double _ThirdSetSamplingFrameHigh;

        public double ThirdSetSamplingFrameHigh
        {
            get { return _ThirdSetSamplingFrameHigh; }
            set { SetProperty(ref _ThirdSetSamplingFrameHigh, value); }
        }
        private double _FourthSetSamplingFrameLow;

        public double FourthSetSamplingFrameLow
        {
            get { return _FourthSetSamplingFrameLow; }
            set { SetProperty(ref _FourthSetSamplingFrameLow, value); }
        }
        private double _FourthSetSamplingFrameHigh;

        public double FourthSetSamplingFrameHigh
        {
            get { return _FourthSetSamplingFrameHigh; }
            set { SetProperty(ref _FourthSetSamplingFrameHigh, value); }
        }
        #region Validation
        /// <summary>
        /// Validation results for the view. ReadyToProceed replaces this field directly and raises
        /// the notifications itself once every check has run.
        /// </summary>
        private List<ReadyToProceedError> _Errors = new List<ReadyToProceedError>();
        /// <summary>
        /// A list of ReadyToProceedErrors to be applied to controls in the view when the view is ready to proceed
        /// </summary>
        public List<ReadyToProceedError> Errors
        {
            get => _Errors;
            set => SetProperty(ref _Errors, value);
        }

        /// <summary>
        /// Only the entries that carry a message. Entries with empty text exist just to mark extra
        /// controls for the same problem, so they are left out of the displayed list.
        /// </summary>
        public List<ReadyToProceedError> ErrorsWithText
        {
            // A new filtered list is built on every read, so changes to it do not flow back into
            // Errors.
            get => _Errors.Where(e => e.ErrorContent.Length > 0).ToList();
        }
        #endregion
        #endregion
        #region File Output

        #region CSV
        /// <summary>
        /// Target of the CSV report; it is set by the save dialog when the box is checked and
        /// emptied when the box is cleared or the dialog is cancelled.
        /// </summary>
        private string _CSVFileOutputPath = "";

        public string CSVFileOutputPath
        {
            get { return _CSVFileOutputPath; }
            set { SetProperty(ref _CSVFileOutputPath, value); }
        }
        private bool _CSVFileOutput = false;

        /// <summary>
        /// Checking the box asks for a file before the flag changes, and a cancelled dialog leaves
        /// the box unchecked. Clearing the box drops the path.
        /// </summary>
        public bool CSVFileOutput
        {
            get { return _CSVFileOutput; }
            set
            {
                // Branches on the stored value, not on the incoming one, so any assignment while
                // unchecked is treated as switching on and shows the dialog.
                if (!_CSVFileOutput)
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.DefaultExt = ".csv";
                    dlg.AddExtension = true;
                    dlg.Filter = "Comma-separated values (*.csv)|*.csv";
                    // Show save file dialog box
                    bool? result = dlg.ShowDialog();

                    // Process save file dialog box results
                    if (result == true)
                    {
                        // The dialog's FileName is the full path, with .csv added when the user
                        // typed no extension.
                        CSVFileOutputPath = dlg.FileName;
                    }else
                    {
                        // Returning before SetProperty leaves the flag false, and the bound check
                        // box then reads it back as unchecked.
                        CSVFileOutputPath = "";
                        return;
                    }
                }else
                {
                    // Switching off: the path is cleared and the flag is then set to the incoming
                    // value.
                    CSVFileOutputPath = "";
                }
                // Reached only after a confirmed dialog or when switching off, so a true flag
                // never pairs with an empty path.
                SetProperty(ref _CSVFileOutput, value);
            }
        }
        #endregion
        #region Excel
        private string _ExcelFileOutputPath = "";

        public string ExcelFileOutputPath
        {
            get { return _ExcelFileOutputPath; }
            set { SetProperty(ref _ExcelFileOutputPath, value); }
        }

        private bool _ExcelFileOutput = false;

        /// <summary>
        /// Same on/off pattern as CSVFileOutput: checking opens a save dialog, cancelling keeps the
        /// box unchecked, and clearing empties the path.
        /// </summary>
        public bool ExcelFileOutput
        {
            get { return _ExcelFileOutput; }
            set
            {
                if (!_ExcelFileOutput)
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.DefaultExt = ".xlsx";
                    dlg.AddExtension = true;
                    // Two filter entries let the user pick .xlsx or .xls; ExportToExcel later
                    // picks the save format from the extension of the chosen path.
                    dlg.Filter = "Excel (.xlsx) |*.xlsx| Excel 97-2003 (.xls) |*.xls";
                    // Show save file dialog box
                    bool? result = dlg.ShowDialog();

                    // Process save file dialog box results
                    if (result == true)
                    {
                        // Kept for ExportToExcel, which reads it both through ReportData and
                        // directly when saving.
                        ExcelFileOutputPath = dlg.FileName;
                    }
                    else
                    {
                        ExcelFileOutputPath = "";
                        // Cancelled or closed dialog: the path is emptied and the flag stays
                        // false.
                        return;
                    }
                }
                else
                {
                    ExcelFileOutputPath = "";
                }
                // Only a confirmed dialog or a switch-off reaches this line.
                SetProperty(ref _ExcelFileOutput, value);
            }
        }

        #endregion
        #region Text
        private string _TextFileOutputPath = "";

        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            set { SetProperty(ref _TextFileOutputPath, value); }
        }

        private bool _TextFileOutput = false;

        /// <summary>
        /// Same on/off pattern as the CSV and Excel options, with a .txt save dialog.
        /// </summary>
        public bool TextFileOutput
        {
            get { return _TextFileOutput; }
            set
            {
                
                // Acts on the stored value, so ResetFields checks that the box is set before
                // clearing it, which avoids an unwanted dialog.
                if (!_TextFileOutput)
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.DefaultExt = ".txt";
                    dlg.AddExtension = true;
                    dlg.Filter = "Text File (*.txt)|*.txt";
                    // Show save file dialog box
                    bool? result = dlg.ShowDialog();

                    // Process save file dialog box results
                    if (result == true)
                    {
                        TextFileOutputPath = dlg.FileName;
                    }
                    else
                    {
                        TextFileOutputPath = "";
                        return;
                    }
                }
                else
                {
                    TextFileOutputPath = "";
                }
                SetProperty(ref _TextFileOutput, value);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Runs every check, rather than stopping at the first failure, so all problem controls are
        /// marked at once. It returns false when any check fails, and CalculateSeeds depends on
        /// these checks having passed.
        /// </summary>
        public bool ReadyToProceed()
        {
            // A fresh list each run drops the markers from the previous attempt; the view is only
            // told about the new list at the end of the method.
            _Errors = new List<ReadyToProceedError>();
            bool ReadyToProceed = true;
            // A seed choice is required. Both radio buttons are marked, and only the first marker
            // carries the message.
            if (SelectedSeedGenerationType == SeedGenerationType.NoSelect)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("NoSeedRadio", "You must select either Yes or No for seed selection"));
                _Errors.Add(new ReadyToProceedError("YesSeedRadio", ""));
            }else if(SelectedSeedGenerationType == SeedGenerationType.Seed)
            {
                // Seed mode with an empty box fails here. CalculateSeeds would otherwise throw
                // when it converts the null seed to a double.
                if(UserProvidedSeed == null)
                {
                    ReadyToProceed = false;
                    _Errors.Add(new ReadyToProceedError("UserSeedTextBox", "You must provide a seed number."));
                }
            }
            // A null seed compares as false here, so NoSeed mode and an empty box skip this check.
            // A seed of exactly 10^15 still passes because the test is strictly greater.
            if (UserProvidedSeed > Math.Pow(10,15)) //We can only calculate seeds less than 10^15
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("UserSeedTextBox", "Provided seed number must be less than 10^15."));
            }
            // Negative counts are rejected on their own, before the sum checks below.
            if(_SequentialNumberCount < 0)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("SequentialNumberCount", "Sequential number count cannot be less than 0."));
            }
            if(_SparesNumberCount < 0)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("SparesNumberCount", "Spare number count cannot be less than 0."));
            }
            // The total must be between 1 and 10,000. Example: 9,000 sequential and 1,500 spares
            // give 10,500, which fails and marks both count boxes.
            if(_SparesNumberCount + _SequentialNumberCount == 0)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("SparesNumberCount", "Total number of Sequential and Spare numbers must be greater than zero"));
                _Errors.Add(new ReadyToProceedError("SequentialNumberCount", ""));
            }else if(_SparesNumberCount + _SequentialNumberCount > 10000)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("SparesNumberCount", "Total number of Sequential and Spare numbers may not exceed 10,000"));
                _Errors.Add(new ReadyToProceedError("SequentialNumberCount", ""));
            }
            // The first range must lie in 0 and above, with low not above high.
            if(_FirstSetSamplingFrameHigh < 0)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("FirstSetFrameHigh", "First set high sampling frame may not be less than 0."));
            }
            if(_FirstSetSamplingFrameLow < 0)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("FirstSetFrameLow", "First set low sampling frame may not be less than 0."));
            }
            if(_FirstSetSamplingFrameHigh < _FirstSetSamplingFrameLow)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("FirstSetFrameHigh", "First set high sampling frame may not be less than the low sampling frame."));
                _Errors.Add(new ReadyToProceedError("FirstSetFrameLow", ""));
            }
            // With non-negative bounds, a zero sum means both bounds are zero, the blank form's
            // state.
            if(_FirstSetSamplingFrameHigh + _FirstSetSamplingFrameLow == 0)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("FirstSetFrameHigh", "First set high and low sampling frame numbers cannot both be zero."));
                _Errors.Add(new ReadyToProceedError("FirstSetFrameLow", ""));
            }
            // The range product must hold at least as many tuples as are requested, because the
            // draw loops reject repeated tuples and end only once enough distinct ones exist. With
            // two sets only the first two ranges' controls are marked here.
            if(OverallFrameSize < _SparesNumberCount + _SequentialNumberCount)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("FirstSetFrameHigh", "The sampling frame size is less than the requested number of random numbers and spares."));
                _Errors.Add(new ReadyToProceedError("FirstSetFrameLow", ""));
                _Errors.Add(new ReadyToProceedError("SecondSetFrameHigh", ""));
                _Errors.Add(new ReadyToProceedError("SecondSetFrameLow", ""));
            }
            // The second range gets the same rules as the first; unlike the third and fourth, it
            // is checked for every set count.
            if (_SecondSetSamplingFrameHigh < 0)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("SecondSetFrameHigh", "Second set high sampling frame may not be less than 0."));
            }
            if (_SecondSetSamplingFrameLow < 0)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("SecondSetFrameLow", "Second set low sampling frame may not be less than 0."));
            }
            if (_SecondSetSamplingFrameHigh < _SecondSetSamplingFrameLow)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("SecondSetFrameHigh", "Second set high sampling frame may not be less than the low sampling frame."));
                _Errors.Add(new ReadyToProceedError("SecondSetFrameLow", ""));
            }
            if (_SecondSetSamplingFrameHigh + _SecondSetSamplingFrameLow == 0.0)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("SecondSetFrameHigh", "Second set high and low sampling frame numbers cannot both be zero."));
                _Errors.Add(new ReadyToProceedError("SecondSetFrameLow", ""));
            }
            // Third-range rules apply only when three or four sets are drawn, so stale third-range
            // values are ignored in two-set mode.
            if(SelectedMultiStepType == MultiStepRandomNumberType.ThreeSet || SelectedMultiStepType == MultiStepRandomNumberType.FourSet)
            {
                if (_ThirdSetSamplingFrameHigh < 0)
                {
                    ReadyToProceed = false;
                    _Errors.Add(new ReadyToProceedError("ThirdSetFrameHigh", "Third set high sampling frame may not be less than 0."));
                }
                if (_ThirdSetSamplingFrameLow < 0)
                {
                    ReadyToProceed = false;
                    _Errors.Add(new ReadyToProceedError("ThirdSetFrameLow", "Third set low sampling frame may not be less than 0."));
                }
                if(_ThirdSetSamplingFrameHigh < _ThirdSetSamplingFrameLow)
                {
                    ReadyToProceed = false;
                    _Errors.Add(new ReadyToProceedError("ThirdSetFrameHigh", "Third set high sampling frame may not be less than the low sampling frame."));
                    _Errors.Add(new ReadyToProceedError("ThirdSetFrameLow", ""));
                }
                if (_ThirdSetSamplingFrameHigh + _ThirdSetSamplingFrameLow == 0.0)
                {
                    ReadyToProceed = false;
                    _Errors.Add(new ReadyToProceedError("ThirdSetFrameHigh", "Third set high and low sampling frame numbers cannot both be zero."));
                    _Errors.Add(new ReadyToProceedError("ThirdSetFrameLow", ""));
                }
                // Same size test as above, repeated so the third range's controls are also marked;
                // the message itself comes from the earlier entry.
                if (OverallFrameSize < _SparesNumberCount + _SequentialNumberCount)
                {
                    ReadyToProceed = false;
                    _Errors.Add(new ReadyToProceedError("ThirdSetFrameHigh", ""));
                    _Errors.Add(new ReadyToProceedError("ThirdSetFrameLow", ""));
                }
            }
            // Fourth-range rules apply only in four-set mode.
            if(SelectedMultiStepType == MultiStepRandomNumberType.FourSet)
            {
                if (_FourthSetSamplingFrameHigh < 0)
                {
                    ReadyToProceed = false;
                    _Errors.Add(new ReadyToProceedError("FourthSetFrameHigh", "Fourth set high sampling frame may not be less than 0."));
                }
                if (_FourthSetSamplingFrameLow < 0)
                {
                    ReadyToProceed = false;
                    _Errors.Add(new ReadyToProceedError("FourthSetFrameLow", "Fourth set low sampling frame may not be less than 0."));
                }
                if (_FourthSetSamplingFrameHigh < _FourthSetSamplingFrameLow)
                {
                    ReadyToProceed = false;
                    _Errors.Add(new ReadyToProceedError("FourthSetFrameHigh", "Fourth set high sampling frame may not be less than the low sampling frame."));
                    _Errors.Add(new ReadyToProceedError("FourthSetFrameLow", ""));
                }
                if (_FourthSetSamplingFrameHigh + _FourthSetSamplingFrameLow == 0.0)
                {
                    ReadyToProceed = false;
                    _Errors.Add(new ReadyToProceedError("FourthSetFrameHigh", "Fourth set high and low sampling frame numbers cannot both be zero."));
                    _Errors.Add(new ReadyToProceedError("FourthSetFrameLow", ""));
                }
                // Marks the fourth range's controls for the same size failure found earlier.
                if (OverallFrameSize < _SparesNumberCount + _SequentialNumberCount)
                {
                    ReadyToProceed = false;
                    _Errors.Add(new ReadyToProceedError("FourthSetFrameHigh", ""));
                    _Errors.Add(new ReadyToProceedError("FourthSetFrameLow", ""));
                }
            }
            // At least one output file is required; all three boxes are marked and only the text
            // box carries the message.
            if(TextFileOutput == false && CSVFileOutput == false && ExcelFileOutput == false)
            {
                ReadyToProceed = false;
                _Errors.Add(new ReadyToProceedError("TextOutputCheckBox", "You must select a File Output Option"));
                _Errors.Add(new ReadyToProceedError("CSVOutputCheckBox", ""));
                _Errors.Add(new ReadyToProceedError("ExcelOutputCheckBox", ""));
            }
            // Raised here because _Errors was replaced without going through the Errors setter.
            OnPropertyChanged("Errors");
            OnPropertyChanged("ErrorsWithText");
            return ReadyToProceed;
        }

        /// <summary>
        /// Draws numberofTotals distinct pairs. Each pair takes two steps of a three-part
        /// generator: the first step yields a value in the first range and the second step yields
        /// one in the second range. Seeds are doubles passed by value, so the caller's copies do
        /// not change. Pairs are numbered 1, 2, 3… in the order they are accepted.
        /// </summary>
        public List<RatStatSetOfTwoRandomNumber> CalculateTwoSets(
            double SeedA, double SeedB, double SeedC, 
            double FirstSetLowNumber, double FirstSetHighNumber, double SecondSetLowNumber, double SecondSetHighNumber,
            int NumberOfSeqOrder, int NumberOfSpares
            )
        {
                int FirstNumber;
                int SecondNumber;
                List<RatStatSetOfTwoRandomNumber> tempList = new List<RatStatSetOfTwoRandomNumber>();
                // Sequential and spare draws come from one continuous sequence; CalculateSeeds
                // splits them afterwards by position.
                int numberofTotals = NumberOfSeqOrder + NumberOfSpares;
                // Inclusive size of the range, for example 1 to 10 gives 10.
                double FirstSetFrameSize = FirstSetHighNumber - FirstSetLowNumber + 1;
                double SecondSetFrameSize = SecondSetHighNumber - SecondSetLowNumber + 1;

                // The loop keeps the three seeds from one iteration to the next, so every call
                // with the same seeds and ranges returns the same list.
                for (int i = 0; i < numberofTotals; i++)
                {
                    double TempSeedAresult;
                    double TempSeedA;

                    double TempSeedBresult;
                    double TempSeedB;

                    double TempSeedCresult;
                    double TempSeedC;
                //calculating first number in set

                TempSeedAresult = Math.Floor(SeedA / 177);
                    // Remainder of SeedA divided by 177, kept alongside the quotient from the line
                    // above.
                    TempSeedA = SeedA - 177 * TempSeedAresult;
                    // Because 171 × 177 + 2 = 30269, this equals 171 × SeedA reduced modulo 30269
                    // for a seed from 1 to 30268, without forming the large product. Example:
                    // SeedA = 1000 gives quotient 5 and remainder 115, so 171 × 115 − 2 × 5 =
                    // 19655, which is 171000 mod 30269.
                    SeedA = 171 * TempSeedA - 2 * TempSeedAresult;

                    // The difference can be zero or negative; adding the modulus brings it back
                    // into 1 to 30268. Example: SeedA = 177 gives 0 − 2 = −2, and then 30267.
                    if (SeedA <= 0)
                    {
                        SeedA = SeedA + 30269;
                    }

                    TempSeedBresult = Math.Floor(SeedB / 176);
                    TempSeedB = SeedB - 176 * TempSeedBresult;
                    // Same scheme for the second part, with 172 × 176 + 35 = 30307. Example: SeedB
                    // = 1000 gives 172 × 120 − 35 × 5 = 20465.
                    SeedB = 172 * TempSeedB - 35 * TempSeedBresult;

                    if (SeedB <= 0)
                    {
                        SeedB = SeedB + 30307;
                    }

                    TempSeedCresult = Math.Floor(SeedC / 178);
                    TempSeedC = SeedC - 178 * TempSeedCresult;
                    // Same scheme for the third part, with 170 × 178 + 63 = 30323. Example: SeedC
                    // = 1000 gives 170 × 110 − 63 × 5 = 18385.
                    SeedC = 170 * TempSeedC - 63 * TempSeedCresult;
                    if (SeedC <= 0)
                    {
                        SeedC = SeedC + 30323;
                    }

                    // Each seed divided by its own modulus lies in (0, 1), so the sum lies in (0,
                    // 3), and only its fractional part is used next. Example: 19655/30269 +
                    // 20465/30307 + 18385/30323 ≈ 0.6493 + 0.6753 + 0.6063 = 1.9309.
                    double CombinedSeeds = (SeedA / 30269) + (SeedB / 30307) + (SeedC / 30323);
                    // The fractional part lies in [0, 1), and scaling it by the range size and
                    // flooring gives an offset from 0 to size − 1. Example: 0.9309 × 10 floors to
                    // 9, and with low 1 the number is 10.
                    FirstNumber = (int)(Math.Floor((CombinedSeeds - Math.Floor(CombinedSeeds)) * (FirstSetFrameSize)) + FirstSetLowNumber);

                //calculating second number in set

                TempSeedAresult = Math.Floor(SeedA / 177);
                    TempSeedA = SeedA - 177 * TempSeedAresult;
                    SeedA = 171 * TempSeedA - 2 * TempSeedAresult;

                    if (SeedA <= 0)
                    {
                        SeedA = SeedA + 30269;
                    }

                    TempSeedBresult = Math.Floor(SeedB / 176);
                    TempSeedB = SeedB - 176 * TempSeedBresult;
                    SeedB = 172 * TempSeedB - 35 * TempSeedBresult;

                    if (SeedB <= 0)
                    {
                        SeedB = SeedB + 30307;
                    }

                    TempSeedCresult = Math.Floor(SeedC / 178);
                    TempSeedC = SeedC - 178 * TempSeedCresult;
                    SeedC = 170 * TempSeedC - 63 * TempSeedCresult;
                    if (SeedC <= 0)
                    {
                        SeedC = SeedC + 30323;
                    }

                    CombinedSeeds = (SeedA / 30269) + (SeedB / 30307) + (SeedC / 30323);
                    // The same three seed steps, carried on from the first number, give the second
                    // member, scaled to the second range.
                    SecondNumber = (int)(Math.Floor((CombinedSeeds - Math.Floor(CombinedSeeds)) * (SecondSetFrameSize)) + SecondSetLowNumber);

                    // A pair already in the list is rejected; Find scans the whole list, so the
                    // cost of each check grows with the number of accepted pairs.
                    if(tempList.Find(x=>x.FirstNumber == FirstNumber && x.SecondNumber == SecondNumber) == null)
                {
                    tempList.Add(new RatStatSetOfTwoRandomNumber((i + 1), FirstNumber, SecondNumber));
                }
                else
                {
                    // Undoing the increment repeats this index, and the seeds have already moved
                    // on, so the next iteration draws a new pair with the same selection number.
                    // The loop ends only once numberofTotals distinct pairs exist, which the
                    // frame-size check in ReadyToProceed makes possible.
                    i--;
                }
            }
            // Pairs are in acceptance order, and each SelectionOrder equals its position plus one.
            return tempList;
        }
        /// <summary>
        /// Three-number version of CalculateTwoSets: three seed steps per tuple, one for each
        /// range, with repeated triples redrawn under the same selection number.
        /// </summary>
        public List<RatStatSetOfThreeRandomNumber> CalculateThreeSets(
            double SeedA, double SeedB, double SeedC,
            double FirstSetLowNumber, double FirstSetHighNumber, 
            double SecondSetLowNumber, double SecondSetHighNumber,
            double ThirdSetLowNumber, double ThirdSetHighNumber,
            int NumberOfSeqOrder, int NumberOfSpares
            )
        {
            int FirstNumber;
            int SecondNumber;
            int ThirdNumber;
            List<RatStatSetOfThreeRandomNumber> tempList = new List<RatStatSetOfThreeRandomNumber>();
            int numberofTotals = NumberOfSeqOrder + NumberOfSpares;
            double FirstSetFrameSize = FirstSetHighNumber - FirstSetLowNumber + 1;
            double SecondSetFrameSize = SecondSetHighNumber - SecondSetLowNumber + 1;
            double ThirdSetFrameSize = ThirdSetHighNumber - ThirdSetLowNumber + 1;
            // Each iteration advances the seeds three times, so the same seeds give a different
            // sequence here than in the two-set method.
            for (int i = 0; i < numberofTotals; i++)
            {
                double TempSeedAresult;
                double TempSeedA;

                double TempSeedBresult;
                double TempSeedB;

                double TempSeedCresult;
                double TempSeedC;
                //calculating first number in set

                TempSeedAresult = Math.Floor(SeedA / 177);
                TempSeedA = SeedA - 177 * TempSeedAresult;
                SeedA = 171 * TempSeedA - 2 * TempSeedAresult;

                if (SeedA <= 0)
                {
                    SeedA = SeedA + 30269;
                }

                TempSeedBresult = Math.Floor(SeedB / 176);
                TempSeedB = SeedB - 176 * TempSeedBresult;
                SeedB = 172 * TempSeedB - 35 * TempSeedBresult;

                if (SeedB <= 0)
                {
                    SeedB = SeedB + 30307;
                }

                TempSeedCresult = Math.Floor(SeedC / 178);
                TempSeedC = SeedC - 178 * TempSeedCresult;
                SeedC = 170 * TempSeedC - 63 * TempSeedCresult;
                if (SeedC <= 0)
                {
                    SeedC = SeedC + 30323;
                }

                double CombinedSeeds = (SeedA / 30269) + (SeedB / 30307) + (SeedC / 30323);
                FirstNumber = (int)(Math.Floor((CombinedSeeds - Math.Floor(CombinedSeeds)) * (FirstSetFrameSize)) + FirstSetLowNumber);

                //calculating second number in set

                TempSeedAresult = Math.Floor(SeedA / 177);
                TempSeedA = SeedA - 177 * TempSeedAresult;
                SeedA = 171 * TempSeedA - 2 * TempSeedAresult;

                if (SeedA <= 0)
                {
                    SeedA = SeedA + 30269;
                }

                TempSeedBresult = Math.Floor(SeedB / 176);
                TempSeedB = SeedB - 176 * TempSeedBresult;
                SeedB = 172 * TempSeedB - 35 * TempSeedBresult;

                if (SeedB <= 0)
                {
                    SeedB = SeedB + 30307;
                }

                TempSeedCresult = Math.Floor(SeedC / 178);
                TempSeedC = SeedC - 178 * TempSeedCresult;
                SeedC = 170 * TempSeedC - 63 * TempSeedCresult;
                if (SeedC <= 0)
                {
                    SeedC = SeedC + 30323;
                }

                CombinedSeeds = (SeedA / 30269) + (SeedB / 30307) + (SeedC / 30323);
                SecondNumber = (int)(Math.Floor((CombinedSeeds - Math.Floor(CombinedSeeds)) * (SecondSetFrameSize)) + SecondSetLowNumber);

                //calculating third number in set

                TempSeedAresult = Math.Floor(SeedA / 177);
                TempSeedA = SeedA - 177 * TempSeedAresult;
                SeedA = 171 * TempSeedA - 2 * TempSeedAresult;

                if (SeedA <= 0)
                {
                    SeedA = SeedA + 30269;
                }

                TempSeedBresult = Math.Floor(SeedB / 176);
                TempSeedB = SeedB - 176 * TempSeedBresult;
                SeedB = 172 * TempSeedB - 35 * TempSeedBresult;

                if (SeedB <= 0)
                {
                    SeedB = SeedB + 30307;
                }

                TempSeedCresult = Math.Floor(SeedC / 178);
                TempSeedC = SeedC - 178 * TempSeedCresult;
                SeedC = 170 * TempSeedC - 63 * TempSeedCresult;
                if (SeedC <= 0)
                {
                    SeedC = SeedC + 30323;
                }

                CombinedSeeds = (SeedA / 30269) + (SeedB / 30307) + (SeedC / 30323);
                ThirdNumber = (int)(Math.Floor((CombinedSeeds - Math.Floor(CombinedSeeds)) * (ThirdSetFrameSize)) + ThirdSetLowNumber);

                // A triple counts as a duplicate only when all three members match an accepted
                // one.
                if (tempList.Find(x => x.FirstNumber == FirstNumber && x.SecondNumber == SecondNumber && x.ThirdNumber == ThirdNumber) == null)
                {
                    tempList.Add(new RatStatSetOfThreeRandomNumber((i + 1), FirstNumber, SecondNumber, ThirdNumber));
                }
                else
                {
                    // Repeats this selection number with fresh seeds; as with pairs, enough
                    // distinct triples must exist for the loop to finish.
                    i--;
                }
            }
            return tempList;
        }

        /// <summary>
        /// Four-number version: four seed steps per tuple, drawn in range order, with repeated
        /// quadruples redrawn under the same selection number.
        /// </summary>
        public List<RatStatSetOfFourRandomNumber> CalculateFourSets(
            double SeedA, double SeedB, double SeedC,
            double FirstSetLowNumber, double FirstSetHighNumber, 
            double SecondSetLowNumber, double SecondSetHighNumber, 
            double ThirdSetLowNumber, double ThirdSetHighNumber, 
            double FourthSetLowNumber, double FourthSetHighNumber, 
            int NumberOfSeqOrder, int NumberOfSpares
            )
        {

            int FirstNumber;
            int SecondNumber;
            int ThirdNumber;
            List<RatStatSetOfFourRandomNumber> tempList = new List<RatStatSetOfFourRandomNumber>();
            int numberofTotals = NumberOfSeqOrder + NumberOfSpares;
            double FirstSetFrameSize = FirstSetHighNumber - FirstSetLowNumber + 1;
            double SecondSetFrameSize = SecondSetHighNumber - SecondSetLowNumber + 1;
            double ThirdSetFrameSize = ThirdSetHighNumber - ThirdSetLowNumber + 1;
            double FourthSetFrameSize = FourthSetHighNumber - FourthSetLowNumber + 1;
            for (int i = 0; i < numberofTotals; i++)
            {
                double TempSeedAresult;
                double TempSeedA;

                double TempSeedBresult;
                double TempSeedB;

                double TempSeedCresult;
                double TempSeedC;
                // Declared inside the loop, unlike the first three numbers, but assigned on every
                // pass before it is used.
                int FourthNumber;
                //calculating first number in set

                TempSeedAresult = Math.Floor(SeedA / 177);
                TempSeedA = SeedA - 177 * TempSeedAresult;
                SeedA = 171 * TempSeedA - 2 * TempSeedAresult;

                if (SeedA <= 0)
                {
                    SeedA = SeedA + 30269;
                }

                TempSeedBresult = Math.Floor(SeedB / 176);
                TempSeedB = SeedB - 176 * TempSeedBresult;
                SeedB = 172 * TempSeedB - 35 * TempSeedBresult;

                if (SeedB <= 0)
                {
                    SeedB = SeedB + 30307;
                }

                TempSeedCresult = Math.Floor(SeedC / 178);
                TempSeedC = SeedC - 178 * TempSeedCresult;
                SeedC = 170 * TempSeedC - 63 * TempSeedCresult;
                if (SeedC <= 0)
                {
                    SeedC = SeedC + 30323;
                }

                double CombinedSeeds = (SeedA / 30269) + (SeedB / 30307) + (SeedC / 30323);
                FirstNumber = (int)(Math.Floor((CombinedSeeds - Math.Floor(CombinedSeeds)) * (FirstSetFrameSize)) + FirstSetLowNumber);

                //calculating second number in set

                TempSeedAresult = Math.Floor(SeedA / 177);
                TempSeedA = SeedA - 177 * TempSeedAresult;
                SeedA = 171 * TempSeedA - 2 * TempSeedAresult;

                if (SeedA <= 0)
                {
                    SeedA = SeedA + 30269;
                }

                TempSeedBresult = Math.Floor(SeedB / 176);
                TempSeedB = SeedB - 176 * TempSeedBresult;
                SeedB = 172 * TempSeedB - 35 * TempSeedBresult;

                if (SeedB <= 0)
                {
                    SeedB = SeedB + 30307;
                }

                TempSeedCresult = Math.Floor(SeedC / 178);
                TempSeedC = SeedC - 178 * TempSeedCresult;
                SeedC = 170 * TempSeedC - 63 * TempSeedCresult;
                if (SeedC <= 0)
                {
                    SeedC = SeedC + 30323;
                }

                CombinedSeeds = (SeedA / 30269) + (SeedB / 30307) + (SeedC / 30323);
                SecondNumber = (int)(Math.Floor((CombinedSeeds - Math.Floor(CombinedSeeds)) * (SecondSetFrameSize)) + SecondSetLowNumber);

                //calculating third number in set

                TempSeedAresult = Math.Floor(SeedA / 177);
                TempSeedA = SeedA - 177 * TempSeedAresult;
                SeedA = 171 * TempSeedA - 2 * TempSeedAresult;

                if (SeedA <= 0)
                {
                    SeedA = SeedA + 30269;
                }

                TempSeedBresult = Math.Floor(SeedB / 176);
                TempSeedB = SeedB - 176 * TempSeedBresult;
                SeedB = 172 * TempSeedB - 35 * TempSeedBresult;

                if (SeedB <= 0)
                {
                    SeedB = SeedB + 30307;
                }

                TempSeedCresult = Math.Floor(SeedC / 178);
                TempSeedC = SeedC - 178 * TempSeedCresult;
                SeedC = 170 * TempSeedC - 63 * TempSeedCresult;
                if (SeedC <= 0)
                {
                    SeedC = SeedC + 30323;
                }

                CombinedSeeds = (SeedA / 30269) + (SeedB / 30307) + (SeedC / 30323);
                ThirdNumber = (int)(Math.Floor((CombinedSeeds - Math.Floor(CombinedSeeds)) * (ThirdSetFrameSize)) + ThirdSetLowNumber);

                //calculating fourth number in set

                TempSeedAresult = Math.Floor(SeedA / 177);
                TempSeedA = SeedA - 177 * TempSeedAresult;
                SeedA = 171 * TempSeedA - 2 * TempSeedAresult;

                if (SeedA <= 0)
                {
                    SeedA = SeedA + 30269;
                }

                TempSeedBresult = Math.Floor(SeedB / 176);
                TempSeedB = SeedB - 176 * TempSeedBresult;
                SeedB = 172 * TempSeedB - 35 * TempSeedBresult;

                if (SeedB <= 0)
                {
                    SeedB = SeedB + 30307;
                }

                TempSeedCresult = Math.Floor(SeedC / 178);
                TempSeedC = SeedC - 178 * TempSeedCresult;
                SeedC = 170 * TempSeedC - 63 * TempSeedCresult;
                if (SeedC <= 0)
                {
                    SeedC = SeedC + 30323;
                }

                CombinedSeeds = (SeedA / 30269) + (SeedB / 30307) + (SeedC / 30323);
                FourthNumber = (int)(Math.Floor((CombinedSeeds - Math.Floor(CombinedSeeds)) * (FourthSetFrameSize)) + FourthSetLowNumber);

                // All four members must match for a quadruple to be rejected.
                if (tempList.Find(x => x.FirstNumber == FirstNumber && x.SecondNumber == SecondNumber && x.ThirdNumber == ThirdNumber && x.FourthNumber == FourthNumber) == null)
                {
                    tempList.Add(new RatStatSetOfFourRandomNumber((i + 1), FirstNumber, SecondNumber, ThirdNumber, FourthNumber));
                }
                else
                {
                    // The same selection number is drawn again from the advanced seeds.
                    i--;
                }
            }
            return tempList;
        }
        /// <summary>
        /// Runs the draw and produces every output. It builds the starting value, derives three
        /// seeds in a fixed chain, draws the tuples for the chosen set count, fills a ReportData,
        /// writes the selected files in the order text, CSV, Excel, and then opens the report view
        /// with that data.
        /// </summary>
        public void CalculateSeeds()
        {
            double UserCode;
            // Seed mode uses the typed value. NoSeed, and NoSelect if validation was skipped, fall
            // to the clock-based value.
            if (SelectedSeedGenerationType == SeedGenerationType.Seed)
            {
                // Converting the nullable seed throws when it is empty, so this relies on
                // ReadyToProceed having required a seed in this mode.
                UserCode = (double)UserProvidedSeed; //user seed
            }
            else
            {
                // Masking the clock ticks keeps only the low 16 bits, so the generated value is
                // between 0 and 65535 and is recorded in the report like a typed seed.
                UserCode = DateTime.Now.Ticks & 0x00000000FFFF; //generated seed
            }
            // The seeds form a chain: B is derived from A's tracking value and C from B's, so
            // reordering these calls changes every drawn number.
            RatStatSeed SeedA = CalculateSeed(StartingSeed(UserCode), 30269);
            RatStatSeed SeedB = CalculateSeed(SeedA.TrackingSeed, 30307);
            RatStatSeed SeedC = CalculateSeed(SeedB.TrackingSeed, 30323);
            // Whole parts of the results are passed on, because the generator steps split each
            // seed by integer quotient and remainder.
            double FirstSeed = Math.Floor(SeedA.ResultSeed);
            double SecondSeed = Math.Floor(SeedB.ResultSeed);
            double ThirdSeed = Math.Floor(SeedC.ResultSeed);
            //Setting up the total frame sizes across all bound sets.
            double TotalNumberOfSpaces = (FirstSetSamplingFrameHigh - FirstSetSamplingFrameLow + 1) * (SecondSetSamplingFrameHigh - SecondSetSamplingFrameLow + 1);
            //Setting up the report data with some data about this current run.
            ReportData RD = new ReportData();
            // Only the lists for the chosen set count are filled; the other ReportData lists are
            // left as ReportData creates them.
            switch (SelectedMultiStepType)
            {
                case MultiStepRandomNumberType.TwoSet:
                    {
                        List<RatStatSetOfTwoRandomNumber> RandSet =
                        CalculateTwoSets(FirstSeed, SecondSeed, ThirdSeed
                        , FirstSetSamplingFrameLow, FirstSetSamplingFrameHigh, SecondSetSamplingFrameLow, SecondSetSamplingFrameHigh
                        , SequentialNumberCount, SparesNumberCount);
                        // The first SequentialNumberCount accepted pairs become the sequential
                        // set, sorted by first then second number; LINQ ordering is stable, so
                        // equal keys keep draw order.
                        RD.SetOfTwoNumbers = RandSet.Take(SequentialNumberCount).OrderBy(a => a.FirstNumber).ThenBy(a => a.SecondNumber).ToList();
                        // Spares are the draws after the sequential ones, left in draw order.
                        // Their selection numbers continue from the sequential count, for example
                        // 21 onward after 20 sequential numbers.
                        RD.SetOfTwoSpares = RandSet.Skip(SequentialNumberCount).ToList();
                        break;
                    }
                case MultiStepRandomNumberType.ThreeSet:
                    {
                        // Widens the two-range product built above by the third range's size,
                        // giving the same value as OverallFrameSize for three sets.
                        TotalNumberOfSpaces = TotalNumberOfSpaces * (ThirdSetSamplingFrameHigh - ThirdSetSamplingFrameLow + 1);
                        List<RatStatSetOfThreeRandomNumber> RandSet =
                        CalculateThreeSets(FirstSeed, SecondSeed, ThirdSeed
                        , FirstSetSamplingFrameLow, FirstSetSamplingFrameHigh, SecondSetSamplingFrameLow, SecondSetSamplingFrameHigh
                        , ThirdSetSamplingFrameLow, ThirdSetSamplingFrameHigh
                        , SequentialNumberCount, SparesNumberCount);
                        // Sorted only by the first and second numbers; triples that tie on both
                        // keep their draw order.
                        RD.SetOfThreeNumbers = RandSet.Take(SequentialNumberCount).OrderBy(a => a.FirstNumber).ThenBy(a => a.SecondNumber).ToList();
                        RD.SetOfThreeSpares = RandSet.Skip(SequentialNumberCount).ToList();
                        break;
                    }
                case MultiStepRandomNumberType.FourSet:
                    {
                        TotalNumberOfSpaces = TotalNumberOfSpaces
                        * (ThirdSetSamplingFrameHigh - ThirdSetSamplingFrameLow + 1)
                        * (FourthSetSamplingFrameHigh - FourthSetSamplingFrameLow + 1);
                        List<RatStatSetOfFourRandomNumber> RandSet =
                        CalculateFourSets(FirstSeed, SecondSeed, ThirdSeed
                        , FirstSetSamplingFrameLow, FirstSetSamplingFrameHigh, SecondSetSamplingFrameLow, SecondSetSamplingFrameHigh
                        , ThirdSetSamplingFrameLow, ThirdSetSamplingFrameHigh
                        , FourthSetSamplingFrameLow, FourthSetSamplingFrameHigh
                        , SequentialNumberCount, SparesNumberCount);
                        // Same split for four sets, sorted on the first two numbers only.
                        RD.SetOfFourNumbers = RandSet.Take(SequentialNumberCount).OrderBy(a => a.FirstNumber).ThenBy(a => a.SecondNumber).ToList();
                        RD.SetOfFourSpares = RandSet.Skip(SequentialNumberCount).ToList();
                        break;
                    }
            }
            //Set remaining elements of the report data
            RD.AuditTitle = AuditReviewTitle;
            // Records the value the seeds were derived from, whether typed or taken from the
            // clock, so the run can be repeated.
            RD.SeedNumber = UserCode;
            // Number of possible tuples for the chosen set count, shown in the reports.
            RD.FrameSize = TotalNumberOfSpaces;
            RD.Total = (SequentialNumberCount + SparesNumberCount);
            // Time of this run; the Excel export writes its date and time in the current culture's
            // short formats.
            RD.LogTime = DateTime.Now;
            RD.MSType = SelectedMultiStepType;
            #region Generate Reporting
            // The output flags and paths are copied into ReportData before each writer runs, so a
            // template can report which files were produced.
            if (TextFileOutput)
            {
                RD.TextFileOutput = true;
                RD.TextFileOutputPath = TextFileOutputPath;
                MultiStep_TXT TXTRandSample = new MultiStep_TXT(RD);

                String TXTtoWrite = TXTRandSample.TransformText();

                // WriteAllText overwrites any existing file at the chosen path; a write error here
                // stops the method before the CSV and Excel outputs and before navigation.
                File.WriteAllText(TextFileOutputPath, TXTtoWrite);
            }
            else
            {
                // Unselected outputs are recorded with an empty path.
                RD.TextFileOutput = false;
                RD.TextFileOutputPath = "";
            }
            if (CSVFileOutput)
            {
                RD.CSVFileOutput = true;
                RD.CSVFileOutputPath = CSVFileOutputPath;
                MultiStep_CSV CSVRandSample = new MultiStep_CSV(RD);

                String CSVtoWrite = CSVRandSample.TransformText();

                File.WriteAllText(CSVFileOutputPath, CSVtoWrite);
            }
            else
            {
                RD.CSVFileOutput = false;
                RD.CSVFileOutputPath = "";
            }
            // Excel goes last, so the text and CSV files are already on disk if the export fails.
            if (ExcelFileOutput)
            {
                RD.ExcelFileOutput = true;
                RD.ExcelFileOutputPath = ExcelFileOutputPath;
                try
                {
                    ExportToExcel(RD);
                }
                catch (Exception E)
                {
                    // The original error is kept as the inner exception; navigation below is
                    // skipped when this is thrown.
                    throw new Exception("Export to Excel Error", E);
                }
            }
            else
            {
                RD.ExcelFileOutput = false;
                RD.ExcelFileOutputPath = "";
            }

            #endregion

            // The report view receives the finished ReportData as a navigation parameter and can
            // pass its own view name back as SourceViewName so that this form is not reset.
            NavigationParameters RVParams = new NavigationParameters();
            RVParams.Add("ReportData", RD);
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "RandomNumbers.MultiStepReportView",RVParams);
        }
        /// <summary>
        /// Fills a copy of the bundled template. The first sheet gets the spares starting at A2,
        /// and the second gets the run details and the sequential numbers starting at A7. Columns
        /// for unused sets are removed, and the result is saved at the chosen path in the format
        /// that matches its extension.
        /// </summary>
        public void ExportToExcel(ReportData RD)
        {
            // The template is opened read-only from the Templates folder beside the application,
            // so it is never changed and each export writes a new file through SaveAs.
            Workbook book = ExcelAppInterface.excelApp.Workbooks.Open(AppDomain.CurrentDomain.BaseDirectory + "\\Templates\\MultiStepRandomNumberTemplate.xlsx", null, true);
            try
            {
                // Sheet indexes in Excel start at 1; sheet 1 holds the spares.
                dynamic worksheet = book.Worksheets[1];
                // Top-left cell of the spare block: row 2, column A.
                dynamic oRange = worksheet.Cells[2, 1];
                dynamic clearRange = null;
                object[,] numbers = null;
                // Each row holds the selection order followed by one column per set, so the block
                // is 3, 4 or 5 columns wide.
                switch (RD.MSType)
                {
                    case MultiStepRandomNumberType.TwoSet:
                        // The lower-right corner of the block is row 2 + count - 1, which gives
                        // exactly count rows starting at row 2. With zero spares there is no
                        // block, and nothing is written below.
                        clearRange = worksheet.Cells[2 + RD.SetOfTwoSpares.Count - 1, 3];
                        // The array is filled in memory and then written to the sheet in one
                        // assignment, which is far faster than setting cells one by one.
                        numbers = new object[RD.SetOfTwoSpares.Count, 3];
                        for (int i = 0; i < RD.SetOfTwoSpares.Count; i++)
                        {
                            numbers[i, 0] = RD.SetOfTwoSpares[i].SelectionOrder;
                            numbers[i, 1] = RD.SetOfTwoSpares[i].FirstNumber;
                            numbers[i, 2] = RD.SetOfTwoSpares[i].SecondNumber;
                        }
                        break;
                    case MultiStepRandomNumberType.ThreeSet:
                        // Three sets need four columns, A to D, starting at row 2.
                        clearRange = worksheet.Cells[2 + RD.SetOfThreeSpares.Count - 1, 4];
                        numbers = new object[RD.SetOfThreeSpares.Count, 4];
                        for (int i = 0; i < RD.SetOfThreeSpares.Count; i++)
                        {
                            numbers[i, 0] = RD.SetOfThreeSpares[i].SelectionOrder;
                            numbers[i, 1] = RD.SetOfThreeSpares[i].FirstNumber;
                            numbers[i, 2] = RD.SetOfThreeSpares[i].SecondNumber;
                            numbers[i, 3] = RD.SetOfThreeSpares[i].ThirdNumber;
                        }
                        break;
                    case MultiStepRandomNumberType.FourSet:
                        clearRange = worksheet.Cells[2 + RD.SetOfFourSpares.Count - 1, 5];
                        numbers = new object[RD.SetOfFourSpares.Count, 5];
                        for (int i = 0; i < RD.SetOfFourSpares.Count; i++)
                        {
                            numbers[i, 0] = RD.SetOfFourSpares[i].SelectionOrder;
                            numbers[i, 1] = RD.SetOfFourSpares[i].FirstNumber;
                            numbers[i, 2] = RD.SetOfFourSpares[i].SecondNumber;
                            numbers[i, 3] = RD.SetOfFourSpares[i].ThirdNumber;
                            numbers[i, 4] = RD.SetOfFourSpares[i].FourthNumber;
                        }
                        break;
                }

                // The range must be the same shape as the array, rows by columns; a different
                // shape would repeat or drop values. An empty list has no block to write.
                if (numbers.Length > 0)
                    worksheet.Range[oRange, clearRange].Value = numbers;
                // The template has room for four sets; for two sets the unused columns D and E are
                // deleted, and the columns to their right move left.
                if (RD.MSType == MultiStepRandomNumberType.TwoSet)
                {
                    // Deleting whole columns also removes any template headings in them.
                    worksheet.Range["D1", "E1"].EntireColumn.Delete();
                }
                // For three sets only column E is unused; four sets keep every column.
                if (RD.MSType == MultiStepRandomNumberType.ThreeSet)
                {
                    worksheet.Range["E1"].EntireColumn.Delete();
                }

                // Sheet 2 holds the run details and the sequential numbers.
                worksheet = book.Worksheets[2];
                // The seed and frame size are written to F7 and G7 before the column deletions
                // below, so for two sets they end up in D7 and E7, and for three sets in E7 and
                // F7.
                worksheet.Cells[5, "B"] = RD.AuditTitle;
                worksheet.Cells[7, "F"] = RD.SeedNumber;
                worksheet.Cells[7, "G"] = RD.FrameSize;
                // The sequential block starts at A7, on the same row as the seed and frame size
                // cells but to their left.
                oRange = worksheet.Cells[7, 1];
                numbers = null;
                switch (RD.MSType)
                {
                    case MultiStepRandomNumberType.TwoSet:
                        // Bottom-right corner of the sequential block: row 7 + count − 1, with one
                        // column per member plus the selection order.
                        clearRange = worksheet.Cells[7 + RD.SetOfTwoNumbers.Count - 1, 3];
                        numbers = new object[RD.SetOfTwoNumbers.Count, 3];
                        for (int i = 0; i < RD.SetOfTwoNumbers.Count; i++)
                        {
                            numbers[i, 0] = RD.SetOfTwoNumbers[i].SelectionOrder;
                            numbers[i, 1] = RD.SetOfTwoNumbers[i].FirstNumber;
                            numbers[i, 2] = RD.SetOfTwoNumbers[i].SecondNumber;
                        }
                        break;
                    case MultiStepRandomNumberType.ThreeSet:
                        clearRange = worksheet.Cells[7 + RD.SetOfThreeNumbers.Count - 1, 4];
                        numbers = new object[RD.SetOfThreeNumbers.Count, 4];
                        for (int i = 0; i < RD.SetOfThreeNumbers.Count; i++)
                        {
                            numbers[i, 0] = RD.SetOfThreeNumbers[i].SelectionOrder;
                            numbers[i, 1] = RD.SetOfThreeNumbers[i].FirstNumber;
                            numbers[i, 2] = RD.SetOfThreeNumbers[i].SecondNumber;
                            numbers[i, 3] = RD.SetOfThreeNumbers[i].ThirdNumber;
                        }
                        break;
                    case MultiStepRandomNumberType.FourSet:
                        clearRange = worksheet.Cells[7 + RD.SetOfFourNumbers.Count - 1, 5];
                        numbers = new object[RD.SetOfFourNumbers.Count, 5];
                        for (int i = 0; i < RD.SetOfFourNumbers.Count; i++)
                        {
                            numbers[i, 0] = RD.SetOfFourNumbers[i].SelectionOrder;
                            numbers[i, 1] = RD.SetOfFourNumbers[i].FirstNumber;
                            numbers[i, 2] = RD.SetOfFourNumbers[i].SecondNumber;
                            numbers[i, 3] = RD.SetOfFourNumbers[i].ThirdNumber;
                            numbers[i, 4] = RD.SetOfFourNumbers[i].FourthNumber;
                        }
                        break;
                }
                // No sequential numbers means no block to write; the sheet keeps the template's
                // row 7.
                if (numbers.Length > 0)
                    worksheet.Range[oRange, clearRange].Value = numbers;
                // Removes the unused set columns on this sheet as well, so the layout matches
                // sheet 1.
                if (RD.MSType == MultiStepRandomNumberType.TwoSet)
                {
                    worksheet.Range["D1", "E1"].EntireColumn.Delete();
                }
                if (RD.MSType == MultiStepRandomNumberType.ThreeSet)
                {
                    worksheet.Range["E1"].EntireColumn.Delete();
                }

                // Written after the deletions, so B4 and D4 refer to the columns as they stand
                // once unused ones are removed.
                worksheet.Cells[4, "B"] = RD.LogTime.ToShortDateString();
                worksheet.Cells[4, "D"] = RD.LogTime.ToShortTimeString();
                // Selecting the first sheet before saving makes the saved file open on the spares
                // sheet.
                ExcelAppInterface.excelApp.ActiveWorkbook.Sheets[1].Select();
                // Only an exact lowercase ".xls" extension selects the older format; every other
                // extension, including ".xlsx", is saved as an Open XML workbook.
                if (Path.GetExtension(RD.ExcelFileOutputPath) == ".xls")
                {
                    // xlWorkbookNormal writes the older binary workbook format that the .xls
                    // filter offers.
                    ExcelAppInterface.excelApp.ActiveWorkbook.SaveAs(ExcelFileOutputPath, XlFileFormat.xlWorkbookNormal, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                else
                {
                    // xlOpenXMLWorkbook writes the .xlsx format, the dialog's default extension.
                    ExcelAppInterface.excelApp.ActiveWorkbook.SaveAs(ExcelFileOutputPath, XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
            }
            finally
            {
                // Runs whether the fill and save succeeded or failed, so the opened template copy
                // does not stay open in the shared Excel instance.
                book.Close();
            }
        }
    }
}
