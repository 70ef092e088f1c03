/*
 * Code-behind for the stratified attribute appraisal entry screen, which passes button clicks to
 * the StratifiedViewModel held in DataContext. Process outlines failing controls in red, matched
 * by each error's BindingName, or runs Calculate when the view model reports it is ready. Cancel
 * clears the fields before calling GoHome. Validation errors inside the strata list are counted
 * into the view model's MyStrataDataErrors.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using RatStats.Module.Interface.ViewModels.AttributeAppraisals;

namespace RatStats.Module.Interface.Views.AttributeAppraisals
{
    /// <summary>
    ///     Interaction logic for StratifiedView.xaml
    /// </summary>
    public partial class StratifiedView : UserControl
    {
        public StratifiedView(StratifiedViewModel viewModel)
        {
            DataContext = viewModel;

            InitializeComponent();
        }


        /// <summary>
        /// Walks the visual tree depth first and yields every descendant of type T, including
        /// matches nested inside other matches; a null root yields nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

                    if (child != null && child is T)
                        yield return (T)child;

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                        yield return childOfChild;
                }
            }
        }

        /// <summary>
        /// Resets the confidence level box to "80" and drops validation errors on it and on every
        /// text box inside the strata list. It also restores both controls' one-pixel borders, so
        /// no red highlight from Process remains.
        /// </summary>
        private void ClearFields()
        {
            CustomConfidenceLevelTextBox.Text = "80";
            Validation.ClearInvalid(CustomConfidenceLevelTextBox.GetBindingExpression(TextBox.TextProperty));
            CustomConfidenceLevelTextBox.ClearValue(BorderBrushProperty);
            CustomConfidenceLevelTextBox.BorderThickness = new Thickness(1);

            foreach (var textBox in FindVisualChildren<TextBox>(StatumListView))
                Validation.ClearInvalid(textBox.GetBindingExpression(TextBox.TextProperty));
            StatumListView.ClearValue(BorderBrushProperty);
            StatumListView.BorderThickness = new Thickness(1);
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearFields();
            ((StratifiedViewModel)DataContext).GoHome();
        }

        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first so that a confidence level error fixed since the last attempt no
            // longer shows red; the strata list border is reset only when validation passes.
            CustomConfidenceLevelTextBox.ClearValue(BorderBrushProperty);
            CustomConfidenceLevelTextBox.BorderThickness = new Thickness(1);
            var viewModel = (StratifiedViewModel)DataContext;
            if (!viewModel.ReadyToProceed())
            {
                // Errors with any other BindingName get no highlight, because the switch has no
                // default case.
                foreach (var error in viewModel.Errors)
                    switch (error.BindingName)
                    {
                        case "CustomConfidenceLevel":
                            CustomConfidenceLevelTextBox.BorderBrush = Brushes.Red;
                            CustomConfidenceLevelTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "StatumListView":
                            StatumListView.BorderBrush = Brushes.Red;
                            StatumListView.BorderThickness = new Thickness(2);
                            break;
                    }
            }
            else
            {
                CustomConfidenceLevelTextBox.ClearValue(BorderBrushProperty);
                CustomConfidenceLevelTextBox.BorderThickness = new Thickness(1);
                StatumListView.ClearValue(BorderBrushProperty);
                StatumListView.BorderThickness = new Thickness(1);
                viewModel.Calculate();
            }
        }


        /// <summary>
        /// The view model's count rises for each validation error added in the strata list and
        /// falls for each one removed; for example, two added and then one removed leaves it one
        /// higher.
        /// </summary>
        private void MyList_Error(object sender, ValidationErrorEventArgs e)
        {
            var viewmodel = (StratifiedViewModel)DataContext;

            if (e.Action == ValidationErrorEventAction.Added)
                viewmodel.MyStrataDataErrors++;
            else
                viewmodel.MyStrataDataErrors--;
        }

        /// <summary>
        /// The cursor goes back to an arrow on both success and failure. Exception messages
        /// beginning with "Exception from HRESULT:" are swallowed without a message box.
        /// </summary>
        private void SaveData_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                ((StratifiedViewModel)DataContext).SaveStrataData();
                Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Arrow;
                if (!ex.Message.StartsWith("Exception from HRESULT:"))
                    MessageBox.Show(ex.Message, "Processing Data File Error");
            }
        }

        /// <summary>
        /// Mirrors SaveData_Button_Click but calls LoadStrataData, with the same cursor and error
        /// handling.
        /// </summary>
        private void LoadData_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                ((StratifiedViewModel)DataContext).LoadStrataData();
                Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Arrow;
                if (!ex.Message.StartsWith("Exception from HRESULT:"))
                    MessageBox.Show(ex.Message, "Processing Data File Error");
            }
        }
    }
}
