/*
 * Code-behind for the RHC two-stage report view. It sets the injected view model as DataContext
 * before InitializeComponent, so the bindings resolve against it from the start.
 */
using System.Windows.Controls;
using RatStats.Module.Interface.ViewModels.VariableAppraisals;

namespace RatStats.Module.Interface.Views.VariableAppraisals
{
    /// <summary>
    /// Interaction logic for RHCTwoStageReportView.xaml
    /// </summary>
    public partial class RHCTwoStageReportView : UserControl
    {
        public RHCTwoStageReportView(RHCTwoStageReportViewModel viewModel)
        {
            DataContext = viewModel;

            InitializeComponent();
        }
    }
}
