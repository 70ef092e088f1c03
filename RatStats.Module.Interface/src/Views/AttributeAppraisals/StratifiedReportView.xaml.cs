/*
 * Hosts the stratified report screen, binding it to the view model passed to the constructor.
 */
using System.Windows.Controls;
using RatStats.Module.Interface.ViewModels.AttributeAppraisals;

namespace RatStats.Module.Interface.Views.AttributeAppraisals
{
    /// <summary>
    ///     Interaction logic for StratifiedReportView.xaml
    /// </summary>
    public partial class StratifiedReportView : UserControl
    {
        public StratifiedReportView(StratifiedReportViewModel viewModel)
        {
            // Assigned before InitializeComponent so the markup bindings resolve against this view
            // model from the start.
            DataContext = viewModel;

            InitializeComponent();
        }
    }
}
