/*
 * Hosts the single stage random numbers report screen, setting the injected view model as
 * DataContext before InitializeComponent builds the markup.
 */
using System.Windows.Controls;
using RatStats.Module.Interface.ViewModels.RandomNumbers;

namespace RatStats.Module.Interface.Views.RandomNumbers
{
    /// <summary>
    ///     Interaction logic for SingleStageReportView.xaml
    /// </summary>
    public partial class SingleStageReportView : UserControl
    {
        public SingleStageReportView(SingleStageReportViewModel viewModel)
        {
            DataContext = viewModel;

            InitializeComponent();
        }
    }
}
