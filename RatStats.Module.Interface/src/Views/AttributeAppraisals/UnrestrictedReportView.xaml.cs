/*
 * Hosts the unrestricted attribute appraisal report screen. The view model is set as DataContext
 * before InitializeComponent, so markup bindings resolve against it from the start.
 */
using System.Windows.Controls;
using RatStats.Module.Interface.ViewModels.AttributeAppraisals;

namespace RatStats.Module.Interface.Views.AttributeAppraisals
{
    /// <summary>
    ///     Interaction logic for UnrestrictedReportView.xaml
    /// </summary>
    public partial class UnrestrictedReportView : UserControl
    {
        public UnrestrictedReportView(UnrestrictedReportViewModel viewModel)
        {
            DataContext = viewModel;

            InitializeComponent();
        }
    }
}
