/*
 * Code-behind for a sample-size screen that works from a probe sample: its handlers clear inputs,
 * cancel and go home, estimate the universe mean and standard deviation from a delimited text or
 * Excel data file, and run the main processing. All work goes through the view model held in
 * DataContext; the view only restores or sets border highlighting and shows error dialogs.
 * Processing runs in a fixed order: binding validation errors stop it first, then highlights are
 * reset, then the view model's ReadyToProceed check marks each reported field, and only after that
 * does Process run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;

namespace RatStats.Module.Interface.Views.SampleSizeDetermination
{
    public partial class VariableUsingProbeSampleView : UserControl
    {
        public VariableUsingProbeSampleView(VariableUsingProbeSampleViewModel viewModel)
        {
            // The view model is assigned before InitializeComponent so bindings created while the
            // XAML loads resolve against it at once.
            DataContext = viewModel;
            InitializeComponent();
        }

        private void Clear_Fields_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearFields();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            // Fields are reset before GoHome, so the screen is blank if it is shown again.
            ClearFields();
            ((VariableUsingProbeSampleViewModel)DataContext).GoHome();
        }

        /// <summary>
        /// Text boxes drop their local border brush so their default or styled brush returns, while
        /// the plain Border elements are set back to Gray directly; every thickness goes back to 1,
        /// and the view model's values are reset last.
        /// </summary>
        private void ClearFields()
        {
            UniverseSizeTextBox.ClearValue(Border.BorderBrushProperty);
            UniverseSizeTextBox.BorderThickness = new Thickness(1);

            UniverseMeanTextBox.ClearValue(Border.BorderBrushProperty);
            UniverseMeanTextBox.BorderThickness = new Thickness(1);

            UniverseStandardDeviationTextBox.ClearValue(Border.BorderBrushProperty);
            UniverseStandardDeviationTextBox.BorderThickness = new Thickness(1);

            DataFileFormatBorder.BorderBrush = Brushes.Gray;
            DataFileFormatBorder.BorderThickness = new Thickness(1);
            DataFileInputPathTextBox.ClearValue(Border.BorderBrushProperty);
            DataFileInputPathTextBox.BorderThickness = new Thickness(1);
            ConfidenceLevelBorder.BorderBrush = Brushes.Gray;
            ConfidenceLevelBorder.BorderThickness = new Thickness(1);
            PrecisionBorder.BorderBrush = Brushes.Gray;
            PrecisionBorder.BorderThickness = new Thickness(1);

            ((VariableUsingProbeSampleViewModel)DataContext).ResetFields();
        }

        private void CalculateEstimatedValues_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The wait cursor is put back on both the success and the exception path, since
                // there is no finally block.
                Cursor = Cursors.Wait;

                // UpdateSource pushes each "0" into the bound view-model property at once, so the
                // mean and standard deviation start from zero before the file is read.
                UniverseMeanTextBox.Text = "0";
                UniverseMeanTextBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();

                UniverseStandardDeviationTextBox.Text = "0";
                UniverseStandardDeviationTextBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();


                // Space, tab and comma files share the text-file reader; any other file type value
                // matches no case and leaves both fields at zero.
                switch (((VariableUsingProbeSampleViewModel)DataContext).DataFileSelectedFileType)
                {
                    case SupportedFileType.SpaceDelimited:
                    case SupportedFileType.TabDelimited:
                    case SupportedFileType.CommaDelimited:
                        ((VariableUsingProbeSampleViewModel)DataContext).ProcessDataTextFile();
                        break;

                    case SupportedFileType.Excel:
                        ((VariableUsingProbeSampleViewModel)DataContext).ProcessExcelFile();
                        break;
                }

                Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Arrow;
                // Errors whose message begins with "Exception from HRESULT:" are swallowed with no
                // dialog; all other messages are shown to the user.
                if (!ex.Message.StartsWith("Exception from HRESULT:"))
                {
                    MessageBox.Show(ex.Message, "Processing Probe Data File Error");
                }
            }
        }

        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            // Binding validation errors on the three numeric boxes end the click before any
            // highlight is reset, so earlier red borders stay as they were.
            if (Validation.GetErrors(UniverseSizeTextBox).Count > 0) return;
            if (Validation.GetErrors(UniverseMeanTextBox).Count > 0) return;
            if (Validation.GetErrors(UniverseStandardDeviationTextBox).Count > 0) return;

            // All highlights are cleared first so that only the errors from this check end up
            // marked.
            UniverseSizeTextBox.ClearValue(Border.BorderBrushProperty);
            UniverseSizeTextBox.BorderThickness = new Thickness(1);

            UniverseMeanTextBox.ClearValue(Border.BorderBrushProperty);
            UniverseMeanTextBox.BorderThickness = new Thickness(1);

            UniverseStandardDeviationTextBox.ClearValue(Border.BorderBrushProperty);
            UniverseStandardDeviationTextBox.BorderThickness = new Thickness(1);

            DataFileFormatBorder.BorderBrush = Brushes.Gray;
            DataFileFormatBorder.BorderThickness = new Thickness(1);
            DataFileInputPathTextBox.ClearValue(Border.BorderBrushProperty);
            DataFileInputPathTextBox.BorderThickness = new Thickness(1);
            ConfidenceLevelBorder.BorderBrush = Brushes.Gray;
            ConfidenceLevelBorder.BorderThickness = new Thickness(1);
            PrecisionBorder.BorderBrush = Brushes.Gray;
            PrecisionBorder.BorderThickness = new Thickness(1);

            if (!((VariableUsingProbeSampleViewModel)DataContext).ReadyToProceed())
            {
                // Each error's BindingName picks the control to mark with a red border of
                // thickness 2; for example, "PrecisionMissing" marks PrecisionBorder. Names with
                // no case are ignored.
                foreach (ReadyToProceedError err in ((VariableUsingProbeSampleViewModel)DataContext).Errors)
                {
                    switch (err.BindingName)
                    {
                        case "UniverseSize":
                            UniverseSizeTextBox.BorderBrush = Brushes.Red;
                            UniverseSizeTextBox.BorderThickness = new Thickness(2);
                            break;

                        case "UniverseMean":
                            UniverseMeanTextBox.BorderBrush = Brushes.Red;
                            UniverseMeanTextBox.BorderThickness = new Thickness(2);
                            break;

                        case "UniverseStandardDeviation":
                            UniverseStandardDeviationTextBox.BorderBrush = Brushes.Red;
                            UniverseStandardDeviationTextBox.BorderThickness = new Thickness(2);
                            break;

                        case "DataFileInputPath":
                            DataFileInputPathTextBox.BorderBrush = Brushes.Red;
                            DataFileInputPathTextBox.BorderThickness = new Thickness(2);
                            break;

                        case "ConfidenceLevelMissing":
                            ConfidenceLevelBorder.BorderBrush = Brushes.Red;
                            ConfidenceLevelBorder.BorderThickness = new Thickness(2);
                            break;

                        case "PrecisionMissing":
                            PrecisionBorder.BorderBrush = Brushes.Red;
                            PrecisionBorder.BorderThickness = new Thickness(2);
                            break;
                    }
                }

                // When the check fails, Process is never called.
                return;
            }

            try
            {
                Cursor = Cursors.Wait;
                ((VariableUsingProbeSampleViewModel)DataContext).Process();
                Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Arrow;
                // Unlike the estimate handler, every processing error message is shown in a
                // dialog.
                MessageBox.Show(ex.Message, "Processing Data Error");
            }
        }
    }
}
