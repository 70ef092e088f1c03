/*
 * Code-behind that passes the multistage form's button clicks and validation events to the view
 * model held in DataContext. Each handler casts DataContext to StratifiedMultistageViewModel, so
 * the view only works while that model is the data context. Clear and Cancel reset the fields, and
 * Cancel also navigates home. Process runs only when the model says it is ready. Save and Load
 * show a wait cursor and report failures in a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RatStats.Module.Interface.ViewModels.VariableAppraisals;

namespace RatStats.Module.Interface.Views.VariableAppraisals
{
    /// <summary>
    /// Interaction logic for StratifiedMultistageView.xaml
    /// </summary>
    public partial class StratifiedMultistageView
    {
        // CONSTRUCTORS
        public StratifiedMultistageView(StratifiedMultistageViewModel viewModel)
        {
            // The view model is assigned before InitializeComponent, so the XAML bindings find it
            // as soon as they are created.
            DataContext = viewModel;
            InitializeComponent();
        }

        // EVENTS
        private void Clear_Fields_Button_Click(object sender, RoutedEventArgs e)
        {
            ClearFields();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            // The fields are reset before GoHome is called.
            ClearFields();
            ((StratifiedMultistageViewModel) DataContext).GoHome();
        }

        // METHODS
        private void ClearFields()
        {
            ((StratifiedMultistageViewModel) DataContext).ResetFields();
        }

        private void Process_Button_Click(object sender, RoutedEventArgs e)
        {
            // When ReadyToProceed returns false, nothing happens here and no message is shown.
            if (((StratifiedMultistageViewModel)DataContext).ReadyToProceed())
            {
                ((StratifiedMultistageViewModel) DataContext).Process();
            }
        }

        private void MyList_Error(object sender, ValidationErrorEventArgs e)
        {
            // The count rises on Added and falls on the only other action, Removed, so it counts
            // errors still present. For example, two errors added and one removed leaves 1.
            if (e.Action == ValidationErrorEventAction.Added)
                ((StratifiedMultistageViewModel) DataContext).MyStrataDataErrors++;
            else
                ((StratifiedMultistageViewModel) DataContext).MyStrataDataErrors--;
        }

        private void SaveData_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                ((StratifiedMultistageViewModel) DataContext).SaveStrataData();
                // There is no finally block, so the arrow cursor is restored both here and in the
                // catch.
                Cursor = Cursors.Arrow;
            }
            catch (Exception exception)
            {
                Cursor = Cursors.Arrow;
                // Messages beginning with the HRESULT prefix are suppressed, and any other failure
                // is shown to the user.
                if (!exception.Message.StartsWith("Exception from HRESULT:"))
                    MessageBox.Show(exception.Message, "Processing Data File Error");
            }

        }

        private void LoadData_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                ((StratifiedMultistageViewModel) DataContext).LoadStrataData();
                Cursor = Cursors.Arrow;
            }
            catch (Exception exception)
            {
                Cursor = Cursors.Arrow;
                if (!exception.Message.StartsWith("Exception from HRESULT:"))
                    MessageBox.Show(exception.Message, "Processing Data File Error");
            }

        }
    
        /// <summary>
        /// The cast requires the sender to be a CheckBox. Whatever AskPath returns replaces the
        /// output path.
        /// </summary>
        private void TextOutput_Click(object sender, RoutedEventArgs e)
        {
            ((StratifiedMultistageViewModel)DataContext).TextFileOutputPath = ViewSupport.AskPath((System.Windows.Controls.CheckBox)sender, ".txt", "Text File (*.txt)|*.txt");
        }
    }
}
