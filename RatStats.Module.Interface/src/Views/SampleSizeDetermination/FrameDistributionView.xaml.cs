/*
 * Code-behind that resets, checks and submits a form whose state lives in a
 * FrameDistributionViewModel set as the DataContext. Clear and Cancel both go through ClearFields,
 * which empties the seed text, drops its validation errors, restores default borders and calls
 * ResetFields; Cancel then calls GoHome. Process stops on binding validation errors in the enabled
 * seed box, restores default borders, and asks ReadyToProceed. It then either outlines in red each
 * control named in the view model's Errors or runs Process, showing any exception in a message
 * box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;


namespace RatStats.Module.Interface.Views.SampleSizeDetermination
{
    /// <summary>
    /// Interaction logic for FrameDistributionView.xaml
    /// </summary>
    public partial class FrameDistributionView : UserControl
    {
        #region ViewMethods

        /// <summary>
        /// Initialize the view with the viewmodel
        /// </summary>
        /// <param name="viewModel"></param>
        public FrameDistributionView(FrameDistributionViewModel viewModel)
        {
            // The view model is assigned before InitializeComponent so the bindings built from the
            // XAML resolve against it as soon as they exist; every handler below casts DataContext
            // back to FrameDistributionViewModel.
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
            // The form and the view model, through ResetFields, are reset before GoHome, so
            // leaving the view also leaves its state cleared.
            ClearFields();
            (DataContext as FrameDistributionViewModel).GoHome();
        }

        /// <summary>
        /// Private Handler
        /// </summary>
        private void ClearFields()
        {

            UserSeedTextBox.Text = "";
            // Removes any validation error left on the seed binding; without this,
            // Process_Button_Click would keep returning early on that stale error after the form
            // was cleared.
            Validation.ClearInvalid(UserSeedTextBox.GetBindingExpression(TextBox.TextProperty));
            DataFileInputPathTextBox.ClearValue(TextBox.BorderBrushProperty);
            DataFileInputPathTextBox.BorderThickness = new Thickness(1);
            // TextBox.BorderBrushProperty is the BorderBrush property inherited from Control, so
            // ClearValue also works on the radio buttons, dropping the red brush set by Process
            // and letting the default or styled brush apply again.
            YesSeedRadio.ClearValue(TextBox.BorderBrushProperty);
            YesSeedRadio.BorderThickness = new Thickness(1);
            NoSeedRadio.ClearValue(TextBox.BorderBrushProperty);
            NoSeedRadio.BorderThickness = new Thickness(1);

            AmountCellTextBox.ClearValue(TextBox.BorderBrushProperty);
            AmountCellTextBox.BorderThickness = new Thickness(1);
            LabelCellTextBox.ClearValue(TextBox.BorderBrushProperty);
            LabelCellTextBox.BorderThickness = new Thickness(1);
            // The report output border gets an explicit gray brush at thickness 1, which is the
            // look it returns to after a red error outline.
            ReportOutputBorder.BorderThickness = new Thickness(1);
            ReportOutputBorder.BorderBrush = Brushes.Gray;
            (DataContext as FrameDistributionViewModel).ResetFields();

        }

        /// <summary>
        /// Process event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            // A binding validation error in the seed box ends the click before any border is reset
            // or the view model is asked; the check is skipped while the box is disabled, so a
            // stale error there does not block processing.
            if (UserSeedTextBox.IsEnabled && Validation.GetErrors(UserSeedTextBox).Count > 0)
                return;

            #region mess    

            // Every outline goes back to the default look first, so only errors found on this
            // click end up red; e.g. a data file path fixed since the last click loses its red
            // border here.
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
            ReportOutputBorder.BorderThickness = new Thickness(1);
            ReportOutputBorder.BorderBrush = Brushes.Gray;

            #endregion

            // When ReadyToProceed returns false, nothing is processed; each entry in the view
            // model's Errors is matched by its BindingName to the control to outline.
            if ((DataContext as FrameDistributionViewModel).ReadyToProceed() == false)
            {
                foreach (var error in (DataContext as FrameDistributionViewModel).Errors)
                {
                    // Names must equal these labels exactly; an unmatched name is skipped and a
                    // repeated one re-applies the same outline.
                    switch (error.BindingName)
                    {
                        case "DataFileInputPath":
                            DataFileInputPathTextBox.BorderBrush = Brushes.Red;
                            DataFileInputPathTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "UserSeed":
                            UserSeedTextBox.BorderBrush = Brushes.Red;
                            UserSeedTextBox.BorderThickness = new Thickness(2);
                            break;
                        // Radio buttons are outlined only while enabled and the cell boxes only
                        // while editable, so an error on an input the user cannot change shows no
                        // red border.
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
                        case "AmountCell":
                            if (AmountCellTextBox.IsReadOnly)
                                break;
                            AmountCellTextBox.BorderBrush = Brushes.Red;
                            AmountCellTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "LabelCell":
                            if (LabelCellTextBox.IsReadOnly)
                                break;
                            LabelCellTextBox.BorderBrush = Brushes.Red;
                            LabelCellTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "ReportOutput":
                            ReportOutputBorder.BorderBrush = Brushes.Red;
                            ReportOutputBorder.BorderThickness = new Thickness(2);
                            break;
                    }
                }
            }
            else
            {
                // Any exception from Process is caught and its message shown, leaving the view
                // open with its inputs in place for another try.
                try
                {
                    (DataContext as FrameDistributionViewModel).Process();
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
