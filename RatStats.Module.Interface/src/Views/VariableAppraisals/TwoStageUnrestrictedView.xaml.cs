/*
 * Code-behind for the two-stage unrestricted appraisal form, which gets its view model through the
 * constructor and reaches it afterwards by casting DataContext. A Process click checks in stages:
 * WPF binding errors on the unit-count boxes, and on column boxes for non-xlsx chosen file types,
 * stop it silently. Then all highlights are reset and the view model's ReadyToProceed check runs,
 * with its Errors mapped by BindingName to red borders. Only when that passes does the view
 * model's Process run under a wait cursor. Clear and Cancel reset borders and call ResetFields,
 * and Cancel then calls GoHome.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using RatStats.Module.Interface.ViewModels.VariableAppraisals;
using RatStats.Module.Infastructure;

namespace RatStats.Module.Interface.Views.VariableAppraisals
{
    /// <summary>
    /// Interaction logic for TwoStageUnrestrictedView.xaml
    /// </summary>
    public partial class TwoStageUnrestrictedView : UserControl
    {
        public TwoStageUnrestrictedView(TwoStageUnrestrictedViewModel viewModel)
        {
            // DataContext is assigned before InitializeComponent, so the XAML bindings find the
            // view model as soon as they are created.
            this.DataContext = viewModel;
            InitializeComponent();
        }

        private void Clear_Fields_Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ClearFields();
        }

        /// <summary>
        /// Clears the form first, so the view model's ResetFields runs before GoHome.
        /// </summary>
        private void Cancel_Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ClearFields();
            ((TwoStageUnrestrictedViewModel)this.DataContext).GoHome();
        }

        /// <summary>
        /// Resets the file-format borders to a gray one-pixel outline and the path boxes to their
        /// default brush, then asks the view model to reset its own field values.
        /// </summary>
        private void ClearFields()
        {
            this.DataFileFormatBorder.BorderBrush = Brushes.Gray;
            this.DataFileFormatBorder.BorderThickness = new System.Windows.Thickness(1);
            // ClearValue drops the locally set brush so the text box falls back to its styled or
            // default brush, unlike the Border above, which gets a fixed gray.
            this.DataFileInputPathTextBox.ClearValue(TextBox.BorderBrushProperty);
            this.DataFileInputPathTextBox.BorderThickness = new System.Windows.Thickness(1);

            this.UniverseFileFormatBorder.BorderBrush = Brushes.Gray;
            this.UniverseFileFormatBorder.BorderThickness = new System.Windows.Thickness(1);
            this.UniverseFileInputPathTextBox.ClearValue(TextBox.BorderBrushProperty);
            this.UniverseFileInputPathTextBox.BorderThickness = new System.Windows.Thickness(1);

            ((TwoStageUnrestrictedViewModel)this.DataContext).ResetFields();
        }


        private void Process_Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // GetErrors returns the binding validation errors attached to the control; any error
            // ends the click here with no message and no red highlight.
            if (System.Windows.Controls.Validation.GetErrors(this.PrimaryUnitsInSampleTextBox).Count > 0) { return; }
            if (System.Windows.Controls.Validation.GetErrors(this.PrimaryUnitsInUniverseTextBox).Count > 0) { return; }

            // Column boxes are checked only when the data file type is something other than
            // Excel_xlsx and other than Select_Type; for those two values their binding errors are
            // ignored.
            if (((TwoStageUnrestrictedViewModel)this.DataContext).DataFileSelectedFileType != Infastructure.Enums.SupportedFileType.Excel_xlsx && ((TwoStageUnrestrictedViewModel)this.DataContext).DataFileSelectedFileType != Infastructure.Enums.SupportedFileType.Select_Type)
            {
                if (System.Windows.Controls.Validation.GetErrors(this.DataFirstColumnTextBox).Count > 0) { return; }
                if (System.Windows.Controls.Validation.GetErrors(this.DataSecondColumnTextBox).Count > 0) { return; }
            }

            // Same rule for the universe file: the size column boxes are checked only for a chosen
            // non-xlsx type.
            if (((TwoStageUnrestrictedViewModel)this.DataContext).UniverseFileSelectedFileType != Infastructure.Enums.SupportedFileType.Excel_xlsx && ((TwoStageUnrestrictedViewModel)this.DataContext).UniverseFileSelectedFileType != Infastructure.Enums.SupportedFileType.Select_Type)
            {
                if (System.Windows.Controls.Validation.GetErrors(this.UniverseSizeColumnTextBox).Count > 0) { return; }
                if (System.Windows.Controls.Validation.GetErrors(this.SampleSizeColumnTextBox).Count > 0) { return; }
            }


            // Every control that can be highlighted is restored to default brush and one-pixel
            // thickness before the check, so a field corrected since the last attempt loses its
            // red border.
            this.DataFirstColumnTextBox.ClearValue(TextBox.BorderBrushProperty);
            this.DataFirstColumnTextBox.BorderThickness = new System.Windows.Thickness(1);

            this.DataSecondColumnTextBox.ClearValue(TextBox.BorderBrushProperty);
            this.DataSecondColumnTextBox.BorderThickness = new System.Windows.Thickness(1);

            this.DataFirstCellTextBox.ClearValue(TextBox.BorderBrushProperty);
            this.DataFirstCellTextBox.BorderThickness = new System.Windows.Thickness(1);

            this.DataSecondCellTextBox.ClearValue(TextBox.BorderBrushProperty);
            this.DataSecondCellTextBox.BorderThickness = new System.Windows.Thickness(1);

            this.UniverseSizeColumnTextBox.ClearValue(TextBox.BorderBrushProperty);
            this.UniverseSizeColumnTextBox.BorderThickness = new System.Windows.Thickness(1);

            this.UniverseSizeCellTextBox.ClearValue(TextBox.BorderBrushProperty);
            this.UniverseSizeCellTextBox.BorderThickness = new System.Windows.Thickness(1);

            this.SampleSizeColumnTextBox.ClearValue(TextBox.BorderBrushProperty);
            this.SampleSizeColumnTextBox.BorderThickness = new System.Windows.Thickness(1);

            this.SampleSizeCellTextBox.BorderThickness = new System.Windows.Thickness(1);
            this.SampleSizeCellTextBox.ClearValue(TextBox.BorderBrushProperty);

            this.UniverseSizeColumnTextBox.BorderThickness = new System.Windows.Thickness(1);
            this.UniverseSizeColumnTextBox.ClearValue(TextBox.BorderBrushProperty);

            this.SampleSizeColumnTextBox.BorderThickness = new System.Windows.Thickness(1);
            this.SampleSizeColumnTextBox.ClearValue(TextBox.BorderBrushProperty);

            this.DataFileFormatBorder.BorderThickness = new System.Windows.Thickness(1);
            this.DataFileFormatBorder.ClearValue(Border.BorderBrushProperty);


            this.DataFileInputPathTextBox.BorderThickness = new System.Windows.Thickness(1);
            this.DataFileInputPathTextBox.ClearValue(TextBox.BorderBrushProperty);

            this.UniverseFileInputPathTextBox.BorderThickness = new System.Windows.Thickness(1);
            this.UniverseFileInputPathTextBox.ClearValue(TextBox.BorderBrushProperty);



            // When ReadyToProceed returns false, the view model's Errors collection is walked and
            // nothing is processed.
            if (!((TwoStageUnrestrictedViewModel)this.DataContext).ReadyToProceed())
            {
                // Each error's BindingName picks the control to mark with a red two-pixel border;
                // a name that matches none of the cases below changes nothing.
                foreach (ReadyToProceedError error in ((TwoStageUnrestrictedViewModel)this.DataContext).Errors)
                {
                    // Column keys are compared with the control names through nameof, so the
                    // error's BindingName must equal "DataFirstColumnTextBox" exactly.
                    if (error.BindingName == nameof(this.DataFirstColumnTextBox))
                    {
                        this.DataFirstColumnTextBox.BorderBrush = System.Windows.Media.Brushes.Red;

                        this.DataFirstColumnTextBox.BorderThickness = new System.Windows.Thickness(2);
                    }
                    if (error.BindingName == nameof(this.DataSecondColumnTextBox))
                    {
                        this.DataSecondColumnTextBox.BorderBrush = System.Windows.Media.Brushes.Red;

                        this.DataSecondColumnTextBox.BorderThickness = new System.Windows.Thickness(2);
                    }

                    // Cell keys are plain strings without the TextBox suffix, e.g. an error named
                    // "DataFirstCell" marks DataFirstCellTextBox.
                    if (error.BindingName == "DataFirstCell")
                    {
                        this.DataFirstCellTextBox.BorderBrush = System.Windows.Media.Brushes.Red;

                        this.DataFirstCellTextBox.BorderThickness = new System.Windows.Thickness(2);
                    }
                    if (error.BindingName == "DataSecondCell")
                    {
                        this.DataSecondCellTextBox.BorderBrush = System.Windows.Media.Brushes.Red;

                        this.DataSecondCellTextBox.BorderThickness = new System.Windows.Thickness(2);
                    }


                    if (error.BindingName == nameof(this.UniverseSizeColumnTextBox))
                    {
                        this.UniverseSizeColumnTextBox.BorderBrush = System.Windows.Media.Brushes.Red;

                        this.UniverseSizeColumnTextBox.BorderThickness = new System.Windows.Thickness(2);
                    }
                    if (error.BindingName == "UniverseSizeCell")
                    {
                        this.UniverseSizeCellTextBox.BorderBrush = System.Windows.Media.Brushes.Red;

                        this.UniverseSizeCellTextBox.BorderThickness = new System.Windows.Thickness(2);
                    }
                    if (error.BindingName == nameof(this.SampleSizeColumnTextBox))
                    {
                        this.SampleSizeColumnTextBox.BorderBrush = System.Windows.Media.Brushes.Red;

                        this.SampleSizeColumnTextBox.BorderThickness = new System.Windows.Thickness(2);
                    }
                    if (error.BindingName == "SampleSizeCell")
                    {
                        this.SampleSizeCellTextBox.BorderBrush = System.Windows.Media.Brushes.Red;

                        this.SampleSizeCellTextBox.BorderThickness = new System.Windows.Thickness(2);
                    }


                    // UniverseSizeColumnTextBox also answers to "UniverseSizeColumn", so either
                    // key marks it, as "SampleSizeColumn" does for SampleSizeColumnTextBox below.
                    if (error.BindingName == "UniverseSizeColumn")
                    {
                        this.UniverseSizeColumnTextBox.BorderBrush = System.Windows.Media.Brushes.Red;

                        this.UniverseSizeColumnTextBox.BorderThickness = new System.Windows.Thickness(2);
                    }
                    if (error.BindingName == "SampleSizeColumn")
                    {
                        this.SampleSizeColumnTextBox.BorderBrush = System.Windows.Media.Brushes.Red;

                        this.SampleSizeColumnTextBox.BorderThickness = new System.Windows.Thickness(2);
                    }


                    // The key "SelectedDataFileFormatType" outlines the Border around the data
                    // file format choice rather than a text box.
                    if (error.BindingName == "SelectedDataFileFormatType")
                    {
                        this.DataFileFormatBorder.BorderBrush = System.Windows.Media.Brushes.Red;

                        this.DataFileFormatBorder.BorderThickness = new System.Windows.Thickness(2);
                    }
                    if (error.BindingName == "DataFileInputPath")
                    {
                        this.DataFileInputPathTextBox.BorderBrush = System.Windows.Media.Brushes.Red;

                        this.DataFileInputPathTextBox.BorderThickness = new System.Windows.Thickness(2);
                    }
                    if (error.BindingName == "UniverseFileInputPath")
                    {
                        this.UniverseFileInputPathTextBox.BorderBrush = System.Windows.Media.Brushes.Red;

                        this.UniverseFileInputPathTextBox.BorderThickness = new System.Windows.Thickness(2);
                    }
                }
                // Returning keeps the highlights visible and skips Process until the next click
                // re-runs the whole check.
                return;
            }


            try
            {
                // The wait cursor covers the synchronous Process call; if Process throws, the next
                // line is skipped and the catch restores the arrow instead.
                this.Cursor = System.Windows.Input.Cursors.Wait;
                ((TwoStageUnrestrictedViewModel)this.DataContext).Process();
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
            catch (Exception ex)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;

                // Exceptions whose message begins with "Exception from HRESULT:" end without any
                // message box; every other failure shows its message with the title below.
                if (!ex.Message.StartsWith("Exception from HRESULT:"))
                {
                    System.Windows.MessageBox.Show(ex.Message, "Processing Data File Error");
                }
            }
        }
    }
}
