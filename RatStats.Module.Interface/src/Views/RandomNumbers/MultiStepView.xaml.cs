/*
 * Code-behind for a multi-step random number entry form; the view model comes in through the
 * constructor and becomes the DataContext. Clicking Process stops quietly if any bound text box
 * holds a WPF validation error. Otherwise it resets every border, asks the view model whether its
 * inputs are ready, and then either outlines each reported field in red or runs CalculateSeeds
 * under a wait cursor. Clear and Cancel share ClearFields, which zeroes the text boxes, drops
 * their validation errors and highlights, and calls ResetFields; Cancel then also calls GoHome.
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
    /// Interaction logic for MultiStepView.xaml
    /// </summary>
    public partial class MultiStepView : UserControl
    {
        /// <summary>
        /// Receives the view model that every handler later reaches by casting DataContext back to
        /// MultiStepViewModel, so replacing DataContext with another type would make those casts
        /// throw InvalidCastException.
        /// </summary>
        public MultiStepView(MultiStepViewModel viewModel)
        {
            // Set before InitializeComponent so the bindings created while the XAML loads resolve
            // against this view model from the start.
            this.DataContext = viewModel;

            InitializeComponent();
        }

        /// <summary>
        /// Runs in three stages: it checks WPF binding validation on the text boxes, then resets
        /// the border highlights, then checks the view model's own ReadyToProceed rules. Each error
        /// from the view model is mapped to one control by its BindingName.
        /// </summary>
        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            // The user seed box counts only while it is enabled, so a leftover error in a disabled
            // seed box does not block processing.
            if (UserSeedTextBox.IsEnabled && Validation.GetErrors(UserSeedTextBox).Count > 0)
            {
                return;
            }
            // Like the seed check, each of these returns before any border is reset or the view
            // model is consulted, so red outlines from an earlier click stay as they were and no
            // message box appears.
            if (Validation.GetErrors(SequentialOrderTextBox).Count > 0)
            {
                return;
            }
            if (Validation.GetErrors(SparesTextBox).Count > 0)
            {
                return;
            }
            if (Validation.GetErrors(FirstSetLowTextBox).Count > 0)
            {
                return;
            }
            if (Validation.GetErrors(FirstSetHighTextBox).Count > 0)
            {
                return;
            }
            if (Validation.GetErrors(SecondSetLowTextBox).Count > 0)
            {
                return;
            }
            if (Validation.GetErrors(SecondSetHighTextBox).Count > 0)
            {
                return;
            }
            // The third and fourth sets are tested in one condition; the effect matches the
            // separate checks above, and any single error ends the click.
            if (Validation.GetErrors(ThirdSetLowTextBox).Count > 0 || Validation.GetErrors(ThirdSetHighTextBox).Count > 0
                || Validation.GetErrors(FourthSetLowTextBox).Count > 0 || Validation.GetErrors(FourthSetHighTextBox).Count > 0)
            {
                return;
            }

            // ClearValue removes the locally set red brush so the control falls back to its
            // default or styled brush, and the thickness goes back to 1. Without this reset, a
            // field fixed since the last click would keep its red outline.
            NoSeedRadio.ClearValue(BorderBrushProperty);
            NoSeedRadio.BorderThickness = new Thickness(1);
            YesSeedRadio.ClearValue(BorderBrushProperty);
            YesSeedRadio.BorderThickness = new Thickness(1);

            UserSeedTextBox.ClearValue(BorderBrushProperty);
            UserSeedTextBox.BorderThickness = new Thickness(1);

            SparesTextBox.ClearValue(BorderBrushProperty);
            SparesTextBox.BorderThickness = new Thickness(1);

            SequentialOrderTextBox.ClearValue(BorderBrushProperty);
            SequentialOrderTextBox.BorderThickness = new Thickness(1);

            FirstSetHighTextBox.ClearValue(BorderBrushProperty);
            FirstSetHighTextBox.BorderThickness = new Thickness(1);

            FirstSetLowTextBox.ClearValue(BorderBrushProperty);
            FirstSetLowTextBox.BorderThickness = new Thickness(1);

            SecondSetHighTextBox.ClearValue(BorderBrushProperty);
            SecondSetHighTextBox.BorderThickness = new Thickness(1);

            SecondSetLowTextBox.ClearValue(BorderBrushProperty);
            SecondSetLowTextBox.BorderThickness = new Thickness(1);

            ThirdSetHighTextBox.ClearValue(BorderBrushProperty);
            ThirdSetHighTextBox.BorderThickness = new Thickness(1);

            ThirdSetLowTextBox.ClearValue(BorderBrushProperty);
            ThirdSetLowTextBox.BorderThickness = new Thickness(1);

            FourthSetHighTextBox.ClearValue(BorderBrushProperty);
            FourthSetHighTextBox.BorderThickness = new Thickness(1);

            FourthSetLowTextBox.ClearValue(BorderBrushProperty);
            FourthSetLowTextBox.BorderThickness = new Thickness(1);

            TextOutputCheckBox.ClearValue(BorderBrushProperty);
            TextOutputCheckBox.BorderThickness = new Thickness(1);

            CSVOutputCheckBox.ClearValue(BorderBrushProperty);
            CSVOutputCheckBox.BorderThickness = new Thickness(1);

            ExcelOutputCheckBox.ClearValue(BorderBrushProperty);
            ExcelOutputCheckBox.BorderThickness = new Thickness(1);

            // Errors is read only after ReadyToProceed has returned false; when it returns true,
            // the borders reset above stay normal and processing starts.
            if (!((MultiStepViewModel)this.DataContext).ReadyToProceed())
            {
                foreach (Infastructure.ReadyToProceedError error in ((MultiStepViewModel)this.DataContext).Errors)
                {
                    // Maps each error's BindingName to the control that shows it in red with a
                    // 2-pixel border. Names not listed here match no case and are ignored.
                    // Duplicate names only repeat the same assignment.
                    switch (error.BindingName)
                    {
                        // Both this name and "UserSeedTextBox" below mark the same seed text box,
                        // so the view model may report the seed problem under either name.
                        case "UserProvidedSeedEnabled":
                            UserSeedTextBox.BorderBrush = Brushes.Red;
                            UserSeedTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "SparesNumberCount":
                            SparesTextBox.BorderBrush = Brushes.Red;
                            SparesTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "SequentialNumberCount":
                            SequentialOrderTextBox.BorderBrush = Brushes.Red;
                            SequentialOrderTextBox.BorderThickness = new Thickness(2);
                            break;
                        // The two seed radio buttons are marked separately, each under its own
                        // name.
                        case "NoSeedRadio":
                            NoSeedRadio.BorderBrush = Brushes.Red;
                            NoSeedRadio.BorderThickness = new Thickness(2);
                            break;
                        case "YesSeedRadio":
                            YesSeedRadio.BorderBrush = Brushes.Red;
                            YesSeedRadio.BorderThickness = new Thickness(2);
                            break;
                        case "UserSeedTextBox":
                            UserSeedTextBox.BorderBrush = Brushes.Red;
                            UserSeedTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "FirstSetFrameLow":
                            FirstSetLowTextBox.BorderBrush = Brushes.Red;
                            FirstSetLowTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "FirstSetFrameHigh":
                            FirstSetHighTextBox.BorderBrush = Brushes.Red;
                            FirstSetHighTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "SecondSetFrameLow":
                            SecondSetLowTextBox.BorderBrush = Brushes.Red;
                            SecondSetLowTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "SecondSetFrameHigh":
                            SecondSetHighTextBox.BorderBrush = Brushes.Red;
                            SecondSetHighTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "ThirdSetFrameLow":
                            ThirdSetLowTextBox.BorderBrush = Brushes.Red;
                            ThirdSetLowTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "ThirdSetFrameHigh":
                            ThirdSetHighTextBox.BorderBrush = Brushes.Red;
                            ThirdSetHighTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "FourthSetFrameLow":
                            FourthSetLowTextBox.BorderBrush = Brushes.Red;
                            FourthSetLowTextBox.BorderThickness = new Thickness(2);
                            break;
                        case "FourthSetFrameHigh":
                            FourthSetHighTextBox.BorderBrush = Brushes.Red;
                            FourthSetHighTextBox.BorderThickness = new Thickness(2);
                            break;
                        // Each output check box is outlined separately, under the name of the
                        // check box itself.
                        case "TextOutputCheckBox":
                            TextOutputCheckBox.BorderBrush = Brushes.Red;
                            TextOutputCheckBox.BorderThickness = new Thickness(2);
                            break;
                        case "CSVOutputCheckBox":
                            CSVOutputCheckBox.BorderBrush = Brushes.Red;
                            CSVOutputCheckBox.BorderThickness = new Thickness(2);
                            break;
                        case "ExcelOutputCheckBox":
                            ExcelOutputCheckBox.BorderBrush = Brushes.Red;
                            ExcelOutputCheckBox.BorderThickness = new Thickness(2);
                            break;
                    }
                }
            }
            else
            {
                try
                {
                    // The wait cursor is set on this control only, and it is restored on success
                    // and in the catch block, so a failed calculation does not leave it spinning.
                    this.Cursor = Cursors.Wait;
                    ((MultiStepViewModel)this.DataContext).CalculateSeeds();
                    this.Cursor = Cursors.Arrow;
                }
                catch (Exception ex)
                {
                    // Any exception from CalculateSeeds is reduced to its Message text in a
                    // message box; the form stays open with its inputs untouched.
                    this.Cursor = Cursors.Arrow;
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Puts the form back to a blank state: each numeric text box gets "0" with its validation
        /// error removed, every border highlight is reset as in Process, and finally the view
        /// model's ResetFields runs. The radio buttons and check boxes have only their borders
        /// reset here; their checked state is not set by this method.
        /// </summary>
        private void ClearFields()
        {
            // Validation.ClearInvalid runs after the text is set, so no validation error is left
            // on the binding afterwards and the early-return checks in Process will not block the
            // next click.
            UserSeedTextBox.Text = "0";
            Validation.ClearInvalid(UserSeedTextBox.GetBindingExpression(TextBox.TextProperty));

            SequentialOrderTextBox.Text = "0";
            Validation.ClearInvalid(SequentialOrderTextBox.GetBindingExpression(TextBox.TextProperty));

            SparesTextBox.Text = "0";
            Validation.ClearInvalid(SparesTextBox.GetBindingExpression(TextBox.TextProperty));

            FirstSetLowTextBox.Text = "0";
            Validation.ClearInvalid(FirstSetLowTextBox.GetBindingExpression(TextBox.TextProperty));

            FirstSetHighTextBox.Text = "0";
            Validation.ClearInvalid(FirstSetHighTextBox.GetBindingExpression(TextBox.TextProperty));

            SecondSetLowTextBox.Text = "0";
            Validation.ClearInvalid(SecondSetLowTextBox.GetBindingExpression(TextBox.TextProperty));

            SecondSetHighTextBox.Text = "0";
            Validation.ClearInvalid(SecondSetHighTextBox.GetBindingExpression(TextBox.TextProperty));

            ThirdSetLowTextBox.Text = "0";
            Validation.ClearInvalid(ThirdSetLowTextBox.GetBindingExpression(TextBox.TextProperty));

            ThirdSetHighTextBox.Text = "0";
            Validation.ClearInvalid(ThirdSetHighTextBox.GetBindingExpression(TextBox.TextProperty));

            FourthSetLowTextBox.Text = "0";
            Validation.ClearInvalid(FourthSetLowTextBox.GetBindingExpression(TextBox.TextProperty));

            FourthSetHighTextBox.Text = "0";
            Validation.ClearInvalid(FourthSetHighTextBox.GetBindingExpression(TextBox.TextProperty));

            // The same border reset as in Process, so red outlines from a failed attempt do not
            // survive a clear.
            NoSeedRadio.ClearValue(BorderBrushProperty);
            NoSeedRadio.BorderThickness = new Thickness(1);
            YesSeedRadio.ClearValue(BorderBrushProperty);
            YesSeedRadio.BorderThickness = new Thickness(1);

            UserSeedTextBox.ClearValue(BorderBrushProperty);
            UserSeedTextBox.BorderThickness = new Thickness(1);

            SparesTextBox.ClearValue(BorderBrushProperty);
            SparesTextBox.BorderThickness = new Thickness(1);

            SequentialOrderTextBox.ClearValue(BorderBrushProperty);
            SequentialOrderTextBox.BorderThickness = new Thickness(1);

            FirstSetHighTextBox.ClearValue(BorderBrushProperty);
            FirstSetHighTextBox.BorderThickness = new Thickness(1);

            FirstSetLowTextBox.ClearValue(BorderBrushProperty);
            FirstSetLowTextBox.BorderThickness = new Thickness(1);

            SecondSetHighTextBox.ClearValue(BorderBrushProperty);
            SecondSetHighTextBox.BorderThickness = new Thickness(1);

            SecondSetLowTextBox.ClearValue(BorderBrushProperty);
            SecondSetLowTextBox.BorderThickness = new Thickness(1);

            ThirdSetHighTextBox.ClearValue(BorderBrushProperty);
            ThirdSetHighTextBox.BorderThickness = new Thickness(1);

            ThirdSetLowTextBox.ClearValue(BorderBrushProperty);
            ThirdSetLowTextBox.BorderThickness = new Thickness(1);

            FourthSetHighTextBox.ClearValue(BorderBrushProperty);
            FourthSetHighTextBox.BorderThickness = new Thickness(1);

            FourthSetLowTextBox.ClearValue(BorderBrushProperty);
            FourthSetLowTextBox.BorderThickness = new Thickness(1);

            TextOutputCheckBox.ClearValue(BorderBrushProperty);
            TextOutputCheckBox.BorderThickness = new Thickness(1);

            CSVOutputCheckBox.ClearValue(BorderBrushProperty);
            CSVOutputCheckBox.BorderThickness = new Thickness(1);

            ExcelOutputCheckBox.ClearValue(BorderBrushProperty);
            ExcelOutputCheckBox.BorderThickness = new Thickness(1);

            ((MultiStepViewModel)this.DataContext).ResetFields();
        }

        /// <summary>
        /// Clears the form but stays on this view.
        /// </summary>
        private void Clear_Fields_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearFields();
        }

        /// <summary>
        /// Clears the form before GoHome, so the fields and highlights are already reset if the
        /// view is shown again.
        /// </summary>
        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearFields();
            ((MultiStepViewModel)this.DataContext).GoHome();
        }
    }
}
