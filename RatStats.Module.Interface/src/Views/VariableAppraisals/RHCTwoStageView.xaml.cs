/*
 * Code-behind for a WPF form that collects inputs for a two-stage appraisal: a count of primary
 * units in the sample, a data file and a primary-unit file. The view model passed to the
 * constructor becomes the data context. Every handler casts DataContext back to that view model to
 * reset, validate, process or navigate home. Processing passes three gates in order: binding
 * validation errors on certain text boxes, then the view model's ReadyToProceed check, whose
 * Errors list is mapped onto red borders, and finally Process itself. Clearing resets both the
 * visible control state here and the view model's values through ResetFields.
 */
using RatStats.Module.Interface.ViewModels.VariableAppraisals;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RatStats.Module.Interface.Views.VariableAppraisals
{
    public partial class RHCTwoStageView : UserControl
    {
        public RHCTwoStageView(RHCTwoStageViewModel viewModel)
        {
            // DataContext is assigned before InitializeComponent so the XAML bindings resolve
            // against the view model as soon as they are created.
            DataContext = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Resets the form only and stays on this view.
        /// </summary>
        private void Clear_Fields_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearFields();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            // The form is reset before GoHome so that leftover input, validation errors and red
            // borders are gone before the view model navigates away.
            ClearFields();
            ((RHCTwoStageViewModel)DataContext).GoHome();
        }

        /// <summary>
        /// Puts the form back to its unedited look. The sample-count box returns to "0" with no
        /// validation error, every highlighted control gets a 1-pixel default border, and the view
        /// model's values are then reset to match.
        /// </summary>
        private void ClearFields()
        {
            NumberOfPrimaryUnitsInSampleTextBox.Text = "0";
            // ClearInvalid drops any validation error still attached to the Text binding, so the
            // GetErrors check at the start of Process_Button_Click does not block the next attempt
            // after a clear.
            Validation.ClearInvalid(NumberOfPrimaryUnitsInSampleTextBox.GetBindingExpression(TextBox.TextProperty));
            // ClearValue removes the locally set red brush so the style's default applies again;
            // the two Border elements are instead set explicitly to gray.
            NumberOfPrimaryUnitsInSampleTextBox.ClearValue(Control.BorderBrushProperty);
            NumberOfPrimaryUnitsInSampleTextBox.BorderThickness = new Thickness(1);
            DataFileFormatBorder.BorderBrush = Brushes.Gray;
            DataFileFormatBorder.BorderThickness = new Thickness(1);
            DataFileInputPathTextBox.ClearValue(Control.BorderBrushProperty);
            DataFileInputPathTextBox.BorderThickness = new Thickness(1);

            PrimaryUnitFileBorder.BorderBrush = Brushes.Gray;
            PrimaryUnitFileBorder.BorderThickness = new Thickness(1);
            PrimaryUnitFileInputPathTextBox.ClearValue(Control.BorderBrushProperty);
            PrimaryUnitFileInputPathTextBox.BorderThickness = new Thickness(1);

            PrimaryUnitCombo.BorderThickness = new Thickness(1);
            PrimaryUnitCombo.ClearValue(Control.BorderBrushProperty);
            ((RHCTwoStageViewModel)DataContext).ResetFields();
        }

        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            // A binding error here, for example non-numeric text, ends the click silently; its
            // error template is the only feedback.
            if (Validation.GetErrors(NumberOfPrimaryUnitsInSampleTextBox).Count > 0)
            {
                return;
            }
            // The two column boxes are checked for binding errors only when the data file type is
            // neither zip nor txt; for zip or txt their errors do not stop processing.
            if (((RHCTwoStageViewModel)DataContext).DataFileSelectedFileType !=  Infastructure.Enums.SupportedFileType.zip && ((RHCTwoStageViewModel)DataContext).DataFileSelectedFileType !=  Infastructure.Enums.SupportedFileType.txt)
            {
                if (Validation.GetErrors(DataFirstColumnTextBox).Count > 0)
                {
                    return;
                }
                if (Validation.GetErrors(DataSecondColumnTextBox).Count > 0)
                {
                    return;
                }
            }

            // Every highlightable control gets its default brush and a 1-pixel border back before
            // the readiness check, so only errors from this attempt end up red.
            DataFirstColumnTextBox.ClearValue(Control.BorderBrushProperty);
            DataFirstColumnTextBox.BorderThickness = new Thickness(1);
            DataSecondColumnTextBox.ClearValue(Control.BorderBrushProperty);
            DataSecondColumnTextBox.BorderThickness = new Thickness(1);
            DataFirstCellTextBox.ClearValue(Control.BorderBrushProperty);
            DataFirstCellTextBox.BorderThickness = new Thickness(1);
            DataSecondCellTextBox.ClearValue(Control.BorderBrushProperty);
            DataSecondCellTextBox.BorderThickness = new Thickness(1);
            GroupSizeColumnTextBox.ClearValue(Control.BorderBrushProperty);
            GroupSizeColumnTextBox.BorderThickness = new Thickness(1);
            PrimaryUnitSizeCellTextBox.ClearValue(Control.BorderBrushProperty);
            PrimaryUnitSizeCellTextBox.BorderThickness = new Thickness(1);

            NumberOfPrimaryUnitsInSampleTextBox.BorderThickness = new Thickness(1);
            NumberOfPrimaryUnitsInSampleTextBox.ClearValue(Control.BorderBrushProperty);
            DataFileFormatBorder.BorderThickness = new Thickness(1);
            DataFileFormatBorder.ClearValue(Control.BorderBrushProperty);
            DataFileInputPathTextBox.BorderThickness = new Thickness(1);
            DataFileInputPathTextBox.ClearValue(Control.BorderBrushProperty);

            PrimaryUnitFileInputPathTextBox.BorderThickness = new Thickness(1);
            PrimaryUnitFileInputPathTextBox.ClearValue(Control.BorderBrushProperty);

            PrimaryUnitCombo.BorderThickness = new Thickness(1);
            PrimaryUnitCombo.ClearValue(Control.BorderBrushProperty);

            // ReadyToProceed fills the view model's Errors, and each error's BindingName is
            // matched to a control below. The keys must equal the view model's strings exactly.
            // Some are control names such as DataFirstColumnTextBox, others property names such as
            // NumberOfPrimaryUnitsInSample. A name with no case falls to default and gets no
            // highlight.
            if (!((RHCTwoStageViewModel)DataContext).ReadyToProceed())
            {
                foreach (Infastructure.ReadyToProceedError iReadyToProceedError in ((RHCTwoStageViewModel)DataContext).Errors)
                {
                    switch (iReadyToProceedError.BindingName)
                    {
                        case "DataFirstColumnTextBox":
                            DataFirstColumnTextBox.BorderBrush = Brushes.Red;
                            DataFirstColumnTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "DataSecondColumnTextBox":
                            DataSecondColumnTextBox.BorderBrush = Brushes.Red;
                            DataSecondColumnTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "DataFirstCell":
                            DataFirstCellTextBox.BorderBrush = Brushes.Red;
                            DataFirstCellTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "DataSecondCell":
                            DataSecondCellTextBox.BorderBrush = Brushes.Red;
                            DataSecondCellTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "GroupSizeColumnTextBox":
                            GroupSizeColumnTextBox.BorderBrush = Brushes.Red;
                            GroupSizeColumnTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "NumberOfPrimaryUnitsInSample":
                            NumberOfPrimaryUnitsInSampleTextBox.BorderBrush = Brushes.Red;
                            NumberOfPrimaryUnitsInSampleTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "SelectedDataFileFormatType":
                            DataFileFormatBorder.BorderBrush = Brushes.Red;
                            DataFileFormatBorder.BorderThickness = new Thickness(2);
                            break;
                        case "DataFileInputPath":
                            DataFileInputPathTextBox.BorderBrush = Brushes.Red;
                            DataFileInputPathTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "PrimaryUnitFileInputPath":
                            PrimaryUnitFileInputPathTextBox.BorderBrush = Brushes.Red;
                            PrimaryUnitFileInputPathTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "PrimaryUnitCombo":
                            PrimaryUnitCombo.BorderBrush = Brushes.Red;
                            PrimaryUnitCombo.BorderThickness = new Thickness(2);
                            break;
                        default:
                            break;
                    }
                }
                // Returning leaves the red borders in place and skips Process entirely.
                return;
            }
            try
            {
                // The wait cursor is shown for the synchronous Process call and is set back to the
                // arrow on success and in both catch blocks.
                Cursor = Cursors.Wait;
                ((RHCTwoStageViewModel)DataContext).Process();
                Cursor = Cursors.Arrow;
            }
            catch (InvalidOperationException ex)
            {
                Cursor = Cursors.Arrow;
                // An error whose message begins with "Exception from HRESULT:" is swallowed with
                // no dialog. Any other message is shown in a message box. In neither case does the
                // exception leave this handler.
                if (!ex.Message.StartsWith("Exception from HRESULT:", StringComparison.CurrentCulture))
                    System.Windows.MessageBox.Show(ex.Message, "Processing Data File Error");
            }
            catch (Exception ext)
            {
                // Any other exception type gets the same cursor reset and message filtering as
                // InvalidOperationException.
                Cursor = Cursors.Arrow;
                if (!ext.Message.StartsWith("Exception from HRESULT:", StringComparison.CurrentCulture))
                    System.Windows.MessageBox.Show(ext.Message, "Processing Data File Error");
            }
        }
    }
}
