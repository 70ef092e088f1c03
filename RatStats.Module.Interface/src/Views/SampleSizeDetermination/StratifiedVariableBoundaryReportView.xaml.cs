/*
 * Code-behind that passes edits made in PrimaryDataGrid to the
 * StratifiedVariableBoundaryReportViewModel held as DataContext. On a committed edit in a bound
 * column whose path is SampleSize or PossibleErrorRate, it parses the new text, reads the stratum
 * number from the row's first column, and queues UpdateSampleSize or UpdateErrorRate on the
 * dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using RatStats.Module.Interface.ViewModels.SampleSizeDetermination;


namespace RatStats.Module.Interface.Views.SampleSizeDetermination
{
    /// <summary>
    /// Interaction logic for StratifiedVariableBoundaryReportView.xaml
    /// </summary>
    public partial class StratifiedVariableBoundaryReportView : UserControl
    {
        #region ViewMethods

        /// <summary>
        /// Initialize the view with the viewmodel
        /// </summary>
        /// <param name="viewModel"></param>
        public StratifiedVariableBoundaryReportView(StratifiedVariableBoundaryReportViewModel viewModel)
        {
            DataContext = viewModel;


            InitializeComponent();

        }

        #endregion

        #region ViewEventHandlers

        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Cancelled edits are ignored; only a commit reaches the view model.
            if (e.EditAction == DataGridEditAction.Commit)
            {
                var column = e.Column as DataGridBoundColumn;
                if (column != null)
                {
                    // The column is identified by its binding path, not its header or index;
                    // columns that are not DataGridBoundColumn fall through.
                    var bindingPath = (column.Binding as Binding).Path.Path;
                    if (bindingPath == "SampleSize")
                    {
                        var ed = (e.EditingElement as TextBox);
                        int i;
                        // Text that fails to parse is dropped without any update; e.g. entering 25
                        // in the row whose first cell shows 3 calls UpdateSampleSize(3, 25).
                        if (Int32.TryParse(ed.Text, out i))
                        {
                            var text = (PrimaryDataGrid.Columns[0].GetCellContent(e.Row) as TextBlock);
                            int strataNumber = Int32.Parse(text.Text);
                            // The update runs at Background priority after this handler returns,
                            // so the view model changes its data once the grid has finished the
                            // commit rather than in the middle of it.
                            PrimaryDataGrid.Dispatcher.BeginInvoke(
                                new Action(() => ((StratifiedVariableBoundaryReportViewModel)DataContext).UpdateSampleSize(strataNumber, i)),
                                System.Windows.Threading.DispatcherPriority.Background);
                        }
                    }
                    else if (bindingPath == "PossibleErrorRate")
                    {
                        var ed = (e.EditingElement as TextBox);
                        decimal rate;
                        // Decimal.TryParse uses the current culture, so the accepted decimal
                        // separator follows the user's settings.
                        if (Decimal.TryParse(ed.Text, out rate))
                        {
                            var text = (PrimaryDataGrid.Columns[0].GetCellContent(e.Row) as TextBlock);
                            int strataNumber = Int32.Parse(text.Text);
                            PrimaryDataGrid.Dispatcher.BeginInvoke(
                                new Action(() => ((StratifiedVariableBoundaryReportViewModel)DataContext).UpdateErrorRate(strataNumber, rate)),
                                System.Windows.Threading.DispatcherPriority.Background);
                        }
                    }
                }
            }
        }

        #endregion

    }
}
