/*
 * Code-behind for the stratified variable sample size screen. Button handlers hand work to the
 * VariableForStratifiedViewModel held in DataContext, while the view keeps the visual validation
 * state. Processing runs in three stages: a conversion error on a checked text box stops it
 * without a message, then the view model's ReadyToProceed check runs and each reported BindingName
 * is outlined in red, and only after that is Process called under a wait cursor. Clearing,
 * cancelling, saving and loading also delegate to the view model, and a validation-error handler
 * keeps the view model's count of strata-list errors in step with WPF's Error events.
 */
using System.Linq;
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
    /// Interaction logic for VariableForStratifiedView.xaml
    /// </summary>
    public partial class VariableForStratifiedView : UserControl
    {
        //************************************************************************************
        public VariableForStratifiedView(VariableForStratifiedViewModel viewModel)
        {
            // The view model is assigned before InitializeComponent, so the bindings the XAML
            // creates resolve against it from the start.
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
            // Cancel does everything Clear Fields does and then asks the view model to navigate
            // home.
            ClearFields();

            ((VariableForStratifiedViewModel)DataContext).GoHome();
        }



        //************************************************************************************
        private void ClearFields()
        {
            // Drops conversion errors and red outlines, as the other screens do, then resets the
            // view model's values.
            foreach (TextBox box in new[] { NumberOfStrataTextBox, RequestedSampleSizeTextBox, CustomPrecisionTextBox }
                .Concat(AttributeAppraisals.StratifiedView.FindVisualChildren<TextBox>(StatumListView)))
            {
                // ClearInvalid removes the conversion errors WPF attached to each binding. Without
                // it, the Validation.GetErrors checks in Process_Button_Click would still see them
                // after the reset.
                Validation.ClearInvalid(box.GetBindingExpression(TextBox.TextProperty));
            }
            // The two controls drop their local brush so their styled border shows again, while
            // the two Border elements get an explicit gray. This matches what Process_Button_Click
            // sets before it revalidates.
            StatumListView.ClearValue(Border.BorderBrushProperty);
            StatumListView.BorderThickness = new Thickness(1);
            CustomPrecisionTextBox.ClearValue(Border.BorderBrushProperty);
            CustomPrecisionTextBox.BorderThickness = new Thickness(1);
            ConfidenceLevelBorder.BorderBrush = Brushes.Gray;
            ConfidenceLevelBorder.BorderThickness = new Thickness(1);
            PrecisionBorder.BorderBrush = Brushes.Gray;
            PrecisionBorder.BorderThickness = new Thickness(1);
            ((VariableForStratifiedViewModel)DataContext).ResetFields();
        }

        //******************************************************************
        private void MyList_Error(object sender, ValidationErrorEventArgs e)
        {
            // Keeps a running count in MyStrataDataErrors: an Added action raises it by one and
            // any other action lowers it. For example, two errors added and one removed leave it
            // at 1.
            if (e.Action == ValidationErrorEventAction.Added)
            {
                ((VariableForStratifiedViewModel)DataContext).MyStrataDataErrors++;
            }
            else
            {
                ((VariableForStratifiedViewModel)DataContext).MyStrataDataErrors--;
            }
        }

        //******************************************************************
        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            // A conversion error in the strata count box ends processing here without a message
            // box.
            if (Validation.GetErrors(NumberOfStrataTextBox).Count > 0)
            {
                return;
            }

            // The requested sample size is checked only when the total sample size is marked as
            // known, and custom precision below is checked only when that option is selected.
            if (((VariableForStratifiedViewModel)DataContext).TotalSampleSizeKnown == Infastructure.Enums.SampleSizeStratifedTotalSampleType.Yes)
            {
                if (Validation.GetErrors(RequestedSampleSizeTextBox).Count > 0)
                {
                    return;
                }
            }

            if (((VariableForStratifiedViewModel)DataContext).IncludePrecision_Custom)
            {
                if (Validation.GetErrors(CustomPrecisionTextBox).Count > 0)
                {
                    return;
                }
            }

            // This is a hack but it works!
            if (((VariableForStratifiedViewModel)DataContext).TotalSampleSizeKnown == Infastructure.Enums.SampleSizeStratifedTotalSampleType.No)
            {
                // When the total is not known, a conversion error in the requested size box does
                // not stop processing; instead TotalSampleSize is set to 1 before ReadyToProceed
                // runs.
                if (Validation.GetErrors(RequestedSampleSizeTextBox).Count > 0)
                {
                    ((VariableForStratifiedViewModel)DataContext).TotalSampleSize = 1;
                }
            }

            // Outlines from an earlier failed attempt are reset first, so only the errors found by
            // this ReadyToProceed call end up red.
            StatumListView.ClearValue(Border.BorderBrushProperty);
            StatumListView.BorderThickness = new Thickness(1);
            CustomPrecisionTextBox.ClearValue(Border.BorderBrushProperty);
            CustomPrecisionTextBox.BorderThickness = new Thickness(1);
            ConfidenceLevelBorder.BorderBrush = Brushes.Gray;
            ConfidenceLevelBorder.BorderThickness = new Thickness(1);
            PrecisionBorder.BorderBrush = Brushes.Gray;
            PrecisionBorder.BorderThickness = new Thickness(1);

            if (((VariableForStratifiedViewModel)DataContext).ReadyToProceed() == false)
            {
                foreach (ReadyToProceedError myReadyToProceedError in ((VariableForStratifiedViewModel)DataContext).Errors)
                {
                    // Each error's BindingName is matched against control names. A name not listed
                    // here gets no outline, and several errors can mark several controls.
                    switch (myReadyToProceedError.BindingName)
                    {
                        case "StatumListView":
                            StatumListView.BorderBrush = Brushes.Red;
                            StatumListView.BorderThickness = new Thickness(2);
                            break;
                        case "CustomPrecisionTextBox":
                            CustomPrecisionTextBox.BorderBrush = Brushes.Red;
                            CustomPrecisionTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "ConfidenceLevelBorder":
                            ConfidenceLevelBorder.BorderBrush = Brushes.Red;
                            ConfidenceLevelBorder.BorderThickness = new Thickness(2);
                            break;
                        case "PrecisionBorder":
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
                    // The wait cursor is restored on both the success and the exception path. An
                    // exception from Process is shown in a message box rather than propagated.
                    Cursor = Cursors.Wait;
                    ((VariableForStratifiedViewModel)DataContext).Process();
                    Cursor = Cursors.Arrow;
                }
                catch (Exception myException)
                {
                    Cursor = Cursors.Arrow;

                    MessageBox.Show(myException.Message, "Processing Data Error");
                }
            }
        }

        //******************************************************************
        private void SaveData_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;

                ((VariableForStratifiedViewModel)DataContext).SaveStrataData();

                Cursor = Cursors.Arrow;
            }
            catch (Exception myException)
            {
                Cursor = Cursors.Arrow;

                // Exceptions whose message starts with "Exception from HRESULT:" are swallowed
                // without a message box, and any other is shown; the cursor is reset either way.
                if (!myException.Message.StartsWith("Exception from HRESULT:"))
                {
                    MessageBox.Show(myException.Message, "Processing Data File Error");
                }
            }
        }

        //******************************************************************
        private void LoadData_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;

                ((VariableForStratifiedViewModel)DataContext).LoadStrataData();

                Cursor = Cursors.Arrow;
            }
            catch (Exception myException)
            {
                Cursor = Cursors.Arrow;


                // Same filter as in saving: messages beginning with "Exception from HRESULT:" are
                // not shown.
                if (!myException.Message.StartsWith("Exception from HRESULT:"))
                {
                    MessageBox.Show(myException.Message, "Processing Data File Error");
                }
            }
        }

    }
}
