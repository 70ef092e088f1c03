/*
 * Code-behind for the two-stage unrestricted report, which receives its view model by constructor
 * injection and assigns it to DataContext before InitializeComponent so the XAML bindings target
 * it.
 */
using System.Windows.Controls;
using RatStats.Module.Interface.ViewModels.VariableAppraisals;

namespace RatStats.Module.Interface.Views.VariableAppraisals
{
    /// <summary>
    /// Interaction logic for TwoStageUnrestrictedReportView.xaml
    /// </summary>
    public partial class TwoStageUnrestrictedReportView : UserControl
    {
        public TwoStageUnrestrictedReportView(TwoStageUnrestrictedReportViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
