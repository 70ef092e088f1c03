using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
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
        public static bool HasInputErrors(FrameworkElement view, IEnumerable<string> names)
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

        public static void MarkErrors(FrameworkElement view, IEnumerable<ReadyToProceedError> errors)
        {
            foreach (Control control in errors.Select(e => view.FindName(e.BindingName)).OfType<Control>())
            {
                control.BorderBrush = Brushes.Red;
                control.BorderThickness = new Thickness(2);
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
