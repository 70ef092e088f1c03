// Stand-in for Microsoft.Office.Interop.Excel (Excel is a host program that no registry here serves):
// a sheet and the ways the modules reach its cells.
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal const int MaxRow = 1048576;
        internal const int MaxColumn = 16384;

        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            Workbook = workbook;
            Sheet = sheet;
            Range = new RangeAccessor(this);
        }

        internal Workbook Workbook { get; private set; }

        internal ISheet Sheet { get; private set; }

        public string Name
        {
            get { return Sheet.SheetName; }
        }

        /// <summary>Every cell of the sheet, indexed [row, column] from 1; the column may be a letter.</summary>
        public Range Cells
        {
            get { return new Range(this, 1, 1, MaxRow, MaxColumn); }
        }

        /// <summary>Every column of the sheet, indexed [column] from 1.</summary>
        public Range Columns
        {
            get { return new Range(this, 1, 1, MaxRow, MaxColumn, Microsoft.Office.Interop.Excel.Range.Kind.Columns); }
        }

        /// <summary>From the first used row and column to the last; A1 alone on an empty sheet.</summary>
        public Range UsedRange
        {
            get
            {
                int firstRow = int.MaxValue, lastRow = 0, firstColumn = int.MaxValue, lastColumn = 0;
                foreach (IRow row in Sheet)
                {
                    foreach (ICell cell in row)
                    {
                        // Blank cells are skipped even when formatted, whereas Excel's UsedRange
                        // counts formatted cells too.
                        if (cell.CellType == CellType.Blank)
                        {
                            continue;
                        }
                        firstRow = System.Math.Min(firstRow, row.RowNum + 1);
                        lastRow = System.Math.Max(lastRow, row.RowNum + 1);
                        firstColumn = System.Math.Min(firstColumn, cell.ColumnIndex + 1);
                        lastColumn = System.Math.Max(lastColumn, cell.ColumnIndex + 1);
                    }
                }
                return lastRow == 0 ? new Range(this, 1, 1, 1, 1) : new Range(this, firstRow, firstColumn, lastRow, lastColumn);
            }
        }

        /// <summary>Range["A1"], Range["A1:C3"], Range["D1", "E1"] or Range[cell, cell].</summary>
        public RangeAccessor Range { get; private set; }

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            return Range[Cell1, Cell2];
        }

        public void Select(object Replace = null)
        {
            Workbook.Book.SetActiveSheet(Workbook.Book.GetSheetIndex(Sheet));
        }

        public class RangeAccessor
        {
            private readonly Worksheet worksheet;

            internal RangeAccessor(Worksheet worksheet)
            {
                this.worksheet = worksheet;
            }

            public Microsoft.Office.Interop.Excel.Range this[object Cell1, object Cell2 = null]
            {
                get
                {
                    // Only A1-style addresses parse: a defined name or a comma-separated union,
                    // which Excel accepts, throws ArgumentException here.
                    var first = Cell1 as Microsoft.Office.Interop.Excel.Range ?? Microsoft.Office.Interop.Excel.Range.Parse(worksheet, (string)Cell1);
                    var second = Cell2 as Microsoft.Office.Interop.Excel.Range;
                    if (second == null && Cell2 is string)
                    {
                        second = Microsoft.Office.Interop.Excel.Range.Parse(worksheet, (string)Cell2);
                    }
                    if (second == null)
                    {
                        return first;
                    }
                    return new Microsoft.Office.Interop.Excel.Range(worksheet,
                        System.Math.Min(first.FirstRow, second.FirstRow), System.Math.Min(first.FirstColumn, second.FirstColumn),
                        System.Math.Max(first.LastRow, second.LastRow), System.Math.Max(first.LastColumn, second.LastColumn));
                }
            }
        }
    }
}
