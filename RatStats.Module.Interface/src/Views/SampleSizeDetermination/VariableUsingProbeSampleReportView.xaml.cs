/*
 * Report view for the probe-sample variable calculation. The code-behind only sets the given
 * VariableUsingProbeSampleReportViewModel as DataContext before InitializeComponent builds the
 * bound XAML.
 */
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;
using System.Windows.Controls;

namespace RatStats.Module.Interface.Views.SampleSizeDetermination
{
    /// <summary>
    /// Interaction logic for VariableUsingProbeSampleReportView.xaml
    /// </summary>
    public partial class VariableUsingProbeSampleReportView : UserControl
    {
        //************************************************************************************
        public VariableUsingProbeSampleReportView(VariableUsingProbeSampleReportViewModel viewModel)
        {
            DataContext = viewModel;

            InitializeComponent();
        }
    }
}
