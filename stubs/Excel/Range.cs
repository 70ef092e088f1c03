// Stand-in for Microsoft.Office.Interop.Excel (Excel is a host program that no registry here serves):
// a rectangle of cells on one sheet, read and written as Excel's Value2 does.
using System;
using System.Dynamic;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        internal enum Kind { Cells, Rows, Columns }

        private readonly Kind kind;

        internal Range(Worksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn, Kind kind = Kind.Cells)
        {
            Worksheet = worksheet;
            FirstRow = firstRow;
            FirstColumn = firstColumn;
            LastRow = lastRow;
            LastColumn = lastColumn;
            this.kind = kind;
        }

        internal Worksheet Worksheet { get; private set; }
        internal int FirstRow { get; private set; }
        internal int FirstColumn { get; private set; }
        internal int LastRow { get; private set; }
        internal int LastColumn { get; private set; }

        public Application Application
        {
            get { return Worksheet.Workbook.Application; }
        }

        public int Row
        {
            get { return FirstRow; }
        }

        public int Column
        {
            get { return FirstColumn; }
        }

        /// <summary>Rows for .Rows, columns for .Columns, cells otherwise.</summary>
        public int Count
        {
            get
            {
                int rows = LastRow - FirstRow + 1, columns = LastColumn - FirstColumn + 1;
                return kind == Kind.Rows ? rows : kind == Kind.Columns ? columns : rows * columns;
            }
        }

        public Range Rows
        {
            get { return new Range(Worksheet, FirstRow, FirstColumn, LastRow, LastColumn, Kind.Rows); }
        }

        public Range Columns
        {
            get { return new Range(Worksheet, FirstRow, FirstColumn, LastRow, LastColumn, Kind.Columns); }
        }

        public Range Cells
        {
            get { return new Range(Worksheet, FirstRow, FirstColumn, LastRow, LastColumn); }
        }

        public Range EntireColumn
        {
            get { return new Range(Worksheet, 1, FirstColumn, Worksheet.MaxRow, LastColumn); }
        }

        /// <summary>"$A$1", "$A$1:$C$3", or "$C:$C" for whole columns.</summary>
        public string Address
        {
            get
            {
                if (FirstRow == 1 && LastRow == Worksheet.MaxRow)
                {
                    return "$" + ColumnName(FirstColumn) + ":$" + ColumnName(LastColumn);
                }
                string first = "$" + ColumnName(FirstColumn) + "$" + FirstRow;
                return FirstRow == LastRow && FirstColumn == LastColumn ? first : first + ":$" + ColumnName(LastColumn) + "$" + LastRow;
            }
        }

        /// <summary>
        /// From .Columns, [j] is the j-th column; from .Rows, [i] the i-th row; otherwise [row, column]
        /// is one cell counted from the range's top left, the column a number or a letter. Setting it
        /// sets that cell's value.
        /// </summary>
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                int index = Convert.ToInt32(RowIndex);
                if (kind == Kind.Columns)
                {
                    return new Range(Worksheet, FirstRow, FirstColumn + index - 1, LastRow, FirstColumn + index - 1);
                }
                if (kind == Kind.Rows)
                {
                    return new Range(Worksheet, FirstRow + index - 1, FirstColumn, FirstRow + index - 1, LastColumn);
                }
                // With no column index, Convert.ToInt32(null) gives 0, so this stub picks the cell
                // just left of the range's first column; Excel instead counts a lone index through
                // the range's cells across, then down.
                int column = ColumnIndex is string ? ColumnNumber((string)ColumnIndex) : Convert.ToInt32(ColumnIndex);
                return new Range(Worksheet, FirstRow + index - 1, FirstColumn + column - 1, FirstRow + index - 1, FirstColumn + column - 1);
            }
            set
            {
                Range cell = this[RowIndex, ColumnIndex];
                cell.Value2 = value;
            }
        }

        /// <summary>One cell gives its value; several give a 1-based object[rows, columns].</summary>
        public dynamic Value2
        {
            get
            {
                if (FirstRow == LastRow && FirstColumn == LastColumn)
                {
                    return Read(Cell(FirstRow, FirstColumn, false));
                }
                var values = (object[,])Array.CreateInstance(typeof(object),
                    new[] { LastRow - FirstRow + 1, LastColumn - FirstColumn + 1 }, new[] { 1, 1 });
                for (int r = FirstRow; r <= LastRow; r++)
                {
                    for (int c = FirstColumn; c <= LastColumn; c++)
                    {
                        values[r - FirstRow + 1, c - FirstColumn + 1] = Read(Cell(r, c, false));
                    }
                }
                return values;
            }
            set
            {
                var values = value as object[,];
                if (values != null && values.Length == 0)
                {
                    throw new ArgumentException("An empty array cannot be written to a range.");
                }
                for (int r = FirstRow; r <= LastRow; r++)
                {
                    for (int c = FirstColumn; c <= LastColumn; c++)
                    {
                        object item = value;
                        if (values != null)
                        {
                            int i = values.GetLowerBound(0) + r - FirstRow, j = values.GetLowerBound(1) + c - FirstColumn;
                            // As in Excel, cells beyond the array's shape get #N/A.
                            item = i <= values.GetUpperBound(0) && j <= values.GetUpperBound(1) ? values[i, j] : "#N/A";
                        }
                        // The #N/A written here is the text "#N/A", not the error value Excel puts
                        // in those cells.
                        Write(Cell(r, c, true), item);
                    }
                }
            }
        }

        /// <summary>Read as rng.Value or rng.Value[XlRangeValueDataType], the same values as Value2.</summary>
        public dynamic Value
        {
            // Both forms give Value2's data, so date cells come back as double serial numbers
            // where Excel's Value gives DateTime; get_Value likewise ignores its data-type
            // argument.
            get { return new ValueView(this); }
            set { Value2 = value; }
        }

        public dynamic get_Value(object RangeValueDataType = null)
        {
            return Value2;
        }

        /// <summary>Deletes whole columns, moving the cells on their right to the left.</summary>
        public void Delete()
        {
            // Every row of the sheet shifts left, whichever rows the range spans, and formulas
            // become their cached values; Excel keeps the formulas and adjusts their references.
            int width = LastColumn - FirstColumn + 1;
            foreach (IRow row in Worksheet.Sheet)
            {
                for (int c = FirstColumn - 1; c < row.LastCellNum; c++)
                {
                    ICell source = row.GetCell(c + width);
                    ICell target = row.GetCell(c);
                    if (target != null)
                    {
                        row.RemoveCell(target);
                    }
                    if (source != null)
                    {
                        target = row.CreateCell(c);
                        target.CellStyle = source.CellStyle;
                        Write(target, Read(source));
                    }
                }
            }
        }

        internal static Range Parse(Worksheet worksheet, string address)
        {
            string[] parts = address.Split(':');
            var match = Regex.Match(parts[0] + ":" + parts[parts.Length - 1],
                @"^\$?([A-Za-z]*)\$?(\d*):\$?([A-Za-z]*)\$?(\d*)$");
            if (parts.Length > 2 || !match.Success || match.Groups[1].Length + match.Groups[2].Length == 0)
            {
                throw new ArgumentException("Not a cell address: " + address);
            }
            int firstColumn = match.Groups[1].Length > 0 ? ColumnNumber(match.Groups[1].Value) : 1;
            int lastColumn = match.Groups[3].Length > 0 ? ColumnNumber(match.Groups[3].Value) : match.Groups[1].Length > 0 ? firstColumn : Worksheet.MaxColumn;
            int firstRow = match.Groups[2].Length > 0 ? int.Parse(match.Groups[2].Value) : 1;
            int lastRow = match.Groups[4].Length > 0 ? int.Parse(match.Groups[4].Value) : match.Groups[2].Length > 0 ? firstRow : Worksheet.MaxRow;
            return new Range(worksheet, firstRow, firstColumn, lastRow, lastColumn);
        }

        internal static object Read(ICell cell)
        {
            if (cell == null)
            {
                return null;
            }
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric: return cell.NumericCellValue;
                case CellType.String: return cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                // Error cells give null here, where Excel's Value2 gives an Int32 error code.
                default: return null;
            }
        }

        internal static void Write(ICell cell, object value)
        {
            if (value == null)
            {
                cell.SetBlank();
            }
            else if (value is string)
            {
                // Strings are stored as text in this stub; Excel would enter "=A1" as a formula
                // and "12" as a number.
                cell.SetCellValue((string)value);
            }
            else if (value is bool)
            {
                cell.SetCellValue((bool)value);
            }
            else if (value is DateTime)
            {
                cell.SetCellValue((DateTime)value);
            }
            else if (value is IConvertible)
            {
                cell.SetCellValue(Convert.ToDouble(value));
            }
            else
            {
                cell.SetCellValue(value.ToString());
            }
        }

        private ICell Cell(int row, int column, bool create)
        {
            IRow sheetRow = Worksheet.Sheet.GetRow(row - 1) ?? (create ? Worksheet.Sheet.CreateRow(row - 1) : null);
            if (sheetRow == null)
            {
                return null;
            }
            return sheetRow.GetCell(column - 1) ?? (create ? sheetRow.CreateCell(column - 1) : null);
        }

        private static int ColumnNumber(string letters)
        {
            int number = 0;
            foreach (char letter in letters.ToUpperInvariant())
            {
                number = number * 26 + (letter - 'A' + 1);
            }
            return number;
        }

        private static string ColumnName(int number)
        {
            string name = "";
            for (; number > 0; number = (number - 1) / 26)
            {
                name = (char)('A' + (number - 1) % 26) + name;
            }
            return name;
        }

        private class ValueView : DynamicObject
        {
            private readonly Range range;

            public ValueView(Range range)
            {
                this.range = range;
            }

            public override bool TryConvert(ConvertBinder binder, out object result)
            {
                result = range.Value2;
                return true;
            }

            public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
            {
                result = range.Value2;
                return true;
            }
        }
    }
}
