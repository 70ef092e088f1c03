/*
 * Report view for the estimated-error-rate variable calculation. It has no handlers and only binds
 * its XAML to the given VariableUsingEstimatedErrorRateReportViewModel, which becomes its
 * DataContext before InitializeComponent.
 */
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;
using System.Windows.Controls;

namespace RatStats.Module.Interface.Views.SampleSizeDetermination
{
    /// <summary>
    /// Interaction logic for VariableUsingEstimatedErrorRateReportView.xaml
    /// </summary>
    public partial class VariableUsingEstimatedErrorRateReportView : UserControl
    {
        //************************************************************************************
        public VariableUsingEstimatedErrorRateReportView(VariableUsingEstimatedErrorRateReportViewModel viewModel)
        {
            DataContext = viewModel;

            InitializeComponent();
        }
    }
}
