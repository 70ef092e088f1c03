/*
 * Code-behind for the variable unrestricted appraisal input screen. It hands Process and Cancel to
 * ViewSupport, which checks, outlines and clears the controls in Marked.
 */
using System.Windows;
using System.Windows.Controls;
using RatStats.Module.Interface.ViewModels.VariableAppraisals;

namespace RatStats.Module.Interface.Views.VariableAppraisals
{
    /// <summary>
    /// Interaction logic for UnrestrictedView.xaml: error outlines, message boxes and cursor.
    /// </summary>
    public partial class UnrestrictedView : UserControl
    {
        static readonly string[] Marked = { "UniverseSizeTextBox", "DataFileFormatBorder", "DataFileInputPathTextBox", "DataFirstColumnTextBox", "DataSecondColumnTextBox", "ConfidenceLevelTextBox" };

        public UnrestrictedView(UnrestrictedViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }

        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (UnrestrictedViewModel)DataContext;
            // Process and ReadyToProceed are declared with new, so the cast type decides that
            // these versions run rather than the two-stage base's.
            ViewSupport.Process(this, Marked, viewModel.ReadyToProceed, () => viewModel.Errors, viewModel.Process, "Processing Data Error");
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            ViewSupport.ClearOutlines(this, Marked);
            ((UnrestrictedViewModel)DataContext).GoHome();
        }
    }
}
