/*
 * Code-behind for a stratified cluster input form with a strata count, a data file format and a
 * data file path. The view model passed to the constructor becomes the data context, and each
 * handler casts DataContext back to it. Processing stops first on binding errors in the strata
 * box. It then clears old highlights, calls ReadyToProceed, paints red borders on the controls
 * named in Errors, and only then calls Process under a wait cursor. Clear and Cancel both reset
 * the controls here and the view model's values; Cancel then navigates home.
 */
using RatStats.Module.Interface.ViewModels.VariableAppraisals;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RatStats.Module.Interface.Views.VariableAppraisals
{
    /// <summary>
    /// Interaction logic for StratifiedClusterView.xaml
    /// </summary>
    public partial class StratifiedClusterView : UserControl
    {
        public StratifiedClusterView(StratifiedClusterViewModel viewModel)
        {
            // Assigned before InitializeComponent so the XAML bindings find the view model when
            // they are created.
            DataContext = viewModel;
            InitializeComponent();
        }

        private void Clear_Fields_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearFields();            
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            // Clearing first means input and red borders are already gone when GoHome navigates
            // away.
            ClearFields();
            ((StratifiedClusterViewModel)DataContext).GoHome();
        }

        private void ClearFields()
        {
            NumberOfStrataTextBox.Text = "0";
            // Removes any validation error left on the strata binding after the text is set to
            // "0", so a later Process click is not blocked by a stale error.
            Validation.ClearInvalid(NumberOfStrataTextBox.GetBindingExpression(TextBox.TextProperty));
            NumberOfStrataTextBox.ClearValue(Control.BorderBrushProperty);
            NumberOfStrataTextBox.BorderThickness = new Thickness(1);
            // The format Border is set explicitly to gray here, while the text box brushes are
            // cleared back to their style defaults.
            DataFileFormatBorder.BorderBrush = Brushes.Gray;
            DataFileFormatBorder.BorderThickness = new Thickness(1);
            DataFileInputPathTextBox.ClearValue(Control.BorderBrushProperty);
            DataFileInputPathTextBox.BorderThickness = new Thickness(1);
            ((StratifiedClusterViewModel)DataContext).ResetFields();
        }

        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            // A binding error in the strata box, such as text that does not convert, ends the
            // click with no dialog.
            if (Validation.GetErrors(NumberOfStrataTextBox).Count > 0)
            {
                return;
            }
 
            // Borders are reset before the readiness check so highlights from an earlier failed
            // attempt do not linger.
            NumberOfStrataTextBox.BorderThickness = new Thickness(1);
            NumberOfStrataTextBox.ClearValue(Control.BorderBrushProperty);
            DataFileFormatBorder.BorderThickness = new Thickness(1);
            DataFileFormatBorder.ClearValue(Control.BorderBrushProperty);
            DataFileInputPathTextBox.BorderThickness = new Thickness(1);
            DataFileInputPathTextBox.ClearValue(Control.BorderBrushProperty);

            // A false result leaves Errors filled, and each entry is mapped by BindingName to a
            // control to outline in red at thickness 2.
            if (!((StratifiedClusterViewModel)DataContext).ReadyToProceed())
            {
                foreach (Infastructure.ReadyToProceedError iReadyToProceedError in ((StratifiedClusterViewModel)DataContext).Errors)
                {
                    switch (iReadyToProceedError.BindingName)
                    {
                        // These keys are the view model's property names, not control names; any
                        // other name is ignored by the default case.
                        case "NumberOfStrata":
                            NumberOfStrataTextBox.BorderBrush = Brushes.Red;
                            NumberOfStrataTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "SelectedDataFileFormatType":
                            DataFileFormatBorder.BorderBrush = Brushes.Red;
                            DataFileFormatBorder.BorderThickness = new Thickness(2);
                            break;
                        case "DataFileInputPath":
                            DataFileInputPathTextBox.BorderBrush = Brushes.Red;
                            DataFileInputPathTextBox.BorderThickness = new Thickness(2);
                            break;
                        default:
                            break;
                    }
                }
                return;
            }
            try
            {
                // The cursor is restored to the arrow on success and in each catch block.
                Cursor = Cursors.Wait;
                ((StratifiedClusterViewModel)DataContext).Process();
                Cursor = Cursors.Arrow;
            }
            catch (InvalidOperationException ex)
            {
                Cursor = Cursors.Arrow;
                // A message beginning with "Exception from HRESULT:" is suppressed; any other is
                // shown in a message box, and the exception is not rethrown.
                if (!ex.Message.StartsWith("Exception from HRESULT:", StringComparison.CurrentCulture))
                    System.Windows.MessageBox.Show(ex.Message, "Processing Data File Error");
            }
            catch (Exception ext)
            {
                Cursor = Cursors.Arrow;
                if (!ext.Message.StartsWith("Exception from HRESULT:", StringComparison.CurrentCulture))
                    System.Windows.MessageBox.Show(ext.Message, "Processing Data File Error");
            }
        }
    }
}
