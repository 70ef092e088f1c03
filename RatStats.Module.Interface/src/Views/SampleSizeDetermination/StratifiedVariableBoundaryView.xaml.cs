/*
 * Code-behind for a form whose state lives in a StratifiedVariableBoundaryViewModel set as the
 * DataContext, with strata count, sample size and error rate boxes alongside the seed, data file
 * and cell inputs. Clear and Cancel share ClearFields, which restores default borders and calls
 * ResetFields; Cancel then calls GoHome. Process stops on binding validation errors in the text
 * boxes, restores default borders, and asks ReadyToProceed. It then either outlines in red each
 * control named in the view model's Errors or runs Process, reporting exceptions in a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;


namespace RatStats.Module.Interface.Views.SampleSizeDetermination
{
    /// <summary>
    /// Interaction logic for StratifiedVariableBoundaryView.xaml
    /// </summary>
    public partial class StratifiedVariableBoundaryView : UserControl
    {
        #region ViewMethods

        /// <summary>
        /// Initialize the view with the viewmodel
        /// </summary>
        /// <param name="viewModel"></param>
        public StratifiedVariableBoundaryView(StratifiedVariableBoundaryViewModel viewModel)
        {
            // Set before InitializeComponent so XAML bindings resolve against the view model from
            // the start; each handler casts DataContext back to this type.
            DataContext = viewModel;


            InitializeComponent();

        }

        #endregion

        #region ViewEventHandlers

        /// <summary>
        /// Clear the form fields when clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Clear_Fields_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearFields();
        }

        /// <summary>
        /// Send the viewmodel user back home
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            // ClearFields runs first so the view model is reset through ResetFields before GoHome
            // navigates away.
            ClearFields();
            (DataContext as StratifiedVariableBoundaryViewModel).GoHome();
        }

        /// <summary>
        /// Private Handler
        /// </summary>
        private void ClearFields()
        {
            // Only border brush and thickness are reset here; clearing the values is left to the
            // view model's ResetFields call at the end.
            NumberOfStrataTextBox.ClearValue(TextBox.BorderBrushProperty);
            NumberOfStrataTextBox.BorderThickness = new Thickness(1);
            SampleSizeTextBox.ClearValue(TextBox.BorderBrushProperty);
            SampleSizeTextBox.BorderThickness = new Thickness(1);
            ErrorRateTextBox.ClearValue(TextBox.BorderBrushProperty);
            ErrorRateTextBox.BorderThickness = new Thickness(1);
            UserSeedTextBox.ClearValue(TextBox.BorderBrushProperty);
            UserSeedTextBox.BorderThickness = new Thickness(1);
            DataFileInputPathTextBox.ClearValue(TextBox.BorderBrushProperty);
            DataFileInputPathTextBox.BorderThickness = new Thickness(1);
            // TextBox.BorderBrushProperty is the BorderBrush property inherited from Control, so
            // the same call clears a red brush on the radio buttons.
            YesSeedRadio.ClearValue(TextBox.BorderBrushProperty);
            YesSeedRadio.BorderThickness = new Thickness(1);
            NoSeedRadio.ClearValue(TextBox.BorderBrushProperty);
            NoSeedRadio.BorderThickness = new Thickness(1);
            AmountCellTextBox.ClearValue(TextBox.BorderBrushProperty);
            AmountCellTextBox.BorderThickness = new Thickness(1);
            LabelCellTextBox.ClearValue(TextBox.BorderBrushProperty);
            LabelCellTextBox.BorderThickness = new Thickness(1);

            (DataContext as StratifiedVariableBoundaryViewModel).ResetFields();

        }

        /// <summary>
        /// Process event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            // A binding validation error on the strata count, sample size or error rate box ends
            // the click before borders are reset, so red outlines from an earlier click stay as
            // they were.
            if (Validation.GetErrors(NumberOfStrataTextBox).Count > 0)
                return;
            if (Validation.GetErrors(SampleSizeTextBox).Count > 0)
                return;
            if (Validation.GetErrors(ErrorRateTextBox).Count > 0)
                return;
            // The seed box is checked only while enabled, so a stale error in a disabled box does
            // not block processing.
            if (UserSeedTextBox.IsEnabled && Validation.GetErrors(UserSeedTextBox).Count > 0)
                return;


            // All outlines return to the default look first, so only the errors from this check
            // end up red; e.g. a sample size fixed since the last click loses its red border here.
            NumberOfStrataTextBox.ClearValue(TextBox.BorderBrushProperty);
            NumberOfStrataTextBox.BorderThickness = new Thickness(1);
            SampleSizeTextBox.ClearValue(TextBox.BorderBrushProperty);
            SampleSizeTextBox.BorderThickness = new Thickness(1);
            ErrorRateTextBox.ClearValue(TextBox.BorderBrushProperty);
            ErrorRateTextBox.BorderThickness = new Thickness(1);
            UserSeedTextBox.ClearValue(TextBox.BorderBrushProperty);
            UserSeedTextBox.BorderThickness = new Thickness(1);
            DataFileInputPathTextBox.ClearValue(TextBox.BorderBrushProperty);
            DataFileInputPathTextBox.BorderThickness = new Thickness(1);
            YesSeedRadio.ClearValue(TextBox.BorderBrushProperty);
            YesSeedRadio.BorderThickness = new Thickness(1);
            NoSeedRadio.ClearValue(TextBox.BorderBrushProperty);
            NoSeedRadio.BorderThickness = new Thickness(1);
            AmountCellTextBox.ClearValue(TextBox.BorderBrushProperty);
            AmountCellTextBox.BorderThickness = new Thickness(1);
            LabelCellTextBox.ClearValue(TextBox.BorderBrushProperty);
            LabelCellTextBox.BorderThickness = new Thickness(1);


            // When ReadyToProceed returns false, nothing is processed; each entry in Errors is
            // matched by its BindingName to the control to outline.
            if ((DataContext as StratifiedVariableBoundaryViewModel).ReadyToProceed() == false)
            {
                foreach (var error in (DataContext as StratifiedVariableBoundaryViewModel).Errors)
                {
                    // Names must equal these labels exactly; an unmatched name is skipped and a
                    // repeated one re-applies the same outline. Here the seed box answers to the
                    // name UserSeedTextBox.
                    switch (error.BindingName)
                    {
                        case "NumberOfStrata":
                            NumberOfStrataTextBox.BorderBrush = Brushes.Red;
                            NumberOfStrataTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "SampleSize":
                            SampleSizeTextBox.BorderBrush = Brushes.Red;
                            SampleSizeTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "ErrorRate":
                            ErrorRateTextBox.BorderBrush = Brushes.Red;
                            ErrorRateTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "DataFileInputPath":
                            DataFileInputPathTextBox.BorderBrush = Brushes.Red;
                            DataFileInputPathTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "UserSeedTextBox":
                            UserSeedTextBox.BorderBrush = Brushes.Red;
                            UserSeedTextBox.BorderThickness = new Thickness(2);
                            break;
                        // Radio buttons are outlined only while enabled, so an error on a disabled
                        // choice shows nothing.
                        case "NoSeedRadio":
                            if (!NoSeedRadio.IsEnabled)
                                break;
                            NoSeedRadio.BorderBrush = Brushes.Red;
                            NoSeedRadio.BorderThickness = new Thickness(2);
                            break;
                        case "YesSeedRadio":
                            if (!YesSeedRadio.IsEnabled)
                                break;
                            YesSeedRadio.BorderBrush = Brushes.Red;
                            YesSeedRadio.BorderThickness = new Thickness(2);
                            break;
                        // The cell boxes are outlined only when editable; the LabelCell case below
                        // applies the same rule written in positive form.
                        case "AmountCell":
                            if (AmountCellTextBox.IsReadOnly)
                                break;
                            AmountCellTextBox.BorderBrush = Brushes.Red;
                            AmountCellTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "LabelCell":
                            if (!LabelCellTextBox.IsReadOnly)
                            {
                                LabelCellTextBox.BorderBrush = Brushes.Red;
                                LabelCellTextBox.BorderThickness = new Thickness(2);
                            }
                            break;
                    }
                }
            }
            else
            {
                // An exception from Process is shown by its message only, leaving the form and its
                // values in place for another try.
                try
                {
                    (DataContext as StratifiedVariableBoundaryViewModel).Process();
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message, "Processing Data Error");
                }
            }

        }

        #endregion

    }
}
