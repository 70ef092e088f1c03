/*
 * Handles the clear, cancel, process and text-output controls of the attribute sample size input
 * form, and works through the view model given as DataContext. Processing stops at once if any of
 * the three bound text boxes reports a WPF validation error. Otherwise it resets every highlighted
 * border and asks the view model whether its inputs are ready. If they are not, it outlines each
 * failing control in red, chosen by the error's binding name; if they are, it runs the calculation
 * under a wait cursor. Clearing resets the text box borders here and the values through the view
 * model.
 */
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RatStats.Module.Interface.Views.SampleSizeDetermination
{
    /// <summary>
    /// Interaction logic for AttributeSampleSizeView.xaml
    /// </summary>
    public partial class AttributeSampleSizeView : UserControl
    {
        public AttributeSampleSizeView(AttributeSampleSizeViewModel viewModel)
        {
        	DataContext = viewModel;
            InitializeComponent();
        }

        private void Clear_Fields_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearFields();
        }

        /// <summary>
        /// Clears the borders and the view model's fields before asking the view model to navigate
        /// home.
        /// </summary>
        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearFields();

            var viewModel = DataContext as AttributeSampleSizeViewModel;

            viewModel.GoHome();
        }

        /// <summary>
        /// Clearing the local brush returns each text box to its styled border colour, and
        /// thickness goes back to 1 because a red highlight sets it to 2. The confidence-level
        /// border and custom confidence text box are left as they are here.
        /// </summary>
        private void ClearFields()
        {
            UniverseSizeTextBox.ClearValue(Border.BorderBrushProperty);
            UniverseSizeTextBox.BorderThickness = new Thickness(1);

            AnticipatedRateOfOccurrenceTextBox.ClearValue(Border.BorderBrushProperty);
            AnticipatedRateOfOccurrenceTextBox.BorderThickness = new Thickness(1);

            DesiredPrecisionRangeTextBox.ClearValue(Border.BorderBrushProperty);
            DesiredPrecisionRangeTextBox.BorderThickness = new Thickness(1);

            var viewModel = DataContext as AttributeSampleSizeViewModel;
            viewModel.ResetFields();
        }

        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            // A binding validation error means the typed text may never have reached the view
            // model, so processing returns without changing the error display.
            if (System.Windows.Controls.Validation.GetErrors(UniverseSizeTextBox).Count > 0)
            {
                return;
            }

            if (System.Windows.Controls.Validation.GetErrors(AnticipatedRateOfOccurrenceTextBox).Count > 0)
            {
                return;
            }

            if (System.Windows.Controls.Validation.GetErrors(DesiredPrecisionRangeTextBox).Count > 0)
            {
                return;
            }

            // All highlights are reset before the readiness check so a field fixed since the last
            // attempt loses its red outline. The confidence-level border is set to gray explicitly
            // rather than cleared.
            UniverseSizeTextBox.ClearValue(Border.BorderBrushProperty);
            UniverseSizeTextBox.BorderThickness = new Thickness(1);

            AnticipatedRateOfOccurrenceTextBox.ClearValue(Border.BorderBrushProperty);
            AnticipatedRateOfOccurrenceTextBox.BorderThickness = new Thickness(1);

            DesiredPrecisionRangeTextBox.ClearValue(Border.BorderBrushProperty);
            DesiredPrecisionRangeTextBox.BorderThickness = new Thickness(1);

            ConfidenceLevelBorder.BorderBrush = Brushes.Gray;
            ConfidenceLevelBorder.BorderThickness = new Thickness(1);
            CustomConfidenceLevelTextBox.ClearValue(Border.BorderBrushProperty);
            CustomConfidenceLevelTextBox.BorderThickness = new Thickness(1);

            var viewModel = DataContext as AttributeSampleSizeViewModel;

            // When the view model is not ready, each entry in Errors picks one control by its
            // BindingName. For example, "UniverseSize" gives that text box a red border of
            // thickness 2, and names not listed in the switch change nothing.
            if (!viewModel.ReadyToProceed())
            {
                foreach (var error in viewModel.Errors)
                {
                    switch (error.BindingName)
                    {
                        case "UniverseSize":
                            UniverseSizeTextBox.BorderBrush = Brushes.Red;
                            UniverseSizeTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "AnticipatedRateOfOccurrence":
                            AnticipatedRateOfOccurrenceTextBox.BorderBrush = Brushes.Red;
                            AnticipatedRateOfOccurrenceTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "DesiredPrecisionRange":
                            DesiredPrecisionRangeTextBox.BorderBrush = Brushes.Red;
                            DesiredPrecisionRangeTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "ConfidenceLevelMissing":
                            ConfidenceLevelBorder.BorderBrush = Brushes.Red;
                            ConfidenceLevelBorder.BorderThickness = new Thickness(2);
                            break;
                        case "ConfidenceLevel_Custom":
                            CustomConfidenceLevelTextBox.BorderBrush = Brushes.Red;
                            CustomConfidenceLevelTextBox.BorderThickness = new Thickness(2);
                            break;
                    }
                }
            }
            else
            {
                // The cursor goes back to the arrow on both paths, and an exception from Process
                // is shown in a message box instead of leaving the click handler.
                try
                {
                    Cursor = Cursors.Wait;
                    viewModel.Process();
                    Cursor = Cursors.Arrow;
                }
                catch (Exception ex)
                {
                    Cursor = Cursors.Arrow;
                    MessageBox.Show(ex.Message, "Processing Data Error");
                }
            }
        }

        /// <summary>
        /// The path AskPath returns for the clicked check box, filtered to .txt files, becomes the
        /// view model's text output path.
        /// </summary>
        private void TextOutput_Click(object sender, RoutedEventArgs e)
        {
            ((AttributeSampleSizeViewModel)DataContext).TextFileOutputPath = ViewSupport.AskPath((CheckBox)sender, ".txt", "Text File (*.txt)|*.txt");
        }
    }
}
