using System.Windows;
using System.Windows.Controls;
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;


namespace RatStats.Module.Interface.Views.SampleSizeDetermination
{
    /// <summary>
    /// Interaction logic for VariableForStratifiedReportView.xaml
    /// </summary>
    public partial class VariableForStratifiedReportView : UserControl
    {
        #region ViewMethods

        /// <summary>
        /// Initialize the view with the viewmodel
        /// </summary>
        /// <param name="viewModel"></param>
        public VariableForStratifiedReportView(VariableForStratifiedReportViewModel viewModel)
        {
            // The view model is assigned before InitializeComponent so XAML bindings, such as the
            // stratum selection, resolve as soon as they are created.
            DataContext = viewModel;

            InitializeComponent();

        }

        #endregion

    }
}
