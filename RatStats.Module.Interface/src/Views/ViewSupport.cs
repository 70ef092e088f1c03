using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using RatStats.Module.Infastructure;

namespace RatStats.Module.Interface.Views
{
    /// <summary>
    /// What the newer input screens do in their code-behind: an error's BindingName is the name of
    /// the control it outlines, and an output check box asks where to save.
    /// </summary>
    public static class ViewSupport
    {
        /// <summary>True when a named, enabled text box holds text that did not convert.</summary>
        private static bool HasInputErrors(FrameworkElement view, IEnumerable<string> names)
        {
            return names.Select(view.FindName).OfType<TextBox>().Any(box => box.IsEnabled && Validation.GetErrors(box).Count > 0);
        }

        public static void ClearOutlines(FrameworkElement view, IEnumerable<string> names)
        {
            foreach (Control control in names.Select(view.FindName).OfType<Control>())
            {
                control.ClearValue(Control.BorderBrushProperty);
                control.BorderThickness = new Thickness(1);
                if (control is TextBox box && box.GetBindingExpression(TextBox.TextProperty) != null)
                {
                    Validation.ClearInvalid(box.GetBindingExpression(TextBox.TextProperty));
                }
            }
        }

        private static void MarkErrors(FrameworkElement view, IEnumerable<ReadyToProceedError> errors)
        {
            foreach (Control control in errors.Select(e => view.FindName(e.BindingName)).OfType<Control>())
            {
                control.BorderBrush = Brushes.Red;
                control.BorderThickness = new Thickness(2);
            }
        }

        /// <summary>
        /// The Process button: stops on text that did not convert (the view model still holds the
        /// last good value), outlines what the view model's check finds, else runs the job with a
        /// wait cursor and shows its failure in a message box.
        /// </summary>
        public static void Process(FrameworkElement view, IEnumerable<string> names, Func<bool> readyToProceed, Func<IEnumerable<ReadyToProceedError>> errors, Action process, string caption = "")
        {
            if (HasInputErrors(view, names))
            {
                return;
            }
            ClearOutlines(view, names);
            if (!readyToProceed())
            {
                MarkErrors(view, errors());
                return;
            }
            try
            {
                view.Cursor = Cursors.Wait;
                process();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, caption);
            }
            finally
            {
                view.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>Asks where to save when the box is checked; a cancelled dialog unchecks it.</summary>
        public static string AskPath(CheckBox box, string extension, string filter)
        {
            if (box.IsChecked == true)
            {
                var dialog = new SaveFileDialog { DefaultExt = extension, AddExtension = true, Filter = filter };
                if (dialog.ShowDialog() == true)
                {
                    return dialog.FileName;
                }
                box.IsChecked = false;
            }
            return "";
        }
    }
}
