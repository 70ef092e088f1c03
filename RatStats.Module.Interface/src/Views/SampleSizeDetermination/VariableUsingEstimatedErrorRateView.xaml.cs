/*
 * Code-behind for the variable sample size screen driven by an estimated error rate. Processing
 * first stops on any conversion error in the four numeric boxes. It then resets every outline,
 * asks the VariableUsingEstimatedErrorRateViewModel in DataContext whether it is ready, outlines
 * the fields named in its Errors, and only then calls Process. Clear and Cancel reset the text box
 * outlines and the view model's fields, and a text-output check box stores a chosen file path on
 * the view model.
 */
using RatStats.Module.Infastructure;
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RatStats.Module.Interface.Views.SampleSizeDetermination
{
    /// <summary>
    /// Interaction logic for VariableUsingEstimatedErrorRateView.xaml
    /// </summary>
    public partial class VariableUsingEstimatedErrorRateView : UserControl
    {
        //************************************************************************************
        public VariableUsingEstimatedErrorRateView(VariableUsingEstimatedErrorRateViewModel viewModel)
        {
            // The view model is set before InitializeComponent, so the XAML bindings find it as
            // soon as they are created.
            DataContext = viewModel;

            InitializeComponent();
        }



        //************************************************************************************
        private void Clear_Fields_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearFields();
        }

        //************************************************************************************
        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            // Cancel performs the same reset as Clear Fields and then asks the view model to
            // navigate home.
            ClearFields();

            ((VariableUsingEstimatedErrorRateViewModel)DataContext).GoHome();
        }



        //************************************************************************************
        private void ClearFields()
        {
            // Only the four text boxes are reset here. Their local brush is cleared so the styled
            // border shows again, and their thickness goes back to 1.
            UniverseSizeTextBox.ClearValue(Border.BorderBrushProperty);
            UniverseSizeTextBox.BorderThickness = new Thickness(1);
            AnticipatedErrorRateTextBox.ClearValue(Border.BorderBrushProperty);
            AnticipatedErrorRateTextBox.BorderThickness = new Thickness(1);
            TotalAmountTextBox.ClearValue(Border.BorderBrushProperty);
            TotalAmountTextBox.BorderThickness = new Thickness(1);
            StandardDeviationTextBox.ClearValue(Border.BorderBrushProperty);
            StandardDeviationTextBox.BorderThickness = new Thickness(1);

            ((VariableUsingEstimatedErrorRateViewModel)DataContext).ResetFields();
        }

        //*********************************************************************
        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            // The four checks run in order, and the first box with a conversion error ends the
            // handler without a message. For example, an unparsable universe size stops it before
            // the other boxes are looked at.
            if (Validation.GetErrors(UniverseSizeTextBox).Count > 0)
            {
                return;
            }
            if (Validation.GetErrors(AnticipatedErrorRateTextBox).Count > 0)
            {
                return;
            }
            if (Validation.GetErrors(TotalAmountTextBox).Count > 0)
            {
                return;
            }
            if (Validation.GetErrors(StandardDeviationTextBox).Count > 0)
            {
                return;
            }

            // All six outlines return to neutral before revalidating, so a field fixed since the
            // last attempt loses its red border.
            UniverseSizeTextBox.ClearValue(Border.BorderBrushProperty);
            UniverseSizeTextBox.BorderThickness = new Thickness(1);
            AnticipatedErrorRateTextBox.ClearValue(Border.BorderBrushProperty);
            AnticipatedErrorRateTextBox.BorderThickness = new Thickness(1);
            TotalAmountTextBox.ClearValue(Border.BorderBrushProperty);
            TotalAmountTextBox.BorderThickness = new Thickness(1);
            StandardDeviationTextBox.ClearValue(Border.BorderBrushProperty);
            StandardDeviationTextBox.BorderThickness = new Thickness(1);
            ConfidenceLevelBorder.BorderBrush = Brushes.Gray;
            ConfidenceLevelBorder.BorderThickness = new Thickness(1);
            PrecisionBorder.BorderBrush = Brushes.Gray;
            PrecisionBorder.BorderThickness = new Thickness(1);

            if (((VariableUsingEstimatedErrorRateViewModel)DataContext).ReadyToProceed() == false)
            {
                foreach (ReadyToProceedError myReadyToProceedError in ((VariableUsingEstimatedErrorRateViewModel)DataContext).Errors)
                {
                    // Here BindingName carries property-style names such as "UniverseSize" rather
                    // than the control names used on the stratified screen; names not listed leave
                    // no mark.
                    switch (myReadyToProceedError.BindingName)
                    {
                        case "UniverseSize":
                            UniverseSizeTextBox.BorderBrush = Brushes.Red;
                            UniverseSizeTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "AnticipatedErrorRate":
                            AnticipatedErrorRateTextBox.BorderBrush = Brushes.Red;
                            AnticipatedErrorRateTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "TotalAmount":
                            TotalAmountTextBox.BorderBrush = Brushes.Red;
                            TotalAmountTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "StandardDeviation":
                            StandardDeviationTextBox.BorderBrush = Brushes.Red;
                            StandardDeviationTextBox.BorderThickness = new Thickness(2);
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
            }
            else
            {
                try
                {
                    // The cursor is restored on both paths. A failure in Process is reported in a
                    // message box titled "Processing Data Error" and is not rethrown.
                    Cursor = Cursors.Wait;
                    ((VariableUsingEstimatedErrorRateViewModel)DataContext).Process();
                    Cursor = Cursors.Arrow;
                }
                catch (Exception myException)
                {
                    Cursor = Cursors.Arrow;

                    MessageBox.Show(myException.Message, "Processing Data Error");
                }
            }
        }

        /// <summary>
        /// The sender is the check box itself. On each click, the path that ViewSupport.AskPath
        /// returns for it, with a .txt extension and a text-file filter, is written to
        /// TextFileOutputPath.
        /// </summary>
        private void TextOutput_Click(object sender, RoutedEventArgs e)
        {
            ((VariableUsingEstimatedErrorRateViewModel)DataContext).TextFileOutputPath = ViewSupport.AskPath((CheckBox)sender, ".txt", "Text File (*.txt)|*.txt");
        }
    }
}
