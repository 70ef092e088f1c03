/*
 * Code-behind for the unrestricted report view: the constructor sets the supplied view model as
 * DataContext before building the XAML, with no other logic.
 */
using System.Windows.Controls;
using RatStats.Module.Interface.ViewModels.VariableAppraisals;

namespace RatStats.Module.Interface.Views.VariableAppraisals
{
    /// <summary>
    /// Interaction logic for UnrestrictedReportView.xaml
    /// </summary>
    public partial class UnrestrictedReportView : UserControl
    {
        public UnrestrictedReportView(UnrestrictedReportViewModel viewModel)
        {
            this.DataContext = viewModel;
            InitializeComponent();
        }
    }
}
