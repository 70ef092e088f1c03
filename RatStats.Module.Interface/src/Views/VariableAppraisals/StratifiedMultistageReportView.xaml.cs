/*
 * Report view whose code-behind only sets the supplied StratifiedMultistageReportViewModel as data
 * context before the XAML is loaded.
 */
using RatStats.Module.Interface.ViewModels.VariableAppraisals;
using System.Windows.Controls;

namespace RatStats.Module.Interface.Views.VariableAppraisals
{
    public partial class StratifiedMultistageReportView : UserControl
    {
        public StratifiedMultistageReportView(StratifiedMultistageReportViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
