/*
 * Code-behind for the stratified appraisal input screen. It hands Process and Cancel to
 * ViewSupport, which checks, outlines and clears the controls in Marked.
 */
using System.Windows;
using System.Windows.Controls;
using RatStats.Module.Interface.ViewModels.VariableAppraisals;

namespace RatStats.Module.Interface.Views.VariableAppraisals
{
    /// <summary>
    /// Interaction logic for StratifiedView.xaml: error outlines, message boxes and cursor.
    /// </summary>
    public partial class StratifiedView : UserControl
    {
        /// <summary>
        /// The strata-file controls stand in for a universe size box, since this screen reads
        /// universe sizes from the strata file.
        /// </summary>
        static readonly string[] Marked = { "DataFileFormatBorder", "DataFileInputPathTextBox", "DataFirstColumnTextBox", "DataSecondColumnTextBox", "ConfidenceLevelTextBox", "UniverseFileInputPathTextBox", "UniverseSizeColumnTextBox", "SampleSizeColumnTextBox" };

        public StratifiedView(StratifiedViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }

        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (StratifiedViewModel)DataContext;
            // Through the StratifiedViewModel type, Process binds to the stratified Process.
            // ReadyToProceed resolves to the unrestricted version, which calls the stratified
            // AddChecks.
            ViewSupport.Process(this, Marked, viewModel.ReadyToProceed, () => viewModel.Errors, viewModel.Process, "Processing Data Error");
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            ViewSupport.ClearOutlines(this, Marked);
            ((StratifiedViewModel)DataContext).GoHome();
        }
    }
}
