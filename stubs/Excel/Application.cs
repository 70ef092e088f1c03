// Stand-in for Microsoft.Office.Interop.Excel (Excel is a host program that no registry here serves):
// only the members the modules call. Workbooks are read and written with NPOI; values come back as
// Excel's Value2 gives them (double, string, bool, null; a 1-based object[,] for several cells).
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics.Distributions;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlWorkbookNormal = -4143,
        xlOpenXMLWorkbook = 51
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    public enum XlRangeValueDataType
    {
        xlRangeValueDefault = 10
    }

    public class Application
    {
        private readonly List<Workbook> openWorkbooks = new List<Workbook>();

        public Application()
        {
            Workbooks = new Workbooks(this);
            WorksheetFunction = new WorksheetFunction();
        }

        public Workbooks Workbooks { get; private set; }

        public WorksheetFunction WorksheetFunction { get; private set; }

        /// <summary>The workbook opened last and not yet closed.</summary>
        public Workbook ActiveWorkbook
        {
            get { lock (openWorkbooks) { return openWorkbooks.LastOrDefault(); } }
        }

        public object ActiveSheet
        {
            get { return ActiveWorkbook == null ? null : ActiveWorkbook.ActiveSheet; }
        }

        /// <summary>The cells two ranges of one sheet share, or null when they share none.</summary>
        public Range Intersect(Range Arg1, Range Arg2, params object[] OtherArgs)
        {
            if (Arg1.Worksheet != Arg2.Worksheet)
            {
                return null;
            }
            int firstRow = System.Math.Max(Arg1.FirstRow, Arg2.FirstRow);
            int lastRow = System.Math.Min(Arg1.LastRow, Arg2.LastRow);
            int firstColumn = System.Math.Max(Arg1.FirstColumn, Arg2.FirstColumn);
            int lastColumn = System.Math.Min(Arg1.LastColumn, Arg2.LastColumn);
            if (firstRow > lastRow || firstColumn > lastColumn)
            {
                return null;
            }
            return new Range(Arg1.Worksheet, firstRow, firstColumn, lastRow, lastColumn);
        }

        public void Quit()
        {
        }

        internal void Opened(Workbook workbook)
        {
            lock (openWorkbooks) { openWorkbooks.Add(workbook); }
        }

        internal void Closed(Workbook workbook)
        {
            lock (openWorkbooks) { openWorkbooks.Remove(workbook); }
        }
    }

    public class WorksheetFunction
    {
        /// <summary>The two-tailed inverse of Student's t distribution: P(|T| &gt; t) = Arg1 with Arg2 degrees of freedom.</summary>
        public double TInv(double Arg1, double Arg2)
        {
            return StudentT.InvCDF(0, 1, Arg2, 1 - Arg1 / 2);
        }
    }
}
