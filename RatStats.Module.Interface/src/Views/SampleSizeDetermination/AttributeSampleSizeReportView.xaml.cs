/*
 * Hosts the attribute sample size report by taking its view model through the constructor and
 * making it the data context for the XAML bindings.
 */
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;
using System.Windows.Controls;

namespace RatStats.Module.Interface.Views.SampleSizeDetermination
{
    /// <summary>
    /// Interaction logic for AttributeSampleSizeReportView.xaml
    /// </summary>
    public partial class AttributeSampleSizeReportView : UserControl
    {
        public AttributeSampleSizeReportView(AttributeSampleSizeReportViewModel viewModel)
        {
        	// The data context is set before InitializeComponent so the bindings built there find
        	// the view model from the start.
        	DataContext = viewModel;
            InitializeComponent();
        }
    }
}
