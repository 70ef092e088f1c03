/*
 * Report view whose code-behind only binds the supplied StratifiedClusterReportViewModel as data
 * context before the XAML is loaded.
 */
using RatStats.Module.Interface.ViewModels.VariableAppraisals;
using System.Windows.Controls;

namespace RatStats.Module.Interface.Views.VariableAppraisals
{
    public partial class StratifiedClusterReportView : UserControl
    {
        public StratifiedClusterReportView(StratifiedClusterReportViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
