// Stand-in for Microsoft.Office.Interop.Excel (Excel is a host program that no registry here serves):
// opening, enumerating, saving and closing workbooks, with NPOI.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        private readonly Application application;

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        /// <summary>Reads the workbook (.xls or .xlsx) into memory; the file itself stays untouched until SaveAs.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            IWorkbook book;
            // Every argument but Filename is ignored, including ReadOnly and Password.
            using (var stream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                book = WorkbookFactory.Create(stream);
            }
            var workbook = new Workbook(application, book);
            application.Opened(workbook);
            return workbook;
        }

        /// <summary>A new workbook with one empty sheet.</summary>
        public Workbook Add(object Template = null)
        {
            var book = new XSSFWorkbook();
            book.CreateSheet("Sheet1");
            var workbook = new Workbook(application, book);
            application.Opened(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        internal Workbook(Application application, IWorkbook book)
        {
            Application = application;
            Book = book;
            Worksheets = new Sheets(this);
        }

        internal IWorkbook Book { get; private set; }

        public Application Application { get; private set; }

        public Sheets Worksheets { get; private set; }

        public Sheets Sheets
        {
            get { return Worksheets; }
        }

        public Worksheet ActiveSheet
        {
            get { return Worksheets[Book.ActiveSheetIndex + 1]; }
        }

        /// <summary>Writes .xls for xlWorkbookNormal and .xlsx otherwise; a workbook read in the other format is copied cell by cell.</summary>
        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, object AccessMode = null,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null,
            object TextVisualLayout = null, object Local = null)
        {
            // Any format but xlWorkbookNormal, or none, writes .xlsx; a copy into the other format
            // keeps only cell values, sheet names and the active sheet, dropping the formulas and
            // styles that Excel keeps.
            bool binary = FileFormat is XlFileFormat && (XlFileFormat)FileFormat == XlFileFormat.xlWorkbookNormal;
            IWorkbook target = Book;
            if (binary != (Book is HSSFWorkbook))
            {
                target = binary ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
                CopyValues(Book, target);
            }
            using (var stream = new FileStream(Filename.ToString(), FileMode.Create, FileAccess.Write))
            {
                target.Write(stream, true);
            }
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            // SaveChanges and Filename are ignored, so nothing is saved here, whereas Excel saves
            // when SaveChanges is true.
            Application.Closed(this);
        }

        private static void CopyValues(IWorkbook source, IWorkbook target)
        {
            for (int s = 0; s < source.NumberOfSheets; s++)
            {
                ISheet from = source.GetSheetAt(s);
                ISheet to = target.CreateSheet(from.SheetName);
                foreach (IRow row in from)
                {
                    IRow newRow = to.CreateRow(row.RowNum);
                    foreach (ICell cell in row)
                    {
                        Range.Write(newRow.CreateCell(cell.ColumnIndex), Range.Read(cell));
                    }
                }
            }
            target.SetActiveSheet(source.ActiveSheetIndex);
        }
    }

    /// <summary>The sheets of a workbook, by 1-based position or by name.</summary>
    public class Sheets : IEnumerable
    {
        private readonly Workbook workbook;
        private readonly Dictionary<ISheet, Worksheet> made = new Dictionary<ISheet, Worksheet>();

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public dynamic this[object Index]
        {
            get
            {
                ISheet sheet = Index is string
                    ? workbook.Book.GetSheet((string)Index)
                    : workbook.Book.GetSheetAt(System.Convert.ToInt32(Index) - 1);
                if (sheet == null)
                {
                    // A missing sheet name throws ArgumentException in this stub; Excel throws a
                    // COMException.
                    throw new System.ArgumentException("No sheet named " + Index);
                }
                Worksheet worksheet;
                if (!made.TryGetValue(sheet, out worksheet))
                {
                    worksheet = new Worksheet(workbook, sheet);
                    made[sheet] = worksheet;
                }
                return worksheet;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return Enumerable.Range(1, workbook.Book.NumberOfSheets).Select(i => (Worksheet)this[i]).GetEnumerator();
        }
    }
}
