/*
 * Code-behind for the single-stage random numbers screen. It hands Process, Clear Fields and
 * Cancel to ViewSupport with the controls in Marked. Each of the three output check boxes asks
 * where to save its file.
 */
using System.Windows;
using System.Windows.Controls;
using RatStats.Module.Interface.ViewModels.RandomNumbers;

namespace RatStats.Module.Interface.Views.RandomNumbers
{
    /// <summary>
    /// Interaction logic for SingleStageView.xaml: the output dialogs, error outlines, message
    /// boxes and cursor.
    /// </summary>
    public partial class SingleStageView : UserControl
    {
        /// <summary>
        /// The list holds radios and check boxes as well as text boxes. ClearOutlines resets the
        /// borders of all of them, but only text boxes are checked for unconverted text.
        /// </summary>
        static readonly string[] Marked = { "NoSeedRadio", "YesSeedRadio", "UserSeedTextBox", "SequentialOrderTextBox", "SparesTextBox",
            "FrameLowTextBox", "FrameHighTextBox", "TextOutputCheckBox", "CSVOutputCheckBox", "ExcelOutputCheckBox" };

        public SingleStageView(SingleStageViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }

        SingleStageViewModel ViewModel
        {
            get { return (SingleStageViewModel)DataContext; }
        }

        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            ViewSupport.Process(this, Marked, ViewModel.ReadyToProceed, () => ViewModel.Errors, ViewModel.Process);
        }

        private void Clear_Fields_Button_Click(object sender, RoutedEventArgs e)
        {
            ViewSupport.ClearOutlines(this, Marked);
            // Outlines are cleared before the fields reset, so no red border stays on a field that
            // now holds its default.
            ViewModel.ResetFields();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            ViewSupport.ClearOutlines(this, Marked);
            ViewModel.GoHome();
        }

        private void TextOutput_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.TextFileOutputPath = ViewSupport.AskPath((CheckBox)sender, ".txt", "Text File (*.txt)|*.txt");
        }

        private void CSVOutput_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CSVFileOutputPath = ViewSupport.AskPath((CheckBox)sender, ".csv", "Comma-separated values (*.csv)|*.csv");
        }

        private void ExcelOutput_Click(object sender, RoutedEventArgs e)
        {
            // The filter offers .xlsx and .xls; the .xlsx default is added when the name typed has
            // no extension.
            ViewModel.ExcelFileOutputPath = ViewSupport.AskPath((CheckBox)sender, ".xlsx", "Excel (.xlsx) |*.xlsx| Excel 97-2003 (.xls) |*.xls");
        }
    }
}
