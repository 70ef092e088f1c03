/*
 * Code-behind that only binds the sample selection report view to the
 * RHCSampleSelectionReportViewModel it receives, before the XAML loads.
 */
using RatStats.Module.Interface.ViewModels.RandomNumbers;
using System.Windows.Controls;

namespace RatStats.Module.Interface.Views.RandomNumbers
{
    /// <summary>
    /// Interaction logic for RHCSampleSelectionReportView.xaml
    /// </summary>
    public partial class RHCSampleSelectionReportView : UserControl
    {
        public RHCSampleSelectionReportView(RHCSampleSelectionReportViewModel viewModel)
        {
            this.DataContext = viewModel;

            InitializeComponent();
        }
    }
}
