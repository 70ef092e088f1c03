/*
 * Code-behind for the attribute unrestricted input screen. It binds the view model and routes
 * Process, Cancel and the text-output check box through ViewSupport, which checks, outlines and
 * clears the controls listed in Marked.
 */
using System.Windows;
using System.Windows.Controls;
using RatStats.Module.Interface.ViewModels.AttributeAppraisals;

namespace RatStats.Module.Interface.Views.AttributeAppraisals
{
    /// <summary>
    /// Interaction logic for UnrestrictedView.xaml: the output dialog, error outlines, message
    /// boxes and cursor.
    /// </summary>
    public partial class UnrestrictedView : UserControl
    {
        /// <summary>
        /// Only these text boxes are checked for unconverted text and have their outlines cleared
        /// before each check.
        /// </summary>
        static readonly string[] Marked = { "UniverseSizeTextBox", "SampleSizeTextBox", "NumberOfInterestTextBox", "CustomConfidenceLevelTextBox" };

        public UnrestrictedView(UnrestrictedViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }

        UnrestrictedViewModel ViewModel
        {
            get { return (UnrestrictedViewModel)DataContext; }
        }

        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            // The job here is Calculate; the message box uses ViewSupport's default empty caption.
            ViewSupport.Process(this, Marked, ViewModel.ReadyToProceed, () => ViewModel.Errors, ViewModel.Calculate);
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            ViewSupport.ClearOutlines(this, Marked);
            // Outlines are cleared first so the screen has no red borders when it is next shown.
            ViewModel.GoHome();
        }

        private void TextOutput_Click(object sender, RoutedEventArgs e)
        {
            // The path is empty when the box is unchecked or the dialog is cancelled, and a cancel
            // also unchecks the box.
            ViewModel.TextFileOutputPath = ViewSupport.AskPath((CheckBox)sender, ".txt", "Text File (*.txt)|*.txt");
        }
    }
}
