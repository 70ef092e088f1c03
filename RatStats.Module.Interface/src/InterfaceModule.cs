/*
 * Maps each navigation name to a factory for its screen. Each factory builds a fresh view around a
 * fresh view model, and all view models get the region manager given to the constructor. Names
 * follow "Area.ScreenName", and every task but FrameDistribution has both an input view and a
 * ReportView. Looking up a missing name with the dictionary indexer throws KeyNotFoundException,
 * so a new screen needs its entry here under the exact name it is navigated by.
 */
using System;
using System.Collections.Generic;
using Prism.Regions;
using RatStats.Module.Interface.ViewModels.AttributeAppraisals;
using RatStats.Module.Interface.ViewModels.RandomNumbers;
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;
using RatStats.Module.Interface.ViewModels.VariableAppraisals;
using RatStats.Module.Interface.Views.AttributeAppraisals;
using RatStats.Module.Interface.Views.RandomNumbers;
using RatStats.Module.Interface.Views.SampleSizeDetermination;
using RatStats.Module.Interface.Views.VariableAppraisals;

namespace RatStats.Module.Interface
{
    /// <summary>
    /// The module's screens: for each navigation name, how its view is made, with its view model
    /// and the one region manager.
    /// </summary>
    public class InterfaceModule
    {
        /// <summary>
        /// Shared by every view model the factories build.
        /// </summary>
        private readonly IRegionManager regionManager;

        public InterfaceModule(IRegionManager regionManager)
        {
            // The lambdas read this field when invoked, so each view model gets the manager passed
            // here.
            this.regionManager = regionManager;
        }

        /// <summary>
        /// The dictionary and its factories are rebuilt on each get and nothing is cached, so a
        /// caller doing many lookups can keep one copy.
        /// </summary>
        public Dictionary<string, Func<object>> Views
        {
            // A factory runs only when invoked, so getting Views constructs no screen. Each
            // invocation builds a new view and view model, with no sharing between two screens
            // made from the same key.
            get
            {
                // The collection initializer calls Add for each entry, so a repeated key would
                // throw ArgumentException on every get. Unrestricted and Stratified views exist
                // for both attribute and variable appraisals, hence the namespace-qualified types
                // on those entries; their keys stay distinct through the area prefix.
                return new Dictionary<string, Func<object>>
                {
                    { "RandomNumbers.SingleStageView", () => new SingleStageView(new SingleStageViewModel(regionManager)) },
                    { "RandomNumbers.SingleStageReportView", () => new SingleStageReportView(new SingleStageReportViewModel(regionManager)) },
                    { "RandomNumbers.MultiStepView", () => new MultiStepView(new MultiStepViewModel(regionManager)) },
                    { "RandomNumbers.MultiStepReportView", () => new MultiStepReportView(new MultiStepReportViewModel(regionManager)) },
                    { "RandomNumbers.RHCSampleSelectionView", () => new RHCSampleSelectionView(new RHCSampleSelectionViewModel(regionManager)) },
                    { "RandomNumbers.RHCSampleSelectionReportView", () => new RHCSampleSelectionReportView(new RHCSampleSelectionReportViewModel(regionManager)) },
                    { "AttributeAppraisals.UnrestrictedView", () => new Views.AttributeAppraisals.UnrestrictedView(new ViewModels.AttributeAppraisals.UnrestrictedViewModel(regionManager)) },
                    { "AttributeAppraisals.UnrestrictedReportView", () => new Views.AttributeAppraisals.UnrestrictedReportView(new ViewModels.AttributeAppraisals.UnrestrictedReportViewModel(regionManager)) },
                    { "AttributeAppraisals.StratifiedView", () => new Views.AttributeAppraisals.StratifiedView(new ViewModels.AttributeAppraisals.StratifiedViewModel(regionManager)) },
                    { "AttributeAppraisals.StratifiedReportView", () => new Views.AttributeAppraisals.StratifiedReportView(new ViewModels.AttributeAppraisals.StratifiedReportViewModel(regionManager)) },
                    { "SampleSizeDetermination.AttributeSampleSizeView", () => new AttributeSampleSizeView(new AttributeSampleSizeViewModel(regionManager)) },
                    { "SampleSizeDetermination.VariableUsingProbeSampleView", () => new VariableUsingProbeSampleView(new VariableUsingProbeSampleViewModel(regionManager)) },
                    { "SampleSizeDetermination.VariableUsingProbeSampleReportView", () => new VariableUsingProbeSampleReportView(new VariableUsingProbeSampleReportViewModel(regionManager)) },
                    { "SampleSizeDetermination.VariableUsingEstimatedErrorRateView", () => new VariableUsingEstimatedErrorRateView(new VariableUsingEstimatedErrorRateViewModel(regionManager)) },
                    { "SampleSizeDetermination.VariableUsingEstimatedErrorRateReportView", () => new VariableUsingEstimatedErrorRateReportView(new VariableUsingEstimatedErrorRateReportViewModel(regionManager)) },
                    { "SampleSizeDetermination.AttributeSampleSizeReportView", () => new AttributeSampleSizeReportView(new AttributeSampleSizeReportViewModel(regionManager)) },
                    { "SampleSizeDetermination.FrameDistributionView", () => new FrameDistributionView(new FrameDistributionViewModel(regionManager)) },
                    { "SampleSizeDetermination.StratifiedVariableBoundaryView", () => new StratifiedVariableBoundaryView(new StratifiedVariableBoundaryViewModel(regionManager)) },
                    { "SampleSizeDetermination.StratifiedVariableBoundaryReportView", () => new StratifiedVariableBoundaryReportView(new StratifiedVariableBoundaryReportViewModel(regionManager)) },
                    { "SampleSizeDetermination.VariableForStratifiedView", () => new VariableForStratifiedView(new VariableForStratifiedViewModel(regionManager)) },
                    { "SampleSizeDetermination.VariableForStratifiedReportView", () => new VariableForStratifiedReportView(new VariableForStratifiedReportViewModel(regionManager)) },
                    { "VariableAppraisals.RHCTwoStageView", () => new RHCTwoStageView(new RHCTwoStageViewModel(regionManager)) },
                    { "VariableAppraisals.RHCTwoStageReportView", () => new RHCTwoStageReportView(new RHCTwoStageReportViewModel(regionManager)) },
                    { "VariableAppraisals.StratifiedClusterView", () => new StratifiedClusterView(new StratifiedClusterViewModel(regionManager)) },
                    { "VariableAppraisals.StratifiedClusterReportView", () => new StratifiedClusterReportView(new StratifiedClusterReportViewModel(regionManager)) },
                    { "VariableAppraisals.UnrestrictedView", () => new Views.VariableAppraisals.UnrestrictedView(new ViewModels.VariableAppraisals.UnrestrictedViewModel(regionManager)) },
                    { "VariableAppraisals.UnrestrictedReportView", () => new Views.VariableAppraisals.UnrestrictedReportView(new ViewModels.VariableAppraisals.UnrestrictedReportViewModel(regionManager)) },
                    { "VariableAppraisals.StratifiedView", () => new Views.VariableAppraisals.StratifiedView(new ViewModels.VariableAppraisals.StratifiedViewModel(regionManager)) },
                    { "VariableAppraisals.StratifiedReportView", () => new Views.VariableAppraisals.StratifiedReportView(new ViewModels.VariableAppraisals.StratifiedReportViewModel(regionManager)) },
                    { "VariableAppraisals.StratifiedMultistageView", () => new StratifiedMultistageView(new StratifiedMultistageViewModel(regionManager)) },
                    { "VariableAppraisals.StratifiedMultistageReportView", () => new StratifiedMultistageReportView(new StratifiedMultistageReportViewModel(regionManager)) },
                    { "VariableAppraisals.TwoStageUnrestrictedReportView", () => new TwoStageUnrestrictedReportView(new TwoStageUnrestrictedReportViewModel(regionManager)) },
                    { "VariableAppraisals.TwoStageUnrestrictedView", () => new TwoStageUnrestrictedView(new TwoStageUnrestrictedViewModel(regionManager)) },
                };
            }
        }
    }
}
