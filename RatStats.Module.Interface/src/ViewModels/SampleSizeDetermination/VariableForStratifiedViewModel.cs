/*
 * Computes stratified sample sizes for a variable from each stratum's estimated mean, standard
 * deviation and universe size, and backs a Prism screen. The user fills the Strata list by hand or
 * with LoadStrataData and sets options through bindable properties. ReadyToProceed validates those
 * inputs into Errors and ErrorsWithText; Process does no validation of its own. Process allocates
 * samples in proportion to universe size times standard deviation and caps each stratum at its
 * universe, either for every enabled confidence and precision pair when the total is unknown or
 * once for a given total when it is known. It fills a fresh VariableForStratified, optionally
 * writes a text report, and navigates to the report view; arriving from anywhere but that report
 * view, or calling GoHome, resets every field.
 */
using Microsoft.Win32;
using Prism.Mvvm;
using Prism.Regions;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.SampleSizeDetermination.VariableForStratifiedSupport;
using RatStats.Module.Infastructure.Reports.SampleSizeDetermination;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic.FileIO;
using System.IO;

namespace RatStats.Module.Interface.ViewModels.SampleSizeDetermination
{
    /// <summary>
    /// View model whose whole state lives in bindable properties; the view is refreshed either
    /// through SetProperty in the setters or through explicit OnPropertyChanged calls where backing
    /// fields are written directly.
    /// </summary>
    public class VariableForStratifiedViewModel : BindableBase, INavigationAware
    {
        

        /// <summary>
        /// Injected through the constructor and used by GoHome and Process to change the view shown
        /// in PrimaryPageRegion.
        /// </summary>
        private readonly IRegionManager MyRegionManager;
        /// <summary>
        /// Replaced by a new instance on every Process call and handed to the report view as
        /// navigation data.
        /// </summary>
        VariableForStratified DS;
        /// <summary>
        /// Count of strata rows with formatting errors; any value above zero makes ReadyToProceed
        /// fail and makes SaveStrataData throw, and a successful LoadStrataData sets it back to 0.
        /// </summary>
        public int MyStrataDataErrors = 0;




        /// <summary>
        /// Backing list for Errors; ReadyToProceed assigns a new list to this field directly,
        /// bypassing the setter, and then raises the change notifications itself.
        /// </summary>
        List<ReadyToProceedError> _Errors = new List<ReadyToProceedError>();
        public List<ReadyToProceedError> Errors
        {
            get { return _Errors; }
            set { SetProperty(ref this._Errors, value); }
        }


     
        /// <summary>
        /// Computed on each read from _Errors, keeping only entries whose ErrorContent is
        /// non-empty; with no backing field of its own, any code that changes _Errors must raise a
        /// change for this name too, as ResetFields and ReadyToProceed do.
        /// </summary>
        public List<ReadyToProceedError> ErrorsWithText
        {
            get {                 
                return _Errors.Where(e => e.ErrorContent.Length > 0).ToList();
            }
        }
    
     

        /// <summary>
        /// Holds both the inputs and the last results, because Process writes its per-stratum texts
        /// and sizes back onto these same Stratum objects.
        /// </summary>
        List<Stratum> _Strata = new List<Stratum>();
        public List<Stratum> Strata
        {
            get { return _Strata; }
            set { SetProperty(ref _Strata, value); }
        }


        /// <summary>
        /// Requested total sample, read only by the known-total branch of Process, which may also
        /// lower it to the total universe size.
        /// </summary>
        decimal _TotalSampleSize = 1;
        public decimal TotalSampleSize
        {
            get { return _TotalSampleSize; }
            // Math.Round on a decimal rounds halves to even, so 90.4 stores 90, 90.5 stores 90 and
            // 91.5 stores 92; the stored total is always a whole number.
            set { SetProperty(ref _TotalSampleSize, Math.Round(value)); }
        }
 
        double _CustomConfidenceLevel = 80.0;
        public double CustomConfidenceLevel
        {
            get { return _CustomConfidenceLevel; }
            set { SetProperty(ref _CustomConfidenceLevel, value); }
        }



        ConfidenceLevelType _SelectedConfidenceLevelType = ConfidenceLevelType.Custom;
        public ConfidenceLevelType SelectedConfidenceLevelType
        {
            get { return _SelectedConfidenceLevelType; }
            set { SetProperty(ref _SelectedConfidenceLevelType, value); }
        }

        /// <summary>
        /// Chooses the branch Process runs and which text report template it uses; the
        /// unknown-total mode is the default and is restored by ResetFields.
        /// </summary>
        SampleSizeStratifedTotalSampleType _TotalSampleSizeKnown = SampleSizeStratifedTotalSampleType.SampleSizeUnknown;
        public SampleSizeStratifedTotalSampleType TotalSampleSizeKnown
        {
            get { return _TotalSampleSizeKnown; }
            set { SetProperty(ref _TotalSampleSizeKnown, value); }
        }
     

        int _NumberOfStrata = 1;
        public int NumberOfStrata
        {
            get { return _NumberOfStrata; }

            set
            {
                // The sign is dropped and the value clamped to 1..500, so -3 becomes 3, 0 becomes
                // 1 and 800 becomes 500; 500 is also the highest stratum index the 501-deep result
                // arrays in Process can hold, since their index 0 is unused.
                var temp = Math.Abs(value);
                if (temp > 500) { temp = 500; }
                if (temp < 1) { temp = 1; }

                SetProperty(ref _NumberOfStrata, temp);
                // Strata is rebuilt even when the count did not change: existing Stratum objects
                // are kept in order up to the new count and new ones numbered i + 1 are appended,
                // so going from 3 to 5 keeps the first three and adds Stratum(4) and Stratum(5),
                // while going from 5 to 2 drops the last three.
                var l = new List<Stratum>();
                for (int i = 0; i < _NumberOfStrata; i++)
                {
                    if (i < _Strata.Count)
                    {
                        l.Add(_Strata[i]);
                    }
                    else
                    {
                        l.Add(new Stratum(i + 1));
                    }
                }
                Strata = l;
            }
        }



        /// <summary>
        /// Confidence-level switches for 80, 90, 95 and 99 percent; Process computes and scans only
        /// enabled levels, and ReadyToProceed requires at least one of the four.
        /// </summary>
        bool _IncludeConfidenceLevel_80 = true;
        public bool IncludeConfidenceLevel_80
        {
            get { return _IncludeConfidenceLevel_80; }
            set { SetProperty(ref _IncludeConfidenceLevel_80, value); }
        }

        bool _IncludeConfidenceLevel_90 = true;
        public bool IncludeConfidenceLevel_90
        {
            get { return _IncludeConfidenceLevel_90; }
            set { SetProperty(ref _IncludeConfidenceLevel_90, value); }
        }

        bool _IncludeConfidenceLevel_95 = true;
        public bool IncludeConfidenceLevel_95
        {
            get { return _IncludeConfidenceLevel_95; }
            set { SetProperty(ref _IncludeConfidenceLevel_95, value); }
        }

        bool _IncludeConfidenceLevel_99 = true;
        public bool IncludeConfidenceLevel_99
        {
            get { return _IncludeConfidenceLevel_99; }
            set { SetProperty(ref _IncludeConfidenceLevel_99, value); }
        }

        /// <summary>
        /// Precision switches for 1, 2, 5, 10 and 15 percent, read only in the unknown-total mode,
        /// where each one gates a row of the precision loop and its z_k entry in Process.
        /// </summary>
        bool _IncludePrecision_1 = true;
        public bool IncludePrecision_1
        {
            get { return _IncludePrecision_1; }
            set { SetProperty(ref _IncludePrecision_1, value); }
        }

        bool _IncludePrecision_2 = true;
        public bool IncludePrecision_2
        {
            get { return _IncludePrecision_2; }
            set { SetProperty(ref _IncludePrecision_2, value); }
        }

        bool _IncludePrecision_5 = true;
        public bool IncludePrecision_5
        {
            get { return _IncludePrecision_5; }
            set { SetProperty(ref _IncludePrecision_5, value); }
        }

        bool _IncludePrecision_10 = true;
        public bool IncludePrecision_10
        {
            get { return _IncludePrecision_10; }
            set { SetProperty(ref _IncludePrecision_10, value); }
        }

        bool _IncludePrecision_15 = true;
        public bool IncludePrecision_15
        {
            get { return _IncludePrecision_15; }
            set { SetProperty(ref _IncludePrecision_15, value); }
        }

        /// <summary>
        /// Enables the sixth precision row, whose value comes from Precision_Custom; when off, the
        /// report label becomes "?%".
        /// </summary>
        bool _IncludePrecision_Custom = false;
        public bool IncludePrecision_Custom
        {
            get { return _IncludePrecision_Custom; }
            set { SetProperty(ref _IncludePrecision_Custom, value); }
        }

        /// <summary>
        /// Custom precision in percent; Process divides it by 100, so 25 becomes a target of 0.25
        /// of the mean, and ReadyToProceed accepts values above 0 up to and including 100 when the
        /// custom row is on in the unknown-total mode.
        /// </summary>
        decimal _Precision_Custom = 25;
        public decimal Precision_Custom
        {
            get { return _Precision_Custom; }
            set { SetProperty(ref _Precision_Custom, value); }
        }

        public VariableForStratifiedViewModel(IRegionManager regionManager)
        {
            // Starts with a single Stratum numbered 1 so the list agrees with the initial
            // NumberOfStrata of 1.
            Strata = new List<Stratum> { new Stratum(1) };
            this.MyRegionManager = regionManager;
        }
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this existing instance whenever the view is
            // navigated to, which is what allows the entries to survive a trip to the report view
            // and back.
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }


        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Arriving from the report view keeps the current entries so they can be adjusted and
            // processed again; arriving from anywhere else, or with no SourceViewName parameter at
            // all, clears everything through ResetFields.
            if (navigationContext.Parameters != null && navigationContext.Parameters["SourceViewName"] != null)
            {
                if (navigationContext.Parameters["SourceViewName"].ToString() == "SampleSizeDetermination.VariableForStratifiedReportView")
                {
                    return;
                }
            }
            ResetFields();
        }

        public void ResetFields()
        {
            // Strata is emptied before NumberOfStrata is set, so the NumberOfStrata setter finds
            // nothing to keep and rebuilds the list with one new Stratum(1), even when the count
            // is already 1.
            Strata = new List<Stratum>();
            TotalSampleSize = 1;
            CustomConfidenceLevel = 80.0;
            SelectedConfidenceLevelType = ConfidenceLevelType.Custom;
            TotalSampleSizeKnown = SampleSizeStratifedTotalSampleType.SampleSizeUnknown;
            NumberOfStrata = 1;
            IncludeConfidenceLevel_80 = true;
            IncludeConfidenceLevel_90 = true;
            IncludeConfidenceLevel_95 = true;
            IncludeConfidenceLevel_99 = true;
            IncludePrecision_1 = true;
            IncludePrecision_2 = true;
            IncludePrecision_5 = true;
            IncludePrecision_10 = true;
            IncludePrecision_15 = true;
            IncludePrecision_Custom = false;
            Precision_Custom = 25;
            // The path is cleared here, and assigning false to TextFileOutput then takes the
            // setter branch that clears it again; that branch never opens a file dialog.
            TextFileOutputPath = "";
            TextFileOutput = false;
            TextFileInputPath = "";
          
            // Errors is replaced through its setter, but ErrorsWithText has no setter, so its
            // change has to be raised by name.
            Errors = new List<ReadyToProceedError>();
            OnPropertyChanged("ErrorsWithText");
        }

        public void GoHome()
        {
            // All entries are cleared before leaving so the next visit starts from the defaults,
            // then HomePageView is shown in PrimaryPageRegion.
            ResetFields();
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "HomePageView");
        }

        /// <summary>
        /// Path of the last strata file read by LoadStrataData; ReadyToProceed compares it with
        /// TextFileOutputPath so a text report cannot be written over it.
        /// </summary>
        string _TextFileInputPath = "";
        public string TextFileInputPath
        {
            get { return _TextFileInputPath; }
            set { SetProperty(ref this._TextFileInputPath, value); }
        }

        /// <summary>
        /// Target file of the text report; filled by the TextFileOutput setter from a save dialog
        /// and written by Process.
        /// </summary>
        string _TextFileOutputPath = "";
        public string TextFileOutputPath
        {
            get { return _TextFileOutputPath; }
            set { SetProperty(ref this._TextFileOutputPath, value); }
        }

        bool _TextFileOutput = false;
        public bool TextFileOutput
        {
            get { return _TextFileOutput; }
            set {
                // Only a switch from off to on asks for a file. If the dialog is cancelled the
                // setter returns before SetProperty, so the flag stays false with an empty path;
                // every other assignment, including turning the output off, clears the path first.
                if (!_TextFileOutput && value)
                {
                    SaveFileDialog spdlg = new SaveFileDialog();
                    spdlg.DefaultExt = ".txt";
                    spdlg.AddExtension = true;
                    spdlg.Filter = "Text File (.txt)|*.txt";
                    bool? result = spdlg.ShowDialog();
                    if (result == true)
                    {
                        TextFileOutputPath = spdlg.FileName;                        
                    }
                    else
                    {
                        TextFileOutputPath = "";
                        return; //Nothing chosen, no need to set property
                    }
                }
                else
                { TextFileOutputPath = ""; }
                // Reached after a file was chosen or for any assignment that needs no dialog; the
                // cancelled off-to-on case never gets here.
                SetProperty(ref this._TextFileOutput, value);
                
            }
        }

        public void Process()
        {
            // A new report object per run, so nothing from an earlier run carries into the report
            // data passed on below.
            DS = new VariableForStratified();
            DS.IncludeConfidenceLevel_80 = IncludeConfidenceLevel_80;
            DS.IncludeConfidenceLevel_90 = IncludeConfidenceLevel_90;
            DS.IncludeConfidenceLevel_95 = IncludeConfidenceLevel_95;
            DS.IncludeConfidenceLevel_99 = IncludeConfidenceLevel_99;
            DS.IncludePrecision_1 = IncludePrecision_1;
            DS.IncludePrecision_2 = IncludePrecision_2;
            DS.IncludePrecision_5 = IncludePrecision_5;
            DS.IncludePrecision_10 = IncludePrecision_10;
            DS.IncludePrecision_15 = IncludePrecision_15;
            DS.IncludePrecision_Custom = IncludePrecision_Custom;
            // Custom precision label for the report, for example 25 becomes "25%"; with the custom
            // row off the label is "?%".
            DS.Precision_Custom_Text = IncludePrecision_Custom ? Precision_Custom.ToString() + "%" : "?%";
            DS.TotalSampleSizeKnown = TotalSampleSizeKnown;
            // Unknown-total mode: for each enabled confidence and precision pair, compute the
            // total needed to reach that precision, split it across strata and turn every result
            // into display text.
            if (TotalSampleSizeKnown == SampleSizeStratifedTotalSampleType.SampleSizeUnknown) //Sample size unknown
            {
                // div1 is the sum of standard deviation times universe size and div2 the total
                // universe; both are divisors below, and ReadyToProceed's positive-value checks
                // keep them above zero whenever there is at least one stratum.
                var div1 = Strata.Sum(s => s.EstimatedStandardDeviation * s.EstimatedUniverseSize);
                var div2 = Strata.Sum(s => s.EstimatedUniverseSize);
                // Indexed [precision 1..6, confidence 1..4, stratum 1..500] with index 0 unused in
                // every dimension; each cell holds the display text of one stratum's sample.
                string[,,] sb = new string[10, 10, 501]; //equivalent to matrix in VBA & RS
                // Display text of the overall total for each [precision, confidence] pair.
                string[,] xb = new string[10, 10];
                string[,,] TagB;
                // Stratum sample sizes for each pair; -99 marks a pair that was never computed.
                long[,,] nb;
                // Total for each pair: first the computed requirement, later overwritten with the
                // sum of the stratum allocations.
                decimal[,] tb;
                decimal[] z_k;
                decimal[] z_c;
                decimal eps;
                decimal tt, tmean, tsd;
                decimal TTBC;
                decimal allStrataCapped;
                string[] TAGC;

                foreach (Stratum s in Strata)
                {
                    // Each starting share is standard deviation times universe size over div1, so
                    // shares sum to 1; SDs 10 and 20 with universes of 100 each give div1 3000 and
                    // shares 1/3 and 2/3. RatioOrginal keeps the share because capping later
                    // rewrites STRRATIO.
                    s.STRRATIO = s.EstimatedStandardDeviation * s.EstimatedUniverseSize / div1;
                    s.RatioOrginal = s.STRRATIO;
                }

                TagB = new string[10, 10, 501];
                nb = new long[10, 10, 501];
                tb = new decimal[10, 10];
                z_k = new decimal[6];
                z_c = new decimal[10];
                // Used below to turn truncation by a cast into rounding up.
                eps = 0.0000001M;
                tmean = 0;
                tsd = 0;
                TAGC = new string[3];
                // *** Load the z constants
                z_k[0] = 0.01M;
                z_k[1] = 0.02M;
                z_k[2] = 0.05M;
                z_k[3] = 0.1M;
                z_k[4] = 0.15M;
                // z_k holds the target precision as a fraction of the mean, read as z_k[i - 1] for
                // precision row i; the custom entry is Precision_Custom / 100 when enabled and
                // 0.01 otherwise, a value the loop never reads because row 6 is then skipped.
                z_k[5] = IncludePrecision_Custom ? Precision_Custom/100 : 0.01M ; //Custom
                // z_c is indexed by the confidence loop variable k from 1 to 4, leaving z_c[0]
                // unused.
                z_c[1] = 1.281551565545M; //80%, z-value
                z_c[2] = 1.644853626951M; //90%,  z-value
                z_c[3] = 1.95996398454M; //95%,  z-value
                z_c[4] = 2.575829303549M; //99%,  z-value

                // Every stratum cell of every pair starts at -99, so pairs that are skipped can be
                // told apart from computed ones when the overall totals are summed later.
                for (int k = 1; k <= 4; k++)
                {
                    for (int j = 1; j <= 6; j++)
                    {
                        for (var i = 1; i <= Strata.Count; i++)
                        {
                            nb[j, k,i] = -99;
                        }
                    }
                }
                // k walks confidence levels 1..4 for 80, 90, 95 and 99 percent and i walks
                // precision rows 1..6 for 1, 2, 5, 10, 15 percent and custom; each nested check
                // passes unless the loop is on the one level or row whose switch is off, so k = 2
                // is skipped only when IncludeConfidenceLevel_90 is false.
                for (int k = 1; k <= 4; k++)
                {
                    if (k != 1 || IncludeConfidenceLevel_80)
                    {
                        if (k != 2 || IncludeConfidenceLevel_90)
                        {
                            if (k != 3 || IncludeConfidenceLevel_95)
                            {
                                if (k != 4 || IncludeConfidenceLevel_99)
                                {
                                    for (int i = 1; i <= 6; i++)
                                    {
                                        if (i != 1 || IncludePrecision_1)
                                        {
                                            if (i != 2 || IncludePrecision_2)
                                            {
                                                if (i != 3 || IncludePrecision_5)
                                                {
                                                    if (i != 4 || IncludePrecision_10)
                                                    {
                                                        if (i != 5 || IncludePrecision_15)
                                                        {
                                                            if (i != 6 || IncludePrecision_Custom)
                                                            {
                                                                //Load the STR ratios
                                                                foreach (var s in Strata)
                                                                {
                                                                    // Restores the starting shares, since capping for
                                                                    // the previous pair rewrote STRRATIO.
                                                                    s.STRRATIO = s.RatioOrginal;
                                                                }
                                                                decimal TOTALF = 0;
                                                                decimal TOTNEDETHETACALC = 0;
                                                                decimal TOTALVARTHETACALCWOUT = 0;
                                                                tmean = 0;
                                                                string TTBACK;

                                                                foreach (Stratum s in Strata)
                                                                {
                                                                    // MaxSW marks a stratum as capped at its universe
                                                                    // size; it is cleared so each pair starts with no
                                                                    // stratum capped.
                                                                    s.MaxSW = 0.0M;

                                                                    // With each stratum's weight being its fraction of
                                                                    // the total universe, TOTALF sums weight times SD,
                                                                    // TOTNEDETHETACALC sums weight times variance, and
                                                                    // tmean sums universe-weighted means before the
                                                                    // division below.
                                                                    TOTALF = TOTALF + s.EstimatedUniverseSize / div2 * s.EstimatedStandardDeviation;
                                                                    TOTNEDETHETACALC = TOTNEDETHETACALC + (s.EstimatedUniverseSize / div2) * (s.EstimatedStandardDeviation * s.EstimatedStandardDeviation);
                                                                    tmean += s.EstimatedMean * s.EstimatedUniverseSize;
                                                                }
                                                                tmean = tmean / div2;

                                                                foreach (var s in Strata)
                                                                {
                                                                    TOTALVARTHETACALCWOUT += s.EstimatedUniverseSize * (s.EstimatedMean * s.EstimatedMean + s.EstimatedStandardDeviation * s.EstimatedStandardDeviation);
                                                                }
                                                                // Combined standard deviation from the combined
                                                                // second moment: the universe-weighted sum of mean
                                                                // squared plus variance over the total universe,
                                                                // minus the squared combined mean. Two strata of 100
                                                                // each with means 10 and 20 and SD 0 give 250 - 225,
                                                                // so the result is 5.
                                                                tsd = Utility.Sqrt((TOTALVARTHETACALCWOUT / div2) - (tmean * tmean), null);

                                                                // Required total is (sum of weight × SD) squared
                                                                // over the squared target standard error, precision
                                                                // × mean / z, plus the weighted variance over the
                                                                // total universe. One stratum of universe 1000, SD
                                                                // 10 and mean 100, at 5 percent and about 1.96 for
                                                                // 95 percent: 100 / (2.551² + 0.1) = 100 / 6.608 ≈
                                                                // 15.13.
                                                                tb[i, k] = TOTALF * TOTALF / (z_k[i-1] * tmean / z_c[k] * (z_k[i - 1] * tmean / z_c[k]) + TOTNEDETHETACALC / div2);

                                                                for (var SC = 1; SC <= Strata.Count; SC++)
                                                                {
                                                                    // Share times total plus 1 minus eps, truncated by
                                                                    // the cast, rounds fractional allocations up but
                                                                    // leaves whole ones alone: 30.2 becomes 31, while an
                                                                    // exact 30 gives 30.9999999 and stays 30.
                                                                    nb[i, k, SC] = (long)(Strata[SC - 1].STRRATIO * tb[i, k] + 1 - eps);

                                                                    if (nb[i, k, SC] < 30) 
                                                                    {
                                                                        TAGC[1] = "Y";
                                                                    }
                                                                }

                                                                TTBC = 0;
                                                                tt = tb[i, k];
                                                                // Each pass caps any stratum whose allocation
                                                                // exceeds its universe, removes those units from the
                                                                // remaining total tt, adds the capped share to TTBC,
                                                                // and spreads tt over the uncapped strata by their
                                                                // share of 1 - TTBC. It repeats until a pass caps
                                                                // nothing, because redistribution can push another
                                                                // stratum over its universe.
                                                                while (true)
                                                                {
                                                                    TTBACK = "N";
                                                                    for (int ccc = 1; ccc <= Strata.Count; ccc++)
                                                                    {
                                                                        if (nb[i, k, ccc] > Strata[ccc - 1].EstimatedUniverseSize)
                                                                        {
                                                                            // A capped stratum takes its whole universe and its
                                                                            // share becomes universe over the first total;
                                                                            // because its allocation now equals its universe, a
                                                                            // later pass never caps it again.
                                                                            nb[i, k, ccc] = (long)Strata[ccc - 1].EstimatedUniverseSize;
                                                                            Strata[ccc - 1].MaxSW = 1.0M;
                                                                            TAGC[2] = "Y";
                                                                            TTBACK = "Y";
                                                                            TTBC = TTBC + Strata[ccc - 1].STRRATIO;
                                                                            tt = tt - Strata[ccc - 1].EstimatedUniverseSize;
                                                                            Strata[ccc - 1].STRRATIO = Strata[ccc - 1].EstimatedUniverseSize / tb[i, k];
                                                                        }
                                                                    }
                                                                    if (TTBACK == "N")
                                                                    {
                                                                        break;
                                                                    }

                                                                    for (int ccc = 1; ccc <= Strata.Count; ccc++)
                                                                    {
                                                                        if (Strata[ccc - 1].MaxSW == 0.0M)
                                                                        {
                                                                            decimal uncappedShare = Strata[ccc - 1].STRRATIO / (1.0M - TTBC);
                                                                            // Redistributed allocations are truncated by the
                                                                            // cast, with no plus one here, so a share of 0.6 of
                                                                            // a remaining 45 gives 27; the new share is recorded
                                                                            // against the first total tb.
                                                                            nb[i, k, ccc] = (long)(uncappedShare * tt);
                                                                            if (nb[i, k, ccc] < 30)
                                                                            {
                                                                                TAGC[1] = "Y";
                                                                            }
                                                                            Strata[ccc - 1].STRRATIO = nb[i, k, ccc] / tb[i, k];
                                                                        }
                                                                    }
                                                                    if (TTBACK != "Y")
                                                                    {
                                                                        break;
                                                                    }
                                                                    TTBACK = "N";
                                                                }

                                                                // allStrataCapped is the product of the 0 or 1 MaxSW
                                                                // markers, so it is 1 only when every stratum was
                                                                // capped, and then every stratum text becomes "---".
                                                                allStrataCapped = 1;
                                                                for (int ccc = 1; ccc <= Strata.Count; ccc++)
                                                                {
                                                                    allStrataCapped = allStrataCapped * Strata[ccc - 1].MaxSW;
                                                                    TagB[i, k, ccc] = "";
                                                                }

                                                                // A size of 30 or more is shown as the bare number,
                                                                // a size equal to the stratum universe gets " (#)",
                                                                // one under 30 gets " (*)", and both conditions give
                                                                // " (*,#)"; zero or negative sizes show "---" and
                                                                // the -99 marker shows an empty string. TagB keeps
                                                                // the suffix alone.
                                                                for (int ccc = 1; ccc <= Strata.Count; ccc++)
                                                                {
                                                                    if (allStrataCapped == 1)
                                                                    {
                                                                        sb[i, k, ccc] = "---";
                                                                    }
                                                                    else if (nb[i, k, ccc] > 0)
                                                                    {
                                                                        if (nb[i, k, ccc] >= 30)
                                                                        {
                                                                            if (nb[i, k, ccc] != Strata[ccc - 1].EstimatedUniverseSize)
                                                                            {
                                                                                sb[i, k, ccc] = nb[i, k, ccc].ToString();
                                                                            }
                                                                            else
                                                                            {
                                                                                sb[i, k, ccc] = nb[i, k, ccc].ToString() + " (#)";
                                                                                TagB[i, k, ccc] = " (#)";
                                                                            }
                                                                        }
                                                                        if (nb[i, k, ccc] < 30)
                                                                        {
                                                                            if (nb[i, k, ccc] != Strata[ccc - 1].EstimatedUniverseSize)
                                                                            {
                                                                                sb[i, k, ccc] = nb[i, k, ccc] + " (*)";
                                                                                TagB[i, k, ccc] = " (*)";
                                                                            }
                                                                            else
                                                                            {
                                                                                sb[i, k, ccc] = nb[i, k, ccc] + " (*,#)";
                                                                                TagB[i, k, ccc] = " (*,#)";
                                                                            }
                                                                        }
                                                                    }
                                                                    else if (nb[i, k, ccc] == -99)
                                                                    {
                                                                        sb[i, k, ccc] = "";
                                                                    }
                                                                    else
                                                                    {
                                                                        sb[i, k, ccc] = "---";
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Runs for every precision row of an enabled level,
                                        // including rows whose switch is off. The requirement is
                                        // replaced by the sum of the stratum allocations; an
                                        // uncomputed row sums the -99 markers, for example -297
                                        // for three strata, and gets empty text, while a positive
                                        // sum under 30 gets " (*)".
                                        tb[i, k] = 0;
                                        for (int SC = 1; SC <= Strata.Count; SC++)
                                        {  
                                            tb[i, k] = tb[i, k] + nb[i, k, SC];
                                        }
                                        if (tb[i, k] >= 30)
                                        {
                                            xb[i, k] = tb[i, k].ToString();
                                        }
                                        else if (tb[i, k] > 0)
                                        {
                                            xb[i, k] = tb[i, k] + " (*)";
                                        }
                                        else
                                        {
                                            xb[i, k] = "";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // tmean and tsd do not depend on precision or confidence, so the values left by
                // the last computed pair stand for all of them; if nothing was computed they stay
                // 0.
                decimal mmean= tmean;
                decimal ssd = tsd;
                decimal tsize = div2;
                // DS receives the list whose Stratum objects are filled with result texts below.
                DS.Strata = Strata;
                DS.TotalMean = mmean;
                DS.TotalStdDeviation = ssd;
                DS.TotalUniverse = tsize;
                // All warnings start false and only text found in enabled cells can raise them;
                // the rounding warning is set only by the known-total mode.
                DS.SampleSizeGreaterThanUniverseWarning = false;
                DS.SampleSizeUnderThirtyWarning = false;
                DS.SampleSizeRoundingWarning = false;

                // For each stratum, copies the texts of all 24 pairs, then sets the warnings from
                // "*" and "#" found in enabled cells. The include checks matter because cells of
                // skipped pairs are never filled and stay null, so calling Contains on them would
                // throw NullReferenceException.
                for (int CCC = 1; CCC <= Strata.Count; CCC++) 
                    {
                        Strata[CCC-1].ConfidenceLimit_EightyPercent.Precision_OnePercent.STRSAMPLESIZETEXT = sb[1, 1, CCC];
                        Strata[CCC-1].ConfidenceLimit_EightyPercent.Precision_TwoPercent.STRSAMPLESIZETEXT = sb[2, 1, CCC];
                        Strata[CCC-1].ConfidenceLimit_EightyPercent.Precision_FivePercent.STRSAMPLESIZETEXT = sb[3, 1, CCC];
                        Strata[CCC-1].ConfidenceLimit_EightyPercent.Precision_TenPercent.STRSAMPLESIZETEXT = sb[4, 1, CCC];
                        Strata[CCC-1].ConfidenceLimit_EightyPercent.Precision_FifteenPercent.STRSAMPLESIZETEXT = sb[5, 1, CCC];
                        Strata[CCC-1].ConfidenceLimit_EightyPercent.Precision_CustomPercent.STRSAMPLESIZETEXT = sb[6, 1, CCC];
                     
                        if (IncludeConfidenceLevel_80)
                        {
                        if (IncludePrecision_1)
                        {
                            if (sb[1, 1, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                            if (sb[1, 1, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                        }
                        if (IncludePrecision_2)
                        {
                            if (sb[2, 1, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                            if (sb[2, 1, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                        }
                        if (IncludePrecision_5)
                        {
                            if (sb[3, 1, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                            if (sb[3, 1, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                        }
                        if (IncludePrecision_10)
                        {
                            if (sb[4, 1, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                            if (sb[4, 1, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                        }
                        if (IncludePrecision_15)
                        {
                            if (sb[5, 1, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                            if (sb[5, 1, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                        }
                        if (IncludePrecision_Custom)
                        {
                            if (sb[6, 1, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                            if (sb[6, 1, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                        }
                    }

                        // Same copy and warning scan for the 90 percent level, which is column 2
                        // of sb.
                        Strata[CCC-1].ConfidenceLimit_NinetyPercent.Precision_OnePercent.STRSAMPLESIZETEXT = sb[1, 2, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyPercent.Precision_TwoPercent.STRSAMPLESIZETEXT = sb[2, 2, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyPercent.Precision_FivePercent.STRSAMPLESIZETEXT = sb[3, 2, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyPercent.Precision_TenPercent.STRSAMPLESIZETEXT = sb[4, 2, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyPercent.Precision_FifteenPercent.STRSAMPLESIZETEXT = sb[5, 2, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyPercent.Precision_CustomPercent.STRSAMPLESIZETEXT = sb[6, 2, CCC];
 
                    
                        if (IncludeConfidenceLevel_90)
                        {
                                if (IncludePrecision_1)
                                {
                                if (sb[1, 2, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                                if (sb[1, 2, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                                }
                                if (IncludePrecision_2)
                                {
                                if (sb[2, 2, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                                if (sb[2, 2, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                                }
                                if (IncludePrecision_5)
                                {
                                if (sb[3, 2, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                                if (sb[3, 2, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                                }
                                if (IncludePrecision_10)
                                {
                                if (sb[4, 2, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                                if (sb[4, 2, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                                }
                                if (IncludePrecision_15)
                                {
                                if (sb[5, 2, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                                if (sb[5, 2, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                                }
                                if (IncludePrecision_Custom)
                                {
                                if (sb[6, 2, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                                if (sb[6, 2, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                            }
                        }
                    
                        // Same copy and warning scan for the 95 percent level, column 3 of sb.
                        Strata[CCC-1].ConfidenceLimit_NinetyFivePercent.Precision_OnePercent.STRSAMPLESIZETEXT = sb[1, 3, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyFivePercent.Precision_TwoPercent.STRSAMPLESIZETEXT = sb[2, 3, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyFivePercent.Precision_FivePercent.STRSAMPLESIZETEXT = sb[3, 3, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyFivePercent.Precision_TenPercent.STRSAMPLESIZETEXT = sb[4, 3, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyFivePercent.Precision_FifteenPercent.STRSAMPLESIZETEXT = sb[5, 3, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyFivePercent.Precision_CustomPercent.STRSAMPLESIZETEXT = sb[6, 3, CCC];
                    
                    
                        if (IncludeConfidenceLevel_95)
                        {
                        if (IncludePrecision_1)
                        {
                            if (sb[1, 3, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                            if (sb[1, 3, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                        }
                        if (IncludePrecision_2)
                        {
                            if (sb[2, 3, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                            if (sb[2, 3, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                        }
                        if (IncludePrecision_5)
                        {
                            if (sb[3, 3, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                            if (sb[3, 3, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                        }
                        if (IncludePrecision_10)
                        {
                            if (sb[4, 3, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                            if (sb[4, 3, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                        }
                        if (IncludePrecision_15)
                        {
                            if (sb[5, 3, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                            if (sb[5, 3, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                        }
                        if (IncludePrecision_Custom)
                        {
                            if (sb[6, 3, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                            if (sb[6, 3, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                        }
                    }
                    
                        // Same copy and warning scan for the 99 percent level, column 4 of sb.
                        Strata[CCC-1].ConfidenceLimit_NinetyNinePercent.Precision_OnePercent.STRSAMPLESIZETEXT = sb[1, 4, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyNinePercent.Precision_TwoPercent.STRSAMPLESIZETEXT = sb[2, 4, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyNinePercent.Precision_FivePercent.STRSAMPLESIZETEXT = sb[3, 4, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyNinePercent.Precision_TenPercent.STRSAMPLESIZETEXT = sb[4, 4, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyNinePercent.Precision_FifteenPercent.STRSAMPLESIZETEXT = sb[5, 4, CCC];
                        Strata[CCC-1].ConfidenceLimit_NinetyNinePercent.Precision_CustomPercent.STRSAMPLESIZETEXT = sb[6, 4, CCC];
                    
                    
                        if (IncludeConfidenceLevel_99)
                        {
                                if (IncludePrecision_1)
                                {
                                if (sb[1, 4, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                                if (sb[1, 4, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                                }
                                if (IncludePrecision_2)
                                {
                                if (sb[2, 4, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                                if (sb[2, 4, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                                }
                                if (IncludePrecision_5)
                                {
                                if (sb[3, 4, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                                if (sb[3, 4, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                                }
                                if (IncludePrecision_10)
                                {
                                if (sb[4, 4, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                                if (sb[4, 4, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                                }
                                if (IncludePrecision_15)
                                {
                                if (sb[5, 4, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                                if (sb[5, 4, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                                }
                                if (IncludePrecision_Custom)
                                {
                                if (sb[6, 4, CCC].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                                if (sb[6, 4, CCC].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                                }
                        }
                }
                
                // Overall totals for each pair; entries of skipped levels stay null and entries of
                // skipped precision rows within an enabled level hold an empty string.
                DS.OverallConfidenceLimit_EightyPercent.Precision_OnePercent.STRSAMPLESIZETEXT = xb[1,1];
                DS.OverallConfidenceLimit_EightyPercent.Precision_TwoPercent.STRSAMPLESIZETEXT = xb[2, 1];
                DS.OverallConfidenceLimit_EightyPercent.Precision_FivePercent.STRSAMPLESIZETEXT = xb[3, 1];
                DS.OverallConfidenceLimit_EightyPercent.Precision_TenPercent.STRSAMPLESIZETEXT = xb[4, 1];
                DS.OverallConfidenceLimit_EightyPercent.Precision_FifteenPercent.STRSAMPLESIZETEXT = xb[5, 1];
                DS.OverallConfidenceLimit_EightyPercent.Precision_CustomPercent.STRSAMPLESIZETEXT = xb[6, 1];
                DS.OverallConfidenceLimit_NinetyPercent.Precision_OnePercent.STRSAMPLESIZETEXT = xb[1,2];
                DS.OverallConfidenceLimit_NinetyPercent.Precision_TwoPercent.STRSAMPLESIZETEXT = xb[2, 2];
                DS.OverallConfidenceLimit_NinetyPercent.Precision_FivePercent.STRSAMPLESIZETEXT = xb[3, 2];
                DS.OverallConfidenceLimit_NinetyPercent.Precision_TenPercent.STRSAMPLESIZETEXT = xb[4, 2];
                DS.OverallConfidenceLimit_NinetyPercent.Precision_FifteenPercent.STRSAMPLESIZETEXT = xb[5, 2];
                DS.OverallConfidenceLimit_NinetyPercent.Precision_CustomPercent.STRSAMPLESIZETEXT = xb[6, 2];
                DS.OverallConfidenceLimit_NinetyFivePercent.Precision_OnePercent.STRSAMPLESIZETEXT = xb[1,3];
                DS.OverallConfidenceLimit_NinetyFivePercent.Precision_TwoPercent.STRSAMPLESIZETEXT = xb[2, 3];
                DS.OverallConfidenceLimit_NinetyFivePercent.Precision_FivePercent.STRSAMPLESIZETEXT = xb[3, 3];
                DS.OverallConfidenceLimit_NinetyFivePercent.Precision_TenPercent.STRSAMPLESIZETEXT = xb[4, 3];
                DS.OverallConfidenceLimit_NinetyFivePercent.Precision_FifteenPercent.STRSAMPLESIZETEXT = xb[5, 3];
                DS.OverallConfidenceLimit_NinetyFivePercent.Precision_CustomPercent.STRSAMPLESIZETEXT = xb[6, 3];
                DS.OverallConfidenceLimit_NinetyNinePercent.Precision_OnePercent.STRSAMPLESIZETEXT = xb[1,4];
                DS.OverallConfidenceLimit_NinetyNinePercent.Precision_TwoPercent.STRSAMPLESIZETEXT = xb[2, 4];
                DS.OverallConfidenceLimit_NinetyNinePercent.Precision_FivePercent.STRSAMPLESIZETEXT = xb[3, 4];
                DS.OverallConfidenceLimit_NinetyNinePercent.Precision_TenPercent.STRSAMPLESIZETEXT = xb[4, 4];
                DS.OverallConfidenceLimit_NinetyNinePercent.Precision_FifteenPercent.STRSAMPLESIZETEXT = xb[5, 4];
                DS.OverallConfidenceLimit_NinetyNinePercent.Precision_CustomPercent.STRSAMPLESIZETEXT = xb[6, 4];


            }
            else if (TotalSampleSizeKnown == SampleSizeStratifedTotalSampleType.SampleSizeKnown) //Sample size known
            {
                // Known-total mode: the given TotalSampleSize is split across strata once, and the
                // precision that split achieves is reported for each of the four confidence
                // levels.
                var div1 = Strata.Sum(s => s.EstimatedStandardDeviation * s.EstimatedUniverseSize); //f
                var div2 = Strata.Sum(s => s.EstimatedUniverseSize); //N
                string[,,] sb = new string[10, 10, 501]; //equivalent to matrix in VBA & RS
                long[,,] nb = new long[10, 10, 501];
                string[,,] TagB = new string[10, 10, 501];
                decimal[,] tb = new decimal[10, 10];
                string[] TAGC = new string[3];
                decimal tmean = 0;
                decimal tsd = 0;
                decimal eps = 0.0000001M;
                decimal[] overallPrecision = new decimal[4];
                decimal[] z_c = new decimal[10];
                z_c[1] = 1.281551565545M; // z-value for 80%
                z_c[2] = 1.644853626951M; // z-value for 90%
                z_c[3] = 1.95996398454M; // z-value for 95%
                z_c[4] = 2.575829303549M; // z-value for 99%

                // Same starting shares as the unknown mode, with MaxSW cleared and the
                // universe-weighted mean accumulated in the same pass.
                foreach (Stratum s in Strata)
                {
                    s.MaxSW = 0.0M;
                    s.STRRATIO = s.EstimatedStandardDeviation * s.EstimatedUniverseSize / div1;
                    s.RatioOrginal = s.STRRATIO;
                    tmean = tmean + s.EstimatedMean * s.EstimatedUniverseSize;
                }
                tmean = tmean / div2;

                decimal t2 = 0;
                foreach (Stratum s in Strata)
                {
                    t2 = t2 + s.EstimatedUniverseSize*(s.EstimatedMean*s.EstimatedMean + s.EstimatedStandardDeviation*s.EstimatedStandardDeviation);
                }
                // Combined standard deviation from the combined second moment, computed as in the
                // unknown mode.
                tsd = Utility.Sqrt((t2 / div2) - (tmean * tmean), null);

                // The requested total takes the place of a computed requirement; only cell [1, 1]
                // of the arrays is used in this mode.
                tb[1, 1] = TotalSampleSize;
                for (int i = 1; i <= Strata.Count; i++)
                {
                    // Rounded up as in the unknown mode: a share of 1/3 of 100 gives 33.33, which
                    // becomes 34.
                    nb[1, 1, i] = (long)(Strata[i - 1].STRRATIO * tb[1, 1] + 1 - eps);
                    if (nb[1, 1, i] < 30)
                    {
                        TAGC[1] = "Y";
                    }
                }

                //When the sample exceeds every stratum, the whole universe is taken
                bool allStrataExceeded = true;
                // The scan stops at the first stratum whose allocation fits its universe;
                // totalUniverseSize is complete only when no stratum fits, which is the only case
                // that reads it.
                decimal totalUniverseSize = 0;
                for (int i = 1; i <= Strata.Count; i++)
                {
                    if (nb[1, 1, i] <= Strata[i - 1].EstimatedUniverseSize)
                    {
                        allStrataExceeded = false;
                        break;
                    }
                    totalUniverseSize = totalUniverseSize + Strata[i - 1].EstimatedUniverseSize;
                }
                // Every stratum then takes its whole universe and TotalSampleSize drops to the
                // total universe, so a request of 500 whose allocations exceed universes of 100
                // and 200 becomes 300.
                if (allStrataExceeded)
                {
                    TAGC[2] = "Y";
                    for (int i = 1; i <= Strata.Count; i++)
                    {
                        nb[1, 1, i] = (long)Strata[i - 1].EstimatedUniverseSize;
                        if (nb[1, 1, i] < 30)
                        {
                            TAGC[1] = "Y";
                        }
                        Strata[i-1].STRRATIO = Strata[i - 1].EstimatedUniverseSize / totalUniverseSize;
                        if (nb[1, 1, i] > 30)
                        {
                            sb[1, 1, i] = Strata[i - 1].EstimatedUniverseSize + " (#)";
                            TagB[1, 1, i] = " (#)";
                        }
                        else
                        {
                            sb[1, 1, i] = Strata[i - 1].EstimatedUniverseSize + " (*,#)";
                            TagB[1, 1, i] = " (*,#)";
                        }
                    }
                    TotalSampleSize = totalUniverseSize;
                    // Processing continues below, so the report data, the text file and the
                    // navigation use these full-universe allocations.
                }

                // Same capping loop as the unknown mode, with TOTALWATLE holding the capped
                // shares. After the all-exceeded case every allocation already equals its
                // universe, so the first pass caps nothing and the loop ends at once.
                decimal TOTALWATLE = 0;
                string TTBACK = "N";
                decimal tt = tb[1, 1];
                while (true)
                {
                    for (int i = 1; i <= Strata.Count; i++)
                    {
                        if (nb[1, 1, i] > Strata[i-1].EstimatedUniverseSize)
                        {
                            nb[1, 1, i] = (long)(Strata[i - 1].EstimatedUniverseSize);
                            if (nb[1, 1, i] < 30)
                            {
                                TAGC[1] = "Y";
                            }
                            Strata[i-1].MaxSW = 1;
                            TTBACK = "Y";
                            TAGC[2] = "Y";
                            TOTALWATLE = TOTALWATLE + Strata[i-1].STRRATIO;
                            tt = tt - Strata[i-1].EstimatedUniverseSize;
                            Strata[i - 1].STRRATIO = nb[1, 1, i] / tb[1, 1];
                        }
                    }
                    if (TTBACK == "N")
                    {
                        break;
                    }
                    for (int i = 1; i <= Strata.Count; i++)
                    {
                        if (Strata[i-1].MaxSW == 0)
                        {
                            // Uncapped strata split the remaining total by their share of the
                            // uncapped part, truncated by the cast.
                            decimal uncappedShare = Strata[i-1].STRRATIO / (1.0M - TOTALWATLE);
                            nb[1, 1, i] = (long)(uncappedShare * tt);
                            if (nb[1, 1, i] < 30)
                            {
                                TAGC[1] = "Y";
                            }
                            Strata[i-1].STRRATIO = nb[1, 1, i] / tb[1, 1];
                        }
                    }
                    if (TTBACK != "Y")
                    {
                        break;
                    }
                    TTBACK = "N";
                }

                // allStrataCapped equals 1 only when every stratum is capped, and then every
                // stratum text becomes "---".
                decimal allStrataCapped = 1;
                decimal standardError;
                decimal finiteCorrection;
                decimal stratumError;
                decimal overallError = 0;
                foreach (Stratum s in Strata)
                {
                    allStrataCapped = allStrataCapped * s.MaxSW;
                }
                // Each stratum's standard error is SD over the square root of its sample, times
                // the finite population correction sqrt(1 - n / N); squared and weighted by the
                // square of the stratum's fraction of the universe, it adds to the overall
                // variance. A sample of 0 gives a standard error of 0, and a sample equal to the
                // universe gives a correction of 0.
                for (int j = 1; j <= Strata.Count; j++)
                {
                    if (nb[1, 1, j] > 0)
                    {
                        standardError = Strata[j - 1].EstimatedStandardDeviation / Utility.Sqrt(nb[1, 1, j], null);
                    }
                    else
                    {
                        standardError = 0;
                    }
                    finiteCorrection = Utility.Sqrt(1 - nb[1, 1, j] / Strata[j - 1].EstimatedUniverseSize, null);
                    stratumError = standardError * finiteCorrection;
                    overallError = overallError + Strata[j - 1].EstimatedUniverseSize / div2 * (Strata[j - 1].EstimatedUniverseSize / div2) * (stratumError * stratumError);

                    // Same labels as the unknown mode, applied to the single cell [1, 1].
                    if (allStrataCapped == 1)
                    {
                        sb[1, 1, j] = "---";
                    }
                    else if (nb[1, 1, j] > 0)
                    {
                        if (nb[1, 1, j] >= 30)
                        {
                            if (nb[1, 1, j] != Strata[j - 1].EstimatedUniverseSize)
                            {
                                sb[1, 1, j] = nb[1, 1, j].ToString();
                            }
                            else
                            {
                                sb[1, 1, j] = nb[1, 1, j] + " (#)";
                                TagB[1, 1, j] = " (#)";
                            }
                        }
                        else if (nb[1, 1, j] < 30)
                        {
                            if (nb[1, 1, j] != Strata[j - 1].EstimatedUniverseSize)
                            {
                                sb[1, 1, j] = nb[1, 1, j] + " (*)";
                                TagB[1, 1, j] = " (*)";
                            }
                            else
                            {
                                sb[1, 1, j] = nb[1, 1, j] + " (*,#)";
                                TagB[1, 1, j] = " (*,#)";
                            }
                        }
                    }
                    else if (nb[1, 1, j] == -99)
                    {
                        sb[1, 1, j] = "";
                    }
                    else
                    {
                        sb[1, 1, j] = "---";
                    }
                }
                overallError = Utility.Sqrt(overallError, null);

                // Overall precision is z times the overall standard error over the combined mean,
                // as a fraction of it: one stratum of universe 1000, SD 10, mean 100 and sample
                // 100 gives standard error 1 times sqrt(0.9) ≈ 0.949, and at 95 percent 1.96 ×
                // 0.949 / 100 ≈ 0.0186. Index n - 1 maps z_c[1..4] onto the four report slots.
                for (int n = 1; n <= 4; n++)
                {
                    overallPrecision[n - 1] = z_c[n] * overallError / tmean;
                }

                DS.Strata = Strata;
                // TotalSampleSize may already have been lowered to the total universe in the
                // all-exceeded case.
                DS.TotalSampleSize = TotalSampleSize;
                DS.TotalMean = tmean;
                DS.TotalStdDeviation = tsd;
                DS.TotalUniverse = div2;
                DS.OverallConfidenceLimit_EightyPercent.Precision_Percent = overallPrecision[0];
                DS.OverallConfidenceLimit_NinetyPercent.Precision_Percent = overallPrecision[1];
                DS.OverallConfidenceLimit_NinetyFivePercent.Precision_Percent = overallPrecision[2];
                DS.OverallConfidenceLimit_NinetyNinePercent.Precision_Percent = overallPrecision[3];
                DS.SampleSizeUnderThirtyWarning = false;
                DS.SampleSizeGreaterThanUniverseWarning = false;
                // Copies each stratum's text, warning markers and numeric size; every sb[1, 1, j]
                // was assigned in the labelling loop, so none of them is null here.
                for (int j = 1; j <= Strata.Count; j++)
                {
                    Strata[j - 1].SampleSize_Text = sb[1, 1, j];
                    if (sb[1, 1, j].Contains("*")) { DS.SampleSizeUnderThirtyWarning = true; }
                    if (sb[1, 1, j].Contains("#")) { DS.SampleSizeGreaterThanUniverseWarning = true; }
                    Strata[j - 1].SampleSize = nb[1, 1, j];
                }
                // Rounding up each allocation can make the actual total differ from the request,
                // which raises the rounding warning: shares 0.302 and 0.698 of 100 give 31 and 70,
                // totalling 101.
                DS.ActualTotalSampleSize = Strata.Sum(s => s.SampleSize);
                for (int j = 1; j <= Strata.Count; j++)
                {
                    // Each stratum's share of the actual total, set to 0 when the actual total is
                    // 0 so no division by zero occurs.
                    Strata[j - 1].SampleSizeRatio = DS.ActualTotalSampleSize > 0 ? Strata[j - 1].SampleSize / (decimal)DS.ActualTotalSampleSize : 0;
                }
                if (DS.ActualTotalSampleSize != TotalSampleSize)
                {
                    DS.SampleSizeRoundingWarning = true;
                }
                else
                {
                    DS.SampleSizeRoundingWarning = false;
                }
            }

            // Timestamp and text-output settings carried into the report data.
            DS.LogTime = DateTime.Now;
            DS.TextFileOutput = TextFileOutput;
            DS.TextFileOutputPath = TextFileOutputPath;

            // The template matches the mode; File.WriteAllText replaces any existing file at the
            // path, and any I/O exception leaves Process before navigation happens.
            if (TextFileOutput)
            {
                if (TotalSampleSizeKnown == SampleSizeStratifedTotalSampleType.SampleSizeKnown)
                {
                    var transform = new RatStats.Module.Infastructure.Reports.SampleSizeDetermination.VariableForStratifiedKnown_TXT(DS);
                    string resultsForTextFile = transform.TransformText();
                    File.WriteAllText(TextFileOutputPath, resultsForTextFile);
                }
                else if (TotalSampleSizeKnown == SampleSizeStratifedTotalSampleType.SampleSizeUnknown)
                {
                    var transform = new VariableForStratifiedUnknown_TXT(DS);
                    string resultsForTextFile = transform.TransformText();
                    File.WriteAllText(TextFileOutputPath, resultsForTextFile);
                }
            }

            // The report view receives the filled DS under the ReportData key.
            var navParameters = new NavigationParameters();
            navParameters.Add("ReportData", DS);
            MyRegionManager.RequestNavigate("PrimaryPageRegion", "SampleSizeDetermination.VariableForStratifiedReportView", navParameters);
        }

        public bool ReadyToProceed()
        {
            // A fresh list each call, so messages from an earlier check disappear; it goes to the
            // field directly, so the notifications at the end are what update the view.
            _Errors = new List<ReadyToProceedError>();
            bool _IsReady = true;

            // Formatting errors counted in the strata rows come first in the list.
            if (MyStrataDataErrors > 0)
            {
                _IsReady = false;
                _Errors.Add(new ReadyToProceedError("StatumListView", "Strata Data rows have formatting errors that you must correct"));
            }

            // The custom precision limit applies only in the unknown-total mode, where the custom
            // row feeds z_k; 0 and values over 100 are rejected, while 100 itself passes.
            if (TotalSampleSizeKnown == SampleSizeStratifedTotalSampleType.SampleSizeUnknown && IncludePrecision_Custom)
            {
                if (Precision_Custom <= 0 || Precision_Custom > 100)
                {
                    _IsReady = false;
                    _Errors.Add(new ReadyToProceedError("CustomPrecisionTextBox", "The custom precision level must be a postive number equal to or less than 100"));
                }
            }
            // Each kind of stratum problem is recorded once however many rows share it, so five
            // rows with a zero mean add a single message; an empty Strata list passes all four
            // checks.
            bool stratumError = false;
            bool meanError = false;
            bool stdDevError = false;
            bool frameError = false;
            foreach (Stratum s in Strata)
            {
                if (s.Name == null || s.Name.Length == 0)
                {
                    stratumError = true;
                }
                if (s.EstimatedMean <= 0)
                {
                    meanError = true;
                }
                if (s.EstimatedStandardDeviation <= 0)
                {
                    stdDevError = true;
                }
                if (s.EstimatedUniverseSize <= 0)
                {
                    frameError = true;
                }
            }

            if (stratumError)
            {
                _IsReady = false;
                _Errors.Add(new ReadyToProceedError("StatumListView", "Strata Data rows have formatting errors. Stratum name must be provided"));
            }
            if (meanError)
            {
                _IsReady = false;
                _Errors.Add(new ReadyToProceedError("StatumListView", "Strata Data rows have formatting errors. Estimated mean must be greater than zero"));
            }
            if (stdDevError)
            {
                _IsReady = false;
                _Errors.Add(new ReadyToProceedError("StatumListView", "Strata Data rows have formatting errors. Estimated standard deviation must be greater than zero"));
            }
            if (frameError)
            {
                _IsReady = false;
                _Errors.Add(new ReadyToProceedError("StatumListView", "Strata Data rows have formatting errors. Estimated frame size must be greater than zero"));
            }

            // At least one confidence level is required in both modes.
            if (!IncludeConfidenceLevel_80 && !IncludeConfidenceLevel_90 && !IncludeConfidenceLevel_95 && !IncludeConfidenceLevel_99)
            {
                _IsReady = false;
                _Errors.Add(new ReadyToProceedError("ConfidenceLevelBorder", "You must select at least one confidence level."));
            }

            // The precision requirement applies only when the total is unknown, because the
            // known-total branch of Process reads no precision switch.
            if (TotalSampleSizeKnown == SampleSizeStratifedTotalSampleType.SampleSizeUnknown)
            {
                if (!IncludePrecision_1 && !IncludePrecision_2 && !IncludePrecision_5 && !IncludePrecision_10 && !IncludePrecision_15 && !IncludePrecision_Custom)
                {
                    _IsReady = false;
                    _Errors.Add(new ReadyToProceedError("PrecisionBorder", "You must select at least one precision level."));
                }
            }

            if (TextFileOutput)
            {
                // String equality is exact and case-sensitive; with no file loaded
                // TextFileInputPath is empty, and a path chosen in the save dialog is never empty,
                // so the two cannot match.
                if (TextFileOutputPath == TextFileInputPath)
                {
                    _IsReady = false;
                    _Errors.Add(new ReadyToProceedError("TextFileOutput", "Your text file output would overwrite your strata input file"));
                }
            }

            // Both names are raised because _Errors was replaced without going through the setter.
            OnPropertyChanged("Errors");
            OnPropertyChanged("ErrorsWithText");

            return _IsReady;
        }


        public void LoadStrataData()
        {
            OpenFileDialog ofdlg = new OpenFileDialog();
            ofdlg.DefaultExt = ".txt";
            ofdlg.AddExtension = true;
            ofdlg.Filter = "Text File (*.txt)|*.txt|Dat File (*.dat)|*.dat";
            bool? result = ofdlg.ShowDialog();

            // A cancelled dialog leaves every field as it was.
            if (result == true)
            {
                // Each line is split on spaces and tabs; consecutive delimiters produce empty
                // fields, which are filtered out right after reading.
                TextFieldParser MyReader = new TextFieldParser(@ofdlg.FileName);
                MyReader.TextFieldType = FieldType.Delimited; //Reads text files that are either space or tab delimited
                MyReader.Delimiters = new string[] { " ", "\t" }; //EXPECT SPACE, tab DELIMITERS
                string[] RealStrataData;
                int Index = 1;
                List<Stratum> tempStrata = new List<Stratum>();

                while (!MyReader.EndOfData)
                {
                    try
                    {
                        MyReader.TrimWhiteSpace = true;
                        RealStrataData = MyReader.ReadFields();
                        RealStrataData = RealStrataData.Where(a => a != "").ToArray();  //WITHOUT THIS LINE, IT WILL THINK EVERY TAB IS A NEW FIELD
                        int Count = RealStrataData.Count();
                        // A row needs at least four fields; a shorter one is thrown as
                        // IndexOutOfRangeException so the catch below reports it as missing data.
                        if (Count < 4)
                        {
                            throw new IndexOutOfRangeException();
                        }
                        Stratum S = new Stratum(Index);
                        // The last three fields are mean, SD and universe size, and everything
                        // before them is rejoined with single spaces as the name, so "North Region
                        // 120.5 30 4000" yields the name "North Region".
                        S.Name = string.Join(" ", RealStrataData.Take(Count - 3));
                        // NumberStyles.Any parses with the current culture and accepts group
                        // separators and currency symbols, so the comma-grouped numbers
                        // SaveStrataData writes read back.
                        S.EstimatedMean = Decimal.Parse(RealStrataData[Count - 3], System.Globalization.NumberStyles.Any);
                        S.EstimatedStandardDeviation = Decimal.Parse(RealStrataData[Count - 2], System.Globalization.NumberStyles.Any);
                        S.EstimatedUniverseSize = Decimal.Parse(RealStrataData[Count - 1], System.Globalization.NumberStyles.Any);
                        tempStrata.Add(S);

                        // Index is the number of rows parsed plus one and numbers the next
                        // Stratum; reading stops after the 500th row, the same limit
                        // NumberOfStrata enforces, and any later rows are ignored.
                        Index++;
                        if (Index > 500)
                        {
                            break;
                        }
                    }
                    catch (FormatException)
                    {
                        // The row number is Index, the 1-based position of the failing row among
                        // the rows read.
                        throw new Exception("Invalid Number in Row " + Index + " of the data file. Correct the issue and try processing the data file again.");
                    }
                    catch (IndexOutOfRangeException)
                    {
                        throw new Exception("Missing Data in Row " + Index + " of the data file. Correct the issue and try processing the data file again.");
                    }
                    catch (Exception e)
                    {
                        // Any other failure is rethrown as a plain Exception carrying only its
                        // message; on every error path Strata is left unchanged, because the new
                        // list is assigned only after the whole file has been parsed.
                        throw new Exception(e.Message);
                    }
                }
                // A file without rows is rejected, so this method never leaves Strata empty.
                if (tempStrata.Count == 0)
                {
                    throw new Exception("No data rows were found in the data file. Correct the issue and try processing the data file again.");
                }
                // Clears the row-error counter that ReadyToProceed and SaveStrataData check.
                MyStrataDataErrors = 0;
                Strata = tempStrata;
                // The backing field is set directly so the NumberOfStrata setter does not rebuild
                // the freshly loaded list; its change is raised by hand, and Index - 1 equals the
                // number of rows loaded.
                _NumberOfStrata = Index - 1;
                OnPropertyChanged("NumberOfStrata");
                // Remembered so ReadyToProceed can refuse a text report path equal to this file;
                // ReadyToProceed then revalidates the loaded rows at once.
                TextFileInputPath = ofdlg.FileName;
                ReadyToProceed();
            }
        }

        public void SaveStrataData()
        {
            // The error list is refreshed first, but only the strata formatting counter blocks
            // saving; other validation errors, such as a zero mean, do not stop the file from
            // being written.
            ReadyToProceed();
            if (MyStrataDataErrors > 0)
            {
                throw new Exception("Correct the formatting issues in the strata data before you save.");
            }

            SaveFileDialog spdlg = new SaveFileDialog();
            spdlg.DefaultExt = ".txt";
            spdlg.AddExtension = true;
            spdlg.Filter = "Text File (*.txt)|*.txt| Dat File (*.dat)|*.dat";
            bool? result = spdlg.ShowDialog();

            if (result == true)
            {
                using (StreamWriter file = new StreamWriter(spdlg.FileName))
                {
                    foreach (Stratum s in Strata)
                    {
                        // One line of right-aligned columns per stratum: name to 4, mean with two
                        // decimals to 13, SD to 14 and universe rounded to a whole number to 14;
                        // n0 has no effect on a string name and longer values are not cut. Name A,
                        // mean 1234.5, SD 10, universe 4000 give "   A     1,234.50         10.00
                        // 4,000" with comma grouping, which LoadStrataData reads back.
                        string strataInfo = string.Format("{0:n0}",s.Name).PadLeft(4) + string.Format("{0:n2}", s.EstimatedMean).PadLeft(13) + string.Format("{0:n2}", s.EstimatedStandardDeviation).PadLeft(14) + string.Format("{0:n0}", s.EstimatedUniverseSize).PadLeft(14);
                        file.WriteLine(strataInfo);
                    }
                }
            }
        }
    }
}
