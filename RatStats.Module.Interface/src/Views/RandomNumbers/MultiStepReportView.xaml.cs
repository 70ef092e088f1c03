/*
 * Shows the multi-step report screen, setting the view model it receives as the data context
 * before the XAML loads so bindings find it.
 */
using System.Windows;
using System.Windows.Controls;

using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Interface.ViewModels.RandomNumbers;

namespace RatStats.Module.Interface.Views.RandomNumbers
{
    public partial class MultiStepReportView : UserControl
    {
        public MultiStepReportView(MultiStepReportViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
