using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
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
            if (ViewSupport.HasInputErrors(this, Marked))
            {
                return;
            }
            ViewSupport.ClearOutlines(this, Marked);
            var viewModel = (UnrestrictedViewModel)DataContext;
            if (!viewModel.ReadyToProceed())
            {
                ViewSupport.MarkErrors(this, viewModel.Errors);
                return;
            }
            try
            {
                Cursor = Cursors.Wait;
                viewModel.Process();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Processing Data Error");
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            ViewSupport.ClearOutlines(this, Marked);
            ((UnrestrictedViewModel)DataContext).GoHome();
        }
    }
}
