using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using RatStats.Module.Infastructure;
using RatStats.Module.Interface.ViewModels.RandomNumbers;

namespace RatStats.Module.Interface.Views.RandomNumbers
{
    /// <summary>
    /// Interaction logic for SingleStageView.xaml: the output dialogs, error outlines (each error's
    /// BindingName is the name of the control it marks), message boxes and cursor.
    /// </summary>
    public partial class SingleStageView : UserControl
    {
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
            // A box whose text did not convert still holds its last good value in the view model.
            foreach (string name in Marked)
            {
                if (FindName(name) is TextBox box && box.IsEnabled && Validation.GetErrors(box).Count > 0)
                {
                    return;
                }
            }
            ClearOutlines();
            if (!ViewModel.ReadyToProceed())
            {
                foreach (ReadyToProceedError error in ViewModel.Errors)
                {
                    if (FindName(error.BindingName) is Control control)
                    {
                        control.BorderBrush = Brushes.Red;
                        control.BorderThickness = new Thickness(2);
                    }
                }
                return;
            }
            try
            {
                Cursor = Cursors.Wait;
                ViewModel.Process();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        private void ClearOutlines()
        {
            foreach (string name in Marked)
            {
                var control = (Control)FindName(name);
                control.ClearValue(BorderBrushProperty);
                control.BorderThickness = new Thickness(1);
                if (control is TextBox box)
                {
                    Validation.ClearInvalid(box.GetBindingExpression(TextBox.TextProperty));
                }
            }
        }

        private void Clear_Fields_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearOutlines();
            ViewModel.ResetFields();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearOutlines();
            ViewModel.GoHome();
        }

        private void TextOutput_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.TextFileOutputPath = AskPath((CheckBox)sender, ".txt", "Text File (*.txt)|*.txt");
        }

        private void CSVOutput_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CSVFileOutputPath = AskPath((CheckBox)sender, ".csv", "Comma-separated values (*.csv)|*.csv");
        }

        private void ExcelOutput_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ExcelFileOutputPath = AskPath((CheckBox)sender, ".xlsx", "Excel (.xlsx) |*.xlsx| Excel 97-2003 (.xls) |*.xls");
        }

        /// <summary>Asks where to save when the box is checked; a cancelled dialog unchecks it.</summary>
        static string AskPath(CheckBox box, string extension, string filter)
        {
            if (box.IsChecked == true)
            {
                var dialog = new SaveFileDialog { DefaultExt = extension, AddExtension = true, Filter = filter };
                if (dialog.ShowDialog() == true)
                {
                    return dialog.FileName;
                }
                box.IsChecked = false;
            }
            return "";
        }
    }
}
