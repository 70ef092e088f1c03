/*
 * Report view that takes its StratifiedReportViewModel through the constructor and sets it as the
 * data context before the XAML loads, so its bindings resolve against that model.
 */
using System.Windows.Controls;
using RatStats.Module.Interface.ViewModels.VariableAppraisals;

namespace RatStats.Module.Interface.Views.VariableAppraisals
{
    /// <summary>
    /// Interaction logic for StratifiedReportView.xaml
    /// </summary>
    public partial class StratifiedReportView : UserControl
    {
        public StratifiedReportView(StratifiedReportViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
