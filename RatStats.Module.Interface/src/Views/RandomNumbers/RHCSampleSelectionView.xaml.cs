/*
 * Code-behind for a sample selection form whose view model is injected and used as the
 * DataContext. On Process it rejects malformed seeds that are visible, resets the highlighted
 * borders, asks the view model whether it is ready, and then either outlines the reported fields
 * in red or calls Process under a wait cursor. Cancel calls ClearFields and then the view model's
 * GoHome.
 */
using RatStats.Module.Interface.ViewModels.RandomNumbers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RatStats.Module.Interface.Views.RandomNumbers
{
    /// <summary>
    /// Interaction logic for RHCSampleSelectionView.xaml
    /// </summary>
    public partial class RHCSampleSelectionView : UserControl
    {
        /// <summary>
        /// DataContext is set before InitializeComponent so the XAML bindings resolve against the
        /// injected view model as they are created.
        /// </summary>
        public RHCSampleSelectionView(RHCSampleSelectionViewModel viewModel)
        {
            this.DataContext = viewModel;

            InitializeComponent();
        }

        private void ClearFields()
        {
        }

        /// <summary>
        /// Calls ClearFields first and then navigates away through the view model.
        /// </summary>
        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearFields();
            ((RHCSampleSelectionViewModel)this.DataContext).GoHome();
        }

        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            // A seed box counts only while it is visible, so hidden seed boxes with stale errors
            // do not block processing. Unlike the later checks, a bad seed is reported in a
            // message box.
            if ((SeedOneTextBox.Visibility == Visibility.Visible && Validation.GetErrors(SeedOneTextBox).Count > 0) ||
                (SeedTwoTextBox.Visibility == Visibility.Visible && Validation.GetErrors(SeedTwoTextBox).Count > 0))
            {
                MessageBox.Show("Invalid seed number format", "Invalid Seed Number");
                return;
            }

            // These resets clear red outlines left by an earlier attempt before the view model's
            // errors are applied again.
            NumberOfUnits.ClearValue(BorderBrushProperty);
            NumberOfUnits.BorderThickness = new Thickness(1);

            DataFileInputPathTextBox.ClearValue(BorderBrushProperty);
            DataFileInputPathTextBox.BorderThickness = new Thickness(1);

            SummaryTextOutputCheckBox.ClearValue(BorderBrushProperty);
            SummaryTextOutputCheckBox.BorderThickness = new Thickness(1);

            SummaryExcelOutputCheckBox.ClearValue(BorderBrushProperty);
            SummaryExcelOutputCheckBox.BorderThickness = new Thickness(1);

            SeedOneTextBox.ClearValue(BorderBrushProperty);
            SeedOneTextBox.BorderThickness = new Thickness(1);

            SeedTwoTextBox.ClearValue(BorderBrushProperty);
            SeedTwoTextBox.BorderThickness = new Thickness(1);

            if (!((RHCSampleSelectionViewModel)this.DataContext).ReadyToProceed())
            {
                foreach (Infastructure.ReadyToProceedError error in ((RHCSampleSelectionViewModel)this.DataContext).Errors)
                {
                    // Only these four binding names change a control; any other name is ignored.
                    switch (error.BindingName)
                    {
                        case "NumberOfUnits":
                            NumberOfUnits.BorderBrush = Brushes.Red;
                            NumberOfUnits.BorderThickness = new Thickness(2);
                            break;
                        case "DataFileInputPath":
                            DataFileInputPathTextBox.BorderBrush = Brushes.Red;
                            DataFileInputPathTextBox.BorderThickness = new Thickness(2);
                            break;
                        // A summary output error marks both the text and Excel output check boxes
                        // red, because it is reported under one shared name.
                        case "SummaryOutput":
                            SummaryTextOutputCheckBox.BorderBrush = Brushes.Red;
                            SummaryTextOutputCheckBox.BorderThickness = new Thickness(1);
                            SummaryExcelOutputCheckBox.BorderBrush = Brushes.Red;
                            SummaryExcelOutputCheckBox.BorderThickness = new Thickness(1);
                            break;
                        // A seed error outlines both seed boxes together, since it is reported
                        // under one name.
                        case "UserProvidedSeed":
                            SeedOneTextBox.BorderBrush = Brushes.Red;
                            SeedOneTextBox.BorderThickness = new Thickness(2);
                            SeedTwoTextBox.BorderBrush = Brushes.Red;
                            SeedTwoTextBox.BorderThickness = new Thickness(2);
                            break;
                    }
                }
            }
            else
            {
                try
                {
                    // Process runs synchronously on the UI thread with the wait cursor shown; the
                    // cursor is restored on both the success and the failure path.
                    this.Cursor = Cursors.Wait;
                    ((RHCSampleSelectionViewModel)this.DataContext).Process();
                    this.Cursor = Cursors.Arrow;
                }
                catch (Exception ex)
                {
                    // An exception from Process is shown only as its Message, and the form keeps
                    // its inputs.
                    this.Cursor = Cursors.Arrow;
                    MessageBox.Show(ex.Message);
                }
            }
        }
    }
}
